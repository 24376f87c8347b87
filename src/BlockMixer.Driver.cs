/*
 * Enlarges an image fourfold by passing ImageMath.ScaleImage a callback that fills each 4x4 output
 * block. The callback splits the block into four 2x2 quadrants. For each quadrant it picks a
 * kernel from Kernels by quadrant number and the corner shape ScaleImage reports, runs that kernel
 * into a scratch 16-cell block, and copies back only that quadrant's cells. The kernels write
 * cells at offset plus multiples of stride, blending entries of a nine-element neighbour array
 * through ColorBlender. The two public entry points differ only in the tolerance and wrap settings
 * they pass.
 */
using System;

public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Writes blended colours into rows of output that start at offset and sit stride apart,
	/// reading only entries 0 to 8 of pixels, so pixels needs at least nine elements.
	/// </summary>
	private static void ExpandBlockFirst(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixTwoOneOne(pixels[3], pixels[0], pixels[6]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[1], pixels[6]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[1], pixels[0]);
		output[offset + 2] = ColorBlender.MixFiveToThree(pixels[8], pixels[0]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[0], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[0], pixels[0]);
		output[offset + stride + 3] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
		output[offset + stride + 8] = ColorBlender.MixSevenToOne(pixels[7], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[2], pixels[8]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[4], pixels[8]);
		output[offset + stride + stride + 7] = ColorBlender.MixSevenToOne(pixels[0], pixels[0]);
		output[offset + stride + stride + 5] = ColorBlender.MixSevenToOne(pixels[3], pixels[3]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[2], pixels[1], pixels[1]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[8], pixels[6], pixels[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(pixels[8], pixels[7]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(pixels[8], pixels[3]);
	}

	public static void ProcessBlockForward(int[] source, int[] destination, int width, int height)
	{
		// Runs the fourfold scale with luma, blue, red and alpha tolerances of -76, 5, 8 and 1,
		// with horizontal wrapping off and vertical wrapping on.
		BlockMixer.ApplyRounds(source, destination, width, height, -76, 5, 8, 1, false, true);
	}

	/// <summary>
	/// Every cell takes pixels[4] as its first argument. The top two rows add pixels[1] and the
	/// bottom two add pixels[7], and the right two columns also bring in pixels[5]. Within each row
	/// the two left cells repeat the same call; for example, cells 0 and 1 are both
	/// MixFiveToThree(pixels[4], pixels[1]).
	/// </summary>
	private static void ExpandBlockSecond(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + 1] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[5]);
		output[offset + 3] = ColorBlender.MixTwoOneOne(pixels[4], pixels[1], pixels[5]);
		output[offset + stride] = ColorBlender.MixSevenToOne(pixels[4], pixels[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[1]);
		output[offset + stride + 2] = ColorBlender.MixSixOneOne(pixels[4], pixels[5], pixels[1]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[1]);
		// The bottom half swaps pixels[1] for pixels[7] and reuses the upper rows' mixers in
		// mirrored order, so row 2 matches row 1 and row 3 matches row 0.
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
		output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(pixels[4], pixels[5], pixels[7]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[7]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[5]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[5]);
	}

	/// <summary>
	/// Uses the same layout convention as ExpandBlockFirst, with rows at offset plus multiples of
	/// stride and colours blended from entries 0 to 8 of pixels.
	/// </summary>
	private static void ExpandBlockThird(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixTwoOneOne(pixels[5], pixels[0], pixels[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[0], pixels[5]);
		output[offset + 5] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[8]);
		output[offset + 7] = ColorBlender.MixFiveToThree(pixels[8], pixels[2]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[3], pixels[6], pixels[1]);
		output[offset + stride + 0] = ColorBlender.MixSixOneOne(pixels[8], pixels[4], pixels[1]);
		output[offset + stride + 3] = ColorBlender.MixSevenToOne(pixels[0], pixels[6]);
		output[offset + stride + 5] = ColorBlender.MixThreeToOne(pixels[5], pixels[6]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[8]);
		output[offset + stride + stride + 0] = ColorBlender.MixSixOneOne(pixels[2], pixels[8], pixels[3]);
		output[offset + stride + stride + 5] = ColorBlender.MixSevenToOne(pixels[6], pixels[1]);
		output[offset + stride + stride + 6] = ColorBlender.MixSevenToOne(pixels[2], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[1], pixels[8], pixels[0]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[1], pixels[5]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveToThree(pixels[7], pixels[5]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(pixels[3], pixels[6]);
	}

	/// <summary>
	/// Follows the same offset and stride layout, drawing on entries 0 to 8 of pixels, so those
	/// nine entries must exist.
	/// </summary>
	private static void ExpandBlockFourth(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[7], pixels[1]);
		output[offset + 0] = ColorBlender.MixThreeToOne(pixels[5], pixels[0]);
		output[offset + 6] = ColorBlender.MixThreeToOne(pixels[0], pixels[8]);
		output[offset + 4] = ColorBlender.MixFiveToThree(pixels[6], pixels[5]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[8], pixels[0]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(pixels[0], pixels[1]);
		output[offset + stride + 8] = ColorBlender.MixSevenToOne(pixels[7], pixels[2]);
		output[offset + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[0], pixels[5], pixels[8]);
		output[offset + stride + stride] = ColorBlender.MixFiveToThree(pixels[0], pixels[3]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(pixels[5], pixels[2]);
		output[offset + stride + stride + 7] = ColorBlender.MixSevenToOne(pixels[7], pixels[1]);
		output[offset + stride + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[2], pixels[6], pixels[3]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[7], pixels[0]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[1], pixels[0]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixThreeToOne(pixels[2], pixels[1]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(pixels[8], pixels[6]);
	}

	/// <summary>
	/// Blends pixels[4] into every cell, with a layout that is symmetric about both axes. Each
	/// corner cell pairs pixels[4] with the diagonal entry of its own quadrant (0, 2, 6 or 8). The
	/// inner top and bottom cells also add edge entry 1 or 7. For example, cell 1 is
	/// MixFiveTwoOne(pixels[4], pixels[1], pixels[0]), and its mirror, cell 2, swaps pixels[0] for
	/// pixels[2].
	/// </summary>
	private static void ExpandBlockFifth(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[0]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[2]);
		// In the two middle rows, the outer cells use MixThreeToOne and the inner cells use
		// MixSevenToOne, each with its quadrant's diagonal entry, so entries 3 and 5 are never
		// read by this kernel.
		output[offset + stride] = ColorBlender.MixThreeToOne(pixels[4], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[2]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[6]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[6]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[8]);
	}

	/// <summary>
	/// Follows the same offset and stride layout as the other expand methods, reading entries 0 to
	/// 8 of pixels.
	/// </summary>
	private static void ExpandBlockSixth(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixTwoOneOne(pixels[6], pixels[0], pixels[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[5], pixels[0], pixels[6]);
		output[offset + 3] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[0], pixels[7]);
		output[offset + 5] = ColorBlender.MixTwoOneOne(pixels[2], pixels[0], pixels[3]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[2], pixels[0]);
		output[offset + stride + 0] = ColorBlender.MixSixOneOne(pixels[6], pixels[5], pixels[1]);
		output[offset + stride + 7] = ColorBlender.MixSixOneOne(pixels[5], pixels[3], pixels[0]);
		output[offset + stride + 5] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[7], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[4], pixels[6]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[5], pixels[1]);
		output[offset + stride + stride + 8] = ColorBlender.MixSevenToOne(pixels[0], pixels[0]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[1], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[0], pixels[7]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(pixels[5], pixels[2]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[0], pixels[5]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(pixels[3], pixels[5]);
	}

	/// <summary>
	/// Follows the same offset and stride layout as the other expand methods, reading entries 0 to
	/// 8 of pixels.
	/// </summary>
	private static void ExpandBlockSeventh(int[] output, int offset, int stride, int[] pixels)
	{
		output[offset] = ColorBlender.MixFiveToThree(pixels[2], pixels[1]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[0], pixels[0]);
		output[offset + 4] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[1], pixels[6]);
		output[offset + 4] = ColorBlender.MixTwoOneOne(pixels[5], pixels[1], pixels[4]);
		output[offset + stride] = ColorBlender.MixThreeToOne(pixels[2], pixels[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[1], pixels[1]);
		output[offset + stride + 3] = ColorBlender.MixSixOneOne(pixels[0], pixels[5], pixels[0]);
		output[offset + stride + 6] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[1], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(pixels[3], pixels[2]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[2], pixels[0]);
		output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(pixels[0], pixels[6], pixels[5]);
		output[offset + stride + stride + 6] = ColorBlender.MixFiveTwoOne(pixels[5], pixels[6], pixels[2]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(pixels[8], pixels[8]);
		output[offset + stride + stride + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[8], pixels[6], pixels[0]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixTwoOneOne(pixels[2], pixels[3], pixels[8]);
	}

	/// <summary>
	/// Kernels[q * 5 + s] is the kernel whose quadrant q (0 top-left .. 3 bottom-right) has corner
	/// shape s (see ImageMath.ScaleImage).
	/// </summary>
	private static readonly Action<int[], int, int, int[]>[] Kernels = {
		FillTableFour, ComputeRoundSix, ExpandBlockSecond, ComputeSetD, ExpandBlockFifth,
		FillTableFour, FillTableSetFive, FillTableSetSeven, ComputeSetD, ExpandBlockFifth,
		ExpandBlockFive, FillTableFour, ExpandBlockSecond, ComputeSetD, ExpandBlockFifth,
		ExpandBlockFive, ComputeSetF, FillTableSetSeven, ComputeSetD, ExpandBlockFifth };

	/// <summary>
	/// Scales by 4 (see ImageMath.ScaleImage for the settings): each quadrant of a pixel's block
	/// comes from the kernel for its corner's shape.
	/// </summary>
	public static void ApplyRounds(int[] source, int[] destination, int width, int height, int lumaTolerance, int blueTolerance, int redTolerance, int alphaTolerance, bool wrapX, bool wrapY)
	{
		// This scratch block for a single kernel call is allocated once per ApplyRounds call and
		// captured by the callback, so every block reuses it instead of allocating a new array.
		int[] kernelBlock = new int[16];
		// The callback gets the destination block to fill, the neighbour array n (passed unchanged
		// to every kernel), and shapes, which holds one corner shape per quadrant and so must have
		// at least four entries.
		ScaleImage(4, source, destination, width, height, lumaTolerance, blueTolerance, redTolerance, alphaTolerance, wrapX, wrapY, (block, n, shapes) => {
			// Quadrants run in order 0 to 3 (top-left, top-right, bottom-left, bottom-right), each
			// with its own kernel, because neighbouring corners can have different shapes.
			for (int q = 0; q < 4; q++)
			{
				// Kernels has 20 entries, so index q * 5 + shapes[q] stays in row q only when the
				// shape is 0 to 4. A larger shape selects a later quadrant's kernel, or throws
				// IndexOutOfRangeException once the index passes 19. The kernel writes into
				// kernelBlock with offset 0 and stride 4, so its cell numbers line up with the 4x4
				// block.
				Kernels[q * 5 + shapes[q]](kernelBlock, 0, 4, n);
				for (int i = 0; i < 4; i++)
				{
					// Maps the i-th cell of quadrant q (row-major within the 2x2 quadrant) to its
					// 4x4 index: the row is q / 2 * 2 + i / 2 and the column is q % 2 * 2 + i % 2.
					// For q = 3 and i = 2 this gives row 3, column 2, so cell 14. For q = 1 and i
					// = 1 it gives row 0, column 3, so cell 3.
					int cell = (q / 2 * 2 + i / 2) * 4 + q % 2 * 2 + i % 2;
					// Only this quadrant's four cells are copied, so anything the kernel wrote
					// elsewhere in kernelBlock is dropped. Later quadrants' kernels therefore
					// cannot overwrite cells that earlier quadrants already placed.
					block[cell] = kernelBlock[cell];
				}
			}
		});
	}

	/// <summary>
	/// This overload fixes the luma, blue, red and alpha tolerances at 48, 7, 6 and 0 and turns off
	/// wrapping on both axes.
	/// </summary>
	public static void ApplyRounds(int[] source, int[] destination, int width, int height)
	{
		BlockMixer.ApplyRounds(source, destination, width, height, 48, 7, 6, 0, false, false);
	}
}
