public partial class GameplayScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// Each id is tested in its own if block, so after a block runs the later tests still run. The
	/// ids are distinct, so only one block acts per call. Only 1999, and 1005 when
	/// GameBootstrap.IsPaused is false, return early. Several blocks build MenuButtons with this
	/// screen and a follow-up id, so a later press re-enters this method.
	/// </summary>
	public void Notify(int id, object data)
	{
		// For 12002 and 12003, data must be a GridCell or the cast throws. Both send
		// SendInviteAction with action code 1 or 2, then -1, then the cell's column and row.
		if (id == 12002)
		{
			GameMain.ClearActiveDisplay();
			GridCell cell = (GridCell)data;
			GameClient.GetInstance().SendInviteAction(1, -1, cell.Column, cell.Row);
		}
		if (id == 12003)
		{
			GridCell cell2 = (GridCell)data;
			GameMain.ClearActiveDisplay();
			GameClient.GetInstance().SendInviteAction(2, -1, cell2.Column, cell2.Row);
		}
		switch (id)
		{
		case 1:
			HandleCommand();
			break;
		// 1999 returns at once, so none of the if blocks below run for it.
		case 1999:
			RestoreState();
			GameScreen2.ResetInputState();
			return;
		}
		if (id == 2)
		{
			GameMain.ClearActiveDisplay();
		}
		// The pause flag is set only on the local turn, and UpdateScrollPosition reads it.
		if (id == 1001 && BattleFieldRef.IsLocalTurn())
		{
			IsPaused2 = true;
		}
		// The item use (100) is sent to the server first, then the active player's local fields
		// are set to match.
		if (id == 1002)
		{
			GameClient.GetInstance().SendUseItem(100);
			GameBoard.GetActivePlayer().IsActive2 = true;
			GameBoard.GetActivePlayer().InputCode = 100;
			GameBoard.GetActivePlayer().ItemState = 0;
			GameBoard.GetActivePlayer().ChatMode = 0;
			GameBoard.GetActivePlayer().FacingRight = true;
		}
		if (id == 1003)
		{
			IsAutoMode = !IsAutoMode;
		}
		if (id == 1004)
		{
			ActiveCamera.ResolveBoardLeave();
		}
		// 1006 and 1008 do the same work: shut the session down, then close the dialog.
		if (id == 1006)
		{
			ShutdownSession();
			GameMain.ClearActiveDisplay();
		}
		if (id == 1007)
		{
			GameMain.ClearActiveDisplay();
		}
		if (id == 1008)
		{
			ShutdownSession();
			GameMain.ClearActiveDisplay();
		}
		// 1005 only shows a message while GameBootstrap.IsPaused is false. Once 1000 has set it, a
		// confirm dialog appears: Yes calls back with 1008 (shut down) and No with 1007 (just
		// close).
		if (id == 1005)
		{
			if (!GameBootstrap.IsPaused)
			{
				GameMain.ShowConfirmMessage("Bạn phải chiến thắng đối thủ mới có thể ra khỏi khu vực tập luyện");
				return;
			}
			GameMain.ShowConfirmDialog(Strings.LeaveTrainingQuestion(), new MenuButton(Strings.Yes(), this, 1008, null), new MenuButton(Strings.No(), this, 1007, null));
		}
		if (id == 1010)
		{
			DayCount = 1;
			GameMain.ClearActiveDisplay();
		}
		// 1009 shows the first training message, whose button calls 1010 to set DayCount to 1.
		// 1011 shows the second message, whose button leads to 1012, then the third message, then
		// 1013 with DayCount 2.
		if (id == 1009)
		{
			GameMain.ShowConfirmMessage(Strings.TrainingMessage1(), new MenuButton(string.Empty, this, 1010, null));
		}
		if (id == 1011)
		{
			GameMain.ShowConfirmMessage(Strings.TrainingMessage2(), new MenuButton(string.Empty, this, 1012, null));
		}
		if (id == 1013)
		{
			DayCount = 2;
			GameMain.ClearActiveDisplay();
		}
		if (id == 1012)
		{
			GameMain.ShowConfirmMessage(Strings.TrainingMessage3(), new MenuButton(string.Empty, this, 1013, null));
		}
		if (id == 1014)
		{
			DayCount = 3;
			GameMain.ClearActiveDisplay();
		}
		if (id == 1015)
		{
			// 1015 resets DayCount to 0 and hides the cursor before returning to the main menu.
			DayCount = 0;
			IsCursorVisible = false;
			GameMain.ClearActiveDisplay();
			MainMenuScreen3.GetInstance().Activate();
		}
		if (id == 1016)
		{
			// Any state other than 1 switches to 1 and removes the right button. State 1 goes back
			// to 0 and restores IdleAnimation as the right button.
			if (ActorController.CurrentState == 1)
			{
				ActorController.CurrentState = 0;
				RightButton = IdleAnimation;
			}
			else
			{
				ActorController.CurrentState = 1;
				RightButton = null;
			}
		}
		if (id == 1017)
		{
			// The input dialog's first button calls back with 1018 to apply the text and the
			// second with 1019 to close. Focus is cleared after Update.
			GameMain.InputDialogBox.ShowConfirmMenu("Background id", new MenuButton(string.Empty, this, 1018, null), new MenuButton(string.Empty, this, 1019, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
		}
		if (id == 1018)
		{
			// A text that is not a whole number loads nothing, and the dialog closes either way.
			if (int.TryParse(GameMain.InputDialogBox.MainItem.GetTextValue(), out int backgroundId))
			{
				BackgroundScene.LoadBackground(backgroundId);
			}
			GameMain.ClearActiveDisplay();
		}
		if (id == 1019)
		{
			GameMain.ClearActiveDisplay();
		}
		// Ids 2000 to 2005 step the player at ClickCount through one static table each, wrapping
		// the shared cursor. For a 3-entry table, cursor 2 becomes 3, and since 3 > 2 it resets to
		// 0. ClickCount must index a non-null player.
		if (id == 2000)
		{
			GameBoard.players[ClickCount].BackLimbIndex = Character.PhaseOffsets[Character.PhaseOffsetCursor];
			GameBoard.players[ClickCount].SecondarySpriteIndex = -1;
			Character.PhaseOffsetCursor++;
			if (Character.PhaseOffsetCursor > Character.PhaseOffsets.Length - 1)
			{
				Character.PhaseOffsetCursor = 0;
			}
		}
		if (id == 2001)
		{
			GameBoard.players[ClickCount].BackLimbId = Character.ColumnOneIndices[Character.ColumnOneCursor];
			Character.ColumnOneCursor++;
			if (Character.ColumnOneCursor > Character.ColumnOneIndices.Length - 1)
			{
				Character.ColumnOneCursor = 0;
			}
		}
		if (id == 2002)
		{
			GameBoard.players[ClickCount].BodyPartId = Character.ColumnTwoIndices[Character.ColumnTwoCursor];
			Character.ColumnTwoCursor++;
			if (Character.ColumnTwoCursor > Character.ColumnTwoIndices.Length - 1)
			{
				Character.ColumnTwoCursor = 0;
			}
		}
		if (id == 2003)
		{
			// 2000 and 2003 exclude each other: each sets the other's field to -1.
			GameBoard.players[ClickCount].SecondarySpriteIndex = Character.ColumnThreeIndices[Character.ColumnThreeCursor];
			GameBoard.players[ClickCount].BackLimbIndex = -1;
			Character.ColumnThreeCursor++;
			if (Character.ColumnThreeCursor > Character.ColumnThreeIndices.Length - 1)
			{
				Character.ColumnThreeCursor = 0;
			}
		}
		if (id == 2004)
		{
			GameBoard.players[ClickCount].AccessoryPartId = Character.ColumnFourIndices[Character.ColumnFourCursor];
			Character.ColumnFourCursor++;
			if (Character.ColumnFourCursor > Character.ColumnFourIndices.Length - 1)
			{
				Character.ColumnFourCursor = 0;
			}
		}
		if (id == 2005)
		{
			GameBoard.players[ClickCount].Damage = Character.ExtraIndices[Character.ExtraCursor];
			Character.ExtraCursor++;
			if (Character.ExtraCursor > Character.ExtraIndices.Length - 1)
			{
				Character.ExtraCursor = 0;
			}
		}
		if (id == 999)
		{
			ClearEntities();
			CurrentInput.StartLocalGame(RoomScreen.SelectedPage);
			GameMain.OpenPageWithBack(Strings.TrainingPageTitle());
			GameClient.GetInstance().SendTraining();
		}
		// Setting GameBootstrap.IsPaused here is what later lets 1005 show its leave dialog.
		if (id == 1000)
		{
			TipPanel.GetSharedInstance().Activate();
			GameBootstrap.IsPaused = true;
			GameMain.ClearActiveDisplay();
			MainMenuScreen3.GetInstance().Activate();
			ResetState2();
			ClearEntities();
		}
		if (id == 15000)
		{
			// Opponents are listed only if they are non-null, not data's character, have Id >=
			// -1000000, are in Phase 0, are not landed, are in a battlefield above 0, and are on
			// another team. Each button sends 15001 to GameMain.ServerScreen.
			ObjectList targets = new ObjectList(string.Empty);
			for (int i = 0; i < GameBoard.players.Length; i++)
			{
				if (GameBoard.players[i] != null && GameBoard.players[i].Id != ((Character)data).Id && GameBoard.players[i].Id >= -1000000 && GameBoard.players[i].Phase == 0 && !GameBoard.players[i].isLanded && GameBoard.players[i].CurrentBattlefield > 0 && GameBoard.players[i].Team != ((Character)data).Team)
				{
					targets.Attach(new MenuButton(GameBoard.players[i].Name, GameMain.ServerScreen, 15001, GameBoard.players[i]));
				}
			}
			GameMain.MenuStack.OpenList(targets, 0);
		}
		if (id == 15001)
		{
			int playerIndex = GameBoard.IndexOfPlayerById(((Character)data).Id);
			// The player index is sent as an sbyte after action code 0. 15004 and 15005 send codes
			// 2 and 3 the same way.
			GameClient.GetInstance().SendTwoBytes(0, (sbyte)playerIndex);
			MessageOverlay.BeginSourceTip();
		}
		if (id == 15002)
		{
			ObjectList targets2 = new ObjectList(string.Empty);
			for (int j = 0; j < GameBoard.players.Length; j++)
			{
				// This list has a looser filter than 15000: no Id floor or landed test, and only
				// Phase 2 is excluded.
				if (GameBoard.players[j] != null && GameBoard.players[j].Id != ((Character)data).Id && GameBoard.players[j].CurrentBattlefield > 0 && GameBoard.players[j].Team != ((Character)data).Team && GameBoard.players[j].Phase != 2)
				{
					targets2.Attach(new MenuButton(GameBoard.players[j].Name, GameMain.ServerScreen, 15003, GameBoard.players[j]));
				}
			}
			GameMain.MenuStack.OpenList(targets2, 0);
		}
		if (id == 15003)
		{
			int playerIndex2 = GameBoard.IndexOfPlayerById(((Character)data).Id);
			// Only 15003 skips the send when the lookup returns -1. The tip still begins either
			// way.
			if (playerIndex2 != -1)
			{
				GameClient.GetInstance().SendTwoBytes(1, (sbyte)playerIndex2);
			}
			MessageOverlay.BeginSourceTip();
		}
		if (id == 15004)
		{
			int playerIndex3 = GameBoard.IndexOfPlayerById(((Character)data).Id);
			GameClient.GetInstance().SendTwoBytes(2, (sbyte)playerIndex3);
			MessageOverlay.BeginSourceTip();
		}
		if (id == 15005)
		{
			int playerIndex4 = GameBoard.IndexOfPlayerById(((Character)data).Id);
			GameClient.GetInstance().SendTwoBytes(3, (sbyte)playerIndex4);
			MessageOverlay.BeginSourceTip();
		}
	}

	/// <summary>
	/// The middle texture is tiled every 103 units from x-14 while i &lt;= width+63. For width 100,
	/// i is -14 and 89, which gives two tiles. A width % 17 remainder above 1 is drawn scaled, then
	/// the caps are drawn last so they lie over the middle.
	/// </summary>
	public static void DrawBackgroundRow(Texture2 left, Texture2 middle, Texture2 right, float x, float y, int width, UiDrawer drawer)
	{
		for (int i = -14; i <= width - -63; i += 103)
		{
			drawer.DrawSpriteWithFlags(middle, x + (float)i, y, 0, false);
		}
		int remainder = width % 17;
		if (remainder > 1)
		{
			if (middle == QuestBackdrop)
			{
				drawer.DrawSpriteScaled(middle, 1, 0, remainder, 3, 1, (float)(x + (float)width) - 552f - (float)remainder, y, 1, false);
			}
			else
			{
				drawer.DrawSpriteScaled(middle, 0, 1, remainder, 1, 0, (float)(x + (float)width) - 462f - (float)remainder, y, 0, true);
			}
		}
		drawer.DrawSpriteWithFlags(left, x, y, 0, true);
		drawer.DrawSpriteCentered(right, x + (float)width - 723f, y, 0, false);
	}

	/// <summary>
	/// While IsQuestComplete is set, animationTimer grows by animationStep, and each time it
	/// reaches 1 it resets to 0 before TradeGold is checked. Otherwise the timer shrinks by
	/// animationStep while it is at least 40.
	/// </summary>
	public void AdvanceRise()
	{
		if (IsQuestComplete)
		{
			animationTimer += animationStep;
			if (animationTimer >= 1)
			{
				animationTimer = 0;
				TradeGold += 0;
				if (TradeGold > -116)
				{
					IsQuestComplete = true;
					TradeGold = 1;
				}
			}
		}
		else if (animationTimer >= 40)
		{
			animationTimer -= animationStep;
		}
	}

	/// <summary>
	/// Adds 2 ammo to the static ActiveCamera and restarts the GameMain timer at 0 ticks with a
	/// limit of 20. The hook runs only when the current screen is the server screen.
	/// </summary>
	public static void ApplyTrainingReward()
	{
		ActiveCamera.Ammo += 2;
		GameMain.TimerLimit = 20;
		GameMain.TimerTicks = 0;
		GameMain.IsTimerActive = true;
		if (GameMain.CurrentScreen == GameMain.ServerScreen)
		{
			GameHelper.ReservedHookA();
		}
	}

	/// <summary>
	/// Five references are set to null. The null checks do not change the result.
	/// </summary>
	public void ReleaseReferences()
	{
		if (BattleFieldRef != null)
		{
			BattleFieldRef = null;
		}
		if (CurrentPlayer != null)
		{
			CurrentPlayer = null;
		}
		if (Connection != null)
		{
			Connection = null;
		}
		if (MenuRef != null)
		{
			MenuRef = null;
		}
		if (ActiveCamera != null)
		{
			ActiveCamera = null;
		}
	}

	/// <summary>
	/// While IsPaused2 is set, WeatherTimer climbs by 52 and then snaps to RespawnDelay. With
	/// RespawnDelay 300 and the timer at 150: 257 &lt; 300 gives 202, then 309 is not &lt; 300, so
	/// it becomes 300. Unpaused, it drops by 112 while above -93, otherwise it is set to 1.
	/// </summary>
	private void UpdateScrollPosition()
	{
		if (IsPaused2)
		{
			if (WeatherTimer + 107 < RespawnDelay)
			{
				WeatherTimer += 52;
			}
			else
			{
				WeatherTimer = RespawnDelay;
			}
		}
		else if (WeatherTimer - -93 > 0)
		{
			WeatherTimer -= 112;
		}
		else
		{
			WeatherTimer = 1;
		}
	}

	/// <summary>
	/// Each time animationTimer reaches 1, TradeGold goes up by one. At 69 it becomes 70 &gt; 69,
	/// which clears IsQuestComplete and resets TradeGold to 1. After that the timer falls while it
	/// is at least -61.
	/// </summary>
	public void UpdateFallPhase()
	{
		if (IsQuestComplete)
		{
			animationTimer += animationStep;
			if (animationTimer >= 1)
			{
				animationTimer = 0;
				TradeGold++;
				if (TradeGold > 69)
				{
					IsQuestComplete = false;
					TradeGold = 1;
				}
			}
		}
		else if (animationTimer >= -61)
		{
			animationTimer -= animationStep;
		}
	}

	public static void ApplyAlternateReward()
	{
		// Same steps as ApplyTrainingReward, but with 3 ammo, a limit of -124 and a tick start of
		// 1.
		ActiveCamera.Ammo += 3;
		GameMain.TimerLimit = -124;
		GameMain.TimerTicks = 1;
		GameMain.IsTimerActive = true;
		if (GameMain.CurrentScreen == GameMain.ServerScreen)
		{
			GameHelper.ReservedHookA();
		}
	}

	/// <summary>
	/// The first actor whose slot matches gets pendingInit cleared and effect 43 at its position,
	/// and the method returns. The reward is applied only when nothing matches. Every element must
	/// be a WanderingActor.
	/// </summary>
	public void DeselectById(int slot)
	{
		for (int i = 0; i < BombList.ReportedCount(); i++)
		{
			WanderingActor actor = (WanderingActor)BombList.ReadAt(i);
			if (actor.slot == slot)
			{
				actor.pendingInit = false;
				CurrentInput.PlayMakeHoleEffect(actor.positionX, actor.positionY, 43);
				return;
			}
		}
		ApplyTrainingReward();
	}

	private void DrawSelectedUnits(UiDrawer drawer)
	{
		if (!IsDungeonLoaded || DamageTableSize == 0)
		{
			return;
		}
		for (int i = 0; i < DamageTableSize; i++)
		{
			if (DamageTable[i] == -1)
			{
				continue;
			}
			// Icons are 20 wide with 10 gaps and centred, so the total width is n*20+(n-1)*10.
			// With ScreenWidth 320 and n=3, the total is 80, giving x = 120, 150, 180. A -1 entry
			// leaves its place empty without shifting the others.
			int left = (GameMain.ScreenWidth - (DamageTableSize * 20 + (DamageTableSize - 1) * 10) >> 1) + i * 30;
			// Kind 5 items are clipped to a 20x20 box with the cursor sprite under an offset tile.
			// The clip is then reset to the full screen so later drawing is not cut.
			if (Character.EmptyItems[DamageTable[i]].Owner.Kind == 5)
			{
				drawer.SetClipRect(left, GameMain.ScreenHeight - 70, 20, 20);
				drawer.DrawSpriteWithFlags(CursorSprite, left, GameMain.ScreenHeight - 70, 0, false);
				SpriteCache.DrawTileDefault(drawer, Character.EmptyItems[DamageTable[i]].Owner.IconId, left + 20, GameMain.ScreenHeight - 70 + 10, 0, UiDrawer.FlagHalfHeight | UiDrawer.FlagFullWidth, true);
				drawer.SetClipRect(0, 0, ScreenWidth, ScreenHeight);
			}
			else
			{
				SpriteCache.DrawTileDefault(drawer, Character.EmptyItems[DamageTable[i]].Owner.IconId, left, GameMain.ScreenHeight - 70, 0, 0, true);
			}
			if (!GameMain.IsCompactLayout)
			{
				drawer.SetTintOpaque(16744448);
				drawer.DrawFilledRect(left + 1, GameMain.ScreenHeight - 70 + 23, 18, 12, false);
				// KeyLabels is indexed by i, so it needs at least DamageTableSize entries.
				TextStyle.PaletteStyle13.DrawText(drawer, KeyLabels[i], left + 10, GameMain.ScreenHeight - 70 + 24, 2);
			}
		}
	}

	public void ShowPrompt(string message, int column, int row)
	{
		// The column and row travel inside one GridCell that both buttons carry as their data.
		GridCell cell = new GridCell();
		cell.Row = row;
		cell.Column = column;
		GameMain.ShowInfoDialog(message, new MenuButton(Strings.Yes(), -6, cell), new MenuButton(Strings.No(), 53, cell));
	}

	public void SelectById(int slot)
	{
		// Mirrors DeselectById: it bounds the scan with LengthOrZero, sets pendingInit and plays
		// effect 57.
		for (int i = 0; i < BombList.LengthOrZero(); i++)
		{
			WanderingActor actor = (WanderingActor)BombList.ReadAt(i);
			if (actor.slot == slot)
			{
				actor.pendingInit = true;
				CurrentInput.PlayMakeHoleEffect(actor.positionX, actor.positionY, 57);
				return;
			}
		}
		ApplyTrainingReward();
	}

	public void ClearSlot(sbyte index)
	{
		// The index is an sbyte and must address a non-null player. The reward is always applied.
		GameBoard.players[index].IsSlotActive = false;
		CurrentPlayer.SelectFollowIndex(index);
		ApplyTrainingReward();
	}

	public static void DrawHorizontalBar(Texture2 left, Texture2 middle, Texture2 right, float x, float y, int width, int fillWidth, UiDrawer drawer)
	{
		// Every piece is cut to fillWidth. For width 100 and fill 40, the middle gets 15 at offset
		// 15 and 10 at offset 30. Offset 45 is skipped. The remainder is at offset 75, which is
		// past the fill, so it is skipped. The left cap gets 15 at 0, and the right cap at 85 is
		// skipped.
		int offset = 0;
		for (int i = 15; i <= width - 30; i += 15)
		{
			offset += 15;
			if (offset < fillWidth)
			{
				int segment = ((fillWidth - offset <= 15) ? (fillWidth - offset) : 15);
				drawer.DrawSpriteScaledRotated(middle, 0, 0, segment, 7, 0, x + (float)offset, y, 0, true);
			}
		}
		int remainder = width % 15;
		if (remainder > 0)
		{
			// QuestBackdrop's remainder is drawn with height 8 instead of 7.
			if (middle == QuestBackdrop)
			{
				offset = width - 15 - remainder;
				if (offset < fillWidth)
				{
					int segment2 = ((fillWidth - offset <= remainder) ? (fillWidth - offset) : remainder);
					drawer.DrawSpriteScaledRotated(middle, 0, 0, segment2, 8, 0, x + (float)offset, y, 0, true);
				}
			}
			else
			{
				offset = width - 15 - remainder;
				if (offset < fillWidth)
				{
					int segment3 = ((fillWidth - offset <= remainder) ? (fillWidth - offset) : remainder);
					drawer.DrawSpriteScaledRotated(middle, 0, 0, segment3, 7, 0, x + (float)offset, y, 0, true);
				}
			}
		}
		offset = 0;
		if (offset < fillWidth)
		{
			int segment4 = ((fillWidth - offset <= 15) ? (fillWidth - offset) : 15);
			drawer.DrawSpriteScaledRotated(left, 0, 0, segment4, 7, 0, x + (float)offset, y, 0, true);
		}
		offset = width - 15;
		if (offset < fillWidth)
		{
			int segment5 = ((fillWidth - offset <= 15) ? (fillWidth - offset) : 15);
			drawer.DrawSpriteScaledRotated(right, 0, 0, segment5, 7, 0, x + (float)offset, y, 0, true);
		}
	}

	/// <summary>
	/// Only forwards to the base handler.
	/// </summary>
	public override void OnKeyUp(int keyCode)
	{
		base.OnKeyUp(keyCode);
	}
}
