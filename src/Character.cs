/*
 * Declares one battle character's state and the methods that act on it. The state includes the
 * numeric codes for states, actions, directions, categories and sides, per-instance position, aim
 * and animation fields, and static sprites and view values that every instance shares. Touch input
 * steps the aim Angle within per-action limits. SpawnPiece places the character for a shot,
 * applies or defers its angle and passes the path arrays on to the connection.
 * UpdateFallingAnimation lowers the character onto another player and then raises both together.
 * LoadPieceImages must run before DrawPieceCells, because it creates the per-instance cell arrays
 * that drawing reads; the static images are loaded once and shared.
 */
using System;
#pragma warning disable 162

public partial class Character
{
    private DateTime lastUpdateTime;

    /// <summary>
    /// Has the same value as State10. The State field holds one of these codes: SpawnPiece sets it
    /// to 4, and HandleHorizontalMove ignores input while it is 8.
    /// </summary>
    public const sbyte DefaultState = 10;

    public const sbyte State0 = 0;

    public const sbyte State1 = 1;

    public const sbyte State2 = 2;

    public const sbyte State3 = 3;

    public const sbyte State4 = 4;

    public const sbyte State5 = 5;

    public const sbyte State6 = 6;

    public const sbyte State7 = 7;

    public const sbyte State8 = 8;

    public const sbyte State10 = 10;

    public const sbyte State9 = 9;

    public const sbyte State11 = 11;

    public const sbyte State12 = 12;

    public const sbyte State13 = 13;

    public const sbyte State14 = 14;

    public const sbyte State16 = 16;

    public const sbyte State17 = 17;

    public const sbyte State18 = 18;

    public const sbyte State19 = 19;

    public const sbyte State20 = 20;

    public const sbyte State21 = 21;

    public const sbyte State22 = 22;

    public const sbyte State23 = 23;

    public const sbyte State24 = 24;

    public const sbyte State25 = 25;

    public const sbyte State26 = 26;

    public const sbyte ActionType0 = 0;

    public const sbyte ActionType1 = 1;

    public const sbyte ActionType2 = 2;

    public const sbyte ActionType3 = 3;

    public const sbyte ActionType4 = 4;

    public const sbyte ActionType5 = 5;

    public const sbyte ActionType6 = 6;

    public const sbyte ActionType7 = 7;

    public const sbyte ActionType8 = 8;

    public const sbyte ActionType9 = 9;

    /// <summary>
    /// Has the same value as ActionType2.
    /// </summary>
    public const sbyte DefaultActionType = 2;

    /// <summary>
    /// Direction codes are right 0, up 1, left 2 and down 3. SetDirectionFromComparison and
    /// CompareAndSetTurn assign only 0 or 2, and the aim clamps in HandleHorizontalMove treat every
    /// code other than 0 as the mirrored side.
    /// </summary>
    public const int DirectionLeft = 2;

    public const int DirectionRight = 0;

    public const int DirectionUp = 1;

    public const int DirectionDown = 3;

    public const sbyte Category0 = 0;

    public const sbyte Category1 = 1;

    public const sbyte Category2 = 2;

    public const sbyte Category3 = 3;

    public const sbyte Category4 = 4;

    public const sbyte Category5 = 5;

    public const sbyte Category7 = 7;

    public const sbyte Category8 = 8;

    public const sbyte Category9 = 9;

    public const sbyte Category10 = 10;

    public const sbyte Side0 = 0;

    public const sbyte Side1 = 1;

    public const sbyte Side2 = 2;

    public const sbyte Side3 = 3;

    public bool isActive;

    private bool boundaryChecked;

    public bool isLanded;

    public sbyte ExplosionType;

    /// <summary>
    /// Static, so one value serves every Character; SpawnPiece sets it to true.
    /// </summary>
    public static bool IsScrolling;

    public bool isMoving;

    public int moveCounter;

    public bool isRotating;

    public static bool isDropping;

    public bool IsFrozen;

    public bool IsBusy;

    /// <summary>
    /// SpawnPiece sets this to true when the weapon id is 35.
    /// </summary>
    public bool UsedSpecialWeapon;

    public string statusText;

    public bool IsReady;

    public bool IsHolding;

    public bool IsWaiting;

    public bool IsMenuOpen;

    public int dropDelay;

