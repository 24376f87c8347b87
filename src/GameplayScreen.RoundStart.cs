/*
 * Sets up, tears down and draws the gameplay screen around a round. InitGame creates the board,
 * stage controller, camera and actor controller, plus the fixed HUD anchor tables, all sized from
 * the current screen dimensions. ResetState4 releases that screen's textures, lists and sprite
 * caches. StartRound records a round's position and path data, then sets InputBuffer to a
 * mode-specific message. While InputBuffer holds such a message DrawHud draws nothing, and
 * InitGame clears it back to empty. The remaining static helpers draw bars, sprite pairs and
 * bordered rows, or rebuild the index of occupied Character.EmptyItems slots.
 */
using System;
using UnityEngine;

public partial class GameplayScreen : GameScreen2, IStateNotifier
{
	public void ResetState4()
	{
		// Dispatcher is purged before the references are dropped. The bullet pool is only cleared
		// when a StageController exists, because Connection stays null until InitGame has run.
		Dispatcher.PurgeAll();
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
		bool flag = Connection != null;
		if (flag)
		{
			Connection.Bullets.PurgeAll();
		}
		// The pool is read into a local once, so the null check and the Wipe call act on the same
		// object.
		ObjectList gunPool = Gun.GunPool;
		if (gunPool != null)
		{
			gunPool.Wipe();
		}
		Projectile.ClearSprites();
		BattleUnit.ClearItemImagesThree();
		BattleEffect.ReleaseSpriteCacheSix();
		SessionUtility.ReleaseMemory8();
	}

	public void DrawHud(UiDrawer drawer)
	{
		// The HUD is hidden whenever StartRound has left a message in InputBuffer. InitGame sets
		// it to empty, which shows the HUD again.
		bool flag = InputBuffer == null || InputBuffer.Equals(string.Empty);
		if (flag)
		{
			bool flag2 = LogoTexture != null;
			if (flag2)
			{
				drawer.DrawSpriteWithFlags(LogoTexture, GameMain.ScreenWidth / 2 + ActorController.PositionX, ActorController.PositionY + 19, 3, false);
				bool flag3 = MaxRoomSize != 0;
				if (flag3)
				{
					drawer.DrawSpriteWithFlags(ArrowTexture, GameMain.ScreenWidth / 2 + ActorController.PositionX + KillCount, ActorController.PositionY + 21 + this.ComboCount, 3, false);
				}
				// RoomCount works as a ping-pong counter. It rises by one each draw until it
				// passes 5, then falls until it drops below 0. Starting from 0 it runs 0→6, then
				// 6→-1, and repeats, so it stays within -1..6.
				bool flag4 = !this.IsBossRoomCleared;
				if (flag4)
				{
					this.RoomCount++;
				}
				else
				{
					this.RoomCount--;
				}
				bool flag5 = this.RoomCount > 5;
				if (flag5)
				{
					this.IsBossRoomCleared = true;
				}
				bool flag6 = this.RoomCount < 0;
				if (flag6)
				{
					this.IsBossRoomCleared = false;
				}
				drawer.DrawSpriteWithFlags(BackgroundTexture, GameMain.ScreenWidth / 2 + ActorController.PositionX, ActorController.PositionY + 21, 3, false);
				// MaxRoomSize is drawn 28 px left of centre and MinRoomSize 30 px right of it.
				// Both are vertically centred using half of PaletteStyle31's line height.
				TextStyle.PaletteStyle13.DrawText(drawer, MaxRoomSize.ToString() + string.Empty, GameMain.ScreenWidth / 2 - 28 + ActorController.PositionX, TextStyle.PaletteStyle31.GetLineHeight() / 2 + ActorController.PositionY - 3, 2);
				TextStyle.PaletteStyle15.DrawText(drawer, MinRoomSize.ToString() + string.Empty, GameMain.ScreenWidth / 2 + 30 + ActorController.PositionX, TextStyle.PaletteStyle31.GetLineHeight() / 2 + ActorController.PositionY - 3, 2);
			}
		}
	}

