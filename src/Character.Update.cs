/*
 * Advances a character by one frame, draws its aiming guide, and turns a level number into a stage
 * and a progress percent. Update runs a fixed chain of per-frame steps: timers and effects,
 * mode-specific motion, a state dispatch, offsets derived from the current angle, and walking
 * toward a target. Three branches return early: the timed drop, a weapon switch, and returning
 * while in mode 3. Fields written here, such as AnchorX2, AnchorY, oppositeOffsetX,
 * oppositeOffsetY, Angle and IsFlipped, are read by DrawAim in the same pass. SetLevel stores a
 * new level, and UpdateLevel derives the stage text from Level and the threshold tables.
 */
using System;

public partial class Character
{
    public virtual void Update()
	{
		SendPeriodicUpdate();
		if (isEmitting)
		{
			if (emitCounter > 0)
			{
				// Slots are claimed only while the counter is above zero and a multiple of 3. A
				// counter of 6 claims at 6 and at 3, then counts down to 0 with no further claims.
				if ((emitCounter % 3) == 0)
				{
					TryClaimSlot(0, PosX - 6, PosY + 3);
					TryClaimSlot(2, PosX + 6, PosY + 3);
				}
				emitCounter--;
			}
			if (emitElapsed < 25)
			{
				emitElapsed++;
			}
		}
		if (BehaviorMode > 0)
		{
			// The cast is unchecked, so a mode above 117 wraps into a negative action value
			// instead of throwing.
			Action = unchecked((sbyte)(BehaviorMode + 10));
		}
		if ((BehaviorMode == 5) && HasEffectOverlay)
		{
			// Each frame the anchor moves by an 8-unit offset rotated to this angle. The overlay
			// clears once the anchor is within 10 units of the position on both axes.
			int f = GameHelper.ComputeAngleDegrees(PosX - AnchorX, AnchorY2 - PosY);
			int es = GetRotatedOffset(f, 8).X;
			int fs = GetRotatedOffset(f, 8).Y;
			AnchorX += es;
			AnchorY2 += fs;
			if ((GameHelper.AbsoluteValueD(AnchorX - PosX) <= 10) && (GameHelper.AbsoluteValueD(AnchorY2 - PosY) <= 10))
			{
				HasEffectOverlay = false;
			}
		}
		if (CanAct())
		{
			if (IsFlipped)
			{
				if ((State == 0) || (State == 1))
				{
					AdvanceIdleAnimation();
				}
			}
			else
			{
				UpdateSprite();
			}
		}
		if ((BehaviorMode == 2) && (State == 0))
		{
			DisplayFrame = 0;
		}
		if ((GameBoard.GetHostPlayer() != this) && StageController.IsGameOver && (targetAngle != Angle))
		{
			// Eases Angle toward targetAngle by 10 per frame and clamps it so it never overshoots.
			// From 70 toward 95 it goes 80, 90, then 100, which is clamped to 95.
			int gs = targetAngle - Angle;
			if (gs < 0)
			{
				Angle -= 10;
				if (Angle < targetAngle)
				{
					Angle = targetAngle;
				}
			}
			else if (gs > 0)
			{
				Angle += 10;
				if (Angle > targetAngle)
				{
					Angle = targetAngle;
				}
			}
			if (IsInPose())
			{
				UpdateSprite();
			}
		}
		if (isDropping && dropTimer >= 2000000000 && PosY != dropTargetY)
		{
			AdvanceIdleAnimation();
			// Drops 5 units per frame and snaps on the last step. From 100 toward 112 it goes 105,
			// 110, then 115 is not below 112, so PosY is set to 112. While dropping, the frame
			// ends here and no other movement runs.
			if (PosY + 5 < dropTargetY)
			{
				PosY += 5;
			}
			else
			{
				State = 0;
				UpdateSprite();
				PosY = dropTargetY;
				isDropping = false;
			}
			LastY = PosY;
			targetY = PosY;
			return;
		}
		UpdateCooldown();
		UpdateFrameCounters();
		MoveTowardTarget();
		if (IsSwitchingWeapon)
		{
			AdvanceWeaponSwitch();
			// The whole rest of the frame is skipped while a weapon switch is in progress.
			return;
		}
		if (GameBoard.activePlayerIndex == GameplayScreen.ClickCount)
		{
			// Raises chatProgress by 2 per frame and clamps it to ChatMode. With ChatMode 5 it
			// goes 0, 2, 4, then 6, which is clamped to 5.
			if (chatProgress < ChatMode)
			{
				chatProgress += 2;
			}
			if (chatProgress > ChatMode)
			{
				chatProgress = ChatMode;
			}
		}
		if (Mode == 3)
		{
			if (State == 5)
			{
				PosY += 3;
				IsAdvancing = false;
				if ((GameMain.FrameCounter % 5) == 0)
				{
					// Spawns an effect on every fifth frame at a random spot within 50 units
					// either side horizontally and up to 40 units above.
					new BattleEffect(GameHelper.NextRandomOffset((PosX - 50), (PosX + 50)), GameHelper.NextRandomOffset((PosY - 40), PosY), (sbyte)0);
				}
			}
			// Pulls linked players along with this one: Kind+1 goes 20 units left and Kind+2 goes
			// 20 units right, both 50 units lower plus the DirectionOffsets entry. Kind+1 is moved
			// only when its Mode is 4; Kind+2 is moved in either case.
			for (int ds = 0; ds < GameBoard.players.Length; ds++)
			{
				if (GameBoard.players[ds] != null)
				{
					if (GameBoard.players[ds].Mode == 4)
					{
						if (GameBoard.players[ds].Kind == (Kind + 1))
						{
							GameBoard.players[ds].PosX = PosX - 20;
							GameBoard.players[ds].PosY = (PosY + 50) + DirectionOffsets[ShakeOffset2];
						}
						else if (GameBoard.players[ds].Kind == (Kind + 2))
						{
							GameBoard.players[ds].PosX = PosX + 20;
							GameBoard.players[ds].PosY = (PosY + 50) + DirectionOffsets[ShakeOffset2];
						}
					}
					else if (GameBoard.players[ds].Kind == (Kind + 2))
					{
						GameBoard.players[ds].PosX = PosX + 20;
						GameBoard.players[ds].PosY = (PosY + 50) + DirectionOffsets[ShakeOffset2];
					}
				}
			}
		}
		if (Mode == 5)
		{
			if (spawnedBullet != null)
			{
				if (spawnedBullet.X < PosX)
				{
					canFire = true;
				}
				// Once the bullet is 100 units left of ActorController.PositionX, it is removed
				// and hasPendingLaunch is set. From then on the follow and push requests below
				// stop.
				if (spawnedBullet.X < (ActorController.PositionX - 100))
				{
					GameMain.ServerScreen.Dispatcher.RemoveItem(spawnedBullet);
					spawnedBullet = null;
					hasPendingLaunch = true;
					GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
				}
			}
			if (!hasPendingLaunch)
			{
				if ((spawnedBullet == null) && canFire)
				{
					GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
				}
				else
				{
					GameplayScreen.CurrentPlayer.RequestPushAt(PosX, PosY);
				}
				// anchorX approaches PosY with a speed that grows by 1 per frame: steps of 1, 2, 3
				// and so on. When the next step would pass PosY, it snaps to PosY, resets the
				// speed and spawns a landing effect.
				if (canFire && (anchorX < PosY))
				{
					fallSpeed++;
					if ((anchorX + fallSpeed) > PosY)
					{
						fallSpeed = 0;
						anchorX = PosY;
						new BattleEffect(PosX, anchorX, (sbyte)1);
					}
					else
					{
						anchorX += fallSpeed;
					}
				}
			}
			if ((State == 5) && !landEffectShown)
			{
				landEffectShown = true;
				new BattleEffect(PosX, PosY, (sbyte)1);
			}
		}
		if (Mode == 6)
		{
			IsAdvancing = false;
			if (!riseFinished)
			{
				// groundLine rises by 9 per frame. Each frame it ends up below PosY, it is reset
				// to PosY and fallSpeed grows, so the rise finishes after fallSpeed passes 40 (41
				// such frames).
				groundLine -= 9;
				GameplayScreen.CurrentPlayer.RequestPushAt(PosX, groundLine);
				if (groundLine < PosY)
				{
					fallSpeed++;
				}
				if (groundLine < PosY)
				{
					groundLine = PosY;
					if (fallSpeed > 40)
					{
						riseFinished = true;
						GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
					}
				}
			}
			else
			{
				// After the rise, groundLine bobs by 1 per frame around PosY. It reverses
				// direction when it passes 3 units above or below PosY.
				if (canJump)
				{
					groundLine--;
				}
				if (floatingDown)
				{
					groundLine++;
				}
				if (groundLine < (PosY - 3))
				{
					floatingDown = true;
					canJump = false;
				}
				if (groundLine > (PosY + 3))
				{
					floatingDown = false;
					canJump = true;
				}
			}
			if ((State == 5) && !landEffectShown)
			{
				landEffectShown = true;
				new BattleEffect(PosX, PosY, (sbyte)1);
			}
		}
		if (isMoving)
		{
			moveCounter++;
			AdvanceFrameSlow();
			// The move animation lasts exactly 10 frames before the sprite is refreshed.
			if (moveCounter == 10)
			{
				moveCounter = 0;
				isMoving = false;
				UpdateSprite();
			}
		}
		if (Direction2 == 43)
		{
			moveTimer += 2;
			GameplayScreen.CurrentPlayer.RequestPushAt(PosX, PosY + moveTimer);
		}
		if (IsReturning && (Mode == 3))
		{
			MoveToTarget(5);
			return;
		}
		// Clearing moveTimer here means its growth carries over between frames only when the
		// previous frame returned early at the mode-3 return.
		moveTimer = 0;
		switch (State)
		{
			case 0:
                {
					NoOpUpdate();
					break;
                }
			case 8:
                {
					UpdateIdleTimer();
					break;
                }
			case 7:
                {
					AdvanceAnimation4();
					break;
                }
		}
		// While walking (State 1), BaseX holds the fractional x position, so it is resynced from
		// PosX only in other states.
		if (State != 1)
		{
			BaseX = PosX;
		}
		// The shift by 10 divides by 1024. With a table value of 512, the 14-unit offset gives (14
		// * 512) >> 10 = 7.
		AnchorX2 = (dashDistance * GameHelper.LookupCosineValueC(Angle)) >> 10;
		AnchorY = (dashDistance * GameHelper.LookupSineValueC(Angle)) >> 10;
		oppositeOffsetX = (dashDistance * GameHelper.LookupCosineValueC(OppositeAngle)) >> 10;
		oppositeOffsetY = (dashDistance * GameHelper.LookupSineValueC(OppositeAngle)) >> 10;
		shortOffsetX = (14 * GameHelper.LookupCosineValueC(Angle)) >> 10;
		shortOffsetY = (14 * GameHelper.LookupSineValueC(Angle)) >> 10;
		longOffsetX = (65 * GameHelper.LookupCosineValueC(Angle)) >> 10;
		longOffsetY = (65 * GameHelper.LookupSineValueC(Angle)) >> 10;
		if (IsLocal && !CanAct() && !IsHolding && !IsBusy)
		{
			// Local reconciliation treats the saved position as reached only on an exact match
			// normally. While an attack is charging it allows up to 2 units of difference.
			if (((GameHelper.AbsoluteValueD(SavedX - PosX) == 0) && !IsAttackCharging) || ((GameHelper.AbsoluteValueD(PosX - SavedX) <= 2) && IsAttackCharging))
			{
				if (((GameHelper.AbsoluteValueD(LastY - PosY) == 0) && !IsAttackCharging) || ((GameHelper.AbsoluteValueD(LastY - PosY) <= 2) && IsAttackCharging))
				{
					if (IsMovingToTarget || (State == 1) || (State == 0))
					{
						IsMovingToTarget = false;
						State = 0;
						AdvanceIdleAnimation();
					}
				}
			}
			if ((SavedX < PosX) && !IsAdvancing)
			{
				GameHelper.LogDebugMessage("x= " + PosX + " nextx= " + SavedX);
				Move(2);
			}
			else if ((SavedX > PosX) && !IsAdvancing)
			{
				Move(0);
			}
			if ((SavedX == PosX) && (LastY != PosY) && (State == 0) && !IsAdvancing)
			{
				PosY = LastY;
			}
		}
		// A queued advance waits until no shot is being fired, then starts movement and marks
		// HasStarted.
		if (pendingAdvance && !StageController.IsFiring)
		{
			IsAdvancing = true;
			pendingAdvance = false;
			HasStarted = true;
		}
		if (IsAdvancing)
		{
			UpdateMovement();
		}
		if (!IsActive2 && (Kind == GameplayScreen.ClickCount))
		{
			ClampAngleToLimit();
		}
		if (effectBurst)
		{
			// The burst lasts 20 frames and spawns an effect on every second frame. When it ends
			// it sets GameMain.IsTimerActive.
			effectBurstTimer++;
			if (effectBurstTimer == 20)
			{
				effectBurstTimer = 0;
				effectBurst = false;
				GameMain.IsTimerActive = true;
			}
			if ((GameMain.FrameCounter % 2) == 0)
			{
				new BattleEffect(GameHelper.NextRandomOffset((PosX - 10), (PosX + 10)), GameHelper.NextRandomOffset((PosY - 20), (PosY + 2)), (sbyte)10);
			}
		}
		if ((State == 1) || IsReturning)
		{
			if (!CanAct())
			{
				// Arrival uses the same tolerance as the reconciliation above: exact normally,
				// within 2 units while charging. It counts only while IsMovingToTarget is set.
				if ((((GameHelper.AbsoluteValueD(PosX - targetX) == 0) && !IsAttackCharging) || ((GameHelper.AbsoluteValueD(PosX - targetX) <= 2) && IsAttackCharging)) && (((GameHelper.AbsoluteValueD(PosY - targetY) == 0) && !IsAttackCharging) || ((GameHelper.AbsoluteValueD(PosY - targetY) <= 2) && IsAttackCharging)) && IsMovingToTarget)
				{
					IsMovingToTarget = false;
					State = 0;
					GameHelper.LogDebugMessage("DA TOI NOI DA TOI NOI DA TOI NOI x= " + PosX + "y = " + PosY);
					GameHelper.ReservedHookA();
				}
			}
			else if (GameMain.IsCompactLayout && (Kind == GameBootstrap.MainHandler.Kind) && (GameplayScreen.BoardStyle != 5) && (GameplayScreen.BoardStyle != 6) && !IsDragging || IsLocal)
			{
				// Step size is BaseSpeed, or 4 while charging. It is halved at high frame rates
				// but never below 1, so a BaseSpeed of 3 becomes 1.5.
				float f = BaseSpeed;
				if (IsAttackCharging)
				{
					f = 4f;
				}
				if (GameScreen2.IsHighFps())
				{
					f /= 2f;
					if (f < 1f)
					{
						f = 1f;
					}
				}
				// IsMoving is cleared each frame. Only the first axis that moves adds 2 to
				// StepCount, so the count grows by at most 2 per frame and only when ShouldBlink
				// is false.
				IsMoving = false;
				if (GameHelper.AbsoluteValueB(unchecked((int)(targetX - BaseX))) <= f)
				{
					BaseX = targetX;
				}
				else if ((targetX - BaseX) > f)
				{
					if (StepCount < MaxStepCount)
					{
						if (!IsMoving)
						{
							IsMoving = true;
							if (!GameScreen2.ShouldBlink())
							{
								StepCount += 2;
							}
						}
						BaseX += f;
						TurnAround(0);
						IsFlipped = true;
					}
				}
				else if (((targetX - BaseX) < f) && (StepCount < MaxStepCount))
				{
					if (!IsMoving)
					{
						IsMoving = true;
						if (!GameScreen2.ShouldBlink())
						{
							StepCount += 2;
						}
					}
					BaseX -= f;
					TurnAround(2);
					IsFlipped = true;
				}
				if (GameHelper.AbsoluteValueB(targetY - PosY) <= f)
				{
					PosY = targetY;
					LastY = PosY;
				}
				else if ((targetY - PosY) > f)
				{
					if (StepCount < MaxStepCount)
					{
						if (!IsMoving)
						{
							IsMoving = true;
							if (!GameScreen2.ShouldBlink())
							{
								StepCount += 2;
							}
						}
						PosY += unchecked((int)f);
						LastY = PosY;
						TurnAround(Direction);
						IsFlipped = true;
					}
				}
				else if (((targetY - PosY) < f) && (StepCount < MaxStepCount))
				{
					if (!IsMoving)
					{
						IsMoving = true;
						if (!GameScreen2.ShouldBlink())
						{
							StepCount += 2;
						}
					}
					TurnAround(Direction);
					LastY = PosY;
					PosY -= unchecked((int)f);
					IsFlipped = true;
				}
				// PosX takes the truncated BaseX, so fractional steps such as 1.5 build up in
				// BaseX across frames.
				PosX = unchecked((int)BaseX);
				// Movement ends on reaching the target or, for the main handler's kind, on using
				// up the step budget. A frozen character keeps its target.
				if (((PosX == targetX) && (PosY == targetY)) || ((StepCount >= MaxStepCount) && (Kind == GameBootstrap.MainHandler.Kind)))
				{
					if (!IsFrozen)
					{
						targetX = PosX;
						targetY = PosY;
						IsReturning = false;
						GameHelper.LogDebugMessage("|||||||||||||||| send move");
						if (Kind == GameBootstrap.MainHandler.Kind)
						{
							// The move is sent only when none of the four direction keys is held,
							// or when the key has been handled. Both coordinates are cast to
							// short.
							if ((!GameMain.KeyHeld[2] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[8]) || GameMain.IsKeyHandled)
							{
								GameClient.GetInstance().SendGuiMove((short)GameBoard.GetHostPlayer().targetX, (short)GameBoard.GetHostPlayer().targetY);
							}
						}
						State = 0;
						if (GameMain.IsCompactLayout)
						{
							IsFlipped = false;
						}
					}
				}
			}
		}
		if (IsLocked)
		{
			AdvanceFrameFast();
		}
		if (IsAnimating)
		{
			AdvanceAnimation2();
		}
		// This is a fallback for an arrival that is never detected. After 200 frames of one wait,
		// the character is placed on the target and the wait is cleared.
		if (IsMovingToTarget)
		{
			arrivalTimeout++;
			if (arrivalTimeout == 200)
			{
				arrivalTimeout = 0;
				PosX = targetX;
				PosY = targetY;
				arrivalTimeout = 0;
				IsMovingToTarget = false;
				GameHelper.ReservedHookA();
			}
		}
		else
		{
			arrivalTimeout = 0;
		}
	}

