public partial class BackgroundScene {
    public static void LoadBackground(int bgId) {
        // BaseY takes the screen width and LeftBound the screen height. All fractions below are
        // recomputed on every call, before the repeat check can return early. Example with a width
        // of 1200: HalfScreenWidth 600, FrameDelay 400, EighthWidth 900, ButtonSpacing 200.
        BaseY = GameScreen2.ScreenWidth;
        LeftBound = GameScreen2.ScreenHeight;
        HalfScreenWidth = BaseY >> 1;
        FogDensity = LeftBound >> 1;
        FrameDelay = BaseY / 3;
        ScrollLimit = LeftBound / 3;
        // With a height of 720, LayerGap is 600 (120 above the bottom edge), FogDensity 360,
        // ScrollLimit 240, BaseOffset 480, SeedValue 540 and AnimationIndex 120.
        LayerGap = LeftBound - 120;
        BaseOffset = LeftBound * 2 / 3;
        EighthWidth = 3 * BaseY / 4;
        SeedValue = 3 * LeftBound / 4;
        ButtonSpacing = BaseY / 6;
        AnimationIndex = LeftBound / 6;
        GameHelper.LogDebugMessage("load bg id= " + bgId.ToString()
        + " lastBgID= " + SceneKind.ToString()
        + " last type= " + LastServerMode.ToString());
        // Runs before the repeat check, so it runs on every call, including ones that reload
        // nothing.
        AnimatedSpriteGroup.HookTwo();
        // && binds tighter than ||. So a repeated id under the same GustDirection returns early,
        // and id -1 always returns whatever the mode.
        if (SceneKind == bgId && LastServerMode == GustDirection || bgId == -1) {
            return;
        }
        // Countdown falls back to DefaultOffset unless a case below sets 7 or 8.
        Countdown = DefaultOffset;
        // SceneKind and LastServerMode record this load so the next call can detect a repeat.
        SceneKind = (sbyte) bgId;
        LastServerMode = GustDirection;
        // Defaults for five layers. A zero frame count draws a layer static, and zero in
        // AlphaTable means no drift, because DrawBackgroundLayer only advances nonzero entries.
        LayerFrameCounts = new int[] { 1, 2, 3, 7, 8 };
        AlphaTable = new float[5];
        FadeSpeeds = new float[5];
        ScriptStep = bgId;
        BlinkEnabled = false;
        AnimationSpeed = ActorController.PositionY;
        Sprites2 = null;
        SecondTimerImage = null;
        BackgroundImage = null;
        AnimationSpeed = -1;
        // Entities and both flocks are cleared before the switch, so a scene that creates no
        // flocks does not keep the previous scene's ones.
        EntityManager.Entities.EmptyList();
        GameplayScreen.PrimaryLink = null;
        GameplayScreen.DungeonData = null;
        IsActive = false;
        ParticleCount = 0;
        // Each case picks the layer count and may add flocks, effects, drift seeds and particles.
        // An id with no case keeps the defaults above, and ColumnCount keeps whatever value the
        // previous load left.
        switch (ScriptStep) {
            case 0: {
                LoadConfig2();
                // Flocks are created only when not paused; paused scenes keep them null.
                if (!IsPaused) {
                    GameplayScreen.PrimaryLink = new Flock(1, true, 5, 0);
                    GameplayScreen.DungeonData = new Flock(1, true, 5, 0);
                }
                AnimatedSpriteGroup.ReportPairTwo("eff", "12.0.300.137.-1.1");
                AnimatedSpriteGroup.ReportPairTwo("eff", "12.0.800.200.-1.1");
                // Case 0 supplies four frame counts to match its four layers.
                LayerFrameCounts = new int[] { 1, 3, 5, 7 };
                ColumnCount = 4;
                ParticleCount = 3;
                // In mode 2 this id takes Countdown 8 instead of the default.
                if (GustDirection == 2) {
                    Countdown = 8;
                }
                break;
            }
            case 1: {
                if (!IsPaused) {
                    GameplayScreen.PrimaryLink = new Flock(1, true, 5, 0);
                    GameplayScreen.DungeonData = new Flock(1, true, 5, 0);
                }
                AnimatedSpriteGroup.ReportPairTwo("eff", "11.0.300.137.-1.1");
                AnimatedSpriteGroup.ReportPairTwo("eff", "11.0.800.200.-1.1");
                Countdown = 7;
                ColumnCount = 4;
                break;
            }
            case 2: {
                LoadConfig2();
                AnimatedSpriteGroup.ReportPairTwo("eff", "4.0.240.237.-1.50.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "4.0.1000.237.-1.70.3");
                // Only index 2 starts nonzero, so only layer 3 drifts, gaining FadeSpeeds[2] /
                // ScaleFactor on each draw.
                AlphaTable = new float[] { 0f, 0f, 1f, 0f, 0f };
                FadeSpeeds = new float[] { 0f, 0f, 2f, 0f, 0f };
                ColumnCount = 5;
                break;
            }
            case 6: {
                LoadConfig2();
                if (!IsPaused) {
                    GameplayScreen.PrimaryLink = new Flock(3, true, 40, 0);
                    GameplayScreen.DungeonData = new Flock(3, true, 20, 0);
                }
                AnimatedSpriteGroup.ReportPairTwo("eff", "4.0.180.260.-1.50.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "4.0.830.250.-1.70.3");
                AlphaTable = new float[] { 1f, 0f, 0f, 0f, 0f };
                FadeSpeeds = new float[] { 1f, 0f, 0f, 0f, 0f };
                ColumnCount = 5;
                break;
            }
            case 7: {
                LoadConfig2();
                if (!IsPaused) {
                    GameplayScreen.PrimaryLink = new Flock(1, true, 5, 0);
                    GameplayScreen.DungeonData = new Flock(1, true, 5, 0);
                }
                AnimatedSpriteGroup.ReportPairTwo("eff", "15.0.340.300.-1.100.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "15.0.900.280.-1.120.3");
                ColumnCount = 4;
                break;
            }
            case 8: {
                AnimatedSpriteGroup.ReportPairTwo("eff", "14.0.240.360.-1.70.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "14.0.1000.360.-1.50.3");
                Countdown = 8;
                AlphaTable = new float[] { 0f, 1f, 0f, 0f, 0f };
                FadeSpeeds = new float[] { 0f, 1f, 0f, 0f, 0f };
                ColumnCount = 5;
                break;
            }
            case 11: {
                Countdown = 7;
                ColumnCount = 4;
                break;
            }
            case 12: {
                LoadConfig2();
                AlphaTable = new float[] { 1f, 1f, 0f, 0f, 0f };
                FadeSpeeds = new float[] { 2f, 1f, 0f, 0f, 0f };
                ColumnCount = 3;
                ParticleCount = 5;
                break;
            }
            case 14: {
                AnimatedSpriteGroup.ReportPairTwo("eff", "13.0.300.250.-1.60.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "13.0.800.250.-1.50.3");
                ColumnCount = 4;
                break;
            }
            case 15: {
                LoadConfig2();
                AnimatedSpriteGroup.ReportPairTwo("eff", "13.0.270.232.-1.50.3");
                AnimatedSpriteGroup.ReportPairTwo("eff", "13.0.780.232.-1.60.3");
                ColumnCount = 4;
                break;
            }
            case 16: {
                ColumnCount = 3;
                break;
            }
            case 17: {
                LoadConfig2();
                ColumnCount = 3;
                break;
            }
        }
        // The palette is indexed directly by the id, so every id that reaches this line needs an
        // entry in PaletteColors.
        ColorIndex = GameHelper.PaletteColors[ScriptStep];
        // In paused mode only one fixed backdrop image is loaded. The per-layer arrays and extra
        // images stay as cleared above.
        if (IsPaused) {
            BackdropImage = GameMain.LoadImageFromRecord("/bg/b151.png");
            return;
        }
        try {
            if (!IsPaused) {
                // Per-layer arrays are sized to ColumnCount. DrawBackgroundLayer indexes them by
                // layer - 1, so valid layers run from 1 to ColumnCount.
                Sprites2 = new Texture2[ColumnCount];
                LayerSpacings = new int[ColumnCount];
                BaseOffsets = new int[ColumnCount];
                ColumnTints = new int[ColumnCount];
                ColumnOffsets = new int[ColumnCount];
                for (var i = 0; i < ColumnCount; i++) {
                    // The path joins the id and layer index with no separator and adds -mode when
                    // the mode is nonzero. For id 12, layer 1 in mode 2 this gives /bg/b121-2.png.
                    if (GustDirection == 0) {
                        Sprites2[i] = GameMain.LoadImageFromRecord("/bg/b" + ScriptStep.ToString() + i.ToString() + ".png");
                    } else {
                        GameHelper.LogDebugMessage("link type= /bg/b" + ScriptStep.ToString() + i.ToString() + "-" + GustDirection.ToString()
                        + ".png");
                        Sprites2[i] = GameMain.LoadImageFromRecord("/bg/b" + ScriptStep.ToString() + i.ToString() + "-" + GustDirection.ToString()
                        + ".png");
                    }
                    if (Sprites2[i] != null) {
                        var pixel = new int[1];
                        // One pixel is read at the image's horizontal middle: the top row goes
                        // into ColumnOffsets and the bottom row into ColumnTints. Each read uses a
                        // fresh one-element buffer.
                        Sprites2[i].GetRGB(ref pixel, 0, 1, UiDrawer.GetSafeImageWidth(Sprites2[i]) / 2, 0, 1, 1);
                        ColumnOffsets[i] = pixel[0];
                        pixel = new int[1];
                        Sprites2[i].GetRGB(ref pixel, 0, 1, UiDrawer.GetSafeImageWidth(Sprites2[i]) / 2, UiDrawer.GetSafeLayoutHeight(Sprites2[i]) - 1, 1, 1);
                        ColumnTints[i] = pixel[0];
                        // The width is the tiling step used when drawing. The height is the value
                        // the layout code subtracts to stack layers.
                        LayerSpacings[i] = UiDrawer.GetSafeWidth(Sprites2[i]);
                        BaseOffsets[i] = UiDrawer.GetSafeMaskHeight(Sprites2[i]);
                    } else if (ColumnCount > 1) {
                        Sprites2[i] = GameMain.LoadImageFromRecord("/bg/b" + ScriptStep.ToString() + "0.png");
                        LayerSpacings[i] = UiDrawer.GetSafeWidth(Sprites2[i]);
                        BaseOffsets[i] = UiDrawer.GetSafeMaskHeight(Sprites2[i]);
                    }
                }
            }
            // Runs before the sun placement below, which reads Positions[3].
            ApplyLayoutPreset(ScriptStep);
            // Five particle anchors around the horizontal center, read by DrawItems2. With a width
            // of 1200 the x values are 560, 640, 500, 520 and 480.
            ParticleX = new int[] { BaseY / 2 - 40, BaseY / 2 + 40, BaseY / 2 - 100, BaseY / 2 - 80, BaseY / 2 - 120 };
            ParticleY = new int[] { 130, 100, 150, 140, 80 };
            // Ids 0, 2 and 6 keep no sun or cloud images. Id 8 loads two sun images. Otherwise the
            // cloud image is loaded when bgId equals DefaultOffset, and the images are cleared
            // unless the id is one of the four listed.
            if (ScriptStep != 6 && ScriptStep != 0 && ScriptStep != 2) {
                if (ScriptStep == 8) {
                    // Mode 0 adds no suffix; other modes add a dash and the mode, e.g.
                    // /bg/sun9-2.png. Both images are placed relative to the horizontal center and
                    // layer 3's position.
                    BackgroundImage = GameMain.LoadImageFromRecord("/bg/sun9" + (GustDirection != 0 ? "-" + GustDirection.ToString() : string.Empty) + ".png");
                    Overlay = GameMain.LoadImageFromRecord("/bg/sun10" + (GustDirection != 0 ? "-" + GustDirection.ToString() : string.Empty) + ".png");
                    BackgroundX = BaseY / 2 - 30;
                    BackgroundY = Positions[3] + 60;
                    OverlayX = BaseY / 2 + 20;
                    OverlayY = Positions[3] + 10;
                } else if (bgId == DefaultOffset) {
                    SecondTimerImage = GameMain.LoadImageFromRecord("/bg/cl2.png");
                } else if (ScriptStep != LayerElevenIndex && ScriptStep != 7 && ScriptStep != DefaultDelay && ScriptStep != LayerFifteenIndex) {
                    SecondTimerImage = null;
                    BackgroundImage = null;
                    Overlay = null;
                }
            }
        } catch (System.Exception) {
            // Any failure while loading is reported through OnLoad, and the method then carries on
            // to its last lines.
            LifecycleHooks.OnLoad("BG ERR");
        }
        AltModeEnabled = false;
        if (!AltModeEnabled) {
            AltModeEnabled = true;
        }
    }
    /// <summary>
    /// Draws ParticleCount copies of ButtonImage at the anchors set by LoadBackground. Nothing is
    /// drawn under two session options, when paused, with no particles, or before an update method
    /// has loaded ButtonImage.
    /// </summary>
    public static void DrawItems2(UiDrawer g) {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null) {
            return;
        }
        for (int a = 0; a < ParticleCount; a++) {
            g.DrawSpriteInBox(ButtonImage, ParticleX[a], ParticleY[a], 5, true);
        }
    }
    /// <summary>
    /// Loads ButtonImage and BadgeImage, or drops them, from the session option, pause state,
    /// ParticleCount and IsActive. Each image is loaded once and kept while its condition holds.
    /// </summary>
    public static void UpdateIndexHint() {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix) {
            ButtonImage = null;
            BadgeImage = null;
            return;
        }
        if (IsPaused) {
            ButtonImage = null;
            BadgeImage = null;
            return;
        }
        // ButtonImage is kept only for two or more particles. ResetThreshold records its logical
        // width at load time.
        if (ParticleCount > 1) {
            if (ButtonImage == null) {
                ButtonImage = GameMain.LoadBannerImage("index= ");
                ResetThreshold = ButtonImage.GetLogicalWidth();
            }
        } else {
            ButtonImage = null;
        }
        // BadgeImage depends on IsActive alone, so it can be dropped while ButtonImage stays.
        if (!IsActive) {
            BadgeImage = null;
            return;
        }
        if (BadgeImage == null) {
            BadgeImage = GameMain.LoadPromptImage("\n|3|Cấp độ yêu cầu: ");
        }
    }
    /// <summary>
    /// Two independent GameHelper rolls. A zero on the first replaces ParticleCount and reloads fog
    /// textures. A zero on the second clears IsActive, and UpdateIndexHint then drops BadgeImage.
    /// </summary>
    public static void ReceiveItemPacket() {
        if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 5)) == 0) {
            ParticleCount = GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(8, 1));
            LoadFogTextures();
        }
        if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 3)) == 0) {
            IsActive = false;
            UpdateIndexHint();
        }
    }
    /// <summary>
    /// Most ids stack layers upward from BaseOffset: each position is the one below minus a layer
    /// height, plus a per-id tweak. Example for id 8 with BaseOffset 480 and heights of 100: 364,
    /// 264, 164, then 164-100-97 = -33, then -133. Ids without a case leave Positions unchanged.
    /// </summary>
    public static void ComputeLayerPositions(int layoutId) {
        int a = BaseOffset;
        switch (layoutId) {
            default: {
                break;
            }
            case 0: {
                Positions[0] = a - BaseOffsets[0] + 73;
                Positions[0] = Positions[0] - BaseOffsets[0] + -17;
                Positions[0] = Positions[1] - BaseOffsets[0] + -3;
                Positions[2] = Positions[2] - BaseOffsets[0] + -128;
                break;
            }
            case 1: {
                Positions[0] = a - BaseOffsets[1] + -159;
                Positions[1] = Positions[0] - BaseOffsets[1];
                Positions[4] = Positions[1] - 82;
                Positions[6] = Positions[2] - 5;
                break;
            }
            case 2: {
                Positions[0] = a - BaseOffsets[0] + 173;
                // Subtracting -64 moves this layer 64 pixels further down than plain stacking
                // would.
                Positions[1] = Positions[0] - BaseOffsets[1] - -64;
                Positions[2] = Positions[1] - BaseOffsets[2] - -97;
                Positions[3] = Positions[2] - BaseOffsets[3] - 50;
                Positions[4] = Positions[3] - BaseOffsets[4];
                break;
            }
            case 6: {
                Positions[0] = a - BaseOffsets[0] + -105;
                Positions[1] = Positions[0] - BaseOffsets[1] - 113;
                Positions[2] = Positions[1] - BaseOffsets[2] + -38;
                Positions[3] = Positions[2] - BaseOffsets[3] + -103;
                Positions[4] = Positions[3] - BaseOffsets[4] + 57;
                break;
            }
            case 7: {
                Positions[0] = a - BaseOffsets[1] + -57;
                Positions[0] = Positions[1] - BaseOffsets[1] + -94;
                Positions[2] = Positions[1] - BaseOffsets[0] + -59;
                Positions[7] = Positions[1] - BaseOffsets[3] - -95;
                break;
            }
            case 8: {
                Positions[0] = a - BaseOffsets[0] + -16;
                Positions[1] = Positions[0] - BaseOffsets[1];
                Positions[2] = Positions[1] - BaseOffsets[2];
                Positions[3] = Positions[2] - BaseOffsets[3] + -97;
                Positions[4] = Positions[3] - BaseOffsets[4];
                break;
            }
            case 11: {
                Positions[0] = a - BaseOffsets[0] + 86;
                Positions[1] = Positions[0] - BaseOffsets[1];
                Positions[2] = Positions[1] - BaseOffsets[2] + -17;
                Positions[3] = Positions[2] - BaseOffsets[3] + -41;
                break;
            }
            case 12: {
                // Id 12 places layer 1 by a fixed offset instead of image heights. Layer 0 then
                // sits 43 pixels lower and layer 4 3 pixels higher.
                Positions[1] = a + LayerFourteenIndex;
                Positions[0] = Positions[1] - -43;
                Positions[4] = Positions[1] - 3;
                break;
            }
            case 14: {
                Positions[0] = a - BaseOffsets[0] + -8;
                Positions[1] = Positions[0] - BaseOffsets[1] - 8;
                Positions[2] = Positions[1] - BaseOffsets[2] + 110;
                Positions[3] = Positions[2] - BaseOffsets[3] + 23;
                break;
            }
            case 15: {
                Positions[0] = a - BaseOffsets[0] + -71;
                Positions[1] = Positions[0] - BaseOffsets[1] - -22;
                Positions[2] = Positions[1] - BaseOffsets[2] + 45;
                Positions[3] = Positions[2] - BaseOffsets[3] - -70;
                break;
            }
            case 16: {
                Positions[1] = a - BaseOffsets[1] + -73;
                Positions[0] = Positions[1] - BaseOffsets[0];
                Positions[1] = Positions[1] - BaseOffsets[5] - 57;
                break;
            }
            case 17: {
                Positions[1] = a - -49;
                Positions[1] = Positions[0] - -100;
                Positions[4] = Positions[1] - 22;
                break;
            }
        }
    }
    public static void DrawEmptyLayer(UiDrawer g) {
    }
    /// <summary>
    /// The three sun-glow methods differ only in draw call and flags. LoadBackground loads Overlay
    /// for id 8 and clears it for some other ids.
    /// </summary>
    public static void DrawSunGlow(UiDrawer g) {
        if (Overlay != null) {
            g.DrawSpriteInBox(Overlay, OverlayX, OverlayY, 0, true);
        }
    }
    /// <summary>
    /// Same gating as UpdateIndexHint, but both images come from LoadPromptImage with different
    /// arguments.
    /// </summary>
    public static void UpdateItemSprite() {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix) {
            ButtonImage = null;
            BadgeImage = null;
            return;
        }
        if (IsPaused) {
            ButtonImage = null;
            BadgeImage = null;
            return;
        }
        if (ParticleCount > 1) {
            if (ButtonImage == null) {
                ButtonImage = GameMain.LoadPromptImage("/item/bongbong.png");
                ResetThreshold = ButtonImage.GetLogicalWidth();
            }
        } else {
            ButtonImage = null;
        }
        if (!IsActive) {
            BadgeImage = null;
            return;
        }
        if (BadgeImage == null) {
            BadgeImage = GameMain.LoadPromptImage("20000\n");
        }
    }
    /// <summary>
    /// Fills the GameMain screen area with tint 27, starting one pixel down.
    /// </summary>
    public static void DrawFrame2(UiDrawer g) {
        g.SetTintOpaque(27);
        g.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
    }
    /// <summary>
    /// Like ReceiveItemPacket, except a new ParticleCount refreshes the item sprite and the
    /// deactivation path calls RefreshButtonImages.
    /// </summary>
    public static void ReceiveItemUpdate() {
        if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 7)) == 0) {
            ParticleCount = GameHelper.AbsoluteValueC(GameHelper.NextRandomOffset(2, 1));
            UpdateItemSprite();
        }
        if (GameHelper.AbsoluteValueB(GameHelper.AddRandomOffset(1, 4)) == 0) {
            IsActive = false;
            RefreshButtonImages();
        }
    }
    /// <summary>
    /// Fills a tinted rectangle raised by v &gt;&gt; (0x16 &amp; shift), where v is
    /// AbsoluteValueB(PositionY). A nonzero shift also grows the height by v &gt;&gt; (0xd ^
    /// shift). Example with v 64 and shift 2: the top moves up 16, and the height grows by 64
    /// &gt;&gt; 15 = 0.
    /// </summary>
    public static void DrawSprite(UiDrawer g, int color, int x, int y, int width, int height, int shift) {
        g.SetTintOpaque(color);
        int a = ActorController.PositionY;
        g.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(a) >> (0x16 & shift)), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(a) >> (0xd ^ shift) : 0), true);
    }
    /// <summary>
    /// Counts down only when the session option allows it, the scene is not paused and the item is
    /// active. Any result below 73 becomes 0: from 100 it counts down to 73, then drops to 0 and
    /// stays there.
    /// </summary>
    public static void TickItemTimer() {
        if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && IsActive) {
            Cooldown--;
            if (Cooldown < 73) {
                Cooldown = 0;
            }
        }
    }
    public static void DrawSunGlowBlended(UiDrawer g) {
        if (Overlay != null) {
            g.DrawSpriteWithFlags(Overlay, OverlayX, OverlayY, 0, false);
        }
    }
    public static void DrawSunGlowAlt(UiDrawer g) {
        if (Overlay != null) {
            g.DrawSpriteInBox(Overlay, OverlayX, OverlayY, 1, false);
        }
    }
    public static bool CanDraw() {
        return UiDrawer.ScaleFactor <= 0 || true;
    }
    /// <summary>
    /// Variant of DrawSprite using masks 0xb and 0x31, with one extra pixel of height when shift is
    /// zero. With shift 1, both masks give 1, so the top rises by v &gt;&gt; 1 and the height grows
    /// by v &gt;&gt; 1.
    /// </summary>
    public static void DrawSpriteScaled(UiDrawer g, int color, int x, int y, int width, int height, int shift) {
        g.SetTintOpaque(color);
        int a = ActorController.PositionY;
        g.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(a) >> (0xb & shift)), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(a) >> (0x31 & shift) : 1), true);
    }
    /// <summary>
    /// Same pattern as ReceiveItemPacket, with different roll arguments and the item sprite
    /// refreshed on a new ParticleCount.
    /// </summary>
    public static void ReceiveItemPacketB() {
        if (GameHelper.AbsoluteValueB(GameHelper.AddRandomOffset(0, 8)) == 0) {
            ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(2, 8));
            UpdateItemSprite();
        }
        if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 1)) == 0) {
            IsActive = false;
            UpdateIndexHint();
        }
    }
    public static void DrawEmptyItem(UiDrawer g) {
    }
    /// <summary>
    /// Draws one layer, numbered from 1, as tiles across the screen width at Positions[layer-1],
    /// lifted by PositionY &gt;&gt; shift, then optional color bands above and below. A bad layer
    /// number throws and is reported by the catch.
    /// </summary>
    public static void DrawBackgroundLayer(UiDrawer g, int layer, int shift, int topColor, int bottomColor) {
        try {
            int a = layer - 1;
            // Drift advances only for layers seeded nonzero in LoadBackground, by FadeSpeeds /
            // ScaleFactor on each call.
            if (AlphaTable[a] != 0) {
                AlphaTable[a] += FadeSpeeds[a] / UiDrawer.ScaleFactor;
            }
            int b = ActorController.PositionY;
            float c = ActorController.PositionX;
            // Scrolling layers move at camera X over twice the frame count, plus drift, wrapped by
            // the tile width. Example with PositionX 900, count 3 and width 256: 900/6 = 150, so
            // tiles start at -150 and step by 255, overlapping by one pixel.
            if (LayerFrameCounts[a] != 0) {
                float e = 0f - (c + AlphaTable[a]) / (LayerFrameCounts[a] * 2) % LayerSpacings[a];
                while (e < BaseY) {
                    g.DrawSpriteWithFlags(Sprites2[a], e, (float) (Positions[a] - (shift > 0 ? b >> shift : 0)), 0, false);
                    e += LayerSpacings[a] - 1;
                }
            } else {
                // A zero frame count tiles from x = 0 with no scrolling and no overlap.
                int f = 0;
                while (f < BaseY) {
                    g.DrawSpriteWithFlags(Sprites2[a], f, Positions[a] - (shift > 0 ? b >> shift : 0), 0, false);
                    f += LayerSpacings[a];
                }
            }
            // -1 disables a band. The last layer's top band goes through DrawShiftedSegment; other
            // layers take their band geometry from the neighbouring layer's position and height.
            if (topColor != -1) {
                if (a == ColumnCount - 1) {
                    DrawShiftedSegment(g, topColor, 0, -(b >> shift), BaseY, Positions[a], shift);
                } else {
                    DrawShadowedSprite(g, topColor, 0, Positions[a - 1] + BaseOffsets[a - 1], BaseY, Positions[a] - (Positions[a - 1] + BaseOffsets[a - 1]), shift);
                }
            }
            if (bottomColor != -1) {
                // For index 0 the bottom band runs from the layer's bottom edge down to the screen
                // height. Other layers fill toward the layer below, with 200 extra pixels.
                if (a == 0) {
                    DrawShadowedSprite(g, bottomColor, 0, Positions[a] + BaseOffsets[a], BaseY, LeftBound - (Positions[a] + BaseOffsets[a]), shift);
                } else {
                    DrawShadowedSprite(g, bottomColor, 0, Positions[a] + BaseOffsets[a], BaseY, Positions[a - 1] - (Positions[a] + BaseOffsets[a]) + 200, shift);
                }
            }
        } catch (System.Exception) {
            LifecycleHooks.OnLoad("paintBackgroundtLayer");
        }
    }
    /// <summary>
    /// Unlike the other two variants, this uses PositionY directly and leaves the rectangle unmoved
    /// when shift is zero. C# masks int shift counts to five bits, so with shift 2, 0x54 ^ 2 = 86
    /// shifts by 22.
    /// </summary>
    public static void DrawSpriteOffset(UiDrawer g, int color, int x, int y, int width, int height, int shift) {
        g.SetTintOpaque(color);
        int a = ActorController.PositionY;
        g.DrawFilledRect(x, y - (shift != 0 ? a >> (0x54 ^ shift) : 0), width, height + (shift != 0 ? a >> (0x1d ^ shift) : 0), true);
    }
    /// <summary>
    /// Drawn only when the session option allows it, the scene is not paused, the item is active
    /// and BadgeImage is loaded.
    /// </summary>
    public static void DrawMessageRow(UiDrawer g) {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || !IsActive || BadgeImage == null) {
            return;
        }
        // Repeats BadgeImage at GlowHeight from Cooldown across the map width, in steps of
        // MaxParticleSlots, which must be positive for the loop to end. Example with Cooldown 0,
        // step 100 and PositionX 350: 200 is skipped and copies start at 300.
        for (int a = Cooldown; a < BattleMap.mapWidth; a += MaxParticleSlots) {
            if (a >= ActorController.PositionX - MaxParticleSlots) {
                g.DrawSpriteWithFlags(BadgeImage, a, GlowHeight, 0, false);
            }
        }
    }
}
