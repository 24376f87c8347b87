/*
 * Runs the game's title menu. It loads a server list from the stored "MAlink" bytes, from a
 * fallback string or from a remote text fetch, and builds a column of menu buttons whose layout
 * depends on whether an account or guest record is saved; each button carries an action id that
 * Notify dispatches on. The static arrays ServerNames, ServerHosts, ServerPorts and serverFlags
 * are filled together by LoadServerList or ParseServerEntries and indexed by SelectedServerIndex,
 * so they must stay the same length. ParseServerEntries writes them back through SaveMenuCache,
 * and LoadServerList reads them in the same field order. BuildMainMenu must run before
 * EnterDownloadMode, Activate or DrawScreen, which index menuButtons at 2 + accountRowOffset;
 * IsOnlineMode switches update, input and drawing between a data-download view and the full menu.
 */
using System;
using UnityEngine;

public class MainMenuScreen : GameScreen2, IStateNotifier
{
    /// <summary>
    /// Time of the last version ping; the default DateTime.MinValue tells SendVersionPeriodically
    /// that timing has not started yet.
    /// </summary>
    private DateTime lastPingTime;
    /// <summary>
    /// Fetched by RequestServerListSecure; the response text goes to the Activated delegate of
    /// ServerListRequest.
    /// </summary>
    public static string ServerListUrl = "http://127.0.0.1/sv.txt";
    /// <summary>
    /// Entry i of the four parallel arrays describes one server; each loader reallocates all four
    /// with the same length.
    /// </summary>
    public static string[] ServerNames;
    public static string[] ServerHosts;
    public static short[] ServerPorts;
    /// <summary>
    /// Same "name:host:port:flag" form that ParseServerEntries splits on ':'; it is parsed when no
    /// cached list is stored.
    /// </summary>
    public static string FallbackServerEntry = "Demo[Test]:sv.example:19150:0";
    /// <summary>
    /// Index into menuButtons of the keyboard-focused button; HandleButtonInput wraps it at both
    /// ends.
    /// </summary>
    public static int FocusIndex;
    public static bool IsPaused;
    /// <summary>
    /// Callback holder built in the constructor; RequestServerListSecure creates the instance first
    /// if this is still null.
    /// </summary>
    public static MenuButton ServerListRequest;
    public static MainMenuScreen Instance;
    /// <summary>
    /// Fourth field of each server entry; here it is only stored and reloaded with the list.
    /// </summary>
    private static sbyte[] serverFlags;
    /// <summary>
    /// Written as the first field of the cache; ParseServerEntries sets it to true only when the
    /// last comma-separated entry is exactly "0".
    /// </summary>
    private static bool serverListFlag;
    public TextInput TopPanel;
    public TextInput BottomPanel;
    private MenuButton[] menuButtons;
    /// <summary>
    /// 1 when an account or guest record exists, else 0; it shifts the rows after the first, so the
    /// server button sits at index 2 + accountRowOffset.
    /// </summary>
    private int accountRowOffset;
    public static string LastServerName;
    public static string LastAccountName;
    public static int SelectedServerIndex;
    /// <summary>
    /// Stops LinkSelectedServer from saving the same choice again; action 6 clears it when a new
    /// server is picked.
    /// </summary>
    private bool isServerLinked;
    public static bool IsReturnScreen;
    /// <summary>
    /// Progress drawn as the fill of the loading bar; at 100, OnUpdate drops the download button.
    /// </summary>
    public static int ActionPhase;
    public static string LastTimestamp;
    /// <summary>
    /// -1 makes DrawScreen draw a rotating frame beside the server button; other values pick the
    /// sprite row PendingAction * 7.
    /// </summary>
    public static int PendingAction = -1;
    public static int MaxPlayerCount;
    public static int PendingLoginStep;
    public static int LoginMode;
    public static int ErrorCount;
    public static bool IsDataLoaded;
    /// <summary>
    /// Button of the download view; OnUpdate sets it to null once IsReturnScreen is true or
    /// ActionPhase reaches 100.
    /// </summary>
    private MenuButton downloadButton;
    public string ResourceName;
    public static int CurrentMode;
    public static bool IsOnlineMode;
    public static bool IsDebugMode;
    public int SavedSelection = -1;

