/*
 * Builds ActionMenu's input fields and confirm/cancel popups from the screen size and the layout
 * mode. Each Layout method replaces MainItem with a new TextInput, caps its width, and places it
 * using ScreenWidth, ScreenHeight, GameScreen2.FrameCount and a layoutOffset that depends on
 * GameMain.IsCompactLayout. Outside compact mode it also hands the field's overlay to LowerPart.
 * The Show methods read MainItem's width and position, so a Layout method must run first. Each
 * Show method clears MainItem, may stack a masked SecondaryButton on it, wraps the message into
 * WrappedLines, and wires okButton into MainPart and backButton into activeSlot.
 */
using System;

public partial class ActionMenu : ActorBase
	{
		/// <summary>
		/// Two-field prompt. MainItem is reset as a number field, and a masked SecondaryButton with
		/// MainItem's size and alignment is stacked 104 px above it, so MainItem must already be
		/// laid out. Only MainItem gets focus.
		/// </summary>
		public void ShowExitPrompt(string text, MenuButton okButton, MenuButton backButton)
		{
			this.MainItem.KeyboardTitle = "Thoát";
			// The reset comes before SetFieldType, so the reused MainItem starts empty whatever
			// the previous popup left in it.
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
			// A new TextInput replaces any SecondaryButton left over from an earlier popup.
			this.SecondaryButton = new TextInput();
			this.SecondaryButton.KeyboardTitle = "10000\n";
			this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
			// Copying Width, Height and PosX from MainItem keeps both fields the same size and
			// left-aligned. For example, MainItem at X 50, Y 242 and width 300 puts
			// SecondaryButton at X 50, Y 138.
			this.SecondaryButton.Width = this.MainItem.Width;
			this.SecondaryButton.Height = this.MainItem.Height;
			this.SecondaryButton.PosX = this.MainItem.PosX;
			this.SecondaryButton.PosY = this.MainItem.PosY - 104;
			this.SecondaryButton.IsFocused = false;
			this.MainItem.IsFocused = true;
			this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 3;
			this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + -20;
			this.MainItem.Placeholder = "Bạn bè";
			this.SecondaryButton.Placeholder = "o day gan hp = ";
			// Outside compact mode the secondary field's overlay becomes LowerPart. In compact
			// mode LowerPart is left unchanged and the buttons are given explicit positions
			// further down.
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.SecondaryButton.MainOverlay;
			}
			// An empty back label falls back to the localized cancel text, and any non-empty label
			// is kept.
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			// The wrap width is ScreenWidth + 9, since subtracting -9 adds 9.
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-9));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				// With ScreenWidth 480, OK sits at 160 - 84 = 76 and Back at 168, both 7 px above
				// MainItem's top.
				okButton.PosX = GameMain.ScreenWidth / 3 - 84;
				okButton.PosY = this.MainItem.PosY - 7;
				backButton.PosX = GameMain.ScreenWidth / 3 + 8;
				backButton.PosY = okButton.PosY;
			}
			// Back is recorded as activeSlot and OK becomes MainPart. The Text assignment that
			// follows replaces whatever label the caller gave OK.
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "userAo";
		}

		/// <summary>
		/// Creates the standard MainItem, ScreenWidth - 70 wide capped at 300, centred and anchored
		/// near the bottom. With ScreenWidth 400, ScreenHeight 320 and FrameCount 20, width 330 is
		/// capped to 300, PosX = (400 - 300) &gt;&gt; 1 = 50, and PosY = 320 - 20 - 58 - 0 = 242,
		/// or 227 in compact mode with offset 15.
		/// </summary>
		public void LayoutPrimaryButton()
		{
			// layoutOffset is kept on the instance and subtracted from PosY, so a positive value
			// raises the field and a negative one lowers it.
			this.layoutOffset = (GameMain.IsCompactLayout ? 15 : 0);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 70;
			bool tooWide = this.MainItem.Width > 300;
			if (tooWide)
			{
				this.MainItem.Width = 300;
			}
			// Subtraction binds tighter than the shift, so this is (ScreenWidth - Width) / 2, the
			// left edge of a centred box.
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 1;
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 58 - this.layoutOffset;
			// Height follows FrameCount, so FrameCount 20 gives a 22 px field.
			this.MainItem.Height = GameScreen2.FrameCount + 2;
			this.MainItem.IsFocused = true;
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 5;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 40;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Single-field popup. SecondaryButton is dropped and MainItem is reset to the caller's
		/// fieldType with no keyboard title. The message wraps at ScreenWidth + 89.
		/// </summary>
		public void ShowImagePopup(string text, MenuButton okButton, MenuButton backButton, int fieldType)
		{
			// Clearing SecondaryButton removes any second field that an earlier two-field prompt
			// left behind.
			this.SecondaryButton = null;
			this.MainItem.KeyboardTitle = string.Empty;
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(fieldType);
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-89));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				// Dividing by 1 leaves ScreenWidth unchanged, so OK sits 115 px left of the right
				// edge and 61 px above MainItem, while Back sits at mid-screen plus 3.
				okButton.PosX = GameMain.ScreenWidth / 1 - 115;
				okButton.PosY = this.MainItem.PosY - 61;
				backButton.PosX = GameMain.ScreenWidth / 2 + 3;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "/gui2/imgPopup2.png";
		}

		/// <summary>
		/// Follows the same steps as ShowImagePopup, with a wrap width of ScreenWidth + 27 and its
		/// own OK label. In compact mode, ScreenWidth 400 puts OK at 80 + 37 = 117 and Back at 88,
		/// both 78 px below MainItem's top.
		/// </summary>
		public void ShowScreenshotPopup(string text, MenuButton okButton, MenuButton backButton, int fieldType)
		{
			this.SecondaryButton = null;
			this.MainItem.KeyboardTitle = string.Empty;
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(fieldType);
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-27));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				okButton.PosX = GameMain.ScreenWidth / 5 - (-37);
				okButton.PosY = this.MainItem.PosY + 78;
				backButton.PosX = GameMain.ScreenWidth / 5 + 8;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "/gui2/shot.png";
		}

		/// <summary>
		/// Two-field prompt like ShowExitPrompt, except the masked SecondaryButton sits 98 px below
		/// MainItem (subtracting -98) and both fields are marked focused.
		/// </summary>
		public void ShowWeaponPopup(string text, MenuButton okButton, MenuButton backButton)
		{
			this.MainItem.KeyboardTitle = " 1 ..... sv nhan duoc ";
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
			this.SecondaryButton = new TextInput();
			this.SecondaryButton.KeyboardTitle = "REALESAS";
			this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
			this.SecondaryButton.Width = this.MainItem.Width;
			this.SecondaryButton.Height = this.MainItem.Height;
			this.SecondaryButton.PosX = this.MainItem.PosX;
			this.SecondaryButton.PosY = this.MainItem.PosY - (-98);
			this.SecondaryButton.IsFocused = true;
			this.MainItem.IsFocused = true;
			this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 8;
			this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + -36;
			this.MainItem.Placeholder = "Nhân bản";
			this.SecondaryButton.Placeholder = "nhan session ";
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.SecondaryButton.MainOverlay;
			}
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			// The wrap width here is ScreenWidth + 113.
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-113));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				// ScreenWidth / 1 - 58 places OK 58 px left of the right edge of the screen.
				okButton.PosX = GameMain.ScreenWidth / 1 - 58;
				// Adding -115 puts the button row 115 px above MainItem's top. Back shares that
				// row at one third of the screen width.
				okButton.PosY = this.MainItem.PosY + -115;
				backButton.PosX = GameMain.ScreenWidth / 3 + 0;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "weapon ";
		}

		/// <summary>
		/// Two-field prompt with SecondaryButton 96 px above MainItem and its overlay at
		/// ScreenWidth / 4 + 5, 11 px above MainItem. In compact layout OK goes to ScreenWidth / 3
		/// + 65 and Back to mid-screen + 1, both 48 px above MainItem.
		/// </summary>
		public void ShowGemMergeDialog(string text, MenuButton okButton, MenuButton backButton)
		{
			this.MainItem.KeyboardTitle = "Adg";
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
			this.SecondaryButton = new TextInput();
			this.SecondaryButton.KeyboardTitle = "Ghép ngọc";
			this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
			this.SecondaryButton.Width = this.MainItem.Width;
			this.SecondaryButton.Height = this.MainItem.Height;
			this.SecondaryButton.PosX = this.MainItem.PosX;
			this.SecondaryButton.PosY = this.MainItem.PosY - 96;
			this.SecondaryButton.IsFocused = false;
			this.MainItem.IsFocused = true;
			this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 4 + 5;
			this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + -11;
			this.MainItem.Placeholder = "/gui2/black.png";
			this.SecondaryButton.Placeholder = "currListLent= ";
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.SecondaryButton.MainOverlay;
			}
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-128));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				okButton.PosX = GameMain.ScreenWidth / 3 - (-65);
				okButton.PosY = this.MainItem.PosY - 48;
				backButton.PosX = GameMain.ScreenWidth / 2 + 1;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "graphic";
		}

		/// <summary>
		/// Alternative MainItem layout, ScreenWidth - 127 wide capped at 181 and centred. The
		/// compact offset is -50, so compact mode moves the field 50 px lower. With ScreenHeight
		/// 320 and FrameCount 20, PosY is 178 normally and 228 in compact mode.
		/// </summary>
		public void LayoutCompactButton()
		{
			this.layoutOffset = (GameMain.IsCompactLayout ? (-50) : 0);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 127;
			bool tooWide = this.MainItem.Width > 181;
			if (tooWide)
			{
				this.MainItem.Width = 181;
			}
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 1;
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 122 - this.layoutOffset;
			this.MainItem.Height = GameScreen2.FrameCount + 4;
			this.MainItem.IsFocused = true;
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 0;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + -90;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Width is ScreenWidth - 19 capped at 127, and shifting by 0 keeps the whole gap, so PosX
		/// = ScreenWidth - Width and the right edge meets the screen edge. ScreenWidth 200 gives
		/// width 127 at PosX 73. Focus is left off.
		/// </summary>
		public void LayoutSmallButton()
		{
			this.layoutOffset = (GameMain.IsCompactLayout ? (-55) : 1);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 19;
			bool tooWide = this.MainItem.Width > 127;
			if (tooWide)
			{
				this.MainItem.Width = 127;
			}
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 0;
			// Subtracting -101 adds 101. With ScreenHeight 320 and FrameCount 20, PosY is 401 - 1
			// = 400 with the non-compact offset of 1, and 401 + 55 = 456 in compact mode.
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - (-101) - this.layoutOffset;
			this.MainItem.Height = GameScreen2.FrameCount + 0;
			this.MainItem.IsFocused = false;
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 8 + 8;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + -22;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Two-field prompt with SecondaryButton only 16 px above MainItem and its overlay 29 px
		/// below. In compact layout OK goes 51 px from the right edge and 122 px above MainItem,
		/// and Back goes to ScreenWidth / 5 + 2.
		/// </summary>
		public void ShowCloseMenuDialog(string text, MenuButton okButton, MenuButton backButton)
		{
			this.MainItem.KeyboardTitle = "Đóng";
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
			this.SecondaryButton = new TextInput();
			this.SecondaryButton.KeyboardTitle = "/iconmenu.png";
			this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
			this.SecondaryButton.Width = this.MainItem.Width;
			this.SecondaryButton.Height = this.MainItem.Height;
			this.SecondaryButton.PosX = this.MainItem.PosX;
			this.SecondaryButton.PosY = this.MainItem.PosY - 16;
			this.SecondaryButton.IsFocused = false;
			this.MainItem.IsFocused = true;
			this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 4 + 8;
			this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 29;
			this.MainItem.Placeholder = "Vui lòng khởi động lại game để thay đổi cấu hình";
			this.SecondaryButton.Placeholder = "/eff/rock1.png";
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.SecondaryButton.MainOverlay;
			}
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-32));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				okButton.PosX = GameMain.ScreenWidth / 1 - 51;
				okButton.PosY = this.MainItem.PosY + -122;
				backButton.PosX = GameMain.ScreenWidth / 5 + 2;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "Chat thế giới";
		}

		/// <summary>
		/// Width is ScreenWidth - 39, and any result above 135 is replaced by 61 rather than 135.
		/// ScreenWidth 174 gives 135, but ScreenWidth 175 gives 61. PosX = ScreenWidth - Width
		/// right-aligns the field.
		/// </summary>
		public void LayoutMenuButton()
		{
			this.layoutOffset = (GameMain.IsCompactLayout ? (-13) : 1);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 39;
			bool tooWide = this.MainItem.Width > 135;
			if (tooWide)
			{
				this.MainItem.Width = 61;
			}
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 0;
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 60 - this.layoutOffset;
			this.MainItem.Height = GameScreen2.FrameCount + 3;
			this.MainItem.IsFocused = true;
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 1;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 17;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Two-field prompt with SecondaryButton 17 px above MainItem and both fields focused. The
		/// secondary overlay sits 91 px below MainItem at one third of the screen width.
		/// </summary>
		public void ShowSkillPopup(string text, MenuButton okButton, MenuButton backButton)
		{
			this.MainItem.KeyboardTitle = " (";
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(TextInput.FieldTypeNumber);
			this.SecondaryButton = new TextInput();
			this.SecondaryButton.KeyboardTitle = "/circle_90.png";
			this.SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
			this.SecondaryButton.Width = this.MainItem.Width;
			this.SecondaryButton.Height = this.MainItem.Height;
			this.SecondaryButton.PosX = this.MainItem.PosX;
			this.SecondaryButton.PosY = this.MainItem.PosY - 17;
			this.SecondaryButton.IsFocused = true;
			this.MainItem.IsFocused = true;
			this.SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 0;
			this.SecondaryButton.MainOverlay.PosY = this.MainItem.PosY + 91;
			this.MainItem.Placeholder = " ";
			this.SecondaryButton.Placeholder = "/gui2/popup10.png";
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.SecondaryButton.MainOverlay;
			}
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - (-86));
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				// OK goes 72 px left of the right edge and 109 px above MainItem. Back shares that
				// row at ScreenWidth / 6 + 5.
				okButton.PosX = GameMain.ScreenWidth / 1 - 72;
				okButton.PosY = this.MainItem.PosY + -109;
				backButton.PosX = GameMain.ScreenWidth / 6 + 5;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "/gui2/skill2.png";
		}

		/// <summary>
		/// Width is ScreenWidth - 20 capped at 97 and centred. The compact offset of 76 lifts the
		/// field: with ScreenHeight 320 and FrameCount 20, PosY is 292 normally and 217 in compact
		/// mode, and the height is 28.
		/// </summary>
		public void LayoutWideButton()
		{
			this.layoutOffset = (GameMain.IsCompactLayout ? 76 : 1);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 20;
			bool tooWide = this.MainItem.Width > 97;
			if (tooWide)
			{
				this.MainItem.Width = 97;
			}
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 1;
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 7 - this.layoutOffset;
			this.MainItem.Height = GameScreen2.FrameCount + 8;
			this.MainItem.IsFocused = true;
			// Dividing by 1 leaves ScreenWidth as is, so the overlay X is ScreenWidth + 5.
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 1 + 5;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + 56;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Width ScreenWidth - 74 is capped at 19, so any screen wider than 93 gets a 19 px field,
		/// centred. PosY gains 31 from subtracting -31, plus another 49 in compact mode from the
		/// negative offset. Focus is off.
		/// </summary>
		public void LayoutListButton()
		{
			this.layoutOffset = (GameMain.IsCompactLayout ? (-49) : 0);
			this.MainItem = new TextInput();
			this.MainItem.Width = GameMain.ScreenWidth - 74;
			bool tooWide = this.MainItem.Width > 19;
			if (tooWide)
			{
				this.MainItem.Width = 19;
			}
			this.MainItem.PosX = GameMain.ScreenWidth - this.MainItem.Width >> 1;
			this.MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - (-31) - this.layoutOffset;
			this.MainItem.Height = GameScreen2.FrameCount + 4;
			this.MainItem.IsFocused = false;
			this.MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 3 + 7;
			this.MainItem.MainOverlay.PosY = this.MainItem.PosY + -50;
			bool notCompact = !GameMain.IsCompactLayout;
			if (notCompact)
			{
				LowerPart = this.MainItem.MainOverlay;
			}
		}

		/// <summary>
		/// Single-field notice like ShowImagePopup, except the wrap width is ScreenWidth - 113,
		/// narrower than the screen. In compact mode OK goes to ScreenWidth / 2 - 47 and Back to
		/// ScreenWidth / 4 + 5, both 86 px above MainItem.
		/// </summary>
		public void ShowRestartNotice(string text, MenuButton okButton, MenuButton backButton, int fieldType)
		{
			this.SecondaryButton = null;
			this.MainItem.KeyboardTitle = string.Empty;
			this.MainItem.ResetWithText(string.Empty);
			this.MainItem.SetFieldType(fieldType);
			bool backTextEmpty = backButton.Text.Equals(string.Empty);
			if (backTextEmpty)
			{
				backButton.Text = Strings.GetCancelText();
			}
			this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(text, GameMain.ScreenWidth - 113);
			bool isCompact = GameMain.IsCompactLayout;
			if (isCompact)
			{
				okButton.PosX = GameMain.ScreenWidth / 2 - 47;
				okButton.PosY = this.MainItem.PosY + -86;
				backButton.PosX = GameMain.ScreenWidth / 4 + 5;
				backButton.PosY = okButton.PosY;
			}
			this.activeSlot = backButton;
			MainPart = okButton;
			MainPart.Text = "Vui lòng khởi động lại game để thay đổi cấu hình";
		}
	}
