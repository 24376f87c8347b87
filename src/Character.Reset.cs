public partial class Character {
    /// <summary>
    /// Runs once per frame for this character and turns keyboard and touch state into turning,
    /// stepping, firing and position updates. It returns at once when there is no host player, the
    /// character is dead, a display is open, the controller state is 0, or the cursor is hidden
    /// while the character is local or visible. Moves are queued here and sent by GameClient later,
    /// when a key is handled or the pointer is released.
    /// </summary>
    public virtual void Reset() {
        if (GameBoard.GetHostPlayer() == null || IsDead || GameMain.ActiveDisplay != null || ActorController.CurrentState == 0 || (IsLocal || !IsInvisible) && !GameplayScreen.IsCursorVisible) {
            return;
        }
        // Keyboard input applies only outside State 5, and only when the board's active player
        // index equals GameplayScreen.ClickCount.
        if (State != 5 && GameBoard.activePlayerIndex == GameplayScreen.ClickCount) {
            if (CanAct()) {
                // In flipped mode each held key steps directly: key 2 or key 8 gives steps 1 or 3,
                // and key 4 or key 6 gives steps 2 or 0. A key only counts while its opposite key
                // is up, so holding both does nothing.
                if (IsFlipped) {
                    IsMoving = false;
                    IsDragging = false;
                    if (GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                        StepMovement(1);
                    }
                    if (GameMain.KeyHeld[8] && !GameMain.KeyHeld[2]) {
                        StepMovement(3);
                    }
                    if (GameMain.KeyHeld[4] && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[5]) {
                        StepMovement(2);
                    }
                    if (GameMain.KeyHeld[6] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[5]) {
                        StepMovement(0);
                    }
                } else {
                    // When not flipped, a horizontal step needs every other direction key and key
                    // 5 up. Keys 2 and 8 turn the character instead, and which way they turn
                    // depends on the current Direction.
                    if (GameMain.KeyHeld[4] && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                        StepMovement(2);
                    }
                    if (GameMain.KeyHeld[6] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                        StepMovement(0);
                    }
                    if (GameMain.KeyHeld[2] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                        idleTimer++;
                        if (Direction == 0) {
                            TurnRight();
                        } else {
                            TurnLeft();
                        }
                    }
                    if (GameMain.KeyHeld[8] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                        idleTimer++;
                        if (Direction == 0) {
                            TurnLeft();
                        } else {
                            TurnRight();
                        }
                    }
                }
            } else {
                // Turning and walking follow the same key rules as the branch above, but they are
                // also blocked while IsAdvancing is set.
                if (GameMain.KeyHeld[2] && !IsAdvancing && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                    idleTimer++;
                    if (Direction == 0) {
                        TurnRight();
                    } else {
                        TurnLeft();
                    }
                }
                if (GameMain.KeyHeld[8] && !IsAdvancing && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                    idleTimer++;
                    if (Direction == 0) {
                        TurnLeft();
                    } else {
                        TurnRight();
                    }
                }
                if (GameMain.KeyHeld[4] && !IsAdvancing && !GameMain.KeyHeld[6] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                    // MoveQueued marks that the position must be sent once the key or pointer is
                    // released (see the IsKeyHandled and IsPointerReleased blocks).
                    MoveQueued = true;
                    if (!CanAct()) {
                        Move(2);
                    } else {
                        StepMovement(2);
                        State = 0;
                    }
                }
                if (GameMain.KeyHeld[6] && !IsAdvancing && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[5] && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                    MoveQueued = true;
                    if (!CanAct()) {
                        Move(0);
                    } else {
                        StepMovement(0);
                        State = 0;
                    }
                }
                // A tap on open ground (GameplayScreen) walks to its point a step a frame, as a held key does, within
                // the turn's steps. The walk ends there, or where a step goes no further, and sends the place.
                if (IsMovingToTarget && !IsAdvancing) {
                    int fromX = PosX;
                    Move((MoveTargetX < PosX) ? 2 : 0);
                    // The walk stops once the remaining gap is below BaseSpeed, for example a
                    // target of 102 with PosX 100 and BaseSpeed 5. LastX records the sent X, so
                    // later release checks do not send the same X again.
                    if (GameHelper.AbsoluteValueB(MoveTargetX - PosX) < BaseSpeed || PosX == fromX) {
                        IsMovingToTarget = false;
                        State = 0;
                        UpdateSprite();
                        GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
                        LastX = (short)PosX;
                    }
                }
            }
            // idleTimer counts the frames in which keys 2 or 8 drove a turn, and it restarts
            // whenever either key is released.
            if (GameMain.KeyReleased[2] || GameMain.KeyReleased[8]) {
                idleTimer = 0;
            }
            // Holding key 5 charges the shot through UpdateShootCharge and zeroes the turn timer.
            // This is skipped on the compact layout once a key has been handled.
            if (!GameMain.IsCompactLayout || !GameMain.IsKeyHandled) {
                if (CanAct()) {
                    if (!IsFlipped && !IsScrolling && GameMain.KeyHeld[5] && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                        UpdateShootCharge();
                        GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
                    }
                    // Pressing key 5 in flipped mode only leaves flipped mode. Both its pressed
                    // and held flags are cleared, so the same press does not also count as a held
                    // fire key.
                    if (IsFlipped && !GameMain.IsCompactLayout && GameMain.KeyPressed[5]) {
                        IsFlipped = false;
                        GameMain.KeyPressed[5] = false;
                        GameMain.KeyHeld[5] = false;
                    }
                } else if (!IsScrolling && GameMain.KeyHeld[5] && !IsAdvancing && !GameMain.KeyHeld[4] && !GameMain.KeyHeld[6]) {
                    UpdateShootCharge();
                    GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
                }
            }
            // State 1 ends when the key for the current facing is released: the key for Direction
            // 2 or for Direction 0, or a finished pointer release on the compact layout. The
            // character then returns to State 0 and shows frame 7 unless it is in a pose.
            if (State == 1) {
                if (!CanAct()) {
                    if (!GameMain.IsCompactLayout && (!GameMain.KeyHeld[4] && Direction == 2 || !GameMain.KeyHeld[6] && Direction == 0) || GameMain.IsCompactLayout && GameMain.IsPointerReleased && !GameMain.IsPointerDown) {
                        GameHelper.LogDebugMessage("REALESAS");
                        State = 0;
                        if (!IsInPose()) {
                            AnimFrame = 7;
                        } else {
                            UpdateSprite();
                        }
                        // The move is sent only when X changed and the pointer is up. LastX is
                        // updated either way, so the next comparison starts from the current X.
                        if (LastX != PosX && !GameMain.IsPointerDown) {
                            GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
                            LastX = (short)PosX;
                        } else {
                            LastX = (short)PosX;
                        }
                    }
                }
                if (CanAct() && !GameMain.IsCompactLayout) {
                    // This path also waits for keys 2 and 8 to be up. It sends when X or Y
                    // changed, but only while StepCount is below MaxStepCount.
                    if (!GameMain.KeyHeld[4] && Direction == 2 && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8] || !GameMain.KeyHeld[6] && Direction == 0 && !GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                        State = 0;
                        if (!IsInPose()) {
                            AnimFrame = 7;
                        } else {
                            UpdateSprite();
                        }
                        if ((LastX != PosX || LastY2 != PosY) && !GameMain.IsPointerDown && StepCount < MaxStepCount) {
                            GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
                            LastX = (short)PosX;
                            LastY2 = (short)PosY;
                        } else {
                            LastX = (short)PosX;
                            LastY2 = (short)PosY;
                        }
                    }
                }
            }
            // A press of key 2 or 8 that is not also held wipes all key states and idleTimer. In
            // flipped mode those keys step instead, so the wipe is skipped there.
            if (!CanAct()) {
                if ((GameMain.KeyPressed[2] || GameMain.KeyPressed[8]) && (!GameMain.KeyHeld[2] && !GameMain.KeyHeld[8])) {
                    GameMain.ClearKeyStates();
                    idleTimer = 0;
                }
            } else if (!IsFlipped) {
                if (GameMain.KeyPressed[2] || GameMain.KeyPressed[8]) {
                    if (!GameMain.KeyHeld[2] && !GameMain.KeyHeld[8]) {
                        GameMain.ClearKeyStates();
                        idleTimer = 0;
                    }
                }
            }
        }
        // A handled key ends a queued move and sends X if it changed, then completes a pending
        // reload through HandleFireRelease. The flag is cleared last, so this runs once per
        // handled key.
        if (GameMain.IsKeyHandled) {
            if (MoveQueued) {
                State = 0;
                MoveQueued = false;
                UpdateSprite();
                if (LastX != PosX && !GameMain.IsPointerDown) {
                    GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
                    LastX = (short)PosX;
                } else {
                    LastX = (short)PosX;
                }
            }
            if (IsReloading) {
                IsReloading = false;
                HandleFireRelease();
            }
            GameMain.IsKeyHandled = false;
        }
        if (GameMain.IsPointerReleased) {
            // Nothing happens unless one of these four flags is set. If none is set,
            // IsPointerReleased stays true.
            if (IsReloading || IsLocked2 || MoveQueued || PendingRelease) {
                IsLocked2 = false;
                if (IsReloading) {
                    IsReloading = false;
                    // A shot that needs charge fires only with FireHoldTime above 0. While
                    // FireHeld, ReleaseHoldTime must be above 0 too: for example FireHoldTime 5
                    // with ReleaseHoldTime 0 does not fire.
                    if (RequiresCharge) {
                        if (FireHeld) {
                            if (FireHoldTime > 0f && ReleaseHoldTime > 0f) {
                                HandleFireRelease();
                            }
                        } else if (FireHoldTime > 0f) {
                            HandleFireRelease();
                        }
                    } else {
                        HandleFireRelease();
                    }
                }
                if (MoveQueued) {
                    State = 0;
                    MoveQueued = false;
                    UpdateSprite();
                    if (LastX != PosX && !GameMain.IsPointerDown && StepCount < MaxStepCount) {
                        GameClient.GetInstance().SendGuiMove((short)PosX, (short)PosY);
                        LastX = (short)PosX;
                    } else {
                        LastX = (short)PosX;
                    }
                }
                // Ending the release resets BoardStyle and holdTimer and consumes the release
                // flag.
                GameplayScreen.BoardStyle = -1;
                holdTimer = 0;
                GameMain.IsPointerReleased = false;
            }
        }
        // Touch controls run only on the compact layout, with a nonzero controller state, during
        // the local turn.
        if (!GameMain.IsCompactLayout || ActorController.CurrentState == 0 || !GameplayScreen.BattleFieldRef.IsLocalTurn()) {
            return;
        }
        if (GameMain.IsPointerDown) {
            // holdTimer counts the frames the pointer stays down. Reload is armed only on the
            // first frame, and only if that touch lands in the 40 by 34 box at the bottom right.
            holdTimer++;
            if (holdTimer == 1 && GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34)) {
                IsReloading = true;
                GameplayScreen.BoardStyle = 4;
            }
            // Inside the bottom 50-pixel strip, the first 35-pixel box moves toward Direction 2
            // and the next box toward Direction 0, each setting its own BoardStyle. Touching
            // elsewhere in the strip clears IsDragging.
            if (GameMain.IsTouchInsideArea(0, GameMain.ScreenHeight - 50, GameMain.ScreenWidth, 50) && GameplayScreen.BattleFieldRef.IsLocalTurn()) {
                if (GameMain.IsTouchInsideArea(0, GameScreen2.ScreenHeight - 34, 35, 34)) {
                    IsDragging = true;
                    MoveQueued = true;
                    GameplayScreen.BoardStyle = 5;
                    if (!CanAct()) {
                        Move(2);
                    } else {
                        StepMovement(2);
                    }
                } else if (GameMain.IsTouchInsideArea(35, GameScreen2.ScreenHeight - 34, 35, 34)) {
                    IsDragging = true;
                    MoveQueued = true;
                    GameplayScreen.BoardStyle = 6;
                    if (!CanAct()) {
                        Move(0);
                    } else {
                        StepMovement(0);
                    }
                } else {
                    IsDragging = false;
                }
            }
        }
        if (!GameMain.IsPointerDown || IsLocked2 || IsScrolling || !GameplayScreen.BattleFieldRef.IsLocalTurn()) {
            return;
        }
        if (CanAct()) {
            // Holding the bottom-right box charges the shot every frame and zeroes the turn timer.
            if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34)) {
                UpdateShootCharge();
                GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
                return;
            }
            // Reaching here with reload armed means the finger has left the box. The hold becomes
            // a release: reload is dropped and the pointer flags are set as if the finger had
            // lifted.
            if (IsReloading) {
                IsReloading = false;
                GameMain.IsPointerReleased = true;
                GameMain.IsTapPending = true;
                GameMain.IsPointerDown = false;
                return;
            }
        } else {
            // Here, advancing also blocks charging, so holding the box while advancing falls
            // through to the reload release below.
            if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 40, GameScreen2.ScreenHeight - 34, 40, 34) && !IsAdvancing) {
                UpdateShootCharge();
                GameplayScreen.BattleFieldRef.turnTimeLeft = 0;
                return;
            }
            if (IsReloading) {
                IsReloading = false;
                GameMain.IsPointerReleased = true;
                GameMain.IsTapPending = true;
                GameMain.IsPointerDown = false;
            }
        }
    }
    /// <summary>
    /// Records the old HP (CurrentBattlefield) and shows the change as status text. It also sets
    /// TargetBattlefield and AngleStep, which is a twentieth of the change and at least 1. For
    /// example, going from 100 to 35 gives "- 65" and AngleStep 3. An unchanged value takes the
    /// gain branch, giving "+ 0".
    /// </summary>
    public void UpdateHp(int newHp, sbyte chatLine) {
        GameHelper.LogDebugMessage("UPDATE HP nexHP= " + newHp.ToString());
        PreviousBattlefield = CurrentBattlefield;
        bool gained = false;
        IsChatOpen = true;
        ChatLine = chatLine;
        if (newHp < CurrentBattlefield) {
            // The runtime type must be exactly PlayerCharacter, so subclasses do not call OnHurt.
            // Any Direction other than 2 is passed as 0.
            if (base.GetType() == typeof(PlayerCharacter)) {
                OnHurt(Direction == 2 ? 2 : 0);
            }
            chatIndex = GameHelper.AbsoluteValueB(CurrentBattlefield - newHp);
            StatusText = "- " + chatIndex.ToString();
            chatFlipped = false;
            GameplayScreen.CurrentPlayer.RequestPushAt(PosX, PosY);
        } else {
            chatFlipped = true;
            chatIndex = GameHelper.AbsoluteValueB(newHp - CurrentBattlefield);
            StatusText = "+ " + chatIndex.ToString();
            gained = true;
        }
        AngleStep = GameHelper.AbsoluteValueB(newHp - CurrentBattlefield) / 20;
        if (AngleStep == 0) {
            AngleStep = 1;
        }
        chatTimer = 25;
        this.TargetBattlefield = newHp;
        // Reaching zero or less calls Die. A loss, including one that kills, also applies the
        // training reward.
        if (newHp <= 0) {
            Die();
        }
        if (!gained) {
            GameplayScreen.ApplyTrainingReward();
        }
    }
    public void FaceToward(int currentX, int targetX) {
        // Direction 0 faces toward higher X and Direction 2 toward lower X. Equal positions give
        // 2.
        if (currentX < targetX) {
            Direction = 0;
            return;
        }
        Direction = 2;
    }
    public int GetRandomAmount() {
        return GameHelper.NextRandomOffset(50, 100);
    }
    /// <summary>
    /// Sets State 3 and sets CurrentBattlefield to 1. For ExplosionType 8 or 0 it copies the
    /// position into GameplayScreen and returns without calling ReservedHookA.
    /// </summary>
    public void EnterDyingState() {
        State = 3;
        GameHelper.ReservedHookL("B= ");
        CurrentBattlefield = 1;
        AnimTimer = 4;
        if (IsAttackCharging) {
            IsAttackCharging = false;
        }
        if (ExplosionType == 8 || ExplosionType == 0) {
            GameplayScreen.IsFullscreen2 = false;
            GameplayScreen.ItemCount = PosX;
            GameplayScreen.SelectedSlot = PosY;
            return;
        }
        GameHelper.ReservedHookA();
    }
    public void AdvanceLandAnimation() {
        // The frame delay doubles at high frame rates, so each land frame lasts twice as many
        // ticks.
        int frameDelay = !GameScreen2.IsHighFps() ? 4 : 8;
        if (FrameTick == 0) {
            // The sound plays on the first call and again on the call after each wrap to tick 0.
            AudioManager.PlayFxByOffset(AudioManager.SoundCode57, 10f);
        }
        FrameTick++;
        // The wrap keeps the index in range. For example, with 5 frames and a delay of 4, tick 16
        // shows index 4, and tick 17 resets to 0.
        if (FrameTick > (LandFrames.Length - 1) * frameDelay) {
            FrameTick = 0;
        }
        AnimFrame = LandFrames[FrameTick / frameDelay];
        DisplayFrame = AnimFrame;
    }
    private void DrawFloatingText(UiDrawer drawer) {
        // While forceRedraw is set, the text moves one unit further from PosY toward lower y on
        // each draw. After nameFadeOffset passes 200 it stops and the text is cleared.
        if (forceRedraw) {
            drawer.SetTintOpaque(16711680);
            TextStyle.PaletteStyle3.DrawTextWithStyle(drawer, fadingTextTop, PosX, PosY - nameFadeOffset, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, TextStyle.PaletteStyle5);
            nameFadeOffset++;
            if (nameFadeOffset > 200) {
                forceRedraw = false;
                fadingTextTop = string.Empty;
            }
        }
    }
    public static void DrawMarker(UiDrawer drawer, int x, int y) {
        drawer.SetTintOpaque(8026746);
        // Draws the marker image twice: once one pixel right of x, and once 22 above y.
        drawer.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, 0, 41, 22, 1, x + 1, y, 33, false);
        drawer.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, 0, 41, 22, 0, x, y - 22, 33, false);
    }
    public void OnUpdate() {
    }
    public void ApplyAirPose() {
        // An airPoseIndex of -1 means no air pose, and AnimFrame is left as it is.
        if (airPoseIndex != -1) {
            AnimFrame = AirPoses[airPoseIndex];
        }
    }
    public void ProcessFire() {
        // With fire released, State 0 and a FireHoldTime above 431 fire the weapon and reset
        // input. Every other released case only resets FireHoldTime.
        if (!FireHeld) {
            if (FireHoldTime > 431f && State == 0) {
                State = 0;
                FireWeapon();
                GameplayScreen.ActiveCamera.ResetAmmoHead();
                GameScreen2.ResetInputState();
                FireHoldTime = 897f;
                return;
            }
            FireHoldTime = 703f;
            return;
        }
        if (State == 5) {
            // In State 5 the first call only sets ChargeArmed. Later calls fire, and move to State
            // 7, once ReleaseHoldTime exceeds 1990.
            if (!ChargeArmed) {
                ChargeArmed = true;
                return;
            }
            if (ReleaseHoldTime > 1990f) {
                State = 7;
                FireWeapon();
                GameplayScreen.ActiveCamera.ResetAmmoHead();
                ChargeArmed = false;
                GameScreen2.ResetInputState();
                FireHoldTime = 300f;
                ReleaseHoldTime = 1654f;
                return;
            }
        } else {
            // Any state other than 5 with fire held resets both hold times.
            FireHoldTime = 1701f;
            ReleaseHoldTime = 1865f;
        }
    }
}
