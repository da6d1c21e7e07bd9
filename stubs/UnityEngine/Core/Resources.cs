// Stand-in for the engine's Resources and TextAsset: a build's Resources folder ships beside the
// program (AppContext.BaseDirectory/Resources); Load finds the text assets in it
// (<path>.txt, .json, .bytes, ...). Other kinds of asset are not shipped, so they load as null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] s_Extensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly Dictionary<string, TextAsset> s_Loaded = new Dictionary<string, TextAsset>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string ext in s_Extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (!File.Exists(file)) continue;
                if (s_Loaded.TryGetValue(file, out TextAsset a) && a) return a;
                a = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                s_Loaded[file] = a;
                return a;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unlike the engine, where unused assets are unloaded in the background and the
            // operation finishes later, this stub unloads nothing and returns an operation that is
            // already done.
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
