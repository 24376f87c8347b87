public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Calls ColorBlender sixteen times and stores each result into target, reading source only at
	/// indices 0 to 8. Source must therefore hold at least nine elements, or the indexer throws
	/// IndexOutOfRangeException. The method is static and keeps no state, so target is the only
	/// thing it changes.
	/// </summary>
	private static void FillBlockOne(int[] target, int offset, int stride, int[] source)
	{
		// Rows are stepped by stride rather than by block width, so the block can sit anywhere in
		// a wider flattened image. For example, offset 10 and stride 16 give rows starting at 10,
		// 26, 42 and 58.
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixTwoOneOne(source[5], source[1], source[6]);
		target[offset] = ColorBlender.MixFiveTwoOne(source[7], source[1], source[3]);
		target[offset + 7] = ColorBlender.MixFiveTwoOne(source[6], source[0], source[5]);
		target[offset + 2] = ColorBlender.MixTwoOneOne(source[5], source[0], source[5]);
		target[row1] = ColorBlender.MixFiveTwoOne(source[3], source[1], source[1]);
		target[row1] = ColorBlender.MixSixOneOne(source[6], source[4], source[1]);
		target[row1 + 8] = ColorBlender.MixSixOneOne(source[4], source[6], source[1]);
		target[row1 + 7] = ColorBlender.MixFiveTwoOne(source[3], source[7], source[0]);
		target[row2] = ColorBlender.MixFiveToThree(source[1], source[2]);
		target[row2] = ColorBlender.MixSevenToOne(source[2], source[0]);
		target[row2 + 1] = ColorBlender.MixSevenToOne(source[2], source[5]);
		target[row2 + 2] = ColorBlender.MixFiveToThree(source[0], source[8]);
		// The last row's writes reach row3 + 5. With offset 10 and stride 16 that is index 63, so
		// target needs at least 64 elements. A negative offset or a target that is too short makes
		// the write throw.
		target[row3] = ColorBlender.MixFiveToThree(source[0], source[6]);
		target[row3] = ColorBlender.MixSevenToOne(source[4], source[7]);
		target[row3 + 5] = ColorBlender.MixSevenToOne(source[4], source[1]);
		target[row3 + 5] = ColorBlender.MixFiveToThree(source[6], source[3]);
	}

	/// <summary>
	/// Has the same signature and four-row addressing as FillBlockOne: stride separates the rows
	/// and source supplies nine entries by index. Only the column offsets and the ColorBlender
	/// calls differ.
	/// </summary>
	private static void FillBlockTwo(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		// Both arguments here name the same source entry. The call still goes through
		// ColorBlender, so its result depends on that method and not on this one.
		target[offset] = ColorBlender.MixFiveToThree(source[1], source[1]);
		target[offset + 1] = ColorBlender.MixThreeToOne(source[7], source[0]);
		target[offset + 4] = ColorBlender.MixSevenToOne(source[3], source[8]);
		target[offset + 7] = ColorBlender.MixFiveToThree(source[7], source[5]);
		target[row1] = ColorBlender.MixFiveTwoOne(source[1], source[4], source[1]);
		target[row1 + 1] = ColorBlender.MixSevenToOne(source[4], source[1]);
		target[row1 + 1] = ColorBlender.MixSevenToOne(source[3], source[7]);
		target[row1 + 1] = ColorBlender.MixFiveToThree(source[5], source[6]);
		target[row2] = ColorBlender.MixFiveTwoOne(source[7], source[7], source[0]);
		target[row2 + 1] = ColorBlender.MixSevenToOne(source[2], source[3]);
		target[row2 + 1] = ColorBlender.MixSevenToOne(source[2], source[5]);
		target[row2 + 3] = ColorBlender.MixFiveTwoOne(source[5], source[5], source[8]);
		// The farthest write in this method is row3 + 7. With offset 0 and stride 16 that is index
		// 55, so target must hold at least 56 elements.
		target[row3] = ColorBlender.MixFiveToThree(source[7], source[3]);
		target[row3] = ColorBlender.MixThreeToOne(source[5], source[8]);
		target[row3 + 2] = ColorBlender.MixThreeToOne(source[8], source[5]);
		target[row3 + 7] = ColorBlender.MixFiveToThree(source[0], source[5]);
	}

	/// <summary>
	/// Uses the same row layout as the other fill methods, and its source reads again span indices
	/// 0 to 8. Its columns reach as far as row1 + 8 and row2 + 7.
	/// </summary>
	private static void FillBlockThree(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixFiveToThree(source[1], source[1]);
		target[offset + 1] = ColorBlender.MixFiveToThree(source[6], source[1]);
		target[offset + 4] = ColorBlender.MixFiveTwoOne(source[8], source[0], source[7]);
		target[offset + 6] = ColorBlender.MixTwoOneOne(source[1], source[0], source[0]);
		target[row1] = ColorBlender.MixSevenToOne(source[1], source[0]);
		target[row1 + 1] = ColorBlender.MixSevenToOne(source[5], source[1]);
		target[row1 + 8] = ColorBlender.MixSixOneOne(source[5], source[0], source[1]);
		target[row1 + 8] = ColorBlender.MixFiveTwoOne(source[5], source[5], source[1]);
		target[row2] = ColorBlender.MixSevenToOne(source[2], source[8]);
		target[row2] = ColorBlender.MixSevenToOne(source[6], source[6]);
		target[row2 + 7] = ColorBlender.MixSixOneOne(source[5], source[8], source[2]);
		target[row2 + 3] = ColorBlender.MixFiveTwoOne(source[6], source[6], source[5]);
		// Here the largest index is row3 + 4 whenever stride is at least 5. For example, offset 0
		// and stride 16 give 52, so target needs 53 elements.
		target[row3] = ColorBlender.MixFiveToThree(source[2], source[0]);
		target[row3] = ColorBlender.MixFiveToThree(source[1], source[5]);
		target[row3 + 2] = ColorBlender.MixFiveTwoOne(source[1], source[3], source[4]);
		target[row3 + 4] = ColorBlender.MixTwoOneOne(source[6], source[5], source[8]);
	}

	/// <summary>
	/// Writes four rows spaced by stride into target and reads source up to index 8. Its bottom row
	/// only uses columns 0, 1 and 4 past row3.
	/// </summary>
	private static void FillBlockFour(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixFiveToThree(source[7], source[1]);
		target[offset + 1] = ColorBlender.MixThreeToOne(source[5], source[1]);
		target[offset + 7] = ColorBlender.MixThreeToOne(source[1], source[4]);
		target[offset] = ColorBlender.MixFiveToThree(source[5], source[4]);
		target[row1] = ColorBlender.MixFiveTwoOne(source[5], source[3], source[1]);
		target[row1] = ColorBlender.MixSevenToOne(source[5], source[1]);
		target[row1 + 4] = ColorBlender.MixSevenToOne(source[7], source[4]);
		target[row1 + 2] = ColorBlender.MixFiveTwoOne(source[7], source[6], source[5]);
		target[row2] = ColorBlender.MixFiveTwoOne(source[4], source[4], source[7]);
		target[row2] = ColorBlender.MixSixOneOne(source[2], source[0], source[1]);
		target[row2 + 4] = ColorBlender.MixSixOneOne(source[4], source[4], source[7]);
		target[row2 + 5] = ColorBlender.MixFiveTwoOne(source[1], source[3], source[8]);
		// With offset 0 and stride 16 the last write lands at row3 + 4 = 52. Because row2 + 5 = 37
		// is smaller, target needs 53 elements.
		target[row3] = ColorBlender.MixTwoOneOne(source[0], source[7], source[7]);
		target[row3 + 1] = ColorBlender.MixFiveTwoOne(source[1], source[2], source[5]);
		target[row3 + 1] = ColorBlender.MixFiveTwoOne(source[4], source[8], source[8]);
		target[row3 + 4] = ColorBlender.MixTwoOneOne(source[4], source[0], source[4]);
	}

	/// <summary>
	/// Reaches farther to the right than most of the fill methods. It writes offset + 8 on the
	/// first row and row3 + 8 on the last.
	/// </summary>
	private static void FillBlockFive(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixFiveToThree(source[7], source[0]);
		target[offset + 1] = ColorBlender.MixThreeToOne(source[7], source[0]);
		target[offset + 8] = ColorBlender.MixThreeToOne(source[2], source[3]);
		target[offset + 7] = ColorBlender.MixFiveToThree(source[0], source[1]);
		target[row1] = ColorBlender.MixFiveTwoOne(source[7], source[6], source[1]);
		target[row1] = ColorBlender.MixSevenToOne(source[1], source[0]);
		target[row1 + 5] = ColorBlender.MixSevenToOne(source[2], source[7]);
		target[row1 + 6] = ColorBlender.MixFiveTwoOne(source[0], source[4], source[1]);
		target[row2] = ColorBlender.MixFiveTwoOne(source[7], source[7], source[6]);
		target[row2] = ColorBlender.MixSevenToOne(source[1], source[4]);
		target[row2 + 3] = ColorBlender.MixSevenToOne(source[6], source[7]);
		target[row2 + 5] = ColorBlender.MixFiveToThree(source[7], source[6]);
		// The bottom row decides the required length. With offset 0 and stride 16, row3 is 48 and
		// row3 + 8 is 56, so target must hold at least 57 elements.
		target[row3] = ColorBlender.MixFiveToThree(source[8], source[1]);
		target[row3 + 1] = ColorBlender.MixThreeToOne(source[8], source[2]);
		target[row3 + 3] = ColorBlender.MixSevenToOne(source[7], source[4]);
		target[row3 + 8] = ColorBlender.MixFiveToThree(source[4], source[3]);
	}

	/// <summary>
	/// Follows the same contract as the other fill methods: source needs nine entries, and target
	/// must cover four rows spaced by stride from offset.
	/// </summary>
	private static void FillBlockSix(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixTwoOneOne(source[7], source[1], source[3]);
		target[offset + 1] = ColorBlender.MixFiveTwoOne(source[7], source[1], source[0]);
		target[offset + 5] = ColorBlender.MixFiveTwoOne(source[1], source[1], source[3]);
		target[offset + 6] = ColorBlender.MixTwoOneOne(source[2], source[1], source[5]);
		target[row1] = ColorBlender.MixFiveTwoOne(source[1], source[4], source[1]);
		target[row1] = ColorBlender.MixSixOneOne(source[0], source[2], source[1]);
		target[row1 + 1] = ColorBlender.MixSixOneOne(source[2], source[3], source[1]);
		target[row1 + 6] = ColorBlender.MixFiveTwoOne(source[7], source[1], source[0]);
		target[row2] = ColorBlender.MixFiveToThree(source[3], source[3]);
		target[row2] = ColorBlender.MixSevenToOne(source[3], source[0]);
		target[row2 + 4] = ColorBlender.MixSevenToOne(source[8], source[2]);
		target[row2 + 1] = ColorBlender.MixFiveToThree(source[8], source[1]);
		// The bottom row touches only row3 and row3 + 1. With offset 0 and stride 16 the highest
		// index is 49, and row2 + 4 = 36 lies below it, so target needs 50 elements.
		target[row3] = ColorBlender.MixFiveToThree(source[7], source[3]);
		target[row3 + 1] = ColorBlender.MixSevenToOne(source[5], source[3]);
		target[row3] = ColorBlender.MixSevenToOne(source[2], source[0]);
		target[row3] = ColorBlender.MixFiveToThree(source[0], source[3]);
	}

	/// <summary>
	/// Is the last of the fill methods and uses the same offset and stride addressing. Its columns
	/// stay within 0 to 6 past each row start.
	/// </summary>
	private static void FillBlockSeven(int[] target, int offset, int stride, int[] source)
	{
		int row1 = offset + stride;
		int row2 = row1 + stride;
		int row3 = row2 + stride;
		target[offset] = ColorBlender.MixFiveToThree(source[6], source[7]);
		target[offset] = ColorBlender.MixSevenToOne(source[7], source[7]);
		target[offset + 6] = ColorBlender.MixSevenToOne(source[3], source[4]);
		target[offset + 2] = ColorBlender.MixFiveToThree(source[5], source[1]);
		target[row1] = ColorBlender.MixFiveToThree(source[7], source[0]);
		target[row1 + 1] = ColorBlender.MixSevenToOne(source[6], source[0]);
		target[row1 + 5] = ColorBlender.MixSevenToOne(source[8], source[0]);
		target[row1 + 1] = ColorBlender.MixFiveToThree(source[5], source[6]);
		target[row2] = ColorBlender.MixFiveTwoOne(source[1], source[3], source[0]);
		// All three arguments come from source[5]. Repeated entries are valid input because
		// ColorBlender receives plain int values.
		target[row2 + 1] = ColorBlender.MixSixOneOne(source[5], source[5], source[5]);
		target[row2 + 3] = ColorBlender.MixSixOneOne(source[1], source[1], source[3]);
		target[row2 + 5] = ColorBlender.MixFiveTwoOne(source[6], source[6], source[4]);
		// The last row's writes end at row3 + 5. With offset 0 and stride 16 that is 53, so target
		// must hold at least 54 elements. The first row's offset + 6 only matters when stride is
		// below 1.
		target[row3] = ColorBlender.MixTwoOneOne(source[3], source[7], source[1]);
		target[row3 + 1] = ColorBlender.MixFiveTwoOne(source[8], source[3], source[4]);
		target[row3 + 2] = ColorBlender.MixFiveTwoOne(source[8], source[5], source[5]);
		target[row3 + 5] = ColorBlender.MixTwoOneOne(source[3], source[0], source[7]);
	}
}
