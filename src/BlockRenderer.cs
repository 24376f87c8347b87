using UnityEngine;

public class BlockRenderer
{
	/// <summary>
	/// Draws the bottom bar's left, middle and right buttons in that order; each slot is skipped
	/// when its button is null or its measured text width is not above the slot's threshold.
	/// </summary>
	public void ConnectFirstPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// State is reset only in the plain-text layout (not disabled, Mode 1), the same condition
		// that sends the left and right buttons down the plain-text branch below.
		if (!GameMain.Disabled && UiDrawer.Mode == 1)
		{
			GameScreen2.ResetState(graphics);
		}
		TextStyle textStyle = TextStyle.Instance;
		// Zero here, so every text row is RowBase - Origin plus a fixed step; RowBase 400 and
		// Origin 20 put the left label at 388.
		int yOffset = 0;
		// Width must exceed 1, so a null button, or text measuring 0 or 1, draws nothing for this
		// slot.
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 1)
			{
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 6, GameMain.RowBase - GameScreen2.Origin + 8 + yOffset, 1);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawFlipped(graphics);
			}
			else
			{
				// Style 0 picks the pen-based background; any other style uses the brush set.
				if (GameScreen2.Style == 0)
				{
					// The background sits one row above RowBase - Origin so the label drawn after
					// it lands on top.
					MenuButton.DrawLineSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 786f, GameMain.RowBase - GameScreen2.Origin - 1, 103, graphics);
				}
				else
				{
					MenuButton.DrawLineDashed(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1056f, GameMain.RowBase - GameScreen2.Origin - 1, 24, graphics);
				}
				textStyle.DrawText(graphics, leftButton.Text, -110, GameMain.RowBase - GameScreen2.Origin + 5 + yOffset, 5);
			}
		}
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 0)
		{
			// The middle slot tests Mode 0, not 1, so in Mode 1 it can reach the positioned or
			// framed branch while the outer buttons draw as plain text.
			if (!GameMain.Disabled && UiDrawer.Mode == 0)
			{
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 0 + yOffset, 4);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 0)
			{
				middleButton.DrawStacked(graphics);
			}
			else
			{
				if (GameScreen2.Style == 0)
				{
					// Subtracting -92 places this background 92 to the right of ColumnBase.
					MenuButton.DrawLineDotted(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -92, GameMain.RowBase - GameScreen2.Origin - 1, 74, graphics);
				}
				else
				{
					MenuButton.DrawLineWide(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - 30, GameMain.RowBase - GameScreen2.Origin - 0, -24, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 3 + yOffset, 4);
			}
		}
		// Returning early ends the pass; nothing is drawn after the right button, so new steps
		// added below run only when a right button with text exists.
		if (rightButton == null)
		{
			return;
		}
		// This slot measures with MeasureLineWidth rather than GetTextWidth, so the threshold
		// applies to that measure.
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.Disabled && UiDrawer.Mode == 1)
		{
			textStyle.DrawText(graphics, rightButton.Text, GameMain.OffsetBase - 2, GameMain.RowBase - GameScreen2.Origin + 6 + yOffset, 1);
		}
		else if (rightButton.PosX > 1 && rightButton.PosY > 1)
		{
			rightButton.DrawStacked(graphics);
		}
		else
		{
			// Only Style 4 uses the pen set here; every other style, including 0, falls to the
			// brush set.
			if (GameScreen2.Style == 4)
			{
				MenuButton.DrawLineThin(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - 104, GameMain.RowBase - GameScreen2.Origin - 1, -87, graphics);
			}
			else
			{
				MenuButton.DrawLineOffset(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - 110, GameMain.RowBase - GameScreen2.Origin - 0, -99, graphics);
			}
			textStyle.DrawText(graphics, rightButton.Text, GameMain.OffsetBase - 102, GameMain.RowBase - GameScreen2.Origin + 1 + yOffset, 8);
		}
	}

	/// <summary>
	/// Same layout as the first pass, with arc backgrounds and the raised, pressed and active
	/// button looks; yOffset is 1, so each label sits one row lower than the listed step.
	/// </summary>
	public void ConnectSecondPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// Reset runs in Mode 1, but the plain-text branches in this pass test Mode 0, so reset and
		// plain text never apply together here.
		if (!GameMain.Disabled && UiDrawer.Mode == 1)
		{
			GameScreen2.ResetState(graphics);
		}
		TextStyle textStyle = TextStyle.Instance;
		// With RowBase 400 and Origin 20, the left plain-text label lands at 380 + 2 + 1 = 383.
		int yOffset = 1;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 0)
			{
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 6, GameMain.RowBase - GameScreen2.Origin + 2 + yOffset, 0);
			}
			else if (leftButton.PosX > 1 && leftButton.PosY > 0)
			{
				leftButton.DrawRaised(graphics);
			}
			else
			{
				if (GameScreen2.Style == 0)
				{
					MenuButton.DrawArcOpen(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 53f, GameMain.RowBase - GameScreen2.Origin - 1, 91, graphics);
				}
				else
				{
					MenuButton.DrawArcOpen(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1187f, GameMain.RowBase - GameScreen2.Origin - 1, -128, graphics);
				}
				textStyle.DrawShadowLayer(graphics, leftButton.Text, 34, GameMain.RowBase - GameScreen2.Origin + 5 + yOffset, 0);
			}
		}
		// The middle slot measures with MeasureWidth and accepts any width above 0.
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 0)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 0)
			{
				textStyle.DrawText(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 7 + yOffset, 0);
			}
			else if (middleButton.PosX > 0 && middleButton.PosY > 1)
			{
				middleButton.DrawPressed(graphics);
			}
			else
			{
				if (GameScreen2.Style == 1)
				{
					MenuButton.DrawArcClosed(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - 73, GameMain.RowBase - GameScreen2.Origin - 0, 8, graphics);
				}
				else
				{
					MenuButton.DrawArcFilled(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -34, GameMain.RowBase - GameScreen2.Origin - 1, -78, graphics);
				}
				textStyle.DrawText(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 7 + yOffset, 6);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		if (textStyle.MeasureLineWidth(rightButton.Text) <= 1)
		{
			return;
		}
		if (!GameMain.Disabled && UiDrawer.Mode == 0)
		{
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.OffsetBase - 0, GameMain.RowBase - GameScreen2.Origin + 3 + yOffset, 0);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 0)
		{
			rightButton.DrawActive(graphics);
		}
		else
		{
			// Style 3 selects the pen arc; all other styles take the brush outline.
			if (GameScreen2.Style == 3)
			{
				MenuButton.DrawArcClosed(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - -88, GameMain.RowBase - GameScreen2.Origin - 0, 78, graphics);
			}
			else
			{
				MenuButton.DrawArcOutline(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -104, GameMain.RowBase - GameScreen2.Origin - 1, 100, graphics);
			}
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.OffsetBase - -83, GameMain.RowBase - GameScreen2.Origin + 6 + yOffset, 0);
		}
	}

	/// <summary>
	/// Third pass: block and arc backgrounds with blinking, shadowed and inset looks; the reset
	/// here keys on Mode 0, matching the middle and right plain-text branches.
	/// </summary>
	public void ConnectThirdPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		if (!GameMain.Disabled && UiDrawer.Mode == 0)
		{
			GameScreen2.ResetState(graphics);
		}
		TextStyle textStyle = TextStyle.Instance;
		int yOffset = 0;
		// Threshold 0 here, so text measuring 1 still draws, unlike the first and second passes.
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 0)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 1)
			{
				textStyle.DrawText(graphics, leftButton.Text, 0, GameMain.RowBase - GameScreen2.Origin + 6 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 0)
			{
				leftButton.DrawBlinking(graphics);
			}
			else
			{
				if (GameScreen2.Style == 0)
				{
					MenuButton.DrawBlockSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1541f, GameMain.RowBase - GameScreen2.Origin - 1, 61, graphics);
				}
				else
				{
					MenuButton.DrawLineThin(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 181f, GameMain.RowBase - GameScreen2.Origin - 1, 99, graphics);
				}
				textStyle.DrawThickText(graphics, leftButton.Text, 0, GameMain.RowBase - GameScreen2.Origin + 2 + yOffset, 3);
			}
		}
		if (middleButton != null && textStyle.MeasureWidth(middleButton.Text) > 1)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 0)
			{
				textStyle.DrawThickText(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 0 + yOffset, 1);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawShadowed(graphics);
			}
			else
			{
				if (GameScreen2.Style == 1)
				{
					MenuButton.DrawArcFilled(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -93, GameMain.RowBase - GameScreen2.Origin - 0, -20, graphics);
				}
				else
				{
					MenuButton.DrawLineDotted(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -28, GameMain.RowBase - GameScreen2.Origin - 0, -63, graphics);
				}
				textStyle.DrawShadowLayer(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + yOffset, 6);
			}
		}
		if (rightButton == null)
		{
			return;
		}
		// The right slot uses GetTextWidth with threshold 0, so a width of 1 still draws.
		if (textStyle.GetTextWidth(rightButton.Text) <= 0)
		{
			return;
		}
		if (!GameMain.Disabled && UiDrawer.Mode == 0)
		{
			textStyle.DrawText(graphics, rightButton.Text, GameMain.OffsetBase - 7, GameMain.RowBase - GameScreen2.Origin + 6 + yOffset, 1);
		}
		else if (rightButton.PosX > 1 && rightButton.PosY > 0)
		{
			rightButton.DrawInset(graphics);
		}
		else
		{
			// Style 1, not 0, selects the pen set for the right background in this pass.
			if (GameScreen2.Style == 1)
			{
				MenuButton.DrawArcFilled(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - -79, GameMain.RowBase - GameScreen2.Origin - 0, -112, graphics);
			}
			else
			{
				MenuButton.DrawBlockShaded(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -15, GameMain.RowBase - GameScreen2.Origin - 1, -71, graphics);
			}
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.OffsetBase - -19, GameMain.RowBase - GameScreen2.Origin + 4 + yOffset, 7);
		}
	}

	/// <summary>
	/// Fourth pass: block and line backgrounds with selected and shadowed looks; yOffset 1 shifts
	/// every label down one row.
	/// </summary>
	public void ConnectFourthPass(UiDrawer graphics, MenuButton leftButton, MenuButton middleButton, MenuButton rightButton)
	{
		// Left and middle use Mode 1 for plain text while the right slot uses Mode 0, so one mode
		// can mix plain and framed buttons in a single bar.
		if (!GameMain.Disabled && UiDrawer.Mode == 1)
		{
			GameScreen2.ResetState(graphics);
		}
		TextStyle textStyle = TextStyle.Instance;
		int yOffset = 1;
		if (leftButton != null && textStyle.GetTextWidth(leftButton.Text) > 1)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 1)
			{
				textStyle.DrawThickText(graphics, leftButton.Text, 5, GameMain.RowBase - GameScreen2.Origin + 0 + yOffset, 0);
			}
			else if (leftButton.PosX > 0 && leftButton.PosY > 1)
			{
				leftButton.DrawSelected(graphics);
			}
			else
			{
				if (GameScreen2.Style == 0)
				{
					MenuButton.DrawLineSolid(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, 1980f, GameMain.RowBase - GameScreen2.Origin - 1, 15, graphics);
				}
				else
				{
					MenuButton.DrawLineDashed(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, 1481f, GameMain.RowBase - GameScreen2.Origin - 0, 89, graphics);
				}
				textStyle.DrawThickText(graphics, leftButton.Text, 69, GameMain.RowBase - GameScreen2.Origin + 8 + yOffset, 5);
			}
		}
		if (middleButton != null && textStyle.GetTextWidth(middleButton.Text) > 1)
		{
			if (!GameMain.Disabled && UiDrawer.Mode == 1)
			{
				textStyle.DrawText(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + yOffset, 8);
			}
			else if (middleButton.PosX > 1 && middleButton.PosY > 1)
			{
				middleButton.DrawShadowed(graphics);
			}
			else
			{
				if (GameScreen2.Style == 0)
				{
					MenuButton.DrawBlockOutline(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.ColumnBase - -98, GameMain.RowBase - GameScreen2.Origin - 1, 25, graphics);
				}
				else
				{
					MenuButton.DrawBlockHatched(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.ColumnBase - -21, GameMain.RowBase - GameScreen2.Origin - 1, -50, graphics);
				}
				textStyle.DrawText(graphics, middleButton.Text, GameMain.ColumnBase, GameMain.RowBase - GameScreen2.Origin + 1 + yOffset, 2);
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
		if (!GameMain.Disabled && UiDrawer.Mode == 0)
		{
			textStyle.DrawThickText(graphics, rightButton.Text, GameMain.OffsetBase - 2, GameMain.RowBase - GameScreen2.Origin + 7 + yOffset, 0);
		}
		else if (rightButton.PosX > 0 && rightButton.PosY > 1)
		{
			// The right button reuses the selected look also used for the left button in this
			// pass.
			rightButton.DrawSelected(graphics);
		}
		else
		{
			// Style 3 picks the pen outline; every other style draws the wide brush line.
			if (GameScreen2.Style == 3)
			{
				MenuButton.DrawBlockOutline(GameScreen2.PenPrimary, GameScreen2.PenSecondary, GameScreen2.PenTertiary, GameMain.OffsetBase - -73, GameMain.RowBase - GameScreen2.Origin - 0, 1, graphics);
			}
			else
			{
				MenuButton.DrawLineWide(GameScreen2.BrushPrimary, GameScreen2.BrushSecondary, GameScreen2.BrushTertiary, GameMain.OffsetBase - -57, GameMain.RowBase - GameScreen2.Origin - 1, 127, graphics);
			}
			textStyle.DrawShadowLayer(graphics, rightButton.Text, GameMain.OffsetBase - -28, GameMain.RowBase - GameScreen2.Origin + 1 + yOffset, 3);
		}
	}
}