    public void DrawAim(UiDrawer g)
    {
        if (CircleSprite != null)
        {
            // xét đồ vật đc set or ko
            UiDrawer.GetSafeWidth(CircleSprite);
        }
        int _x = PosX - 3;
        int _y = PosY - 12;
        // Nothing is drawn while walking or while ActorController.CurrentState is 0.
        if (((State == 1) || (ActorController.CurrentState == 0)))
        {
            return;
        }
        if ((ShowMarker) && GameMain.IsCompactLayout)
        {
            g.DrawSpriteWithFlags(GameplayScreen.LobbyList, MarkerX, MarkerY, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, false);
        }
        OscillateX(g);
        int na = 12;
        // The angle is negated before the lookup, and the first dot step is a 12-unit vector at
        // that angle, scaled by 1024 as in Update.
        int nb = -Angle;
        int fx = (GameHelper.LookupCosineValueC(nb) * na) >> 10;
        int fy = (GameHelper.LookupSineValueC(nb) * na) >> 10;
        int rx = _x;
        int by = _y;
        int dr = 0;
        int nc = 0;
        int n = 4;
        g.SetTintOpaque(0xFF0000);
        // The dot count is half of FireHoldTime, or half of ReleaseHoldTime when fire is held and
        // the charge is armed. A count of 5 or less becomes 5 with forceMinArc and 0 otherwise.
        int nb2 = !FireHeld ? (int)FireHoldTime >> 1 : ChargeArmed ? (int)ReleaseHoldTime >> 1 : (int)FireHoldTime >> 1;
        if (nb2 <= 5)
        {
            nb2 = forceMinArc ? 5 : 0;
        }
        if (nb2 > 0)
        {
            // Each step adds the step vector to the dot position. fy grows by 2 every 5 steps as
            // nc carries over, which bends the path. Dots are drawn only from the sixth step on,
            // so a FireHoldTime of 20 gives 10 steps and 5 visible dots.
            for (int i = 0; i < nb2; i++)
            {
                rx += fx;
                by += fy;
                int divx = 10;
                dr += divx;
                fx += dr / 100;
                dr = divx % 100;
                nc += n;
                fy += nc / 10;
                nc %= 10;
                if (i > 4)
                {
                    g.DrawSpriteWithFlags(DanSprite, rx - 2, by - 2, 0, false);
                }
            }
        }
        // At scale 1 a pointer sprite is placed at the Update offsets. Otherwise the arrow is
        // rotated about a pivot 12 units above the character, and RestoreMatrix undoes the
        // rotation before the next draw.
        if (UiDrawer.ScaleFactor == 1)
        {
            if (!GameMain.IsCompactLayout)
            {
                if (CanAct() && IsFlipped)
                {
                    return;
                }
            }
            else if (CanAct() && (State == 1))
            {
                return;
            }
            DrawAimArc(g, PosX, PosY);
            g.DrawSpriteWithFlags(GameplayScreen.ActiveRequest, PosX + AnchorX2, (PosY - AnchorY) - 11, 3, false);
            if (!ShowMarker && GameMain.IsCompactLayout)
            {
                g.DrawSpriteWithFlags(GameplayScreen.HealthBarTexture, PosX + oppositeOffsetX, PosY - oppositeOffsetY - 11, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, false);
                return;
            }
        }
        else
        {
            g.SkipTintAlt(GroundLimit);
            DrawAimArc(g, PosX, PosY);
            g.BeginPivotRotation(-Angle, PosX, PosY - 12);
            g.DrawSpriteWithFlags(ArrowSprite, PosX, PosY - 12, UiDrawer.FlagHalfHeight | UiDrawer.FlagDocked, false);
            g.RestoreMatrix();
            if (GameMain.IsCompactLayout)
            {
                g.SkipTintAlt(GroundLimit);
            }
            if (!ShowMarker)
            {
                g.DrawSpriteWithFlags(GameplayScreen.HealthBarTexture, PosX + oppositeOffsetX, PosY - oppositeOffsetY - 11, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, false);
            }
            g.SkipTintAlt(1000);
        }
    }

