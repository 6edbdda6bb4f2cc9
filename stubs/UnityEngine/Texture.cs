// Stand-in for the Unity engine: Texture, Texture2D, TextureFormat and Sprite. State only (size, a blank pixel
// buffer, a sprite's texture and rect); nothing is drawn. The screen that ReadPixels reads is opaque black.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14 }

    public class Texture : Object
    {
        protected int m_Width, m_Height;

        protected Texture() { }

        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        // RGBA, 4 bytes a pixel, rows from the bottom as in the engine.
        byte[] m_Pixels;
        TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = format;
            // The mipmap argument is ignored and the buffer always holds 4 bytes a pixel, whatever
            // the format; Unity stores the pixels in the given format and can keep mip levels.
            m_Pixels = new byte[m_Width * m_Height * 4];
        }

        public TextureFormat format { get { return m_Format; } }

        /// <summary>Copies a rect of the screen into the texture; the stand-in's screen is opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            var w = (int)source.width;
            var h = (int)source.height;
            for (var y = Math.Max(0, destY); y < Math.Min(m_Height, destY + h); y++)
                for (var x = Math.Max(0, destX); x < Math.Min(m_Width, destX + w); x++)
                {
                    var i = (y * m_Width + x) * 4;
                    m_Pixels[i] = m_Pixels[i + 1] = m_Pixels[i + 2] = 0;
                    m_Pixels[i + 3] = 255;
                }
        }

        /// <summary>
        /// Both Apply overloads do nothing here because nothing is drawn; Unity uploads the pixels
        /// to the GPU.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

        /// <summary>A real PNG of the pixel buffer (RGB for RGB24, RGBA otherwise).</summary>
        public byte[] EncodeToPNG()
        {
            var alpha = m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565;
            var channels = alpha ? 4 : 3;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + m_Width * channels];
                for (var y = m_Height - 1; y >= 0; y--)
                {
                    for (var x = 0; x < m_Width; x++)
                        for (var c = 0; c < channels; c++) row[1 + x * channels + c] = m_Pixels[(y * m_Width + x) * 4 + c];
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, m_Width);
            WriteInt(header, 4, m_Height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint[] s_Crc;

        static void Chunk(Stream s, string type, byte[] data)
        {
            if (s_Crc == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    var c = n;
                    for (var k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_Crc = table;
            }
            var buf = new byte[12 + data.Length];
            WriteInt(buf, 0, data.Length);
            for (var i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            Array.Copy(data, 0, buf, 8, data.Length);
            var crc = 0xFFFFFFFFu;
            for (var i = 4; i < 8 + data.Length; i++) crc = s_Crc[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
            WriteInt(buf, 8 + data.Length, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(buf, 0, buf.Length);
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit = 100f;

        Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit };
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Vector2 pivot { get { return new Vector2(m_Pivot.x * m_Rect.width, m_Pivot.y * m_Rect.height); } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
    }
}
