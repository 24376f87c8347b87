public partial class BlockMixer : ImageMath
{
	/// <summary>
	/// Fills a four-by-four block of output in which row r, column c lands at offset + r*stride +
	/// c, so output must hold offset + 3*stride + 3; with offset 10 and stride 8 that is index 37.
	/// neighbors needs at least nine entries, and every blend here takes neighbors[4] as its first
	/// argument.
	/// </summary>
	private static void FillMixPatternA(int[] output, int offset, int stride, int[] neighbors) {
		// In the top row, the two left pixels blend entry 4 with entries 1 and 3, and the two
		// right pixels move toward entry 2, so the top-left and top-right corners draw on
		// different neighbors.
		output[offset] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[1], neighbors[3]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[3]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[2]);
		// The second row keeps entry 3 on the left, and its right half uses two-value blends with
		// entry 2, the same neighbor as the right end of the top row.
		output[offset + stride] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[3], neighbors[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[3], neighbors[1]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[2]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[2]);
		// The lower half mirrors the upper half: entry 1 becomes 7 and entry 2 becomes 8 in the
		// same columns, so rows 2 and 3 repeat rows 1 and 0 with those substitutions.
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[3], neighbors[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[3], neighbors[7]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[8]);
		// The bottom row uses the same blend types as the top row, column for column, so editing
		// one corner without its mirror breaks the top-to-bottom symmetry.
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[7], neighbors[3]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[8]);
	}

	/// <summary>
	/// Uses the same row and stride addressing as FillMixPatternA, but its column offsets reach 8,
	/// and not every blend starts from entry 4. For any stride of at least 1, the highest index
	/// written is offset + 3*stride + 5.
	/// </summary>
	private static void FillMixPatternB(int[] output, int offset, int stride, int[] neighbors) {
		// output[offset] and output[offset + 0] name the same element, so statement order decides
		// the value: the assignment on the next line is the one left in output.
		output[offset] = ColorBlender.MixFiveToThree(neighbors[7], neighbors[0]);
		output[offset + 0] = ColorBlender.MixThreeToOne(neighbors[8], neighbors[0]);
		output[offset + 5] = ColorBlender.MixThreeToOne(neighbors[0], neighbors[7]);
		output[offset + 8] = ColorBlender.MixFiveToThree(neighbors[5], neighbors[7]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[0], neighbors[1]);
		// Both this line and the next write offset + stride + 1, so only the blend of entries 4
		// and 1 remains there.
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[7], neighbors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[1]);
		output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(neighbors[5], neighbors[0], neighbors[8]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(neighbors[7], neighbors[3], neighbors[3]);
		// This line and the next write the same element, so the blend of entries 3 and 2 is the
		// value kept.
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbors[6], neighbors[8]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbors[3], neighbors[2]);
		output[offset + stride + stride + 6] = ColorBlender.MixFiveToThree(neighbors[1], neighbors[7]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[8], neighbors[2]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(neighbors[2], neighbors[7]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixSevenToOne(neighbors[5], neighbors[8]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[3]);
	}

	/// <summary>
	/// output must hold both offset + stride + 8 and offset + 3*stride + 5; with stride 1 the first
	/// is larger (offset + 9 against offset + 8), and with stride 2 the second is (offset + 11
	/// against offset + 10).
	/// </summary>
	private static void FillMixPatternC(int[] output, int offset, int stride, int[] neighbors) {
		output[offset] = ColorBlender.MixFiveToThree(neighbors[1], neighbors[1]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[0], neighbors[1]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(neighbors[5], neighbors[1], neighbors[3]);
		output[offset + 5] = ColorBlender.MixTwoOneOne(neighbors[0], neighbors[1], neighbors[5]);
		// Element offset + stride is written three times in a row, so only the six-one-one blend
		// on the third of these lines stays.
		output[offset + stride] = ColorBlender.MixThreeToOne(neighbors[7], neighbors[1]);
		output[offset + stride + 0] = ColorBlender.MixSevenToOne(neighbors[5], neighbors[1]);
		output[offset + stride + 0] = ColorBlender.MixSixOneOne(neighbors[1], neighbors[1], neighbors[1]);
		output[offset + stride + 8] = ColorBlender.MixFiveTwoOne(neighbors[0], neighbors[8], neighbors[0]);
		// Element offset + 2*stride is written three times in a row, so only the final blend of
		// entries 4, 1 and 1 stays in output.
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(neighbors[2], neighbors[1]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(neighbors[1], neighbors[5]);
		output[offset + stride + stride + 0] = ColorBlender.MixSixOneOne(neighbors[2], neighbors[2], neighbors[0]);
		output[offset + stride + stride + 0] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[1]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[1], neighbors[6]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(neighbors[2], neighbors[0], neighbors[8]);
		output[offset + stride + stride + stride + 5] = ColorBlender.MixFiveTwoOne(neighbors[8], neighbors[2], neighbors[2]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(neighbors[3], neighbors[0], neighbors[5]);
	}

	/// <summary>
	/// The highest index depends on stride. With stride 1, offset + 7 is highest; with stride 2,
	/// offset + 2*stride + 5 = offset + 9 is highest. Bounds checks must cover all three
	/// candidates.
	/// </summary>
	private static void FillMixPatternD(int[] output, int offset, int stride, int[] neighbors) {
		output[offset] = ColorBlender.MixFiveToThree(neighbors[8], neighbors[1]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(neighbors[6], neighbors[0], neighbors[0]);
		output[offset + 3] = ColorBlender.MixFiveTwoOne(neighbors[3], neighbors[0], neighbors[0]);
		output[offset + 7] = ColorBlender.MixFiveToThree(neighbors[3], neighbors[2]);
		// This row writes columns 0, 1, 5 and 3; column 2 of this row is never set, so it keeps
		// whatever output held before the call.
		output[offset + stride] = ColorBlender.MixThreeToOne(neighbors[0], neighbors[1]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[1]);
		output[offset + stride + 5] = ColorBlender.MixSevenToOne(neighbors[1], neighbors[6]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(neighbors[3], neighbors[3]);
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(neighbors[6], neighbors[4]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbors[3], neighbors[1]);
		output[offset + stride + stride + 5] = ColorBlender.MixSevenToOne(neighbors[3], neighbors[8]);
		output[offset + stride + stride + 4] = ColorBlender.MixThreeToOne(neighbors[2], neighbors[6]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[5], neighbors[3]);
		// Element offset + 3*stride + 1 is written here and again two lines below, and the later
		// blend of entries 2 and 4 is the one kept.
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(neighbors[7], neighbors[5], neighbors[3]);
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(neighbors[8], neighbors[5], neighbors[0]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(neighbors[2], neighbors[4]);
	}

	/// <summary>
	/// For any stride of at least 1, the highest index written is offset + 3*stride + 7, so output
	/// must extend at least that far past offset.
	/// </summary>
	private static void FillMixPatternE(int[] output, int offset, int stride, int[] neighbors) {
		output[offset] = ColorBlender.MixFiveToThree(neighbors[3], neighbors[0]);
		// This line and the next write offset + 1, so the two-value blend of entries 5 and 0 is
		// the value kept.
		output[offset + 1] = ColorBlender.MixFiveTwoOne(neighbors[5], neighbors[0], neighbors[0]);
		output[offset + 1] = ColorBlender.MixFiveToThree(neighbors[5], neighbors[0]);
		output[offset + 3] = ColorBlender.MixFiveToThree(neighbors[3], neighbors[0]);
		output[offset + stride] = ColorBlender.MixThreeToOne(neighbors[6], neighbors[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[0], neighbors[1]);
		output[offset + stride + 5] = ColorBlender.MixSevenToOne(neighbors[5], neighbors[1]);
		output[offset + stride + 7] = ColorBlender.MixSevenToOne(neighbors[8], neighbors[0]);
		// Element offset + 2*stride is written three times in a row, and the blend of entries 3
		// and 1 on the third of these lines is what remains.
		output[offset + stride + stride] = ColorBlender.MixThreeToOne(neighbors[2], neighbors[1]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(neighbors[1], neighbors[8]);
		output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(neighbors[3], neighbors[1]);
		output[offset + stride + stride + 1] = ColorBlender.MixThreeToOne(neighbors[8], neighbors[0]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[0], neighbors[1]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(neighbors[2], neighbors[1], neighbors[1]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveTwoOne(neighbors[3], neighbors[0], neighbors[1]);
		output[offset + stride + stride + stride + 7] = ColorBlender.MixFiveToThree(neighbors[8], neighbors[2]);
	}

	/// <summary>
	/// Fills a four-by-four block with the same addressing and bounds as FillMixPatternA, and every
	/// blend again starts from neighbors[4]. Only entries 0, 1, 2, 4, 7 and 8 are read.
	/// </summary>
	private static void FillMixPatternF(int[] output, int offset, int stride, int[] neighbors) {
		// Entry 1 is blended in only in the top row. Everywhere else, each pixel is a two-value
		// blend of entry 4 with a single neighbor.
		output[offset] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[0]);
		output[offset + 1] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[0]);
		output[offset + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[2]);
		output[offset + 3] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[2]);
		// In the two upper rows, columns 0 and 1 draw on entry 0 and columns 2 and 3 draw on entry
		// 2. In the two lower rows, entries 7 and 8 take those places.
		output[offset + stride] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[0]);
		output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[0]);
		output[offset + stride + 2] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[2]);
		output[offset + stride + 3] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[2]);
		output[offset + stride + stride] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[7]);
		output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[7]);
		output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[8]);
		output[offset + stride + stride + 3] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[8]);
		output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[7]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[7]);
		// This is the only three-value blend outside the top row; it mixes entries 7 and 8, where
		// the columns on either side use just one of them.
		output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[8]);
		output[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[8]);
	}

	/// <summary>
	/// The highest index depends on stride. With stride 1 it is offset + 9, from offset + stride +
	/// 8 or offset + 2*stride + 7. With stride 4 it is offset + 3*stride + 4 = offset + 16.
	/// </summary>
	private static void FillMixPatternG(int[] output, int offset, int stride, int[] neighbors) {
		// output[offset] is assigned here and on the next line, so the blend of entries 4, 1 and 8
		// is the value kept.
		output[offset] = ColorBlender.MixTwoOneOne(neighbors[1], neighbors[1], neighbors[4]);
		output[offset + 0] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[8]);
		output[offset + 6] = ColorBlender.MixFiveTwoOne(neighbors[6], neighbors[1], neighbors[8]);
		output[offset + 2] = ColorBlender.MixFiveToThree(neighbors[3], neighbors[5]);
		output[offset + stride] = ColorBlender.MixFiveTwoOne(neighbors[3], neighbors[8], neighbors[1]);
		output[offset + stride + 1] = ColorBlender.MixSixOneOne(neighbors[7], neighbors[4], neighbors[0]);
		output[offset + stride + 4] = ColorBlender.MixSevenToOne(neighbors[1], neighbors[8]);
		output[offset + stride + 8] = ColorBlender.MixThreeToOne(neighbors[0], neighbors[4]);
		output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(neighbors[5], neighbors[1], neighbors[4]);
		output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(neighbors[8], neighbors[6], neighbors[5]);
		output[offset + stride + stride + 7] = ColorBlender.MixSevenToOne(neighbors[0], neighbors[5]);
		output[offset + stride + stride + 2] = ColorBlender.MixThreeToOne(neighbors[2], neighbors[3]);
		// output[offset + 3*stride] is assigned here and on the next line, so the blend of entries
		// 0, 2 and 6 is the value kept.
		output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(neighbors[2], neighbors[5], neighbors[2]);
		output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(neighbors[0], neighbors[2], neighbors[6]);
		output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(neighbors[6], neighbors[0], neighbors[3]);
		output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveToThree(neighbors[5], neighbors[3]);
	}
}
