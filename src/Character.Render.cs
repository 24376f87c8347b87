/*
 * Per-frame behaviour and drawing for a character: horizontal movement with facing changes,
 * tick-driven timers, a layered part-by-part sprite render, an aim arc, a colour or tile marker,
 * and a value that steps toward a target over several ticks. SetHeading writes Direction, Offset
 * and Angle, and Render, DrawAimArc and ClampAngle4 later read them to choose mirrored or
 * unmirrored drawing and angle bounds. SetTargetPosition sets TargetBattlefield and AngleStep, and
 * StepTowardTarget then uses them each tick once IsChatOpen is true. Initialize creates the static
 * cellRenderer that DrawHalo draws with, so Initialize must run before DrawHalo.
 */
using System;

public partial class Character
{
    /// <summary>
    /// Because IsAttackCharging is set to true just above, the lock check comes down to IsInPose()
    /// and !IsLocked. When both hold, the pose locks once and the animation restarts at its first
    /// frame.
    /// </summary>
    public void SetHeading(int heading)
	{
		GameBoard.GetSelectedMonster().SelectedWeapon = GameMain.AnimationTimer.FindNearestAlly();
		this.BaseSpeed = 4;
		this.IsAttackCharging = true;
		if (this.IsInPose() && this.IsAttackCharging && !this.IsLocked)
		{
			this.IsLocked = true;
			this.AnimFrame = this.AnimFrames[0];
		}
		this.UpdateSideAim();
		// States 0, 2 and 8 move into state 1, and AnimTimer restarts at 4. Any other state keeps
		// its value.
		if (this.State != 10 && (this.State == 0 || this.State == 2 || this.State == 8))
		{
			this.State = 1;
			this.AnimTimer = 4;
		}
		if (this.State != 3)
		{
			// Offset keeps the facing from before this call, and Render draws with it in place of
			// Direction. Only heading 0 or 2 changes Direction. A real turn mirrors Angle around
			// 90, so Angle 30 facing 2 becomes 150 when heading is 0. Other heading values leave
			// the facing alone.
			this.Offset = this.Direction;
			if (heading != 0)
			{
				if (heading == 2)
				{
					if (this.Direction != 2)
					{
						this.Angle = 180 - this.Angle;
					}
					this.Direction = 2;
				}
			}
			else
			{
				if (this.Direction != 0)
				{
					this.Angle = 180 - this.Angle;
				}
				this.Direction = 0;
			}
		}
		// Movement only happens in states 1 and 10. State 3 has already skipped the facing update
		// above.
		if (this.State != 1 && this.State != 10)
		{
			return;
		}
		// Each call where Kind matches ClickCount lowers GroundLimit by 10, down to a floor of
		// 125. For example, 130 becomes 125 and stays there.
		if (this.Kind == GameplayScreen.ClickCount)
		{
			this.GroundLimit -= 10;
			if (this.GroundLimit < 125)
			{
				this.GroundLimit = 125;
			}
		}
		if (!this.HasStarted)
		{
			this.HasStarted = true;
		}
		float speed = this.BaseSpeed;
		// Which advance runs depends on IsAttackCharging, which this method set to true above.
		// AdvanceAnimation3 runs in state 1 either way.
		if (this.State == 1)
		{
			if (this.IsAttackCharging)
			{
				this.AdvanceAnimation();
			}
			else
			{
				this.AdvanceAnimation2();
			}
			this.AdvanceAnimation3();
		}
		// The move is all or nothing. Only the destination pixel at the current PosY is tested, so
		// with speed 4 the character either moves exactly 4 pixels or stays. Heading 2 goes left
		// and heading 0 goes right.
		if (heading != 0)
		{
			if (heading == 2 && !GameScreen.ChatMessage.IsPixelBlocked((int)((float)this.PosX - speed), this.PosY))
			{
				this.PosX -= (int)speed;
			}
		}
		else if (!GameScreen.ChatMessage.IsPixelBlocked((int)((float)this.PosX + speed), this.PosY))
		{
			this.PosX += (int)speed;
		}
		// BaseX follows the new position. IsAdvancing is set when bit 4 is clear in the map flag
		// under the character. This method never clears it.
		this.BaseX = this.PosX;
		if ((GameScreen.ChatMessage.ReadFlagForPixel(this.PosX, this.PosY) & 4) != 4)
		{
			this.IsAdvancing = true;
		}
	}

