public partial class BlockMixer : ImageMath
	{
		/// <summary>
		/// Fills cells in four rows of output from the values in colors. Row r starts at offset + r
		/// * stride, and each cell adds a column offset to that base. Indices 0 through 8 of colors
		/// are read, so the array needs at least nine entries or indexing throws
		/// IndexOutOfRangeException. Nothing is bounds-checked before writing, so a throw partway
		/// leaves earlier cells already written. The method keeps no state between calls; its only
		/// effect is on output.
		/// </summary>
		private static void MixBlockOne(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[2], colors[0]);
output[offset + 0] = ColorBlender.MixFiveTwoOne(colors[4], colors[0], colors[0]);
output[offset + 8] = ColorBlender.MixFiveTwoOne(colors[0], colors[1], colors[4]);
output[offset + 2] = ColorBlender.MixFiveToThree(colors[1], colors[3]);
// The second row begins one stride past offset; with offset 20 and stride 16 this cell is index
// 36.
output[offset + stride] = ColorBlender.MixThreeToOne(colors[7], colors[1]);
output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[5], colors[1]);
output[offset + stride + 5] = ColorBlender.MixSevenToOne(colors[7], colors[3]);
output[offset + stride + 5] = ColorBlender.MixThreeToOne(colors[7], colors[7]);
// The third row starts at offset + 2 * stride, which is 52 with the same numbers.
output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[6], colors[7]);
output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[8], colors[1]);
output[offset + stride + stride + 5] = ColorBlender.MixSevenToOne(colors[8], colors[3]);
output[offset + stride + stride + 3] = ColorBlender.MixSevenToOne(colors[1], colors[5]);
// The fourth and last row starts at offset + 3 * stride, which is 68 in that example. The furthest
// cell is that base plus 6, which passes the first row's offset + 8 for any stride of 1 or more (3
// + 6 = 9).
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[8], colors[6]);
output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[6], colors[6], colors[0]);
output[offset + stride + stride + stride + 6] = ColorBlender.MixFiveToThree(colors[4], colors[3]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(colors[1], colors[8]);
		}

		/// <summary>
		/// Uses the same four-row layout and the same nine-entry colors requirement as MixBlockOne,
		/// but picks different source colors and blend calls per cell. The furthest cell written is
		/// offset + 3 * stride + 7, so with offset 0 and stride 8 output needs at least 32
		/// elements.
		/// </summary>
		private static void MixBlockTwo(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[7], colors[1]);
output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[7], colors[0], colors[1]);
output[offset + 5] = ColorBlender.MixFiveTwoOne(colors[0], colors[1], colors[6]);
output[offset + 6] = ColorBlender.MixFiveToThree(colors[2], colors[6]);
// Row bases come from adding stride repeatedly, so stride 8 puts rows two to four at 8, 16 and 24
// past offset.
output[offset + stride] = ColorBlender.MixThreeToOne(colors[2], colors[0]);
output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[3], colors[0]);
output[offset + stride + 6] = ColorBlender.MixSevenToOne(colors[2], colors[1]);
output[offset + stride + 2] = ColorBlender.MixThreeToOne(colors[3], colors[7]);
output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[6], colors[8]);
output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[4], colors[0]);
output[offset + stride + stride + 6] = ColorBlender.MixSevenToOne(colors[6], colors[0]);
output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(colors[4], colors[5]);
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[8], colors[4]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(colors[4], colors[6], colors[1]);
output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(colors[4], colors[4]);
output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveToThree(colors[5], colors[4]);
		}

		/// <summary>
		/// Another variant of the block fill with its own selection of colors per cell. It reads
		/// indices 0 through 8 of colors, and its last row reaches column 7, so output must extend
		/// to offset + 3 * stride + 7.
		/// </summary>
		private static void MixBlockThree(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[0], colors[1]);
