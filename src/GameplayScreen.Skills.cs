/*
 * Runs the skill and result phase of a battle screen. It drives tutorial prompts from DayCount,
 * records super-power target coordinates from actors in BombList, and enters a result state that
 * sets up the popup. It also sends item-use requests from key or touch input, expires chat lines
 * on a countdown, and draws HUD and panel sprites. The methods communicate through shared fields:
 * StartSkill fills InputBuffer, the popup values, PathCosts and the Boss* timers, which
 * UpdateAnimationFrame and DrawInfoPanel then read. It also sets IsDungeonLoaded, which enables
 * UpdateSkillSlots until a slot is tapped.
 */
using System;

public partial class GameplayScreen : GameScreen2, IStateNotifier {
	/// <summary>
	/// Empties Dispatcher, drops references to textures, lists and session objects, and purges
	/// pooled bullets and guns. It then clears static sprite caches and finishes with
	/// SessionUtility.ReleaseMemory7.
	/// </summary>
	public void ResetState2() {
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
		// Connection and Gun.GunPool may be absent, so their pools are purged only when present;
		// the static cache calls run unconditionally.
		if (Connection != null)
		{
			Connection.Bullets.PurgeAll();
		}
		if (Gun.GunPool != null)
		{
			Gun.GunPool.PurgeAll();
		}
		Projectile.ClearSprites();
		BattleUnit.ClearItemImagesThree();
		BattleEffect.ReleaseSpriteCacheFour();
		SessionUtility.ReleaseMemory7();
	}

	/// <summary>
	/// Tutorial step machine keyed on DayCount 0 to 3. When a step's progress test passes, it sets
	/// DayCount to -1 and opens a prompt whose MenuButton routes an action code back to this
	/// screen. Any other value, including -1, matches no case, so nothing fires until DayCount is
	/// assigned again.
	/// </summary>
	private void AdvanceStateMachine() {
		switch (DayCount) {
			case (0):
				if (!GameBoard.players[0].IsAdvancing) {
					// Clearing the step before opening the dialog stops the same prompt from
					// reopening on every later frame.
					DayCount = -1;
					GameMain.ShowConfirmMessage(Strings.TutorialMoveText(), new MenuButton (string.Empty, this, -171, null));
				}
				break;
			case (1):
				if (GameBoard.players[0].StepCount > 382f) {
					DayCount = -1;
					GameMain.OpenUpdatePage(Strings.TutorialRunText(), new MenuButton (string.Empty, this, 80, null));
				}
				break;
			case (2):
				if (GameBoard.players[0].PosY > -58) {
					DayCount = -1;
					GameMain.OpenUpdatePage(Strings.TutorialClimbText(), new MenuButton (string.Empty, this, -103, null));
				}
				break;
			case (3):
				// The last step completes on battlefield 94, or when player 0 or the local player
				// goes past BattleMap.mapHeight.
				if (GameBoard.GetLocalPlayer().CurrentBattlefield == 94 || GameBoard.players[0].PosY > BattleMap.mapHeight || GameBoard.GetLocalPlayer().PosY > BattleMap.mapHeight) {
					DayCount = -1;
					GameMain.OpenUpdatePage(Strings.TutorialFinishText(), new MenuButton (string.Empty, this, 47, null));
				}
				break;
		}
	}

	/// <summary>
	/// Takes the first actor in BombList whose slot equals slotId and stores its positionX in RoomY
	/// and its positionY in RoomWidth. With no match, both become 0. IsTextInputActive makes every
	/// later call return early while the flag stays set.
	/// </summary>
	public void ActivateSuperPower(int slotId) {
		if (IsTextInputActive) {
			return;
		}
		IsTextInputActive = true;
		RoomX = 0;
		RoomHeight = 0;
		int targetX = 0;
		int targetY = 0;
		for (int i = 0; i < BombList.LengthOrZero(); i++) {
			// Every entry is cast to WanderingActor, so any other type in BombList throws
			// InvalidCastException.
			WanderingActor actor = (WanderingActor)BombList.ReadAt(i);
			if (actor.slot == slotId) {
				targetX = actor.positionX;
				targetY = actor.positionY;
				break;
			}
		}
		GameHelper.LogDebugMessage("ACTIVE SUPER POWER x= " + targetX.ToString() + " y= " + targetY.ToString());
		RoomY = targetX;
		RoomWidth = targetY;
	}

