/*
 * Handles per-frame input for a screen where the player cycles item slots on the current
 * character, plus its activation setup. In compact layout OnUpdate reads touch state: a released
 * tap on a slot button advances that slot's frame index, applies the matching clothing value and
 * rebuilds OffsetGrid. Otherwise, key presses move selectedSlot between the slots and the input
 * field, which is slot -1.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class BattleController : GameScreen2, IStateNotifier
{
	public override void OnUpdate()
	{
		Character.Current.UpdateFireState();
		this.inputField.UpdateFocusedTimers();
		bool isCompactLayout = GameMain.IsCompactLayout;
		if (isCompactLayout)
		{
			// A tap counts only when it lands inside the input field and is still pending.
			// Clearing IsTapPending stops the same tap from being handled again next frame.
			bool flag = GameMain.IsTouchInsideArea(this.inputField.PosX, this.inputField.PosY, this.inputField.Width, this.inputField.Height) && GameMain.IsTapPending;
			if (flag)
			{
				bool autoReconnect = SessionUtility.AutoReconnect;
				if (autoReconnect)
				{
					this.inputField.IsFocused = true;
				}
				else
				{
					this.inputField.SetFocusedFlag(false);
				}
				GameMain.IsTapPending = false;
			}
			bool isPointerReleased = GameMain.IsPointerReleased;
			if (isPointerReleased)
			{
				this.selectedSlot = -1;
				// Slot buttons are 76 by 24, placed 92 pixels left of the panel's right edge and
				// stacked 28 pixels apart from originY+40. Slot 2, for example, sits at
				// originY+96.
				int num = this.originY + 40;
				for (int i = 0; i < BattleController.ItemCount; i++)
				{
					bool flag2 = GameMain.IsTouchInsideArea(this.originX + this.panelWidth - 92, num, 76, 24);
					if (flag2)
					{
						GameMain.ResetInputFlags();
						this.frameIndices[i]++;
						// The index wraps around: with a sequence of length 3, index 2 advances to
						// 3, which exceeds 2, so it resets to 0.
						bool flag3 = this.frameIndices[i] > this.frameSequences[i].Length - 1;
						if (flag3)
						{
							this.frameIndices[i] = 0;
						}
						int num2 = this.frameIndices[i];
						int num3 = this.frameSequences[i][num2];
						GameHelper.LogDebugMessage("index= " + num2.ToString());
						this.ApplyClothes((short)num3, i);
						// Slot 1 also sets three other parts from sequences 4, 3 and 5 at the same
						// index.
						bool flag4 = i == 1;
						if (flag4)
						{
							int num4 = this.frameSequences[4][num2];
							Character.Current.BackLimbId = (short)num4;
							num4 = this.frameSequences[3][num2];
							Character.Current.AccessoryPartId = (short)num4;
							num4 = this.frameSequences[5][num2];
							Character.Current.SecondarySpriteIndex = (short)num4;
						}
						// The grid is rebuilt on each hit, so slot 2's bonuses are added once to
						// the row chosen by slot 1's index rather than piling up.
						this.OffsetGrid = new int[][]
						{
							new int[]
							{
								400,
								0,
								0,
								0,
								0,
								0
							},
							new int[]
							{
								0,
								20,
								0,
								0,
								0,
								0
							},
							new int[]
							{
								0,
								0,
								20,
								0,
								0,
								0
							},
							new int[]
							{
								0,
								0,
								0,
								40,
								0,
								0
							},
							new int[]
							{
								0,
								0,
								0,
								0,
								40,
								0
							}
						};
						this.OffsetGrid[this.frameIndices[1]][2] += this.rowBonuses[this.frameIndices[2]];
						this.OffsetGrid[this.frameIndices[1]][5] += this.columnBonuses[this.frameIndices[2]];
						// Returning here, as when a slot is pressed, skips base.OnUpdate for this
						// frame.
						return;
					}
					num += 28;
				}
			}
			else
			{
				bool isPointerDown = GameMain.IsPointerDown;
				if (isPointerDown)
				{
					int num5 = this.originY + 40;
					for (int j = 0; j < BattleController.ItemCount; j++)
					{
						bool flag5 = GameMain.IsTouchInsideArea(this.originX + this.panelWidth - 92, num5, 76, 24);
						if (flag5)
						{
							this.selectedSlot = j;
							return;
						}
						num5 += 28;
					}
					this.selectedSlot = -1;
				}
			}
		}
		else
		{
			bool flag6 = GameMain.KeyPressed[2];
			if (flag6)
			{
				GameMain.ClearKeyStates();
				this.selectedSlot--;
				// Moving up from the input field (-1) wraps to the last slot. Selecting -1 focuses
				// the input field and hands it the right button; any other slot shows a back
				// button instead.
				bool flag7 = this.selectedSlot < -1;
				if (flag7)
				{
					this.selectedSlot = BattleController.ItemCount - 1;
				}
				bool flag8 = this.selectedSlot == -1;
				if (flag8)
				{
					this.inputField.IsFocused = true;
					this.RightButton = this.inputField.MainOverlay;
				}
				else
				{
					this.RightButton = new MenuButton(Strings.GetBackText(), this, 2000, null);
					this.inputField.IsFocused = false;
				}
			}
			bool flag9 = GameMain.KeyPressed[8];
			if (flag9)
			{
				GameMain.ClearKeyStates();
				this.selectedSlot++;
				bool flag10 = this.selectedSlot > BattleController.ItemCount - 1;
				if (flag10)
				{
					this.selectedSlot = -1;
				}
				bool flag11 = this.selectedSlot == -1;
				if (flag11)
				{
					this.inputField.IsFocused = true;
					this.RightButton = this.inputField.MainOverlay;
				}
				else
				{
					this.RightButton = new MenuButton(Strings.GetBackText(), this, 2000, null);
					this.inputField.IsFocused = false;
				}
			}
		}
		base.OnUpdate();
	}

	public override void Activate()
	{
		InventoryPanel.LoadItemIcons();
		bool isCompactLayout = GameMain.IsCompactLayout;
		if (isCompactLayout)
		{
			// In compact layout, the back button is placed with its icon at the top-left corner.
			this.RightButton = new MenuButton(Strings.GetBackText(), this, 2000, null);
			this.RightButton.Icon = MenuButton.BackIcon;
			this.RightButton.PosX = 5;
			this.RightButton.PosY = 5;
		}
		else
		{
			this.RightButton = this.inputField.MainOverlay;
		}
		base.Activate();
	}
}
