// Stand-in for UnityEngine.Texture, Texture2D, Sprite and Material: images are their size and name only
// (art is a blank placeholder); sizes of downloaded images are read from their PNG (or JPEG) header.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		[SerializeField] internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		/// <summary>Takes the size of a PNG or JPEG image; false (size unchanged) when the data is neither.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ReadImageSize(data, out w, out h)) return false;
			m_Width = w;
			m_Height = h;
			return true;
		}

		/// <summary>The size in a PNG's IHDR or a JPEG's SOF header.</summary>
		internal static bool ReadImageSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (data == null) return false;
			// PNG: 8 byte signature, then the IHDR chunk (length, "IHDR", width, height big-endian)
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G'
				&& data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R')
			{
				width = BigEndian(data, 16, 4);
				height = BigEndian(data, 20, 4);
				return true;
			}
			// JPEG: walk the segments to a start-of-frame
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length)
				{
					if (data[i] != 0xFF) return false;
					byte marker = data[i + 1];
					if (marker == 0xFF) { i++; continue; }
					int length = BigEndian(data, i + 2, 2);
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = BigEndian(data, i + 5, 2);
						width = BigEndian(data, i + 7, 2);
						return true;
					}
					i += 2 + length;
				}
			}
			return false;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = (v << 8) | d[at + i];
			return v;
		}

		/// <summary>A valid, all-black PNG of the given size (what a screenshot of this player holds).</summary>
		internal static byte[] BlankPng(int width, int height)
		{
			width = Math.Max(1, width);
			height = Math.Max(1, height);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBigEndian(ihdr, 0, width);
			PutBigEndian(ihdr, 4, height);
			ihdr[8] = 8;   // bit depth
			ihdr[9] = 2;   // RGB
			WriteChunk(png, "IHDR", ihdr);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];   // filter byte 0, then black pixels
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutBigEndian(byte[] d, int at, int v)
		{
			d[at] = (byte)(v >> 24); d[at + 1] = (byte)(v >> 16); d[at + 2] = (byte)(v >> 8); d[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			PutBigEndian(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint[] s_CrcTable;
		static uint Crc(uint crc, byte[] d, int at, int count)
		{
			if (s_CrcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				s_CrcTable = t;
			}
			for (int i = at; i < at + count; i++) crc = s_CrcTable[(crc ^ d[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}

	public sealed class Sprite : Object
	{
		[SerializeField] Texture2D m_Texture;
		[SerializeField] Rect m_Rect;
		[SerializeField] Vector2 m_Pivot;
		[SerializeField] float m_PixelsPerUnit = 100f;

		Sprite() { }

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		/// <summary>The pivot in pixels from the rect's corner.</summary>
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }

		/// <summary>A sprite showing rect of texture; pivot is normalized (0..1) as in Unity.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if ((object)texture == null) throw new ArgumentNullException("texture");
			Sprite s = new Sprite();
			s.m_Texture = texture;
			s.m_Rect = rect;
			s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.m_PixelsPerUnit = pixelsPerUnit;
			s.name = texture.name;
			return s;
		}
	}

	public class Material : Object
	{
		/// <summary>A plain material (this player draws nothing, so no shader is needed).</summary>
		public Material() { }
	}
}
