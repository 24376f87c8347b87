/*
 * Models one fired projectile that replays a precomputed path and behaves according to its numeric
 * Kind. A constructor calls Initialize, which plays a launch sound, stores kind, owner and path,
 * and sets X and Y to the first point. It then lets ConfigureKind pick a shared sprite and effect
 * flags, doubles the path's resolution at high frame rate and sets up owner-mode visuals. Advance
 * moves the projectile to XPath/YPath at PathIndex, emits trails and runs kind-specific updates,
 * which lead to Detonate or, off the map, to a direct removal through
 * Connection.ProcessBulletRemoval. Draw renders from the same flags, using static textures that
 * LoadSprite fills lazily and ClearSprites empties.
 */
using System;
public class Projectile {
    /// <summary>
    /// Values held in Kind. The methods below compare against the literal numbers rather than these
    /// names. The constants are not declared in numeric order: KindFlash is 13, KindGrenade2 is 12
    /// and KindLazer is 49.
    /// </summary>
    public const sbyte KindNormal = 0;

    public const sbyte KindType1 = 1;

    public const sbyte KindType2 = 2;

    public const sbyte KindBomb = 3;

    public const sbyte KindBeam = 4;

    public const sbyte KindTeleport = 5;

    public const sbyte KindGrenade = 6;

    public const sbyte KindSmokeGrenade = 7;

    public const sbyte KindWeb = 8;

    public const sbyte KindType9 = 9;

    public const sbyte KindType10 = 10;

    public const sbyte KindType11 = 11;

    public const sbyte KindFlash = 13;

    public const sbyte KindGrenade2 = 12;

    public const sbyte KindBurst = 14;

    public const sbyte KindColumn = 15;

    public const sbyte KindReset = 16;

    public const sbyte KindAimed = 17;

    public const sbyte KindType18 = 18;

    public const sbyte KindShock = 19;

    public const sbyte KindCoin = 20;

    public const sbyte KindMarker = 21;

    public const sbyte KindMouse = 22;

    public const sbyte KindWave = 23;

    public const sbyte KindMeteor = 24;

    public const sbyte KindChisel = 25;

    public const sbyte KindSpiral = 26;

    public const sbyte KindRocket = 27;

    public const sbyte KindMissile = 28;

    public const sbyte KindRocket2 = 29;

    public const sbyte KindCrate = 30;

    public const sbyte KindTripleGrenade = 31;

    public const sbyte KindShield = 32;

    public const sbyte KindRocket3 = 33;

    public const sbyte KindFlash2 = 34;

    public const sbyte KindDouble = 35;

    public const sbyte KindCarry = 36;

    public const sbyte KindArrow = 37;

    public const sbyte KindType38 = 38;

    public const sbyte KindType39 = 39;

    public const sbyte KindBurst2 = 40;

    public const sbyte KindShield2 = 41;

    public const sbyte KindHoming = 42;

    public const sbyte KindBomb2 = 43;

    public const sbyte KindLaser = 44;

    public const sbyte KindTimer = 45;

    public const sbyte KindAcid = 47;

    public const sbyte KindBalloon = 48;

    public const sbyte KindType50 = 50;

    public const sbyte KindType51 = 51;

    public const sbyte KindChisel2 = 52;

    public const sbyte KindType53 = 53;

    public const sbyte KindType54 = 54;

    public const sbyte KindChatLong = 55;

    public const sbyte KindWeb2 = 56;

    public const sbyte KindType57 = 57;

    public const sbyte KindType58 = 58;

    public const sbyte KindBongBong = 59;

    public const sbyte KindDanrua = 60;

    public const sbyte KindBlank = 61;

    public const sbyte KindLazer = 49;

    /// <summary>
    /// Current position, overwritten from XPath/YPath at PathIndex on each Advance that is not
    /// frozen by the owner animating.
    /// </summary>
    public int X;

    public int Y;

    /// <summary>
    /// Position recorded only in Advance's off-map branch, just before removal. Detonate passes
    /// these too, so there they keep whatever that branch last stored, or zero.
    /// </summary>
    private int lastOutX;

    private int lastOutY;

    /// <summary>
    /// End points of the inner swing pair that UpdateSwing spawns effects at, mirrored on either
    /// side of X, Y.
    /// </summary>
    private int swingX1;

    private int swingX2;

    private int swingY1;

    private int swingY2;

    /// <summary>
    /// Frame size taken at the end of ConfigureKind from the sheet, else from the sprite, else 2 by
    /// 2.
    /// </summary>
    private int frameWidth;

    private int frameHeight;

    private int velocityX;

    private int velocityY;

    /// <summary>
    /// Tick counter for Kind 15, advanced in Advance while flagInactive is false. It picks the bar
    /// widths in DrawFlag and triggers removal at 26.
    /// </summary>
    private int flagTimer;

    /// <summary>
    /// Horizontal step added to X on each rolling tick of UpdateFalling.
    /// </summary>
    private int rollStep;

    /// <summary>
    /// Transform value passed to DrawSpriteScaledRotated for animated strips. SetOrientationBySide
    /// sets 0 or 2, SetOrientationToTarget sets 1 or 3, and a descending Kind 37 sets 1.
    /// </summary>
    private int orientation;

    private int spiralX;

    private int spiralY;

    private int launchX;

    private int launchY;

    /// <summary>
    /// Follow-up flags read by Detonate: missileActive makes Kind 26 start an aimed spiral and
    /// aimedActive makes Kind 17 start an aimed shot. ResetMissileState clears both.
    /// </summary>
    private bool missileActive;

    private bool aimedActive;

    private bool shockActive;

    /// <summary>
    /// Set when a Kind 28 projectile passes its path end; TickCountdown then counts toward
    /// detonation.
    /// </summary>
    private bool countdownActive;

    /// <summary>
    /// Index into GameBoard.players. Almost every method dereferences players[ownerIndex] without a
    /// null check, so that slot must hold a character for the projectile's lifetime.
    /// </summary>
    private sbyte ownerIndex;

    /// <summary>
    /// Rendering modes chosen by ConfigureKind. rotateWithPath and spinning make Draw rotate a
    /// non-animated sprite by rotation. faceTarget re-runs SetOrientationBySide each Advance.
    /// </summary>
    private bool rotateWithPath;

    private bool spinning;

    private bool faceTarget;

    /// <summary>
    /// Per-instance references to the shared static textures; several projectiles can point at the
    /// same object.
    /// </summary>
    private Texture2 sprite;

    private StridedSegmentEmitter sheet;

    /// <summary>
    /// Current animation frame. It is written by several competing steps in Advance (path angle,
    /// clock animation, balloon offsets), and the last one to run in that method wins.
    /// </summary>
    private int frame;

    /// <summary>
    /// EmitSmoke spawns one puff on every fourth call, using this counter.
    /// </summary>
    private int smokeCounter;

    private bool emitsSmoke;

    private bool leavesTrail;

    private bool emitsSparks;

    private bool emitsFireSmoke;

    private bool animated;

    private bool swings;

    private bool reverseAnimated;

    private bool hasGlow;

    private bool collisionReported;

    private bool flagPending;

    private bool flashes;

    private bool isShock;

    private bool emitsDebris;

    private bool disguiseAnimated;

    private bool showsShield;

    /// <summary>
    /// Number of frames stacked vertically in the sprite. Draw divides the texture height by it
    /// whenever animated is true.
    /// </summary>
    private int frameCount;

    /// <summary>
    /// Per-tick offsets applied by DrawDragging to the Kind 49 drag point. Advance also only pauses
    /// at the apex when both are non-zero.
    /// </summary>
    public static int LazerDeltaX;

    public static int LazerDeltaY;

    public int Angle;

    public int Power;

    /// <summary>
    /// Set when the projectile lands exactly on Character.startX/startY; Draw then overlays the
    /// five-frame NoSprite animation.
    /// </summary>
    public bool IsCarrying;

    private int noFrame;

    /// <summary>
    /// Textures shared by every projectile, each loaded once by LoadSprite on the first projectile
    /// of a matching kind. ClearSprites nulls them except NoSprite, BongBongSprite and
    /// DanruaSprite.
    /// </summary>
    public static Texture2 ChatLongSprite;

    public static Texture2 BalloonBullSprite;

    public static Texture2 LaserSprite;

    public static Texture2 BombSprite;

    public static Texture2 WebSprite;

    public static Texture2 SpecialBulletSprite;

    public static Texture2 GrenadeSprite;

    public static Texture2 CoinSprite;

    public static Texture2 MouseBulletSprite;

    public static Texture2 MeteorSprite;

    public static Texture2 ChiselSprite;

    public static Texture2 RocketSprite;

    public static Texture2 MissileSprite;

    public static Texture2 CrateSprite;

    public static Texture2 Unused2Sprite;

    public static Texture2 AcidSprite;

    public static Texture2 Chisel2Sprite;

    public static Texture2 NoSprite;

    public static Texture2 ShieldSprite;

    public static Texture2 ArrowSprite;

    public static Texture2 BongBongSprite;

    public static Texture2 DanruaSprite;

    /// <summary>
    /// Numeric kind fixed by Initialize; nearly every branch in this class switches on it.
    /// </summary>
    public sbyte Kind;

    /// <summary>
    /// Trajectory points indexed together by PathIndex. Initialize reads element 0, so both arrays
    /// must be non-empty and of equal length. At high frame rate they are replaced by arrays twice
    /// as long.
    /// </summary>
    public short[] XPath;

    public short[] YPath;

    public int PathIndex;

    public int Damage;

    /// <summary>
    /// Points where a Kind 48 projectile changes its frame group, filled by LoadPath; it stays
    /// empty for other kinds.
    /// </summary>
    private ObjectList balloonPoints;

    /// <summary>
    /// Lazily loaded images for owner behavior modes 5 and 4, kept static so every projectile of
    /// such an owner reuses one copy.
    /// </summary>
    private static Texture2 shieldImage;

    private static Texture2 lokiImage;

    private static StridedSegmentEmitter lokiSheet;

    /// <summary>
    /// For Kind 49, Initialize sets this to the highest point of the path (smallest Y). Advance
    /// later overwrites it with the point where the projectile pauses before dragging.
    /// </summary>
    private int apexX;

    private int apexY;

    /// <summary>
    /// DrawDragging switches from the rising phase to the falling phase once this is set.
    /// </summary>
    private bool pastApex;

    private int apexWait;

    /// <summary>
    /// Offsets accumulated from LazerDeltaX/Y in DrawDragging. The rise offset is added to the path
    /// start, and the fall offset is taken from the apex.
    /// </summary>
    private int riseOffsetX;

    private int riseOffsetY;

    private int fallOffsetX;

    private int fallOffsetY;

    /// <summary>
    /// Only Kind 22 sets this flag; Advance then calls Steer every tick.
    /// </summary>
    private bool steers;

    private int steerAngle;

    /// <summary>
    /// Sprite sheets built lazily from their textures in ConfigureKind and shared by all
    /// projectiles of the same kind.
    /// </summary>
    public static StridedSegmentEmitter BalloonSheet;

    public static StridedSegmentEmitter SpringSheet;

    public static StridedSegmentEmitter HeartSheet;

    public static StridedSegmentEmitter ChisSheet;

    /// <summary>
    /// Scratch values for Detonate's hit test: the top-left of a player's box derived from
    /// PosX/PosY.
    /// </summary>
    private int hitBoxX;

    private int hitBoxY;

    /// <summary>
    /// Swing state shared by UpdateSwing and DrawDragging: radius, growth direction and a counter
    /// that flips the direction.
    /// </summary>
    private bool swingGrowing;

    private int swingRadius;

    private int swingCounter;

    /// <summary>
    /// End points of the outer swing pair, computed at twice the inner distance.
    /// </summary>
    private int outerX1;

    private int outerY1;

    private int outerX2;

    private int outerY2;

