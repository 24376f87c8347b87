// Stand-in of Unity (Input, KeyCode, TouchScreenKeyboard): static state that a player program sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>mousePosition has Unity's bottom-left origin; the sets hold the buttons/keys held, pressed or released this frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static string inputString = "";
		public static readonly HashSet<int> MouseHeld = new HashSet<int>(), MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>(), KeysDown = new HashSet<KeyCode>();
		public static bool GetMouseButton(int button) => MouseHeld.Contains(button);
		public static bool GetMouseButtonDown(int button) => MouseDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => MouseUp.Contains(button);
		public static bool GetKey(KeyCode key) => KeysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social = 9, Search }

	public class TouchScreenKeyboard
	{
		/// <summary>The last opened keyboard, for a player program to type into.</summary>
		public static TouchScreenKeyboard Current;
		public static bool hideInput;
		public static bool visible => Current != null && Current.active;
		public string text;
		public bool done, active, wasCanceled;
		public readonly TouchScreenKeyboardType type;
		public readonly bool secure, multiline;
		public readonly string textPlaceholder;
		TouchScreenKeyboard(string text, TouchScreenKeyboardType type, bool multiline, bool secure, string textPlaceholder)
		{ this.text = text ?? ""; this.type = type; this.multiline = multiline; this.secure = secure; this.textPlaceholder = textPlaceholder; active = true; }
		/// <summary>
		/// Open accepts autocorrection and alert but ignores them, and only makes the new keyboard
		/// Current; Unity passes both to the platform keyboard.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
			=> Current = new TouchScreenKeyboard(text, keyboardType, multiline, secure, textPlaceholder);
	}
}
