public partial class BlockRenderer
{
    /// <summary>
    /// Draws up to three buttons in a fixed order: left, then middle, then right. A null button, or
    /// one whose label measures too narrow, is skipped and draws nothing. Each shown button takes
    /// one of three paths. When the game is not disabled and the drawer mode matches, only the
    /// label is drawn. Otherwise, a button with a position draws itself in its own state style.
    /// Otherwise, a background picked by GameScreen2.HoveredButtonIndex is drawn, then the label over it.
    /// </summary>
    public void DrawCommandButtons(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        // The command bar is drawn first so that anything drawn after it lands on top. It appears
        // only when IsCompactLayout is false and ScaleFactor is exactly 0, so a ScaleFactor of 1
        // or any other value skips the bar.
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        // One text style both measures and draws all three labels, so each width check uses the
        // same style that later renders the text.
        TextStyle style = TextStyle.PaletteStyle5;
        // lineOffset is added to every label's y in this method, and at 0 it shifts nothing. For
        // example, with ScreenHeight 240 and ButtonHeight 20, the left label on the first path
        // lands at 240 - 20 + 3 + 0 = 223.
        int lineOffset = 0;
        // The null check runs before the measurement, so a null button's Text is never read. A
        // label that measures 0 or 1 is treated as empty and skipped.
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            // This path needs ScaleFactor 1, while the command bar needs ScaleFactor 0, so
            // whenever this text-only path is taken, no bar was drawn behind it.
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawThickText(drawer, leftButton.Text, 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 0);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                // This call is reached when the first path fails and the button has PosX above 0
                // and PosY above 1. A button at PosY 1 or less falls through to the tiled
                // background instead.
                leftButton.DrawFocused(drawer);
            }
            else
            {
                // A HoveredButtonIndex of 0 selects the secondary tile images for the left button.
                // Any other value draws the primary images.
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    // The tile row is placed one pixel above the strip's top edge, at ScreenHeight
                    // - ButtonHeight - 1, and it is drawn before the label so the text ends up
                    // above it.
                    MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1191f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 117, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1035f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 92, drawer);
                }
                // The label's x is a fixed 32, and its y does not depend on where the tile row was
                // placed.
                style.DrawText(drawer, leftButton.Text, 32, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 5);
            }
        }
        // The middle button is tested on its own, so a skipped left button does not stop it from
        // drawing.
        if (middleButton != null && style.GetTextWidth(middleButton.Text) > 1)
        {
            // This test uses ScaleFactor 0, the value that draws the command bar, while the left
            // and right tests use 1. At ScaleFactor 0 the middle label is drawn on the bar, and
            // the left and right buttons take their other paths.
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 0);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 1)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    // Subtracting a negative adds it, so HalfWidth - -84 is HalfWidth + 84. With
                    // HalfWidth 160 the row starts at x 244.
                    MenuButton.DrawTileRowR(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -84, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -5, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -69, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -103, drawer);
                }
                // The label is centred on the same HalfWidth column whichever tile row was drawn
                // beneath it.
                style.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 1);
            }
        }
        // Returning here has the same effect as skipping the right button, because nothing else is
        // drawn after it.
        if (rightButton == null)
        {
            return;
        }
        // A right label measuring 0 or 1 ends the method, using the same cut as the left and
        // middle buttons.
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        // This uses the same gate as the left button: not compact, and ScaleFactor 1.
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
        {
            // The label sits near the right edge; for example, ScreenWidth 320 gives x 316.
            style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 1);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            // Here PosY only has to exceed 0, whereas the left and middle buttons need it above 1.
            // A right button at PosY 1 therefore draws itself.
            rightButton.DrawBordered(drawer);
        }
        else
        {
            // The right background tests index 1, the same value the middle button tests, so index
            // 1 switches both the middle and right rows to the secondary images.
            if (GameScreen2.HoveredButtonIndex == 1)
            {
                MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 15, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -113, drawer);
            }
            else
            {
                // ScreenWidth - -51 is ScreenWidth + 51.
                MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -51, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -72, drawer);
            }
            // ScreenWidth - -65 is ScreenWidth + 65; for example, a width of 320 puts the label at
            // x 385.
            style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - -65, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 6);
        }
    }

    /// <summary>
    /// This method has the same three-stage shape as DrawCommandButtons but different thresholds,
    /// draw calls and coordinates. A positioned left or middle button needs PosX and PosY both
    /// above 1, and the middle label only needs a width above 0.
    /// </summary>
    public void DrawCommandButtonsAlt(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 0;
        // The left label is measured with GetTextWidth, so widths of 0 and 1 are both skipped.
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawText(drawer, leftButton.Text, 8, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 1);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                // DrawClosed needs PosX above 1 here, so a left button at PosX 1 gets the tiled
                // background.
                leftButton.DrawClosed(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    // Both the hovered and unhovered left rows use DrawTileRowD; only the image
                    // set, the x and the last argument change.
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 931f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -31, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 645f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 77, drawer);
                }
                // The label is drawn at a negative x of -32.
                style.DrawShadowLayer(drawer, leftButton.Text, -32, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 4);
            }
        }
        // The middle label is measured with MeasureWidth and needs only a width above 0, so a
        // width-1 label is drawn here while the same width would skip the left button.
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 0)
        {
            // Unlike DrawCommandButtons, the middle gate here is ScaleFactor 1, matching the left
            // gate rather than the bar's 0.
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 8);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                middleButton.DrawActive(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    // The hovered row starts at HalfWidth + 86 and the unhovered row at HalfWidth
                    // - 53. With HalfWidth 160 these are 246 and 107.
                    MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -86, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -53, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 53, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 12, drawer);
                }
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 2);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // MeasureWidth of 1 or less ends the method, a stricter cut than the middle button's.
        if (style.MeasureWidth(rightButton.Text) <= 1)
        {
            return;
        }
        // The right gate here is ScaleFactor 0, the same value that drew the bar.
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            style.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 1);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawGhosted(drawer);
        }
        else
        {
            // The right background switches to the secondary images only at HoveredButtonIndex 5.
            if (GameScreen2.HoveredButtonIndex == 5)
            {
                MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -4, drawer);
            }
            else
            {
                MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -99, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 115, drawer);
            }
            style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 67, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 7);
        }
    }

    /// <summary>
    /// This method has the same three-stage shape again. lineOffset is 1 here, which moves every
    /// label down one pixel relative to its constant.
    /// </summary>
    public void DrawCommandButtonsOffset(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        // For example, the left text-only label lands at 240 - 20 + 2 + 1 = 223 with ScreenHeight
        // 240 and ButtonHeight 20.
        int lineOffset = 1;
        if (leftButton != null && style.GetTextWidth(leftButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 0);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                leftButton.DrawGlowing(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    // The left background is placed at fixed x values, 1266 when hovered and 11
                    // otherwise.
                    MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1266f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 24, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 11f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 39, drawer);
                }
                style.DrawShadowLayer(drawer, leftButton.Text, -117, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 2);
            }
        }
        // The middle label uses MeasureWidth with a threshold above 1, so a width-1 label is
        // skipped.
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 1)
        {
            // The middle gate uses ScaleFactor 0, while the left uses 1.
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 3);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 0)
            {
                // Left and middle both call DrawGlowing, but the middle button needs only PosY
                // above 0.
                middleButton.DrawGlowing(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 91, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 23, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 6, drawer);
                }
                style.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 4);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // MeasureLineWidth has to reach 0 or less to stop here, so a width-1 right label still
        // draws.
        if (style.MeasureLineWidth(rightButton.Text) <= 0)
        {
            return;
        }
        // The right gate here is ScaleFactor 0.
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 1, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 0);
        }
        else if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawClosed(drawer);
        }
        else
        {
            // The right background switches to the secondary images only at HoveredButtonIndex 7.
            if (GameScreen2.HoveredButtonIndex == 7)
            {
                MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 12, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -24, drawer);
            }
            else
            {
                MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 21, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -98, drawer);
            }
            // ScreenWidth - -128 places the label 128 to the right of ScreenWidth.
            style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - -128, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 7);
        }
    }

    /// <summary>
    /// This is the only method whose bar is gated on ScaleFactor 1. At that value, the left label's
    /// text-only path draws on the bar. At ScaleFactor 0 no bar is drawn, while the middle and
    /// right buttons take their text-only paths.
    /// </summary>
    public void DrawCommandButtonsLate(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 0;
        // MeasureLineWidth above 0 is enough for the left and middle labels, so only a zero-width
        // label is skipped.
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                // The text-only left label starts at x 0, six pixels below the strip's top edge.
                style.DrawShadowLayer(drawer, leftButton.Text, 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                // DrawDisabled needs PosX and PosY both above 1.
                leftButton.DrawDisabled(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    MenuButton.DrawTileRowR(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 426f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -95, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 196f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 33, drawer);
                }
                style.DrawShadowLayer(drawer, leftButton.Text, 96, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 2);
            }
        }
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 0)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 3);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                // DrawShadowed is used for a positioned middle button, under the same PosX-above-1
                // and PosY-above-1 rule as the left.
                middleButton.DrawShadowed(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -27, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 12, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 87, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 6, drawer);
                }
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 2);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // The right button switches back to GetTextWidth with a threshold above 1, unlike the left
        // and middle here.
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        // Each right-button path returns at its end, so exactly one of the three runs, just as in
        // an if/else chain.
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 1);
            return;
        }
        // A positioned right button here needs PosY above 1 but only PosX above 0.
        if (rightButton.PosX > 0 && rightButton.PosY > 1)
        {
            rightButton.DrawHighlighted(drawer);
            return;
        }
        // The right background switches at index 2, a value the left (0) and middle (1) do not
        // test. Each button's row therefore reacts only to its own index.
        if (GameScreen2.HoveredButtonIndex == 2)
        {
            MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -98, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 66, drawer);
        }
        else
        {
            MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -86, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 122, drawer);
        }
        // The label is drawn last, so it sits above whichever tile row was chosen, at x
        // ScreenWidth - 103.
        style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 103, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 5);
    }
}
