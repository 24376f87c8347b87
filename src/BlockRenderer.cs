/*
 * Draws a bottom bar of up to three labelled buttons (left, middle, right) onto a UiDrawer, in
 * four public variants that share one shape but differ in thresholds, offsets and draw calls. Each
 * variant may first draw the command bar, when the layout is not compact and UiDrawer.ScaleFactor
 * has a given value, and then handles left, middle and right in that order. A slot is skipped when
 * its button is null or its measured label width does not pass a small threshold. Otherwise the
 * slot takes one of three paths: plain text at a fixed bar position, the button's own draw method
 * when it has a positive position, or a three-part tile row followed by its label. The code only
 * reads static state from GameMain, GameScreen2 and UiDrawer, and the tile row uses secondary
 * tiles when GameScreen2.HoveredButtonIndex matches a given index and primary tiles otherwise.
 */
using UnityEngine;

public partial class BlockRenderer
{
	public void ConnectFirstPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The bar is drawn before any slot, so every label and tile row in this method is painted
		// after it.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		// One style both measures and draws every label in this method.
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// yOffset is added to every label Y. With ScreenHeight 480 and ButtonHeight 40, the left
		// plain-text label lands at 480 - 40 + 8 + 0 = 448.
		int yOffset = 0;
		// && short-circuits, so Text is read only for a non-null button. A label measuring 0 or 1
		// counts as absent, and nothing is drawn for this slot.
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// In a non-compact layout at scale 1, only the text is drawn, at a fixed x near
				// the left edge, with no button graphics.
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				// A button with positive PosX and PosY draws itself, and no tile row or separate
				// label is drawn for it.
				leftButton.DrawFlipped(graphics);
			}
			else
			{
				// This is the fallback for a button with no position: a matching hovered index
				// selects the secondary tiles, and any other index selects the primary tiles.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// The tile rows' Y is one less than the bar top. With ScreenHeight 480 and
					// ButtonHeight 40 that gives 439.
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 786f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 103, graphics);
				}
				else
				{
					MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1056f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 24, graphics);
				}
				// The label comes after the tile row, so it is painted over the tiles.
				textStyle.DrawText(graphics, leftButton.Text, -110, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 5);
			}
		}
		// The middle slot uses threshold 0, so any positive measured width is drawn.
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 4);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawStacked(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// Subtracting a negative constant adds it. With HalfWidth 320, the row's x is
					// 320 - -92 = 412.
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -92, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 74, graphics);
				}
				else
				{
					MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 30, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -24, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + yOffset, 4);
			}
		}
		// The right slot is the last work in the method, so returning here skips only the right
		// button.
		if (rightButton == null)
		{
			return;
		}
		// The right label is measured with MeasureLineWidth, and a width of 1 or less ends the
		// method.
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			// Here x is taken from the right edge: with ScreenWidth 640 it is 638.
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 1);
		}
		else if (rightButton.PosX > 1 && rightButton.PosY > 1)
		{
			rightButton.DrawStacked(graphics);
		}
		else
		{
			if (GameScreen2.HoveredButtonIndex == 4)
			{
				MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 104, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -87, graphics);
			}
			else
			{
				MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 110, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -99, graphics);
			}
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 102, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 8);
		}
	}

	/// <summary>
	/// This follows the same three-slot flow with yOffset 1. The buttons draw themselves with
	/// DrawRaised, DrawPressed and DrawActive.
	/// </summary>
	public void ConnectSecondPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The bar test uses ScaleFactor 1 while every plain-text slot test below uses 0. A
		// non-compact call therefore draws the bar or those plain labels, not both.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// With yOffset 1, each label Y is one greater than it would be with 0. For example, the
		// middle plain-text label gets 480 - 40 + 7 + 1 = 448.
		int yOffset = 1;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 0);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 0)
			{
				leftButton.DrawRaised(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// Both hover branches call DrawTileRowN and differ only in tile set, x and the
					// last argument.
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 53f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 91, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1187f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -128, graphics);
				}
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 34, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 0);
			}
		}
		// The middle label is measured with MeasureWidth, and only a positive width is drawn.
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 0);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawPressed(graphics);
			}
			else
			{
				// The middle slot's hover test compares against index 1.
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 73, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 8, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -34, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -78, graphics);
				}
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 6);
			}
		}
		// Nothing follows the right slot, so these early returns only skip the right button.
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.ScreenWidth - 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 3 + yOffset, 0);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawActive(graphics);
		}
		else
		{
			if (GameScreen2.HoveredButtonIndex == 3)
			{
				// ScreenWidth - -88 equals ScreenWidth + 88, so with ScreenWidth 640 the row's x
				// is 728.
				MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -88, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 78, graphics);
			}
			else
			{
				MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -104, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 100, graphics);
			}
			// This fallback label uses DrawThickText, unlike the other fallback labels in this
			// method.
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.ScreenWidth - -83, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 0);
		}
	}

	/// <summary>
	/// This follows the same flow with yOffset 0, and the bar is drawn when ScaleFactor is 0. The
	/// buttons draw themselves with DrawBlinking, DrawShadowed and DrawInset.
	/// </summary>
	public void ConnectThirdPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int yOffset = 0;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// This path needs ScaleFactor 1 while the bar needs 0, so a non-compact call draws
				// the bar or this left text, not both.
				textStyle.DrawText(graphics, leftButton.Text, 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				leftButton.DrawBlinking(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1541f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 61, graphics);
				}
				else
				{
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 181f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 99, graphics);
				}
				textStyle.DrawThickText(graphics, leftButton.Text, 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 3);
			}
		}
		// Here the middle label needs a width above 1, whereas the left label only needs a
		// positive one.
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawThickText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 1);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawShadowed(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -93, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -20, graphics);
				}
				else
				{
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -28, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -63, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 6);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The right label is measured with GetTextWidth, and a width of 0 or less skips it.
		if (textStyle.GetTextWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 1);
		}
		else if (rightButton.PosX > 1 && rightButton.PosY > 0)
		{
			rightButton.DrawInset(graphics);
		}
		else
		{
			// The right slot's hover test uses index 1, the same index as the middle slot in this
			// method.
			if (GameScreen2.HoveredButtonIndex == 1)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -79, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -112, graphics);
			}
			else
			{
				MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -15, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -71, graphics);
			}
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.ScreenWidth - -19, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 7);
		}
	}

	/// <summary>
	/// This follows the same flow with yOffset 1, and the bar is drawn at ScaleFactor 1. The left
	/// and right buttons draw themselves with DrawSelected, and the middle one with DrawShadowed.
	/// </summary>
	public void ConnectFourthPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int yOffset = 1;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// This label's Y adds 0 plus yOffset, so it is ScreenHeight - ButtonHeight + 1.
				textStyle.DrawThickText(graphics, leftButton.Text, 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawSelected(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1980f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 15, graphics);
				}
				else
				{
					MenuButton.DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1481f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 89, graphics);
				}
				textStyle.DrawThickText(graphics, leftButton.Text, 69, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 5);
			}
		}
		// The left and middle slots need a width above 1, while the right slot below needs only a
		// width above 0.
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 8);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawShadowed(graphics);
			}
			else
			{
				// When both slots take the tile-row path, hovering index 0 switches the left and
				// middle slots to secondary tiles together.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -98, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 25, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -21, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -50, graphics);
				}
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 2);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.GetTextWidth(rightButton.Text) <= 0)
		{
			return;
		}
		// The right plain-text path tests ScaleFactor 0, while the bar and the other plain-text
		// paths in this method test 1.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.ScreenWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 0);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			rightButton.DrawSelected(graphics);
		}
		else
		{
			if (GameScreen2.HoveredButtonIndex == 3)
			{
				MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -73, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 1, graphics);
			}
			else
			{
				// With ScreenWidth 640, this row's x is 640 - -57 = 697.
				MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -57, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 127, graphics);
			}
			// The right label is drawn over its tile row, and this is the method's last drawing
			// step.
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.ScreenWidth - -28, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + yOffset, 3);
		}
	}
}
