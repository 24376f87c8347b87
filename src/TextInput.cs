/*
 * A single-line text field for a game UI. It takes key codes from a keypad, a hardware keyboard or
 * the platform touch-screen keyboard, and keeps a text string, a caret index and a horizontal
 * pixel scroll offset in step. Keypad digits go through multi-tap cycling with a timeout that
 * UpdateFocusedTimers counts down each frame. Printable codes are inserted directly, and one key
 * steps the tone-marked forms of the nearest vowel. After each edit the password mask and scroll
 * offset are recomputed, and DrawFieldWithTitle paints the frame, text and blinking caret from
 * that state. Static fields share the case mode, the pending key and the one field that owns the
 * touch keyboard across all instances.
 */
using System;
using System.Threading;
using UnityEngine;

public class TextInput : IStateNotifier
{
	public bool IsFocused;

	public int PosX;

	public int PosY;

	public int Width;

	public int Height;

	/// <summary>
	/// The real content. maskedText holds one star per character for password fields, and
	/// displayText is whichever of the two is measured and drawn.
	/// </summary>
	private string text = string.Empty;

	private string maskedText = string.Empty;

	private string displayText = string.Empty;

	public bool AllowsEditing = true;

	/// <summary>
	/// Index into text, from 0 to text.Length. Edits splice text at this index and then move it.
	/// </summary>
	private int caretPos;

	/// <summary>
	/// InsertChar and the new-character branch of HandleMultiTap check this limit. InsertText and
	/// ResetWithText do not.
	/// </summary>
	private int maxLength = 500;

	public bool IsCursorLocked;

	public bool IsDisabled;

	/// <summary>
	/// Pixel shift added to the text's x position. Both UpdateScrollOffset overloads clamp it to 0
	/// or below, so text only slides left.
	/// </summary>
	private int scrollOffset;

	/// <summary>
	/// Incremented once per UpdateFocusedTimers call. The caret blinks on while (blinkTicks /
	/// BlinkDivisor) % 4 == 0, so it shows for 5 of every 20 ticks.
	/// </summary>
	private int blinkTicks;

	/// <summary>
	/// Ticks left in the multi-tap window. While it is above zero, a repeat of the same digit
	/// replaces the last character, the caret is hidden and a password field reveals the last
	/// character.
	/// </summary>
	private int showCharTimer;

	private int tapIndex;

	/// <summary>
	/// Keeps the caret solid for CaretHoldTicks ticks after an arrow move, whatever the blink
	/// phase.
	/// </summary>
	private int caretHoldTimer = CaretHoldTicks;

	private int fieldType = FieldTypeDefault;

	public const sbyte LeftKeyCode = 14;

	public const sbyte RightKeyCode = 15;

	public const sbyte BackspaceKeyCode = 19;

	/// <summary>
	/// Index into multiTapTimeouts. The default of 2 gives an 11-tick multi-tap window.
	/// </summary>
	public static int TimeoutIndex = 2;

	private static readonly int[] multiTapTimeouts = new int[7]
	{
		30,
		14,
		11,
		9,
		6,
		4,
		2
	};

	/// <summary>
	/// Static, so InitializeComponents resets it for every instance, to the style's line height
	/// plus one.
	/// </summary>
	private static int caretHeight = 0;

	private static readonly int CaretWidth = 1;

	private static readonly int BlinkDivisor = 5;

	private static readonly int TextInset = 4;

	private static readonly int CaretHoldTicks = 10;

	public static readonly int FieldTypeDefault = 0;

	public static readonly int FieldTypeNumber = 1;

	public static readonly int FieldTypePassword = 2;

	public static readonly int FieldTypeMasked = 3;

	/// <summary>
	/// Indexed by keyCode - 48. Entries 0 to 9 are the digit keys, and 10 and 11 are '*' and '#'
	/// after ProcessCharKey remaps them to 58 and 59. Repeated taps walk along the string, and
	/// ApplyKeymapLevel2 rewrites entries 0, 10 and 11.
	/// </summary>
	private static string[] multiTapKeys = new string[12]
	{
		" 0",
		".,@?!_1\"/$-():*+<=>;%&~#%^&*{}[];'/1",
		"abc2áàảãạâấầẩẫậăắằẳẵặ2",
		"def3đéèẻẽẹêếềểễệ3",
		"ghi4íìỉĩị4",
		"jkl5",
		"mno6óòỏõọôốồổỗộơớờởỡợ6",
		"pqrs7",
		"tuv8úùủũụưứừửữự8",
		"wxyz9ýỳỷỹỵ9",
		"*",
		"#"
	};

	/// <summary>
	/// Used instead of multiTapKeys for password and masked fields. Case 3 takes the last character
	/// of an entry, for example '2' from "abc2".
	/// </summary>
	private static string[] alnumKeys = new string[12]
	{
		"0",
		"1",
		"abc2",
		"def3",
		"ghi4",
		"jkl5",
		"mno6",
		"pqrs7",
		"tuv8",
		"wxyz9",
		"0",
		"0"
	};

