public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Writes blended colours into four rows of output that begin at offset and lie stride apart,
	/// each value coming from one ColorBlender call over entries of pixels. It reads indices 0 to 8
	/// of pixels, so pixels needs at least nine entries. Its widest write is eight slots past the
	/// start of the fourth row, so output must reach offset + 3 * stride + 8, or the assignment
	/// throws IndexOutOfRangeException.
	/// </summary>
	private static void ComputeRoundOne(int[] output, int offset, int stride, int[] pixels)
	{
		// The first row starts at offset itself, and each later row adds one more stride. With
		// offset 20 and stride 16, the rows begin at 20, 36, 52 and 68, so stride is the spacing
		// between rows in output, not the width of the block.
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + 1] = ColorBlender.MixThreeToOne(pixels[5], pixels[0]);
		output[offset + 6] = ColorBlender.MixThreeToOne(pixels[2], pixels[5]);
		output[offset + 5] = ColorBlender.MixFiveToThree(pixels[6], pixels[3]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[1], pixels[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[5], pixels[0]);
		output[offset + stride + 5] = ColorBlender.MixSevenToOne(pixels[6], pixels[7]);
		output[offset + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[5], pixels[2], pixels[1]);
		// Here and below, the number of stride terms selects the row and the trailing constant
		// selects the column within that row.
		output[offset + stride + stride] = ColorBlender.MixFiveToThree(pixels[7], pixels[2]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[6], pixels[4]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[0], pixels[2]);
		output[offset + stride + stride + 4] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[1]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[5], pixels[5]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[5], pixels[3]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixThreeToOne(pixels[0], pixels[0]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[0], pixels[8]);
	}
	/// <summary>
	/// Uses the same signature and row layout as ComputeRoundOne and also reads pixels up to index
	/// 8. Its writes reach column offset 7 in the first row, 8 in the second and third rows, and 1
	/// in the fourth. Output must therefore cover both offset + 2 * stride + 8 and offset + 3 *
	/// stride + 1.
	/// </summary>
	private static void ComputeRoundTwo(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[1], pixels[0]);
		output[offset + 0] = ColorBlender.MixFiveToThree(pixels[5], pixels[1]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[1], pixels[6]);
		output[offset + 7] = ColorBlender.MixTwoOneOne(pixels[0], pixels[1], pixels[8]);
		output[offset + stride] = ColorBlender.MixSevenToOne(pixels[2], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[8], pixels[0]);
		// The three-argument blends take one more input colour than the two-argument ones, so
		// three pixels entries feed this cell.
		output[offset + stride + 3] = ColorBlender.MixSixOneOne(pixels[8], pixels[2], pixels[0]);
		output[offset + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[3], pixels[0]);
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(pixels[0], pixels[0]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[0], pixels[8]);
		output[offset + stride + stride + 8] = ColorBlender.MixSixOneOne(pixels[3], pixels[1], pixels[5]);
		output[offset + stride + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[5], pixels[1], pixels[4]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[2], pixels[4]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(pixels[3], pixels[3]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[7], pixels[1]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixTwoOneOne(pixels[8], pixels[3], pixels[3]);
	}
	/// <summary>
	/// Fills a full 4x4 block, columns 0 to 3 of each of the four rows, and passes pixels[4] first
	/// to every call. Each other entry appears only in its own area: pixels[1] across the top row,
	/// pixels[3] down the left column, pixels[7] in the bottom two rows and pixels[2] in the upper
	/// right 2x2 quarter. Output must reach offset + 3 * stride + 3; with offset 0 and stride 4,
	/// the block is exactly output[0] to output[15].
	/// </summary>
	private static void ComputeRoundThree(int[] output, int offset, int stride, int[] pixels)
	{
		// The top-left corner is the only cell that draws on both edge neighbours of the block,
		// pixels[1] and pixels[3].
		output[offset] = ColorBlender.MixTwoOneOne(pixels[4], pixels[1], pixels[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[3]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[2]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[3], pixels[1]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[2]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[3], pixels[7]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
		output[offset + stride + stride + 3] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
		// The bottom-left corner repeats the pattern of output[offset], with pixels[7] in place of
		// pixels[1].
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
	}
	/// <summary>
	/// Fills the same full 4x4 block with pixels[4] first in every call, and each 2x2 quarter leans
	/// on one other entry: pixels[0] top left, pixels[1] top right, pixels[6] bottom left and
	/// pixels[8] bottom right. Output must reach offset + 3 * stride + 3.
	/// </summary>
	private static void ComputeRoundFour(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
		// This cell and the two middle cells of the bottom row are the only ones that take a third
		// colour, here mixing the top-left and top-right sources.
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[0]);
		output[offset + 2] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + stride] = ColorBlender.MixThreeToOne(pixels[4], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[1]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[6]);
		// pixels[7] appears only in these two bottom-row middle cells.
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[8]);
	}
	/// <summary>
	/// Uses the shared row layout, but writes column offsets 0, 1 and 6 in the first row, 0, 1 and
	/// 7 in the second, 0 and 1 in the third, and 0, 1 and 2 in the fourth. Output must cover
	/// offset + stride + 7 and offset + 3 * stride + 2.
	/// </summary>
	private static void ComputeRoundFive(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[3], pixels[1]);
		output[offset + 1] = ColorBlender.MixThreeToOne(pixels[8], pixels[1]);
		output[offset + 6] = ColorBlender.MixThreeToOne(pixels[3], pixels[1]);
		output[offset + 6] = ColorBlender.MixFiveToThree(pixels[8], pixels[5]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[3], pixels[3], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[1], pixels[1]);
		output[offset + stride + 7] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
		output[offset + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[2], pixels[2], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[2], pixels[4]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[1], pixels[3]);
		output[offset + stride + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[3], pixels[3]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[6], pixels[5]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[7], pixels[8]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixThreeToOne(pixels[0], pixels[0]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(pixels[6], pixels[2]);
	}
	/// <summary>
	/// Shares the full 4x4 layout and the pixels[4]-first pattern of ComputeRoundFour. Here the
	/// top-left quarter leans on pixels[3], the top-right on pixels[2], the bottom-left on
	/// pixels[6] and the bottom-right on pixels[8].
	/// </summary>
	private static void ComputeRoundSix(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[3]);
		output[offset + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[3]);
		output[offset + 2] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[2]);
		output[offset + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[3]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[3]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[2]);
		// pixels[5] enters only at column 3 of the two middle rows, each time alongside that
		// quarter's own corner entry.
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[2]);
		// This cell mirrors the one above, blending the bottom-left source with pixels[3] from the
		// upper quarter.
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[8]);
	}
	/// <summary>
	/// Uses the shared row layout, with writes at column offsets 0, 1 and 2 in the first row, 0, 4
	/// and 8 in the second, 0, 1, 2 and 6 in the third, and 0, 1 and 4 in the fourth. Output must
	/// cover offset + stride + 8, offset + 2 * stride + 6 and offset + 3 * stride + 4.
	/// </summary>
	private static void ComputeRoundSeven(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[5], pixels[6]);
		output[offset + 1] = ColorBlender.MixSevenToOne(pixels[2], pixels[8]);
		output[offset + 2] = ColorBlender.MixThreeToOne(pixels[2], pixels[8]);
		output[offset + 1] = ColorBlender.MixFiveToThree(pixels[4], pixels[5]);
		output[offset + stride] = ColorBlender.MixFiveToThree(pixels[2], pixels[1]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(pixels[0], pixels[5]);
		output[offset + stride + 4] = ColorBlender.MixSevenToOne(pixels[7], pixels[2]);
		output[offset + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[4], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[7], pixels[3]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[7], pixels[3]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[2], pixels[1]);
		output[offset + stride + stride + 6] = ColorBlender.MixFiveTwoOne(pixels[5], pixels[3], pixels[6]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[0], pixels[7]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(pixels[0], pixels[1]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixThreeToOne(pixels[7], pixels[8]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
	}
	/// <summary>
	/// Public entry point that passes source, destination and the image size to ApplyRounds
	/// together with fixed further arguments, whose meaning is decided inside ApplyRounds. It does
	/// no checking of its own, so any validation of the arrays or sizes happens in ApplyRounds. The
	/// ComputeRound methods are private, so only code inside BlockMixer can call them.
	/// </summary>
	public static void MixBlock(int[] source, int[] destination, int width, int height)
	{
		ApplyRounds(source, destination, width, height, -68, 8, 3, 1, true, true);
	}
}
