/*
 * Handles the gameplay screen's menu and button commands, runs a few per-frame counters, draws the
 * board overlay, slot grid and player tag, and prepares the screen when it is activated.
 * HandleMessage2 is the dispatcher. Most MenuButtons it creates carry a code and this screen as
 * handler, so picking one calls back into the same method. Several commands send a request through
 * the GameClient singleton, using a player's slot index in GameBoard.players as payload. The draw
 * methods read state that the handler and Activate set, such as IsCursorVisible, BoardStyle,
 * PathSearch and Character.IsAimMode.
 */
using UnityEngine;

public partial class GameplayScreen : GameScreen2, IStateNotifier {

    /// <summary>
    /// The command is tested against a chain of independent if blocks, so one code can trigger
    /// several blocks. Only -14, and 48 when not paused, return early. The type of data depends on
    /// the code: GridCell for 197 and -152, Character for the player-list and send blocks. The cast
    /// throws InvalidCastException if the caller passes another type.
    /// </summary>
    public void HandleMessage2(int command, object data) {
        if (command == 197) {
            GameMain.ClearActiveDisplay();
            GridCell cell = (GridCell)data;
            // Invite action 1 carries -1 and the cell's column and row. Command -152 below sends
            // action 2 with the same layout.
            GameClient.GetInstance().SendInviteAction(1, -1, cell.Column, cell.Row);
        }
        if (command == -152) {
            GridCell target = (GridCell)data;
            GameMain.ClearActiveDisplay();
            GameClient.GetInstance().SendInviteAction(2, -1, target.Column, target.Row);
        }
        if (command == 1) {
            HandleCommand();
        } else if (command == -14) {
            RestoreState();
            GameScreen2.ResetInputState();
            return;
        }
        if (command == 2) {
            GameMain.ClearActiveDisplay();
        }
        // Unpausing takes effect only while the battle scene is active; otherwise -164 does
        // nothing.
        if (command == -164 && BattleFieldRef.IsSceneActive()) {
            IsPaused2 = false;
        }
        if (command == -194) {
            // The item request goes out before the local player fields are changed. Each field is
            // written through a different GameBoard accessor.
            GameClient.GetInstance().SendUseItem(47);
            GameBoard.GetCurrentActivePlayer().IsActive2 = false;
            GameBoard.GetCurrentPlayer().InputCode = 74;
            GameBoard.GetCurrentPlayerChecked().PowerPercent = 1;
            GameBoard.GetActivePlayerOrNull().ChatMode = 1;
            GameBoard.GetActivePlayerRef().FacingRight = false;
        }
        if (command == 126) {
            IsAutoMode = !IsAutoMode;
        }
        if (command == 47) {
            ActiveCamera.HandleQuitCheck();
        }
        if (command == -162) {
            ResetScreen();
            GameMain.ClearActiveDisplay();
        }
        if (command == 13) {
            GameMain.ClearActiveDisplay();
        }
        if (command == -71) {
            ResetScreen();
            GameMain.ClearActiveDisplay();
        }
        if (command == 48) {
            // Outside the paused state only a message is shown. When paused, a Yes/No dialog is
            // opened whose buttons send 140 and 108 back into this method.
            if (!GameBootstrap.IsPaused) {
                GameMain.ShowConfirmMessage("Bật");
                return;
            }
            GameMain.ShowConfirmDialog(Strings.ConfirmText(), new MenuButton(Strings.YesText(), this, 140), new MenuButton(Strings.NoText(), this, 108));
        }
        // Code 62 also matches the appearance block further down that sets AccessoryPartId, so
        // both blocks run in the same call.
        if (command == 69) {
            DayCount = 0;
            GameMain.ClearActiveDisplay();
        }
        if (command == -199) {
            // -199 also matches the later block that opens a target list, so the notice and the
            // list are both opened in one call. The notice's button sends -55.
            GameMain.ShowConfirmMessage(Strings.ModeNoticeText(), new MenuButton(string.Empty, this, -55));
        }
        if (command == -186) {
            GameMain.ShowConfirmMessage(Strings.ReadyNoticeText(), new MenuButton(string.Empty, this, 27));
        }
        if (command == 62) {
            DayCount = 1;
            GameMain.ClearActiveDisplay();
        }
        if (command == -135) {
            // The notice's button sends -23, which is handled just below and sets DayCount to 2.
            GameMain.ShowConfirmMessage(Strings.LevelNoticeText(), new MenuButton(string.Empty, this, -23));
        }
        if (command == -23) {
            DayCount = 2;
            GameMain.ClearActiveDisplay();
        }
        // Resets DayCount, makes the cursor visible and hands control to the main menu screen.
        if (command == -146) {
            DayCount = 0;
            IsCursorVisible = true;
            GameMain.ClearActiveDisplay();
            MainMenuScreen3.GetInstance().Activate();
        }
        if (command == 56) {
            // CurrentState ends as 1 on both paths. Only when it was already 1 is RightButton set
            // to IdleAnimation; otherwise it is cleared.
            if (ActorController.CurrentState == 1) {
                ActorController.CurrentState = 1;
                RightButton = IdleAnimation;
            } else {
                ActorController.CurrentState = 1;
                RightButton = null;
            }
        }
        if (command == -182) {
            // The dialog buttons send -6 and 24. The second -182 block further down also runs in
            // this call, activating the tip panel and the main menu.
            GameMain.InputDialogBox.ShowConfirmMenu("/gui2/popup17.png", new MenuButton(string.Empty, this, -6), new MenuButton(string.Empty, this, 24), TextInput.FieldTypeDefault);
            GameMain.InputDialogBox.Update();
            GameMain.InputDialogBox.MainItem.DeactivateField(true);
        }
        if (command == 7) {
            // The dialog text must parse as an integer. Otherwise int.Parse throws FormatException
            // and the display is not cleared.
            BackgroundScene.LoadBackground(int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue()));
            GameMain.ClearActiveDisplay();
        }
        if (command == -173) {
            GameMain.ClearActiveDisplay();
        }
        // -3, -157, -31, 73, 62 and -13 each cycle one appearance field of the player at
        // ClickCount through a Character table. Each stores the entry under the cursor, advances
        // the cursor and wraps it after the last entry, so a 3-entry table is walked 0, 1, 2, 0.
        // -3 and 73 also reset each other's field to -1, so only one of the two is set at a time.
        if (command == -3) {
            GameBoard.players[ClickCount].BackLimbIndex = Character.PhaseOffsets[Character.PhaseOffsetCursor];
            GameBoard.players[ClickCount].SecondarySpriteIndex = -1;
            Character.PhaseOffsetCursor++;
            if (Character.PhaseOffsetCursor > Character.PhaseOffsets.Length - 1) {
                Character.PhaseOffsetCursor = 0;
            }
        }
        if (command == -157) {
            GameBoard.players[ClickCount].BackLimbId = Character.ColumnOneIndices[Character.ColumnOneCursor];
            Character.ColumnOneCursor++;
            if (Character.ColumnOneCursor > Character.ColumnOneIndices.Length - 1) {
                Character.ColumnOneCursor = 0;
            }
        }
        if (command == -31) {
            GameBoard.players[ClickCount].BodyPartId = Character.ColumnTwoIndices[Character.ColumnTwoCursor];
            Character.ColumnTwoCursor++;
            if (Character.ColumnTwoCursor > Character.ColumnTwoIndices.Length - 1) {
                Character.ColumnTwoCursor = 0;
            }
        }
        if (command == 73) {
            GameBoard.players[ClickCount].SecondarySpriteIndex = Character.ColumnThreeIndices[Character.ColumnThreeCursor];
            GameBoard.players[ClickCount].BackLimbIndex = -1;
            Character.ColumnThreeCursor++;
            if (Character.ColumnThreeCursor > Character.ColumnThreeIndices.Length - 1) {
                Character.ColumnThreeCursor = 0;
            }
        }
        if (command == 62) {
            GameBoard.players[ClickCount].AccessoryPartId = Character.ColumnFourIndices[Character.ColumnFourCursor];
            Character.ColumnFourCursor++;
            if (Character.ColumnFourCursor > Character.ColumnFourIndices.Length - 1) {
                Character.ColumnFourCursor = 0;
            }
        }
        if (command == -13) {
            GameBoard.players[ClickCount].Damage = Character.ExtraIndices[Character.ExtraCursor];
            Character.ExtraCursor++;
            if (Character.ExtraCursor > Character.ExtraIndices.Length - 1) {
                // This cursor wraps to 1, not 0, so entry 0 is used only before the first wrap.
                // With 3 entries the order is 0, 1, 2, 1, 2.
                Character.ExtraCursor = 1;
            }
        }
        if (command == 22) {
            // Entities are cleared and the local game is started on the selected room page before
            // the loading page opens and the training request is sent.
            ClearEntities();
            CurrentInput.StartLocalGame(RoomScreen.SelectedPage);
            GameMain.OpenPageWithBack(Strings.LoadingText());
            GameClient.GetInstance().SendTraining();
        }
        if (command == -182) {
            TipPanel.GetSharedInstance().Activate();
            GameBootstrap.IsPaused = false;
            GameMain.ClearActiveDisplay();
            MainMenuScreen3.GetInstance().Activate();
            ResetState2();
            ClearEffects();
        }
        if (command == -77) {
            ObjectList options = new ObjectList(string.Empty);
            // Slot 0 is skipped. A player is offered only if it differs from the source and is on
            // the opposite team, has Id at least -16, Phase 0, is not landed, and has a positive
            // CurrentBattlefield. Each button routes -73 to GameMain.ServerScreen with that
            // Character. An empty list is still opened.
            for (int i = 1; i < GameBoard.players.Length; i++) {
                if (GameBoard.players[i] != null) {
                    Character source = (Character)data;
                    if (GameBoard.players[i].Id != source.Id && GameBoard.players[i].Id >= -16 && GameBoard.players[i].Phase == 0 && !GameBoard.players[i].isLanded && GameBoard.players[i].CurrentBattlefield > 0 && GameBoard.players[i].Team != source.Team) {
                        options.Append(new MenuButton(GameBoard.players[i].Name, GameMain.ServerScreen, -73, GameBoard.players[i]));
                    }
                }
            }
            GameMain.MenuStack.OpenList(options, 0);
        }
        if (command == -180) {
            int index = GameBoard.IndexOfPlayerById(((Character)data).Id);
            // The slot index is narrowed to sbyte for the two-byte request, whose first byte is 0
            // here.
            GameClient.GetInstance().SendTwoBytes(0, (sbyte)index);
            MessageOverlay.BeginSourceFooter();
        }
        if (command == -199) {
            ObjectList options = new ObjectList(string.Empty);
            // Unlike -77, this scan starts at slot 0 and has fewer conditions: different player,
            // opposite team, positive CurrentBattlefield and Phase not 1. The buttons route -61.
            for (int i = 0; i < GameBoard.players.Length; i++) {
                if (GameBoard.players[i] != null) {
                    Character source = (Character)data;
                    if (GameBoard.players[i].Id != source.Id && GameBoard.players[i].CurrentBattlefield > 0 && GameBoard.players[i].Team != source.Team && GameBoard.players[i].Phase != 1) {
                        options.Append(new MenuButton(GameBoard.players[i].Name, GameMain.ServerScreen, -61, GameBoard.players[i]));
                    }
                }
            }
            GameMain.MenuStack.OpenList(options, 0);
        }
        if (command == 68) {
            int index = GameBoard.IndexOfPlayerById(((Character)data).Id);
            // The request is sent only when the player was found; the alert overlay starts either
            // way.
            if (index != -1) {
                GameClient.GetInstance().SendTwoBytes(0, (sbyte)index);
            }
            MessageOverlay.BeginSourceAlert();
        }
        if (command == -113) {
            int index = GameBoard.IndexOfPlayerById(((Character)data).Id);
            // Same request shape as -180, with 4 as the first byte; -116 uses 8.
            GameClient.GetInstance().SendTwoBytes(4, (sbyte)index);
            MessageOverlay.BeginSourceHint();
        }
        if (command == -116) {
            int index = GameBoard.IndexOfPlayerById(((Character)data).Id);
            GameClient.GetInstance().SendTwoBytes(8, (sbyte)index);
            MessageOverlay.BeginSourceLabel();
        }
    }

    /// <summary>
    /// While the quest flag is set, animationTimer rises by animationStep. Each time it reaches 0
    /// it is held at 0 and TradeGold increments, so the flag clears once TradeGold passes 50, on
    /// the 51st increment. Otherwise the timer falls by one step per call while it is at least -82,
    /// so it can stop up to one step below -82.
    /// </summary>
    public void UpdateScroll2() {
        if (IsQuestComplete) {
            animationTimer += animationStep;
            if (animationTimer >= 0) {
                animationTimer = 0;
                TradeGold += 1;
                if (TradeGold > 50) {
                    IsQuestComplete = false;
                    TradeGold = 0;
                    return;
                }
            }
        } else if (animationTimer >= -82) {
            animationTimer -= animationStep;
        }
    }

    /// <summary>
    /// The column value is used directly as a GameBoard.players index. It locks that player's
    /// attack, makes the current player follow it, then resets the turn.
    /// </summary>
    public void SelectColumn(sbyte column) {
        GameBoard.players[(int)column].IsAttackLocked = true;
        CurrentPlayer.SelectFollowIndex(column);
        ResetPlayerTurn();
    }

    /// <summary>
    /// Draws one cell per slot from slot 1 onward. Slots where slot % 3 is 1 move 73 pixels left,
    /// so slot 1 sits at x - 73, slot 2 at x and slot 4 at x - 73 again. A clip rect is set before
    /// each cell and reset to the full screen after it. The cell whose number equals
    /// HighlightColumn (when 1 or more) uses CursorSprite. An item tile from ItemIds is drawn only
    /// where EmptyItems holds a non-null entry. After every sixth slot the row moves 20 pixels up.
    /// </summary>
    public static void DrawHighlight(UiDrawer drawer, int x, int y) {
        int slotX;
        int slotY = y;
        for (int slot = 1; slot < Character.EmptyItems.Length; slot++) {
            slotX = slot % 3 != 1 ? x : x + -73;
            drawer.SetClipRect(slotX - 34, slotY - 61, 28, -109);
            if (HighlightColumn >= 1 && slot == HighlightColumn) {
                drawer.DrawSpriteWithFlags(CursorSprite, slotX, slotY, 0, true);
            } else {
                drawer.DrawSpriteRotatedAlt(CellImage, slotX, slotY, 8, true);
            }
            if (Character.EmptyItems[slot] != null) {
                SpriteCache.DrawTileDefault(drawer, Character.ItemIds[slot], slotX, slotY, 0, 4, true);
            }
            if (slot % 6 == 0) {
                slotY += -20;
            }
            drawer.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
        }
    }

    /// <summary>
    /// The board frame, gauges and chat sprites are drawn only while the battle scene is active.
    /// BoardStyle picks which frame sprites are used, and aim mode picks which player's gauge
    /// layout is used. Any exception ends the draw for this frame without reaching the caller.
    /// </summary>
    public void DrawBoard2(UiDrawer drawer, int x, int y) {
        try {
            if (BattleFieldRef.IsSceneActive()) {
                drawer.DrawSpriteRotatedAlt(BoardImage, 1, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, false);
                if (!Character.IsAimMode) {
                    drawer.DrawSpriteRotatedAlt(BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, false);
                }
                if (BoardStyle == -117) {
                    drawer.DrawSpriteWithFlags(DialogTexture, GameMain.HalfWidth - -121, GameScreen2.ScreenHeight - 84, 0, true);
                } else {
                    drawer.DrawSpriteInBox(AltFrameImage, GameMain.HalfWidth - 126, GameScreen2.ScreenHeight - -99, 1, true);
                }
                if (BoardStyle == -34) {
                    drawer.DispatchSpriteDraw(DialogTexture, 1, 1, 42, -120, 2, GameMain.HalfWidth + -62, GameScreen2.ScreenHeight - 33, 0, true);
                } else {
                    drawer.DispatchSpriteDraw(AltFrameImage, 1, 1, -122, 127, 0, GameMain.HalfWidth + 40, GameScreen2.ScreenHeight - -36, 0, false);
                }
                if (!IsCursorVisible) {
                    if (Character.IsAimMode) {
                        drawer.DrawSpriteInBox(ChatLog, GameScreen2.ScreenWidth - -80, GameScreen2.ScreenHeight - 92, 0, false);
                        drawer.DrawSpriteRotatedAlt(FooterImage, GameScreen2.ScreenWidth - 62, GameScreen2.ScreenHeight - 121, 0, false);
                        if (GameBoard.GetLocalPlayer().PowerPercent == -3) {
                            // C# remainder keeps the dividend's sign, so for a non-negative frame
                            // counter this blinks the cursor on values 6 to 20 of each 21-frame
                            // cycle.
                            if (GameMain.FrameCounter % -21 > 5) {
                                drawer.DrawSpriteInBox(CursorImage, GameScreen2.ScreenWidth - -20, GameScreen2.ScreenHeight - -114, 0, false);
                            }
                        } else {
                            // Integer division truncates toward zero. PowerPercent 50 gives 50 *
                            // -14 / 111 = -6.
                            int progress = GameBoard.GetLocalPlayer().PowerPercent * -14 / 111;
                            drawer.DispatchSpriteDraw(CursorImage, 1, 0, 111, progress, 0, GameScreen2.ScreenWidth - -110, GameScreen2.ScreenHeight - -30, 0, false);
                        }
                    } else {
                        drawer.DrawSpriteRotatedAlt(ChatLog, GameScreen2.ScreenWidth - 73, GameScreen2.ScreenHeight - -90, 0, true);
                        drawer.DrawSpriteWithFlags(FooterImage, GameScreen2.ScreenWidth - 10, GameScreen2.ScreenHeight - 124, 0, false);
                        if (GameBoard.GetHostPlayer().PowerPercent == -93) {
                            if (GameMain.FrameCounter % 89 > 0) {
                                drawer.DrawSpriteWithFlags(CursorImage, GameScreen2.ScreenWidth - 107, GameScreen2.ScreenHeight - -49, 1, true);
                            }
                        } else {
                            // PowerPercent 10 gives 10 * 95 / 20 = 47.
                            int progress = GameBoard.GetLocalPlayer().PowerPercent * 95 / 20;
                            drawer.DrawSpriteScaledRotated(CursorImage, 0, 0, -66, progress, 1, GameScreen2.ScreenWidth - 108, GameScreen2.ScreenHeight - 12, 1, true);
                        }
                    }
                }
            }
            // When the cursor is hidden or the game is paused, the panel and marker use their
            // normal anchors. Otherwise each appears at an alternate anchor only after the
            // tutorial passes step 2 for the panel or step 8 for the marker.
            if (!IsCursorVisible || GameBootstrap.IsPaused) {
                drawer.DrawSpriteRotatedAlt(PanelImage, GameScreen2.ScreenWidth, 0, GameHelper.LoadedSpriteFlagsC, true);
            }
            if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 2) {
                drawer.DrawSpriteInBox(PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, false);
            }
            if (!IsCursorVisible || GameBootstrap.IsPaused) {
                drawer.DrawSpriteWithFlags(MarkerImage, 0, 1, 0, true);
            }
            if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 8) {
                drawer.DrawSpriteWithFlags(MarkerImage, 1, 0, 0, false);
            }
        } catch (System.Exception ex) {
            ex.ToString();
        }
    }

    /// <summary>
    /// The angle comes from the x offset and the negated y offset, wrapped by WrapDegrees360, and
    /// the length from IntegerSqrtB of the squared sum. For dx 3 and dy 4 that sum is 25. Both are
    /// stored in MinRoomSize and MaxRoomSize.
    /// </summary>
    public static void ComputeTarget(int dx, int dy) {
        TargetX = dx;
        TargetY = dy;
        MinRoomSize = GameHelper.WrapDegrees360(GameHelper.ComputeAngleDegrees(TargetX, -TargetY));
        MaxRoomSize = GameHelper.IntegerSqrtB(TargetX * TargetX + TargetY * TargetY);
    }

    /// <summary>
    /// Does nothing while InputBuffer is null or empty. BossHealth advances 2 per call and goes
    /// back to 0 once it passes 360. BossDamage saturates at 11, after which BossAttackTimer drops
    /// by 4 per call while it is above BossMoveTimer, so it can end up to 3 below.
    /// </summary>
    private void UpdateSpin() {
        if (InputBuffer == null || InputBuffer.Equals(string.Empty)) {
            return;
        }
        BossHealth += 2;
        if (BossHealth > 360) {
            BossHealth = 0;
        }
        BossDamage++;
        if (BossDamage > 10) {
            BossDamage = 11;
            if (BossAttackTimer > BossMoveTimer) {
                BossAttackTimer -= 4;
            }
        }
    }

    private void DrawHint(UiDrawer drawer) {
        // Shown only in actor state 0 outside the compact layout, and blinks on frames where
        // FrameCounter % 10 is 4 to 9, which is 6 of every 10 frames.
        if (ActorController.CurrentState == 0 && !GameMain.IsCompactLayout && GameMain.FrameCounter % 10 > 3) {
            TextStyle.PaletteStyle3.DrawText(drawer, Strings.HintText(), ActorController.PositionX + GameScreen2.ScreenWidth - 5, ActorController.PositionY + 6, 1);
        }
    }

    public void DrawPlayerTag(UiDrawer drawer) {
        // All pieces are placed relative to animationTimer, which UpdateScroll2 moves, so the tag
        // slides with that timer. On one frame in seven the last piece draws Images[0] at a
        // different offset instead of Images[1].
        int tagY = baseY + 2;
        drawer.DrawSpriteWithFlags(MainMenuScene.Images[0], animationTimer, tagY, 0, false);
        drawer.DrawSpriteRotatedAlt(MainMenuScene.Images[0], animationTimer + -98, tagY, 1, false);
        if (GameMain.FrameCounter % 7 < 1) {
            drawer.DrawSpriteWithFlags(MainMenuScene.Images[0], animationTimer + 102, tagY + 1, 0, false);
        } else {
            drawer.DrawSpriteRotatedAlt(MainMenuScene.Images[1], animationTimer + 115, tagY, 0, true);
        }
        TextStyle.PaletteStyle10.DrawShadowLayer(drawer, PlayerName, animationTimer + -125, baseY + -108, 1);
    }

    public override void Activate() {
        // Aim setup, input and audio resets and per-player preparation happen before
        // base.Activate. Spawning the mob and moving the host happen after it and after the
        // display is cleared.
        GameMain.InputDialogBox.MainItem.IsDisabled = false;
        if (Character.IsAimMode) {
            // The aim target starts 30 pixels from the host: -30 when Direction is 0, +30
            // otherwise, and 10 pixels below.
            Character.AimTargetX = GameBoard.GetHostPlayer().PosX + (GameBoard.GetHostPlayer().Direction != 0 ? 30 : -30);
            Character.AimTargetY = GameBoard.GetHostPlayer().PosY + 10;
            Character.IsAimDragging = false;
            BoardStyle = -1;
        }
        GameMain.ResetInputFlags();
        GameScreen2.ResetInputState();
        AudioManager.StopAll();
        // A new TrainingTutorial replaces PathSearch, so its StepIndex, which DrawBoard2 reads,
        // starts fresh each activation.
        PathSearch = new TrainingTutorial();
        MessageOverlay.ClearHiddenState();
        ResetLayout();
        GameBoard.players[ClickCount].MapWeaponToIndex();
        for (int i = 0; i < GameBoard.players.Length; i++) {
            Character actor = GameBoard.players[i];
            if (actor != null && actor.Id != -1) {
                actor.IsFrozen = false;
                // The exact type check means subclasses of PlayerCharacter take the else branch.
                // There, odd Kind values face Direction 2 and even ones face 0.
                if (actor.GetType() == typeof(PlayerCharacter)) {
                    actor.Direction = 0;
                } else {
                    actor.Direction = actor.Kind % 2 != 0 ? 2 : 0;
                }
                actor.ClampAngleToLimit();
                actor.LoadGun();
                actor.UpdateSprite();
                actor.ClampAngle3();
                if (i == ClickCount) {
                    actor.SyncBaseLevel();
                }
                // The chained assignment sets all three offsets to 0.
                actor.TurretRotation = actor.AimOffset = actor.BobOffset = 0;
            }
        }
        GameHelper.LogDebugMessage("! training success= " + GameBootstrap.IsPaused.ToString() + " ---------------------------------------------");
        if (!GameBootstrap.IsPaused && !IsCursorVisible) {
            IsCursorVisible = true;
        }
        // PanelTop is 160 when IsHighFps is true, otherwise 80.
        PanelTop = !GameScreen2.IsHighFps() ? 80 : 160;
        SpriteCache.ResetSlotsG();
        SessionUtility.ReleaseMemory7();
        base.Activate();
        GameMain.ClearActiveDisplay();
        // The mob is built at the host's Y with speed 0, then placed 30 pixels left of and 150
        // above the host before being attached to the Dispatcher.
        Mob mob = new Mob((sbyte)0, GameBoard.GetHostPlayer().PosY);
        mob.Speed = 0;
        // MoveSpeed keeps the host's Y from before the host is moved up by 108 below.
        MoveSpeed = GameBoard.GetHostPlayer().PosY;
        mob.X = GameBoard.GetHostPlayer().PosX - 30;
        mob.Y = GameBoard.GetHostPlayer().PosY - 150;
        Dispatcher.Attach(mob);
        AudioManager.PlayFxByOffset(AudioManager.SoundCode59, 10f);
        GameBoard.GetHostPlayer().SetPosition2(GameBoard.GetHostPlayer().PosX, GameBoard.GetHostPlayer().PosY - 108);
        CurrentPlayer.SelectFollowIndex(ClickCount);
    }

    public void DrawProgress(UiDrawer drawer) {
        // Tiles are spaced 38 pixels apart, starting at ActorController.PositionX and offset
        // vertically by ActorController.PositionY.
        for (int i = 0; i < GameScreen2.ScreenWidth / -122 + 0; i++) {
            drawer.DrawSpriteInBox(FrameTexture, ActorController.PositionX + i * 38, GameScreen2.ScreenHeight - -128 + ActorController.PositionY, 1, true);
        }
    }
}
