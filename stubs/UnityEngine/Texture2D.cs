// Stand-in for UnityEngine.Texture2D: a 2D texture with a real pixel array.
namespace UnityEngine
{
	/// <summary>2D texture; SetPixel writes its pixels; LoadImage reads the size of PNG and JPEG data.</summary>
	public sealed partial class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		void Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				m_Pixels[y * width + x] = color;
			}
		}

		/// <summary>Uploads the pixels to the GPU; with no GPU the pixel array is already the texture.</summary>
		public void Apply()
		{
		}

		/// <summary>Takes the size of PNG or JPEG image data (pixels are not decoded); false for other data.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h))
			{
				return false;
			}
			Resize(w, h);
			return true;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++)
			{
				v = (v << 8) | d[at + i];
			}
			return v;
		}

		/// <summary>Reads width and height from a PNG IHDR chunk or a JPEG SOF marker.</summary>
		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null)
			{
				return false;
			}
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = BigEndian(d, 16, 4);
				h = BigEndian(d, 20, 4);
				return true;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length && d[i] == 0xFF)
				{
					int marker = d[i + 1];
					int len = BigEndian(d, i + 2, 2);
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = BigEndian(d, i + 5, 2);
						w = BigEndian(d, i + 7, 2);
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}
}
