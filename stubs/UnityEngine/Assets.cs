// Stand-in for the Unity engine (UnityEngine): art assets. Sprite is blank art; Font remembers the
// characters requested for its glyph cache; Texture2D holds RGBA pixels, reads the (blank, black)
// screen and encodes a valid PNG.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Empty here; Unity's Sprite carries a texture, rect and pivot.
    /// </summary>
    public sealed class Sprite : Object
    {
    }

    public enum FontStyle
    {
        Normal,
    }

    public sealed class Font : Object
    {
        private readonly HashSet<char> m_requested = new HashSet<char>();

        public HashSet<char> RequestedCharacters
        {
            get { return m_requested; }
        }

        // Remembers the characters (Unity renders them into the font texture).
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            foreach (char ch in characters ?? "")
            {
                m_requested.Add(ch);
            }
        }
    }

    public sealed class Texture2D : Object
    {
        private readonly int m_width;
        private readonly int m_height;
        private readonly byte[] m_pixels; // RGBA, row 0 at the bottom as in Unity

        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_pixels = new byte[width * height * 4];
        }

        // Copies a rectangle of the screen to (destX, destY); the screen is blank here: black, opaque.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                int ty = destY + y;
                if (ty < 0 || ty >= m_height)
                {
                    continue;
                }
                for (int x = 0; x < w; x++)
                {
                    int tx = destX + x;
                    if (tx < 0 || tx >= m_width)
                    {
                        continue;
                    }
                    int i = (ty * m_width + tx) * 4;
                    m_pixels[i] = 0;
                    m_pixels[i + 1] = 0;
                    m_pixels[i + 2] = 0;
                    m_pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>
        /// Does nothing here; Unity uploads the pixel changes to the graphics card.
        /// </summary>
        public void Apply()
        {
        }

        // An RGBA8 PNG of the pixels (top row first).
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)m_width);
            WriteBigEndian(header, 4, (uint)m_height);
            header[8] = 8;  // bit depth
            header[9] = 6;  // colour type RGBA
            header[10] = 0; // deflate
            header[11] = 0; // filter method
            header[12] = 0; // no interlace
            WriteChunk(png, "IHDR", header);

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                int stride = m_width * 4;
                byte[] filterNone = new byte[1];
                for (int row = m_height - 1; row >= 0; row--)
                {
                    zlib.Write(filterNone, 0, 1);
                    zlib.Write(m_pixels, row * stride, stride);
                }
            }
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            stream.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            uint crc = Crc32.Update(0xFFFFFFFFu, typeBytes);
            crc = Crc32.Update(crc, data) ^ 0xFFFFFFFFu;
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc);
            stream.Write(crcBytes, 0, 4);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        // The CRC-32 of PNG chunks (polynomial 0xEDB88320).
        private static class Crc32
        {
            private static readonly uint[] s_table = MakeTable();

            private static uint[] MakeTable()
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

            internal static uint Update(uint crc, byte[] data)
            {
                foreach (byte b in data)
                {
                    crc = s_table[(crc ^ b) & 0xFF] ^ (crc >> 8);
                }
                return crc;
            }
        }
    }
}
