/*
 * Holds one animated battle element's state, plus two kinds of methods that share it. The Tick
 * methods advance counters and, once a threshold is passed, rewrite the IsActive, IsFlipped and
 * IsReady flags and build a BattleEffect. The DrawFrame methods render either SheetName text,
 * label boxes and CurrentSprite, or a side-to-side jittering BossEnemy.PrimaryLabel. Each draw
 * stores its x and y in posX and posY, and ticks place effects relative to those, so a draw should
 * precede a tick for the effect to sit where the element was last shown. Because ticks set
 * IsFlipped, a firing tick changes which drawing path the next DrawFrame call takes.
 */
using UnityEngine;
/// <summary>
/// Only the offset table and the last drawn position are private, so callers drive behaviour by
/// setting Mode, IsActive, IsReady and CurrentSprite directly between calls.
/// </summary>
public class AnimatedSprite {
    public int Slot;
    public string SheetName;
    /// <summary>
    /// This class never assigns CurrentSprite; it only tests it for null. The Mode-matching branch
    /// of every tick needs it non-null to fire, and every sprite block in the draw methods is
    /// skipped while it is null.
    /// </summary>
    public Texture2 CurrentSprite;
    public int Speed;
    /// <summary>
    /// Each tick compares Mode against one fixed value to pick its branch, and each draw method
    /// tests it against up to three fixed values; a flipped draw whose Mode matches none of its
    /// tests renders nothing.
    /// </summary>
    public int Mode;
    public int Variant;
    /// <summary>
    /// Starts at 0 and is raised by one only in ticks that contain Elapsed++, so ticks without that
    /// line compare thresholds against a count produced by other ticks.
    /// </summary>
    public int Elapsed;
    /// <summary>
    /// Every tick returns at once while this is false, so a tick that clears it silences all ticks
    /// until outside code sets it true again.
    /// </summary>
    public bool IsActive;
    /// <summary>
    /// Both branches of every tick require this. A tick that clears it fires once; a tick that
    /// leaves it true fires again on each later call once its threshold is passed.
    /// </summary>
    public bool IsReady;
    /// <summary>
    /// True selects the text, label-box and sprite blocks chosen by Mode; false selects the single
    /// PrimaryLabel draw shifted by frameOffsets[FrameIndex].
    /// </summary>
    public bool IsFlipped;
    /// <summary>
    /// Passed unchanged as the first argument to ItemInfo2.DrawLabelBox in every label-box block;
    /// it stays -1 unless outside code assigns it.
    /// </summary>
    public int ShadowIndex = -1;
    /// <summary>
    /// Indexes frameOffsets on the unflipped draw path, so it must lie in 0..9 when a draw runs;
    /// being public, any other value makes that access throw IndexOutOfRangeException.
    /// </summary>
    public int FrameIndex = GameHelper.NextRandomOffset(0, 5);
    /// <summary>
    /// Ten x offsets for the unflipped path: six alternating -2 and 2 make a shake 4 units wide,
    /// then four zeros hold still. Its Length, 10, is the value at which ticks wrap FrameIndex.
    /// </summary>
    private int[] frameOffsets = new int[] { -2, 2, -2, 2, -2, 2, 0, 0, 0, 0 };
    /// <summary>
    /// posX and posY hold the x and y of the most recent DrawFrame call. Both start at 0, so an
    /// effect built before any draw uses 0 as its base.
    /// </summary>
    private int posX;
    private int posY;

