/*
 * Draws a row of up to three menu buttons along the bottom of the screen, in four variants that
 * share one pattern but differ in scale tests, offsets, tile routines and label styles. Each
 * method may first draw the command bar, then handles the left, middle and right buttons in that
 * order. A button is skipped if it is null or its text measures at or below a width threshold of 0
 * or 1. Otherwise, with compact layout off and UiDrawer.ScaleFactor at the value that branch
 * tests, only the label is drawn. Failing that, a button whose PosX and PosY pass their thresholds
 * draws itself; if not, a three-piece tile row comes from GameScreen2's secondary pieces when
 * HoveredButtonIndex matches the slot, or its primary pieces otherwise, and the label is drawn
 * after it.
 */
using UnityEngine;

public partial class BlockRenderer
{
	/// <summary>
	/// Draws the left, middle and right buttons in that order, each on its own. A null button, or
	/// one whose text measures too narrow, is skipped without affecting the others. When
	/// GameMain.IsCompactLayout is set, the mode branches never run, so each button falls through to the
	/// positioned or tiled path.
	/// </summary>
	public void RenderLayerZero(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The bar is drawn only at ScaleFactor 0, while every label-only branch below tests 1.
		// With compact layout off, 1 gives bare labels and no bar, and 0 gives the bar plus the
		// self-drawn or tiled buttons. Any other value gives no bar and the self-drawn or tiled
		// paths.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		// All three width checks and label draws use this one style, so they share its metrics.
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// Added to every label's y but never to a tile row's y; it is 0 in this layer and 0 or 1
		// in the others.
		int yOffset = 0;
		// A label measuring 0 or less skips the left button entirely, tiles included.
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// Only the label is drawn, at x 8; with a screen height of 480 and a button height
				// of 40, its y is 480 - 40 + 5 + 0 = 445.
				textStyle.DrawThickText(drawer, leftButton.Text, 8, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				// Both coordinates must be above 0 for the button to draw itself; a button at x 0
				// goes to the tiled path.
				leftButton.DrawSelected(drawer);
			}
			else
			{
				// Hover index 0 marks the left slot. Its secondary row sits one pixel above the
				// primary one, so with the numbers above the row is at y 439 instead of 440.
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 0:
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1859f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 125, drawer);
					break;
				default:
					MenuButton.DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 658f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 62, drawer);
					break;
				}
				// The label is drawn after the tile row in both hover cases; its x of -7 is passed
				// unchanged.
				textStyle.DrawThickText(drawer, leftButton.Text, -7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 4);
			}
		}
		// The middle button uses MeasureLineWidth with a threshold above 1, so a label measuring
		// exactly 1 is skipped here although it would pass the left check.
		if (middleButton != null && textStyle.MeasureLineWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// The label is anchored at GameMain.HalfWidth, the same x used by the tiled-path
				// label for this slot.
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 7);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 0)
			{
				// PosX must exceed 1 here, so a middle button at (1, 5) still goes to the tiled
				// path.
				middleButton.DrawActive(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				// The middle slot treats hover index 1 as its own. It draws the secondary row 93
				// left of HalfWidth; any other index gives the primary row at HalfWidth - 44.
				case 1:
					MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 93, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -88, drawer);
					break;
				default:
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 44, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 125, drawer);
					break;
				}
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 8);
			}
		}
		// From here the right button is handled with early returns, which only works because it is
		// the method's last step.
		if (rightButton == null)
		{
			return;
		}
		// A width of 0 or less ends the method, the inverse of the left button's > 0 test.
		if (textStyle.MeasureWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			// ScreenWidth - 0 anchors this label at the right edge itself.
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 1);
			return;
		}
		// For the right button PosY must exceed 1, unlike the left button's > 0.
		if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			rightButton.DrawActive(drawer);
			return;
		}
		switch (GameScreen2.HoveredButtonIndex)
		{
		// Hover index 1 also selects the secondary row for the right slot, so when it is 1 the
		// middle and right slots both show secondary pieces.
		case 1:
			MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 95, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 118, drawer);
			break;
		default:
			MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 51, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 57, drawer);
			break;
		}
		// Subtracting -49 adds 49, so on an 800-wide screen the label x is 849.
		textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - -49, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 5);
	}

	/// <summary>
	/// Same flow as RenderLayerZero, with yOffset 1, its own offsets and draw calls, and a
	/// different mix of ScaleFactor tests per button.
	/// </summary>
	public void RenderLayerOne(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The bar needs ScaleFactor 0, as do the left and right label-only branches, while the
		// middle tests 1. So at 0, with compact layout off, the bar is drawn, left and right show
		// bare labels, and the middle takes the self-drawn or tiled path.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int yOffset = 1;
		// GetTextWidth must exceed 1 here, whereas the right button below checks MeasureWidth
		// against 0.
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				// With yOffset 1, a screen height of 480 and a button height of 40, this label
				// sits at y 480 - 40 + 4 + 1 = 445.
				textStyle.DrawThickText(drawer, leftButton.Text, 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 0);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 0)
			{
				// In this layer the left button needs PosX above 1, where layer zero needed only
				// above 0.
				leftButton.DrawGhosted(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 0:
					MenuButton.DrawTileRowR(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1174f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 76, drawer);
					break;
				default:
					MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 669f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -36, drawer);
					break;
				}
				textStyle.DrawThickText(drawer, leftButton.Text, 84, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 2);
			}
		}
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 7);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawSelected(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 1:
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 104, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 69, drawer);
					break;
				default:
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 82, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 89, drawer);
					break;
				}
				textStyle.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 0);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.MeasureWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + yOffset, 0);
			return;
		}
		if (rightButton.PosX > 1 && rightButton.PosY > 1)
		{
			rightButton.DrawRaised(drawer);
			return;
		}
		switch (GameScreen2.HoveredButtonIndex)
		{
		case 1:
			MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 74, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 21, drawer);
			break;
		default:
			MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 69, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 94, drawer);
			break;
		}
		textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 75, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 5);
	}

	/// <summary>
	/// Draws the command bar at ScaleFactor 1 rather than 0. The left button takes its label-only
	/// branch at 0, while the middle and right buttons test 1.
	/// </summary>
	public void RenderLayerTwo(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int yOffset = 1;
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				// At ScaleFactor 0 the left label is drawn with DrawShadowLayer at x 4, and no bar
				// is drawn, since the bar needs 1.
				textStyle.DrawShadowLayer(drawer, leftButton.Text, 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				leftButton.DrawGhosted(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 0:
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 383f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -82, drawer);
					break;
				default:
					MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1555f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 82, drawer);
					break;
				}
				// The label x of -99 is passed unchanged; the tile row before it starts at 383 or
				// 1555, depending on hover.
				textStyle.DrawText(drawer, leftButton.Text, -99, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 3);
			}
		}
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 2);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawRaised(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 1:
					// HalfWidth - -108 puts the secondary row 108 right of centre, for example at
					// 508 when HalfWidth is 400.
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -108, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 107, drawer);
					break;
				default:
					MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 14, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -67, drawer);
					break;
				}
				textStyle.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 8);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The method returns when the width is 1 or less, the inverse of the > 1 test used for the
		// middle button.
		if (textStyle.GetTextWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 0);
			return;
		}
		if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			rightButton.DrawSelectedOutline(drawer);
			return;
		}
		switch (GameScreen2.HoveredButtonIndex)
		{
		// In this layer the right slot takes the secondary row on hover index 0, the same index
		// the left slot uses.
		case 0:
			MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -9, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 40, drawer);
			break;
		default:
			MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -63, drawer);
			break;
		}
		// ScreenWidth - -126 places the label 126 beyond the screen width.
		textStyle.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - -126, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 8);
	}

	/// <summary>
	/// Same flow as the other layers; the right button ends with a switch whose default is listed
	/// before its single case.
	/// </summary>
	public void RenderLayerThree(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int yOffset = 0;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawText(drawer, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawCaptioned(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 0:
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1862f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -9, drawer);
					break;
				default:
					MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 267f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -111, drawer);
					break;
				}
				textStyle.DrawText(drawer, leftButton.Text, -35, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + yOffset, 1);
			}
		}
		// The middle button uses MeasureWidth here with the > 1 threshold, while the left and
		// right buttons use GetTextWidth.
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 3);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawFlipped(drawer);
			}
			else
			{
				switch (GameScreen2.HoveredButtonIndex)
				{
				case 1:
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -30, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 101, drawer);
					break;
				default:
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -62, drawer);
					break;
				}
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 5);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.GetTextWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 1);
			return;
		}
		if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			rightButton.DrawCaptioned(drawer);
			return;
		}
		// Only hover index 4 picks the secondary pieces for the right slot; every other index, 0
		// and 1 included, gets the primary pieces. Both rows go through DrawTileRowA at y
		// ScreenHeight - ButtonHeight - 1.
		switch (GameScreen2.HoveredButtonIndex)
		{
		default:
			MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -121, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -124, drawer);
			break;
		case 4:
			MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -15, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 111, drawer);
			break;
		}
		// The label is drawn after either row, with x 67 beyond the screen width.
		textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - -67, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 5);
	}
}
