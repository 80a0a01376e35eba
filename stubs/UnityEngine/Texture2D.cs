// Stand-in for Unity's Texture2D: a pixel buffer that ReadPixels fills from the blank screen and EncodeToPNG writes as a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        static uint[] crcTable;

        int channels;
        byte[] pixels;

        /// <summary>
        /// mipChain is ignored, and every format other than RGB24 is held as four bytes a pixel;
        /// Unity builds mip levels when mipChain is true and sizes each pixel by its format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
            : this(width, height, format == TextureFormat.RGB24 ? 3 : 4)
        {
        }

        Texture2D(int width, int height, int channels)
        {
            this.width = width;
            this.height = height;
            this.channels = channels;
            pixels = new byte[width * height * channels];
        }

        // Used by Resources for `.png` placeholders: size and colour type come from the IHDR chunk; the pixels stay blank.
        public static Texture2D FromPng(string name, byte[] bytes)
        {
            int width = ReadInt(bytes, 16);
            int height = ReadInt(bytes, 20);
            Texture2D texture = new Texture2D(width, height, bytes[25] == 2 ? 3 : 4);
            texture.name = name;
            return texture;
        }

        // There is no renderer: the screen is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = Math.Min((int)source.width, width - destX);
            int h = Math.Min((int)source.height, height - destY);
            for (int y = Math.Max(0, destY); y < destY + h; y++)
            {
                for (int x = Math.Max(0, destX); x < destX + w; x++)
                {
                    int i = (y * width + x) * channels;
                    Array.Clear(pixels, i, channels);
                    if (channels == 4)
                    {
                        pixels[i + 3] = 255;
                    }
                }
            }
        }

        /// <summary>
        /// Unity's Apply uploads pixel changes to the GPU; this stub keeps no GPU copy, so it does
        /// nothing.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                int stride = width * channels;
                // PNG rows go top to bottom, Unity's texture rows bottom to top.
                for (int y = height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, y * stride, stride);
                }
            }

            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteInt(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            WriteInt(chunk, data.Length + 8, (int)Crc(chunk, 4, data.Length + 4));
            stream.Write(chunk, 0, chunk.Length);
        }

        static uint Crc(byte[] data, int start, int count)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }

        static int ReadInt(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        static void WriteInt(byte[] data, int at, int value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }
    }
}