output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[7], colors[1], colors[1]);
output[offset + 7] = ColorBlender.MixFiveTwoOne(colors[1], colors[0], colors[2]);
output[offset + 7] = ColorBlender.MixFiveToThree(colors[4], colors[8]);
output[offset + stride] = ColorBlender.MixThreeToOne(colors[2], colors[0]);
output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[1], colors[1]);
output[offset + stride + 7] = ColorBlender.MixSevenToOne(colors[0], colors[4]);
output[offset + stride + 4] = ColorBlender.MixThreeToOne(colors[8], colors[2]);
// The third-row base here is offset + 2 * stride; with offset 5 and stride 10 that is 25.
output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[2], colors[1]);
output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[6], colors[1]);
output[offset + stride + stride + 4] = ColorBlender.MixSevenToOne(colors[1], colors[6]);
output[offset + stride + stride + 6] = ColorBlender.MixSevenToOne(colors[8], colors[1]);
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[5], colors[6]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(colors[5], colors[7], colors[4]);
output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveToThree(colors[0], colors[7]);
output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveToThree(colors[2], colors[5]);
		}

		/// <summary>
		/// Another variant of the block fill whose first row reaches column 7 and whose last row
		/// reaches column 6. For a stride of at least 1 the last row is the furthest, because 3 *
		/// stride + 6 is at least 9 and so exceeds 7.
		/// </summary>
		private static void MixBlockFour(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[1], colors[0]);
output[offset + 1] = ColorBlender.MixFiveToThree(colors[8], colors[0]);
output[offset + 5] = ColorBlender.MixFiveTwoOne(colors[8], colors[0], colors[6]);
output[offset + 7] = ColorBlender.MixFiveToThree(colors[8], colors[6]);
output[offset + stride] = ColorBlender.MixSevenToOne(colors[8], colors[1]);
output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[5], colors[0]);
output[offset + stride + 2] = ColorBlender.MixSevenToOne(colors[3], colors[6]);
output[offset + stride + 2] = ColorBlender.MixThreeToOne(colors[1], colors[5]);
// With offset 0 and stride 9, this third-row cell is index 18 and the row's column-6 cell is 24.
output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[2], colors[0]);
output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[6], colors[5]);
output[offset + stride + stride + 6] = ColorBlender.MixSevenToOne(colors[3], colors[5]);
output[offset + stride + stride + 4] = ColorBlender.MixThreeToOne(colors[0], colors[0]);
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[0]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(colors[3], colors[7], colors[6]);
output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveTwoOne(colors[7], colors[1], colors[4]);
output[offset + stride + stride + stride + 6] = ColorBlender.MixFiveToThree(colors[2], colors[7]);
		}

		/// <summary>
		/// A block-fill variant whose second row reaches column 8 while the last row stops at
		/// column 6. The second row's stride + 8 never exceeds the last row's 3 * stride + 6 for a
		/// positive stride; at stride 1 both come to 9.
		/// </summary>
		private static void MixBlockFive(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[2], colors[0]);
output[offset + 0] = ColorBlender.MixThreeToOne(colors[3], colors[1]);
output[offset + 0] = ColorBlender.MixSevenToOne(colors[0], colors[7]);
output[offset + 4] = ColorBlender.MixFiveToThree(colors[3], colors[8]);
output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[5], colors[3], colors[0]);
output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[5], colors[0]);
output[offset + stride + 6] = ColorBlender.MixSevenToOne(colors[5], colors[8]);
// Column 8 on the second row: with offset 0 and stride 12 this is index 20, still before the third
// row begins at 24.
output[offset + stride + 8] = ColorBlender.MixFiveToThree(colors[6], colors[3]);
output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[4], colors[5], colors[2]);
output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[5], colors[0]);
output[offset + stride + stride + 6] = ColorBlender.MixSevenToOne(colors[2], colors[5]);
output[offset + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[6], colors[5], colors[3]);
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[5], colors[1]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixThreeToOne(colors[7], colors[2]);
output[offset + stride + stride + stride + 4] = ColorBlender.MixThreeToOne(colors[4], colors[2]);
output[offset + stride + stride + stride + 6] = ColorBlender.MixFiveToThree(colors[8], colors[4]);
		}

		/// <summary>
		/// Besides the calls used by the earlier variants, this one also calls MixTwoOneOne and
		/// MixSixOneOne. Its last row only reaches column 3, so the furthest cell depends on
		/// stride. At stride 1 the first row's offset + 7 is furthest (7 against 6). From stride 2
		/// onward, the last row's offset + 3 * stride + 3 dominates (9 against 7).
		/// </summary>
		private static void MixBlockSix(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[4], colors[0]);
