/*
 * Draws a character's layered body sprites, the banner, signboard and target-cursor widgets,
 * speech bubbles and scrolling text, and also handles pose tests, hurt and hit-stun state changes,
 * shot sending and a clear-path test. DrawCharacter opens a pivot rotation and then reads the
 * FrameTable row for the current AnimFrame to place each body layer drawn from
 * GameMain.SpriteGroups. Its X offsets are added when facing is 0 and subtracted otherwise.
 * DrawBanner, DrawSignboard and DrawTargetCursor share the static AnimationTick and BobPhase, so
 * each call to any of them advances the same counter.
 */
using System;

public partial class Character
{
    /// <summary>
    /// Reports whether AnimFrame appears in FallFrames, LandFrames or AirPoses, checked in that
    /// order with the first match returning true; if all three arrays are empty, or none holds the
    /// frame, the result is false.
    /// </summary>
    public bool IsInPose()
    {
        {
            int a = 0;
            while (a < FallFrames.Length)
            {
                if (AnimFrame == FallFrames[a])
                {
                    return true;
                }
                
                a++;
            }
        }
        
        {
            int a = 0;
            while (a < LandFrames.Length)
            {
                if (AnimFrame == LandFrames[a])
                {
                    return true;
                }
                
                a++;
            }
        }
        
        {
            int a = 0;
            while (a < AirPoses.Length)
            {
                if (AnimFrame == AirPoses[a])
                {
                    return true;
                }
                
                a++;
            }
        }
        
        return false;
    }
    
    public void RequestSelection(int targetIndex)
    {
        // Only records the request by setting the flag and storing the index; no selection happens
        // in this method.
        HasPendingSelection = true;
        
        TargetIndex = targetIndex;
    }
    