    public static sbyte SelectedSlot;

    public static sbyte SelectedSlot2;

    public int lineCount;

    public static Texture2 FrameSprite;

    public static Texture2 BackdropSprite;

    public static Texture2 OverlaySprite;

    public static Texture2 IconSprite1;

    public static Texture2 IconSprite2;

    public static Texture2 IconSprite3;

    public static Texture2 IconSprite4;

    public static Texture2 IconSprite5;

    public static Texture2 IconSprite6;

    public static Texture2 IconSprite7;

    public static Texture2 IconSprite8;

    public static Texture2 IconSprite9;

    public static Texture2 IconSprite10;

    public static Texture2 IconSprite11;

    public static Texture2 IconSprite12;

    public static Texture2 IconSprite13;

    public static Texture2 IconSprite14;

    public static Texture2 IconSprite15;

    public static Texture2 CursorSprite;

    public static Texture2 IconSprite16;

    public static Texture2 IconSprite17;

    public static Texture2 IconSprite18;

    public static Texture2 IconSprite19;

    public static Texture2 IconSprite20;

    private sbyte chatState;

    /// <summary>
    /// SpawnPiece passes this field to LoadPattern, not the x argument it receives.
    /// </summary>
    public int spawnX;

    public bool HasPendingSelection;

    public Texture2 Badge;

    public static Character Current;

    public ActorRecord Bubble;

    public static Texture2 BongSprite;

    public static Texture2 ArrowSprite;

    public static Texture2 SmallSprite;

    public static Texture2 DanSprite;

    public static Texture2[] FireFrames;



    public bool IsShielded;

    public bool IsBoosted;

    public bool IsTeleporting;

    public bool IsPoisoned;

    public bool IsHealing;

    public sbyte EffectType;

    public bool HasEffectOverlay;

    public int AnchorX;

    public int AnchorY2;

    public Character Parent;

    public NpcCharacter gridState;

    public static bool IsSoundOn;

    public static bool IsMusicOn;

    public static int GlobalTimer;

    public static int GlobalCounter;

    public StridedSegmentEmitter pieceCells;

    public bool IsTargeted;

    public int TargetX;

    public int TargetY;

    public int PosX;

    public int PosY;

    public bool IsAdvancing;

    public int[] SlotIndices;

    public int SlotCount;

    public bool IsActive2;

    public bool FacingRight;

    public float PreviousX;

    public float PreviousY;

    public float StepCount;

    public int PlayerIndex;

    /// <summary>
    /// Compared with GameplayScreen.ClickCount; the aim buttons respond only on the character whose
    /// Kind matches it.
    /// </summary>
    public sbyte Kind;

    public int Speed;

    public sbyte Action;

    public bool HasLanded;

    public bool HasStarted;

    public bool IsReadyToFire;

    public bool CanHeal;

    public bool ChargeArmed;

    public bool FireHeld;

    public float FireHoldTime;

    public float ReleaseHoldTime;

    /// <summary>
    /// HandleHorizontalMove clamps this. With Direction 0 it stays between AngleLimits[Action] and
    /// 89; with any other Direction it stays between 90 and 180 minus that limit.
    /// </summary>
    public int Angle;

    /// <summary>
    /// Moves one step with Angle, but only when that step was not undone by a clamp.
    /// </summary>
    public int OppositeAngle;

    public int AnchorX2;

    public int HitX;

    public int HitY;

    public int HitWidth;

    public int AnchorY;

    public int HitHeight;

    public int BodyWidth;

    public int BodyHeight;

    private int HurtFrame;

    public sbyte State;

    public int Health;

    public int MaxStepCount;

    public bool IsInvisible;

    private bool hasSentPacket;

    public int CurrentBattlefield;

    public int BattlefieldId;

    public int TargetBattlefield;

    public string StatusText;

    private string fadingTextTop;

    private string TextBuffer;

    /// <summary>
    /// SpawnPiece stores the weapon id here.
    /// </summary>
    public sbyte Direction2;

    private sbyte chatDirection;

    public sbyte ChatMode;

    public sbyte ChatType;

    public bool IsVisible;

    public bool IsAttackLocked;

    public bool IsAttacking;

    public bool IsAttackCharging;

    public bool IsAttackReady;

    public bool CanFire;

    public bool CanMove;

    public int Team;

    public bool IsLocal;

