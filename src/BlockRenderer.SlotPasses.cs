/*
 * Draws up to three captioned buttons (left, middle, right) along the bottom of the screen, in
 * four variants that share one shape and differ only in tile-row helpers, draw styles, offsets and
 * hover indices. Each variant draws the command bar first when the layout is not compact and
 * UiDrawer.ScaleFactor is 0, then handles the slots in left, middle, right order. A slot is
 * skipped when its button is null or its measured text width is at or below a small threshold.
 * Otherwise it draws bare text, lets the button draw itself when it has a stored position, or
 * draws a three-piece tile row plus its caption. Every vertical position is measured up from
 * GameMain.ScreenHeight by GameScreen2.ButtonHeight, and the shared GameScreen2.HoveredButtonIndex
 * picks between secondary and primary tile pieces.
 */
using UnityEngine;

public partial class BlockRenderer
{
	/// <summary>
	/// Draws the first slot variant; it keeps no state of its own and reads layout, scale, hover
	/// and screen size from the static GameMain, UiDrawer and GameScreen2 members on every call.
	/// </summary>
	public void HandlePrimarySlots(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The command bar is drawn before any slot, so in a single call all slot drawing comes
		// after it.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// Added to the vertical position of every caption in this method; for example, with
		// ScreenHeight 720 and ButtonHeight 40, the left caption in the tile branch lands at 720 -
		// 40 + 5 + 1 = 686.
		int lineOffset = 1;
		// The null test comes first and && short-circuits, so Text is never read from a missing
		// button; text whose measured width is 0 or less draws nothing for this slot.
		if (leftButton != null && textStyle.MeasureLineWidth(leftButton.Text) > 0)
		{
			// This branch draws only the caption, with no tiles and no call into the button
			// itself.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawShadowLayer(drawer, leftButton.Text, 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				leftButton.DrawStacked(drawer);
			}
			else
			{
				// Index 0 marks the left slot as hovered here and swaps in the secondary tile
				// pieces; any other index uses the primary pieces.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// The x position is a fixed value, not derived from the screen width, unlike
					// the middle and right slots.
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1799f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 72, drawer);
				}
				else
				{
					MenuButton.DrawTileRowC(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1202f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -101, drawer);
				}
				// The caption is drawn after the tile row, so within this branch the text comes
				// last.
				textStyle.DrawThickText(drawer, leftButton.Text, -12, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 8);
			}
		}
		// The middle slot uses a stricter threshold than the left one, so a measured width of
		// exactly 1 skips it.
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				// Every vertical position subtracts GameScreen2.ButtonHeight from GameMain.ScreenHeight; for
				// example, with RowBase 700 and Origin 40, this caption sits at 700 - 40 + 0 + 1 =
				// 661.
				textStyle.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 8);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawOpen(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// Subtracting -115 places the row at HalfWidth + 115; with HalfWidth 640 that
					// is 755.
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -115, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -82, drawer);
				}
				else
				{
					MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 118, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -14, drawer);
				}
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 1);
			}
		}
		// The right slot uses early returns instead of a wrapping if. Because it is the last slot,
		// returning here only skips the right button.
		if (rightButton == null)
		{
			return;
		}
		// Zero or negative measured width ends the method without drawing the right button.
		if (textStyle.GetTextWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 8, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 1);
		}
		else if (rightButton.PosX > 1 && rightButton.PosY > 0)
		{
			rightButton.DrawGhosted(drawer);
		}
		else
		{
			// For the right slot, the hovered index compared against is 3, not 0.
			if (GameScreen2.HoveredButtonIndex == 3)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 78, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 20, drawer);
			}
			else
			{
				MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -113, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 18, drawer);
			}
			// Subtracting -55 puts the caption at ScreenWidth + 55; with ScreenWidth 1280 that is
			// x = 1335.
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - -55, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 6);
		}
	}

	/// <summary>
	/// Second slot variant with the same branch structure as HandlePrimarySlots, but with its own
	/// width-measuring calls, tile helpers, draw styles and offsets for each slot.
	/// </summary>
	public void HandleSecondarySlots(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int lineOffset = 1;
		// GetTextWidth is used for the left slot here, while the middle and right slots use
		// MeasureLineWidth.
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawText(drawer, leftButton.Text, 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawGhosted(drawer);
			}
			else
			{
				// Index 0 selects the secondary pieces; the tile row is drawn before the caption
				// at x -126.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1334f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 80, drawer);
				}
				else
				{
					MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1928f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -42, drawer);
				}
				textStyle.DrawText(drawer, leftButton.Text, -126, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 7);
			}
		}
		// Width must be positive; an empty or zero-width caption leaves the middle slot blank.
		if (middleButton != null && textStyle.MeasureLineWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				// Only the caption is drawn, centred at HalfWidth, 8 + 1 above the bar's top
				// offset.
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 6);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 0)
			{
				middleButton.DrawOpen(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 35, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 71, drawer);
				}
				else
				{
					// HalfWidth - -25 equals HalfWidth + 25, to the right of centre.
					MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -25, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 5, drawer);
				}
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 7);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 0)
		{
			return;
		}
		// This test compares ScaleFactor with 1 while the command-bar test uses 0, so when
		// ScaleFactor is 1 outside compact layout the bar is not drawn but the right caption takes
		// this bare-text branch.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawFlipped(drawer);
		}
		else
		{
			// The right slot here counts as hovered only when the index is 4.
			if (GameScreen2.HoveredButtonIndex == 4)
			{
				MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -74, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -127, drawer);
			}
			else
			{
				MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 61, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -105, drawer);
			}
			// ScreenWidth - -1 places the caption one unit past ScreenWidth.
			textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - -1, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + lineOffset, 4);
		}
	}

	/// <summary>
	/// Third slot variant; it is the only one whose lineOffset is 0, so captions sit exactly at
	/// their listed offsets above the bar's top.
	/// </summary>
	public void HandleTertiarySlots(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// With ButtonHeight 40 and ScreenHeight 720, the left bare-text caption is drawn at y =
		// 720 - 40 + 7 + 0 = 687.
		int lineOffset = 0;
		// MeasureWidth is used only for the left slot in this variant.
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawThickText(drawer, leftButton.Text, 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 0);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 1)
			{
				leftButton.DrawShadowed(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1150f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 30, drawer);
				}
				else
				{
					MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 55f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -23, drawer);
				}
				textStyle.DrawText(drawer, leftButton.Text, -16, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 7);
			}
		}
		// A measured width of 0 or 1 skips the middle slot.
		if (middleButton != null && textStyle.MeasureLineWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + lineOffset, 5);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawSelected(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 87, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -67, drawer);
				}
				else
				{
					// HalfWidth - -112 equals HalfWidth + 112.
					MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -112, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 69, drawer);
				}
				textStyle.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + lineOffset, 4);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The right slot also requires a width above 1 here, so a width of 1 returns without
		// drawing.
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawBordered(drawer);
		}
		else
		{
			// The hovered index that selects secondary pieces for the right slot here is 2.
			if (GameScreen2.HoveredButtonIndex == 2)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 120, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 119, drawer);
			}
			else
			{
				MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 112, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 31, drawer);
			}
			// The caption x is ScreenWidth + 50.
			textStyle.DrawShadowLayer(drawer, rightButton.Text, GameMain.ScreenWidth - -50, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + lineOffset, 0);
		}
	}

	/// <summary>
	/// Fourth slot variant, again with the same three-branch structure; it is the only one whose
	/// middle-slot hover test uses an index other than 0.
	/// </summary>
	public void HandleQuaternarySlots(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int lineOffset = 1;
		// The left slot accepts any positive width from MeasureWidth.
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 0)
		{
			// Bare-text caption at x = 7; with ScreenHeight 720 and ButtonHeight 40 it lands at
			// 720 - 40 + 8 + 1 = 689.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawShadowLayer(drawer, leftButton.Text, 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + lineOffset, 1);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 1)
			{
				leftButton.DrawClosed(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 904f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 75, drawer);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1715f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 49, drawer);
				}
				textStyle.DrawText(drawer, leftButton.Text, -15, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 2);
			}
		}
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			// This middle-slot bare-text branch is taken only when ScaleFactor is 1, not 0.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + lineOffset, 5);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawFlipped(drawer);
			}
			else
			{
				// Index 1 marks the middle slot as hovered in this variant.
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowS(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 45, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 8, drawer);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 55, drawer);
				}
				textStyle.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + lineOffset, 0);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// Widths of 0 or 1 end the method before the right slot draws.
		if (textStyle.GetTextWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + lineOffset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			// Needs PosX above 0 and PosY above 1 before the button draws itself.
			rightButton.DrawGhosted(drawer);
		}
		else
		{
			if (GameScreen2.HoveredButtonIndex == 4)
			{
				// ScreenWidth - -114 equals ScreenWidth + 114; with 1280 that is 1394.
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -114, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 60, drawer);
			}
			else
			{
				MenuButton.DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 17, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 85, drawer);
			}
			// The right caption is drawn at ScreenWidth + 34, after whichever tile row was chosen.
			textStyle.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - -34, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + lineOffset, 4);
		}
	}
}