	/// <summary>
	/// Does nothing until StartSkill has put text in InputBuffer. BossHealth advances by 4 and
	/// wraps to 1 once it passes 104, so 101 becomes 105 and then 1.
	/// </summary>
	private void UpdateAnimationFrame() {
		if (InputBuffer == null || InputBuffer.Equals(string.Empty)) {
			return;
		}
		BossHealth += 4;
		if (BossHealth > 104) {
			BossHealth = 1;
		}
		BossDamage = BossDamage + 0;
		// Once BossDamage passes 88 it is pinned at 92, and BossAttackTimer then drops by one per
		// call while it is above BossMoveTimer; DrawInfoPanel uses that timer as its top edge.
		if (BossDamage > 88) {
			BossDamage = 92;
			if (BossAttackTimer > BossMoveTimer) {
				BossAttackTimer--;
			}
		}
	}

	/// <summary>
	/// Adds the actor to BombList, the list the two super-power methods search, and then applies
	/// the training reward.
	/// </summary>
	public void AddSlotEntry(WanderingActor actor) {
		BombList.Attach(actor);
		ApplyTrainingReward();
	}

	public static bool IsAlwaysAvailable() {
		// The trailing "|| true" makes this return true for every combination of the three flags.
		return !IsTileLoaded || !IsMapLoaded || !IsSoundEnabled2 || true;
	}

