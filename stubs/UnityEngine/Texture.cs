// Stand-in of Unity (Texture, Texture2D, Shader, Material): textures keep their pixels in memory; nothing is uploaded or drawn.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>Pixels row 0 is the bottom row, as in Unity.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
		public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		/// <summary>
		/// Does nothing here; Unity uploads the changed pixels to the GPU copy.
		/// </summary>
		public void Apply() { }
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); } catch { return false; }
			if (img == null) return false;
			width = img.Width; height = img.Height; pixels = new Color[width * height];
			byte[] d = img.Data;
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
				}
			return true;
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader = new Shader();
		public Material(string contents) { }
		/// <summary>
		/// Always reports success here; Unity can return false.
		/// </summary>
		public bool SetPass(int pass) => true;
	}
}