output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[3], colors[0], colors[1]);
output[offset + 7] = ColorBlender.MixFiveTwoOne(colors[8], colors[1], colors[0]);
output[offset + 7] = ColorBlender.MixTwoOneOne(colors[0], colors[1], colors[3]);
output[offset + stride] = ColorBlender.MixThreeToOne(colors[3], colors[1]);
output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[1], colors[0]);
output[offset + stride + 1] = ColorBlender.MixSixOneOne(colors[0], colors[5], colors[1]);
output[offset + stride + 5] = ColorBlender.MixFiveTwoOne(colors[2], colors[8], colors[0]);
output[offset + stride + stride] = ColorBlender.MixSevenToOne(colors[0], colors[8]);
output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[5], colors[8]);
output[offset + stride + stride + 0] = ColorBlender.MixSixOneOne(colors[2], colors[5], colors[1]);
output[offset + stride + stride + 2] = ColorBlender.MixFiveTwoOne(colors[3], colors[7], colors[0]);
// The last row starts at offset + 3 * stride; with offset 0 and stride 5 this is 15, and its
// column-3 cell is 18.
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[4], colors[7]);
output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(colors[1], colors[8]);
output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveTwoOne(colors[2], colors[3], colors[3]);
output[offset + stride + stride + stride + 1] = ColorBlender.MixTwoOneOne(colors[2], colors[7], colors[2]);
		}

		/// <summary>
		/// Mixes the same set of blend calls as MixBlockSix, with different colors per cell. Its
		/// furthest cell is offset + 3 * stride + 8; with offset 4 and stride 10 that is 42, so
		/// output needs at least 43 elements.
		/// </summary>
		private static void MixBlockSeven(int[] output, int offset, int stride, int[] colors)
		{
		output[offset] = ColorBlender.MixFiveToThree(colors[0], colors[1]);
output[offset + 1] = ColorBlender.MixFiveToThree(colors[3], colors[0]);
output[offset + 8] = ColorBlender.MixFiveTwoOne(colors[3], colors[0], colors[2]);
output[offset + 2] = ColorBlender.MixTwoOneOne(colors[2], colors[0], colors[0]);
output[offset + stride] = ColorBlender.MixSevenToOne(colors[0], colors[0]);
output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[0], colors[1]);
output[offset + stride + 3] = ColorBlender.MixSixOneOne(colors[3], colors[1], colors[1]);
output[offset + stride + 4] = ColorBlender.MixFiveTwoOne(colors[0], colors[6], colors[1]);
// The third-row base with offset 4 and stride 10 is 24, and the column-4 cell two lines below is
// 28.
output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[3], colors[1]);
output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[3], colors[1]);
output[offset + stride + stride + 4] = ColorBlender.MixSixOneOne(colors[2], colors[6], colors[4]);
output[offset + stride + stride + 2] = ColorBlender.MixFiveTwoOne(colors[8], colors[1], colors[5]);
// The last row begins at offset + 3 * stride, which is 34 in the same example; its cells add
// columns 1, 8 and 3 to that base.
output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[1], colors[1]);
output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[3], colors[3], colors[5]);
output[offset + stride + stride + stride + 8] = ColorBlender.MixFiveTwoOne(colors[8], colors[8], colors[8]);
output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(colors[0], colors[8], colors[0]);
		}
	}
