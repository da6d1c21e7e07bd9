// Stand-in for the engine's textures. Nothing reaches a GPU: a texture is a pixel buffer (rows from
// the bottom, as in the engine). Texture2D reads and writes pixels, loads raw RGBA32/ARGB32 bytes,
// copies from the active render texture (ReadPixels; with none active it reads the screen, which
// nothing is drawn on: black) and writes a real PNG. RenderTexture is a buffer that Graphics.Blit
// copies into. Sprite is an asset with no data here.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        internal Color32[] m_Pixels = new Color32[0];

        public virtual int width => m_Width;
        public virtual int height => m_Height;

        internal void Allocate(int w, int h) { m_Width = w; m_Height = h; m_Pixels = new Color32[Math.Max(0, w) * Math.Max(0, h)]; }

        // Outside the buffer reads black.
        internal Color32 Read(int x, int y) =>
            x >= 0 && y >= 0 && x < m_Width && y < m_Height ? m_Pixels[y * m_Width + x] : new Color32(0, 0, 0, 255);
    }

    public class Texture2D : Texture
    {
        TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Format = textureFormat;
            Allocate(width, height);
        }

        // Coordinates outside the texture repeat, as with the default wrap mode.
        int Index(int x, int y) => ((y % m_Height + m_Height) % m_Height) * m_Width + (x % m_Width + m_Width) % m_Width;

        public void SetPixel(int x, int y, Color color) { if (m_Pixels.Length > 0) m_Pixels[Index(x, y)] = color; }
        public Color GetPixel(int x, int y) => m_Pixels.Length > 0 ? m_Pixels[Index(x, y)] : Color.clear;

        public void LoadRawTextureData(byte[] data)
        {
            if (data == null || data.Length < m_Pixels.Length * 4)
                throw new ArgumentException("LoadRawTextureData: not enough data provided (will result in overread).");
            for (int i = 0, j = 0; i < m_Pixels.Length; i++, j += 4)
                m_Pixels[i] = m_Format == TextureFormat.ARGB32
                    ? new Color32(data[j + 1], data[j + 2], data[j + 3], data[j])
                    : new Color32(data[j], data[j + 1], data[j + 2], data[j + 3]);
        }

        // Uploads to the GPU in the engine; the buffer here is already the texture.
        public void Apply() { }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Texture src = RenderTexture.active;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int dx = destX + x, dy = destY + y;
                    if (dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
                    m_Pixels[dy * m_Width + dx] = src is null ? new Color32(0, 0, 0, 255) : src.Read(sx + x, sy + y);
                }
        }

        // 8-bit RGBA PNG, top row first.
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0); // filter: none
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = m_Pixels[y * m_Width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)m_Width); BigEndian(ihdr, 4, (uint)m_Height);
            ihdr[8] = 8; ihdr[9] = 6; // 8 bits, RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint[] s_CrcTable;
        static uint Crc32(byte[] b, int start, int count, uint crc)
        {
            if (s_CrcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_CrcTable = t;
            }
            for (int i = start; i < start + count; i++) crc = s_CrcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public class RenderTexture : Texture
    {
        // The render target that ReadPixels reads; null is the screen.
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) { Allocate(width, height); }
    }

    public class Sprite : Object { }

    public static class Graphics
    {
        // No shader runs: the material is not applied and the source's pixels are copied through,
        // scaled to the destination by nearest pixel. A null destination is the screen, which nothing
        // is drawn on.
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (source is null || dest is null || source.m_Width == 0 || source.m_Height == 0) return;
            for (int y = 0; y < dest.m_Height; y++)
                for (int x = 0; x < dest.m_Width; x++)
                    dest.m_Pixels[y * dest.m_Width + x] = source.Read(x * source.m_Width / dest.m_Width, y * source.m_Height / dest.m_Height);
        }
    }
}
