/*
 * Drives a battle character's per-frame behaviour: idle and fire-state animations, turret tilt
 * that follows the terrain under the character, aim power taken from the pointer, stepping across
 * the map under a step budget, weapon switching, and drawing of its name and icons. The update
 * methods share FrameTick and AnimFrame, so only one animation routine should advance them in a
 * given frame. State carries the phase between methods: 3 marks aiming, and 0, 2 and 8 are turned
 * into walking state 1 by StepMovement.
 */
using UnityEngine;

public partial class Character
{
	/// <summary>
	/// While the character cannot act it plays idle animations. With no action running, a counter
	/// grows each frame until it passes GetRandomAmount(), then one action is picked and set up.
	/// The matching branch below advances it each frame until it returns to action 0. Action 1
	/// hands over to 4, which waits another count and then starts action 3.
	/// </summary>
	public void UpdateFireState()
	{
		if (IdleAction == 0)
		{
			IdleCounter++;
			if (IdleCounter > GetRandomAmount())
			{
				if (!CanAct())
				{
					IdleAction = (byte)GameHelper.NextRandomOffset(0, 3);
					switch (IdleAction)
					{
					case 1:
						FrameTick = 0;
						AnimFrame = AnimFrames[0];
						IsLocked = true;
						break;
					case 2:
						FrameTick = 0;
						AnimFrame = FallFrames[0];
						Angle = 250;
						IsLocked2 = true;
						IsAngleDecreasing = true;
						break;
					case 3:
						FrameTick = 0;
						AnimFrame = AnimationFrames[0];
						IsAnimating = true;
						break;
					}
				}
				else
				{
					IdleAction = 0;
				}
				// Reset on both outcomes so the next count always starts from zero.
				IdleCounter = 0;
			}
		}
		if (!CanAct())
		{
			switch (IdleAction)
			{
			case 0:
				AdvanceIdleAnimation();
				break;
			case 1:
				if (!IsLocked)
				{
					IdleAction = 4;
					AdvanceAnimation();
				}
				else
				{
					AdvanceFrameFast();
				}
				break;
			// Sweeps Angle from 250 down to 100 in steps of 10 (15 frames), spends one frame
			// flipping direction, then climbs back to 250 in 15 frames before returning to idle.
			case 2:
				if (IsAngleDecreasing)
				{
					if (Angle > 100)
					{
						Angle -= 10;
						UpdateSprite();
					}
					else
					{
						IsAngleDecreasing = false;
					}
				}
				else if (Angle < 250)
				{
					Angle += 10;
					UpdateSprite();
				}
				else
				{
					IdleAction = 0;
					AdvanceIdleAnimation();
					IsLocked2 = false;
				}
				break;
			case 3:
				if (!IsAnimating)
				{
					IdleAction = 0;
					AdvanceIdleAnimation();
				}
				else
				{
					AdvanceAnimation2();
				}
				break;
			case 4:
				PauseCounter++;
				if (PauseCounter > GetRandomAmount())
				{
					FrameTick = 0;
					AnimFrame = AnimationFrames[0];
					IsAnimating = true;
					PauseCounter = 0;
					IdleAction = 3;
				}
				else
				{
					AdvanceAnimation();
				}
				break;
			}
		}
		else
		{
			IsFlipped = true;
			AdvanceIdleAnimation();
		}
	}

	public void RefreshCurrentSkin()
	{
		Damage = EquippedItems[2].Owner.Id;
	}

