/// <summary>
/// Runs the main menu screen as a lazily created singleton. It draws the player's status card over
/// a scrolling background and drives a nested list menu whose labels come from CurrentItems and
/// MenuItems, both filled by LoadMainMenuData. ShowMenuPage sets MenuLevel, sizes ItemRowHeights to
/// the page's row count and pushes the labels into Panel. Key presses move SelectedIndex through
/// those rows, and the fire soft key reaches ActivateSelectedItem, which either opens a deeper page
/// or sends a request through GameClient. Soft keys and dialogs call back into Notify with numeric
/// command ids, which also step through a three-dialog password exchange stored in passwordInputs,
/// while OnUpdate eases ScrollOffset toward ScrollTarget every frame.
/// </summary>
public class MainMenuScreen3 : GameScreen2, IStateNotifier {
    /// <summary>
    /// Row highlighted on the current page, from 0 to ItemRowHeights.Length - 1; HandleButtonInput
    /// wraps it at both ends.
    /// </summary>
    public int SelectedIndex;
    /// <summary>
    /// Top-level row indices of each section, set by LoadMainMenuData. They also index MenuItems,
    /// so MenuItems[MenuShop] is the shop submenu.
    /// </summary>
    public static sbyte MenuPlay;
    public static sbyte MenuShop;
    public static sbyte MenuSocial;
    public static sbyte MenuMore;
    public static sbyte MenuInfo;
    public static sbyte MenuLogout;
    /// <summary>
    /// Opened by command 1005, after which the game exits.
    /// </summary>
    public static string WebPageUrl;
    private int headerOffset;
    private int listHeight;
    public static Texture2 StoneImage;
    public static Texture2 KdImage;
    public static Texture2 KdaImage;
    public static Texture2 AvengerImage;
    public static Texture2 ItemImage;
    /// <summary>
    /// Depth of the page shown: 0 is the top list, 1 a section submenu and 2 the nested Play or
    /// More list. ActivateSelectedItem also has a branch for 3.
    /// </summary>
    public int MenuLevel;
    /// <summary>
    /// Section whose submenu is open. It is set when level 1 is entered and kept while going
    /// deeper, so back (command 1000) can return to that section's row.
    /// </summary>
    public static int ActiveMenuId;
    public static int PreviousMenuId;
    /// <summary>
    /// Raised when the quick-play row is picked, before its request is sent.
    /// </summary>
    public static bool QuickPlayRequested;
    /// <summary>
    /// Its length serves as the row count of the current page. ShowMenuPage fills each entry with
    /// half the screen width.
    /// </summary>
    public static int[] ItemRowHeights;
    private MenuButton backButton;
    private MenuButton exitButton;
    private int rowHeight;
    private int listTop;
    private int visibleRowCount;
    /// <summary>
    /// Assigned by GetInstance; the constructor does not set it.
    /// </summary>
    public static MainMenuScreen3 Instance;
    /// <summary>
    /// Wanted list offset in pixels. UpdateScroll moves ScrollOffset toward it and carries the
    /// sub-pixel remainder in ScrollVelocity2.
    /// </summary>
    public int ScrollTarget;
    public int ScrollOffset;
    public int ScrollVelocity2;
    public int ScrollDelta2;
    /// <summary>
    /// Recomputed by ShowMenuPage from the row count and the screen height left above the soft
    /// keys.
    /// </summary>
    public int MaxScroll;
    private int scrollCenterOffset;
    /// <summary>
    /// First of three password dialogs. Its OK sends 1007, which stores this entry and opens the
    /// next dialog; cancel sends 1012, which closes it.
    /// </summary>
    public void ShowLoginDialog() {
        GameMain.InputDialogBox = new ActionMenu();
        GameMain.InputDialogBox.ShowConfirmMenu(dialogTitles[0], new MenuButton(string.Empty, this, 1007, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 1012, null), TextInput.FieldTypePassword);
        GameMain.InputDialogBox.Update();
        GameMain.InputDialogBox.MainItem.SetFocusedFlag(true);
    }
    /// <summary>
    /// Every id is tested in its own if with no else, but the ids are distinct, so a call runs at
    /// most one branch. The empty-text checks return early, leaving the input dialog behind the
    /// message.
    /// </summary>
    public void Notify(int commandId, object data) {
        if (commandId == 1000) {
            // Back resets the current page's highlight first, so reopening that page starts on its
            // first row. The level is clamped at 0, and ShowMenuPage(0, ActiveMenuId) then
            // rehighlights the section just left.
            Panel.SelectedIndices[MenuLevel] = 0;
            int previousLevel = MenuLevel - 1;
            if (previousLevel < 0) {
                previousLevel = 0;
            }
            ShowMenuPage(previousLevel, ActiveMenuId);
        }
        if (commandId == 1001) {
            ShowConfirmDialog();
        }
        if (commandId == 1002) {
            ConfirmSelection();
        }
        if (commandId == 1003) {
            // Sent by either of the first two buttons of the exit dialog.
            GameMain.ActiveDisplay = null;
            GameMain.IsFocused = true;
            SessionState.GetInstance().Activate();
        }
        if (commandId == 1004) {
            GameMain.ClearActiveDisplay();
        }
        if (commandId == 1005) {
            OpenWebPageQuiet(WebPageUrl);
        }
        if (commandId == 1006) {
            OpenServerPage(ServerHost);
        }
        // OK of the second dialog: stores entry 1 and opens the confirmation dialog, whose OK is
        // 1011.
        if (commandId == 1008) {
            if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty)) {
                GameMain.ShowConfirmMessage(Strings.GMNEEOBDDKO(), new MenuButton(string.Empty, this, 1010, null));
                return;
            }
            passwordInputs[1] = GameMain.InputDialogBox.MainItem.GetTextValue();
            GameMain.InputDialogBox = new ActionMenu();
            GameMain.InputDialogBox.ShowConfirmMenu(dialogTitles[2], new MenuButton(string.Empty, this, 1011, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 1012, null), TextInput.FieldTypePassword);
            GameMain.InputDialogBox.Update();
            GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
        }
        if (commandId == 1009) {
            GameMain.ClearActiveDisplay();
        }
        if (commandId == 1010) {
            GameMain.ActiveDisplay = null;
        }
        // OK of the first dialog. It resets the titles to the same three strings the field
        // initializer uses, stores entry 0 and opens the second dialog with OK 1008 and cancel
        // 1009.
        if (commandId == 1007) {
            if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty)) {
                GameMain.ShowConfirmMessage(Strings.PHCNMLLCHJE(), new MenuButton(string.Empty, this, 1010, null));
                return;
            }
            dialogTitles[0] = Strings.GJILNKKJIGK();
            dialogTitles[1] = Strings.ADNHDPJPALN();
            dialogTitles[2] = Strings.ELMMCFHOKPG();
            passwordInputs[0] = GameMain.InputDialogBox.MainItem.GetTextValue();
            GameMain.InputDialogBox = new ActionMenu();
            GameMain.InputDialogBox.ShowConfirmMenu(dialogTitles[1], new MenuButton(string.Empty, this, 1008, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 1009, null), TextInput.FieldTypePassword);
            GameMain.InputDialogBox.Update();
            GameMain.InputDialogBox.MainItem.SetFocusedFlag(true);
        }
        if (commandId == 1011) {
            if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty)) {
                GameMain.ShowConfirmMessage(Strings.MHHFNLMELGM(), new MenuButton(string.Empty, this, 1010, null));
                return;
            }
            passwordInputs[2] = GameMain.InputDialogBox.MainItem.GetTextValue();
            // Entry 2 is only compared with entry 1. On a match, entries 0 and 1 are sent; on a
            // mismatch, only a message is shown and nothing is sent.
            if (passwordInputs[2].Equals(passwordInputs[1])) {
                GameClient.GetInstance().SendTwoStringsAlt(passwordInputs[0], passwordInputs[1]);
                GameMain.ClearActiveDisplay();
                GameMain.ShowConfirmMessage(Strings.HHLLOCGFBDH());
            } else {
                GameMain.ShowConfirmMessage(Strings.PPPBLGBKNED());
            }
        }
        if (commandId == 1012) {
            GameMain.ClearActiveDisplay();
        }
        // Sent by the restart prompt that follows a graphics change.
        if (commandId == 9999) {
            GameBootstrap.Instance.Exit();
        }
        // Closes the connection message opened from the More submenu and passes false to the same
        // handler that got true when the message opened.
        if (commandId == 999) {
            SessionUtility.NoOpHandler17(false);
            GameMain.ClearActiveDisplay();
        }
    }
    /// <summary>
    /// If PlatformRequest throws, Exit is skipped and the exception is dropped, so the game keeps
    /// running.
    /// </summary>
    public void OpenWebPageQuiet(string url) {
        try {
            GameBootstrap.Instance.PlatformRequest(url);
            GameBootstrap.Instance.Exit();
        } catch (System.Exception) {
        }
    }
    public static void UpdateSceneTimer() {
        GameplayScreen.SceneTimer.DrawTiles();
    }
    /// <summary>
    /// Unlike OpenWebPageQuiet, this leaves the game running after the request.
    /// </summary>
    public void OpenForum() {
        try {
            GameBootstrap.Instance.PlatformRequest("http://forum.portal.example/");
        } catch (System.Exception) {
        }
    }
    private void OpenServerPage(string url) {
        try {
            GameBootstrap.Instance.PlatformRequest(url);
            GameBootstrap.Instance.Exit();
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// Draws the empty row 50 pixels wide, clips to half of Energy, then draws the filled row
    /// inside the clip. An Energy of 100 fills all 50 pixels and 60 fills 30. PaintBackground runs
    /// after the clipped draw.
    /// </summary>
    public static void DrawSecondaryBar(UiDrawer g, int x, int y) {
        int value = GameBootstrap.MainHandler.Energy;
        GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, 50, g);
        g.SetClipRect(x, y, value >> 1, 7);
        GameplayScreen.DrawBorderedRow(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, g);
        GameMain.PaintBackground(g);
    }
    /// <summary>
    /// The background frame is always drawn; the menu, chat badge and popup only while no other
    /// display is active.
    /// </summary>
    public override void DrawScreen(UiDrawer g) {
        DrawBackgroundFrame(g);
        if (GameMain.ActiveDisplay == null) {
            DrawMenuFrame(g);
            base.DrawScreen(g);
            if (GameMain.MainPanel.MessageCount > 0 && !GameMain.MainPanel.IsExpanded) {
                // Message count badge at the top right, shown only while the collapsed panel holds
                // messages.
                g.DrawSpriteWithFlags(RoomScreen.ChatIcon, GameMain.ScreenWidth - 5, 5, UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth, false);
                TextStyle.PaletteStyle3.DrawTextWithStyle(g, GameMain.MainPanel.MessageCount.ToString() + string.Empty, GameMain.ScreenWidth - 28, 7, 1, TextStyle.PaletteStyle5);
            }
            if (!GameMain.MainPanel.IsExpanded) {
                Panel.DrawPopup(g);
            }
            // On screens 220 pixels tall or less, this sprite layer is painted over the menu; on
            // taller ones DrawBackgroundFrame paints it beneath instead.
            if (GameMain.ScreenHeight <= 220) {
                GameMain.PaintFirstSprite(g);
            }
        }
    }
    /// <summary>
    /// Lays out an 80 by 149 card 90 pixels from the right edge (82 when the width is below 200)
    /// and 63 above the first menu row, so the card follows the list. Stat rows start 81 below the
    /// top and step by 17, with the icon at left + 6 and the text at left + 27.
    /// </summary>
    public void DrawMenuFrame(UiDrawer g) {
        int left = GameMain.ScreenWidth - 90;
        if (GameMain.ScreenWidth < 200) {
            left = GameMain.ScreenWidth - 82;
        }
        Character player = GameBootstrap.MainHandler;
        int top = Panel.ItemY[0] - 63;
        GameScreen2.DrawPopupFrame(g, left, top + 20, 80, 149);
        TextStyle.PaletteStyle3.DrawText(g, GameBootstrap.MainHandler.Name, left + 40, top + 26, 2);
        TextStyle.PaletteStyle18.DrawText(g, player.StatusText2, left + 50, top + 40, 2);
        SpriteCache.DrawTileDefault(g, player.AudioClipId, left + 5, top + 45, 0, 0, false);
        DrawPrimaryBar(g, left + 25, top + 55);
        g.DrawSpriteWithFlags(AvengerImage, left + 4, top + 61, 0, false);
        DrawSecondaryBar(g, left + 25, top + 68);
        TextStyle valueStyle = TextStyle.PaletteStyle13;
        TextStyle shadowStyle = TextStyle.PaletteStyle14;
        int rowY = top + 81;
        g.DrawSpriteScaledRotated(ItemImage, 0, 0, 16, 16, 0, left + 6, rowY, 0, false);
        valueStyle.DrawTextWithStyle(g, player.Level.ToString() + string.Empty, left + 27, rowY + 2, 0, shadowStyle);
        rowY += 17;
        g.DrawSpriteWithFlags(KdaImage, left + 6, rowY, 0, false);
        valueStyle.DrawTextWithStyle(g, player.landSoundName + string.Empty, left + 27, rowY + 2, 0, shadowStyle);
        rowY += 17;
        g.DrawSpriteWithFlags(InventoryPanel.CoinIcon, left + 6, rowY, 0, false);
        valueStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.CoinText, left + 27, rowY + 2, 0, shadowStyle);
        rowY += 17;
        g.DrawSpriteWithFlags(InventoryPanel.CursorSprite, left + 6, rowY, 0, false);
        valueStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.GemText, left + 27, rowY + 2, 0, shadowStyle);
        rowY += 17;
        g.DrawSpriteWithFlags(InventoryPanel.RatioIcon, left + 6, rowY, 0, false);
        valueStyle.DrawTextWithStyle(g, Character.CurrentValue.ToString() + "/" + Character.MaxValue.ToString(), left + 27, rowY + 2, 0, shadowStyle);
        // The character stands under the card unless the screen is wider than 220 and at most 220
        // tall; in that case it goes near the screen centre.
        if (GameMain.ScreenHeight > 220 || GameMain.ScreenWidth <= 220) {
            Character.Current.PosX = left + 40;
            Character.Current.PosY = top + 180;
        } else {
            Character.Current.PosX = GameMain.HalfWidth + 8;
            Character.Current.PosY = GameMain.HalfHeight + 10;
        }
        // The stone image marks a character that cannot act and sits at the shadow's position.
        if (!Character.Current.CanAct()) {
            g.DrawSpriteWithFlags(StoneImage, Character.Current.PosX, Character.Current.PosY + 29, UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
        }
        Character.Current.DrawShadow(g, Character.Current.PosX, Character.Current.PosY + 29);
        Character.Current.DrawAt(g, Character.Current.PosX + 24, Character.Current.PosY + 3);
    }
    /// <summary>
    /// The first call runs the constructor, which also overwrites MenuItems[MenuMore].
    /// </summary>
    public static MainMenuScreen3 GetInstance() {
        if (Instance == null) {
            Instance = new MainMenuScreen3();
        }
        return Instance;
    }
    /// <summary>
    /// Computes how many rows fit and the height of the list box. Outside compact layout,
    /// HalfHeight 160 and rowHeight 20 give (160 - 20) / 20 = 7 rows; a 6-row page caps that at 6,
    /// and 6 * 20 + 35 = 155 is then capped to 154. It divides by rowHeight, so it must run only
    /// after the constructor has set that field.
    /// </summary>
    public void LayoutMenuNarrow() {
        listTop = 0;
        headerOffset = listTop - 25;
        visibleRowCount = (GameMain.HalfHeight - 20) / rowHeight;
        // In compact layout the rows fill the full height above the soft keys, less 10.
        if (GameMain.IsCompactLayout) {
            visibleRowCount = (GameMain.ScreenHeight - listTop - GameScreen2.ButtonHeight - 10) / rowHeight;
        }
        if (visibleRowCount >= ItemRowHeights.Length) {
            visibleRowCount = ItemRowHeights.Length;
        }
        listHeight = visibleRowCount * rowHeight + 35;
        if (listHeight > (GameMain.IsCompactLayout ? GameMain.ScreenHeight - GameScreen2.ButtonHeight + 15 - listTop : 154)) {
            listHeight = GameMain.IsCompactLayout ? GameMain.ScreenHeight - GameScreen2.ButtonHeight + 15 - listTop : 154;
        }
    }
    /// <summary>
    /// Screens wider than two inventory bars show the main panel beside a new InventoryPanel in
    /// friends mode; narrower screens show the main panel alone.
    /// </summary>
    public void OnFightSelected() {
        if (GameMain.ScreenWidth > 2 * InventoryPanel.BarWidth) {
            GameMain.MainPanel.ResetState();
            GameMain.MainPanel.Initialize();
            GameMain.SubPanel = new InventoryPanel();
            GameMain.SubPanel.ShowFriendsMode();
            GameMain.SubPanel.Initialize();
            return;
        }
        GameMain.MainPanel.ResetSession();
        GameMain.MainPanel.Initialize();
    }
    public static string EventTitle = "SỰ KIỆN";
    public static string ServerHost = "wap.portal.example";
    /// <summary>
    /// Nine slots: those at the section indices hold level-1 lists, slot 6 the nested Play list and
    /// slot 8 the nested More list.
    /// </summary>
    public static string[][] MenuItems = new string[9][];
    public static string[] CurrentItems = new string[]{string.Empty};
    public static ObjectList MenuScrollBar = new ObjectList("menuScroll");
    public static bool IsTrainingMode = false;
    /// <summary>
    /// Rebuilds the page for a level. It sizes ItemRowHeights by that page's label count, stores
    /// MenuLevel, resets selection and scroll for levels 0 and 1, recomputes MaxScroll and pushes
    /// the labels into Panel. At level 2, index chooses the list only when the open section is
    /// neither Play nor More.
    /// </summary>
    public void ShowMenuPage(int level, int index) {
        switch (level) {
        case 0:
            ItemRowHeights = new int[CurrentItems.Length];
            break;
        case 1:
            ItemRowHeights = new int[MenuItems[index].Length];
            break;
        case 2:
            if (ActiveMenuId == MenuPlay) {
                ItemRowHeights = new int[MenuItems[6].Length];
            } else if (ActiveMenuId == MenuMore) {
                ItemRowHeights = new int[MenuItems[8].Length];
            } else {
                ItemRowHeights = new int[MenuItems[index].Length];
            }
            break;
        }
        MenuLevel = level;
        int bottomPadding;
        for (int i = 0; i < ItemRowHeights.Length; i++) {
            ItemRowHeights[i] = GameMain.ScreenWidth >> 1;
        }
        switch (level) {
        case 0:
            // At level 0, index is the row to highlight, which lets back land on the section just
            // closed.
            SelectedIndex = index;
            ScrollToItem(index, ItemRowHeights.Length);
            if (!GameMain.IsCompactLayout) {
                RightButton = exitButton;
            }
            break;
        case 1:
            // At level 1, index is the section id. The count passed to ScrollToItem gets two extra
            // rows, which only raises its upper clamp.
            ActiveMenuId = index;
            SelectedIndex = 0;
            Panel.SelectedIndices[MenuLevel] = 0;
            ScrollToItem(0, ItemRowHeights.Length + 2);
            if (!GameMain.IsCompactLayout) {
                RightButton = backButton;
            }
            break;
        }
        bottomPadding = GameMain.IsCompactLayout ? 5 : 0;
        // With 6 rows of 20 and listTop 0, this is 120 minus the height left after the soft keys,
        // a 30-pixel margin and 5 more in compact layout. A negative result means the page fits.
        MaxScroll = listTop + ItemRowHeights.Length * rowHeight - (GameMain.ScreenHeight - GameScreen2.ButtonHeight - 30 - bottomPadding);
        if (MenuLevel == 1) {
            Panel.SetItemLabels(MenuLevel, MenuItems[ActiveMenuId]);
        }
        if (MenuLevel == 0) {
            Panel.SetItemLabels(MenuLevel, CurrentItems);
        }
        // Level 2 leaves SelectedIndex as it was. The More page reads the stored graphics and
        // sound bytes so its labels match the saved settings, and re-runs the layout.
        if (MenuLevel == 2) {
            if (ActiveMenuId == MenuPlay) {
                Panel.SetItemLabels(MenuLevel, MenuItems[6]);
                return;
            }
            if (ActiveMenuId == MenuMore) {
                Panel.SetItemLabels(MenuLevel, MenuItems[8]);
                bool lowGraphics = RmsStorage.PeekFirstByte("graphic") == 1;
                GameHelper.LogDebugMessage("last  grap= " + lowGraphics.ToString() + "+++++++++++++++++++++++++++++++++++++++++++++++++++++");
                LayoutMenuNarrow();
                Panel.RowLabels[2][0] = "Đồ họa: " + (!lowGraphics ? "Cao" : "Thấp");
                SessionUtility.IsMuted = RmsStorage.PeekFirstByte("dissound") == 1;
                Panel.RowLabels[2][1] = (!SessionUtility.IsMuted ? "Tắt" : "Bật") + " âm thanh";
            }
        }
    }
    /// <summary>
    /// Loaded separately from the status images; Clear leaves it in place.
    /// </summary>
    public static void LoadImages() {
        StoneImage = GameMain.LoadImageAsset("/gui2/stone.png");
    }
    /// <summary>
    /// Each image loads only while null, so repeated calls reuse the images until Clear drops them.
    /// </summary>
    public static void LoadStatusImages() {
        if (KdImage == null) {
            KdImage = GameMain.LoadImageAsset("/kd.png");
        }
        if (KdaImage == null) {
            KdaImage = GameMain.LoadImageAsset("/kda.png");
        }
        if (AvengerImage == null) {
            AvengerImage = GameMain.LoadImageAsset("/gui2/avenger.png");
        }
        if (ItemImage == null) {
            ItemImage = GameMain.LoadImageAsset("/item/2.png");
        }
    }
    /// <summary>
    /// Dispatches on MenuLevel, then the open section, then SelectedIndex. Rows with no case do
    /// nothing, and the layout is recomputed at the end whichever branch ran.
    /// </summary>
    public void ActivateSelectedItem() {
        GameHelper.LogDebugMessage("currMenu= " + MenuLevel.ToString() + "select= " + SelectedIndex.ToString());
        if (MenuLevel == 0) {
            if (SelectedIndex == MenuPlay) {
                ShowMenuPage(1, SelectedIndex);
            } else if (SelectedIndex == MenuShop) {
                ShowMenuPage(1, SelectedIndex);
            } else if (SelectedIndex == MenuSocial) {
                ShowMenuPage(1, SelectedIndex);
            } else if (SelectedIndex == MenuMore) {
                ShowMenuPage(1, SelectedIndex);
            } else if (SelectedIndex == MenuInfo) {
                SessionState.GetInstance().Notify(1015, null);
            } else if (SelectedIndex == MenuLogout) {
                GameClient2.GetCurrentSession().AbortPendingReceive();
                SessionState.GetInstance().Reset();
                SessionState.GetInstance().Activate();
            }
        } else if (MenuLevel == 1) {
            if (ActiveMenuId == MenuPlay) {
                switch (SelectedIndex) {
                case 0:
                    OnMapSelected();
                    break;
                case 1:
                    // Needs the session data to be loaded; otherwise only a message is shown.
                    if (SessionState.IsDataLoaded) {
                        GameClient.GetInstance().SendCommandZero();
                    } else {
                        GameMain.ShowConfirmMessage("Chưa tải dữ liệu xong!");
                    }
                    break;
                case 2:
                    QuickPlayRequested = true;
                    GameClient.GetInstance().SendCommand46();
                    MessageOverlay.BeginSourceTip();
                    break;
                case 3:
                    OnBattleSelected();
                    break;
                case 4:
                    OnFightSelected();
                    break;
                case 5:
                    RoomScreen.IsGameStarted = false;
                    IsTrainingMode = true;
                    GameplayScreen.IsCursorVisible = true;
                    GameClient.GetInstance().SendTraining();
                    GameplayScreen.CharacterList.PurgeAll();
                    GameMain.OpenPageNoHistory(Strings.HHLLOCGFBDH());
                    break;
                }
            } else if (ActiveMenuId == MenuShop) {
                switch (SelectedIndex) {
                case 0:
                    MessageOverlay.BeginSourceTip();
                    GameClient.GetInstance().SendShopEquipRequest();
                    break;
                case 1:
                    MessageOverlay.BeginSourceTip();
                    GameClient.GetInstance().SendShopEquip();
                    break;
                case 2:
                    // Rows 2 and 3 act only when the shop list has four labels; LoadMainMenuData
                    // supplies two.
                    if (MenuItems[MenuShop].Length == 4) {
                        OpenRechargeMenu(0);
                    }
                    break;
                case 3:
                    if (MenuItems[MenuShop].Length == 4) {
                        OpenRechargeMenu(1);
                    }
                    break;
                }
            } else if (ActiveMenuId == MenuSocial) {
                switch (SelectedIndex) {
                case 3:
                    GameMain.MainPanel.EnterScreen();
                    GameMain.MainPanel.Initialize();
                    break;
                case 0:
                    OnItemSelected();
                    break;
                case 1:
                    GameMain.MainPanel.EnterConfirmState();
                    GameMain.MainPanel.Initialize();
                    break;
                case 2:
                    GameClient.GetInstance().SendTop(-1);
                    MessageOverlay.BeginSourceTip();
                    break;
                case 4:
                    GameClient.GetInstance().SendCommand88Zero();
                    MessageOverlay.BeginSourceTip();
                    break;
                }
            } else if (ActiveMenuId == MenuMore) {
                // With the one-label More list built by the constructor, every row past 0 is
                // ignored.
                if (MenuItems[MenuMore].Length == 1 && SelectedIndex > 0) {
                    return;
                }
                switch (SelectedIndex) {
                case 0:
                    OpenForum();
                    break;
                case 1:
                    ShowMenuPage(2, SelectedIndex);
                    break;
                case 2:
                    // Shows the status text with a button sending 999, which later passes false to
                    // the handler called here with true.
                    if (SessionUtility.IsConnected) {
                        GameMain.ShowConfirmMessage(SessionUtility.StatusText, new MenuButton(Strings.NPIAMKCFPBG(), this, 999, null));
                        SessionUtility.NoOpHandler17(true);
                    } else {
                        GameMain.ShowConfirmMessage("Vui lòng thử lại sau 5 giây");
                    }
                    break;
                }
            }
        } else if (MenuLevel == 2) {
            if (ActiveMenuId == MenuPlay) {
                // Row 0 of the nested Play list requests an empty room. Any other row passes its
                // number to OpenScreen, so row 1 sends 1.
                GameBoard.ClearAllPlayersSafe();
                if (SelectedIndex == 0) {
                    BattleMap.imageEntries.PurgeAll();
                    GameClient.GetInstance().SendEmptyRoomRequest(0, -1, null);
                    MessageOverlay.BeginSourceTip();
                } else {
                    BattleMap.imageEntries.PurgeAll();
                    OpenScreen((sbyte)SelectedIndex);
                }
                GameplayScreen.IsCursorVisible = false;
            } else if (ActiveMenuId == MenuMore) {
                switch (SelectedIndex) {
                case 0:
                    // The stored graphics byte, not a field, holds the current value. It is
                    // flipped and written back, and "effect" is also set to 1 when switching to
                    // the value 1. The change applies only after a restart, so the prompt's button
                    // exits the game.
                    bool lowGraphics = RmsStorage.PeekFirstByte("graphic") == 1;
                    lowGraphics = !lowGraphics;
                    Panel.RowLabels[2][0] = "Đồ họa: " + (!lowGraphics ? "Cao" : "Thấp");
                    if (lowGraphics) {
                        GameHelper.AppendLogEntry("effect", 1);
                    }
                    GameHelper.AppendLogEntry("graphic", lowGraphics ? 1 : 0);
                    GameMain.ShowConfirmMessage("Vui lòng khởi động lại game để thay đổi cấu hình", new MenuButton(Strings.NPIAMKCFPBG(), this, 9999, null));
                    break;
                case 1:
                    // Sound changes at once: the new state is stored under "dissound", and audio
                    // fades out when muting. The label follows the same mute-based rule as
                    // ShowMenuPage and LoadMainMenuData, so all three must stay in step.
                    SessionUtility.IsMuted = !SessionUtility.IsMuted;
                    Panel.RowLabels[2][1] = (!SessionUtility.IsMuted ? "Tắt" : "Bật") + " âm thanh";
                    GameHelper.AppendLogEntry("dissound", SessionUtility.IsMuted ? 1 : 0);
                    if (SessionUtility.IsMuted) {
                        AudioManager.FadeOutAll();
                    }
                    break;
                }
            }
        } else if (MenuLevel == 3) {
            // Acts only while section 0 is open and passes the row minus one to OpenScreen.
            if (ActiveMenuId == 0) {
                OpenScreen((sbyte)(SelectedIndex - 1));
            }
            GameplayScreen.IsCursorVisible = false;
        }
        LayoutMenuNarrow();
    }
    /// <summary>
    /// The back and exit buttons are always built so ShowMenuPage can swap them into RightButton.
    /// The left and middle soft keys exist only outside compact layout, and both fire 1002, which
    /// runs ActivateSelectedItem.
    /// </summary>
    public void RegisterSoftKeys() {
        backButton = new MenuButton(Strings.POIALCOGKDF(), this, 1000, null);
        exitButton = new MenuButton(Strings.JJHHAIDBCLP(), this, 1001, null);
        if (!GameMain.IsCompactLayout) {
            LeftButton = new MenuButton(Strings.KAHMBDCOODE(), this, 1002, null);
            MiddleButton = new MenuButton(string.Empty, this, 1002, null);
            RightButton = exitButton;
        }
    }
    /// <summary>
    /// Moves a quarter of the remaining distance per frame, keeping four fraction bits. From 0
    /// toward 40: delta 160, the offset moves 10 and 0 carries; then delta 120, the offset moves 7
    /// to 17 and 8 carries. Masking keeps the remainder so rounding loses no motion.
    /// </summary>
    public void UpdateScroll() {
        if (ScrollOffset != ScrollTarget) {
            ScrollDelta2 = ScrollTarget - ScrollOffset << 2;
            ScrollVelocity2 += ScrollDelta2;
            ScrollOffset += ScrollVelocity2 >> 4;
            ScrollVelocity2 &= 15;
        }
    }
    /// <summary>
    /// With scrollCenterOffset 0, rowHeight 20 and 4 visible rows of a 6-row list, row 5 gives 100,
    /// capped to 120 - 80 = 40, and row 1 gives 20. When the list is shorter than the view the cap
    /// goes negative, and the lower clamp then makes the target 0.
    /// </summary>
    private void ScrollToItem(int index, int count) {
        ScrollTarget = index * rowHeight - scrollCenterOffset / 2;
        if (GameMain.IsCompactLayout && index != 0) {
            ScrollTarget += 10;
        }
        int visibleHeight = visibleRowCount * rowHeight;
        if (ScrollTarget > count * rowHeight - visibleHeight) {
            ScrollTarget = count * rowHeight - visibleHeight;
        }
        if (ScrollTarget < 0) {
            ScrollTarget = 0;
        }
    }
    /// <summary>
    /// Drops the four status images so LoadStatusImages reloads them.
    /// </summary>
    public void Clear() {
        KdImage = KdaImage = AvengerImage = ItemImage = null;
    }
    public void OnItemSelected() {
        GameClient.GetInstance().SendFriend(0, -1);
        MessageOverlay.BeginSourceTip();
    }
    /// <summary>
    /// Players below stage 2 go straight to screen 1 after the map lists are purged; the rest get
    /// the nested Play list.
    /// </summary>
    public void OnMapSelected() {
        if (GameBootstrap.MainHandler.CurrentStage < 2) {
            GameHelper.LogDebugMessage("CLEAR MAP");
            BattleMap.units.PurgeAll();
            BattleMap.imageEntries.PurgeAll();
            OpenScreen(1);
        } else {
            ShowMenuPage(2, SelectedIndex);
        }
        RoomScreen.IsGameStarted = false;
    }
    /// <summary>
    /// Same width split as OnFightSelected, but with the purchase state on wide screens and shop
    /// mode on narrow ones.
    /// </summary>
    public void OnBattleSelected() {
        if (GameMain.ScreenWidth > 2 * InventoryPanel.BarWidth) {
            GameMain.MainPanel.EnterPurchaseState();
            GameMain.MainPanel.Initialize();
            GameMain.SubPanel = new InventoryPanel();
            GameMain.SubPanel.ShowFriendsMode();
            GameMain.SubPanel.Initialize();
            return;
        }
        GameMain.MainPanel.OpenShopMode();
        GameMain.MainPanel.Initialize();
    }
    public void OpenRechargeMenu(sbyte mode) {
        GameMain.OpenRechargeMenu(mode);
    }
    /// <summary>
    /// Index 5 marks the room as private; any other index clears that flag before the request.
    /// </summary>
    public void OpenScreen(sbyte index) {
        if (index == 5) {
            RoomScreen.IsPrivateRoom = true;
        } else {
            RoomScreen.IsPrivateRoom = false;
        }
        GameClient.GetInstance().SendCommand28(index);
        TipPanel.GetSharedInstance().Activate();
    }
    protected void ConfirmSelection() {
        GameHelper.LogDebugMessage("do fire");
        ActivateSelectedItem();
    }
    /// <summary>
    /// Holds the labels, per-level highlights and row positions; its ItemY[0] anchors the status
    /// card.
    /// </summary>
    public MenuLayout Panel = new MenuLayout();
    /// <summary>
    /// Filled by commands 1007, 1008 and 1011, in that order.
    /// </summary>
    private string[] passwordInputs = new string[3];
    private string[] dialogTitles = new string[]{Strings.GJILNKKJIGK(), Strings.ADNHDPJPALN(), Strings.ELMMCFHOKPG()};
    /// <summary>
    /// rowHeight is assigned only after the first ShowMenuPage and RegisterSoftKeys calls: 32 in
    /// compact layout, 20 otherwise. When either option matches, the More submenu keeps only the
    /// forum row.
    /// </summary>
    public MainMenuScreen3() {
        GameScreen2.ScreenWidth = GameMain.ScreenWidth;
        GameScreen2.ScreenHeight = GameMain.ScreenHeight;
        MenuLevel = 0;
        ActiveMenuId = 0;
        PreviousMenuId = 0;
        ShowMenuPage(MenuLevel, ActiveMenuId);
        RegisterSoftKeys();
        IsAnimating = true;
        if (GameMain.IsCompactLayout) {
            rowHeight = 32;
        } else {
            rowHeight = 20;
        }
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionThree || SessionUtility.DefaultOptionFour == SessionUtility.OptionFive) {
            MenuItems[MenuMore] = new string[]{"Diễn đàn"};
            return;
        }
        MenuItems[MenuMore] = new string[]{"Diễn đàn", Strings.PKCJPHJDFGD()};
    }
    /// <summary>
    /// Resets on every entry: it clears monsters, the actor position, menu depth and section, the
    /// character list and the training flag. It then loads the status images, drops the session
    /// state instance before fetching it again, and ends with a request.
    /// </summary>
    public override void Activate() {
        int i;
        for (i = 0; i < GameBoard.monsters.Length; i++) {
            if (GameBoard.monsters[i] != null) {
                GameBoard.monsters[i] = null;
            }
        }
        AudioManager.PlayLoopedFx(AudioManager.SoundCode0);
        ActorController.PositionY = 0;
        ActorController.PositionX = 0;
        MenuLevel = 0;
        ActiveMenuId = 0;
        PreviousMenuId = 0;
        InventoryPanel.ClearFrameCache();
        LoadStatusImages();
        SessionState.Instance = null;
        if (SessionState.GetInstance() != null) {
            if (SessionState.GetInstance().UserField.ActionHandler != null) {
                SessionState.GetInstance().UserField.ActionHandler.NoOpStep01();
            }
            if (SessionState.GetInstance().PasswordField.ActionHandler != null) {
                SessionState.GetInstance().PasswordField.ActionHandler.NoOpStep01();
            }
        }
        GameplayScreen.CharacterList.PurgeAll();
        Character.Current.Direction = 2;
        SessionState.IFJHBEOOIPM = true;
        IsTrainingMode = false;
        GameBoard.ClearAllPlayersSafe();
        TipPanel.GetSharedInstance().Activate();
        GameClient.GetInstance().SendCommandZero();
    }
    /// <summary>
    /// Same clipped bar as DrawSecondaryBar, driven by PlaybackRate and drawn with a different fill
    /// row.
    /// </summary>
    public static void DrawPrimaryBar(UiDrawer g, int x, int y) {
        int value = GameBootstrap.MainHandler.PlaybackRate;
        GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, 50, g);
        g.SetClipRect(x, y, value >> 1, 7);
        GameplayScreen.DrawBorderedRow(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, x, y, g);
        GameMain.PaintBackground(g);
    }
    /// <summary>
    /// The first two buttons send 1003, which returns to the session state; the third sends 1004,
    /// which clears the display.
    /// </summary>
    protected void ShowConfirmDialog() {
        GameMain.MessageBox.ShowTextCompact(Strings.GHCGNDHGCEH(), new MenuButton(Strings.ECNHHMKNMGP(), this, 1003, null), new MenuButton(string.Empty, this, 1003, null), new MenuButton(Strings.GOELHOLLALC(), this, 1004, null));
        GameMain.MessageBox.Update();
    }
    /// <summary>
    /// PositionX advances by one each frame after Activate zeroes it.
    /// </summary>
    public override void OnUpdate() {
        ActorController.PositionX++;
        UpdateScroll();
        UpdateSceneTimer();
        Character.Current.UpdateFireState();
        Panel.OnUpdate();
        base.OnUpdate();
    }
    /// <summary>
    /// While the main panel is expanded it owns input, and the menu only clears the pending input.
    /// </summary>
    public override void HandleButtonInput() {
        if (GameMain.MainPanel.IsExpanded) {
            GameScreen2.ResetInputState();
            return;
        }
        base.HandleButtonInput();
        bool moved = false;
        // Key 2 moves up and wraps from row 0 to the last row; key 8 moves down and wraps back to
        // 0. Each flag is consumed here, so with 6 rows, up at row 0 gives 5.
        if (GameMain.KeyPressed[2]) {
            GameMain.KeyPressed[2] = false;
            moved = true;
            SelectedIndex = SelectedIndex - 1 >= 0 ? SelectedIndex - 1 : ItemRowHeights.Length - 1;
            Panel.SelectedIndices[MenuLevel] = SelectedIndex;
        } else if (GameMain.KeyPressed[8]) {
            moved = true;
            GameMain.KeyPressed[8] = false;
            SelectedIndex = SelectedIndex + 1 <= ItemRowHeights.Length - 1 ? SelectedIndex + 1 : 0;
            Panel.SelectedIndices[MenuLevel] = SelectedIndex;
        }
        if (moved) {
            ScrollToItem(SelectedIndex, ItemRowHeights.Length);
        }
        // In compact layout, a tap in the 30 by 30 square at the top right opens the main panel.
        if (GameMain.IsCompactLayout) {
            Panel.UpdateSwipeRight();
            if (GameMain.MainPanel.ItemList.LengthOrZero() >= 0 && !GameMain.MainPanel.IsExpanded && GameMain.IsTouchInsideArea(GameMain.ScreenWidth - 30, 0, 30, 30) && GameMain.IsTapPending) {
                GameMain.IsTapPending = false;
                GameMain.MainPanel.EnterConfirmState();
                GameMain.MainPanel.Initialize();
            }
        }
        GameScreen2.ResetInputState();
    }
    /// <summary>
    /// On screens taller than 220 with the panel collapsed, the sprite layer is painted here, under
    /// the menu.
    /// </summary>
    public static void DrawBackgroundFrame(UiDrawer g) {
        BackgroundScene.DrawFrame(g);
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
        if (!GameMain.MainPanel.IsExpanded && GameMain.ScreenHeight > 220) {
            GameMain.PaintFirstSprite(g);
        }
    }
    /// <summary>
    /// Modes 0 and 1 set the same indices and top-level labels; any other mode keeps the earlier
    /// indices. The submenu lists are always rebuilt, and MenuItems[MenuMore] here always gets two
    /// rows, replacing the constructor's choice. The slot 8 labels follow the pause flag and the
    /// stored sound byte.
    /// </summary>
    public static void LoadMainMenuData(int mode) {
        if (mode == 0) {
            MenuPlay = 0;
            MenuShop = 1;
            MenuSocial = 2;
            MenuMore = 3;
            MenuInfo = 4;
            MenuLogout = 5;
            CurrentItems = new string[]{Strings.AOHBCEMLEON(), Strings.IHGIMPCDCBP(), Strings.PFELEFAOPOA(), Strings.FMHKKDGHBIL(), Strings.CDBLHCMEACD()};
            GameHelper.LogDebugMessage("menuString !=null");
        }
        if (mode == 1) {
            MenuPlay = 0;
            MenuShop = 1;
            MenuSocial = 2;
            MenuMore = 3;
            MenuInfo = 4;
            MenuLogout = 5;
            CurrentItems = new string[]{Strings.AOHBCEMLEON(), Strings.IHGIMPCDCBP(), Strings.PFELEFAOPOA(), Strings.FMHKKDGHBIL(), Strings.CDBLHCMEACD()};
        }
        MenuItems[MenuPlay] = new string[]{"Chiến đấu", "Căn cứ", Strings.GEFGBFFFMHI(), Strings.PLFIKBADFCK(), "Ghép ngọc", Strings.GGKLNNBBBEA()};
        MenuItems[MenuSocial] = new string[]{Strings.IOGIGMIOMCM(), Strings.CPMPGNAPIKE(), Strings.MNGNMNDCDKH(), "Biệt đội", "Thành tích"};
        MenuItems[MenuMore] = new string[]{"Diễn đàn", Strings.PKCJPHJDFGD()};
        MenuItems[MenuShop] = new string[]{Strings.ABBIJENOIIK(), Strings.DFEADFADNFC()};
        MenuItems[6] = new string[]{Strings.JGIHELLAFFN(), "1 VS 1", "2 VS 2", "3 VS 3", "4 VS 4"};
        SessionUtility.IsMuted = RmsStorage.PeekFirstByte("dissound") == 1;
        MenuItems[8] = new string[]{"Đồ họa: " + Strings.FOODENAACKI()[BackgroundScene.IsPaused ? 1 : 0], (!SessionUtility.IsMuted ? "Tắt" : "Bật") + " âm thanh"};
    }
}
