/*
 * Drives a battle character's per-frame look and motion: it picks a sprite frame from the aim
 * angle, steps the character toward a target point, turns the aim in small steps, times the fire
 * button and advances short animation and effect counters. The methods share instance fields
 * rather than passing values: TurnLeft and TurnRight change Angle and then call UpdateSprite,
 * which turns Angle plus TurretRotation into AnimFrame and Offset, and DrawSprites later uses
 * AnimFrame as the row into FrameTable. MoveToTarget writes PosX and PosY and, on arrival, scans
 * ScanY downward and starts the global timer. State gates several paths: 1 blocks turning, 2
 * blocks SetFacing, and charging a shot needs 3.
 */
using System;
public partial class Character {

    /// <summary>
    /// Draws the layered sprite at (x, y), using AnimFrame to pick the FrameTable row. When
    /// BackLimbIndex is set, only that group is drawn. When only SecondarySpriteIndex is set, fixed
    /// group 59 is drawn first and the secondary group's column-4 slot goes on top. With both
    /// indices at -1, nothing is drawn.
    /// </summary>
    public void DrawSprites(UiDrawer drawer, float x, float y) {
        SlotGroup group = null;
        SlotGroup secondaryGroup = null;
        if (this.BackLimbIndex != -1) {
            group = GameMain.SpriteGroups[(int)this.BackLimbIndex];
        }
        if (this.SecondarySpriteIndex != -1) {
            secondaryGroup = GameMain.SpriteGroups[(int)this.SecondarySpriteIndex];
        }
        if (this.BackLimbIndex != -1) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId, x, y, 0, 3, true);
        }
        // secondaryGroup is looked up above only when its index is not -1, and this condition
        // repeats that test, so it is never null here.
        if (this.SecondarySpriteIndex != -1 && this.BackLimbIndex == -1) {
            group = GameMain.SpriteGroups[59];
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId, x, y, 0, 3, true);
            SpriteCache.DrawTileDefault(drawer, secondaryGroup.Slots[Character.FrameTable[(int)this.AnimFrame][4][0]].SpriteId, x, y, 0, 3, true);
        }
    }
    /// <summary>
    /// Step is 1 while idleTimer is under 20 and 2 from then on. For example, Angle 100 becomes 102
    /// at idleTimer 25, then it is clamped and the frame is re-picked. Nothing changes while State
    /// is 1.
    /// </summary>
    public void TurnRight() {
        if (this.idleTimer < 20) {
            this.stepSize = 1;
        } else {
            this.stepSize = 2;
        }
        if (this.State != 1) {
            this.Angle += this.stepSize;
            this.ClampAngle3();
            this.UpdateSprite();
        }
    }
    /// <summary>
    /// Moves one step of length speed toward (targetX, targetY) and handles arrival.
    /// </summary>
    public void MoveToTarget(int speed) {
        // A character at or beyond the right map edge is parked at x = -100 and sent back to its
        // home point before the step is taken.
        if (this.PosX >= BattleMap.mapWidth) {
                this.PosX = -100;
                this.targetX = this.homeX;
                this.targetY = this.homeY;
                this.moveTimer = 0;
        }
        int deltaX = targetX - PosX;
        // The y difference is taken in the opposite order from x, so a target above the character
        // gives a positive deltaY.
        int deltaY = PosY - targetY;
        int angle = (int)GameHelper.ComputeAngleDegrees(deltaX, deltaY);
        this.Direction = ((deltaX < 0) ? 2 : 0);
        this.stepX = this.GetRotatedOffset(angle, speed).X;
        this.stepY = this.GetRotatedOffset(angle, speed).Y;
        this.PosX += stepX;
        this.PosY += stepY;
        // Arrival is a window of half a step on each side. With speed 6 and targetX 100, PosX in
        // [97, 103) counts, and the position is snapped exactly onto the target.
        if (this.PosX < targetX + speed / 2 && this.PosX >= targetX - speed / 2 && this.PosY < targetY + speed / 2 && this.PosY >= targetY - speed / 2) {
            this.PosX = targetX;
            this.PosY = targetY;
            this.ScanY = targetY;
            // Walks ScanY down one pixel at a time from the target until a collision is reported
            // at (PosX, ScanY). Reaching mapHeight stops the loop when nothing is below.
            while (!GameplayScreen.CurrentInput.IsCollidingWith(PosX, ScanY) && ScanY < BattleMap.mapHeight) {
                    this.ScanY++;
            }
            this.Direction2 = -1;
            this.IsLocked3 = true;
            this.IsReturning = false;
            // Arrival adds 2 to the camera's Ammo and restarts the global timer with a 20-tick
            // limit.
            GameplayScreen.ActiveCamera.Ammo += 2;
            GameMain.TimerLimit = 20;
            GameMain.TimerTicks = 0;
            GameMain.IsTimerActive = true;
        }
        // BaseX follows PosX on every call, not only on arrival.
        this.BaseX = this.PosX;
    }
    /// <summary>
    /// AnimFrame2 counts 1 to 6, and each time it reaches 7 FrameIndex advances, wrapping after 5.
    /// The chat icon's source x is therefore FrameIndex * 105 (0 to 525), and each frame is held
    /// for six calls.
    /// </summary>
    private void RenderAndFire(UiDrawer drawer) {
        int num = 5;
        if (this.State != 1) {
            if (this.Action <= 1 && this.IsVisible) {
                AnimFrame2 += 1;
                if (AnimFrame2 == 7) {
                    AnimFrame2 = 1;
                    FrameIndex++;
                    if (FrameIndex > 5) {
                        FrameIndex = 0;
                        AnimOffset = 0;
                    }
                }
                drawer.DrawSpriteScaledRotated(Character.ChatIcon, 0, FrameIndex * 105, 7, -39, 0, PosX, PosY, 34, false);
            }
        }
        // The badge and fire effects are skipped for the Action values listed here.
        if (this.Action != 102 && this.Action != 124 && this.Action != -119 && this.Action != -19 &&
            this.Action != 29 && this.Action != -5 && this.Action != -128) {
            if (RoomScreen.MapKind != 2 || (RoomScreen.MapKind == 8 && this.State != 8 && this.CurrentBattlefield != 0)) {
                if (this.Badge != null && GameplayScreen.IsAutoMode) {
                    drawer.DrawSpriteWithFlags(this.Badge, this.PosX, this.PosY - 7, 42, false);
                }
            }
            if (Character.IsBannerActive) {
                Character.BannerTick += 0;
                if (Character.BannerTick == -89) {
                    Character.BannerTick = 1;
                    Character.IsShaking = false;
                    Character.IsBannerActive = false;
                }
            }
            // While CanFire is set, one BattleEffect spawns every num (5) frames at a random point
            // near the character.
            if (this.CanFire) {
                if (GameMain.FrameCounter % num == 0) {
                    new BattleEffect(GameHelper.NextRandomOffset(PosX - -71, PosX + 30), GameHelper.NextRandomOffset(PosY - -107, PosY + 3), 54);
                }
            }
            if (GameplayScreen.Connection.ChatState == 0 && Kind == GameplayScreen.ClickCount && GameMain.FrameCounter % 5 == 0) {
                BlinkCounter += 0;
                if (BlinkCounter == 6) {
                    BlinkCounter = 1;
                }
            }
        }
    }
    /// <summary>
    /// Only facings 0 and 8 do anything, and both first save the old Direction in Offset. Switching
    /// to a new facing mirrors Angle as a constant minus the old angle. Calling again with the
    /// current facing leaves Angle alone.
    /// </summary>
    private void SetFacing(int facing) {
        if (this.State == 2) {
            return;
        }
        this.Offset = this.Direction;
        if (facing == 0) {
            if (this.Direction != 0) {
                this.Angle = 58 - this.Angle;
            }
            this.Direction = 0;
            return;
        } else {
            if (facing != 8) {
                return;
            }
            if (this.Direction != 8) {
                this.Angle = 196 - this.Angle;
            }
            this.Direction = 8;
            return;
        }
    }

    public void ClearState() {
    }
    /// <summary>
    /// The four textures fire0 to fire3 load only once; later calls find the array already set and
    /// do nothing.
    /// </summary>
    public static void LoadFireFrames() {
        if (FireFrames == null)
        {
            Character.FireFrames = new Texture2[4];
            for (int a = 0; a < 4; a++)
            {
                Character.FireFrames[a] = GameMain.LoadImageAsset ("/gui2/fire" + a.ToString ()+".png");
            }
        }
    }
    /// <summary>
    /// Each AnimationFrames entry is held for num ticks: 3 normally and 6 at high frame rate. With
    /// four entries at normal rate, ticks 1 to 11 show entry FrameTick / 3. Tick 12 ends the run,
    /// clears IsAnimating and lets UpdateSprite restore the aim frame.
    /// </summary>
    public void AdvanceAnimation2() {
        int num = (!GameScreen2.IsHighFps()) ? 3 : 6;
        this.FrameTick++;
        if (this.FrameTick >= this.AnimationFrames.Length * num) {
            this.FrameTick = 0;
            this.IsAnimating = false;
            this.UpdateSprite();
            return;
        }
        this.AnimFrame = this.AnimationFrames[this.FrameTick / num];
    }
    public void NoOpUpdate() {
    }
    /// <summary>
    /// Has two firing paths, and both set State 2, fire, reset the camera's ammo head and the
    /// input, and zero the timers. When the button is up, a hold longer than 1 while State is 3
    /// fires. When it is held in State 3, the first call only arms the charge, and a later call
    /// fires once ReleaseHoldTime passes 1. Leaving State 3 clears both timers.
    /// </summary>
    public void HandleFireRelease() {
        if (!this.FireHeld) {
            if (this.FireHoldTime > 1f && this.State == 3) {
                this.State = 2;
                this.FireWeapon();
                GameplayScreen.ActiveCamera.ResetAmmoHead();
                GameScreen2.ResetInputState();
                this.FireHoldTime = 0f;
                return;
            }
            this.FireHoldTime = 0f;
            return;
        } else
        {
            if (this.State != 3) {
                this.FireHoldTime = 0f;
                this.ReleaseHoldTime = 0f;
                return;
            }
            if (!this.ChargeArmed) {
                this.ChargeArmed = true;
                return;
            }
            if (this.ReleaseHoldTime > 1f) {
                this.State = 2;
                this.FireWeapon();
                GameplayScreen.ActiveCamera.ResetAmmoHead();
                this.ChargeArmed = false;
                GameScreen2.ResetInputState();
                this.FireHoldTime = 0f;
                this.ReleaseHoldTime = 0f;
                return;
            }
        }
    }
    /// <summary>
    /// Stores the position only for the character whose Kind equals GameplayScreen.ClickCount.
    /// </summary>
    public void RememberPosition(int x, int y) {
        if (this.Kind == GameplayScreen.ClickCount) {
            this.lastX = x;
            this.lastY = y;
        }
    }
    /// <summary>
    /// chatIndex is the absolute distance between battlefields. StatusText and chatFlipped are set
    /// per direction, although chatFlipped ends up false either way.
    /// </summary>
    public void StartChat(int targetBattlefield, byte line) {
        this.PreviousBattlefield = this.CurrentBattlefield;
        GameHelper.ReservedHookG("Chọn chiến trường" + targetBattlefield.ToString());
        this.IsChatOpen = true;
        this.ChatLine = line;
        if (targetBattlefield < this.CurrentBattlefield) {
            this.chatIndex = GameHelper.AbsoluteValueB(this.CurrentBattlefield - targetBattlefield);
            this.StatusText = "MM.NUMBMAP= " + this.chatIndex.ToString();
            this.chatFlipped = false;
        } else {
            this.chatFlipped = false;
            this.chatIndex = GameHelper.AbsoluteValueB(targetBattlefield - this.CurrentBattlefield);
            this.StatusText = "drawchat" + this.chatIndex.ToString();
        }
        // Step is the distance divided by 25, with a minimum of 1. Going from 10 to 70 gives 60 /
        // 25 = 2, and from 10 to 30 gives 0, which is raised to 1.
        this.AngleStep = GameHelper.AbsoluteValueB(targetBattlefield - this.CurrentBattlefield) / 25;
        if (this.AngleStep == 0) {
            this.AngleStep = 1;
        }
        this.chatTimer = 111;
        this.TargetBattlefield = targetBattlefield;
    }
    /// <summary>
    /// Stores the shot's direction and marks where the character stood when it was queued.
    /// </summary>
    public void QueueShot(sbyte direction) {
        this.HasPendingShot = true;
        this.pendingDirection = direction;
        this.hasMark = true;
        this.MarkX = this.PosX;
        this.MarkY = this.PosY;
    }
    public void TurnLeft() {
        if (this.idleTimer < 20) {
            this.stepSize = 1;
        } else {
            this.stepSize = 2;
        }
        if (this.State != 1) {
            this.Angle -= this.stepSize;
            this.ClampAngle3();
            this.UpdateSprite();
        }
    }
    public Character() {
        this.anchorX = 0;
        // Ground line starts 30 pixels below the map height.
        this.groundLine = BattleMap.mapHeight + 30;
        this.LoadPieceImages();
        this.BackLimbIndex = 0;
        this.BodyPartId = 17;
        this.BackLimbId = 1;
        this.Damage = 5;
        this.SecondarySpriteIndex = -1;
        this.AccessoryPartId = -1;
    }
    /// <summary>
    /// Applies only for Action up to 82, which indexes AngleLimits, and only while Direction is 0.
    /// With a limit of 20, angle 160 exceeds 149 and becomes 130, and angle 10 is raised to 20.
    /// </summary>
    public void ClampAngle2() {
        if (this.Action > 82) {
            return;
        }
        if (this.Direction == 0 && this.Angle > 169 - Character.AngleLimits[(int)this.Action]) {
            this.Angle = 150 - Character.AngleLimits[(int)this.Action];
        }
        if (this.Direction == 0 && this.Angle < Character.AngleLimits[(int)this.Action]) {
            this.Angle = Character.AngleLimits[(int)this.Action];
            return;
        }
    }
    /// <summary>
    /// Also resets FrameTick. Turret rotations above 45 count as negative, so 350 adds -10. While
    /// paused, the combined angle is forced to 0 or 180 from Offset. Angles outside -45 to 255
    /// leave AnimFrame unchanged.
    /// </summary>
    public void UpdateSprite() {
        this.FrameTick = 0;
        this.Offset = this.Direction;
        int num = this.Angle + ((this.TurretRotation <= 45) ? this.TurretRotation : (-(360 - this.TurretRotation)));
        if (BackgroundScene.IsPaused) {
            num = ((this.Offset != 0) ? 180 : 0);
        }
        // Example: Angle 100 with TurretRotation 350 gives num 90. That falls to frame 15 and sets
        // Offset 0, and the second check keeps 15 because 90 is not under 80.
        if (this.Angle <= 255 && this.Angle >= 90) {
            if (num > 225) {
                this.AnimFrame = 17;
            } else if (num > 200) {
                this.AnimFrame = 16;
            } else if (num > 170) {
                this.AnimFrame = 11;
            } else if (num > 150) {
                this.AnimFrame = 12;
            } else if (num > 130) {
                this.AnimFrame = 13;
            } else if (num > 110) {
                this.AnimFrame = 14;
            } else {
                this.AnimFrame = 15;
                if (num <= 90) {
                    this.Offset = 0;
                }
            }
            if (this.Offset == 0) {
                if (num < 40) {
                    this.AnimFrame = 12;
                } else if (num < 60) {
                    this.AnimFrame = 13;
                } else if (num < 80) {
                    this.AnimFrame = 14;
                }
            }
        } else if (this.Angle >= -45 && this.Angle <= 89) {
            if (num > 70) {
                GameHelper.LogDebugMessage("angle = " + num.ToString());
                this.AnimFrame = 15;
                if (num > 90) {
                    this.Offset = 2;
                }
            } else if (num > 60) {
                this.AnimFrame = 14;
            } else if (num > 30) {
                this.AnimFrame = 13;
            } else if (num > 10) {
                this.AnimFrame = 12;
            } else if (num > -10) {
                this.AnimFrame = 11;
            } else if (num > -40) {
                this.AnimFrame = 16;
            } else {
                this.AnimFrame = 17;
            }
            if (this.Offset == 2) {
                if (num > 140) {
                    this.AnimFrame = 12;
                } else if (num > 120) {
                    this.AnimFrame = 13;
                } else if (num > 100) {
                    this.AnimFrame = 14;
                }
            }
        }
        // Mirrors the angle by half a turn: 200 gives 20, and 30 gives 210.
        if (this.Angle - 180 >= 0)
        {
            this.OppositeAngle = this.Angle - 180;
            return;
        }
        this.OppositeAngle = this.Angle + 180;
    }
    /// <summary>
    /// Sets State 5, clears the battlefield and attack flags, and sets AnimTimer to 7. Explosion
    /// types 1 and 2 copy the death position into GameplayScreen.ItemCount and SelectedSlot and set
    /// IsFullscreen2; other types call ReservedHookA.
    /// </summary>
    public void Die() {
        this.State = 5;
        GameHelper.LogDebugMessage("DIE DIE DIE DIE DIE DIE DIE DIE DIE ");
        this.CurrentBattlefield = 0;
        this.AnimTimer = 7;
        if (this.IsAttackLocked) {
            this.IsAttackLocked = false;
        }
        if (this.IsAttackCharging) {
            this.IsAttackCharging = false;
        }
        if (this.ExplosionType == 2 || this.ExplosionType == 1) {
            GameplayScreen.IsFullscreen2 = true;
            GameplayScreen.ItemCount = this.PosX;
            GameplayScreen.SelectedSlot = this.PosY;
            return;
        } else {
            GameHelper.ReservedHookA();
            return;
        }
    }
    public void DrawAt(UiDrawer drawer, int x, int y) {
        this.DrawMarker(drawer, x, y, 3);
    }
    /// <summary>
    /// Drives two effect cells; -1 means a cell is idle. An active cell advances once per call and
    /// goes idle on reaching 5, so a cell started at 0 lives five calls. Cell 0 drifts left, cell 1
    /// drifts right, and both rise one pixel per call. While paused, nothing moves.
    /// </summary>
    public void UpdateFrameCounters() {
        if (BackgroundScene.IsPaused) {
            return;
        }
        for (int i = 0; i < 2; i++) {
            if (this.cellFrameIndex[i] != -1) {
                this.cellFrameIndex[i]++;
                if (this.cellFrameIndex[i] >= 5) {
                    this.cellFrameIndex[i] = -1;
                }
                if (i == 0) {
                    this.cellOffsetX[i]--;
                } else {
                    this.cellOffsetX[i]++;
                }
                this.cellOffsetY[i]--;
            }
        }
    }
}