	/// <summary>
	/// Tilts the turret to match the ground slope ahead while walking. It probes 3 × ScaleFactor
	/// pixels ahead and finds the surface there, then sets TurretRotation from the height
	/// difference.
	/// </summary>
	public void UpdateSideAim()
	{
		if (UiDrawer.ScaleFactor == 1 || GameScreen2.ShouldBlink() || CanAct() || BehaviorMode == 2)
		{
			return;
		}
		int num = 3 * UiDrawer.ScaleFactor;
		PreviousTurretRotation = TurretRotation;
		bool flag = true;
		if (Direction == 2)
		{
			// A new probe point is chosen only when there is none, in state 0, or once the
			// character has covered half the probe distance. With ScaleFactor 2 the probe sits 6
			// px ahead and moves again after 3 px. Otherwise the old tilt is kept.
			if (NextX == 0 || PosX <= NextX + num / 2 || State == 0)
			{
				NextX = PosX - num;
			}
			else
			{
				flag = false;
			}
		}
		else if (Direction == 0)
		{
			if (NextX == 0 || PosX >= NextX - num / 2 || State == 0)
			{
				NextX = PosX + num;
			}
			else
			{
				flag = false;
			}
		}
		if (!flag)
		{
			return;
		}
		NextY = PosY - 3 * UiDrawer.ScaleFactor;
		int num2 = 0;
		// Climbs out of solid ground or drops onto it one ScaleFactor at a time, capped at 100
		// steps, so NextY ends at the surface edge.
		if (GameplayScreen.CurrentInput.IsCollidingWith(NextX, NextY))
		{
			while (GameplayScreen.CurrentInput.IsCollidingWith(NextX, NextY) && num2 < 100)
			{
				num2++;
				NextY -= UiDrawer.ScaleFactor;
			}
		}
		else
		{
			while (!GameplayScreen.CurrentInput.IsCollidingWith(NextX, NextY) && num2 < 100)
			{
				num2++;
				NextY += UiDrawer.ScaleFactor;
			}
		}
		// A surface more than 10 × ScaleFactor above the character is treated as a wall and leaves
		// the rotation unchanged.
		if (NextY < PosY - 10 * UiDrawer.ScaleFactor)
		{
			flag = false;
		}
		else
		{
			if (Direction == 2)
			{
				TurretRotation = GameHelper.ComputeAngleDegrees(PosX - NextX, PosY - NextY);
				// The tilt is capped at ShotTimeout degrees each way, using 360 - ShotTimeout for
				// the downward side. Which sign is uphill flips with facing.
				if (NextY < PosY && TurretRotation > ShotTimeout)
				{
					TurretRotation = ShotTimeout;
				}
				else if (NextY > PosY && TurretRotation < 360 - ShotTimeout)
				{
					TurretRotation = 360 - ShotTimeout;
				}
			}
			if (Direction == 0)
			{
				TurretRotation = GameHelper.ComputeAngleDegrees(NextX - PosX, NextY - PosY);
				if (NextY > PosY && TurretRotation > ShotTimeout)
				{
					TurretRotation = ShotTimeout;
				}
				else if (NextY < PosY && TurretRotation < 360 - ShotTimeout)
				{
					TurretRotation = 360 - ShotTimeout;
				}
			}
			BobOffset = TurretRotation;
		}
		// Drops of 50 px or more, and near-flat ground within one ScaleFactor, give no bob.
		if (GameHelper.AbsoluteValueD(PosY - NextY) >= 50)
		{
			BobOffset = 0;
		}
		if (GameHelper.AbsoluteValueD(PosY - NextY) <= UiDrawer.ScaleFactor)
		{
			BobOffset = 0;
		}
		if (Kind == GameBoard.activePlayerIndex)
		{
			GameHelper.LogDebugMessage("sttate= " + State + "x= " + PosX + " next x= " + NextX + " y= " + PosY + " next y= " + NextY + "p angle= " + TurretRotation);
		}
	}

	public static void DrawBlankFrame(int listOffsetX, int scrollOffsetY, int size, UiDrawer g)
	{
	}

	/// <summary>
	/// Returns true only when every cell from y to y + count - 1 at column x collides. A count of
	/// zero returns true.
	/// </summary>
	public bool IsPathClear(int count, int x, int y)
	{
		int num = y;
		for (int i = 0; i < count; i++)
		{
			if (!GameplayScreen.CurrentInput.IsCollidingWith(x, num))
			{
				return false;
			}
			num++;
		}
		return true;
	}

	public static void DrawBlankOverlay(int listOffsetX, int scrollOffsetY, int size, UiDrawer g)
	{
	}

	/// <summary>
	/// Plays the switch animation at 3 ticks per frame, or 6 at high frame rate. With 4 frames at 3
	/// ticks it finishes on tick 12, then commits PendingWeapon and the gun's slot.
	/// </summary>
	private void AdvanceWeaponSwitch()
	{
		int num = 3;
		if (GameScreen2.IsHighFps())
		{
			num = 6;
		}
		FrameTick++;
		if (FrameTick >= AnimFrames.Length * num)
		{
			FrameTick = 0;
			IsSwitchingWeapon = false;
			IsAnimating = true;
			Damage = PendingWeapon;
			Action = Gun.FindGunInOwnerSlots(Damage).Slot;
		}
		else
		{
			AnimFrame = AnimFrames[FrameTick / num];
		}
	}

