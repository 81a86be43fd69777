// Stand-in for Unity's Texture and Texture2D (engine not available here): only sizes are kept,
// the pixels are not (every picture here is blank); LoadImage reads the size from a PNG header.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width
		{
			get { return m_Width; }
		}

		public virtual int height
		{
			get { return m_Height; }
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		// A PNG answers its size from the IHDR header; any other bytes keep the size and answer false.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
			{
				return false;
			}
			m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		// Blank white pixels, as many as the texture holds.
		public Color[] GetPixels()
		{
			Color[] pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = Color.white;
			}
			return pixels;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return BlankPng.Encode(m_Width, m_Height);
		}
	}
}
