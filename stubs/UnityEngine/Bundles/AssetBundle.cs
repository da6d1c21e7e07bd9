// Stand-in for the engine's asset bundles (AssetBundle, AssetBundleCreateRequest, AssetBundleManifest,
// Hash128). A bundle file here has a plain format of this stand-in's own: a ZIP archive with one entry
// per asset, named by the asset's path in the bundle. An entry named AssetBundleManifest loads as an
// AssetBundleManifest whose text holds one "<bundle name> <32 hex digits>" line per bundle; any other
// entry loads as a TextAsset holding the entry's bytes. A file that is no such archive loads as
// null, as a damaged bundle does. Unload destroys the bundle, and with true the assets made from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        /// <summary>The bundle in that file, or null when the file is missing or not a bundle.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            try { return File.Exists(path) ? FromBytes(File.ReadAllBytes(path), Path.GetFileName(path)) : null; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        /// <summary>Reads the file at once, so the request is done when it is handed out.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        internal static AssetBundle FromBytes(byte[] bytes, string name)
        {
            if (bytes == null) return null;
            try
            {
                var bundle = new AssetBundle { name = name ?? "" };
                using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (Stream s = e.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); bundle.m_Entries[e.FullName.ToLowerInvariant()] = m.ToArray(); }
                    }
                return bundle;
            }
            catch (InvalidDataException) { return null; }
        }

        /// <summary>The assets' paths in the bundle, in lower case.</summary>
        public string[] GetAllAssetNames() { return new List<string>(m_Entries.Keys).ToArray(); }

        /// <summary>True for an asset named by its path, its file name, or its file name without extension.</summary>
        public bool Contains(string name) { return Find(name) != null; }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        /// <summary>The named asset if it is of that type, else null. Each asset is made once and then handed out again.</summary>
        public Object LoadAsset(string name, Type type)
        {
            string key = Find(name);
            if (key == null) return null;
            Object asset;
            if (!m_Loaded.TryGetValue(key, out asset))
            {
                string shortName = Path.GetFileNameWithoutExtension(key);
                asset = shortName == "assetbundlemanifest" ? AssetBundleManifest.Parse(Encoding.UTF8.GetString(m_Entries[key])) : (Object)new TextAsset(m_Entries[key]);
                asset.name = shortName;
                m_Loaded[key] = asset;
            }
            return type == null || type.IsInstanceOfType(asset) ? asset : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object asset in m_Loaded.Values) asset.m_Destroyed = true;
            m_Entries.Clear();
            m_Loaded.Clear();
            m_Destroyed = true;
        }

        string Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string n = name.ToLowerInvariant();
            if (m_Entries.ContainsKey(n)) return n;
            foreach (string key in m_Entries.Keys)
                if (Path.GetFileName(key) == n || Path.GetFileNameWithoutExtension(key) == n) return key;
            return null;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; }
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; Finish(); }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> m_Hashes = new Dictionary<string, Hash128>();

        /// <summary>The bundle's hash, or the zero hash for a bundle the manifest does not list.</summary>
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            return assetBundleName != null && m_Hashes.TryGetValue(assetBundleName, out h) ? h : default(Hash128);
        }

        internal static AssetBundleManifest Parse(string text)
        {
            var m = new AssetBundleManifest();
            foreach (string line in text.Split('\n'))
            {
                string[] p = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 2) m.m_Hashes[p[0]] = Hash128.Parse(p[1]);
            }
            return m;
        }
    }

    /// <summary>A 128-bit hash, written as 32 hex digits.</summary>
    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong m_High, m_Low;

        internal Hash128(ulong high, ulong low) { m_High = high; m_Low = low; }

        /// <summary>Reads up to 32 hex digits; what is missing or not hex reads as zero.</summary>
        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").Trim().PadRight(32, '0');
            ulong hi, lo;
            ulong.TryParse(s.Substring(0, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hi);
            ulong.TryParse(s.Substring(16, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lo);
            return new Hash128(hi, lo);
        }

        public bool Equals(Hash128 other) { return m_High == other.m_High && m_Low == other.m_Low; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return (m_High ^ m_Low).GetHashCode(); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
        public override string ToString() { return m_High.ToString("x16") + m_Low.ToString("x16"); }
    }
}