	public int GetRandomSpread()
	{
		return GameHelper.AddRandomOffset(63, -96);
	}

	public static void DrawSelectedIcon(UiDrawer g, int kind, int x, int y)
	{
		// A nonzero kind selects the highlighted sprite.
		g.DrawSpriteScaledRotated((kind != 0) ? SelectedIconSprite : UnselectedIconSprite, 0, 0, 35, 32, 0, x, y, 33, false);
	}

	public void SetTargetPoint(int listOffsetX, int scrollOffsetY)
	{
		AnchorX = listOffsetX;
		AnchorY2 = scrollOffsetY;
		HasEffectOverlay = true;
	}

	public static void DrawAnimatedIcon(UiDrawer g, int x, int y)
	{
		g.DrawSpriteScaledRotated(IconBackgroundSprite, 0, 0, 51, 46, 0, x, y, 33, false);
		// The blink strip's top row shows one frame in three, and its second row, 11 px lower,
		// shows the rest.
		if (GameMain.FrameCounter % 3 == 0)
		{
			g.DrawSpriteScaledRotated(IconBlinkSprite, 0, 0, 16, 11, 0, x, y - 5, 17, false);
		}
		else
		{
			g.DrawSpriteScaledRotated(IconBlinkSprite, 0, 11, 16, 11, 0, x, y - 5, 17, false);
		}
	}

	/// <summary>
	/// Spawns the effect at the current column. Unless told to stay, it records the current height
	/// as the ground line and starts a fall.
	/// </summary>
	public void SpawnImpactEffect(bool stayInPlace)
	{
		new BattleEffect(PosX, anchorX, 0);
		Mode = 8;
		if (!stayInPlace)
		{
			groundLine = PosY;
			IsFalling = true;
		}
	}

	public void DrawPlayerName(UiDrawer g)
	{
		// The host's name blinks off for 4 of every 20 frames during the local turn.
		if (GameplayScreen.BattleFieldRef.IsLocalTurn() && this == GameBoard.GetHostPlayer() && GameMain.FrameCounter % 20 < 4)
		{
			return;
		}
		string text = Name;
		int num = TeamIndex;
		// A transformed character shows the name and team of pendingPiece.
		if (IsTransformed && pendingPiece != null)
		{
			text = pendingPiece.Name;
			num = pendingPiece.TeamIndex;
		}
		if (GameplayScreen.InputBuffer.Equals(string.Empty) && State != 5)
		{
			if (num == 2)
			{
				TextStyle.PaletteStyle15.DrawTextWithStyle(g, text, PosX, PosY - 48, 2, TextStyle.PaletteStyle14);
				return;
			}
			TextStyle style = ((num != 0) ? TextStyle.PaletteStyle13 : TextStyle.PaletteStyle11);
			TextStyle shadowStyle = ((num == 0) ? TextStyle.PaletteStyle14 : TextStyle.PaletteStyle14);
			style.DrawTextWithStyle(g, text, PosX, PosY - 48, 2, shadowStyle);
		}
	}

	/// <summary>
	/// Turns the pointer into aim power. The pointer is moved into world coordinates by adding the
	/// controller offset and measured to a point just above and left of the character. Half the aim
	/// circle's width is subtracted, or 50 without a sprite, and the result is clamped to
	/// 0..jumpHeight. With a 60 px circle and a pointer 80 px away the power is 50.
	/// </summary>
	public void UpdateTargetTracking()
	{
		int num = 0;
		num = ((CircleSprite != null) ? UiDrawer.GetSafeWidth(CircleSprite) : 100);
		int num2 = PosX - 3;
		int targetY = PosY - 12;
		if (GameMain.PointerX + ActorController.PositionX < num2)
		{
			Direction = 0;
		}
		else
		{
			Direction = 2;
		}
		int num3 = DistanceBetween(GameMain.PointerX + ActorController.PositionX, GameMain.PointerY + ActorController.PositionY, num2, targetY);
		num3 -= num >> 1;
		if (num3 < 0)
		{
			num3 = 0;
		}
		if (num3 > jumpHeight)
		{
			num3 = jumpHeight;
		}
		if (!IsInPose())
		{
			IsAnimating = true;
		}
		if (IsScrolling)
		{
			return;
		}
		GameMain.KeyPressed[12] = false;
		GameMain.KeyPressed[13] = false;
		// The first drag beyond 1 px enters aiming state and decides whether the shot is timed.
		// Later calls store the power as a hold time, or as a release time once the charge is
		// armed.
		if (State != 3 && num3 > 1)
		{
			State = 3;
			MapWeaponToIndex();
			if (!IsActive2)
			{
				FireHeld = Projectile.IsTimedShot(Direction2);
			}
			else if (InputCode == 100)
			{
				FireHeld = Projectile.IsTimedShot(Direction2);
			}
			else if (FacingRight)
			{
				FireHeld = Projectile.IsTimedShot(Direction2);
			}
			else
			{
				FireHeld = false;
			}
			GameHelper.LogDebugMessage("READY SHOOT");
		}
		else if (!FireHeld)
		{
			FireHoldTime = num3;
		}
		else if (!ChargeArmed)
		{
			FireHoldTime = num3;
		}
		else
		{
			ReleaseHoldTime = num3;
		}
	}