    /// <summary>
    /// Draws all body layers under one pivot rotation; every early return calls RestoreMatrix first
    /// so the pivot never leaks to later draws. Any exception drops the rest of this character's
    /// frame silently, and the pivot, if begun, is still restored.
    /// </summary>
    public void DrawCharacter(UiDrawer drawer, float x, float y)
    {
        // Set only after BeginPivotRotation succeeds, so the catch block restores the matrix only
        // when a pivot was actually opened.
        bool pivotBegun = false;
        
        try
        {
            // This overlay is drawn before the pivot begins, so it is placed at AnchorX/AnchorY2
            // without the character's rotation.
            if (BehaviorMode == 8)
            {
                if (HasEffectOverlay)
                {
                    SpriteCache.DrawTileDefault(drawer, 66, AnchorX, AnchorY2, 0, 6, false);
                }
            }
            
            // When CurrentScreen equals AnimationTimer, BobOffset is zeroed before it is passed as
            // the first argument of BeginPivotRotation below.
            if (GameMain.CurrentScreen == GameMain.AnimationTimer)
            {
                BobOffset = 0;
            }
            
            drawer.BeginPivotRotation(BobOffset, (int)x, (int)y);
            
            pivotBegun = true;
            
            if (State != 4)
            {
                if (Action <= 74)
                {
                    if (IsVisible)
                    {
                        // The chat icon frame advances only when AnimFrame2 reaches 0; it is then
                        // set back to 1 and FrameIndex steps through 0..7, setting AnimOffset to 1
                        // when it wraps.
                        AnimFrame2++;
                        
                        if (AnimFrame2 == 0)
                        {
                            AnimFrame2 = 1;
                            
                            FrameIndex++;
                            
                            if (FrameIndex > 7)
                            {
                                FrameIndex = 0;
                                
                                AnimOffset = 1;
                            }
                        }
                        
                        // FrameIndex * 12 selects the icon frame, e.g. frame 3 gives 36.
                        drawer.DrawSpriteScaledRotated(ChatIcon, 0, FrameIndex * 12, 123, 71, 0, x, y, -17, false);
                    }
                }
            }
            
            // Each group stays null unless its id is not -1, and every later draw that uses a
            // group tests the same id first, so a null group is not read.
            SlotGroup limbGroup = null;
            
            SlotGroup backGroup = null;
            
            SlotGroup bodyGroup = null;
            
            SlotGroup damageGroup = null;
            
            SlotGroup secondaryGroup = null;
            
            SlotGroup accessoryGroup = null;
            
            if (BackLimbIndex != -1)
            {
                limbGroup = GameMain.SpriteGroups[BackLimbIndex];
            }
            
            if (BackLimbId != -1)
            {
                backGroup = GameMain.SpriteGroups[BackLimbId];
            }
            
            if (BodyPartId != -1)
            {
                bodyGroup = GameMain.SpriteGroups[BodyPartId];
            }
            
            // The damage layer also requires BehaviorMode 0, the same condition the draws below
            // repeat before using damageGroup.
            if (Damage != -1)
            {
                if (BehaviorMode == 0)
                {
                    damageGroup = GameMain.SpriteGroups[Damage];
                }
            }
            
            if (SecondarySpriteIndex != -1)
            {
                secondaryGroup = GameMain.SpriteGroups[SecondarySpriteIndex];
            }
            
            if (AccessoryPartId != -1)
            {
                accessoryGroup = GameMain.SpriteGroups[AccessoryPartId];
            }
            
            // Offset, when not -1, overrides Direction as the facing passed to every tile draw.
            int facing = Direction;
            
            if (Offset != -1)
            {
                facing = Offset;
            }
            
            // With Phase 0, only the earlier overlay and chat icon are drawn; the pivot is
            // restored before returning so later draws are not rotated.
            if (Phase == 0)
            {
                drawer.RestoreMatrix();
                return;
            }
            
            // Facing 0 adds FrameTable X offsets and slot OffsetX to x; the other branch subtracts
            // them, mirroring the layout, while Y offsets are added in both branches.
            if (facing == 0)
            {
                if (Phase == 1)
                {
                    if (Offset != -1)
                    {
                        facing = Offset;
                    }
                    
                    SpriteCache.DrawTileDefault(drawer, 63, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, true);
                    
                    drawer.RestoreMatrix();
                    return;
                }
                
                // In State 4 or 5, unless BehaviorMode is 5, a single tile 68 replaces all body
                // layers.
                if (State == 4 || State == 5)
                {
                    if (BehaviorMode != 5)
                    {
                        if (Offset != -1)
                        {
                            facing = Offset;
                        }
                        
                        SpriteCache.DrawTileDefault(drawer, 68, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
                        
                        drawer.RestoreMatrix();
                        return;
                    }
                }
                
                // Layers are drawn back to front in this order: damage, accessory, back limb,
                // secondary, back part, body, then fire, so later layers cover earlier ones.
                if (Damage != -1)
                {
                    if (BehaviorMode == 0)
                    {
                        SpriteCache.DrawTileDefault(drawer, damageGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x + FrameTable[AnimFrame][7][0] + damageGroup.Slots[FrameTable[AnimFrame][7][1]].OffsetX, y + FrameTable[AnimFrame][0][6] + damageGroup.Slots[FrameTable[AnimFrame][3][0]].OffsetY, facing, 0, true);
                    }
                }
                
                if (AccessoryPartId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, accessoryGroup.Slots[FrameTable[AnimFrame][5][0]].SpriteId, x + FrameTable[AnimFrame][2][1] + accessoryGroup.Slots[FrameTable[AnimFrame][2][1]].OffsetX, y + FrameTable[AnimFrame][6][4] + accessoryGroup.Slots[FrameTable[AnimFrame][2][0]].OffsetY, facing, 0, true);
                }
                
                if (BackLimbIndex != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, limbGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x + FrameTable[AnimFrame][1][1] + limbGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetX, y + FrameTable[AnimFrame][0][2] + limbGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetY, facing, 1, true);
                }
                
                // The secondary sprite is drawn only when there is no back limb; group 77 then
                // provides the limb drawn underneath it.
                if (SecondarySpriteIndex != -1)
                {
                    if (BackLimbIndex == -1)
                    {
                        limbGroup = GameMain.SpriteGroups[77];
                        
                        SpriteCache.DrawTileDefault(drawer, limbGroup.Slots[FrameTable[AnimFrame][1][1]].SpriteId, x + FrameTable[AnimFrame][0][0] + limbGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetX, y + FrameTable[AnimFrame][0][7] + limbGroup.Slots[FrameTable[AnimFrame][1][1]].OffsetY, facing, 0, true);
                        
                        SpriteCache.DrawTileDefault(drawer, secondaryGroup.Slots[FrameTable[AnimFrame][6][0]].SpriteId, x + FrameTable[AnimFrame][0][0] + secondaryGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][7][5] + secondaryGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetY, facing, 0, false);
                    }
                }
                
                if (BackLimbId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, backGroup.Slots[FrameTable[AnimFrame][0][1]].SpriteId, x + FrameTable[AnimFrame][1][0] + backGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetX, y + FrameTable[AnimFrame][0][0] + backGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetY, facing, 1, false);
                }
                
