// Stand-in for the engine's old WWW download class. There is no server here: an http(s) URL (any URL
// but file://) finishes at once with an error and no bytes; a file:// URL reads the local file
// at once. Yielding one in a coroutine waits until it is done, which it already is. Dispose has no
// native download to free.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_Bytes = new byte[0];
        AssetBundle m_Bundle;
        bool m_BundleRead;

        readonly string url;
        public bool isDone { get; }
        /// <summary>Null when the download worked, else what went wrong.</summary>
        public string error { get; }
        public byte[] bytes { get { return m_Bytes; } }
        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>The downloaded bytes as an asset bundle, or null when they are not one.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_BundleRead) { m_BundleRead = true; m_Bundle = error == null ? AssetBundle.FromBytes(m_Bytes, Path.GetFileName(url)) : null; }
                return m_Bundle;
            }
        }

        public WWW(string url)
        {
            this.url = url;
            isDone = true;
            Uri uri;
            if (url == null || !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
                error = "Cannot connect to destination host: there is no network here [" + url + "].";
            else
            {
                try { m_Bytes = File.ReadAllBytes(uri.LocalPath); }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { error = "Cannot read file [" + uri.LocalPath + "]: " + e.Message; }
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { }
    }
}
