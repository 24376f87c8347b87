using UnityEngine;
using System;

public partial class Character
{
	/// <summary>
	/// Reads one frame of input: held direction keys (indices 2, 4, 6, 8) step or turn the
	/// character, releases and handled-key signals end a walk and send its final coordinates
	/// through GameClient, key 13 cycles SelectedWeapon, key 5 opens the interaction menu, and in
	/// compact layout on-screen touch buttons do the same.
	/// </summary>
	public void UpdateState()
	{
		// No input is taken while dead, while a display is open, or while ActorController is in
		// state 0.
		if (IsDead || GameMain.ActiveDisplay != null || ActorController.CurrentState == 0)
		{
			return;
		}
		// State 5 skips every key-driven movement and release check, but handled-key,
		// pointer-release, weapon and menu input below still run.
		if (State != 5)
		{
			if (CanAct())
			{
				IsMoving = false;
				IsDragging = false;
				// Opposing keys cancel out: holding 2 and 8 together moves neither way, and 4 or 6
				// are also ignored while key 5 is held.
				if (GameMain.KeyHeld[2] && !GameMain.KeyHeld[8])
				{
					MoveQueued = true;
					MoveByDirection(1);
				}
				if (GameMain.KeyHeld[8] && !GameMain.KeyHeld[2])
				{
					MoveQueued = true;
					MoveByDirection(3);
				}
				if (GameMain.KeyHeld[4] && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[5])
				{
					MoveQueued = true;
					MoveByDirection(2);
				}
				if (GameMain.KeyHeld[6] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[5])
				{
					MoveQueued = true;
					MoveByDirection(0);
				}
			}
			else
			{
				// Without CanAct only horizontal input counts, and holding key 8 blocks it.
				if (GameMain.KeyHeld[4] && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[8])
				{
					MoveQueued = true;
					if (!CanAct())
					{
						SetHeading(2);
					}
					else
					{
						MoveByDirection(2);
					}
				}
				if (GameMain.KeyHeld[6] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[8])
				{
					MoveQueued = true;
					if (!CanAct())
					{
						SetHeading(0);
					}
					else
					{
						MoveByDirection(0);
					}
				}
				// A tap on open ground (GameScreen) walks to its point a step a frame, as a held key does.
				// The walk ends there, or where a step goes no further, and sends the place as a key walk does.
				if (IsMovingToTarget)
				{
					int fromX = PosX;
					SetHeading((MoveTargetX < PosX) ? 2 : 0);
					if (GameHelper.AbsoluteValueB(MoveTargetX - PosX) < BaseSpeed || PosX == fromX)
					{
						IsMovingToTarget = false;
						State = 0;
						IsAdvancing = false;
						UpdateSprite();
						GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
						LastX = (short)PosX;
					}
				}
			}
			// Releasing either vertical key restarts idleTimer.
			if (GameMain.KeyReleased[2] || GameMain.KeyReleased[8])
			{
				idleTimer = 0;
			}
			// State 1 ends when the key for the current Direction is let go (2 with key 4, 0 with
			// key 6), or, in compact layout, when the pointer is released and no longer down.
			if (State == 1)
			{
				if (!CanAct())
				{
					if (!GameMain.IsCompactLayout && (!GameMain.KeyHeld[4] && Direction == 2 || !GameMain.KeyHeld[6] && Direction == 0) || GameMain.IsCompactLayout && GameMain.IsPointerReleased && !GameMain.IsPointerDown)
					{
						GameHelper.LogDebugMessage("REALESAS");
						State = 0;
						if (!IsInPose())
						{
							AnimFrame = 7;
						}
						else
						{
							UpdateSprite();
						}
						// Coordinates are sent only when X moved since the last send and no
						// pointer is down; LastX is updated either way. Example: LastX 100, PosX
						// 112, pointer up, so (112, PosY) is sent and LastX becomes 112.
						if (LastX != PosX && !GameMain.IsPointerDown)
						{
							GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
							LastX = (short)PosX;
						}
						else
						{
							LastX = (short)PosX;
						}
					}
				}
				if (CanAct() && !GameMain.IsCompactLayout)
				{
					// With CanAct the stop also waits until neither vertical key is held, and a
					// change in X or Y triggers the send.
					if (!GameMain.KeyHeld[4] && Direction == 2 && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8] || !GameMain.KeyHeld[6] && Direction == 0 && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8])
					{
						State = 0;
						if (!IsInPose())
						{
							AnimFrame = 7;
						}
						else
						{
							UpdateSprite();
						}
						if ((LastX != PosX || LastY2 != PosY) && !GameMain.IsPointerDown)
						{
							GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
							LastX = (short)PosX;
							LastY2 = (short)PosY;
						}
						else
						{
							LastX = (short)PosX;
							LastY2 = (short)PosY;
						}
					}
				}
			}
			if (!CanAct())
			{
				// A vertical key pressed this frame but not held clears all key states and
				// restarts idleTimer; when CanAct is true this happens only if IsFlipped is false.
				if ((GameMain.KeyPressed[2] || GameMain.KeyPressed[8]) && (!GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]))
				{
					GameMain.ClearKeyStates();
					idleTimer = 0;
				}
			}
			else if (!IsFlipped)
			{
				if (GameMain.KeyPressed[2] || GameMain.KeyPressed[8])
				{
					if (!GameMain.KeyHeld[2] && !GameMain.KeyHeld[8])
					{
						GameMain.ClearKeyStates();
						idleTimer = 0;
					}
				}
			}
		}
		// A handled-key signal finishes any queued move the same way a key release does, then the
		// flag is consumed so it acts once.
		if (GameMain.IsKeyHandled)
		{
			if (MoveQueued)
			{
				State = 0;
				MoveQueued = false;
				// The walk ends here: so does the advance that its steps set (SetHeading), as a landing ends
				// a battle's, and the bottom-right corner opens the menu again.
				IsAdvancing = false;
				UpdateSprite();
				if (!CanAct())
				{
					if (LastX != PosX && !GameMain.IsPointerDown)
					{
						GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
						LastX = (short)PosX;
					}
					else
					{
						LastX = (short)PosX;
					}
				}
				else
				{
					// The CanAct path tracks both axes through LastX and LastY2; the other path
					// compares X only.
					if ((LastX != PosX || LastY2 != PosY) && !GameMain.IsPointerDown)
					{
						GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
						LastX = (short)PosX;
						LastY2 = (short)PosY;
					}
					else
					{
						LastX = (short)PosX;
						LastY2 = (short)PosY;
					}
				}
			}
			if (IsReloading)
			{
				IsReloading = false;
			}
			GameMain.IsKeyHandled = false;
		}
		// A pointer release ends a queued move, clears the touch-button highlight and holdTimer,
		// and consumes the release, so the corner-menu check below does not see it this frame.
		if (GameMain.IsPointerReleased && MoveQueued)
		{
			IsLocked2 = false;
			if (MoveQueued)
			{
				State = 0;
				MoveQueued = false;
				IsAdvancing = false;
				UpdateSprite();
				if (LastX != PosX && !GameMain.IsPointerDown)
				{
					GameClient.GetInstance().SendCommand2Coords(PosX, PosY);
					LastX = (short)PosX;
				}
				else
				{
					LastX = (short)PosX;
				}
			}
			GameScreen.NoticeState = -1;
			holdTimer = 0;
			GameMain.IsPointerReleased = false;
		}
		if (GameMain.KeyPressed[13])
		{
			// SelectNextTarget returning -1 keeps the current SelectedWeapon.
			int nextTarget = GameMain.AnimationTimer.SelectNextTarget(SelectedWeapon);
			if (nextTarget != -1)
			{
				SelectedWeapon = nextTarget;
			}
		}
		if (GameMain.KeyPressed[5])
		{
			ShowInteractionMenu();
			// The menu opens with its first entry selected.
			GameMain.MenuStack.SelectedIndex = 0;
			IsExploding = true;
		}
		// The remaining checks are on-screen touch buttons and run only in compact layout.
		if (!GameMain.IsCompactLayout || ActorController.CurrentState == 0)
		{
			return;
		}
		if (GameMain.IsPointerDown)
		{
			holdTimer++;
			// Only touches inside the 50-pixel strip at the bottom are tested against the two
			// 35×34 movement buttons at its left end: the first turns or moves toward direction 2
			// with NoticeState 5, the second toward direction 0 with NoticeState 6.
			if (GameMain.IsTouchInsideArea(0, GameMain.ScreenHeight - 50, GameMain.ScreenWidth, 50))
			{
				if (GameMain.IsTouchInsideArea(0, GameScreen2.ScreenHeight - 34, 35, 34))
				{
					IsDragging = true;
					MoveQueued = true;
					GameScreen.NoticeState = 5;
					if (!CanAct())
					{
						SetHeading(2);
					}
					else
					{
						MoveByDirection(2);
					}
				}
				else if (GameMain.IsTouchInsideArea(35, GameScreen2.ScreenHeight - 34, 35, 34))
				{
					IsDragging = true;
					MoveQueued = true;
					GameScreen.NoticeState = 6;
					if (!CanAct())
					{
						SetHeading(0);
					}
					else
					{
						MoveByDirection(0);
					}
				}
				else
				{
					IsDragging = false;
				}
			}
		}
		if (GameMain.IsPointerDown)
		{
			if (CanAct())
			{
				// While held, the 40×34 bottom-right corner shows NoticeState 4; without CanAct it
				// does so only when IsAdvancing is false.
				if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34))
				{
					GameScreen.NoticeState = 4;
				}
			}
			else if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34) && !IsAdvancing)
			{
				GameScreen.NoticeState = 4;
			}
		}
		// Opening the menu needs a release inside that corner, under the same IsAdvancing rule as
		// the highlight.
		if (!GameMain.IsPointerReleased)
		{
			return;
		}
		if (CanAct())
		{
			if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34))
			{
				ShowInteractionMenu();
				GameScreen.NoticeState = -1;
				GameMain.IsPointerReleased = false;
				return;
			}
		}
		else if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34) && !IsAdvancing)
		{
			ShowInteractionMenu();
			GameScreen.NoticeState = -1;
			GameMain.IsPointerReleased = false;
		}
	}

	/// <summary>
	/// With IsActive2 set, InputCode 20, 22 and 23 fix or limit Angle per facing; any other code,
	/// or IsActive2 off, falls back to ClampAngle.
	/// </summary>
	public void ClampAngle3()
	{
		if (!IsActive2)
		{
			ClampAngle();
			return;
		}
		if (Direction == 2)
		{
			// Direction 2 keeps Angle in [180, 225], which is 180 minus the Direction 0 range
			// [-45, 0]; code 22 gives 91 against 89 the same way.
			if (InputCode == 20)
			{
				if (Angle > 225)
				{
					Angle = 225;
				}
				if (Angle < 180)
				{
					Angle = 180;
				}
			}
			else if (InputCode == 22)
			{
				// AnimTimer restarts only when Angle actually changes to the fixed value.
				if (Angle != 91)
				{
					Angle = 91;
					AnimTimer = 3;
				}
			}
			else if (InputCode == 23)
			{
				Angle = -269;
			}
			else
			{
				ClampAngle();
			}
		}
		if (Direction != 0)
		{
			return;
		}
		if (InputCode == 20)
		{
			if (Angle > 0)
			{
				Angle = 0;
			}
			if (Angle < -45)
			{
				Angle = -45;
				return;
			}
		}
		else if (InputCode == 22)
		{
			if (Angle != 89)
			{
				Angle = 89;
				AnimTimer = 3;
				return;
			}
		}
		else
		{
			if (InputCode == 23)
			{
				Angle = -89;
				return;
			}
			ClampAngle();
		}
	}

	/// <summary>
	/// Records prevX and nextY (one pixel below PosY), then draws by Mode.
	/// </summary>
	private void Draw(UiDrawer drawer)
	{
		prevX = PosX;
		nextY = PosY + 1;
		// Mode 4 draws nothing here; such entries are drawn by a Mode 3 character whose Kind is
		// one or two below theirs.
		if (Mode == 4)
		{
			return;
		}
		if (Mode == 3)
		{
			// The shake adds the next DirectionOffsets entry to PosY itself, so it changes the
			// stored position as well as the drawing, and the index wraps to 0 after the last
			// entry.
			PosY += DirectionOffsets[ShakeOffset2];
			ShakeOffset2++;
			if (ShakeOffset2 == DirectionOffsets.Length)
			{
				ShakeOffset2 = 0;
			}
			DrawSprite(drawer, PosX, PosY);
			for (int i = 0; i < GameBoard.players.Length; i++)
			{
				if (GameBoard.players[i] != null && GameBoard.players[i].Mode == 4)
				{
					if (GameBoard.players[i].Kind == Kind + 1 || GameBoard.players[i].Kind == Kind + 2)
					{
						GameBoard.players[i].Render(drawer, GameBoard.players[i].PosX, GameBoard.players[i].PosY);
					}
				}
			}
			drawer.DrawSpriteScaledRotated(BarrelSprite, 0, 0, UiDrawer.GetSafeWidth(BarrelSprite), UiDrawer.GetSafeMaskHeight(BarrelSprite), Direction, PosX, PosY + 50, 3, false);
			if (GameMain.FrameCounter % 2 == 0)
			{
				// The badge sits 40 pixels to the right when Direction is 2, otherwise 40 to the
				// left, and alternates transform 0 and 2 on even and odd frames.
				drawer.DrawSpriteScaledRotated(Mob.BadgeImage, 0, 0, 15, 32, 0, ((Direction != 2) ? (PosX - 40) : (PosX + 40)), PosY - 20, 3, false);
				return;
			}
			drawer.DrawSpriteScaledRotated(Mob.BadgeImage, 0, 0, 15, 32, 2, ((Direction != 2) ? (PosX - 40) : (PosX + 40)), PosY - 20, 3, false);
			return;
		}
		else if (Mode == 5)
		{
			// Mode 5 draws its tile only outside State 5 and when canFire is set; otherwise
			// nothing is drawn.
			if (State != 5 && canFire)
			{
				SpriteCache.DrawTileDefault(drawer, BackLimbIndex, PosX, anchorX, 0, 33, false);
				return;
			}
		}
		else if (Mode == 6)
		{
			if (State != 5)
			{
				// animTick cycles 0 to 9, so frameIndex is 0 for five calls then 1 for five,
				// selecting the 35-pixel row 0 or 35 of BongImage.
				animTick++;
				if (animTick == 10)
				{
					animTick = 0;
				}
				if (animTick < 5)
				{
					frameIndex = 0;
				}
				else
				{
					frameIndex = 1;
				}
				SpriteCache.DrawTileDefault(drawer, BackLimbIndex, PosX, groundLine - 8, 0, 33, false);
				drawer.DrawSpriteScaledRotated(BongImage, 0, frameIndex * 35, 35, 35, 0, PosX, groundLine, 33, false);
				return;
			}
		}
		else
		{
			// In auto mode a marker is drawn 14 pixels right of BaseX and 52 pixels above nextY.
			if (GameplayScreen.IsAutoMode)
			{
				DrawMarker(drawer, (int)BaseX + 14, nextY - 52, UiDrawer.FlagFullHeight | UiDrawer.FlagDocked);
			}
			Render(drawer, BaseX, nextY);
		}
	}

	public bool IsClear()
	{
		return !IsPathClear(-33, PosX, PosY) || true;
	}

	public void LoadGun()
	{
		// Nothing changes when no gun matches Damage.
		Gun gun = Gun.FindGunInOwnerSlots(Damage);
		if (gun != null)
		{
			Action = gun.Slot;
			if (BehaviorMode > 0)
			{
				// A positive BehaviorMode replaces the slot index, so BehaviorMode 2 reads
				// AngleLimits[12].
				Action = (sbyte)(BehaviorMode + 10);
			}
			// Direction 0 uses the limit floored at 0; any other Direction mirrors it as 180 minus
			// the limit. Example: limit 30 gives 30 or 150; limit -10 gives 0 or 190.
			Angle = ((Direction != 0) ? (180 - AngleLimits[Action]) : ((AngleLimits[Action] >= 0) ? AngleLimits[Action] : 0));
			GameHelper.LogDebugMessage("gun= " + Convert.ToString(Action) + "my angle= " + Convert.ToString(Angle) + " ----------------------------------------------");
		}
	}

	/// <summary>
	/// Stores the level, resets the name fade, builds fadingTextTop and resets the player turn.
	/// </summary>
	public void Initialize(int level)
	{
		forceRedraw = false;
		this.Level = level;
		nameFadeOffset = -109;
		if (level >= 1)
		{
			// The text prefix depends on whether level is at least 1, and the level number is
			// appended to it.
			fadingTextTop = "Thoát" + Convert.ToString(level);
		}
		else
		{
			fadingTextTop = "request icon" + Convert.ToString(level);
		}
		GameplayScreen.ResetPlayerTurn();
	}
}