	public void SetLevel(int level)
	{
		// Setting a level forces a redraw and restarts the name fade at 12 before the training
		// reward is applied.
		forceRedraw = true;
		this.Level = level;
		nameFadeOffset = 12;
		if (level >= 1)
		{
			fadingTextTop = "Load image '" + level;
		}
		else
		{
			fadingTextTop = "init game 1" + level;
		}
		GameplayScreen.ApplyTrainingReward();
	}

    /// <summary>
    /// cap nhat lv
    /// </summary>
    public void UpdateLevel()
    {
        CurrentStage = 0;
        // The stage becomes the last index whose threshold Level reaches. If Level is below the
        // first threshold, the stage stays 0.
        for (int b = 0; b < LevelNames.Length; b++)
        {
            // xét CurrentStage
            if (Level >= LevelThresholds[b])
            {
                CurrentStage = b;
                // xét PlaybackRate (0-100)
                if (b < (LevelNames.Length - 1))
                {
                    // PlaybackRate is the percent covered between this threshold and the next one.
                    // With thresholds 10 and 20 and level 15, q1 is 5 and the rate is 100 - 500/10
                    // = 50. It is capped at 99 so it never shows 100.
                    int q = LevelThresholds[b + 1];
                    int q1 = LevelThresholds[b + 1] - Level;
                    PlaybackRate = 100 - ((q1 * 100) / (q - LevelThresholds[b]));
                    if (PlaybackRate == 100)
                    {
                        PlaybackRate = 99;
                    }
                }
            }
        }
        AudioClipId = AudioClipIds[CurrentStage];
        // The text reads like "Lv 3+50%". In the last stage, or below the first threshold,
        // PlaybackRate keeps its previous value.
        StatusText2 = "Lv " + CurrentStage + "+" + PlaybackRate + "%";
    }
}