    public short LastX;

    public short LastY2;

    private int lastX;

    private int lastY;

    public string Name;

    private int idleTicks;

    /// <summary>
    /// SpawnPiece sets SavedX, PosX and LastX to the same spawn x, and LastY and PosY to the spawn
    /// y.
    /// </summary>
    public int SavedX;

    public int LastY;

    public bool IsBot;

    /// <summary>
    /// Value 8 makes SpawnPiece aim the shot target just in front of the character.
    /// ApplyPendingReplacement sets it to 3.
    /// </summary>
    public int BehaviorMode;

    public sbyte TeamColor;

    public sbyte Variant;

    public sbyte Phase;

    public bool IsEliminated;

    public int Score;

    public int Kills;

    /// <summary>
    /// ApplyPendingReplacement consumes this flag and clears it even when pendingPiece is null.
    /// </summary>
    public bool HasPendingReplacement;

    /// <summary>
    /// Source of the part ids and battlefield that ApplyPendingReplacement copies; the reference is
    /// set to null after copying.
    /// </summary>
    public Character pendingPiece;

    public static Texture2 ChatIcon;

    public static Texture2 DotSprite;

    public static Texture2 HaloSprite;

    public static Texture2 BodySprite;

    /// <summary>
    /// Tick counter for AdvanceAnimationFrame. The idle sound plays on a call that finds it at 0,
    /// which is the start of each cycle.
    /// </summary>
    public int FrameTick;


    private int frameCounter;

    private int frameStep;

    private bool isBlinking;

    private int animFrameIndex;

    private int anchorX;

    public static int ViewLeft;

    public static int ViewTop;

    public static int ViewRight;

    public static int ViewBottom;

    public static int ViewWidth;

    public static int ViewHeight;

    /// <summary>
    /// Gates UpdateFallingAnimation, which clears it once the rising phase reaches MarkY.
    /// </summary>
    public bool HasPendingShot;

    /// <summary>
    /// Rising phase of UpdateFallingAnimation: each tick moves up 6 and carries the player at
    /// pendingDirection along.
    /// </summary>
    private bool isFallingDown;

    /// <summary>
    /// Descent phase of UpdateFallingAnimation. Reaching the other player ends this phase and also
    /// clears isFallingDown.
    /// </summary>
    private bool hasMark;

    public int MarkX;

    /// <summary>
    /// Y at which the rising phase snaps and stops.
    /// </summary>
    public int MarkY;

    public int TargetIndex;

    private int targetX;

    private int targetY;

    private int homeX;

    private int homeY;

    public bool IsReturning;

    private int stepX;

    private int stepY;

    public bool IsLocked3;

    public int ScanY;

    private bool isJumping;


    private int jumpTimer;

    private int moveTimer;

    private bool isStepping;

    public int MoveTargetX;

    public int MoveTargetY;

    public int MoveStep;

    public bool IsWalking;

    public int WalkFrame;

    private bool isClimbing;

    private bool isSliding;

    public bool IsPushed;

    /// <summary>
    /// Holds the angle from SpawnPiece when the character is not the host player and the scene is
    /// not paused, instead of applying it at once.
    /// </summary>
    private int pendingAngle;

    private int angleStep;

    private int idleTimer;

    private bool isIdle;

    public bool IsReloading;

    public bool IsLocked2;

    public bool MoveQueued;

    private int holdTimer;

    public bool IsFlipped;

    public bool IsMoving;

    public int WeaponCount;

    public int SelectedWeapon;

    public int WeaponAmmo;

    public bool IsDragging;

    public static bool IsExploding;

    public bool UseAltFont;

    private int dragStartX;

    private int dragStartY;

    public bool IsSpectator;

    public int Gold;

    public int Xp;

    /// <summary>
    /// Index of the first path point that SpawnPiece found within the last tenth of the map width
    /// for weapon 43. It keeps its previous value when no point qualifies.
    /// </summary>
    public int foundColumnIndex;

    /// <summary>
    /// SpawnPiece stores these path arrays for weapon 43. Elsewhere in that method their first
    /// entries give the shot target's x (A) and y (B).
    /// </summary>
    public short[][] CollisionMaskA;

    public short[][] CollisionMaskB;

    /// <summary>
    /// Static, so all characters share this origin, and every SpawnPiece call overwrites it.
    /// </summary>
    public static int startX;

