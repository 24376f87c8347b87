/*
 * Tests for `Texture2` cover loading a PNG by path from `Assets/Resources` under the current
 * directory, decoding PNG bytes, and failing on a missing path. They also cut a region out of an
 * ARGB image under each of the eight transform codes and check where its pixels land.
 */
using System;
using System.IO;
using Xunit;

public class Texture2Tests
{
	// A 2x2 RGBA PNG: red, green / blue, transparent white.
	static readonly byte[] Png = Convert.FromHexString("89504e470d0a1a0a0000000d494844520000000200000002080600000072b60d24000000134944415478da63f8cfc0f01f0c81340830000048c908f8c534fd050000000049454e44ae426082");

	[Fact]
	public void PngInResourcesReportsSizesAndPixels()
	{
		// A unique temporary folder keeps parallel runs from sharing the image file.
		string old = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "tex" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources", "img"));
		File.WriteAllBytes(Path.Combine(dir, "Assets", "Resources", "img", "t.png"), Png);
		// `CreateImage("img/t")` finds `Assets/Resources/img/t.png` relative to the current
		// directory, so the directory is changed and then restored in `finally`.
		Directory.SetCurrentDirectory(dir);
		try
		{
			Texture2 image = Texture2.CreateImage("img/t");
			// The logical size is the pixel size divided by `UiDrawer.ScaleFactor`, using integer
			// division.
			Assert.Equal(new[] { 2, 2, 2 / UiDrawer.ScaleFactor, 2 / UiDrawer.ScaleFactor }, new[] { image.GetPixelWidth(), image.GetPixelHeight(), image.GetLogicalWidth(), image.GetLogicalHeight() });
			int[] rgb = new int[4];
			// The arguments are the offset 0, a scan length of 2, the origin (0, 0) and a 2x2
			// area.
			image.GetRGB(ref rgb, 0, 2, 0, 0, 2, 2);
			// Pixels come back as packed ARGB, and the transparent pixel keeps its colour bits
			// with alpha 0.
			Assert.Equal(new[] { unchecked((int)0xFFFF0000), unchecked((int)0xFF00FF00), unchecked((int)0xFF0000FF), 0x00FFFFFF }, rgb);
		}
		finally
		{
			Directory.SetCurrentDirectory(old);
		}
	}

	[Fact]
	public void MissingPathThrows()
	{
		Assert.ThrowsAny<Exception>(() => Texture2.CreateImage("no/such/image"));
	}

	[Fact]
	public void CreateImageDecodesPngAndGivesNullOnBadBytes()
	{
		// The `(Array)` cast lets the `byte[]` be passed where `sbyte[]` is wanted.
		Assert.Equal(2, Texture2.CreateImage((sbyte[])(Array)Png, 0, Png.Length).GetPixelWidth());
		// Bytes that cannot be decoded give null, not an exception.
		Assert.Null(Texture2.CreateImage(new sbyte[] { 1, 2, 3, 4 }, 0, 4));
	}

	// The 3x2 region "abc/def" at (1, 1) of a 4x3 image, under each transform code, read back row by row.
	[Theory]
	[InlineData(0, 3, "abcdef")]
	[InlineData(1, 3, "defabc")]
	[InlineData(2, 3, "cbafed")]
	[InlineData(3, 3, "fedcba")]
	[InlineData(4, 2, "adbecf")]
	[InlineData(5, 2, "daebfc")]
	[InlineData(6, 2, "cfbead")]
	[InlineData(7, 2, "fcebda")]
	public void RegionUnderTransformHasPixelsWhereDrawn(int transform, int width, string expected)
	{
		int[] argb = new int[12];
		for (int i = 0; i < 12; i++)
		{
			// Row 0 and column 0 are filled with 'z', and the rest hold letters: i=5 (row 1, col
			// 1) gives index 0, 'a', and i=11 (row 2, col 3) gives index 5, 'f'. The top byte
			// makes every pixel opaque.
			argb[i] = -16777216 | (i % 4 == 0 || i < 4 ? 'z' : "abcdef"[(i / 4 - 1) * 3 + i % 4 - 1]);
		}
		Texture2 region = Texture2.CreateImage(Texture2.CreateRGBImage(argb, 4, 3, true), 1, 1, 3, 2, transform);
		int[] rgb = new int[6];
		// Codes 4 to 7 swap the axes, so the 3x2 region comes back 2 wide and 3 tall, which is why
		// the height is `6 / width`.
		region.GetRGB(ref rgb, 0, width, 0, 0, width, 6 / width);
		Assert.Equal(width, region.GetPixelWidth());
		// The low byte of each pixel holds the letter.
		Assert.Equal(expected, string.Concat(Array.ConvertAll(rgb, c => (char)(c & 255))));
		// The transform must not change alpha.
		Assert.All(rgb, c => Assert.Equal(255, c >>> 24));
	}
}
