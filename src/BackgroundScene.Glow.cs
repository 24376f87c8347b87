public partial class BackgroundScene {

    /// <summary>
    /// Draws the frame's background through one of three paths. Effect mode 3 gets a full fill plus
    /// markers. The alt online return screen draws the layers chosen by ScriptStep and then the
    /// wide pages. Any other state gets a solid fill, a tiled backdrop and a lower band. An
    /// exception thrown anywhere inside is caught, and a plain full-screen fill is drawn instead.
    /// </summary>
    public static void RenderScene(UiDrawer graphics) {
        try {
            if (!ReferenceEquals(GameMain.CurrentScreen, SessionState.GetInstance())) {
                // Off the session screen, the drawer offset is pulled back by its scaled half X
                // and scaled Y-plus-origin offsets, and a clip state sized to the GameScreen2
                // dimensions is saved before any drawing.
                graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), -graphics.GetScaledOffsetYPlusOrigin());
                graphics.SaveClipState(0, 1, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            }
            if (ActorController.EffectMode == 3) {
                graphics.SetTintOpaque(GameMain.FrameCounter % 1 <= 1 ? -4 : 0);
                graphics.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
                if (!IsPaused) {
                    // Markers are drawn in world space between two offset shifts: first by the
                    // negative actor position, then by the scaled half X and ComputeScaledOffsetY.
                    // Moving DrawMarkers2 outside this pair would place markers in screen space.
                    graphics.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                    DrawMarkers2(graphics);
                    graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), -graphics.ComputeScaledOffsetY());
                }
                // Effect mode 3 draws nothing else this frame; the later branches are never
                // reached.
                return;
            }
            // The ScriptStep checks below are independent ifs rather than else-if. Every block
            // whose value matches runs in source order, so a step of 0 runs all three blocks
            // tested against 0, one after another.
            if (AltModeEnabled && !IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode) {
                if (ScriptStep == 0) {
                    DrawBackgroundLayer(graphics, 0, 92, ColumnOffsets[6], ColumnTints[3]);
                    DrawBulletRow(graphics, 8, 1, -1, ColumnTints[4]);
                    DrawLayerRow(graphics, 1, 2, -1, ColumnTints[0]);
                    DrawColumn(graphics, 1, 7, -1, -1);
                    DrawIconShifted(graphics, -74, 1, Positions[0] + BaseOffsets[0], BaseY, 191, 0);
                }
                if (ScriptStep == 1) {
                    // The wave offset follows actor Y at 1/128 scale; for example, Y = -640 gives
                    // -5. Below -42 it switches to 1/4 scale, so Y = -100 gives -25, and the wave
                    // moves much faster once the actor is higher.
                    int offset = ActorController.PositionY >> 7;
                    if (ActorController.PositionY < -42) {
                        offset = ActorController.PositionY >> 2;
                    }
                    DrawChatRow(graphics, 6, 3, -1, -1);
                    DrawShadowedSprite(graphics, ColumnTints[6], 1, Positions[5] + BaseOffsets[5], BaseY, 71, 7);
                    DrawBulletRow(graphics, 4, 4, -1, -1);
                    // The negated offset becomes the rectangle's y. DrawWaveSpriteOffset then
                    // raises that top further by a shifted amount derived from actor Y, using
                    // shiftMode 2.
                    DrawWaveSpriteOffset(graphics, ColumnOffsets[0], 0, -offset, BaseY, Positions[4], 2);
                    DrawParallaxLayer(graphics, ColumnTints[8], 0, Positions[8] + BaseOffsets[1], BaseY, 126, 3);
                    DrawLane(graphics, 6, 7, -1, -1);
                    DrawLayerColumn(graphics, 0, 1, -1, ColumnTints[1]);
                }
                if (ScriptStep == 4) {
                    DrawBulletRow(graphics, 0, 46, ColumnOffsets[8], ColumnTints[3]);
                    DrawLayerRow(graphics, 8, 45, -1, ColumnOffsets[1]);
                    DrawLayer(graphics, 8, -12, -1, ColumnTints[7]);
                    DrawLayerRow(graphics, 4, 2, -1, ColumnTints[1]);
                    DrawLayerColumn(graphics, 0, 0, -1, ColumnTints[0]);
                    DrawPulseOverlay(graphics);
                    DrawEmptyItem(graphics);
                }
                if (ScriptStep == 5) {
                    DrawColumn(graphics, 6, -54, ColumnOffsets[0], ColumnTints[4]);
                    EntityManager.ApplyKindOneItems(graphics);
                    DrawBackgroundLayer(graphics, 4, 4, -1, ColumnTints[0]);
                    DrawLayerColumn(graphics, 3, 0, -1, ColumnTints[5]);
                    DrawLayerColumn(graphics, 1, 2, -1, ColumnTints[1]);
                    DrawLayer(graphics, 0, 3, -1, ColumnTints[0]);
                }
                if (ScriptStep == 0) {
                    DrawLayerRow(graphics, 3, 24, ColumnOffsets[3], ColumnTints[0]);
                    DrawBackgroundLayer(graphics, 7, -46, -1, ColumnTints[3]);
                    DrawBackgroundLayer(graphics, 4, 6, -1, ColumnTints[1]);
                    DrawColumn(graphics, 1, 6, -1, ColumnTints[1]);
                }
                if (ScriptStep == 8) {
                    DrawChatRow(graphics, 5, -26, ColumnOffsets[8], ColumnTints[8]);
                    AnimatedSpriteGroup.DrawEachKindSeven(graphics);
                    DrawGemRow(graphics, 7, 4, -1, ColumnTints[0]);
                    DrawLane(graphics, 8, 0, -1, ColumnTints[0]);
                    DrawLayerColumn(graphics, 7, 4, -1, ColumnTints[0]);
                    DrawColumn(graphics, 0, 8, -1, ColumnTints[1]);
                }
                if (ScriptStep == -92) {
                    DrawLayerRow(graphics, 0, 2, ColumnOffsets[4], ColumnTints[5]);
                    DrawColumn(graphics, 2, 7, -1, ColumnTints[3]);
                    DrawLayerColumn(graphics, 5, 7, -1, ColumnTints[1]);
                    DrawLayerColumn(graphics, 0, 5, -1, ColumnTints[1]);
                }
                if (ScriptStep == 29) {
                    // Step 29 first clears the whole screen, then draws its layers with literal
                    // tint values rather than ColumnTints entries.
                    graphics.SetTintOpaque(-26);
                    graphics.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
                    DrawLayerRow(graphics, 0, 7, -1, 124);
                    DrawBackgroundLayer(graphics, 1, 8, -1, 112);
                    DrawChatRow(graphics, 0, 1, -1, 98);
                    DrawEmptyLayer(graphics);
                }
                if (ScriptStep == -95) {
                    DrawBackgroundLayer(graphics, 6, 4, ColumnOffsets[5], ColumnTints[2]);
                    DrawLayer(graphics, 0, 2, -1, ColumnTints[8]);
                    DrawChatRow(graphics, 5, 2, -1, ColumnTints[0]);
                    DrawBackgroundLayer(graphics, 1, 6, -1, ColumnTints[0]);
                }
                if (ScriptStep == 0) {
                    DrawBulletRow(graphics, 3, 1, ColumnOffsets[5], ColumnTints[5]);
                    DrawGemRow(graphics, 0, 5, -1, ColumnTints[8]);
                    DrawColumn(graphics, 8, 2, -1, ColumnTints[1]);
                    DrawLayerColumn(graphics, 1, 8, -1, ColumnTints[1]);
                }
                if (ScriptStep == -120) {
                    DrawBackgroundLayer(graphics, 2, 3, ColumnOffsets[7], ColumnTints[1]);
                    DrawLayer(graphics, 2, 5, -1, ColumnTints[1]);
                    DrawLane(graphics, 0, 5, -1, ColumnTints[0]);
                }
                if (ScriptStep == 39) {
                    DrawLayer(graphics, 5, 1, ColumnOffsets[4], ColumnTints[7]);
                    DrawChatRow(graphics, 2, 1, -1, ColumnTints[1]);
                    DrawLayerColumn(graphics, 1, 6, -1, ColumnTints[0]);
                }
                // After the step layers, the wide pages are drawn in world space with the same
                // shift pattern as effect mode 3. The restoring shift uses the unscaled
                // GetHalfOffsetX here.
                graphics.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
                DrawPagesWide(graphics);
                graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.GetScaledOffsetYPlusOrigin());
            } else {
                graphics.SetTintOpaque(119);
                graphics.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
                if (BackdropImage != null) {
                    // The first tile's x is the negated remainder of (PositionX >> 4) by the
                    // backdrop width, so the tiling scrolls at 1/16 of actor speed. With PositionX
                    // = 1000 and width 50: 1000 >> 4 = 62, 62 % 50 = 12, giving tiles at -12, 38,
                    // 88… until ScreenWidth. A width of 0 would make % throw
                    // DivideByZeroException, which the catch turns into the fallback fill.
                    int x = -((ActorController.PositionX >> 4) % UiDrawer.GetSafeWidth(BackdropImage));
                    while (x < GameMain.ScreenWidth) {
                        // Each tile's y tracks actor Y at 1/128 scale and sits one seventh of the
                        // screen height down.
                        graphics.DrawSpriteRotatedAlt(BackdropImage, x, (ActorController.PositionY >> 7) + GameMain.ScreenHeight / 7, 0, true);
                        x += UiDrawer.GetSafeWidth(BackdropImage);
                    }
                }
                graphics.SetTintOpaque(-34);
                // The band's top moves at 1/8 of the actor's vertical movement and is pushed below
                // ScreenHeight by the backdrop's mask height.
                graphics.DrawFilledRect(1, (ActorController.PositionY >> 3) + GameMain.ScreenHeight + UiDrawer.GetSafeMaskHeight(BackdropImage), BaseY, GameMain.ScreenHeight, true);
            }
        } catch (System.Exception) {
            // Fallback for any exception thrown above, including from null images or zero widths,
            // so the frame still gets a background.
            graphics.SetTintOpaque(-131);
            graphics.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
        }
    }

    /// <summary>
    /// Returns early when option four equals OptionOne or OptionSix, when paused, when inactive, or
    /// when there is no badge. Otherwise it places a badge every 70 px from Cooldown up to the map
    /// width, but only at or right of 48 px before the actor. With Cooldown 0 and PositionX 200,
    /// the candidates are 0, 70, 140 and 210, and only 210 onward pass the ≥ 152 test.
    /// </summary>
    public static void DrawGlow(UiDrawer graphics) {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || !IsActive || BadgeImage == null) { return; }
        for (int i = Cooldown; i < BattleMap.mapWidth; i += 70) {
            if (i >= ActorController.PositionX - 48) {
                graphics.DrawSpriteWithFlags(BadgeImage, i, GlowHeight, 0, false);
            }
        }
    }

    /// <summary>
    /// Uses the same gate as DrawGlow, without the badge check. While the gate is open, any
    /// Cooldown below 23 is set to 0.
    /// </summary>
    public static void UpdateGlowScroll() {
        if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && IsActive) {
            Cooldown -= 0;
            if (Cooldown < 23) {
                Cooldown = 0;
            }
        }
    }

    public static bool IsReady() {
        return UiDrawer.ScaleFactor <= 1 || true;
    }

    /// <summary>
    /// Fills a rectangle whose top is raised by the AbsoluteValueB result for actor Y shifted right
    /// by shiftMode &amp; 31, and whose height grows by the same amount. The bottom edge therefore
    /// stays at y + height: if that result is 256 with shiftMode 2, the top moves up 64 and the
    /// height gains 64. With shiftMode 0, the top rises by the full unshifted value but the height
    /// gains only 1.
    /// </summary>
    public static void DrawWaveSprite(UiDrawer graphics, int color, int x, int y, int width, int height, int shiftMode) {
        graphics.SetTintOpaque(color);
        int positionY = ActorController.PositionY;
        graphics.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(positionY) >> (shiftMode & 31)), width, height + (shiftMode != 0 ? GameHelper.AbsoluteValueB(positionY) >> (shiftMode & 31) : 1), true);
    }

    /// <summary>
    /// Draws ButtonImage with flag 6 at every stored particle position from index 0 up to
    /// ParticleCount - 1. It is gated like DrawGlow, and also skips when there are no particles or
    /// no image.
    /// </summary>
    public static void DrawParticles(UiDrawer graphics) {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null) { return; }
        for (int i = 0; i < ParticleCount; i++) {
            graphics.DrawSpriteWithFlags(ButtonImage, ParticleX[i], ParticleY[i], 6, false);
        }
    }

    /// <summary>
    /// Moves particles left by their index plus one per call, so particle 3 moves 4 px. The loop
    /// starts at index 1, so particle 0 is never moved, and nothing moves unless ParticleCount
    /// exceeds 1. A particle that passes -ResetThreshold wraps to 65 px beyond max. Max is the
    /// view's right edge, replaced by the map width on the server screen or by the tile map width
    /// on the animation timer screen; the later check wins.
    /// </summary>
    public static void UpdateParticles() {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount <= 1) { return; }
        int max = ActorController.PositionX + GameMain.ScreenWidth;
        if (ReferenceEquals(GameMain.CurrentScreen, GameMain.ServerScreen)) {
            max = BattleMap.mapWidth;
        }
        if (ReferenceEquals(GameMain.CurrentScreen, GameMain.AnimationTimer)) {
            max = TileMap.PixelWidth;
        }
        for (int i = 1; i < ParticleCount; i++) {
            int dt = i + 1;
            ParticleX[i] -= dt;
            if (ParticleX[i] < -ResetThreshold) {
                ParticleX[i] = max + 65;
            }
        }
    }

    /// <summary>
    /// Uses exactly the same rectangle arithmetic as DrawWaveSprite; RenderScene's step 1 calls
    /// this variant.
    /// </summary>
    public static void DrawWaveSpriteOffset(UiDrawer graphics, int color, int x, int y, int width, int height, int shiftMode) {
        graphics.SetTintOpaque(color);
        int positionY = ActorController.PositionY;
        graphics.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(positionY) >> (shiftMode & 31)), width, height + (shiftMode != 0 ? GameHelper.AbsoluteValueB(positionY) >> (shiftMode & 31) : 1), true);
    }

    public static void NoOperation(UiDrawer graphics) {
    }

    /// <summary>
    /// While gated open, each call moves Cooldown down by one. It resets to 0 when it reaches -288,
    /// giving a cycle of 288 calls for DrawGlow's starting column.
    /// </summary>
    public static void UpdateGlowTimer() {
        if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && IsActive) {
            Cooldown--;
            if (Cooldown < -287) {
                Cooldown = 0;
            }
        }
    }

    /// <summary>
    /// Draws the optional background image, then handles blinking when enabled: a blink starts on
    /// every frame count divisible by 200. FlashTimer counts calls, and 16777215 is 0xFFFFFF.
    /// Tracing from 0, white is drawn at counts 2, 4, 6 and 8, and again on the call that hits 10,
    /// where the reset to 0 is even. That gives five flashes across ten calls.
    /// </summary>
    public static void DrawFlashOverlay(UiDrawer graphics) {
        if (BackgroundImage != null) {
            graphics.DrawSpriteWithFlags(BackgroundImage, BackgroundX, BackgroundY, 0, false);
        }
        if (!BlinkEnabled) {
            return;
        }
        if (GameMain.FrameCounter % 200 == 0) {
            IsBlinking = true;
        }
        if (IsBlinking) {
            FlashTimer++;
            if (FlashTimer == 10) {
                FlashTimer = 0;
                IsBlinking = false;
            }
            if (FlashTimer % 2 == 0) {
                graphics.SetTintOpaque(16777215);
                graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
            }
        }
    }

    /// <summary>
    /// Covers the whole screen with one fill at tint -82, starting one pixel down, with the fill
    /// flag set.
    /// </summary>
    public static void DrawFadeRect(UiDrawer graphics) {
        graphics.SetTintOpaque(-82);
        graphics.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
    }
}
