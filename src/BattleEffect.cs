/*
 * Runs short-lived battle visual effects. Each constructor registers the new instance with
 * GameplayScreen.MenuRef. UpdateCombo advances the instance's timers or frame counter and detaches
 * it once the end condition for its Kind is met, and DrawBurst paints it according to Kind. Sprite
 * sheets are loaded lazily into static Texture2 and StridedSegmentEmitter fields shared by all
 * instances, so an image must be loaded before its emitter is built. Lightning (kind 17) is
 * generated once in its constructor as lists of fixed-point points, which DrawBurst replays as
 * flickering lines.
 */
using System;

public class BattleEffect {

    /// <summary>
    /// The switches in this class match on the numeric kind values, not on these constants, so
    /// renumbering a constant changes which case handles that effect.
    /// </summary>
    public const sbyte Idle = 0;

    public const sbyte Burst = 11;

    public const sbyte Flash = 1;

    public const sbyte Blast = 2;

    public const sbyte Shockwave = 6;

    public const sbyte Orbit = 3;

    public const sbyte Follow = 4;

    public const sbyte Projectile = 5;

    public const sbyte Pulse = 7;

    public const sbyte Spark = 8;

    public const sbyte Crackle = 9;

    public const sbyte Poison = 10;

    public const sbyte Smoke = 12;

    public const sbyte Barrage = 13;

    public const sbyte Freeze = 14;

    public const sbyte Ember = 15;

    public const sbyte Beam = 16;

    public const sbyte Chain = 17;

    /// <summary>
    /// Static image caches shared by every instance; each is loaded on first need and reused until
    /// a ReleaseSpriteCache method sets it back to null.
    /// </summary>
    public static Texture2 BarrageImage;

    public static Texture2 TeleportImage;

    public static Texture2 WaterBurstImage;

    public static Texture2 RainImage;

    public static Texture2 BombImage;

    public static Texture2 ElectricImage;

    public static Texture2 PoisonImage;

    public static Texture2 FreezeImage;

    public static Texture2 FallbackImage;

    public static Texture2 KhoiImage;

    public static Texture2 EffSheetImage;

    public static Texture2 TangHinhImage;

    public static Texture2 ScratchImage;

    public static Texture2 ReserveImage;

    /// <summary>
    /// Emitters built over the cached images, with the frame width and height fixed in the
    /// constructors; each one is created only after its image has been loaded.
    /// </summary>
    public static StridedSegmentEmitter EffSprite;

    public static StridedSegmentEmitter TangHinhSprite;

    public static StridedSegmentEmitter BarrageSprite;

    public static StridedSegmentEmitter TeleportSprite;

    public static StridedSegmentEmitter WaterBurstSprite;

    public static StridedSegmentEmitter RainSprite;

    public static StridedSegmentEmitter BombSprite;

    public static StridedSegmentEmitter ElectricSprite;

    public static StridedSegmentEmitter PoisonSprite;

    public static StridedSegmentEmitter FreezeSprite;

    public static StridedSegmentEmitter FallbackSprite;

    public static StridedSegmentEmitter KhoiSprite;

    /// <summary>
    /// Emitter chosen by a constructor; kinds drawn as lines, label boxes or the smoke circle never
    /// set it.
    /// </summary>
    StridedSegmentEmitter sprite;

    int x;

    int y;

    /// <summary>
    /// Used only by kind 5, the y below which the rising label is removed, 50 pixels above its
    /// shifted start.
    /// </summary>
    int stopY;

    /// <summary>
    /// Diameter of the kind 12 circle, which grows by 60 on every draw.
    /// </summary>
    int smokeSize;

    /// <summary>
    /// Counts updates since the last frame step; frame advances once this exceeds frameDelay.
    /// </summary>
    int frameTick;

    int frame;

    public sbyte TargetIndex;

    public sbyte Variant;

    public sbyte Kind;

    /// <summary>
    /// Item shown by ItemInfo2.DrawLabelBox for kinds 4 and 5.
    /// </summary>
    short itemId;

    /// <summary>
    /// Update count for kind 16, which controls which beam lines are still drawn.
    /// </summary>
    int beamTimer;

    /// <summary>
    /// Far end of the beam lines for kind 16; for kind 17 it is the aimed point the bolt is
    /// stretched past.
    /// </summary>
    int endX;

