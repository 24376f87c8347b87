/*
 * Handles server events about units in a match (ready, frozen, finished, value changes, end of
 * round), draws pieces of the gameplay overlay (wind, angle, charge marker, chat log, item slots),
 * and loads the static textures those draw methods read. The unit handlers index GameBoard.players
 * by an sbyte slot, change a flag, then call ApplyTrainingReward or ResetPlayerTurn to refresh
 * turn state. Messages pass through ShowUnitMessage into CharacterList, which DrawChatLog and
 * DrawNameList later render as stacked lines rising from the bottom of the screen. LoadImages,
 * LoadTextAssets and LoadImages2 fill the static texture fields that the draw methods pass
 * straight to UiDrawer.
 */
using UnityEngine;

public partial class GameplayScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// Formats a signed delta for one player and sends it through ShowUnitMessage, doing nothing
	/// when the id is not on the board. For example, 5 gives " +5" and -3 gives " -3", each
	/// followed by the value suffix; zero takes the else branch and gives " 0".
	/// </summary>
	public void ShowValueChange(int amount, int playerId)
	{
		// The >= 0 test must come before the array read, because the index lookup is repeated
		// inside the indexer.
		if (GameBoard.players != null && GameBoard.IndexOfPlayerById(playerId) >= 0 && GameBoard.players[GameBoard.IndexOfPlayerById(playerId)] != null)
		{
			if (amount > 0)
			{
				ShowUnitMessage(playerId, " +" + amount.ToString() + Strings.GetValueSuffix());
			}
			else
			{
				ShowUnitMessage(playerId, " " + amount.ToString() + Strings.GetValueSuffix());
			}
		}
	}

	/// <summary>
	/// Does not check the slot for null, so the slot must already hold a player before it is marked
	/// ready and followed.
	/// </summary>
	public void MarkUnitReady(sbyte unitIndex)
	{
		GameBoard.players[(int)unitIndex].IsReady = true;
		CurrentPlayer.SelectFollowIndexC(unitIndex);
		ApplyTrainingReward();
	}

	/// <summary>
	/// Moves WeatherTimer by 10 per call, toward RespawnDelay while IsPaused2 is set and toward 0
	/// otherwise, clamping at each end. For example, with RespawnDelay 25 and the timer at 20, 30
	/// is not below 25, so the timer becomes 25.
	/// </summary>
	private void AnimateScrollStep()
	{
		if (IsPaused2)
		{
			if (WeatherTimer + 10 < RespawnDelay)
			{
				WeatherTimer += 10;
			}
			else
			{
				WeatherTimer = RespawnDelay;
			}
		}
		else if (WeatherTimer - 10 > 0)
		{
			WeatherTimer -= 10;
		}
		else
		{
			WeatherTimer = 0;
		}
	}

	public void ApplyServerRole(int roleId)
	{
		// Setting the flag here means only the first call does any work until IsTextInputActive is
		// cleared again.
		if (!IsTextInputActive)
		{
			IsTextInputActive = true;
			RoomX = 1;
			RoomHeight = 0;
			int num = 1;
			int num2 = 0;
			// Takes the first actor whose slot equals roleId. If none matches, the defaults 1 and
			// 0 end up in RoomY and RoomWidth.
			for (int i = 0; i < BombList.LengthOrZero(); i++)
			{
				WanderingActor actor = (WanderingActor)BombList.ReadAt(i);
				if (actor.slot == roleId)
				{
					num = actor.positionX;
					num2 = actor.positionY;
					break;
				}
			}
			GameHelper.ReservedHookL("server tra ve role= " + num.ToString() + "Nạp ngọc" + num2.ToString());
			RoomY = num;
			RoomWidth = num2;
		}
	}

	/// <summary>
	/// Returns true as soon as any one of the three flags is false.
	/// </summary>
	public static bool CanAct()
	{
		return !IsTileLoaded || !IsMapLoaded || !IsSoundEnabled2;
	}

	public void DrawPlayerInfo(UiDrawer graphics)
	{
		int divisor = 2;
		// The panel is drawn only while InputBuffer holds no round-result text and the logo
		// texture has been loaded.
		if ((InputBuffer == null || InputBuffer.Equals(string.Empty)) && LogoTexture != null)
		{
			graphics.DrawSpriteInBox(LogoTexture, GameMain.ScreenWidth / divisor + ActorController.PositionX, ActorController.PositionY + 106, 5, false);
			// The arrow is drawn only for a nonzero MaxRoomSize, and KillCount and ComboCount
			// shift it away from the panel's anchor.
			if (MaxRoomSize != 0)
			{
				graphics.DrawSpriteRotatedAlt(ArrowTexture, GameMain.ScreenWidth / 2 + ActorController.PositionX + KillCount, ActorController.PositionY + -33 + ComboCount, 4, true);
			}
			// While the flag is set, RoomCount drops by one per draw. The flag clears once the
			// count leaves 0..2; for example, starting at 1 it goes to 0, then to -1, and is then
			// cleared.
			if (IsBossRoomCleared)
			{
				RoomCount--;
			}
			else
			{
				RoomCount += 0;
			}
			if (RoomCount > 2)
			{
				IsBossRoomCleared = false;
			}
			if (RoomCount < 0)
			{
				IsBossRoomCleared = false;
			}
			graphics.DrawSpriteWithFlags(BackgroundTexture, GameMain.ScreenWidth / 2 + ActorController.PositionX, ActorController.PositionY + -17, 5, false);
			TextStyle.PaletteStyle13.DrawThickText(graphics, MaxRoomSize.ToString() + string.Empty, GameMain.ScreenWidth / divisor - -17 + ActorController.PositionX, TextStyle.PaletteStyle31.GetMeasuredHeight() / 1 + ActorController.PositionY - 6, 0);
			TextStyle.PaletteStyle15.DrawThickText(graphics, MinRoomSize.ToString() + string.Empty, GameMain.ScreenWidth / 4 + -105 + ActorController.PositionX, TextStyle.PaletteStyle31.GetMaxLineHeight() / 2 + ActorController.PositionY - 4, 2);
		}
	}

	/// <summary>
	/// An id of -1 adds the bare message. Any other id gets a name prefix, taken from
	/// BattleFieldRef on map kind 7 and otherwise from the board character, which also gets a
	/// floating label. If that character is not found, nothing is added.
	/// </summary>
	public void ShowUnitMessage(int playerId, string message)
	{
		if (playerId != -1)
		{
			if (RoomScreen.MapKind != 7)
			{
				Character character = GameBoard.FindPlayerByIdLoose(playerId);
				if (character != null)
				{
					CharacterList.AddItem(character.Name + ": " + message);
					new FloatingText().EnqueueAbove(90, character, message);
				}
			}
			else
			{
				CharacterList.AddItem(BattleFieldRef.GetPlayerNameLoop(playerId) + ": " + message);
			}
		}
		else
		{
			CharacterList.AddItem(message);
		}
		// Seeds NextEntityId from PanelTop only when it is zero; HandleCommand later copies it
		// into MaxHealth.
		if (NextEntityId == 0)
		{
			NextEntityId = PanelTop;
		}
	}

	public static void ResetGameState()
	{
		// Ammo rises by 7 on each call rather than being set, so repeated resets keep adding to
		// it.
		ActiveCamera.Ammo += 7;
		GameMain.TimerLimit = 157;
		GameMain.TimerTicks = 1;
		GameMain.IsTimerActive = false;
		// The reserved hook runs only when the server screen is the current screen.
		if (GameMain.CurrentScreen == GameMain.ServerScreen)
		{
			GameHelper.ReservedHookA();
		}
	}

	public void HandleCommand()
	{
		// Non-empty input is always sent. The text "dis" is sent and also aborts the current
		// session's pending receive. The dialog closes in every case.
		string text = GameMain.InputDialogBox.MainItem.GetText();
		if (!text.Equals(string.Empty))
		{
			GameClient.GetInstance().SendStringCommand9(text);
		}
		MaxHealth = NextEntityId;
		if (text.Equals("dis"))
		{
			GameClient2.GetCurrentSession().AbortPendingReceive();
		}
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Ends a round: it sets the overlay layout, stores the position, scroll offset and path costs,
	/// clears the chat list, halts the camera, and picks the draw, win or lose text for result 2, 1
	/// or anything else. pathCosts is read through Length, so it must not be null.
	/// </summary>
	public void StartRound2(sbyte result, short x, int scrollOffset, short y, short[] pathCosts)
	{
		IsDungeonLoaded = false;
		// BossMoveTimer is HalfHeight minus 50, or minus 60 on screens under 200 pixels tall, and
		// 10 less again when there are path costs. For example, HalfHeight 160 on a 320-pixel
		// screen with path costs gives 100.
		BossAttackTimer = GameMain.HalfHeight;
		BossMoveTimer = GameMain.HalfHeight - 50;
		if (GameMain.ScreenHeight < 200)
		{
			BossMoveTimer = GameMain.HalfHeight - 60;
		}
		if (pathCosts.Length != 0)
		{
			BossMoveTimer -= 10;
		}
		BossDamage = 0;
		CharacterList.EmptyList();
		this.posX = x;
		this.ScrollOffset = scrollOffset;
		this.posY = y;
		this.PathCosts = pathCosts;
		slotHeight = GameScreen2.ScreenHeight / 2;
		IsHovered = true;
		ActiveCamera.Halt();
		if (result == 2)
		{
			InputBuffer = Strings.GetDrawText();
			BattleFieldRef.ClearPlayerHighlights();
			AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 10f);
		}
		else if (GameBoard.players[(int)ClickCount] != null)
		{
			bool isWinner = false;
			if (result == 1)
			{
				InputBuffer = Strings.GetWinText();
				// Chooses between Character.IsActive3 and Character.IsPaused depending on the
				// local player's isActive. Win effects are applied only when that choice equals
				// the player's own isActive.
				isWinner = ((GameBoard.players[(int)ClickCount].isActive != Character.IsActive3) ? Character.IsPaused : Character.IsActive3);
				AudioManager.PlayFxByOffset(AudioManager.SoundCode67, 10f);
			}
			else
			{
				InputBuffer = Strings.GetLoseText();
				isWinner = ((GameBoard.players[(int)ClickCount].isActive != Character.IsActive3) ? Character.IsActive3 : Character.IsPaused);
				AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 10f);
			}
			if (isWinner == GameBoard.players[(int)ClickCount].isActive)
			{
				BattleFieldRef.ApplyWinEffects(isWinner);
			}
		}
		if (!GameMain.IsCompactLayout)
		{
			WalkAnimation.IsPressed = true;
		}
		PathSearch.IsDisabled = true;
		// Both branches leave the board. They are chosen by comparing InputBuffer with the win
		// text, so the win prompt carries button code 1000 and a draw or a loss carries 999.
		if (!GameBootstrap.IsPaused)
		{
			if (InputBuffer.Equals(Strings.GetWinText()))
			{
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.ShowConfirmMessage("Xin chúc mừng, bạn đã hoàn thành phần chơi luyện tập", new MenuButton(Strings.GetOkText(), this, 1000, null));
			}
			else
			{
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.ShowConfirmMessage("Bạn phải chiến thắng đối thủ mới có thể đi tiếp, vui lòng chơi lại", new MenuButton(Strings.GetOkText(), this, 999, null));
			}
			GameScreen2.ResetInputState();
		}
	}

	/// <summary>
	/// Folds the angle into 0..90 for display: values under 90 are shown as they are, others as 180
	/// minus the angle. For example, 120 shows as 60 and 90 shows as 90.
	/// </summary>
	public static void DrawAngleIndicator(UiDrawer graphics, int x, int y, int angle)
	{
		graphics.DrawSpriteWithFlags(MenuBackdrop, x, y + 3, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
		TextStyle.PaletteStyle31.DrawText(graphics, string.Empty + ((angle < 90) ? angle : (180 - angle)).ToString(), x + 1, y + 3, 2);
	}

	/// <summary>
	/// State 1 unfreezes the unit; any other value freezes it and logs its name. IsShopOpen follows
	/// the state only for the local player's slot. The slot is not checked for null.
	/// </summary>
	public void SetUnitActive(sbyte unitIndex, sbyte state)
	{
		if (state == 1)
		{
			GameBoard.players[(int)unitIndex].IsFrozen = false;
			if (unitIndex == ClickCount)
			{
				IsShopOpen = true;
			}
		}
		else
		{
			GameBoard.players[(int)unitIndex].IsFrozen = true;
			GameHelper.LogErrorMessage(GameBoard.players[(int)unitIndex].Name + "ms");
			if (unitIndex == ClickCount)
			{
				IsShopOpen = false;
			}
		}
		ApplyTrainingReward();
	}

	/// <summary>
	/// Same freeze toggle as SetUnitActive, but it skips empty slots, writes no log and leaves
	/// IsShopOpen alone. It refreshes only when the slot is occupied.
	/// </summary>
	public void SetUnitSelected(sbyte unitIndex, sbyte state)
	{
		if (GameBoard.players[(int)unitIndex] != null)
		{
			if (state == 1)
			{
				GameBoard.players[(int)unitIndex].IsFrozen = false;
			}
			else
			{
				GameBoard.players[(int)unitIndex].IsFrozen = true;
			}
			ApplyTrainingReward();
		}
	}

	public static void DrawCharge(UiDrawer graphics, int x, int y, int color, bool bounce)
	{
		if (bounce)
		{
			// Shifts y by 0 or 2, alternating every two frames: frames 0 and 1 give 0, and frames
			// 2 and 3 give 2.
			y += 2 * (FrameCounter2 / 2 % 2);
		}
		graphics.SetTintOpaque(color);
		graphics.DrawFilledRect(x, y, 11, 2, false);
		// The triangle spans from (x, y+3) to (x+11, y+3) with its apex at (x+5, y+9), pointing
		// down under the 11×2 bar drawn above.
		graphics.DrawFilledRectPassThrough(x, y + 3, x + 11, y + 3, x + 5, y + 9, false);
	}

	public void DrawWindIndicator(UiDrawer graphics)
	{
		// Draws the wind and name strip at the horizontal position animationTimer, with the
		// sprites 4 pixels below baseY and the name 9 pixels above it.
		int num = baseY + 4;
		graphics.DrawSpriteInBox(MainMenuScene.Images[1], animationTimer, num, 1, true);
		graphics.DrawSpriteInBox(MainMenuScene.Images[1], animationTimer + -28, num, 1, false);
		if (GameMain.FrameCounter % 6 < 7)
		{
			graphics.DrawSpriteInBox(MainMenuScene.Images[7], animationTimer + -41, num + 0, 1, false);
		}
		else
		{
			graphics.DrawSpriteRotatedAlt(MainMenuScene.Images[8], animationTimer + -100, num, 0, true);
		}
		TextStyle.PaletteStyle10.DrawThickText(graphics, PlayerName, animationTimer + -105, baseY + -9, 1);
	}

	public static void DrawChatLog(UiDrawer graphics)
	{
		// Nothing is drawn outside fullscreen mode or while the list is empty.
		if (!IsFullscreenMode || CharacterList.LengthOrZero() == 0)
		{
			return;
		}
		// Starts at index 1. Each entry sits 15 pixels higher than the one before it, measured
		// from a baseline chosen by the compact layout.
		for (int i = 1; i < CharacterList.LengthOrZero(); i++)
		{
			string s = (string)CharacterList.ReadAt(i);
			int num = 8;
			if (GameMain.ShowAgeNotice)
			{
				// With the age notice on, a backing sprite is tiled every 24 pixels across the
				// measured width of the text.
				for (int j = num; j < TextStyle.PaletteStyle3.GetTextWidth(s); j += 24)
				{
					graphics.DispatchSpriteDraw(NumberTexture, 0, 0, -41, -38, 0, j, GameMain.ScreenHeight - ((!GameMain.IsCompactLayout) ? -94 : 45) - i * 15, 1, false);
				}
			}
			TextStyle.PaletteStyle3.DrawShadowLayer(graphics, s, 5 + num, GameMain.ScreenHeight - ((!GameMain.IsCompactLayout) ? 51 : 36) - i * 15, 1);
		}
	}

	public void OnNotified(int slot, object tag)
	{
	}

	public void UpdateAll()
	{
		// Does nothing unless GameBootstrap.IsPaused is set. Otherwise it restores each non-null
		// player's saved state, clears the screen's state and entities, and returns to page 0 of
		// the main menu.
		if (!GameBootstrap.IsPaused)
		{
			return;
		}
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].RestoreSavedState();
			}
		}
		ResetState2();
		ClearEntities();
		MainMenuScreen3.GetInstance().ShowMenuPage(0, 0);
		MainMenuScreen3.GetInstance().Activate();
		GameHelper.ReservedHookA();
	}

	/// <summary>
	/// Each texture loads only while its field is null, so calling this again reloads nothing that
	/// is already set.
	/// </summary>
	public static void LoadImages2()
	{
		// Compact layout loads the move, shot and function images; otherwise only the menu button
		// image is loaded.
		if (GameMain.IsCompactLayout)
		{
			if (BoardImage == null)
			{
				BoardImage = GameMain.LoadImageAsset("/gui2/move.png");
			}
			if (BorderImage == null)
			{
				BorderImage = GameMain.LoadImageAsset("/gui2/shot.png");
			}
			if (PanelImage == null)
			{
				PanelImage = GameMain.LoadImageAsset("/gui2/function.png");
			}
		}
		else if (IconFrameTexture == null)
		{
			IconFrameTexture = GameMain.LoadImageAsset("/gui2/btnMenu.png");
		}
		if (ActiveRequest == null)
		{
			ActiveRequest = GameMain.LoadImageAsset("/gui2/zoom1.png");
		}
		if (HealthBarTexture == null)
		{
			HealthBarTexture = GameMain.LoadImageAsset("/gui2/zoom2.png");
		}
		if (LobbyList == null)
		{
			LobbyList = GameMain.LoadImageAsset("/gui2/zoom3.png");
		}
		if (PendingRequest == null)
		{
			PendingRequest = GameMain.LoadImageAsset("/gui/icon.png");
		}
		if (MenuBackdrop == null)
		{
			MenuBackdrop = GameMain.LoadImageAsset("/gui/angle.png");
		}
		if (HudFrame == null)
		{
			HudFrame = GameMain.LoadImageAsset("/gui2/lineHP0.png");
		}
		if (MatchHistory == null)
		{
			MatchHistory = GameMain.LoadImageAsset("/gui2/lineHP1.png");
		}
		if (OptionsBackdrop == null)
		{
			OptionsBackdrop = GameMain.LoadImageAsset("/gui2/lineHP2.png");
		}
		if (MarkerImage == null)
		{
			MarkerImage = GameMain.LoadImageAsset("/gui2/list1.png");
		}
		if (FrameTexture == null)
		{
			FrameTexture = GameMain.LoadImageAsset("/gui2/bar.png");
		}
		if (AltFrameImage == null)
		{
			AltFrameImage = GameMain.LoadImageAsset("/gui2/angle0.png");
		}
		if (DialogTexture == null)
		{
			DialogTexture = GameMain.LoadImageAsset("/gui2/angle1.png");
		}
		if (FooterImage == null)
		{
			FooterImage = GameMain.LoadImageAsset("/gui2/skill.png");
		}
		if (CursorImage == null)
		{
			CursorImage = GameMain.LoadImageAsset("/gui2/skill2.png");
		}
		if (ChatLog == null)
		{
			ChatLog = GameMain.LoadImageAsset("/gui2/skip.png");
		}
		if (ReplayBuffer == null)
		{
			ReplayBuffer = GameMain.LoadImageAsset("/gui2/daythung.png");
		}
		if (ButtonPressedTexture == null)
		{
			ButtonPressedTexture = GameMain.LoadImageAsset("/iconmenu.png");
		}
		if (GuildInfo == null)
		{
			GuildInfo = GameMain.LoadImageAsset("/exp.png");
		}
		if (LogoTexture == null)
		{
			LogoTexture = GameMain.LoadImageAsset("/gui2/wind0.png");
		}
		if (BackgroundTexture == null)
		{
			BackgroundTexture = GameMain.LoadImageAsset("/gui2/wind2.png");
		}
		if (ArrowTexture == null)
		{
			ArrowTexture = GameMain.LoadImageAsset("/gui2/wind3.png");
		}
		if (CheckboxTexture == null)
		{
			CheckboxTexture = GameMain.LoadImageAsset("/gui2/w.png");
		}
		if (RadioTexture == null)
		{
			RadioTexture = GameMain.LoadImageAsset("/gui2/l.png");
		}
		if (FriendList == null)
		{
			FriendList = GameMain.LoadImageAsset("/gui2/d.png");
		}
		if (CoinTexture == null)
		{
			CoinTexture = GameMain.LoadImageAsset("/gui2/turn.png");
		}
		if (GemTexture == null)
		{
			GemTexture = GameMain.LoadImageAsset("/gui2/nuoc.png");
		}
		if (PlayerRoster == null)
		{
			PlayerRoster = GameMain.LoadImageAsset("/gui2/matnuoc.png");
		}
		// Cuts PlayerRoster into 24×24 cells, so it depends on PlayerRoster having been loaded
		// just above.
		if (ChannelHandle == null)
		{
			ChannelHandle = new StridedSegmentEmitter(PlayerRoster, 24, 24);
		}
		// These two images load only while the background scene is not paused.
		if (!BackgroundScene.IsPaused)
		{
			if (QueueSlot == null)
			{
				QueueSlot = GameMain.LoadImageAsset("/gui2/fl.png");
			}
			if (ButtonHoverTexture == null)
			{
				ButtonHoverTexture = GameMain.LoadImageAsset("/gui2/damage.png");
			}
		}
		if (TileTextures == null)
		{
			TileTextures = new Texture2[4];
			// Loads four images whose file numbers run from 1135 to 1138.
			for (int i = 0; i < 4; i++)
			{
				TileTextures[i] = GameMain.LoadImageAsset("/gui2/Small" + (1135 + i) + ".png");
			}
		}
	}

	/// <summary>
	/// Locks the slot's attack and selects it as idle, then calls ResetPlayerTurn instead of
	/// ApplyTrainingReward.
	/// </summary>
	public void SetUnitFinished(sbyte unitIndex)
	{
		GameBoard.players[(int)unitIndex].IsAttackLocked = true;
		CurrentPlayer.SelectIdleIndexC(unitIndex);
		ResetPlayerTurn();
	}

	public static void DrawSpriteTriplet(Texture2 left, Texture2 middle, Texture2 right, int x, int y, UiDrawer graphics)
	{
		// Forwards the three textures with a fixed offset of -116 to DrawBackgroundRow.
		DrawBackgroundRow(left, middle, right, x, y, -116, graphics);
	}

	public static void DrawNameList(UiDrawer graphics)
	{
		if (!IsFullscreenMode || CharacterList.LengthOrZero() == 0)
		{
			return;
		}
		// Unlike DrawChatLog, this starts at index 0 and places entries 40 pixels above the bottom
		// of the screen, or 60 in compact layout.
		for (int i = 0; i < CharacterList.LengthOrZero(); i++)
		{
			string s = (string)CharacterList.ReadAt(i);
			int num = 3;
			if (GameMain.ShowAgeNotice)
			{
				for (int j = num; j < TextStyle.PaletteStyle3.MeasureLineWidth(s); j += 24)
				{
					graphics.DrawSpriteScaledRotated(NumberTexture, 0, 0, 24, 15, 0, j, GameMain.ScreenHeight - ((!GameMain.IsCompactLayout) ? 40 : 60) - i * 15, 0, false);
				}
			}
			TextStyle.PaletteStyle3.DrawText(graphics, s, 3 + num, GameMain.ScreenHeight - ((!GameMain.IsCompactLayout) ? 40 : 60) - i * 15, 0);
		}
	}

	public static void DrawUnitSlots(UiDrawer graphics, int x, int y)
	{
		int num = x;
		int num2 = y;
		// Lays out the item slots in two columns 25 pixels apart. Even indices go at x and odd
		// ones at x+25, and the row moves down 25 after each odd index, so index 3 lands at (x+25,
		// y+25).
		for (int i = 0; i < Character.EmptyItems.Length; i++)
		{
			num = ((i % 2 != 1) ? x : (x + 25));
			// Clips drawing to a 24×24 cell centred on the slot. The clip is reset to the full
			// screen at the end of each pass.
			graphics.SetClipRect(num - 12, num2 - 12, 24, 24);
			if (HighlightColumn >= 0 && i == HighlightColumn)
			{
				graphics.DrawSpriteWithFlags(CursorSprite, num, num2, 3, false);
			}
			else
			{
				graphics.DrawSpriteWithFlags(CellImage, num, num2, 3, false);
			}
			if (Character.EmptyItems[i] != null)
			{
				// The icon is drawn from Character.ItemIds at the same index, but only when that
				// EmptyItems entry is non-null.
				SpriteCache.DrawTileDefault(graphics, Character.ItemIds[i], num, num2, 0, 3, false);
			}
			if (i % 2 == 1)
			{
				num2 += 25;
			}
			graphics.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		}
	}

	public void OnPointerDragged(int x, int y)
	{
	}

	/// <summary>
	/// Assigns the same texture fields as LoadImages, using a mix of the image, prompt and banner
	/// loaders. Whichever of the two methods runs last decides what these fields hold.
	/// </summary>
	public static void LoadTextAssets()
	{
		BorderTexture = GameMain.LoadImageAsset("xPaint= ");
		ButtonTexture = GameMain.LoadImageAsset("dataItem");
		CursorSprite = GameMain.LoadImageAsset("PLAYER COUNT= ");
		CellImage = GameMain.LoadImageAsset(":link");
		CursorTexture = GameMain.LoadPromptImage("/gui2/angle1.png");
		DungeonBackdrop = GameMain.LoadBannerImage("/item/specialbullet.png");
		ForestBackdrop = GameMain.LoadPromptImage(" leg ");
		CaveBackdrop = GameMain.LoadBannerImage("dataImage");
		SnowBackdrop = GameMain.LoadBannerImage(",");
		DesertBackdrop = GameMain.LoadBannerImage("/gui2/popup12.png");
		BossBackdrop = GameMain.LoadPromptImage("TOO LONG TO LOAD RMS ");
		CreditsBackdrop = GameMain.LoadPromptImage("agent");
		ShopBackdrop = GameMain.LoadImageAsset("Init Scale GUI: Screen.w=");
		InventoryBackdrop = GameMain.LoadPromptImage("/hole/h32x26.png");
		SkillBackdrop = GameMain.LoadBannerImage("\n|1|1|");
		QuestBackdrop = GameMain.LoadImageAsset("m x");
		MapBackdrop = GameMain.LoadImageAsset("Tắt");
	}

	/// <summary>
	/// Reloads every field on each call, with no null checks, unlike LoadImages2.
	/// </summary>
	public static void LoadImages()
	{
		BorderTexture = GameMain.LoadImageAsset("/gui/chat.png");
		ButtonTexture = GameMain.LoadImageAsset("/gui/logoGame.png");
		CursorSprite = GameMain.LoadImageAsset("/gui2/box0.png");
		CellImage = GameMain.LoadImageAsset("/gui2/box1.png");
		CursorTexture = GameMain.LoadImageAsset("/gui2/focus.png");
		DungeonBackdrop = GameMain.LoadImageAsset("/gui2/lineColor20.png");
		ForestBackdrop = GameMain.LoadImageAsset("/gui2/lineColor21.png");
		CaveBackdrop = GameMain.LoadImageAsset("/gui2/lineColor22.png");
		SnowBackdrop = GameMain.LoadImageAsset("/gui2/lineColor00.png");
		DesertBackdrop = GameMain.LoadImageAsset("/gui2/lineColor01.png");
		BossBackdrop = GameMain.LoadImageAsset("/gui2/lineColor02.png");
		CreditsBackdrop = GameMain.LoadImageAsset("/gui2/lineColor10.png");
		ShopBackdrop = GameMain.LoadImageAsset("/gui2/lineColor11.png");
		InventoryBackdrop = GameMain.LoadImageAsset("/gui2/lineColor12.png");
		SkillBackdrop = GameMain.LoadImageAsset("/gui2/lineBack0.png");
		QuestBackdrop = GameMain.LoadImageAsset("/gui2/lineBack1.png");
		MapBackdrop = GameMain.LoadImageAsset("/gui2/lineBack2.png");
	}
}
