/*
 * Paints a three-button command bar along the bottom of the screen, in four variant passes that
 * share one shape but differ in draw calls, offsets and thresholds. Each pass may first draw the
 * bar background via GameScreen2.DrawCommandBar, then handles the left, middle and right
 * MenuButton in that order, skipping any that is null or whose label measures too narrow. For each
 * shown button it picks one of three renderings: bare text when the layout is not compact and
 * UiDrawer.ScaleFactor matches that branch's test, the button's own draw method when it has a
 * positive position, or a three-piece tile row followed by its label. The tile row uses the
 * secondary left, mid and right pieces when GameScreen2.HoveredButtonIndex equals the index that
 * slot compares against, and the primary pieces otherwise. Positions are read from static GameMain
 * and GameScreen2 values at call time, and the passes keep no state of their own.
 */
using UnityEngine;

public partial class BlockRenderer
{
    /// <summary>
    /// The background is drawn only when the layout is not compact and ScaleFactor is 1, while the
    /// left and middle bare-text branches test for ScaleFactor 0, so at scale 1 the background and
    /// the right button's bare text appear together but the left and middle labels fall through to
    /// the position or tile-row branches.
    /// </summary>
    public void PaintFirstPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        // Every label in this pass uses PaletteStyle5, and lineOffset adds 1 to every label's y so
        // all three labels shift together.
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 1;
        // The left button is skipped when null or when MeasureWidth of its text is 0 or less; the
        // null test comes first, so Text is never read from a null button.
        if (leftButton != null && style.MeasureWidth(leftButton.Text) > 0)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                // Bare text sits 6 pixels from the left edge; y is ScreenHeight - ButtonHeight + 2
                // + 1, so with a 320-pixel screen and a 20-pixel button it lands at 303.
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 1);
            }
            else if (leftButton.PosX > 0 && leftButton.PosY > 1)
            {
                // The button draws itself only when PosX is positive and PosY is above 1; a button
                // at zero on either axis falls through to the tile row.
                leftButton.DrawClosed(drawer);
            }
            else
            {
                // The secondary tile pieces are used only when HoveredButtonIndex is 0, the index
                // this pass checks for the left slot.
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 145f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -85, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1922f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -27, drawer);
                }
                // The label is drawn after the tile row so it is painted on top of it; its x of
                // -121 is fixed and does not follow the screen width.
                style.DrawText(drawer, leftButton.Text, -121, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 2);
            }
        }
        // The middle button uses GetTextWidth with a threshold above 1, so a label measuring
        // exactly 1 is skipped here even though the left slot's test would accept it.
        if (middleButton != null && style.GetTextWidth(middleButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                // Centred slots use GameMain.HalfWidth for x; with the same 320 and 20 sizes, y is
                // 320 - 20 + 8 + 1 = 309.
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 1);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 0)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    // Subtracting -28 adds it, so with HalfWidth 160 the tile row starts at x 188.
                    MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -28, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -102, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -33, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 94, drawer);
                }
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 1);
            }
        }
        // From here the right button uses early returns instead of nesting, since nothing is drawn
        // after it.
        if (rightButton == null)
        {
            return;
        }
        if (style.GetTextWidth(rightButton.Text) <= 1)
        {
            return;
        }
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
        {
            // The right label's x counts back from ScreenWidth, placing it 7 pixels in from the
            // right edge.
            style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 0);
            return;
        }
        if (rightButton.PosX > 0 && rightButton.PosY > 0)
        {
            rightButton.DrawInset(drawer);
            return;
        }
        // This pass compares the right slot against index 1, the same index as the middle slot, so
        // both switch to secondary tiles on the same value.
        if (GameScreen2.HoveredButtonIndex == 1)
        {
            MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 68, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 7, drawer);
        }
        else
        {
            // Subtracting -106 gives ScreenWidth + 106, so this row's x lies beyond ScreenWidth
            // while the label below is placed at ScreenWidth - 108.
            MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -106, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 36, drawer);
        }
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - 108, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 6);
    }

    /// <summary>
    /// Follows the same slot order as PaintFirstPass, but the background is drawn at ScaleFactor 0
    /// and each bare-text branch tests for 1, and buttons with a position draw themselves with
    /// DrawShadowed, DrawOutlined and DrawLocked respectively.
    /// </summary>
    public void PaintSecondPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 1;
        // Left and middle use MeasureLineWidth above 1 while the right slot uses MeasureWidth, so
        // the same text could pass one slot's test and fail another's if the two measures return
        // different widths.
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawThickText(drawer, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 1);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 0)
            {
                leftButton.DrawShadowed(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    // The left slot's tile rows in this pass take fixed x values, 1625 and 1529,
                    // rather than values derived from screen size.
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1625f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 44, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1529f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -15, drawer);
                }
                style.DrawText(drawer, leftButton.Text, -13, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 7);
            }
        }
        // A null middle button or one whose label measures 1 or less is skipped, and drawing moves
        // on to the right slot.
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 7);
            }
            else if (middleButton.PosX > 0 && middleButton.PosY > 1)
            {
                middleButton.DrawOutlined(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    // The hovered middle row starts 112 pixels left of centre, while the primary
                    // row below starts 54 pixels right of it.
                    MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 112, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -126, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -54, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 78, drawer);
                }
                style.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 4);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        // A right label measuring 1 or less ends the pass with nothing drawn for that slot.
        if (style.MeasureWidth(rightButton.Text) <= 1)
        {
            return;
        }
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 1);
            return;
        }
        if (rightButton.PosX > 1 && rightButton.PosY > 0)
        {
            rightButton.DrawLocked(drawer);
            return;
        }
        // The right slot is compared against index 0, the value the left slot uses, and both
        // branches call DrawTileRowD, differing only in the piece set and offsets.
        if (GameScreen2.HoveredButtonIndex == 0)
        {
            MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 96, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 91, drawer);
        }
        else
        {
            MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -74, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 127, drawer);
        }
        // Subtracting -69 places the label x at ScreenWidth + 69.
        style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - -69, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 2);
    }

    /// <summary>
    /// Uses the same three-slot shape with its own offsets; the left and right slots accept any
    /// label wider than 0 while the middle needs more than 1, and the right slot's secondary tiles
    /// depend on HoveredButtonIndex being 4.
    /// </summary>
    public void PaintThirdPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 1;
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
            {
                // At ScaleFactor 1 the left bare text starts at x 1 and y ScreenHeight -
                // ButtonHeight + 9.
                style.DrawText(drawer, leftButton.Text, 1, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawFlipped(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1795f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -106, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1766f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -86, drawer);
                }
                style.DrawThickText(drawer, leftButton.Text, 76, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 0);
            }
        }
        if (middleButton != null && style.MeasureWidth(middleButton.Text) > 1)
        {
            // The middle bare-text branch tests ScaleFactor 0, unlike the left slot's test for 1
            // in this same pass.
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 4);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 1)
            {
                middleButton.DrawLocked(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 1)
                {
                    // Both middle branches call DrawTileRowD; only the piece set, the x (HalfWidth
                    // - 61 or HalfWidth - 76) and the last argument change with the hovered index.
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 61, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 40, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 76, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -32, drawer);
                }
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 7);
            }
        }
        if (rightButton == null)
        {
            return;
        }
        if (style.GetTextWidth(rightButton.Text) <= 0)
        {
            return;
        }
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            style.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 0);
            return;
        }
        // The right button draws itself with DrawBordered only when PosX is positive and PosY is
        // above 1.
        if (rightButton.PosX > 0 && rightButton.PosY > 1)
        {
            rightButton.DrawBordered(drawer);
            return;
        }
        if (GameScreen2.HoveredButtonIndex == 4)
        {
            MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 55, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -41, drawer);
        }
        else
        {
            MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -116, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 47, drawer);
        }
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - -31, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 4);
    }

    /// <summary>
    /// Draws the background and every bare-text branch under the same condition, a non-compact
    /// layout with ScaleFactor 0, so in that case all three slots become bare labels over the bar.
    /// </summary>
    public void PaintFourthPass(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
    {
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            GameScreen2.DrawCommandBar(drawer);
        }
        TextStyle style = TextStyle.PaletteStyle5;
        int lineOffset = 1;
        if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawThickText(drawer, leftButton.Text, 3, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 0);
            }
            else if (leftButton.PosX > 1 && leftButton.PosY > 1)
            {
                leftButton.DrawDisabled(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    // The left slot compares against index 0 and the middle slot below compares
                    // against the same 0, so that one value switches both slots to secondary
                    // tiles.
                    MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1231f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 0, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 797f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 36, drawer);
                }
                // The left label is drawn at x 60, after the tile row, so it sits on top of the
                // row's pieces.
                style.DrawThickText(drawer, leftButton.Text, 60, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 8);
            }
        }
        if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 1)
        {
            if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
            {
                style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 0);
            }
            else if (middleButton.PosX > 1 && middleButton.PosY > 0)
            {
                middleButton.DrawOutlined(drawer);
            }
            else
            {
                if (GameScreen2.HoveredButtonIndex == 0)
                {
                    MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -67, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 0, drawer);
                }
                else
                {
                    MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -40, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -82, drawer);
                }
                // The middle label's y is ScreenHeight - ButtonHeight + 4 + 1, which with the 320
                // and 20 sizes gives 305.
                style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 1);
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
        if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
        {
            style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 3, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 1);
            return;
        }
        if (rightButton.PosX > 1 && rightButton.PosY > 1)
        {
            rightButton.DrawCaptioned(drawer);
            return;
        }
        // The right slot switches to secondary tiles only when HoveredButtonIndex is 7.
        if (GameScreen2.HoveredButtonIndex == 7)
        {
            MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -42, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -20, drawer);
        }
        else
        {
            MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -61, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 84, drawer);
        }
        // The right label is drawn last, at ScreenWidth - 89, over whichever tile row was just
        // drawn.
        style.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - 89, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 6);
    }
}