    int endY;

    /// <summary>
    /// Kind 17 bolt end, 30 pixels beyond endX/endY along the same angle.
    /// </summary>
    int boltEndX;

    int boltEndY;

    /// <summary>
    /// Number of updates a kind 17 bolt stays attached.
    /// </summary>
    int chainDuration;

    int chainWidth;

    int chainTimer;

    /// <summary>
    /// Main bolt as IntPair2 points in pixels times 1000; each consecutive pair is drawn as one
    /// segment.
    /// </summary>
    ObjectList boltPoints;

    /// <summary>
    /// Branch points in the same scale, stored as runs, each run ended by an entry whose FirstValue
    /// is -1.
    /// </summary>
    ObjectList branchPoints;

    /// <summary>
    /// With the default of 1, frame advances every second update; 2 means every third update, and 3
    /// every fourth.
    /// </summary>
    int frameDelay = 1;

    /// <summary>
    /// Clears the cached images and emitters so the next effect of each kind reloads them;
    /// KhoiImage, KhoiSprite, ScratchImage and ReserveImage keep their values.
    /// </summary>
    public static void ReleaseSpriteCacheOne() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Builds a zigzag bolt in fixed point (pixels times 1000) from start toward target, attaching
    /// each joint to boltPoints and optional side branches to branchPoints, and uses a drift total
    /// to keep the path from straying off the base direction.
    /// </summary>
    void GenerateLightning(int startX, int startY, int targetX, int targetY, bool reachTarget) {
        int drift = 0;
        int baseAngle = 0;
        int angle = 0;
        // Example: from (0,0) to (150,0) the distance is 150, giving 10 segments plus a small
        // random count.
        int segments = Distance(startX, startY, targetX, targetY) / 15 + GameHelper.NextRandomModulo(3);
        // Random choice of whether even or odd steps turn positive, so the zigzag does not always
        // start on the same side.
        int parity = GameHelper.NextRandomModulo(2);
        baseAngle = GameHelper.ComputeAngleDegrees(targetX - startX, targetY - startY);
        int step = 20;
        for (int i = 0; i < segments; i++) {
            IntPair2 point = new IntPair2();
            // The first joint is the start itself, scaled by 1000 to match the fixed-point lists.
            if (i == 0) {
                point.FirstValue = startX * 1000;
                point.SecondValue = startY * 1000;
            } else {
                IntPair2 last = (IntPair2)boltPoints.ReadAt(i - 1);
                step = 20 + GameHelper.NextNonZeroRandomC(10);
                // When the previous joint is within 25 pixels of the target, or this is the last
                // segment, the walk ends here by returning; boltPoints then holds only the joints
                // attached before this step.
                if (((Distance(last.FirstValue / 1000, last.SecondValue / 1000, targetX, targetY) < 25) || (i == segments - 1)) && reachTarget) {
                    point.FirstValue = targetX * 1000;
                    point.SecondValue = targetY * 1000;
                    return;
                }
                angle = baseAngle;
                // If the accumulated drift exceeds 50 degrees either way, the turn goes back
                // toward the base angle; otherwise it alternates side by step parity. Example:
                // base 0, drift 0, parity 0, i=1 turns +30; i=2 turns -20, so drift becomes 10.
                angle = reachTarget ? GameHelper.AbsoluteValueD(drift) > 50 ? drift <= 0 ? angle + GameHelper.NextRandomOffset(5, 50) : angle - GameHelper.NextRandomOffset(5, 50) : i % 2 != parity ? angle + GameHelper.NextRandomOffset(5, 50) : angle - GameHelper.NextRandomOffset(5, 50) : GameHelper.AbsoluteValueD(drift) > 50 ? drift <= 0 ? angle + GameHelper.NextRandomOffset(5, 50) : angle - GameHelper.NextRandomOffset(5, 50) : i % 2 != parity ? angle + GameHelper.NextRandomOffset(10, 40) : angle - GameHelper.NextRandomOffset(10, 40);
                // Drift is computed before wrapping so it stays a signed deviation from baseAngle
                // and is not thrown off at 0/360.
                drift += angle - baseAngle;
                angle = GameHelper.WrapDegrees360(angle);
                // The constructor divides a lookup value times a length by 1000 to get pixels, so
                // adding lookup times step to coordinates already scaled by 1000 moves the joint
                // by step pixels.
                point.FirstValue = last.FirstValue + GameHelper.LookupCosineValueC(angle) * step;
                point.SecondValue = last.SecondValue + GameHelper.LookupSineValueC(angle) * step;
                // Most joints start a branch; the branch's first entry is the bolt joint itself.
                if (GameHelper.NextRandomModulo(6) < 5) {
                    branchPoints.Attach(point);
                    IntPair2 branch = new IntPair2();
                    // This copies the reference only; each new piece is a fresh IntPair2, so the
                    // bolt point itself is not changed until branch moves on.
                    branch = point;
                    int branchStep = 10;
                    int branchAngle = angle;
                    // Each branch piece is 5 plus a small random number of pixels long and turns
                    // off the bolt angle, alternating side by k and parity.
                    for (int count = GameHelper.NextRandomOffset(3, 7), k = 0; k < count; k++) {
                        branchStep = 5 + GameHelper.NextNonZeroRandomC(3);
                        branchAngle = angle;
                        branchAngle = k % 2 != parity ? branchAngle + GameHelper.NextRandomOffset(10, 40) : branchAngle - GameHelper.NextRandomOffset(10, 40);
                        branchAngle = GameHelper.WrapDegrees360(branchAngle);
                        IntPair2 next = new IntPair2();
                        next.FirstValue = branch.FirstValue + GameHelper.LookupCosineValueC(branchAngle) * branchStep;
                        next.SecondValue = branch.SecondValue + GameHelper.LookupSineValueC(branchAngle) * branchStep;
                        branchPoints.Attach(next);
                        branch = next;
                    }
                    // Marks the end of this branch; DrawBurst skips any pair that touches a -1
                    // entry, so separate branches are never joined by a line.
                    branch.FirstValue = -1;
                    branchPoints.Attach(branch);
                }
            }
            boltPoints.Attach(point);
        }
    }

