// A local replacement of the publisher's news server: it answers what the app requests, computed
// from data/. This file draws the small images its image URLs point at.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace NewsServer
{
    /// <summary>
    /// A tiny PNG of one colour, the colour taken from the image's path, so each story, photo,
    /// author and topic has its own placeholder and nothing binary is kept in the repository.
    /// </summary>
    public static class TinyPng
    {
        const int Width = 28, Height = 18;
        static readonly uint[] CrcTable = BuildCrcTable();

        public static byte[] For(string path)
        {
            uint hash = 2166136261;
            foreach (char c in path ?? "") hash = (hash ^ c) * 16777619;
            byte r = (byte)(64 + (hash & 0x7F)), g = (byte)(64 + ((hash >> 8) & 0x7F)), b = (byte)(64 + ((hash >> 16) & 0x7F));

            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, leaveOpen: true))
            {
                for (int y = 0; y < Height; y++)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < Width; x++) { z.WriteByte(r); z.WriteByte(g); z.WriteByte(b); }
                }
            }

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteBigEndian(header, 0, Width);
            WriteBigEndian(header, 4, Height);
            header[8] = 8;  // bits per channel
            header[9] = 2;  // RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] body)
        {
            var head = new byte[8];
            WriteBigEndian(head, 0, (uint)body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            png.Write(head);
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in head.AsSpan(4)) crc = CrcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
            foreach (byte x in body) crc = CrcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            WriteBigEndian(tail, 0, crc ^ 0xFFFFFFFF);
            png.Write(tail);
        }

        static void WriteBigEndian(byte[] buffer, int at, uint value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        static uint[] BuildCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
