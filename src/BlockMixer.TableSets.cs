/*
 * Seven static routines each fill one 4x4 block of an int array with sixteen values, each produced
 * by a ColorBlender call on chosen entries of a small source array. A block starts at offset in
 * dest, and each of its four rows starts stride elements after the one before, so row r, column c
 * lands at dest[offset + r*stride + c]. The routines only read src and write dest, return nothing
 * and keep no state between calls. They differ only in which mixing call and which src entries
 * feed each of the sixteen cells.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath
{
    /// <summary>
    /// Draws on a spread of src entries, with none of them used by every call. src needs at least
    /// nine values because index 8 is read, and dest must reach offset + 3*stride + 3, or the array
    /// access throws IndexOutOfRangeException. Example: offset 10 and stride 8 write cells 10-13,
    /// 18-21, 26-29 and 34-37, so dest needs a length of 38 or more.
    /// </summary>
    private static void FillTableSetOne(int[] dest, int offset, int stride, int[] src)
    {
        // Row 0 fills dest[offset] through dest[offset + 3], with the column added straight to the
        // row start.
        dest[offset] = ColorBlender.MixTwoOneOne(src[5], src[0], src[8]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[6], src[1], src[1]);
        dest[offset + 2] = ColorBlender.MixFiveTwoOne(src[6], src[1], src[7]);
        dest[offset + 3] = ColorBlender.MixTwoOneOne(src[4], src[0], src[7]);
        // Row 1 starts one stride later. With a stride below 4 these cells would overlap row 0,
        // and the later stores would replace the earlier ones.
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(src[8], src[5], src[1]);
        dest[offset + stride + 1] = ColorBlender.MixSixOneOne(src[4], src[1], src[1]);
        dest[offset + stride + 2] = ColorBlender.MixSixOneOne(src[1], src[5], src[1]);
        dest[offset + stride + 3] = ColorBlender.MixFiveTwoOne(src[4], src[3], src[1]);
        // Row 2 starts at offset + 2*stride.
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(src[7], src[6], src[3]);
        dest[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(src[0], src[3], src[8]);
        dest[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(src[8], src[0], src[6]);
        dest[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(src[7], src[0], src[4]);
        // Row 3 starts at offset + 3*stride, and its last cell is the highest index any of these
        // routines touches.
        dest[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(src[5], src[3], src[5]);
        dest[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(src[8], src[4], src[1]);
        dest[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(src[4], src[0], src[3]);
        dest[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(src[0], src[4], src[0]);
    }
    /// <summary>
    /// Every call takes src[4] as its first argument, and only src indices 1, 3, 4, 5, 6 and 8 are
    /// read. The block is a left-right mirror: column 3 repeats column 0 and column 2 repeats
    /// column 1, with src[3] swapped for src[5] and src[6] swapped for src[8].
    /// </summary>
    private static void FillTableSetTwo(int[] dest, int offset, int stride, int[] src)
    {
        dest[offset] = ColorBlender.MixTwoOneOne(src[4], src[1], src[3]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[4], src[1], src[3]);
        dest[offset + 2] = ColorBlender.MixFiveTwoOne(src[4], src[1], src[5]);
        dest[offset + 3] = ColorBlender.MixTwoOneOne(src[4], src[1], src[5]);
        // Row 1 keeps the mirror, with src[3] on the left half and src[5] on the right, and src[1]
        // as the last argument in every cell.
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(src[4], src[3], src[1]);
        dest[offset + stride + 1] = ColorBlender.MixSixOneOne(src[4], src[3], src[1]);
        dest[offset + stride + 2] = ColorBlender.MixSixOneOne(src[4], src[5], src[1]);
        dest[offset + stride + 3] = ColorBlender.MixFiveTwoOne(src[4], src[5], src[1]);
        // The bottom two rows pair src[4] with src[6] on the left half and src[8] on the right
        // half, plus src[3] and src[5] in the outer cells of row 2.
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(src[4], src[3], src[6]);
        dest[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(src[4], src[6]);
        dest[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(src[4], src[8]);
        dest[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(src[4], src[5], src[8]);
        // These four cells, like the four above them, are the same calls as in the matching
        // positions of FillTableSetFive, so those two sets differ only in their top two rows.
        dest[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(src[4], src[6]);
        dest[offset + stride + stride + stride + 1] = ColorBlender.MixThreeToOne(src[4], src[6]);
        dest[offset + stride + stride + stride + 2] = ColorBlender.MixThreeToOne(src[4], src[8]);
        dest[offset + stride + stride + stride + 3] = ColorBlender.MixFiveToThree(src[4], src[8]);
    }
    /// <summary>
    /// Reads all nine src entries, and no single entry appears in every call, so every index from 0
    /// to 8 must be present.
    /// </summary>
    private static void FillTableSetThree(int[] dest, int offset, int stride,
                                   int[] src)
    {
        dest[offset] = ColorBlender.MixTwoOneOne(src[8], src[0], src[1]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[2], src[1],
                                                   src[3]);
        dest[offset + 2] = ColorBlender.MixFiveToThree(src[0], src[0]);
        dest[offset + 3] = ColorBlender.MixFiveToThree(src[3], src[0]);
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(src[8],
                                                             src[4], src[0]);
        dest[offset + stride + 1] = ColorBlender.MixSixOneOne(src[0],
                                                                 src[5], src[0]);
        // Columns 2 and 3 of this row both use MixSevenToOne with src[0] as the second argument,
        // and differ only in the first argument, src[4] versus src[7].
        dest[offset + stride + 2] = ColorBlender.MixSevenToOne(src[4],
                                                                 src[0]);
        dest[offset + stride + 3] = ColorBlender.MixSevenToOne(src[7],
                                                                 src[0]);
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(
            src[5], src[7], src[5]);
        dest[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(
            src[2], src[4], src[6]);
        // This cell and the next make the identical call MixSevenToOne(src[0], src[7]).
        dest[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(
            src[0], src[7]);
        dest[offset + stride + stride + 3] = ColorBlender.MixSevenToOne(
            src[0], src[7]);
        // The bottom row draws mostly on src[2], src[4] to src[8], taking no input from src[0],
        // src[1] or src[3].
        dest[offset + stride + stride + stride] =
                ColorBlender.MixTwoOneOne(src[7], src[8], src[4]);
        dest[offset + stride + stride + stride + 1] =
                ColorBlender.MixFiveTwoOne(src[5], src[8], src[6]);
        dest[offset + stride + stride + stride + 2] =
                ColorBlender.MixFiveToThree(src[8], src[7]);
        dest[offset + stride + stride + stride + 3] =
                ColorBlender.MixFiveToThree(src[2], src[4]);
    }
    /// <summary>
    /// Reads all nine src entries, so src must hold indices 0 through 8. The dest bounds are the
    /// same as for the other sets.
    /// </summary>
    private static void FillTableSetFour(int[] dest, int offset, int stride,
                                   int[] src)
    {
        dest[offset] = ColorBlender.MixTwoOneOne(src[4], src[1], src[2]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[1], src[0],
                                                   src[5]);
        dest[offset + 2] = ColorBlender.MixFiveTwoOne(src[2], src[0],
                                                   src[8]);
        dest[offset + 3] = ColorBlender.MixTwoOneOne(src[2], src[1],
                                                   src[3]);
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(src[1],
                                                             src[7], src[1]);
        dest[offset + stride + 1] = ColorBlender.MixSixOneOne(src[3],
                                                                 src[0], src[1]);
        dest[offset + stride + 2] = ColorBlender.MixSixOneOne(src[4],
                                                                 src[8], src[1]);
        dest[offset + stride + 3] = ColorBlender.MixFiveTwoOne(src[2],
                                                                 src[6], src[1]);
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(
            src[3], src[0], src[1]);
        // Both middle cells of row 2 use MixSevenToOne with src[8] as the second argument, and
        // differ only in src[6] versus src[5] as the first.
        dest[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(
            src[6], src[8]);
        dest[offset + stride + stride + 2] = ColorBlender.MixSevenToOne(
            src[5], src[8]);
        dest[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(
            src[3], src[3], src[3]);
        // The whole bottom row is built from src[0], src[1] and src[2] alone, so changes to any
        // other entry leave these four cells unchanged.
        dest[offset + stride + stride + stride] =
                ColorBlender.MixFiveToThree(src[1], src[0]);
        dest[offset + stride + stride + stride + 1] =
                ColorBlender.MixThreeToOne(src[2], src[0]);
        dest[offset + stride + stride + stride + 2] =
                ColorBlender.MixThreeToOne(src[1], src[2]);
        dest[offset + stride + stride + stride + 3] =
                ColorBlender.MixFiveToThree(src[2], src[2]);
    }
    /// <summary>
    /// Every call starts with src[4], and only src indices 0, 3, 4, 5, 6 and 8 are read. The top
    /// rows pair src[4] with src[0] toward the left and with src[5] toward the right.
    /// </summary>
    private static void FillTableSetFive(int[] dest, int offset, int stride,
                                   int[] src)
    {
        dest[offset] = ColorBlender.MixFiveToThree(src[4],
                                                 src[0]);
        dest[offset + 1] = ColorBlender.MixThreeToOne(src[4],
                                                   src[0]);
        dest[offset + 2] = ColorBlender.MixSevenToOne(src[4],
                                                   src[5]);
        dest[offset + 3] = ColorBlender.MixFiveToThree(src[4],
                                                   src[5]);
        // Column 3 of this row repeats the row 0 call, so both cells get MixFiveToThree(src[4],
        // src[5]).
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(
            src[4], src[3], src[0]);
        dest[offset + stride + 1] = ColorBlender.MixSevenToOne(
            src[4], src[0]);
        dest[offset + stride + 2] = ColorBlender.MixSevenToOne(
            src[4], src[5]);
        dest[offset + stride + 3] = ColorBlender.MixFiveToThree(
            src[4], src[5]);
        // From here to the end the calls match those in FillTableSetTwo cell for cell.
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(
            src[4], src[3], src[6]);
        dest[offset + stride + stride + 1] =
                ColorBlender.MixSevenToOne(src[4], src[6]);
        dest[offset + stride + stride + 2] =
                ColorBlender.MixSevenToOne(src[4], src[8]);
        dest[offset + stride + stride + 3] =
                ColorBlender.MixFiveTwoOne(src[4], src[5], src[8]);
        dest[offset + stride + stride + stride] =
                ColorBlender.MixFiveToThree(src[4], src[6]);
        dest[offset + stride + stride + stride + 1] =
                ColorBlender.MixThreeToOne(src[4], src[6]);
        dest[offset + stride + stride + stride + 2] =
                ColorBlender.MixThreeToOne(src[4], src[8]);
        dest[offset + stride + stride + stride + 3] =
                ColorBlender.MixFiveToThree(src[4], src[8]);
    }
    /// <summary>
    /// Reads all nine src entries, with no entry used by every call. Of the seven sets, it has the
    /// least regular layout.
    /// </summary>
    private static void FillTableSetSix(int[] dest, int offset, int stride,
                                   int[] src)
    {
        dest[offset] = ColorBlender.MixFiveToThree(src[7], src[0]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[5], src[0],
                                                   src[0]);
        dest[offset + 2] = ColorBlender.MixFiveTwoOne(src[2], src[0],
                                                   src[2]);
        dest[offset + 3] = ColorBlender.MixTwoOneOne(src[3], src[1],
                                                   src[3]);
        // Row 1 starts with two mixes led by src[8], against src[0] and then src[1].
        dest[offset + stride] = ColorBlender.MixThreeToOne(src[8],
                                                             src[0]);
        dest[offset + stride + 1] = ColorBlender.MixSevenToOne(src[8],
                                                                 src[1]);
        dest[offset + stride + 2] = ColorBlender.MixSixOneOne(src[0],
                                                                 src[4], src[0]);
        dest[offset + stride + 3] = ColorBlender.MixFiveTwoOne(src[4],
                                                                 src[8], src[1]);
        dest[offset + stride + stride] = ColorBlender.MixThreeToOne(
            src[5], src[5]);
        dest[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(
            src[2], src[0]);
        dest[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(
            src[8], src[4], src[0]);
        dest[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(
            src[4], src[1], src[4]);
        // The bottom row leans on src[8] and src[5] on the left and moves to src[4] by the last
        // column.
        dest[offset + stride + stride + stride] =
                ColorBlender.MixFiveToThree(src[8], src[6]);
        dest[offset + stride + stride + stride + 1] =
                ColorBlender.MixFiveTwoOne(src[8], src[3], src[5]);
        dest[offset + stride + stride + stride + 2] =
                ColorBlender.MixFiveTwoOne(src[7], src[5], src[3]);
        dest[offset + stride + stride + stride + 3] =
                ColorBlender.MixTwoOneOne(src[4], src[0], src[5]);
    }
    /// <summary>
    /// Every call starts with src[4], and only src indices 1, 3, 4 and 7 are read, so the other src
    /// entries have no effect on this block. In each row columns 2 and 3 make the identical call.
    /// The bottom half mirrors the top half, with src[7] in place of src[1].
    /// </summary>
    private static void FillTableSetSeven(int[] dest, int offset, int stride,
                                   int[] src)
    {
        dest[offset] = ColorBlender.MixTwoOneOne(src[4], src[1],
                                                   src[3]);
        dest[offset + 1] = ColorBlender.MixFiveTwoOne(src[4], src[1],
                                                   src[3]);
        dest[offset + 2] = ColorBlender.MixFiveToThree(src[4],
                                                   src[1]);
        dest[offset + 3] = ColorBlender.MixFiveToThree(src[4],
                                                   src[1]);
        // Row 1 adds src[3] in its left two cells and uses only src[4] and src[1] in its right
        // two.
        dest[offset + stride] = ColorBlender.MixFiveTwoOne(
            src[4], src[3], src[1]);
        dest[offset + stride + 1] = ColorBlender.MixSixOneOne(
            src[4], src[3], src[1]);
        dest[offset + stride + 2] =
                ColorBlender.MixSevenToOne(src[4], src[1]);
        dest[offset + stride + 3] =
                ColorBlender.MixSevenToOne(src[4], src[1]);
        // Row 2 repeats row 1's calls with src[7] in place of src[1].
        dest[offset + stride + stride] = ColorBlender.MixFiveTwoOne(
            src[4], src[3], src[7]);
        dest[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(
            src[4], src[3], src[7]);
        dest[offset + stride + stride + 2] =
                ColorBlender.MixSevenToOne(src[4], src[7]);
        dest[offset + stride + stride + 3] =
                ColorBlender.MixSevenToOne(src[4], src[7]);
        // Row 3 repeats row 0's calls with src[7] in place of src[1], ending the top-to-bottom
        // mirror.
        dest[offset + stride + stride + stride] =
                ColorBlender.MixTwoOneOne(src[4], src[7], src[3]);
        dest[offset + stride + stride + stride + 1] =
                ColorBlender.MixFiveTwoOne(src[4], src[7], src[3]);
        dest[offset + stride + stride + stride + 2] =
                ColorBlender.MixFiveToThree(src[4], src[7]);
        dest[offset + stride + stride + stride + 3] =
                ColorBlender.MixFiveToThree(src[4], src[7]);
    }
}
