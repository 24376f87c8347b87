/*
 * Fills a 4-by-4 block of an int pixel array from a nine-entry neighbourhood, setting each cell to
 * a ColorBlender mix of pixels[4] with one or two other entries. The two static methods differ
 * only in which entries and which mix each cell uses. Both find each row by adding stride to
 * offset, so the caller supplies the block's top-left index and the row width.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath {
	/// <summary>
	/// Rows 0 and 1 mix pixels[4] with pixels[1], plus pixels[3] in the left columns. Rows 2 and 3
	/// use pixels[3], pixels[7] and pixels[8]. The output array must reach index offset + 3*stride
	/// + 3, for example 27 when offset is 0 and stride is 8.
	/// </summary>
	static void MixBlockVariantA(int[] output, int offset , int stride, int[] pixels)  {
		output[offset] = ColorBlender.MixTwoOneOne(pixels[4], pixels[1], pixels[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[3]);
		// Cells 2 and 3 get the same call, so they match in this row, and again in the next row.
		output[offset + 2] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[1]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[3], pixels[1]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[1]);
		output[offset + stride + 3] = ColorBlender.MixSevenToOne(pixels[4], pixels[1]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[3], pixels[7]);
		// In the lower rows the right-hand cells mix pixels[4] with pixels[8] alone, except cell 2
		// of the last row.
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixThreeToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[8]);
	}
	/// <summary>
	/// Reads only pixels[0], [2], [3], [5] and [8] around pixels[4], never [1] or [7]. The top
	/// corners draw on pixels[0] and pixels[2].
	/// </summary>
	static void MixBlockVariantB(int[] output, int offset , int stride, int[] pixels)  {
		output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
		output[offset + 1] = ColorBlender.MixThreeToOne(pixels[4], pixels[0]);
		output[offset + 2] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[2]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[2]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[2]);
		output[offset + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[3]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[3]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[8]);
		// This repeats the row above's calls for the two left cells, so the lower-left quarter is
		// two identical rows.
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(pixels[4], pixels[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[8]);
	}
}