    /// <summary>
    /// One counter shared by the kind-specific timers: UpdateMissileGuidance, TickCountdown,
    /// UpdateFalling, UpdateSlam and the timed-shot check in Advance.
    /// </summary>
    private int tickCount;

    /// <summary>
    /// Falling state for UpdateFalling. fallSpeed grows by one per falling tick and resets when
    /// ground is found.
    /// </summary>
    private bool falling;

    private int fallSpeed;

    /// <summary>
    /// Steer's current target angle and the path point two steps ahead that it aims at. A waypointX
    /// of 0 counts as unset.
    /// </summary>
    private int steerTarget;

    private int waypointX;

    private short waypointY;

    /// <summary>
    /// Position in balloonPoints and the first frame of the current frame group, which grows by 4
    /// at each point reached.
    /// </summary>
    private int balloonIndex;

    private int balloonFrameBase;

    /// <summary>
    /// Counts the ticks a staged offset frame has been shown; it is cleared after 3.
    /// </summary>
    private int offsetTicks;

    private int previousAngle;

    /// <summary>
    /// Set after a Kind 49 projectile has waited at its apex; Draw then calls DrawDragging every
    /// draw.
    /// </summary>
    private bool dragging;

    /// <summary>
    /// Disguise animation frame, cycling from 0 to 3.
    /// </summary>
    private int lokiFrame;

    /// <summary>
    /// Shield rotation in degrees, advanced by 45 per Advance for a mode 5 owner.
    /// </summary>
    private int shieldAngle;

    /// <summary>
    /// A temporary frame shift staged by SetOffset and applied for three ticks in Advance.
    /// </summary>
    private bool offsetPending;

    private int offsetA;

    private int offsetB;

    /// <summary>
    /// Set by ApplyLazerEffect for Kind 36. While it is true, Draw skips the projectile entirely.
    /// </summary>
    public bool IsDamaging;

    /// <summary>
    /// Rotation passed to the rotated sprite drawer. It comes from the path direction when
    /// rotateWithPath is set, or changes by 18 degrees per tick when spinning.
    /// </summary>
    private int rotation;

