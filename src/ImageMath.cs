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
		return GameHelper.AbsoluteValueB((ImageMath.FirstColorValue & RedMask) - (ImageMath.SecondColorValue & RedMask)) > redTolerance || GameHelper.AbsoluteValueB((ImageMath.FirstColorValue & GreenMask) - (ImageMath.SecondColorValue & GreenMask)) > greenTolerance || GameHelper.AbsoluteValueB((ImageMath.FirstColorValue & BlueMask) - (ImageMath.SecondColorValue & BlueMask)) > blueTolerance || GameHelper.AbsoluteValueB((first >>> 24) - (second >>> 24)) > alphaTolerance;
	}

	/// <summary>
	/// Fills block (rows scale wide) for n[4], whose 3x3 neighbourhood n is in row order; shapes[q]
	/// is corner q's shape (0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right).
	/// </summary>
	protected delegate void BlockWriter(int[] block, int[] n, int[] shapes);

	/// <summary>
	/// Walks the image: reads each pixel's neighbours (clamped at the borders, or from the other side
	/// with wrapX / wrapY), compares them with IsColorDifferent (tolerances in steps of luma, blue and
	/// red chroma, alpha) and has write fill the block once for the colours and once for the alphas.
	/// Corner shapes: 0 the row and column neighbours beside it are alike and unlike the pixel
	/// (rounded), 1 only the row neighbour is unlike, 2 only the column one, 3 and 4 otherwise (a
	/// diagonal blend, 4 where the column neighbour is alike the diagonal one).
	/// </summary>
	protected static void ScaleImage(int scale, int[] source, int[] destination, int width, int height, int lumaTolerance, int blueTolerance, int redTolerance, int alphaTolerance, bool wrapX, bool wrapY, BlockWriter write)
	{
		int[] n = new int[9], alpha = new int[9], shapes = new int[4], block = new int[scale * scale], alphaBlock = new int[scale * scale];
		bool Differ(int a, int b) => IsColorDifferent(a, b, lumaTolerance << 16, blueTolerance << 8, redTolerance, alphaTolerance);
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				for (int i = 0; i < 9; i++)
				{
					int nx = x + i % 3 - 1, ny = y + i / 3 - 1;
					nx = nx < 0 ? (wrapX ? width - 1 : 0) : nx < width ? nx : wrapX ? 0 : width - 1;
					ny = ny < 0 ? (wrapY ? height - 1 : 0) : ny < height ? ny : wrapY ? 0 : height - 1;
					n[i] = source[ny * width + nx];
					alpha[i] = n[i] >>> 24;
				}
				for (int q = 0; q < 4; q++)
				{
					int d = q % 2 * 2 + q / 2 * 6, h = n[3 + d % 3], v = n[1 + d / 6 * 6];
					bool unlikeH = Differ(n[4], h), unlikeV = Differ(n[4], v);
					shapes[q] = unlikeH && unlikeV && !Differ(h, v) ? 0 : unlikeH && !unlikeV ? 1 : unlikeV && !unlikeH ? 2 : Differ(v, n[d]) ? 3 : 4;
				}
				write(block, n, shapes);
				write(alphaBlock, alpha, shapes);
				for (int i = 0; i < block.Length; i++)
				{
					destination[(y * scale + i / scale) * width * scale + x * scale + i % scale] = alphaBlock[i] << 24 | block[i] & 0xFFFFFF;
				}
			}
		}
	}

	/// <summary>
	/// Corner q's cell at scales 2 and 3: a rounded corner blends both neighbours beside it, an edge
	/// the unlike one, otherwise the diagonal neighbour.
	/// </summary>
	protected static int CornerBlend(int[] n, int q, int shape)
	{
		int d = q % 2 * 2 + q / 2 * 6, h = n[3 + d % 3], v = n[1 + d / 6 * 6];
		return shape == 0 ? ColorBlender.MixTwoOneOne(n[4], h, v) : ColorBlender.MixThreeToOne(n[4], shape == 1 ? h : shape == 2 ? v : n[d]);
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
