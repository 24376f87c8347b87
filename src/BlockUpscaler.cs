/// <summary>
/// The 2x pixel-art scaler of ImageMath.ScaleBuffer: each pixel gives a 2x2 block, one cell per corner.
/// </summary>
public class BlockUpscaler : ImageMath
{
	public static void Apply(int[] source, int[] destination, int width, int height)
	{
		ScaleImage(2, source, destination, width, height, 48, 7, 6, 0, false, false, (block, n, shapes) => {
			for (int q = 0; q < 4; q++)
			{
				block[q] = CornerBlend(n, q, shapes[q]);
			}
		});
	}
}
