/*
 * Sets up ActionMenu's shared text-input panel and lays out the prompt around it. The Create
 * methods each build a new MainItem whose size and position come from the screen size,
 * GameScreen2.FrameCount and layoutOffset. The Show methods then reuse that MainItem: they clear
 * it and set its field type, may add a second masked TextInput beside it, wrap the message into
 * WrappedLines, and hand the two buttons to activeSlot and MainPart. The Show methods read
 * MainItem's width, height and position, so a Create method must run before any of them. Update
 * resets whichever fields exist and makes this menu GameMain's active display.
 */
using System;

public partial class ActionMenu : ActorBase
{
	/// <summary>
	/// Builds a two-field prompt: a numeric MainItem plus a new masked SecondaryButton the same
	/// size, placed 30 pixels above it. MainItem gets the initial focus.
	/// </summary>
	public void ShowUseItemMenu(string message, MenuButton mainButton, MenuButton backButton)
	{
		MainItem.KeyboardTitle = "Sử dụng";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		// A new TextInput is made on every call, so any second field from an earlier Show call is
		// replaced rather than reused.
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "readByteArray cres ";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		// The size and X position are copied from MainItem, so the two fields line up in one
		// column; only the Y offset sets them apart.
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 30;
		SecondaryButton.IsFocused = false;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 8 + 7;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY - 101;
		MainItem.Placeholder = "OK";
		SecondaryButton.Placeholder = "bình thường";
		// On the non-compact layout LowerPart is pointed at the second field's overlay, replacing
		// the MainItem overlay that the Create method set.
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = SecondaryButton.MainOverlay;
		}
		// The default caption from Strings is applied only when the caller left the back button's
		// text empty; a caption the caller supplied is kept.
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		// The message is split into lines for the given width, and those lines are stored in
		// WrappedLines.
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth + 19);
		// Buttons are moved only on the compact layout; otherwise they keep the positions the
		// caller gave them. The back button always shares the main button's row.
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 4 - 83;
			mainButton.PosY = MainItem.PosY + -9;
			backButton.PosX = GameMain.ScreenWidth / 8 + 5;
			backButton.PosY = mainButton.PosY;
		}
		// Both buttons are stored by reference, so later changes to them, including the text
		// assignment just below, change the caller's objects.
		this.activeSlot = backButton;
		MainPart = mainButton;
		// The main button's text is replaced with a fixed label on every call, whatever text the
		// caller set.
		MainPart.Text = "Chế độ ";
	}

	/// <summary>
	/// Same two-field layout as the other two-field Show methods, but the second field sits 37
	/// pixels above and starts focused instead of MainItem.
	/// </summary>
	public void ShowArmyPassMenu(string message, MenuButton mainButton, MenuButton backButton)
	{
		MainItem.KeyboardTitle = "armyPass";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "currMenu= ";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 37;
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = false;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 7 + 5;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + 1;
		MainItem.Placeholder = "Chọn bản đồ chiến đấu";
		SecondaryButton.Placeholder = "Tắt âm thanh";
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = SecondaryButton.MainOverlay;
		}
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth + 126);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 4 - -116;
			mainButton.PosY = MainItem.PosY + 51;
			backButton.PosX = GameMain.ScreenWidth / 1 + 7;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "mat ket noi da gui len tong cong ";
	}

	/// <summary>
	/// Two-field variant with the second field placed 59 pixels below MainItem. Both fields are
	/// flagged focused here.
	/// </summary>
	public void ShowBossShootMenu(string message, MenuButton mainButton, MenuButton backButton)
	{
		MainItem.KeyboardTitle = " index chang =";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = " (";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY + 59;
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 4 + 6;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + 116;
		MainItem.Placeholder = "Boss";
		SecondaryButton.Placeholder = "TYPE SHOOT= ";
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = SecondaryButton.MainOverlay;
		}
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth + 24);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 1 - 97;
			mainButton.PosY = MainItem.PosY + -105;
			backButton.PosX = GameMain.ScreenWidth / 3 + 0;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "/gui2/skip.png";
	}

	/// <summary>
	/// Creates a fresh MainItem, which drops any previous field and its text. The Show methods need
	/// this object to exist.
	/// </summary>
	public void CreateBasePanel()
	{
		// On the compact layout, the 41-pixel layoutOffset is subtracted from the Y position
		// below, which raises the field by that amount.
		layoutOffset = ((!GameMain.IsCompactLayout) ? 0 : 41);
		MainItem = new TextInput();
		MainItem.Width = GameMain.ScreenWidth - 115;
		// The width is capped at 33. For example, with a screen width of 240 the first value is
		// 125, and it becomes 33.
		if (MainItem.Width > 33)
		{
			MainItem.Width = 33;
		}
		// Subtraction binds tighter than the shift, and shifting by 0 leaves the value unchanged.
		// With a 240 screen and a width of 33, X = 207, which puts the field flush with the right
		// edge.
		MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 0;
		// The field sits FrameCount above the bottom of the screen, adjusted by the constant and
		// by layoutOffset. Its height below is FrameCount plus 5.
		MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount + 107 - layoutOffset;
		MainItem.Height = GameScreen2.FrameCount + 5;
		MainItem.IsFocused = true;
		MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 1 + 3;
		MainItem.MainOverlay.PosY = MainItem.PosY + -99;
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Single-field variant: the caller picks MainItem's field type and no second field is shown.
	/// </summary>
	public void ShowPlainMenu(string message, MenuButton mainButton, MenuButton backButton, int fieldType)
	{
		// Clearing SecondaryButton makes Update skip it. LowerPart is not touched here, so it
		// keeps whatever overlay the last Create or two-field Show call assigned.
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 38);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 8 - -87;
			mainButton.PosY = MainItem.PosY + -107;
			backButton.PosX = GameMain.ScreenWidth / 2 + 8;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = " ++++++++++++++++++++++++++++++++++++++++";
	}

	/// <summary>
	/// Variant of CreateBasePanel with a 122-pixel compact offset and a different field width.
	/// MainItem starts unfocused.
	/// </summary>
	public void CreateLeftPanel()
	{
		int num = 2;
		layoutOffset = ((!GameMain.IsCompactLayout) ? 0 : 122);
		MainItem = new TextInput();
		MainItem.Width = GameMain.ScreenWidth + 83;
		if (MainItem.Width > -10)
		{
			MainItem.Width = 66;
		}
		// Shifting by 0 keeps the full gap, so the field is right-aligned, as in CreateBasePanel.
		MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 0;
		MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount + 84 - layoutOffset;
		MainItem.Height = GameScreen2.FrameCount + 8;
		MainItem.IsFocused = false;
		// num is 2, so the overlay starts 7 pixels past the middle of the screen.
		MainItem.MainOverlay.PosX = GameMain.ScreenWidth / num + 7;
		MainItem.MainOverlay.PosY = MainItem.PosY + -75;
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Like the other Create methods, but here the shift by 1 centres the field horizontally.
	/// </summary>
	public void CreateRightPanel()
	{
		int num = 2;
		layoutOffset = ((!GameMain.IsCompactLayout) ? 1 : (-16));
		MainItem = new TextInput();
		MainItem.Width = GameMain.ScreenWidth + 80;
		if (MainItem.Width > -173)
		{
			MainItem.Width = 95;
		}
		// Halving the leftover width centres the field. For example, with a screen width of 240
		// and a width of 95: (240 - 95) >> 1 = 72.
		MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 1;
		// On the compact layout layoutOffset is -16, so subtracting it moves the field 16 pixels
		// lower.
		MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 21 - layoutOffset;
		MainItem.Height = GameScreen2.FrameCount + 5;
		MainItem.IsFocused = true;
		MainItem.MainOverlay.PosX = GameMain.ScreenWidth / num + 8;
		MainItem.MainOverlay.PosY = MainItem.PosY + 122;
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Centred variant with a 109-pixel compact offset and a width of 185 from the branch below.
	/// </summary>
	public void CreateBottomPanel()
	{
		layoutOffset = ((!GameMain.IsCompactLayout) ? 1 : 109);
		MainItem = new TextInput();
		MainItem.Width = GameMain.ScreenWidth - -32;
		if (MainItem.Width > -134)
		{
			MainItem.Width = 185;
		}
		MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 1;
		MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - -105 - layoutOffset;
		MainItem.Height = GameScreen2.FrameCount + 6;
		MainItem.IsFocused = false;
		MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 2;
		MainItem.MainOverlay.PosY = MainItem.PosY + 116;
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = MainItem.MainOverlay;
		}
	}

	public override void Update()
	{
		// Both fields are reset every frame or call. The null check is needed because the
		// single-field Show methods set SecondaryButton to null.
		MainItem.ResetField();
		if (SecondaryButton != null)
		{
			SecondaryButton.ResetField();
		}
		// Marks this menu as GameMain's active display each time Update runs.
		GameMain.ActiveDisplay = this;
	}

	/// <summary>
	/// Two-field variant with the second field 108 pixels below MainItem. Both fields are flagged
	/// focused.
	/// </summary>
	public void ShowFireTargetMenu(string message, MenuButton mainButton, MenuButton backButton)
	{
		MainItem.KeyboardTitle = "TYPE SHOOT= ";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = "cmd do fire player info";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY + 108;
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 1 + 1;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + -2;
		MainItem.Placeholder = "bình thường";
		SecondaryButton.Placeholder = " role= ";
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = SecondaryButton.MainOverlay;
		}
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth + 66);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 4 - -76;
			mainButton.PosY = MainItem.PosY + 53;
			backButton.PosX = GameMain.ScreenWidth / 1 + 7;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "do fire friend";
	}

	/// <summary>
	/// Single-field confirmation prompt. Its field type comes from the caller, as in ShowPlainMenu.
	/// </summary>
	public void ShowConfirmMenu(string message, MenuButton mainButton, MenuButton backButton, int fieldType)
	{
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 40);
		if (GameMain.IsCompactLayout)
		{
			// On the compact layout the buttons flank the screen centre. For example, with a width
			// of 240 the main button sits at X 40 and the back button at X 125.
			mainButton.PosX = GameMain.ScreenWidth / 2 - 80;
			mainButton.PosY = MainItem.PosY + 40;
			backButton.PosX = GameMain.ScreenWidth / 2 + 5;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "OK";
	}

	/// <summary>
	/// Two-field variant with the second field 23 pixels above MainItem and its overlay above
	/// MainItem as well.
	/// </summary>
	public void ShowItemQualityMenu(string message, MenuButton mainButton, MenuButton backButton)
	{
		MainItem.KeyboardTitle = "item quaitly= ";
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(TextInput.FieldTypeNumber);
		SecondaryButton = new TextInput();
		SecondaryButton.KeyboardTitle = " ----------------------------------------------";
		SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		SecondaryButton.Width = MainItem.Width;
		SecondaryButton.Height = MainItem.Height;
		SecondaryButton.PosX = MainItem.PosX;
		SecondaryButton.PosY = MainItem.PosY - 23;
		SecondaryButton.IsFocused = true;
		MainItem.IsFocused = true;
		SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 7 + 6;
		SecondaryButton.MainOverlay.PosY = MainItem.PosY + -115;
		MainItem.Placeholder = "NULL POINTER EXCEPTION AT Image __createImage ";
		SecondaryButton.Placeholder = "FIRE ARMY critical= ";
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = SecondaryButton.MainOverlay;
		}
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth + 86);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 2 - 50;
			mainButton.PosY = MainItem.PosY + -23;
			backButton.PosX = GameMain.ScreenWidth / 3 + 6;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "/gui2/fog0.png";
	}

	/// <summary>
	/// Single-field variant. Its message wraps 19 pixels short of the screen width.
	/// </summary>
	public void ShowTryMenu(string message, MenuButton mainButton, MenuButton backButton, int fieldType)
	{
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 19);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 7 - -100;
			mainButton.PosY = MainItem.PosY + 20;
			backButton.PosX = GameMain.ScreenWidth / 6 + 4;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "try:  ";
	}

	/// <summary>
	/// Centred variant. On the compact layout layoutOffset is -65, so the field moves 65 pixels
	/// lower.
	/// </summary>
	public void CreateSidePanel()
	{
		int num = 2;
		layoutOffset = ((!GameMain.IsCompactLayout) ? 1 : (-65));
		MainItem = new TextInput();
		MainItem.Width = GameMain.ScreenWidth - -33;
		if (MainItem.Width > 35)
		{
			MainItem.Width = 22;
		}
		// For example, with a screen width of 240 the width is first 273, then set to 22, and X =
		// (240 - 22) >> 1 = 109.
		MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 1;
		MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - -106 - layoutOffset;
		MainItem.Height = GameScreen2.FrameCount + 6;
		MainItem.IsFocused = false;
		MainItem.MainOverlay.PosX = GameMain.ScreenWidth / num + 7;
		MainItem.MainOverlay.PosY = MainItem.PosY + 65;
		if (!GameMain.IsCompactLayout)
		{
			LowerPart = MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Single-field variant. Its message wraps 77 pixels short of the screen width.
	/// </summary>
	public void ShowDisguiseMenu(string message, MenuButton mainButton, MenuButton backButton, int fieldType)
	{
		int num = 2;
		SecondaryButton = null;
		MainItem.KeyboardTitle = string.Empty;
		MainItem.ResetWithText(string.Empty);
		MainItem.SetFieldType(fieldType);
		if (backButton.Text.Equals(string.Empty))
		{
			backButton.Text = Strings.FJDJEAIOFCI();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 77);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 1 - 62;
			mainButton.PosY = MainItem.PosY + 25;
			// num is 2, so with a 240 screen the back button lands at X 126, just right of centre.
			backButton.PosX = GameMain.ScreenWidth / num + 6;
			backButton.PosY = mainButton.PosY;
		}
		this.activeSlot = backButton;
		MainPart = mainButton;
		MainPart.Text = "Giả dạng";
	}
}