	private static string[] qwertyKeys = new string[17]
	{
		" 0",
		"er1",
		"ty2",
		"ui3",
		"df4",
		"gh5",
		"jk6",
		"cv7",
		"bn8",
		"m9",
		"0",
		"0",
		"qw!",
		"as?",
		"zx",
		"op.",
		"l,"
	};

	/// <summary>
	/// Sentinel for "no pending key". No real key code equals it, so the next digit always starts a
	/// new character.
	/// </summary>
	private static int lastKey = -1984;

	/// <summary>
	/// 0 gives lower case and 2 gives upper case. 3 gives the entry's last character. 1 gives upper
	/// case but is dropped back to 0 by HandleMultiTap and by the multi-tap timeout in
	/// UpdateFocusedTimers.
	/// </summary>
	public static int CurrentCase = 0;

	public static readonly string[] CaseLabels = new string[4] { "abc", "Abc", "ABC", "123" };

	public static readonly int InputCaseLower = 0;

	public static readonly int InputCaseUpper = 1;

	public static readonly int InputCaseTitle = 2;

	public static readonly int InputCaseNumeric = 3;

	public static int DefaultKeyState = 11;

	public static readonly sbyte StateIdle = 0;

	public static readonly sbyte StateTyping = 1;

	public static readonly sbyte StateSelecting = 2;

	public static readonly sbyte StateLocked = 3;

	/// <summary>
	/// Twelve groups of six: a base vowel followed by its five toned forms. CycleTone finds a
	/// group's start as index - index % 6, so this layout must hold.
	/// </summary>
	private static string vowelTones = "aáàảãạâấầẩẫậăắằẳẵặeéèẻẽẹêếềểễệiíìỉĩịoóòỏõọôốồổỗộơớờởỡợuúùủũụưứừửữựyýỳỷỹỵ";

	public static int[][] MultiTapTable = new int[17][]
	{
		new int[2] { 32, 48 },
		new int[2] { 49, 69 },
		new int[2] { 50, 84 },
		new int[2] { 51, 85 },
		new int[2] { 52, 68 },
		new int[2] { 53, 71 },
		new int[2] { 54, 74 },
		new int[2] { 55, 67 },
		new int[2] { 56, 66 },
		new int[2] { 57, 77 },
		new int[2] { 42, 128 },
		new int[2] { 35, 137 },
		new int[2] { 33, 113 },
		new int[2] { 63, 97 },
		new int[3] { 64, 121, 122 },
		new int[2] { 46, 111 },
		new int[2] { 44, 108 }
	};

	public MenuButton MainOverlay;

	private int toneStep;

	private long toneTime;

	public static long LastKeyTimestamp;

	/// <summary>
	/// The instance that owns the touch keyboard. UpdateFocusedTimers copies keyboard text back
	/// only into this instance.
	/// </summary>
	public static TextInput ActiveField;

	public static Texture2 PlaceholderImage;

	public static Texture2 CaretImage;

	public static Texture2 BackgroundImage;

	public static Texture2 HighlightImage;

	public int MarginLeft;

	public int MarginTop;

	public static TouchScreenKeyboard ActiveKeyboard;

	public MenuButton ContextMenu;

	private UnityEngine.Screen screen;

	public bool IsInitialized;

	public string Placeholder;

	public NoOpHandlers ActionHandler;

	private int keyHoldCounter;

	private int reservedCounter;

	public static bool EnableKeyboardInput = true;

	public static int SelectAllKeyCode = 0;

	public static int TextPadding;

	public bool ShowsCaret = true;

	public bool IsCaretVisible;

	public string KeyboardTitle = string.Empty;

	private int toneBaseIndex;

	public bool UseSystemKeyboard = true;

	public string KeyboardPrompt = string.Empty;

	private int toneCharIndex = -1;

	/// <summary>
	/// The caret starts at 0, before the given text. Only this constructor sets IsInitialized.
	/// </summary>
	public TextInput(string text, int maxLength, int fieldType)
	{
		this.text = text;
		this.maxLength = maxLength;
		this.fieldType = fieldType;
		InitializeComponents();
		IsInitialized = true;
	}

	public TextInput(int x, int y, int width, int height)
	{
		text = string.Empty;
		InitializeComponents();
		PosX = x;
		PosY = y;
		Width = width;
		Height = height;
	}

	public TextInput()
	{
		text = string.Empty;
		InitializeComponents();
	}

	public TextInput(UnityEngine.Screen screen)
	{
		text = string.Empty;
		this.screen = screen;
		InitializeComponents();
	}

	public int GetMaxLengthRaw()
	{
		return maxLength;
	}

