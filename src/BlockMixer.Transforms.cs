/*
 * Fills a four-row block of a flat int array with values blended from a nine-entry neighbour
 * array, and offers forward and inverse entry points that pass an image to ApplyRounds with fixed
 * settings. Each block writer takes the output array, a start index, the row stride and the
 * neighbours. It addresses row r of the block as offset + r * stride plus a small column step.
 * Every value written comes from one ColorBlender call on two or three neighbour entries. The
 * writers only read the neighbours, only write the output and keep no state of their own.
 */
using UnityEngine;

public partial class BlockMixer : ImageMath {

  /// <summary>
  /// Makes sixteen blend calls into rows offset, offset + stride, offset + 2*stride and offset +
  /// 3*stride. The neighbours array needs at least nine entries because index 8 is read. The output
  /// must reach both offset + 2*stride + 8 and offset + 3*stride + 4: with offset 0 and stride 10
  /// the largest index is 34, so the array needs 35 elements. A null or too-short array throws at
  /// the first bad access, and writes made before it stay in place.
  /// </summary>
  private static void WriteForwardBlockA(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[8], neighbours[1]);
    output[(offset + 0)] = ColorBlender.MixFiveToThree(neighbours[5], neighbours[1]);
    output[(offset + 8)] = ColorBlender.MixFiveTwoOne(neighbours[1], neighbours[0], neighbours[5]);
    output[(offset + 4)] = ColorBlender.MixFiveToThree(neighbours[6], neighbours[1]);
    // Second row: the stride is added first and the column step after it, so with offset 0 and
    // stride 10 this index is 11.
    output[(offset + stride)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[0]);
    output[((offset + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[3], neighbours[1]);
    output[((offset + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[1], neighbours[6]);
    output[((offset + stride) + 2)] = ColorBlender.MixThreeToOne(neighbours[3], neighbours[8]);
    // Third row starts two strides down: offset 5 with stride 10 gives 25, and the +8 step below
    // gives 33.
    output[((offset + stride) + stride)] = ColorBlender.MixThreeToOne(neighbours[6], neighbours[2]);
    output[(((offset + stride) + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[0], neighbours[7]);
    output[(((offset + stride) + stride) + 5)] = ColorBlender.MixSevenToOne(neighbours[3], neighbours[2]);
    output[(((offset + stride) + stride) + 8)] = ColorBlender.MixThreeToOne(neighbours[5], neighbours[3]);
    // Fourth row, at offset + 3*stride; its widest column step here is +4.
    output[(((offset + stride) + stride) + stride)] = ColorBlender.MixFiveToThree(neighbours[0], neighbours[1]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveTwoOne(neighbours[7], neighbours[2], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 4)] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[2], neighbours[4]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixFiveToThree(neighbours[0], neighbours[2]);
  }

  /// <summary>
  /// Runs the forward pass by delegating entirely to ApplyRounds. Source, destination, width and
  /// height pass through unchanged, and the other six arguments are constants, so every call gets
  /// the same settings.
  /// </summary>
  public static void ForwardTransform(int[] source, int[] destination, int width, int height)
  {
    // These settings differ from InverseTransform's: -101, 6, 7 here against -14, 4, 1 there. The
    // fourth argument is 1 in both, and the last flag is false here but true there.
    ApplyRounds(source, destination, width, height, -101, 6, 7, 1, false, false);
  }

  /// <summary>
  /// Uses the same four-row layout, and neighbours again needs nine entries. The output must cover
  /// offset + 3*stride + 5: with offset 4 and stride 8 the last index is 33, so the array needs 34
  /// elements.
  /// </summary>
  private static void WriteForwardBlockB(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[2], neighbours[1]);
    output[(offset + 1)] = ColorBlender.MixThreeToOne(neighbours[5], neighbours[1]);
    output[(offset + 1)] = ColorBlender.MixThreeToOne(neighbours[0], neighbours[6]);
    output[(offset + 1)] = ColorBlender.MixFiveToThree(neighbours[1], neighbours[2]);
    // Second row: with offset 4 and stride 8 this is index 12, and the +3 write below lands on 15.
    output[(offset + stride)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[7], neighbours[1]);
    output[((offset + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[3], neighbours[1]);
    output[((offset + stride) + 3)] = ColorBlender.MixSevenToOne(neighbours[1], neighbours[0]);
    output[((offset + stride) + 0)] = ColorBlender.MixFiveTwoOne(neighbours[3], neighbours[5], neighbours[7]);
    output[((offset + stride) + stride)] = ColorBlender.MixFiveTwoOne(neighbours[8], neighbours[5], neighbours[3]);
    output[(((offset + stride) + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[1]);
    output[(((offset + stride) + stride) + 4)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[1]);
    output[(((offset + stride) + stride) + 4)] = ColorBlender.MixFiveTwoOne(neighbours[1], neighbours[0], neighbours[8]);
    // Fourth row: 4 + 3*8 = 28 for the example, and the +5 step reaches 33.
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[3], neighbours[2]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixThreeToOne(neighbours[7], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixThreeToOne(neighbours[3], neighbours[7]);
    output[((((offset + stride) + stride) + stride) + 5)] = ColorBlender.MixFiveToThree(neighbours[1], neighbours[4]);
  }

  /// <summary>
  /// Besides the other helpers, this writer also uses MixTwoOneOne and MixSixOneOne. Its farthest
  /// write is offset + 3*stride + 8 for any non-negative stride: with offset 0 and stride 12 that
  /// is 44, so the output needs 45 elements. Row 0 also reaches offset + 6.
  /// </summary>
  private static void WriteForwardBlockC(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[7], neighbours[1]);
    output[(offset + 1)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[0], neighbours[0]);
    output[(offset + 6)] = ColorBlender.MixFiveTwoOne(neighbours[3], neighbours[0], neighbours[5]);
    output[(offset + 6)] = ColorBlender.MixTwoOneOne(neighbours[3], neighbours[1], neighbours[8]);
    output[(offset + stride)] = ColorBlender.MixThreeToOne(neighbours[8], neighbours[0]);
    output[((offset + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[7], neighbours[1]);
    output[((offset + stride) + 0)] = ColorBlender.MixSixOneOne(neighbours[5], neighbours[1], neighbours[0]);
    output[((offset + stride) + 3)] = ColorBlender.MixFiveTwoOne(neighbours[1], neighbours[8], neighbours[1]);
    // Third row: 0 + 2*12 = 24 in the example, and the +8 write below gives 32.
    output[((offset + stride) + stride)] = ColorBlender.MixSevenToOne(neighbours[8], neighbours[3]);
    output[(((offset + stride) + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[6], neighbours[2]);
    output[(((offset + stride) + stride) + 8)] = ColorBlender.MixSixOneOne(neighbours[0], neighbours[0], neighbours[6]);
    output[(((offset + stride) + stride) + 5)] = ColorBlender.MixFiveTwoOne(neighbours[3], neighbours[7], neighbours[1]);
    // Fourth row starts at 36 in the example and ends at 44 with the +8 step.
    output[(((offset + stride) + stride) + stride)] = ColorBlender.MixFiveToThree(neighbours[7], neighbours[2]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[4], neighbours[4]);
    output[((((offset + stride) + stride) + stride) + 4)] = ColorBlender.MixFiveTwoOne(neighbours[6], neighbours[0], neighbours[1]);
    output[((((offset + stride) + stride) + stride) + 8)] = ColorBlender.MixTwoOneOne(neighbours[7], neighbours[0], neighbours[2]);
  }

  /// <summary>
  /// Here the widest column steps sit in the upper rows (+6 in row 0, +5 in row 1), while the
  /// bottom row only reaches offset + 3*stride + 1. The required length is one more than the
  /// largest of offset + 6, offset + stride + 5, offset + 2*stride + 3 and offset + 3*stride + 1.
  /// With offset 0 and stride 10 those values are 6, 15, 23 and 31, so the array needs 32 elements.
  /// </summary>
  private static void WriteForwardBlockD(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[8], neighbours[1]);
    output[(offset + 0)] = ColorBlender.MixThreeToOne(neighbours[6], neighbours[1]);
    output[(offset + 0)] = ColorBlender.MixThreeToOne(neighbours[4], neighbours[2]);
    output[(offset + 6)] = ColorBlender.MixFiveToThree(neighbours[1], neighbours[0]);
    output[(offset + stride)] = ColorBlender.MixFiveTwoOne(neighbours[1], neighbours[1], neighbours[0]);
    output[((offset + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[6], neighbours[0]);
    output[((offset + stride) + 5)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[8]);
    output[((offset + stride) + 4)] = ColorBlender.MixFiveTwoOne(neighbours[1], neighbours[6], neighbours[0]);
    output[((offset + stride) + stride)] = ColorBlender.MixFiveTwoOne(neighbours[4], neighbours[6], neighbours[1]);
    output[(((offset + stride) + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[1]);
    output[(((offset + stride) + stride) + 3)] = ColorBlender.MixSevenToOne(neighbours[5], neighbours[2]);
    output[(((offset + stride) + stride) + 1)] = ColorBlender.MixFiveToThree(neighbours[6], neighbours[4]);
    // Bottom row: with offset 0 and stride 10 all writes here go to 30 or 31.
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[3], neighbours[8]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixThreeToOne(neighbours[4], neighbours[6]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[3], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixFiveToThree(neighbours[0], neighbours[7]);
  }

  /// <summary>
  /// Inverse entry point, passing its four arguments straight through to ApplyRounds. Among the
  /// constants it shares only the fourth value, 1, with ForwardTransform, and its final flag is
  /// true.
  /// </summary>
  public static void InverseTransform(int[] source, int[] destination, int width, int height)
  {
    ApplyRounds(source, destination, width, height, -14, 4, 1, 1, false, true);
  }

  /// <summary>
  /// Writes at column steps up to +6 in row 0, +8 in row 1, +2 in row 2 and +4 in row 3. With
  /// offset 0 and stride 3 the largest index is max(6, 11, 8, 13) = 13. With stride 10 it is 34.
  /// </summary>
  private static void WriteInverseBlockA(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[8], neighbours[5]);
    output[(offset + 0)] = ColorBlender.MixSevenToOne(neighbours[1], neighbours[1]);
    output[(offset + 4)] = ColorBlender.MixSevenToOne(neighbours[0], neighbours[4]);
    output[(offset + 6)] = ColorBlender.MixFiveToThree(neighbours[1], neighbours[4]);
    output[(offset + stride)] = ColorBlender.MixFiveToThree(neighbours[1], neighbours[7]);
    output[((offset + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[4]);
    output[((offset + stride) + 8)] = ColorBlender.MixSevenToOne(neighbours[8], neighbours[7]);
    output[((offset + stride) + 4)] = ColorBlender.MixFiveToThree(neighbours[5], neighbours[8]);
    // Third row: offset + 2*stride, which is 20 for offset 0 and stride 10.
    output[((offset + stride) + stride)] = ColorBlender.MixFiveTwoOne(neighbours[8], neighbours[6], neighbours[2]);
    output[(((offset + stride) + stride) + 1)] = ColorBlender.MixSixOneOne(neighbours[6], neighbours[6], neighbours[7]);
    output[(((offset + stride) + stride) + 2)] = ColorBlender.MixSixOneOne(neighbours[0], neighbours[2], neighbours[1]);
    output[(((offset + stride) + stride) + 0)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[6], neighbours[7]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixTwoOneOne(neighbours[6], neighbours[7], neighbours[1]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixFiveTwoOne(neighbours[2], neighbours[2], neighbours[4]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[0], neighbours[7]);
    output[((((offset + stride) + stride) + stride) + 4)] = ColorBlender.MixTwoOneOne(neighbours[3], neighbours[0], neighbours[5]);
  }

  /// <summary>
  /// The bottom row writes only at column step 0, while the second and third rows reach +8. For
  /// strides below 8 the limit is therefore offset + 2*stride + 8: with stride 5 that is offset +
  /// 18, which beats the bottom row's offset + 15.
  /// </summary>
  private static void WriteInverseBlockB(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[0], neighbours[0]);
    output[(offset + 1)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[1], neighbours[0]);
    output[(offset + 2)] = ColorBlender.MixFiveTwoOne(neighbours[5], neighbours[1], neighbours[8]);
    output[(offset + 3)] = ColorBlender.MixFiveToThree(neighbours[3], neighbours[5]);
    output[(offset + stride)] = ColorBlender.MixThreeToOne(neighbours[6], neighbours[0]);
    output[((offset + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[7], neighbours[0]);
    output[((offset + stride) + 8)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[0]);
    output[((offset + stride) + 0)] = ColorBlender.MixThreeToOne(neighbours[2], neighbours[0]);
    output[((offset + stride) + stride)] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[0]);
    output[(((offset + stride) + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[8], neighbours[8]);
    output[(((offset + stride) + stride) + 8)] = ColorBlender.MixSevenToOne(neighbours[0], neighbours[4]);
    output[(((offset + stride) + stride) + 0)] = ColorBlender.MixThreeToOne(neighbours[7], neighbours[2]);
    // Every bottom-row write targets offset + 3*stride itself, which is 15 for offset 0 and stride
    // 5.
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[8], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[4], neighbours[5]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveTwoOne(neighbours[3], neighbours[4], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[8], neighbours[4]);
  }

  /// <summary>
  /// The limit is the larger of offset + 2*stride + 8 and offset + 3*stride + 4, and the third row
  /// wins when stride is below 4. With stride 2 these give 12 against 10, and with stride 10 they
  /// give 28 against 34.
  /// </summary>
  private static void WriteInverseBlockC(int[] output, int offset, int stride, int[] neighbours)
  {
    output[offset] = ColorBlender.MixFiveToThree(neighbours[5], neighbours[1]);
    output[(offset + 1)] = ColorBlender.MixThreeToOne(neighbours[5], neighbours[0]);
    output[(offset + 1)] = ColorBlender.MixThreeToOne(neighbours[3], neighbours[6]);
    output[(offset + 0)] = ColorBlender.MixFiveToThree(neighbours[3], neighbours[5]);
    output[(offset + stride)] = ColorBlender.MixFiveTwoOne(neighbours[8], neighbours[7], neighbours[1]);
    output[((offset + stride) + 0)] = ColorBlender.MixSevenToOne(neighbours[2], neighbours[1]);
    output[((offset + stride) + 6)] = ColorBlender.MixSevenToOne(neighbours[4], neighbours[7]);
    output[((offset + stride) + 6)] = ColorBlender.MixFiveTwoOne(neighbours[6], neighbours[0], neighbours[0]);
    // Third row: its +8 step puts offset 0, stride 2 at index 12.
    output[((offset + stride) + stride)] = ColorBlender.MixFiveToThree(neighbours[5], neighbours[2]);
    output[(((offset + stride) + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[6], neighbours[5]);
    output[(((offset + stride) + stride) + 8)] = ColorBlender.MixSevenToOne(neighbours[6], neighbours[4]);
    output[(((offset + stride) + stride) + 5)] = ColorBlender.MixFiveTwoOne(neighbours[8], neighbours[1], neighbours[4]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixFiveToThree(neighbours[3], neighbours[5]);
    output[((((offset + stride) + stride) + stride) + 1)] = ColorBlender.MixSevenToOne(neighbours[6], neighbours[4]);
    output[((((offset + stride) + stride) + stride) + 0)] = ColorBlender.MixThreeToOne(neighbours[7], neighbours[3]);
    output[((((offset + stride) + stride) + stride) + 4)] = ColorBlender.MixFiveToThree(neighbours[7], neighbours[3]);
  }

}