	public virtual void DrawBotEntity(UiDrawer g)
	{
		if (!IsActive)
		{
			return;
		}
		// On map kind 7 the body, bars and status appear only outside state 5 and off battlefield
		// 0. Piece cells and the halo are drawn on every map.
		if (RoomScreen.MapKind != 7 || (RoomScreen.MapKind == 7 && State != 5 && CurrentBattlefield != 0))
		{
			if (!GameplayScreen.InputBuffer.Equals(string.Empty))
			{
				Draw(g);
				DrawStaminaBar(g);
				DrawPlayerName(g);
			}
			else if (!IsAttackLocked)
			{
				Draw(g);
				DrawStaminaBar(g);
				DrawPlayerName(g);
			}
			else if (Kind == GameplayScreen.ClickCount || isActive == GameBoard.GetHostPlayer().isActive)
			{
				Draw(g);
				DrawStaminaBar(g);
				DrawPlayerName(g);
			}
			DrawHealthChange(g);
			DrawStatusEffects(g);
			g.SetTintOpaque(0);
		}
		DrawPieceCells(g);
		DrawHalo(g);
	}

	public int GetRandomJitter()
	{
		return GameHelper.AddRandomOffset(-81, -17);
	}

	/// <summary>
	/// Non-negative scores get a leading " +", so 5 shows " +5" and -3 shows "-3".
	/// </summary>
	public void ShowScoreChange(int score)
	{
		IsTextShowing = true;
		Rank = score;
		TextScrollOffset = 35;
		if (score >= 0)
		{
			TextBuffer = " +" + score;
		}
		else
		{
			TextBuffer = string.Empty + score;
		}
		GameplayScreen.CurrentPlayer.RequestPushAt(PosX, PosY);
		GameplayScreen.ApplyTrainingReward();
	}

