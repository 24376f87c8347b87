public abstract class ImageMath
{
	/// <summary>
	/// Scales 2, 3 and 4 give a new buffer of width*height*scale*scale pixels, e.g. 16x16 at scale
	/// 3 gives 2304. Any other scale returns the source array itself, so writing to the result then
	/// changes the source.
	/// </summary>
	public static int[] ScaleBuffer(int scale, int[] source, int width, int height)
	{
		int[] array = null;
		switch (scale)
		{
			case 2:
				array = new int[width * height * scale * scale];
				BlockUpscaler.Apply(source, array, width, height);
				break;
			case 3:
				array = new int[width * height * scale * scale];
				BlockTransforms.ApplyDefaultPreset(source, array, width, height);
				break;
			case 4:
				array = new int[width * height * scale * scale];
				BlockMixer.ApplyRounds(source, array, width, height);
				break;
			default:
				array = source;
				break;
		}
		return array;
	}

	/// <summary>
	/// Returns true when any channel differs by more than its tolerance. The red, green and blue
	/// checks use the converted values from the lookup table; alpha comes from the top byte of the
	/// raw inputs.
	/// </summary>
	public static bool IsColorDifferent(int first, int second, int redTolerance, int greenTolerance, int blueTolerance, int alphaTolerance)
	{
		ImageMath.FirstColorValue = YccLookupTable.RouteToRgbToYcc(first);
		ImageMath.SecondColorValue = YccLookupTable.RouteToRgbToYcc(second);
		// Masked channels are not shifted down, so the red and green tolerances work at their bit
		// position. For example, a one-step difference in the 16711680 field counts as 65536, and
		// one in the 65280 field counts as 256.
		return MathUtils.AbsoluteLength((ImageMath.FirstColorValue & RedMask) - (ImageMath.SecondColorValue & RedMask)) > redTolerance || MathUtils.AbsoluteLength((ImageMath.FirstColorValue & GreenMask) - (ImageMath.SecondColorValue & GreenMask)) > greenTolerance || MathUtils.AbsoluteLength((ImageMath.FirstColorValue & BlueMask) - (ImageMath.SecondColorValue & BlueMask)) > blueTolerance || MathUtils.AbsoluteLength((first >> 24) - (second >> 24)) > alphaTolerance;
	}

	private const int RedMask = 16711680;

	private const int GreenMask = 65280;

	private const int BlueMask = 255;

	/// <summary>
	/// These fields are overwritten on every IsColorDifferent call and keep only the last pair of
	/// converted values.
	/// </summary>
	public static int FirstColorValue;

	public static int SecondColorValue;
}
