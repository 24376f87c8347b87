/*
 * Runs the in-game HUD and overlays of the gameplay screen. OnUpdate advances the background,
 * NPCs, notice banner, hit flash, animation frame and effects each tick, then clamps the camera to
 * the map. DrawScreen paints the world layers first, then resets the offset and clip and draws
 * screen-space HUD on top, finishing with the 3x3 slot grid when InMenu is set. UpdateSlots and
 * DrawSlotGrid share cellStates, cellTimers, itemSlots, SelectedIndex and BobTimer: the first
 * changes them from timers, keys and taps, and the second renders them. The text-entry callbacks
 * read the input dialog and send its text through the game client.
 */
using System;
using System.Net;

public partial class GameScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// Draws the board, border, panel and marker images anchored to screen edges;
	/// DrawReleasedButton uses the same four images with different anchors and a different mix of
	/// box and flag draw calls.
	/// </summary>
	public void DrawPressedButton(UiDrawer g, int x, int y)
	{
		g.DrawSpriteInBox(GameplayScreen.BoardImage, 1, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, false);
		g.DrawSpriteWithFlags(GameplayScreen.BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, false);
		g.DrawSpriteWithFlags(GameplayScreen.PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, true);
		g.DrawSpriteInBox(GameplayScreen.MarkerImage, 1, 0, 0, true);
	}

	private void DrawBackdrop(UiDrawer g)
	{
	}

	private void SelectUnderCursor()
	{
		// Adding OffsetX/OffsetY turns the screen pointer into world coordinates, so it can be
		// compared with PosX/PosY.
		int pointerX = GameMain.PointerX + OffsetX;
		int pointerY = GameMain.PointerY + OffsetY;
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			// The hit box is 20 wide and 40 tall, centred on PosX and reaching up from PosY; a
			// monster at (100,200) is hit for x 90..110 and y 160..200. The loop does not break,
			// so when boxes overlap the last match decides the target.
			if (GameBoard.monsters[i] != null && GameHelper.IsInsideRect(pointerX, pointerY, GameBoard.monsters[i].PosX - 10, GameBoard.monsters[i].PosY - 40, 20, 40))
			{
				// A monster target sets Parent and clears gridState, while the NPC branch below
				// does the reverse, so only one kind of target is recorded at a time.
				GameBoard.GetSelectedMonster().Parent = GameBoard.monsters[i];
				GameBoard.GetSelectedMonster().gridState = null;
				GameBoard.GetSelectedMonster().SelectedWeapon = i;
				GameBoard.monsters[i].ShowInteractionMenu();
			}
		}
		for (int j = 0; j < Objects.LengthOrZero(); j++)
		{
			NpcCharacter npc = (NpcCharacter)Objects.ReadAt(j);
			if (npc != null && GameHelper.IsInsideRect(pointerX, pointerY, npc.PosX - 10, npc.PosY - 40, 20, 40))
			{
				GameBoard.GetSelectedMonster().Parent = null;
				GameBoard.GetSelectedMonster().gridState = npc;
				GameBoard.GetSelectedMonster().SelectedWeapon = npc.Id;
				npc.ShowInteractionMenu();
			}
		}
	}

	public void DrawSlotGrid(UiDrawer g)
	{
		int columns = 3;
		int rows = 3;
		int cellSize = 32;
		// Subtraction binds tighter than the shift, so this is (ScreenWidth - 96) / 2; a 240 px
		// wide screen gives left = 72, which centres the 96 px grid.
		int left = GameScreen2.ScreenWidth - cellSize * columns >> 1;
		int top = GameScreen2.ScreenHeight - cellSize * rows >> 1;
		int startX = left;
		GameScreen2.DrawAltPopupFrame(g, left - 3, top + 1, 106, 106);
		for (int i = 0; i < rows; i++)
		{
			left = startX;
			for (int j = 0; j < columns; j++)
			{
				// Cells are numbered row by row, 0 to 8, matching the indexes that UpdateSlots
				// uses for selection and taps.
				int cell = j + i * 3;
				int shake = 0;
				if (cellStates[cell] == 1 || (!GameMain.IsCompactLayout && BobTimer > 0 && SelectedIndex == cell))
				{
					// The offset cycles 0, 1, -1 as FrameCounter goes through 0, 1, 2 mod 3, which
					// makes the cell jitter horizontally.
					shake = ((GameMain.FrameCounter % 3 != 0) ? ((GameMain.FrameCounter % 3 == 1) ? 1 : (-1)) : 0);
				}
				Renderer.DrawSegment(TileSpriteIds[cellTimers[cell]], left + shake, top + i * cellSize, 0, 0, g, false);
				// The cursor is drawn only when FrameCounter % 5 is 3 or 4, so it blinks on for 2
				// frames out of every 5.
				if (cell == SelectedIndex && GameMain.FrameCounter % 5 > 2)
				{
					g.DrawSpriteWithFlags(GameplayScreen.CursorTexture, left + 1 + 15, top + i * cellSize + 5 + 15, 3, false);
				}
				// Only cells in state 2 show their item icon, and the count appears only for
				// stacks larger than one.
				if (cellStates[cell] == 2)
				{
					ItemInfo2 item = itemSlots[cell];
					if (item != null)
					{
						SpriteCache.DrawTileDefault(g, item.Owner.IconId, left + 16, top + i * cellSize + 16, 0, 3, true);
						if (itemSlots[cell].Quantity > 1)
						{
							TextStyle.PaletteStyle31.DrawTextWithStyle(g, itemSlots[cell].Quantity + string.Empty, left + 22, top + i * cellSize + 30, 2, TextStyle.PaletteStyle10);
						}
					}
				}
				left += cellSize;
			}
		}
		HudBar.DrawStacked(g);
	}

	/// <summary>
	/// Non-empty text is sent to the server. A match with one fixed literal also flushes pending
	/// packets on the second client, and the dialog is closed in every case.
	/// </summary>
	public void OnChatSubmit()
	{
		string text = GameMain.InputDialogBox.MainItem.GetText();
		if (!text.Equals(string.Empty))
		{
			GameClient.GetInstance().SendStringCommand3Alt(text);
		}
		if (text.Equals("ARMYIPlink"))
		{
			GameClient2.GetInstance().FlushPendingPackets();
		}
		GameMain.ClearActiveDisplay();
	}

	private void DrawOverlay(UiDrawer g)
	{
	}

	public void OnKeyDown(int keyCode)
	{
		// The chat prompt opens only when no menu is active, the main panel is collapsed, key 68
		// was not pressed, nothing is displayed, the actor state is non-zero and the key is not a
		// navigation key.
		if (!GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != 68 && GameMain.ActiveDisplay == null && ActorController.CurrentState != 0 && ActorController.CurrentState != 0 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode))
		{
			GameMain.InputDialogBox.MainItem.IsFocused = false;
			// Button ids 1 and 4 are what this screen receives back as the accept and cancel
			// actions.
			GameMain.InputDialogBox.ShowConfirmMenu("levelScreenKN", new MenuButton(Strings.Accept(), this, 1, null), new MenuButton(Strings.Cancel(), this, 4, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			// The key that opened the dialog is replayed into it, so the first keystroke is not
			// lost.
			GameMain.InputDialogBox.ApplyCommand(keyCode);
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
			{
				GameMain.InputDialogBox.MainItem.DeactivateField(false);
			}
		}
		// The base key handler runs whether or not the dialog was opened.
		base.OnKeyUp(keyCode);
	}

	private void DrawHud(UiDrawer g)
	{
	}

	public void DrawReleasedButton(UiDrawer g, int x, int y)
	{
		g.DrawSpriteWithFlags(GameplayScreen.BoardImage, 0, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, false);
		g.DrawSpriteInBox(GameplayScreen.BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, true);
		g.DrawSpriteWithFlags(GameplayScreen.PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, false);
		g.DrawSpriteWithFlags(GameplayScreen.MarkerImage, 0, 0, 0, false);
	}

	public static void DrawHealthBar(UiDrawer g, int x, int y)
	{
		int barWidth = GameBootstrap.MainHandler.PlaybackRate;
		GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, 50, g);
		// The clip is half of PlaybackRate wide, so the filled row drawn next shows PlaybackRate /
		// 2 pixels; a rate of 80 shows 40 px over the 50 px background.
		g.SetClipRect(x, y, barWidth >> 1, 7);
		GameplayScreen.DrawBorderedRow(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, x, y, g);
		GameMain.PaintBackground(g);
	}

	private void UpdateSlots()
	{
		// BobTimer counts down once per call and stays at zero or above; DrawSlotGrid shakes the
		// selected cell while it is positive.
		BobTimer -= 1;
		if (BobTimer < 0)
		{
			BobTimer = 0;
		}
		if (GameMain.IsCompactLayout)
		{
			if (HudBar != null && HudBar.UpdateHoverSwap())
			{
				HudBar.CommitOrderedO();
			}
		}
		else
		{
			base.HandleButtonInput();
		}
		if (SpawnEnabled)
		{
			SpawnTimer++;
			// After passing 123 the timer restarts at -73, so about 197 ticks pass between spawns,
			// and each spawn moves the first free cell into state 1.
			if (SpawnTimer > 123)
			{
				SpawnTimer = -73;
				for (int i = 1; i < 41; i++)
				{
					if (cellStates[i] == 0)
					{
						cellStates[i] = 1;
						break;
					}
				}
			}
		}
		// A cell in state 1 advances its timer each tick. After 9 ticks the timer returns to 0,
		// the cell moves to state 8 and spawning is re-enabled.
		for (int j = 0; j < 9; j++)
		{
			if (cellStates[j] != 1)
			{
				continue;
			}
			cellTimers[j]++;
			if (cellTimers[j] <= 8)
			{
				continue;
			}
			cellTimers[j] = 0;
			cellStates[j] = 8;
			SpawnEnabled = true;
		}
		// While idle, keys and taps are ignored but timers keep running.
		if (isIdle)
		{
			return;
		}
		if (GameMain.KeyPressed[5])
		{
			BobTimer = -97;
			// Moving up a row wraps to the bottom: index 1 becomes -2, then 7.
			SelectedIndex -= 3;
			if (SelectedIndex < 0)
			{
				SelectedIndex += 9;
			}
			// Clearing the flag makes one press move the selection only once.
			GameMain.KeyPressed[5] = false;
		}
		if (GameMain.KeyPressed[2])
		{
			BobTimer = 112;
			SelectedIndex += 3;
			if (SelectedIndex > 8)
			{
				SelectedIndex -= 9;
			}
			GameMain.KeyPressed[2] = false;
		}
		if (GameMain.KeyPressed[1])
		{
			BobTimer = -95;
			SelectedIndex -= 1;
			if (SelectedIndex < 0)
			{
				SelectedIndex = 2;
			}
			GameMain.KeyPressed[1] = false;
		}
		if (GameMain.KeyPressed[6])
		{
			BobTimer = 19;
			SelectedIndex += 1;
			if (SelectedIndex > 1)
			{
				SelectedIndex = 1;
			}
			GameMain.KeyPressed[6] = false;
		}
		int columns = 3;
		int rows = 3;
		int cellSize = 32;
		// This is the same geometry as DrawSlotGrid, so the tap areas line up with the drawn
		// cells.
		int left = (GameScreen2.ScreenWidth - cellSize * columns >> 1) - 0;
		int top = (GameScreen2.ScreenHeight - cellSize * rows >> 1) - 0;
		int startX = left;
		for (int k = 0; k < rows; k++)
		{
			left = startX;
			for (int l = 0; l < columns; l++)
			{
				if (GameMain.IsPointerReleased && GameMain.IsPointerOutsideArea(left, top + k * cellSize, cellSize, cellSize) && GameMain.IsTapPending)
				{
					// A tap selects the cell, marks it state 1, notifies the server and starts an
					// alert. The early return handles at most one tap per tick.
					SelectedIndex = l + k * 3;
					cellStates[SelectedIndex] = 1;
					GameMain.IsTapPending = true;
					GameMain.IsPointerReleased = true;
					GameClient.GetInstance().SendCommand119();
					MessageOverlay.BeginSourceAlert();
					isIdle = false;
					return;
				}
				left += cellSize;
			}
		}
	}

	/// <summary>
	/// Works like OnChatSubmit but reads GetTextValue, and a match with its fixed literal shuts
	/// down the current session rather than flushing packets.
	/// </summary>
	public void OnSoundToggle()
	{
		string text = GameMain.InputDialogBox.MainItem.GetTextValue();
		if (!text.Equals(string.Empty))
		{
			GameClient.GetInstance().SendStringCommand3Alt(text);
		}
		if (text.Equals("Bật"))
		{
			GameClient2.GetCurrentSession().Shutdown();
		}
		GameMain.ClearActiveDisplay();
	}

	public void DrawCurrencyLabels(UiDrawer g)
	{
		TextStyle labelStyle = TextStyle.PaletteStyle13;
		TextStyle outlineStyle = TextStyle.PaletteStyle14;
		int halfWidth = GameMain.HalfWidth;
		_ = GameBootstrap.MainHandler;
		int rowY = 5;
		// Coins are drawn right of centre at y 5, with text 7 px lower. The gem label is left of
		// centre at y 0, with text 3 px lower.
		g.DrawSpriteWithFlags(InventoryPanel.CoinIcon, halfWidth + 87, rowY, 0, false);
		labelStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.CoinText, halfWidth + 53, rowY + 7, 1, outlineStyle);
		rowY = 0;
		g.DrawSpriteInBox(InventoryPanel.CursorSprite, halfWidth - 120, rowY, 1, false);
		labelStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.GemText, halfWidth - 120, rowY + 3, 1, outlineStyle);
	}

	public void OnPointerMoved(int x, int y)
	{
	}

	public void LayoutLevel()
	{
		RoomScreen.IsGameStarted = true;
		GameMain.ClearActiveDisplay();
		// Direction 5 places the camera so that the monster sits 101 px from the centre on one
		// side, and any other direction places it 110 px from the centre on the other side. With
		// PosX 300 and HalfWidth 120 this gives 79 or 290.
		if (GameBoard.GetSelectedMonsterSafe().Direction == 5)
		{
			ActorController.PositionX = GameBoard.GetSelectedMonsterFromList().PosX - 101 - GameMain.HalfWidth;
		}
		else
		{
			ActorController.PositionX = GameBoard.GetSelectedMonsterOrNull().PosX + 110 - GameMain.HalfWidth;
		}
		// The vertical offset is normally 1 px, but becomes -109 when ScreenHeight is below 4.
		ActorController.PositionY = GameBoard.GetSelectedMonsterFromList().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 4) ? (-109) : 1);
		ActorController.ResetToFrozen();
		base.Activate();
		// After the camera is set and the screen activated, the battle map, server screen entities
		// and sprite slots are reset.
		BattleMap.ClearEverything();
		if (GameMain.ServerScreen != null)
		{
			GameMain.ServerScreen.ClearEntities();
			GameMain.ServerScreen.ResetState3();
		}
		SpriteCache.ResetSlotsG();
	}

	public void InitializeChatMessages()
	{
		BackgroundScene.SwitchScene(-106);
		GameplayScreen.SceneTimer = new Playfield();
		stage = 1;
		TileMap.EnsureSetMapTileSprites();
		ChatMessage = new TileMap();
		ChatMessage.LoadGridFromRpgImage("CHAT TO");
		// ItemMap is loaded only when the scene is not paused, and DrawScreen draws it under the
		// same condition.
		if (!BackgroundScene.IsPaused)
		{
			ItemMap = new TileMap();
			ItemMap.LoadGridFromRpgImage("UPDATE HP nexHP= ");
		}
	}

	public static void DrawManaBar(UiDrawer g, int x, int y)
	{
		int manaWidth = GameBootstrap.MainHandler.Energy;
		GameplayScreen.DrawBackgroundRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, -34, g);
		// The clip is Energy / 2 wide and 3 px tall, so that is the visible length of the filled
		// row.
		g.SaveClipState(x, y, manaWidth >> 1, 3);
		GameplayScreen.DrawBorderedRow(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, g);
		GameMain.PaintMirrored(g);
	}

	public void ShowFloatingText(int characterId, string message)
	{
		// A characterId of -1 skips the floating text, but the cooldown step below still runs.
		if (characterId != -1)
		{
			Character character = GameBoard.SafeGetNpcSlot(characterId);
			if (character != null)
			{
				FloatingText floatingText = new FloatingText();
				floatingText.EnqueueAbove(108, character, message);
			}
		}
		// The cooldown starts only when none is running, so repeated calls do not extend it.
		if (cooldownTicks == 0)
		{
			cooldownTicks = DefaultCooldown;
		}
	}

	public void SetLevelMonsters(ItemInfo2[] items)
	{
		// Exactly 9 entries are copied, so items must hold at least 9 or indexing throws.
		for (int i = 0; i < 9; i++)
		{
			itemSlots[i] = items[i];
		}
	}

	public override void OnUpdate()
	{
		RefreshNotice();
		BackgroundScene.ScrollLayers();
		BackgroundScene.UpdateGlowTimer();
		for (int i = 0; i < Objects.LengthOrZero(); i++)
		{
			((NpcCharacter)Objects.ReadAt(i)).Update();
		}
		if (NoticeState != -1 && NoticeState != 4)
		{
			// Any notice other than -1 or 4 is cleared back to -1 once BannerTimer passes 10,
			// which takes 11 ticks.
			BannerTimer++;
			if (BannerTimer > 10)
			{
				BannerTimer = 0;
				NoticeState = -1;
			}
		}
		// A hit cancels dragging and shows a flash for 8 ticks, after which IsHit is cleared.
		if (GameBoard.GetSelectedMonster().IsHit)
		{
			GameBoard.GetSelectedMonster().IsDragging = false;
			FlashTimer++;
			if (FlashTimer > 7)
			{
				FlashTimer = 0;
				GameBoard.GetSelectedMonster().IsHit = false;
			}
		}
		TickCooldown2();
		RegenerateEnergy();
		// AnimFrame advances every second frame and wraps after 5, so a full cycle takes 12
		// frames.
		if (GameMain.FrameCounter % 2 == 0)
		{
			AnimFrame++;
			if (AnimFrame > 5)
			{
				AnimFrame = 0;
			}
		}
		for (int j = 0; j < effects.Length; j++)
		{
			if (effects[j] != null)
			{
				// Entries reporting IsActive are removed from the array, and the rest are
				// advanced.
				if (effects[j].IsActive)
				{
					effects[j] = null;
				}
				else
				{
					effects[j].AdvanceFollowing();
				}
			}
		}
		Entities.AdvanceMonsterFrames();
		GameplayScreen.SceneTimer.DrawTiles();
		EntityManager.ShutdownPrimaryEntities();
		Player.TickHover();
		// The camera is kept 24 px inside the left, right and bottom map edges.
		ActorController.ClampPositionToStage(24, TileMap.PixelWidth - 24, 0, TileMap.PixelHeight - 24);
	}

	public void SpawnEffect(sbyte type, int x, int y, int targetIndex)
	{
		// An index of -1 means there is no target, so no projectile is created.
		if (targetIndex == -1)
		{
			return;
		}
		int slot = 1;
		// The search starts at index 1. If no slot is free, slot 1 is overwritten.
		for (int i = 1; i < effects.Length; i++)
		{
			if (effects[i] == null)
			{
				slot = i;
				break;
			}
		}
		effects[slot] = new HomingProjectile();
		// The projectile starts at the selected monster's position and homes on
		// monsters[targetIndex].
		effects[slot].InitStatic(type, GameBoard.GetSelectedMonsterOrNull().PosX, GameBoard.GetSelectedMonster().PosY, 1, GameBoard.monsters[targetIndex]);
	}

	public int CountOccupiedSlots()
	{
		int count = 0;
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				count++;
			}
		}
		return count - 0;
	}

	public static bool AnyUnitDead()
	{
		// Returns true as soon as any equipped item has durability at or below zero.
		for (int i = 0; i < Character.EquippedItems.Length; i++)
		{
			if (Character.EquippedItems[i] != null && Character.EquippedItems[i].Durability <= 0)
			{
				return true;
			}
		}
		return false;
	}

	public void InitializeWidthPrompt()
	{
		BackgroundScene.SwitchScene(126);
		GameplayScreen.SceneTimer = new Playfield();
		stage = 1;
		TileMap.EnsureSetMapTileSprites();
		ChatMessage = new TileMap();
		ChatMessage.LoadGridFromRpgImage("GET WIDTH OF ");
		if (!BackgroundScene.IsPaused)
		{
			ItemMap = new TileMap();
			ItemMap.LoadGridFromRpgImage("\n|3|");
		}
	}

	public void SetStartingMonsters(ItemInfo2[] items)
	{
		for (int i = 0; i < 9; i++)
		{
			itemSlots[i] = items[i];
		}
	}

	public static void DrawExpBar(UiDrawer g, int x, int y)
	{
		int barWidth = GameBootstrap.MainHandler.PlaybackRate;
		GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, -3, g);
		// Unlike DrawHealthBar, the shift by 0 leaves the full PlaybackRate as the clip width.
		g.SetClipRect(x, y, barWidth >> 0, 7);
		GameplayScreen.DrawBorderedRow(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, x, y, g);
		GameMain.PaintMirrored(g);
	}

	public override void DrawScreen(UiDrawer g)
	{
		// The screen is cleared to opaque black before the background and world layers are painted
		// over it.
		g.SetTintOpaque(0);
		g.DrawFilledRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, false);
		BackgroundScene.DrawFrame(g);
		if (!GameMain.MainPanel.IsExpanded)
		{
			GameMain.PaintFirstSprite(g);
		}
		ActorController.ReflectPositionOntoHost(g);
		if (ChatMessage != null)
		{
			ChatMessage.DrawBaseSpritesScaled(g);
		}
		if (!BackgroundScene.IsPaused && ItemMap != null)
		{
			ItemMap.DrawCellLabels(g);
		}
		if (Objects.LengthOrZero() > 0)
		{
			for (int i = 0; i < Objects.LengthOrZero(); i++)
			{
				NpcCharacter npc = (NpcCharacter)Objects.ReadAt(i);
				if (npc != null)
				{
					npc.DrawBotEntity(g);
				}
			}
		}
		for (int j = 0; j < effects.Length; j++)
		{
			if (effects[j] != null)
			{
				effects[j].OnTouch(g);
			}
		}
		Entities.RenderMonsterAll(g);
		if (GameBoard.GetSelectedMonster() != null && GameBoard.GetSelectedMonster().IsHit)
		{
			// The flash texture alternates on FlashTimer parity, so it changes every tick.
			g.DrawSpriteWithFlags(GameplayScreen.TileTextures[FlashTimer % 2], GameBoard.GetSelectedMonster().HitX, GameBoard.GetSelectedMonster().HitY, 3, false);
		}
		for (int k = 0; k < GameMain.SpriteList.LengthOrZero(); k++)
		{
			// The shared main menu scene is skipped here, so it is not executed as part of the
			// world layer.
			if ((WorkItem)GameMain.SpriteList.ReadAt(k) != MainMenuScene.GetSharedInstance())
			{
				((WorkItem)GameMain.SpriteList.ReadAt(k)).Execute(g);
			}
		}
		EntityManager.ApplyKindThreeItems(g);
		GameplayScreen.SceneTimer.PropagateTicks(g);
		// Subtracting the current offsets returns drawing to screen space, and the full-screen
		// clip follows, so the HUD below is not scrolled or cut off.
		g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
		g.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
		DrawCurrencyBar(g);
		if (GameMain.IsCompactLayout)
		{
			DrawFrame(g, (GameScreen2.ScreenWidth >> 1) + 70, GameScreen2.ScreenHeight - 25);
		}
		else if (Entities.IsLocalTurn())
		{
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, 0, 35, 20, 1, 0, GameScreen2.ScreenHeight - 20, 0, false);
		}
		if (GameMain.IsCompactLayout && NoticeState != -1 && ActorController.CurrentState != 0)
		{
			g.DrawSpriteWithFlags(GameplayScreen.CursorTexture, GameplayScreen.TileLayers[NoticeState][0], GameplayScreen.TileLayers[NoticeState][1], 3, false);
		}
		if (GameMain.MainPanel.MessageCount > 0 && !GameMain.MainPanel.IsExpanded)
		{
			// The chat icon and unread count appear only while messages are waiting and the panel
			// is collapsed.
			g.DrawSpriteWithFlags(RoomScreen.ChatIcon, GameMain.ScreenWidth - 5, 25, UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth, false);
			TextStyle.PaletteStyle3.DrawTextWithStyle(g, GameMain.MainPanel.MessageCount + string.Empty, GameMain.ScreenWidth - 28, 27, 1, TextStyle.PaletteStyle5);
		}
		// The slot grid is drawn last, so it sits above everything else.
		if (InMenu)
		{
			DrawSlotGrid(g);
		}
	}
}
