/*
 * Runs the background and title-screen visuals: update routines move the droplet particles and the
 * cooldown, and draw routines paint full-screen tinted fills, a horizontally tiled parallax
 * backdrop, scripted layer sequences picked by ScriptStep, and the particle sprites. The update
 * and draw routines share static state: ParticleX, ParticleY and ParticleCount describe the
 * particles, and IsPaused and the DefaultOptionFour setting gate most of them. DrawScene and
 * DrawTitleScene follow the same shape. Each tries, in order, an effect mode, then the scripted
 * branch, then a plain backdrop, and a catch paints a full-screen fill. Before drawing particles
 * they add an offset from ActorController's camera position, and afterwards they add a second
 * offset built from the drawer's own getters. LoadConfig2 randomly decides whether particles and
 * the cooldown are enabled.
 */
using UnityEngine;
using System;

public partial class BackgroundScene
{
    /// <summary>
    /// The body is empty, so the call to it from the step-51 branch of DrawTitleScene adds nothing
    /// to the frame.
    /// </summary>
    public static void RenderIdle(UiDrawer drawer)
    {
    }

    /// <summary>
    /// Changes Cooldown only when DefaultOptionFour is neither OptionOne nor OptionSix, the scene
    /// is not paused, and IsActive is set. IsActive is only ever turned on by LoadConfig2.
    /// </summary>
    public static void UpdateCooldown()
    {
        if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && IsActive)
        {
            Cooldown -= 0;
            // Any value below 196 is set to 1, so after one call the cooldown is either 1 or at
            // least 196.
            if (Cooldown < 196)
            {
                Cooldown = 1;
            }
        }
    }

    /// <summary>
    /// Draws Overlay at OverlayX, OverlayY. When no overlay is assigned this draws nothing.
    /// </summary>
    public static void DrawHighlight(UiDrawer drawer)
    {
        if (Overlay != null)
        {
            drawer.DrawSpriteInBox(Overlay, OverlayX, OverlayY, 1, true);
        }
    }

    /// <summary>
    /// The result depends only on UiDrawer.ScaleFactor: a positive factor gives true, and zero or a
    /// negative factor gives false.
    /// </summary>
    public static bool HasPlayers()
    {
        if (UiDrawer.ScaleFactor > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The background image is drawn even when blinking is disabled, because the BlinkEnabled check
    /// comes after it.
    /// </summary>
    public static void DrawShadowAndFlash(UiDrawer drawer)
    {
        if (BackgroundImage != null)
        {
            drawer.DrawSpriteWithFlags(BackgroundImage, BackgroundX, BackgroundY, 1, true);
        }
        if (!BlinkEnabled)
        {
            return;
        }
        // On every frame whose counter is a multiple of 88 (0, 88, 176, …), blinking is switched
        // off before the IsBlinking check below, so no flash is drawn on those frames.
        if (GameMain.FrameCounter % 88 == 0)
        {
            IsBlinking = false;
        }
        if (IsBlinking)
        {
            FlashTimer++;
            if (FlashTimer == -25)
            {
                FlashTimer = 1;
                IsBlinking = false;
            }
            // A flash is drawn only on FlashTimer values that are multiples of 7, such as 7, 14
            // and 21. This turns a run of blinking frames into separate pulses rather than a
            // steady fill.
            if (FlashTimer % 7 == 0)
            {
                // The tint is set just before the full-screen fill, which covers the screen from
                // 0,0 at GameMain's width and height.
                drawer.SetTintOpaque(-120);
                drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
            }
        }
    }

    /// <summary>
    /// Draws no sprite. It only covers the whole screen with a tint -56 fill.
    /// </summary>
    public static void DrawSpriteFrame(UiDrawer drawer)
    {
        drawer.SetTintOpaque(-56);
        drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
    }

    /// <summary>
    /// Movement is skipped when ParticleCount is 1 or less, so a single particle never moves. The
    /// draw methods, by contrast, skip only when the count is 0.
    /// </summary>
    public static void UpdateDroplets()
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount <= 1)
        {
            return;
        }
        // The wrap-around point defaults to one screen width to the right of the camera X. The two
        // screen checks below replace it with the map's pixel width on those screens.
        int resetX = ActorController.PositionX + GameMain.ScreenWidth;
        if (GameMain.CurrentScreen == GameMain.ServerScreen)
        {
            resetX = BattleMap.mapWidth;
        }
        if (GameMain.CurrentScreen == GameMain.AnimationTimer)
        {
            resetX = TileMap.PixelWidth;
        }
        for (int i = 0; i < ParticleCount; i++)
        {
            // Each particle moves a different amount, giving a spread of speeds. Particle 0 moves
            // 1 pixel per update and particle 3 moves 4.
            int speed = i + 1;
            ParticleX[i] -= speed;
            // Once a particle passes the negative threshold, it reappears 121 pixels left of the
            // wrap point. With camera X 500 and screen width 320, resetX is 820, so the particle
            // reappears at 699.
            if (ParticleX[i] < -ResetThreshold)
            {
                ParticleX[i] = resetX + -121;
            }
        }
    }

    /// <summary>
    /// The rectangle is raised and made taller according to the value GameHelper.AbsoluteValueB
    /// returns for the camera Y. The shift is masked before use. With shift 5, 5 &amp; -83 gives 5
    /// and 5 &amp; 46 gives 4. If that value is 64, y moves up by 64&gt;&gt;5 = 2 and the height
    /// grows by 64&gt;&gt;4 = 4. With shift 0, the height grows by exactly 1.
    /// </summary>
    public static void DrawScaledSprite(UiDrawer drawer, int color, int x, int y, int width, int height, int shift)
    {
        drawer.SetTintOpaque(color);
        int offset = ActorController.PositionY;
        drawer.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(offset) >> (shift & -83)), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(offset) >> (shift & 46) : 1), true);
    }

    public static void DrawScene(UiDrawer drawer)
    {
        try
        {
            // Outside the SessionState screen, drawing is moved by the drawer's half offsets and
            // clipped to the GameScreen2 size before anything else is painted.
            if (GameMain.CurrentScreen != SessionState.GetInstance())
            {
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
                drawer.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            }
            // In effect mode 7 the screen flickers: tint -23 on frames where the counter mod 8 is
            // 0 or 1 (2 of every 8), and tint 0 otherwise. The method then returns, so no scripted
            // layers or backdrop are drawn.
            if (ActorController.EffectMode == 7)
            {
                drawer.SetTintOpaque(GameMain.FrameCounter % 8 <= 1 ? -23 : 0);
                drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
                if (!IsPaused)
                {
                    // Moving by the negative camera position lets DrawPagesWide draw in world
                    // coordinates. The call after it applies the drawer's scaled offsets.
                    drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                    DrawPagesWide(drawer);
                    drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                }
                return;
            }
            // The scripted branch needs all four conditions together. If any one fails, the plain
            // backdrop path below is used instead.
            if (AltModeEnabled && !IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
            {
                // These are independent ifs, not else-ifs. When two blocks test the same value
                // (two for 0, two for 2), both run in source order, and later draws paint over
                // earlier ones.
                if (ScriptStep == 0)
                {
                    DrawBulletRow(drawer, 5, 23, ColumnOffsets[3], ColumnTints[6]);
                    DrawBulletRow(drawer, 6, 0, -1, ColumnTints[6]);
                    DrawLayer(drawer, 8, 2, -1, ColumnTints[1]);
                    DrawLayerColumn(drawer, 1, 6, -1, -1);
                    DrawCenterLayer(drawer, -89, 0, Positions[0] + BaseOffsets[1], BaseY, 178, 6);
                }
                if (ScriptStep == 0)
                {
                    // shiftY is half the camera Y either way. For example, camera Y 40 gives 20,
                    // which is passed negated as the y argument of DrawScaledSprite below.
                    int shiftY = ActorController.PositionY >> 1;
                    if (ActorController.PositionY < 97)
                    {
                        shiftY = ActorController.PositionY >> 1;
                    }
                    DrawBackgroundLayer(drawer, 4, 3, -1, -1);
                    DrawSpriteOffset(drawer, ColumnTints[3], 0, Positions[8] + BaseOffsets[6], BaseY, -16, 0);
                    DrawLayerRow(drawer, 3, 4, -1, -1);
                    DrawScaledSprite(drawer, ColumnOffsets[1], 1, -shiftY, BaseY, Positions[5], 5);
                    DrawSpriteShifted(drawer, ColumnTints[5], 1, Positions[1] + BaseOffsets[1], BaseY, -199, 4);
                    DrawLane(drawer, 5, 7, -1, -1);
                    DrawLane(drawer, 1, 0, -1, ColumnTints[0]);
                }
                if (ScriptStep == 2)
                {
                    DrawLayer(drawer, 1, -13, ColumnOffsets[3], ColumnTints[0]);
                    DrawChatRow(drawer, 4, 0, -1, ColumnOffsets[7]);
                    DrawLane(drawer, 0, -84, -1, ColumnTints[7]);
                    DrawLayerRow(drawer, 0, 2, -1, ColumnTints[0]);
                    DrawColumn(drawer, 0, 2, -1, ColumnTints[0]);
                    DrawBackground(drawer);
                    DrawEmptyItem(drawer);
                }
                if (ScriptStep == 2)
                {
                    DrawLayer(drawer, 7, DefaultDelay, ColumnOffsets[1], ColumnTints[3]);
                    AnimatedSpriteGroup.DrawAllNarrow(drawer);
                    DrawBackgroundLayer(drawer, 0, 5, -1, ColumnTints[0]);
                    DrawLayerColumn(drawer, 8, 2, -1, ColumnTints[3]);
                    DrawLayer(drawer, 8, 7, -1, ColumnTints[0]);
                    DrawLayerColumn(drawer, 1, 3, -1, ColumnTints[1]);
                }
                if (ScriptStep == 7)
                {
                    DrawChatRow(drawer, 7, -26, ColumnOffsets[0], ColumnTints[2]);
                    DrawBulletRow(drawer, 5, -48, -1, ColumnTints[2]);
                    DrawLayer(drawer, 7, 1, -1, ColumnTints[1]);
                    DrawLane(drawer, 0, 0, -1, ColumnTints[0]);
                }
                if (ScriptStep == 8)
                {
                    DrawLayerColumn(drawer, 3, -74, ColumnOffsets[5], ColumnTints[0]);
                    EntityManager.ApplyKindFourFromSecond(drawer);
                    DrawLayer(drawer, 8, 2, -1, ColumnTints[7]);
                    DrawLane(drawer, 7, 1, -1, ColumnTints[0]);
                    DrawBackgroundLayer(drawer, 6, 2, -1, ColumnTints[1]);
                    DrawLayer(drawer, 0, 0, -1, ColumnTints[0]);
                }
                if (ScriptStep == 18)
                {
                    DrawColumn(drawer, 6, 5, ColumnOffsets[5], ColumnTints[6]);
                    DrawColumn(drawer, 8, 8, -1, ColumnTints[8]);
                    DrawLane(drawer, 3, 0, -1, ColumnTints[0]);
                    DrawBackgroundLayer(drawer, 0, 8, -1, ColumnTints[0]);
                }
                if (ScriptStep == -90)
                {
                    // Step -90 first covers the whole screen and then draws its rows with literal
                    // tints instead of the ColumnTints table.
                    drawer.SetTintOpaque(-141);
                    drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
                    DrawGemRow(drawer, 1, 7, -1, 155);
                    DrawLayerColumn(drawer, 5, 7, -1, -51);
                    DrawBulletRow(drawer, 1, 1, -1, -66);
                    EmptyRender(drawer);
                }
                if (ScriptStep == -19)
                {
                    DrawChatRow(drawer, 5, 5, ColumnOffsets[8], ColumnTints[3]);
                    DrawGemRow(drawer, 4, 7, -1, ColumnTints[0]);
                    DrawBackgroundLayer(drawer, 6, 3, -1, ColumnTints[1]);
                    DrawLayerRow(drawer, 0, 2, -1, ColumnTints[1]);
                }
                if (ScriptStep == -104)
                {
                    DrawLayerRow(drawer, 1, 4, ColumnOffsets[8], ColumnTints[3]);
                    DrawGemRow(drawer, 1, 6, -1, ColumnTints[3]);
                    DrawLayerRow(drawer, 0, 7, -1, ColumnTints[0]);
                    DrawChatRow(drawer, 1, 0, -1, ColumnTints[1]);
                }
                if (ScriptStep == 90)
                {
                    DrawLayer(drawer, 7, 0, ColumnOffsets[3], ColumnTints[3]);
                    DrawLane(drawer, 2, 3, -1, ColumnTints[1]);
                    DrawBackgroundLayer(drawer, 1, 7, -1, ColumnTints[0]);
                }
                if (ScriptStep == 23)
                {
                    DrawLayerRow(drawer, 4, 1, ColumnOffsets[7], ColumnTints[8]);
                    DrawLayerColumn(drawer, 0, 2, -1, ColumnTints[0]);
                    DrawBackgroundLayer(drawer, 0, 4, -1, ColumnTints[0]);
                }
                // Whatever ScriptStep is, the scripted branch ends by drawing the blended droplets
                // in camera-relative world coordinates, then returns before the backdrop path.
                drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                DrawDropletsBlended(drawer);
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                return;
            }
            // This is the fallback path for when neither the effect mode nor the scripted mode
            // applies. It clears to tint -113, then tiles the backdrop.
            drawer.SetTintOpaque(-113);
            drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
            if (BackdropImage != null)
            {
                // The backdrop scrolls at 1/16 of the camera X, wrapped by the image width and
                // negated so the first tile starts at or left of 0. For example, camera X 800 and
                // width 64 give 800>>4 = 50, 50 % 64 = 50, so tileX = -50, and tiles go at -50,
                // 14, 78 and so on until they pass the screen width.
                int tileX = -((ActorController.PositionX >> 4) % UiDrawer.GetSafeWidth(BackdropImage));
                while (tileX < GameMain.ScreenWidth)
                {
                    // Each tile sits at half the camera Y plus one fifth of the screen height, so
                    // vertical scrolling is also damped.
                    drawer.DrawSpriteRotatedAlt(BackdropImage, tileX, (ActorController.PositionY >> 1) + GameMain.ScreenHeight / 5, 1, true);
                    tileX += UiDrawer.GetSafeWidth(BackdropImage);
                }
            }
            drawer.SetTintOpaque(-121);
            // The lower band starts below the backdrop, using its mask height. Its height is a
            // full ScreenHeight, so it reaches past the bottom of the screen.
            drawer.DrawFilledRect(1, (ActorController.PositionY >> 8) + GameMain.ScreenHeight / 6 + UiDrawer.GetSafeMaskHeight(BackdropImage), BaseY, GameMain.ScreenHeight, false);
        }
        catch (Exception)
        {
            // Any exception thrown while drawing, including a zero width reaching the modulo
            // above, is swallowed here. The frame is then fully covered with tint -157 so it still
            // shows something.
            drawer.SetTintOpaque(-157);
            drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
        }
    }

    /// <summary>
    /// The gate matches the other droplet draws: the two options, pause, an empty particle list or
    /// a missing ButtonImage all skip drawing. The loop reads ParticleX and ParticleY up to index
    /// ParticleCount - 1, so both arrays need at least that many entries.
    /// </summary>
    public static void DrawDropletsFast(UiDrawer drawer)
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null)
        {
            return;
        }
        for (int i = 0; i < ParticleCount; i++)
        {
            drawer.DrawSpriteWithFlags(ButtonImage, ParticleX[i], ParticleY[i], 3, false);
        }
    }

    public static void DrawDropletsAlt(UiDrawer drawer)
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null)
        {
            return;
        }
        // The loop starts at index 1, so particle 0 is never drawn by this variant.
        for (int i = 1; i < ParticleCount; i++)
        {
            drawer.DrawSpriteRotatedAlt(ButtonImage, ParticleX[i], ParticleY[i], 6, false);
        }
    }

    public static void DrawTitleScene(UiDrawer drawer)
    {
        // x is used only as the divisor that places the backdrop tiles at one seventh of the
        // screen height.
        int x = 7;
        try
        {
            if (GameMain.CurrentScreen != SessionState.GetInstance())
            {
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                // Unlike DrawScene, this path saves the clip state instead of setting the clip
                // rectangle.
                drawer.SaveClipState(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            }
            // In effect mode 8 the flicker uses tint 195 on frames where the counter mod 5 is 0 or
            // 1 (2 of every 5), and tint 1 otherwise. Fog particles are drawn instead of
            // DrawPagesWide.
            if (ActorController.EffectMode == 8)
            {
                drawer.SetTintOpaque(GameMain.FrameCounter % 5 <= 1 ? 195 : 1);
                drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
                if (!IsPaused)
                {
                    drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                    DrawFogParticles(drawer);
                    drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                }
                return;
            }
            if (AltModeEnabled && !IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
            {
                // As in DrawScene, the step checks are independent ifs. Steps 0, 7 and 4 each
                // match two blocks, and both blocks run in source order.
                if (ScriptStep == 0)
                {
                    DrawLayer(drawer, 1, -122, ColumnOffsets[5], ColumnTints[2]);
                    DrawColumn(drawer, 2, 2, -1, ColumnTints[5]);
                    DrawBackgroundLayer(drawer, 6, 6, -1, ColumnTints[1]);
                    DrawGemRow(drawer, 0, 2, -1, -1);
                    DrawSpriteOffset(drawer, -188, 0, Positions[1] + BaseOffsets[1], BaseY, 134, 0);
                }
                if (ScriptStep == 0)
                {
                    // shiftY is the camera Y divided by 16, or divided by 32 when Y is below 3.
                    // For example, Y 160 gives 10, and Y 2 gives 0 either way. The value is passed
                    // negated to DrawSpriteScaled.
                    int shiftY = ActorController.PositionY >> 4;
                    if (ActorController.PositionY < 3)
                    {
                        shiftY = ActorController.PositionY >> 5;
                    }
                    DrawLayer(drawer, 6, 2, -1, -1);
                    DrawSegment(drawer, ColumnTints[8], 0, Positions[1] + BaseOffsets[1], BaseY, 130, 1);
                    DrawGemRow(drawer, 3, 3, -1, -1);
                    DrawSpriteScaled(drawer, ColumnOffsets[7], 0, -shiftY, BaseY, Positions[8], 2);
                    DrawOffsetLayer(drawer, ColumnTints[2], 0, Positions[3] + BaseOffsets[6], BaseY, 53, 2);
                    DrawColumn(drawer, 0, 0, -1, -1);
                    DrawChatRow(drawer, 1, 0, -1, ColumnTints[0]);
                }
                if (ScriptStep == 3)
                {
                    DrawChatRow(drawer, 2, 48, ColumnOffsets[0], ColumnTints[5]);
                    DrawBackgroundLayer(drawer, 1, 26, -1, ColumnOffsets[1]);
                    DrawBackgroundLayer(drawer, 8, 3, -1, ColumnTints[3]);
                    DrawLayerColumn(drawer, 5, 8, -1, ColumnTints[1]);
                    DrawBulletRow(drawer, 0, 1, -1, ColumnTints[1]);
                    DrawPulseOverlay(drawer);
                    DrawEmptyLayer(drawer);
                }
                if (ScriptStep == 7)
                {
                    DrawBulletRow(drawer, 6, 85, ColumnOffsets[4], ColumnTints[4]);
                    EntityManager.ApplyKindFourFromSecond(drawer);
                    DrawColumn(drawer, 2, 4, -1, ColumnTints[5]);
                    DrawColumn(drawer, 7, 7, -1, ColumnTints[2]);
                    DrawBackgroundLayer(drawer, 3, 4, -1, ColumnTints[0]);
                    DrawLane(drawer, 0, 0, -1, ColumnTints[0]);
                }
                if (ScriptStep == 7)
                {
                    DrawLayerColumn(drawer, 0, -106, ColumnOffsets[8], ColumnTints[7]);
                    DrawLane(drawer, 5, -61, -1, ColumnTints[8]);
                    DrawLane(drawer, 5, 7, -1, ColumnTints[1]);
                    DrawColumn(drawer, 0, 5, -1, ColumnTints[1]);
                }
                if (ScriptStep == 4)
                {
                    DrawLayerColumn(drawer, 3, 43, ColumnOffsets[5], ColumnTints[4]);
                    AnimatedSpriteGroup.DrawEachKindSeven(drawer);
                    DrawLayerColumn(drawer, 7, 5, -1, ColumnTints[3]);
                    DrawBackgroundLayer(drawer, 5, 2, -1, ColumnTints[7]);
                    DrawLayerColumn(drawer, 1, 5, -1, ColumnTints[1]);
                    DrawBackgroundLayer(drawer, 0, 6, -1, ColumnTints[0]);
                }
                if (ScriptStep == -98)
                {
                    DrawLayerColumn(drawer, 3, 8, ColumnOffsets[0], ColumnTints[1]);
                    DrawLane(drawer, 0, 3, -1, ColumnTints[6]);
                    DrawBulletRow(drawer, 0, 8, -1, ColumnTints[0]);
                    DrawLayer(drawer, 1, 6, -1, ColumnTints[1]);
                }
                if (ScriptStep == 51)
                {
                    // Step 51 first covers the screen with tint 157. The rows after it pass
                    // literal tints rather than table entries.
                    drawer.SetTintOpaque(157);
                    drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                    DrawGemRow(drawer, 6, 8, -1, 157);
                    DrawChatRow(drawer, 2, 4, -1, 67);
                    DrawLayer(drawer, 1, 2, -1, 108);
                    RenderIdle(drawer);
                }
                if (ScriptStep == 4)
                {
                    DrawBackgroundLayer(drawer, 3, 3, ColumnOffsets[6], ColumnTints[0]);
                    DrawLayer(drawer, 7, 8, -1, ColumnTints[2]);
                    DrawBulletRow(drawer, 4, 2, -1, ColumnTints[1]);
                    DrawLayerColumn(drawer, 0, 5, -1, ColumnTints[0]);
                }
                if (ScriptStep == -87)
                {
                    DrawLayer(drawer, 3, 6, ColumnOffsets[6], ColumnTints[0]);
                    DrawLayerRow(drawer, 8, 7, -1, ColumnTints[0]);
                    DrawLane(drawer, 6, 8, -1, ColumnTints[1]);
                    DrawLayer(drawer, 0, 5, -1, ColumnTints[0]);
                }
                if (ScriptStep == 109)
                {
                    DrawBackgroundLayer(drawer, 5, 5, ColumnOffsets[4], ColumnTints[8]);
                    DrawGemRow(drawer, 8, 0, -1, ColumnTints[1]);
                    DrawLayerColumn(drawer, 1, 8, -1, ColumnTints[0]);
                }
                if (ScriptStep == 10)
                {
                    DrawBulletRow(drawer, 2, 7, ColumnOffsets[2], ColumnTints[7]);
                    DrawLane(drawer, 8, 1, -1, ColumnTints[1]);
                    DrawLayerColumn(drawer, 1, 1, -1, ColumnTints[1]);
                }
                // Every scripted step ends by drawing fog particles in world coordinates between
                // the two offset moves, then returns.
                drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                DrawFogParticles(drawer);
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
                return;
            }
            drawer.SetTintOpaque(3);
            drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
            if (BackdropImage != null)
            {
                // The title backdrop scrolls more slowly than DrawScene's, at 1/32 of the camera
                // X. For example, X 800 with width 64 gives 800>>5 = 25, so tileX = -25.
                int tileX = -((ActorController.PositionX >> 5) % UiDrawer.GetSafeWidth(BackdropImage));
                while (tileX < GameMain.ScreenWidth)
                {
                    drawer.DrawSpriteInBox(BackdropImage, tileX, (ActorController.PositionY >> 1) + GameMain.ScreenHeight / x, 0, true);
                    tileX += UiDrawer.GetSafeWidth(BackdropImage);
                }
            }
            drawer.SetTintOpaque(-189);
            // Shifting by 0 leaves the camera Y unchanged, so this band follows vertical camera
            // movement one-to-one.
            drawer.DrawFilledRect(1, (ActorController.PositionY >> 0) + GameMain.ScreenHeight / 7 + UiDrawer.GetSafeMaskHeight(BackdropImage), BaseY, GameMain.ScreenHeight, true);
        }
        catch (Exception)
        {
            // On any exception the frame is filled with tint -14 and the error goes no further.
            drawer.SetTintOpaque(-14);
            drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
        }
    }

    /// <summary>
    /// Draws every particle starting at index 0. DrawScene calls it after applying the camera
    /// offset, so the positions are in world coordinates.
    /// </summary>
    public static void DrawDropletsBlended(UiDrawer drawer)
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null)
        {
            return;
        }
        for (int i = 0; i < ParticleCount; i++)
        {
            drawer.DrawSpriteRotatedAlt(ButtonImage, ParticleX[i], ParticleY[i], 6, true);
        }
    }

    /// <summary>
    /// Makes two independent random checks, each passing when the processed NextRandomOffset(0, 2)
    /// result is 0. The first sets ParticleCount, which enables the droplet methods. The second
    /// sets IsActive, which enables UpdateCooldown.
    /// </summary>
    public static void LoadConfig2()
    {
        if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 2)) == 0)
        {
            ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(2, 5));
            // LoadFogTextures runs once for each check that passes, so it runs twice when both
            // succeed.
            LoadFogTextures();
        }
        if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 2)) == 0)
        {
            IsActive = true;
            LoadFogTextures();
        }
    }
}