	private void ShowMainMenu()
	{
		// On the local turn a vertical menu is built. Otherwise code 1016 is sent straight to
		// Notify, which is the same code the Camera button carries, so the camera action runs
		// without a menu.
		bool flag = BattleFieldRef.IsLocalTurn();
		if (flag)
		{
			ObjectList menu = new ObjectList("vMenu");
			menu.Attach(new MenuButton("Camera", this, 1016, null));
			// The 1002 entry is added only when the active player is visible, is not IsActive2,
			// and has zero fire and release hold times.
			bool flag2 = GameBoard.GetActivePlayer().IsVisible && !GameBoard.GetActivePlayer().IsActive2 && GameBoard.GetActivePlayer().FireHoldTime == 0f && GameBoard.GetActivePlayer().ReleaseHoldTime == 0f;
			if (flag2)
			{
				menu.Attach(new MenuButton(Strings.PADBMIMIMND(), this, 1002, null));
			}
			bool flag3 = BattleFieldRef.IsLocalTurn() && !IsCursorVisible && !StageController.IsFiring && GameBoard.GetHostPlayer().IsInvisible && GameBoard.GetActivePlayer().FireHoldTime == 0f && GameBoard.GetActivePlayer().ReleaseHoldTime == 0f;
			if (flag3)
			{
				menu.Attach(new MenuButton(Strings.MGFGPOMICBD(), this, 1004, null));
			}
			GameMain.MenuStack.OpenList(menu, 3);
		}
		else
		{
			this.Notify(1016, null);
		}
	}

	public static void DrawProgressBar(UiDrawer drawer, float x, float y, float progress, int marker, float maxValue, int width)
	{
		// The fill length uses a 30-unit scale. For example, progress 15 with width 60 gives
		// (int)(15*60/30) = 30 px.
		int num = (int)(progress * (float)width / 30f);
		GameplayScreen.DrawHorizontalBar(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x + 15f, y + 8f, width, num, drawer);
		ObjectList lines = new ObjectList();
		int num2 = 0;
		// Marker offsets use integer division. Marker 10 with width 60 puts a 7 px vertical line
		// at x + 20 + 15.
		bool flag = marker > 0;
		if (flag)
		{
			// On Windows Phone the line is drawn through the drawer directly. Other platforms
			// batch a ColorUnpacker line and flush the batch.
			bool isWindowsPhone = PlatformInfo.isWindowsPhone;
			if (isWindowsPhone)
			{
				drawer.SetTintOpaque(5567682);
				drawer.SkipLayoutPass(x + (float)(marker * width / 30) + 15f, y + 8f, x + (float)(marker * width / 30) + 15f, y + 8f + 7f, false);
			}
			else
			{
				num2 = 5567682;
				ColorUnpacker markerLine = new ColorUnpacker((int)(x + (float)(marker * width / 30) + 15f), (int)(y + 8f), (int)(x + (float)(marker * width / 30) + 15f), (int)(y + 8f + 7f), num2);
				lines.Attach(markerLine);
				drawer.FlushLineBatchDefault(lines);
			}
		}
	}

	public void ProcessCommand()
	{
		string text = GameMain.InputDialogBox.MainItem.GetTextValue();
		// Empty input is not sent, but MaxHealth is still updated and the display is still
		// cleared.
		bool flag = !text.Equals(string.Empty);
		if (flag)
		{
			GameClient.GetInstance().SendStringCommand9(text);
		}
		this.MaxHealth = NextEntityId;
		// "CAPTURE" is sent like any other command, and it also aborts the pending receive on the
		// second client instance.
		bool flag4 = text.Equals("CAPTURE");
		if (flag4)
		{
			GameClient2.GetClientInstance2().AbortPendingReceive();
		}
		GameMain.ClearActiveDisplay();
	}

