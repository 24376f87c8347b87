/// <summary>
/// Scales an int-pixel image up by 3 through the inherited ScaleImage, passing it a lambda that
/// fills a block from the neighbour array n and four corner shape codes. ApplyDefaultPreset and the
/// numbered variants differ only in the tolerance and wrap arguments they forward to ApplyPreset.
/// SideBlend is the lambda's helper for the four edge-middle cells.
/// </summary>
public class BlockTransforms : ImageMath {
	/// <summary>
	/// The 3x scale of ImageMath.ScaleBuffer, with the settings of BlockMixer's default ApplyRounds.
	/// </summary>
	public static void ApplyDefaultPreset (int[] source, int[] destination, int width, int height) {
		// In parameter order, this is lumaTolerance 48, blueTolerance 7, redTolerance 6 and
		// alphaTolerance 0, with wrapping off on both axes.
		ApplyPreset(source, destination, width, height, 48, 7, 6, 0, false, false);
	}
	/// <summary>
	/// Scales by 3 (see ImageMath.ScaleImage for the settings): corners as CornerBlend, each side's
	/// middle cell blends that side's neighbour where a corner beside it is rounded or has its edge
	/// along that side, and the centre cell keeps the pixel.
	/// </summary>
	public static void ApplyPreset (int[] source, int[] destination, int width, int height, int lumaTolerance, int blueTolerance, int redTolerance, int alphaTolerance, bool wrapX, bool wrapY) {
		// The block is read row-major as 3x3, so cell index is row * 3 + column, with 4 as the
		// centre.
		ScaleImage(3, source, destination, width, height, lumaTolerance, blueTolerance, redTolerance, alphaTolerance, wrapX, wrapY, (block, n, shapes) => {
			for (int q = 0; q < 4; q++) {
				// q % 2 picks column 0 or 2 and q / 2 picks row 0 or 2, so q = 0..3 writes cells
				// 0, 2, 6 and 8, pairing shapes[0..3] with the top-left, top-right, bottom-left
				// and bottom-right corners.
				block[q % 2 * 2 + q / 2 * 6] = CornerBlend(n, q, shapes[q]);
			}
			// Each middle cell checks the two corners beside it; top and bottom test shape 2, left
			// and right test shape 1.
			block[1] = SideBlend(n, 1, shapes[0], shapes[1], 2);
			block[3] = SideBlend(n, 3, shapes[0], shapes[2], 1);
			block[5] = SideBlend(n, 5, shapes[1], shapes[3], 1);
			block[7] = SideBlend(n, 7, shapes[2], shapes[3], 2);
			block[4] = n[4];
		});
	}
	/// <summary>
	/// The centre pixel is returned unchanged unless either corner's shape is 0 or equals edge; for
	/// example, shapes 3 and 2 with edge 2 blend because second matches.
	/// </summary>
	static int SideBlend (int[] n, int side, int first, int second, int edge) {
		return first == 0 || first == edge || second == 0 || second == edge ? ColorBlender.MixThreeToOne(n[4], n[side]) : n[4];
	}
	/// <summary>
	/// Each variant only fixes ApplyPreset's four tolerances and two wrap flags.
	/// </summary>
	public static void ProcessBlocksVariant01 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -117, 1, 5, 1, true, false);
	}
	public static void ProcessBlocksVariant02 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -86, 0, 3, 1, false, false);
	}
	public static void ProcessBlocksVariant03 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, 72, 3, 7, 1, false, true);
	}
	public static void ProcessBlocksVariant04 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, 17, 7, 8, 0, false, true);
	}
	public static void ProcessBlocksVariant05 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -95, 8, 4, 0, true, false);
	}
	public static void ProcessBlocksVariant06 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, 25, 4, 6, 1, false, true);
	}
	public static void ProcessBlocksVariant07 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -7, 1, 8, 1, true, true);
	}
	public static void ProcessBlocksVariant08 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, 56, 5, 0, 1, true, true);
	}
	public static void ProcessBlocksVariant09 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, 74, 2, 5, 1, true, true);
	}
	public static void ProcessBlocksVariant10 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -122, 8, 6, 0, true, false);
	}
	public static void ProcessBlocksVariant11 (int[] source, int[] destination, int width, int height) {
		ApplyPreset(source, destination, width, height, -79, 8, 5, 0, false, false);
	}
}
