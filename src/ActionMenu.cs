/*
 * Configures a menu's text inputs and buttons for several screen variants, deriving every size and
 * position from the screen width and height and the compact-layout flag. The constructor and the
 * Arrange methods create a fresh MainItem and anchor it near the bottom of the screen. The Build
 * methods then reuse that MainItem: they clear its text, either add a masked second input aligned
 * to it or drop the second input, wrap the given text, and place the two buttons passed in.
 * Because the Build methods read MainItem's size and position, MainItem must already exist, which
 * the constructor guarantees.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class ActionMenu : ActorBase
{
	/// <summary>
	/// Builds a two-field form: MainItem takes numbers, and a new masked SecondaryButton of the
	/// same size and X sits 22 pixels above it. Focus is on MainItem only. Any earlier
	/// SecondaryButton is replaced rather than reused.
	/// </summary>
	public void BuildFireCommandMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = "/Big1.png";
		// The text is emptied before the field type changes, so input left over from a previous
		// menu does not carry into this one.
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = "cmd do fire friend";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		// Copying MainItem's width, height and X keeps the two fields aligned, so only their Y
		// positions differ.
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - 22;
		this.SecondaryButton.IsFocused = false;
		this.MainItem.IsFocused = true;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 0;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 27;
		this.MainItem.Placeholder = " +";
		this.SecondaryButton.Placeholder = " ";
		// Outside compact layout, LowerPart moves from MainItem's overlay, which the constructor
		// set, to the new secondary overlay.
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		// Only a blank label is replaced, so a caller's own label survives. Text must be non-null
		// because Equals is called on it.
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		// The wrap width is screen width minus 23; on a 320-wide screen the text wraps at 297.
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 23);
		if (GameMain.IsCompactLayout)
		{
			// Subtracting -12 adds 12. On a 320-wide screen, integer division gives 320 / 6 = 53,
			// so X is 65.
			mainButton.PosX = GameMain.ScreenWidth / 6 - -12;
			mainButton.PosY = this.MainItem.PosY + 104;
			activeSlot.PosX = GameMain.ScreenWidth / 6 + 0;
			activeSlot.PosY = mainButton.PosY;
		}
		// The caller's activeSlot is kept in the private field, and mainButton becomes MainPart.
		// MainPart's label is always overwritten, unlike activeSlot's.
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "/Big4.png";
	}

	/// <summary>
	/// Same flow as the other two-field builders, but the secondary input sits 34 pixels above
	/// MainItem and both fields are left focused.
	/// </summary>
	public void BuildGunStatusMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = " done in ";
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = " gun= ";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - 34;
		this.SecondaryButton.IsFocused = true;
		this.MainItem.IsFocused = true;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 8 + 8;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 30;
		this.MainItem.Placeholder = " angle= ";
		this.SecondaryButton.Placeholder = " num= ";
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		// Subtracting -7 makes the wrap width 7 pixels wider than the screen.
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - -7);
		if (GameMain.IsCompactLayout)
		{
			// On a 320-wide screen, X is 160 + 108 = 268. activeSlot gets 320 / 4 + 4 = 84 and
			// shares mainButton's Y.
			mainButton.PosX = GameMain.ScreenWidth / 2 - -108;
			mainButton.PosY = this.MainItem.PosY + 117;
			activeSlot.PosX = GameMain.ScreenWidth / 4 + 4;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "NEXT TURN";
	}

	/// <summary>
	/// Creates the default MainItem. Its width is screen width minus 70, capped at 300, and it is
	/// centred horizontally. In compact layout, layoutOffset 15 lifts it 15 pixels higher.
	/// </summary>
	public ActionMenu()
	{
		this.layoutOffset = (GameMain.IsCompactLayout ? 15 : 0);
		this.MainItem = new TextInput();
		this.MainItem.Width = GameMain.ScreenWidth - 70;
		if (this.MainItem.Width > 300)
		{
			this.MainItem.Width = 300;
		}
		// Subtraction binds tighter than the shift, so this computes (ScreenWidth − Width) / 2.
		// For a 480 screen: 410 is capped to 300, giving X = 90.
		this.MainItem.PosX = (GameMain.ScreenWidth - this.MainItem.Width >> 1);
		// Y is measured up from the bottom edge by FrameCount, 58 and layoutOffset; the height is
		// FrameCount + 2, so the field's size tracks FrameCount.
		this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 58 - this.layoutOffset;
		this.MainItem.Height = GameScreen2.FrameCount + 2;
		this.MainItem.IsFocused = true;
		this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 5;
		this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 40;
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Two-field form with the secondary input 84 pixels above MainItem and focus on MainItem only.
	/// </summary>
	public void BuildVersionMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = "Phiên bản: 1.2.0";
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = "đội";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - 84;
		this.SecondaryButton.IsFocused = false;
		this.MainItem.IsFocused = true;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 8 + 6;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 82;
		this.MainItem.Placeholder = "vcBig";
		this.SecondaryButton.Placeholder = "Dưới 18 tuổi chỉ có thể chơi";
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 71);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 5 - 46;
			// Adding -20 places both buttons 20 pixels above MainItem in compact layout.
			mainButton.PosY = this.MainItem.PosY + -20;
			activeSlot.PosX = GameMain.ScreenWidth / 5 + 0;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "/item/khoang.png";
	}

	/// <summary>
	/// Subtracting -119 places the secondary input 119 pixels below MainItem. Both fields are
	/// focused.
	/// </summary>
	public void BuildDataMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = "dataPart";
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = ")";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - -119;
		this.SecondaryButton.IsFocused = true;
		this.MainItem.IsFocused = true;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 2;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 19;
		this.MainItem.Placeholder = "Ngọc rồng online";
		this.SecondaryButton.Placeholder = "vcData";
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		// Wrap width is screen width minus 5.
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 5);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 5 - -56;
			mainButton.PosY = this.MainItem.PosY + 17;
			activeSlot.PosX = GameMain.ScreenWidth / 2 + 2;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "menu rpg";
	}

	/// <summary>
	/// Single-field form: SecondaryButton is cleared to null and the caller chooses MainItem's
	/// field type. LowerPart is not touched here, so it keeps whichever overlay was last assigned.
	/// </summary>
	public void BuildSlotMenu(string text, MenuButton mainButton, MenuButton activeSlot, int fieldType)
	{
		int divisor = 2;
		this.SecondaryButton = null;
		this.MainItem.KeyboardTitle = string.Empty;
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(fieldType);
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 86);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 5 - -13;
			mainButton.PosY = this.MainItem.PosY + -14;
			// With divisor 2, activeSlot lands 1 pixel right of the screen centre, e.g. 161 on a
			// 320 screen.
			activeSlot.PosX = GameMain.ScreenWidth / divisor + 1;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "+";
	}

	/// <summary>
	/// Replaces MainItem with a new instance, discarding its text and any setup from a Build
	/// method. In compact layout, layoutOffset −124 moves it 124 pixels lower.
	/// </summary>
	public void ArrangeHeader()
	{
		this.layoutOffset = (GameMain.IsCompactLayout ? -124 : 0);
		this.MainItem = new TextInput();
		// Subtracting -21 makes the width screen width plus 21, so the 300 cap applies on any
		// screen narrower than 279 pixels wider than 300.
		this.MainItem.Width = GameMain.ScreenWidth - -21;
		if (this.MainItem.Width > 300)
		{
			this.MainItem.Width = 300;
		}
		// A shift by 0 leaves the difference whole, so the field is right-aligned. On a 320 screen
		// the width is 300 and X is 20.
		this.MainItem.PosX = (GameMain.ScreenWidth - this.MainItem.Width >> 0);
		this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 127 - this.layoutOffset;
		this.MainItem.Height = GameScreen2.FrameCount + 4;
		this.MainItem.IsFocused = true;
		this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 4 + 7;
		this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 82;
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Single-field form like BuildSlotMenu. In compact layout the buttons sit 111 pixels above
	/// MainItem, and mainButton is 50 right of centre.
	/// </summary>
	public void BuildExtensionMenu(string text, MenuButton mainButton, MenuButton activeSlot, int fieldType)
	{
		int divisor = 2;
		this.SecondaryButton = null;
		this.MainItem.KeyboardTitle = string.Empty;
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(fieldType);
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 36);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / divisor - -50;
			mainButton.PosY = this.MainItem.PosY + -111;
			activeSlot.PosX = GameMain.ScreenWidth / 3 + 7;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = ".png";
	}

	/// <summary>
	/// Rebuilds MainItem unfocused. In compact layout, layoutOffset 88 lifts it 88 pixels.
	/// </summary>
	public void ArrangeSecondaryHeader()
	{
		this.layoutOffset = (GameMain.IsCompactLayout ? 88 : 0);
		this.MainItem = new TextInput();
		this.MainItem.Width = GameMain.ScreenWidth - 96;
		if (this.MainItem.Width > -94)
		{
			this.MainItem.Width = 34;
		}
		// As in ArrangeHeader, the zero shift right-aligns the field against the screen's right
		// edge.
		this.MainItem.PosX = (GameMain.ScreenWidth - this.MainItem.Width >> 0);
		// Subtracting -100 puts the field 100 pixels lower than ScreenHeight − FrameCount before
		// layoutOffset is applied.
		this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - -100 - this.layoutOffset;
		this.MainItem.Height = GameScreen2.FrameCount + 3;
		this.MainItem.IsFocused = false;
		this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 7;
		this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 123;
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Rebuilds MainItem focused and centred, with its width capped at 300. Its overlay is placed
	/// 59 pixels above the field.
	/// </summary>
	public void ArrangeTertiaryHeader()
	{
		this.layoutOffset = (GameMain.IsCompactLayout ? -33 : 0);
		this.MainItem = new TextInput();
		this.MainItem.Width = GameMain.ScreenWidth - 16;
		if (this.MainItem.Width > 300)
		{
			this.MainItem.Width = 300;
		}
		this.MainItem.PosX = (GameMain.ScreenWidth - this.MainItem.Width >> 1);
		this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 51 - this.layoutOffset;
		this.MainItem.Height = GameScreen2.FrameCount + 6;
		this.MainItem.IsFocused = true;
		this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 1;
		this.MainItem.MainOverlay.PosY = this.MainItem.PosY + -59;
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Two-field form in which only the secondary input, 11 pixels above MainItem, starts focused.
	/// </summary>
	public void BuildAreaSearchMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = "/";
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = "Tìm khu vực";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - 11;
		this.SecondaryButton.IsFocused = true;
		this.MainItem.IsFocused = false;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 5 + 4;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 43;
		this.MainItem.Placeholder = "select= ";
		this.SecondaryButton.Placeholder = "Vật phẩm hỗ trợ đội";
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 78);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 6 - -86;
			mainButton.PosY = this.MainItem.PosY + 94;
			activeSlot.PosX = GameMain.ScreenWidth / 8 + 7;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "invite action = ";
	}

	/// <summary>
	/// The secondary input sits 13 pixels below MainItem, and its overlay 128 pixels above. Both
	/// fields are focused.
	/// </summary>
	public void BuildEquipmentMenu(string text, MenuButton mainButton, MenuButton activeSlot)
	{
		this.MainItem.KeyboardTitle = "nexx=  ";
		this.MainItem.ResetWithText(string.Empty);
		this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
		this.SecondaryButton = new TextInput();
		this.SecondaryButton.KeyboardTitle = "Trang bị";
		this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
		this.SecondaryButton.Width = this.MainItem.Width;
		this.SecondaryButton.Height = this.MainItem.Height;
		this.SecondaryButton.PosX = this.MainItem.PosX;
		this.SecondaryButton.PosY = this.MainItem.PosY - -13;
		this.SecondaryButton.IsFocused = true;
		this.MainItem.IsFocused = true;
		this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 4;
		this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + -128;
		this.MainItem.Placeholder = " 10";
		this.SecondaryButton.Placeholder = "/gui/icon.png";
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.SecondaryButton.MainOverlay;
		}
		if (activeSlot.Text.Equals(string.Empty))
		{
			activeSlot.Text = Strings.GetCloseText();
		}
		this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 50);
		if (GameMain.IsCompactLayout)
		{
			mainButton.PosX = GameMain.ScreenWidth / 7 - 82;
			mainButton.PosY = this.MainItem.PosY + 17;
			// Dividing by 1 leaves the full width, so activeSlot's X is 6 pixels past the screen
			// width in compact layout.
			activeSlot.PosX = GameMain.ScreenWidth / 1 + 6;
			activeSlot.PosY = mainButton.PosY;
		}
		this.activeSlot = activeSlot;
		MainPart = mainButton;
		MainPart.Text = "Thành tích";
	}

	/// <summary>
	/// Rebuilds MainItem unfocused and right-aligned. layoutOffset is 1 outside compact layout,
	/// lifting it 1 pixel, and −33 in compact layout, lowering it 33.
	/// </summary>
	public void ArrangeFooter()
	{
		this.layoutOffset = (GameMain.IsCompactLayout ? -33 : 1);
		this.MainItem = new TextInput();
		this.MainItem.Width = GameMain.ScreenWidth - 54;
		if (this.MainItem.Width > 300)
		{
			this.MainItem.Width = 300;
		}
		this.MainItem.PosX = (GameMain.ScreenWidth - this.MainItem.Width >> 0);
		this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 14 - this.layoutOffset;
		this.MainItem.Height = GameScreen2.FrameCount + 3;
		this.MainItem.IsFocused = false;
		this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 2;
		this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 12;
		if (!GameMain.IsCompactLayout)
		{
			this.LowerPart = this.MainItem.MainOverlay;
		}
	}

	/// <summary>
	/// Replaced by every Build method with the text wrapped to that method's width.
	/// </summary>
	public string[] WrappedLines;

	/// <summary>
	/// Created anew by the constructor and each Arrange method; the Build methods reconfigure the
	/// existing instance.
	/// </summary>
	public TextInput MainItem;

	/// <summary>
	/// Holds a new masked input after two-field builders and null after BuildSlotMenu or
	/// BuildExtensionMenu, so readers must allow for null.
	/// </summary>
	public TextInput SecondaryButton;

	public IRefreshable FocusArea;

	public IRefreshable HighlightArea;

	/// <summary>
	/// Subtracted from MainItem's Y: positive values lift the field and negative values lower it.
	/// </summary>
	private int layoutOffset;

	/// <summary>
	/// The last button passed to a Build method, kept after its label may have been filled in.
	/// </summary>
	private MenuButton activeSlot;
}