    public static int startY;

    public static bool IsDead;

    public string spawnSoundName;

    public string landSoundName;

    public static int CameraX;

    public static int CameraY;

    public static int CameraSpeed;

    public static int BlinkCounter;

    public static bool IsShaking;

    public static bool IsBannerActive;

    public static int BannerTick;

    public int AnimFrame2;

    public int FrameIndex;

    public int AnimOffset;

    private int prevX;

    private int nextY;

    private int prevY;

    public short BackLimbIndex;

    public short BackLimbId;

    public short BodyPartId;

    public short Damage;

    public short SecondarySpriteIndex;

    public short AccessoryPartId;

    public int Mode;

    public static Texture2 TurretSprite;

    public static Texture2 BarrelSprite;

    public static Texture2 WheelSprite;

    public static Texture2 ShadowSprite;

    public int TagId;

    public bool HasTag;

    public sbyte CommandState;

    private int bobTimer;

    public int BobOffset;

    public int AnimFrame;

    public static string[] LevelNames;

    public static int[] LevelThresholds;

    public short AudioClipId;

    public int PlaybackRate;

    public string StatusText2;

    public int CurrentStage;

    /// <summary>
    /// AdvanceAnimationFrame writes a copy of AnimFrame here.
    /// </summary>
    public int DisplayFrame;

    private int frameTimer;

    private int frameIndex;

    private int animTick;

    public int LabelX;

    public static Texture2 CircleSprite;

    public static Texture2 Circle60Sprite;

    public static Texture2 Circle70Sprite;

    public static Texture2 Circle90Sprite;

    public static Texture2 BodyCountLabel;

    public bool IsChatOpen;

    private bool forceRedraw;

    private bool IsTextShowing;

    public int Level;

    public int Rank;

    private int chatIndex;

    private int chatTimer;

    private int nameFadeOffset;

    private int TextScrollOffset;

    public int ChatLineCount;

    private bool chatFlipped;

    public int PreviousBattlefield;

    public int BattlefieldCount;

    private int aimTimer;

    private int aimStep;

    public int TurretAngle;

    public int TurretRotation;

    public bool IsLocked;

    public bool IsAnimating;

    public float BaseX;

    public int BaseY;

    public static int BobPhase;

    public static int AnimationTick;

    private static int ShakeOffset;

    public static int ShakeX;

    public static int ShakeY;



    public static ItemInfo2[][] pieceImageGrid;

    public static Character[][] pieceGrid;

    public static ItemInfo2[] EquippedItems;

    public static ItemInfo2[] BagItems;

    public static ItemInfo2[] ShopItems;

    public static int[] ItemCounts;

    public static short[] AudioClipIds;

    private bool isSoundPlaying;

    private short currentClip;

    public int ClanId;

    public int ClanIcon;

    public string ClanName;

    public string DisplayName;

    public short AvatarId;

    /// <summary>
    /// SpawnPiece sets this on the local turn after it fills shotTargetX and shotTargetY.
    /// </summary>
    public bool HasShotTarget;

    private int shotTimer;

    private int shotTargetX;

    private int shotTargetY;

    /// <summary>
    /// Two rows of five images, loaded once by LoadPieceImages and shared by all instances.
    /// DrawPieceCells picks the row by cell number and the column by cellFrameIndex.
    /// </summary>
    public static Texture2[][] cellImages;

    public static Texture2 blockImage;

    /// <summary>
    /// Built over blockImage with 27 and 27 the first time LoadPieceImages runs.
    /// </summary>
    public static StridedSegmentEmitter cellRenderer;





    /// <summary>
    /// Each of these per-instance arrays has two entries and is created anew by every
    /// LoadPieceImages call; DrawPieceCells throws if they were never created.
    /// </summary>
    private int[] cellOffsetX;

    private int[] cellOffsetY;

    /// <summary>
    /// -1 means the cell is not drawn. Any other value must be 0 to 4 to index a row of cellImages.
    /// </summary>
    private int[] cellFrameIndex;

    private Mob spawnedBullet;

    private bool canFire;

    private bool hasPendingLaunch;

    public int LaunchX;

    public int LaunchY;

