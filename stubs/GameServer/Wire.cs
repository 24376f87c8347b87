// Stand-in of the game's server: message bodies as the client writes and reads them (big-endian numbers,
// strings as a 2-byte length and UTF-8), the wire's cipher, and the blank PNG images that the stand-in hands out.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GameServer
{
	/// <summary>The wire's cipher, both ways: each byte XORed with the key's next byte, the index running on from message to message.</summary>
	public static class Cipher
	{
		public static byte[] Xor(byte[] b, byte[] key, ref int index)
		{
			for (int i = 0; i < b.Length; i++) b[i] ^= key[index++ % key.Length];
			return b;
		}

		/// <summary>The next n bytes of a stream.</summary>
		public static byte[] Read(Stream s, int n)
		{
			byte[] b = new byte[n];
			s.ReadExactly(b);
			return b;
		}
	}

	/// <summary>A received message body.</summary>
	public sealed class In
	{
		readonly byte[] data;
		int pos;
		public In(byte[] data) { this.data = data; }
		public int Left => data.Length - pos;
		public sbyte B() => (sbyte)data[pos++];
		public sbyte Peek() => (sbyte)data[pos];
		public bool Z() => data[pos++] != 0;
		public short S() { pos += 2; return (short)(data[pos - 2] << 8 | data[pos - 1]); }
		public int I() { pos += 4; return data[pos - 4] << 24 | data[pos - 3] << 16 | data[pos - 2] << 8 | data[pos - 1]; }
		public string U() { int n = (ushort)S(); pos += n; return Encoding.UTF8.GetString(data, pos - n, n); }
	}

	/// <summary>A message to send: its opcode and body.</summary>
	public sealed class Out
	{
		public readonly sbyte Op;
		readonly MemoryStream body = new MemoryStream();
		public Out(int op) { Op = (sbyte)op; }
		public byte[] Body => body.ToArray();
		public Out B(int v) { body.WriteByte((byte)v); return this; }
		public Out Z(bool v) => B(v ? 1 : 0);
		public Out S(int v) => B(v >> 8).B(v);
		public Out I(int v) => S(v >> 16).S(v);
		public Out U(string s) { byte[] b = Encoding.UTF8.GetBytes(s ?? ""); S(b.Length); return Raw(b); }
		public Out Raw(byte[] b) { body.Write(b); return this; }
		/// <summary>A byte array as the client reads one: a 4-byte length, then the bytes.</summary>
		public Out Bytes(byte[] b) => I(b.Length).Raw(b);
	}

	/// <summary>Blank (fully transparent) PNG images of a given size, and images of one colour.</summary>
	public static class Png
	{
		public static byte[] Blank(int width, int height) => Filled(width, height, 0);

		/// <summary>An image of one colour, given as ARGB.</summary>
		public static byte[] Filled(int width, int height, uint argb)
		{
			byte[] row = new byte[1 + width * 4];
			for (int x = 0; x < width; x++)
				for (int c = 0; c < 4; c++) row[1 + 4 * x + c] = (byte)(argb >> (c < 3 ? 16 - 8 * c : 24));
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(row);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new Out(0).I(width).I(height).B(8).B(6).B(0).B(0).B(0).Body);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] typed = new Out(0).Raw(Encoding.ASCII.GetBytes(type)).Raw(data).Body;
			s.Write(new Out(0).I(data.Length).Raw(typed).I((int)Crc(typed)).Body);
		}

		static uint Crc(byte[] b)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte x in b)
			{
				c ^= x;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}
}
