using System;
using UnityEngine;

/// <summary>
/// The game's image: a Texture2D (rows bottom-up) read and written as ARGB ints in top-down rows.
/// Pixel sizes are the texture's; logical sizes are pixels / UiDrawer.ScaleFactor.
/// </summary>
public class Texture2
{
	public Texture2D Texture;

	public Color DrawColor = Color.white;

	Texture2(Texture2D texture)
	{
		Texture = texture;
	}

	/// <summary>Loads a Resources image; throws when there is none, so callers fall back to saved bytes.</summary>
	public static Texture2 CreateImage(string path)
	{
		Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
		if (texture == null)
		{
			throw new ArgumentException("No image resource: " + path);
		}
		return new Texture2(texture);
	}

	/// <summary>Decodes encoded image bytes; null when they don't decode.</summary>
	public static Texture2 CreateImage(sbyte[] data, int offset, int length)
	{
		byte[] bytes = new byte[length];
		Buffer.BlockCopy(data, offset, bytes, 0, length);
		Texture2D texture = new Texture2D(0, 0);
		return texture.LoadImage(bytes) ? new Texture2(texture) : null;
	}

	public static Texture2 CreateImage(int width, int height)
	{
		return new Texture2(new Texture2D(width, height));
	}

	/// <summary>Image from ARGB ints in top-down rows; without processAlpha every pixel is opaque.</summary>
	public static Texture2 CreateRGBImage(int[] argb, int width, int height, bool processAlpha)
	{
		Color[] pixels = new Color[width * height];
		for (int i = 0; i < pixels.Length; i++)
		{
			int c = argb[(height - 1 - i / width) * width + i % width];
			pixels[i] = ColorFromRgb(c);
			pixels[i].a = processAlpha ? (c >> 24 & 255) / 255f : 1f;
		}
		Texture2 image = CreateImage(width, height);
		image.Texture.SetPixels(pixels);
		image.Texture.Apply();
		return image;
	}

	/// <summary>
	/// The region (x, y, width, height) of source under UiDrawer's transform codes: 1 flips rows, 2 flips
	/// columns, 3 both; 5 turns 90° clockwise, 6 turns 270°, 4 and 7 mirror columns then turn 270° and 90°.
	/// </summary>
	public static Texture2 CreateImage(Texture2 source, int x, int y, int width, int height, int transform)
	{
		int[] rgb = new int[width * height], result = new int[width * height];
		source.GetRGB(ref rgb, 0, width, x, y, width, height);
		for (int j = 0; j < height; j++)
		{
			for (int i = 0; i < width; i++)
			{
				int col = (transform & 2) != 0 ? width - 1 - i : i, row = (transform & 1) != 0 ? height - 1 - j : j;
				result[transform < 4 ? row * width + col : col * height + row] = rgb[j * width + i];
			}
		}
		return transform < 4 ? CreateRGBImage(result, width, height, true) : CreateRGBImage(result, height, width, true);
	}

	/// <summary>Reads pixels (x, y, width, height), y from the top, as ARGB ints into rgb[offset + row * scan + col].</summary>
	public void GetRGB(ref int[] rgb, int offset, int scan, int x, int y, int width, int height)
	{
		Color[] pixels = Texture.GetPixels(x, Texture.height - y - height, width, height);
		for (int j = 0; j < height; j++)
		{
			for (int i = 0; i < width; i++)
			{
				Color c = pixels[(height - 1 - j) * width + i];
				rgb[offset + j * scan + i] = (int)(c.a * 255f + 0.5f) << 24 | (int)(c.r * 255f + 0.5f) << 16 | (int)(c.g * 255f + 0.5f) << 8 | (int)(c.b * 255f + 0.5f);
			}
		}
	}

	public int GetPixelWidth()
	{
		return Texture.width;
	}

	public int GetPixelHeight()
	{
		return Texture.height;
	}

	public int GetLogicalWidth()
	{
		return Texture.width / UiDrawer.ScaleFactor;
	}

	public int GetLogicalHeight()
	{
		return Texture.height / UiDrawer.ScaleFactor;
	}

	/// <summary>The colour of a 0xRRGGBB int.</summary>
	public static Color ColorFromRgb(int rgb)
	{
		return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
	}

	/// <summary>Called between SetPixels and Apply on a new texture; the stand-in has no texture settings to make.</summary>
	public static void ConfigureTexture(Texture2D texture)
	{
	}
}