    /// <summary>
    /// Turns taps on two 33-by-33 areas, placed 30 either side of HalfWidth and 46 above the screen
    /// bottom, into one-step changes of Angle. Both areas are tested in the same call. Each hit
    /// consumes the tap and pointer state and redraws the sprite through UpdateSprite.
    /// </summary>
    public void HandleHorizontalMove()
    {
        // Input is taken only for the character whose Kind matches ClickCount, and not while State
        // is 8.
        if (GameplayScreen.ClickCount != Kind || State == 8)
        {
            return;
        }
        // The area left of centre raises Angle toward 89 with Direction 0, and otherwise lowers it
        // toward 90. Example: Angle 89 with Direction 0 becomes 90, is clamped back to 89, and
        // OppositeAngle stays unchanged.
        if (GameMain.IsTouchInsideArea(GameMain.HalfWidth - 30, GameMain.ScreenHeight - 46, 33, 33))
        {
            GameplayScreen.BoardStyle = 12;
            GameMain.IsTapPending = false;
            GameMain.IsPointerDown = false;
            if (Direction == 0)
            {
                Angle++;
                if (Angle > 89)
                {
                    Angle = 89;
                }
                else
                {
                    OppositeAngle++;
                }
            }
            else
            {
                Angle--;
                if (Angle < 90)
                {
                    Angle = 90;
                }
                else
                {
                    OppositeAngle--;
                }
            }
            UpdateSprite();
        }
        // The area right of centre steps the other way: down to AngleLimits[Action] with Direction
        // 0, or up to 180 minus that limit otherwise. With a limit of 20, Direction 0 allows 20 to
        // 89 and Direction 2 allows 90 to 160.
        if (!GameMain.IsTouchInsideArea(GameMain.HalfWidth + 30, GameMain.ScreenHeight - 46, 33, 33))
        {
            return;
        }
        GameplayScreen.BoardStyle = 13;
        GameMain.IsTapPending = false;
        GameMain.IsPointerDown = false;
        if (Direction == 0)
        {
            Angle--;
            if (Angle < AngleLimits[(int)Action])
            {
                Angle = AngleLimits[(int)Action];
            }
            else
            {
                OppositeAngle--;
            }
        }
        else
        {
            Angle++;
            if (Angle > 180 - AngleLimits[(int)Action])
            {
                Angle = 180 - AngleLimits[(int)Action];
            }
            else
            {
                OppositeAngle++;
            }
        }
        UpdateSprite();
    }

    /// <summary>
    /// Sends a negative kind code to a static draw helper at the given offsets. Codes -40, -39, -35
    /// and -34, and any code not listed, draw nothing.
    /// </summary>
    public static void DrawPieceByKind(int kind, int ListOffsetX, int ScrollOffsetY, UiDrawer drawer)
    {
        switch (kind)
        {
            case -41:
                DrawBanner(drawer, ListOffsetX, ScrollOffsetY);
                break;
            case -40:
            case -39:
            case -35:
            case -34:
                break;
            case -38:
                DrawSelectedIcon(drawer, 0, ListOffsetX, ScrollOffsetY);
                break;
            case -37:
                DrawSelectedIcon(drawer, 0, ListOffsetX, ScrollOffsetY);
                break;
            case -36:
                DrawTargetCursor(drawer, ListOffsetX, ScrollOffsetY);
                break;
            case -33:
                DrawAnimatedIcon(drawer, ListOffsetX, ScrollOffsetY);
                break;
            case -32:
                TickBlink(drawer, ListOffsetX, ScrollOffsetY);
                break;
        }
    }

    /// <summary>
    /// Steps the idle animation one tick and picks the frame from IdleFrames by dividing the tick
    /// count by the ticks per frame.
    /// </summary>
    public void AdvanceAnimationFrame()
    {
        // Ticks per idle frame: 3 when GameScreen2 reports high fps, else 4.
        int num = (!GameScreen2.IsHighFps()) ? 4 : 3;
        if (FrameTick == 0)
        {
            AudioManager.PlayFxByOffset(AudioManager.SoundCode57, 368f);
        }
        FrameTick++;
        // Example with 5 idle frames and 4 ticks per frame: the limit is 16, ticks 0 to 15 show
        // frames 0 to 3 for four ticks each, tick 16 shows frame 4 once, and the next call wraps
        // to 0. With a single frame, every call wraps and plays the sound.
        if (FrameTick > (IdleFrames.Length - 1) * num)
        {
            FrameTick = 0;
        }
        AnimFrame = IdleFrames[FrameTick / num];
        DisplayFrame = AnimFrame;
    }

