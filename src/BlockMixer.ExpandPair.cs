/*
 * Fills a 4×4 block of output pixels from an array of neighbor values, with one static method per
 * block variant. Each method writes sixteen entries, four per row, starting at offset,
 * offset+stride, offset+2·stride and offset+3·stride. Every pixel is a ColorBlender mix whose
 * first argument is neighbors[4], paired with one or two other entries chosen for that position.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath {
    /// <summary>
    /// Reads only neighbors 2, 3, 4, 5 and 7. Output must hold index offset + 3*stride + 3: for
    /// example, offset 10 and stride 8 write rows starting at 10, 18, 26 and 34, and end at 37. A
    /// stride below 4 makes rows overlap, so later rows overwrite earlier ones.
    /// </summary>
    static void ExpandFirstBlock(int[] output, int offset, int stride, int[] neighbors) {
        output[offset] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[3]);
        output[offset + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[3]);
        output[offset + 2] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[2]);
        output[offset + 3] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[2]);
        output[offset + stride] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[3]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[3]);
        output[offset + stride + 2] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[2]);
        // This is the only three-value mix in row 1, bringing neighbors[5] in beside neighbors[2].
        output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[5], neighbors[2]);
        output[offset + stride + stride] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[3], neighbors[7]);
        output[offset + stride + stride + 1] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[3], neighbors[7]);
        output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[5], neighbors[7]);
        output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[5], neighbors[7]);
        // Both bottom corners use MixTwoOneOne with neighbors[7] second, and only the third
        // argument switches from neighbors[3] to neighbors[5].
        output[offset + stride + stride + stride] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[7], neighbors[3]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[3]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[5]);
        output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[7], neighbors[5]);
    }

    /// <summary>
    /// Uses the same 4×4 layout and bounds as ExpandFirstBlock but reads neighbors 1, 4, 5, 6 and
    /// 7. Neither method reads neighbors[0] or anything past index 7, so eight entries suffice.
    /// </summary>
    static void ExpandSixthBlock(int[] output, int offset, int stride, int[] neighbors) {
        output[offset] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[1]);
        output[offset + 1] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[1]);
        output[offset + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[1], neighbors[5]);
        output[offset + 3] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[1], neighbors[5]);
        output[offset + stride] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[1]);
        output[offset + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[1]);
        output[offset + stride + 2] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[5], neighbors[1]);
        output[offset + stride + 3] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[5], neighbors[1]);
        output[offset + stride + stride] = ColorBlender.MixThreeToOne(neighbors[4], neighbors[6]);
        output[offset + stride + stride + 1] = ColorBlender.MixSevenToOne(neighbors[4], neighbors[6]);
        // The right two pixels of rows 2 and 3 repeat ExpandFirstBlock's mixes exactly; the two
        // methods differ only in the other positions.
        output[offset + stride + stride + 2] = ColorBlender.MixSixOneOne(neighbors[4], neighbors[5], neighbors[7]);
        output[offset + stride + stride + 3] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[5], neighbors[7]);
        output[offset + stride + stride + stride] = ColorBlender.MixFiveToThree(neighbors[4], neighbors[6]);
        output[offset + stride + stride + stride + 1] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[6]);
        output[offset + stride + stride + stride + 2] = ColorBlender.MixFiveTwoOne(neighbors[4], neighbors[7], neighbors[5]);
        output[offset + stride + stride + stride + 3] = ColorBlender.MixTwoOneOne(neighbors[4], neighbors[7], neighbors[5]);
    }
}
