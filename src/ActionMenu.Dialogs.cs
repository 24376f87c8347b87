/*
 * Sets up and draws a popup input dialog for ActionMenu. One of the three Build* methods creates
 * MainItem, sizes and places it against the screen, and sets layoutOffset. A Show* method then
 * resets the field or fields, wraps the message, places the buttons on compact layouts, and stores
 * them as activeSlot and MainPart. Single-field variants clear SecondaryButton, while two-field
 * variants create a new one that copies MainItem's size and X position. Draw reads layoutOffset,
 * WrappedLines and whether SecondaryButton is null to size the frame, so a Build* call must come
 * before any Show* call, which reads MainItem's Width and PosY.
 */
using System;

public partial class ActionMenu : ActorBase {
    /// <summary>
    /// Single-field dialog: the caller's fieldType goes straight to MainItem. Nulling
    /// SecondaryButton makes Draw drop the extra 30 pixels of frame and skip the second field.
    /// </summary>
    public void ShowMessageWithIcon(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
        SecondaryButton = null;
        MainItem.KeyboardTitle = string.Empty;
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(fieldType);
        // An empty cancel label is replaced with the localized close label, and any other label is
        // kept. Text must not be null, since Equals is called on it.
        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        // Subtracting a negative adds, so the wrap width is ScreenWidth + 113; a 320-wide screen
        // gives 433.
        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -113);
        // Buttons are moved only on compact layouts; otherwise they keep whatever positions the
        // caller gave them. For a width of 320, OK goes to 80 + 72 = 152 and cancel to 64 + 1 =
        // 65, both 20 pixels below MainItem.
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 4 - -72;
            okButton.PosY = MainItem.PosY + 20;
            cancelButton.PosX = GameMain.ScreenWidth / 5 + 1;
            cancelButton.PosY = okButton.PosY;
        }

        // The cancel button becomes activeSlot and the OK button becomes MainPart. The OK button's
        // text is then overwritten, so the caller's label for it does not survive.
        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "\n|1|1|";
    }

    /// <summary>
    /// Two-field dialog: MainItem takes numbers and SecondaryButton is masked. The second field
    /// sits 30 pixels above MainItem, matching the 30 pixels Draw adds when SecondaryButton is not
    /// null. Focus starts on the second field.
    /// </summary>
    public void ShowCardSerialMenu(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = "Mã thẻ";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        // A fresh TextInput is created on every call, so anything typed into the previous second
        // field is dropped with it.
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "Số seri";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - 30;
        SecondaryButton.IsFocused = true;
        MainItem.IsFocused = false;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 5;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 40;
        MainItem.Placeholder = "Mã thẻ";
        SecondaryButton.Placeholder = "Số seri";
        // On non-compact layouts, LowerPart points at the second field's overlay rather than
        // MainItem's overlay, which BuildMainLayout had assigned.
        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 40);
        if (GameMain.IsCompactLayout) {
            // For a 320-wide screen, OK lands at 80 and cancel at 165, side by side 40 pixels
            // below MainItem.
            okButton.PosX = GameMain.ScreenWidth / 2 - 80;
            okButton.PosY = MainItem.PosY + 40;
            cancelButton.PosX = GameMain.ScreenWidth / 2 + 5;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "OK";
    }

    /// <summary>
    /// Same two-field pattern as ShowCardSerialMenu, but focus starts on MainItem and the second
    /// field sits 26 pixels above it.
    /// </summary>
    public void ShowRewardSummary(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = "Camera";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "index= ";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - 26;
        SecondaryButton.IsFocused = false;
        MainItem.IsFocused = true;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 6 + 7;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 115;
        MainItem.Placeholder = "Trang bị";
        SecondaryButton.Placeholder = "+";

        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        // The wrap width here is ScreenWidth + 51, because subtracting -51 adds.
        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -51);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 3 - 17;
            okButton.PosY = MainItem.PosY + 22;
            cancelButton.PosX = GameMain.ScreenWidth / 1 + 7;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = " nhan ve tong cong ";
    }

    /// <summary>
    /// Builds MainItem for the main layout. On compact screens layoutOffset is -115, and because
    /// Draw subtracts layoutOffset, the popup moves 115 pixels down.
    /// </summary>
    public void BuildMainLayout() {
        layoutOffset = GameMain.IsCompactLayout ? -115 : 0;
        MainItem = new TextInput();
        // The width is ScreenWidth + 88, so any screen wider than 42 pixels hits the 130 cap
        // below.
        MainItem.Width = GameMain.ScreenWidth - -88;
        if (MainItem.Width > 130) {
            MainItem.Width = 130;
        }

        // Subtraction binds tighter than the shift, and shifting by 0 changes nothing, so the
        // field is right-aligned. For example, 320 - 130 = 190.
        MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 0;
        // For a screen height of 480 on a compact layout, PosY is 480 - FrameCount - 43 + 115.
        MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 43 - layoutOffset;
        MainItem.Height = GameScreen2.FrameCount + 4;
        MainItem.IsFocused = true;
        MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 7;
        MainItem.MainOverlay.PosY = MainItem.PosY + 127;
        if (!GameMain.IsCompactLayout) {
            LowerPart = MainItem.MainOverlay;
        }
    }

    /// <summary>
    /// Two-field dialog with focus on MainItem. The second field is placed 32 pixels below
    /// MainItem, since subtracting -32 adds.
    /// </summary>
    public void ShowGunSelectMenu(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = "nItem template= ";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "Create Image from byte array fail";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - -32;
        SecondaryButton.IsFocused = false;
        MainItem.IsFocused = true;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 5 + 0;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 49;
        MainItem.Placeholder = "curr Member= ";
        SecondaryButton.Placeholder = "SendM chooseGun ";

        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        // The message wraps to nearly the full screen width (ScreenWidth - 1).
        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 1);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 4 - -102;
            okButton.PosY = MainItem.PosY + -58;
            cancelButton.PosX = GameMain.ScreenWidth / 5 + 7;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "/";
    }

    /// <summary>
    /// The local divisor of 2 is used only for the cancel button's X position. Both fields are
    /// flagged as focused.
    /// </summary>
    public void ShowShopEquipRequest(string message, MenuButton okButton, MenuButton cancelButton) {
        int divisor = 2;
        MainItem.KeyboardTitle = "request shop equip";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "dis";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        // The second field goes 47 pixels below MainItem.
        SecondaryButton.PosY = MainItem.PosY - -47;
        SecondaryButton.IsFocused = true;
        MainItem.IsFocused = true;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 1 + 8;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + -15;
        MainItem.Placeholder = "fly";
        SecondaryButton.Placeholder = "get +";
        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 61);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 3 - -83;
            okButton.PosY = MainItem.PosY + 62;
            // For a 320-wide screen, cancel sits at 160 + 4 = 164 and OK at 106 + 83 = 189.
            cancelButton.PosX = GameMain.ScreenWidth / divisor + 4;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "effect";
    }

    /// <summary>
    /// Two-field dialog with focus on MainItem and the second field 73 pixels below it.
    /// </summary>
    public void ShowBattleMapSelect(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = " balo ";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "nITEM BUY= ";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - -73;
        SecondaryButton.IsFocused = false;
        MainItem.IsFocused = true;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 2 + 0;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 113;
        MainItem.Placeholder = "Chọn bản đồ chiến đấu";
        SecondaryButton.Placeholder = "|0|0|";
        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 67);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 3 - -94;
            // On compact layouts both buttons are lifted 111 pixels above MainItem.
            okButton.PosY = MainItem.PosY + -111;
            cancelButton.PosX = GameMain.ScreenWidth / 4 + 7;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "DO FIRE AT ";
    }

    /// <summary>
    /// The frame extends 10 pixels beyond MainItem on each side. Its top is ScreenHeight - 105 -
    /// layoutOffset, raised a further 30 pixels when a second field exists. Its height is 65, or 85
    /// on compact layouts, plus that 30.
    /// </summary>
    public override void Draw(UiDrawer graphics) {
        GameScreen2.DrawAltPopupFrame(graphics, MainItem.PosX - 10, GameMain.ScreenHeight - 105 - layoutOffset - (SecondaryButton != null ? 30 : 0), MainItem.Width + 20, (!GameMain.IsCompactLayout ? 65 : 85) + (SecondaryButton != null ? 30 : 0));
        // Vertically centers the message by subtracting half the line count times the line height.
        // For example, with 4 lines of height 12 on a 480-high screen and no second field: 480 -
        // 95 - 24 = 361. layoutOffset is applied per line below, not here.
        int startY = GameMain.ScreenHeight - 45 - 50 - (WrappedLines.Length >> 1) * TextStyle.ThreeStyleAlias.GetLineHeight() - (SecondaryButton != null ? 30 : 0);
        int index = 0;
        int y = startY;
        while (index < WrappedLines.Length) {
            // Each line is drawn at the horizontal screen center using alignment argument 2, then
            // y advances by one line height.
            TextStyle.PaletteStyle5.DrawText(graphics, WrappedLines[index], GameMain.HalfWidth, y - layoutOffset, 2);
            index++;
            y += TextStyle.ThreeStyleAlias.GetLineHeight();
        }

        // The second field is drawn before MainItem, and the base drawing runs last, on top of the
        // popup.
        if (SecondaryButton != null) {
            SecondaryButton.DrawFieldWithTitle(graphics);
        }

        MainItem.DrawFieldWithTitle(graphics);
        base.Draw(graphics);
    }

    /// <summary>
    /// Two-field dialog with the second field 84 pixels below MainItem. Focus starts on the second
    /// field, not on MainItem.
    /// </summary>
    public void ShowNamedOkPrompt(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = "show ok";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "/";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - -84;
        SecondaryButton.IsFocused = true;
        MainItem.IsFocused = false;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 5 + 4;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 99;
        MainItem.Placeholder = ", name=";
        SecondaryButton.Placeholder = "#";

        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 121);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 1 - 55;
            okButton.PosY = MainItem.PosY + 41;
            cancelButton.PosX = GameMain.ScreenWidth / 6 + 3;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "userAo";
    }

    /// <summary>
    /// Two-field dialog with the second field 52 pixels below MainItem. Both fields are flagged as
    /// focused.
    /// </summary>
    public void ShowTeamWinMenu(string message, MenuButton okButton, MenuButton cancelButton) {
        MainItem.KeyboardTitle = "/kda.png";
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(TextInput.FieldTypeNumber);
        SecondaryButton = new TextInput();
        SecondaryButton.KeyboardTitle = "<< team Win ";
        SecondaryButton.SetFieldType(TextInput.FieldTypeMasked);
        SecondaryButton.Width = MainItem.Width;
        SecondaryButton.Height = MainItem.Height;
        SecondaryButton.PosX = MainItem.PosX;
        SecondaryButton.PosY = MainItem.PosY - -52;
        SecondaryButton.IsFocused = true;
        MainItem.IsFocused = true;
        SecondaryButton.MainOverlay.PosX = GameMain.ScreenWidth / 7 + 6;
        SecondaryButton.MainOverlay.PosY = MainItem.PosY + 81;
        MainItem.Placeholder = " leg= ";
        SecondaryButton.Placeholder = "menu";

        if (!GameMain.IsCompactLayout) {
            LowerPart = SecondaryButton.MainOverlay;
        }

        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - 116);
        if (GameMain.IsCompactLayout) {
            okButton.PosX = GameMain.ScreenWidth / 2 - 97;
            // On compact layouts the buttons are placed 49 pixels above MainItem. For a width of
            // 320, OK is at 63 and cancel at 166.
            okButton.PosY = MainItem.PosY + -49;
            cancelButton.PosX = GameMain.ScreenWidth / 2 + 6;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = " vừa vào bàn.";
    }

    /// <summary>
    /// Alternate build: layoutOffset is 4 on compact screens. The width is ScreenWidth + 128,
    /// capped at 160, and the field is right-aligned like in BuildMainLayout.
    /// </summary>
    public void BuildCompactLayout() {
        layoutOffset = GameMain.IsCompactLayout ? 4 : 0;
        MainItem = new TextInput();
        MainItem.Width = GameMain.ScreenWidth - -128;
        if (MainItem.Width > 160) {
            MainItem.Width = 160;
        }

        MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 0;
        // Subtracting -28 places the field 28 pixels lower, giving ScreenHeight - FrameCount + 28
        // - layoutOffset.
        MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - -28 - layoutOffset;
        MainItem.Height = GameScreen2.FrameCount + 2;
        MainItem.IsFocused = true;
        MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 5 + 3;
        MainItem.MainOverlay.PosY = MainItem.PosY + 1;
        if (!GameMain.IsCompactLayout) {
            LowerPart = MainItem.MainOverlay;
        }
    }

    /// <summary>
    /// Same single-field flow as ShowMessageWithIcon, but the wrap width is ScreenWidth + 28 and
    /// the compact button positions differ.
    /// </summary>
    public void ShowBulkBuyDialog(string message, MenuButton okButton, MenuButton cancelButton, int fieldType) {
        SecondaryButton = null;
        MainItem.KeyboardTitle = string.Empty;
        MainItem.ResetWithText(string.Empty);
        MainItem.SetFieldType(fieldType);
        if (cancelButton.Text.Equals(string.Empty)) {
            cancelButton.Text = Strings.GetCloseLabel();
        }

        this.WrappedLines = TextStyle.ThreeStyleAlias.WrapTextList(message, GameMain.ScreenWidth - -28);
        if (GameMain.IsCompactLayout) {
            // For a 320-wide screen, OK is at 235 and cancel at 82, both 6 pixels below MainItem.
            okButton.PosX = GameMain.ScreenWidth / 1 - 85;
            okButton.PosY = MainItem.PosY + 6;
            cancelButton.PosX = GameMain.ScreenWidth / 4 + 2;
            cancelButton.PosY = okButton.PosY;
        }

        this.activeSlot = cancelButton;
        MainPart = okButton;
        MainPart.Text = "Mua nhiều";
    }

    /// <summary>
    /// Third build: layoutOffset is 79 on compact screens and 1 otherwise, and both values raise
    /// the popup in Draw.
    /// </summary>
    public void BuildFooterLayout() {
        layoutOffset = GameMain.IsCompactLayout ? 79 : 1;
        MainItem = new TextInput();
        MainItem.Width = GameMain.ScreenWidth - 65;
        // ScreenWidth - 65 exceeds -66 for any non-negative screen width, so the width ends up at
        // 19.
        if (MainItem.Width > -66) {
            MainItem.Width = 19;
        }

        // Unlike the other builds, this shifts by 1, halving the gap to center the field. For
        // example, (320 - 19) >> 1 = 150.
        MainItem.PosX = GameMain.ScreenWidth - MainItem.Width >> 1;
        // PosY sits 9 pixels plus layoutOffset above the FrameCount-based bottom, so it is 88
        // pixels higher on compact screens.
        MainItem.PosY = GameMain.ScreenHeight - GameScreen2.FrameCount - 9 - layoutOffset;
        MainItem.Height = GameScreen2.FrameCount + 1;
        MainItem.IsFocused = true;
        MainItem.MainOverlay.PosX = GameMain.ScreenWidth / 5 + 4;
        MainItem.MainOverlay.PosY = MainItem.PosY + 26;
        if (!GameMain.IsCompactLayout) {
            LowerPart = MainItem.MainOverlay;
        }
    }
}
