/*
 * Checks the pixel-art upscaler ImageMath.ScaleBuffer at factors 2, 3 and 4 against the
 * ColorBlender mixes it is expected to use. A flat image must come back only larger, with the same
 * colour everywhere. A hard black-to-white edge and a lone white pixel must come back with blended
 * pixels, and each expected blend is passed through Opaque because the output carries full alpha
 * there.
 */
using Xunit;

public class ScalerTests
{
	const int Black = unchecked((int)0xFF000000), White = -1;

	static int Opaque(int color) => Black | color;

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void ScalesSizeAndKeepsOneColour(int scale)
	{
		int[] source = new int[5 * 3];
		// The colour is not passed through Opaque, so an unchanged alpha is checked as well.
		for (int i = 0; i < source.Length; i++) source[i] = unchecked((int)0xC0336699);
		int[] scaled = ImageMath.ScaleBuffer(scale, source, 5, 3);
		// Each side grows by the factor; at scale 3, 15 pixels become 15 × 9 = 135.
		Assert.Equal(5 * scale * 3 * scale, scaled.Length);
		Assert.All(scaled, p => Assert.Equal(source[0], p));
	}

	[Fact]
	public void SmoothsAnEdgeAsTheKernelsSay()
	{
		int[] source = { Black, Black, White, White, Black, Black, White, White };
		int m31 = Opaque(ColorBlender.MixThreeToOne(Black, White)), w31 = Opaque(ColorBlender.MixThreeToOne(White, Black));
		// Only the first 8 values are checked: output row 0 of a 4-wide image at scale 2. The two
		// pixels beside the edge become 3:1 mixes toward their own side.
		Assert.Equal(new[] { Black, Black, Black, m31, w31, White, White, White }, ImageMath.ScaleBuffer(2, source, 4, 2)[..8]);
		Assert.Equal(new[] { Black, Black, Black, Black, Black, m31, w31, White, White, White, White, White }, ImageMath.ScaleBuffer(3, source, 4, 2)[..12]);
		// At scale 4 the edge spreads over two pixels on each side, as 7:1 and then 5:3 mixes.
		Assert.Equal(new[] { Black, Black, Black, Black, Black, Black, Opaque(ColorBlender.MixSevenToOne(Black, White)), Opaque(ColorBlender.MixFiveToThree(Black, White)),
			Opaque(ColorBlender.MixFiveToThree(White, Black)), Opaque(ColorBlender.MixSevenToOne(White, Black)), White, White, White, White, White, White }, ImageMath.ScaleBuffer(4, source, 4, 2)[..16]);
		// A lone pixel is rounded: each block corner blends both neighbours beside it.
		int[] dot = ImageMath.ScaleBuffer(4, new[] { Black, Black, Black, Black, White, Black, Black, Black, Black }, 3, 3);
		// The output is 12 wide, so index 4 × 12 + 4 is the top-left corner of the centre pixel's
		// 4×4 block.
		Assert.Equal(Opaque(ColorBlender.MixTwoOneOne(White, Black, Black)), dot[4 * 12 + 4]);
		Assert.Equal(Opaque(ColorBlender.MixFiveTwoOne(White, Black, Black)), dot[4 * 12 + 5]);
		Assert.Equal(Opaque(ColorBlender.MixSixOneOne(White, Black, Black)), dot[5 * 12 + 5]);
	}
}
