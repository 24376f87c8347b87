public class BlockRenderer
{
    /// <summary>
    /// Draws up to three buttons in a fixed order: left, then middle, then right. A null button, or
    /// one whose label measures too narrow, is skipped and draws nothing. Each shown button takes
    /// one of three paths. When the game is not disabled and the drawer mode matches, only the
    /// label is drawn. Otherwise, a button with a position draws itself in its own state style.
    /// Otherwise, a background picked by GameScreen2.Style is drawn, then the label over it.
    /// </summary>
    public void DrawCommandButtons(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        // The state is reset only in mode 0 and only while the game is not disabled, so in every
        // other case the buttons draw over whatever state the screen already holds.
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        // lineOffset is 0 here, so every label row is simply RowBase - Origin plus the fixed step.
        int lineOffset = 0;
        // A label must measure wider than 1, so an empty or one-pixel label draws no button at
        // all.
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                // Label row example: with RowBase 400 and Origin 20, this is 400 - 20 + 3 + 0 =
                // 383.
                style.DrawThickText(drawer, leftButton.Text, 5, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 0);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                leftButton.DrawFocused(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    // The left background uses a fixed x, not ColumnBase or OffsetBase, so it does
                    // not move when those bases change.
                    MenuButton.DrawBlockOutline(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1191f, GameMain.RowBase - GameScreen2.Origin - 1, 117, drawer);
                }
                else
                {
                    // Subtracting 0 keeps this background on the label's base row, while the other
                    // background sits one row higher.
                    MenuButton.DrawBlockShaded(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1035f, GameMain.RowBase - GameScreen2.Origin - 0, 92, drawer);
                }
                style.DrawText(drawer, leftButton.Text, 32, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 5);
            }
        }
        if (middleButton != null && style.GetTextWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 0);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 1)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    // Subtracting a negative constant shifts right: with ColumnBase 300 this x is
                    // 300 + 84 = 384.
                    MenuButton.DrawTileRowR(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -84, GameMain.RowBase - GameScreen2.Origin - 1, -5, drawer);
                }
                else
                {
                    MenuButton.DrawBlockSolid(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -69, GameMain.RowBase - GameScreen2.Origin - 1, -103, drawer);
                }
                style.DrawThickText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 1);
            }
        }
        // The right button uses early returns instead of a wrapping condition, so nothing in this
        // method may be placed after its checks.
        if (rightButton == null)
        {
            return;
        }
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        if (!GameMain.Disabled && UiDrawer.Mode == 1)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.OffsetBase - 4, GameMain.RowBase - GameScreen2.Origin + 0 + lineOffset, 1);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawBordered(drawer);
        }
        else
        {
            if (GameScreen2.Style == 1)
            {
                MenuButton.DrawBlockHatched(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 15, GameMain.RowBase - GameScreen2.Origin - 0, -113, drawer);
            }
            else
            {
                MenuButton.DrawTileRowA(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -51, GameMain.RowBase - GameScreen2.Origin - 1, -72, drawer);
            }
            style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - -65, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 6);
        }
    }

    public void DrawCommandButtonsAlt(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        // Same gate as the first method: the reset runs only in mode 0 with the game enabled.
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        int lineOffset = 0;
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawText(drawer, leftButton.Text, 8, GameMain.RowBase - GameScreen2.Origin + 4 + lineOffset, 1);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawClosed(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawLineSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 931f, GameMain.RowBase - GameScreen2.Origin - 0, -31, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 645f, GameMain.RowBase - GameScreen2.Origin - 0, 77, drawer);
                }
                style.DrawShadowLayer(drawer, leftButton.Text, -32, GameMain.RowBase - GameScreen2.Origin + 0 + lineOffset, 4);
            }
        }
        // The middle button accepts any width above 0, while the right button below still needs
        // more than 1.
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 0)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + lineOffset, 8);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                middleButton.DrawActive(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    MenuButton.DrawTileRowN(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -86, GameMain.RowBase - GameScreen2.Origin - 0, -53, drawer);
                }
                else
                {
                    MenuButton.DrawArcClosed(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - 53, GameMain.RowBase - GameScreen2.Origin - 0, 12, drawer);
                }
                style.DrawText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 2);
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
            style.DrawShadowLayer(drawer, rightButton.Text, GameMain.OffsetBase - 0, GameMain.RowBase - GameScreen2.Origin + 0 + lineOffset, 1);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawGhosted(drawer);
        }
        else
        {
            // Only Style 5 selects the pen background for this right button; every other style
            // uses the brush one.
            if (GameScreen2.Style == 5)
            {
                MenuButton.DrawLineSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 4, GameMain.RowBase - GameScreen2.Origin - 1, -4, drawer);
            }
            else
            {
                MenuButton.DrawLineWide(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -99, GameMain.RowBase - GameScreen2.Origin - 0, 115, drawer);
            }
            style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - 67, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 7);
        }
    }

    public void DrawCommandButtonsOffset(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        // lineOffset is 1 here, so every label in this method sits one row lower than in the other
        // methods. For example, 400 - 20 + 2 + 1 = 383.
        int lineOffset = 1;
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.RowBase - GameScreen2.Origin + 2 + lineOffset, 0);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                leftButton.DrawGlowing(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawTileRowE(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1266f, GameMain.RowBase - GameScreen2.Origin - 0, 24, drawer);
                }
                else
                {
                    MenuButton.DrawLineDashed(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 11f, GameMain.RowBase - GameScreen2.Origin - 1, 39, drawer);
                }
                style.DrawShadowLayer(drawer, leftButton.Text, -117, GameMain.RowBase - GameScreen2.Origin + 5 + lineOffset, 2);
            }
        }
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 1)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 3);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 0)
            {
                middleButton.DrawGlowing(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    MenuButton.DrawTileRowD(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - 91, GameMain.RowBase - GameScreen2.Origin - 0, 23, drawer);
                }
                else
                {
                    MenuButton.DrawBlockOutline(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - 38, GameMain.RowBase - GameScreen2.Origin - 1, 6, drawer);
                }
                style.DrawThickText(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 4);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // The right label is measured with MeasureLineWidth and rejected at 0 or below, unlike the
        // left label's check of more than 1.
        if (style.MeasureLineWidth(rightButton.Text) <= 0)
        {
            return;
        }
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.OffsetBase - 1, GameMain.RowBase - GameScreen2.Origin + 7 + lineOffset, 0);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawClosed(drawer);
        }
        else
        {
            // Only Style 7 selects the pen background here.
            if (GameScreen2.Style == 7)
            {
                MenuButton.DrawLineDotted(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 12, GameMain.RowBase - GameScreen2.Origin - 0, -24, drawer);
            }
            else
            {
                MenuButton.DrawArcFilled(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - 21, GameMain.RowBase - GameScreen2.Origin - 1, -98, drawer);
            }
            style.DrawThickText(drawer, rightButton.Text, GameMain.OffsetBase - -128, GameMain.RowBase - GameScreen2.Origin + 3 + lineOffset, 7);
        }
    }

    public void DrawCommandButtonsLate(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        // Unlike the other three methods, the reset here happens in mode 1. Mode 0 therefore draws
        // without a reset.
        if (!GameMain.Disabled && UiDrawer.Mode == 1)
        {
            GameScreen2.ResetState(drawer);
        }
        TextStyle style = TextStyle.Instance;
        int lineOffset = 0;
        // Both the left and middle buttons here are kept when the line width is above 0.
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 1)
            {
                style.DrawShadowLayer(drawer, leftButton.Text, 0, GameMain.RowBase - GameScreen2.Origin + 6 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawDisabled(drawer);
            }
            else
            {
                if (GameScreen2.Style == 0)
                {
                    MenuButton.DrawTileRowR(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 426f, GameMain.RowBase - GameScreen2.Origin - 0, -95, drawer);
                }
                else
                {
                    MenuButton.DrawBlockHatched(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 196f, GameMain.RowBase - GameScreen2.Origin - 1, 33, drawer);
                }
                style.DrawShadowLayer(drawer, leftButton.Text, 96, GameMain.RowBase - GameScreen2.Origin + 0 + lineOffset, 2);
            }
        }
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 0)
        {
            if (!GameMain.Disabled && UiDrawer.Mode == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 8 + lineOffset, 3);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                middleButton.DrawShadowed(drawer);
            }
            else
            {
                if (GameScreen2.Style == 1)
                {
                    MenuButton.DrawArcClosed(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -27, GameMain.RowBase - GameScreen2.Origin - 1, 12, drawer);
                }
                else
                {
                    MenuButton.DrawLineThin(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - 87, GameMain.RowBase - GameScreen2.Origin - 1, 6, drawer);
                }
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 4 + lineOffset, 2);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        // Each right-button path returns on its own, so the background and label code below runs
        // only when neither check above took effect.
        if (!GameMain.Disabled && UiDrawer.Mode == 0)
        {
            style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - 7, GameMain.RowBase - GameScreen2.Origin + 1 + lineOffset, 1);
            return;
        }
        if (rightButton.PosX > 0 && rightButton.PosY > 1)
        {
            rightButton.DrawHighlighted(drawer);
            return;
        }
        // Only Style 2 selects the pen tile row; all other styles draw the brush arc.
        if (GameScreen2.Style == 2)
        {
            MenuButton.DrawTileRowH(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - -98, GameMain.RowBase - GameScreen2.Origin - 1, 66, drawer);
        }
        else
        {
            MenuButton.DrawArcClosed(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -86, GameMain.RowBase - GameScreen2.Origin - 1, 122, drawer);
        }
        // The label x is OffsetBase minus 103. For example, OffsetBase 600 gives x 497, to the
        // left of the arc at 600 + 86 = 686.
        style.DrawText(drawer, rightButton.Text, GameMain.OffsetBase - 103, GameMain.RowBase - GameScreen2.Origin + 6 + lineOffset, 5);
    }
}
