using UnityEngine;

/// <summary>
/// Paints a three-button command bar in one of four variants; each pass places the left, middle and
/// right captions at its own offsets and falls back through the same three drawing routes per
/// button.
/// </summary>
public class BlockRenderer
{
    /// <summary>
    /// Buttons may be null; a null button, or one whose measured caption width is not above the
    /// threshold, is skipped and draws nothing.
    /// </summary>
    public void PaintFirstPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        // State is reset only when drawing is enabled and the mode is 1, which is the mode where
        // the caption branches below fall through to the tile route rather than plain text.
        if (!GameMain.Disabled && UiDrawer.Mode == 1)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        // Added to every caption's vertical position, so changing it moves all text in this pass
        // down or up together while the tiles stay put.
        int lineOffset = 1;
        // This pass tests the left caption with MeasureWidth against 0 but the middle and right
        // with GetTextWidth against 1, so a caption one unit wide shows on the left only.
        if (leftButton != null && style.MeasureWidth(leftButton.Text) > 0)
        {
            // Plain text wins over any custom drawing whenever drawing is enabled and the mode is
            // 0, even if the button has a position of its own.
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 1);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                leftButton.DrawClosed(drawer);
            }
            else
            {
                // The tile and the caption over it share the row base minus the screen origin, so
                // both move together when either value changes.
                if (GameScreen2.Style == 0)
                {
                    // The left tile uses a fixed horizontal position, while the middle and right
                    // ones are placed relative to the column base and the offset base.
                    MenuButton.DrawTileRowN(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 145f, GameMain.RowBase - GameScreen2.Origin - 0, -85, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowE(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1922f, GameMain.RowBase - GameScreen2.Origin - 0, -27, drawer);
                }
                // The caption is drawn after the tile so that it lands on top of it.
                style.DrawText(drawer, leftButton.Text, -121, GameMain.RowBase - GameScreen2.Origin + 4 + lineOffset, 2);
            }
        }
        // Middle captions are anchored at the column base in every route, so they stay in place
        // when the tile beside them is shifted.
        if (middleButton != null && style.GetTextWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 8 + lineOffset, 1);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 0)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    // Subtracting a negative amount moves the tile right of the column base, here
                    // by 28 units.
                    MenuButton.DrawTileRowH(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -28, GameMain.RowBase - GameScreen2.Origin - 1, -102, drawer);
                }
                else
                {
                    MenuButton.DrawLineDotted(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -33, GameMain.RowBase - GameScreen2.Origin - 1, 94, drawer);
                }
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 5 + lineOffset, 1);
            }
        }
        // The right button returns early instead of nesting; each route below ends the method, so
        // exactly one route draws it.
        if (rightButton == null)
        {
            return;
        }
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        // This pass uses mode 1 for the right caption's plain-text route but mode 0 for the left
        // and middle ones, so within one mode the buttons take different routes.
        if (!GameMain.Disabled && UiDrawer.Mode == 1)
        {
            style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - 7, GameMain.RowBase - GameScreen2.Origin + 6 + lineOffset, 0);
            return;
        }
        if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawInset(drawer);
            return;
        }
        // Only Style 1 picks the pen tile here; every other style value falls to the brush tile.
        if (GameScreen2.Style == 1)
        {
            MenuButton.DrawBlockSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 68, GameMain.RowBase - GameScreen2.Origin - 0, 7, drawer);
        }
        else
        {
            MenuButton.DrawTileRowD(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -106, GameMain.RowBase - GameScreen2.Origin - 1, 36, drawer);
        }
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.OffsetBase - 108, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 6);
    }

    /// <summary>
    /// Same layout as the first pass with different offsets and pieces; the reset runs in mode 0
    /// here, not mode 1.
    /// </summary>
    public void PaintSecondPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        int lineOffset = 1;
        // The left and middle captions are both tested with MeasureLineWidth against 1, so
        // one-unit captions are hidden in this pass.
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.RowBase - GameScreen2.Origin + 5 + lineOffset, 1);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 0)
            {
                leftButton.DrawShadowed(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawTileRowD(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1625f, GameMain.RowBase - GameScreen2.Origin - 0, 44, drawer);
                }
                else
                {
                    MenuButton.DrawLineWide(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1529f, GameMain.RowBase - GameScreen2.Origin - 0, -15, drawer);
                }
                style.DrawText(drawer, leftButton.Text, -13, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 7);
            }
        }
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 7);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 1)
            {
                middleButton.DrawOutlined(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    MenuButton.DrawBlockSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - 112, GameMain.RowBase - GameScreen2.Origin - 1, -126, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowE(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -54, GameMain.RowBase - GameScreen2.Origin - 1, 78, drawer);
                }
                style.DrawThickText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + lineOffset, 4);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // The right caption uses MeasureWidth, unlike the left and middle ones, so the choice of
        // measure differs per button.
        if (style.MeasureWidth(rightButton.Text) <= 1)
        {
            return;
        }
        if (!GameMain.Disabled && UiDrawer.Mode == 1)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.OffsetBase - 2, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 1);
            return;
        }
        if (rightButton.PosX > 1 && rightButton.PosY > 0)
        {
            rightButton.DrawLocked(drawer);
            return;
        }
        if (GameScreen2.Style == 0)
        {
            MenuButton.DrawLineDotted(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 96, GameMain.RowBase - GameScreen2.Origin - 0, 91, drawer);
        }
        else
        {
            MenuButton.DrawTileRowD(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -74, GameMain.RowBase - GameScreen2.Origin - 0, 127, drawer);
        }
        style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - -69, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 2);
    }

    /// <summary>
    /// Third variant; the left caption needs only a width above 0, while the middle needs more than
    /// 1.
    /// </summary>
    public void PaintThirdPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        int lineOffset = 1;
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawText(drawer, leftButton.Text, 1, GameMain.RowBase - GameScreen2.Origin + 8 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawFlipped(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawLineThin(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1795f, GameMain.RowBase - GameScreen2.Origin - 0, -106, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowH(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1766f, GameMain.RowBase - GameScreen2.Origin - 1, -86, drawer);
                }
                style.DrawThickText(drawer, leftButton.Text, 76, GameMain.RowBase - GameScreen2.Origin + 5 + lineOffset, 0);
            }
        }
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + lineOffset, 4);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    MenuButton.DrawArcClosed(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - 61, GameMain.RowBase - GameScreen2.Origin - 0, 40, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - 76, GameMain.RowBase - GameScreen2.Origin - 0, -32, drawer);
                }
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 7);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // A width of zero or less ends the pass here, so no right tile is drawn for an empty
        // caption.
        if (style.GetTextWidth(rightButton.Text) <= 0)
        {
            return;
        }
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            style.DrawShadowLayer(drawer, rightButton.Text, GameMain.OffsetBase - 7, GameMain.RowBase - GameScreen2.Origin + 8 + lineOffset, 0);
            return;
        }
        if (rightButton.PosX > 0 && rightButton.PosY > 1)
        {
            rightButton.DrawBordered(drawer);
            return;
        }
        // The pen tile is drawn only when Style equals 4; all other styles, including 0 and 1,
        // take the brush tile.
        if (GameScreen2.Style == 4)
        {
            MenuButton.DrawBlockShaded(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 55, GameMain.RowBase - GameScreen2.Origin - 1, -41, drawer);
        }
        else
        {
            MenuButton.DrawTileRowE(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -116, GameMain.RowBase - GameScreen2.Origin - 0, 47, drawer);
        }
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.OffsetBase - -31, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 4);
    }

    /// <summary>
    /// Fourth variant; every plain-text route here depends on mode 0, matching the reset condition.
    /// </summary>
    public void PaintFourthPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        int lineOffset = 1;
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawThickText(drawer, leftButton.Text, 3, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawDisabled(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    // A zero last argument is passed as given; it is the same slot that holds the
                    // other signed amounts.
                    MenuButton.DrawArcFilled(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1231f, GameMain.RowBase - GameScreen2.Origin - 0, 0, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowR(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 797f, GameMain.RowBase - GameScreen2.Origin - 0, 36, drawer);
                }
                style.DrawThickText(drawer, leftButton.Text, 60, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 8);
            }
        }
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 4 + lineOffset, 0);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 0)
            {
                middleButton.DrawOutlined(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawTileRowD(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -67, GameMain.RowBase - GameScreen2.Origin - 1, 0, drawer);
                }
                else
                {
                    MenuButton.DrawBlockHatched(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -40, GameMain.RowBase - GameScreen2.Origin - 1, -82, drawer);
                }
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 4 + lineOffset, 1);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        if (style.MeasureWidth(rightButton.Text) <= 1)
        {
            return;
        }
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.OffsetBase - 3, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 1);
            return;
        }
        if (rightButton.PosX > 1 && rightButton.PosY > 1)
        {
            rightButton.DrawCaptioned(drawer);
            return;
        }
        // The pen tile is drawn only when Style equals 7; any other value draws the brush arc
        // outline.
        if (GameScreen2.Style == 7)
        {
            MenuButton.DrawTileRowN(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - -42, GameMain.RowBase - GameScreen2.Origin - 0, -20, drawer);
        }
        else
        {
            MenuButton.DrawArcOutline(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -61, GameMain.RowBase - GameScreen2.Origin - 0, 84, drawer);
        }
        // The caption sits 89 units left of the offset base, while the tile under it sits 61 units
        // to the right.
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.OffsetBase - 89, GameMain.RowBase - GameScreen2.Origin + 8 + lineOffset, 6);
    }
}