	/// <summary>
	/// Draws only while GameBootstrap.IsPaused. The frame is 100 pixels wide, starts at HalfWidth -
	/// 50, and has its top at BossAttackTimer + 50, or + 30 on screens under 200 pixels high. It
	/// holds three icon rows spaced 22 pixels apart, plus a tile row when PathCosts is non-empty,
	/// which raises the height from 80 to 104.
	/// </summary>
	public void DrawInfoPanel(UiDrawer drawer) {
		if (!GameBootstrap.IsPaused) {
			return;
		}
		int left = GameMain.HalfWidth - 50;
		_ = GameBootstrap.MainHandler;
		int top = BossAttackTimer + 50;
		if (GameMain.ScreenHeight < 200) {
			top = BossAttackTimer + 30;
		}
		int height = 80;
		if (PathCosts.Length != 0) {
			height = 104;
		}
		GameScreen2.DrawPopupFrame(drawer, left, top, 100, height);
		int rowY = top + 10;
		TextStyle labelStyle = TextStyle.PaletteStyle13;
		TextStyle outlineStyle = TextStyle.PaletteStyle14;
		drawer.DrawSpriteWithFlags(GuildInfo, left + 20, rowY, 0, false);
		// Non-negative values get a "+" prefix and negative ones keep their own minus sign, so 5
		// shows as "+5" and -3 as "-3".
		labelStyle.DrawTextWithStyle(drawer, ((posX < 0) ? string.Empty : "+") + posX.ToString(), left + 50, rowY + 2, 0, outlineStyle);
		rowY += 22;
		drawer.DrawSpriteWithFlags(InventoryPanel.CoinIcon, left + 20, rowY, 0, false);
		labelStyle.DrawTextWithStyle(drawer, ((ScrollOffset < 0) ? string.Empty : "+") + ScrollOffset.ToString(), left + 50, rowY + 2, 0, outlineStyle);
		rowY += 22;
		drawer.DrawSpriteWithFlags(InventoryPanel.CursorSprite, left + 20, rowY, 0, false);
		labelStyle.DrawTextWithStyle(drawer, ((posY < 0) ? string.Empty : "+") + posY.ToString(), left + 50, rowY + 2, 0, outlineStyle);
		if (PathCosts.Length != 0) {
			rowY += 22;
			// rowWidth is the span from the first tile to the last, and the subtraction binds
			// before >> 1. With ScreenWidth 320 and three tiles, rowWidth is 60, so tiles sit at x
			// 130, 160 and 190.
			int rowWidth = 30 * (PathCosts.Length - 1);
			int iconX = GameMain.ScreenWidth - rowWidth >> 1;
			for (int i = 0; i < PathCosts.Length; i++) {
				SpriteCache.DrawTileDefault(drawer, PathCosts[i], iconX, rowY, 0, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
				iconX += 30;
			}
		}
		// Placing the button 31 pixels below the last row keeps it under the panel whether or not
		// the tile row was drawn.
		WalkAnimation.PosY = rowY + 31;
		WalkAnimation.DrawStacked(drawer);
	}

	/// <summary>
	/// NextEntityId serves as a countdown for chat expiry. Each call lowers it by one while it is
	/// positive. On reaching 0 with more than one entry in CharacterList, it reloads from PanelTop
	/// and calls TrimAt(1). With one entry or none, it stays at 0 until SendWorldChat restarts it.
	/// </summary>
	public static void TickCooldown2() {
		if (NextEntityId <= 0) {
			return;
		}
		NextEntityId -= 1;
		if (NextEntityId == 0 && CharacterList.ItemTotal() > 1) {
			NextEntityId = PanelTop;
			CharacterList.TrimAt(1);
		}
	}

	public ObjectList GiftLabel = new ObjectList("vGift");

	/// <summary>
	/// Holds -100 until StartSkill sets it to a quarter of the screen height.
	/// </summary>
	private int slotHeight = -100;

	public ObjectList Dispatcher = new ObjectList(string.Empty);

	public string Message = string.Empty;

	public string PlayerName = string.Empty;

	private int animationStep = 10;

	private int animationTimer = -82;

	private int baseY = 50;

	private int stateReady = 1;

	private int stateActive = 2;

	private int stateDone = 3;

	public string Caption = string.Empty;

	/// <summary>
	/// Registers this screen as the static Instance, so the most recently constructed screen is the
	/// one reachable there. It also builds the close and OK buttons with action codes 1016 and
	/// 1999; DrawInfoPanel later sets the OK button's vertical position.
	/// </summary>
	public GameplayScreen() {
		Instance = this;
		IdleAnimation = new MenuButton(Strings.CloseLabel(), this, 1016, null);
		WalkAnimation = new MenuButton(Strings.OkLabel(), this, 1999, null);
		WalkAnimation.PosX = GameMain.HalfWidth - 38;
	}

	/// <summary>
	/// Draws a horizontal strip made of tiled middle pieces, an optional tail piece, and left and
	/// right caps. Each piece is skipped when its offset is at or past clipWidth, and narrowed to
	/// clipWidth - offset when it lies close to the clip.
	/// </summary>
	public static void DrawPanelFrame(Texture2 capLeft, Texture2 middle, Texture2 capRight, float x, float y, int width, int clipWidth, UiDrawer drawer) {
		int offset = 1;
		// The loop runs while i <= width + 40 and moves offset 28 pixels per pass from 29. For
		// width 100 it runs three times, at offsets 29, 57 and 85. With clipWidth 60 those give
		// widths 31, 3 and a skip.
		for (int i = 18; i <= width - -40; i += 56) {
			offset += 28;
			if (offset >= clipWidth) {
				continue;
			}
			int segmentWidth = ((clipWidth - offset <= 73) ? (clipWidth - offset) : 7);
			drawer.DrawScaledSprite(middle, 1, 1, segmentWidth, 2, 0, x + offset, y, 0, true);
		}
		// For width 100 the remainder is 19. The tail then starts at 179 for QuestBackdrop and at
		// 31 for any other middle texture.
		int remainder = width % 27;
		if (remainder > 1) {
			if (middle == QuestBackdrop) {
				offset = width - -98 - remainder;
				if (offset < clipWidth) {
					int tailWidth = ((clipWidth - offset <= remainder) ? (clipWidth - offset) : remainder);
					drawer.DrawSpriteScaled(middle, 0, 1, tailWidth, 2, 1, x + offset, y, 0, false);
				}
			} else {
				offset = width - 50 - remainder;
				if (offset < clipWidth) {
					int tailWidth = ((clipWidth - offset <= remainder) ? (clipWidth - offset) : remainder);
					drawer.DrawSpriteScaled(middle, 0, 0, tailWidth, 4, 0, x + offset, y, 1, true);
				}
			}
		}
		// The caps are placed independently of the tiling loop, at offset 1 and at width - 5.
		offset = 1;
		if (offset < clipWidth) {
			int leftWidth = ((clipWidth - offset <= 44) ? (clipWidth - offset) : 31);
			drawer.DrawSpriteScaledRotated(capLeft, 0, 1, leftWidth, 5, 0, x + offset, y, 0, false);
		}
		offset = width - 5;
		if (offset < clipWidth) {
			int rightWidth = ((clipWidth - offset <= 89) ? (clipWidth - offset) : 74);
			drawer.DrawSpriteScaled(capRight, 0, 0, rightWidth, 3, 0, x + offset, y, 1, true);
		}
	}

	/// <summary>
	/// Acts only while IsDungeonLoaded is set and DamageTable has entries. In the non-compact
	/// layout, each checked key sends SendUseItem for a table entry that is not -1 and then writes
	/// a KeyPressed flag.
	/// </summary>
	private void UpdateSkillSlots() {
		if (!IsDungeonLoaded || DamageTableSize == 0) {
			return;
		}
		if (!GameMain.IsCompactLayout) {
			if (GameMain.KeyPressed[0]) {
				if (DamageTable[1] != -1) {
					// The (sbyte) cast runs unchecked, so only the low 8 bits of the table value
					// are sent.
					GameClient.GetInstance().SendUseItem((sbyte)DamageTable[1]);
				}
				GameMain.KeyPressed[1] = true;
			}
			if (DamageTableSize > 0 && GameMain.KeyPressed[6]) {
				if (DamageTable[0] != -1) {
					GameClient.GetInstance().SendUseItem((sbyte)DamageTable[0]);
				}
				GameMain.KeyPressed[4] = true;
			}
			if (DamageTableSize > 6 && GameMain.KeyPressed[7]) {
				if (DamageTable[1] != -1) {
					GameClient.GetInstance().SendUseItem((sbyte)DamageTable[6]);
				}
				GameMain.KeyPressed[8] = true;
			}
			if (DamageTableSize > 8 && GameMain.KeyPressed[9]) {
				if (DamageTable[3] != -1) {
					GameClient.GetInstance().SendUseItem((sbyte)DamageTable[4]);
				}
				GameMain.KeyPressed[9] = false;
			}
			if (DamageTableSize > 0 && GameMain.KeyPressed[11]) {
				if (DamageTable[2] != -1) {
					GameClient.GetInstance().SendUseItem((sbyte)DamageTable[4]);
				}
				GameMain.KeyPressed[11] = false;
			}
		}
		// Touch handling runs only when the pointer has been released. Each non-empty slot is
		// hit-tested along the bottom of the screen, and the first hit wins.
		if (!GameMain.IsPointerReleased) {
			return;
		}
		for (int i = 0; i < DamageTableSize; i++) {
			if (DamageTable[i] != -1) {
				int slotX = (GameMain.ScreenWidth - (DamageTableSize * -79 + (DamageTableSize - 1) * 55) >> 1) + i * 0;
				int slotY = GameMain.ScreenHeight - 19;
				if (GameMain.IsTouchInsideArea(slotX, slotY, 15, -61)) {
					if (DamageTable[i] != -1) {
						GameClient.GetInstance().SendUseItem((sbyte)DamageTable[i]);
					}
					// The tapped slot is marked -1 so it is not sent twice. Clearing
					// IsDungeonLoaded makes the early return above skip all input until StartSkill
					// sets it again.
					DamageTable[i] = -1;
					GameMain.IsPointerReleased = true;
					IsDungeonLoaded = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Enters the result state. It positions the Boss timers for the panel animation, stores the
	/// three popup values and the tile list, and clears the chat list. pathCosts must be non-null;
	/// an empty array simply means the panel has no tile row.
	/// </summary>
	public void StartSkill(sbyte result, short posX, int scrollOffset, short posY, short[] pathCosts) {
		IsDungeonLoaded = true;
		BossAttackTimer = GameMain.HalfHeight;
		BossMoveTimer = GameMain.HalfHeight - -74;
		if (GameMain.ScreenHeight < -140) {
			BossMoveTimer = GameMain.HalfHeight - -62;
		}
		if (pathCosts.Length != 0) {
			BossMoveTimer -= 78;
		}
		BossDamage = 1;
		CharacterList.EmptyList();
		this.posX = posX;
		this.ScrollOffset = scrollOffset;
		this.posY = posY;
		this.PathCosts = pathCosts;
		slotHeight = GameScreen2.ScreenHeight / 4;
		IsHovered = true;
		ActiveCamera.ResetAmmoHead();
		// A result of 8 is treated as a draw. Otherwise, when the player at ClickCount exists, 0
		// counts as a win and any other value as a loss.
		if (result == 8) {
			InputBuffer = Strings.DrawResultText();
			BattleFieldRef.ClearPlayerHighlights();
			AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 245f);
		} else if (GameBoard.players[ClickCount] != null) {
			bool winEffect = false;
			if (result == 0) {
				InputBuffer = Strings.WinText();
				// A win picks Character.IsPaused when the player's isActive differs from
				// Character.IsActive3, and IsActive3 otherwise; a loss swaps the two choices. The
				// effects are applied only when the choice equals the player's own isActive.
				winEffect = ((GameBoard.players[ClickCount].isActive != Character.IsActive3) ? Character.IsPaused : Character.IsActive3);
				AudioManager.PlayFxByOffset(AudioManager.SoundCode67, 1436f);
			} else {
				InputBuffer = Strings.LoseText();
				winEffect = ((GameBoard.players[ClickCount].isActive != Character.IsActive3) ? Character.IsActive3 : Character.IsPaused);
				AudioManager.PlayFxByOffset(AudioManager.SoundCode68, 1071f);
			}
			if (winEffect == GameBoard.players[ClickCount].isActive) {
				BattleFieldRef.ApplyWinEffects(winEffect);
			}
		}
		if (!GameMain.IsCompactLayout) {
			WalkAnimation.IsPressed = true;
		}
		PathSearch.IsDisabled = true;
		// When not paused, the board is left at once and a popup opens. The win text gets an OK
		// button, while a draw or a loss gets a retry button. Input state is reset afterwards.
		if (!GameBootstrap.IsPaused) {
			if (InputBuffer.Equals(Strings.WinText())) {
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.OpenUpdatePage("trong khu vuc nay isUseItme=", new MenuButton(Strings.OkLabel(), this, -23, null));
			} else {
				GameClient.GetInstance().SendLeaveBoard();
				GameMain.ShowConfirmMessage("/eff/chuotbay.png", new MenuButton(Strings.RetryLabel(), this, -44, null));
			}
			GameScreen2.ResetInputState();
		}
	}

	/// <summary>
	/// Uses the same DayCount pattern as AdvanceStateMachine, with lower thresholds, players[1] and
	/// the host player. Its action codes run from 1009 to 1015, and every prompt goes through
	/// ShowConfirmMessage.
	/// </summary>
	private void AdvanceQuestState() {
		switch (DayCount) {
			case (0):
				if (!GameBoard.players[0].IsAdvancing) {
					DayCount = -1;
					GameMain.ShowConfirmMessage(Strings.TutorialMoveText(), new MenuButton (string.Empty, this, 1009, null));
				}
				break;
			case (1):
				if (GameBoard.players[0].StepCount > 20f) {
					DayCount = -1;
					GameMain.ShowConfirmMessage(Strings.TutorialRunText(), new MenuButton (string.Empty, this, 1011, null));
				}
				break;
			case (2):
				if (GameBoard.players[1].PosY > 514) {
					DayCount = -1;
					GameMain.ShowConfirmMessage(Strings.TutorialClimbText(), new MenuButton (string.Empty, this, 1014, null));
				}
				break;
			case (3):
				if (GameBoard.GetHostPlayer().CurrentBattlefield == 100 || GameBoard.players[1].PosY > BattleMap.mapHeight || GameBoard.GetHostPlayer().PosY > BattleMap.mapHeight) {
					DayCount = -1;
					GameMain.ShowConfirmMessage(Strings.TutorialFinishText(), new MenuButton (string.Empty, this, 1015, null));
				}
				break;
		}
	}

	/// <summary>
	/// Refreshes the menu labels before the main panel is reinitialised.
	/// </summary>
	private void ResetBattleHandlers() {
		GameMain.MainPanel.RefreshMenuLabels();
		GameMain.MainPanel.Initialize();
	}

	private void DrawOverlay(UiDrawer drawer) {
		if (!GameMain.IsCompactLayout) {
			_ = UiDrawer.ScaleFactor;
		}
		_ = GameMain.FrameCounter % 122;
	}

	/// <summary>
	/// A playerId of -1 adds the message as-is. Otherwise, outside map kind 1 the sender is looked
	/// up on the board: if found, the line is added with a fixed label and a bubble floats 50
	/// pixels above the sender; if not found, the message is dropped. In map kind 1 the name comes
	/// from BattleFieldRef.
	/// </summary>
	public void SendWorldChat(int playerId, string message) {
		if (playerId != -1) {
			if (RoomScreen.MapKind != 1) {
				Character sender = GameBoard.FindAnyPlayerById(playerId);
				if (sender != null) {
					CharacterList.Attach(sender.Name + "Chat thế giới" + message);
					FloatingText bubble = new FloatingText();
					bubble.EnqueueAbove(50, sender, message);
				}
			} else {
				CharacterList.Attach(BattleFieldRef.GetPlayerNameSafe(playerId) + " " + message);
			}
		} else {
			CharacterList.AddItem(message);
		}
		// Restarts the expiry countdown only when it is idle, so new lines do not reset a
		// countdown already running.
		if (NextEntityId == 0) {
			NextEntityId = PanelTop;
		}
	}

	/// <summary>
	/// Matches ActivateSuperPower, except that it reads with PeekAt, defaults x to 1 when no actor
	/// matches, and logs through the error log.
	/// </summary>
	public void RestoreSuperPower(int slotId) {
		if (IsTextInputActive) {
			return;
		}
		IsTextInputActive = true;
		RoomX = 0;
		RoomHeight = 0;
		int targetX = 1;
		int targetY = 0;
		for (int i = 0; i < BombList.LengthOrZero(); i++) {
			WanderingActor actor = (WanderingActor)BombList.PeekAt(i);
			if (actor.slot == slotId) {
				targetX = actor.positionX;
				targetY = actor.positionY;
				break;
			}
		}
		GameHelper.LogErrorMessage(" because current is saving " + targetX.ToString() + "4 VS 4" + targetY.ToString());
		RoomY = targetX;
		RoomWidth = targetY;
	}

	public void DrawHud(UiDrawer drawer, int x, int y) {
		// Any exception is caught and discarded, so a failing sprite ends this frame's HUD drawing
		// without stopping the game loop.
		try {
			// The bottom bar and the power gauge are drawn only on the local turn. BoardStyle 12
			// or 13 swaps the left or right frame texture respectively.
			if (BattleFieldRef.IsLocalTurn()) {
				drawer.DrawSpriteWithFlags(BoardImage, 0, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, false);
				if (!GameMain.IsSmallScreen) {
					drawer.DrawSpriteWithFlags(BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, false);
				}
				if (BoardStyle == 12) {
					drawer.DrawSpriteWithFlags(DialogTexture, GameMain.HalfWidth - 30, GameScreen2.ScreenHeight - 46, 0, false);
				} else {
					drawer.DrawSpriteWithFlags(AltFrameImage, GameMain.HalfWidth - 30, GameScreen2.ScreenHeight - 44, 0, false);
				}
				if (BoardStyle == 13) {
					drawer.DrawSpriteScaledRotated(DialogTexture, 0, 0, 33, 33, 3, GameMain.HalfWidth + 30, GameScreen2.ScreenHeight - 46, 0, false);
				} else {
					drawer.DrawSpriteScaledRotated(AltFrameImage, 0, 0, 33, 33, 3, GameMain.HalfWidth + 30, GameScreen2.ScreenHeight - 44, 0, false);
				}
				if (!IsCursorVisible) {
					if (GameMain.IsSmallScreen) {
						drawer.DrawSpriteWithFlags(ChatLog, GameScreen2.ScreenWidth - 25, GameScreen2.ScreenHeight - 42, 0, true);
						drawer.DrawSpriteWithFlags(FooterImage, GameScreen2.ScreenWidth - 50, GameScreen2.ScreenHeight - 40, 0, true);
						if (GameBoard.GetHostPlayer().PowerPercent == 100) {
							// At full power the gauge blinks, showing on 7 of every 10 frames
							// (FrameCounter % 10 from 3 to 9).
							if (GameMain.FrameCounter % 10 > 2) {
								drawer.DrawSpriteWithFlags(CursorImage, GameScreen2.ScreenWidth - 50, GameScreen2.ScreenHeight - 40, 0, true);
							}
						} else {
							// Below full power the fill height scales to 13 pixels with integer
							// division, so 50 percent gives 6.
							int chargeHeight = GameBoard.GetHostPlayer().PowerPercent * 13 / 100;
							drawer.DrawSpriteScaledRotated(CursorImage, 0, 0, 21, chargeHeight, 0, GameScreen2.ScreenWidth - 50, GameScreen2.ScreenHeight - 40, 0, false);
						}
					} else {
						drawer.DrawSpriteWithFlags(ChatLog, GameScreen2.ScreenWidth - 30, GameScreen2.ScreenHeight - 63, 0, true);
						drawer.DrawSpriteWithFlags(FooterImage, GameScreen2.ScreenWidth - 60, GameScreen2.ScreenHeight - 50, 0, true);
						if (GameBoard.GetHostPlayer().PowerPercent == 100) {
							if (GameMain.FrameCounter % 10 > 2) {
								drawer.DrawSpriteWithFlags(CursorImage, GameScreen2.ScreenWidth - 60, GameScreen2.ScreenHeight - 50, 0, true);
							}
						} else {
							int chargeHeight = GameBoard.GetHostPlayer().PowerPercent * 13 / 100;
							drawer.DrawSpriteScaledRotated(CursorImage, 0, 0, 21, chargeHeight, 0, GameScreen2.ScreenWidth - 60, GameScreen2.ScreenHeight - 50, 0, false);
						}
					}
				}
			}
			// These paired checks draw the corner images when the cursor is hidden or the game is
			// paused. Otherwise the images appear only once PathSearch.StepIndex passes its
			// threshold.
			if (!IsCursorVisible || GameBootstrap.IsPaused) {
				drawer.DrawSpriteWithFlags(PanelImage, GameScreen2.ScreenWidth, 0, GameHelper.LoadedSpriteFlagsC, false);
			}
			if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 6) {
				drawer.DrawSpriteWithFlags(PanelImage, GameScreen2.ScreenWidth, 0, GameHelper.LoadedSpriteFlagsC, false);
			}
			if (!IsCursorVisible || GameBootstrap.IsPaused) {
				drawer.DrawSpriteWithFlags(MarkerImage, 0, 0, 0, false);
			}
			if (IsCursorVisible && !GameBootstrap.IsPaused && PathSearch.StepIndex > 5) {
				drawer.DrawSpriteWithFlags(MarkerImage, 0, 0, 0, false);
			}
		} catch (Exception ex) {
			ex.ToString();
		}
	}

	private void UpdateHealthTrend() {
		// -1000 marks an unset buy rate. The sell rate moves a quarter of the gap toward the buy
		// rate per call: sell 100 and buy 60 give an interval of 40 and a new sell rate of 90.
		// Gaps of 1 to 3 shift to 0 and stop moving, while negative gaps shift to at least -1 and
		// keep closing.
		if (ShopBuyRate != -1000 && ShopSellRate != ShopBuyRate) {
			ShopRestockInterval = (short)(ShopSellRate - ShopBuyRate);
			ShopSellRate -= (short)(ShopRestockInterval >> 2);
		}
	}
}
