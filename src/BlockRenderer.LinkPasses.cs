public partial class BlockRenderer
{
	/// <summary>
	/// Draws up to three bottom-bar buttons. Each slot has three possible paths, tried in order:
	/// plain text in the direct mode, then the button's own drawing when its position is set, and
	/// otherwise a background chosen by GameScreen2.HoveredButtonIndex with the label drawn over it.
	/// </summary>
	public void EmitLinksPrimary(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The command bar is drawn before any slot, so slot graphics land on top of it; it appears
		// only when the layout is not compact and ScaleFactor is exactly 1.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// offset is added to every label y in this method, so with 1 each label sits one unit
		// lower than its base height below the bar top (ScreenHeight - ButtonHeight).
		int offset = 1;
		// A null left button, or text that measures zero wide, leaves the left slot empty; the
		// middle and right slots are still checked independently.
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				// Example: with ScreenHeight 480 and ButtonHeight 30 the label y is 480 - 30 + 0 +
				// 1 = 451, at x 0.
				textStyle.DrawThickText(graphics, leftButton.Text, 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + offset, 1);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 0)
			{
				// Reached only outside the direct-text case, and only when PosX is above 1 and
				// PosY above 0; the button then draws itself and no tile row or label is added
				// here.
				leftButton.DrawActive(graphics);
			}
			else
			{
				// Hover index 0 picks the Secondary tile set and any other value the Primary set;
				// both rows start at a fixed x rather than one derived from the screen width.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 912f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 124, graphics);
				}
				else
				{
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 500f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -68, graphics);
				}
				// The label follows the tile row so it is drawn over it; y is bar top + 7 +
				// offset, which is 8 below the bar top.
				textStyle.DrawThickText(graphics, leftButton.Text, -84, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + offset, 3);
			}
		}
		// The middle slot needs a measured width above 1, so text measuring exactly 1 is skipped
		// here although the left slot would accept it.
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 1)
		{
			// This test uses ScaleFactor == 0, while the command bar and the left slot test 1, so
			// at scale 1 in a non-compact layout the left label is drawn as text but the middle
			// button goes to the positioned or tiled path.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + offset, 6);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawOutlined(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					// HalfWidth - -127 is HalfWidth + 127; with HalfWidth 320 the row starts at x
					// 447.
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -127, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -25, graphics);
				}
				else
				{
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -12, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 7, graphics);
				}
				// The label x is HalfWidth whichever tile row was drawn.
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + offset, 2);
			}
		}
		// The right slot is the last step, so returning on null ends the method and leaves the
		// slots already drawn intact.
		if (rightButton == null)
		{
			return;
		}
		// The right text is measured with MeasureLineWidth instead of MeasureWidth; a width of
		// zero or less ends the method.
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			// With ScreenWidth 640 the label x is 635.
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + offset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawHighlighted(graphics);
		}
		else
		{
			// Only hover index 2 picks the Secondary tiles for this slot; indexes 0 and 1 fall
			// through to the Primary row.
			if (GameScreen2.HoveredButtonIndex == 2)
			{
				// ScreenWidth - -1 is ScreenWidth + 1, so on a 640-wide screen the row starts at x
				// 641.
				MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -1, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -85, graphics);
			}
			else
			{
				MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -64, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -3, graphics);
			}
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.ScreenWidth - 105, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + offset, 5);
		}
	}

	/// <summary>
	/// Follows the same three-slot order as EmitLinksPrimary, but with offset 0 and with positioned
	/// buttons drawn through DrawCaptioned for left and right and DrawActive for the middle.
	/// </summary>
	public void EmitLinksSecondary(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		// With offset 0 every label y equals the bar top plus the literal added in each call.
		int offset = 0;
		if (leftButton != null && textStyle.MeasureWidth(leftButton.Text) > 0)
		{
			// The left direct-text case needs ScaleFactor 0 while the command bar needs 1, so a
			// single call never draws both.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawText(graphics, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + offset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawCaptioned(graphics);
			}
			else
			{
				// Hover index 0 selects the Secondary set; the two rows also differ in start x,
				// 1769 versus 1296.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1769f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 102, graphics);
				}
				else
				{
					MenuButton.DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1296f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -93, graphics);
				}
				// Example: with ScreenHeight 480 and ButtonHeight 30 this label y is 451 + 0 =
				// 451, at x 28.
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 28, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1 + offset, 5);
			}
		}
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 2);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawActive(graphics);
			}
			else
			{
				// Here hover index 1, not 0, selects the Secondary tiles for the middle slot.
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowK(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 50, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 63, graphics);
				}
				else
				{
					MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 73, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 13, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + offset, 2);
			}
		}
		// As in the other methods, a missing right button ends the call after the left and middle
		// slots.
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			rightButton.DrawCaptioned(graphics);
		}
		else
		{
			// The Secondary row is drawn only when HoveredButtonIndex equals 8; any other value, 2
			// included, takes the Primary row at ScreenWidth - 71.
			if (GameScreen2.HoveredButtonIndex == 8)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 11, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -106, graphics);
			}
			else
			{
				MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 71, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 10, graphics);
			}
			// ScreenWidth - -61 is ScreenWidth + 61, e.g. 701 on a 640-wide screen.
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.ScreenWidth - -61, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + offset, 6);
		}
	}

	/// <summary>
	/// Same slot structure again; left text is measured with MeasureLineWidth, and positioned
	/// buttons use DrawPressed, DrawSelectedOutline and DrawOutlined for left, middle and right.
	/// </summary>
	public void EmitLinksTertiary(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int offset = 1;
		if (leftButton != null && textStyle.MeasureLineWidth(leftButton.Text) > 0)
		{
			// This case and the command bar share the ScaleFactor == 1 test, so in a non-compact
			// layout at scale 1 both the bar and the plain left label are drawn.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawThickText(graphics, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + offset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawPressed(graphics);
			}
			else
			{
				// Both branches call DrawTileRowN; they differ only in tile set, start x (1740 or
				// 788) and the last numeric argument.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1740f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -84, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 788f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -71, graphics);
				}
				textStyle.DrawShadowLayer(graphics, leftButton.Text, -71, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + offset, 6);
			}
		}
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 0)
		{
			// The middle direct-text case tests ScaleFactor == 0, unlike the left slot in this
			// method.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 3);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawSelectedOutline(graphics);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowK(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -24, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -116, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 23, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -99, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + offset, 7);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The right slot ends the method when MeasureWidth returns 1 or less, a stricter limit
		// than the zero used for the left slot.
		if (textStyle.MeasureWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.ScreenWidth - 1, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + offset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawOutlined(graphics);
		}
		else
		{
			// As in EmitLinksSecondary, only index 8 selects the Secondary row for the right slot.
			if (GameScreen2.HoveredButtonIndex == 8)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - -95, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 85, graphics);
			}
			else
			{
				MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -78, graphics);
			}
			// Uses DrawText rather than DrawShadowLayer, and x is ScreenWidth - 30.
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 30, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + offset, 4);
		}
	}

	/// <summary>
	/// Every slot here uses the same tests: MeasureLineWidth above 0, ScaleFactor == 1 for plain
	/// text, PosX and PosY above 0 for DrawStacked, and DrawTileRowN with 76 as its last number,
	/// where hover changes only the tile set.
	/// </summary>
	public void EmitLinksQuaternary(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(graphics);
		}
		TextStyle textStyle = TextStyle.PaletteStyle5;
		int offset = 1;
		if (leftButton != null && textStyle.MeasureLineWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(graphics, leftButton.Text, 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				leftButton.DrawStacked(graphics);
			}
			else
			{
				// Both branches pass identical coordinates, so hovering swaps the Secondary and
				// Primary tiles without moving the row.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
				}
				// The label x of 38 is 37 right of the row start at 1; the middle label sits 38
				// right of HalfWidth - 38 and the right label 39 right of ScreenWidth - 77.
				textStyle.DrawText(graphics, leftButton.Text, 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 2);
			}
		}
		if (middleButton != null && textStyle.MeasureLineWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 2);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawStacked(graphics);
			}
			else
			{
				// Hover index 1 marks the middle slot, matching the 0, 1 and 2 order used by the
				// other slots in this method.
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
				}
				else
				{
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
				}
				textStyle.DrawText(graphics, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 2);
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
		// Example: on a 640 by 480 screen with ButtonHeight 30 the right label is at x 635, y 480
		// - 30 + 5 + 1 = 456.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 5, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 1);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawStacked(graphics);
		}
		else
		{
			// Index 2 selects the Secondary tiles for the right slot; the row starts at
			// ScreenWidth - 77, e.g. 563 on a 640-wide screen.
			if (GameScreen2.HoveredButtonIndex == 2)
			{
				MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 77, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
			}
			else
			{
				MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 77, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 76, graphics);
			}
			textStyle.DrawText(graphics, rightButton.Text, GameMain.ScreenWidth - 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + offset, 2);
		}
	}
}
