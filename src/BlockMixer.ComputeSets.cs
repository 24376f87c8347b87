/*
 * Fills small blocks of an int buffer by blending entries of a nine-entry array through
 * ColorBlender's mix helpers. Each static ComputeSet method takes the destination array, a start
 * index, a row stride and the source array w. It writes at index plus zero to three multiples of
 * stride, so one call covers four consecutive rows that begin at the same column. The methods
 * share no state and none calls another; the caller picks which set to run and supplies a buffer
 * big enough for the offsets that set uses.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Writes into four rows starting at index and reaches as far as index + 3*stride + 7, so dest
	/// must be longer than that. w must hold at least nine entries because reads go up to w[8];
	/// shorter arrays throw IndexOutOfRangeException.
	/// </summary>
	private static void ComputeSetA(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[1], w[0]);
		dest[index + 1] = ColorBlender.MixFiveTwoOne(w[7], w[0], w[0]);
		dest[index + 8] = ColorBlender.MixFiveTwoOne(w[4], w[1], w[4]);
		dest[index + 4] = ColorBlender.MixTwoOneOne(w[4], w[1], w[3]);
		// Adding stride moves down one row: with stride 16 and index 34, this slot is dest[50].
		dest[index + stride] = ColorBlender.MixThreeToOne(w[0], w[1]);
		dest[index + stride + 0] = ColorBlender.MixSevenToOne(w[1], w[0]);
		dest[index + stride + 4] = ColorBlender.MixSixOneOne(w[8], w[4], w[0]);
		dest[index + stride + 1] = ColorBlender.MixFiveTwoOne(w[2], w[2], w[1]);
		dest[index + stride + stride] = ColorBlender.MixThreeToOne(w[0], w[6]);
		dest[index + stride + stride + 0] = ColorBlender.MixSevenToOne(w[0], w[3]);
		dest[index + stride + stride + 4] = ColorBlender.MixSixOneOne(w[8], w[6], w[1]);
		dest[index + stride + stride + 6] = ColorBlender.MixFiveTwoOne(w[7], w[0], w[5]);
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[8], w[1]);
		dest[index + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(w[1], w[8], w[8]);
		dest[index + stride + stride + stride + 7] = ColorBlender.MixFiveTwoOne(w[7], w[0], w[1]);
		dest[index + stride + stride + stride + 6] = ColorBlender.MixTwoOneOne(w[5], w[6], w[5]);
	}

	/// <summary>
	/// Uses the same four-row layout as ComputeSetA. Its farthest write is index + 3*stride + 7,
	/// and its second row reaches index + stride + 7.
	/// </summary>
	private static void ComputeSetB(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[4], w[0]);
		dest[index + 1] = ColorBlender.MixFiveTwoOne(w[2], w[0], w[0]);
		dest[index + 8] = ColorBlender.MixFiveToThree(w[0], w[0]);
		dest[index + 1] = ColorBlender.MixFiveToThree(w[8], w[1]);
		dest[index + stride] = ColorBlender.MixThreeToOne(w[4], w[1]);
		dest[index + stride + 1] = ColorBlender.MixSevenToOne(w[7], w[0]);
		dest[index + stride + 6] = ColorBlender.MixSevenToOne(w[1], w[0]);
		dest[index + stride + 7] = ColorBlender.MixSevenToOne(w[5], w[0]);
		// Two strides down is the third row; with stride 16 and index 34 this is dest[66].
		dest[index + stride + stride] = ColorBlender.MixThreeToOne(w[1], w[5]);
		dest[index + stride + stride + 1] = ColorBlender.MixSevenToOne(w[3], w[8]);
		dest[index + stride + stride + 8] = ColorBlender.MixSevenToOne(w[0], w[1]);
		dest[index + stride + stride + 6] = ColorBlender.MixThreeToOne(w[8], w[1]);
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[5], w[0]);
		dest[index + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(w[6], w[0], w[5]);
		dest[index + stride + stride + stride + 7] = ColorBlender.MixFiveTwoOne(w[8], w[4], w[3]);
		dest[index + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(w[1], w[4]);
	}

	/// <summary>
	/// Its third row reaches index + 2*stride + 8 and its last row reaches index + 3*stride + 5.
	/// dest must cover the larger of the two, and w needs nine entries.
	/// </summary>
	private static void ComputeSetC(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixTwoOneOne(w[1], w[0], w[8]);
		dest[index + 1] = ColorBlender.MixFiveTwoOne(w[2], w[0], w[2]);
		dest[index + 5] = ColorBlender.MixFiveTwoOne(w[7], w[0], w[1]);
		dest[index + 3] = ColorBlender.MixTwoOneOne(w[4], w[0], w[0]);
		dest[index + stride] = ColorBlender.MixFiveTwoOne(w[3], w[2], w[0]);
		dest[index + stride + 0] = ColorBlender.MixSixOneOne(w[7], w[1], w[1]);
		dest[index + stride + 5] = ColorBlender.MixSixOneOne(w[6], w[6], w[0]);
		dest[index + stride + 3] = ColorBlender.MixFiveTwoOne(w[5], w[2], w[1]);
		dest[index + stride + stride] = ColorBlender.MixFiveTwoOne(w[4], w[2], w[1]);
		dest[index + stride + stride + 1] = ColorBlender.MixSixOneOne(w[3], w[0], w[2]);
		dest[index + stride + stride + 6] = ColorBlender.MixSixOneOne(w[3], w[5], w[4]);
		dest[index + stride + stride + 8] = ColorBlender.MixFiveTwoOne(w[6], w[6], w[6]);
		dest[index + stride + stride + stride] = ColorBlender.MixTwoOneOne(w[2], w[5], w[2]);
		dest[index + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(w[7], w[6], w[3]);
		dest[index + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(w[2], w[0], w[2]);
		dest[index + stride + stride + stride + 5] = ColorBlender.MixTwoOneOne(w[4], w[7], w[3]);
	}

	/// <summary>
	/// Has nothing to set up. Every block writer in this part is static and takes all of its input
	/// through its parameters.
	/// </summary>
	public BlockMixer()
	{
	}

	/// <summary>
	/// Writes a 4x4 block into columns 0 to 3 of four rows, one value per cell. w[4] is the first
	/// argument of every call. The left two columns draw on w[0], w[3] and w[6], and the right two
	/// draw on w[2], w[5] and w[8], mirroring each other. dest must be longer than index + 3*stride
	/// + 3.
	/// </summary>
	private static void ComputeSetD(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[4], w[0]);
		dest[index + 1] = ColorBlender.MixThreeToOne(w[4], w[0]);
		dest[index + 2] = ColorBlender.MixThreeToOne(w[4], w[2]);
		dest[index + 3] = ColorBlender.MixFiveToThree(w[4], w[2]);
		// The outer cells of the middle rows mix three entries: w[4], the side entry w[3] or w[5],
		// and the nearest corner entry. The inner cells mix w[4] with that corner alone.
		dest[index + stride] = ColorBlender.MixFiveTwoOne(w[4], w[3], w[0]);
		dest[index + stride + 1] = ColorBlender.MixSevenToOne(w[4], w[0]);
		dest[index + stride + 2] = ColorBlender.MixSevenToOne(w[4], w[2]);
		dest[index + stride + 3] = ColorBlender.MixFiveTwoOne(w[4], w[5], w[2]);
		dest[index + stride + stride] = ColorBlender.MixFiveTwoOne(w[4], w[3], w[6]);
		dest[index + stride + stride + 1] = ColorBlender.MixSevenToOne(w[4], w[6]);
		dest[index + stride + stride + 2] = ColorBlender.MixSevenToOne(w[4], w[8]);
		dest[index + stride + stride + 3] = ColorBlender.MixFiveTwoOne(w[4], w[5], w[8]);
		// Last row: with stride 16 and index 34 it starts at dest[82], so the cell on the
		// following line is dest[83] and the block ends at dest[85] = MixFiveToThree(w[4], w[8]).
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[4], w[6]);
		dest[index + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(w[4], w[6]);
		dest[index + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(w[4], w[8]);
		dest[index + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(w[4], w[8]);
	}

	/// <summary>
	/// Writes across four rows from index, reaching index + 3*stride + 8 at the farthest, so dest
	/// must extend past that slot.
	/// </summary>
	private static void ComputeSetE(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[6], w[0]);
		dest[index + 0] = ColorBlender.MixFiveTwoOne(w[3], w[0], w[1]);
		dest[index + 0] = ColorBlender.MixFiveTwoOne(w[4], w[1], w[1]);
		dest[index + 4] = ColorBlender.MixFiveToThree(w[6], w[8]);
		dest[index + stride] = ColorBlender.MixThreeToOne(w[7], w[0]);
		dest[index + stride + 1] = ColorBlender.MixSevenToOne(w[4], w[0]);
		dest[index + stride + 3] = ColorBlender.MixSevenToOne(w[5], w[4]);
		dest[index + stride + 3] = ColorBlender.MixThreeToOne(w[7], w[0]);
		// Third row, computed from w[6] and w[2]; with stride 16 and index 34 the target is
		// dest[66].
		dest[index + stride + stride] = ColorBlender.MixSevenToOne(w[6], w[2]);
		dest[index + stride + stride + 1] = ColorBlender.MixSevenToOne(w[2], w[7]);
		dest[index + stride + stride + 3] = ColorBlender.MixSevenToOne(w[1], w[2]);
		dest[index + stride + stride + 6] = ColorBlender.MixThreeToOne(w[3], w[3]);
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[7], w[1]);
		dest[index + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(w[4], w[7]);
		dest[index + stride + stride + stride + 8] = ColorBlender.MixFiveTwoOne(w[6], w[3], w[2]);
		dest[index + stride + stride + stride + 8] = ColorBlender.MixFiveToThree(w[3], w[4]);
	}

	/// <summary>
	/// Covers the same sixteen offsets as ComputeSetD, and its first ten assignments are identical
	/// to D's. The bottom-right cells differ: they draw on w[5] where D uses w[8], so this method
	/// never reads w[8].
	/// </summary>
	private static void ComputeSetF(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[4], w[0]);
		dest[index + 1] = ColorBlender.MixThreeToOne(w[4], w[0]);
		dest[index + 2] = ColorBlender.MixThreeToOne(w[4], w[2]);
		dest[index + 3] = ColorBlender.MixFiveToThree(w[4], w[2]);
		dest[index + stride] = ColorBlender.MixFiveTwoOne(w[4], w[3], w[0]);
		dest[index + stride + 1] = ColorBlender.MixSevenToOne(w[4], w[0]);
		dest[index + stride + 2] = ColorBlender.MixSevenToOne(w[4], w[2]);
		dest[index + stride + 3] = ColorBlender.MixFiveTwoOne(w[4], w[5], w[2]);
		dest[index + stride + stride] = ColorBlender.MixFiveTwoOne(w[4], w[3], w[6]);
		dest[index + stride + stride + 1] = ColorBlender.MixSevenToOne(w[4], w[6]);
		// From here on, the bottom-right quadrant (rows 2 and 3, columns 2 and 3) is computed from
		// w[4] and w[5] only.
		dest[index + stride + stride + 2] = ColorBlender.MixSevenToOne(w[4], w[5]);
		dest[index + stride + stride + 3] = ColorBlender.MixFiveToThree(w[4], w[5]);
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[4], w[6]);
		dest[index + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(w[4], w[6]);
		// Here SevenToOne replaces the ThreeToOne that ComputeSetD uses at this offset.
		dest[index + stride + stride + stride + 2] = ColorBlender.MixSevenToOne(w[4], w[5]);
		dest[index + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(w[4], w[5]);
	}

	/// <summary>
	/// Its second and last rows both reach column offset 8, so dest must be longer than index +
	/// 3*stride + 8. w must also hold at least nine entries.
	/// </summary>
	private static void ComputeSetG(int[] dest, int index, int stride, int[] w)
	{
		dest[index] = ColorBlender.MixFiveToThree(w[7], w[0]);
		dest[index + 1] = ColorBlender.MixFiveTwoOne(w[6], w[1], w[1]);
		dest[index + 4] = ColorBlender.MixFiveTwoOne(w[0], w[0], w[0]);
		dest[index + 4] = ColorBlender.MixTwoOneOne(w[5], w[0], w[6]);
		dest[index + stride] = ColorBlender.MixThreeToOne(w[5], w[1]);
		dest[index + stride + 1] = ColorBlender.MixSevenToOne(w[1], w[1]);
		dest[index + stride + 8] = ColorBlender.MixSixOneOne(w[0], w[8], w[0]);
		dest[index + stride + 7] = ColorBlender.MixFiveTwoOne(w[4], w[6], w[0]);
		// Start of the third row, blended from w[8] and w[5].
		dest[index + stride + stride] = ColorBlender.MixThreeToOne(w[8], w[5]);
		dest[index + stride + stride + 0] = ColorBlender.MixSevenToOne(w[7], w[3]);
		dest[index + stride + stride + 6] = ColorBlender.MixSixOneOne(w[2], w[4], w[4]);
		dest[index + stride + stride + 5] = ColorBlender.MixFiveTwoOne(w[8], w[0], w[3]);
		// Start of the last row; with stride 16 and index 34 this writes dest[82].
		dest[index + stride + stride + stride] = ColorBlender.MixFiveToThree(w[7], w[2]);
		dest[index + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(w[8], w[2], w[4]);
		dest[index + stride + stride + stride + 8] = ColorBlender.MixFiveTwoOne(w[0], w[0], w[3]);
		dest[index + stride + stride + stride + 2] = ColorBlender.MixTwoOneOne(w[8], w[3], w[1]);
	}
}
