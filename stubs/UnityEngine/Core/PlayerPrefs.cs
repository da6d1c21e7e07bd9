// Stand-in for the engine's PlayerPrefs: ints, floats and strings kept in a file
// (PlayerPrefs.txt in Application.persistentDataPath), written on every change and read back at
// start (EngineHost.Reset or a new PersistentDataPath reads it again, as a restart would).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static PlayerPrefs() { Reload(); }
        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        static string Un64(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));

        internal static void Reload()
        {
            s_Values.Clear();
            if (!File.Exists(File_)) return;
            foreach (string line in File.ReadAllLines(File_))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Un64(p[1]);
                if (p[0] == "i") s_Values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else if (p[0] == "f") s_Values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                else s_Values[key] = Un64(p[2]);
            }
        }

        /// <summary>
        /// Each call here rewrites the whole file, so every SetInt, SetFloat, SetString, DeleteKey
        /// and DeleteAll reaches the disk at once, unlike Unity, which keeps changes in memory
        /// until Save or application quit.
        /// </summary>
        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string v = kv.Value is int i ? "i\t" + B64(kv.Key) + "\t" + i.ToString(CultureInfo.InvariantCulture)
                    : kv.Value is float f ? "f\t" + B64(kv.Key) + "\t" + f.ToString("R", CultureInfo.InvariantCulture)
                    : "s\t" + B64(kv.Key) + "\t" + B64((string)kv.Value);
                sb.Append(v).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, sb.ToString());
        }

        static void Set(string key, object value) { s_Values[key ?? ""] = value; Write(); }
        static T Get<T>(string key, T defaultValue) => key != null && s_Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) => key != null && s_Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null && s_Values.Remove(key)) Write(); }
        public static void DeleteAll() { s_Values.Clear(); Write(); }
        public static void Save() => Write();
    }
}