	/// <summary>
	/// This is a linear search that starts at index 1, so FallFrames[0] is never matched. The first
	/// match wins, and -1 means not found.
	/// </summary>
	public int FindIndex(int displayFrame)
	{
		for (int i = 1; i < this.FallFrames.Length; i++)
		{
			if (displayFrame == this.FallFrames[i])
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Shared by all characters, the counter runs 1..19 and then wraps to 0. That makes a 20-call
	/// cycle: 11 calls (counter 0..10) with BlinkOffset -1 and 9 calls (11..19) with 0.
	/// </summary>
	public static void TickBlink(UiDrawer g, int x, int y)
	{
		Character.BlinkCounter++;
		if (Character.BlinkCounter == 20)
		{
			Character.BlinkCounter = 0;
		}
		if (Character.BlinkCounter <= 10)
		{
			Character.BlinkOffset = -1;
			return;
		}
		Character.BlinkOffset = 0;
	}

	/// <summary>
	/// The state only changes on the 26th call after HurtFrame was 0. At that point, a
	/// CurrentBattlefield at or below zero calls Die() and returns without resetting HurtFrame.
	/// Otherwise the state drops to 0 and the counter starts over.
	/// </summary>
	public void UpdateIdleTimer()
	{
		this.HurtFrame++;
		if (this.HurtFrame > 25)
		{
			if (this.CurrentBattlefield <= 0)
			{
				this.Die();
				return;
			}
			this.State = 0;
			this.UpdateSprite();
			this.HurtFrame = 0;
		}
	}

	/// <summary>
	/// The arc starts at 270 and sweeps 90 - limit degrees. The negative-limit branch gives the
	/// same number, so limit 20 gives 70 and limit -15 gives 105. Facing 0 sweeps in one direction,
	/// and any other facing negates the sweep to mirror it. Size falls back to 100 when there is no
	/// circle sprite. Both values centre the arc at 3 pixels left of and 12 pixels above the given
	/// point.
	/// </summary>
	public void DrawAimArc(UiDrawer g, int x, int y)
	{
		if (this.Action <= (short)(Character.AngleLimits.Length - 1))
		{
			int size = 0;
			if (Character.CircleSprite != null)
			{
				size = UiDrawer.GetSafeWidth(Character.CircleSprite);
			}
			else
			{
				size = 100;
			}
			if (this.Direction == 0)
			{
				int rightLimit = Character.AngleLimits[(int)this.Action];
				g.DrawIconByCodeSelect(x - size / 2 - 3, y - size / 2 - 12, Character.CircleSprite, 270, (rightLimit >= 0) ? (90 - rightLimit) : (90 + GameHelper.AbsoluteValueD(rightLimit)), true);
				return;
			}
			int leftLimit = Character.AngleLimits[(int)this.Action];
			g.DrawIconByCodeSelect(x - size / 2 - 3, y - size / 2 - 12, Character.CircleSprite, 270, -((leftLimit >= 0) ? (90 - leftLimit) : (90 + GameHelper.AbsoluteValueD(leftLimit))), true);
		}
	}

	/// <summary>
	/// After this call, PosX and PosY always equal lastX and lastY, which undoes any movement made
	/// since those were recorded.
	/// </summary>
	public void SyncPosition()
	{
		if (this.PosX != this.lastX)
		{
			this.PosX = this.lastX;
		}
		if (this.PosY != this.lastY)
		{
			this.PosY = this.lastY;
		}
	}

	/// <summary>
	/// cellRenderer is created by Initialize. The halo is drawn at half of HaloSize, so 30 draws as
	/// 15.
	/// </summary>
	private void DrawHalo(UiDrawer g)
	{
		if (!BackgroundScene.IsPaused && this.ShowHalo)
		{
			Character.cellRenderer.DrawSegment(this.HaloSize >> 1, this.HaloX, this.HaloY, 0, 3, g, false);
		}
	}

	/// <summary>
	/// This does nothing until IsChatOpen becomes true. SetTargetPosition clears that flag. Each
	/// call moves CurrentBattlefield by AngleStep and snaps to the target on the last step, so it
	/// never overshoots. For example, 100 toward 40 with step 5 goes 95, 90 … 45, then 40. Upward
	/// moves only happen when the gap is more than 1, so a gap of exactly 1 upward stays put.
	/// </summary>
	public void StepTowardTarget()
	{
		if (!this.IsChatOpen)
		{
			return;
		}
		if (this.TargetBattlefield - this.CurrentBattlefield < 0)
		{
			if (this.CurrentBattlefield - this.AngleStep > this.TargetBattlefield)
			{
				this.CurrentBattlefield -= this.AngleStep;
				return;
			}
			this.CurrentBattlefield = this.TargetBattlefield;
			return;
		}
		else if (this.TargetBattlefield - this.CurrentBattlefield > 1)
		{
			if (this.CurrentBattlefield + this.AngleStep < this.TargetBattlefield)
			{
				this.CurrentBattlefield += this.AngleStep;
				return;
			}
			this.CurrentBattlefield = this.TargetBattlefield;
		}
	}

	/// <summary>
	/// PreviousBattlefield keeps the starting value. chatIndex is the absolute distance to the
	/// target, which is appended to StatusText. The target is equal or higher falls into the second
	/// branch.
	/// </summary>
	public void SetTargetPosition(int target, byte line)
	{
		this.PreviousBattlefield = this.CurrentBattlefield;
		GameHelper.ReservedHookL(" " + target.ToString());
		this.IsChatOpen = false;
		this.ChatLine = line;
		if (target < this.CurrentBattlefield)
		{
			this.chatIndex = GameHelper.AbsoluteValueB(this.CurrentBattlefield - target);
			this.StatusText = "Clear rms" + this.chatIndex.ToString();
			this.chatFlipped = true;
		}
		else
		{
			this.chatFlipped = true;
			this.chatIndex = GameHelper.AbsoluteValueB(target - this.CurrentBattlefield);
			this.StatusText = "/eff/teleport_eff.png" + this.chatIndex.ToString();
		}
		// The distance is split into about 12 steps for StepTowardTarget. Moving 100 to 160 gives
		// a step of 5. Distances under 12 give 0, which is raised to 1 so the value still moves.
		this.AngleStep = GameHelper.AbsoluteValueB(target - this.CurrentBattlefield) / 12;
		if (this.AngleStep == 0)
		{
			this.AngleStep = 1;
		}
		this.chatTimer = -53;
		this.TargetBattlefield = target;
	}

	public void DrawSprite(UiDrawer g, float x, float y)
	{
		// The whole image is drawn, with Direction passed as the drawing transform argument.
		g.DrawSpriteScaledRotated(this.spriteImage, 0, 0, UiDrawer.GetSafeWidth(this.spriteImage), UiDrawer.GetSafeMaskHeight(this.spriteImage), 
			this.Direction, x, y, 3, false);
	}

	/// <summary>
	/// Any exception thrown while drawing is caught and discarded, so a bad slot or table index
	/// ends this character's drawing for the frame without stopping the caller. On paths without an
	/// exception, every BeginPivotRotation is matched by a RestoreMatrix.
	/// </summary>
	public void Render(UiDrawer g, float x, float y)
	{
		try
		{
			if (this.BehaviorMode == 5 && this.HasEffectOverlay)
			{
				SpriteCache.DrawTileDefault(g, 1889, this.AnchorX, this.AnchorY2, 0, 3, false);
			}
			if (GameMain.CurrentScreen == GameMain.AnimationTimer)
			{
				this.BobOffset = 0;
			}
			g.BeginPivotRotation(this.BobOffset, (int)x, (int)y);
			// FrameIndex advances every second call and cycles 0..3. It selects a 41×47 cell from
			// a vertical strip, so frame 3 reads from y = 141.
			if (this.State != 5 && this.Action <= 18 && this.IsVisible)
			{
				this.AnimFrame2++;
				if (this.AnimFrame2 == 2)
				{
					this.AnimFrame2 = 0;
					this.FrameIndex++;
					if (this.FrameIndex > 3)
					{
						this.FrameIndex = 0;
						this.AnimOffset = 0;
					}
				}
				g.DrawSpriteScaledRotated(Character.ChatIcon, 0, this.FrameIndex * 47, 41, 47, 0, x, y, 33, false);
			}
			// Each part id of -1 means that part has no group, and the drawing below skips it. The
			// damage group is only looked up in BehaviorMode 0.
			SlotGroup backLimbGroup = null;
			SlotGroup backPartGroup = null;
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
				backPartGroup = GameMain.SpriteGroups[(int)this.BackLimbId];
			}
			if (this.BodyPartId != -1)
			{
				bodyGroup = GameMain.SpriteGroups[(int)this.BodyPartId];
			}
			if (this.Damage != -1 && this.BehaviorMode == 0)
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
			int facing = this.Direction;
			if (this.Offset != -1)
			{
				facing = this.Offset;
			}
			// Phase 2 draws no body at all. Phase 1, and states 8 or 5 outside BehaviorMode 2,
			// draw tile 1298 in place of the parts and return early.
			if (this.Phase == 2)
			{
				g.RestoreMatrix();
			}
			else
			{
				if (facing == 0)
				{
					if (this.Phase == 1)
					{
						if (this.Offset != -1)
						{
							facing = this.Offset;
						}
						SpriteCache.DrawTileDefault(g, 1298, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
						g.RestoreMatrix();
						return;
					}
					if (((this.State == 8 || this.State == 5) && this.BehaviorMode != 2) || this.Phase == 1)
					{
						if (this.Offset != -1)
						{
							facing = this.Offset;
						}
						SpriteCache.DrawTileDefault(g, 1298, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
						g.RestoreMatrix();
						return;
					}
					// Parts draw back to front: damage, accessory, back limb (or group 59 plus the
					// secondary part when there is no back limb), back part, then body. Each
					// FrameTable[AnimFrame][row] holds slot index, dx and dy. The rows used are 3,
					// 5, 0, 4, 1 and 2.
					if (this.Damage != -1 && this.BehaviorMode == 0)
					{
						SpriteCache.DrawTileDefault(g, damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].SpriteId, 
							x + Character.FrameTable[(int)this.AnimFrame][3][1] + damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][3][2] + damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].OffsetY, facing, 0, false);
					}
					if (this.AccessoryPartId != -1)
					{
						SpriteCache.DrawTileDefault(g, accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].SpriteId, 
							x + Character.FrameTable[(int)this.AnimFrame][5][1] + accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].OffsetX, 
							y + Character.FrameTable[(int)this.AnimFrame][5][2] + accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].OffsetY, facing, 0, false);
					}
					if (this.BackLimbIndex != -1)
					{
						SpriteCache.DrawTileDefault(g, backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId,
							x + Character.FrameTable[(int)this.AnimFrame][0][1] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][0][2] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetY, facing, 0, false);
					}
					if (this.SecondarySpriteIndex != -1 && this.BackLimbIndex == -1)
					{
						backLimbGroup = GameMain.SpriteGroups[59];
						SpriteCache.DrawTileDefault(g, backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId,
							x + Character.FrameTable[(int)this.AnimFrame][0][1] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][0][2] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetY, facing, 0, false);
						SpriteCache.DrawTileDefault(g, secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].SpriteId,
							x + Character.FrameTable[(int)this.AnimFrame][4][1] + secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][4][2] + secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].OffsetY, facing, 0, false);
					}
					if (this.BackLimbId != -1)
					{
						SpriteCache.DrawTileDefault(g, backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].SpriteId,
							x + Character.FrameTable[(int)this.AnimFrame][1][1] + backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][1][2] + backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].OffsetY, facing, 0, false);
					}
					if (this.BodyPartId != -1)
					{
						SpriteCache.DrawTileDefault(g, bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].SpriteId,
							x + Character.FrameTable[(int)this.AnimFrame][2][1] + bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][2][2] + bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].OffsetY, facing, 0, false);
					}
					// The two frame pairs swap every two ticks. Counter values 0 and 1 give frames
					// 1 and 3, and 2 and 3 give frames 0 and 2. The front flame sits 6 or 2 pixels
					// right depending on IsFlipped, and the back flame sits 4 pixels left.
					if (this.CanAct())
					{
						int fireFrame;
						if (GameMain.FrameCounter % 4 > 1)
						{
							fireFrame = 0;
						}
						else
						{
							fireFrame = 1;
						}
						int frontFrame = fireFrame;
						g.DrawSpriteWithFlags(Character.FireFrames[frontFrame], (!this.IsFlipped) ? ((float)x + 6f) : ((float)x + 2f), (!this.IsFlipped) ? ((float)y + 1f) : ((float)y + 3f), 
							UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
						int backFrame;
						if (GameMain.FrameCounter % 4 > 1)
						{
							backFrame = 2;
						}
						else
						{
							backFrame = 3;
						}
						g.DrawSpriteWithFlags(Character.FireFrames[backFrame], (float)x - 4f, (!this.IsFlipped) ? ((float)y + 1f) : ((float)y - 2f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
					}
				}
				else
				{
					if (this.Phase == 1)
					{
						if (this.Offset != -1)
						{
							facing = this.Offset;
						}
						SpriteCache.DrawTileDefault(g, 1298, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
						g.RestoreMatrix();
						return;
					}
					if (((this.State == 8 || this.State == 5) && this.BehaviorMode != 2) || this.Phase == 1)
					{
						if (this.Offset != -1)
						{
							facing = this.Offset;
						}
						SpriteCache.DrawTileDefault(g, 1298, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
						g.RestoreMatrix();
						return;
					}
					// In this mirrored branch the x offsets are subtracted and drawing flag 24 is
					// passed. With x 100, dx 5 and OffsetX 2, the part lands at 93 instead of 107.
					// The y offsets do not change.
					if (this.Damage != -1 && this.BehaviorMode == 0)
					{
						SpriteCache.DrawTileDefault(g, damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][3][1] - damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][3][2] + damageGroup.Slots[Character.FrameTable[(int)this.AnimFrame][3][0]].OffsetY, facing, 24, false);
					}
					if (this.AccessoryPartId != -1)
					{
						SpriteCache.DrawTileDefault(g, accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][5][1] - accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][5][2] + accessoryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][5][0]].OffsetY, facing, 24, false);
					}
					if (this.BackLimbIndex != -1)
					{
						SpriteCache.DrawTileDefault(g, backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][0][1] - backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][0][2] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetY, facing, 24, false);
					}
					if (this.SecondarySpriteIndex != -1 && this.BackLimbIndex == -1)
					{
						backLimbGroup = GameMain.SpriteGroups[59];
						SpriteCache.DrawTileDefault(g, backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][0][1] - backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][0][2] + backLimbGroup.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].OffsetY, facing, 24, false);
						SpriteCache.DrawTileDefault(g, secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][4][1] - secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][4][2] + secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].OffsetY, facing, 24, false);
					}
					if (this.BackLimbId != -1)
					{
						SpriteCache.DrawTileDefault(g, backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][1][1] - backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][1][2] + backPartGroup.Slots[Character.FrameTable[(int)this.AnimFrame][1][0]].OffsetY, facing, 24, false);
					}
					if (this.BodyPartId != -1)
					{
						SpriteCache.DrawTileDefault(g, bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].SpriteId,
							x - Character.FrameTable[(int)this.AnimFrame][2][1] - bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].OffsetX,
							y + Character.FrameTable[(int)this.AnimFrame][2][2] + bodyGroup.Slots[Character.FrameTable[(int)this.AnimFrame][2][0]].OffsetY, facing, 24, false);
					}
					// The flames use the same timing as in the other facing, with their x offsets
					// reversed.
					if (this.CanAct())
					{
						int fireFrame;
						if (GameMain.FrameCounter % 4 > 1)
						{
							fireFrame = 0;
						}
						else
						{
							fireFrame = 1;
						}
						int frontFrame = fireFrame;
						g.DrawSpriteWithFlags(Character.FireFrames[frontFrame], (!this.IsFlipped) ? ((float)x - 6f) : ((float)x - 2f), (!this.IsFlipped) ? ((float)y + 1f) : ((float)y + 3f), 
							UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
						int backFrame;
						if (GameMain.FrameCounter % 4 > 1)
						{
							backFrame = 2;
						}
						else
						{
							backFrame = 3;
						}
						g.DrawSpriteWithFlags(Character.FireFrames[backFrame], (float)x + 4f, (!this.IsFlipped) ? ((float)y + 1f) : ((float)y - 2f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
					}
				}
				g.RestoreMatrix();
			}
		}
		catch (Exception) { }
	}

	/// <summary>
	/// A negative Attack is a colour index, so Attack -3 reads RowColors[3]. A 14×8 border is drawn
	/// one pixel beyond the 12×6 fill on every side. Its tint changes when the fill colour is 0 so
	/// the two stay distinct. Zero or positive values are drawn as a tile id.
	/// </summary>
	public void DrawMarker(UiDrawer g, int x, int y, int flags)
	{
		if (this.Bubble == null || this.Name == null)
		{
			return;
		}
		if (this.Bubble.Attack < 0)
		{
			g.SetTintOpaque(0);
			if (LevelSelectScreen.RowColors[-this.Bubble.Attack] == 0)
			{
				g.SetTintOpaque(16777215);
			}
			g.DrawFilledRect(x - 1 - 6, y - 1 - 3, 14, 8, true);
			g.SetTintOpaque(LevelSelectScreen.RowColors[-this.Bubble.Attack]);
			g.DrawFilledRect(x - 6, y - 3, 12, 6, true);
			return;
		}
		SpriteCache.DrawTileDefault(g, this.Bubble.Attack, x, y, 0, flags, true);
	}

	/// <summary>
	/// Only actions 0..13 are bounded. For Direction 4, with limit 20, any Angle above 92 is set to
	/// 134. For Direction 0, Angle is raised to at least the limit. Other directions are left as
	/// they are.
	/// </summary>
	public void ClampAngle4()
	{
		if (this.Action <= 13)
		{
			if (this.Direction == 4 && this.Angle > 112 - Character.AngleLimits[(int)this.Action])
			{
				this.Angle = 154 - Character.AngleLimits[(int)this.Action];
			}
			if (this.Direction == 0 && this.Angle < Character.AngleLimits[(int)this.Action])
			{
				this.Angle = Character.AngleLimits[(int)this.Action];
			}
		}
	}

	public void MarkDirty()
	{
		this.IsHolding = true;
		this.Mode = 4;
	}

	/// <summary>
	/// Nothing is set up while paused. The static images and renderer are built once and shared by
	/// every character. Only rows 1..7 of cellImages get 6-entry arrays, so row 0 stays null.
	/// </summary>
	public void Initialize()
	{
		if (BackgroundScene.IsPaused)
		{
			return;
		}
		if (Character.cellImages == null)
		{
			Character.cellImages = new Texture2[8][];
			for (int i = 1; i < Character.cellImages.Length; i++)
			{
				Character.cellImages[i] = new Texture2[6];
			}
		}
		if (Character.blockImage == null)
		{
			Character.blockImage = GameMain.LoadBannerImage("USED ITEM = ");
		}
		if (Character.cellRenderer == null)
		{
			Character.cellRenderer = new StridedSegmentEmitter(Character.blockImage, -95, -122);
		}
		// The per-instance arrays are allocated again on every call, which discards earlier
		// contents. Only cellFrameIndex[0] starts at -1, and the rest start at 0.
		this.cellOffsetX = new int[0];
		this.cellOffsetY = new int[7];
		this.cellFrameIndex = new int[5];
		this.cellFrameIndex[0] = (this.cellFrameIndex[0] = -1);
	}

	/// <summary>
	/// The action is only recorded here, with a flag marking it pending. The angle is clamped right
	/// away.
	/// </summary>
	public void SetPhase(short action)
	{
		AudioManager.PlayFxByOffset(AudioManager.SoundCode56, 10f);
		this.PendingAction = action;
		this.HasPendingAction = true;
		this.ClampAngleToLimit();
	}
}
