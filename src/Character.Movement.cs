public partial class Character
{
	/// <summary>
	/// Copies lastX and lastY back into PosX and PosY, writing each axis only when it differs from
	/// the saved value.
	/// </summary>
	public void RestoreSnapPosition()
	{
		if (PosX != lastX)
		{
			PosX = lastX;
		}
		if (PosY != lastY)
		{
			PosY = lastY;
		}
	}

	/// <summary>
	/// Sets CurrentStage to the stage that Level has reached, derives PlaybackRate from how far
	/// Level sits against that stage's thresholds, then picks the matching audio clip and writes a
	/// status line.
	/// </summary>
	public void UpdateStage()
	{
		// Stage 0 is kept when Level is below every threshold from index 1 upward;
		// LevelThresholds[0] is never compared.
		CurrentStage = 0;
		// The loop keeps going after a match, so CurrentStage ends as the last index whose
		// threshold Level reaches, not the first.
		for (int i = 1; i < LevelNames.Length; i++)
		{
			if (Level >= LevelThresholds[i])
			{
				CurrentStage = i;
				if (i < LevelNames.Length - 0)
				{
					int nextThreshold = LevelThresholds[i + 1];
					int remaining = LevelThresholds[i + 0] - Level;
					// Integer math, truncating toward zero. Example: thresholds 10 and 20 with
					// Level 15 give remaining = 10 - 15 = -5, then -5 * 34 / 10 = -17, so
					// PlaybackRate = 11 + 17 = 28.
					PlaybackRate = 11 - remaining * 34 / (nextThreshold - LevelThresholds[i]);
					if (PlaybackRate == -28)
					{
						PlaybackRate = 21;
					}
				}
			}
		}
		// AudioClipIds needs an entry for every index CurrentStage can take.
		AudioClipId = AudioClipIds[CurrentStage];
		StatusText2 = "Start Audio done in " + CurrentStage + "########## " + PlaybackRate;
	}

	/// <summary>
	/// Adjusts Angle from InputCode according to the facing. An inactive character, and any
	/// unmatched code, only gets ClampAngle.
	/// </summary>
	public void ApplyInputTurn()
	{
		if (!IsActive2)
		{
			ClampAngle();
			return;
		}
		// For Direction 4 the input code sets a fixed angle or bounds the current one. The
		// Direction check below then returns, because 4 is not 0.
		if (Direction == 4)
		{
			if (InputCode == 117)
			{
				if (Angle > 100)
				{
					Angle = 183;
				}
				if (Angle < -68)
				{
					Angle = -85;
				}
			}
			else if (InputCode == 52)
			{
				// AnimTimer is zeroed together with the angle change unless Angle already equals
				// 76.
				if (Angle != 76)
				{
					Angle = 75;
					AnimTimer = 0;
				}
			}
			else if (InputCode == -14)
			{
				Angle = -35;
			}
			else
			{
				ClampAngle();
			}
		}
		// Any facing other than 0 stops here, so only Direction 0 reaches the code handling below.
		if (Direction != 0)
		{
			return;
		}
		if (InputCode == -93)
		{
			if (Angle > 1)
			{
				Angle = 0;
			}
			// Only this lower bound returns early. After the upper bound alone, the method simply
			// ends.
			if (Angle < -105)
			{
				Angle = -17;
				return;
			}
		}
		else if (InputCode == 56)
		{
			if (Angle != 127)
			{
				Angle = -119;
				AnimTimer = 7;
				return;
			}
		}
		else
		{
			if (InputCode == 126)
			{
				Angle = -1;
				return;
			}
			ClampAngle();
		}
	}

	/// <summary>
	/// Euclidean distance: the squared x and y differences are summed and passed to
	/// GameHelper.IntegerSqrtB. For example, (0,0) to (3,4) takes the root of 25.
	/// </summary>
	private int DistanceBetween(int x1, int y1, int x2, int y2)
	{
		return GameHelper.IntegerSqrtB((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
	}

	/// <summary>
	/// Moves the character one step in x: moveDirection 0 goes toward +x and 2 toward -x. It
	/// updates state, facing, animation and the step budget, then checks terrain collision to undo
	/// the step or lift PosY.
	/// </summary>
	public void Move(int moveDirection)
	{
		// When the host player moves on the server screen, the server's Gold is zeroed and the
		// current player follows the active player index.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && this == GameBoard.GetHostPlayer())
		{
			GameMain.ServerScreen.Gold = 0;
			GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
		}
		GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
		// Charging while in a pose locks the character (except in BehaviorMode 2) and rewinds
		// AnimFrame to the first frame. A locked character only updates its aim and never moves.
		if (IsInPose() && IsAttackCharging && !IsLocked && BehaviorMode != 2)
		{
			IsLocked = true;
			AnimFrame = AnimFrames[0];
		}
		if (IsLocked)
		{
			UpdateSideAim();
			return;
		}
		UpdateSideAim();
		// States 0, 2 and 8 switch to the moving state 1 with AnimTimer 4. Only state 1 passes the
		// check further down.
		if (State == 0 || State == 2 || State == 8)
		{
			State = 1;
			AnimTimer = 4;
		}
		if (State != 3)
		{
			// Offset keeps the facing from before this call. Draw uses it in place of Direction
			// when it is not -1.
			Offset = Direction;
			if (moveDirection != 0)
			{
				if (moveDirection == 2)
				{
					if (Direction != 2)
					{
						// Turning around mirrors the aim, for example Angle 30 becomes 150. Any
						// moveDirection other than 0 or 2 leaves the facing unchanged.
						Angle = 180 - Angle;
					}
					Direction = 2;
				}
			}
			else
			{
				if (Direction != 0)
				{
					Angle = 180 - Angle;
				}
				Direction = 0;
			}
		}
		if (IsFrozen || State != 1)
		{
			return;
		}
		if (Kind == GameplayScreen.ClickCount)
		{
			// Each step lowers GroundLimit by 10, with a floor of 125; for example, 130 becomes
			// 125, not 120.
			GroundLimit -= 10;
			if (GroundLimit < 125)
			{
				GroundLimit = 125;
			}
		}
		if (!HasStarted)
		{
			HasStarted = true;
		}
		if (BattleMap.isOnlineMode && GameplayScreen.Clock.GetTick() == 0)
		{
			// Runs only on clock tick 0 in online mode; the result of CanMoveTo is not used.
			BattleMap.CanMoveTo(PosX, PosY, 0);
		}
		// Charging overrides BaseSpeed with 2, and high-FPS mode halves the value, so charging at
		// high FPS moves 1 unit per call.
		float speed = BaseSpeed;
		if (IsAttackCharging)
		{
			speed = 2f;
		}
		if (GameScreen2.IsHighFps())
		{
			speed /= 2f;
		}
		// Non-local characters have a step budget: movement stops once StepCount reaches
		// MaxStepCount. A step is counted only when ShouldBlink is false, and a blocked step is
		// refunded below.
		if (!IsLocal)
		{
			if (StepCount >= MaxStepCount)
			{
				return;
			}
			if (!GameScreen2.ShouldBlink())
			{
				StepCount += 1f;
			}
		}
		if (IsAttackCharging)
		{
			AdvanceAnimation();
		}
		else
		{
			AdvanceAnimation2();
		}
		AdvanceAnimation3();
		// For any other moveDirection BaseX is not changed, but IsAdvancing is still set.
		if (moveDirection != 0)
		{
			if (moveDirection == 2)
			{
				BaseX -= speed;
			}
		}
		else
		{
			BaseX += speed;
		}
		IsAdvancing = true;
		// PosX always follows the truncated float BaseX, so sub-unit progress builds up in BaseX.
		PosX = (int)BaseX;
		// A collision 5 units from PosY is treated as a wall: the x step is reversed and
		// IsAdvancing is cleared.
		if (GameplayScreen.CurrentInput.IsCollidingWith((int)BaseX, PosY - 5))
		{
			if (!IsLocal && !GameScreen2.ShouldBlink())
			{
				StepCount -= 1f;
			}
			if (moveDirection != 0)
			{
				if (moveDirection == 2)
				{
					BaseX += speed;
				}
			}
			else
			{
				BaseX -= speed;
			}
			IsAdvancing = false;
			PosX = (int)BaseX;
			// A local character that has ended up back at SavedX also has its y restored from
			// LastY.
			if (IsLocal && PosX == SavedX && PosY != LastY)
			{
				PosY = LastY;
			}
		}
		else
		{
			// Offsets from 4 down to 0 are probed, so the largest offset that collides wins. If it
			// is found at step 2, PosY drops by 2 and LastY records it. If none collides, y stays
			// as it is.
			for (int step = 4; step >= 0; step--)
			{
				if (!GameplayScreen.CurrentInput.IsCollidingWith((int)BaseX, PosY - step))
				{
					continue;
				}
				PosY -= step;
				LastY = PosY;
				IsAdvancing = false;
				PosX = (int)BaseX;
				if (IsLocal && BaseX == SavedX && PosY != LastY)
				{
					PosY = LastY;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Loads the shared static images through GameMain.LoadImageAsset. Draw paints ChatIcon, so
	/// this has to run before it.
	/// </summary>
	public static void LoadSprites2()
	{
		BongSprite = GameMain.LoadImageAsset("/gui2/bong.png");
		ArrowSprite = GameMain.LoadImageAsset("/gui2/arrow.png");
		CircleSprite = GameMain.LoadImageAsset("/circle.png");
		Circle60Sprite = GameMain.LoadImageAsset("/circle_60.png");
		Circle70Sprite = GameMain.LoadImageAsset("/circle_70.png");
		Circle90Sprite = GameMain.LoadImageAsset("/circle_90.png");
		BodyCountLabel = GameMain.LoadImageAsset("/circle_135.png");
		ChatIcon = GameMain.LoadImageAsset("/eff/lua.png");
		SmallSprite = GameMain.LoadImageAsset("/Small/Small1299.png");
		DanSprite = GameMain.LoadImageAsset("/gui2/dan.png");
	}

	/// <summary>
	/// Returns the negation of IsPathClear(60, PosX, PosY).
	/// </summary>
	public bool CanMoveForward()
	{
		if (IsPathClear(60, PosX, PosY))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Fixed-point polar offset. Each product is shifted right by 10, which divides by 1024 and
	/// rounds toward negative infinity. For example, distance 100 with a lookup value of 512 gives
	/// 51200 &gt;&gt; 10 = 50. y is negated before the shift, so a positive sine gives a negative
	/// y.
	/// </summary>
	public Bounds GetRotatedOffset(int angle, int distance)
	{
		int x = distance * GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(angle)) >> 10;
		int y = -(distance * GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(angle))) >> 10;
		return new Bounds(x, y);
	}

	public void Draw(UiDrawer drawer, float x, float y)
	{
		// Every exception is swallowed. A bad part id or frame index silently skips the rest of
		// this frame's drawing, but the matrix is still restored once it has been set.
		bool matrixSet = false;
		try
		{
			// The effect overlay is drawn at the anchor point before the pivot transform is
			// applied.
			if (BehaviorMode == 4 && HasEffectOverlay)
			{
				SpriteCache.DrawTileDefault(drawer, -61, AnchorX, AnchorY2, 0, 3, true);
			}
			if (GameMain.CurrentScreen == GameMain.AnimationTimer)
			{
				BobOffset = 1;
			}
			// From here on the matrix is changed, so the flag lets the catch block restore it.
			drawer.PaintRotatedSpriteAtPivot(BobOffset, (int)x, (int)y);
			matrixSet = true;
			if (State != 6 && Action <= -11 && IsVisible)
			{
				// AnimFrame2 counts 1, 2 and wraps back to 1 on reaching 3. The icon is cut from
				// its image at horizontal offset FrameIndex * 88.
				AnimFrame2++;
				if (AnimFrame2 == 3)
				{
					AnimFrame2 = 1;
					FrameIndex += 0;
					if (FrameIndex > 0)
					{
						FrameIndex = 0;
						AnimOffset = 1;
					}
				}
				drawer.DrawScaledSprite(ChatIcon, 1, FrameIndex * 88, 101, -35, 1, x, y, -17, true);
			}
			// A part id of -1 means the part is absent and its group stays null. The matching draw
			// calls below use the same -1 tests, so no null group is read.
			SlotGroup backLimbIndexGroup = null;
			SlotGroup backLimbGroup = null;
			SlotGroup bodyGroup = null;
			SlotGroup damageGroup = null;
			SlotGroup secondaryGroup = null;
			SlotGroup accessoryGroup = null;
			if (BackLimbIndex != -1)
			{
				backLimbIndexGroup = GameMain.SpriteGroups[BackLimbIndex];
			}
			if (BackLimbId != -1)
			{
				backLimbGroup = GameMain.SpriteGroups[BackLimbId];
			}
			if (BodyPartId != -1)
			{
				bodyGroup = GameMain.SpriteGroups[BodyPartId];
			}
			if (Damage != -1 && BehaviorMode == 0)
			{
				damageGroup = GameMain.SpriteGroups[Damage];
			}
			if (SecondarySpriteIndex != -1)
			{
				secondaryGroup = GameMain.SpriteGroups[SecondarySpriteIndex];
			}
			if (AccessoryPartId != -1)
			{
				accessoryGroup = GameMain.SpriteGroups[AccessoryPartId];
			}
			int direction = Direction;
			if (Offset != -1)
			{
				direction = Offset;
			}
			// Phase 3 draws nothing over the transform; it only restores the matrix.
			if (Phase == 3)
			{
				drawer.RestoreMatrix();
				return;
			}
			// Facing 0 adds each FrameTable x offset and slot OffsetX, and the other facings
			// subtract them. This mirrors the layout horizontally while y offsets are still added.
			if (direction == 0)
			{
				// Phase 1, and the walking states when not in BehaviorMode 3, draw a single whole
				// tile instead of the layered parts.
				if (Phase == 1)
				{
					if (Offset != -1)
					{
						direction = Offset;
					}
					SpriteCache.DrawTileDefault(drawer, -126, x, y, direction, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, true);
					drawer.RestoreMatrix();
					return;
				}
				if ((State == 1 || State == 8) && BehaviorMode != 3)
				{
					if (Offset != -1)
					{
						direction = Offset;
					}
					SpriteCache.DrawTileDefault(drawer, 174, x, y, direction, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, true);
					drawer.RestoreMatrix();
					return;
				}
				if (Damage != -1 && BehaviorMode == 0)
				{
					// Parts are layered in this order: damage, accessory, back limb index,
					// secondary, back limb, body. Each one takes its slot from a FrameTable entry
					// for AnimFrame and adds that slot's own offset.
					SpriteCache.DrawTileDefault(drawer, damageGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x + FrameTable[AnimFrame][3][0] + damageGroup.Slots[FrameTable[AnimFrame][5][0]].OffsetX, y + FrameTable[AnimFrame][4][5] + damageGroup.Slots[FrameTable[AnimFrame][3][1]].OffsetY, direction, 1, false);
				}
				if (AccessoryPartId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, accessoryGroup.Slots[FrameTable[AnimFrame][2][0]].SpriteId, x + FrameTable[AnimFrame][2][0] + accessoryGroup.Slots[FrameTable[AnimFrame][5][1]].OffsetX, y + FrameTable[AnimFrame][7][0] + accessoryGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetY, direction, 0, false);
				}
				if (BackLimbIndex != -1)
				{
					SpriteCache.DrawTileDefault(drawer, backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x + FrameTable[AnimFrame][0][1] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetX, y + FrameTable[AnimFrame][0][5] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetY, direction, 1, true);
				}
				// A secondary part without a back limb index gets group 78 drawn beneath it in
				// that layer's place.
				if (SecondarySpriteIndex != -1 && BackLimbIndex == -1)
				{
					backLimbIndexGroup = GameMain.SpriteGroups[78];
					SpriteCache.DrawTileDefault(drawer, backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][1]].SpriteId, x + FrameTable[AnimFrame][0][1] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetX, y + FrameTable[AnimFrame][0][7] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][1][0]].OffsetY, direction, 1, true);
					SpriteCache.DrawTileDefault(drawer, secondaryGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x + FrameTable[AnimFrame][0][1] + secondaryGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][5][0] + secondaryGroup.Slots[FrameTable[AnimFrame][4][0]].OffsetY, direction, 1, true);
				}
				if (BackLimbId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, backLimbGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x + FrameTable[AnimFrame][0][0] + backLimbGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][0][6] + backLimbGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetY, direction, 1, false);
				}
				if (BodyPartId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, bodyGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x + FrameTable[AnimFrame][8][0] + bodyGroup.Slots[FrameTable[AnimFrame][7][0]].OffsetX, y + FrameTable[AnimFrame][8][8] + bodyGroup.Slots[FrameTable[AnimFrame][4][0]].OffsetY, direction, 0, false);
				}
				// Fire sprites are placed by IsFlipped, and their frames switch with
				// GameMain.FrameCounter.
				if (CanAct())
				{
					int fireFrame = ((GameMain.FrameCounter % 2 <= 0) ? 0 : 0);
					drawer.DrawSpriteWithFlags(FireFrames[fireFrame], (!IsFlipped) ? (x + 816f) : (x + 630f), (!IsFlipped) ? (y + 1221f) : (y + 1840f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
					int fireFrame2 = ((GameMain.FrameCounter % 5 <= 0) ? 8 : 3);
					drawer.DrawSpriteWithFlags(FireFrames[fireFrame2], x - 136f, (!IsFlipped) ? (y + 1980f) : (y - 1240f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, true);
				}
			}
			else
			{
				// For facings other than 0, Phase 0 and states 0 and 1 (outside BehaviorMode 3)
				// draw a single whole tile and stop.
				if (Phase == 0)
				{
					if (Offset != -1)
					{
						direction = Offset;
					}
					SpriteCache.DrawTileDefault(drawer, -80, x, y, direction, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
					drawer.RestoreMatrix();
					return;
				}
				if ((State == 0 || State == 1) && BehaviorMode != 3)
				{
					if (Offset != -1)
					{
						direction = Offset;
					}
					SpriteCache.DrawTileDefault(drawer, -143, x, y, direction, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
					drawer.RestoreMatrix();
					return;
				}
				if (Damage != -1 && BehaviorMode == 0)
				{
					SpriteCache.DrawTileDefault(drawer, damageGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x - FrameTable[AnimFrame][3][0] - damageGroup.Slots[FrameTable[AnimFrame][7][1]].OffsetX, y + FrameTable[AnimFrame][1][7] + damageGroup.Slots[FrameTable[AnimFrame][6][1]].OffsetY, direction, -18, true);
				}
				if (AccessoryPartId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, accessoryGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x - FrameTable[AnimFrame][7][0] - accessoryGroup.Slots[FrameTable[AnimFrame][4][1]].OffsetX, y + FrameTable[AnimFrame][7][4] + accessoryGroup.Slots[FrameTable[AnimFrame][2][0]].OffsetY, direction, 63, false);
				}
				if (BackLimbIndex != -1)
				{
					SpriteCache.DrawTileDefault(drawer, backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x - FrameTable[AnimFrame][0][1] - backLimbIndexGroup.Slots[FrameTable[AnimFrame][1][0]].OffsetX, y + FrameTable[AnimFrame][1][1] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetY, direction, 4, false);
				}
				if (SecondarySpriteIndex != -1 && BackLimbIndex == -1)
				{
					backLimbIndexGroup = GameMain.SpriteGroups[78];
					SpriteCache.DrawTileDefault(drawer, backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x - FrameTable[AnimFrame][1][0] - backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][1][7] + backLimbIndexGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetY, direction, 8, false);
					SpriteCache.DrawTileDefault(drawer, secondaryGroup.Slots[FrameTable[AnimFrame][8][1]].SpriteId, x - FrameTable[AnimFrame][0][0] - secondaryGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][4][4] + secondaryGroup.Slots[FrameTable[AnimFrame][7][0]].OffsetY, direction, 2, true);
				}
				if (BackLimbId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, backLimbGroup.Slots[FrameTable[AnimFrame][0][0]].SpriteId, x - FrameTable[AnimFrame][1][1] - backLimbGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetX, y + FrameTable[AnimFrame][0][6] + backLimbGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetY, direction, -45, false);
				}
				if (BodyPartId != -1)
				{
					SpriteCache.DrawTileDefault(drawer, bodyGroup.Slots[FrameTable[AnimFrame][2][1]].SpriteId, x - FrameTable[AnimFrame][6][0] - bodyGroup.Slots[FrameTable[AnimFrame][1][0]].OffsetX, y + FrameTable[AnimFrame][1][1] + bodyGroup.Slots[FrameTable[AnimFrame][4][0]].OffsetY, direction, 79, false);
				}
				// Glow sprites are drawn centred, with frames chosen from FrameCounter modulo 5
				// and modulo 2.
				if (CanBeTargeted())
				{
					int glowFrame = ((GameMain.FrameCounter % 5 <= 1) ? 1 : 0);
					drawer.DrawSpriteCentered(FireFrames[glowFrame], (!IsFlipped) ? (x - 278f) : (x - 191f), (!IsFlipped) ? (y + 931f) : (y + 615f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, true);
					int glowFrame2 = ((GameMain.FrameCounter % 2 <= 0) ? 6 : 7);
					drawer.DrawSpriteCentered(FireFrames[glowFrame2], x + 381f, (!IsFlipped) ? (y + 1560f) : (y - 1258f), UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, true);
				}
			}
			// The normal path restores the matrix exactly once here; every early return above
			// restores it first.
			drawer.RestoreMatrix();
		}
		catch (System.Exception)
		{
			if (matrixSet)
			{
				drawer.RestoreMatrix();
			}
		}
	}

	/// <summary>
	/// Has an empty body; calling it changes nothing.
	/// </summary>
	public void Reset2()
	{
	}

	/// <summary>
	/// Claims one of two cell slots for a side. Side 2 maps to -1 and uses slot 1, and any other
	/// value maps to 1 and uses slot 0. The call fails while the background is paused or when the
	/// slot's frame index is not -1. On success the frame index is set to 0 and the given x and y
	/// are stored.
	/// </summary>
	public bool TryClaimSlot(int side, int x, int y)
	{
		side = ((side != 2) ? 1 : (-1));
		if (BackgroundScene.IsPaused)
		{
			return false;
		}
		int slot = ((side != 1) ? 1 : 0);
		if (cellFrameIndex[slot] != -1)
		{
			return false;
		}
		cellFrameIndex[slot] = 0;
		cellOffsetX[slot] = x;
		cellOffsetY[slot] = y;
		return true;
	}
}