    /// <summary>
    /// Advances Elapsed but not FrameIndex. Any Mode but 2 fires past 28, and Mode 2 with a sprite
    /// fires past 23. Both branches keep IsActive and IsReady true, so firing repeats: with Mode 0
    /// and IsReady set, the calls taking Elapsed to 29, 30 and 31 each build an effect.
    /// </summary>
    public void TickForwardMode2() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 2) {
            if (Elapsed > 28 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = true;
                // The effect goes at posX, posY + 7 from the last draw; the constructed object is
                // not kept by this class.
                new BattleEffect(posX, posY + 7, 0);
            }
        } else if (Elapsed > 23 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 1, 1);
        }
    }
    /// <summary>
    /// For Mode 0, with Elapsed starting at 0 the -68 test already holds, so the first ready call
    /// with a sprite fires, sets IsFlipped and clears IsReady, which blocks repeats. Any other Mode
    /// waits until Elapsed reaches 105, then clears IsActive, which stops every tick.
    /// </summary>
    public void TickBackwardMode0() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 0) {
            if (Elapsed > 104 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = true;
                new BattleEffect(posX, posY + 7, 0);
            }
        } else if (Elapsed > -68 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 3, 0);
        }
    }
    /// <summary>
    /// Records x and y for later effects, then branches on IsFlipped. Flipped: Mode 0 draws plain
    /// text, Mode 7 a label box 8 above plus thick text, and Mode 6 with a sprite a boxed sprite
    /// plus thick text. Unflipped: PrimaryLabel boxed, with the frame offset added to x.
    /// </summary>
    public void DrawFrameLeft(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 3);
            }
            if (Mode == 7) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 8);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 3, y + 8, 3);
            }
            // The null test keeps the sprite draw from receiving a missing texture; without a
            // sprite, Mode 6 draws nothing here.
            if (Mode == 6 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 0, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 6, y + 1, 8);
            }
        } else {
            // Trace: FrameIndex 1 draws at x + 2, FrameIndex 0 at x - 2, and FrameIndex 6 to 9 at
            // x.
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 4, true);
        }
    }
    /// <summary>
    /// Advances FrameIndex and leaves Elapsed alone, so its thresholds test counts made elsewhere.
    /// Both branches clear IsActive and set IsFlipped, so at most one effect comes from it before
    /// all ticks stop and draws move to the flipped path.
    /// </summary>
    public void TickReverseMode8() {
        if (!IsActive) {
            return;
        }
        FrameIndex++;
        // Trace: FrameIndex 9 becomes 10, equals frameOffsets.Length and is reset to 0, so a
        // following draw never reads past the last entry.
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 8) {
            if (Elapsed > -45 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 3, 1);
            }
        } else if (Elapsed > -98 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 1, 0);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 share the plain-text block, Mode 3 adds a label box at (x - 8, y - 3)
    /// with a shadow layer, and Mode 2 with a sprite draws it boxed with thick text. Unflipped uses
    /// the rotated PrimaryLabel draw.
    /// </summary>
    public void DrawFrameRight(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 6);
            }
            if (Mode == 3) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 8, y - 3);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 8, y + 3, 3);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 7, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y + 7, 6);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 2, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 plain text, Mode 6 a label box with a shadow layer, Mode 2 with a sprite a
    /// rotated sprite with a shadow layer. Unflipped: PrimaryLabel through DrawSpriteWithFlags.
    /// </summary>
    public void DrawFrameUp(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 3);
            }
            if (Mode == 6) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 7, y - 4);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 7, y + 8, 4);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 8, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 8, y + 4, 6);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 1, false);
        }
    }
    /// <summary>
    /// Counts Elapsed. Other Modes fire once it passes 45, stay active and clear IsFlipped; Mode 3
    /// with a sprite fires on the first ready call and clears IsActive. Both clear IsReady, so each
    /// yields one effect until IsReady is set again.
    /// </summary>
    public void TickForwardMode3() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 3) {
            if (Elapsed > 45 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = false;
                new BattleEffect(posX, posY, 0);
            }
        } else if (Elapsed > -117 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 4, 1);
        }
    }
    /// <summary>
    /// The first and third tests both accept Mode 0, so a flipped Mode 0 with a sprite writes
    /// SheetName twice, as plain text at (x, y) and thick text at (x + 7, y), with the rotated
    /// sprite between. Mode 8 draws a label box and text.
    /// </summary>
    public void DrawFrameDown(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 6);
            }
            if (Mode == 8) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 4, y - 8);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 4, y + 8, 6);
            }
            if (Mode == 0 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 4, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 7, y, 4);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 8, false);
        }
    }
    /// <summary>
    /// Changes neither counter, so its result depends only on Elapsed as left by other ticks. Both
    /// branches keep IsActive and IsReady true, so past 121 (or past 86 for Mode 7 with a sprite)
    /// every call builds an effect; only the Mode 7 path sets IsFlipped.
    /// </summary>
    public void TickHoldMode7() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 7) {
            if (Elapsed > 121 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 1, 1);
            }
        } else if (Elapsed > 86 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 2, 1);
        }
    }
    /// <summary>
    /// Counts Elapsed. Other Modes fire once it passes 53 and set IsFlipped; Mode 7 with a sprite
    /// fires on the first ready call and clears IsFlipped. Both clear IsActive, so one firing ends
    /// ticking, while IsReady stays true for whoever reactivates it.
    /// </summary>
    public void TickSwitchMode7() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 7) {
            if (Elapsed > 53 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = true;
                new BattleEffect(posX, posY + 1, 1);
            }
        } else if (Elapsed > -125 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 5, 0);
        }
    }
    /// <summary>
    /// Mode 0 passes the first two tests and Mode 1 the first and third, so each draws a shadow
    /// layer plus one more layer; Mode 1 with a null sprite gets only the shadow layer.
    /// </summary>
    public void DrawFrameSpin(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 6);
            }
            if (Mode == 0) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 4);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 6, y + 6, 3);
            }
            if (Mode == 1 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 0, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 8, y + 2, 3);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 1, false);
        }
    }
    /// <summary>
    /// Counts Elapsed. Other Modes fire at Elapsed 37 and set IsFlipped; Mode 1 with a sprite fires
    /// at 93 and clears it. Both clear IsActive, and both effects sit exactly at posX, posY,
    /// differing only in their last argument.
    /// </summary>
    public void TickMode1Branch() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 1) {
            if (Elapsed > 36 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = true;
                new BattleEffect(posX, posY, 0);
            }
        } else if (Elapsed > 92 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY, 1);
        }
    }
    /// <summary>
    /// Advances both counters. Other Modes pass the -39 test from Elapsed 1 on, so the first ready
    /// call fires and clears IsReady. Mode 4 with a sprite waits for Elapsed 15 and keeps IsReady,
    /// so it fires on every later call.
    /// </summary>
    public void TickMode4Frame() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        // Resetting to 1 rather than 0 skips entry 0 from then on, so a cycle runs 1..9: nine
        // steps with offsets 2, -2, 2, -2, 2, 0, 0, 0, 0.
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 4) {
            if (Elapsed > -39 && IsReady) {
                IsActive = true;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 4, 1);
            }
        } else if (Elapsed > 14 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY, 0);
        }
    }
    /// <summary>
    /// Advances both counters, wrapping to 0. Other Modes fire after Elapsed passes 39 and clear
    /// IsFlipped; Mode 5 with a sprite fires on the first ready call and sets IsFlipped. Both clear
    /// IsActive, so only one effect results.
    /// </summary>
    public void TickMode5Frame() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 5) {
            if (Elapsed > 39 && IsReady) {
                IsActive = false;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 5, 0);
            }
        } else if (Elapsed > -59 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY, 0);
        }
    }
    /// <summary>
    /// Advances both counters, wrapping to 0, and both branches keep IsActive and clear IsFlipped.
    /// The non-8 path fires once at Elapsed 48 and clears IsReady; Mode 8 with a sprite keeps
    /// IsReady and fires on every call from Elapsed 87 on.
    /// </summary>
    public void TickMode8Frame() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 8) {
            if (Elapsed > 47 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = false;
                new BattleEffect(posX, posY, 1);
            }
        } else if (Elapsed > 86 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 4, 1);
        }
    }
    /// <summary>
    /// Mode 1 runs the thick-text block and, with a sprite, the boxed sprite and plain-text block
    /// as well; Mode 0 gets thick text only, and Mode 4 a label box with a shadow layer.
    /// </summary>
    public void DrawFrameWave(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 7);
            }
            if (Mode == 4) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 7, y - 3);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 5, y, 7);
            }
            if (Mode == 1 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 4, true);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 1, y + 5, 2);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, false);
        }
    }
    /// <summary>
    /// The three Mode tests are disjoint, so at most one block runs: Modes 0 and 1 thick text, Mode
    /// 2 a label box with a shadow layer at (x, y), Mode 6 with a sprite a rotated sprite with
    /// thick text.
    /// </summary>
    public void DrawFrameBlink(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 3);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 2, y - 6);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 7);
            }
            if (Mode == 6 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 8, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 6, y, 2);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 2, false);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 a shadow layer, Mode 2 a label box at (x - 7, y - 8) with text, Mode
    /// 4 with a sprite a rotated sprite with text. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameJump(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 4);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 7, y - 8);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 6, y + 7, 8);
            }
            if (Mode == 4 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 7, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 2, y + 6, 0);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 2, false);
        }
    }
    /// <summary>
    /// Disjoint tests: Modes 0 and 1 a shadow layer, Mode 3 a label box with text at (x, y), Mode 8
    /// with a sprite a boxed sprite with a shadow layer; Modes 2 and 4 to 7 draw nothing when
    /// flipped.
    /// </summary>
    public void DrawFrameFall(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 5);
            }
            if (Mode == 3) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 6, y - 7);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 0);
            }
            if (Mode == 8 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 6, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 4, y, 2);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, false);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 plain text, Mode 5 a label box with text, Mode 2 with a sprite a flagged
    /// sprite with a shadow layer. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameLand(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 8);
            }
            if (Mode == 5) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 4, y - 3);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 1, y + 3, 5);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 8, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 1, y + 5, 4);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, false);
        }
    }
    /// <summary>
    /// Mode 0 passes the first and third tests, so with a sprite it writes thick text at (x, y)
    /// twice, with different last arguments, around the flagged sprite. Mode 1 gets only the first
    /// block, and Mode 7 a label box with text.
    /// </summary>
    public void DrawFrameSlide(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 7);
            }
            if (Mode == 7) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 4);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 5, y + 4, 0);
            }
            if (Mode == 0 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 7, false);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 1);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 7, false);
        }
    }
    /// <summary>
    /// Counts Elapsed. Other Modes fire on the first ready call, clear IsActive and IsReady and set
    /// IsFlipped. Mode 0 with a sprite waits for Elapsed 115, stays active, sets IsFlipped and
    /// clears IsReady. Each path fires at most once per readiness.
    /// </summary>
    public void TickMode0Alt() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 0) {
            if (Elapsed > -62 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 5, 1);
            }
        } else if (Elapsed > 114 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 1, 0);
        }
    }
    /// <summary>
    /// Counts Elapsed and wraps FrameIndex to 1. Other Modes fire on the first ready call and clear
    /// all three flags, leaving the element idle on the unflipped path. Mode 2 with a sprite waits
    /// for Elapsed 65, stays active and clears IsReady.
    /// </summary>
    public void TickMode2Alt() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 2) {
            if (Elapsed > -80 && IsReady) {
                IsActive = false;
                IsFlipped = false;
                IsReady = false;
                new BattleEffect(posX, posY + 6, 0);
            }
        } else if (Elapsed > 64 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = false;
            new BattleEffect(posX, posY + 3, 1);
        }
    }
    /// <summary>
    /// The Mode 3 and Mode 2 blocks end with the same text call at (x + 8, y + 6) and differ only
    /// in what precedes it, a label box or the sprite.
    /// </summary>
    public void DrawFrameRoll(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 3);
            }
            if (Mode == 3) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 8, y - 8);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 8, y + 6, 3);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 3, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 8, y + 6, 3);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, false);
        }
    }
    /// <summary>
    /// Advances both counters, wrapping to 1. The non-6 path fires from Elapsed 18 on and keeps
    /// every flag true, so it refires each call. Mode 6 with a sprite waits for Elapsed 87 and
    /// clears IsReady, firing once; both set IsFlipped.
    /// </summary>
    public void TickMode6Frame() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 6) {
            if (Elapsed > 17 && IsReady) {
                IsActive = true;
                IsFlipped = true;
                IsReady = true;
                new BattleEffect(posX, posY, 0);
            }
        } else if (Elapsed > 86 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 7, 1);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 1 a label box at (x - 4, y) with text, Mode 3 with a sprite
    /// a rotated sprite with thick text. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameBounce(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 1);
            }
            if (Mode == 1) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 4, y);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 7, y + 1, 8);
            }
            if (Mode == 3 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 3, false);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 8, y + 8, 5);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 0, false);
        }
    }
    /// <summary>
    /// Advances FrameIndex only. Both thresholds are negative, so with Elapsed at 0 or above the
    /// first ready call fires. Both keep IsActive and IsReady, so each later call fires again; only
    /// Mode 7 with a sprite sets IsFlipped.
    /// </summary>
    public void TickMode7Alt() {
        if (!IsActive) {
            return;
        }
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 7) {
            if (Elapsed > -85 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 5, 1);
            }
        } else if (Elapsed > -96 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 6, 1);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 a shadow layer, Mode 7 a label box with thick text, Mode 5 with a
    /// sprite a boxed sprite with text. Unflipped: rotated PrimaryLabel.
    /// </summary>
    public void DrawFrameSpark(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 8);
            }
            if (Mode == 7) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 7, y - 2);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y + 6, 2);
            }
            if (Mode == 5 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 0, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 6, y, 5);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 5, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 a shadow layer, Mode 3 a label box with thick text, Mode 8 with a sprite a
    /// rotated sprite with text. Unflipped: PrimaryLabel through DrawSpriteWithFlags.
    /// </summary>
    public void DrawFrameGlow(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 6);
            }
            if (Mode == 3) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 8, y - 6);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 1, y + 1, 7);
            }
            if (Mode == 8 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 7, true);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 4, y + 2, 0);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 7, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 2 a label box at (x - 1, y - 8) with text, Mode 8 with a
    /// sprite a rotated sprite with a shadow layer. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameShake(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 4);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 1, y - 8);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 2, y + 3, 4);
            }
            if (Mode == 8 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 0, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y + 4, 8);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 1, false);
        }
    }
    /// <summary>
    /// Changes neither counter. Other Modes fire when Elapsed exceeds -101, clear IsActive and
    /// IsFlipped and keep IsReady. Mode 3 with a sprite needs Elapsed above 102, keeps all flags
    /// true and so fires on every call past that point.
    /// </summary>
    public void TickMode3Alt() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 3) {
            if (Elapsed > -101 && IsReady) {
                IsActive = false;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 3, 0);
            }
        } else if (Elapsed > 102 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 8, 1);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 plain text, Mode 5 a label box at (x - 6, y) with a shadow layer, Mode 4
    /// with a sprite a boxed sprite with text. Unflipped: rotated PrimaryLabel.
    /// </summary>
    public void DrawFrameTurn(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 5);
            }
            if (Mode == 5) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 6, y);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 3, y, 6);
            }
            if (Mode == 4 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 4, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 5, y + 2, 8);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 2, true);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 plain text; Mode 8 (label box) and Mode 3 with a sprite (boxed
    /// sprite) both finish with the same text call at (x + 3, y + 2).
    /// </summary>
    public void DrawFrameHop(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 0);
            }
            if (Mode == 8) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 5, y - 6);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 3, y + 2, 1);
            }
            if (Mode == 3 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 3, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 3, y + 2, 1);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 4, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 6 a label box at (x, y - 5) with a shadow layer, Mode 2
    /// with a sprite a rotated sprite with text. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameDrift(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 1);
            }
            if (Mode == 6) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 5);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y + 4, 1);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 6, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 8, y + 1, 7);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 7, false);
        }
    }
    /// <summary>
    /// Changes neither counter. Other Modes fire once Elapsed exceeds 60 and keep IsActive and
    /// IsReady, so they refire; Mode 7 with a sprite fires on the first ready call and clears all
    /// three flags.
    /// </summary>
    public void TickMode7Late() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 7) {
            if (Elapsed > 60 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 7, 0);
            }
        } else if (Elapsed > -124 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = false;
            IsReady = false;
            new BattleEffect(posX, posY + 3, 0);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 2 a label box with thick text, Mode 1 with a sprite a
    /// rotated sprite with a shadow layer. Unflipped: flagged PrimaryLabel.
    /// </summary>
    public void DrawFramePulse(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 4);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 5, y - 5);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 6, y + 7, 0);
            }
            if (Mode == 1 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 0, false);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 8, y, 2);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 7, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 6 a label box with a shadow layer, Mode 5 with a sprite a
    /// rotated sprite with text. Unflipped: rotated PrimaryLabel.
    /// </summary>
    public void DrawFrameSway(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 4);
            }
            if (Mode == 6) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 6, y - 1);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 7, y + 5, 0);
            }
            if (Mode == 5 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 3, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 3, y + 5, 6);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 0, true);
        }
    }
    /// <summary>
    /// Advances FrameIndex, wrapping 10 to 1. Both branches have negative thresholds and set the
    /// same flags: IsActive and IsReady false, IsFlipped true. They differ only in the effect's
    /// offset, posY + 3 for other Modes and posY + 4 for Mode 1 with a sprite.
    /// </summary>
    public void TickMode1Late() {
        if (!IsActive) {
            return;
        }
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 1) {
            if (Elapsed > -49 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 3, 0);
            }
        } else if (Elapsed > -97 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 4, 0);
        }
    }
    /// <summary>
    /// Changes neither counter. Other Modes need Elapsed above 122, then clear IsActive and IsReady
    /// and set IsFlipped. Mode 4 with a sprite needs only 39, clears IsFlipped and keeps the rest,
    /// so it refires each call.
    /// </summary>
    public void TickMode4Late() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 4) {
            if (Elapsed > 122 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 1, 1);
            }
        } else if (Elapsed > 38 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 7, 0);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 plain text, Mode 2 a label box at (x, y - 7) with text, Mode 5 with a sprite
    /// a boxed sprite with a shadow layer. Unflipped: flagged PrimaryLabel.
    /// </summary>
    public void DrawFrameTilt(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 6);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 7);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 1, y + 1, 0);
            }
            if (Mode == 5 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 3, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 3, y + 6, 4);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 5, true);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 plain text, Mode 8 a label box with text, Mode 3 with a sprite a
    /// boxed sprite with a shadow layer. Unflipped: flagged PrimaryLabel.
    /// </summary>
    public void DrawFrameFlip(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 7);
            }
            if (Mode == 8) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 7);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 4, y + 3, 7);
            }
            if (Mode == 3 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 6, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 2, y + 5, 8);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 5, true);
        }
    }
    /// <summary>
    /// Advances both counters, wrapping to 0. Both branches test Elapsed &gt; 15 and set the same
    /// flags and effect, so Mode 2 differs only in also requiring a sprite. From Elapsed 0, the
    /// sixteenth call is the first that can fire.
    /// </summary>
    public void TickMode2Late() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 2) {
            if (Elapsed > 15 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY + 6, 1);
            }
        } else if (Elapsed > 15 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 6, 1);
        }
    }
    /// <summary>
    /// Advances FrameIndex only, and both thresholds are negative. Other Modes stay active, set
    /// IsFlipped and clear IsReady; Mode 5 with a sprite clears all three flags. Both clear
    /// IsReady, so each fires once per readiness.
    /// </summary>
    public void TickMode5Late() {
        if (!IsActive) {
            return;
        }
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 5) {
            if (Elapsed > -31 && IsReady) {
                IsActive = true;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY, 0);
            }
        } else if (Elapsed > -12 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = false;
            IsReady = false;
            new BattleEffect(posX, posY + 6, 0);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 thick text, Mode 5 a label box with text, Mode 6 with a sprite a
    /// rotated sprite with text at (x, y). Unflipped: flagged PrimaryLabel.
    /// </summary>
    public void DrawFrameStretch(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 1);
            }
            if (Mode == 5) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 4, y - 6);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 4, y + 6, 3);
            }
            if (Mode == 6 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 1, false);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 5);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 0, true);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 a shadow layer, Mode 1 a label box at (x - 6, y - 6) with a shadow layer,
    /// Mode 2 with a sprite a flagged sprite with text. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameShrink(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 5);
            }
            if (Mode == 1) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 6, y - 6);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 6, y + 3, 7);
            }
            if (Mode == 2 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 1, true);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 3, y + 7, 4);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 1, false);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 a shadow layer, Mode 3 a label box with text, Mode 8 with a sprite a
    /// boxed sprite with thick text. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameWobble(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 3);
            }
            if (Mode == 3) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x, y - 6);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 6, y + 2, 8);
            }
            if (Mode == 8 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 1, false);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 2, y + 8, 7);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 1, true);
        }
    }
    /// <summary>
    /// Changes neither counter. Other Modes fire when Elapsed exceeds -35, clear IsActive and
    /// IsFlipped and keep IsReady. Mode 0 with a sprite waits for Elapsed above 63, stays active,
    /// and clears IsReady and IsFlipped.
    /// </summary>
    public void TickMode0Late() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 0) {
            if (Elapsed > -35 && IsReady) {
                IsActive = false;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 7, 0);
            }
        } else if (Elapsed > 63 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = false;
            new BattleEffect(posX, posY + 4, 1);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 a shadow layer, Mode 2 a label box with text, Mode 8 with a sprite a
    /// boxed sprite with a shadow layer. Unflipped: boxed PrimaryLabel.
    /// </summary>
    public void DrawFrameFlash(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 8);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 1, y - 3);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 8, y + 5, 5);
            }
            if (Mode == 8 && CurrentSprite != null) {
                drawer.DrawSpriteInBox(CurrentSprite, x, y, 5, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 8, y + 2, 8);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, true);
        }
    }
    /// <summary>
    /// Mode 5 passes both later tests, so with a sprite it draws a label box, thick text, a rotated
    /// sprite and a shadow layer in that order; without a sprite, only the first two. Mode 0 draws
    /// a shadow layer.
    /// </summary>
    public void DrawFrameFade(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 6);
            }
            if (Mode == 5) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 7, y - 4);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x + 3, y + 5, 2);
            }
            if (Mode == 5 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 8, true);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 5, y + 2, 4);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 3, false);
        }
    }
    /// <summary>
    /// Mode 0 passes the first and third tests, so with a sprite it draws thick text at (x, y), a
    /// rotated sprite, and thick text again at (x, y + 7). Mode 2 draws a label box with text.
    /// </summary>
    public void DrawFrameTwirl(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 4);
            }
            if (Mode == 2) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 6, y - 4);
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x + 6, y + 6, 1);
            }
            if (Mode == 0 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 3, true);
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y + 7, 2);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 6, false);
        }
    }
    /// <summary>
    /// Counts Elapsed and wraps FrameIndex to 1. Other Modes fire once at Elapsed 80, set IsFlipped
    /// and clear IsReady. Mode 7 with a sprite fires from the first ready call, clears IsFlipped
    /// and keeps IsActive and IsReady, so it fires every call.
    /// </summary>
    public void TickMode7Third() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 7) {
            if (Elapsed > 79 && IsReady) {
                IsActive = true;
                IsFlipped = true;
                IsReady = false;
                new BattleEffect(posX, posY, 1);
            }
        } else if (Elapsed > -114 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 2, 1);
        }
    }
    /// <summary>
    /// Flipped: Mode 0 thick text, Mode 1 a label box at (x - 8, y - 1) with a shadow layer, Mode 4
    /// with a sprite a flagged sprite with a shadow layer. Unflipped: flagged PrimaryLabel.
    /// </summary>
    public void DrawFrameBlur(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawThickText(drawer, SheetName, x, y, 4);
            }
            if (Mode == 1) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 8, y - 1);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 6, y + 6, 4);
            }
            if (Mode == 4 && CurrentSprite != null) {
                drawer.DrawSpriteWithFlags(CurrentSprite, x, y, 8, false);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 4, y + 2, 4);
            }
        } else {
            drawer.DrawSpriteWithFlags(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 5, false);
        }
    }
    /// <summary>
    /// Changes neither counter. Other Modes fire when Elapsed exceeds -102, stay active and clear
    /// IsReady and IsFlipped. Mode 8 with a sprite needs Elapsed above 102, then clears IsActive
    /// and sets IsFlipped.
    /// </summary>
    public void TickMode8Late() {
        if (!IsActive) {
            return;
        }
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 8) {
            if (Elapsed > -102 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = false;
                new BattleEffect(posX, posY + 4, 0);
            }
        } else if (Elapsed > 102 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 8, 1);
        }
    }
    /// <summary>
    /// Mode 0 passes the first and third tests, so with a sprite it draws plain text, a rotated
    /// sprite and a shadow layer at (x + 2, y + 6). Mode 8 draws a label box with a shadow layer.
    /// </summary>
    public void DrawFrameRipple(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0) {
                TextStyle.PaletteStyle3.DrawText(drawer, SheetName, x, y, 2);
            }
            if (Mode == 8) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 1, y - 6);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 6, y + 3, 7);
            }
            if (Mode == 0 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 3, false);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 2, y + 6, 8);
            }
        } else {
            drawer.DrawSpriteRotatedAlt(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 2, false);
        }
    }
    /// <summary>
    /// Advances both counters, wrapping to 1. Both branches keep IsActive and IsReady and clear
    /// IsFlipped, so once the test holds (Elapsed above -12, or above -69 for Mode 7 with a sprite)
    /// every call builds an effect.
    /// </summary>
    public void TickMode7Fourth() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 7) {
            if (Elapsed > -12 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 2, 0);
            }
        } else if (Elapsed > -69 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = false;
            IsReady = true;
            new BattleEffect(posX, posY + 6, 0);
        }
    }
    /// <summary>
    /// Counts Elapsed. Both thresholds are negative, so the first ready call fires. Both keep
    /// IsActive and clear IsReady, so only one effect follows; other Modes clear IsFlipped, while
    /// Mode 4 with a sprite sets it.
    /// </summary>
    public void TickMode4Fourth() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 4) {
            if (Elapsed > -113 && IsReady) {
                IsActive = true;
                IsFlipped = false;
                IsReady = false;
                new BattleEffect(posX, posY + 1, 1);
            }
        } else if (Elapsed > -104 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = false;
            new BattleEffect(posX, posY + 7, 0);
        }
    }
    /// <summary>
    /// Flipped: Modes 0 and 1 a shadow layer, Mode 7 a label box at (x - 2, y - 2) with a shadow
    /// layer, Mode 5 with a sprite a rotated sprite with a shadow layer. Unflipped: boxed
    /// PrimaryLabel.
    /// </summary>
    public void DrawFrameSquash(UiDrawer drawer, int x, int y) {
        posX = x;
        posY = y;
        if (IsFlipped) {
            if (Mode == 0 || Mode == 1) {
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x, y, 6);
            }
            if (Mode == 7) {
                ItemInfo2.DrawLabelBox(drawer, ShadowIndex, x - 2, y - 2);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 5, y + 7, 5);
            }
            if (Mode == 5 && CurrentSprite != null) {
                drawer.DrawSpriteRotatedAlt(CurrentSprite, x, y, 1, false);
                TextStyle.PaletteStyle3.DrawShadowLayer(drawer, SheetName, x + 3, y + 5, 0);
            }
        } else {
            drawer.DrawSpriteInBox(BossEnemy.PrimaryLabel, x + frameOffsets[FrameIndex], y, 8, true);
        }
    }
    /// <summary>
    /// Advances FrameIndex only, wrapping 10 to 1. Both branches clear IsActive, set IsFlipped and
    /// keep IsReady. Other Modes need Elapsed above 88 and Mode 2 with a sprite above 117, counts
    /// that only other ticks can raise.
    /// </summary>
    public void TickMode2Fourth() {
        if (!IsActive) {
            return;
        }
        FrameIndex++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 1;
        }
        if (Mode != 2) {
            if (Elapsed > 88 && IsReady) {
                IsActive = false;
                IsFlipped = true;
                IsReady = true;
                new BattleEffect(posX, posY + 1, 1);
            }
        } else if (Elapsed > 117 && CurrentSprite != null && IsReady) {
            IsActive = false;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 7, 0);
        }
    }
    /// <summary>
    /// Counts Elapsed, wrapping FrameIndex to 0. Other Modes fire once at Elapsed 109 and clear
    /// IsActive and IsFlipped. Mode 6 with a sprite fires from Elapsed 37 on with every flag kept
    /// true, so it builds an effect on each later call.
    /// </summary>
    public void TickMode6Late() {
        if (!IsActive) {
            return;
        }
        Elapsed++;
        if (FrameIndex == frameOffsets.Length) {
            FrameIndex = 0;
        }
        if (Mode != 6) {
            if (Elapsed > 108 && IsReady) {
                IsActive = false;
                IsFlipped = false;
                IsReady = true;
                new BattleEffect(posX, posY + 5, 1);
            }
        } else if (Elapsed > 36 && CurrentSprite != null && IsReady) {
            IsActive = true;
            IsFlipped = true;
            IsReady = true;
            new BattleEffect(posX, posY + 4, 1);
        }
    }
}
