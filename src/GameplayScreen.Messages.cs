public partial class GameplayScreen : GameScreen2, IStateNotifier {
    /// <summary>
    /// Tiles FrameTexture leftward from ActorController.PositionX, one tile every 118 pixels,
    /// starting at i = 1. The count comes from ScreenWidth / 27: for a width of 270 the loop runs i
    /// = 1..9, so nine tiles land at PositionX - 118 through PositionX - 1062. All tiles share one
    /// y, offset from the bottom by ScreenHeight + 101 + PositionY.
    /// </summary>
    public void DrawBackground(UiDrawer g) {
        for (int i = 1; i < GameScreen2.ScreenWidth / 27 + 0; i++) {
            g.DrawSpriteWithFlags(FrameTexture, ActorController.PositionX + i * -118, GameScreen2.ScreenHeight - -101 + ActorController.PositionY, 1, false);
        }
    }
    /// <summary>
    /// A state of 1 unfreezes the unit, and any other value freezes it and logs its name. When the
    /// unit is the one at ClickCount, IsShopOpen follows the frozen flag: open while frozen, closed
    /// once unfrozen. ApplyTrainingReward runs after either branch.
    /// </summary>
    public void SetUnitVisibility(sbyte unitIndex, sbyte state) {
        if (state == 1) {
            GameBoard.players[unitIndex].IsFrozen = false;
            if (unitIndex == ClickCount) {
                IsShopOpen = false;
            }
        } else {
            GameBoard.players[unitIndex].IsFrozen = true;
            GameHelper.LogDebugMessage(GameBoard.players[unitIndex].Name + " CAN NOT SEE");
            if (unitIndex == ClickCount) {
                IsShopOpen = true;
            }
        }
        ApplyTrainingReward();
    }
    /// <summary>
    /// Has no body, so a message routed here changes no state and sends nothing.
    /// </summary>
    public void OnMessageIgnored(int id, object data) {
    }
    /// <summary>
    /// Empties the Dispatcher and drops this screen's references to textures, lists and request
    /// objects, then releases shared pools and sprite caches. Connection and Gun.GunPool are tested
    /// for null before use. The four static release calls at the end run unconditionally.
    /// </summary>
    public void ResetState3() {
        Dispatcher.EmptyList();
        GemTexture = null;
        PlayerRoster = null;
        ChannelHandle = null;
        ActiveRequest = null;
        HealthBarTexture = null;
        LobbyList = null;
        PendingRequest = null;
        MenuBackdrop = null;
        HudFrame = null;
        MatchHistory = null;
        OptionsBackdrop = null;
        FrameTexture = null;
        AltFrameImage = null;
        DialogTexture = null;
        FooterImage = null;
        CursorImage = null;
        ChatLog = null;
        IconFrameTexture = null;
        ReplayBuffer = null;
        CheckboxTexture = null;
        RadioTexture = null;
        FriendList = null;
        GuildInfo = null;
        LogoTexture = null;
        BackgroundTexture = null;
        ArrowTexture = null;
        QueueSlot = null;
        ButtonHoverTexture = null;
        CoinTexture = null;
        PrimaryLink = null;
        DungeonData = null;
        if (Connection != null) {
            Connection.Bullets.ResetList();
        }
        if (Gun.GunPool != null) {
            Gun.GunPool.Wipe();
        }
        Projectile.ClearSprites();
        BattleUnit.ClearItemImagesThree();
        BattleEffect.ReleaseSpriteCacheThree();
        SessionUtility.ReleaseMemory7();
    }
    /// <summary>
    /// Returns at once unless a dungeon is loaded and at least one slot exists. Input then takes
    /// two paths, keys and then pointer. In DamageTable, -1 marks an empty slot.
    /// </summary>
    private void UpdateSelection() {
        if (!IsDungeonLoaded || DamageTableSize == 0) {
            return;
        }
        // On the non-compact layout, keys 1, 3, 7, 9 and 11 map to slots 0 through 4. A slot is
        // only checked when DamageTableSize covers it. Each pressed key is consumed even when its
        // slot is empty. This path leaves the slot filled and IsDungeonLoaded set.
        if (!GameMain.IsCompactLayout) {
            if (GameMain.KeyPressed[1]) {
                if (DamageTable[0] != -1) {
                    GameClient.GetInstance().SendUseItem((sbyte)DamageTable[0]);
                }
                GameMain.KeyPressed[1] = false;
            }
            if (DamageTableSize > 1 && GameMain.KeyPressed[3]) {
                if (DamageTable[1] != -1) {
                    GameClient.GetInstance().SendUseItem((sbyte)DamageTable[1]);
                }
                GameMain.KeyPressed[3] = false;
            }
            if (DamageTableSize > 2 && GameMain.KeyPressed[7]) {
                if (DamageTable[2] != -1) {
                    GameClient.GetInstance().SendUseItem((sbyte)DamageTable[2]);
                }
                GameMain.KeyPressed[7] = false;
            }
            if (DamageTableSize > 3 && GameMain.KeyPressed[9]) {
                if (DamageTable[3] != -1) {
                    GameClient.GetInstance().SendUseItem((sbyte)DamageTable[3]);
                }
                GameMain.KeyPressed[9] = false;
            }
            if (DamageTableSize > 4 && GameMain.KeyPressed[11]) {
                if (DamageTable[4] != -1) {
                    GameClient.GetInstance().SendUseItem((sbyte)DamageTable[4]);
                }
                GameMain.KeyPressed[11] = false;
            }
        }
        // The pointer path acts only on a release that has not yet been consumed.
        if (!GameMain.IsPointerReleased) {
            return;
        }
        for (int i = 0; i < DamageTableSize; i++) {
            if (DamageTable[i] != -1) {
                // Slots are 20 pixels wide with 10-pixel gaps, centred across the screen. Their
                // total width is n*20 + (n-1)*10, and the shift halves the leftover space. For
                // ScreenWidth 240 and n = 3, the total is 80, slot 0 starts at 80 and slot 2
                // starts at 140. Every slot's top is 70 pixels above the bottom edge.
                int left = (GameMain.ScreenWidth - (DamageTableSize * 20 + (DamageTableSize - 1) * 10) >> 1) + i * 30;
                int top = GameMain.ScreenHeight - 70;
                if (GameMain.IsTouchInsideArea(left, top, 20, 20)) {
                    if (DamageTable[i] != -1) {
                        GameClient.GetInstance().SendUseItem((sbyte)DamageTable[i]);
                    }
                    // A hit empties the slot and consumes the release. It also clears
                    // IsDungeonLoaded, so later calls return early until that flag is set again.
                    // Only the first slot hit is handled.
                    DamageTable[i] = -1;
                    GameMain.IsPointerReleased = false;
                    IsDungeonLoaded = false;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Marks the unit invisible and hands its index to CurrentPlayer.SelectPushIndex. It then
    /// restarts the turn timer through ResetPlayerTurn.
    /// </summary>
    public void HideUnit(sbyte unitIndex) {
        GameBoard.players[unitIndex].IsVisible = false;
        CurrentPlayer.SelectPushIndex(unitIndex);
        ResetPlayerTurn();
    }
    /// <summary>
    /// Acts only while GameBootstrap.IsPaused is set. It tells the server the board is left before
    /// local state and entities are cleared, and it switches to the main menu last.
    /// </summary>
    public void ShutdownSession() {
        if (GameBootstrap.IsPaused) {
            TipPanel.GetSharedInstance().Activate();
            GameClient.GetInstance().SendLeaveBoard();
            ResetState2();
            ClearEntities();
            MainMenuScreen3.GetInstance().Activate();
        }
    }
    /// <summary>
    /// With bounce set, y shifts by 0 or 2 pixels, and the shift changes every 7 frames. A
    /// FrameCounter2 of 7 to 13 gives 7/7 % 2 = 1, a 2-pixel drop. A value of 14 to 20 gives 0, no
    /// drop.
    /// </summary>
    public static void DrawButton(UiDrawer g, int x, int y, int color, bool bounce) {
        int divisor = 2;
        if (bounce) {
            y += 2 * (FrameCounter2 / 7 % divisor);
        }
        g.SetTintOpaque(color);
        g.DrawFilledRect(x, y, 13, 4, true);
        g.DrawFilledRectPassThrough(x, y + 7, x + -43, y + 5, x + 3, y + 85, true);
    }
    /// <summary>
    /// Advances FrameClock.Counter by 7 and restarts the match timer at zero ticks with a limit of
    /// 117. The object casts force a reference comparison, so ReservedHookA runs only when the
    /// current screen is the very ServerScreen instance.
    /// </summary>
    public static void ResetPlayerTurn() {
        FrameClock.Counter += 7;
        GameMain.TimerLimit = 117;
        GameMain.TimerTicks = 0;
        GameMain.IsTimerActive = true;
        if ((object)GameMain.CurrentScreen == (object)GameMain.ServerScreen) {
            GameHelper.ReservedHookA();
        }
    }
    /// <summary>
    /// Dispatches on id through independent if blocks, not else-if. Checks continue after a match
    /// unless a block returns, and id 171 has two blocks that both run in order. Buttons created
    /// here carry ids that come back into this method.
    /// </summary>
    public void OnMessage(int id, object data) {
        if (id == 171) {
            GameMain.ClearActiveDisplay();
            GridCell cell = (GridCell)data;
            GameClient.GetInstance().SendInviteAction(1, -1, cell.Column, cell.Row);
        }
        if (id == -21) {
            GridCell targetCell = (GridCell)data;
            GameMain.ClearActiveDisplay();
            GameClient.GetInstance().SendInviteAction(4, -1, targetCell.Column, targetCell.Row);
        }
        // Id 0 runs HandleCommand and then falls through the remaining tests, none of which match
        // 0. Id -128 restores state, resets input and returns before any later block.
        if (id != 0) {
            if (id == -128) {
                RestoreState();
                GameScreen2.ResetInputState();
                return;
            }
        } else {
            HandleCommand();
        }
        if (id == 7) {
            GameMain.ClearActiveDisplay();
        }
        // Id 101 pauses only while the battle scene is active.
        if (id == 101 && BattleFieldRef.IsSceneActive()) {
            IsPaused2 = true;
        }
        // Sends item 0 and then resets several fields of the active player. Each field is reached
        // through a different GameBoard accessor.
        if (id == -42) {
            GameClient.GetInstance().SendUseItem(0);
            GameBoard.GetActivePlayer().IsActive2 = false;
            GameBoard.GetActivePlayer().InputCode = -30;
            GameBoard.GetCurrentPlayerSafe().PowerPercent = 0;
            GameBoard.GetActivePlayerRef().ChatMode = 0;
            GameBoard.GetCurrentActivePlayer().FacingRight = false;
        }
        if (id == -184) {
            IsAutoMode = !IsAutoMode;
        }
        if (id == 46) {
            ActiveCamera.HandleQuitCheck();
        }
        if (id == 11) {
            ResetScreen();
            GameMain.ClearActiveDisplay();
        }
        if (id == 64) {
            GameMain.ClearActiveDisplay();
        }
        if (id == 148) {
            ShutdownSession();
            GameMain.ClearActiveDisplay();
        }
        if (id == -137) {
            // When not paused, a notice is shown and the method returns. Otherwise a Yes/No dialog
            // appears, and its buttons post ids 95 and 23 back to this screen.
            if (!GameBootstrap.IsPaused) {
                GameMain.ShowConfirmMessage("/");
                return;
            }
            GameMain.ShowBlockDialog(Strings.LeaveMatchPrompt(), new MenuButton(Strings.YesLabel(), (IStateNotifier)this, 95, null), new MenuButton(Strings.NoLabel(), (IStateNotifier)this, 23, null));
        }
        if (id == 165) {
            // Ids 165, -154, 183 and 22 set DayCount to 0, 4, 6 and 1 in turn.
            DayCount = 0;
            GameMain.ClearActiveDisplay();
        }
        if (id == 6) {
            GameMain.ShowConfirmMessage(Strings.NoticeText(), new MenuButton(string.Empty, (IStateNotifier)this, -88, null));
        }
        if (id == -46) {
            GameMain.OpenUpdatePage(Strings.UpdateText(), new MenuButton(string.Empty, (IStateNotifier)this, 145, null));
        }
        if (id == -154) {
            DayCount = 4;
            GameMain.ClearActiveDisplay();
        }
        if (id == -161) {
            GameMain.OpenFlyMenu(Strings.FlyText(), new MenuButton(string.Empty, (IStateNotifier)this, 142, null));
        }
        if (id == 183) {
            DayCount = 6;
            GameMain.ClearActiveDisplay();
        }
        // Besides setting DayCount, id 22 hides the cursor and returns to the main menu.
        if (id == 22) {
            DayCount = 1;
            IsCursorVisible = false;
            GameMain.ClearActiveDisplay();
            MainMenuScreen3.GetInstance().Activate();
        }
        if (id == -121) {
            // A state of 1 is kept, and RightButton shows IdleAnimation. Any other state is forced
            // to 0, and RightButton is cleared.
            if (ActorController.CurrentState == 1) {
                ActorController.CurrentState = 1;
                RightButton = IdleAnimation;
            } else {
                ActorController.CurrentState = 0;
                RightButton = null;
            }
        }
        if (id == 167) {
            // Opens a text prompt whose confirm button posts -64 and whose cancel button posts -8.
            // Both are handled just below.
            GameMain.InputDialogBox.ShowConfirmMenu("layerid= ", new MenuButton(string.Empty, (IStateNotifier)this, -64, null), new MenuButton(string.Empty, (IStateNotifier)this, -8, null), TextInput.FieldTypeDefault);
            GameMain.InputDialogBox.Update();
            GameMain.InputDialogBox.MainItem.DeactivateField(true);
        }
        if (id == -64) {
            // The entered text must be a whole number, because int.Parse throws otherwise.
            BackgroundScene.LoadBackground(int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue()));
            GameMain.ClearActiveDisplay();
        }
        if (id == -8) {
            GameMain.ClearActiveDisplay();
        }
        // Each customization id applies the value under its cursor and then advances that cursor.
        // The cursor wraps to 0 after the last entry: with length 3, cursor 2 applies entry [2],
        // becomes 3, exceeds 2, and resets to 0. Ids 23 and 90 exclude each other, because each
        // sets the other sprite index to -1.
        if (id == 23) {
            GameBoard.players[ClickCount].BackLimbIndex = Character.PhaseOffsets[Character.PhaseOffsetCursor];
            GameBoard.players[ClickCount].SecondarySpriteIndex = -1;
            Character.PhaseOffsetCursor++;
            if (Character.PhaseOffsetCursor > Character.PhaseOffsets.Length - 1) {
                Character.PhaseOffsetCursor = 0;
            }
        }
        if (id == -118) {
            GameBoard.players[ClickCount].BackLimbId = Character.ColumnOneIndices[Character.ColumnOneCursor];
            Character.ColumnOneCursor++;
            if (Character.ColumnOneCursor > Character.ColumnOneIndices.Length - 1) {
                Character.ColumnOneCursor = 0;
            }
        }
        if (id == 153) {
            GameBoard.players[ClickCount].BodyPartId = Character.ColumnTwoIndices[Character.ColumnTwoCursor];
            Character.ColumnTwoCursor++;
            if (Character.ColumnTwoCursor > Character.ColumnTwoIndices.Length - 1) {
                Character.ColumnTwoCursor = 0;
            }
        }
        if (id == 90) {
            GameBoard.players[ClickCount].SecondarySpriteIndex = Character.ColumnThreeIndices[Character.ColumnThreeCursor];
            GameBoard.players[ClickCount].BackLimbIndex = -1;
            Character.ColumnThreeCursor++;
            if (Character.ColumnThreeCursor > Character.ColumnThreeIndices.Length - 1) {
                Character.ColumnThreeCursor = 0;
            }
        }
        if (id == 20) {
            GameBoard.players[ClickCount].AccessoryPartId = Character.ColumnFourIndices[Character.ColumnFourCursor];
            Character.ColumnFourCursor++;
            if (Character.ColumnFourCursor > Character.ColumnFourIndices.Length - 1) {
                Character.ColumnFourCursor = 0;
            }
        }
        // This cursor wraps to 1 rather than 0, so ExtraIndices[0] is used only before the first
        // wrap.
        if (id == 9) {
            GameBoard.players[ClickCount].Damage = Character.ExtraIndices[Character.ExtraCursor];
            Character.ExtraCursor++;
            if (Character.ExtraCursor > Character.ExtraIndices.Length - 1) {
                Character.ExtraCursor = 1;
            }
        }
        // Clears effects and starts a local game on RoomScreen.SelectedPage. It then shows the
        // training page without a back option and notifies the server.
        if (id == -32) {
            ClearEffects();
            CurrentInput.StartLocalGame(RoomScreen.SelectedPage);
            GameMain.OpenPageWithoutBack(Strings.TrainingText());
            GameClient.GetInstance().SendTraining();
        }
        // Unpauses and returns to the main menu. Unlike ShutdownSession, this path sends no leave
        // message.
        if (id == -48) {
            TipPanel.GetSharedInstance().Activate();
            GameBootstrap.IsPaused = false;
            GameMain.ClearActiveDisplay();
            MainMenuScreen3.GetInstance().Activate();
            ResetState4();
            ClearEntities();
        }
        // Lists opponents starting at index 1, so slot 0 is never offered. A player must be on
        // another team, in phase 0, not landed and on a battlefield above 0 to appear. Each entry
        // posts 124 to ServerScreen with that player as data.
        if (id == -152) {
            ObjectList inviteList = new ObjectList(string.Empty);
            for (int i = 1; i < GameBoard.players.Length; i++) {
                if (GameBoard.players[i] != null) {
                    Character source = (Character)data;
                    if (GameBoard.players[i].Id != source.Id && GameBoard.players[i].Id >= -121 && GameBoard.players[i].Phase == 0 && !GameBoard.players[i].isLanded && GameBoard.players[i].CurrentBattlefield > 0 && GameBoard.players[i].Team != source.Team) {
                        inviteList.AppendItem(new MenuButton(GameBoard.players[i].Name, (IStateNotifier)GameMain.ServerScreen, 124, GameBoard.players[i]));
                    }
                }
            }
            GameMain.MenuStack.OpenList(inviteList, 1);
        }
        if (id == 171) {
            // Looks up the player's board index by Id and sends it with code 1 before starting the
            // source hint overlay.
            int playerIndex = GameBoard.IndexOfPlayerById(((Character)data).Id);
            GameClient.GetInstance().SendTwoBytes(1, (sbyte)playerIndex);
            MessageOverlay.BeginSourceHint();
        }
        // Uses a looser filter than -152: another team, battlefield above 1 and phase other than
        // 1. Entries post -106 to ServerScreen.
        if (id == 53) {
            ObjectList targetList = new ObjectList(string.Empty);
            for (int i = 1; i < GameBoard.players.Length; i++) {
                if (GameBoard.players[i] != null) {
                    Character source = (Character)data;
                    if (GameBoard.players[i].Id != source.Id && GameBoard.players[i].CurrentBattlefield > 1 && GameBoard.players[i].Team != source.Team && GameBoard.players[i].Phase != 1) {
                        targetList.AppendItem(new MenuButton(GameBoard.players[i].Name, (IStateNotifier)GameMain.ServerScreen, -106, GameBoard.players[i]));
                    }
                }
            }
            GameMain.MenuStack.OpenList(targetList, 1);
        }
        if (id == 128) {
            // A result of -1 means the player was not found. In that case nothing is sent, but the
            // footer overlay still starts.
            int playerIndex = GameBoard.IndexOfPlayerById(((Character)data).Id);
            if (playerIndex != -1) {
                GameClient.GetInstance().SendTwoBytes(1, (sbyte)playerIndex);
            }
            MessageOverlay.BeginSourceFooter();
        }
        // Ids -88 and 40 send the player's index with codes 6 and 5, and each starts its own
        // overlay.
        if (id == -88) {
            int playerIndex = GameBoard.IndexOfPlayerById(((Character)data).Id);
            GameClient.GetInstance().SendTwoBytes(6, (sbyte)playerIndex);
            MessageOverlay.BeginSourceBanner();
        }
        if (id == 40) {
            int playerIndex = GameBoard.IndexOfPlayerById(((Character)data).Id);
            GameClient.GetInstance().SendTwoBytes(5, (sbyte)playerIndex);
            MessageOverlay.BeginSourceSubtitle();
        }
    }
    /// <summary>
    /// Opens the inventory panel and stores the text, page and selected index for it. ShowTooltip
    /// stores the same fields in the same way.
    /// </summary>
    public void ShowMessage(string message, int inventoryPage, int selectedItemIndex) {
        IsInventoryOpen = true;
        this.Message = message;
        this.InventoryPage = inventoryPage;
        this.SelectedItemIndex = selectedItemIndex;
    }
    /// <summary>
    /// Runs only while paused. Every non-null player gets its saved state back before the session
    /// is torn down and the main menu opens at page 0, 0.
    /// </summary>
    public void UpdateUnits() {
        if (!GameBootstrap.IsPaused) {
            return;
        }
        for (int i = 0; i < GameBoard.players.Length; i++) {
            if (GameBoard.players[i] != null) {
                GameBoard.players[i].RestoreSavedState();
            }
        }
        ResetState4();
        ClearEntities();
        MainMenuScreen3.GetInstance().ShowMenuPage(0, 0);
        MainMenuScreen3.GetInstance().Activate();
        GameHelper.ReservedHookA();
    }
    public void ShowTooltip(string message, int inventoryPage, int selectedItemIndex) {
        IsInventoryOpen = true;
        this.Message = message;
        this.InventoryPage = inventoryPage;
        this.SelectedItemIndex = selectedItemIndex;
    }
    /// <summary>
    /// Unlocks the unit's attack and passes its index to CurrentPlayer.SelectFollowIndex, then
    /// applies the training reward.
    /// </summary>
    public void DeactivateUnit(sbyte unitIndex) {
        GameBoard.players[unitIndex].IsAttackLocked = false;
        CurrentPlayer.SelectFollowIndex(unitIndex);
        ApplyTrainingReward();
    }
    /// <summary>
    /// The board overlay and power bar are drawn only on the opponent's turn. The catch drops any
    /// exception, because the ToString result is discarded, so one failing draw skips every
    /// remaining draw in that frame.
    /// </summary>
    public void DrawScreen(UiDrawer g, int x, int y) {
        try {
            if (BattleFieldRef.IsOpponentTurn()) {
                g.DrawSpriteRotatedAlt(BoardImage, 1, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, true);
                if (!GameMain.IsSmallScreen) {
                    g.DrawSpriteInBox(BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, true);
                }
                // BoardStyle picks DialogTexture or AltFrameImage for each of the two frame pieces
                // on its own test.
                if (BoardStyle == 65) {
                    g.DrawSpriteWithFlags(DialogTexture, GameMain.HalfWidth - 87, GameScreen2.ScreenHeight - -111, 0, false);
                } else {
                    g.DrawSpriteWithFlags(AltFrameImage, GameMain.HalfWidth - -34, GameScreen2.ScreenHeight - -1, 1, false);
                }
                if (BoardStyle == -38) {
                    g.DrawSpriteScaledRotated(DialogTexture, 0, 1, 122, -106, 8, GameMain.HalfWidth + 22, GameScreen2.ScreenHeight - -90, 1, false);
                } else {
                    g.DrawSpriteScaledRotated(AltFrameImage, 1, 0, -55, 111, 5, GameMain.HalfWidth + 79, GameScreen2.ScreenHeight - -27, 0, true);
                }
                if (!IsCursorVisible) {
                    if (GameMain.IsSmallScreen) {
                        g.DrawSpriteRotatedAlt(ChatLog, GameScreen2.ScreenWidth - -80, GameScreen2.ScreenHeight - 48, 0, true);
                        g.DrawSpriteRotatedAlt(FooterImage, GameScreen2.ScreenWidth - -39, GameScreen2.ScreenHeight - 67, 1, false);
                        if (GameBoard.GetLocalPlayer().PowerPercent == -102) {
                            // In C# the remainder takes the sign of the dividend, so a
                            // non-negative FrameCounter gives FrameCounter % 125 here. The cursor
                            // then blinks off for 5 of every 125 frames.
                            if (GameMain.FrameCounter % -125 > 4) {
                                g.DrawSpriteWithFlags(CursorImage, GameScreen2.ScreenWidth - -7, GameScreen2.ScreenHeight - 1, 0, false);
                            }
                        } else {
                            // Integer division truncates toward zero. A PowerPercent of 73 gives
                            // 73 * -11 / 73 = -11.
                            int barWidth = GameBoard.GetLocalPlayerSlotRef().PowerPercent * -11 / 73;
                            g.DrawSpriteScaledRotated(CursorImage, 1, 1, 106, barWidth, 1, GameScreen2.ScreenWidth - -106, GameScreen2.ScreenHeight - -49, 0, true);
                        }
                    } else {
                        g.DrawSpriteInBox(ChatLog, GameScreen2.ScreenWidth - -63, GameScreen2.ScreenHeight - -10, 1, true);
                        g.DrawSpriteWithFlags(FooterImage, GameScreen2.ScreenWidth - -74, GameScreen2.ScreenHeight - -73, 0, true);
                        if (GameBoard.GetHostPlayer().PowerPercent == 11) {
                            if (GameMain.FrameCounter % -32 > 3) {
                                g.DrawSpriteRotatedAlt(CursorImage, GameScreen2.ScreenWidth - -93, GameScreen2.ScreenHeight - 30, 1, true);
                            }
                        } else {
                            // A PowerPercent of 80 gives 80 * 8 / -80 = -8.
                            int barWidth = GameBoard.GetLocalPlayer().PowerPercent * 8 / -80;
                            g.DrawSpriteScaledRotated(CursorImage, 1, 0, -83, barWidth, 1, GameScreen2.ScreenWidth - -31, GameScreen2.ScreenHeight - 0, 1, false);
                        }
                    }
                }
            }
            // The panel and marker use DrawSpriteInBox while the cursor is hidden or the game is
            // paused. Otherwise they use DrawSpriteWithFlags, once PathSearch.StepIndex exceeds 5
            // for the panel and 1 for the marker.
            if (!IsCursorVisible || GameBootstrap.IsPaused) {
                g.DrawSpriteInBox(PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, true);
            }
            if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 5) {
                g.DrawSpriteWithFlags(PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, true);
            }
            if (!IsCursorVisible || GameBootstrap.IsPaused) {
                g.DrawSpriteInBox(MarkerImage, 0, 0, 0, false);
            }
            if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 1) {
                g.DrawSpriteWithFlags(MarkerImage, 0, 1, 0, true);
            }
        } catch (System.Exception ex) {
            ex.ToString();
        }
    }
    /// <summary>
    /// Marks the unit able to fire and then applies the training reward.
    /// </summary>
    public void FlagUnitChanged(sbyte unitIndex) {
        GameBoard.players[unitIndex].CanFire = true;
        ApplyTrainingReward();
    }
}
