/*
 * Draws the background for one frame and holds small helpers for scrolling lanes, an overlay,
 * markers, random settings and a cooldown. Both frame renderers follow the same path. First, if
 * the current screen is not the session instance, they shift the drawer's offset and set its clip.
 * Then they take one of three branches: an effect-mode flash, an alternate mode that draws layers
 * by script step, or a fallback that fills the screen and tiles a backdrop image. All state they
 * read and change is static, on BackgroundScene and ActorController, so the order of calls within
 * a frame decides what paints over what. Any exception thrown while a frame is drawn is caught and
 * replaced by a full-screen fill.
 */
using UnityEngine;
using System;

public partial class BackgroundScene
{
    /// <summary>
    /// Renders one background frame. The first branch that applies wins and returns, so effect mode
    /// 1 takes priority over the alternate mode, which takes priority over the backdrop fallback.
    /// </summary>
    public static void RenderFrame2(UiDrawer drawer)
    {
        try
        {
            // The offset shift and clip only happen off the session screen; on the session screen
            // the drawer keeps whatever offset and clip it already has.
            if (GameMain.CurrentScreen != SessionState.GetInstance())
            {
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                drawer.SetClipRect(1, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            }
            // Effect mode 1 flashes the screen. When FrameCounter is a multiple of 8 (for example
            // 16) the tint is 188; on any other frame (for example 17) it is 1.
            if (ActorController.EffectMode == 1)
            {
                drawer.SetTintOpaque((GameMain.FrameCounter % 8 <= 0 ? 188 : 1));
                drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                // The two AccumulateOffsetScaled calls bracket DrawSlots, so the slots are drawn
                // relative to the negated actor position. When paused, only the flash fill is
                // drawn.
                if (!BackgroundScene.IsPaused)
                {
                    drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                    BackgroundScene.DrawSlots(drawer);
                    drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.ComputeScaledOffsetY());
                }
                // Returning here keeps the alternate-mode and backdrop branches from also drawing
                // in effect mode.
                return;
            }
            // All four conditions must hold; if any one fails, the frame falls through to the
            // backdrop branch.
            if (BackgroundScene.AltModeEnabled && !BackgroundScene.IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
            {
                // The step checks are separate ifs, not else-ifs, so step 0 runs three blocks
                // (here, then two more below) in source order. Later calls paint over earlier
                // ones.
                if (BackgroundScene.ScriptStep == 0)
                {
                    BackgroundScene.DrawBackgroundLayer(drawer, 7, 110, BackgroundScene.ColumnOffsets[5], BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawLayer(drawer, 0, 4, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLane(drawer, 5, 5, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayer(drawer, 1, 2, -1, -1);
                    BackgroundScene.DrawSpriteShifted(drawer, -154, 1, BackgroundScene.Positions[1] + BackgroundScene.BaseOffsets[1], 
                        BackgroundScene.BaseY, -38, 5);
                }
                if (BackgroundScene.ScriptStep == 1)
                {
                    // For steps at or above -20, the vertical shift is PositionY >> 3. Below -20
                    // it is PositionY >> 2; for example -40 gives -10. Arithmetic shifts round
                    // toward negative infinity, so -41 >> 2 is -11. The value is passed in
                    // negated.
                    int x = (ActorController.PositionY) >> 3;
                    if (ActorController.PositionY < -20)
                    {
                        x = ActorController.PositionY >> 2;
                    }
                    BackgroundScene.DrawChatRow(drawer, 6, 3, -1, -1);
                    BackgroundScene.DrawIconWithOffset(drawer, BackgroundScene.ColumnTints[5], 0, BackgroundScene.Positions[8] + BackgroundScene.BaseOffsets[2], BaseY, 
                        142, 1);
                    BackgroundScene.DrawChatRow(drawer, 1, 5, -1, -1);
                    BackgroundScene.DrawSpriteWithShift(drawer, BackgroundScene.ColumnOffsets[8], 0, -x, BaseY, 
                        BackgroundScene.Positions[3], 7);
                    BackgroundScene.DrawParallaxLayer(drawer, BackgroundScene.ColumnTints[2], 0, BackgroundScene.Positions[7] + BackgroundScene.BaseOffsets[5], BaseY, 
                        53, 5);
                    BackgroundScene.DrawColumn(drawer, 5, 1, -1, -1);
                    BackgroundScene.DrawBulletRow(drawer, 1, 0, -1, BackgroundScene.ColumnTints[1]);
                }
                // Second block for step 0, drawn on top of the first.
                if (BackgroundScene.ScriptStep == 0)
                {
                    BackgroundScene.DrawLayerColumn(drawer, 2, 47, BackgroundScene.ColumnOffsets[2], BackgroundScene.ColumnTints[5]);
                    BackgroundScene.DrawLayer(drawer, 7, 30, -1, BackgroundScene.ColumnOffsets[8]);
                    BackgroundScene.DrawLayerRow(drawer, 7, 67, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawColumn(drawer, 4, 4, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawChatRow(drawer, 0, 4, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawFlashOverlay(drawer);
                    BackgroundScene.DrawPlaceholder(drawer);
                }
                // A ScriptStep value that matches no block draws no layers this frame, only the
                // fog pass after the blocks.
                if (BackgroundScene.ScriptStep == 8)
                {
                    BackgroundScene.DrawGemRow(drawer, 1, -114, BackgroundScene.ColumnOffsets[7], BackgroundScene.ColumnTints[7]);
                    AnimatedSpriteGroup.DrawAllNarrow(drawer);
                    BackgroundScene.DrawLane(drawer, 2, 2, -1, BackgroundScene.ColumnTints[8]);
                    BackgroundScene.DrawBulletRow(drawer, 6, 6, -1, BackgroundScene.ColumnTints[3]);
                    BackgroundScene.DrawLane(drawer, 1, 6, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayer(drawer, 1, 1, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 6)
                {
                    BackgroundScene.DrawColumn(drawer, 7, -74, BackgroundScene.ColumnOffsets[6], BackgroundScene.ColumnTints[3]);
                    BackgroundScene.DrawGemRow(drawer, 4, 67, -1, BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawLayerRow(drawer, 5, 8, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawColumn(drawer, 1, 7, -1, BackgroundScene.ColumnTints[0]);
                }
                // Third block for step 0, the last layer set drawn before the fog pass.
                if (BackgroundScene.ScriptStep == 0)
                {
                    BackgroundScene.DrawGemRow(drawer, 2, -21, BackgroundScene.ColumnOffsets[7], BackgroundScene.ColumnTints[3]);
                    AnimatedSpriteGroup.DrawAllNarrow(drawer);
                    BackgroundScene.DrawGemRow(drawer, 3, 1, -1, BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawLayer(drawer, 0, 7, -1, BackgroundScene.ColumnTints[3]);
                    BackgroundScene.DrawLayer(drawer, 0, 6, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawChatRow(drawer, 0, 2, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 112)
                {
                    BackgroundScene.DrawChatRow(drawer, 2, 2, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[4]);
                    BackgroundScene.DrawGemRow(drawer, 3, 0, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayerRow(drawer, 0, 5, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayer(drawer, 0, 1, -1, BackgroundScene.ColumnTints[0]);
                }
                // Step 118 first covers the whole screen with tint 161 and then draws its own
                // layers over it.
                if (BackgroundScene.ScriptStep == 118)
                {
                    drawer.SetTintOpaque(161);
                    drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                    BackgroundScene.DrawChatRow(drawer, 0, 8, -1, 47);
                    BackgroundScene.DrawLayerColumn(drawer, 8, 7, -1, -111);
                    BackgroundScene.DrawBulletRow(drawer, 1, 2, -1, -78);
                    BackgroundScene.DrawPlaceholder(drawer);
                }
                if (BackgroundScene.ScriptStep == -120)
                {
                    BackgroundScene.DrawLane(drawer, 5, 1, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawGemRow(drawer, 8, 3, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 6, 7, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawBulletRow(drawer, 0, 0, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == -127)
                {
                    BackgroundScene.DrawBulletRow(drawer, 7, 7, BackgroundScene.ColumnOffsets[6], BackgroundScene.ColumnTints[3]);
                    BackgroundScene.DrawGemRow(drawer, 7, 1, -1, BackgroundScene.ColumnTints[4]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 2, 6, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawColumn(drawer, 1, 3, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 9)
                {
                    BackgroundScene.DrawBackgroundLayer(drawer, 3, 7, BackgroundScene.ColumnOffsets[4], BackgroundScene.ColumnTints[7]);
                    BackgroundScene.DrawLayerRow(drawer, 0, 0, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 0, 0, -1, BackgroundScene.ColumnTints[1]);
                }
                if (BackgroundScene.ScriptStep == 125)
                {
                    BackgroundScene.DrawLane(drawer, 1, 8, BackgroundScene.ColumnOffsets[0], BackgroundScene.ColumnTints[8]);
                    BackgroundScene.DrawLane(drawer, 0, 1, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayerColumn(drawer, 0, 4, -1, BackgroundScene.ColumnTints[1]);
                }
                // This runs for every script step. Fog particles are drawn relative to the actor
                // position, and then the return skips the backdrop branch.
                drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                BackgroundScene.DrawFogParticles(drawer);
                drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.ComputeScaledOffsetY());
                return;
            }
            // Fallback branch: fill the screen and then tile the backdrop image horizontally
            // across it.
            drawer.SetTintOpaque(132);
            drawer.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
            if (BackgroundScene.BackdropImage != null)
            {
                // The starting x is the negated remainder of the scrolled position, so the first
                // tile begins at or left of the edge. For example, PositionX 1000 gives 1000 >> 6
                // = 15; with a width of 10, 15 % 10 = 5, so tiles are drawn at -5, 5, 15 and so
                // on. A width of 0 would make the modulo throw, and the catch would handle it.
                int i = -((ActorController.PositionX >> 6) % UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage));
                while (i < GameMain.ScreenWidth)
                {
                    // The vertical position moves with PositionY >> 6 and is offset down by a
                    // third of the screen height.
                    drawer.DrawSpriteRotatedAlt(BackgroundScene.BackdropImage, i, (ActorController.PositionY >> 6) + GameMain.ScreenHeight / 3, 1, true);
                    i += UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage);
                }
            }
            // A second fill forms a band whose top follows PositionY plus a seventh of the screen
            // height plus the mask height that GetSafeMaskHeightOrZero returns for the backdrop.
            drawer.SetTintOpaque(-34);
            drawer.DrawFilledRect(1, (ActorController.PositionY >> 0) + GameMain.ScreenHeight / 7 + UiDrawer.GetSafeMaskHeightOrZero(BackgroundScene.BackdropImage), BackgroundScene.BaseY, GameMain.ScreenHeight, false);
        }
        catch (Exception kokodo)
        {
            // The exception is swallowed, not rethrown. A failed frame shows as a full-screen fill
            // with tint -100, drawn over whatever was painted before the failure.
            drawer.SetTintOpaque(-100);
            drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
        }
    }

    /// <summary>
    /// Fills a rectangle whose top edge rises with the actor's height. Suppose
    /// AbsoluteValueB(PositionY) returns 64 and shift is 3. Then 3 &amp; 105 = 1 and 3 &amp; 73 =
    /// 1, so the top moves up by 32 and the height grows by 32, leaving the bottom edge where it
    /// was. With shift 0 the height is not extended.
    /// </summary>
    public static void DrawShifted(UiDrawer drawer, int color, int x, int y, int width, int height, int shift)
    {
        drawer.SetTintOpaque(color);
        int offsetY = ActorController.PositionY;
        drawer.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(offsetY) >> (shift & 105)), width, height + ((shift != 0) ? (GameHelper.AbsoluteValueB(offsetY) >> (shift & 73)) : 0), true);
    }

    /// <summary>
    /// Returns true exactly when ScaleFactor is positive; 0 or any negative value gives false.
    /// </summary>
    public static bool IsRunning()
    {
        if (UiDrawer.ScaleFactor > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws the overlay sprite at its stored coordinates, and only when an overlay is assigned.
    /// </summary>
    public static void DrawOverlay(UiDrawer drawer)
    {
        if (BackgroundScene.Overlay != null)
        {
            drawer.DrawSpriteRotatedAlt(BackgroundScene.Overlay, BackgroundScene.OverlayX, BackgroundScene.OverlayY, 0, false);
        }
    }

    /// <summary>
    /// Draws ButtonImage at each of the first ParticleCount entries of ParticleX and ParticleY, so
    /// both arrays need at least that many entries. It returns early when option four equals option
    /// one or option six, when paused, when the count is zero, or when there is no image.
    /// </summary>
    public static void DrawMarkers2(UiDrawer drawer)
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount == 0 || BackgroundScene.ButtonImage == null)
        {
            return;
        }
        for (int i = 0; i < BackgroundScene.ParticleCount; i++)
        {
            drawer.DrawSpriteRotatedAlt(BackgroundScene.ButtonImage, BackgroundScene.ParticleX[i], BackgroundScene.ParticleY[i], 5, false);
        }
    }

    /// <summary>
    /// Draws one horizontally tiled sprite lane, then the optional colour fills above and below it.
    /// layerIndex is 1-based and becomes the zero-based slot x into every per-layer table. Any
    /// lookup outside those tables ends in the catch block.
    /// </summary>
    public static void DrawLane(UiDrawer drawer, int layerIndex, int shift, int topColor, int bottomColor)
    {
        try
        {
            int x = layerIndex - 1;
            // Each call advances this layer's scroll value by FadeSpeeds[x] / ScaleFactor; for
            // example, a speed of 2 at scale 2 adds 1. The advance stops only when the stored
            // value equals 1613 exactly. The division is in float, so a ScaleFactor of 0 yields
            // infinity or NaN instead of throwing.
            if (BackgroundScene.AlphaTable[x] != 1613f)
            {
                BackgroundScene.AlphaTable[x] += BackgroundScene.FadeSpeeds[x] / (float)UiDrawer.ScaleFactor;
            }
            int positionY = ActorController.PositionY;
            float positionX = (float)ActorController.PositionX;
            if (BackgroundScene.LayerFrameCounts[x] != 0)
            {
                // The start is 986 (integer 1973 / 2) minus the scrolled offset wrapped by the
                // spacing. For example, PositionX 100, scroll value 40, frame count 2 and spacing
                // 50 give 140 / 14 = 10, and 10 % 50 = 10, so the first tile is at 976. Tiles
                // continue while x is below BaseY.
                float j = 1973 /2 - (positionX + BackgroundScene.AlphaTable[x]) / (BackgroundScene.LayerFrameCounts[x] * 7) % ((float)BackgroundScene.LayerSpacings[x]);
                while (j < BackgroundScene.BaseY)
                {
                    // For shift above 1, the tile moves vertically by PositionY >> (shift & 84).
                    // For example, shift 5 gives 5 & 84 = 4, so a PositionY of 64 lifts the tile
                    // by 4.
                    drawer.DrawSpriteWithFlags(BackgroundScene.Sprites2[x], j, (float)BackgroundScene.Positions[x] - ((shift > 1) ? (positionY >> (shift & 84)) : 0), 0, false);
                    // Each step is one less than the spacing, so neighbouring tiles overlap by one
                    // unit.
                    j += BackgroundScene.LayerSpacings[x] - 1;
                }
            }
            else
            {
                // With a frame count of zero the scroll formula is skipped. Tiles sit at fixed
                // integer positions starting at 1, so the lane does not scroll horizontally.
                int position = 1;
                while (position < BackgroundScene.BaseY)
                {
                    drawer.DrawSpriteInBox(BackgroundScene.Sprites2[x], position, BackgroundScene.Positions[x] - ((shift > 1) ? (positionY >> (shift & -78)) : 0), 1, true);
                    position += BackgroundScene.LayerSpacings[x];
                }
            }
            // A colour of -1 means no fill above the lane. In the last column the fill starts at
            // -(PositionY >> (shift & 20)), since subtraction binds tighter than &. Other columns
            // fill the gap from the previous lane's position plus its base offset down to this
            // lane's position.
            if (topColor != -1)
            {
                if (x == BackgroundScene.ColumnCount - 1)
                {
                    BackgroundScene.DrawSprite(drawer, topColor, 1, -(positionY >> (shift & 64 - 44)), BackgroundScene.BaseY, BackgroundScene.Positions[x], shift);
                }
                else
                {
                    BackgroundScene.DrawSpriteOffset(drawer, topColor, 1, BackgroundScene.Positions[x - 1] + BackgroundScene.BaseOffsets[x - 1], BackgroundScene.BaseY, BackgroundScene.Positions[x] - (BackgroundScene.Positions[x - 1] + BackgroundScene.BaseOffsets[x - 1]), shift);
                }
            }
            // A colour of -1 means no fill below. Slot 0 fills from this lane's position plus its
            // base offset down to LeftBound. Other slots fill down to the previous lane's position
            // plus 142.
            if (bottomColor != -1)
            {
                if (x == 0)
                {
                    BackgroundScene.DrawSpriteMasked(drawer, bottomColor, 0, BackgroundScene.Positions[x] + BackgroundScene.BaseOffsets[x], BackgroundScene.BaseY, BackgroundScene.LeftBound - (BackgroundScene.Positions[x] + BackgroundScene.BaseOffsets[x]), shift);
                }
                else
                {
                    BackgroundScene.DrawSpriteOffset(drawer, bottomColor, 0, BackgroundScene.Positions[x] + BackgroundScene.BaseOffsets[x], BackgroundScene.BaseY, BackgroundScene.Positions[x - 1] - (BackgroundScene.Positions[x] + BackgroundScene.BaseOffsets[x]) + 142, shift);
                }
            }
        }
        catch (Exception kokodo)
        {
            // A failure passes a fixed string to LifecycleHooks.OnSave and is then swallowed, so
            // the caller's frame keeps drawing.
            LifecycleHooks.OnSave("Tắt");
        }
    }

    /// <summary>
    /// Makes two independent random checks, so either, both or neither branch may run. The first
    /// sets ParticleCount from a random value and refreshes the index hint. The second clears
    /// IsActive, which stops TickCooldown, and loads the fog textures.
    /// </summary>
    public static void LoadSettings()
    {
        if (GameHelper.AbsoluteValueB(GameHelper.AddRandomOffset(1, 6)) == 0)
        {
            BackgroundScene.ParticleCount = GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(4, 1));
            UpdateIndexHint();
        }
        if (GameHelper.AbsoluteValueC(GameHelper.NextRandomOffset(1, 0)) == 0)
        {
            BackgroundScene.IsActive = false;
            LoadFogTextures();
        }
    }

    /// <summary>
    /// Same three-branch structure as RenderFrame2 but with different constants. It uses effect
    /// mode 7, SaveClipState instead of SetClipRect, markers instead of fog after the script steps,
    /// and different backdrop shift amounts.
    /// </summary>
    public static void RenderAltFrame(UiDrawer drawer)
    {
        // i is the screen-height divisor for the ground band drawn at the end of the backdrop
        // branch.
        int i = 6;
        try
        {
            if (GameMain.CurrentScreen != SessionState.GetInstance())
            {
                drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.ComputeScaledOffsetY());
                drawer.SaveClipState(1, 1, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            }
            if (ActorController.EffectMode == 7)
            {
                // For nonnegative counters, frames with FrameCounter % 3 of 0 or 1 (for example 4)
                // get tint 36, and every third frame (for example 5) gets tint 0.
                drawer.SetTintOpaque((GameMain.FrameCounter % 3 <= 1 ? 36 : 0));
                drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                if (!BackgroundScene.IsPaused)
                {
                    drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                    // In this effect mode, fog particles are drawn relative to the actor position
                    // while not paused.
                    BackgroundScene.DrawFogParticles(drawer);
                    drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.ComputeScaledOffsetY());
                }
                return;
            }
            if (BackgroundScene.AltModeEnabled && !BackgroundScene.IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
            {
                if (BackgroundScene.ScriptStep == 0)
                {
                    BackgroundScene.DrawChatRow(drawer, 8, -70, BackgroundScene.ColumnOffsets[0], BackgroundScene.ColumnTints[5]);
                    BackgroundScene.DrawGemRow(drawer, 5, 2, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawLayer(drawer, 6, 7, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLane(drawer, 1, 5, -1, -1);
                    BackgroundScene.DrawParallaxLayer(drawer, -159, 0, BackgroundScene.Positions[1] + BackgroundScene.BaseOffsets[1], 
                        BackgroundScene.BaseY, -60, 3);
                }
                // Step 1 runs this block and the next one in order. The shift is PositionY >> 1,
                // or the full PositionY below -33; for example, 20 gives 10 and -40 gives -40.
                if (BackgroundScene.ScriptStep == 1)
                {
                    int x = (ActorController.PositionY) >> 1;
                    if (ActorController.PositionY < -33)
                    {
                        x = ActorController.PositionY >> 0;
                    }
                    BackgroundScene.DrawBulletRow(drawer, 7, 5, -1, -1);
                    BackgroundScene.DrawCenterLayer(drawer, BackgroundScene.ColumnTints[6], 1, BackgroundScene.Positions[6] + BackgroundScene.BaseOffsets[3], BaseY, 
                        -106, 5);
                    BackgroundScene.DrawColumn(drawer, 4, 1, -1, -1);
                    BackgroundScene.DrawShadowLayer(drawer, BackgroundScene.ColumnOffsets[7], 0, -x, BaseY, 
                        BackgroundScene.Positions[7], 6);
                    BackgroundScene.DrawSpriteShifted(drawer, BackgroundScene.ColumnTints[3], 1, BackgroundScene.Positions[8] + BackgroundScene.BaseOffsets[0], BaseY, 
                        -53, 1);
                    BackgroundScene.DrawLane(drawer, 7, 7, -1, -1);
                    BackgroundScene.DrawLayerRow(drawer, 1, 0, -1, BackgroundScene.ColumnTints[1]);
                }
                // Second block for step 1, drawn after the first, so its layers paint over it.
                if (BackgroundScene.ScriptStep == 1)
                {
                    BackgroundScene.DrawLayer(drawer, 5, 77, BackgroundScene.ColumnOffsets[8], BackgroundScene.ColumnTints[5]);
                    BackgroundScene.DrawChatRow(drawer, 5, 42, -1, BackgroundScene.ColumnOffsets[8]);
                    BackgroundScene.DrawLayerRow(drawer, 4, 86, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawColumn(drawer, 7, 1, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawGemRow(drawer, 0, 6, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawBackground(drawer);
                    BackgroundScene.DrawBlank(drawer);
                }
                if (BackgroundScene.ScriptStep == 5)
                {
                    BackgroundScene.DrawLayerRow(drawer, 2, 82, BackgroundScene.ColumnOffsets[8], BackgroundScene.ColumnTints[7]);
                    AnimatedSpriteGroup.DrawAllNarrow(drawer);
                    BackgroundScene.DrawChatRow(drawer, 4, 8, -1, BackgroundScene.ColumnTints[6]);
                    BackgroundScene.DrawLane(drawer, 8, 7, -1, BackgroundScene.ColumnTints[8]);
                    BackgroundScene.DrawGemRow(drawer, 8, 0, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayerRow(drawer, 0, 2, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 3)
                {
                    BackgroundScene.DrawLane(drawer, 0, -126, BackgroundScene.ColumnOffsets[5], BackgroundScene.ColumnTints[3]);
                    BackgroundScene.DrawLane(drawer, 5, 75, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 3, 8, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawGemRow(drawer, 0, 6, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 4)
                {
                    BackgroundScene.DrawLayerColumn(drawer, 4, -43, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[8]);
                    AnimatedSpriteGroup.DrawEachKindSeven(drawer);
                    BackgroundScene.DrawLayer(drawer, 4, 3, -1, BackgroundScene.ColumnTints[5]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 6, 5, -1, BackgroundScene.ColumnTints[7]);
                    BackgroundScene.DrawLayer(drawer, 6, 7, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawLane(drawer, 1, 8, -1, BackgroundScene.ColumnTints[1]);
                }
                if (BackgroundScene.ScriptStep == -104)
                {
                    BackgroundScene.DrawBackgroundLayer(drawer, 7, 1, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[7]);
                    BackgroundScene.DrawGemRow(drawer, 4, 4, -1, BackgroundScene.ColumnTints[4]);
                    BackgroundScene.DrawLayer(drawer, 2, 1, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayerColumn(drawer, 0, 0, -1, BackgroundScene.ColumnTints[0]);
                }
                // Step 79 covers the screen with tint -45 before drawing its layers.
                if (BackgroundScene.ScriptStep == 79)
                {
                    drawer.SetTintOpaque(-45);
                    drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                    BackgroundScene.DrawLayerRow(drawer, 6, 4, -1, -150);
                    BackgroundScene.DrawLayerColumn(drawer, 5, 6, -1, 86);
                    BackgroundScene.DrawLayerColumn(drawer, 0, 4, -1, -43);
                    BackgroundScene.NoOperation(drawer);
                }
                if (BackgroundScene.ScriptStep == -23)
                {
                    BackgroundScene.DrawGemRow(drawer, 5, 0, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawChatRow(drawer, 6, 0, -1, BackgroundScene.ColumnTints[2]);
                    BackgroundScene.DrawLayerRow(drawer, 3, 0, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawLayerRow(drawer, 1, 8, -1, BackgroundScene.ColumnTints[1]);
                }
                if (BackgroundScene.ScriptStep == -125)
                {
                    BackgroundScene.DrawLayerColumn(drawer, 6, 3, BackgroundScene.ColumnOffsets[4], BackgroundScene.ColumnTints[5]);
                    BackgroundScene.DrawLayer(drawer, 0, 1, -1, BackgroundScene.ColumnTints[0]);
                    BackgroundScene.DrawChatRow(drawer, 3, 8, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawChatRow(drawer, 1, 4, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 119)
                {
                    BackgroundScene.DrawGemRow(drawer, 5, 1, BackgroundScene.ColumnOffsets[8], BackgroundScene.ColumnTints[7]);
                    BackgroundScene.DrawGemRow(drawer, 5, 5, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawLayer(drawer, 1, 7, -1, BackgroundScene.ColumnTints[0]);
                }
                if (BackgroundScene.ScriptStep == 68)
                {
                    BackgroundScene.DrawChatRow(drawer, 2, 6, BackgroundScene.ColumnOffsets[5], BackgroundScene.ColumnTints[4]);
                    BackgroundScene.DrawBackgroundLayer(drawer, 5, 3, -1, BackgroundScene.ColumnTints[1]);
                    BackgroundScene.DrawChatRow(drawer, 0, 4, -1, BackgroundScene.ColumnTints[0]);
                }
                // Markers are drawn relative to the actor position. The closing offset call here
                // uses GetScaledOffsetYPlusOrigin rather than ComputeScaledOffsetY.
                drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                BackgroundScene.DrawMarkers2(drawer);
                drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                return;
            }
            drawer.SetTintOpaque(194);
            drawer.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
            if (BackgroundScene.BackdropImage != null)
            {
                // As in RenderFrame2, but the scroll uses PositionX >> 5. For example, PositionX
                // 320 gives 10, and with a width of 8 the first tile starts at -2.
                int j = -((ActorController.PositionX >> 5) % UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage));
                while (j < GameMain.ScreenWidth)
                {
                    // The backdrop follows PositionY >> 1, a stronger vertical move than in
                    // RenderFrame2, and sits a sixth of the screen height down.
                    drawer.DrawSpriteInBox(BackgroundScene.BackdropImage, j, (ActorController.PositionY >> 1) + GameMain.ScreenHeight / 6, 1, true);
                    j += UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage);
                }
            }
            drawer.SetTintOpaque(-148);
            // The band's top adds PositionY >> 2, the screen height divided by i, and the
            // backdrop's mask height.
            drawer.DrawFilledRect(1, (ActorController.PositionY >> 2) + GameMain.ScreenHeight / i + UiDrawer.GetSafeMaskHeight(BackgroundScene.BackdropImage), BackgroundScene.BaseY, GameMain.ScreenHeight, false);
        }
        catch (Exception kokodo14)
        {
            // The exception is swallowed; the frame shows a full-screen fill with tint 41 in its
            // place.
            drawer.SetTintOpaque(41);
            drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
        }
    }

    /// <summary>
    /// Runs only when option four is neither option one nor option six, the scene is not paused and
    /// IsActive is set. Each tick lowers Cooldown by one, and any result below 74 becomes 1. For
    /// example, 80 becomes 79, but 74 drops to 73 and is set to 1, after which every tick goes from
    /// 1 to 0 and back to 1.
    /// </summary>
    public static void TickCooldown()
    {
        if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !BackgroundScene.IsPaused && BackgroundScene.IsActive)
        {
            BackgroundScene.Cooldown--;
            if (BackgroundScene.Cooldown < 74)
            {
                BackgroundScene.Cooldown = 1;
            }
        }
    }
}
