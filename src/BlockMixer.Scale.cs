/*
 * Provides the public Scale entry point for BlockMixer, plus seven private routines that fill a
 * block of an output pixel array with blended colors. Scale does no work of its own: it passes
 * source, output, width and height to ApplyRounds along with a fixed set of further arguments, so
 * its behavior is whatever ApplyRounds does with them. Each FillBlock routine reads entries 0 to 8
 * of a colors array, blends two or three of them at a time through ColorBlender, and stores each
 * result at offset plus a multiple of stride plus a small column offset. The routines keep no
 * state and never read output back, so each call's writes depend only on its arguments.
 */
using UnityEngine;
public partial class BlockMixer : ImageMath {
	/// <summary>
	/// Fills the block using only the two- and three-input ColorBlender mixes that take no
	/// SixOneOne or TwoOneOne weighting. colors must hold at least 9 entries, since index 8 is
	/// read. Writes fall on four rows, starting at offset, offset + stride, offset + 2*stride and
	/// offset + 3*stride, with column offsets up to 8. So output must reach offset + 2*stride + 8.
	/// For example, with offset 0 and stride 10 that is index 28.
	/// </summary>
	private static void FillBlockA(int[] output, int offset, int stride, int[] colors)
	{
		// Plain offset addresses the block's first row. Each extra "+ stride" further down moves
		// one output row lower, so stride must equal the output row width in pixels.
		output[offset] = ColorBlender.MixFiveToThree(colors[5], colors[0]);
		output[offset + 0] = ColorBlender.MixThreeToOne(colors[6], colors[1]);
		output[offset + 0] = ColorBlender.MixThreeToOne(colors[4], colors[3]);
		output[offset + 5] = ColorBlender.MixFiveToThree(colors[5], colors[4]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[2], colors[7], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[1], colors[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(colors[6], colors[2]);
		// colors[4] is passed both as the first and as the third argument, so one source color
		// fills two weight slots of the same mix.
		output[offset + stride + 0] = ColorBlender.MixFiveTwoOne(colors[4], colors[6], colors[4]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[0], colors[5], colors[5]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(colors[5], colors[2]);
		output[offset + stride + stride + 8] = ColorBlender.MixSevenToOne(colors[4], colors[4]);
		output[offset + stride + stride + 5] = ColorBlender.MixFiveTwoOne(colors[8], colors[5], colors[6]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[7], colors[2]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(colors[8], colors[1]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixThreeToOne(colors[3], colors[6]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveToThree(colors[0], colors[8]);
	}

	/// <summary>
	/// Uses the same four ColorBlender mixes as FillBlockA, with different pairings of colors
	/// entries and column offsets. The furthest write is offset + 3*stride + 8. With offset 5 and
	/// stride 12, the rows start at 5, 17, 29 and 41, and the last write lands at 49.
	/// </summary>
	private static void FillBlockB(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[0], colors[1]);
		output[offset + 1] = ColorBlender.MixThreeToOne(colors[3], colors[1]);
		output[offset + 8] = ColorBlender.MixThreeToOne(colors[3], colors[0]);
		output[offset + 3] = ColorBlender.MixFiveToThree(colors[8], colors[3]);
		// colors[1] appears twice in this three-input mix, first and last.
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[1], colors[0], colors[1]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[6], colors[0]);
		output[offset + stride + 7] = ColorBlender.MixSevenToOne(colors[4], colors[3]);
		output[offset + stride + 1] = ColorBlender.MixFiveTwoOne(colors[7], colors[5], colors[8]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[6], colors[7], colors[2]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[5], colors[1]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(colors[2], colors[4]);
		output[offset + stride + stride + 7] = ColorBlender.MixFiveToThree(colors[0], colors[4]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[0], colors[2]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixThreeToOne(colors[4], colors[2]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixSevenToOne(colors[4], colors[6]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixFiveToThree(colors[0], colors[2]);
	}

	/// <summary>
	/// Fills the block like the earlier routines, but the lower two rows also use MixSixOneOne and
	/// MixTwoOneOne, which take three colors each. colors needs at least 9 entries, because index 8
	/// is read on the first row and the last row.
	/// </summary>
	private static void FillBlockC(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[1], colors[0]);
		output[offset + 0] = ColorBlender.MixThreeToOne(colors[2], colors[1]);
		output[offset + 4] = ColorBlender.MixSevenToOne(colors[1], colors[8]);
		output[offset + 8] = ColorBlender.MixFiveToThree(colors[2], colors[2]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[5], colors[5], colors[0]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[6], colors[1]);
		output[offset + stride + 6] = ColorBlender.MixSevenToOne(colors[7], colors[6]);
		output[offset + stride + 6] = ColorBlender.MixFiveToThree(colors[3], colors[0]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[0], colors[6], colors[5]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(colors[1], colors[0], colors[1]);
		output[offset + stride + stride + 4] = ColorBlender.MixSixOneOne(colors[2], colors[4], colors[0]);
		output[offset + stride + stride + 2] = ColorBlender.MixFiveTwoOne(colors[2], colors[3], colors[7]);
		// The fourth row begins with a three-input MixTwoOneOne, where the routines above began it
		// with a two-input mix.
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(colors[5], colors[4], colors[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[2], colors[3], colors[1]);
		output[offset + stride + stride + stride + 6] = ColorBlender.MixFiveTwoOne(colors[3], colors[8], colors[8]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixTwoOneOne(colors[0], colors[3], colors[5]);
	}

	/// <summary>
	/// Follows the same pattern as FillBlockC: two-input mixes on the first two rows, and
	/// three-input mixes, including MixSixOneOne and MixTwoOneOne, on the last two. It reads colors
	/// indices 0 to 8 and writes no further right than column offset 8 on any row.
	/// </summary>
	private static void FillBlockD(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[8], colors[0]);
		output[offset + 0] = ColorBlender.MixThreeToOne(colors[3], colors[0]);
		output[offset + 1] = ColorBlender.MixSevenToOne(colors[1], colors[2]);
		output[offset + 7] = ColorBlender.MixFiveToThree(colors[6], colors[7]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[2], colors[4], colors[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[6], colors[1]);
		output[offset + stride + 7] = ColorBlender.MixSevenToOne(colors[8], colors[8]);
		output[offset + stride + 8] = ColorBlender.MixFiveToThree(colors[0], colors[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[8], colors[4], colors[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(colors[0], colors[4], colors[4]);
		output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(colors[1], colors[3], colors[2]);
		// Every argument here is colors[2], so the stored value is a mix of that single entry with
		// itself.
		output[offset + stride + stride + 7] = ColorBlender.MixFiveTwoOne(colors[2], colors[2], colors[2]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(colors[5], colors[0], colors[5]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[7], colors[3], colors[3]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveTwoOne(colors[8], colors[7], colors[8]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixTwoOneOne(colors[4], colors[1], colors[8]);
	}

	/// <summary>
	/// Public entry point. Callers supply source, output and the width and height values. The
	/// meaning of the fixed trailing arguments is defined entirely by ApplyRounds.
	/// </summary>
	public static void Scale(int[] source, int[] output, int width, int height)
	{
		// Passes BlockMixer.ApplyRounds the caller's arrays and sizes unchanged, followed by six
		// constants. Scale returns as soon as ApplyRounds does, and it adds no checks on width,
		// height or the array lengths.
		BlockMixer.ApplyRounds(source, output, width, height, -42, 1, 4, 0, false, true);
	}

	/// <summary>
	/// Unlike the other routines, every value here comes from a three-input mix: MixTwoOneOne,
	/// MixFiveTwoOne or MixSixOneOne. None of the two-input blends is used. Indices 0 to 8 of
	/// colors are read, so a shorter array throws IndexOutOfRangeException.
	/// </summary>
	private static void FillBlockE(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixTwoOneOne(colors[8], colors[1], colors[8]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(colors[6], colors[1], colors[6]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[5], colors[0], colors[5]);
		output[offset + 7] = ColorBlender.MixTwoOneOne(colors[4], colors[0], colors[0]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[0], colors[4], colors[1]);
		output[offset + stride + 0] = ColorBlender.MixSixOneOne(colors[5], colors[8], colors[1]);
		output[offset + stride + 3] = ColorBlender.MixSixOneOne(colors[3], colors[1], colors[1]);
		output[offset + stride + 0] = ColorBlender.MixFiveTwoOne(colors[2], colors[8], colors[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[3], colors[0], colors[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(colors[2], colors[3], colors[6]);
		// This write uses column offset 8 on the third row, the widest reach in this routine:
		// offset + 2*stride + 8.
		output[offset + stride + stride + 8] = ColorBlender.MixSixOneOne(colors[8], colors[1], colors[7]);
		output[offset + stride + stride + 5] = ColorBlender.MixFiveTwoOne(colors[0], colors[7], colors[5]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(colors[1], colors[3], colors[0]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(colors[8], colors[5], colors[4]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixFiveTwoOne(colors[5], colors[7], colors[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixTwoOneOne(colors[2], colors[3], colors[4]);
	}

	/// <summary>
	/// Mixes two-input and three-input blends on every row, reading colors indices 0 to 8. Column
	/// offsets reach 8 on the first row. On the other rows they stay at or below 7.
	/// </summary>
	private static void FillBlockF(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[7], colors[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(colors[3], colors[0], colors[1]);
		output[offset + 8] = ColorBlender.MixFiveTwoOne(colors[3], colors[0], colors[4]);
		output[offset + 3] = ColorBlender.MixTwoOneOne(colors[7], colors[0], colors[1]);
		output[offset + stride] = ColorBlender.MixThreeToOne(colors[3], colors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(colors[3], colors[1]);
		// MixSixOneOne receives colors[5] twice and colors[1] once.
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(colors[5], colors[5], colors[1]);
		output[offset + stride + 2] = ColorBlender.MixFiveTwoOne(colors[4], colors[4], colors[1]);
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(colors[2], colors[7]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(colors[3], colors[7]);
		output[offset + stride + stride + 6] = ColorBlender.MixSixOneOne(colors[5], colors[7], colors[8]);
		output[offset + stride + stride + 6] = ColorBlender.MixFiveTwoOne(colors[8], colors[0], colors[4]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(colors[0], colors[3]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(colors[7], colors[2], colors[3]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixFiveTwoOne(colors[5], colors[5], colors[3]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixTwoOneOne(colors[1], colors[2], colors[4]);
	}

	/// <summary>
	/// Reads colors indices 0 to 8 like the other routines. It writes with column offsets up to 8
	/// on the first row and up to 6 below it, so the largest index touched is offset + 8 or offset
	/// + 3*stride + 6, whichever is greater.
	/// </summary>
	private static void FillBlockG(int[] output, int offset, int stride, int[] colors)
	{
		output[offset] = ColorBlender.MixFiveToThree(colors[1], colors[0]);
		output[offset + 1] = ColorBlender.MixThreeToOne(colors[6], colors[1]);
		output[offset + 8] = ColorBlender.MixThreeToOne(colors[4], colors[5]);
		output[offset + 1] = ColorBlender.MixFiveToThree(colors[1], colors[4]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(colors[8], colors[2], colors[0]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(colors[6], colors[0]);
		output[offset + stride + 6] = ColorBlender.MixSevenToOne(colors[5], colors[6]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(colors[5], colors[8], colors[7]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(colors[7], colors[5], colors[8]);
		output[offset + stride + stride + 0] = ColorBlender.MixSixOneOne(colors[5], colors[4], colors[7]);
		output[offset + stride + stride + 5] = ColorBlender.MixSixOneOne(colors[2], colors[2], colors[4]);
		output[offset + stride + stride + 4] = ColorBlender.MixFiveTwoOne(colors[0], colors[3], colors[6]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(colors[3], colors[3], colors[5]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(colors[0], colors[4], colors[0]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveTwoOne(colors[5], colors[6], colors[0]);
		// All three arguments are colors[2]. The last row's final value therefore draws on one
		// source color only.
		output[offset + stride + stride + stride + 6] = ColorBlender.MixTwoOneOne(colors[2], colors[2], colors[2]);
	}
}
