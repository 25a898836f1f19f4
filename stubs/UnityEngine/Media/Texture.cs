// Stand-in for the engine's textures (Texture, Texture2D, TextureFormat): a size and pixels in memory,
// image headers read for their size, and PNG encoding.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }
    }

    public class Texture2D : Texture
    {
        private Color32[] m_Pixels;
        private TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipmap argument is ignored: Unity builds a mip chain when it is true, while this
        /// stub keeps a single level and only remembers the format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = Math.Max(width, 0);
            m_Height = Math.Max(height, 0);
            m_Format = format;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels == null || m_Width == 0 || m_Height == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            // Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
            // by the texture's wrap mode, which repeats by default. So GetPixel(-1, 0) on a 4-wide
            // texture reads x 0 here but x 3 in Unity.
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
            {
                return;
            }
            Pixels()[y * m_Width + x] = color;
        }

        // Copies the screen into the texture; the stand-in's screen has no renderer, so it is opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color32[] pixels = Pixels();
            Color32 black = new Color32(0, 0, 0, 255);
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x;
                    int ty = destY + y;
                    if (tx >= 0 && ty >= 0 && tx < m_Width && ty < m_Height)
                    {
                        pixels[ty * m_Width + tx] = black;
                    }
                }
            }
        }

        /// <summary>
        /// Unity uploads changed pixels to the GPU here; this stub has no GPU copy, so Apply does
        /// nothing and nothing depends on calling it.
        /// </summary>
        public void Apply()
        {
        }

        // Reads the size of PNG data; the pixels become blank. False when the data is no PNG.
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (!ImageHeader.TryReadSize(data, out w, out h))
            {
                return false;
            }
            m_Width = w;
            m_Height = h;
            m_Pixels = null;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return PngWriter.Encode(m_Width, m_Height, m_Pixels, m_Format != TextureFormat.RGB24);
        }

        private Color32[] Pixels()
        {
            if (m_Pixels == null)
            {
                m_Pixels = new Color32[m_Width * m_Height];
            }
            return m_Pixels;
        }
    }

    // Reads width and height from a PNG header.
    internal static class ImageHeader
    {
        public static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null)
            {
                return false;
            }
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G'
                && data[12] == (byte)'I' && data[13] == (byte)'H' && data[14] == (byte)'D' && data[15] == (byte)'R')
            {
                width = ReadInt32BE(data, 16);
                height = ReadInt32BE(data, 20);
                return width > 0 && height > 0;
            }
            return false;
        }

        private static int ReadInt32BE(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    // Writes an 8-bit RGB or RGBA PNG; the texture's row 0 is the bottom row, PNG's is the top.
    internal static class PngWriter
    {
        private static readonly uint[] s_CrcTable = BuildCrcTable();

        public static byte[] Encode(int width, int height, Color32[] pixels, bool alpha)
        {
            int channels = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int r = 0; r < height; r++)
                {
                    int y = height - 1 - r;
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels != null ? pixels[y * width + x] : new Color32(0, 0, 0, 0);
                        int o = 1 + x * channels;
                        row[o] = c.r;
                        row[o + 1] = c.g;
                        row[o + 2] = c.b;
                        if (alpha)
                        {
                            row[o + 3] = c.a;
                        }
                    }
                    z.Write(row, 0, row.Length);
                }
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            WriteInt32BE(ihdr, 0, width);
            WriteInt32BE(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] header = new byte[8];
            WriteInt32BE(header, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                header[4 + i] = (byte)type[i];
            }
            s.Write(header, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            crc = UpdateCrc(crc, header, 4, 4);
            crc = UpdateCrc(crc, data, 0, data.Length);
            byte[] crcBytes = new byte[4];
            WriteInt32BE(crcBytes, 0, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(crcBytes, 0, 4);
        }

        private static uint UpdateCrc(uint crc, byte[] data, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                crc = s_CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        private static uint[] BuildCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        private static void WriteInt32BE(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
