// Part of the phone stand-ins (no map images here): writes a blank white PNG for the map view and the map server.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

internal static class BlankPng
{
	public static byte[] Encode(int width, int height)
	{
		// 8-bit RGB rows, each led by filter byte 0, all white.
		byte[] pixels = new byte[(width * 3 + 1) * height];
		for (int y = 0; y < height; y++) {
			int row = y * (width * 3 + 1);
			pixels[row] = 0;
			for (int i = 1; i <= width * 3; i++) {
				pixels[row + i] = 255;
			}
		}
		MemoryStream compressed = new MemoryStream();
		using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
			zlib.Write(pixels, 0, pixels.Length);
		}

		byte[] header = new byte[13];
		WriteInt(header, 0, width);
		WriteInt(header, 4, height);
		header[8] = 8;	// bit depth
		header[9] = 2;	// colour type: RGB

		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		WriteChunk(png, "IHDR", header);
		WriteChunk(png, "IDAT", compressed.ToArray());
		WriteChunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	private static void WriteChunk(Stream stream, string type, byte[] data)
	{
		byte[] chunk = new byte[data.Length + 12];
		WriteInt(chunk, 0, data.Length);
		Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
		Array.Copy(data, 0, chunk, 8, data.Length);
		// The CRC covers the type and the data.
		WriteInt(chunk, data.Length + 8, (int)Crc32(chunk, 4, data.Length + 4));
		stream.Write(chunk, 0, chunk.Length);
	}

	private static void WriteInt(byte[] buffer, int offset, int value)
	{
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}

	private static uint Crc32(byte[] buffer, int offset, int count)
	{
		uint crc = 0xFFFFFFFF;
		for (int i = offset; i < offset + count; i++) {
			crc ^= buffer[i];
			for (int bit = 0; bit < 8; bit++) {
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
		}
		return ~crc;
	}
}
