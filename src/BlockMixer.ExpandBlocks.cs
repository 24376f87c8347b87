/*
 * Fills output pixels in a flat int array from a nine-entry neighbourhood array, with one static
 * routine per blend pattern, and each output cell is the result of one ColorBlender call on two or
 * three neighbourhood entries. A caller passes the destination array, the index of the top-left
 * cell, the row stride and the neighbourhood. Row r of the written area starts at offset plus r
 * times stride, so the array is read as row-major. The routines keep no fields and act only
 * through their arguments. WordState is a separate holder of four int fields.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath
{
    /// <summary>
    /// Reads neighbourhood indices 0 to 8, so pixels needs at least nine entries, and writes into
    /// the four rows starting at offset, offset + stride, offset + 2 * stride and offset + 3 *
    /// stride. The output must reach the largest index written: with offset 0 and stride 10, the
    /// write at offset + 3 * stride + 3 lands on index 33.
    /// </summary>
    static void ExpandBlockOne(int[] output, int offset, int stride, int[] pixels)
    {
        // Row starts are built by adding stride once per row instead of multiplying. With offset
        // 12 and stride 8, offset + stride + stride is index 28.
        output[offset] = ColorBlender.MixTwoOneOne(pixels[6], pixels[0], pixels[8]);
        output[offset + 0] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[6]);
        output[offset + 0] = ColorBlender.MixFiveTwoOne(pixels[3], pixels[0], pixels[0]);
        output[offset + 6] = ColorBlender.MixTwoOneOne(pixels[7], pixels[1], pixels[5]);
        // This line begins the second row, one stride past the first.
        output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[7], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSixOneOne(pixels[1], pixels[3], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSixOneOne(pixels[6], pixels[3], pixels[1]);
        output[offset + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[2], pixels[0]);
        output[offset + stride + stride] = ColorBlender.MixFiveToThree(pixels[6], pixels[0]);
        output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(pixels[8], pixels[7]);
        output[offset + stride + stride + 7] = ColorBlender.MixSevenToOne(pixels[5], pixels[4]);
        output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[6], pixels[8]);
        output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[8], pixels[6]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[7], pixels[8]);
        output[offset + stride + stride + stride + 3] = ColorBlender.MixThreeToOne(pixels[1], pixels[4]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveToThree(pixels[2], pixels[7]);
    }
    /// <summary>
    /// Takes the same arguments and has the same row layout as ExpandBlockOne, but uses its own
    /// choice of neighbours and blend call for each cell. pixels still needs at least nine entries,
    /// because index 8 is read.
    /// </summary>
    static void ExpandBlockTwo(int[] output, int offset, int stride, int[] pixels)
    {
        output[offset] = ColorBlender.MixTwoOneOne(pixels[0], pixels[1], pixels[5]);
        output[offset + 0] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[5]);
        output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[1], pixels[2]);
        output[offset + 3] = ColorBlender.MixTwoOneOne(pixels[0], pixels[1], pixels[0]);
        output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[5], pixels[1]);
        output[offset + stride + 0] = ColorBlender.MixSixOneOne(pixels[1], pixels[7], pixels[1]);
        output[offset + stride + 3] = ColorBlender.MixSixOneOne(pixels[0], pixels[5], pixels[1]);
        output[offset + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[6], pixels[1]);
        // The third row starts here, at offset + 2 * stride.
        output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[1], pixels[8], pixels[1]);
        output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[7], pixels[1], pixels[0]);
        output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[2], pixels[5], pixels[7]);
        output[offset + stride + stride + 4] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[4], pixels[3]);
        output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[4], pixels[8], pixels[2]);
        output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[2], pixels[7], pixels[6]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[4]);
        output[offset + stride + stride + stride + 0] = ColorBlender.MixTwoOneOne(pixels[2], pixels[3], pixels[4]);
    }
    /// <summary>
    /// Uses the same row layout, a different set of blend calls, and no three-way SixOneOne or
    /// TwoOneOne blends.
    /// </summary>
    static void ExpandBlockThree(int[] output, int offset, int stride, int[] pixels)
    {
        output[offset] = ColorBlender.MixFiveToThree(pixels[5], pixels[0]);
        output[offset + 1] = ColorBlender.MixThreeToOne(pixels[8], pixels[1]);
        output[offset + 8] = ColorBlender.MixThreeToOne(pixels[1], pixels[7]);
        output[offset + 0] = ColorBlender.MixFiveToThree(pixels[5], pixels[4]);
        output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[2], pixels[6], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[3], pixels[0]);
        output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[8], pixels[7]);
        output[offset + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[7], pixels[2], pixels[3]);
        output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[3], pixels[0], pixels[4]);
        output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(pixels[8], pixels[1]);
        output[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
        output[offset + stride + stride + 8] = ColorBlender.MixFiveTwoOne(pixels[3], pixels[3], pixels[1]);
        // The fourth and last row starts here, at offset + 3 * stride.
        output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[7], pixels[6]);
        output[offset + stride + stride + stride + 0] = ColorBlender.MixThreeToOne(pixels[1], pixels[7]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(pixels[0], pixels[5]);
        output[offset + stride + stride + stride + 4] = ColorBlender.MixFiveToThree(pixels[2], pixels[2]);
    }
    /// <summary>
    /// Uses the same four-row layout as the routines above, again with its own neighbour choices.
    /// </summary>
    static void ExpandBlockFour(int[] output, int offset, int stride, int[] pixels)
    {
        output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
        output[offset + 0] = ColorBlender.MixThreeToOne(pixels[3], pixels[1]);
        output[offset + 1] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
        output[offset + 4] = ColorBlender.MixFiveToThree(pixels[7], pixels[5]);
        output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[2], pixels[3], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[6], pixels[1]);
        output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[3], pixels[0]);
        output[offset + stride + 0] = ColorBlender.MixFiveTwoOne(pixels[6], pixels[6], pixels[8]);
        output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[4], pixels[5]);
        output[offset + stride + stride + 0] = ColorBlender.MixSevenToOne(pixels[3], pixels[5]);
        output[offset + stride + stride + 5] = ColorBlender.MixSevenToOne(pixels[6], pixels[1]);
        output[offset + stride + stride + 6] = ColorBlender.MixFiveTwoOne(pixels[8], pixels[1], pixels[1]);
        output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[5], pixels[0]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(pixels[2], pixels[0]);
        output[offset + stride + stride + stride + 6] = ColorBlender.MixThreeToOne(pixels[7], pixels[3]);
        output[offset + stride + stride + stride + 0] = ColorBlender.MixFiveToThree(pixels[1], pixels[0]);
    }
    /// <summary>
    /// Writes a full 4 by 4 block in columns 0 to 3 of each row, so output must hold index offset +
    /// 3 * stride + 3. For example, with offset 0 and stride 16 that is index 51. Every call takes
    /// pixels[4] as its first operand. The other operands come only from indices 0, 2, 3, 5 and 7,
    /// and pixels 1, 6 and 8 are never read.
    /// </summary>
    static void ExpandBlockFive(int[] output, int offset, int stride, int[] pixels)
    {
        // The top row is mirrored left to right: columns 0 and 1 blend with pixels[0], and columns
        // 3 and 2 use the same calls with pixels[2].
        output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
        output[offset + 1] = ColorBlender.MixThreeToOne(pixels[4], pixels[0]);
        output[offset + 2] = ColorBlender.MixThreeToOne(pixels[4], pixels[2]);
        output[offset + 3] = ColorBlender.MixFiveToThree(pixels[4], pixels[2]);
        // In the second row the edge cells add pixels[3] on the left and pixels[5] on the right.
        // The two middle cells use SevenToOne with the top corners 0 and 2, which keeps the mirror
        // pattern.
        output[offset + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
        output[offset + stride + 2] = ColorBlender.MixSevenToOne(pixels[4], pixels[2]);
        output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[2]);
        // In the lower half each left-side cell pairs pixels[3] with pixels[7], and the matching
        // right-side cell uses the same call with pixels[5]. Swapping 3 and 5 therefore swaps the
        // cell values across the block's centre.
        output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[3], pixels[7]);
        output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(pixels[4], pixels[3], pixels[7]);
        output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(pixels[4], pixels[5], pixels[7]);
        output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[7]);
        // In the bottom row the argument order changes so that pixels[7] comes second. For
        // ColorBlender's three-way calls this order decides which neighbour takes the middle
        // weight.
        output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[3]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[3]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[5]);
        output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[5]);
    }
    /// <summary>
    /// Writes a full 4 by 4 block with the same bounds as ExpandBlockFive, and every call again
    /// starts with pixels[4]. The other operands come only from indices 0, 1, 5 and 7, and pixels
    /// 2, 3, 6 and 8 are never read.
    /// </summary>
    static void ExpandBlockSix(int[] output, int offset, int stride, int[] pixels)
    {
        // Only the left cells of the first two rows use pixels[0]. The rest of the top two rows
        // mixes pixels[1] and pixels[5].
        output[offset] = ColorBlender.MixFiveToThree(pixels[4], pixels[0]);
        output[offset + 1] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[0]);
        output[offset + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[1], pixels[5]);
        output[offset + 3] = ColorBlender.MixTwoOneOne(pixels[4], pixels[1], pixels[5]);
        output[offset + stride] = ColorBlender.MixThreeToOne(pixels[4], pixels[0]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[0]);
        output[offset + stride + 2] = ColorBlender.MixSixOneOne(pixels[4], pixels[5], pixels[1]);
        output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[1]);
        // This cell and the next use identical calls, so columns 0 and 1 of the third row always
        // hold the same value.
        output[offset + stride + stride] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
        output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(pixels[4], pixels[7]);
        output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(pixels[4], pixels[5], pixels[7]);
        output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[5], pixels[7]);
        // As in the row above, columns 0 and 1 of the bottom row share one call and therefore one
        // value.
        output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveToThree(pixels[4], pixels[7]);
        // The right end of the bottom row mirrors ExpandBlockFive: FiveTwoOne is followed by
        // TwoOneOne with pixels[7] and pixels[5].
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(pixels[4], pixels[7], pixels[5]);
        output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(pixels[4], pixels[7], pixels[5]);
    }
}
/// <summary>
/// Holds four independent int fields, and a new instance starts with all four at zero. Because this
/// is a class, instances are shared by reference, so a field set through one variable is visible
/// through every variable holding the same instance.
/// </summary>
public class WordState
{
    public int FirstWord;
    public int SecondWord;
    public int ThirdWord;
    public int FourthWord;
}