	public int GetFieldType()
	{
		return fieldType;
	}

	public int GetInputModeCode()
	{
		return fieldType;
	}

	public int GetKeyboardType()
	{
		return fieldType;
	}

	public void SetMaxLength(int maxLength)
	{
		this.maxLength = maxLength;
	}

	public string GetText()
	{
		return text;
	}

	public string GetTextValue()
	{
		return text;
	}

	public void SetFieldType(int type)
	{
		fieldType = type;
	}

	/// <summary>
	/// Splices at the caret with no length or character filtering, then moves the caret past the
	/// inserted string.
	/// </summary>
	public void InsertText(string text)
	{
		this.text = this.text.Substring(0, caretPos) + text + this.text.Substring(caretPos);
		UpdateMaskedText();
		caretPos += text.Length;
		UpdateScrollOffset();
	}

	/// <summary>
	/// Replaces the whole content, cancels any pending multi-tap character and puts the caret at
	/// the end. A null argument changes nothing.
	/// </summary>
	public void ResetWithText(string text)
	{
		if (text != null)
		{
			lastKey = -1984;
			showCharTimer = 0;
			tapIndex = 0;
			this.text = text;
			displayText = text;
			UpdateMaskedText();
			caretPos = text.Length;
			UpdateScrollOffset();
		}
	}

	/// <summary>
	/// Returns false at once when unfocused. The order of checks matters: while EnableKeyboardInput
	/// is true, any code of 32 or more, digits '*' and '#' included, is inserted literally before
	/// the digit branch is reached. Multi-tap therefore runs only when that flag is false.
	/// </summary>
	public bool ProcessCharKey(int keyCode)
	{
		if (!IsFocused)
		{
			return false;
		}
		// On PC, -8 goes through HandleBackspaceKey, which also starts keyHoldCounter. Elsewhere
		// 8, -8 and 204 delete directly.
		if (PlatformInfo.isPC && keyCode == -8)
		{
			HandleBackspaceKey(-8);
			return true;
		}
		if (keyCode == 8 || keyCode == -8 || keyCode == 204)
		{
			DeleteCharBeforeCursor();
			return true;
		}
		if (EnableKeyboardInput && keyCode >= 32)
		{
			InsertChar(keyCode);
			return false;
		}
		if (keyCode == SelectAllKeyCode && fieldType == FieldTypeDefault)
		{
			CycleTone();
			return false;
		}
		// '*' and '#' become 58 and 59 so that keyCode - 48 selects entries 10 and 11 of the key
		// tables.
		if (keyCode == 42)
		{
			keyCode = 58;
		}
		if (keyCode == 35)
		{
			keyCode = 59;
		}
		if (keyCode >= 48 && keyCode <= 59)
		{
			if (fieldType == FieldTypeDefault || fieldType == FieldTypePassword || fieldType == FieldTypeMasked)
			{
				HandleMultiTap(keyCode);
			}
			else if (fieldType == FieldTypeNumber)
			{
				InsertChar(keyCode);
				showCharTimer = 1;
			}
		}
		else
		{
			// Any non-digit key ends the current multi-tap character.
			tapIndex = 0;
			lastKey = -1984;
			if (keyCode == 14 && !IsCursorLocked)
			{
				if (caretPos > 0)
				{
					caretPos--;
					// Direction 0 places the caret at Width - 12. With Width 100 and a caret 150px
					// in, the offset becomes -62. A caret 30px in gives +58, which is clamped to
					// 0.
					UpdateScrollOffset(0);
					caretHoldTimer = CaretHoldTicks;
					return false;
				}
			}
			else if (keyCode == 15 && !IsCursorLocked)
			{
				if (caretPos < text.Length)
				{
					caretPos++;
					UpdateScrollOffset(0);
					caretHoldTimer = CaretHoldTicks;
					return false;
				}
			}
			else
			{
				if (keyCode == 19)
				{
					DeleteCharBeforeCursor();
					return false;
				}
				// An unrecognised code still becomes lastKey, so a following digit counts as a
				// different key.
				lastKey = keyCode;
			}
		}
		return true;
	}

	/// <summary>
	/// Cycles CurrentCase 0, 1, 2, 3 and back to 0. Setting lastKey to DefaultKeyState means an
	/// expiring multi-tap timeout does not reset case 1.
	/// </summary>
	public static void CycleInputModeFour()
	{
		CurrentCase++;
		if (CurrentCase > 3)
		{
			CurrentCase = 0;
		}
		lastKey = DefaultKeyState;
		LastKeyTimestamp = Environment.TickCount / 1000;
	}

