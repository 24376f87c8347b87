/// <summary>
/// Base for screens with up to three menu buttons. ApplyCommand turns command codes into GameMain
/// key flags. ResetState then runs CommitOrderedJ on the button whose slot was pressed (5 for
/// MainPart, 12 for UpperPart, 13 for LowerPart) or which GameScreen2 reports as activated. Draw
/// hands the same three buttons to GameMain.InventoryView.
/// </summary>
public abstract class ActorBase
{
	public abstract void Update();

	public virtual void Draw(UiDrawer graphics)
	{
		// Shifts the accumulated offset back by half the X offset and the scaled Y offset before
		// clipping to the whole screen, so the buttons are emitted from that shifted origin.
		graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
		graphics.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		GameMain.InventoryView.EmitLinksQuaternary(graphics, UpperPart, MainPart, LowerPart);
	}

	public virtual void ApplyCommand(int command)
	{
		// Each pair of codes sets one slot in both KeyHeld and KeyPressed; for example 10 or -5
		// sets slot 5, which ResetState reads for MainPart. Any other code changes nothing.
		switch (command)
		{
			case -39:
			case -2:
				GameMain.KeyHeld[8] = true;
				GameMain.KeyPressed[8] = true;
				break;
			case -38:
			case -1:
				GameMain.KeyHeld[2] = true;
				GameMain.KeyPressed[2] = true;
				break;
			case -22:
			case -7:
				GameMain.KeyHeld[13] = true;
				GameMain.KeyPressed[13] = true;
				break;
			case -21:
			case -6:
				GameMain.KeyHeld[12] = true;
				GameMain.KeyPressed[12] = true;
				break;
			case 10:
			case -5:
				GameMain.KeyHeld[5] = true;
				GameMain.KeyPressed[5] = true;
				break;
		}
	}

	public virtual void ResetState()
	{
		if (MainPart != null)
		{
			// Slot 5 or a pointer activation triggers MainPart; the slot, tap, pointer and hover
			// state are cleared before CommitOrderedJ runs.
			if (GameMain.KeyPressed[5] || GameScreen2.IsButtonActivated(MainPart))
			{
				GameMain.KeyPressed[5] = false;
				GameMain.IsTapPending = false;
				GameScreen2.HoveredButtonIndex = -1;
				GameMain.IsPointerReleased = false;
				if (MainPart != null)
				{
					MainPart.CommitOrderedJ();
				}
				GameScreen2.HoveredButtonIndex = -1;
			}
		}
		if (UpperPart != null)
		{
			// Same steps for UpperPart on slot 12 (commands -21 or -6), and below for LowerPart on
			// slot 13 (commands -22 or -7).
			if (GameMain.KeyPressed[12] || GameScreen2.IsButtonActivated(UpperPart))
			{
				GameMain.KeyPressed[12] = false;
				GameMain.IsTapPending = false;
				GameScreen2.HoveredButtonIndex = -1;
				GameMain.IsPointerReleased = false;
				if (UpperPart != null)
				{
					UpperPart.CommitOrderedJ();
				}
				GameScreen2.HoveredButtonIndex = -1;
			}
		}
		if (LowerPart != null)
		{
			if (GameMain.KeyPressed[13] || GameScreen2.IsButtonActivated(LowerPart))
			{
				GameMain.KeyPressed[13] = false;
				GameMain.IsTapPending = false;
				GameMain.IsPointerReleased = false;
				GameScreen2.HoveredButtonIndex = -1;
				if (LowerPart != null)
				{
					LowerPart.CommitOrderedJ();
				}
				GameScreen2.HoveredButtonIndex = -1;
			}
		}
		// Runs whether or not any button fired.
		GameMain.ClearKeyStates();
		GameMain.ClearKeyDown();
	}

	public MenuButton UpperPart;

	public MenuButton MainPart;

	public MenuButton LowerPart;

	private int stateValue;
}