    /// <summary>
    /// For three session option values the cache is skipped and only the remote list is requested.
    /// Otherwise the stored "MAlink" bytes are read in SaveMenuCache's layout: a flag, a
    /// signed-byte count, then name, host, port and flag for each server. Any exception while
    /// reading is swallowed, which can leave the arrays allocated but partly filled.
    /// </summary>
    public static void LoadServerList()
    {
        if (SessionUtility.DefaultOptionFour == SessionUtility.OptionSeven || SessionUtility.DefaultOptionFour == SessionUtility.OptionFive || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
        {
            RequestServerListSecure();

            return;
        }
        // With nothing stored, the fallback entry is parsed first so the arrays are usable at
        // once, then the remote fetch is started to replace it.
        sbyte[] data = RmsStorage.LoadRmsBytes("MAlink");
        if (data == null)
        {
            Debug.Log("MAlink null");
            ParseServerEntries(FallbackServerEntry);
            RequestServerListSecure();

            return;
        }
        ResourceReader reader = new ResourceReader(data);

        try
        {
            serverListFlag = reader.CanRead();
            // The count is one signed byte, matching the (sbyte) cast in SaveMenuCache, so this
            // format holds at most 127 servers.
            sbyte count = reader.ReadSignedByte();
            ServerNames = new string[count];
            ServerHosts = new string[count];
            ServerPorts = new short[count];
            serverFlags = new sbyte[count];
            for (int i = 0; i < count; i++)
            {
                ServerNames[i] = reader.ReadDescription();
                ServerHosts[i] = reader.ReadDescription();
                ServerPorts[i] = reader.ReadShortTail();
                serverFlags[i] = reader.ReadSignedByte();
            }
            reader.RewindForward();
            // Only a stored value above 0 is applied; a stored 0 leaves SelectedServerIndex as it
            // is.
            if (RmsStorage.PeekFirstByte("svselect") > 0)
            {
                SelectedServerIndex = RmsStorage.PeekFirstByte("svselect");
            }
            GameMain.TitleBackground.Refresh();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Resets the actor position, rebuilds the menu and puts the screen into the offline download
    /// state with nothing loaded. Because IsOnlineMode is false by then, EnterDownloadMode creates
    /// the download button before the base activation runs.
    /// </summary>
    public void EnterLoginMode()
    {
        ActorController.PositionY = 0;
        ActorController.PositionX = 0;
        BuildMainMenu();
        IsOnlineMode = false;
        ActionPhase = 0;
        IsReturnScreen = false;
        IsDataLoaded = false;
        CurrentMode = 0;
        LoginMode = 0;
        LastTimestamp = Strings.GetWaitText();
        EnterDownloadMode();
        base.Activate();
    }

    /// <summary>
    /// Each if block tests its own id. Ids set on buttons in this class are 2 (download), 3 (play),
    /// 4 (cancel), 5 (server list), 6 (server picked), 7 (choose account), 8 (graphics menu), 9 and
    /// 10 (graphics level), 12 (exit) and 10100 (new play); ids 1, 11 and 1000 come from callers
    /// outside this class.
    /// </summary>
    public void Notify(int actionId, object data)
    {
        GameHelper.LogDebugMessage("perform " + actionId);
        // A new-player start connects, shows a wait page, sends SendLogin2 with an empty name and
        // records the selected server name for RegisterScreen.
        if (actionId == 10100)
        {
            SessionState.GetInstance().Activate();
            SessionState.Connect();
            GameMain.OpenPageWithBack(Strings.GetWaitText());
            GameClient.GetInstance().SendLogin2(string.Empty);
            GameHelper.LogDebugMessage("tao user ao");
            RegisterScreen.ServerName = ServerNames[SelectedServerIndex];
        }
        if (actionId == 1000)
        {
            SessionState.Connect();
        }
        // Ids 1 and 4 (4 is the "Hủy" cancel button) return to the download view through the
        // shared SplashView instance, which is created if absent. The middle button is reset to id
        // 2 so the next press starts the download again.
        if (actionId == 1 || actionId == 4)
        {
            if (GameMain.SplashView == null)
            {
                GameMain.SplashView = new MainMenuScreen();
            }
            if (!IsOnlineMode)
            {
                GameplayScreen.LanguageIndex = -100;
            }
            LoginMode = 0;
            ActionPhase = 0;
            GameMain.SplashView.EnterLoginMode();
            IsDataLoaded = false;
            downloadButton.IsPressed = true;
            MiddleButton = new MenuButton(string.Empty, this, 2, null);
        }
        // Connects, replaces the download button with a cancel button 65 px below the screen's
        // vertical centre, and sends SendRequestBig once; IsDataLoaded stops later presses from
        // sending it again.
        if (actionId == 2)
        {
            SessionState.Connect();
            downloadButton = new MenuButton("Hủy", this, 4, null);
            downloadButton.PosX = GameMain.ScreenWidth / 2 - GameScreen2.ButtonWidth / 2;
            downloadButton.PosY = GameMain.HalfHeight + 65;
            MiddleButton = new MenuButton(string.Empty, this, 4, null);
            if (!IsDataLoaded)
            {
                GameClient.GetInstance().SendRequestBig();
                if (!GameMain.IsCompactLayout)
                {
                    downloadButton.IsPressed = true;
                    MiddleButton = new MenuButton(string.Empty, this, 4, null);
                }
                IsDataLoaded = true;
            }
        }
        // When neither "armyUser" nor "userAo" holds a non-empty string, the player is treated as
        // new and a guest login is sent; otherwise SessionState.Login takes over.
        if (actionId == 3)
        {
            GameHelper.LogDebugMessage("toi day");
            SessionState.GetInstance().Activate();
            bool hasAccount = RmsStorage.ReadRmsStringByKey("armyUser") != null && !RmsStorage.ReadRmsStringByKey("armyUser").Equals(string.Empty);
            bool hasGuest = RmsStorage.ReadRmsStringByKey("userAo") != null && !RmsStorage.ReadRmsStringByKey("userAo").Equals(string.Empty);
            if (!hasAccount && !hasGuest)
            {
                SessionState.Connect();
                GameMain.OpenPageWithBack(Strings.GetWaitText());
                string guestName = RmsStorage.ReadRmsStringByKey("userAo");
                if (guestName == null || guestName.Equals(string.Empty))
                {
                    GameClient.GetInstance().SendLogin2(string.Empty);
                }
                else
                {
                    SessionState.GetInstance().IsGuestAccount = true;
                    GameClient.GetInstance().SendLoginCredentials(guestName, string.Empty, GameBootstrap.ResourceVersion, 1);
                    GameMain.OpenPageWithBack(Strings.GetWaitText());
                }
            }
            else
            {
                SessionState.GetInstance().Login();
            }
        }
        // In the three remote-list modes the list is requested again first, but the picker below
        // is built from the arrays as they stand now. With exactly one server no picker opens.
        if (actionId == 5)
        {
            if (SessionUtility.DefaultOptionFour == SessionUtility.OptionSeven || SessionUtility.DefaultOptionFour == SessionUtility.OptionFive || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
            {
                RequestServerListSecure();
            }
            if (ServerNames.Length == 1)
            {
                return;
            }
            ObjectList serverMenu = new ObjectList(string.Empty);
            for (int i = 0; i < ServerNames.Length; i++)
            {
                // Every entry uses id 6; action 6 reads the choice from MenuStack.SelectedIndex,
                // so row order must match the array order.
                serverMenu.Attach(new MenuButton(ServerNames[i], this, 6, null));
            }
            GameMain.MenuStack.OpenList(serverMenu, 0);
        }
        // Clearing isServerLinked makes the next LinkSelectedServer save this choice. A closed
        // session has its pending receive aborted and PendingAction reset to -1 before host and
        // port are switched and the client reconnects.
        if (actionId == 6)
        {
            SelectedServerIndex = GameMain.MenuStack.SelectedIndex;
            isServerLinked = false;
            if (GameClient2.GetCurrentSession().IsClosed())
            {
                GameClient2.GetCurrentSession().AbortPendingReceive();
                PendingAction = -1;
            }
            GameBootstrap.ServerHost = ServerHosts[SelectedServerIndex];
            GameBootstrap.ServerPort = ServerPorts[SelectedServerIndex];
            BuildMainMenu();
            SessionState.Connect();
            // The relabel is needed because BuildMainMenu has just recreated the server button
            // with empty text.
            menuButtons[2 + accountRowOffset].Text = "Máy chủ: " + ServerNames[SelectedServerIndex];
        }
        if (actionId == 7)
        {
            SessionState.GetInstance().Activate();
        }

        // Row 0 is low and row 1 is high; a stored "graphic" byte of 1 preselects row 0, and any
        // other value preselects row 1.
        if (actionId == 8)
        {
            bool lowGraphics = RmsStorage.PeekFirstByte("graphic") == 1;
            ObjectList graphicsMenu = new ObjectList("cau hinh");
            graphicsMenu.Attach(new MenuButton("Hình ảnh thấp", this, 9, null));
            graphicsMenu.Attach(new MenuButton("Hình ảnh cao", this, 10, null));
            GameMain.MenuStack.OpenList(graphicsMenu, 0);
            if (lowGraphics)
            {
                GameMain.MenuStack.SelectedIndex = 0;
            }
            else
            {
                GameMain.MenuStack.SelectedIndex = 1;
            }
        }
        // Id 9 stores 1 under "graphic" and "effect", id 10 stores 0; both ask for a restart, and
        // the OK button carries id 12, which exits.
        if (actionId == 9)
        {
            GameHelper.AppendLogEntry("graphic", 1);
            GameHelper.AppendLogEntry("effect", 1);
            GameMain.ShowConfirmMessage("Vui lòng khởi động lại game để thay đổi cấu hình", new MenuButton(Strings.GetOkText(), this, 12, null));
        }
        if (actionId == 10)
        {
            GameHelper.AppendLogEntry("graphic", 0);
            GameHelper.AppendLogEntry("effect", 0);
            GameMain.ShowConfirmMessage("Vui lòng khởi động lại game để thay đổi cấu hình", new MenuButton(Strings.GetOkText(), this, 12, null));
        }
        // The guest name is the device id or, if that is empty, the millisecond timestamp plus "a"
        // plus a random offset, for example "123456a42". It is saved under "userAo" before login
        // so a later action 3 finds the guest record.
        if (actionId == 11)
        {
            SessionState.GetInstance().Activate();
            SessionState.Connect();
            GameMain.OpenPageWithBack(Strings.GetWaitText());
            string userName = SessionUtility.GetDeviceId();
            if (userName == null || userName.Equals(string.Empty))
            {
                userName = SessionUtility.GetUnixTimestampMs().ToString() + "a" + GameHelper.NextRandomOffset(0, 100).ToString() + string.Empty;
            }
            RmsStorage.SaveRmsString("userAo", userName);
            GameClient.GetInstance().SendLogin2(userName);
            GameHelper.LogDebugMessage("tao user ao");
        }
        if (actionId == 12)
        {
            GameBootstrap.Instance.Exit();
        }

    }

    /// <summary>
    /// GetCurrentInstance runs the constructor when needed, which sets ServerListRequest; the
    /// fetched text is then passed to its Activated delegate.
    /// </summary>
    public static void RequestServerListSecure()
    {
        if (ServerListRequest == null)
        {
            GetCurrentInstance();
        }
        TextLoader.StartFetchThird(ServerListUrl, ServerListRequest);
    }

    public static void ShowAlertDialog()
    {
        SessionState.GetInstance().Activate();
    }

    /// <summary>
    /// After a new selection the first call sets PendingAction to 2, saves the index under
    /// "svselect" for LoadServerList and stores "host:port:link", for example
    /// "sv.example:19150:link". Provider and version messages are sent on every call.
    /// </summary>
    public void LinkSelectedServer()
    {
        if (!isServerLinked)
        {
            PendingAction = 2;
            RmsStorage.SaveRmsInt("svselect", SelectedServerIndex);
            GameBootstrap.ServerHost = ServerHosts[SelectedServerIndex];
            GameBootstrap.ServerPort = ServerPorts[SelectedServerIndex];
            GameHelper.SaveArmyIpLink(GameBootstrap.ServerHost + ":" + GameBootstrap.ServerPort.ToString() + ":link");
            isServerLinked = true;
        }
        GameClient.GetInstance().SendProviderGui(GameBootstrap.ConfigCode);
        GameClient.GetInstance().SendGuiVersion();
    }

    /// <summary>
    /// Expects comma-separated "name:host:port:flag" entries; for example "A:h1:100:0,B:h2:200:1"
    /// gives two servers with ports 100 and 200. short.Parse and sbyte.Parse throw on bad numbers
    /// and nothing here catches them. On success the list is cached, the title background is
    /// refreshed and the active display is cleared.
    /// </summary>
    public static void ParseServerEntries(string text)
    {
        GameHelper.LogDebugMessage("getServerList str= " + text);
        string[] entries = GameHelper.SplitStringFromEnd(text.Trim(), ",", 0);
        serverListFlag = entries[entries.Length - 1].Equals("0");
        ServerNames = new string[entries.Length];
        ServerHosts = new string[entries.Length];
        ServerPorts = new short[entries.Length];
        serverFlags = new sbyte[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            string[] parts = GameHelper.SplitStringFromEnd(entries[i].Trim(), ":", 0);
            ServerNames[i] = parts[0];
            ServerHosts[i] = parts[1];
            ServerPorts[i] = short.Parse(parts[2]);
            serverFlags[i] = sbyte.Parse(parts[3].Trim());
        }
        SaveMenuCache();
        GameMain.TitleBackground.Refresh();
        GameMain.ClearActiveDisplay();
    }

    /// <summary>
    /// Runs the ping timer and scrolls the background, highlights only the focused button in
    /// non-compact layouts, and in offline mode advances ActorController.PositionX by one each
    /// frame.
    /// </summary>
    public override void OnUpdate()
    {
        SendVersionPeriodically();
        BackgroundScene.ScrollLayers();
        if (!GameMain.IsCompactLayout)
        {
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].IsPressed = (i == FocusIndex);
            }
        }
        if (!IsOnlineMode)
        {
            ActorController.PositionX++;
            if (IsReturnScreen || ActionPhase == 100)
            {
                downloadButton = null;
            }
        }
        base.OnUpdate();
    }

    /// <summary>
    /// Offline, it does nothing unless the scale factor is 1. It marks only the focused button as
    /// pressed and makes that button the screen's MiddleButton.
    /// </summary>
    private void UpdateFocusedButton()
    {
        if (!IsOnlineMode && UiDrawer.ScaleFactor != 1)
        {
            return;
        }
        for (int i = 0; i < menuButtons.Length; i++)
        {
            if (i == FocusIndex)
            {
                menuButtons[i].IsPressed = true;
            }
            else
            {
                menuButtons[i].IsPressed = false;
            }
        }
        MiddleButton = menuButtons[FocusIndex];
    }

    /// <summary>
    /// SessionState.Instance is cleared on each activation. A "vcBig" byte above 0 or a scale
    /// factor of 1 switches to online mode and loads sprites, level data and background 6.
    /// IsReturnScreen set to true hides the download view in DrawScreen and lets OnUpdate drop the
    /// download button.
    /// </summary>
    public override void Activate()
    {
        ActorController.PositionY = 0;
        ActorController.PositionX = 0;
        BuildMainMenu();
        IsPaused = false;
        SessionState.Instance = null;
        if (RmsStorage.PeekFirstByte("vcBig") > 0 || UiDrawer.ScaleFactor == 1)
        {
            IsOnlineMode = true;
            GameMain.LoadSpriteGroups(null);
            GameMain.LoadLevelData(null);
            BackgroundScene.LoadBackground(6);
        }
        IsReturnScreen = true;
        menuButtons[2 + accountRowOffset].Text = "Máy chủ: " + ServerNames[SelectedServerIndex];
        base.Activate();
        if (!GameMain.IsCompactLayout)
        {
            FocusIndex = 0;
            UpdateFocusedButton();
        }
    }

    /// <summary>
    /// The first call only starts the clock; after that a version message is sent whenever 5
    /// seconds have passed, so a first call at 0 s is followed by pings at 5 s or later.
    /// </summary>
    private void SendVersionPeriodically()
    {
        if (lastPingTime == DateTime.MinValue)
        {
            lastPingTime = DateTime.Now;
        }
        if (DateTime.Now - lastPingTime >= TimeSpan.FromSeconds(5d))
        {
            GameClient.GetInstance().SendGuiVersion();
            lastPingTime = DateTime.Now;
        }
    }

    /// <summary>
    /// The server button is relabelled every time. Offline, a "Tải dữ liệu" button (id 2) is placed
    /// 45 px below centre and kept at least 26 px above the bottom edge: with ScreenHeight 100 and
    /// HalfHeight 50, the value 95 is clamped to 74.
    /// </summary>
    public void EnterDownloadMode()
    {
        menuButtons[2 + accountRowOffset].Text = "Máy chủ: " + ServerNames[SelectedServerIndex];
        if (!IsOnlineMode)
        {
            downloadButton = new MenuButton("Tải dữ liệu", this, 2, null);
            downloadButton.IsPressed = true;
            downloadButton.PosX = GameMain.ScreenWidth / 2 - GameScreen2.ButtonWidth / 2;
            downloadButton.PosY = GameMain.HalfHeight + 45;
            if (downloadButton.PosY > GameMain.ScreenHeight - 26)
            {
                downloadButton.PosY = GameMain.ScreenHeight - 26;
            }
        }
        if (!GameMain.IsCompactLayout)
        {
            FocusIndex = 0;
            UpdateFocusedButton();
        }
    }

    /// <summary>
    /// Builds a new string keeping only ASCII digits, ASCII letters, comma, colon, period and
    /// space; for example "A:b-1,\n" becomes "A:b1,". Empty input gives an empty string.
    /// </summary>
    public static string KeepAlnumAndPunct(string text)
    {
        string result = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            if ((text[i] >= '0' && text[i] <= '9') || (text[i] >= 'a' && text[i] <= 'z') || (text[i] >= 'A' && text[i] <= 'Z') || text[i] == ',' || text[i] == ':' || text[i] == '.' || text[i] == ' ')
            {
                result += text[i];
            }
        }
        return result;
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static MainMenuScreen GetCurrentInstance()
    {
        if (Instance == null)
        {
            Instance = new MainMenuScreen();
        }
        return Instance;
    }

    /// <summary>
    /// In compact layouts only the download button is checked while offline, and all menu buttons
    /// once online. Otherwise, online or at scale factor 1, keys 8 and 2 move focus down and up
    /// with wraparound: with 5 buttons, key 8 at index 4 gives 0, and key 2 at 0 gives 4. Each key
    /// flag is cleared, so one press moves one step. The base handler runs unless IsPaused is set,
    /// except on the compact offline path, which calls it unconditionally.
    /// </summary>
    public override void HandleButtonInput()
    {
        if (GameMain.IsCompactLayout)
        {
            if (!IsOnlineMode)
            {
                if (downloadButton != null && downloadButton.UpdatePressedLatch())
                {
                    downloadButton.CommitOrderedJ();
                }
                base.HandleButtonInput();
                return;
            }
            for (int i = 0; i < menuButtons.Length; i++)
            {
                if (menuButtons[i] != null && menuButtons[i].UpdatePressedLatch())
                {
                    menuButtons[i].CommitOrderedJ();
                }
            }
        }
        else if (IsOnlineMode || UiDrawer.ScaleFactor == 1)
        {
            if (GameMain.KeyPressed[8])
            {
                GameMain.KeyPressed[8] = false;
                FocusIndex++;
                if (FocusIndex > menuButtons.Length - 1)
                {
                    FocusIndex = 0;
                }
                UpdateFocusedButton();
            }
            if (GameMain.KeyPressed[2])
            {
                GameMain.KeyPressed[2] = false;
                FocusIndex--;
                if (FocusIndex < 0)
                {
                    FocusIndex = menuButtons.Length - 1;
                }
                UpdateFocusedButton();
            }
        }
        if (!IsPaused)
        {
            base.HandleButtonInput();
        }
    }

    /// <summary>
    /// accountRowOffset becomes 1 when "armyUser" is non-empty or, failing that, when "userAo"
    /// bytes exist. There are 4 + offset buttons at scale factor 1 or less and 3 + offset
    /// otherwise, which leaves out the last row ("Cấu hình"). Buttons are spaced 30 px apart
    /// starting at HalfHeight - 15 * n + 28: with HalfHeight 160 and n = 5 they sit at 113, 143,
    /// 173, 203 and 233.
    /// </summary>
    private void BuildMainMenu()
    {
        accountRowOffset = 0;
        string accountName = RmsStorage.ReadRmsStringByKey("armyUser");
        if (accountName == null)
        {
            if (RmsStorage.LoadRmsBytes("userAo") != null)
            {
                accountRowOffset = 1;
            }
        }
        else if (accountName.Equals(string.Empty))
        {
            if (RmsStorage.LoadRmsBytes("userAo") != null)
            {
                accountRowOffset = 1;
            }
        }
        else
        {
            accountRowOffset = 1;
        }
        menuButtons = new MenuButton[UiDrawer.ScaleFactor <= 1 ? 4 + accountRowOffset : 3 + accountRowOffset];
        int buttonY = GameMain.HalfHeight - 15 * menuButtons.Length + 28;
        for (int i = 0; i < menuButtons.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // Row 0 always triggers id 3; its label is "Chơi tiếp" when a guest string
                    // exists, else "Chơi mới", or the account name when one is saved.
                    menuButtons[0] = new MenuButton(string.Empty, this, 3, null);
                    if (accountName == null)
                    {
                        menuButtons[0].Text = "Chơi mới";
                        if (RmsStorage.ReadRmsStringByKey("userAo") != null)
                        {
                            menuButtons[0].Text = "Chơi tiếp";
                        }
                    }
                    else if (accountName.Equals(string.Empty))
                    {
                        menuButtons[0].Text = "Chơi mới";
                        if (RmsStorage.ReadRmsStringByKey("userAo") != null)
                        {
                            menuButtons[0].Text = "Chơi tiếp";
                        }
                    }
                    else
                    {
                        menuButtons[0].Text = "Chơi TK: " + accountName;
                        // "Chơi TK: " takes 9 characters, so names over 14 characters are cut to
                        // 23 characters in total and "..." is appended.
                        if (menuButtons[0].Text.Length > 23)
                        {
                            menuButtons[0].Text = menuButtons[0].Text.Substring(0, 23);
                            menuButtons[0].Text += "...";
                        }
                    }
                    break;
                // With an account, row 1 becomes the new-player button (10100) and the later rows
                // shift down one place, which keeps the server button (id 5) at 2 +
                // accountRowOffset.
                case 1:
                    if (accountRowOffset == 1)
                    {
                        menuButtons[1] = new MenuButton(string.Empty, this, 10100, null);
                        menuButtons[1].Text = "Chơi mới";
                    }
                    else
                    {
                        menuButtons[1] = new MenuButton("Chọn tài khoản", this, 7, null);
                    }
                    break;
                case 2:
                    if (accountRowOffset == 1)
                    {
                        menuButtons[2] = new MenuButton("Chọn tài khoản", this, 7, null);
                    }
                    else
                    {
                        menuButtons[2] = new MenuButton(string.Empty, this, 5, null);
                    }
                    break;
                case 3:
                    if (accountRowOffset == 1)
                    {
                        menuButtons[3] = new MenuButton(string.Empty, this, 5, null);
                    }
                    else
                    {
                        menuButtons[3] = new MenuButton("Cấu hình", this, 8, null);
                    }
                    break;
                case 4:
                    menuButtons[4] = new MenuButton("Cấu hình", this, 8, null);
                    break;
            }
            // PosX is computed after PresetRoomy and centres the button horizontally by its
            // HitWidth.
            menuButtons[i].PosY = buttonY;
            menuButtons[i].PresetRoomy();
            menuButtons[i].PosX = (GameMain.ScreenWidth - menuButtons[i].HitWidth) / 2;
            buttonY += 30;
        }
    }

    /// <summary>
    /// Builds the menu and focuses the first button in non-compact layouts, then replaces the
    /// static ServerListRequest with a callback for remote server-list responses.
    /// </summary>
    public MainMenuScreen()
    {
        BuildMainMenu();
        if (!GameMain.IsCompactLayout)
        {
            FocusIndex = 0;
            UpdateFocusedButton();
        }

        ServerListRequest = new MenuButton();
        ServerListRequest.Activated = delegate (string str)
        {
            KeepAlnumAndPunct(str);
            string primary = str;
            string secondary = str;
            // A null or empty response shows the connection-error message and leaves the current
            // list unchanged.
            if (string.IsNullOrEmpty(primary))
            {
                GameMain.ShowConfirmMessage(Strings.GetConnectionErrorText());
                return;
            }

            if (primary.Length > secondary.Length)
            {
                ParseServerEntries(primary);
            }
            else
            {
                ParseServerEntries(secondary);
            }
        };
    }

    /// <summary>
    /// Offline it fills the screen with tint 0, and online it draws the background scene; the
    /// resource and mod versions are drawn right-aligned at the top in both cases. Nothing else is
    /// drawn while another display is active or ClientStatus is nonzero.
    /// </summary>
    public override void DrawScreen(UiDrawer g)
    {
        if (!IsOnlineMode)
        {
            g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
            g.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
            g.SetTintOpaque(0);
            g.DrawFilledRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, false);
        }
        else
        {
            BackgroundScene.DrawFrame(g);
        }
        int top = 2;
        TextStyle.PaletteStyle18.DrawText(g, "v" + GameBootstrap.ResourceVersion, GameMain.ScreenWidth - 2, top, 1);
        TextStyle.PaletteStyle1.DrawText(g, "Mod Version: " + GameBootstrap.AppVersion, GameMain.ScreenWidth - 2, top + 15, 1);
        if (GameMain.ActiveDisplay != null || GameBootstrap.ClientStatus != 0)
        {
            return;
        }
        // Offline it draws the logo and then either the download prompt with its button or, once
        // loading has started, the progress bars.
        if (!IsOnlineMode)
        {
            if (IsReturnScreen)
            {
                return;
            }
            g.DrawSpriteWithFlags(GameplayScreen.ButtonTexture, GameMain.HalfWidth, GameMain.HalfHeight - 32, 3, false);
            if (!IsDataLoaded)
            {
                TextStyle.PaletteStyle3.DrawText(g, "Tải " + ResourceName + " dữ liệu để chơi", GameMain.HalfWidth, GameMain.HalfHeight + 24, 2);
                if (downloadButton != null)
                {
                    downloadButton.DrawStacked(g);
                }
                return;
            }
            if (downloadButton != null)
            {
                downloadButton.DrawStacked(g);
            }
            TextStyle.PaletteStyle3.DrawText(g, "Đang tải dữ liệu", GameMain.ScreenWidth / 2, GameMain.HalfHeight + 24, 2);
            // The first bar is drawn with value 100 as a full backing, and the second draws
            // ActionPhase over the same 100-wide area at the same position.
            GameplayScreen.DrawHorizontalBar(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, GameMain.ScreenWidth / 2 - 50, GameMain.HalfHeight + 45, 100, 100, g);
            GameplayScreen.DrawHorizontalBar(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, GameMain.ScreenWidth / 2 - 50, GameMain.HalfHeight + 45, 100, ActionPhase, g);
            return;
        }
        // The logo sits 80 px above centre but never higher than y = 45.
        int logoY = GameMain.HalfHeight - 80;
        if (logoY < 45)
        {
            logoY = 45;
        }
        g.DrawSpriteWithFlags(GameplayScreen.ButtonTexture, GameMain.HalfWidth, logoY, 3, false);
        for (int i = 0; i < menuButtons.Length; i++)
        {
            menuButtons[i].DrawStacked(g);
        }
        g.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
        if (PendingAction == -1)
        {
            GameMain.PaintRotatingFrame(5, menuButtons[2 + accountRowOffset].PosY + 11, g);
            return;
        }
        // The 7x7 sprite cell is taken from row PendingAction * 7 (for example 14 when
        // PendingAction is 2) and drawn 10 px left of the centred server label.
        g.DrawSpriteScaledRotated(InventoryPanel.SelectionImage, 0, PendingAction * 7, 7, 7, 0, ((GameMain.ScreenWidth - TextStyle.PaletteStyle5.MeasureLineWidth(menuButtons[2 + accountRowOffset].Text)) >> 1) - 10, menuButtons[2 + accountRowOffset].PosY + 9, 0, false);
    }

    /// <summary>
    /// Writes the same layout that LoadServerList reads: flag, count as a signed byte, then name,
    /// host, port and flag for each server, all stored under "MAlink". Any exception is dropped
    /// without being reported.
    /// </summary>
    public static void SaveMenuCache()
    {
        StreamProxy writer = new StreamProxy();
        try
        {
            writer.SetActive(serverListFlag);
            writer.SetMarker((sbyte)ServerNames.Length);
            for (int i = 0; i < ServerNames.Length; i++)
            {
                writer.SetValue(ServerNames[i]);
                writer.SetValue(ServerHosts[i]);
                writer.SetStatus(ServerPorts[i]);
                writer.SetMarker(serverFlags[i]);
            }
            RmsStorage.SaveRmsData("MAlink", writer.ReadSegment());
            writer.Flush();
        }
        catch (Exception)
        {
        }
    }
}
