public partial class ActionMenu : ActorBase {

	/// <summary>
	/// Sets the menu up as a two-field prompt. MainItem takes numeric input and a new masked
	/// TextInput becomes SecondaryButton. The message is wrapped for display and the ok and cancel
	/// buttons are wired in. Other members of this menu read the state it leaves behind:
	/// ApplyCommand routes keys to the focused field and ResetState reassigns LowerPart on each
	/// call.
	/// </summary>
	public void SendSaveRequest(string message, MenuButton okButton, MenuButton cancelButton) {
		MainItem.KeyboardTitle = "tName= ";
		// The main field starts from empty text on every call, so input from an earlier prompt
		// does not carry over.
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		// A fresh TextInput is created on every call rather than reused, so nothing typed into a
		// previous second field survives.
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "PLATFORM REQUEST: ";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		// Size and PosX are copied from MainItem so both fields share a width, height and column;
		// only PosY is offset, here to 93 units less than MainItem's.
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 93;
		// Only MainItem starts focused, so ApplyCommand sends the first keys to it until
		// ResetState swaps focus.
		SecondaryButton.IsFocused = false;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 0;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + -84;
		MainItem.Placeholder = "saveRMSInt: ";
		SecondaryButton.Placeholder = "eff";
		// On the full layout the second field's overlay becomes LowerPart; ResetState later sets
		// LowerPart again from MainItem's text, so this value only lasts until then.
		if (!GameMain.IsCompactLayout) {
			LowerPart = SecondaryButton.MainOverlay;
		}

		// Callers may pass a cancel button with empty text to get the shared close label. Text
		// must not be null here, because Equals is called on it.
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		// Subtracting a negative widens the wrap width: with ScreenWidth 240 the message wraps at
		// 240 + 128 = 368.
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -128);
		// Buttons are only repositioned on the compact layout; otherwise the caller's positions
		// stay. Integer division applies, e.g. with ScreenWidth 240, ok sits at 240/4 + 86 = 146
		// and cancel at 240/8 + 4 = 34, both on the same row.
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 4 - -86;
			okButton.PosY = MainItem.PosY + -79;
			cancelButton.PosX = GameMain.ScreenWidth / 8 + 4;
			cancelButton.PosY = okButton.PosY;
		}
		// The cancel button is kept in activeSlot, which ResetState uses as LowerPart while the
		// main field is empty.
		this.activeSlot = cancelButton;
		// The ok button becomes MainPart and its label is then replaced with this prompt's fixed
		// text, whatever the caller had set.
		MainPart = okButton;
		MainPart.Text = "--";
	}

	/// <summary>
	/// Same two-field setup as SendSaveRequest. Here the second field sits 38 units beyond
	/// MainItem's PosY, because subtracting -38 adds 38.
	/// </summary>
	public void SendSetClothesRequest(string message, MenuButton okButton, MenuButton cancelButton) {
		MainItem.KeyboardTitle = "set clothes ";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "/data";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - -38;
		SecondaryButton.IsFocused = false;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 1 + 2;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + -120;
		MainItem.Placeholder = ": ";
		SecondaryButton.Placeholder = "myName= ";
		if (!GameMain.IsCompactLayout) {
			LowerPart = SecondaryButton.MainOverlay;
		}

		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 32);
		if (GameMain.IsCompactLayout) {
			// With ScreenWidth 240 this gives 240/1 - 41 = 199 for the ok button and 240/4 + 1 =
			// 61 for cancel.
			okButton.PosX = GameMain.ScreenWidth / 1 - 41;
			okButton.PosY = MainItem.PosY + -5;
			cancelButton.PosX = GameMain.ScreenWidth / 4 + 1;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = " hat= ";
	}

	/// <summary>
	/// Single-field prompt: the caller picks the field type and no second field exists.
	/// </summary>
	public void SendNumberedRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		// Clearing SecondaryButton makes ApplyCommand and ResetState skip every second-field step,
		// so keys only reach MainItem.
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		// fieldType is passed straight to MainItem, so it must be one of the TextInput field-type
		// values the caller knows.
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -55);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 5 - -67;
			okButton.PosY = MainItem.PosY + 105;
			cancelButton.PosX = GameMain.ScreenWidth / 6 + 5;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = " 10";
	}

	/// <summary>
	/// Single-field prompt with the same flow as SendNumberedRequest; only the wrap margin, compact
	/// button positions and ok label differ.
	/// </summary>
	public void SendTimedRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 97);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 6 - 99;
			okButton.PosY = MainItem.PosY + 39;
			cancelButton.PosX = GameMain.ScreenWidth / 2 + 4;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "ms";
	}

	/// <summary>
	/// Two-field prompt like SendSaveRequest, except both fields start focused.
	/// </summary>
	public void SendLuckyGiftRequest(string message, MenuButton okButton, MenuButton cancelButton) {
		MainItem.KeyboardTitle = "4.0.1000.237.-1.70.3";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "|||||||||||||||| send move";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 61;
		// With both fields focused, ApplyCommand feeds each key to both fields. A focus toggle in
		// ResetState then flips both to unfocused, and a second toggle focuses both again.
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 3;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + 24;
		MainItem.Placeholder = "USED ITEM = ";
		SecondaryButton.Placeholder = "Send Lucky Gift";
		if (!GameMain.IsCompactLayout) {
			LowerPart = SecondaryButton.MainOverlay;
		}

		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 76);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 8 - -106;
			okButton.PosY = MainItem.PosY + 97;
			cancelButton.PosX = GameMain.ScreenWidth / 1 + 1;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "pass";
	}

	/// <summary>
	/// Single-field prompt. okButton.PosY equals MainItem.PosY here, because the offset is zero on
	/// the compact layout.
	/// </summary>
	public void SendDocumentRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -32);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 3 - -13;
			okButton.PosY = MainItem.PosY + 0;
			cancelButton.PosX = GameMain.ScreenWidth / 4 + 8;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "doc data";
	}

	/// <summary>
	/// Keys go to every focused field before the base menu handles them. For two-field prompts,
	/// usually only one field is focused.
	/// </summary>
	public override void ApplyCommand(int keyCode) {
		if (MainItem.IsFocused) {
			MainItem.ProcessCharKey(keyCode);
		}
		// The null check is needed because the single-field prompts clear SecondaryButton.
		if (SecondaryButton != null && SecondaryButton.IsFocused) {
			SecondaryButton.ProcessCharKey(keyCode);
		}

		// The base handler still runs after text entry, so menu-level keys keep working while a
		// field is focused.
		base.ApplyCommand(keyCode);
	}

	/// <summary>
	/// Two-field prompt; the second field is placed 121 units past MainItem's PosY and starts
	/// unfocused.
	/// </summary>
	public void SendPingRequest(string message, MenuButton okButton, MenuButton cancelButton) {
		MainItem.KeyboardTitle = "SEND PING ";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "Hủy đính";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - -121;
		SecondaryButton.IsFocused = false;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 8 + 2;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + 111;
		MainItem.Placeholder = "cmd do fire shop";
		SecondaryButton.Placeholder = "Buy Item id";
		if (!GameMain.IsCompactLayout) {
			LowerPart = SecondaryButton.MainOverlay;
		}

		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 14);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 8 - -42;
			okButton.PosY = MainItem.PosY + 102;
			cancelButton.PosX = GameMain.ScreenWidth / 8 + 4;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "menu rpg";
	}

	/// <summary>
	/// Single-field prompt with a caller-chosen field type. Its ok label includes a trailing
	/// newline, and that newline stays in the text.
	/// </summary>
	public void SendFixedAmountRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 100);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 2 - 118;
			okButton.PosY = MainItem.PosY + -77;
			cancelButton.PosX = GameMain.ScreenWidth / 6 + 2;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "1000\n";
	}

	/// <summary>
	/// Two-field prompt that, like SendLuckyGiftRequest, starts with both fields focused, so typed
	/// keys reach both until focus is toggled.
	/// </summary>
	public void SendBombRequest(string message, MenuButton okButton, MenuButton cancelButton) {
		MainItem.KeyboardTitle = "eff";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "/item/khien.png";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 105;
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 7 + 1;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + -10;
		MainItem.Placeholder = "DAT BOM HEN GIO";
		SecondaryButton.Placeholder = "/hole/h32x26.png";
		if (!GameMain.IsCompactLayout) {
			LowerPart = SecondaryButton.MainOverlay;
		}

		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 122);
		if (GameMain.IsCompactLayout) {
			// With ScreenWidth 240, ok sits at 240 - 25 = 215 and cancel at 240/7 + 6 = 40.
			okButton.PosX = GameMain.ScreenWidth / 1 - 25;
			okButton.PosY = MainItem.PosY + -38;
			cancelButton.PosX = GameMain.ScreenWidth / 7 + 6;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "/gui2/btnMenu.png";
	}

	/// <summary>
	/// Single-field prompt. On the compact layout both buttons use ScreenWidth / 3, offset by -7
	/// and +6, so they sit 13 units apart.
	/// </summary>
	public void SendSyncRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -45);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 3 - 7;
			okButton.PosY = MainItem.PosY + 95;
			cancelButton.PosX = GameMain.ScreenWidth / 3 + 6;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "dong bo du lieu r= ";
	}

	/// <summary>
	/// Single-field prompt that differs from the other single-field variants only in its margins,
	/// offsets and ok label.
	/// </summary>
	public void SendFileRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 92);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 2 - -9;
			okButton.PosY = MainItem.PosY + -78;
			cancelButton.PosX = GameMain.ScreenWidth / 3 + 3;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "File '";
	}

	/// <summary>
	/// Runs the per-update state for whichever prompt was last set up, then defers to the base
	/// class.
	/// </summary>
	public override void ResetState() {
		// The global origin shift is zeroed whenever the platform's on-screen keyboard is visible.
		if (UnityEngine.TouchScreenKeyboard.visible) {
			UiDrawer.GlobalOriginShift = 0;
		}
		// LowerPart follows the input: the cancel button while the main field is empty, the main
		// field's overlay once it holds text. This overrides the LowerPart chosen in the Send
		// methods.
		if (MainItem.GetTextValue().Equals(string.Empty)) {
			LowerPart = activeSlot;
		} else {
			LowerPart = MainItem.MainOverlay;
		}

		// MainItem's timers are updated on every call, even when it is not focused.
		MainItem.UpdateFocusedTimers();
		if (SecondaryButton != null) {
			// Either key flag swaps focus between the two fields, and the flag is cleared so one
			// press toggles only once. If exactly one field is focused, the other gains focus.
			if (GameMain.KeyPressed[2]) {
				GameMain.KeyPressed[2] = false;
				MainItem.IsFocused = !MainItem.IsFocused;
				SecondaryButton.IsFocused = !SecondaryButton.IsFocused;
			} else if (GameMain.KeyPressed[8]) {
				GameMain.KeyPressed[8] = false;
				MainItem.IsFocused = !MainItem.IsFocused;
				SecondaryButton.IsFocused = !SecondaryButton.IsFocused;
			}
			// The second field's timers are only updated while a second field exists.
			SecondaryButton.UpdateFocusedTimers();
		}
		// The base ResetState runs last, after LowerPart and focus have been settled.
		base.ResetState();
	}

	/// <summary>
	/// Single-field prompt. Its compact ok position can be negative for narrow screens: with
	/// ScreenWidth 240, 240/7 - 52 = -18.
	/// </summary>
	public void SendIconRequest(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (cancelButton.Text.Equals(string.Empty)) {
			cancelButton.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 50);
		if (GameMain.IsCompactLayout) {
			okButton.PosX = GameMain.ScreenWidth / 7 - 52;
			okButton.PosY = MainItem.PosY + -117;
			cancelButton.PosX = GameMain.ScreenWidth / 3 + 8;
			cancelButton.PosY = okButton.PosY;
		}
		this.activeSlot = cancelButton;
		MainPart = okButton;
		MainPart.Text = "request icon";
	}
}