    /// <summary>
    /// Sets Direction to 2 when x1 is greater than x2 and to 0 otherwise, so equal values give 0.
    /// </summary>
    public void SetDirectionFromComparison(int x1, int x2)
    {
        if (x1 > x2)
        {
            Direction = 2;
        }
        else
        {
            Direction = 0;
        }
    }

    /// <summary>
    /// Puts this character at a shot's start. It sets position and movement flags, applies or
    /// defers the angle, and hands the pattern and path arrays to
    /// GameplayScreen.Connection.LoadPattern. It then fills weapon-specific state and the shot
    /// target. The catch discards any exception, so a throw ends the method and leaves the earlier
    /// assignments in place.
    /// </summary>
    public void SpawnPiece(sbyte patternType, sbyte playerIndex, short x, short y, sbyte weaponId, short[][] collisionMaskA, short[][] collisionMaskB, sbyte shotCount, sbyte shotMode, short angle, short[][] pathX, short[][] pathY, int originX, int originY)
    {
        try
        {
            if (playerIndex == GameBoard.GetHostPlayer().PlayerIndex)
            {
                GameplayScreen.CurrentPlayer.SelectIdleIndexC(Kind);
            }
            if (GameBoard.players[(int)playerIndex].CanAct())
            {
                GameBoard.players[(int)playerIndex].IsFlipped = false;
            }
            isRotating = true;
            IsScrolling = true;
            IsLocked3 = false;
            isMoving = true;
            moveCounter = 0;
            animFrameIndex = IndexOfValue(AnimFrame);
            if (GameplayScreen.BattleFieldRef.IsLocalTurn() && Kind == GameplayScreen.ClickCount)
            {
                IsInvisible = false;
            }
            SavedX = (PosX = (LastX = x));
            LastY = (PosY = (y));
            startX = originX;
            startY = originY;
            // Reads collisionMaskA.Length, so a null array throws here and the catch skips
            // everything after it.
            GameHelper.LogDebugMessage("ASDASDASD=" + collisionMaskA.Length);
            RememberPosition(PosX, PosY);
            Direction2 = weaponId;
            // The angle is applied at once for the host player or when the scene is paused. Any
            // other character keeps it in pendingAngle. UpdateSprite runs only when IsInPose
            // holds.
            if (GameBoard.GetHostPlayer() == this)
            {
                this.Angle = angle;
                GameHelper.LogDebugMessage("ban goc " + angle + " --------------------------------------------------------------");
                if (IsInPose())
                {
                    UpdateSprite();
                }
            }
            else if (BackgroundScene.IsPaused)
            {
                this.Angle = angle;
                if (IsInPose())
                {
                    UpdateSprite();
                }
            }
            else
            {
                pendingAngle = angle;
            }
            GameHelper.LogDebugMessage("sau do angle= " + angle + " ++++++++++++++++++++++++++++++++++++++++");
            GameplayScreen.Connection.LoadPattern(patternType, playerIndex, weaponId, collisionMaskA, collisionMaskB, shotCount, shotMode, pathX, pathY, spawnX);
            State = 4;
            if (weaponId == 35)
            {
                UsedSpecialWeapon = true;
            }
            // Example with mapWidth 1000: the test is x + 100 >= 1000, so the first point at x 900
            // or more is recorded. The player is then moved to x 1100, past the map's width, at
            // the path's first y.
            if (weaponId == 43)
            {
                for (int i = 0; i < collisionMaskA.Length; i++)
                {
                    if (collisionMaskA[i][0] + BattleMap.mapWidth / 10 >= BattleMap.mapWidth)
                    {
                        foundColumnIndex = i;
                        break;
                    }
                }
                this.CollisionMaskA = collisionMaskA;
                this.CollisionMaskB = collisionMaskB;
                GameplayScreen.BattleFieldRef.SetPlayerPosition(playerIndex, (short)(BattleMap.mapWidth + 100), collisionMaskB[0][0]);
            }
            if (!BackgroundScene.IsPaused)
            {
                // BehaviorMode 8 puts the target 15 ahead on the facing side and 12 above. For
                // PosX 300 that is 315 with Direction 0 and 285 otherwise. Other modes use the
                // first path point.
                if (BehaviorMode == 8)
                {
                    shotTargetX = ((Direction != 0) ? (PosX - 15) : (PosX + 15));
                    shotTargetY = PosY - 12;
                }
                else
                {
                    shotTargetX = collisionMaskA[0][0];
                    shotTargetY = collisionMaskB[0][0];
                }
                if (GameplayScreen.BattleFieldRef.IsLocalTurn())
                {
                    HasShotTarget = true;
                }
            }
            // On any non-local turn StageController.IsGameOver is set, whether or not the scene is
            // paused.
            if (!GameplayScreen.BattleFieldRef.IsLocalTurn())
            {
                StageController.IsGameOver = true;
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }

    /// <summary>
    /// Copies the part ids and battlefield from pendingPiece once, then drops the reference.
    /// CurrentBattlefield follows the copied BattlefieldId.
    /// </summary>
    public void ApplyPendingReplacement()
    {
        if (HasPendingReplacement)
        {
            HasPendingReplacement = false;
            if (pendingPiece != null)
            {
                BackLimbIndex = pendingPiece.BackLimbIndex;
                BackLimbId = pendingPiece.BackLimbId;
                BodyPartId = pendingPiece.BodyPartId;
                Damage = pendingPiece.Damage;
                SecondarySpriteIndex = pendingPiece.SecondarySpriteIndex;
                AccessoryPartId = pendingPiece.AccessoryPartId;
                BattlefieldId = pendingPiece.BattlefieldId;
                CurrentBattlefield = BattlefieldId;
                ChatLine = 18;
                BehaviorMode = 3;
                pendingPiece = null;
            }
        }
    }

    /// <summary>
    /// Runs a two-phase move while HasPendingShot is set: first down toward the player at
    /// pendingDirection, then back up to MarkY while carrying that player. Each phase moves 6 per
    /// tick.
    /// </summary>
    public void UpdateFallingAnimation()
    {
        if (!HasPendingShot)
        {
            return;
        }
        IsAdvancing = false;
        // Runs on every tick while HasPendingShot holds, even when neither phase flag is set, so
        // power stays at its maximum until the rise ends.
        PowerLevel = PowerMax;
        if (hasMark)
        {
            PosY += 6;
            // Subtracting -72 adds 72. With the other player at PosY 200, descent stops once PosY
            // reaches 272 and snaps to 302.
            if (PosY >= GameBoard.players[(int)pendingDirection].PosY - -72)
            {
                PosY = GameBoard.players[(int)pendingDirection].PosY - -102;
                hasMark = false;
                isFallingDown = false;
            }
        }
        if (isFallingDown)
        {
            PosY -= 6;
            // Keeps the other player 102 above this one, with its LastY 74 above. After the snap
            // to 302, the first rising tick puts this one at 296 and that player at 194.
            GameBoard.players[(int)pendingDirection].PosY = PosY + -102;
            GameBoard.players[(int)pendingDirection].LastY = PosY + -74;
            if (PosY <= MarkY)
            {
                PosY = MarkY;
                LastY = MarkY;
                isFallingDown = false;
                HasPendingShot = false;
                // The rise has reached MarkY, so the sequence ends here and the timer flag is set.
                GameMain.IsTimerActive = true;
            }
        }
    }

    /// <summary>
    /// Same rule as SetDirectionFromComparison: 2 when x1 is greater than x2, else 0.
    /// </summary>
    public void CompareAndSetTurn(int x1, int x2)
    {
        if (x1 > x2)
        {
            Direction = 2;
        }
        else
        {
            Direction = 0;
        }
    }

    /// <summary>
    /// Loads the shared cell images, block image and renderer only when they are still null. It
    /// then resets this instance's two cell slots to hidden. Nothing happens while the scene is
    /// paused, so the arrays stay unset if the first call comes during a pause.
    /// </summary>
    public void LoadPieceImages()
    {
        if (BackgroundScene.IsPaused)
        {
            return;
        }
        if (cellImages == null)
        {
            cellImages = new Texture2[2][];
            for (int i = 0; i < cellImages.Length; i++)
            {
                cellImages[i] = new Texture2[5];
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    // Each path is built from the row digit and then the column digit, so all ten
                    // images are requested.
                    cellImages[i][j] = GameMain.LoadImageAsset("/e/d" + i + j + ".png");
                }
            }
        }
        if (blockImage == null)
        {
            blockImage = GameMain.LoadImageAsset("/e/khoi.png");
        }
        if (cellRenderer == null)
        {
            cellRenderer = new StridedSegmentEmitter(blockImage, 27, 27);
        }
        // Reset on every call, even for instances whose static images were loaded earlier.
        cellOffsetX = new int[2];
        cellOffsetY = new int[2];
        cellFrameIndex = new int[2];
        cellFrameIndex[0] = (cellFrameIndex[1] = -1);
    }

    /// <summary>
    /// Draws each of the two cells whose frame index is not -1 at its stored offset.
    /// LoadPieceImages must have created the arrays first.
    /// </summary>
    public void DrawPieceCells(UiDrawer drawer)
    {
        if (BackgroundScene.IsPaused)
        {
            return;
        }
        for (int i = 0; i < 2; i++)
        {
            if (cellFrameIndex[i] != -1)
            {
                drawer.DrawSpriteWithFlags(cellImages[i][cellFrameIndex[i]], cellOffsetX[i], cellOffsetY[i], 3, false);
            }
        }
    }
    /// <summary>
    /// Static, so every character shares these aim and cursor values.
    /// </summary>
    public static int AimTargetX, AimTargetY, BlinkOffset, ColumnOneCursor, ColumnTwoCursor, ColumnThreeCursor, ColumnFourCursor, ExtraCursor, PhaseOffsetCursor, CurrentValue, MaxValue, HintX, HintY, LazerApexX, LazerApexY;
    public static bool IsAimDragging, IsAimMode, IsDragMode, IsTouchLayout;
    public static short[] ItemIds;
    public static ItemInfo2[] AccessoryItems;
    public static Texture2 IconBackgroundSprite, IconBlinkSprite, SelectedIconSprite, UnselectedIconSprite;
    public Texture2 BalloonBodySprite, FanSpriteOne, FanSpriteTwo, spriteImage;
    public int Id, AccessLevel, AimOffset, ChosenAction, Coins, Gems, PotentialPoints, Role, Status, OnlineStatus, Number, Strength, ShiftAmount, Flags, ItemState, MaxHp, MoveMode, PowerPercent, LaunchMode, LaunchOffsetX, LaunchOffsetY, MarkerX, MarkerY, LabelY, OriginX, OriginY, NextX, NextY, TeamIndex, PreviousTurretRotation, PendingCommandX, PendingCommandY, CooldownFrame, IdleAction, IdleCounter, PauseCounter, HaloSize, HaloX, HaloY, AHPGDJPPNOF, JLCCCBCDGII;
    public int Energy;
    public static ItemInfo2[] BoxItems;
    public short PendingAction, PendingWeapon;
    public sbyte ShotCount;
    public string Caption, KeyboardTitle, CoinText, GemText;
    public bool CanClone, CanDisguise, CanTarget, CanThunder, HasPendingAction, HasStatusEffect, IsAngleDecreasing, IsCoolingDown, IsFalling, IsHit, IsHitFlashing, IsMarked, IsMovingToTarget, IsRiding, IsSlotActive, IsSwitchingWeapon, IsTransformed, IsTurnSkipped, NeedsFallCheck, PendingRelease, RequiresCharge, ShowHalo, ShowMarker, TurnFlagA, TurnFlagB, TurnFlagC, TurnFlagD, DNHGJNFFCBD, DOECCCFNHGJ, MFDMPPHILHO;
    private int airPoseIndex, arrivalTimeout, dropTargetY, dropTimer, effectBurstTimer, emitCounter, emitElapsed, fallSpeed, healthDisplayTimer, riseOffset, targetAngle, longOffsetX, longOffsetY, shortOffsetX, shortOffsetY;
    public int oppositeOffsetX, oppositeOffsetY;
    private sbyte chatProgress;
    private bool effectBurst, floatingDown, forceMinArc, isBuried, isEmitting, landEffectShown, pendingAdvance, riseFinished;

    /// <summary>
    /// Draws the floating text first, then the scrolling text.
    /// </summary>
    public void DrawStatusEffects(UiDrawer g)
    {
        DrawFloatingText(g);
        DrawTextScroll(g);
    }
}
