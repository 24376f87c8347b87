public partial class BlockRenderer {
	/// <summary>
	/// Draws the bottom bar for face pass zero. The left, middle and right buttons each go through
	/// the same three-way choice: a label only, the button's own draw method, or a tile row plus a
	/// label. A button is skipped when it is null or when its text does not measure wider than that
	/// slot's threshold. The left and middle slots fall through to the next slot, while the right
	/// slot returns early, which works only because the right slot is drawn last.
	/// </summary>
	public void DrawPassZeroFaces(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// The command bar is drawn before any button face, and only in non-compact layout at
		// ScaleFactor 0.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		// The one style instance both measures each label and draws it.
		TextStyle style = TextStyle.PaletteStyle5;
		// yOffset is added to every label's y. It is 0 here, so a label's y is ScreenHeight -
		// ButtonHeight plus its own constant; for example, 300 - 20 + 5 = 285 for the left label
		// in the first branch.
		int yOffset = 0;
		// A null left button, or text measuring 0 or less, skips the whole left slot, including
		// its tile row.
		if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
		{
			// In non-compact layout at ScaleFactor 0, only a shadow-layer label at x = 0 is drawn;
			// no tiles and no button-owned drawing follow.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				style.DrawShadowLayer(drawer, leftButton.Text, 0, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				// When PosX is above 0 and PosY above 1, the button is drawn through its own
				// method, and the tile row and label below are skipped.
				leftButton.DrawGhosted(drawer);
			}
			else
			{
				// HoveredButtonIndex 0 selects the secondary tile set for the left slot; any other
				// value selects the primary set.
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 247f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -63, drawer);
				}
				else
				{
					MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 906f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -27, drawer);
				}
				// The label is drawn after the tiles, at x = 32 and 2 units below ScreenHeight -
				// ButtonHeight.
				style.DrawShadowLayer(drawer, leftButton.Text, 32, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 5);
			}
		}
		// The middle slot measures with GetTextWidth and needs more than 1, so a label measuring
		// exactly 1 is not drawn.
		if (middleButton != null && style.GetTextWidth(middleButton.Text) > 1)
		{
			// This branch tests ScaleFactor 1, unlike the command bar test, so at ScaleFactor 0 in
			// non-compact layout the middle slot falls through to the position and tile checks.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				style.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 5);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawActive(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					// Middle tile x values are offsets from HalfWidth. Subtracting -127 gives
					// HalfWidth + 127, for example 287 when HalfWidth is 160.
					MenuButton.DrawTileRowK(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - -127, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -7, drawer);
				}
				else
				{
					MenuButton.DrawTileRowS(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 38, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 19, drawer);
				}
				style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 8 + yOffset, 7);
			}
		}
		// From here on, each return ends the whole method, since the right slot is the last thing
		// drawn.
		if (rightButton == null)
		{
			return;
		}
		if (style.GetTextWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 4, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 2 + yOffset, 0);
			return;
		}
		// For the right slot, PosY only needs to be above 0, not above 1 as in the left slot.
		if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawClosed(drawer);
			return;
		}
		// The right slot's hover test compares HoveredButtonIndex with 5; each pass uses its own
		// index for this slot (7, 2 and 6 in the later passes).
		if (GameScreen2.HoveredButtonIndex == 5)
		{
			MenuButton.DrawTileRowL(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 97, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 70, drawer);
		}
		else
		{
			// The right tile row starts at ScreenWidth - 110, for example 210 on a 320-wide
			// screen.
			MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 110, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 51, drawer);
		}
		style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 66, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 6);
	}

	/// <summary>
	/// Uses the same slot structure as pass zero with different draw calls per branch. The left and
	/// middle label-only branches here test ScaleFactor 1, while the command bar still tests 0, so
	/// those two conditions never hold together.
	/// </summary>
	public void DrawPassOneFaces(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle style = TextStyle.PaletteStyle5;
		int yOffset = 0;
		if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				style.DrawText(drawer, leftButton.Text, 6, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 0);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 1)
			{
				// Here the left button draws itself only when both PosX and PosY are above 1.
				leftButton.DrawRaised(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1041f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -70, drawer);
				}
				else
				{
					MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 1804f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -83, drawer);
				}
				// In this fallback, the left label uses DrawThickText at x = 69, level with
				// ScreenHeight - ButtonHeight.
				style.DrawThickText(drawer, leftButton.Text, 69, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 2);
			}
		}
		// The middle slot needs a GetTextWidth above 0.
		if (middleButton != null && style.GetTextWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 5);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawLocked(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 35, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -28, drawer);
				}
				else
				{
					// Subtracting -105 places this row at HalfWidth + 105.
					MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -105, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -9, drawer);
				}
				style.DrawThickText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 1);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The right slot uses MeasureLineWidth here, the same measure as the left slot.
		if (style.MeasureLineWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 1);
			return;
		}
		if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawClosed(drawer);
			return;
		}
		// The right slot is treated as hovered only when HoveredButtonIndex is 7.
		if (GameScreen2.HoveredButtonIndex == 7)
		{
			MenuButton.DrawTileRowB(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 55, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -97, drawer);
		}
		else
		{
			// ScreenWidth - -31 starts this tile row 31 units past ScreenWidth.
			MenuButton.DrawTileRowL(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - -31, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 83, drawer);
		}
		style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 19, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 7);
	}

	/// <summary>
	/// Pass two draws the command bar at ScaleFactor 1 instead of 0, and shifts every label by
	/// yOffset.
	/// </summary>
	public void DrawPassTwoFaces(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle style = TextStyle.PaletteStyle5;
		// With yOffset 1, each label sits one unit lower than its constant alone gives; for
		// example, the right label's y is ScreenHeight - ButtonHeight + 8.
		int yOffset = 1;
		if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 0)
		{
			// The left label-only branch tests ScaleFactor 0. At ScaleFactor 1 in non-compact
			// layout, the command bar is drawn and the left slot goes on to the position checks.
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				style.DrawShadowLayer(drawer, leftButton.Text, 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawPressed(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1100f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, 38, drawer);
				}
				else
				{
					MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 963f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -11, drawer);
				}
				// The fallback left label is drawn at x = -43.
				style.DrawShadowLayer(drawer, leftButton.Text, -43, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 2);
			}
		}
		// The middle slot is measured with MeasureWidth, a third measuring method beside
		// MeasureLineWidth and GetTextWidth.
		if (middleButton != null && style.MeasureWidth(middleButton.Text) > 0)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
			{
				style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 3);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				// The middle button draws itself only when PosX and PosY both exceed 1.
				middleButton.DrawGlowing(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowL(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 122, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -118, drawer);
				}
				else
				{
					MenuButton.DrawTileRowI(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - 17, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -15, drawer);
				}
				style.DrawShadowLayer(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 5 + yOffset, 7);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (style.MeasureLineWidth(rightButton.Text) <= 0)
		{
			return;
		}
		// This right-slot test matches the command bar condition of this pass, so in non-compact
		// layout at ScaleFactor 1 both the bar and this plain label are drawn.
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 2, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 1);
			return;
		}
		if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawFlipped(drawer);
			return;
		}
		// The right slot is treated as hovered when HoveredButtonIndex is 2.
		if (GameScreen2.HoveredButtonIndex == 2)
		{
			MenuButton.DrawTileRowC(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 55, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -77, drawer);
		}
		else
		{
			MenuButton.DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 100, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -84, drawer);
		}
		// The fallback right label uses DrawText at ScreenWidth - 16.
		style.DrawText(drawer, rightButton.Text, GameMain.ScreenWidth - 16, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 7 + yOffset, 4);
	}

	/// <summary>
	/// Pass three requires the left and middle labels to measure above 1, while the right slot
	/// needs a MeasureWidth above 0.
	/// </summary>
	public void DrawPassThreeFaces(UiDrawer drawer, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 0)
		{
			GameScreen2.DrawCommandBar(drawer);
		}
		TextStyle style = TextStyle.PaletteStyle5;
		int yOffset = 0;
		if (leftButton != null && style.MeasureLineWidth(leftButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				style.DrawThickText(drawer, leftButton.Text, 8, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 1);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 0)
			{
				// The left button draws itself when PosX is above 1 and PosY above 0.
				leftButton.DrawGhosted(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 0)
				{
					MenuButton.DrawTileRowG(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, 1344f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 60, drawer);
				}
				else
				{
					MenuButton.DrawTileRowM(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, 439f, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 120, drawer);
				}
				style.DrawShadowLayer(drawer, leftButton.Text, 27, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 8);
			}
		}
		if (middleButton != null && style.MeasureLineWidth(middleButton.Text) > 1)
		{
			if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
			{
				style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 2);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawClosed(drawer);
			}
			else
			{
				if (GameScreen2.HoveredButtonIndex == 1)
				{
					MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.HalfWidth - 70, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 121, drawer);
				}
				else
				{
					// Subtracting -55 gives HalfWidth + 55.
					MenuButton.DrawTileRowL(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.HalfWidth - -55, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, 57, drawer);
				}
				// Both middle-label branches draw at the same y, ScreenHeight - ButtonHeight + 6.
				style.DrawText(drawer, middleButton.Text, GameMain.HalfWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 6 + yOffset, 8);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (style.MeasureWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - 7, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 0 + yOffset, 0);
			return;
		}
		// The right button draws itself only when both PosX and PosY exceed 1.
		if (rightButton.PosX > 1 && rightButton.PosY > 1)
		{
			rightButton.DrawPressed(drawer);
			return;
		}
		// The right slot is treated as hovered when HoveredButtonIndex is 6.
		if (GameScreen2.HoveredButtonIndex == 6)
		{
			MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, GameMain.ScreenWidth - 40, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 1, -87, drawer);
		}
		else
		{
			MenuButton.DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, GameMain.ScreenWidth - 64, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 0, -91, drawer);
		}
		// ScreenWidth - -78 places the right label 78 units past ScreenWidth.
		style.DrawThickText(drawer, rightButton.Text, GameMain.ScreenWidth - -78, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 4 + yOffset, 3);
	}
}
