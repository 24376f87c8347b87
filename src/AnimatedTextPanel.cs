/*
 * Shows a message or a random tip as wrapped lines in a panel near the bottom of the screen, or as
 * a centered overlay when IsSelected is set. ShowTextCompact sets the text, margin, height,
 * buttons and cursor that Draw later reads. ShowTextCompactNow and RestartTextCompact call it with
 * the tip marker, then make the panel the active display. Draw indexes Text, so ShowTextCompact or
 * SetTextCompact must run first.
 */
using System;

public class AnimatedTextPanel : ActorBase {
    public string[] Text;
    public bool IsSelected;
    private int panelHeight;
    private int panelMargin;
    public static int CursorIndex;
    public AnimatedTextPanel() {
        // Margin depends on screen width: 10 up to 176, 80 above 320, otherwise 25.
        panelMargin = 25;
        if (GameMain.ScreenWidth <= 176) {
            panelMargin = 10;
        }
        if (GameMain.ScreenWidth > 320) {
            panelMargin = 80;
        }
    }
    public override void ResetState() {
        base.ResetState();
    }
    public void SetTextCompact(string text) {
        // Wrap width is the screen width minus both margins and 20 more. For example, width 240
        // with margin 25 gives 170.
        this.Text = TextStyle.PaletteStyle5.WrapTextList(text, GameMain.ScreenWidth - (panelMargin * 2 + 20));
        panelHeight = 80;
        // Fewer than 5 lines keep a fixed height of 80. Six lines of height 12 give 92 here, but
        // 112 in ShowTextCompact, which adds 40.
        if (this.Text.Length >= 5) {
            panelHeight = this.Text.Length * TextStyle.PaletteStyle5.GetLineHeight() + 20;
        }
    }
    public void ShowTextCompact(string text, MenuButton upperPart, MenuButton mainPart, MenuButton lowerPart) {
        // The tip marker is swapped for a random tip only at progress level 0. Otherwise the
        // method returns before touching any state, so the earlier text and buttons stay.
        if (text.Equals(Strings.GetTipMarker())) {
            if (SessionState.ProgressLevel > 0) {
                return;
            }
            TipPanel.PickTipRandomIndex0to7();
            text = TipPanel.Tips[TipPanel.TipIndex];
        }
        // A value of -1 means Draw shows no cursor tile. The field is static, so every panel
        // shares it.
        CursorIndex = -1;
        panelMargin = 25;
        if (GameMain.ScreenWidth <= 176) {
            panelMargin = 10;
        }
        if (GameMain.ScreenWidth > 320) {
            panelMargin = 80;
        }
        this.Text = TextStyle.PaletteStyle5.WrapTextList(text, GameMain.ScreenWidth - (panelMargin * 2 + 20));
        this.UpperPart = upperPart;
        this.MainPart = mainPart;
        this.LowerPart = lowerPart;
        panelHeight = 80;
        if (this.Text.Length >= 5) {
            panelHeight = this.Text.Length * TextStyle.PaletteStyle5.GetLineHeight() + 40;
        }
        // In compact layout, the given buttons sit 50 px above the bottom, around the horizontal
        // center.
        if (GameMain.IsCompactLayout) {
            if (upperPart != null) {
                this.UpperPart.PosX = GameMain.ScreenWidth / 2 - 76 - 5;
                this.UpperPart.PosY = GameMain.ScreenHeight - 50;
            }
            if (lowerPart != null) {
                this.LowerPart.PosX = GameMain.ScreenWidth / 2 + 5;
                this.LowerPart.PosY = GameMain.ScreenHeight - 50;
            }
            if (mainPart != null) {
                this.MainPart.PosX = GameMain.ScreenWidth / 2 - 38;
                this.MainPart.PosY = GameMain.ScreenHeight - 50;
            }
        }
        IsSelected = false;
    }
    public void ShowTextCompactNow() {
        ShowTextCompact(Strings.GetTipMarker(), null, null, null);
        if (this.Text == null) {
            return;
        }
        GameMain.ActiveDisplay = this;
    }
    public void RestartTextCompact() {
        ShowTextCompact(Strings.GetTipMarker(), null, null, null);
        if (this.Text == null) {
            return;
        }
        GameMain.ActiveDisplay = this;
    }
    public override void Draw(UiDrawer drawer) {
        // While selected and off the session screen, drawing is skipped for 20 frames after
        // SavedFrame.
        if (IsSelected && GameMain.CurrentScreen != SessionState.GetInstance() && GameMain.FrameCounter - GameMain.SavedFrame < 20) {
            return;
        }
        int startY = GameMain.ScreenHeight - panelHeight - 38;
        int controlX = GameMain.ScreenWidth - panelMargin * 2;
        GameScreen2.DrawAltPopupFrame(drawer, panelMargin, startY, controlX, panelHeight);
        if (CursorIndex != -1) {
            SpriteCache.DrawTileDefault(
                drawer, 
                CursorIndex, 
                panelMargin + 14, 
                startY, 
                0, 
                GameHelper.OverlaySpriteFlagsB, 
                false
            );
        }
        // This value is the top text row that centers the lines vertically in the panel. A height
        // of 80 with 3 lines of 12 gives startY + 18.
        int x = startY + (panelHeight - Text.Length * TextStyle.PaletteStyle5.GetLineHeight()) / 2 - 4;

        // Selected text is drawn centered on the screen, and the method returns before base.Draw.
        if (IsSelected) {
            BackgroundScene.DrawOverlay4(drawer);
            drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonTexture, GameMain.HalfWidth, GameMain.HalfHeight - 30, 3, false);
            GameMain.PaintRotatingFrame(GameMain.HalfWidth, GameMain.HalfHeight + 40, drawer);
            int i;
            int y = GameMain.HalfHeight + 60;
            for (i = 0; i < Text.Length; i++) {
                TextStyle.DrawCrossText(drawer, Text[i], GameMain.HalfWidth, y, 2);
                y += TextStyle.PaletteStyle5.GetLineHeight() + 5;
            }
            return;
        }
        int j = 0;
        int z = x;
        while (j < Text.Length) {
            TextStyle.PaletteStyle5.DrawText(drawer, Text[j], GameMain.HalfWidth, z, 2);
            j++;
            z += TextStyle.PaletteStyle5.GetLineHeight() + 5;
        }
        base.Draw(drawer);
    }
    public override void Update() {
        // Each update turns off an active menu stack and keeps this panel as the active display.
        if (GameMain.MenuStack != null && GameMain.MenuStack.IsActive) {
            GameMain.MenuStack.IsActive = false;
        }
        GameMain.ActiveDisplay = this;
    }
}