	private void SendPeriodicUpdate()
	{
		try
		{
			// The first call only stamps the time, so the first message goes out 5 seconds later.
			// If a send throws, the stamp is not renewed and the next call tries again.
			if (lastUpdateTime == System.DateTime.MinValue)
			{
				lastUpdateTime = System.DateTime.Now;
			}
			if (System.DateTime.Now - lastUpdateTime >= System.TimeSpan.FromSeconds(5.0))
			{
				if (TeamIndex != -1)
				{
					GameClient.GetInstance().SendRequestIcon(0);
				}
				else
				{
					GameClient.GetInstance().SendCommand2Coords(PendingCommandX, PendingCommandY);
				}
				lastUpdateTime = System.DateTime.Now;
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Converts the gun's slot into the shot code that Projectile.IsTimedShot reads. A missing gun
	/// or a slot outside 0–9 leaves Direction2 as it was.
	/// </summary>
	public void MapWeaponToIndex()
	{
		Gun gun = Gun.FindGunInOwnerSlots(Damage);
		if (gun != null)
		{
			switch (gun.Slot)
			{
			case 0:
				Direction2 = 0;
				break;
			case 1:
				Direction2 = 1;
				break;
			case 2:
				Direction2 = 2;
				break;
			case 3:
				Direction2 = 9;
				break;
			case 4:
				Direction2 = 10;
				break;
			case 5:
				Direction2 = 11;
				break;
			case 6:
				Direction2 = 19;
				break;
			case 8:
				Direction2 = 17;
				break;
			case 7:
				Direction2 = 21;
				break;
			case 9:
				Direction2 = 49;
				break;
			}
		}
	}

	public void SetPendingWeapon(short weapon)
	{
		AudioManager.PlayFxByOffset(AudioManager.SoundCode56, 322f);
		PendingWeapon = weapon;
		IsSwitchingWeapon = false;
		ClampAngle2();
	}

	/// <summary>
	/// Loops BumperSteps at 5 ticks per frame, or 10 at high frame rate. With 4 steps at 5 ticks,
	/// ticks 0–14 show steps 0–2 for five ticks each, and the last step shows only on tick 15
	/// before the wrap.
	/// </summary>
	public void AdvanceIdleAnimation()
	{
		int num = 5;
		if (GameScreen2.IsHighFps())
		{
			num = 10;
		}
		FrameTick++;
		if (FrameTick > (BumperSteps.Length - 1) * num)
		{
			FrameTick = 0;
		}
		AnimFrame = BumperSteps[FrameTick / num];
		DisplayFrame = AnimFrame;
	}

	/// <summary>
	/// Moves the character one tick in a direction and handles turning, walking state, the step
	/// budget and map bounds.
	/// </summary>
	private void StepMovement(int direction)
	{
		if (this == GameBoard.GetHostPlayer())
		{
			GameMain.ServerScreen.Gold = 0;
			GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
		}
		GameMain.KeyPressed[5] = false;
		GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
		if (IsLocked)
		{
			UpdateSideAim();
			return;
		}
		UpdateSideAim();
		// Turning while not aiming mirrors the aim angle, so 30 becomes 150.
		if (State != 3)
		{
			Offset = Direction;
			switch (direction)
			{
			case 0:
				if (Direction != 0)
				{
					Angle = 180 - Angle;
				}
				Direction = 0;
				break;
			case 2:
				if (Direction != 2)
				{
					Angle = 180 - Angle;
				}
				Direction = 2;
				break;
			}
		}
		// In the compact layout, a held direction key stops the step after turning.
		if (GameMain.IsCompactLayout && (GameMain.KeyHeld[2] || GameMain.KeyHeld[4] || GameMain.KeyHeld[6] || GameMain.KeyHeld[8]))
		{
			return;
		}
		if (State == 0 || State == 2 || State == 8)
		{
			State = 1;
			AnimTimer = 4;
		}
		if (IsFrozen || State != 1)
		{
			return;
		}
		if (Kind == GameplayScreen.ClickCount)
		{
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
			BattleMap.CanMoveTo(PosX, PosY, 0);
		}
		float num = BaseSpeed;
		if (IsAttackCharging)
		{
			num = 4f;
		}
		if (GameScreen2.IsHighFps())
		{
			num /= 2f;
		}
		// Non-local characters spend 2 steps when a move starts and 2 per dragging frame, and stop
		// once MaxStepCount is reached.
		if (!IsLocal)
		{
			if (StepCount >= MaxStepCount)
			{
				return;
			}
			if (!IsMoving)
			{
				IsMoving = true;
				if (!GameScreen2.ShouldBlink())
				{
					StepCount += 2f;
				}
			}
			if (IsDragging && !GameScreen2.ShouldBlink())
			{
				StepCount += 2f;
			}
		}
		NoOpUpdate();
		switch (direction)
		{
		// Horizontal motion goes through the float BaseX so that fractional speeds add up.
		// Vertical motion is truncated to whole pixels.
		case 2:
			BaseX -= num;
			break;
		case 0:
			BaseX += num;
			break;
		case 1:
			PosY -= (int)num;
			break;
		case 3:
			PosY += (int)num;
			break;
		}
		// Hitting a map edge clamps the position and gives back 2 steps, keeping x within 10 px of
		// the sides and y at least 50 px above the bottom.
		if (BaseX < 10f)
		{
			if (!GameScreen2.ShouldBlink())
			{
				StepCount -= 2f;
			}
			BaseX = 10f;
		}
		if (BaseX > (float)(BattleMap.mapWidth - 10))
		{
			if (!GameScreen2.ShouldBlink())
			{
				StepCount -= 2f;
			}
			BaseX = BattleMap.mapWidth - 10;
		}
		if (PosY < 0)
		{
			if (!GameScreen2.ShouldBlink())
			{
				StepCount -= 2f;
			}
			PosY = 0;
		}
		if (PosY > BattleMap.mapHeight - 50)
		{
			if (!GameScreen2.ShouldBlink())
			{
				StepCount -= 2f;
			}
			PosY = BattleMap.mapHeight - 50;
		}
		PosX = (int)BaseX;
		// Once the budget is used up, the final position is sent and its column recorded.
		if (StepCount >= MaxStepCount)
		{
			GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
			LastX = (short)PosX;
		}
	}
}
