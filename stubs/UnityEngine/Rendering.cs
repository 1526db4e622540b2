// Stand-in for UnityEngine's rendering types: no renderer draws anything. A camera "renders" by
// filling its target texture with its background colour, Texture2D copies pixels from the active
// render texture and encodes real PNG files.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    // A blank placeholder: only its name tells sprites apart.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; } = Color.black;

        // The first enabled camera in the scene tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Nothing is drawn: the target is cleared to the background colour.
        public void Render()
        {
            if (targetTexture != null)
            {
                Array.Fill(targetTexture.Pixels, backgroundColor);
            }
        }
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            Pixels = new Color[width * height];
        }

        public static RenderTexture active { get; set; }

        public int width { get; private set; }
        public int height { get; private set; }

        // Row by row from the bottom row up.
        internal Color[] Pixels { get; private set; }

        public static void ResetForHost()
        {
            active = null;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        private readonly Color[] _pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        // Copies the source rectangle of RenderTexture.active to (destX, destY); with no active
        // render texture the pixels read black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            int sx0 = (int)source.x;
            int sy0 = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                int dy = destY + j;
                int sy = sy0 + j;
                if (dy < 0 || dy >= height)
                {
                    continue;
                }
                for (int i = 0; i < w; i++)
                {
                    int dx = destX + i;
                    int sx = sx0 + i;
                    if (dx < 0 || dx >= width)
                    {
                        continue;
                    }
                    Color c = Color.black;
                    if (from != null && sx >= 0 && sx < from.width && sy >= 0 && sy < from.height)
                    {
                        c = from.Pixels[sy * from.width + sx];
                    }
                    _pixels[dy * width + dx] = c;
                }
            }
        }

        // 8-bit truecolour RGB PNG, top row first.
        public byte[] EncodeToPNG()
        {
            int stride = 1 + width * 3;
            byte[] raw = new byte[stride * height];
            for (int row = 0; row < height; row++)
            {
                int y = height - 1 - row;
                int o = row * stride;
                raw[o++] = 0; // filter: none
                for (int x = 0; x < width; x++)
                {
                    Color c = _pixels[y * width + x];
                    raw[o++] = ToByte(c.r);
                    raw[o++] = ToByte(c.g);
                    raw[o++] = ToByte(c.b);
                }
            }

            byte[] compressed;
            using (MemoryStream zipped = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = zipped.ToArray();
            }

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8; // bit depth
            header[9] = 2; // colour type: RGB
            header[10] = 0; // compression
            header[11] = 0; // filter method
            header[12] = 0; // no interlace

            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            byte[] word = new byte[4];
            WriteBigEndian(word, 0, (uint)data.Length);
            stream.Write(word, 0, 4);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            uint crc = Crc32.Update(0xFFFFFFFFu, typeBytes);
            crc = Crc32.Update(crc, data) ^ 0xFFFFFFFFu;
            WriteBigEndian(word, 0, crc);
            stream.Write(word, 0, 4);
        }

        // The CRC-32 that PNG chunks end with (reflected polynomial 0xEDB88320).
        private static class Crc32
        {
            private static readonly uint[] Table = MakeTable();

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

            public static uint Update(uint crc, byte[] data)
            {
                foreach (byte b in data)
                {
                    crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
                }
                return crc;
            }
        }
    }
}
