// Stand-in for UnityEngine.Texture2D: an image in memory (kept as RGBA8 whatever the format),
// filled by ReadPixels from the active render target and written out by EncodeToPNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        readonly int w;
        readonly int h;
        // Row 0 is the bottom row, as in Unity.
        readonly Color[] pixels;

        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width;
            h = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= w || y >= h) return;
            pixels[y * w + x] = color;
        }

        // Copies the source rectangle of the active render target (the screen when none: also a
        // blank black frame) to (destX, destY); parts outside either image are skipped.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            int sx0 = (int)source.x;
            int sy0 = (int)source.y;
            int sw = (int)source.width;
            int sh = (int)source.height;
            for (int j = 0; j < sh; j++)
            {
                for (int i = 0; i < sw; i++)
                {
                    int sx = sx0 + i, sy = sy0 + j;
                    if (from != null && (sx < 0 || sy < 0 || sx >= from.width || sy >= from.height)) continue;
                    Color c = from != null ? from.GetPixel(sx, sy) : Color.black;
                    SetPixel(destX + i, destY + j, c);
                }
            }
        }

        // Pixels live in one place here, so there is nothing to upload.
        public void Apply(bool updateMipmaps = true) { }

        // A PNG (8-bit RGBA, no interlace) of the pixels, top row first.
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

            byte[] header = new byte[13];
            PutInt(header, 0, w);
            PutInt(header, 4, h);
            header[8] = 8;  // bits per channel
            header[9] = 6;  // RGBA
            WriteChunk(png, "IHDR", header);

            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = h - 1; y >= 0; y--)
                {
                    row[0] = 0;  // no filter
                    for (int x = 0; x < w; x++)
                    {
                        Color c = pixels[y * w + x];
                        row[1 + x * 4] = ToByte(c.r);
                        row[2 + x * 4] = ToByte(c.g);
                        row[3 + x * 4] = ToByte(c.b);
                        row[4 + x * 4] = ToByte(c.a);
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        // Length, type, data, then the CRC of type and data.
        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        static uint[] crcTable;

        // CRC-32 (polynomial 0xEDB88320) over bytes, continuing from crc.
        static uint Crc32(byte[] data, int start, int count, uint crc)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            for (int i = start; i < start + count; i++)
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
