public partial class BlockMixer : ImageMath
{
	
	
	/// <summary>
	/// Writes sixteen blended values into output. Each is placed relative to offset, and each added
	/// stride moves down one row, so with offset 10 and stride 8 the rows start at 10, 18, 26 and
	/// 34. It reads colors at indices 0 through 8, so colors needs at least nine elements. With a
	/// stride of at least one, the furthest index written is offset + 3*stride + 5; if output is
	/// too short for it, the write throws IndexOutOfRangeException.
	/// </summary>
	private static void FillTableOne(int[] output, int offset, int stride, int[] colors)
	{
		// Only ColorBlender's return values are stored; this method does no clamping or checking
		// of its own.
		output[offset] = ColorBlender.MixTwoOneOne(colors[3], colors[1], colors[0]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(colors[6], colors[1], colors[1]);
		output[offset + 4] = ColorBlender.MixFiveTwoOne(colors[3], colors[1], colors[6]);
		output[offset + 5] = ColorBlender.MixTwoOneOne(colors[2], colors[1], colors[3]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[5], colors[1], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(colors[5], colors[4], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(colors[4], colors[0], colors[0]);
		output[offset + stride + 5] = ColorBlender.MixFiveTwoOne(colors[6], colors[6], colors[0]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[4], colors[0], colors[5]);
		// The third-row writes use offset + 2*stride plus a column; with offset 10 and stride 8,
		// column 6 lands at index 32.
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[7], colors[2]);
		output[offset + stride + stride + 3] = ColorBlender.MixSevenToOne(colors[6], colors[6]);
		output[offset + stride + stride + 6] = ColorBlender.MixFiveTwoOne(colors[2], colors[7], colors[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[5], colors[3]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixThreeToOne(colors[0], colors[7]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixThreeToOne(colors[0], colors[6]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveToThree(colors[1], colors[8]);
	}
	
	
	/// <summary>
	/// Follows the same layout as FillTableOne: row r of the target starts at offset + r*stride,
	/// and colors is read at indices 0 through 8. The furthest index written is offset + 3*stride +
	/// 8, so output must reach that far, or the write throws IndexOutOfRangeException.
	/// </summary>
	private static void FillTableTwo(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[2], colors[1]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(colors[4], colors[0], colors[0]);
		output[offset + 6] = ColorBlender.MixFiveTwoOne(colors[6], colors[0], colors[2]);
		output[offset + 5] = ColorBlender.MixFiveToThree(colors[0], colors[4]);
		output[offset + stride] = ColorBlender.MixThreeToOne(colors[1], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[5], colors[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(colors[5], colors[5]);
		output[offset + stride + 4] = ColorBlender.MixThreeToOne(colors[2], colors[4]);
		// Every call in this row takes two entries from colors rather than three.
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(colors[8], colors[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[8], colors[5]);
		output[offset + stride + stride + 8] = ColorBlender.MixSevenToOne(colors[0], colors[2]);
		output[offset + stride + stride + 0] = ColorBlender.MixThreeToOne(colors[2], colors[4]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[6], colors[2]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(colors[2], colors[1]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[1], colors[8], colors[4]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixFiveToThree(colors[3], colors[0]);
	}
	
	
	/// <summary>
	/// Writes into four rows below offset using the same row-by-stride addressing as the other fill
	/// methods and reads colors up to index 8. With offset 0 and stride 10, the last write lands at
	/// index 38, so output needs at least 39 elements.
	/// </summary>
	private static void FillTableThree(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[3], colors[0]);
		output[offset + 0] = ColorBlender.MixThreeToOne(colors[5], colors[0]);
		output[offset + 7] = ColorBlender.MixThreeToOne(colors[0], colors[4]);
		output[offset + 7] = ColorBlender.MixFiveToThree(colors[2], colors[1]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[8], colors[6], colors[1]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[3], colors[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(colors[1], colors[1]);
		output[offset + stride + 7] = ColorBlender.MixFiveTwoOne(colors[6], colors[1], colors[8]);
		// This row draws on colors[3], colors[4], colors[7] and colors[8], mixed in different
		// pairs and triples.
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[0], colors[4], colors[7]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[3], colors[7]);
		output[offset + stride + stride + 4] = ColorBlender.MixSevenToOne(colors[8], colors[4]);
		output[offset + stride + stride + 5] = ColorBlender.MixFiveTwoOne(colors[7], colors[4], colors[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[8], colors[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(colors[5], colors[5]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixThreeToOne(colors[7], colors[7]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(colors[1], colors[4]);
	}
	
	
	/// <summary>
	/// Fills a regular 4x4 block whose top-left cell is output[offset], with the four columns at
	/// offset + 0..3 on each row. colors[4] is the first argument of every call. The top row and
	/// the two left columns also draw on colors[1] and colors[3]. The right half of the top two
	/// rows uses colors[5] instead of colors[3], and the lower-right cells use colors[8].
	/// colors[0], colors[2], colors[6] and colors[7] are never read, but index 8 is, so colors
	/// needs nine elements. output must reach offset + 3*stride + 3.
	/// </summary>
	private static void FillTableFour(int[] output, int offset, int stride, int[] colors)
	{
		// The two top corners mix colors[4] with both colors[1] and one side color. The cells
		// beside them use the same inputs through MixFiveTwoOne, in that argument order.
		output[offset] = ColorBlender.MixTwoOneOne(colors[4], colors[1], colors[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[3]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[5]);
		output[offset + 3] = ColorBlender.MixTwoOneOne(colors[4], colors[1], colors[5]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[4], colors[3], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(colors[4], colors[3], colors[1]);
		output[offset + stride + 2] = ColorBlender.MixSixOneOne(colors[4], colors[5], colors[1]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(colors[4], colors[5], colors[1]);
		// The two lower rows on the left take colors[3] as their only second color. On the right
		// they move from colors[8] alone to colors[5] with colors[8] near the top.
		output[offset + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[3]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[3]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(colors[4], colors[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(colors[4], colors[5], colors[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(colors[4], colors[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(colors[4], colors[8]);
	}
	
	
	/// <summary>
	/// Writes into four rows under offset with the same stride addressing and reads colors up to
	/// index 8. With stride 8 and offset 0, the furthest write is at 3*8 + 8 = 32, so output needs
	/// 33 elements.
	/// </summary>
	private static void FillTableFive(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[0], colors[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[6], colors[0], colors[1]);
		output[offset + 3] = ColorBlender.MixFiveTwoOne(colors[3], colors[1], colors[7]);
		output[offset + 4] = ColorBlender.MixFiveToThree(colors[2], colors[5]);
		output[offset + stride] = ColorBlender.MixThreeToOne(colors[1], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[1], colors[0]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[1], colors[2]);
		output[offset + stride + 4] = ColorBlender.MixThreeToOne(colors[6], colors[5]);
		// The third row pairs colors[8] with colors[4] and colors[6] at its first two cells.
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(colors[8], colors[4]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[8], colors[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[0], colors[0]);
		output[offset + stride + stride + 4] = ColorBlender.MixThreeToOne(colors[1], colors[5]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(colors[1], colors[1]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveTwoOne(colors[7], colors[4], colors[7]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixFiveToThree(colors[2], colors[5]);
	}
	
	
	/// <summary>
	/// Fills a 4x4 block at offset, and colors[4] is the first argument of every call. The left
	/// column draws on colors[0] in the upper rows and on colors[6] in the lower rows. The top row
	/// uses colors[1], the right column uses colors[5], and the bottom row uses colors[7].
	/// colors[2], colors[3] and colors[8] are never read, so the highest index read is 7. output
	/// must reach offset + 3*stride + 3.
	/// </summary>
	private static void FillTableSix(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[4], colors[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[0]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[5]);
		output[offset + 3] = ColorBlender.MixTwoOneOne(colors[4], colors[1], colors[5]);
		// The second row mixes colors[4] with colors[0] on its left half and with colors[5] and
		// colors[1] on its right half.
		output[offset + stride] = ColorBlender.MixThreeToOne(colors[4], colors[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[0]);
		output[offset + stride + 2] = ColorBlender.MixSixOneOne(colors[4], colors[5], colors[1]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(colors[4], colors[5], colors[1]);
		// The third row repeats the second row's pattern one row lower, with colors[6] in place of
		// colors[0] and colors[7] in place of colors[1].
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[4], colors[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[6]);
		output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(colors[4], colors[5], colors[7]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(colors[4], colors[5], colors[7]);
		// The bottom row's right corner mixes colors[4] with colors[7] and colors[5] through
		// MixTwoOneOne, just as the top-right corner mixes it with colors[1] and colors[5].
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[4], colors[7], colors[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(colors[4], colors[7], colors[5]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(colors[4], colors[7], colors[5]);
	}
	
	
	/// <summary>
	/// Fills a 4x4 block at offset, and colors[4] is the first argument of every call. The left two
	/// columns take colors[0] in the upper rows and colors[6] in the lower rows. The right two
	/// columns take colors[2] in the upper rows and colors[7] in the lower rows. colors[1] appears
	/// only in the two middle cells of the top row. colors[3], colors[5] and colors[8] are never
	/// read. output must reach offset + 3*stride + 3.
	/// </summary>
	private static void FillTableSeven(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[4], colors[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[0]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(colors[4], colors[1], colors[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(colors[4], colors[2]);
		output[offset + stride] = ColorBlender.MixThreeToOne(colors[4], colors[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(colors[4], colors[2]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(colors[4], colors[2]);
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[4], colors[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[6]);
		// The right two cells of this row both take colors[7] as their second color, so the
		// lower-right quarter of the block draws only on colors[4] and colors[7].
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(colors[4], colors[7]);
		output[offset + stride + stride + 3] = ColorBlender.MixSevenToOne(colors[4], colors[7]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[6]);
		// Only this bottom-row cell mixes three colors, combining colors[7] and colors[6] where
		// the left and right sides of the block meet.
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[4], colors[7], colors[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(colors[4], colors[7]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(colors[4], colors[7]);
	}
}