	public void StartRound(sbyte mode, short posX, int scrollOffset, short posY, short[] pathCosts)
	{
		IsDungeonLoaded = false;
		this.BossAttackTimer = GameMain.HalfHeight;
		this.BossMoveTimer = GameMain.HalfHeight - 31;
		bool flag = GameMain.ScreenHeight < -104;
		if (flag)
		{
			this.BossMoveTimer = GameMain.HalfHeight - -98;
		}
		// Any non-empty pathCosts array shifts BossMoveTimer by a constant 6, whatever its
		// contents.
		bool flag2 = pathCosts.Length != 0;
		if (flag2)
		{
			this.BossMoveTimer -= -6;
		}
		this.BossDamage = 1;
		CharacterList.ResetList();
		this.posX = posX;
		this.ScrollOffset = scrollOffset;
		this.posY = posY;
		this.PathCosts = pathCosts;
		this.slotHeight = GameScreen2.ScreenHeight / 1;
		this.IsHovered = true;
		ActiveCamera.Enable();
		// Mode 2 sets its own message and clears the highlights without reading the player list.
		// In the other modes, if the player slot at ClickCount is null, InputBuffer keeps its
		// previous value.
		bool flag3 = mode == 2;
		if (flag3)
		{
			InputBuffer = Strings.MLAHPBJPCPA();
			BattleFieldRef.ClearPlayerHighlights();
			AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 1835f);
		}
		else
		{
			bool flag4 = GameBoard.players[(int)ClickCount] != null;
			if (flag4)
			{
				bool flag5 = true;
				bool flag6 = mode == 0;
				if (flag6)
				{
					InputBuffer = Strings.JNDNAMDNAKH();
					// The mode 0 and mode 1 branches choose between IsPaused and IsActive3 in
					// opposite order. Which one is chosen depends on whether the player's isActive
					// differs from IsActive3.
					flag5 = ((GameBoard.players[(int)ClickCount].isActive != Character.IsActive3) ? Character.IsPaused : Character.IsActive3);
					AudioManager.PlayFxByOffset(AudioManager.SoundCode67, 1821f);
				}
				else
				{
					InputBuffer = Strings.ICNJJHIGMGI();
					flag5 = ((GameBoard.players[(int)ClickCount].isActive != Character.IsActive3) ? Character.IsActive3 : Character.IsPaused);
					AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 498f);
				}
				// Win effects are applied only when the chosen value matches the player's current
				// isActive.
				bool flag7 = flag5 == GameBoard.players[(int)ClickCount].isActive;
				if (flag7)
				{
					BattleFieldRef.ApplyWinEffects(flag5);
				}
			}
		}
		bool flag8 = !GameMain.IsCompactLayout;
		if (flag8)
		{
			WalkAnimation.IsPressed = false;
		}
		PathSearch.IsDisabled = true;
		bool flag9 = !GameBootstrap.IsPaused;
		if (flag9)
		{
			// The dialog is picked by comparing InputBuffer with the mode 0 message. Mode 0 gets a
			// confirm box with action -45, and every other mode gets the update page with action
			// -172.
			bool flag10 = InputBuffer.Equals(Strings.JNDNAMDNAKH());
			if (flag10)
			{
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.ShowConfirmMessage("đội", new MenuButton(Strings.NPIAMKCFPBG(), this, -45, null));
			}
			else
			{
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.OpenUpdatePage("NHAN M - DAT TIEN CUOC: ", new MenuButton(Strings.OHBDLLCIOKD(), this, -172, null));
			}
			GameScreen2.ResetInputState();
		}
	}

	public static void DrawBorderedRow(Texture2 left, Texture2 middle, Texture2 right, int x, int y, UiDrawer drawer)
	{
		// Passes the integer position as floats with a fixed width of 50 to the float overload.
		GameplayScreen.DrawBorderedRow(left, middle, right, (float)x, (float)y, 50, drawer);
	}

	public void ClearEntities()
	{
		// Clearing starts at index 8, so slots 0 to 7 of GameBoard.players are left in place. An
		// effect sprite is released only when the runtime type is exactly PlayerCharacter, not a
		// subclass.
		for (int i = 8; i < GameBoard.players.Length; i++)
		{
			bool flag = GameBoard.players[i] != null && GameBoard.players[i].GetType() == typeof(PlayerCharacter);
			if (flag)
			{
				((PlayerCharacter)GameBoard.players[i]).ReleaseEffectSprite();
			}
			GameBoard.players[i] = null;
		}
	}

	public void InitGame(sbyte mode, sbyte startCount, short[] playerIds, short[] playerXs, short[] playerYs, short[] playerTypes, short[] playerTeams, int activeFlag, int facingDirection)
	{
		IsDungeonLoaded = false;
		this.FrameCounter = 0;
		IsPaused = false;
		IsMuted = false;
		IsFullscreen2 = false;
		IsDebugOverlay = false;
		IsLoggedIn = false;
		IsConnected = false;
		// The shop rates are reset to -1000 and to the current map height.
		ShopBuyRate = -1000;
		ShopSellRate = (short)BattleMap.mapHeight;
		this.Health = 0;
		Dispatcher.PurgeAll();
		// Images are loaded before ResetLayout and before the object graph below is created.
		LoadImages2();
		// Three anchor x positions sit 30 px apart around the horizontal centre.
		this.PathNodes = new int[]
		{
			GameMain.HalfWidth - 30,
			GameMain.HalfWidth,
			GameMain.HalfWidth + 30
		};
		this.IsMoving = true;
		this.FacingDirection = facingDirection;
		this.ResetLayout();
		// Sixteen HUD anchor points: the first twelve are x/y pairs, most measured from the right
		// or bottom edge, and the last four are empty.
		TileLayers = new int[][]
		{
			new int[]
			{
				GameScreen2.ScreenWidth - 58,
				12
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 14,
				10
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 16,
				12
			},
			new int[]
			{
				13,
				9
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 19,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				17,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				49,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 58,
				12
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 20,
				GameScreen2.ScreenHeight - 53
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 50,
				GameScreen2.ScreenHeight - 40
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 17,
				12
			},
			new int[]
			{
				29,
				130
			},
			new int[0],
			new int[0],
			new int[0],
			new int[0]
		};
		GameHelper.LogDebugMessage("init game 1");
		IsLocked = false;
		HoverIndex2 = -1;
		ClickIndex = -1;
		TargetIndex = -1;
		this.IsHovered = false;
		InputBuffer = string.Empty;
		BattleFieldRef = new GameBoard();
		// Slot arrays must be allocated before SetupInitialPlayers fills them with the five
		// parallel per-player arrays.
		BattleFieldRef.AllocateSlotArrays();
		Character.IsDead = false;
		Connection = new StageController();
		MenuRef = new ObjectList("exs");
		SceneTimer = new Playfield();
		BombList = new ObjectList("timeBombs");
		ActiveCamera = new ShotController();
		CurrentPlayer = new ActorController();
		// The camera is created just above, so SetStartCount always acts on the new instance.
		ActiveCamera.SetStartCount(startCount);
		BattleFieldRef.SetupInitialPlayers(playerIds, playerXs, playerYs, playerTypes, playerTeams);
		GameHelper.LogDebugMessage("set cam xong");
		IsShopOpen = false;
		GameHelper.LogDebugMessage("init game 2");
		Projectile.NextSpriteId = 200;
	}

	public void PlaySound(int slot)
	{
		bool isTextInputActive = this.IsTextInputActive;
		// IsTextInputActive works as a one-shot latch. This method does nothing again until
		// something else clears the flag.
		if (!isTextInputActive)
		{
			this.IsTextInputActive = true;
			this.RoomX = 0;
			this.RoomHeight = 1;
			// If no actor in BombList has the given slot, the defaults 1 and 0 are sent and stored
			// instead.
			int num = 1;
			int num2 = 0;
			for (int i = 0; i < BombList.LengthOrZero(); i++)
			{
				WanderingActor actor = (WanderingActor)BombList.ReadAt(i);
				bool flag = actor.slot == slot;
				if (flag)
				{
					num = actor.positionX;
					num2 = actor.positionY;
					break;
				}
			}
			// The hook string is built as "h" + x + "dissound" + y.
			GameHelper.ReservedHookG("h" + num.ToString() + "dissound" + num2.ToString());
			this.RoomY = num;
			this.RoomWidth = num2;
		}
	}

	public static void DrawPair(Texture2 left, Texture2 right, int x, int y, UiDrawer drawer)
	{
		drawer.DrawSpriteWithFlags(left, x, y, 0, false);
		// The right sprite is drawn 10 px to the right of the left one.
		drawer.DrawSpriteWithFlags(right, x + 25 - 15, y, 0, false);
	}

	public static void RebuildActiveIndex()
	{
		// Two passes are made: the first counts the non-null entries so the array can be sized
		// exactly, and the second records their indices. For example, [a, null, b] gives
		// DamageTable {0, 2}.
		DamageTableSize = 0;
		for (int i = 0; i < Character.EmptyItems.Length; i++)
		{
			bool flag = Character.EmptyItems[i] != null;
			if (flag)
			{
				DamageTableSize++;
			}
		}
		DamageTable = new int[DamageTableSize];
		int num = 0;
		for (int j = 0; j < Character.EmptyItems.Length; j++)
		{
			bool flag2 = Character.EmptyItems[j] != null;
			if (flag2)
			{
				DamageTable[num] = j;
				num++;
				bool flag3 = num == DamageTableSize;
				if (flag3)
				{
					break;
				}
			}
		}
		for (int k = num; k < DamageTableSize; k++)
		{
			DamageTable[num] = -1;
		}
	}

	public void DrawStatus(UiDrawer drawer)
	{
		int num = this.baseY + 8;
		drawer.DrawSpriteWithFlags(MainMenuScene.Images[1], this.animationTimer, num, 0, true);
		drawer.DrawSpriteWithFlags(MainMenuScene.Images[1], this.animationTimer + 10, num, 0, true);
		// The icon alternates every 4 frames. Image 2 is drawn one pixel lower, and image 3 is
		// drawn at the base row.
		bool flag = GameMain.FrameCounter % 8 < 4;
		if (flag)
		{
			drawer.DrawSpriteWithFlags(MainMenuScene.Images[2], this.animationTimer + 50, num + 1, 0, true);
		}
		else
		{
			drawer.DrawSpriteWithFlags(MainMenuScene.Images[3], this.animationTimer + 50, num, 0, true);
		}
		TextStyle.PaletteStyle10.DrawText(drawer, this.PlayerName, this.animationTimer + 32, this.baseY + 17, 2);
	}
}
