/*
 * Fills a four-by-four pixel block by blending neighbour entry 4 with entries 1, 3, 5 and 6
 * through ColorBlender helpers, one helper call per pixel.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Row r, column c of the block is at offset + r*stride + c, so pixels must reach offset +
	/// 3*stride + 3 and neighbours needs at least seven entries; with stride 8 and offset 0 the
	/// last write is index 27.
	/// </summary>
	private static void FillBlendedBlock(int[] pixels, int offset, int stride, int[] neighbours)
	{
		// The top row mixes in entry 1, with entry 3 on the left half and entry 5 on the right.
		pixels[offset] = ColorBlender.MixTwoOneOne(neighbours[4], neighbours[1], neighbours[3]);
		pixels[offset + 1] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[1], neighbours[3]);
		pixels[offset + 2] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[1], neighbours[5]);
		pixels[offset + 3] = ColorBlender.MixTwoOneOne(neighbours[4], neighbours[1], neighbours[5]);
		pixels[offset + stride] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[3], neighbours[1]);
		pixels[offset + stride + 1] = ColorBlender.MixSixOneOne(neighbours[4], neighbours[3], neighbours[1]);
		pixels[offset + stride + 2] = ColorBlender.MixSixOneOne(neighbours[4], neighbours[5], neighbours[1]);
		pixels[offset + stride + 3] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[5], neighbours[1]);
		// The lower rows draw on entries 3 and 6 toward the left and on entry 5 toward the right.
		pixels[offset + stride + stride] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[3], neighbours[6]);
		pixels[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[6]);
		pixels[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[5]);
		pixels[offset + stride + stride + 3] = ColorBlender.MixFiveToThree(neighbours[4], neighbours[5]);
		pixels[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbours[4], neighbours[6]);
		pixels[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(neighbours[4], neighbours[6]);
		pixels[offset + stride + stride + stride + 2] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[5]);
		pixels[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(neighbours[4], neighbours[5]);
	}
}