    public static void ReleaseSpriteCacheTwo() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Queues every line for this frame into lineBatch and flushes it once at the end. Any
    /// exception thrown while drawing is caught and discarded, so the frame goes on.
    /// </summary>
    public void DrawBurst(UiDrawer g) {
        try {
            ObjectList lineBatch = new ObjectList();
            switch (Kind) {
                case 0:
                case 1:
                case 3:
                case 7:
                case 8:
                case 9:
                case 11:
                case 14:
                case 15:
                    // These kinds draw one frame of their sprite with the half-width and
                    // half-height flags, 12 pixels above the effect point.
                    sprite.DrawSegment(frame, x, y - 12, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    break;
                case 13:
                    // Draws nine copies of the same frame: one in the centre, four at diagonal
                    // offsets of 10 pixels and four at axis offsets of 20 pixels.
                    sprite.DrawSegment(frame, x, y - 12, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x + 10, y - 12 + 10, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x - 10, y - 12 + 10, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x + 10, y - 12 - 10, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x - 10, y - 12 - 10, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x, y - 12 + 20, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x, y - 12 - 20, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x + 20, y - 12, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    sprite.DrawSegment(frame, x - 20, y - 12, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    break;
                case 2:
                    // Kind 2 uses FlagFullHeight with a downward offset of 6, unlike the
                    // half-height anchor used by most kinds.
                    sprite.DrawSegment(frame, x, y + 6, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagFullHeight, g, false);
                    break;
                case 10:
                    sprite.DrawSegment(frame, x, y - 6, 0, 3, g, false);
                    break;
                case 5:
                    // The kind 5 label moves upward because UpdateCombo lowers y every update.
                    ItemInfo2.DrawLabelBox(g, itemId, x - 8, y);
                    break;
                case 4:
                    // The variant 4/34 sprite and label show only when the target is the player at
                    // GameplayScreen.ClickCount or on that player's team.
                    if (Variant == 4 || Variant == 34) {
                        if ((GameBoard.players[(int)TargetIndex].Team == GameBoard.players[(int)GameplayScreen.ClickCount].Team) || (TargetIndex == GameplayScreen.ClickCount)) {
                            sprite.DrawSegment(frame, x, y - 2, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                            // FrameCounter % 10 > 2 holds for 7 of every 10 frames, so the label
                            // blinks.
                            if (GameMain.FrameCounter % 10 > 2) {
                                ItemInfo2.DrawLabelBox(g, itemId, x - 8, y - 37);
                            }
                        }
                    } else if ((!GameBoard.players[(int)TargetIndex].IsInvisible) && (GameMain.FrameCounter % 10 > 2)) {
                        ItemInfo2.DrawLabelBox(g, itemId, x - 29, y - 47);
                    }
                    break;
                case 6:
                    sprite.DrawSegment(frame, x, y - 5, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, g, false);
                    break;
                case 12:
                    GameHelper.LogDebugMessage("eye smoke");
                    g.SetTintOpaque(16777215);
                    // Example: smokeSize runs 0, 60, ... 960 over 17 draws; after the 17th it
                    // reaches 1020, so the effect resets and detaches. Its lifetime therefore
                    // counts draws, not updates.
                    g.DrawSpriteFlipped(x - smokeSize / 2, y - smokeSize / 2, smokeSize, smokeSize, 0, 360);
                    smokeSize += 60;
                    if (smokeSize > 1000) {
                        x = 0;
                        smokeSize = 0;
                        GameplayScreen.MenuRef.Detach(this);
                    }
                    break;
                case 16:
                    // Beam lines drop out in stages: the top line after 35 updates, the lower line
                    // of the second colour after 30, its upper line after 25, and the bottom line
                    // after 40.
                    if (beamTimer < 40) {
                        if (beamTimer < 35) {
                            g.QueueRectCommandAlt(x, y - 1, endX, endY - 1, 16777215, ref lineBatch);
                        }
                        g.QueueRectCommandAlt(x, y + 2, endX, endY + 2, 16777215, ref lineBatch);
                    }
                    if (beamTimer < 30) {
                        if (beamTimer < 25) {
                            g.QueueRectCommandAlt(x, y, endX, endY, 16737792, ref lineBatch);
                        }
                        g.QueueRectCommandAlt(x, y + 1, endX, endY + 1, 16737792, ref lineBatch);
                    }
                    break;
                case 17:
                    // A remainder of 0, 1 or 3 out of 5 means the bolt shows on three of every
                    // five updates, which makes it flicker.
                    if (((chainTimer % 5 < 2) || (chainTimer % 5 == 3)) == true) {
                        for (int i = 1; i < boltPoints.LengthOrZero(); i++) {
                            IntPair2 prev = (IntPair2)boltPoints.ReadAt(i - 1);
                            IntPair2 cur = (IntPair2)boltPoints.ReadAt(i);
                            // Each bolt segment becomes three lines in one colour at -1, +1 and +2
                            // pixels plus a centre line in another colour, converted from fixed
                            // point by dividing by 1000.
                            g.QueueRectCommandAlt(prev.FirstValue / 1000, prev.SecondValue / 1000 - 1, cur.FirstValue / 1000, cur.SecondValue / 1000 - 1, 15791864, ref lineBatch);
                            g.QueueRectCommandAlt(prev.FirstValue / 1000, prev.SecondValue / 1000 + 1, cur.FirstValue / 1000, cur.SecondValue / 1000 + 1, 15791864, ref lineBatch);
                            g.QueueRectCommandAlt(prev.FirstValue / 1000, prev.SecondValue / 1000 + 2, cur.FirstValue / 1000, cur.SecondValue / 1000 + 2, 15791864, ref lineBatch);
                            g.QueueRectCommandAlt(prev.FirstValue / 1000, prev.SecondValue / 1000, cur.FirstValue / 1000, cur.SecondValue / 1000, 11068406, ref lineBatch);
                        }
                        for (int j = 1; j < branchPoints.LengthOrZero(); j++) {
                            IntPair2 from = (IntPair2)branchPoints.ReadAt(j - 1);
                            IntPair2 to = (IntPair2)branchPoints.ReadAt(j);
                            // -1 entries separate branch runs, so pairs touching them are not
                            // drawn.
                            if ((to.FirstValue != -1) && (from.FirstValue != -1)) {
                                g.QueueRectCommandAlt(from.FirstValue / 1000, from.SecondValue / 1000, to.FirstValue / 1000, to.SecondValue / 1000, 15791864, ref lineBatch);
                                g.QueueRectCommandAlt(from.FirstValue / 1000, from.SecondValue / 1000 + 1, to.FirstValue / 1000, to.SecondValue / 1000 + 1, 15791864, ref lineBatch);
                            }
                        }
                    }
                    break;
            }
            g.FlushLineBatchDefault(lineBatch);
        } catch (Exception e) {
        }
    }

    /// <summary>
    /// Clears the same fields as ReleaseSpriteCacheOne.
    /// </summary>
    public static void ReleaseSpriteCacheThree() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Loads the image again on every call, with no null check.
    /// </summary>
    public static void LoadScratchDongBang() {
        ScratchImage = GameMain.LoadImageAsset("/eff/dongbang.png");
    }

    /// <summary>
    /// Loads only the image for the given kind, and only while its cache is null; kinds 8 and 9
    /// share one image, and kinds not listed load nothing.
    /// </summary>
    public static void LoadKindImages(sbyte kind) {
        switch (kind) {
            case 0:
                if (KhoiImage == null) {
                    KhoiImage = GameMain.LoadImageAsset("/eff/khoi.png");
                }
                break;
            case 13:
                if (BarrageImage == null) {
                    BarrageImage = GameMain.LoadImageAsset("/eff/ex3.png");
                }
                break;
            case 1:
                if (TeleportImage == null) {
                    TeleportImage = GameMain.LoadImageAsset("/eff/teleport_eff.png");
                }
                break;
            case 2:
                if (WaterBurstImage == null) {
                    WaterBurstImage = GameMain.LoadImageAsset("/eff/waterBum.png");
                }
                break;
            case 6:
                if (RainImage == null) {
                    RainImage = GameMain.LoadImageAsset("/eff/mua.png");
                }
                break;
            case 7:
                if (BombImage == null) {
                    BombImage = GameMain.LoadImageAsset("/eff/bomnguyentu.png");
                }
                break;
            case 8:
            case 9:
                if (ElectricImage == null) {
                    ElectricImage = GameMain.LoadImageAsset("/eff/electric.png");
                }
                break;
            case 10:
                if (PoisonImage == null) {
                    PoisonImage = GameMain.LoadImageAsset("/eff/poison-attack.png");
                }
                break;
            case 14:
                if (FreezeImage == null) {
                    FreezeImage = GameMain.LoadImageAsset("/eff/freeze.png");
                }
                break;
            case 15:
                if (FallbackImage == null) {
                    FallbackImage = GameMain.LoadImageAsset("/eff/khoidoc.png");
                }
                break;
        }
    }

    /// <summary>
    /// Clears the same fields as ReleaseSpriteCacheOne.
    /// </summary>
    public static void ReleaseSpriteCacheFour() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Target-bound effects. This constructor does not call LoadKindImages, so only kind 3 or
    /// variants 4 and 34 get a sprite; the others draw label boxes.
    /// </summary>
    public BattleEffect(int x, int y, sbyte kind, sbyte targetIndex, sbyte variant, short itemId) {
        this.x = x;
        this.y = y;
        this.itemId = itemId;
        Kind = kind;
        this.Variant = variant;
        TargetIndex = targetIndex;
        if (kind == 3) {
            if (EffSheetImage == null) {
                EffSheetImage = GameMain.LoadImageAsset("/eff/Eff.png");
            }
            if (EffSprite == null) {
                EffSprite = new StridedSegmentEmitter(EffSheetImage, 40, 40);
            }
            sprite = EffSprite;
        } else if (kind == 5) {
            // Example: y=100 becomes 76 and stopY becomes 26, so the label rises 50 pixels before
            // UpdateCombo removes it.
            this.y -= 24;
            stopY = this.y - 50;
        }
        // The variant check runs after the kind check, so for kind 3 the TangHinh sheet replaces
        // the Eff sheet.
        if (variant == 4 || variant == 34) {
            if (TangHinhImage == null) {
                TangHinhImage = GameMain.LoadImageAsset("/eff/tangHinhEffect.png");
            }
            if (TangHinhSprite == null) {
                TangHinhSprite = new StridedSegmentEmitter(TangHinhImage, 24, 32);
            }
            sprite = TangHinhSprite;
        }
        GameplayScreen.MenuRef.Attach(this);
    }

    /// <summary>
    /// Advances one effect by one update and detaches it when its end condition is met. While
    /// GameScreen2.ShouldBlink is true, it returns before any timer or frame changes, so the effect
    /// pauses.
    /// </summary>
    public void UpdateCombo() {
        if (GameScreen2.ShouldBlink()) {
            return;
        }
        switch (Kind) {
            case 0:
                // Kind 0 shows frames 0 to 5; with frameDelay 1, that is two updates per frame, so
                // about 12 updates in all.
                if (frame == 6) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 11:
            case 13:
                if (frame == 5) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 8:
            case 9:
                // Set before the check and before the frame step, so it already applies on the
                // first update.
                frameDelay = 2;
                if (frame == 7) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 1:
                if (frame == 4) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 2:
                if (frame == 4) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 7:
                if (frame == 3) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                frameDelay = 3;
                break;
            case 10:
                if (frame == 3) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 3:
                // Follows the target's position every update while that player slot is filled.
                if (GameBoard.players[(int)TargetIndex] != null) {
                    x = GameBoard.players[(int)TargetIndex].PosX;
                    y = GameBoard.players[(int)TargetIndex].PosY;
                }
                if (frame == 4) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 5:
                // Tracks the target's x and rises one pixel per update; unlike kinds 3 and 4, it
                // reads the player without a null check.
                x = GameBoard.players[(int)TargetIndex].PosX;
                y--;
                if (y < stopY) {
                    GameplayScreen.MenuRef.Detach(this);
                    return;
                }
                break;
            case 4:
                if (GameBoard.players[(int)TargetIndex] != null) {
                    x = GameBoard.players[(int)TargetIndex].PosX;
                    y = GameBoard.players[(int)TargetIndex].PosY - 13;
                    // Variants 4 and 34 loop frames 0 to 3 while the target stays invisible, and
                    // end once it becomes visible.
                    if (Variant == 4 || Variant == 34) {
                        if (!GameBoard.players[(int)TargetIndex].IsInvisible) {
                            GameplayScreen.MenuRef.Detach(this);
                            return;
                        }
                        if (frame == 4) {
                            frame = 0;
                        }
                    } else if (Variant == 3 && !GameBoard.players[(int)TargetIndex].HasStatusEffect) {
                        GameplayScreen.MenuRef.Detach(this);
                        return;
                    }
                }
                break;
            case 6:
                if (frame == 2) {
                    // Kinds 6, 14 and 15 do not return after detaching, so the frame step below
                    // still runs once.
                    GameplayScreen.MenuRef.Detach(this);
                }
                break;
            case 14:
                frameDelay = 2;
                if (frame == 4) {
                    GameplayScreen.MenuRef.Detach(this);
                }
                break;
            case 15:
                frameDelay = 2;
                if (frame == 4) {
                    GameplayScreen.MenuRef.Detach(this);
                }
                break;
            case 16:
                // Detaches after the 41st counted update.
                beamTimer++;
                if (beamTimer > 40) {
                    beamTimer = 0;
                    GameplayScreen.MenuRef.Detach(this);
                }
                break;
            case 17:
                chainTimer++;
                // With chainDuration 10, the bolt is detached on the tenth update.
                if (chainTimer >= chainDuration) {
                    GameplayScreen.MenuRef.Detach(this);
                }
                break;
        }
        // frameTick counts up to frameDelay + 1 before frame increases, so the frame checks above
        // see each value for that many updates.
        frameTick++;
        if (frameTick > frameDelay) {
            frame++;
            frameTick = 0;
        }
    }

    /// <summary>
    /// Clears the same fields as ReleaseSpriteCacheOne.
    /// </summary>
    public static void ReleaseSpriteCacheFive() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Line effects between two points. Only kind 17 builds a bolt here; kind 16 needs only the
    /// endpoints.
    /// </summary>
    public BattleEffect(int x, int y, int endX, int endY, sbyte kind) {
        this.x = x;
        this.y = y;
        this.endX = endX;
        this.endY = endY;
        this.Kind = kind;
        if (kind == 17) {
            boltPoints = new ObjectList(string.Empty);
            branchPoints = new ObjectList(string.Empty);
            chainDuration = 10;
            chainWidth = 7;
            int angle = GameHelper.ComputeAngleDegrees(endX - x, endY - y);
            // Example: from (0,0) toward (40,0), the distance is 40, so length is 70 and the bolt
            // is aimed 70 pixels along that angle, reaching 30 pixels past the target.
            int length = GameHelper.AbsoluteValueD(Distance(x, y, endX, endY)) + 30;
            boltEndX = x + GameHelper.LookupCosineValueC(angle) * length / 1000;
            boltEndY = y + GameHelper.LookupSineValueC(angle) * length / 1000;
            // The bolt is generated once; DrawBurst replays the same points every frame.
            GenerateLightning(x, y, boltEndX, boltEndY, true);
        }
        GameplayScreen.MenuRef.Attach(this);
    }

    /// <summary>
    /// Truncated Euclidean distance in pixels; for example, (0,0) to (3,4) gives 5.
    /// </summary>
    int Distance(int x1, int y1, int x2, int y2) {
        return (int)Math.Sqrt((double)((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)));
    }

    /// <summary>
    /// Clears the same fields as ReleaseSpriteCacheOne.
    /// </summary>
    public static void ReleaseSpriteCacheSix() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }

    /// <summary>
    /// Sprite-only effects. The image for the kind is loaded first because each emitter is built
    /// over it, and the emitter is then cached for later instances.
    /// </summary>
    public BattleEffect(int x, int y, sbyte kind) {
        this.x = x;
        this.y = y;
        // While BackgroundScene.IsPaused is set, kinds 7, 8 and 9 are replaced by kind 0 before
        // anything is loaded.
        if (BackgroundScene.IsPaused) {
            if (((kind == 8) || (kind == 9)) || (kind == 7)) {
                kind = 0;
            }
        }
        Kind = kind;
        LoadKindImages(Kind);
        switch (kind) {
            case 0:
                if (KhoiSprite == null) {
                    KhoiSprite = new StridedSegmentEmitter(KhoiImage, 27, 27);
                }
                sprite = KhoiSprite;
                break;
            case 13:
                if (BarrageSprite == null) {
                    BarrageSprite = new StridedSegmentEmitter(BarrageImage, 59, 64);
                }
                sprite = BarrageSprite;
                break;
            case 1:
                if (TeleportSprite == null) {
                    TeleportSprite = new StridedSegmentEmitter(TeleportImage, 32, 32);
                }
                sprite = TeleportSprite;
                break;
            case 2:
                if (WaterBurstSprite == null) {
                    WaterBurstSprite = new StridedSegmentEmitter(WaterBurstImage, 32, 48);
                }
                sprite = WaterBurstSprite;
                break;
            case 6:
                if (RainSprite == null) {
                    RainSprite = new StridedSegmentEmitter(RainImage, 13, 7);
                }
                sprite = RainSprite;
                break;
            case 7:
                if (BombSprite == null) {
                    BombSprite = new StridedSegmentEmitter(BombImage, 48, 62);
                }
                sprite = BombSprite;
                break;
            case 8:
            case 9:
                if (ElectricSprite == null) {
                    ElectricSprite = new StridedSegmentEmitter(ElectricImage, 59, 64);
                }
                sprite = ElectricSprite;
                break;
            case 10:
                if (PoisonSprite == null) {
                    PoisonSprite = new StridedSegmentEmitter(PoisonImage, 12, 12);
                }
                sprite = PoisonSprite;
                break;
            case 14:
                if (FreezeSprite == null) {
                    FreezeSprite = new StridedSegmentEmitter(FreezeImage, 40, 40);
                }
                sprite = FreezeSprite;
                break;
            case 15:
                if (FallbackSprite == null) {
                    FallbackSprite = new StridedSegmentEmitter(FallbackImage, 32, 32);
                }
                sprite = FallbackSprite;
                break;
        }
        GameplayScreen.MenuRef.Attach(this);
    }

    /// <summary>
    /// Clears the same fields as ReleaseSpriteCacheOne.
    /// </summary>
    public static void ReleaseSpriteCacheSeven() {
        BarrageImage = null;
        TeleportImage = null;
        WaterBurstImage = null;
        RainImage = null;
        BombImage = null;
        ElectricImage = null;
        PoisonImage = null;
        FreezeImage = null;
        FallbackImage = null;
        EffSheetImage = null;
        TangHinhImage = null;
        EffSprite = null;
        TangHinhSprite = null;
        BarrageSprite = null;
        TeleportSprite = null;
        WaterBurstSprite = null;
        RainSprite = null;
        BombSprite = null;
        ElectricSprite = null;
        PoisonSprite = null;
        FreezeSprite = null;
        FallbackSprite = null;
    }
}