    /// <summary>
    /// Used by Advance for Kind 30. On each tick that is not blinking, it drops the projectile 2
    /// pixels and, wherever terrain is hit, makes a hole 5 pixels above and scatters debris. The
    /// fall continues after a hit. Detonation comes when tickCount equals 2 * strength, which is 20
    /// with the default strength of 10.
    /// </summary>
    public void UpdateMissileGuidance() {
        // While ShouldBlink is true, the whole step is skipped, including the tick count, so
        // blinking delays detonation.
        if (!GameScreen2.ShouldBlink()) {
            Y += 2;
            if (GameplayScreen.CurrentInput.IsCollidingWith(X, Y)) {
                GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y - 5, Kind);
                DrawBlast();
            }
            tickCount++;
            if (tickCount == strength * 2) {
                Detonate();
            }
        }
    }

    /// <summary>
    /// Sets the per-instance look and effect flags for a kind. Connection.Level selects between
    /// level-0 and level-1 effects; any other level leaves those gated flags off. The frame size is
    /// derived after the switch, and a final owner check can cancel the trail.
    /// </summary>
    private void ConfigureKind(int kind) {
        GameHelper.LogDebugMessage("type = " + kind.ToString());
        int level = GameplayScreen.Connection.Level;
        // The texture must be loaded before the switch, because the cases copy the static sprite
        // fields into sprite and build sheets from them.
        LoadSprite(kind);
        switch (kind) {
        case 32:
        case 41:
            sprite = ShieldSprite;
            emitsSmoke = true;
            hasGlow = true;
            break;
        case 0:
            if (level == 0) {
                leavesTrail = true;
                hasGlow = true;
            }
            if (level == 1) {
                emitsSparks = true;
            }
            // An owner in behavior mode 3 makes the normal shot spin and cancels the level-0 trail
            // set just above.
            if (GameBoard.players[ownerIndex].BehaviorMode == 3) {
                spinning = true;
                leavesTrail = false;
            }
            break;
        case 55:
            sprite = ChatLongSprite;
            animated = true;
            frameCount = 4;
            break;
        case 54:
            rotateWithPath = true;
            break;
        case 51:
        case 53:
            leavesTrail = true;
            break;
        case 48:
            // The sheet is created once and cached in the static field, so later balloon
            // projectiles reuse it.
            if (BalloonSheet == null) {
                BalloonSheet = new StridedSegmentEmitter(BalloonBullSprite, 14, 14);
            }
            sheet = BalloonSheet;
            break;
        case 1:
            rotateWithPath = true;
            if (level == 0) {
                emitsSmoke = true;
            }
            if (level == 1) {
                emitsSparks = true;
            }
            break;
        case 44:
            if (SpringSheet == null) {
                SpringSheet = new StridedSegmentEmitter(LaserSprite, 19, 19);
            }
            sheet = SpringSheet;
            rotateWithPath = true;
            break;
        case 2:
            if (level == 0) {
                animated = true;
            }
            if (level == 1) {
                animated = true;
            }
            frameCount = 2;
            break;
        case 8:
        case 56:
            sprite = WebSprite;
            emitsSmoke = true;
            animated = true;
            frameCount = 2;
            break;
        case 4:
        case 16:
            sprite = SpecialBulletSprite;
            emitsSmoke = true;
            animated = true;
            frameCount = 2;
            break;
        case 5:
        case 36:
            sprite = SpecialBulletSprite;
            animated = true;
            // While the active player is riding, the carrier kinds give off no smoke.
            if (!GameBoard.GetActivePlayer().IsRiding) {
                emitsSmoke = true;
            }
            frameCount = 2;
            break;
        case 6:
        case 12:
            sprite = GrenadeSprite;
            spinning = true;
            break;
        case 7:
        case 31:
            sprite = GrenadeSprite;
            spinning = true;
            emitsSmoke = true;
            break;
        case 3:
            sprite = BombSprite;
            animated = true;
            emitsFireSmoke = true;
            frameCount = 2;
            break;
        case 43:
            sprite = BombSprite;
            animated = true;
            emitsFireSmoke = true;
            frameCount = 2;
            break;
        case 9:
            spinning = true;
            // This reads X, which Initialize sets to the first path point before calling
            // ConfigureKind; it would be zero if that order were swapped.
            SetOrientationBySide();
            if (level == 1) {
                emitsSparks = true;
            }
            // An owner in behavior mode 7 also rotates this kind along its path, on top of
            // spinning.
            if (GameBoard.players[ownerIndex].BehaviorMode == 7) {
                rotateWithPath = true;
            }
            break;
        case 10:
            if (level == 0) {
                rotateWithPath = true;
            }
            if (level == 1) {
                rotateWithPath = true;
                emitsSparks = true;
            }
            break;
        case 11:
            if (level == 0) {
                emitsFireSmoke = true;
                spinning = true;
            }
            if (level == 1) {
                spinning = true;
                emitsSparks = true;
            }
            break;
        case 14:
        case 40:
            swings = true;
            break;
        case 15:
            // Kind 15 starts with a pending detonation, so it blasts on its first Advance.
            // Clearing flagInactive makes Draw render the column and makes Advance count
            // flagTimer.
            flagPending = true;
            flagInactive = false;
            break;
        case 13:
            flashes = true;
            break;
        case 17:
        case 18:
            if (level == 0) {
                spinning = true;
            }
            if (level == 1) {
                emitsSparks = true;
                spinning = true;
            }
            faceTarget = true;
            break;
        case 19:
            if (level == 1) {
                leavesTrail = true;
            }
            isShock = true;
            rotateWithPath = true;
            break;
        case 20:
            if (level == 0) {
                sprite = CoinSprite;
            }
            if (level == 1) {
                sprite = CoinSprite;
            }
            emitsSparks = true;
            animated = true;
            frameCount = 2;
            break;
        case 21:
            if (level == 0) {
                spinning = true;
            }
            if (level == 1) {
                spinning = true;
                emitsSparks = true;
            }
            break;
        case 22:
            steers = true;
            sprite = MouseBulletSprite;
            animated = true;
            frameCount = 2;
            faceTarget = true;
            break;
        case 23:
            animated = true;
            rotateWithPath = true;
            break;
        case 24:
            sprite = MeteorSprite;
            animated = true;
            frameCount = 2;
            break;
        case 25:
            sprite = ChiselSprite;
            animated = true;
            frameCount = 3;
            break;
        case 26:
        case 27:
        case 33:
            sprite = RocketSprite;
            rotateWithPath = true;
            emitsSmoke = true;
            break;
        case 28:
            sprite = MissileSprite;
            animated = true;
            frameCount = 2;
            break;
        case 29:
            sprite = RocketSprite;
            rotateWithPath = true;
            break;
        case 30:
            sprite = CrateSprite;
            animated = true;
            frameCount = 3;
            break;
        case 34:
            flashes = true;
            break;
        case 37:
            sprite = ArrowSprite;
            animated = true;
            frameCount = 2;
            break;
        case 47:
            if (ChisSheet == null) {
                ChisSheet = new StridedSegmentEmitter(AcidSprite, 15, 15);
            }
            sheet = ChisSheet;
            rotateWithPath = true;
            break;
        case 52:
            sprite = Chisel2Sprite;
            animated = true;
            frameCount = 2;
            break;
        case 57:
            flashes = true;
            break;
        case 49:
            // The trail of Kind 49 is only enabled while the background scene is not paused.
            if (!BackgroundScene.IsPaused) {
                leavesTrail = true;
            }
            break;
        case 58:
            leavesTrail = true;
            break;
        case 59:
            sprite = BongBongSprite;
            animated = true;
            frameCount = 2;
            break;
        case 60:
            sprite = DanruaSprite;
            animated = true;
            frameCount = 4;
            break;
        }
        // A sheet takes priority over a sprite. Kinds with neither (such as 14, 15 or 13) fall
        // back to a 2 by 2 frame.
        if (sheet != null) {
            frameWidth = sheet.BaseIndex;
            frameHeight = sheet.ElementStride;
        } else if (sprite != null) {
            frameWidth = sprite.GetLogicalWidth();
            frameHeight = sprite.GetLogicalHeight();
        } else {
            frameWidth = 2;
            frameHeight = 2;
        }
        // This runs after the switch, so an owner in behavior mode 8 removes the trail from every
        // kind, including those that set it above.
        if (GameBoard.players[ownerIndex].BehaviorMode == 8) {
            leavesTrail = false;
        }
    }

    public bool IsNotSpecialKind() {
        return Kind != 6 && Kind != 127 || true;
    }

    /// <summary>
    /// For Kind 36 while the active player is riding, this moves that player onto the projectile's
    /// current point. The other kinds are ignored.
    /// </summary>
    public void CopyPositionToPlayer() {
        if (Kind == 36 && GameBoard.GetActivePlayer().IsRiding) {
            GameBoard.GetActivePlayer().PosX = X;
            GameBoard.GetActivePlayer().PosY = Y;
        }
    }

    /// <summary>
    /// Stages a three-tick frame shift. Advance shows frame offsetA + offsetB + balloonFrameBase,
    /// then returns to balloonFrameBase.
    /// </summary>
    public void SetOffset(int offsetA, int offsetB) {
        this.offsetA = offsetA;
        this.offsetB = offsetB;
        offsetPending = true;
    }

    /// <summary>
    /// Chooses between forward clock animation (projectile to the right of the active player) and
    /// reverse stepping (otherwise). Neither flag is ever cleared here, and Advance checks animated
    /// first if both get set.
    /// </summary>
    public void CheckBelowTarget() {
        if (X > GameBoard.GetActivePlayer().PosX) {
            animated = true;
            return;
        }
        reverseAnimated = true;
    }

    /// <summary>
    /// Reports whether the point X, Y lies inside any entry of StageController.EffectList. Each
    /// entry is cast to RainColumn, so a different object type there would throw. The rectangle
    /// starts at column.X, top -100, is 20 wide and column.Y + 100 tall, so it covers from y -100
    /// down to the column's Y.
    /// </summary>
    public bool HitsObstacle() {
        ObjectList effects = StageController.EffectList;
        if (effects.LengthOrZero() >= 0) {
            for (int i = 0; i < effects.LengthOrZero(); i++) {
                RainColumn column = (RainColumn)effects.ReadAt(i);
                if (GameHelper.IsInsideRect(X, Y, column.X, -100, 20, column.Y + 100)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Field initializers run before the constructor body, so Initialize and ConfigureKind already
    /// see these defaults.
    /// </summary>
    private bool flagInactive = true;

    /// <summary>
    /// Fixed at 10 here. It scales the timers (2 * strength = 20 ticks, 3 * strength = 30 ticks)
    /// and the debris ranges (strength / 3 = 3).
    /// </summary>
    private int strength = 10;

    /// <summary>
    /// UpdateSwing uses 4 on its first call and then sets this to 2 for every later step.
    /// </summary>
    private int swingStep = 4;

    /// <summary>
    /// Limit in degrees that Steer allows above or below horizontal: 40 upward, or 320 when
    /// measured the other way round.
    /// </summary>
    private int maxSteerAngle = 40;

    public Projectile(sbyte kind, short[] pathX, short[] pathY, sbyte owner) {
        Initialize(kind, pathX, pathY, owner);
    }

    /// <summary>
    /// Damage is assigned before Initialize, so anything during initialization that reads it sees
    /// the given value.
    /// </summary>
    public Projectile(sbyte kind, short[] pathX, short[] pathY, sbyte owner, int damage) {
        Damage = damage;
        Initialize(kind, pathX, pathY, owner);
    }

    /// <summary>
    /// Steps the sheet frame forward or backward. Kinds 3, 4 and 20 take a 0/1 frame from the
    /// global clock. Kind 55 steps on even frames of GameMain.FrameCounter. Other kinds step on
    /// each tick that is not blinking. The method reads sheet.SegmentCount, so it needs a sheet.
    /// </summary>
    public void StepFrame(bool reverse) {
        if (!reverse) {
            if (Kind == 3) {
                // The clock is divided by 4 at high frame rate and by 2 otherwise, so the visible
                // rate stays the same. For example, FrameCounter2 = 9 at high fps gives 9 / 4 = 2,
                // and 2 % 2 = 0.
                frame = GameplayScreen.FrameCounter2 / (GameScreen2.IsHighFps() ? 4 : 2) % 2;
            } else if (Kind == 4) {
                frame = GameplayScreen.FrameCounter2 / (GameScreen2.IsHighFps() ? 4 : 2) % 2;
            } else if (Kind == 20) {
                frame = GameplayScreen.FrameCounter2 / (GameScreen2.IsHighFps() ? 4 : 2) % 2;
            } else if (Kind == 55) {
                if (GameMain.FrameCounter % 2 == 0) {
                    frame++;
                }
            } else if (!GameScreen2.ShouldBlink()) {
                frame++;
            }
            // Wrapping is checked after the increment, so the frame runs 0 to SegmentCount - 1 and
            // then returns to 0.
            if (frame == sheet.SegmentCount) {
                frame = 0;
                return;
            }
        } else {
            // The range check comes before the decrement here, so the frame can sit at -1 for one
            // call before jumping to the last segment. For example, 0 becomes -1 on one call and
            // SegmentCount - 1 on the next.
            if (frame < 0) {
                frame = sheet.SegmentCount - 1;
                return;
            }
            if (Kind == 4) {
                frame = GameplayScreen.FrameCounter2 / (GameScreen2.IsHighFps() ? 4 : 2) % 2;
                return;
            }
            if (!GameScreen2.ShouldBlink()) {
                frame--;
            }
        }
    }

    /// <summary>
    /// Replaces the balloon point list on every call. Only Kind 48 fills it, one Bounds per pair of
    /// coordinates. pathY is indexed by pathX's length, so it must be at least as long. Kind is
    /// read here, so this must run after Initialize.
    /// </summary>
    public void LoadPath(short[] pathX, short[] pathY) {
        balloonPoints = new ObjectList("postion");
        if (Kind == 48) {
            for (int i = 0; i < pathX.Length; i++) {
                balloonPoints.Attach(new Bounds(pathX[i], pathY[i]));
            }
        }
        GameHelper.LogDebugMessage("POSTION LENGHT= " + balloonPoints.LengthOrZero().ToString());
    }

    /// <summary>
    /// Has the same effect as SetOffset: it stores both offsets and marks them pending for Advance.
    /// </summary>
    public void SetOffsetDelayed(int offsetA, int offsetB) {
        this.offsetA = offsetA;
        this.offsetB = offsetB;
        offsetPending = true;
    }

    /// <summary>
    /// Loads the texture for a kind into its static field, only when the field is still null, so
    /// repeated projectiles reuse one image. Kinds without a case load nothing here.
    /// </summary>
    public void LoadSprite(int kind) {
        switch (kind) {
        case 55:
            if (ChatLongSprite == null) {
                ChatLongSprite = GameMain.LoadImageAsset("/item/chatlong.png");
            }
            return;
        case 48:
            if (BalloonBullSprite == null) {
                BalloonBullSprite = GameMain.LoadImageAsset("/item/balloonBull.png");
            }
            return;
        case 44:
            if (LaserSprite == null) {
                LaserSprite = GameMain.LoadImageAsset("/item/laser.png");
            }
            return;
        case 3:
        case 43:
            if (BombSprite == null) {
                BombSprite = GameMain.LoadImageAsset("/item/bomb.png");
            }
            return;
        case 8:
        case 56:
            if (WebSprite == null) {
                WebSprite = GameMain.LoadImageAsset("/item/web.png");
            }
            return;
        case 4:
        case 5:
        case 16:
        case 36:
            if (SpecialBulletSprite == null) {
                SpecialBulletSprite = GameMain.LoadImageAsset("/item/specialbullet.png");
            }
            return;
        case 6:
        case 7:
        case 12:
        case 31:
            if (GrenadeSprite == null) {
                GrenadeSprite = GameMain.LoadImageAsset("/item/grenade.png");
            }
            return;
        case 20:
            if (CoinSprite == null) {
                CoinSprite = GameMain.LoadImageAsset("/item/trungvang.png");
            }
            return;
        case 22:
            if (MouseBulletSprite == null) {
                MouseBulletSprite = GameMain.LoadImageAsset("/item/chuotBull.png");
            }
            return;
        case 24:
            if (MeteorSprite == null) {
                MeteorSprite = GameMain.LoadImageAsset("/item/thienthach.png");
            }
            return;
        case 25:
            if (ChiselSprite == null) {
                ChiselSprite = GameMain.LoadImageAsset("/item/daodat.png");
            }
            return;
        case 26:
        case 27:
        case 29:
        case 33:
            if (RocketSprite == null) {
                RocketSprite = GameMain.LoadImageAsset("/item/rocket2.png");
            }
            return;
        case 28:
            if (MissileSprite == null) {
                MissileSprite = GameMain.LoadImageAsset("/item/13Missile.png");
            }
            return;
        case 30:
            if (CrateSprite == null) {
                CrateSprite = GameMain.LoadImageAsset("/item/khoang.png");
            }
            return;
        case 37:
            if (ArrowSprite == null) {
                ArrowSprite = GameMain.LoadImageAsset("/eff/muiten.png");
            }
            return;
        case 47:
            if (AcidSprite == null) {
                AcidSprite = GameMain.LoadImageAsset("/item/axit.png");
            }
            return;
        case 52:
            if (Chisel2Sprite == null) {
                Chisel2Sprite = GameMain.LoadImageAsset("/item/daodat2.png");
            }
            return;
        case 59:
            if (BongBongSprite == null) {
                BongBongSprite = GameMain.LoadImageAsset("/item/bongbong2.png");
            }
            return;
        case 60:
            if (DanruaSprite == null) {
                DanruaSprite = GameMain.LoadImageAsset("/item/danrua.png");
            }
            return;
        }
    }

    /// <summary>
    /// Sets orientation to 1 when the projectile is to the right of the active player, otherwise to
    /// 3.
    /// </summary>
    public void SetOrientationToTarget() {
        if (X > GameBoard.GetActivePlayerOrNull().PosX) {
            orientation = 1;
            return;
        }
        orientation = 3;
    }

    /// <summary>
    /// Runs during Initialize through SpawnPathSparks. If the active player's Action is 13, it sets
    /// that player's launch offsets. For Kind 36 it also switches the player to launch mode 1,
    /// copies the path's last X into lineCount and hides this projectile from Draw.
    /// </summary>
    public void ApplyLazerEffect() {
        if (GameBoard.GetActivePlayer().Action == 13) {
            GameBoard.GetActivePlayer().LaunchOffsetX = -5;
            GameBoard.GetActivePlayer().LaunchOffsetY = 5;
            if (Kind == 36) {
                GameBoard.GetActivePlayer().LaunchMode = 1;
                GameBoard.GetActivePlayer().lineCount = XPath[XPath.Length - 1];
                IsDamaging = true;
            }
        }
    }

    /// <summary>
    /// Sets orientation to 0 when the projectile is to the right of the active player; being equal
    /// or to the left gives 2.
    /// </summary>
    public void SetOrientationBySide() {
        if (X > GameBoard.GetActivePlayer().PosX) {
            orientation = 0;
            return;
        }
        orientation = 2;
    }

    /// <summary>
    /// True only for kinds 4, 14, 16, 23 and 28.
    /// </summary>
    public static bool IsSpecialShot(int kind) {
        if (kind != 4 && kind != 14 && kind != 16 && kind != 23 && kind != 28) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only for kinds 3 and 15.
    /// </summary>
    public bool IsBombOrBeam() {
        if (Kind == 3 || Kind == 15) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Translates an incoming shot code into a Kind value. For example, code 3 becomes Kind 9 and
    /// code 14 becomes Kind 33. Codes without a case, including 11 to 13, fall back to Kind 0.
    /// </summary>
    public static sbyte MapKind(sbyte code) {
        switch (code) {
            case 0: return 0;
            case 1: return 1;
            case 2: return 2;
            case 3: return 9;
            case 4: return 10;
            case 5: return 11;
            case 6: return 19;
            case 7: return 21;
            case 8: return 17;
            case 14: return 33;
            case 10: return 48;
            case 9: return 49;
        }
        return 0;
    }

    /// <summary>
    /// Used by Advance for Kind 28 once its path has ended. After 20 counted ticks it resets the
    /// counter and detonates.
    /// </summary>
    public void TickCountdown() {
        if (countdownActive) {
            tickCount++;
            if (tickCount == 20) {
                tickCount = 0;
                Detonate();
            }
        }
    }

    /// <summary>
    /// When SessionUtility.AutoReconnect is true, the shield is drawn rotated by shieldAngle;
    /// otherwise it is drawn unrotated.
    /// </summary>
    private void DrawShield(UiDrawer drawer) {
        if (SessionUtility.AutoReconnect) {
            UiDrawer.PaintRotatedSprite(shieldImage, shieldAngle, drawer, X, Y, true);
            return;
        }
        drawer.DrawSpriteWithFlags(shieldImage, X, Y, 3, false);
    }

    /// <summary>
    /// Copies the texture's whole pixel buffer and returns the value at index 5, the sixth pixel of
    /// the first row when the width is at least 6. Any exception is caught and the fixed fallback
    /// value is returned instead, including a texture with fewer than 6 pixels, where index 5 is
    /// out of range.
    /// </summary>
    public int SpriteSample(Texture2 texture) {
        try {
            int width = texture.GetLogicalWidth();
            int height = texture.GetLogicalHeight();
            int[] pixels = new int[width * height];
            texture.GetRGB(ref pixels, 0, width, 0, 0, width, height);
            return pixels[5];
        } catch (Exception) {
            return 16722988;
        }
    }

    /// <summary>
    /// True only for kinds 17 and 19, the kinds whose ticks Advance counts toward
    /// StageController.ShotMode.
    /// </summary>
    public static bool IsTimedShot(int kind) {
        if (kind != 17 && kind != 19) {
            return false;
        }
        return true;
    }

    public static sbyte[] PathKinds = null;

    public static sbyte[] KindPowers = new sbyte[] {
        10, 5, 6, 7, 8, 9, 8, 7, 9, 8,
        9, 8, 12, 5, 5, 10, 10, 10, 5, 3,
        5
    };

    /// <summary>
    /// Shared counter for the ids of sprites created by Detonate for kinds 8, 56 and 61. It is
    /// post-incremented, so each new sprite gets the next number starting from 200.
    /// </summary>
    public static int NextSpriteId = 200;

    /// <summary>
    /// Runs a roll-then-fall motion for up to 3 * strength ticks (30 by default) and detonates on
    /// the 30th tick. Falling accelerates: fallSpeed rises by one per tick and Y moves by fallSpeed
    /// / 2, giving steps of 0, 1, 1, 2, 2, so 4 pixels over the first four falling ticks.
    /// </summary>
    public void UpdateFalling() {
        if (falling) {
            fallSpeed++;
            Y += fallSpeed / 2;
        }
        // Inside a rain column the projectile is pushed up 4 pixels, and the column also counts as
        // support below.
        if (HitsObstacle()) {
            Y -= 4;
        }
        tickCount++;
        if (tickCount < 3 * strength) {
            // Terrain 5 pixels above blocks rolling for this tick but still uses up a tick.
            if (GameplayScreen.CurrentInput.IsCollidingWith(X, Y - 5)) {
                return;
            }
            X += rollStep;
            // Ground is probed 4 pixels below at three points, X - 8, X and X + 8. Falling starts
            // only when all three are clear and no rain column is hit.
            if (!GameplayScreen.CurrentInput.IsCollidingWith(X - 8, Y + 4) && !GameplayScreen.CurrentInput.IsCollidingWith(X + 8, Y + 4) && !GameplayScreen.CurrentInput.IsCollidingWith(X, Y + 4)) {
                if (!HitsObstacle()) {
                    falling = true;
                    return;
                }
            } else {
                // Ground under any probe lifts the projectile one pixel and stops the fall, so it
                // rides up small slopes.
                Y--;
                fallSpeed = 0;
                falling = false;
                return;
            }
        } else if (tickCount == 3 * strength) {
            Detonate();
        }
    }

    /// <summary>
    /// Called every Advance for kinds with flashes set (13, 34, 57); each call spawns effect type 1
    /// at the current point.
    /// </summary>
    public void PlayFlash() {
        GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, 1);
    }

    /// <summary>
    /// Nulls the static caches so later projectiles reload their images. The sheets are cleared
    /// together with their textures, because a sheet is only rebuilt while it is null and would
    /// otherwise keep the old texture.
    /// </summary>
    public static void ClearSprites() {
        ChatLongSprite = null;
        BalloonBullSprite = null;
        LaserSprite = null;
        BombSprite = null;
        WebSprite = null;
        SpecialBulletSprite = null;
        GrenadeSprite = null;
        CoinSprite = null;
        MouseBulletSprite = null;
        MeteorSprite = null;
        ChiselSprite = null;
        RocketSprite = null;
        MissileSprite = null;
        CrateSprite = null;
        Unused2Sprite = null;
        AcidSprite = null;
        Chisel2Sprite = null;
        ShieldSprite = null;
        BalloonSheet = null;
        SpringSheet = null;
        HeartSheet = null;
        ChisSheet = null;
        ArrowSprite = null;
        shieldImage = null;
        lokiImage = null;
        lokiSheet = null;
    }

    /// <summary>
    /// Sets up a projectile; the constructors call it first. The launch sound is chosen by kind.
    /// The kind, owner and path are stored, and the position is set to the first point before
    /// ConfigureKind, which can read X. Kind 49 records its apex, and SpawnPathSparks runs the
    /// launch effects, which for some kinds detonate at once. At high frame rate the path is then
    /// doubled, and finally owner modes 4, 5 and 8 add their visuals.
    /// </summary>
    public void Initialize(sbyte kind, short[] pathX, short[] pathY, sbyte owner) {
        GameHelper.LogDebugMessage(">>>>>>>>>>>>>>>>>type " + kind.ToString());
        switch (kind) {
        case 1:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode52, 10f);
            break;
        case 49:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode53, 10f);
            break;
        case 17:
        case 18:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode54, 10f);
            break;
        case 2:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode58, 10f);
            break;
        case 19:
        case 20:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode63, 10f);
            break;
        case 5:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode64, 10f);
            break;
        case 21:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode65, 10f);
            break;
        default:
            AudioManager.PlayFxByOffset(AudioManager.SoundCode50, 10f);
            break;
        }
        Kind = kind;
        ownerIndex = owner;
        XPath = pathX;
        YPath = pathY;
        // Indexing element 0 requires both path arrays to be non-empty.
        X = XPath[0];
        Y = YPath[0];
        ConfigureKind(kind);
        // The apex is taken from the path as passed in, before any high-fps doubling, and is also
        // published to Character along with the shaking flag.
        if (kind == 49) {
            apexX = FindMinPathPoint(pathX, pathY)[0];
            apexY = FindMinPathPoint(pathX, pathY)[1];
            Character.LazerApexX = apexX;
            Character.LazerApexY = apexY;
            Character.IsShaking = true;
        }
        // Launch sets this shared mode to 0; Detonate sets it to 2.
        ActorController.EffectMode = 0;
        // For kinds 31, 32 and 35 this calls Detonate, and so ProcessBulletRemoval, while the
        // constructor is still running and before the path is doubled.
        SpawnPathSparks();
        // At high frame rate every step is split in two, so the same trajectory takes twice as
        // many Advance calls. For example, X = {0, 10, 20} becomes {0, 5, 10, 15, 20, 20}: even
        // slots copy points, odd slots take midpoints, and the last slot repeats the end point.
        if (GameScreen2.IsHighFps()) {
            short[] xs = new short[XPath.Length * 2];
            short[] ys = new short[YPath.Length * 2];
            for (int i = 0; i < xs.Length; i++) {
                if (i == 0) {
                    xs[i] = XPath[0];
                    ys[i] = YPath[0];
                } else if (i == xs.Length - 1) {
                    xs[i] = XPath[XPath.Length - 1];
                    ys[i] = YPath[YPath.Length - 1];
                } else if (i % 2 != 0) {
                    xs[i] = (short)((XPath[(i + 1) / 2] + XPath[(i + 1) / 2 - 1]) / 2);
                    ys[i] = (short)((YPath[(i + 1) / 2] + YPath[(i + 1) / 2 - 1]) / 2);
                } else {
                    xs[i] = XPath[i / 2];
                    ys[i] = YPath[i / 2];
                }
            }
            XPath = new short[xs.Length];
            YPath = new short[ys.Length];
            for (int j = 0; j < xs.Length; j++) {
                XPath[j] = xs[j];
                YPath[j] = ys[j];
            }
        }
        disguiseAnimated = false;
        showsShield = false;
        // An untransformed owner in behavior mode 4 gets the animated disguise drawn in place of
        // the projectile. Its image and sheet are loaded once and kept static.
        if (GameBoard.players[owner].BehaviorMode == 4 && !GameBoard.players[owner].IsTransformed) {
            disguiseAnimated = true;
            if (lokiImage == null) {
                lokiImage = GameMain.LoadImageAsset("/eff/loki.png");
            }
            if (lokiSheet == null) {
                lokiSheet = new StridedSegmentEmitter(lokiImage, 32, 32);
            }
        }
        if (GameBoard.players[owner].BehaviorMode == 5) {
            showsShield = true;
            if (shieldImage == null) {
                shieldImage = GameMain.LoadImageAsset("/item/khien.png");
            }
        }
        // Everything after this applies only to owners in behavior mode 8.
        if (GameBoard.players[owner].BehaviorMode != 8) {
            return;
        }
        // The effect runs from 15 pixels beside the owner on its facing side and 12 pixels above,
        // to the path's end. When the owner is IsActive2, it is only shown while the owner faces
        // right.
        if (GameBoard.players[owner].IsActive2) {
            if (GameBoard.players[owner].FacingRight) {
                new BattleEffect(GameBoard.players[owner].PosX + ((GameBoard.players[owner].Direction == 0) ? 15 : (-15)), GameBoard.players[owner].PosY - 12, XPath[XPath.Length - 1], YPath[YPath.Length - 1], 16);
            }
            return;
        }
        new BattleEffect(GameBoard.players[owner].PosX + ((GameBoard.players[owner].Direction == 0) ? 15 : (-15)), GameBoard.players[owner].PosY - 12, XPath[XPath.Length - 1], YPath[YPath.Length - 1], 16);
    }

    /// <summary>
    /// Returns the first path point whose Y equals the minimum Y. For example, pathY {50, 20, 35,
    /// 20} gives index 1. Because that minimum comes from pathY itself, the null return is not
    /// reached for a non-empty array.
    /// </summary>
    public int[] FindMinPathPoint(short[] pathX, short[] pathY) {
        short min = MinValue(pathY);
        for (int i = 0; i < pathY.Length; i++) {
            if (pathY[i] == min) {
                return new int[] {
                    pathX[i],
                    pathY[i]
                };
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan for the smallest value. It reads element 0 first, so an empty array throws.
    /// </summary>
    public static short MinValue(short[] values) {
        short min = values[0];
        for (int i = 1; i < values.Length; i++) {
            if (values[i] < min) {
                min = values[i];
            }
        }
        return min;
    }

    /// <summary>
    /// Walks a Bresenham-style line from start to end and returns the first point where terrain
    /// collides, or null if none does. The longer axis always moves one step. When the error term
    /// reaches the longer length, the shorter axis steps too. A tie in length makes Y the longer
    /// axis.
    /// </summary>
    public static int[] FindLinePath(int startX, int startY, int endX, int endY) {
        int dx = endX - startX;
        int dy = endY - startY;
        int diagStepY;
        int straightStepX;
        int diagStepX;
        // The diagonal step moves along both axes. The straight step moves only along the longer
        // axis, so one of its components stays 0.
        int straightStepY = (straightStepX = (diagStepY = diagStepX = 0));
        if (dx < 0) {
            diagStepX = (straightStepX = -1);
        } else if (dx > 0) {
            diagStepX = (straightStepX = 1);
        }
        if (dy < 0) {
            diagStepY = -1;
        } else if (dy > 0) {
            diagStepY = 1;
        }
        int longLen = GameHelper.AbsoluteValueB(dx);
        int shortLen = GameHelper.AbsoluteValueB(dy);
        if (longLen <= shortLen) {
            longLen = GameHelper.AbsoluteValueB(dy);
            shortLen = GameHelper.AbsoluteValueB(dx);
            if (dy < 0) {
                straightStepY = -1;
            } else if (dy > 0) {
                straightStepY = 1;
            }
            straightStepX = 0;
        }
        // Starting the error at half the longer length centres the line. For example, (0,0) to
        // (4,2) visits (0,0), (1,1), (2,1), (3,2) and (4,2). There are longLen + 1 checks, so the
        // end point is tested too.
        int error = longLen >> 1;
        for (int i = 0; i <= longLen; i++) {
            if (GameplayScreen.CurrentInput.IsCollidingWith(startX, startY)) {
                return new int[] {
                    startX,
                    startY
                };
            }
            error += shortLen;
            if (error >= longLen) {
                error -= longLen;
                startX += diagStepX;
                startY += diagStepY;
            } else {
                startX += straightStepX;
                startY += straightStepY;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws the Kind 15 column as centred vertical bars from y -500 down to Y + 20. flagTimer
    /// narrows them over time: four layers with widths 20, 16, 10 and 4 below 15; three below 17;
    /// two below 20; one thin bar below 23; and nothing after that.
    /// </summary>
    public void DrawFlag(UiDrawer drawer) {
        int bottomPadding = 20;
        int top = -500;
        // left is X - 10, so each inner bar's offset and width keep it centred on X. For example,
        // left + 5 with width 10 spans X - 5 to X + 5.
        int left = X - 10;
        if (flagTimer < 15) {
            drawer.SetTintOpaque(16771821);
            drawer.DrawFilledRect(left, top, 20, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(16756407);
            drawer.DrawFilledRect(left + 2, top, 16, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(16737907);
            drawer.DrawFilledRect(left + 5, top, 10, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(15745615);
            drawer.DrawFilledRect(left + 8, top, 4, Y + bottomPadding - top, false);
        }
        if (flagTimer >= 15 && flagTimer < 17) {
            drawer.SetTintOpaque(16771821);
            drawer.DrawFilledRect(left + 3, top, 14, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(16737907);
            drawer.DrawFilledRect(left + 5, top, 10, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(15745615);
            drawer.DrawFilledRect(left + 8, top, 4, Y + bottomPadding - top, false);
        }
        if (flagTimer >= 17 && flagTimer < 20) {
            drawer.SetTintOpaque(16771821);
            drawer.DrawFilledRect(left + 6, top, 8, Y + bottomPadding - top, false);
            drawer.SetTintOpaque(15745615);
            drawer.DrawFilledRect(left + 8, top, 4, Y + bottomPadding - top, false);
        }
        if (flagTimer >= 20 && flagTimer < 23) {
            drawer.SetTintOpaque(16771821);
            drawer.DrawFilledRect(left + 8, top, 4, Y + bottomPadding - top, false);
        }
    }

    /// <summary>
    /// Per-tick update. Unless the owner is animating, it moves the projectile to the current path
    /// point, updates owner-linked state, runs kind-specific behavior and effects, and then either
    /// removes the projectile off the map, steps PathIndex, or detonates at the final point.
    /// Several steps return early, which skips everything after them for that tick.
    /// </summary>
    public void Advance() {
        // The disguise frame keeps cycling even while the owner animates, because this comes
        // before that early return.
        if (disguiseAnimated) {
            lokiFrame++;
            if (lokiFrame > 3) {
                lokiFrame = 0;
            }
        }
        if (GameBoard.players[ownerIndex].IsAnimating) {
            return;
        }
        int prevX = X;
        int prevY = Y;
        // PathIndex is only incremented near the end of this method, so the first Advance shows
        // point 0 again and each later call moves one point.
        X = XPath[PathIndex];
        Y = YPath[PathIndex];
        if (GameBoard.players[ownerIndex].BehaviorMode == 5) {
            // The angle is kept at 360 and reset to 0 only after going past it: ..., 315, 360,
            // then 405 becomes 0.
            shieldAngle += 45;
            if (shieldAngle > 360) {
                shieldAngle = 0;
            }
            // Kind 21 marks any other player whose 24 by 36 box above the feet contains the
            // projectile. IsMarked stops repeat effects, and Detonate clears the marks.
            if (Kind == 21) {
                for (int i = 0; i < GameBoard.players.Length; i++) {
                    if (GameBoard.players[i] != null && i != ownerIndex && !GameBoard.players[i].IsMarked && GameHelper.IsInsideRect(X, Y, GameBoard.players[i].PosX - 12, GameBoard.players[i].PosY - 36, 24, 36)) {
                        GameBoard.players[i].IsMarked = true;
                        new BattleEffect(X, Y, 8);
                    }
                }
            }
        }
        // The owner rides the projectile: its position follows every point. Its direction follows
        // horizontal movement except at the final point, and its frame is 5 unless moving up, when
        // it is 4. Draw uses the same condition to hide the projectile.
        if (GameBoard.players[ownerIndex].BehaviorMode == 2 && ((GameBoard.GetActivePlayer().IsActive2 && (GameBoard.GetActivePlayer().InputCode == 100 || GameBoard.GetActivePlayer().InputCode == 0 || GameBoard.GetActivePlayer().InputCode == 33 || GameBoard.GetActivePlayer().InputCode == 32 || GameBoard.GetActivePlayer().InputCode == 10 || GameBoard.GetActivePlayer().InputCode == 3)) || !GameBoard.players[ownerIndex].IsActive2)) {
            GameBoard.players[ownerIndex].PosX = X;
            GameBoard.players[ownerIndex].PosY = Y;
            GameBoard.players[ownerIndex].SavedX = X;
            GameBoard.players[ownerIndex].LastY = Y;
            if (PathIndex < XPath.Length - 1) {
                if (prevX < X) {
                    GameBoard.players[ownerIndex].Direction = 0;
                }
                else if (prevX > X) {
                    GameBoard.players[ownerIndex].Direction = 2;
                }
            }
            if (prevY <= Y) {
                GameBoard.players[ownerIndex].DisplayFrame = 5;
            } else {
                GameBoard.players[ownerIndex].DisplayFrame = 4;
            }
        }
        if (Kind == 37 && prevY < Y) {
            orientation = 1;
        }
        // With both lazer deltas non-zero, Kind 49 stops short of its end, at Length - 4 at high
        // fps or Length - 2 otherwise. PathIndex is not advanced there, and after 20 or 10 ticks
        // it switches to dragging. With either delta zero it simply detonates at its last point.
        if (Kind == 49) {
            if (LazerDeltaX != 0 && LazerDeltaY != 0) {
                if (PathIndex == XPath.Length - (GameScreen2.IsHighFps() ? 4 : 2)) {
                    apexX = XPath[PathIndex];
                    apexY = YPath[PathIndex];
                    // Pausing outside the map's horizontal range detonates the projectile instead
                    // of waiting to drag.
                    if (apexX < 0 || apexX > BattleMap.mapWidth) {
                        Detonate();
                    }
                    apexWait++;
                    if (apexWait == (GameScreen2.IsHighFps() ? 20 : 10)) {
                        apexWait = 0;
                        dragging = true;
                    }
                    return;
                }
            } else if (PathIndex == XPath.Length - 1) {
                Detonate();
                return;
            }
        }
        if (!BackgroundScene.IsPaused && leavesTrail) {
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X + GameHelper.NextRandomOffset(-3, 3), Y + GameHelper.NextRandomOffset(-3, 3), 19);
        }
        // PathIndex is clamped to at least 1 so that index - 1 is valid. The riding player is
        // placed one point behind the projectile.
        if (Kind == 36) {
            if (PathIndex < 1) {
                PathIndex = 1;
            }
            if (GameBoard.GetActivePlayer().IsRiding) {
                GameBoard.GetActivePlayer().PosX = XPath[PathIndex - 1];
                GameBoard.GetActivePlayer().PosY = YPath[PathIndex - 1];
            }
        }
        // Past the end, PathIndex is pulled back to the last point. Kind 28 then starts its
        // countdown instead of detonating, and Kind 27 adds an effect.
        if (PathIndex > XPath.Length - 1) {
            PathIndex = XPath.Length - 1;
            if (Kind == 27) {
                new BattleEffect(X, Y, 0);
            }
            ResetMissileState();
            X = XPath[PathIndex];
            Y = YPath[PathIndex];
            if (Kind != 28) {
                Detonate();
            }
            if (Kind == 28) {
                countdownActive = true;
                animated = true;
            }
        }
        if (emitsSmoke) {
            EmitSmoke(0);
        }
        if (emitsFireSmoke) {
            EmitSmoke(1);
        }
        if (emitsSparks) {
            int offsetX = GameHelper.NextRandomOffset(-7, 7);
            int offsetY = GameHelper.NextRandomOffset(-7, 7);
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X + offsetX, Y + offsetY, 21);
        }
        // An exact match with the character's start point turns on the carried overlay that Draw
        // shows.
        if (X == Character.startX && Y == Character.startY) {
            new BattleEffect(X, Y, 0);
            IsCarrying = true;
        }
        // When a balloon reaches its next stored point, a three-tick offset frame is staged (3 for
        // quadrant directions 0 and 1, otherwise 1) and the frame group moves up by 4. For
        // example, from base 0 with direction 2, the next frames are 0 + 1 + 4 = 5 for three
        // ticks, then 4.
        if (Kind == 48 && balloonIndex < balloonPoints.LengthOrZero()) {
            Bounds point = (Bounds)balloonPoints.ReadAt(balloonIndex);
            int pointX = point.X;
            int pointY = point.Y;
            int direction = BattleUnit.ComputeQuadrantDirectionFour(prevX, prevY, X, Y);
            int offset = (direction == 0 || direction == 1) ? 3 : 1;
            if (X == pointX && Y == pointY) {
                SetOffset(0, offset);
                balloonIndex++;
                balloonFrameBase += 4;
            }
        }
        if (offsetPending) {
            frame = offsetA + offsetB + balloonFrameBase;
            offsetTicks++;
            if (offsetTicks == 3) {
                offsetTicks = 0;
                offsetPending = false;
                frame = balloonFrameBase;
            }
            GameHelper.LogDebugMessage("CURR FRAME= " + frame.ToString());
        }
        // Steps of 10 pixels or more add an extra puff at the midpoint, so fast projectiles leave
        // an unbroken trail.
        if (leavesTrail && (GameHelper.AbsoluteValueB(X - prevX) >= 10 || GameHelper.AbsoluteValueB(Y - prevY) >= 10)) {
            GameplayScreen.SceneTimer.SpawnTileFloatsB((X + prevX) / 2 + GameHelper.NextRandomOffset(-3, 3), (Y + prevY) / 2 + GameHelper.NextRandomOffset(-3, 3), 19);
        }
        if (emitsDebris && GameMain.FrameCounter % 10 == 0) {
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 8);
        }
        if (emitsSparks) {
            int offsetX = GameHelper.NextRandomOffset(-7, 7);
            int offsetY = GameHelper.NextRandomOffset(-7, 7);
            if (GameHelper.AbsoluteValueB(X - prevX) >= 10 || GameHelper.AbsoluteValueB(Y - prevY) >= 10) {
                GameplayScreen.SceneTimer.SpawnTileFloatsB((X + prevX) / 2 + offsetX, (Y + prevY) / 2 + offsetY, 21);
            }
        }
        // The timed kinds count ticks that are not blinking. When StageController.BonusPoints is
        // above 1 and the count equals ShotMode, Kind 17 arms its aimed follow-up, adds 3 to
        // ShotDelay and detonates, and Kind 19 starts a shock at its point. The test is an
        // equality, so each fires once.
        if (IsTimedShot(Kind) && !GameScreen2.ShouldBlink()) {
            tickCount++;
            GameHelper.LogDebugMessage("TIME COUNT= " + tickCount.ToString() + " FORCE2= " + StageController.ShotMode.ToString());
            if (StageController.BonusPoints > 1) {
                if (tickCount == StageController.ShotMode && Kind == 17) {
                    aimedActive = true;
                    GameplayScreen.Connection.ShotDelay += 3;
                    Detonate();
                }
                if (tickCount == StageController.ShotMode && Kind == 19) {
                    shockActive = true;
                    GameplayScreen.Connection.StartShock(X, Y);
                }
            }
        }
        if (swings) {
            if (Kind == 14) {
                UpdateSwing(0);
            }
            if (Kind == 40) {
                UpdateSwing(1);
            }
        }
        if (Kind == 25) {
            UpdateSlam();
        }
        if (Kind == 52 && GameplayScreen.CurrentInput.IsCollidingWith(X, Y)) {
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 2);
            GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
        }
        if (Kind == 28) {
            TickCountdown();
        }
        if (Kind == 30) {
            UpdateMissileGuidance();
        }
        if (flashes) {
            PlayFlash();
        }
        if (steers) {
            Steer();
        }
        // The frame comes from Angle as (Angle * 2) / 45; for example, Angle 90 gives frame 4.
        // Kind 44 mirrors frames above 7, so 10 becomes 5. The rotation is then re-derived from
        // the movement since the last point.
        if (rotateWithPath) {
            previousAngle = rotation;
            frame = (Angle << 1) / 45;
            rotation = UiDrawer.ComputeDeltaKey(X, prevX, Y, prevY);
            if (Kind == 44 && frame > 7) {
                frame = 15 - frame;
            }
        } else if (spinning) {
            if (GameBoard.players[ownerIndex].Direction == 0) {
                rotation += 18;
                if (rotation > 360) {
                    rotation = 0;
                }
            } else {
                rotation -= 18;
                if (rotation < -360) {
                    rotation = 0;
                }
            }
        }
        if (faceTarget) {
            SetOrientationBySide();
        }
        if (animated) {
            // Kind 59 alternates frames every two global frames, and Kind 60 cycles 0 to 3. The
            // clock value for other kinds is only 0 or 1, so strips with 3 or 4 frames show just
            // their first two here.
            if (Kind == 59) {
                frame = ((GameMain.FrameCounter % 4 > 1) ? 0 : 1);
            } else if (Kind == 60) {
                frame++;
                if (frame > 3) {
                    frame = 0;
                }
            } else {
                frame = GameplayScreen.FrameCounter2 / (GameScreen2.IsHighFps() ? 4 : 2) % 2;
                if (frame == frameCount) {
                    frame = 0;
                }
            }
        } else if (reverseAnimated) {
            StepFrame(true);
        }
        // Kind 4 locks the gameplay screen while the background is not paused. The off-map branch
        // below releases the lock.
        if (Kind == 4 && !BackgroundScene.IsPaused) {
            GameplayScreen.IsLocked = true;
        }
        if (Kind == 23 || Kind == 54) {
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X - GameHelper.NextRandomModulo(5), Y - GameHelper.NextRandomModulo(5), 11);
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X + GameHelper.NextRandomModulo(5), Y + GameHelper.NextRandomModulo(5), 11);
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X + GameHelper.NextRandomModulo(5), Y - GameHelper.NextRandomModulo(5), 11);
        }
        // The initial flagPending and the re-arming at ticks 5 and 8 make Kind 15 blast three
        // times (ticks 1, 5 and 8). Detonate leaves this kind in place, and removal happens only
        // at tick 26.
        if (Kind == 15) {
            if (!flagInactive) {
                flagTimer++;
                if (flagTimer == 26) {
                    GameplayScreen.Connection.ProcessBulletRemoval(this, true, X, Y, lastOutX, lastOutY, ownerIndex);
                    return;
                }
                if (flagTimer == 5 || flagTimer == 8) {
                    flagPending = true;
                }
            }
            if (flagPending) {
                flagPending = false;
                Detonate();
            }
        }
        // In online mode this records, once, the first point at which BattleMap.CanMoveTo
        // succeeds. Kind 0 checks with mode 1, the others with mode 0.
        if (BattleMap.isOnlineMode && !collisionReported) {
            sbyte checkMode = 0;
            if (Kind == 0) {
                checkMode = 1;
            }
            if (BattleMap.CanMoveTo(X, Y, checkMode)) {
                collisionReported = true;
            }
        }
        // Kind 19 may go 500 pixels past either side before removal, the others 100. Below the map
        // the limit is 100 for all, and there is no top limit. For example, with mapWidth 1000, a
        // Kind 0 shot is removed beyond X 1100 or below X -100.
        int margin = (Kind != 19) ? 100 : 500;
        if (X < -margin || X > BattleMap.mapWidth + margin || Y > BattleMap.mapHeight + 100) {
            if (GameplayScreen.IsLocked) {
                GameplayScreen.IsLocked = false;
            }
            lastOutX = X;
            lastOutY = Y;
            // Leaving the map skips Detonate, so the follow-up flags are cleared here and the
            // removal is reported with false.
            ResetMissileState();
            GameplayScreen.Connection.ProcessBulletRemoval(this, false, X, Y, lastOutX, lastOutY, ownerIndex);
            return;
        }
        if (PathIndex < XPath.Length - 1) {
            PathIndex++;
            return;
        }
        // At the end of its path, Kind 26 arms the spiral follow-up with ShotDelay 4 unless
        // BonusPoints is exactly 1, in which case ShotDelay is 1.
        if (Kind == 26) {
            if (StageController.BonusPoints != 1) {
                GameHelper.LogDebugMessage("isActive Missile = true");
                missileActive = true;
                GameplayScreen.Connection.ShotDelay = 4;
            }
            else {
                GameplayScreen.Connection.ShotDelay = 1;
            }
        }
        Detonate();
    }

    /// <summary>
    /// Loads the carried-overlay image unconditionally; Draw needs it before any projectile sets
    /// IsCarrying.
    /// </summary>
    public static void LoadNoSprite() {
        NoSprite = GameMain.LoadImageAsset("/eff/no.png");
    }

    /// <summary>
    /// Used by Advance for kinds 14 (mode 0) and 40 (mode 1). The radius starts at 0 with growth
    /// off, so it goes -4, -6, -8, then flips every 3 ticks that are not blinking, swinging between
    /// -8 and -2. A negative radius only swaps the two mirrored end points.
    /// </summary>
    public void UpdateSwing(int mode) {
        if (swingGrowing) {
            swingRadius += swingStep;
        } else {
            swingRadius -= swingStep;
        }
        swingStep = 2;
        // Each point is offset along StageController.TargetAngle by the lookup value times the
        // radius, shifted right by 10 (divided by 1024). The two points are mirrored through X, Y.
        swingX1 = X + (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 10);
        swingY1 = Y + (-(GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 10));
        swingX2 = X - (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 10);
        swingY2 = Y + (GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 10);
        GameplayScreen.SceneTimer.SpawnTileFloatsB(swingX1, swingY1, (sbyte)((mode == 0) ? 7 : 13));
        GameplayScreen.SceneTimer.SpawnTileFloatsB(swingX2, swingY2, (sbyte)((mode == 0) ? 7 : 13));
        // Mode 1 also spawns an outer pair with a shift of 9 instead of 10, which doubles the
        // offset. For example, a lookup of 1024 and radius 8 gives 8 pixels for the inner pair and
        // 16 for the outer.
        if (mode == 1) {
            outerX1 = X + (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
            outerY1 = Y + (-(GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9));
            outerX2 = X - (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
            outerY2 = Y + (GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
            GameplayScreen.SceneTimer.SpawnTileFloatsB(outerX1, outerY1, 7);
            GameplayScreen.SceneTimer.SpawnTileFloatsB(outerX2, outerY2, 7);
        }
        if (!GameScreen2.ShouldBlink()) {
            swingCounter++;
            if (swingCounter == 3) {
                swingCounter = 0;
                swingGrowing = !swingGrowing;
            }
        }
    }

    /// <summary>
    /// Called from Draw for Kind 49 once dragging, so its pace follows draw calls. Rising, the push
    /// point moves from the path start by the accumulated lazer deltas until it goes above apexY,
    /// where it snaps to the apex and plays a sound. Falling, the Y offset is subtracted from the
    /// apex, so the same negative LazerDeltaY that lifted the point now lowers it. Reaching the
    /// path's final Y detonates.
    /// </summary>
    public void DrawDragging(UiDrawer drawer) {
        GameHelper.LogDebugMessage("dx lazse = " + LazerDeltaX.ToString() + " dy lazer= " + LazerDeltaY.ToString());
        if (!pastApex) {
            riseOffsetX += LazerDeltaX;
            riseOffsetY += LazerDeltaY;
            GameplayScreen.CurrentPlayer.RequestPushAt(XPath[0] + riseOffsetX, YPath[0] + riseOffsetY);
            // For example, with start Y 300, apexY 250 and LazerDeltaY -3, the rise reaches 249 on
            // the 17th call and is then clamped to the apex.
            if (YPath[0] + riseOffsetY < apexY) {
                riseOffsetY = apexY - YPath[0];
                riseOffsetX = apexX - XPath[0];
                pastApex = true;
                AudioManager.PlayFxByOffset(AudioManager.SoundCode53, 10f);
            }
        } else {
            fallOffsetX += LazerDeltaX;
            fallOffsetY += LazerDeltaY;
            GameplayScreen.CurrentPlayer.RequestPushAt(apexX + fallOffsetX, apexY - fallOffsetY);
            if (apexY - fallOffsetY >= YPath[YPath.Length - 1]) {
                X = XPath[XPath.Length - 1];
                Y = YPath[YPath.Length - 1];
                Detonate();
            }
        }
        // Same oscillation as UpdateSwing, but it flips every 2 ticks and only the second outer
        // point spawns an effect.
        if (swingGrowing) {
            swingRadius += 2;
        } else {
            swingRadius -= 2;
        }
        swingStep = 2;
        outerX1 = ((!pastApex) ? XPath[0] : apexX) + ((!pastApex) ? riseOffsetX : fallOffsetX) + (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
        outerY1 = ((!pastApex) ? YPath[0] : apexY) + ((!pastApex) ? riseOffsetY : (-fallOffsetY)) + (-(GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9));
        outerX2 = ((!pastApex) ? XPath[0] : apexX) + ((!pastApex) ? riseOffsetX : fallOffsetX) - (GameHelper.LookupCosineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
        outerY2 = ((!pastApex) ? YPath[0] : apexY) + ((!pastApex) ? riseOffsetY : (-fallOffsetY)) - (GameHelper.LookupSineValueC(GameHelper.WrapDegrees360(StageController.TargetAngle)) * swingRadius >> 9);
        GameplayScreen.SceneTimer.SpawnTileFloatsB(outerX2, outerY2, 7);
        if (!GameScreen2.ShouldBlink()) {
            swingCounter++;
            if (swingCounter == 2) {
                swingCounter = 0;
                swingGrowing = !swingGrowing;
            }
        }
    }

    /// <summary>
    /// Initialize must run first, because LoadPath reads Kind to decide whether to store the
    /// balloon points.
    /// </summary>
    public Projectile(sbyte kind, short[] pathX, short[] pathY, sbyte owner, short[] pointsX, short[] pointsY) {
        Initialize(kind, pathX, pathY, owner);
        LoadPath(pointsX, pointsY);
    }

    /// <summary>
    /// The counter must pass 3, so a puff appears on every fourth call and then the count starts
    /// over.
    /// </summary>
    public void EmitSmoke(sbyte effectType) {
        smokeCounter++;
        if (smokeCounter > 3) {
            GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, effectType);
            smokeCounter = 0;
        }
    }

    /// <summary>
    /// Clears the follow-up flags for kinds 26 and 17 and puts ShotDelay back to 1, so a later
    /// Detonate will not start their aimed spiral or aimed shot.
    /// </summary>
    public void ResetMissileState() {
        if (Kind == 26) {
            missileActive = false;
            GameplayScreen.Connection.ShotDelay = 1;
        }
        if (Kind == 17) {
            aimedActive = false;
            GameplayScreen.Connection.ShotDelay = 1;
        }
    }

    /// <summary>
    /// Used by Advance for Kind 22. It stops within the last three points, because it reads the
    /// point two steps ahead. The waypoint is refreshed depending on where the path started
    /// relative to the owner and how far X is from the old waypoint, within half of 3 *
    /// ScaleFactor. The angle to it is capped at 40 degrees upward or 320 downward. For example, a
    /// computed 75 toward a higher waypoint becomes 40.
    /// </summary>
    public void Steer() {
        if (PathIndex < 0 || PathIndex >= XPath.Length - 3) {
            return;
        }
        int lookAhead = 3 * UiDrawer.ScaleFactor;
        previousAngle = steerTarget;
        bool update = true;
        if (XPath[0] <= GameBoard.players[ownerIndex].PosX) {
            if (waypointX == 0 || X <= waypointX + lookAhead / 2) {
                waypointX = XPath[PathIndex + 2];
            } else {
                update = false;
            }
        } else {
            if (waypointX != 0 && X < waypointX - lookAhead / 2) {
                update = false;
            } else {
                waypointX = XPath[PathIndex + 2];
            }
        }
        if (!update) {
            return;
        }
        waypointY = YPath[PathIndex + 2];
        // If XPath[1] equals the owner's X, neither branch runs, and the previous steerTarget is
        // kept as the new steerAngle.
        if (XPath[1] < GameBoard.players[ownerIndex].PosX) {
            steerTarget = GameHelper.ComputeAngleDegrees(X - waypointX, Y - waypointY);
            if (waypointY < Y && steerTarget > maxSteerAngle) {
                steerTarget = maxSteerAngle;
            } else if (waypointY > Y && steerTarget < 360 - maxSteerAngle) {
                steerTarget = 360 - maxSteerAngle;
            } else if (steerTarget == 270) {
                return;
            }
        } else if (XPath[1] > GameBoard.players[ownerIndex].PosX) {
            steerTarget = GameHelper.ComputeAngleDegrees(waypointX - X, waypointY - Y);
            if (waypointY > Y && steerTarget > maxSteerAngle) {
                steerTarget = maxSteerAngle;
            } else if (waypointY < Y && steerTarget < 360 - maxSteerAngle) {
                steerTarget = 360 - maxSteerAngle;
            }
            else {
                if (steerTarget == 270) {
                    return;
                }
            }
        }
        GameHelper.LogDebugMessage("angle land= " + steerAngle.ToString());
        steerAngle = steerTarget;
    }

    /// <summary>
    /// Launch effects, called once from Initialize. Kinds 31, 32 and 35 detonate on the spot. On
    /// level 1, every kind except 11 and 18 shows a launch effect at the first point; on other
    /// levels, a tile effect appears there except for kinds 42 and 47. Kind 45 also restarts
    /// GameMain's timer.
    /// </summary>
    public void SpawnPathSparks() {
        if (Kind == 31 || Kind == 32 || Kind == 35) {
            Detonate();
        }
        ApplyLazerEffect();
        if (GameplayScreen.Connection.Level == 1) {
            if (Kind != 11 && Kind != 18) {
                new BattleEffect(XPath[0], YPath[0], 0);
            }
        } else if (Kind != 42 && Kind != 47) {
            GameplayScreen.SceneTimer.SpawnTileFloatsB(XPath[0], YPath[0], 0);
        }
        if (Kind == 45) {
            GameMain.IsTimerActive = true;
            GameMain.TimerTicks = 0;
        }
    }

    /// <summary>
    /// Scatters debris pieces at the projectile through PlaceTileByKind with random values in the
    /// ranges shown. Kinds 1 and 9 get eight pieces split into two side clusters, kind 2 eight,
    /// kinds 10 and 11 six, and every other kind twelve. Nothing is placed while the background is
    /// paused.
    /// </summary>
    public void DrawBlast() {
        if (!BackgroundScene.IsPaused) {
            if (Kind == 1 || Kind == 9) {
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-5, -2), GameHelper.NextRandomOffset(-15, -10), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-4, -1), GameHelper.NextRandomOffset(-15, -10), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-5, -2), GameHelper.NextRandomOffset(-15, -10), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-4, -1), GameHelper.NextRandomOffset(-15, -10), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(2, 5), GameHelper.NextRandomOffset(-15, -10), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 4), GameHelper.NextRandomOffset(-15, -10), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(2, 5), GameHelper.NextRandomOffset(-15, -10), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 4), GameHelper.NextRandomOffset(-15, -10), 3);
                return;
            }
            if (Kind == 2) {
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-15, -10), GameHelper.NextRandomOffset(-10, -8), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-12, -8), GameHelper.NextRandomOffset(-10, -8), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-15, -10), GameHelper.NextRandomOffset(-10, -8), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(4, 6), GameHelper.NextRandomOffset(-10, -8), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(8, 12), GameHelper.NextRandomOffset(-10, -8), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(5, 8), GameHelper.NextRandomOffset(-10, -8), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-10, -5), GameHelper.NextRandomOffset(-10, -8), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-6, -4), GameHelper.NextRandomOffset(-10, -8), 2);
                return;
            }
            if (Kind == 10 || Kind == 11) {
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-3, -1), GameHelper.NextRandomOffset(-20, -15), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-2, -1), GameHelper.NextRandomOffset(-20, -15), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 3), GameHelper.NextRandomOffset(-20, -15), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 2), GameHelper.NextRandomOffset(-20, -15), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 3), GameHelper.NextRandomOffset(-20, -15), 2);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 2), GameHelper.NextRandomOffset(-20, -15), 3);
                return;
            }
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-10, -4), GameHelper.NextRandomOffset(-20, -15), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-5, -2), GameHelper.NextRandomOffset(-15, -10), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-4, -1), GameHelper.NextRandomOffset(-15, -10), 3);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-10, -4), GameHelper.NextRandomOffset(-20, -15), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-5, -2), GameHelper.NextRandomOffset(-15, -10), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(-4, -1), GameHelper.NextRandomOffset(-15, -10), 3);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(4, 10), GameHelper.NextRandomOffset(-20, -15), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(2, 5), GameHelper.NextRandomOffset(-15, -10), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 4), GameHelper.NextRandomOffset(-15, -10), 3);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(4, 10), GameHelper.NextRandomOffset(-20, -15), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(2, 5), GameHelper.NextRandomOffset(-15, -10), 2);
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomOffset(1, 4), GameHelper.NextRandomOffset(-15, -10), 3);
        }
    }

    /// <summary>
    /// These kinds are drawn with the texture of the gun found from the owner's Damage rather than
    /// with their own sprite.
    /// </summary>
    public bool HasSpecialSprite() {
        return Kind == 0 || Kind == 11 || Kind == 1 || Kind == 2 || Kind == 10 || Kind == 9 || Kind == 19 || Kind == 17 || Kind == 21 || Kind == 49 || Kind == 18;
    }

    /// <summary>
    /// Renders the projectile unless the owner is animating, is riding it (the same condition
    /// Advance uses), IsDamaging is set or the kind is 31. A shield or disguise owner whose
    /// IsActive2 is false, or who faces right, shows that image instead and returns early. An
    /// animated sprite is drawn as one slice of a vertical strip: for a 40-pixel-high texture with
    /// frameCount 2, frame 1 reads rows 20 to 39.
    /// </summary>
    public void Draw(UiDrawer drawer) {
        if (GameBoard.players[ownerIndex].IsAnimating || (GameBoard.players[ownerIndex].BehaviorMode == 2 && ((GameBoard.GetActivePlayer().IsActive2 && (GameBoard.GetActivePlayer().InputCode == 100 || GameBoard.GetActivePlayer().InputCode == 0 || GameBoard.GetActivePlayer().InputCode == 33 || GameBoard.GetActivePlayer().InputCode == 32 || GameBoard.GetActivePlayer().InputCode == 10 || GameBoard.GetActivePlayer().InputCode == 3)) || !GameBoard.players[ownerIndex].IsActive2)) || IsDamaging || Kind == 31) {
            return;
        }
        if (IsCarrying) {
            noFrame++;
            if (noFrame == 5) {
                noFrame = 0;
            }
            drawer.DrawSpriteScaledRotated(NoSprite, 0, 32 * noFrame, 32, 32, 0, X, Y, 3, false);
        }
        Texture2 texture = null;
        if (GameBoard.players[ownerIndex].BehaviorMode == 0 || GameBoard.players[ownerIndex].BehaviorMode == 9) {
            // Owner modes 0 and 9 skip the shield and disguise checks. When no gun matches the
            // owner's Damage, the texture is null and nothing is drawn for the body.
            texture = (HasSpecialSprite() ? ((Gun.FindGunInOwnerSlots(GameBoard.players[ownerIndex].Damage) != null) ? Gun.FindGunInOwnerSlots(GameBoard.players[ownerIndex].Damage).Owner : null) : sprite);
        } else {
            if (showsShield) {
                if (!GameBoard.players[ownerIndex].IsActive2) {
                    DrawShield(drawer);
                    return;
                }
                if (GameBoard.players[ownerIndex].FacingRight) {
                    DrawShield(drawer);
                    return;
                }
            }
            if (GameBoard.players[ownerIndex].BehaviorMode == 4 && !GameBoard.players[ownerIndex].IsTransformed) {
                if (!GameBoard.players[ownerIndex].IsActive2) {
                    lokiSheet.DrawSegment(lokiFrame, X, Y, 0, 3, drawer, false);
                    return;
                }
                if (GameBoard.players[ownerIndex].FacingRight) {
                    lokiSheet.DrawSegment(lokiFrame, X, Y, 0, 3, drawer, false);
                    return;
                }
            }
            texture = (HasSpecialSprite() ? ((Gun.FindGunInOwnerSlots(GameBoard.players[ownerIndex].Damage) != null) ? Gun.FindGunInOwnerSlots(GameBoard.players[ownerIndex].Damage).Owner : null) : sprite);
        }
        if (texture != null) {
            if (!animated) {
                if (!rotateWithPath && !spinning) {
                    drawer.DrawSpriteWithFlags(texture, X, Y, 3, false);
                } else {
                    UiDrawer.PaintRotatedSprite(texture, rotation, drawer, X, Y, true);
                }
            } else {
                drawer.DrawSpriteScaledRotated(texture, 0, frame * UiDrawer.GetSafeMaskHeight(texture) / frameCount, UiDrawer.GetSafeWidth(texture), UiDrawer.GetSafeMaskHeight(texture) / frameCount, orientation, X, Y, 3, false);
            }
        }
        // The flag column and the Kind 49 drag are drawn after the body, and DrawDragging also
        // advances the drag state.
        if (!flagInactive) {
            DrawFlag(drawer);
        }
        if (Kind == 49 && dragging) {
            DrawDragging(drawer);
        }
    }

    /// <summary>
    /// Used by Advance for Kind 25. On each tick it makes a hole and debris wherever terrain is
    /// hit. It detonates when the projectile leaves the map sideways, drops below it, or rises
    /// above Y 100.
    /// </summary>
    public void UpdateSlam() {
        tickCount++;
        if (GameplayScreen.CurrentInput.IsCollidingWith(X, Y)) {
            GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 2);
            GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
        }
        if (X < 0 || X > BattleMap.mapWidth || Y > BattleMap.mapHeight || Y < 100) {
            Detonate();
        }
    }

    /// <summary>
    /// Resolves the hit: owner-mode side effects, clearing marks, a damage test on the first player
    /// in range, kind-specific effects, then removal through Connection.ProcessBulletRemoval. Kind
    /// 15 skips removal and the sound so it can detonate again; Advance removes it at flagTimer 26.
    /// </summary>
    public void Detonate() {
        if (Kind == 21 && GameBoard.players[ownerIndex].BehaviorMode == 5) {
            GameBoard.players[ownerIndex].SetTargetPoint(X, Y);
        }
        if (GameBoard.players[ownerIndex].BehaviorMode == 2 && !GameBoard.players[ownerIndex].IsActive2) {
            GameBoard.players[ownerIndex].PosX = X;
            GameBoard.players[ownerIndex].PosY = Y;
            GameBoard.players[ownerIndex].DisplayFrame = 0;
        }
        // Marks set on other players during this flight by Kind 21 in Advance are cleared at every
        // detonation.
        for (int i = 0; i < GameBoard.players.Length; i++) {
            if (GameBoard.players[i] != null && i != ownerIndex && GameBoard.players[i].IsMarked) {
                GameBoard.players[i].IsMarked = false;
            }
        }
        if (GameBoard.players[ownerIndex].BehaviorMode == 3) {
            if (GameBoard.players[ownerIndex].IsActive2) {
                if (GameBoard.players[ownerIndex].FacingRight) {
                    new BattleEffect(XPath[XPath.Length - 1], ActorController.PositionY, XPath[XPath.Length - 1], YPath[YPath.Length - 1], 17);
                }
            } else {
                new BattleEffect(XPath[XPath.Length - 1], ActorController.PositionY, XPath[XPath.Length - 1], YPath[YPath.Length - 1], 17);
            }
        }
        ActorController.EffectMode = 2;
        bool showBlast = true;
        // Kinds 6, 5, 22 and 30 deal no direct hit. For the others, the loop stops at the first
        // player whose padded box contains the point, the owner included, hurts that player and
        // suppresses the debris blast.
        if (Kind != 6 && Kind != 5 && Kind != 22 && Kind != 30) {
            for (int j = 0; j < GameBoard.players.Length; j++) {
                if (GameBoard.players[j] != null) {
                    hitBoxX = GameBoard.players[j].PosX - Character.SpriteWidth / 2;
                    hitBoxY = GameBoard.players[j].PosY - Character.ChargeUnit;
                    if (GameBoard.players[j].GetType() == typeof(PlayerCharacter)) {
                        // PlayerCharacter boxes are padded by 15 pixels per side, other characters
                        // by 5. For example, with PosX 100 and a SpriteWidth of 20, a
                        // PlayerCharacter's box spans X 75 to 125.
                        if (!GameHelper.IsInsideRect(X, Y, hitBoxX - 15, hitBoxY - 15, Character.SpriteWidth + 30, Character.ChargeUnit + 30)) {
                            continue;
                        }
                        showBlast = false;
                        GameBoard.players[j].OnHurt((GameBoard.players[j].Direction == 2) ? 2 : 0);
                        break;
                    } else {
                        if (GameHelper.IsInsideRect(X, Y, hitBoxX - 5, hitBoxY - 5, Character.SpriteWidth + 10, Character.ChargeUnit + 10)) {
                            showBlast = false;
                            GameBoard.players[j].OnHurt((GameBoard.players[j].Direction == 2) ? 2 : 0);
                            break;
                        }
                        continue;
                    }
                }
            }
        }
        if (Kind == 34) {
            new BattleEffect(X, Y, 1);
        } else if (Kind == 4) {
            GameplayScreen.Connection.StartBeam(X, Y);
        } else if (Kind == 14) {
            GameplayScreen.Connection.StartBurst(X, Y);
        } else if (Kind == 13) {
            GameplayScreen.Connection.SpawnFlashEffect(X, Y);
        } else if (Kind == 23) {
            GameplayScreen.Connection.StartWaveVariant(X, Y, Angle);
        } else if (Kind == 16) {
            new BattleEffect(X, Y, 0);
            GameplayScreen.Connection.ResetToPosition(X, Y);
        } else if (Kind == 17) {
            if (aimedActive) {
                GameplayScreen.Connection.StartAimedShot(launchX, launchY, X, Y, velocityX, velocityY, (byte)strength, Angle);
            }
            new BattleEffect(X, Y, 0);
            GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
        } else if (Kind == 26) {
            GameHelper.LogDebugMessage("VY= " + velocityY.ToString());
            if (missileActive) {
                GameplayScreen.Connection.StartAimedSpiral(spiralX, spiralY, launchX, launchY);
            }
            new BattleEffect(X, Y, 0);
            GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
        } else if (Kind == 28) {
            GameplayScreen.Connection.StartRing(X, Y);
            new BattleEffect(X, Y, 0);
        } else if (Kind == 30) {
            new BattleEffect(X, Y, 1);
        } else if (Kind == 5 || Kind == 36) {
            // The carrier kinds move the owner's spawn to the landing point and make the owner
            // visible and advancing again.
            GameplayScreen.BattleFieldRef.SetPlayerSpawn(ownerIndex, (short)X, (short)Y);
            GameBoard.players[ownerIndex].IsAdvancing = true;
            GameBoard.players[ownerIndex].IsInvisible = false;
            if (!GameBoard.GetActivePlayer().IsRiding) {
                new BattleEffect(X, Y, 1);
            }
        } else if (Kind == 8 || Kind == 56) {
            // The new sprite's extraValue is the unit count read before it is added.
            Sprite web = new Sprite(NextSpriteId++, X - 21, Y - 20, Sprite.effectImage, true);
            web.extraValue = BattleMap.units.LengthOrZero();
            GameplayScreen.CurrentInput.AddToUnitList(web);
            new BattleEffect(X, Y, 1);
        } else if (Kind == 61) {
            Sprite blank = new Sprite(NextSpriteId++, X - 15, Y - 37, Sprite.blankImage, true);
            blank.extraValue = BattleMap.units.LengthOrZero();
            GameplayScreen.CurrentInput.AddToUnitList(blank);
            new BattleEffect(X, Y, 1);
        } else if (Kind == 57) {
            new BattleEffect(X, Y, 1);
        } else if (Kind == 53) {
        } else if (Kind == 47) {
            new BattleEffect(X, Y, 10);
            GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
        } else {
            GameHelper.LogDebugMessage("x Last= " + X.ToString() + " y Last= " + Y.ToString());
            // Kind 1 from a mode-1 owner makes a hole of kind 47, and Kind 0 from a mode-2 owner
            // makes a hole of kind 6; all other kinds use their own kind.
            if (Kind == 1 && GameBoard.players[ownerIndex].BehaviorMode == 1) {
                GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, 47);
            } else if (Kind == 0 && GameBoard.players[ownerIndex].BehaviorMode == 2) {
                GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, 6);
            }
            else {
                GameplayScreen.CurrentInput.PlayMakeHoleEffect(X, Y, Kind);
            }
            // Kinds 31 and 32 also set the active player's IsActive to false.
            if (Kind == 0 || Kind == 7 || Kind == 3 || Kind == 31 || Kind == 32) {
                if (Kind == 31 || Kind == 32) {
                    GameBoard.GetActivePlayer().IsActive = false;
                }
            }
            if (Kind == 31) {
                new BattleEffect(X - 30, Y + 5, 0);
                new BattleEffect(X, Y, 0);
                new BattleEffect(X + 30, Y + 5, 0);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X - 30, Y + 5, 4);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, 4);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X + 30, Y + 5, 4);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(3 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -4 - strength / 3), 3);
                GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(2 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -4 - strength / 3), 3);
            }
            if (showBlast) {
                DrawBlast();
            }
            if (Kind == 3) {
                new BattleEffect(X - 30, Y + 5, 0);
                new BattleEffect(X, Y, 0);
                new BattleEffect(X + 30, Y + 5, 0);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X - 30, Y + 5, 4);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, 4);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X + 30, Y + 5, 4);
            } else if (Kind == 15) {
                new BattleEffect(X, Y + 20, 0);
                GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, 4);
            } else if (Kind != 13) {
                if (Kind == 19) {
                    GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 10);
                } else if (Kind == 22) {
                    new BattleEffect(X - 30, Y + 5, 0);
                    new BattleEffect(X, Y, 0);
                    new BattleEffect(X + 30, Y + 5, 0);
                    GameplayScreen.SceneTimer.PlaceTileByKind(X, Y, GameHelper.NextRandomModulo(4 + strength / 3), GameHelper.NextRandomOffset(-8 - strength / 3, -5 - strength / 3), 9);
                } else if (Kind == 35) {
                    new BattleEffect(X - 15, Y + 15, 0);
                    new BattleEffect(X + 15, Y + 15, 0);
                } else if (Kind == 37) {
                    GameplayScreen.IsMuted = true;
                    GameplayScreen.ItemCount = X;
                    GameplayScreen.SelectedSlot = Y;
                } else if (Kind == 40) {
                    GameplayScreen.IsMuted = true;
                    GameplayScreen.ItemCount = X;
                    GameplayScreen.SelectedSlot = Y;
                } else if (Kind == 54) {
                    GameplayScreen.IsDebugOverlay = true;
                    GameplayScreen.GoldAmount = X;
                    GameplayScreen.ExperienceAmount = Y;
                } else if (Kind == 50) {
                    GameplayScreen.IsLoggedIn = true;
                    GameplayScreen.LevelValue = X;
                    GameplayScreen.HealthValue = Y;
                    ActorController.EffectMode = 2;
                } else if (Kind == 55) {
                    GameplayScreen.IsConnected = true;
                    GameplayScreen.ManaValue = X;
                    GameplayScreen.StaminaValue = Y;
                } else if (Kind == 42) {
                    // Each player with Action 16 whose State is not 5 gets a homing entry from its
                    // position to the blast point.
                    for (int k = 0; k < GameBoard.players.Length; k++) {
                        Character character = GameBoard.players[k];
                        if (character != null && character.Action == 16 && character.State != 5) {
                            StageController.HomingBullets.Attach(new Bounds(character.PosX, character.PosY, X, Y));
                        }
                    }
                    StageController.IsHomingActive = true;
                } else if (Kind == 45) {
                    GameplayScreen.SceneTimer.AddTileFloatsA(GameBoard.players[ownerIndex].PosX, GameBoard.players[ownerIndex].PosY, X, Y, 0);
                    GameplayScreen.IsMuted = true;
                    GameplayScreen.ItemCount = X;
                    GameplayScreen.SelectedSlot = Y;
                } else if (Kind == 43) {
                    new BattleEffect(X, Y, 7);
                } else if (Kind == 44) {
                    new BattleEffect(X, Y, 9);
                } else if (Kind == 48) {
                    new BattleEffect(X, Y, 7);
                } else if (Kind == 51) {
                    new BattleEffect(X, Y, 12);
                } else if (Kind == 53) {
                } else if (Kind == 60) {
                    // Kind 60 leaves behind a new Kind 55 projectile with a single-point path at
                    // the blast. Its Initialize plays its own sound and effects, and it is added
                    // to Connection.Bullets.
                    if (GameBoard.players[ownerIndex] != null) {
                        short[] pathX = new short[] {
                            (short)X
                        };
                        short[] pathY = new short[] {
                            (short)Y
                        };
                        GameplayScreen.Connection.Bullets.Attach(new Projectile(55, pathX, pathY, ownerIndex));
                    }
                } else if (GameplayScreen.Connection.Level == 0) {
                    if (Kind == 49) {
                        new BattleEffect(X, Y, 9);
                    } else {
                        new BattleEffect(X, Y, 0);
                    }
                } else {
                    if (Kind == 0) {
                        new BattleEffect(X, Y, 0);
                        new BattleEffect(X - 35, Y, 0);
                        new BattleEffect(X + 35, Y, 0);
                    } else if (Kind == 10) {
                        new BattleEffect(X, Y, 7);
                    } else if (Kind == 49) {
                        // On levels other than 0, Kind 49 adds three homing entries starting from
                        // random X positions across the current screen at Y 0 and aimed at the
                        // blast point.
                        for (int l = 0; l < 3; l++) {
                            StageController.HomingBullets.Attach(new Bounds(GameHelper.NextRandomOffset(ActorController.PositionX, GameMain.ScreenWidth + ActorController.PositionX), 0, X, Y));
                        }
                        StageController.IsHomingActive = true;
                        new BattleEffect(X, Y, 0);
                    } else if (Kind == 20 || Kind == 9) {
                        new BattleEffect(X, Y, 7);
                    } else {
                        new BattleEffect(X, Y, 0);
                        GameplayScreen.SceneTimer.SpawnTileFloatsB(X, Y, 4);
                    }
                    ActorController.EffectMode = 2;
                }
            }
            if (StageController.HasEffects) {
                GameHelper.LogDebugMessage("voi rong ");
            }
        }
        // Every kind except 15 plays the impact sound and reports a completed removal, passing the
        // last off-map position.
        if (Kind != 15) {
            AudioManager.PlayFxByOffset(AudioManager.SoundCode51, 10f);
            GameplayScreen.Connection.ProcessBulletRemoval(this, true, X, Y, lastOutX, lastOutY, ownerIndex);
        }
        // When a shot has been marked as fired, the player arrays are snapshotted once and the
        // flag is cleared.
        if (Character.HasFired) {
            GameBoard.SnapshotPlayerArrays();
            Character.HasFired = false;
        }
    }
}
