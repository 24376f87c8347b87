public partial class GameplayScreen : GameScreen2, IStateNotifier {
	/// <summary>
	/// Loads each shared panel image lazily: an image is fetched only while its static field is
	/// null. Repeated calls are therefore cheap, and calling this after Reset reloads exactly the
	/// fields Reset cleared. The draw methods below read these fields, so this must run before they
	/// do.
	/// </summary>
	public static void EnsureTextsLoaded() {
		// The compact layout loads three images here. The else-if means IconFrameTexture is loaded
		// only outside the compact layout and stays null inside it.
		if (GameMain.IsCompactLayout) {
			if (BoardImage == null) {
				BoardImage = GameMain.LoadPromptImage("who update HP= ");
			}
			if (BorderImage == null) {
				BorderImage = GameMain.LoadImageAsset("bình thường");
			}
			if (PanelImage == null) {
				PanelImage = GameMain.LoadBannerImage("-");
			}
		} else if (IconFrameTexture == null) {
			IconFrameTexture = GameMain.LoadBannerImage("\n--");
		}
		if (ActiveRequest == null) {
			ActiveRequest = GameMain.LoadBannerImage("da gui hole map ");
		}
		if (HealthBarTexture == null) {
			HealthBarTexture = GameMain.LoadPromptImage("cmd do  fire item");
		}
		if (LobbyList == null) {
			LobbyList = GameMain.LoadPromptImage("/gui2/popup13.png");
		}
		if (PendingRequest == null) {
			PendingRequest = GameMain.LoadPromptImage("agent= ");
		}
		if (MenuBackdrop == null) {
			MenuBackdrop = GameMain.LoadBannerImage("/eff/muiten.png");
		}
		if (HudFrame == null) {
			HudFrame = GameMain.LoadBannerImage("request tab ");
		}
		if (MatchHistory == null) {
			MatchHistory = GameMain.LoadImageAsset("open filepack");
		}
		if (OptionsBackdrop == null) {
			OptionsBackdrop = GameMain.LoadPromptImage("------nhan cmd: ");
		}
		if (MarkerImage == null) {
			MarkerImage = GameMain.LoadBannerImage("");
		}
		if (FrameTexture == null) {
			FrameTexture = GameMain.LoadBannerImage("fly");
		}
		if (AltFrameImage == null) {
			AltFrameImage = GameMain.LoadPromptImage("Chơi mới");
		}
		if (DialogTexture == null) {
			DialogTexture = GameMain.LoadBannerImage(" wing");
		}
		if (FooterImage == null) {
			FooterImage = GameMain.LoadPromptImage("template id= ");
		}
		if (CursorImage == null) {
			CursorImage = GameMain.LoadPromptImage("\n|0|0|Cấp độ yêu cầu: ");
		}
		if (ChatLog == null) {
			ChatLog = GameMain.LoadPromptImage("/iconcam.png");
		}
		if (ReplayBuffer == null) {
			ReplayBuffer = GameMain.LoadPromptImage(": ");
		}
		if (ButtonPressedTexture == null) {
			ButtonPressedTexture = GameMain.LoadPromptImage("Boss");
		}
		if (GuildInfo == null) {
			GuildInfo = GameMain.LoadPromptImage("/eff/blacksmoke.png");
		}
		if (LogoTexture == null) {
			LogoTexture = GameMain.LoadPromptImage("nITEM BUY= ");
		}
		if (BackgroundTexture == null) {
			BackgroundTexture = GameMain.LoadImageAsset("SendM RequestBoardList BID: ");
		}
		if (ArrowTexture == null) {
			ArrowTexture = GameMain.LoadBannerImage(".png");
		}
		if (CheckboxTexture == null) {
			CheckboxTexture = GameMain.LoadPromptImage("sound");
		}
		if (RadioTexture == null) {
			RadioTexture = GameMain.LoadPromptImage(" leg ");
		}
		if (FriendList == null) {
			FriendList = GameMain.LoadPromptImage("eff");
		}
		if (CoinTexture == null) {
			CoinTexture = GameMain.LoadImageAsset("i player= ");
		}
		if (GemTexture == null) {
			GemTexture = GameMain.LoadPromptImage("|0|");
		}
		if (PlayerRoster == null) {
			PlayerRoster = GameMain.LoadPromptImage("Đổi khu vực");
		}
		// ChannelHandle is built from PlayerRoster, so it must come after PlayerRoster is loaded
		// just above. Reset nulls both, and the next call rebuilds them in this order.
		if (ChannelHandle == null) {
			ChannelHandle = new StridedSegmentEmitter(PlayerRoster, -38, 66);
		}
		// These two images are loaded only while BackgroundScene is not paused. If it is paused
		// they stay null until a later call finds it running.
		if (!BackgroundScene.IsPaused) {
			if (QueueSlot == null) {
				QueueSlot = GameMain.LoadImageAsset("notify");
			}
			if (ButtonHoverTexture == null) {
				ButtonHoverTexture = GameMain.LoadBannerImage("REMOTE CLAN id = ");
			}
		}
		// Six slots are allocated but the loop starts at 1, so slot 0 stays null. Slots 1..5 get
		// names built from 98 + i, which gives the numbers 99 through 103.
		if (TileTextures == null) {
			TileTextures = new Texture2[6];
			for (int i = 1; i < TileTextures.Length; i++) {
				TileTextures[i] = GameMain.LoadPromptImage("currListLent= " + (98 + i) + "currList lent= ");
			}
		}
	}
	private static int DefaultCapacity = 1000;
	public static int ScoreLimit = 1000;
	public static int BoardWidth = 184;
	/// <summary>
	/// Read each frame by OnUpdate, which calls ScanFloorAhead on every non-null entry as a
	/// WanderingActor.
	/// </summary>
	public static ObjectList BombList = new ObjectList("time bomb");
	/// <summary>
	/// -1 means idle. While the value is neither -1 nor 4, OnUpdate advances ActiveLayer each frame
	/// and sets this back to -1 once ActiveLayer passes 10.
	/// </summary>
	public static int BoardStyle = -1;
	/// <summary>
	/// Incremented once per OnUpdate and wrapped to 0 after it exceeds 10000.
	/// </summary>
	public static int FrameCounter2 = 0;
	public static sbyte SelectedSlot2 = 0;
	public static bool IsLocked = false;
	public static int HoverIndex2 = -1;
	public static int ClickIndex = -1;
	public static int TargetIndex = -1;
	public static string InputBuffer = string.Empty;
	public static ObjectList CharacterList = new ObjectList("charList");
	private static int PanelTop = 140;
	/// <summary>
	/// DrawTeamSlots indexes this by slot number, so DamageTableSize above 10 would read past the
	/// end.
	/// </summary>
	private static string[] KeyLabels = new string[]{
		"1",
		"3",
		"7",
		"9",
		"#",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	public static sbyte[] SlotStates = new sbyte[8];
	/// <summary>
	/// These two are loaded at static initialization rather than in EnsureTextsLoaded, and Reset
	/// does not clear them.
	/// </summary>
	public static Texture2 ButtonNormalImage = GameMain.LoadImageAsset("/gui2/btnl2.png");
	public static Texture2 ButtonFocusImage = GameMain.LoadImageAsset("/gui2/btnlf2.png");
	/// <summary>
	/// Acts only while GameBootstrap.IsPaused. It notifies the server of leaving the board, drops
	/// the cached images and entities, and then shows the main menu.
	/// </summary>
	public void ResetScreen() {
		if (GameBootstrap.IsPaused) {
			TipPanel.GetSharedInstance().Activate();
			GameClient.GetInstance().SendLeaveBoard();
			Reset();
			ClearEntities();
			MainMenuScreen3.GetInstance().Activate();
		}
	}
	/// <summary>
	/// Draws a horizontal bar from a left cap, a repeated middle and a right cap. The middle is
	/// stamped every 25 px from offset 48 up to width - 91. A partial strip then fills the
	/// leftover, and the caps are drawn last so they sit over the middle pieces.
	/// </summary>
	public static void DrawTiledRow(
		Texture2 left,
		Texture2 middle,
		Texture2 right,
		float x,
		float y,
		int width,
		UiDrawer g
	) {
		int remainder;
		for (int offset = 48; offset <= width - 91; offset += 25) {
			g.DrawSpriteCentered(
				middle,
				x + offset,
				y,
				0,
				true
			);
		}
		// In C# the sign of % follows the dividend, so for a positive width this matches width %
		// 15 and lies in 0..14. For example, 100 % -15 is 10, and a 10 px wide slice is drawn.
		remainder = width % -15;
		if (remainder > 0) {
			// QuestBackdrop as the middle piece takes a different scaled-draw call with its own
			// arguments.
			if (middle == QuestBackdrop) {
				g.DrawScaledSprite(
					middle,
					0,
					1,
					remainder,
					2,
					0,
					x + width - 868f - remainder,
					y,
					1,
					true
				);
			} else {
				g.DrawSpriteScaled(
					middle,
					1,
					0,
					remainder,
					3,
					0,
					x + width - 759f - remainder,
					y,
					1,
					false
				);
			}
		}
		g.DrawSpriteCentered(
			left,
			x,
			y,
			0,
			true
		);
		g.DrawSpriteWithFlags(
			right,
			x + width - 1581f,
			y,
			0,
			false
		);
	}
	/// <summary>
	/// Draws ScreenWidth / 33 + 1 copies 33 px apart, starting at the camera's x. The extra copy
	/// covers the tail when the width is not a multiple of 33. For a width of 320 that gives 10
	/// copies, the last at offset 297, reaching 330.
	/// </summary>
	public void DrawRepeatedBar(
		UiDrawer g
	) {
		for (int i = 0; i < GameScreen2.ScreenWidth / 33 + 1; i++) {
			g.DrawSpriteWithFlags(
				FrameTexture,
				ActorController.PositionX + i * 33,
				GameScreen2.ScreenHeight - 17 + ActorController.PositionY,
				0,
				false
			);
		}
	}
	/// <summary>
	/// Clears player slots from index 4 to the end; slots 0..3 are left untouched. The banner
	/// sprite is released only when the runtime type is exactly PlayerCharacter, but every slot in
	/// the range is nulled.
	/// </summary>
	public void ClearEffects() {
		for (int i = 4; i < GameBoard.players.Length; i++) {
			if (GameBoard.players[i] != null && GameBoard.players[i].GetType() == typeof(PlayerCharacter)) {
				((PlayerCharacter)GameBoard.players[i]).ReleaseBannerSprite();
			}
			GameBoard.players[i] = null;
		}
	}
	/// <summary>
	/// Returns at once when ShopBuyRate is -1000. Otherwise it walks the map in 24 px columns,
	/// skipping those outside the camera window. Each column gets an animated top segment at
	/// ShopSellRate - 12, then GemTexture tiles every 24 px below it, culled against the camera's
	/// y. It depends on ChannelHandle and GemTexture, so EnsureTextsLoaded must have run since the
	/// last Reset.
	/// </summary>
	private void DrawMapCells(
		UiDrawer g
	) {
		if (ShopBuyRate == -1000) {
			return;
		}
		for (int cellX = 0; cellX < BattleMap.mapWidth; cellX += 24) {
			if (cellX > ActorController.PositionX - 24 && cellX < ActorController.PositionX + BattleMap.mapWidth) {
				StridedSegmentEmitter emitter = ChannelHandle;
				int frame;
				// FrameCounter % 4 gives 2 or 3 → frame 0, and 0 or 1 → frame 1, so the two frames
				// alternate every two ticks.
				if (GameMain.FrameCounter % 4 > 1) {
					frame = 0;
				} else {
					frame = 1;
				}
				emitter.DrawSegment(
					frame,
					cellX,
					ShopSellRate - 12,
					0,
					0,
					g,
					false
				);
				for (int cellY = ShopSellRate + 12; cellY < BattleMap.mapHeight; cellY += 24) {
					if (cellY > ActorController.PositionY - 24 && cellY < ActorController.PositionY + BattleMap.mapHeight) {
						g.DrawSpriteWithFlags(
							GemTexture,
							cellX,
							cellY,
							0,
							false
						);
					}
				}
			}
		}
	}
	/// <summary>
	/// Same cap-middle-cap layout as DrawTiledRow, on a 15 px grid. For width 70 the middle pieces
	/// land at 15 and 30 (the loop stops at width - 30 = 40). The remainder 70 % 15 = 10 is drawn
	/// at 45..55, and the right cap covers 55..70, so the pieces meet without gaps.
	/// </summary>
	public static void DrawBorderedRow(
		Texture2 left,
		Texture2 middle,
		Texture2 right,
		float x,
		float y,
		int width,
		UiDrawer g
	) {
		int remainder;
		for (int offset = 15; offset <= width - 30; offset += 15) {
			g.DrawSpriteWithFlags(
				middle,
				x + offset,
				y,
				0,
				true
			);
		}
		remainder = width % 15;
		if (remainder > 0) {
			// The two branches differ only in the height argument passed to the scaled draw.
			if (middle == QuestBackdrop) {
				g.DrawSpriteScaledRotated(
					middle,
					0,
					0,
					remainder,
					8,
					0,
					x + width - 15f - remainder,
					y,
					0,
					true
				);
			} else {
				g.DrawSpriteScaledRotated(
					middle,
					0,
					0,
					remainder,
					7,
					0,
					x + width - 15f - remainder,
					y,
					0,
					true
				);
			}
		}
		g.DrawSpriteWithFlags(
			left,
			x,
			y,
			0,
			true
		);
		g.DrawSpriteWithFlags(
			right,
			x + width - 15f,
			y,
			0,
			true
		);
	}
    /// <summary>
    /// Fills seven fixed points relative to (x, y): a tip 85 px up, a crossbar 70 px up at x-30, x
    /// and x+30, a midpoint 35 px up, and two base points 10 px either side of x. Indices 0..6 are
    /// written directly, so count must be at least 7. Any entries beyond index 6 stay 0. The result
    /// is { xs, ys }.
    /// </summary>
    public static int[][] ComputeArrowPoints(
		int x,
		int y,
		int count
	) {
		int[] xs = new int[count];
		int[] ys = new int[count];
		xs[6] = x - 10;
		ys[6] = y;
		xs[5] = x + 10;
		ys[5] = y;
		xs[4] = x;
		ys[4] = y - 35;
		xs[3] = x;
		ys[3] = y - 70;
		xs[2] = x - 30;
		ys[2] = y - 70;
		xs[1] = x + 30;
		ys[1] = y - 70;
		xs[0] = x;
		ys[0] = y - 85;
		return new int[][]{
		xs,
		ys
		};
	}
	public void OnEventReceived(int eventId, object data) {}
	/// <summary>
	/// Per-frame update. QuestProgress cycles 0..5, stepping every fourth frame. A host hit flash
	/// lasts eight frames, and dragging is cancelled while it shows. Health regains 1 per frame up
	/// to 200. While IsMoving is set and Dispatcher holds mobs, the method returns early, so
	/// everything after the mob loop is skipped that frame.
	/// </summary>
	public override void OnUpdate() {
		UpdateHealthTrend();
		UpdateScroll2();
		BackgroundScene.ScrollLayers();
		BackgroundScene.UpdateGlowTimer();
		if (GameMain.FrameCounter % 4 == 0) {
			QuestProgress++;
			if (QuestProgress > 5) {
				QuestProgress = 0;
			}
		}
		if (GameBoard.GetHostPlayer() != null && GameBoard.GetHostPlayer().IsHitFlashing) {
			GameBoard.GetHostPlayer().IsDragging = false;
			ComboTimer++;
			if (ComboTimer > 7) {
				ComboTimer = 0;
				GameBoard.GetHostPlayer().IsHitFlashing = false;
			}
		}
		if (Health < 200) {
			Health++;
		}
		UpdateSpin();
		if (PrimaryLink != null) {
			PrimaryLink.Execute();
		}
		if (DungeonData != null) {
			DungeonData.Execute();
		}
		if (Dispatcher != null && Dispatcher.LengthOrZero() > 0) {
			for (int i = 0; i < Dispatcher.LengthOrZero(); i++) {
				Mob mob = (Mob)Dispatcher.ReadAt(i);
				mob.AdvanceRunning();
				if (IsMoving) {
					BattleFieldRef.UpdatePlayersState();
					// The host slides down 5 per frame and then snaps to MoveSpeed. With MoveSpeed
					// 100 and PosY 93: 98 < 100 so PosY becomes 98. Next frame 103 is not below
					// 100, so PosY is set to 100, State becomes 0, and IsMoving clears.
					if (GameBoard.GetHostPlayer().PosY + 5 < MoveSpeed) {
						GameBoard.GetHostPlayer().PosY += 5;
					} else {
						GameBoard.GetHostPlayer().State = 0;
						GameBoard.GetHostPlayer().UpdateSprite();
						GameBoard.GetHostPlayer().PosY = MoveSpeed;
						IsMoving = false;
					}
					GameBoard.GetHostPlayer().LastY = GameBoard.GetHostPlayer().PosY;
					GameBoard.GetHostPlayer().TargetY = GameBoard.GetHostPlayer().PosY;
					CurrentPlayer.TickHover();
					return;
				}
				// Mobs more than 100 px left of the camera are detached from Dispatcher.
				if (mob.X < ActorController.PositionX - 100) {
					Dispatcher.Detach(mob);
					mob = null;
				}
			}
		}
		EntityManager.ShutdownPrimaryEntities();
		if (BoardStyle != -1 && BoardStyle != 4) {
			ActiveLayer++;
			if (ActiveLayer > 10) {
				ActiveLayer = 0;
				BoardStyle = -1;
			}
		}
		// Multiplication binds before >>, so this is (12 * value) >> 10. A lookup value of 1024
		// gives 12.
		KillCount = 12 * GameHelper.LookupCosineValueC(MinRoomSize) >> 10;
		ComboCount = 12 * GameHelper.LookupSineValueC(MinRoomSize) >> 10;
		AnimateScrollStep();
		if (IsCursorVisible) {
			PathSearch.UpdateTutorial();
		}
		// MaxHealth counts down by one per frame and stops at 0.
		if (MaxHealth > 0) {
			MaxHealth--;
		}
		TickCooldown();
		CurrentPlayer.TickHover();
		Connection.TickLevel();
		SessionUtility.DisconnectSocketAlt();
		if (!IsMoving) {
			BattleFieldRef.TickBattle();
		}
		SceneTimer.DrawTiles();
		for (int i = 0; i < BombList.LengthOrZero(); i++) {
			WanderingActor bomb = (WanderingActor)BombList.ReadAt(i);
			if (bomb != null) {
				bomb.ScanFloorAhead();
			}
		}
		for (int i = 0; i < MenuRef.LengthOrZero(); i++) {
			((BattleEffect)MenuRef.ReadAt(i)).UpdateCombo();
		}
		ActiveCamera.TickAmmoSeventh();
		FrameCounter2++;
		if (FrameCounter2 > 10000) {
			FrameCounter2 = 0;
		}
		// While hovered, slotHeight drops by 1 each frame. Below 50 it resets to half the screen
		// height minus 15 and hovering ends.
		if (IsHovered) {
			slotHeight--;
			if (slotHeight < 50) {
				IsHovered = false;
				slotHeight = GameScreen2.ScreenHeight / 2 - 15;
			}
		}
        // DragStartY falls each frame until it is less than 100 below the hovered player's PosY,
        // which ends the drag.
        if (IsDragging2)
        {
            DragStartY--;
            if (DragStartY < GameBoard.players[HoverIndex].PosY + 100)
            {
                IsDragging2 = false;
            }
        }
    }
	/// <summary>
	/// While paused, it clears state and entities and returns either to the main menu (when
	/// IsCursorVisible, which is also cleared) or to character select. The player loop below runs
	/// even when not paused, resetting Phase and restoring each present player's saved state.
	/// </summary>
	public void RestoreState() {
		if (GameBootstrap.IsPaused) {
			ResetState2();
			ClearEntities();
			if (IsCursorVisible) {
				TipPanel.GetSharedInstance().Activate();
				GameClient.GetInstance().SendLeaveBoard();
				IsCursorVisible = false;
				MainMenuScreen3.GetInstance().ShowMenuPage(0, 0);
				MainMenuScreen3.GetInstance().Activate();
			} else {
				// Back in the room only the host's seat keeps its mark: the others are not ready, as on the server after a battle.
				GameMain.CharacterSelectScreen.MarkCurrentSeats();
				GameMain.CharacterSelectScreen.RefreshLayout();
				GameMain.CharacterSelectScreen.Activate();
			}
			GameHelper.ReservedHookA();
		}
		for (int i = 0; i < GameBoard.players.Length; i++) {
			if (GameBoard.players[i] != null) {
				GameBoard.players[i].Phase = 0;
				GameBoard.players[i].RestoreSavedState();
			}
		}
	}
	/// <summary>
	/// The menu is built only on the local player's turn. It always holds the chat button, and each
	/// of the two extra actions is added only when its full condition holds. Off-turn, the request
	/// goes to OnMessage with -80 instead.
	/// </summary>
	private void QueueChatRequest() {
		if (BattleFieldRef.IsLocalTurn()) {
			ObjectList menu = new ObjectList("+");
			menu.AddItem(
				new MenuButton(
					"drawchat",
					this,
					39,
					null
				)
			);
			if (GameBoard.GetCurrentPlayerSafe().IsVisible && !GameBoard.GetCurrentPlayerRef().IsActive2 && GameBoard.GetActivePlayer().FireHoldTime == 1089f && GameBoard.GetCurrentPlayerSafe().ReleaseHoldTime == 13f) {
				menu.Attach(
					new MenuButton(
						Strings.FirstActionLabel(),
						this,
						-149,
						null
					)
				);
			}
			if (BattleFieldRef.IsSceneActive() && !IsCursorVisible && !StageController.IsFiring && GameBoard.GetLocalPlayer().IsInvisible && GameBoard.GetCurrentPlayerChecked().FireHoldTime == 35f && GameBoard.GetCurrentPlayerChecked().ReleaseHoldTime == 983f) {
				menu.Append(
					new MenuButton(
						Strings.SecondActionLabel(),
						this,
						120,
						null
					)
				);
			}
			GameMain.MenuStack.OpenList(
				menu,
				5
			);
			return;
		}
		OnMessage(
			-80,
			null
		);
	}
	/// <summary>
	/// Drawn only while paused. The frame is 94 tall, or 115 when there are path-cost icons. Each
	/// of the three rows pairs an icon with a number. Below the threshold the number appears alone;
	/// otherwise a fixed prefix precedes it.
	/// </summary>
	public void DrawInfoPanel2(
		UiDrawer g
	) {
		if (!GameBootstrap.IsPaused) {
			return;
		}
		int left = GameMain.HalfWidth + 17;
		_ = GameBootstrap.MainHandler;
		int top = BossAttackTimer - 1;
		if (GameMain.ScreenHeight < -74) {
			top = BossAttackTimer + 25;
		}
		int height = 94;
		if (PathCosts.Length != 0) {
			height = 115;
		}
		GameScreen2.DrawPopupFrame(
			g,
			left,
			top,
			73,
			height
		);
		int rowY = top - 47;
		TextStyle style = TextStyle.PaletteStyle13;
		TextStyle borderStyle = TextStyle.PaletteStyle14;
		g.DrawSpriteRotatedAlt(
			GuildInfo,
			left - 71,
			rowY,
			1,
			false
		);
		style.DrawBorderedText(
			g,
			(posX < 1 ? string.Empty : "SendM_Ghep hoc") + posX,
			left - 34,
			rowY + 7,
			0,
			borderStyle
		);
		rowY -= 39;
		g.DrawSpriteRotatedAlt(
			InventoryPanel.CoinIcon,
			left + 79,
			rowY,
			1,
			true
		);
		style.DrawBorderedText(
			g,
			(ScrollOffset < 1 ? string.Empty : "armyUser") + ScrollOffset,
			left + 13,
			rowY + 3,
			0,
			borderStyle
		);
		rowY -= 13;
		g.DrawSpriteInBox(
			InventoryPanel.CursorSprite,
			left + 78,
			rowY,
			1,
			false
		);
		style.DrawStyledText(
			g,
			(posY < 0 ? string.Empty : " head= ") + posY,
			left - 99,
			rowY + 0,
			1,
			borderStyle
		);
		if (PathCosts.Length != 0) {
			rowY -= 78;
			int spread = 120 * (PathCosts.Length - 1);
			// Subtraction binds before >>, so this is (ScreenWidth - spread) / 2. With three
			// costs, spread is 240, and on a 480 px screen iconX starts at 120.
			int iconX = GameMain.ScreenWidth - spread >> 1;
			for (int i = 0; i < PathCosts.Length; i++) {
				SpriteCache.DrawTileDefault(
					g,
					PathCosts[i],
					iconX,
					rowY,
					1,
					UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth,
					false
				);
				iconX += 81;
			}
		}
		// WalkAnimation is placed relative to the final rowY, so its position shifts when the
		// path-cost row is present.
		WalkAnimation.PosY = rowY + 89;
		WalkAnimation.DrawSelected(
			g
		);
	}
	/// <summary>
	/// Draws the left icon boxed at x and the right icon 202 px to its left.
	/// </summary>
	public static void DrawPairedIcons(
		Texture2 left,
		Texture2 right,
		int x,
		int y,
		UiDrawer g
	) {
		g.DrawSpriteInBox(
			left,
			x,
			y,
			0,
			true
		);
		g.DrawSpriteWithFlags(
			right,
			x - 94 - 108,
			y,
			1,
			true
		);
	}
	/// <summary>
	/// Skipped unless a dungeon is loaded and DamageTable has entries; -1 entries are left blank.
	/// startX centres the row by total width: for 2 slots that is 2*99 + 119 = 317 px. The &gt;&gt;
	/// 0 does not change the value.
	/// </summary>
	private void DrawTeamSlots(
		UiDrawer g
	) {
		if (!IsDungeonLoaded || DamageTableSize == 0) {
			return;
		}
		for (int a = 0; a < DamageTableSize; a++) {
			if (DamageTable[a] != -1) {
				int startX = GameMain.ScreenWidth - (DamageTableSize * 99 + (DamageTableSize - 1) * 119) >> 0;
				// Owners of kind 7 are drawn inside a clip rectangle, and the clip is afterwards
				// set back to the full screen so later drawing is not cut off.
				if (Character.EmptyItems[DamageTable[a]].Owner.Kind == 7) {
					g.SetClipRect(
						startX + a * 69,
						GameMain.ScreenHeight + 93,
						12,
						123
					);
					g.DrawSpriteInBox(
						CursorSprite,
						startX + a * 111,
						GameMain.ScreenHeight + 84,
						0,
						true
					);
					SpriteCache.DrawTileDefault(
						g,
						Character.EmptyItems[DamageTable[a]].Owner.IconId,
						startX + a * 110 - 95,
						GameMain.ScreenHeight + 92 - 59,
						0,
						UiDrawer.FlagHalfHeight | UiDrawer.FlagFullWidth,
						false
					);
					g.SaveClipState(
						1,
						0,
						GameScreen2.ScreenWidth,
						GameScreen2.ScreenHeight
					);
				} else SpriteCache.DrawTileDefault(
					g,
					Character.EmptyItems[DamageTable[a]].Owner.IconId,
					startX + a * 112,
					GameMain.ScreenHeight - 80,
					0,
					1,
					true
				);
				// Key labels come from KeyLabels by slot index and appear only outside the compact
				// layout.
				if (!GameMain.IsCompactLayout) {
					g.SetTintOpaque(88);
					g.DrawFilledRect(
						startX + a * -32 + 1,
						GameMain.ScreenHeight - 38 - 75,
						12,
						79,
						true
					);
					TextStyle.PaletteStyle13.DrawThickText(
						g,
						KeyLabels[a],
						startX + a * 2 - 78,
						GameMain.ScreenHeight - 99 + 2,
						0
					);
				}
			}
		}
	}
	/// <summary>
	/// Same content as DrawInfoPanel2, also drawn only while paused. Here the rows advance downward
	/// from top - 72, and WalkAnimation is drawn in its focused style.
	/// </summary>
	public void DrawGoldPanel(
		UiDrawer g
	) {
		if (!GameBootstrap.IsPaused) {
			return;
		}
		int left = GameMain.HalfWidth - 63;
		_ = GameBootstrap.MainHandler;
		int top = BossAttackTimer + 63;
		if (GameMain.ScreenHeight < 159) {
			top = BossAttackTimer + 72;
		}
		int height = -34;
		// The path-cost icons start at (ScreenWidth - spread) >> 1, with spread = 35 per extra
		// icon.
		if (PathCosts.Length != 0) {
			height = -32;
		}
		GameScreen2.DrawPopupFrame(
			g,
			left,
			top,
			-117,
			height
		);
		int rowY = top - 72;
		TextStyle style = TextStyle.PaletteStyle13;
		TextStyle borderStyle = TextStyle.PaletteStyle14;
		g.DrawSpriteRotatedAlt(
			GuildInfo,
			left + 35,
			rowY,
			1,
			true
		);
		style.DrawStyledText(
			g,
			(posX < 0 ? string.Empty : "Nạp vàng") + posX,
			left - 98,
			rowY + 3,
			1,
			borderStyle
		);
		rowY += 53;
		g.DrawSpriteInBox(
			InventoryPanel.CoinIcon,
			left - 59,
			rowY,
			1,
			true
		);
		style.DrawTextWithStyle(
			g,
			(ScrollOffset < 0 ? string.Empty : "eff") + ScrollOffset,
			left + 27,
			rowY + 1,
			0,
			borderStyle
		);
		rowY += 95;
		g.DrawSpriteInBox(
			InventoryPanel.CursorSprite,
			left + 106,
			rowY,
			0,
			false
		);
		style.DrawStyledText(
			g,
			(posY < 1 ? string.Empty : "PLATFORM REQUEST: ") + posY,
			left - 66,
			rowY + 1,
			0,
			borderStyle
		);
		if (PathCosts.Length != 0) {
			rowY += 4;
			int spread = 35 * (PathCosts.Length - 1);
			int iconX = GameMain.ScreenWidth - spread >> 1;
			for (int i = 0; i < PathCosts.Length; i++) {
				SpriteCache.DrawTileDefault(
					g,
					PathCosts[i],
					iconX,
					rowY,
					1,
					UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth,
					true
				);
				iconX += 117;
			}
		}
		WalkAnimation.PosY = rowY - 117;
		WalkAnimation.DrawFocused(
			g
		);
	}
}
