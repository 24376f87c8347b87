using UnityEngine;

/// <summary>
/// Static hooks of the background scenes. The two draws are one call that parallel copies of the
/// scene draw make at the same place; nothing in the code shows what they draw.
/// </summary>
public class AnimatedSpriteGroup {
	public static void HookTwo() {
	}

	public static void HookThree() {
	}

	public static void ReportPairTwo(string key, string value) { Debug.Log(key + value); }

	public static void DrawAllNarrow(UiDrawer g) {
	}

	public static void DrawEachKindSeven(UiDrawer g) {
	}
}
