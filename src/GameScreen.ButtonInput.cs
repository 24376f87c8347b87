/*
 * Reads each frame's touch and key input for the main game screen and draws its item grid, skill
 * grid, currency row, cursor row and background. HandleButtonInput checks in order: it needs a
 * selected monster, reads only movement while InMenu, then handles corner hot zones on release,
 * then offers taps to NPCs and monsters, then handles compact-layout dragging and tap-to-move, and
 * ends with key 12 or the base handler. A stage claims a tap by clearing GameMain.IsTapPending, so
 * later stages only see taps no one took. The static NoticeState records which dialog this code
 * opened, and values 4, 5 and 6 stop input after the monster update.
 */
using System;
using UnityEngine;

public partial class GameScreen : GameScreen2, IStateNotifier
{
  public static ObjectList MainMenu = new ObjectList("chatList");
  /// <summary>
  /// Every entry is cast to NpcCharacter by the tap dispatch and by FindNearestNpc.
  /// </summary>
  public static ObjectList Objects = new ObjectList("vNpc");

  private static int DefaultCooldown = 140;
  /// <summary>
  /// Starts at -1. HandleButtonInput sets 1 when it opens the chat box and 3 when it opens the main
  /// menu.
  /// </summary>
  public static int NoticeState = -1;

  public override void HandleButtonInput()
  {
    // Every later step dereferences the selected monster, so no input is handled without one.
    if (GameBoard.GetSelectedMonster() == null)
    {
      return;
    }
    // Initialize sets InMenu, so until it is cleared only movement input is read.
    if (InMenu)
    {
      UpdateMoveInput();
      return;
    }
    if (GameMain.IsPointerReleased)
    {
      // Each hot-zone branch clears IsPointerReleased so that the tap-to-move check further down
      // cannot use the same release again. This zone is 30 by 30 at the right edge, starting 20
      // pixels down. It works only while messages are waiting and the panel is collapsed.
      if (GameMain.MainPanel.MessageCount > 0 && !GameMain.MainPanel.IsExpanded && GameMain.IsTouchInsideArea(GameMain.ScreenWidth - 30, 20, 30, 30) && GameMain.IsTapPending)
      {
        GameMain.IsTapPending = false;
        GameMain.MainPanel.EnterConfirmState();
        GameMain.MainPanel.Initialize();
        GameMain.IsPointerReleased = false;
        return;
      }
      else if (GameMain.IsTouchInsideArea(0, 0, 26, 66) && !GameMain.MainPanel.IsExpanded)
      {
        GameMain.MainPanel.ShowMainMenu();
        GameMain.MainPanel.Initialize();
        NoticeState = 3;
        GameMain.IsPointerReleased = false;
        return;
      }
      else if (GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth - 35, 0, 35, 20))
      {
        // The chat box opens only when no other display is active, but the release is used up
        // either way.
        if (GameMain.ActiveDisplay == null)
        {
          GameMain.InputDialogBox = new ActionMenu();
          // The two buttons report back through IStateNotifier with action codes 1 and 4.
          GameMain.InputDialogBox.ShowConfirmMenu("Chat", new MenuButton(Strings.NPIAMKCFPBG(), (IStateNotifier)this, 1, null), new MenuButton(Strings.FJDJEAIOFCI(), (IStateNotifier)this, 4, null), TextInput.FieldTypeDefault);
          GameMain.InputDialogBox.Update();
          if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
          {
            GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
          }
          if (PlatformInfo.isWindowsPhone)
          {
            GameMain.InputDialogBox.MainItem.ShowKeyboard(true);
            GameMain.InputDialogBox.MainItem.ContextMenu = new MenuButton(Strings.NPIAMKCFPBG(), (IStateNotifier)this, 1, null);
          }
          NoticeState = 1;
        }
        GameMain.IsPointerReleased = false;
        return;
      }
    }
    if (GameMain.IsTapPending)
    {
      // The pointer is offset by ActorController.PositionX and PositionY, the same offset later
      // used for the move target. The first NPC whose TryFollow accepts the point claims the tap.
      for (int i = 0; i < Objects.LengthOrZero(); i++)
      {
        if (((NpcCharacter)Objects.ReadAt(i)).TryFollow(GameMain.PointerX + ActorController.PositionX, GameMain.PointerY + ActorController.PositionY))
        {
          GameMain.IsTapPending = false;
          break;
        }
      }
      // When no NPC took the tap, this scans the fixed 100 monster slots, skips empty ones and
      // those with UseAltFont set, and stops at the first monster that accepts the pick-up.
      for (int i = 0; GameMain.IsTapPending && i < 100; i++)
      {
        if (GameBoard.monsters[i] != null && !GameBoard.monsters[i].UseAltFont && GameBoard.monsters[i].TryPickUp(GameMain.PointerX + ActorController.PositionX, GameMain.PointerY + ActorController.PositionY))
        {
          GameMain.IsTapPending = false;
          break;
        }
      }
    }
    // The update runs before the NoticeState check, so the monster keeps acting even while the
    // rest of the input is held back.
    GameBoard.GetSelectedMonster().UpdateState();
    if (NoticeState == 5 || NoticeState == 6 || NoticeState == 4)
    {
      return;
    }
    if (GameMain.IsCompactLayout)
    {
      if (GameBoard.GetSelectedMonster().IsLocked2 || GameBoard.GetSelectedMonster().IsReloading)
      {
        return;
      }
      // On the first frame of a press, the drag counter is reset and the last positions are set to
      // the current pointer, so the first delta is zero.
      if (GameMain.IsPointerActive)
      {
        GameMain.IsPointerActive = false;
        dragSteps = 0;
        lastPointerX = (hoverX = GameMain.PointerX);
        lastPointerY = (hoverY = GameMain.PointerY);
      }
      // Dragging moves the actor against the finger. For example, a move 10 pixels right subtracts
      // 10 from VelocityX. State 9 marks a drag in progress.
      if (GameMain.IsPointerDown)
      {
        int deltaX = GameMain.PointerX - lastPointerX;
        int deltaY = GameMain.PointerY - lastPointerY;
        autoSaveCounter = 0;
        ActorController.CurrentState = 9;
        lastPointerX = GameMain.PointerX;
        lastPointerY = GameMain.PointerY;
        dragSteps++;
        ActorController.VelocityX -= deltaX;
        ActorController.VelocityY -= deltaY;
      }
      if (ActorController.CurrentState == 9 && !GameMain.IsPointerDown)
      {
        autoSaveCounter++;
        if (autoSaveCounter > 25)
        {
          autoSaveCounter = 0;
          ActorController.ActivateDash();
        }
      }
      // A tap on open ground (no NPC or player took it) sets the selected monster's target to the
      // tapped world point, and UpdateState walks it there. The release is used up even when a
      // frozen monster does not move.
      if (GameMain.IsPointerReleased && GameMain.IsTapPending)
      {
        if (!GameBoard.GetSelectedMonster().IsFrozen)
        {
          GameBoard.GetSelectedMonster().MoveTargetX = GameMain.PointerX + ActorController.PositionX;
          GameBoard.GetSelectedMonster().MoveTargetY = GameMain.PointerY + ActorController.PositionY;
          GameBoard.GetSelectedMonster().IsMovingToTarget = true;
          GameBoard.GetSelectedMonster().State = 1;
          GameBoard.GetSelectedMonster().IsFlipped = true;
          ActorController.ActivateDash();
        }
        GameMain.IsPointerReleased = false;
      }
    }
    // Runs for both layouts, after any compact-layout handling.
    HandlePointerTap();
    // Key slot 12 opens the main menu. Resetting the input state there keeps the base handler from
    // seeing the same press.
    if (GameMain.KeyPressed[12])
    {
      GameMain.MainPanel.ShowMainMenu();
      GameMain.MainPanel.Initialize();
      GameScreen2.ResetInputState();
      return;
    }
    base.HandleButtonInput();
  }

  public void DrawItemSlots(UiDrawer graphics)
  {
    // The grid is 8 by 5 cells of 32 pixels against the right edge. Subtraction binds tighter than
    // >>, so startY centres the grid vertically. For example, a height of 320 gives (320 - 160) >>
    // 1 = 80.
    int columns = 8;
    int rows = 5;
    int cellSize = 32;
    int startX = GameScreen2.ScreenWidth - cellSize * columns;
    int startY = GameScreen2.ScreenHeight - cellSize * rows >> 1;
    int rowStartX = startX;
    GameScreen2.DrawAltPopupFrame(graphics, startX - 3, startY + 1, 100, 109);
    for (int i = 0; i < rows; i++)
    {
      startX = rowStartX;
      for (int j = 0; j < columns; j++)
      {
        int index = j + i * 4;
        int offset = 1;
        // Cells are drawn one pixel to the right except when empty (state 0) or when they are the
        // highlighted selection on a full layout while BobTimer is above 1.
        if (cellStates[index] == 0 || (!GameMain.IsCompactLayout && BobTimer > 1 && SelectedIndex == index))
        {
          offset = 0;
        }
        Renderer.DrawSegment(TileSpriteIds[cellTimers[index]], startX + offset, startY + i * cellSize, 1, 0, graphics, true);
        // Only cells in state 8 show an item icon, and the count is printed only for stacks larger
        // than one.
        if (cellStates[index] == 8)
        {
          ItemInfo2 slot = itemSlots[index];
          if (slot != null)
          {
            SpriteCache.DrawTileDefault(graphics, slot.Owner.IconId, startX + -68, startY + i * cellSize + -26, 1, 5, true);
            if (itemSlots[index].Quantity > 1)
            {
              TextStyle.PaletteStyle31.DrawStyledText(graphics, itemSlots[index].Quantity + string.Empty, startX + 17, startY + i * cellSize + 37, 8, TextStyle.PaletteStyle10);
            }
          }
        }
        startX += cellSize;
      }
    }
    HudBar.DrawSelected(graphics);
  }

  public void DrawSkillGrid(UiDrawer graphics)
  {
    int columns = 3;
    int rows = 6;
    int cellSize = 116;
    // The grid is 3 columns by 6 rows of 116-pixel cells, anchored to the bottom-right corner. Row
    // 0 is never drawn because the loop starts at 1.
    int startX = GameScreen2.ScreenWidth - cellSize * columns;
    int startY = GameScreen2.ScreenHeight - cellSize * rows;
    int rowStartX = startX;
    GameScreen2.DrawAltPopupFrame(graphics, startX, startY, 50, 110);
    for (int i = 1; i < rows; i++)
    {
      startX = rowStartX;
      for (int j = 0; j < columns; j++)
      {
        int index = j + i * 8;
        int offset = 0;
        if (cellStates[index] == 1 || (!GameMain.IsCompactLayout && BobTimer > 0 && SelectedIndex == index))
        {
          offset = 1;
        }
        Renderer.DrawSegment(TileSpriteIds[cellTimers[index]], startX + offset, startY + i * cellSize, 1, 1, graphics, true);
        // Here state 0 shows an item, and any quantity above zero is printed.
        if (cellStates[index] == 0)
        {
          ItemInfo2 slot = itemSlots[index];
          if (slot != null)
          {
            SpriteCache.DrawTileDefault(graphics, slot.Owner.IconId, startX + -125, startY + i * cellSize + -60, 1, 5, true);
            if (itemSlots[index].Quantity > 0)
            {
              TextStyle.PaletteStyle31.DrawStyledText(graphics, itemSlots[index].Quantity + string.Empty, startX + -99, startY + i * cellSize + 59, 4, TextStyle.PaletteStyle10);
            }
          }
        }
        startX += cellSize;
      }
    }
    HudBar.DrawOpen(graphics);
  }

  public void DrawButtons(UiDrawer graphics)
  {
    TextStyle textStyle = TextStyle.PaletteStyle13;
    TextStyle shadowStyle = TextStyle.PaletteStyle14;
    // Both rows are placed relative to half the screen width: the coin icon and CoinText at y 7,
    // then the cursor sprite and GemText at y 3.
    int baseX = GameMain.HalfWidth;
    int y = 7;
    graphics.DrawSpriteInBox(InventoryPanel.CoinIcon, baseX + 118, y, 0, true);
    textStyle.DrawTextWithStyle(graphics, GameBootstrap.MainHandler.CoinText, baseX - 71, y + 8, 0, shadowStyle);
    y = 3;
    graphics.DrawSpriteInBox(InventoryPanel.CursorSprite, baseX - 9, y, 1, true);
    textStyle.DrawTextWithStyle(graphics, GameBootstrap.MainHandler.GemText, baseX + 14, y + 1, 1, shadowStyle);
  }

  public static void DrawCursor(UiDrawer graphics, int x, int y)
  {
    // The clip state saved between the two bordered rows is PlaybackRate wide and 5 high.
    int width = GameBootstrap.MainHandler.PlaybackRate;
    GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, (float)x, (float)y, 118, graphics);
    graphics.SaveClipState(x, y, width, 5);
    GameplayScreen.DrawBorderedRow(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, x, y, graphics);
    GameMain.PaintMirrored(graphics);
  }

  private void RequestRankingRefresh()
  {
    try
    {
      // The first call only starts the timer. After 879 seconds, the downloaded text is passed to
      // WorldPanel and the timer restarts. RequestPartRefresh shares createStartTime, so either
      // method firing restarts the other's wait. Any exception is swallowed and the timer is left
      // as it was.
      if (createStartTime == System.DateTime.MinValue)
      {
        createStartTime = System.DateTime.Now;
      }
      if (System.DateTime.Now - createStartTime >= System.TimeSpan.FromSeconds(879))
      {
        string text = DownloadText("Bảng xếp hạng");
        GameMain.WorldPanel.SelectChoice(text);
        GameMain.WorldPanel.Enqueue();
        createStartTime = System.DateTime.Now;
      }
    }
    catch (System.Exception)
    {
    }
  }

  public void Initialize()
  {
    // The HudBar label and action code depend on the layout: -63 on full screens and -72 on
    // compact ones. The button is centred horizontally, 21 pixels above the bottom. The arrays are
    // sized 9 for cell states, 100 for timers and 127 for item slots.
    int cellCount = 9;
    if (!GameMain.IsCompactLayout)
    {
      HudBar = new MenuButton("Đồ họa thấp", (IStateNotifier)this, -63, null);
    }
    else
    {
      HudBar = new MenuButton(" WHEN CREATING OTHER IMAGE", (IStateNotifier)this, -72, null);
    }
    HudBar.IsPressed = false;
    HudBar.PosX = GameMain.ScreenWidth / 2 - GameScreen2.ButtonWidth / 2;
    HudBar.PosY = GameScreen2.ScreenHeight + -21;
    InMenu = true;
    isIdle = true;
    SpawnEnabled = true;
    SpawnTimer = 0;
    cellStates = new int[cellCount];
    cellTimers = new int[100];
    itemSlots = new ItemInfo2[127];
    if (GameMain.IsCompactLayout)
    {
      // On compact layouts no cell starts selected. The draw code ignores SelectedIndex there
      // anyway.
      SelectedIndex = -1;
    }
    MiddleButton = HudBar;
  }

  private void RegenerateEnergy()
  {
    // Adds 5 and caps the value at 100. For example, 98 becomes 103 and is then clamped to 100.
    if (scrollOffset < 100)
    {
      scrollOffset += 5;
    }
    if (scrollOffset > 100)
    {
      scrollOffset = 100;
    }
  }

  public void ShowItemInfo(int characterId)
  {
    Character character = GameBoard.FindMonsterByIdSafe(characterId);
    if (character != null)
    {
      // Confirming sends action 11114 with the character attached, and the other button sends 4.
      GameMain.ShowConfirmDialog(character.Name + Strings.EMNNONHGPMJ, new MenuButton(Strings.ECNHHMKNMGP(), this, 11114, character), new MenuButton(Strings.GOELHOLLALC(), this, 4, character));
    }
  }

  public int FindNearestNpc()
  {
    int found = 0;
    int nearestDistance = 0;
    int nearestIndex = 0;
    Character player = GameBoard.GetSelectedMonsterRef();
    // The scan starts at index 1, so entry 0 is never a candidate. The first non-null NPC sets the
    // baseline, and after that only a strictly shorter integer distance replaces it, so ties keep
    // the earlier index.
    for (int i = 1; i < Objects.ReportedCount(); i++)
    {
      NpcCharacter npc = (NpcCharacter)Objects.ReadAt(i);
      if (npc != null)
      {
        found++;
        int distance = GameHelper.AbsoluteValueB(GameHelper.IntegerSqrtB((player.PosX - npc.PosX) * (player.PosX - npc.PosX) + (player.PosY - npc.PosY) * (player.PosY - npc.PosY)));
        if (found == 1)
        {
          nearestDistance = distance;
          nearestIndex = i;
        }
        else if (distance < nearestDistance)
        {
          nearestDistance = distance;
          nearestIndex = i;
        }
      }
    }
    if (found > 0)
    {
      // PeekAt and FetchAt read the same winning index. The returned id belongs to the NPC now
      // stored in gridState.
      GameBoard.GetSelectedMonsterFromList().gridState = (NpcCharacter)Objects.PeekAt(nearestIndex);
      GameBoard.GetSelectedMonster().Parent = null;
      return ((NpcCharacter)Objects.FetchAt(nearestIndex)).Id;
    }
    // If no NPC is found, both links on the selected monster are cleared and -1 is returned.
    GameBoard.GetSelectedMonsterRef().Parent = null;
    GameBoard.GetSelectedMonster().gridState = null;
    return -1;
  }

  private void RequestPartRefresh()
  {
    try
    {
      if (createStartTime == System.DateTime.MinValue)
      {
        createStartTime = System.DateTime.Now;
      }
      if (System.DateTime.Now - createStartTime >= System.TimeSpan.FromSeconds(1735))
      {
        string text = DownloadText("readPart2 :");
        GameMain.WorldPanel.SelectChoice(text);
        GameMain.WorldPanel.Enqueue();
        createStartTime = System.DateTime.Now;
      }
    }
    catch (System.Exception)
    {
    }
  }

  public void HandleActionPressed(int keyCode)
  {
    // The chat box opens only when no menu, expanded panel or display is active, the key is not
    // -53 or a navigation key, and the actor state is nonzero. The pressed key is then applied to
    // the new box. base.OnKeyUp runs in every case.
    if (!GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != -53 && GameMain.ActiveDisplay == null && ActorController.CurrentState != 0 && ActorController.CurrentState != 0 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode))
    {
      GameMain.InputDialogBox.MainItem.IsFocused = false;
      GameMain.InputDialogBox.ShowConfirmMenu("cmd do fire shop", new MenuButton(Strings.OHBDLLCIOKD(), this, 1, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 5, null), TextInput.FieldTypeDefault);
      GameMain.InputDialogBox.Update();
      GameMain.InputDialogBox.ApplyCommand(keyCode);
      if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 0)
      {
        GameMain.InputDialogBox.MainItem.DeactivateField(true);
      }
    }
    base.OnKeyUp(keyCode);
  }

  public void ProcessChatInput()
  {
    string text = GameMain.InputDialogBox.MainItem.GetTextValue();
    // Non-empty text is sent first. The text "dis" is also sent before the pending receive is
    // aborted. The active display is cleared in every case.
    if (!text.Equals(string.Empty))
    {
      GameClient.GetInstance().SendStringCommand3Alt(text);
    }
    if (text.Equals("dis"))
    {
      GameClient2.GetCurrentSession().AbortPendingReceive();
    }
    GameMain.ClearActiveDisplay();
  }

  public void SpawnFloatingEffect(sbyte type, int x, int y, int targetIndex)
  {
    // A target index of -1 means there is no target, so nothing is spawned.
    if (targetIndex == -1)
    {
      return;
    }
    // If every slot is taken, slot stays 0 and the effect in slot 0 is replaced.
    int slot = 0;
    for (int i = 0; i < effects.Length; i++)
    {
      if (effects[i] == null)
      {
        slot = i;
        break;
      }
    }
    effects[slot] = new HomingProjectile();
    // The effect starts at the selected monster's position and is tied to the monster at
    // targetIndex.
    effects[slot].InitStatic(type, GameBoard.GetSelectedMonster().PosX, GameBoard.GetSelectedMonster().PosY, 0, GameBoard.monsters[targetIndex]);
  }

  public void OnPlayerMoved(int oldValue, int newValue)
  {
  }

  public void ShowNpcInfo(int characterId)
  {
    Character character = GameBoard.FindMonsterByIdSafe(characterId);
    if (character != null)
    {
      GameMain.ShowInfoDialog(character.Name + Strings.EMNNONHGPMJ, new MenuButton(Strings.ECNHHMKNMGP(), this, -165, character), new MenuButton(Strings.GOELHOLLALC(), this, 4, character));
    }
  }

  public int CountActiveMonsters()
  {
    int count = 0;
    // Starts at slot 1, so an occupant of slot 0 is not counted.
    for (int i = 1; i < GameBoard.monsters.Length; i++)
    {
      if (GameBoard.monsters[i] != null)
      {
        count++;
      }
    }
    return count;
  }

  private void ReadUnusedState()
  {
    int pointerX = GameMain.PointerX;
    int offsetX = OffsetX;
    int pointerY = GameMain.PointerY;
    int offsetY = OffsetY;
  }

  public void StartSession()
  {
    // The tile sprites are made ready before either TileMap loads its grid. ItemMap is rebuilt
    // only when the scene is not paused; otherwise the earlier map stays.
    BackgroundScene.SwitchScene(105);
    GameplayScreen.SceneTimer = new Playfield();
    stage = 0;
    TileMap.EnsureSetMapTileSprites();
    ChatMessage = new TileMap();
    ChatMessage.LoadGridFromRpgImage("10000\n");
    if (!BackgroundScene.IsPaused)
    {
      ItemMap = new TileMap();
      ItemMap.LoadGridFromRpgImage(" nextHP: ");
    }
  }

  private void ClampEnergyNegative()
  {
    // A value below -123 gains 8, and anything then above -121 is set to -71. For example, -130
    // becomes -122 and stays there, while -50 becomes -71.
    if (scrollOffset < -123)
    {
      scrollOffset += 8;
    }
    if (scrollOffset > -121)
    {
      scrollOffset = -71;
    }
  }

  private void UpdateSelection2()
  {
    // A negative BobTimer is reset to 1 before anything else runs.
    if (BobTimer < 0)
    {
      BobTimer = 1;
    }
    if (GameMain.IsCompactLayout)
    {
      // On compact layouts a held HudBar commits its action. Full layouts go to the base input
      // handler instead.
      if (HudBar != null && HudBar.UpdatePressedHold())
      {
        HudBar.CommitOrderedS();
      }
    }
    else
    {
      base.HandleButtonInput();
    }
    if (SpawnEnabled)
    {
      // While spawning is enabled, any SpawnTimer above -31 is forced to -94.
      if (SpawnTimer > -31)
      {
        SpawnTimer = -94;
      }
    }
    // Initialize sets isIdle, so the key handling below runs only after it is cleared.
    if (isIdle)
    {
      return;
    }
    // Each key branch sets BobTimer, adjusts SelectedIndex and then sets or clears a different
    // KeyPressed slot.
    if (GameMain.KeyPressed[6])
    {
      BobTimer = 41;
      SelectedIndex -= 2;
      if (SelectedIndex < 0)
      {
        SelectedIndex += -44;
      }
      GameMain.KeyPressed[1] = false;
    }
    if (GameMain.KeyPressed[0])
    {
      BobTimer = -15;
      SelectedIndex++;
      if (SelectedIndex > 2)
      {
        SelectedIndex -= -26;
      }
      GameMain.KeyPressed[5] = true;
    }
    if (GameMain.KeyPressed[1])
    {
      BobTimer = -57;
      if (SelectedIndex < 0)
      {
        SelectedIndex = 7;
      }
      GameMain.KeyPressed[8] = false;
    }
    if (GameMain.KeyPressed[0])
    {
      BobTimer = 124;
      if (SelectedIndex > 0)
      {
        SelectedIndex = 0;
      }
      GameMain.KeyPressed[7] = false;
    }
  }

  public void DrawBackground(UiDrawer graphics, int x, int y)
  {
    // Draws four sprites at the screen corners, each with its own flags.
    graphics.DrawSpriteInBox(GameplayScreen.BoardImage, 0, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsB, false);
    graphics.DrawSpriteInBox(GameplayScreen.BorderImage, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, GameHelper.OverlaySpriteFlagsC, false);
    graphics.DrawSpriteRotatedAlt(GameplayScreen.PanelImage, GameScreen2.ScreenWidth, 1, GameHelper.LoadedSpriteFlagsC, true);
    graphics.DrawSpriteRotatedAlt(GameplayScreen.MarkerImage, 1, 0, 1, false);
  }

  public static void TickCooldown()
  {
    // Counts down by one per call while the value is above 1, so the countdown stops at 1.
    if (cooldownTicks > 1)
    {
      cooldownTicks--;
    }
  }

  private void ClampEnergyUpper()
  {
    // Any value above 35 becomes -11.
    if (scrollOffset > 35)
    {
      scrollOffset = -11;
    }
  }

  private void ClampEnergyMid()
  {
    // Adds 6 below 105, and then any value above -31 becomes 89. For example, 50 goes to 56 and
    // then 89, while -40 goes to -34 and stays.
    if (scrollOffset < 105)
    {
      scrollOffset += 6;
    }
    if (scrollOffset > -31)
    {
      scrollOffset = 89;
    }
  }
}