                if (BodyPartId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, bodyGroup.Slots[FrameTable[AnimFrame][2][0]].SpriteId, x + FrameTable[AnimFrame][5][1] + bodyGroup.Slots[FrameTable[AnimFrame][2][1]].OffsetX, y + FrameTable[AnimFrame][4][8] + bodyGroup.Slots[FrameTable[AnimFrame][6][0]].OffsetY, facing, 0, false);
                }
                
                if (CanAct())
                {
                    // With FrameCounter % 6, values 0 and 1 pick frame 0 and values 2 to 5 pick
                    // frame 1, so the flame shows frame 0 for a third of the cycle.
                    int fireFrame = GameMain.FrameCounter % 6 <= 1 ? 0 : 1;
                    
                    // IsFlipped picks between two fixed offset pairs for the flame position.
                    drawer.DrawSpriteWithFlags(FireFrames[fireFrame], !IsFlipped ? x + 628f : x + 178f, !IsFlipped ? y + 1466f : y + 310f, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, true);
                    
                    // The glow uses the same six-step split, choosing FireFrames[4] or
                    // FireFrames[8].
                    int glowFrame = GameMain.FrameCounter % 6 <= 1 ? 4 : 8;
                    
                    drawer.DrawSpriteCentered(FireFrames[glowFrame], x - 113f, !IsFlipped ? y + 1638f : y - 1466f, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
                }
            }
            else
            {
                if (Phase == 0)
                {
                    if (Offset != -1)
                    {
                        facing = Offset;
                    }
                    
                    SpriteCache.DrawTileDefault(drawer, -24, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, true);
                    
                    drawer.RestoreMatrix();
                    return;
                }
                
                // In this facing, State 6 or 2 (unless BehaviorMode is 5) draws only tile 24 and
                // returns.
                if (State == 6 || State == 2)
                {
                    if (BehaviorMode != 5)
                    {
                        if (Offset != -1)
                        {
                            facing = Offset;
                        }
                        
                        SpriteCache.DrawTileDefault(drawer, 24, x, y, facing, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
                        
                        drawer.RestoreMatrix();
                        return;
                    }
                }
                
                if (Damage != -1)
                {
                    if (BehaviorMode == 0)
                    {
                        SpriteCache.DrawTileDefault(drawer, damageGroup.Slots[FrameTable[AnimFrame][8][1]].SpriteId, x - FrameTable[AnimFrame][6][1] - damageGroup.Slots[FrameTable[AnimFrame][7][0]].OffsetX, y + FrameTable[AnimFrame][8][0] + damageGroup.Slots[FrameTable[AnimFrame][7][1]].OffsetY, facing, 48, true);
                    }
                }
                
                if (AccessoryPartId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, accessoryGroup.Slots[FrameTable[AnimFrame][7][1]].SpriteId, x - FrameTable[AnimFrame][5][0] - accessoryGroup.Slots[FrameTable[AnimFrame][8][0]].OffsetX, y + FrameTable[AnimFrame][2][4] + accessoryGroup.Slots[FrameTable[AnimFrame][6][1]].OffsetY, facing, 121, true);
                }
                
                if (BackLimbIndex != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, limbGroup.Slots[FrameTable[AnimFrame][0][1]].SpriteId, x - FrameTable[AnimFrame][1][1] - limbGroup.Slots[FrameTable[AnimFrame][1][0]].OffsetX, y + FrameTable[AnimFrame][0][0] + limbGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetY, facing, -112, false);
                }
                
                // As in the other facing, the group 77 limb plus the secondary sprite stand in
                // when BackLimbIndex is -1.
                if (SecondarySpriteIndex != -1)
                {
                    if (BackLimbIndex == -1)
                    {
                        limbGroup = GameMain.SpriteGroups[77];
                        
                        SpriteCache.DrawTileDefault(drawer, limbGroup.Slots[FrameTable[AnimFrame][1][1]].SpriteId, x - FrameTable[AnimFrame][1][0] - limbGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][0][6] + limbGroup.Slots[FrameTable[AnimFrame][0][0]].OffsetY, facing, 20, false);
                        
                        SpriteCache.DrawTileDefault(drawer, secondaryGroup.Slots[FrameTable[AnimFrame][5][1]].SpriteId, x - FrameTable[AnimFrame][8][1] - secondaryGroup.Slots[FrameTable[AnimFrame][2][0]].OffsetX, y + FrameTable[AnimFrame][2][8] + secondaryGroup.Slots[FrameTable[AnimFrame][6][0]].OffsetY, facing, 123, true);
                    }
                }
                
                if (BackLimbId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, backGroup.Slots[FrameTable[AnimFrame][1][0]].SpriteId, x - FrameTable[AnimFrame][0][1] - backGroup.Slots[FrameTable[AnimFrame][0][1]].OffsetX, y + FrameTable[AnimFrame][1][4] + backGroup.Slots[FrameTable[AnimFrame][1][0]].OffsetY, facing, -25, true);
                }
                
                if (BodyPartId != -1)
                {
                    SpriteCache.DrawTileDefault(drawer, bodyGroup.Slots[FrameTable[AnimFrame][6][1]].SpriteId, x - FrameTable[AnimFrame][4][1] - bodyGroup.Slots[FrameTable[AnimFrame][8][0]].OffsetX, y + FrameTable[AnimFrame][8][6] + bodyGroup.Slots[FrameTable[AnimFrame][5][1]].OffsetY, facing, -87, false);
                }
                
                if (CanAct())
                {
                    int fireFrame = GameMain.FrameCounter % 1 <= 0 ? 1 : 1;
                    
                    drawer.DrawSpriteWithFlags(FireFrames[fireFrame], !IsFlipped ? x - 1344f : x - 1074f, !IsFlipped ? y + 1918f : y + 1176f, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, true);
                    
                    int glowFrame = GameMain.FrameCounter % 6 <= 0 ? 5 : 8;
                    
                    drawer.DrawSpriteWithFlags(FireFrames[glowFrame], x + 270f, !IsFlipped ? y + 1943f : y - 1680f, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
                }
            }
            
            // Normal exit restores the pivot; the early returns above each do the same before
            // returning.
            drawer.RestoreMatrix();
        }
        catch (Exception)
        {
            // Any exception skips the rest of this character's drawing and is not rethrown.
            if (pivotBegun)
            {
                drawer.RestoreMatrix();
            }
        }
    }
    
    public static void DrawBanner(UiDrawer drawer, int x, int y)
    {
        // AnimationTick is shared with DrawSignboard and DrawTargetCursor, so drawing several of
        // these in one frame advances it once per call.
        AnimationTick++;
        
        // The tick runs up to 55 and then restarts at 1; BobPhase becomes 0 at tick 4.
        if (AnimationTick == 56)
        {
            AnimationTick = 1;
        }
        
        if (AnimationTick == 4)
        {
            BobPhase = 0;
        }
        
        if (AnimationTick == 0)
        {
            BobPhase = 1;
        }
        
        drawer.DrawSpriteInBox(BackdropSprite, x, y, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        int flags = UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth;
        
        // ShakeOffset is a shared static and is overwritten on every call, so the value left there
        // depends on which widget drew last.
        ShakeOffset = 81;
        
        drawer.DrawSpriteScaledRotated(FrameSprite, 1, 0, -62, -81, 0, x + ShakeOffset, y - -34 + BobPhase, flags, true);
        
        drawer.DrawSpriteRotatedAlt(OverlaySprite, x - 1, y - 56 + BobPhase, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        drawer.DrawSpriteScaledRotated(FrameSprite, 1, 1, 126, 33, 0, x, y - 74 + BobPhase, flags, false);
    }
    
    public static void DrawSignboard(UiDrawer drawer, int x, int y)
    {
        AnimationTick++;
        
        // The tick cycles 0..9; BobPhase is 1 for ticks 5 to 9 and 0 for ticks 0 to 4, so the
        // frame and overlay drop one pixel for half of each ten-call cycle.
        if (AnimationTick == 10)
        {
            AnimationTick = 0;
        }
        
        if (AnimationTick == 5)
        {
            BobPhase = 1;
        }
        
        if (AnimationTick == 0)
        {
            BobPhase = 0;
        }
        
        drawer.DrawSpriteWithFlags(BackdropSprite, x, y, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        int flags = UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth;
        
        // The first frame sprite is drawn 20 pixels left of x; the second frame sprite is drawn at
        // x.
        ShakeOffset = -20;
        
        drawer.DrawSpriteScaledRotated(FrameSprite, 0, 0, 35, 40, 0, x + ShakeOffset, y - 22 + BobPhase, flags, false);
        
        drawer.DrawSpriteWithFlags(OverlaySprite, x - 1, y - 10 + BobPhase, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        drawer.DrawSpriteScaledRotated(FrameSprite, 0, 0, 35, 40, 0, x, y - 20 + BobPhase, flags, false);
    }
    
    public void OnHurt(int amount)
    {
        GameHelper.LogDebugMessage("active hurt");
        
        // A character already in State 8 or 5 keeps its state, so repeated hits do not restart
        // HurtFrame at 0.
        if (State != 8 && State != 5)
        {
            State = 8;
            
            HurtFrame = 0;
        }
    }
    
    public void StartHitStun()
    {
        // Hit-stun sets the timer to 8 together with State 7; the timer is set before the state
        // change.
        AnimTimer = 8;
        
        State = 7;
    }
    
    public void DrawIcon(UiDrawer drawer, int x, int y)
    {
        // The icon tile index is taken from AudioClipId and drawn with facing 0.
        SpriteCache.DrawTileDefault(drawer, AudioClipId, x, y, 0, 24, false);
    }
    
    private void SaveState(sbyte direction, sbyte shotType)
    {
        // Position and angle are cast to short, and hold times and direction to sbyte, so values
        // outside those ranges are truncated to 16 or 8 bits in the message.
        GameClient.GetInstance().SendFireShot(direction, (short)PosX, (short)PosY, (short)Angle, (sbyte)FireHoldTime, (sbyte)ReleaseHoldTime, shotType);
        
        // The hold times just sent are stored in PreviousX and PreviousY after the send call.
        PreviousX = FireHoldTime;
        
        PreviousY = ReleaseHoldTime;
    }
    
    public static void DrawTargetCursor(UiDrawer drawer, int x, int y)
    {
        // This uses the same ten-step tick cycle as DrawSignboard, with BobPhase 1 for ticks 5 to
        // 9.
        AnimationTick++;
        
        if (AnimationTick == 10)
        {
            AnimationTick = 0;
        }
        if (AnimationTick == 5)
        {
            BobPhase = 1;
        }
        if (AnimationTick == 0)
        {
            BobPhase = 0;
        }
        
        // The halo and dot bob with BobPhase, while the body sprite drawn at (x, y) stays fixed;
        // e.g. at x = 100 the dot is drawn at 85.
        int haloX = x + 4;
        
        int haloY = y - 10 + BobPhase;
        
        int dotX = x - 15;
        
        int dotY = y - 15 + BobPhase;
        
        drawer.DrawSpriteScaledRotated(HaloSprite, 0, 0, 42, 30, 0, haloX, haloY, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        drawer.DrawSpriteScaledRotated(BodySprite, 0, 0, 44, 25, 0, x, y, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
        
        drawer.DrawSpriteScaledRotated(DotSprite, 0, 15, 15, 15, 0, dotX, dotY, UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth, false);
    }
    
    public void DrawSpeechBubble(UiDrawer drawer, int x, int y, int flags)
    {
        // Nothing is drawn without a bubble or a name.
        if (Bubble == null)
        {
            return;
        }
        
        if (Name == null)
        {
            return;
        }
        
        // An Attack of 0 or less is treated as a colour row: Attack -3 reads RowColors[3].
        // Positive values are drawn as tile numbers instead.
        if (Bubble.Attack < 1)
        {
            drawer.SetTintOpaque(1);
            
            // If the row colour is 0, the backing rectangle uses tint 158 instead of 1.
            if (LevelSelectScreen.RowColors[-Bubble.Attack] == 0)
            {
                drawer.SetTintOpaque(158);
            }
            
            drawer.DrawFilledRect(x - 0 - 4 + -2, y - 1 + -3 - 1, -1 + -3, 5, false);
            
            // The second rectangle, 90 wide (45 * 2) and 5 high, is filled with the row colour.
            drawer.SetTintOpaque(LevelSelectScreen.RowColors[-Bubble.Attack]);
            
            drawer.DrawFilledRect(x - 4 + -2, y - 2 + -1, 45 * 2, 5, false);
        }
        else
        {
            SpriteCache.DrawTileDefault(drawer, Bubble.Attack, x, y, 0, flags, true);
        }
    }
    
    private void DrawTextScroll(UiDrawer drawer)
    {
        // Each call while text is showing draws the text and cup one step higher, because
        // TextScrollOffset is subtracted from PosY and then increased by one.
        if (IsTextShowing)
        {
            TextStyle.PaletteStyle3.DrawShadowLayer(drawer, TextBuffer, PosX, PosY - TextScrollOffset, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth);
            
            drawer.DrawSpriteWithFlags(GameScreen2.CupSprite, PosX + -31 + -32, PosY - TextScrollOffset + -60 - 8, 1, true);
            
            TextScrollOffset++;
            
            // Once the offset passes 127, showing continues only if IsAdvancing is set, and the
            // text buffer is emptied either way.
            if (TextScrollOffset > 127)
            {
                IsTextShowing = IsAdvancing;
                
                TextBuffer = string.Empty;
            }
        }
    }
    
    /// <summary>
    /// Checks width columns centred on x at row y on the given layer, returning false at the first
    /// blocked column. For example, x = 10 and width = 4 test columns 8, 9, 10 and 11. A width of 0
    /// or less tests nothing and returns true.
    /// </summary>
    public bool HasClearPath(int x, int y, int width, int layer)
    {
        int column = x - width / 2;
        
        {
            int step = 0;
            
            while (step < width)
            {
                step++;
                
                if (IsPathClear(layer, column, y))
                {
                    column++;
                }
                else
                {
                    return false;
                }
            }
        }
        
        return true;
    }
}
