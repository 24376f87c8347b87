/*
 * Drives a game character's per-frame behaviour and holds the static tables it reads.
 * Frame-stepping methods advance FrameTick and pick AnimFrame from a frame list. ApplyHealthChange
 * records a health change that DrawHealthChange then draws each frame until the display times out.
 * UpdateAiming turns the pointer drag into an Angle, clamped by AngleLimits the same way
 * ClampAngleToLimit does, and FireWeapon maps a pending InputCode to a SaveState call.
 * DrawAssembledFrames walks FrameTable to preload part sprites, and the static textures and slot
 * arrays are created when the class is first initialized.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Character
{
	/// <summary>
	/// Steps a one-shot animation where each entry of AnimFrames is held for 3 ticks, or 6 at high
	/// frame rate. With 4 frames and 3 ticks, ticks 1 to 11 show frames 0 to 3 (11/3 = 3), and tick
	/// 12 resets FrameTick and clears IsLocked. On that reset call AnimFrame is left on the last
	/// frame.
	/// </summary>
	public void AdvanceFrameFast()
	{
		int num = !GameScreen2.IsHighFps() ? 3 : 6;
		this.FrameTick++;
		// The end check runs before indexing, so FrameTick / num never reaches AnimFrames.Length.
		if (this.FrameTick >= this.AnimFrames.Length * num)
		{
			this.FrameTick = 0;
			this.IsLocked = false;
			return;
		}
		this.AnimFrame = this.AnimFrames[this.FrameTick / num];
	}

	/// <summary>
	/// Same as AdvanceFrameFast, but each frame is held for 2 ticks, or 5 at high frame rate.
	/// </summary>
	public void AdvanceFrameSlow()
	{
		int num = !GameScreen2.IsHighFps() ? 2 : 5;
		this.FrameTick++;
		if (this.FrameTick >= this.AnimFrames.Length * num)
		{
			this.FrameTick = 0;
			this.IsLocked = false;
			return;
		}
		this.AnimFrame = this.AnimFrames[this.FrameTick / num];
	}

	/// <summary>
	/// Draws TextBuffer with a sprite beside it and moves both up one pixel per call.
	/// </summary>
	private void DrawSpeechBubble(UiDrawer graphics)
	{
		if (!this.IsTextShowing)
		{
			return;
		}
		TextStyle.PaletteStyle3.DrawText(graphics, this.TextBuffer, this.PosX, this.PosY - this.TextScrollOffset, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth);
		graphics.DrawSpriteWithFlags(GameScreen2.CupSprite, this.PosX + 20, this.PosY - this.TextScrollOffset + 10, 3, false);
		this.TextScrollOffset++;
		// Once the offset passes 200, which is 201 calls from zero, the buffer is cleared. The
		// text only stays flagged as showing if IsAdvancing is set, and the offset is not reset
		// here.
		if (this.TextScrollOffset > 200)
		{
			this.IsTextShowing = this.IsAdvancing;
			this.TextBuffer = string.Empty;
		}
	}

	/// <summary>
	/// Stores the current position as home and the destination as target, then faces toward the
	/// target. A target strictly to the right gives Direction 2 and PowerMid. Equal or smaller x
	/// gives Direction 0 and PowerLow.
	/// </summary>
	public void SetDirection(int destinationX, int destinationY)
	{
		this.IsReturning = true;
		this.targetX = destinationX;
		this.targetY = destinationY;
		this.homeX = this.PosX;
		this.homeY = this.PosY;
		if (this.targetX > this.homeX)
		{
			this.PowerLevel = Character.PowerMid;
			this.Direction = 2;
			return;
		}
		this.PowerLevel = Character.PowerLow;
		this.Direction = 0;
	}

	/// <summary>
	/// Starts a health-change display. The old value is kept in PreviousBattlefield, and the
	/// magnitude goes into chatIndex and StatusText. The new value becomes TargetBattlefield, and
	/// DrawHealthChange waits for CurrentBattlefield to reach it.
	/// </summary>
	public void ApplyHealthChange(int newHealth, byte chatLine)
	{
		this.PreviousBattlefield = this.CurrentBattlefield;
		GameHelper.LogDebugMessage("UPDATE HP nexHP= " + newHealth.ToString());
		this.IsChatOpen = true;
		this.ChatLine = chatLine;
		// An unchanged value falls into the else branch, so it shows "+ 0" with chatFlipped set.
		if (newHealth < this.CurrentBattlefield)
		{
			this.chatIndex = GameHelper.AbsoluteValueB(this.CurrentBattlefield - newHealth);
			this.StatusText = "- " + this.chatIndex.ToString();
			this.chatFlipped = false;
		}
		else
		{
			this.chatFlipped = true;
			this.chatIndex = GameHelper.AbsoluteValueB(newHealth - this.CurrentBattlefield);
			this.StatusText = "+ " + this.chatIndex.ToString();
		}
		// AngleStep is the difference divided by 20, with a minimum of 1. A change of 45 gives 2,
		// and a change of 10 gives 0, which is raised to 1.
		this.AngleStep = GameHelper.AbsoluteValueB(newHealth - this.CurrentBattlefield) / 20;
		if (this.AngleStep == 0)
		{
			this.AngleStep = 1;
		}
		this.chatTimer = 25;
		this.TargetBattlefield = newHealth;
	}

	/// <summary>
	/// Draws the running difference between CurrentBattlefield and the PreviousBattlefield
	/// snapshot, 79 pixels above the character.
	/// </summary>
	public void DrawHealthChange(UiDrawer graphics)
	{
		if (!this.IsChatOpen)
		{
			return;
		}
		graphics.SetTintOpaque(16711680);
		int num = this.CurrentBattlefield - this.PreviousBattlefield;
		// A gain uses PaletteStyle7 with an explicit "+". A loss uses PaletteStyle1, and the minus
		// sign comes from the number's own ToString. A zero difference draws nothing.
		TextStyle style = (num > 0) ? TextStyle.PaletteStyle7 : TextStyle.PaletteStyle1;
		if (num != 0)
		{
			style.DrawTextWithStyle(graphics, ((num > 0) ? "+" : string.Empty) + num.ToString(), this.PosX, this.PosY - 79, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, TextStyle.PaletteStyle5);
		}
		// The close timer only counts while the current value equals the target. The display
		// closes on the 31st such call, which also sets GameMain.IsTimerActive.
		if (this.CurrentBattlefield == this.TargetBattlefield)
		{
			this.healthDisplayTimer++;
			if (this.healthDisplayTimer > 30)
			{
				this.healthDisplayTimer = 0;
				this.IsChatOpen = false;
				this.StatusText = string.Empty;
				GameMain.IsTimerActive = true;
			}
		}
	}

	/// <summary>
	/// Linear search of FallFrames. It returns the first matching index, or -1 if the value is
	/// absent.
	/// </summary>
	public int IndexOfValue(int value)
	{
		for (int i = 0; i < this.FallFrames.Length; i++)
		{
			if (value == this.FallFrames[i])
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Draws only in Phase 2.
	/// </summary>
	public void DrawHeldItem(UiDrawer graphics)
	{
		if (this.Phase == 2)
		{
			// While riseOffset is below 25, riseOffset is passed both as a size argument and as an
			// upward shift of the sprite. From 25 on, the sprite is drawn normally and moved by
			// BobOffset.
			if (this.riseOffset < 25)
			{
				graphics.DrawSpriteScaledRotated(Character.SmallSprite, 0, 0, 25, this.riseOffset, 0, this.PosX - 12, this.PosY + 3 - this.riseOffset, 0, false);
				return;
			}
			graphics.DrawSpriteWithFlags(Character.SmallSprite, this.PosX - 12, this.PosY + 3 + this.BobOffset, UiDrawer.FlagFullHeight | UiDrawer.FlagDocked, false);
		}
	}

	/// <summary>
	/// Each sprite is loaded only while its field is null, so repeated calls do not reload.
	/// BarrelSprite is static and shared by every character. The call always sets Mode 3 and
	/// IsHolding.
	/// </summary>
	public void LoadBalloonToon()
	{
		if (this.BalloonBodySprite == null)
		{
			this.BalloonBodySprite = GameMain.LoadImageAsset("/boss/than.png");
		}
		if (Character.BarrelSprite == null)
		{
			Character.BarrelSprite = GameMain.LoadImageAsset("/boss/treo.png");
		}
		if (this.FanSpriteOne == null)
		{
			this.FanSpriteOne = GameMain.LoadImageAsset("/boss/quat1.png");
		}
		if (this.FanSpriteTwo == null)
		{
			this.FanSpriteTwo = GameMain.LoadImageAsset("/boss/quat2.png");
		}
		this.Mode = 3;
		this.IsHolding = true;
		GameHelper.LogDebugMessage("SET BALOON TOON");
	}

	/// <summary>
	/// Applies the same limits UpdateAiming uses. A right-facing character (Direction 2) is capped
	/// at 180 minus the limit, and a left-facing one (Direction 0) is floored at the limit. With a
	/// limit of 30 the range is at most 150 or at least 30.
	/// </summary>
	public void ClampAngleToLimit()
	{
		// The guard only admits Action values up to 18, although AngleLimits has 20 entries.
		if (this.Action <= 18)
		{
			if (this.Direction == 2 && this.Angle > 180 - Character.AngleLimits[(int)this.Action])
			{
				this.Angle = 180 - Character.AngleLimits[(int)this.Action];
			}
			if (this.Direction == 0 && this.Angle < Character.AngleLimits[(int)this.Action])
			{
				this.Angle = Character.AngleLimits[(int)this.Action];
			}
		}
	}

	/// <summary>
	/// Maps an effect id to a draw routine. Ids 25 and 26 share DrawSelectedIcon with variant 0 or
	/// 1. Ids 14, 15, 23, 24 and any unlisted id draw nothing.
	/// </summary>
	public static void DispatchWeaponEffect(int effectId, int x, int y, UiDrawer graphics)
	{
		switch (effectId)
		{
		case 13:
			Character.DrawTargetCursor(graphics, x, y);
			return;
		case 16:
			Character.DrawAnimatedIcon(graphics, x, y);
			return;
		case 17:
			Character.TickBlink(graphics, x, y);
			return;
		case 22:
			Character.DrawBanner(graphics, x, y);
			return;
		case 25:
			Character.DrawSelectedIcon(graphics, 0, x, y);
			return;
		case 26:
			Character.DrawSelectedIcon(graphics, 1, x, y);
			return;
		case 14:
		case 15:
		case 23:
		case 24:
			return;
		}
	}

	/// <summary>
	/// The hit box is 20 pixels wide, centred on PosX, and spans the 40 pixels above PosY. On a hit
	/// the selected monster is attached to this character: its grid state is cleared, Parent is set
	/// and SelectedWeapon takes this Kind.
	/// </summary>
	public bool TryPickUp(int pointerX, int pointerY)
	{
		if (GameHelper.IsInsideRect(pointerX, pointerY, this.PosX - 10, this.PosY - 40, 20, 40))
		{
			GameBoard.GetSelectedMonster().gridState = null;
			GameBoard.GetSelectedMonster().Parent = this;
			GameBoard.GetSelectedMonster().SelectedWeapon = this.Kind;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Recomputes the aim angle from the pointer. It does nothing while the pointer x still equals
	/// the drag start x.
	/// </summary>
	public void UpdateAiming()
	{
		if (GameMain.PointerX == GameMain.DragStartX)
		{
			return;
		}
		// GroundLimit grows by 10 per call up to 250. This happens before the animation checks, so
		// it also grows while animating or reloading.
		int num = this.GroundLimit;
		this.GroundLimit = num + 10;
		if (this.GroundLimit > 250)
		{
			this.GroundLimit = 250;
		}
		if (this.IsAnimating || this.IsReloading)
		{
			return;
		}
		// Outside a pose the character is reset instead of aimed.
		if (!this.IsInPose() && !this.IsAnimating)
		{
			this.ResetState();
			return;
		}
		int num2;
		// Builds the vector from pointer to character, corrected by ActorController's position.
		// Board style 14 negates the x component, and other styles negate y. FireWeapon sets
		// BoardStyle back to -1, which selects the second form.
		if (GameplayScreen.BoardStyle == 14)
		{
			int b = this.PosX - GameMain.PointerX - ActorController.PositionX;
			int b2 = this.PosY - GameMain.PointerY - ActorController.PositionY;
			num2 = GameHelper.ComputeAngleDegrees(-b, b2);
		}
		else
		{
			int b3 = this.PosX - GameMain.PointerX - ActorController.PositionX;
			int b4 = this.PosY - GameMain.PointerY - ActorController.PositionY;
			num2 = GameHelper.ComputeAngleDegrees(b3, -b4);
		}
		// A left-facing character only accepts raw angles from 90 to 270, shifted by -180 into
		// -90..90, floored at the action limit and capped at 89. For example, 200 becomes 20, and
		// with a limit of 30 it is raised to 30. Raw angles outside the range leave Angle
		// unchanged.
		if (this.Direction == 0 && num2 >= 90 && num2 <= 270)
		{
			this.Angle = num2 - 180;
			if (this.Angle < Character.AngleLimits[(int)this.Action])
			{
				this.Angle = Character.AngleLimits[(int)this.Action];
			}
			if (this.Angle > 89)
			{
				this.Angle = 89;
			}
		}
		// A right-facing character only accepts 0..90 or 270..360, shifted by 180 in whichever
		// direction stays non-negative. For example, 300 becomes 120, while 30 becomes 210 and,
		// with a limit of 20, is cut to 160. The result is then floored at 90.
		if (this.Direction == 2 && ((num2 >= 0 && num2 <= 90) || (num2 >= 270 && num2 <= 360)))
		{
			if (num2 - 180 >= 0)
			{
				this.Angle = num2 - 180;
			}
			else
			{
				this.Angle = num2 + 180;
			}
			if (this.Angle > 180 - Character.AngleLimits[(int)this.Action])
			{
				this.Angle = 180 - Character.AngleLimits[(int)this.Action];
			}
			if (this.Angle < 90)
			{
				this.Angle = 90;
			}
		}
		// OppositeAngle is Angle turned half a circle, kept non-negative: 120 gives 300, and -20
		// gives 160.
		if (this.Angle - 180 >= 0)
		{
			this.OppositeAngle = this.Angle - 180;
		}
		else
		{
			this.OppositeAngle = this.Angle + 180;
		}
		if (this.State != 1)
		{
			this.UpdateSprite();
		}
	}

	/// <summary>
	/// Advances the per-cell counters in slots 1 and 2; slot 0 is never touched. A value of -1
	/// means idle. A running counter that started at 0 returns to -1 on its 7th call. Nothing
	/// advances while BackgroundScene.IsPaused is set.
	/// </summary>
	public void UpdateCooldowns()
	{
		if (BackgroundScene.IsPaused)
		{
			return;
		}
		for (int i = 1; i < 3; i++)
		{
			if (this.cellFrameIndex[i] != -1)
			{
				this.cellFrameIndex[i]++;
				if (this.cellFrameIndex[i] >= 7)
				{
					this.cellFrameIndex[i] = -1;
				}
			}
		}
	}

	/// <summary>
	/// Loops IdleFrames with 3 ticks per frame, or 6 at high frame rate, and mirrors the frame into
	/// DisplayFrame. The sound plays whenever a call starts with FrameTick at 0, which is the first
	/// call and the call after each wrap.
	/// </summary>
	public void AdvanceAnimation()
	{
		int num = !GameScreen2.IsHighFps() ? 3 : 6;
		if (this.FrameTick == 0)
		{
			AudioManager.PlayFxByOffset(AudioManager.SoundCode57, 10f);
		}
		this.FrameTick++;
		// Uses > on (Length - 1) * num, so the last frame is shown for one tick only. With 4
		// frames and 3 ticks, tick 9 shows frame 3, and tick 10 wraps to 0 and shows frame 0.
		if (this.FrameTick > (this.IdleFrames.Length - 1) * num)
		{
			this.FrameTick = 0;
		}
		this.AnimFrame = this.IdleFrames[this.FrameTick / num];
		this.DisplayFrame = this.AnimFrame;
	}

	/// <summary>
	/// Picks PowerLevel from the quadrant of the reference point relative to the character's
	/// position. Quadrant results 0 to 3 map to PowerLow through PowerMax, and any other result
	/// leaves PowerLevel unchanged.
	/// </summary>
	public void UpdateDirectionFromGrid()
	{
		int num = this.CollisionMaskA[3][1];
		int num2 = this.CollisionMaskB[4][2];
		switch (BattleUnit.ComputeQuadrantDirectionFour(this.PosX, this.PosY, num, num2))
		{
		case 0:
			this.PowerLevel = Character.PowerLow;
			return;
		case 1:
			this.PowerLevel = Character.PowerMid;
			return;
		case 2:
			this.PowerLevel = Character.PowerHigh;
			return;
		case 3:
			this.PowerLevel = Character.PowerMax;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Preloads every part sprite the 30 frames of FrameTable can show. Each part id that is not -1
	/// is resolved to a sprite group once. Then, for each frame, the slot at element 0 of that
	/// part's FrameTable row is passed to SpriteCache.EnsureSlotE.
	/// </summary>
	public void DrawAssembledFrames()
	{
		SlotGroup backLimbGroup = null;
		SlotGroup backLimbIdGroup = null;
		SlotGroup bodyGroup = null;
		SlotGroup damageGroup = null;
		SlotGroup secondaryGroup = null;
		SlotGroup accessoryGroup = null;
		if (this.BackLimbIndex != -1)
		{
			backLimbGroup = GameMain.SpriteGroups[(int)this.BackLimbIndex];
		}
		if (this.BackLimbId != -1)
		{
			backLimbIdGroup = GameMain.SpriteGroups[(int)this.BackLimbId];
		}
		if (this.BodyPartId != -1)
		{
			bodyGroup = GameMain.SpriteGroups[(int)this.BodyPartId];
		}
		if (this.Damage != -1)
		{
			damageGroup = GameMain.SpriteGroups[(int)this.Damage];
		}
		if (this.SecondarySpriteIndex != -1)
		{
			secondaryGroup = GameMain.SpriteGroups[(int)this.SecondarySpriteIndex];
		}
		if (this.AccessoryPartId != -1)
		{
			accessoryGroup = GameMain.SpriteGroups[(int)this.AccessoryPartId];
		}
		// The loop writes AnimFrame as it goes, so AnimFrame is left at 29 afterwards.
		for (int i = 0; i < 30; i++)
		{
			this.AnimFrame = i;
			if (this.Damage != -1)
			{
				SpriteCache.EnsureSlotE(damageGroup.Slots[Character.FrameTable[this.AnimFrame][3][0]].SpriteId);
			}
			if (this.AccessoryPartId != -1)
			{
				SpriteCache.EnsureSlotE(accessoryGroup.Slots[Character.FrameTable[this.AnimFrame][5][0]].SpriteId);
			}
			if (this.BackLimbIndex != -1)
			{
				SpriteCache.EnsureSlotE(backLimbGroup.Slots[Character.FrameTable[this.AnimFrame][0][0]].SpriteId);
			}
			// When there is a secondary part but no back limb, group 59 is used for row 0. The
			// secondary sprite is preloaded only in this case.
			if (this.SecondarySpriteIndex != -1 && this.BackLimbIndex == -1)
			{
				backLimbGroup = GameMain.SpriteGroups[59];
				SpriteCache.EnsureSlotE(backLimbGroup.Slots[Character.FrameTable[this.AnimFrame][0][0]].SpriteId);
				SpriteCache.EnsureSlotE(secondaryGroup.Slots[Character.FrameTable[this.AnimFrame][4][0]].SpriteId);
			}
			if (this.BackLimbId != -1)
			{
				SpriteCache.EnsureSlotE(backLimbIdGroup.Slots[Character.FrameTable[this.AnimFrame][1][0]].SpriteId);
			}
			if (this.BodyPartId != -1)
			{
				SpriteCache.EnsureSlotE(bodyGroup.Slots[Character.FrameTable[this.AnimFrame][2][0]].SpriteId);
			}
		}
	}

	/// <summary>
	/// Marks the weapon as fired and records the shot through SaveState. Direction2 is read before
	/// MapWeaponToIndex runs, so the fallback SaveState calls use the value from before that call.
	/// </summary>
	private void FireWeapon()
	{
		this.IsInvisible = false;
		Character.IsScrolling = true;
		this.isRotating = true;
		this.ShotCount = 1;
		Character.HasFired = true;
		GameHelper.LogDebugMessage("GUN= " + this.Action.ToString());
		sbyte direction = this.Direction2;
		this.MapWeaponToIndex();
		// Input code 2 doubles the shot count from 1 to 2 and keeps the captured direction. Each
		// other listed code saves its own fixed state with a count of 1. Every matched code clears
		// InputCode to -1.
		if (this.InputCode == 2)
		{
			this.ShotCount *= 2;
			this.InputCode = -1;
			this.SaveState(direction, this.ShotCount);
		}
		else if (this.InputCode == 1)
		{
			this.InputCode = -1;
			this.SaveState(5, 1);
		}
		else if (this.InputCode == 8)
		{
			this.InputCode = -1;
			this.SaveState(4, 1);
		}
		else if (this.InputCode == 11)
		{
			this.InputCode = -1;
			this.SaveState(16, 1);
		}
		else if (this.InputCode == 6)
		{
			this.InputCode = -1;
			this.SaveState(6, 1);
		}
		else if (this.InputCode == 7)
		{
			this.InputCode = -1;
			this.SaveState(7, 1);
		}
		else if (this.InputCode == 9)
		{
			this.InputCode = -1;
			this.SaveState(8, 1);
		}
		else if (this.InputCode == 30)
		{
			this.InputCode = -1;
			this.SaveState(56, 1);
		}
		else if (this.InputCode == 16)
		{
			this.InputCode = -1;
			this.SaveState(14, 1);
		}
		else if (this.InputCode == 17)
		{
			this.InputCode = -1;
			this.SaveState(13, 1);
		}
		else if (this.InputCode == 18)
		{
			this.InputCode = -1;
			this.SaveState(22, 1);
		}
		else if (this.InputCode == 19)
		{
			this.InputCode = -1;
			this.SaveState(26, 1);
		}
		else if (this.InputCode == 20)
		{
			this.InputCode = -1;
			this.SaveState(25, 1);
		}
		else if (this.InputCode == 21)
		{
			this.InputCode = -1;
			this.SaveState(23, 1);
		}
		else if (this.InputCode == 22)
		{
			this.InputCode = -1;
			this.SaveState(28, 1);
		}
		else if (this.InputCode == 23)
		{
			this.InputCode = -1;
			this.SaveState(30, 1);
		}
		else if (this.InputCode == 24)
		{
			this.InputCode = -1;
			this.SaveState(50, 1);
		}
		else if (this.InputCode == 25)
		{
			this.InputCode = -1;
			this.SaveState(51, 1);
		}
		else if (this.InputCode == 26)
		{
			this.InputCode = -1;
			this.SaveState(52, 1);
		}
		else if (this.InputCode == 27)
		{
			this.InputCode = -1;
			this.SaveState(53, 1);
		}
		else if (this.InputCode == 28)
		{
			this.InputCode = -1;
			this.SaveState(54, 1);
		}
		else if (this.InputCode == 29)
		{
			this.InputCode = -1;
			this.SaveState(55, 1);
		}
		else if (this.InputCode == 31)
		{
			this.InputCode = -1;
			this.SaveState(57, 1);
		}
		else if (this.InputCode == 42)
		{
			this.InputCode = -1;
			this.SaveState(58, 1);
		}
		else
		{
			this.SaveState(direction, this.ShotCount);
		}
		// Clears both hold timers. Resetting BoardStyle here changes which vector form
		// UpdateAiming uses on its next call.
		this.FireHoldTime = 0f;
		this.ReleaseHoldTime = 0f;
		GameplayScreen.BoardStyle = -1;
	}

	/// <summary>
	/// Sets the anchor point and clears the overlay flag.
	/// </summary>
	public void SetPosition3(int x, int y)
	{
		this.AnchorX = x;
		this.AnchorY2 = y;
		this.HasEffectOverlay = false;
	}

	public static bool IsActive3 = true;

	public static bool IsPaused;

	/// <summary>
	/// Angle limit per Action value, 20 entries. ClampAngleToLimit and UpdateAiming use each entry
	/// as the floor for Direction 0 and as 180 minus it for the ceiling in Direction 2.
	/// UpdateAiming indexes this table without the Action guard that ClampAngleToLimit applies.
	/// </summary>
	public static int[] AngleLimits = new int[]
	{
		-45,
		-45,
		-45,
		30,
		20,
		0,
		-45,
		1,
		-45,
		20,
		20,
		0,
		0,
		-45,
		0,
		0,
		-45,
		-45,
		-45,
		30
	};

	public static bool HasFired;

	/// <summary>
	/// 25 entries, all null until assigned.
	/// </summary>
	public static Texture2[] Sprites = new Texture2[25];

	public static int SpriteWidth = 20;

	public static int ChargeUnit = 35;

	/// <summary>
	/// Values 0 to 3 written to PowerLevel by SetDirection and UpdateDirectionFromGrid. These are
	/// mutable statics, so changing one changes it for every character.
	/// </summary>
	public static int PowerLow = 0;

	public static int PowerMid = 1;

	public static int PowerHigh = 2;

	public static int PowerMax = 3;

	public static short[] ShortBuffer = null;

	public static short[] PhaseOffsets = new short[]
	{
		0,
		6,
		11,
		16,
		21
	};

	public static short[] ColumnOneIndices = new short[]
	{
		1,
		7,
		13,
		43,
		23,
		33,
		38,
		47,
		18,
		51
	};

	public static short[] ColumnTwoIndices = new short[]
	{
		2,
		8,
		12,
		42,
		22,
		34,
		39,
		46,
		17,
		50
	};

	public static short[] ColumnThreeIndices = new short[]
	{
		3,
		9,
		14,
		44,
		24,
		35,
		40,
		48,
		19,
		52
	};

	public static short[] ColumnFourIndices = new short[]
	{
		4,
		10,
		15,
		45,
		25,
		36,
		41,
		49,
		20,
		53
	};

	public static short[] ExtraIndices = new short[]
	{
		57,
		58,
		56,
		55,
		54,
		27,
		5
	};

	/// <summary>
	/// 30 frames, each holding 7 rows of three integers. DrawAssembledFrames reads element 0 of
	/// rows 0 to 5 as a slot index for each part, and its loop count of 30 must match the number of
	/// frames.
	/// </summary>
	public static int[][][] FrameTable = new int[][][]
	{
		new int[][]
		{
			new int[]
			{
				0,
				-9,
				-33
			},
			new int[]
			{
				0,
				-5,
				-8
			},
			new int[]
			{
				0,
				-6,
				-15
			},
			new int[]
			{
				5,
				-17,
				-24
			},
			new int[]
			{
				0,
				-9,
				-33
			},
			new int[]
			{
				0,
				-14,
				-20
			},
			new int[]
			{
				0,
				-17,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-9,
				-32
			},
			new int[]
			{
				0,
				-5,
				-8
			},
			new int[]
			{
				0,
				-6,
				-14
			},
			new int[]
			{
				5,
				-17,
				-23
			},
			new int[]
			{
				0,
				-9,
				-32
			},
			new int[]
			{
				0,
				-14,
				-19
			},
			new int[]
			{
				0,
				-17,
				-32
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-4,
				-33
			},
			new int[]
			{
				1,
				-4,
				-11
			},
			new int[]
			{
				1,
				-3,
				-16
			},
			new int[]
			{
				3,
				-14,
				-44
			},
			new int[]
			{
				0,
				-4,
				-34
			},
			new int[]
			{
				0,
				-11,
				-21
			},
			new int[]
			{
				0,
				-14,
				-44
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				2,
				-7,
				-9
			},
			new int[]
			{
				2,
				-7,
				-16
			},
			new int[]
			{
				3,
				-16,
				-44
			},
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				0,
				-13,
				-22
			},
			new int[]
			{
				0,
				-16,
				-44
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-5,
				-32
			},
			new int[]
			{
				3,
				-6,
				-9
			},
			new int[]
			{
				3,
				-4,
				-16
			},
			new int[]
			{
				3,
				-13,
				-44
			},
			new int[]
			{
				0,
				-5,
				-33
			},
			new int[]
			{
				0,
				-11,
				-22
			},
			new int[]
			{
				0,
				-13,
				-44
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				4,
				-8,
				-10
			},
			new int[]
			{
				4,
				-7,
				-16
			},
			new int[]
			{
				3,
				-15,
				-46
			},
			new int[]
			{
				0,
				-6,
				-34
			},
			new int[]
			{
				0,
				-14,
				-23
			},
			new int[]
			{
				0,
				-15,
				-46
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-8,
				-33
			},
			new int[]
			{
				5,
				-7,
				-10
			},
			new int[]
			{
				5,
				-6,
				-17
			},
			new int[]
			{
				3,
				-17,
				-46
			},
			new int[]
			{
				0,
				-8,
				-34
			},
			new int[]
			{
				0,
				-15,
				-22
			},
			new int[]
			{
				0,
				-17,
				-46
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-10,
				-33
			},
			new int[]
			{
				0,
				-6,
				-8
			},
			new int[]
			{
				0,
				-7,
				-15
			},
			new int[]
			{
				3,
				-19,
				-42
			},
			new int[]
			{
				0,
				-10,
				-33
			},
			new int[]
			{
				0,
				-15,
				-20
			},
			new int[]
			{
				0,
				-19,
				-42
			}
		},
		new int[][]
		{
			new int[]
			{
				1,
				-12,
				-33
			},
			new int[]
			{
				0,
				-6,
				-8
			},
			new int[]
			{
				0,
				-7,
				-17
			},
			new int[]
			{
				3,
				-19,
				-44
			},
			new int[]
			{
				1,
				-13,
				-33
			},
			new int[]
			{
				0,
				-13,
				-20
			},
			new int[]
			{
				0,
				-19,
				-44
			}
		},
		new int[][]
		{
			new int[]
			{
				1,
				-12,
				-33
			},
			new int[]
			{
				0,
				-6,
				-8
			},
			new int[]
			{
				5,
				-6,
				-17
			},
			new int[]
			{
				3,
				-16,
				-48
			},
			new int[]
			{
				1,
				-13,
				-33
			},
			new int[]
			{
				0,
				-13,
				-20
			},
			new int[]
			{
				0,
				-16,
				-48
			}
		},
		new int[][]
		{
			new int[]
			{
				1,
				-12,
				-33
			},
			new int[]
			{
				0,
				-6,
				-8
			},
			new int[]
			{
				7,
				-6,
				-19
			},
			new int[]
			{
				1,
				-17,
				-30
			},
			new int[]
			{
				1,
				-13,
				-33
			},
			new int[]
			{
				0,
				-13,
				-20
			},
			new int[]
			{
				0,
				-17,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				6,
				-3,
				-15
			},
			new int[]
			{
				0,
				-15,
				-19
			},
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				0,
				-14,
				-20
			},
			new int[]
			{
				0,
				-15,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				1,
				-8,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				7,
				-3,
				-18
			},
			new int[]
			{
				1,
				-10,
				-27
			},
			new int[]
			{
				1,
				-10,
				-33
			},
			new int[]
			{
				0,
				-13,
				-19
			},
			new int[]
			{
				0,
				-12,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				2,
				-12,
				-30
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				8,
				-3,
				-18
			},
			new int[]
			{
				2,
				-9,
				-33
			},
			new int[]
			{
				1,
				-12,
				-30
			},
			new int[]
			{
				0,
				-13,
				-18
			},
			new int[]
			{
				0,
				-12,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				3,
				-12,
				-31
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				9,
				-2,
				-23
			},
			new int[]
			{
				3,
				-2,
				-43
			},
			new int[]
			{
				1,
				-14,
				-31
			},
			new int[]
			{
				0,
				-12,
				-18
			},
			new int[]
			{
				0,
				-14,
				-43
			}
		},
		new int[][]
		{
			new int[]
			{
				3,
				-12,
				-32
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				9,
				-4,
				-24
			},
			new int[]
			{
				4,
				2,
				-45
			},
			new int[]
			{
				1,
				-14,
				-32
			},
			new int[]
			{
				0,
				-11,
				-18
			},
			new int[]
			{
				0,
				-14,
				-43
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-7,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				5,
				-4,
				-17
			},
			new int[]
			{
				5,
				-16,
				-28
			},
			new int[]
			{
				0,
				-7,
				-34
			},
			new int[]
			{
				0,
				-14,
				-22
			},
			new int[]
			{
				0,
				-15,
				-34
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-7,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				5,
				-3,
				-14
			},
			new int[]
			{
				6,
				-11,
				-36
			},
			new int[]
			{
				0,
				-7,
				-34
			},
			new int[]
			{
				0,
				-15,
				-22
			},
			new int[]
			{
				0,
				-12,
				-36
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-31
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				6,
				-3,
				-14
			},
			new int[]
			{
				0,
				-15,
				-18
			},
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				0,
				-14,
				-19
			},
			new int[]
			{
				0,
				-15,
				-31
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				8,
				-3,
				-8
			},
			new int[]
			{
				6,
				-3,
				-15
			},
			new int[]
			{
				0,
				-15,
				-19
			},
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				0,
				-14,
				-20
			},
			new int[]
			{
				0,
				-15,
				-32
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-31
			},
			new int[]
			{
				9,
				-3,
				-7
			},
			new int[]
			{
				6,
				-3,
				-14
			},
			new int[]
			{
				0,
				-15,
				-18
			},
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				0,
				-14,
				-19
			},
			new int[]
			{
				0,
				-15,
				-31
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-30
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				6,
				-3,
				-13
			},
			new int[]
			{
				0,
				-15,
				-17
			},
			new int[]
			{
				0,
				-6,
				-31
			},
			new int[]
			{
				0,
				-14,
				-18
			},
			new int[]
			{
				0,
				-15,
				-30
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				8,
				-3,
				-8
			},
			new int[]
			{
				6,
				-3,
				-15
			},
			new int[]
			{
				0,
				-15,
				-19
			},
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				0,
				-14,
				-20
			},
			new int[]
			{
				0,
				-15,
				-32
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-6,
				-32
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				6,
				-3,
				-15
			},
			new int[]
			{
				0,
				-17,
				-19
			},
			new int[]
			{
				0,
				-6,
				-33
			},
			new int[]
			{
				0,
				-14,
				-20
			},
			new int[]
			{
				0,
				-15,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				1,
				-8,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				7,
				-3,
				-18
			},
			new int[]
			{
				1,
				-12,
				-26
			},
			new int[]
			{
				1,
				-10,
				-33
			},
			new int[]
			{
				0,
				-13,
				-19
			},
			new int[]
			{
				0,
				-12,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				2,
				-12,
				-30
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				8,
				-3,
				-18
			},
			new int[]
			{
				2,
				-11,
				-31
			},
			new int[]
			{
				1,
				-12,
				-30
			},
			new int[]
			{
				0,
				-13,
				-18
			},
			new int[]
			{
				0,
				-12,
				-33
			}
		},
		new int[][]
		{
			new int[]
			{
				3,
				-12,
				-31
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				9,
				-2,
				-23
			},
			new int[]
			{
				3,
				-3,
				-41
			},
			new int[]
			{
				1,
				-14,
				-31
			},
			new int[]
			{
				0,
				-12,
				-18
			},
			new int[]
			{
				0,
				-14,
				-43
			}
		},
		new int[][]
		{
			new int[]
			{
				3,
				-12,
				-32
			},
			new int[]
			{
				7,
				-7,
				-8
			},
			new int[]
			{
				9,
				-4,
				-24
			},
			new int[]
			{
				4,
				2,
				-43
			},
			new int[]
			{
				1,
				-14,
				-32
			},
			new int[]
			{
				0,
				-11,
				-18
			},
			new int[]
			{
				0,
				-14,
				-43
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-7,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				5,
				-4,
				-17
			},
			new int[]
			{
				5,
				-18,
				-29
			},
			new int[]
			{
				0,
				-7,
				-34
			},
			new int[]
			{
				0,
				-14,
				-22
			},
			new int[]
			{
				0,
				-15,
				-34
			}
		},
		new int[][]
		{
			new int[]
			{
				0,
				-7,
				-33
			},
			new int[]
			{
				6,
				-7,
				-10
			},
			new int[]
			{
				5,
				-3,
				-14
			},
			new int[]
			{
				6,
				-13,
				-38
			},
			new int[]
			{
				0,
				-7,
				-34
			},
			new int[]
			{
				0,
				-15,
				-22
			},
			new int[]
			{
				0,
				-12,
				-36
			}
		}
	};

	/// <summary>
	/// These textures load during Character's static initialization, once for all instances.
	/// </summary>
	public static Texture2 BongImage = GameMain.LoadImageAsset("/item/bongbong.png");

	public static Texture2 BoxImage = GameMain.LoadImageAsset("/item/box.png");

	public static Texture2 BoxTwoImage = GameMain.LoadImageAsset("/item/box2.png");

	public static Texture2 EmptyBoxImage = GameMain.LoadImageAsset("/item/boxEmpty.png");

	/// <summary>
	/// Zero-length array, so loops over it do nothing.
	/// </summary>
	public static ItemInfo2[] EmptyItems = new ItemInfo2[0];

	/// <summary>
	/// Four slots, null until filled.
	/// </summary>
	public static ItemInfo2[] QuickSlots = new ItemInfo2[4];

	/// <summary>
	/// Seven slots, null until filled.
	/// </summary>
	public static ItemInfo2[] BackupSlots = new ItemInfo2[7];
}
