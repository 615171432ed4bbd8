// Stand-in for UnityEngine.Texture, Texture2D, Sprite and Material: images are their size and name only
// (art is a blank placeholder); sizes of downloaded images are read from their PNG header.
using System;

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

		/// <summary>Takes the size of a PNG image (from its IHDR header); false (size unchanged) when the data is no PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			m_Width = BigEndian(data, 16);
			m_Height = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] d, int at) { return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3]; }

		/// <summary>A blank 1x1 PNG (what a screenshot of this player holds).</summary>
		internal static readonly byte[] BlankPng = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x01,
			0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4, 0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41,
			0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00, 0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00,
			0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82 };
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