	/// <summary>
	/// Moves the space character between the '0', '*' and '#' entries and sets DefaultKeyState to
	/// match. The table is static, so every field changes. Modes other than the three constants
	/// leave everything as it is.
	/// </summary>
	public static void ApplyKeymapLevel2(int mode)
	{
		if (mode == InputCaseUpper)
		{
			multiTapKeys[0] = "0";
			multiTapKeys[10] = " *";
			multiTapKeys[11] = "#";
			DefaultKeyState = 35;
			return;
		}
		if (mode == InputCaseLower)
		{
			multiTapKeys[0] = " 0";
			multiTapKeys[10] = "*";
			multiTapKeys[11] = "#";
			DefaultKeyState = 35;
			return;
		}
		if (mode == InputCaseTitle)
		{
			multiTapKeys[0] = "0";
			multiTapKeys[10] = "*";
			multiTapKeys[11] = " #";
			DefaultKeyState = 42;
		}
	}

	/// <summary>
	/// Skipped when the style or displayText is null. If text that was scrolled left now ends short
	/// of the right margin, it is right-aligned. A caret off the left edge is put 40px in, and a
	/// caret past Width - 12 - TextPadding is pulled back. For example, Width 100 with the caret
	/// 120px in gives 100 - 10 - 120 - 8 = -38. Because it measures displayText.Substring(0,
	/// caretPos), caretPos must not exceed the shown text's length.
	/// </summary>
	public void UpdateScrollOffset()
	{
		if (displayText != null && TextStyle.PaletteStyle19 != null)
		{
			if (fieldType == FieldTypePassword)
			{
				displayText = maskedText;
			}
			else
			{
				displayText = text;
			}
			if (scrollOffset < 0 && TextStyle.PaletteStyle19.MeasureLineWidth(displayText) + scrollOffset < Width - TextInset - 13 - TextPadding)
			{
				scrollOffset = Width - 10 - TextPadding - TextStyle.PaletteStyle19.MeasureLineWidth(displayText);
			}
			if (scrollOffset + TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos)) <= 0)
			{
				scrollOffset = -TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos));
				scrollOffset += 40;
			}
			else if (scrollOffset + TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos)) >= Width - 12 - TextPadding)
			{
				scrollOffset = Width - 10 - TextPadding - TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos)) - 2 * TextInset;
			}
			if (scrollOffset > 0)
			{
				scrollOffset = 0;
			}
		}
	}

	/// <summary>
	/// -1 and 1 nudge by one character width when the caret is within 15px of the left or past
	/// Width - 25. Every caller here passes 0, which uses the jump branch. The result is then kept
	/// between -(fullWidth - (Width - 12)) and 0; a 200px text in a 100px field floors at -112.
	/// Unlike the other overload, there is no null check on the style.
	/// </summary>
	public void UpdateScrollOffset(int direction)
	{
		if (fieldType == FieldTypePassword)
		{
			displayText = maskedText;
		}
		else
		{
			displayText = text;
		}
		int num = TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos));
		switch (direction)
		{
		case -1:
			if (num + scrollOffset < 15 && caretPos > 0 && caretPos < displayText.Length)
			{
				scrollOffset += TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(caretPos, 1));
			}
			break;
		case 1:
			if (num + scrollOffset > Width - 25 && caretPos < displayText.Length && caretPos > 0)
			{
				scrollOffset -= TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(caretPos - 1, 1));
			}
			break;
		default:
			scrollOffset = -(num - (Width - 12));
			break;
		}
		if (scrollOffset > 0)
		{
			scrollOffset = 0;
			return;
		}
		if (scrollOffset < 0)
		{
			int num2 = TextStyle.PaletteStyle19.MeasureLineWidth(displayText) - (Width - 12);
			if (scrollOffset < -num2)
			{
				scrollOffset = -num2;
			}
		}
	}

	/// <summary>
	/// Returns the characters from start up to but not including end. When end passes the last
	/// index, it returns everything from start. Out-of-range indices give an empty string. For
	/// "hello": (1,3) gives "el", (1,10) gives "ello" and (-1,2) gives "".
	/// </summary>
	public string SafeSubstring(string source, int start, int end)
	{
		if (start >= 0 && end > source.Length - 1)
		{
			return source.Substring(start);
		}
		if (start < 0 || start > source.Length - 1 || end < 0 || end > source.Length - 1)
		{
			return string.Empty;
		}
		string text = string.Empty;
		for (int i = start; i < end; i++)
		{
			text += source[i];
		}
		return text;
	}

	/// <summary>
	/// Clears the field and the native keyboard text. It also clears GameMain.IsPointerReleased, so
	/// the release that led here through UpdatePointerFocused is not acted on again.
	/// </summary>
	public void ResetField()
	{
		text = string.Empty;
		if (ActiveKeyboard != null)
		{
			ActiveKeyboard.text = string.Empty;
		}
		caretPos = 0;
		UpdateScrollOffset(0);
		UpdateMaskedText();
		if (GameMain.IsPointerReleased)
		{
			GameMain.IsPointerReleased = false;
		}
	}

	/// <summary>
	/// Removes the last character of text rather than the one before the caret. It then decrements
	/// the caret, re-shows the keyboard and empties the keyboard's text.
	/// </summary>
	public void BackspaceAndShow()
	{
		if (caretPos > 0 && text.Length > 0)
		{
			text = text.Substring(0, text.Length - 1);
			caretPos--;
			UpdateScrollOffset();
			UpdateMaskedText();
			ShowKeyboard(true);
			if (ActiveKeyboard != null)
			{
				ActiveKeyboard.text = string.Empty;
			}
		}
	}

	private bool HasFocus()
	{
		return IsFocused;
	}

	/// <summary>
	/// Draws the frame and text through DrawStripFrame, shifted by scrollOffset, then clips to the
	/// interior. The caret is a filled rectangle at the pixel width of the text before caretPos. It
	/// is drawn only when no multi-tap character is pending, and only while caretHoldTimer runs or
	/// the blink phase is on.
	/// </summary>
	public void DrawFieldWithTitle(UiDrawer g)
	{
		GameMain.PaintBackground(g);
		g.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		bool focus = HasFocus();
		if (fieldType == FieldTypePassword)
		{
			displayText = maskedText;
		}
		else
		{
			displayText = text;
		}
		DrawStripFrame(g, focus, PosX, PosY - 1, Width, Height + 5, TextInset + scrollOffset + PosX + 1, PosY + (Height - TextStyle.PaletteStyle19.GetLineHeight()) / 2 - 1, displayText, KeyboardTitle);
		g.SetClipRect(PosX + 3, PosY + 1, Width - 4, Height - 2);
		g.SetTintOpaque(0);
		if (focus && ShowsCaret && IsCaretVisible)
		{
			if (!SessionUtility.UseProxy && showCharTimer == 0 && (caretHoldTimer > 0 || blinkTicks / BlinkDivisor % 4 == 0))
			{
				g.SetTintOpaque(7999781);
				g.DrawFilledRect(TextInset + 1 + scrollOffset + PosX + TextStyle.PaletteStyle19.MeasureLineWidth(displayText.Substring(0, caretPos)) - CaretWidth, PosY + (Height - caretHeight) / 2 + 1, CaretWidth, caretHeight, false);
			}
			// This icon sits inside the right-edge zone that UpdatePointerFocused treats as
			// "clear".
			if (text != null && text.Length > 0 && GameMain.IsCompactLayout)
			{
				g.DrawSpriteWithFlags(CaretImage, PosX + Width - 13, PosY + Height / 2 + 1, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, false);
			}
		}
		GameMain.PaintBackground(g);
	}

	/// <summary>
	/// The clear zone is tested first: 20px inside the right edge and 20px beyond it. A tap there
	/// empties and focuses the field, a tap elsewhere in the field opens the keyboard, and a tap
	/// outside only unfocuses. The clear path sets IsFocused directly, without touching
	/// ActiveField.
	/// </summary>
	public void UpdatePointerFocused()
	{
		if (GameMain.IsPointerInArea(PosX + Width - 20, PosY, 40, Height))
		{
			ResetField();
			IsFocused = true;
		}
		else if (GameMain.IsPointerInArea(PosX, PosY, Width - 20, Height))
		{
			ShowKeyboard(true);
		}
		else
		{
			SetFocusedFlag(false);
		}
	}

	/// <summary>
	/// keyHoldCounter is set to at least 1 here and counted down to 0 in UpdateFocusedTimers.
	/// </summary>
	public void HandleBackspaceKey(int keyCode)
	{
		if (keyCode == -8)
		{
			if (keyHoldCounter <= 0)
			{
				keyHoldCounter = 1;
			}
			DeleteCharBeforeCursor();
		}
	}

	/// <summary>
	/// InitializeComponents registers MainOverlay with action id 1000 and this object as notifier,
	/// so that button deletes a character.
	/// </summary>
	public void Notify(int idAction, object param)
	{
		if (idAction == 1000)
		{
			DeleteCharBeforeCursor();
		}
	}

	public void DeleteCharBeforeCursor()
	{
		if (caretPos > 0 && text.Length > 0)
		{
			// This removes the one character before the caret and then keeps the native
			// keyboard's text in step.
			text = text.Substring(0, caretPos - 1) + text.Substring(caretPos);
			caretPos--;
			// With no pending key, pressing the same digit again inserts a fresh character instead
			// of cycling the deleted one.
			lastKey = -1984;
			UpdateScrollOffset(0);
			UpdateMaskedText();
			if (ActiveKeyboard != null)
			{
				ActiveKeyboard.text = text;
			}
		}
	}

	/// <summary>
	/// A repeat of lastKey advances tapIndex modulo the entry's length and overwrites the character
	/// before the caret without moving it. For key 50 on "abc2", three taps give a, then b, then c.
	/// A different key inserts the entry's first character at the caret, but only below maxLength.
	/// lastKey is updated in every case.
	/// </summary>
	private void HandleMultiTap(int keyCode)
	{
		string[] array = ((fieldType == FieldTypePassword || fieldType == FieldTypeMasked) ? alnumKeys : multiTapKeys);
		if (keyCode == lastKey)
		{
			tapIndex = (tapIndex + 1) % array[keyCode - 48].Length;
			char c = array[keyCode - 48][tapIndex];
			object obj = ((CurrentCase == 0) ? char.ToLower(c) : ((CurrentCase == 1) ? char.ToUpper(c) : ((CurrentCase != 2) ? array[keyCode - 48][array[keyCode - 48].Length - 1] : char.ToUpper(c))));
			string text = this.text.Substring(0, caretPos - 1) + obj;
			if (caretPos < this.text.Length)
			{
				text += this.text.Substring(caretPos);
			}
			this.text = text;
			// Each tap restarts the window. When UpdateFocusedTimers counts it to 0, lastKey is
			// cleared and the same digit starts a new character.
			showCharTimer = multiTapTimeouts[TimeoutIndex];
			UpdateMaskedText();
		}
		else if (this.text.Length < maxLength)
		{
			if (CurrentCase == 1 && lastKey != -1984)
			{
				CurrentCase = 0;
			}
			tapIndex = 0;
			char c2 = array[keyCode - 48][tapIndex];
			object obj2 = ((CurrentCase == 0) ? char.ToLower(c2) : ((CurrentCase == 1) ? char.ToUpper(c2) : ((CurrentCase != 2) ? array[keyCode - 48][array[keyCode - 48].Length - 1] : char.ToUpper(c2))));
			string text2 = this.text.Substring(0, caretPos) + obj2;
			if (caretPos < this.text.Length)
			{
				text2 += this.text.Substring(caretPos);
			}
			this.text = text2;
			showCharTimer = multiTapTimeouts[TimeoutIndex];
			caretPos++;
			UpdateMaskedText();
			UpdateScrollOffset();
		}
		lastKey = keyCode;
	}

	/// <summary>
	/// True only for ASCII digits and letters. InsertChar tests the same ranges on raw codes.
	/// </summary>
	public static bool IsAsciiAlnum(char c)
	{
		if ((c < '0' || c > '9') && ((c < 'A' || c > 'Z') && (c < 'a' || c > 'z')))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Dereferences TextStyle.PaletteStyle19, so that style must be loaded before any instance is
	/// built. It also resets the shared TextPadding and caretHeight.
	/// </summary>
	public void InitializeComponents()
	{
		caretHeight = TextStyle.PaletteStyle19.GetLineHeight() + 1;
		MainOverlay = new MenuButton(Strings.HHHHNLEBCFK(), this, 1000, null);
		TextPadding = 0;
		if (RmsStorage.PeekFirstByte("qwerty") == 1)
		{
			EnableKeyboardInput = true;
		}
	}

	public void SetMaxLengthSafe(int maxLength)
	{
		this.maxLength = maxLength;
	}

	public void SetMaxLengthFast(int maxLength)
	{
		this.maxLength = maxLength;
	}

	public int GetMaxLength()
	{
		return maxLength;
	}

	public int GetMaxLengthChecked()
	{
		return maxLength;
	}

	public int GetMaxLengthCopy()
	{
		return maxLength;
	}

	/// <summary>
	/// Password and masked fields accept only ASCII letters and digits. At maxLength nothing is
	/// added, but the keyboard text is still set to the field's content.
	/// </summary>
	private void InsertChar(int keyCode)
	{
		if (fieldType == FieldTypePassword || fieldType == FieldTypeMasked)
		{
			if ((keyCode < 48 || keyCode > 57) && (keyCode < 65 || keyCode > 90) && (keyCode < 97 || keyCode > 122))
			{
				return;
			}
		}
		if (text.Length < maxLength)
		{
			string text = this.text.Substring(0, caretPos) + ((char)keyCode).ToString();
			if (caretPos < this.text.Length)
			{
				text += this.text.Substring(caretPos, this.text.Length - caretPos);
			}
			this.text = text;
			caretPos++;
			UpdateMaskedText();
			UpdateScrollOffset(0);
		}
		if (ActiveKeyboard != null)
		{
			ActiveKeyboard.text = this.text;
		}
	}

	/// <summary>
	/// The first press, or any press after the time window lapses, only finds the nearest vowel
	/// before the caret and records its group, step and position; the text is unchanged. If no
	/// vowel is found, the index stays -1 and the next press scans again.
	/// </summary>
	private void CycleTone()
	{
		toneTime = Environment.TickCount / 100;
		if (toneCharIndex == -1)
		{
			for (int num = caretPos; num > 0; num--)
			{
				char c = this.text[num - 1];
				for (int num2 = 0; num2 < vowelTones.Length; num2++)
				{
					char c2 = vowelTones[num2];
					if (c == c2)
					{
						toneBaseIndex = num2 - num2 % 6;
						toneStep = num2 % 6;
						toneCharIndex = num - 1;
						return;
					}
				}
			}
			toneCharIndex = -1;
			return;
		}
		// Later presses within the time window step through the six forms. Example: with a base at
		// index 0, steps 0..5 give a, á, à, ả, ã, ạ, then wrap. The index counts from the start of
		// the matched vowel's group, so stepping stays within that group.
		toneStep++;
		if (toneStep >= 6)
		{
			toneStep = 0;
		}
		string text = this.text.Substring(0, toneCharIndex);
		string text2 = this.text.Substring(toneCharIndex + 1);
		char c3 = vowelTones[toneBaseIndex + toneStep];
		this.text = text + c3 + text2;
	}

	/// <summary>
	/// Only password fields are masked. While showCharTimer runs, the character before the caret
	/// stays visible, so "abc" with the caret at 3 becomes "**c".
	/// </summary>
	private void UpdateMaskedText()
	{
		if (fieldType == FieldTypePassword)
		{
			maskedText = string.Empty;
			for (int i = 0; i < text.Length; i++)
			{
				maskedText += "*";
			}
			if (showCharTimer > 0 && caretPos > 0)
			{
				maskedText = maskedText.Substring(0, caretPos - 1) + text[caretPos - 1] + maskedText.Substring(caretPos);
			}
		}
	}

	/// <summary>
	/// Tiles 29x25 source cells: a left cap from x 0, a right cap from x 87 and middle cells from x
	/// 29. For width 150, (150 - 58) / 29 = 3 middle tiles go at x+29, x+58 and x+87, plus one at
	/// x+92 and the cap at x+121. When text is null or empty, the hint is drawn instead.
	/// </summary>
	public void DrawStripFrame(UiDrawer g, bool focused, int x, int y, int width, int height, int textX, int textY, string text, string hint)
	{
		g.SetTintOpaque(0);
		if (focused)
		{
			g.DrawSpriteScaledRotated(HighlightImage, 0, 0, 29, 25, 0, x, y, 0, false);
			g.DrawSpriteScaledRotated(HighlightImage, 87, 0, 29, 25, 0, x + width - 29, y, 0, false);
			g.DrawSpriteScaledRotated(HighlightImage, 29, 0, 29, 25, 0, x + width - 58, y, 0, false);
			for (int num = 0; num < (width - 58) / 29; num++)
			{
				g.DrawSpriteScaledRotated(HighlightImage, 29, 0, 29, 25, 0, x + 29 + num * 29, y, 0, false);
			}
		}
		else
		{
			g.DrawSpriteScaledRotated(BackgroundImage, 0, 0, 29, 25, 0, x, y, 0, false);
			g.DrawSpriteScaledRotated(BackgroundImage, 87, 0, 29, 25, 0, x + width - 29, y, 0, false);
			g.DrawSpriteScaledRotated(BackgroundImage, 29, 0, 29, 25, 0, x + width - 58, y, 0, false);
			for (int i = 0; i < (width - 58) / 29; i++)
			{
				g.DrawSpriteScaledRotated(BackgroundImage, 29, 0, 29, 25, 0, x + 29 + i * 29, y, 0, false);
			}
		}
		g.SetClipRect(x + 3, y + 1, width - 4, height);
		if (text != null && !text.Equals(string.Empty))
		{
			if (focused)
			{
				TextStyle.PaletteStyle19.DrawText(g, text, textX, textY + 3, 0);
			}
			else
			{
				TextStyle.PaletteStyle9.DrawText(g, text, textX, textY + 3, 0);
			}
		}
		else if (hint != null)
		{
			if (focused)
			{
				TextStyle.PaletteStyle19.DrawText(g, hint, textX, textY + 3, 0);
			}
			else
			{
				TextStyle.PaletteStyle9.DrawText(g, hint, textX, textY + 3, 0);
			}
		}
	}

	/// <summary>
	/// The frame and the right-edge icon are drawn from these shared textures.
	/// </summary>
	public static void LoadIconsAsset()
	{
		CaretImage = GameMain.LoadImageAsset("/gui2/er.png");
		BackgroundImage = GameMain.LoadImageAsset("/gui2/tf0.png");
		HighlightImage = GameMain.LoadImageAsset("/gui2/tf1.png");
	}

	/// <summary>
	/// Per-frame tick, run in this order. For the active field with keyboard text under 40
	/// characters, it copies the text in through ResetWithText, which moves the caret to the end
	/// and cancels any multi-tap character. A finished keyboard commits ContextMenu. Then come the
	/// blink count, multi-tap expiry, caret hold, pointer handling and the tone window.
	/// </summary>
	public void UpdateFocusedTimers()
	{
		IsCaretVisible = true;
		if (PlatformInfo.isPC)
		{
			if (keyHoldCounter > 0)
			{
				keyHoldCounter--;
			}
			if (keyHoldCounter <= 0)
			{
				keyHoldCounter = 0;
			}
		}
		if (ActiveKeyboard != null && ActiveField == this)
		{
			if (ActiveKeyboard.text.Length < 40 && IsFocused)
			{
				ResetWithText(ActiveKeyboard.text);
			}
			if (ActiveKeyboard.done && ContextMenu != null)
			{
				ContextMenu.CommitOrderedJ();
			}
		}
		blinkTicks++;
		if (showCharTimer > 0)
		{
			showCharTimer--;
			if (showCharTimer == 0)
			{
				tapIndex = 0;
				// A case 1 setting reverts to lower case on expiry unless lastKey equals
				// DefaultKeyState.
				if (CurrentCase == 1 && lastKey != DefaultKeyState && IsFocused)
				{
					CurrentCase = 0;
				}
				lastKey = -1984;
				UpdateMaskedText();
			}
		}
		if (caretHoldTimer > 0)
		{
			caretHoldTimer--;
		}
		if (GameMain.IsPointerReleased)
		{
			UpdatePointerFocused();
		}
		// toneTime is in 100ms units and is refreshed on each press. More than 5 units after the
		// last press, the next press rescans.
		if (toneCharIndex != -1 && Environment.TickCount / 100 - toneTime > 5)
		{
			toneCharIndex = -1;
		}
	}

	/// <summary>
	/// Only the native keyboard is emptied; the field's text stays.
	/// </summary>
	public void ClearHostText()
	{
		if (ActiveKeyboard != null)
		{
			ActiveKeyboard.text = string.Empty;
		}
	}

	public void ClearHostValue()
	{
		if (ActiveKeyboard != null)
		{
			ActiveKeyboard.text = string.Empty;
		}
	}

	/// <summary>
	/// Changing focus resets CurrentCase. Any call drops the pending key. Gaining focus makes this
	/// the ActiveField and pushes its text to the keyboard; losing focus leaves ActiveField set.
	/// </summary>
	public void SetFocusedFlag(bool isFocus)
	{
		if (IsFocused != isFocus)
		{
			CurrentCase = 0;
		}
		lastKey = -1984;
		LastKeyTimestamp = (int)(DateTime.Now.Ticks / 1000);
		IsFocused = isFocus;
		if (isFocus)
		{
			ActiveField = this;
			if (ActiveKeyboard != null)
			{
				ActiveKeyboard.text = ActiveField.text;
			}
		}
	}

	/// <summary>
	/// Does the same focus bookkeeping but clears ActiveField on unfocus. It opens the keyboard
	/// only on the thread named PlatformInfo.mainThreadName and only while some field is active.
	/// The layout and password flag come from this instance, while the text and title come from
	/// ActiveField. The logged text is shown as stars for passwords.
	/// </summary>
	public void ShowKeyboard(bool isFocus)
	{
		if (IsFocused != isFocus)
		{
			CurrentCase = 0;
		}
		lastKey = -1984;
		LastKeyTimestamp = (int)(DateTime.Now.Ticks / 1000);
		IsFocused = isFocus;
		if (isFocus)
		{
			ActiveField = this;
		}
		else if (ActiveField == this)
		{
			ActiveField = null;
		}
		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName && ActiveField != null)
		{
			TouchScreenKeyboard.hideInput = !ActiveField.UseSystemKeyboard;
			KeyboardLayout internalType = KeyboardLayout.ASCIICapable;
			if (fieldType == FieldTypeNumber)
			{
				internalType = KeyboardLayout.NumberPad;
			}
			bool isPassWord = false;
			if (fieldType == FieldTypePassword)
			{
				isPassWord = true;
			}
			ActiveKeyboard = TouchScreenKeyboard.Open(ActiveField.text, (TouchScreenKeyboardType)internalType, false, false, isPassWord, false, ActiveField.KeyboardTitle);
			if (ActiveKeyboard != null)
			{
				ActiveKeyboard.text = ActiveField.text;
			}
			LifecycleHooks.OnHeartbeat("SHOW KEYBOARD FOR " + (isPassWord ? "***" : ActiveField.text));
		}
	}

	/// <summary>
	/// Acts only when the field is already unfocused: it empties the field and clears
	/// NoOpHandlers.IsMuted.
	/// </summary>
	public void DeactivateField(bool focused)
	{
		if (!IsFocused)
		{
			ResetField();
			IsFocused = false;
			NoOpHandlers.IsMuted = false;
		}
	}
}
