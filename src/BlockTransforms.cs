/// <summary>
/// Each variant only forwards its buffers and dimensions unchanged to the shared ApplyPreset with
/// its own fixed trailing arguments, so editing those constants changes that one preset's output.
/// </summary>
public class BlockTransforms : ImageMath {
	/// <summary>
	/// Source, destination, width and height are not checked here; whatever rules apply to them are
	/// enforced, if at all, by ApplyPreset.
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
		// This is the only preset that passes 0 as the seventh argument; keep it as is unless that
		// preset's output is meant to change.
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
