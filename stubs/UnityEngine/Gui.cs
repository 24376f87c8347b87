// Stand-in of Unity (GUI, GUIStyle, GUIUtility, GL, Graphics, Font): draws nothing; labels and textures drawn are noted in FrameLog.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What the current frame drew, in screen pixels ("Label \"text\" (x, y, w, h)" of the text as aligned in its rect / "Texture name (x, y, w, h)"); a player program prints it and calls Clear each frame.</summary>
	public static class FrameLog
	{
		public static readonly List<string> Items = new List<string>();
		public static void Clear() { Items.Clear(); GUI.Groups.Clear(); }
		public static void Texture(Texture t, Rect r) => Items.Add("Texture " + (t == null ? "null" : t.name ?? t.width + "x" + t.height) + " " + r);
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }
	public class GUIContent { public string text; public GUIContent(string text) { this.text = text; } }
	public class GUIStyleState { public Color textColor = Color.black; }
	public class GUISkin { public GUIStyle label = new GUIStyle(); }

	public class GUIStyle
	{
		public const float CharWidth = 8f, LineHeight = 16f;
		public Font font;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { font = other.font; alignment = other.alignment; normal.textColor = other.normal.textColor; }
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = System.Math.Max(longest, l.Length);
			return new Vector2(longest * CharWidth, lines.Length * LineHeight);
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		/// <summary>Screen origins of the open groups; GUI calls inside a group are relative to it.</summary>
		public static readonly Stack<Vector2> Groups = new Stack<Vector2>();
		static Rect InGroup(Rect r) => Groups.Count == 0 ? r : new Rect(Groups.Peek().x + r.x, Groups.Peek().y + r.y, r.width, r.height);
		public static void BeginGroup(Rect position) { Rect r = InGroup(position); Groups.Push(new Vector2(r.x, r.y)); }
		public static void EndGroup() => Groups.Pop();
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Rect r = InGroup(position);
			Vector2 size = style.CalcSize(new GUIContent(text));
			int a = (int)style.alignment;
			FrameLog.Items.Add("Label \"" + text + "\" " + new Rect(r.x + (r.width - size.x) * (a % 3) / 2, r.y + (r.height - size.y) * (a / 3) / 2, size.x, size.y));
		}
		public static void DrawTexture(Rect position, Texture image) => FrameLog.Texture(image, InGroup(position));
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) => FrameLog.Texture(texture, screenRect);
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder) => FrameLog.Texture(texture, screenRect);
	}

	public static class GL
	{
		public const int LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
	}
}
