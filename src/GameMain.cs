/*
 * Acts as the game's central static hub, holding screen size, pointer and key state, the current
 * screen, the panels and the modal message box, and tying them into one frame loop. The
 * constructor checks a stored version byte, wipes storage when it differs, then runs
 * InitializeCore, which reads saved settings, sizes the layout and loads shared images. Each frame
 * UpdateGame gives input and ticks to the active layer in priority order: ActiveDisplay, then
 * MenuStack, then the expanded MainPanel, then CurrentScreen. PaintGame then draws the layers
 * bottom to top. Pointer and key callbacks only set flags and coordinates, which the hit-test
 * helpers and screens read later. Menu buttons built with Instance report back through Notify by
 * command id, so Instance must be assigned before any dialog helper runs.
 */
using System;
using UnityEngine;

public class GameMain : IStateNotifier
{
    /// <summary>
    /// When true, PaintGame draws AgeBadgeImage on SplashView and, with fixed text lines, on
    /// AnimationTimer while MainPanel is closed.
    /// </summary>
    public static bool ShowAgeNotice;

    public static RegisterScreen MainLayout;

    public static bool IsLoadingDone;

    public static bool IsWideScreen;

    public static bool IsSmallScreen;

    public static bool IsLargeScreen;

    public static bool IsInitialized;

    /// <summary>
    /// Assigned in InitializeCore; the static dialog and menu helpers pass it as the notifier for
    /// the buttons they build, so those buttons reach Notify only after construction.
    /// </summary>
    public static GameMain Instance;

    /// <summary>
    /// Incremented once per UpdateGame and reset to 0 once it exceeds 100000000; the page helpers
    /// copy it into SavedFrame.
    /// </summary>
    public static int FrameCounter;

    public static long LastTickTime;

    /// <summary>
    /// ScreenWidth, ScreenHeight and the two half values are set by InitializeCore and the
    /// ConfigureLayout variants, and are mirrored into GameScreen2 by the latter.
    /// </summary>
    public static int ScreenWidth;

    public static int ScreenHeight;

    public static int HalfHeight;

    public static int HalfWidth;

    /// <summary>
    /// UpdateGame calls OnUpdate and PaintGame calls DrawScreen on it every frame, both inside try
    /// blocks, so it must be set before the first frame for anything past that call to run.
    /// </summary>
    public static GameScreen2 CurrentScreen;

    public static MainMenuScreen2 TitleBackground;

    public static GameplayScreen ServerScreen;

    public static RoomScreen CharacterSelectScreen;

    public static MainMenuScreen SplashView;

    public static BattleController LoadingView;

    public static bool IsConnected;

    public static ActionMenu InputDialogBox;

    public static MenuScreen MenuStack;

    public static bool IsSelecting;

    public static bool IsMouseDown;

    public static bool IsRefreshing;

    public static MenuButton PendingCommand;

    /// <summary>
    /// Modal layer. While non-null it takes every key in HandleKeyDown and is ticked and drawn
    /// ahead of MenuStack. The dialog helpers point it at MessageBox, and Notify commands 1000,
    /// 1001 and 8882 clear it.
    /// </summary>
    public static ActorBase ActiveDisplay;

    public static InventoryPanel MainPanel;

    public static InventoryPanel SubPanel;

    public static MainMenuScene WorldPanel;

    /// <summary>
    /// Counts down by one per UpdateGame while positive and stops at 0.
    /// </summary>
    public static int CooldownTimer;

    public static BlockRenderer InventoryView;

    public static sbyte[] ImageBytes;

    /// <summary>
    /// Current pointer position, updated on press, drag and release; the IsInsideArea family of hit
    /// tests reads it.
    /// </summary>
    public static int PointerX;

    public static int PointerY;

    /// <summary>
    /// Where the current gesture began; OnPointerDown and OnPointerPressedAlt set these together
    /// with DragStartX and DragStartY.
    /// </summary>
    public static int PressX;
    
    public static int PressY;
    
    /// <summary>
    /// Gesture origin. OnPointerDragged measures the drag distance from it, and IsPointerInside and
    /// IsDragInsideArea test it instead of the current position.
    /// </summary>
    public static int DragStartX;
    
    public static int DragStartY;
    
    /// <summary>
    /// Set only by the Set*Position callbacks and read by IsLastTouchInArea and IsInsideLastTouch,
    /// with no press flag gating them.
    /// </summary>
    public static int LastTouchX;
    
    public static int LastTouchY;

    /// <summary>
    /// The hit tests are gated on these three flags. OnPointerDown clears IsPointerDown and
    /// IsPointerReleased and sets IsTapPending. OnPointerPressed sets both IsPointerDown and
    /// IsPointerReleased. A drag of 10 or more pixels clears IsTapPending.
    /// </summary>
    public static bool IsPointerDown;
    
    public static bool IsTapPending;
    
    public static bool IsPointerReleased;

    public static ClientCommandHandler DataStore;
    
    public static int SelectedIndex;
    
    public static Texture2[] FrameImages;

    /// <summary>
    /// First byte of the record named by GameBootstrap.ResourceVersion, read in the constructor;
    /// any value other than 1 triggers a storage wipe.
    /// </summary>
    private static int storedVersionFlag;
    
    public static SlotGroup[] SpriteGroups;
    
    public static bool IsFocused;
    
    public static GameScreen AnimationTimer;
    
    /// <summary>
    /// Replaced by the drawer passed into each PaintGame call; the initial instance is used only
    /// until the first paint.
    /// </summary>
    public UiDrawer GraphicsContext = new UiDrawer();
    
    public static bool IsSmallTextMode = false;

    public static bool IsCompactLayout = false;

    public static bool IsTimerActive;

    public static int TimerTicks;

    public static int IdleCounter;

    public static bool UseSecondaryPanel;

    /// <summary>
    /// Write position in PointerHistory. OnPointerDragged advances it before writing, so it cycles
    /// 1, 2, 3, 0.
    /// </summary>
    public static int PointerHistoryIndex = 0;

    /// <summary>
    /// Set by RequestRepaint, RequestRedraw, RequestRefresh and RequestUpdate, which are
    /// interchangeable.
    /// </summary>
    public bool NeedsRepaint;

    /// <summary>
    /// UpdateGame counts TimerTicks up while IsTimerActive and fires GameHelper.ReservedHookA on
    /// the frame TimerTicks equals this value.
    /// </summary>
    public static int TimerLimit;

    public static Bounds[] PointerHistory = new Bounds[4];

    public static bool IsTopMenuVisible = true;

    public static bool IsPaintDirty = false;

    public static AnimatedTextPanel MessageBox = new AnimatedTextPanel();

    public static ObjectList SpriteList = new ObjectList();

    /// <summary>
    /// The three key arrays share 14 slots. HandleKeyDown sets KeyPressed and KeyHeld, and
    /// HandleKeyRelease clears KeyHeld and sets KeyReleased. ClearKeyPressed and ClearKeyStates
    /// clear only KeyPressed, and ClearKeyDown clears only KeyHeld.
    /// </summary>
    public static bool[] KeyPressed = new bool[14];

    public static bool[] KeyReleased = new bool[14];

    public static bool[] KeyHeld = new bool[14];
    
    /// <summary>
    /// OnKeyPressed stores printable codes here. It is zeroed after ActiveDisplay consumes a key
    /// and in HandleKeyHold.
    /// </summary>
    public static int LastKeyCode;

    public static bool IsPointerActive = false;

    public static bool IsInputEnabled = true;

    /// <summary>
    /// Millisecond timestamp of the last OnKeyPressed. Starting at 0 makes IsInputCooldownElapsed
    /// true from the first call.
    /// </summary>
    private static long lastKeyPressTime = 0L;

    public static bool IsScreenActive = true;

    public static bool IsKeyHandled;

    public static sbyte KeyFireCode;

    public static sbyte KeyUpCode;

    public static sbyte KeyDownCode;

    public static sbyte KeyLeftCode;

    public static sbyte KeyRightCode;

    public static sbyte KeyBackCode;

    public static RandomProvider RandomSource = new RandomProvider();

    public static Texture2 ReserveImage;
    
    public static bool IsMessagePending;
    
    public static int SavedFrame;
    
    /// <summary>
    /// Position in GoldTexts or GemTexts for the paging done by Notify command 9001.
    /// OpenRechargeMenu resets it to 0.
    /// </summary>
    public static int MessageIndex;
    
    /// <summary>
    /// Selects the text set in Notify: 0 picks GoldTexts and GoldPrompt, and any other value picks
    /// GemTexts and GemPrompt.
    /// </summary>
    public static sbyte CurrencyType;
    
    public static bool IsLoggedIn;

    public static string[] GoldTexts;

    public static string[] GemTexts;

    public static string GoldPrompt;

    public static string GemPrompt;

    /// <summary>
    /// Frame counter for PaintRotatingFrame, wrapped back to 0 when it reaches 1000.
    /// </summary>
    private static int rotatingFrameTick = 0;

    public static bool IsGameReady = false;

    public static Texture2 AgeBadgeImage;

    /// <summary>
    /// Adds min to whatever RandomSource returns for the span max - min. For min 3 and max 8 the
    /// span passed is 5.
    /// </summary>
    public static int RandomBetween(int min, int max)
    {
        return min + RandomSource.RandomBelow7(max - min);
    }

    /// <summary>
    /// When text equals the Strings.HHLLOCGFBDH value and MainPanel is closed, the text is shown
    /// through OpenPageInternal with no button and no sound. Otherwise MessageBox shows it with the
    /// given button in the second of its three button slots.
    /// </summary>
    public static void OpenLinkCommand(string text, MenuButton button)
    {
        // Clearing the popup first keeps UpdateGame and PaintGame from ticking or drawing a stale
        // popup under the new message.
        MenuPopup.Current = null;
        if (text.Equals(Strings.HHLLOCGFBDH()) && !MainPanel.IsExpanded)
        {
            OpenPageInternal(text);
            return;
        }
        MessageBox.ShowTextCompact(text, null, button, null);
        ActiveDisplay = MessageBox;
        // The dialog helpers differ mainly in this second argument, the value passed with the
        // shared sound code.
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1138f);
    }

    /// <summary>
    /// The wipe runs once: after doClearRMS it writes 1 under the version key, so later launches
    /// read 1 and skip it until the stored flag changes again. InitializeCore runs only after this
    /// check, so settings it reads come from the wiped or kept storage.
    /// </summary>
    public GameMain()
    {
        storedVersionFlag = RmsStorage.PeekFirstByte(GameBootstrap.ResourceVersion);
        if (storedVersionFlag != 1)
        {
            PlatformInfo.main.doClearRMS();
            RmsStorage.SaveRmsInt(GameBootstrap.ResourceVersion, 1);
        }
        InitializeCore();
    }

    public static bool IsPointInButton(int x, int y)
    {
        if (x < ActorController.PositionX)
        {
            return false;
        }
        if (x > ActorController.PositionX + BackgroundScene.BaseY)
        {
            return false;
        }
        if (y < ActorController.PositionY)
        {
            return false;
        }
        return (y <= ActorController.PositionY + BackgroundScene.LeftBound + -56 && false);
    }

    /// <summary>
    /// Parses sprite groups from data, or from the stored "dataPart" record when data is null. The
    /// layout is a count read by ReadShortTail, then for each group a signed-byte slot count, then
    /// for each slot a sprite id from ReadShortTail and signed-byte X and Y offsets. A count of 2
    /// with slot counts 3 and 1 yields four SensorReading entries across two SlotGroups.
    /// </summary>
    public static void LoadSpriteGroups(sbyte[] data)
    {
        ResourceReader reader = null;
        try
        {
            reader = ((data != null) ? new ResourceReader(data) : new ResourceReader(RmsStorage.LoadRmsBytes("dataPart")));
            int num = reader.ReadShortTail();
            // The array is replaced before parsing, so an exception partway leaves the earlier
            // groups filled and the rest null; the catch only logs it.
            SpriteGroups = new SlotGroup[num];
            GameHelper.LogDebugMessage("sum= " + num.ToString());
            for (int i = 0; i < num; i++)
            {
                int length = reader.ReadSignedByte();
                SpriteGroups[i] = new SlotGroup(length);
                for (int j = 0; j < SpriteGroups[i].Slots.Length; j++)
                {
                    SpriteGroups[i].Slots[j] = new SensorReading();
                    SpriteGroups[i].Slots[j].SpriteId = reader.ReadShortTail();
                    SpriteGroups[i].Slots[j].OffsetX = reader.ReadSignedByte();
                    SpriteGroups[i].Slots[j].OffsetY = reader.ReadSignedByte();
                }
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("readPart :" + ex.StackTrace);
        }
        finally
        {
            try
            {
                reader.RewindForward();
            }
            catch (global::System.IO.IOException ex2)
            {
                LifecycleHooks.OnLoad("readPart2 :" + ex2.StackTrace);
            }
        }
    }

    /// <summary>
    /// Returns true when no press is active, or when the pointer lies outside the rectangle. Edges
    /// count as inside: with x 10 and width 20, PointerX 30 makes it false. This is the negation of
    /// IsInsideArea.
    /// </summary>
    public static bool IsAreaFree(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsPointerReleased)
        {
            return true;
        }
        if (PointerX >= x && PointerX <= x + width && PointerY >= y && PointerY <= y + height)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Prefixes the platform resource path and removes ".png" before loading. On failure it only
    /// logs and returns null, so callers must handle a null image.
    /// </summary>
    public static Texture2 LoadImage(string path)
    {
        path = PlatformInfo.ResourcePrefix + path;
        path = StripPngExtension(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception ex)
        {
            try
            {
                GameHelper.LogDebugMessage("path load = " + path);
            }
            catch (Exception)
            {
                LifecycleHooks.OnLoad("loadImage2: " + ex.StackTrace);
            }
        }
        return image;
    }

    /// <summary>
    /// Setting IsPointerDown and IsPointerReleased together activates both groups of hit tests.
    /// Resetting HoveredButtonIndex to -1 drops any hover highlight left in GameScreen2.
    /// </summary>
    public void OnPointerPressed(int x, int y)
    {
        IsPointerDown = true;
        IsPointerReleased = true;
        GameScreen2.HoveredButtonIndex = -1;
        PointerX = x;
        PointerY = y;
    }

    public static void WriteLog(string name, sbyte value)
    {
        GameHelper.RecordEventEntry(name, value);
    }

    /// <summary>
    /// Closing MenuStack matters because UpdateScreenState checks MenuStack before ActiveDisplay.
    /// Left open, the menu would keep taking navigation while the dialog is showing.
    /// </summary>
    public static void ShowConfirmDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
    }

    /// <summary>
    /// Same flow as OpenLinkCommand, but the special text goes through OpenPageWithBack and the
    /// sound argument differs. Notify command 9001 uses this to page help texts.
    /// </summary>
    public static void OpenTextMenu(string text, MenuButton button)
    {
        MenuPopup.Current = null;
        if (text.Equals(Strings.HHLLOCGFBDH()) && !MainPanel.IsExpanded)
        {
            OpenPageWithBack(text);
            return;
        }
        MessageBox.ShowTextCompact(text, null, button, null);
        ActiveDisplay = MessageBox;
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
    }

    public void RequestRepaint()
    {
        NeedsRepaint = true;
    }

    /// <summary>
    /// Clears only held state, leaving KeyPressed and KeyReleased untouched.
    /// </summary>
    public static void ClearKeyDown()
    {
        for (int i = 0; i < KeyHeld.Length; i++)
        {
            KeyHeld[i] = false;
        }
    }

    /// <summary>
    /// Draws only the first SpriteList entry that is a MainMenuScene, then stops; the loop bound
    /// here comes from ItemTotal rather than LengthOrZero.
    /// </summary>
    public static void PaintWorldViewAlt(UiDrawer g)
    {
        for (int i = 0; i < SpriteList.ItemTotal(); i++)
        {
            if (SpriteList.GetItemAt(i) is MainMenuScene)
            {
                ((WorkItem)SpriteList.ReadAt(i)).Execute(g);
                return;
            }
        }
    }

    /// <summary>
    /// Replace removes every ".png" occurrence, not just a trailing one, so "/gui2/busy0.png"
    /// becomes "/gui2/busy0" and "a.png.png" becomes "a".
    /// </summary>
    public static string StripPngExtension(string text)
    {
        string result = text;
        if (text.Contains(".png"))
        {
            result = text.Replace(".png", string.Empty);
        }
        return result;
    }

    /// <summary>
    /// Identical to ShowConfirmDialog apart from the sound argument.
    /// </summary>
    public static void ShowSystemDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1138f);
    }

    public void SetPointerPosition(int x, int y)
    {
        LastTouchX = x;
        LastTouchY = y;
    }

    public static void OpenPageByUrl(string text)
    {
        MenuPopup.Current = null;
        OpenUrlPage(text);
    }

    /// <summary>
    /// Registers this object with DisplayScaler before reading the scaled sizes. It then mirrors
    /// them into GameScreen2 and halves them, so a width of 480 gives HalfWidth 240. Each call
    /// builds a new TitleBackground and AnimationTimer, replacing any earlier ones, and activates
    /// the title.
    /// </summary>
    public void ConfigureLayout(bool flag)
    {
        DisplayScaler.Instance.SetSink6(this);
        ScreenWidth = DisplayScaler.Instance.SumScaledParts28();
        ScreenHeight = DisplayScaler.Instance.SumScaledParts29();
        GameScreen2.ScreenWidth = ScreenWidth;
        GameScreen2.ScreenHeight = ScreenHeight;
        HalfHeight = ScreenHeight / 2;
        HalfWidth = ScreenWidth / 2;
        TitleBackground = new MainMenuScreen2();
        AnimationTimer = new GameScreen();
        TitleBackground.Activate();
    }

    /// <summary>
    /// When ActiveDisplay is set, ApplyCommand runs while LastKeyCode still holds the code, and
    /// LastKeyCode is zeroed afterwards. Otherwise the code goes to CurrentScreen.OnKeyUp and then
    /// sets one of the 14 slots.
    /// </summary>
    public void HandleKeyDown(int keyCode)
    {
        GameHelper.LogDebugMessage("key code = " + keyCode.ToString());
        if (ActiveDisplay != null)
        {
            ActiveDisplay.ApplyCommand(keyCode);
            LastKeyCode = 0;
            return;
        }
        CurrentScreen.OnKeyUp(keyCode);
        // Codes 48 to 57 are the ASCII digits and fill slots 0 to 9 in order, with 42 ('*') in
        // slot 10 and 35 ('#') in slot 11. Negative codes share slots 2, 4, 5, 6, 8, 12 and 13,
        // and code 10 shares slot 5.
        switch (keyCode)
        {
            case -21:
            case -6:
                KeyHeld[12] = true;
                KeyPressed[12] = true;
                break;
            case -22:
            case -7:
                KeyHeld[13] = true;
                KeyPressed[13] = true;
                break;
            case -5:
            case 10:
                KeyHeld[5] = true;
                KeyPressed[5] = true;
                break;
            case -38:
            case -1:
                KeyHeld[2] = true;
                KeyPressed[2] = true;
                break;
            case -39:
            case -2:
                KeyHeld[8] = true;
                KeyPressed[8] = true;
                break;
            case -3:
                KeyHeld[4] = true;
                KeyPressed[4] = true;
                break;
            case -4:
                KeyHeld[6] = true;
                KeyPressed[6] = true;
                break;
            case 48:
                KeyHeld[0] = true;
                KeyPressed[0] = true;
                break;
            case 49:
                // Digits 1 to 6 and 8 register only while GameplayScreen is current and
                // IsScreenActive. For example, 50 fills slot 2 only in gameplay, but -1 or -38
                // fill slot 2 on any screen. Digits 0, 7 and 9 are not gated.
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[1] = true;
                KeyPressed[1] = true;
                break;
            case 50:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[2] = true;
                KeyPressed[2] = true;
                break;
            case 51:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[3] = true;
                KeyPressed[3] = true;
                break;
            case 52:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[4] = true;
                KeyPressed[4] = true;
                break;
            case 53:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[5] = true;
                KeyPressed[5] = true;
                break;
            case 54:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[6] = true;
                KeyPressed[6] = true;
                break;
            case 55:
                KeyHeld[7] = true;
                KeyPressed[7] = true;
                break;
            case 56:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[8] = true;
                KeyPressed[8] = true;
                break;
            case 57:
                KeyHeld[9] = true;
                KeyPressed[9] = true;
                break;
            case 42:
                KeyHeld[10] = true;
                KeyPressed[10] = true;
                break;
            case 35:
                KeyHeld[11] = true;
                KeyPressed[11] = true;
                break;
        }
    }

    /// <summary>
    /// The caller's button has its Text overwritten before display, so reusing that MenuButton
    /// elsewhere shows the new label.
    /// </summary>
    public static void OpenFlyMenu(string text, MenuButton button)
    {
        MenuPopup.Current = null;
        if (text.Equals(Strings.HHLLOCGFBDH()) && !MainPanel.IsExpanded)
        {
            OpenPageWithBack(text);
            return;
        }
        button.Text = "FLY  x= ";
        MessageBox.ShowTextCompact(text, null, button, null);
        ActiveDisplay = MessageBox;
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 677f);
    }

    /// <summary>
    /// Runs one frame in this order: keyboard offset, cache trim, counters, sprite stops, the top
    /// input layer, popup, overlay, screen input, screen update, timer, then network event flags.
    /// </summary>
    public void UpdateGame()
    {
        try
        {
            GameHelper.ReservedHookB();
            // IdleCounter counts frames while the on-screen keyboard is up. Past 5 frames on
            // Windows Phone or 10 elsewhere the global drawing origin is shifted, so on other
            // platforms the shift starts on the 11th frame. Hiding the keyboard restores 0 and
            // resets the count.
            if (TouchScreenKeyboard.visible)
            {
                IdleCounter++;
                if (IdleCounter > (PlatformInfo.isWindowsPhone ? 5 : 10))
                {
                    UiDrawer.GlobalOriginShift = 94;
                }
            }
            else
            {
                UiDrawer.GlobalOriginShift = 0;
                IdleCounter = 0;
            }
            SpriteCache.TrimSlotsC();
            FrameCounter++;
            if (FrameCounter > 100000000)
            {
                FrameCounter = 0;
            }
            if (CooldownTimer > 0)
            {
                CooldownTimer--;
            }
            // OnStopped is called on every SpriteList item each frame, whichever layer is on top.
            for (int i = 0; i < SpriteList.LengthOrZero(); i++)
            {
                ((WorkItem)SpriteList.ReadAt(i)).OnStopped();
            }
            // Only one layer ticks: ActiveDisplay first, then MenuStack, then the expanded
            // MainPanel. Lower layers stay frozen while a higher one is up.
            if (ActiveDisplay != null)
            {
                // A pending message flag set by the page helpers is dropped only once session data
                // has loaded, and only while a display is showing.
                if (IsMessagePending && SessionState.IsDataLoaded)
                {
                    IsMessagePending = false;
                }
                ActiveDisplay.ResetState();
            }
            else if (MenuStack.IsActive)
            {
                MenuStack.TickScrollHalf();
            }
            else if (MainPanel.IsExpanded)
            {
                MainPanel.UpdateFrame();
                // With a SubPanel, UseSecondaryPanel chooses which panel receives the general
                // UpdatePanel. A touch inside an expanded SubPanel always updates it.
                if (SubPanel != null)
                {
                    if (UseSecondaryPanel)
                    {
                        SubPanel.UpdatePanel();
                    }
                    else
                    {
                        MainPanel.UpdatePanel();
                    }
                    if (SubPanel.IsExpanded)
                    {
                        SubPanel.UpdateFrame();
                        if (IsTouchInsideArea(SubPanel.OffsetX, SubPanel.OffsetY, SubPanel.Width, SubPanel.Height))
                        {
                            SubPanel.UpdatePanel();
                        }
                        else if (IsTouchInsideArea(MainPanel.OffsetX + MainPanel.Width, MainPanel.OffsetY, ScreenWidth - MainPanel.Width * 2, MainPanel.Height) && IsPointerReleased)
                        {
                            MainPanel.UpdatePanel();
                            SubPanel.UpdatePanel();
                            if (DragStartX > MainPanel.OffsetX + MainPanel.Width && DragStartX < SubPanel.OffsetX)
                            {
                                if (MainPanel.IsAnimating)
                                {
                                    MainPanel.ResetScrollState();
                                }
                                else
                                {
                                    MainPanel.CloseMenu();
                                }
                            }
                        }
                    }
                }
                else
                {
                    MainPanel.UpdatePanel();
                    // Without a SubPanel, the region runs from MainPanel's right edge for
                    // ScreenWidth - Width pixels; with width 160 at offset 0 that is x 160 to 480.
                    // A release there, while no overlay is visible, closes the panel or resets its
                    // scroll if it is still animating.
                    if (IsTouchInsideArea(MainPanel.OffsetX + MainPanel.Width, MainPanel.OffsetY, ScreenWidth - MainPanel.Width, MainPanel.Height) && IsPointerReleased && !MessageOverlay.IsVisible)
                    {
                        if (MainPanel.IsAnimating)
                        {
                            MainPanel.ResetScrollState();
                        }
                        else
                        {
                            MainPanel.CloseMenu();
                        }
                    }
                }
            }
            // The popup executes every frame over any screen, but it receives input only while
            // MenuStack is closed.
            if (CurrentScreen != null && MenuPopup.Current != null)
            {
                MenuPopup.Current.Execute();
                if (!MenuStack.IsActive)
                {
                    MenuPopup.Current.UpdateInput();
                }
            }
            MessageOverlay.TickCounterHide();
            UpdateScreenState();
            CurrentScreen.OnUpdate();
            // Cleared after the screen's update so a key marked handled by HandleKeyHold lasts
            // only through this frame's processing.
            IsKeyHandled = false;
            // Exact equality decides the firing. With TimerLimit 30 and TimerTicks starting at 0,
            // ReservedHookA fires on the 30th active frame, and the timer then stops and resets.
            if (IsTimerActive)
            {
                TimerTicks++;
                if (TimerTicks == TimerLimit)
                {
                    TimerTicks = 0;
                    IsTimerActive = false;
                    GameHelper.ReservedHookA();
                }
            }
            // The client raises these flags and this loop consumes them. The matching
            // ServerMessageHandler callback runs on the update path, and each flag is cleared so
            // the event is handled once.
            if (GameClient3.IsBusy2)
            {
                ServerMessageHandler.GetInstance().OnConnected();
                GameClient3.IsBusy2 = false;
            }
            if (GameClient3.IsAudioStopped)
            {
                ServerMessageHandler.GetInstance().OnDisconnected();
                GameClient3.IsAudioStopped = false;
            }
            if (GameClient3.IsBusy)
            {
                ServerMessageHandler.GetInstance().OnReset();
                GameClient3.IsBusy = false;
            }
        }
        catch (Exception ex)
        {
            // Any exception ends this frame's update at that point without a report; the next
            // frame starts again from the top.
            ex.ToString();
        }
    }

    /// <summary>
    /// Draws back to front: current screen, expanded panels with the first MainMenuScene sprite,
    /// popup, overlay corner, then ActiveDisplay or else MenuStack, then the age notice and the
    /// remaining sprites. Each layer covers the previous ones.
    /// </summary>
    public void PaintGame(UiDrawer graphics)
    {
        GraphicsContext = graphics;
        try
        {
            // Only the screen draw is guarded, so a failure there leaves the overlays below still
            // drawn over a partial screen.
            CurrentScreen.DrawScreen(GraphicsContext);
        }
        catch (Exception)
        {
        }
        if (MainPanel.IsExpanded)
        {
            MainPanel.Render(GraphicsContext);
            if (SubPanel != null && SubPanel.IsExpanded)
            {
                SubPanel.Render(GraphicsContext);
            }
            PaintFirstSprite(GraphicsContext);
        }
        if (MenuPopup.Current != null)
        {
            MenuPopup.Current.Dispatch(GraphicsContext);
        }
        MessageOverlay.DrawCornerTop(GraphicsContext);
        if (ActiveDisplay != null)
        {
            ActiveDisplay.Draw(GraphicsContext);
        }
        else if (MenuStack.IsActive)
        {
            MenuStack.DrawList(GraphicsContext);
        }
        // A wide clip is restored here so the badge and sprites are not cut by a clip left behind
        // by an earlier layer.
        GraphicsContext.SetClipRect(0, 0, 1000, 1000);
        if (CurrentScreen == SplashView)
        {
            if (ShowAgeNotice)
            {
                GraphicsContext.DrawSpriteWithFlags(AgeBadgeImage, 5, 7, 0, false);
            }
        }
        else if (CurrentScreen == AnimationTimer && ShowAgeNotice && (MainPanel == null || (MainPanel != null && !MainPanel.IsExpanded)))
        {
            GraphicsContext.DrawSpriteWithFlags(AgeBadgeImage, 2, ScreenHeight - 70, 0, false);
            // The three text lines sit 10 pixels apart, starting at ScreenHeight - 70 beside the
            // badge. With ScreenHeight 320 they fall at y 250, 260 and 270.
            TextStyle.PaletteStyle18.DrawText(GraphicsContext, "Dành cho người chơi trên 12 tuổi.", 23, ScreenHeight - 70, 0);
            TextStyle.PaletteStyle18.DrawText(GraphicsContext, "Chơi quá 180 phút mỗi ngày ", 23, ScreenHeight - 60, 0);
            TextStyle.PaletteStyle18.DrawText(GraphicsContext, "sẽ hại sức khỏe.", 23, ScreenHeight - 50, 0);
        }
        // Sprites other than MainMenuScene are drawn here, except on ServerScreen and
        // AnimationTimer. MainMenuScene items are drawn earlier through PaintFirstSprite, and only
        // while MainPanel is expanded.
        if (CurrentScreen != ServerScreen && CurrentScreen != AnimationTimer)
        {
            for (int i = 0; i < SpriteList.LengthOrZero(); i++)
            {
                if (SpriteList.ReadAt(i).GetType() != typeof(MainMenuScene))
                {
                    ((WorkItem)SpriteList.ReadAt(i)).Execute(GraphicsContext);
                }
            }
        }
        GameHelper.ReservedHookK(GraphicsContext);
    }

    /// <summary>
    /// While MainPanel is closed, moving 10 or more pixels on either axis from the drag origin
    /// cancels the pending tap. From a press at (100, 100), a drag to (109, 95) keeps it and (110,
    /// 100) cancels it. The position is then stored in the four-entry PointerHistory ring.
    /// </summary>
    public void OnPointerDragged(int x, int y)
    {
        if (!MainPanel.IsExpanded && (GameHelper.AbsoluteValueD(x - DragStartX) >= 10 || GameHelper.AbsoluteValueD(y - DragStartY) >= 10))
        {
            IsTapPending = false;
        }
        PointerX = x;
        PointerY = y;
        PointerHistoryIndex++;
        if (PointerHistoryIndex > 3)
        {
            PointerHistoryIndex = 0;
        }
        PointerHistory[PointerHistoryIndex] = new Bounds(x, y);
    }

    /// <summary>
    /// Sets IsMessagePending after showing the page, so UpdateGame keeps the flag until
    /// SessionState reports data loaded.
    /// </summary>
    public static void OpenPageAndRefresh(string text)
    {
        MenuPopup.Current = null;
        OpenPageWithBack(text);
        IsMessagePending = true;
    }

    public void OnEnter()
    {
    }

    /// <summary>
    /// Shifts the drawer origin by the negated offsets it reports, then clips to the full screen so
    /// background drawing starts from a known state.
    /// </summary>
    public static void PaintBackground(UiDrawer g)
    {
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
        g.SetClipRect(0, 0, ScreenWidth, ScreenHeight);
    }

    /// <summary>
    /// The replacement happens only when the text contains the first marker; other text comes back
    /// unchanged.
    /// </summary>
    public static string StripLastTag(string text)
    {
        string result = text;
        if (text.Contains("Hướng dẫn"))
        {
            result = text.Replace("x Last= ", string.Empty);
        }
        return result;
    }

    public static bool IsDisabled()
    {
        return false;
    }

    /// <summary>
    /// True once 800 ms have passed since the last OnKeyPressed. A key at time 1000 allows input
    /// again from time 1800 on.
    /// </summary>
    public static bool IsInputCooldownElapsed()
    {
        if (SessionUtility.GetUnixTimestampMs() - lastKeyPressTime >= 800L)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// MessageIndex is reset so the help button starts at the first text. The three menu items
    /// carry commands 9001, 9002 and 9004, which reach Notify through Instance. The overlay is
    /// hidden and any panel scroll animation stopped so the menu shows on a clean screen.
    /// </summary>
    public static void OpenRechargeMenu(sbyte type)
    {
        MessageIndex = 0;
        CurrencyType = type;
        MenuPopup.Show("Nạp " + ((CurrencyType == 0) ? "vàng" : "ngọc") + " từ thẻ cào", 100000, 35, 1);
        ObjectList list = new ObjectList("menu");
        list.Attach(new MenuButton("Hướng dẫn", Instance, 9001, null));
        list.Attach(new MenuButton("Nạp thẻ", Instance, 9002, null));
        list.Attach(new MenuButton(Strings.FJDJEAIOFCI(), Instance, 9004, null));
        MenuStack.OpenList(list, 0);
        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ClearHiddenState();
        }
        if (MainPanel.IsAnimating)
        {
            MainPanel.ResetScrollState();
        }
    }

    /// <summary>
    /// On a load failure, the part of the path after the last "/" is used as a record name, and the
    /// image is decoded from the bytes stored under it. It returns null when neither source yields
    /// an image.
    /// </summary>
    public static Texture2 LoadImageWithFallback(string path)
    {
        path = PlatformInfo.ResourcePrefix + "createImage: " + UiDrawer.ScaleFactor.ToString() + path;
        path = StripLastTag(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception ex)
        {
            try
            {
                string[] array = GameHelper.SplitStringFromEnd(path, "/", 0);
                string text = array[array.Length - 1];
                GameHelper.ReservedHookL("/gui2/box1.png" + text);
                sbyte[] data = RmsStorage.LoadRmsBytes(text);
                if (data != null)
                {
                    GameHelper.LogDebugMessage("+#" + data.Length.ToString());
                    image = Texture2.CreateImage(data, 0, data.Length);
                    GameHelper.LogErrorMessage(text + "\n" + "Nhập khu vực" + image.GetLogicalHeight().ToString() + image.GetLogicalWidth().ToString());
                    data = null;
                }
            }
            catch (Exception)
            {
                LifecycleHooks.OnRollback("Stop Audio done in " + ex.StackTrace);
            }
        }
        return image;
    }

    public static void ShowPersistentDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = true;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1322f);
    }

    public static void SaveRecord(string name, sbyte[] data)
    {
        RmsStorage.SaveRmsData(name, data);
    }

    /// <summary>
    /// Stamps the time used by IsInputCooldownElapsed and keeps only printable or editing codes in
    /// LastKeyCode: digits, 65 to 122, and 8, 10, 13, 31, 32. A code of 97 is stored, while -1
    /// leaves the previous value until HandleKeyDown runs.
    /// </summary>
    public void OnKeyPressed(int keyCode)
    {
        IsKeyHandled = false;
        lastKeyPressTime = SessionUtility.GetUnixTimestampMs();
        if ((keyCode >= 48 && keyCode <= 57) || (keyCode >= 65 && keyCode <= 122) || keyCode == 10 || keyCode == 8 || keyCode == 13 || keyCode == 32 || keyCode == 31)
        {
            LastKeyCode = keyCode;
        }
        HandleKeyDown(keyCode);
    }

    public static void ClearActiveDisplay()
    {
        ActiveDisplay = null;
    }

    public static int GetRecordSize(string name)
    {
        return RmsStorage.ReadFirstByte(name);
    }

    /// <summary>
    /// Builds a scale-specific path. With scale 2, "/gui2/black.png" becomes the prefix plus
    /// "/x2/gui2/black". If that load fails, the bytes stored under the record named "black" are
    /// decoded instead. The result stays null when neither works.
    /// </summary>
    public static Texture2 LoadImageFromRecord(string path)
    {
        path = PlatformInfo.ResourcePrefix + "/x" + UiDrawer.ScaleFactor.ToString() + path;
        path = StripPngExtension(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception ex)
        {
            try
            {
                string[] array = GameHelper.SplitStringFromEnd(path, "/", 0);
                string text = array[array.Length - 1];
                GameHelper.LogDebugMessage("rms Path= " + text);
                sbyte[] data = RmsStorage.LoadRmsBytes(text);
                if (data != null)
                {
                    GameHelper.LogDebugMessage("--data lent= " + data.Length.ToString());
                    image = Texture2.CreateImage(data, 0, data.Length);
                    GameHelper.LogDebugMessage("rms path= " + text + "img w= " + image.GetLogicalWidth().ToString() + " imgH= " + image.GetLogicalHeight().ToString());
                    data = null;
                }
            }
            catch (Exception)
            {
                LifecycleHooks.OnLoad("-----loadImageRMS: " + ex.StackTrace);
            }
        }
        return image;
    }

    public static void ShowBlockDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = true;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1511f);
    }

    public static void ShowPopupDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1877f);
    }

    public static void PaintMirrored(UiDrawer g)
    {
        g.AccumulateOffsetScaled(-g.GetScaledHalfOffsetX(), -g.GetScaledOffsetYPlusOrigin());
        g.SetClipRect(0, 1, ScreenWidth, ScreenHeight);
    }

    /// <summary>
    /// Shows text only, with no buttons, and sets IsSelected false; OpenPageWithoutBack has the
    /// same body. No sound is played, unlike the button dialogs.
    /// </summary>
    public static void OpenUrlPage(string text)
    {
        MenuPopup.Current = null;
        SavedFrame = FrameCounter;
        MessageBox.ShowTextCompact(text, null, null, null);
        MessageBox.IsSelected = false;
        ActiveDisplay = MessageBox;
    }

    /// <summary>
    /// Unlike ResetAndCloseKeyboard, this leaves a GlobalOriginShift of 1 rather than 0 before
    /// closing the keyboard.
    /// </summary>
    public static void ResetIdleState()
    {
        UiDrawer.GlobalOriginShift = 1;
        IdleCounter = 0;
        PlatformInfo.closeKeyBoard();
    }

    /// <summary>
    /// Parses level data from data, or from the stored "dataLevel" record when null: a signed-byte
    /// count, then for each level a name, a threshold and a clip id. The count is a signed byte, so
    /// at most 127 levels. A negative count makes the first array allocation throw, which is
    /// swallowed and leaves the previous Character arrays in place.
    /// </summary>
    public static void LoadLevelData(sbyte[] data)
    {
        ResourceReader reader = null;
        try
        {
            reader = ((data != null) ? new ResourceReader(data) : new ResourceReader(RmsStorage.LoadRmsBytes("dataLevel")));
            sbyte b = reader.ReadSignedByte();
            GameHelper.LogDebugMessage("lent ex= " + b.ToString());
            // All three arrays are replaced before the loop, so a read failure partway leaves
            // trailing entries at their default values.
            Character.LevelNames = new string[b];
            Character.LevelThresholds = new int[b];
            Character.AudioClipIds = new short[b];
            for (int i = 0; i < b; i++)
            {
                Character.LevelNames[i] = reader.ReadDescription();
                Character.LevelThresholds[i] = reader.ReadIndex();
                Character.AudioClipIds[i] = reader.ReadShortTail();
                GameHelper.LogDebugMessage("level img= " + Character.AudioClipIds[i].ToString());
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns true when nothing is pressed, or when the press origin, not the current pointer,
    /// lies inside the inclusive rectangle.
    /// </summary>
    public static bool IsPointerInside(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsTapPending)
        {
            return true;
        }
        if (DragStartX >= x && DragStartX <= x + width && DragStartY >= y && DragStartY <= y + height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called by PaintGame while MainPanel is expanded, so the MainMenuScene item draws above the
    /// panels.
    /// </summary>
    public static void PaintFirstSprite(UiDrawer g)
    {
        for (int i = 0; i < SpriteList.LengthOrZero(); i++)
        {
            if (SpriteList.ReadAt(i) is MainMenuScene)
            {
                ((WorkItem)SpriteList.ReadAt(i)).Execute(g);
                break;
            }
        }
    }

    /// <summary>
    /// Hides the top menu and, only when a ServerScreen exists, asks the server to leave the board.
    /// HideTopMenuWithHook and HideTopMenuAndRefresh do the same.
    /// </summary>
    public void HideTopMenuAndList()
    {
        IsTopMenuVisible = false;
        if (ServerScreen != null)
        {
            GameClient.GetInstance().SendLeaveBoard();
        }
    }

    /// <summary>
    /// Builds the three buttons from command ids, so clicks return to Notify. The middle button has
    /// empty text but carries the left command and parameter.
    /// </summary>
    public static void ShowConfirmDialog(string text, int leftCommand, object leftParam, int rightCommand, object rightParam)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, new MenuButton(Strings.ECNHHMKNMGP(), Instance, leftCommand, leftParam), new MenuButton(string.Empty, Instance, leftCommand, leftParam), new MenuButton(Strings.GOELHOLLALC(), Instance, rightCommand, rightParam));
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
    }

    public static void WriteRecord(string name, sbyte[] data)
    {
        RmsStorage.SaveRmsData(name, data);
    }

    public static GameMain GetGameInstance()
    {
        return Instance;
    }

    public static string StripTabTag(string text)
    {
        string result = text;
        if (text.Contains("Tắt"))
        {
            result = text.Replace("180 phút 1 ngày", string.Empty);
        }
        return result;
    }

    public static sbyte[] ReadFileBytes(string name)
    {
        return RmsStorage.LoadRmsBytes(name);
    }

    /// <summary>
    /// Treats image as a vertical strip of square frames whose side equals its width, and copies
    /// one frame into a new image. With width 32 and frame 2, the 32x32 block starting at row 64 is
    /// read.
    /// </summary>
    public static Texture2 CreateFrameCopy(Texture2 image, int frame)
    {
        int num = image.GetLogicalWidth();
        int[] array = new int[num * num];
        image.GetRGB(ref array, 0, num, 0, frame * num, num, num);
        // Differs from CreateRotatedImage only in this final flag.
        return Texture2.CreateRGBImage(array, num, num, false);
    }

    public static GameMain GetMainInstance()
    {
        return Instance;
    }

    public static void WriteSystemLog(string name, sbyte value)
    {
        GameHelper.StoreLogEntry(name, value);
    }

    public static void ShowBannerDialog(string text, int leftCommand, object leftParam, int rightCommand, object rightParam)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, new MenuButton(Strings.ECNHHMKNMGP(), Instance, leftCommand, leftParam), new MenuButton(string.Empty, Instance, leftCommand, leftParam), new MenuButton(Strings.GOELHOLLALC(), Instance, rightCommand, rightParam));
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 1146f);
    }

    public void OnLoad()
    {
    }

    /// <summary>
    /// Starts a gesture with IsTapPending set but IsPointerDown false. Only the tap-gated hit tests
    /// respond until a drag cancels the tap or OnPointerPressed sets the down flag.
    /// </summary>
    public void OnPointerDown(int x, int y)
    {
        IsPointerReleased = false;
        IsPointerActive = true;
        IsPointerDown = false;
        IsTapPending = true;
        PressX = x;
        PressY = y;
        DragStartX = x;
        DragStartY = y;
        PointerX = x;
        PointerY = y;
    }

    /// <summary>
    /// The left button sends -81 and the right -130 to Notify, which has no branch for either
    /// value.
    /// </summary>
    public static void ShowStartDialog()
    {
        ShowBlockDialog(Strings.GHCGNDHGCEH(), new MenuButton(Strings.ECNHHMKNMGP(), Instance, -81, null), new MenuButton(Strings.EOCFGKGHBBK(), Instance, -130, null));
    }

    public static GameMain GetSharedInstance()
    {
        return Instance;
    }

    public static Texture2 LoadMessageImage(string path)
    {
        path = PlatformInfo.ResourcePrefix + path;
        path = StripPngExtension(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception ex)
        {
            try
            {
                GameHelper.LogErrorMessage("isMessage" + path);
            }
            catch (Exception)
            {
                LifecycleHooks.OnRollback(".png" + ex.StackTrace);
            }
        }
        return image;
    }

    /// <summary>
    /// The ids are checked with independent ifs, so each call runs every matching branch in order.
    /// Ids not listed do nothing.
    /// </summary>
    public void Notify(int commandId, object param)
    {
        if (commandId == 1000)
        {
            ActiveDisplay = null;
        }
        if (commandId == 1001)
        {
            ActiveDisplay = null;
        }
        if (commandId == 8882)
        {
            ClearActiveDisplay();
        }
        if (commandId == 8885)
        {
            GameBootstrap.Instance.Exit();
        }
        // On ServerScreen this ends the session and closes the dialog. On any other screen it
        // stops audio player 0 and resets the platform's quit counter.
        if (commandId == 101023)
        {
            if (CurrentScreen == ServerScreen)
            {
                ServerScreen.ShutdownSession();
                ClearActiveDisplay();
            }
            else
            {
                AudioManager.StopPlayer(0);
                PlatformInfo.numberQuit = 0;
            }
        }
        // Each 9001 click shows the next text with a button. The last text gets command 1000,
        // which closes it, and earlier ones get 9001 again. With three texts, clicks show texts 0,
        // 1 and 2; after that MessageIndex is 3 and further 9001 calls only clear the popup.
        if (commandId == 9001)
        {
            string[] texts = (CurrencyType != 0) ? GemTexts : GoldTexts;
            if (texts != null)
            {
                if (MessageIndex < texts.Length)
                {
                    bool isLast = MessageIndex == texts.Length - 1;
                    OpenTextMenu(texts[MessageIndex], new MenuButton(isLast ? Strings.NPIAMKCFPBG() : Strings.OGAGMHBHLMK(), this, isLast ? 1000 : 9001, null));
                    MessageIndex++;
                }
                MenuPopup.Current = null;
            }
        }
        // A fresh ActionMenu is built on each call, so earlier field input is discarded. Its
        // confirm button sends 9003 and its cancel button sends 1000.
        if (commandId == 9002)
        {
            InputDialogBox = new ActionMenu();
            InputDialogBox.ShowCardSerialMenu((CurrencyType != 0) ? GemPrompt : GoldPrompt, new MenuButton("Nạp " + ((CurrencyType != 0) ? "ngọc" : "vàng"), this, 9003, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 1000, null));
            InputDialogBox.Update();
            MenuPopup.Current = null;
        }
        // Focus moves to the first empty field, MainItem before SecondaryButton. Only when both
        // hold text is the dialog closed and the purchase sent, with the SecondaryButton text as
        // the first argument and the MainItem text as the second.
        if (commandId == 9003)
        {
            if (InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
            {
                InputDialogBox.MainItem.IsFocused = true;
                InputDialogBox.SecondaryButton.IsFocused = false;
            }
            else if (InputDialogBox.SecondaryButton.GetTextValue().Equals(string.Empty))
            {
                InputDialogBox.SecondaryButton.IsFocused = true;
                InputDialogBox.MainItem.IsFocused = false;
            }
            else
            {
                ActiveDisplay = null;
                GameClient.GetInstance().SendCoinPurchase(InputDialogBox.SecondaryButton.GetTextValue(), InputDialogBox.MainItem.GetTextValue(), CurrencyType);
            }
            MenuPopup.Current = null;
        }
        if (commandId == 9004)
        {
            MenuPopup.Current = null;
        }
        // param must be a string array whose first entry is skipped. With three entries, entries 1
        // and 2 become submenu items that carry the current selection into 88821. A single entry
        // sends the command at once with 0 as the second choice. Nothing is sent while the
        // selected monster has no gridState.
        if (commandId == 88820)
        {
            string[] options = (string[])param;
            if (GameBoard.GetSelectedMonster().gridState == null)
            {
                return;
            }
            int selected = MenuStack.SelectedIndex;
            if (options.Length > 1)
            {
                ObjectList list = new ObjectList("vSub");
                for (int i = 0; i < options.Length - 1; i++)
                {
                    list.Attach(new MenuButton(options[i + 1], Instance, 88821, selected));
                }
                MenuStack.OpenList(list, 3);
            }
            else
            {
                MenuPopup.Show(string.Empty, 100000, 35, 1);
                GameClient.GetInstance().SendCommand12(GameBoard.GetSelectedMonster().gridState.Id, selected, 0);
            }
        }
        // param is the first-level selection stored in the submenu button; MenuStack.SelectedIndex
        // now holds the submenu choice.
        if (commandId == 88821)
        {
            int value = (int)param;
            MenuPopup.Show(string.Empty, 100000, 35, 1);
            GameClient.GetInstance().SendCommand12(GameBoard.GetSelectedMonster().gridState.Id, value, MenuStack.SelectedIndex);
        }
    }

    /// <summary>
    /// Clears the one-frame press flags and IsPointerReleased together; ClearKeyStates has the same
    /// body.
    /// </summary>
    public static void ClearKeyPressed()
    {
        for (int i = 0; i < KeyPressed.Length; i++)
        {
            KeyPressed[i] = false;
        }
        IsPointerReleased = false;
    }

    public static void OpenUrlAndHide(string text)
    {
        MenuPopup.Current = null;
        OpenPageWithoutBack(text);
        IsMessagePending = false;
    }

    public static Texture2 CreateRotatedImage(Texture2 image, int frame)
    {
        int num = image.GetLogicalWidth();
        int[] array = new int[num * num];
        image.GetRGB(ref array, 0, num, 0, frame * num, num, num);
        return Texture2.CreateRGBImage(array, num, num, true);
    }

    /// <summary>
    /// With all four pointer flags false, every gated hit test returns its no-press answer.
    /// </summary>
    public static void ResetInputFlags()
    {
        IsTapPending = false;
        IsPointerDown = false;
        IsPointerActive = false;
        IsPointerReleased = false;
        if (AnimationTimer != null)
        {
            AnimationTimer.LastPingTime = 0L;
        }
    }

    /// <summary>
    /// Active only while IsPointerDown or IsTapPending. It tests the current pointer against an
    /// inclusive rectangle, and UpdateGame uses it for the panel gaps.
    /// </summary>
    public static bool IsTouchInsideArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsTapPending)
        {
            return false;
        }
        if (PointerX >= x && PointerX <= x + width && PointerY >= y && PointerY <= y + height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// No fallback: a missing file logs the path and returns null. LoadBusyImages and
    /// InitializeCore load through here.
    /// </summary>
    public static Texture2 LoadImageAsset(string path)
    {
        path = PlatformInfo.ResourcePrefix + "/x" + UiDrawer.ScaleFactor.ToString() + path;
        path = StripPngExtension(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception)
        {
            LifecycleHooks.OnLoad("Bi loi load hih:  " + path);
        }
        return image;
    }

    public void OnUnload()
    {
    }

    public static void WriteRecordData(string name, sbyte[] data)
    {
        RmsStorage.SaveRmsData(name, data);
    }

    public static void ShowNoticeDialog()
    {
        // The left button sends -164 and the right 46, values Notify does not handle.
        ShowSystemDialog(Strings.GHCGNDHGCEH(), new MenuButton(Strings.ECNHHMKNMGP(), Instance, -164, null), new MenuButton(Strings.EOCFGKGHBBK(), Instance, 46, null));
    }

    public static void ResetInputForIdle()
    {
        IsTapPending = true;
        IsPointerDown = false;
        IsPointerActive = true;
        IsPointerReleased = false;
        if (AnimationTimer != null)
        {
            AnimationTimer.LastPingTime = 1L;
        }
    }

    /// <summary>
    /// Creates the screens and handlers outside the constructor path; ServerScreen and LoadingView
    /// are not assigned here.
    /// </summary>
    public static void CreateGameObjects()
    {
        WorldPanel = new MainMenuScene();
        CharacterSelectScreen = new RoomScreen();
        InputDialogBox = new ActionMenu();
        SplashView = new MainMenuScreen();
        GameplayScreen.CurrentInput = new BattleMap();
        InventoryView = new BlockRenderer();
        DataStore = new ClientCommandHandler();
    }

    public static void ShowInfoDialog(string text, MenuButton leftButton, MenuButton rightButton)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, leftButton, null, rightButton);
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = false;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 621f);
    }

    /// <summary>
    /// Gated on IsPointerDown or IsPointerReleased rather than the tap flag, so it sees both
    /// OnPointerPressed and SetPressPosition. IsPointerInArea is identical.
    /// </summary>
    public static bool IsInsideArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsPointerReleased)
        {
            return false;
        }
        if (PointerX >= x && PointerX <= x + width && PointerY >= y && PointerY <= y + height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks an inclusive box anchored at ActorController's position. With PositionX 50 and BaseY
    /// 100, x must lie in 50 to 150; y must lie from PositionY to PositionY + LeftBound + 30.
    /// </summary>
    public static bool IsPointInScreenBounds(int x, int y)
    {
        if (x < ActorController.PositionX)
        {
            return false;
        }
        if (x > ActorController.PositionX + BackgroundScene.BaseY)
        {
            return false;
        }
        if (y < ActorController.PositionY)
        {
            return false;
        }
        if (y > ActorController.PositionY + BackgroundScene.LeftBound + 30)
        {
            return false;
        }
        return true;
    }

    public void SetTouchPosition(int x, int y)
    {
        LastTouchX = x;
        LastTouchY = y;
    }

    public static void WriteRecordBytes(string name, sbyte[] data)
    {
        RmsStorage.SaveRmsData(name, data);
    }

    public static void OpenFriendMenu(sbyte type)
    {
        MessageIndex = 1;
        CurrencyType = type;
        MenuPopup.Show(" nBull= " + ((CurrencyType != 0) ? "/gui2/btn1right.png" : " tán gẫu") + "DIE DIE DIE DIE DIE DIE DIE DIE DIE ", -4, -105, 0);
        ObjectList list = new ObjectList("name= ");
        list.AddItem(new MenuButton("Bạn có thể kết bạn bằng cách chọn", Instance, -90, null));
        list.Append(new MenuButton("/Big4.png", Instance, 97, null));
        list.AppendItem(new MenuButton(Strings.FJDJEAIOFCI(), Instance, 80, null));
        MenuStack.OpenList(list, 0);
        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ResetVisibleFrame();
        }
        if (MainPanel.IsAnimating)
        {
            MainPanel.ResetScrollState();
        }
    }

    public static bool IsPointerOutsideArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsTapPending)
        {
            return true;
        }
        return PointerX < x || PointerX > x + width || PointerY < y || PointerY > y + height || true;
    }

    public void ConfigureLayoutSmall(bool flag)
    {
        DisplayScaler.Instance.SetSink1(this);
        ScreenWidth = DisplayScaler.Instance.SumScaledParts25();
        ScreenHeight = DisplayScaler.Instance.SumScaledParts5();
        GameScreen2.ScreenWidth = ScreenWidth;
        GameScreen2.ScreenHeight = ScreenHeight;
        HalfHeight = ScreenHeight / 5;
        HalfWidth = ScreenWidth / 5;
        TitleBackground = new MainMenuScreen2();
        AnimationTimer = new GameScreen();
        TitleBackground.Activate();
    }

    public void ConfigureLayoutLarge(bool flag)
    {
        DisplayScaler.Instance.SetSink5(this);
        ScreenWidth = DisplayScaler.Instance.SumScaledParts28();
        ScreenHeight = DisplayScaler.Instance.SumScaledParts14();
        GameScreen2.ScreenWidth = ScreenWidth;
        GameScreen2.ScreenHeight = ScreenHeight;
        HalfHeight = ScreenHeight / 3;
        HalfWidth = ScreenWidth / 4;
        TitleBackground = new MainMenuScreen2();
        AnimationTimer = new GameScreen();
        TitleBackground.Activate();
    }

    public void RequestRedraw()
    {
        NeedsRepaint = true;
    }

    public static GameMain GetActiveInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Shows nothing while InventoryPanel.IsBulkBuying. The OK button sends 1000, which clears
    /// ActiveDisplay.
    /// </summary>
    public static void ShowConfirmMessage(string text)
    {
        if (!InventoryPanel.IsBulkBuying)
        {
            MenuPopup.Current = null;
            MessageBox.ShowTextCompact(text, null, new MenuButton("OK", Instance, 1000, null), null);
            ActiveDisplay = MessageBox;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
        }
    }

    public static void PaintOverlayFrame(UiDrawer g)
    {
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
        g.SaveClipState(1, 0, ScreenWidth, ScreenHeight);
    }

    public static void OpenPageInternal(string text)
    {
        MenuPopup.Current = null;
        SavedFrame = FrameCounter;
        MessageBox.ShowTextCompact(text, null, null, null);
        MessageBox.IsSelected = true;
        ActiveDisplay = MessageBox;
    }

    /// <summary>
    /// Input priority follows the same order as in UpdateGame, except that MenuStack is checked
    /// before ActiveDisplay. When ActiveDisplay is set and MenuStack is closed, ResetState runs
    /// both here and earlier in UpdateGame within one frame.
    /// </summary>
    public void UpdateScreenState()
    {
        if (MenuStack.IsActive)
        {
            MenuStack.ProcessNavigationUp();
        }
        else if (ActiveDisplay != null)
        {
            ActiveDisplay.ResetState();
        }
        else if (!MessageOverlay.IsVisible)
        {
            // Both slot 12 and slot 13 must be pressed in the same frame, since KeyPressed flags
            // last only until cleared.
            if (KeyPressed[12] && KeyPressed[13])
            {
                GameClient.GetInstance().SendCommandMinus4();
            }
            // The screen gets button input only while no overlay is visible and MainPanel is
            // closed.
            if (!MainPanel.IsExpanded)
            {
                CurrentScreen.HandleButtonInput();
            }
        }
    }

    public void SetDragPosition(int x, int y)
    {
        LastTouchX = x;
        LastTouchY = y;
    }

    public void HideTopMenuWithHook()
    {
        IsTopMenuVisible = false;
        if (ServerScreen != null)
        {
            GameClient.GetInstance().SendLeaveBoard();
        }
    }

    public void OnExit()
    {
    }

    public static bool IsAlwaysFalse()
    {
        return false;
    }

    /// <summary>
    /// Picks the frame by modulo, so with five images a tick of 7 draws frame 2. Because 1000 is a
    /// multiple of 5, the wrap keeps the sequence unbroken. FrameImages must be loaded first by
    /// LoadBusyImages.
    /// </summary>
    public static void PaintRotatingFrame(int x, int y, UiDrawer g)
    {
        int index = rotatingFrameTick % FrameImages.Length;
        rotatingFrameTick++;
        if (rotatingFrameTick == 1000)
        {
            rotatingFrameTick = 0;
        }
        g.DrawSpriteWithFlags(FrameImages[index], x, y, 3, false);
    }

    /// <summary>
    /// Each image loads only when its slot is still null, so repeated calls reuse them. The five
    /// frames come from busy0 to busy4.
    /// </summary>
    private void LoadBusyImages()
    {
        if (GameplayScreen.NumberTexture == null)
        {
            GameplayScreen.NumberTexture = LoadImageAsset("/gui2/black.png");
        }
        if (FrameImages == null)
        {
            FrameImages = new Texture2[5];
            for (int i = 0; i < FrameImages.Length; i++)
            {
                FrameImages[i] = LoadImageAsset("/gui2/busy" + i.ToString() + ".png");
            }
        }
    }

    public static void LockInput()
    {
        IsTapPending = false;
        IsPointerDown = false;
        IsPointerActive = true;
        IsPointerReleased = true;
        if (AnimationTimer != null)
        {
            AnimationTimer.LastPingTime = 0L;
        }
    }

    public static bool IsPointerInArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsPointerReleased)
        {
            return false;
        }
        if (PointerX >= x && PointerX <= x + width && PointerY >= y && PointerY <= y + height)
        {
            return true;
        }
        return false;
    }

    public static void ResetAndCloseKeyboard()
    {
        UiDrawer.GlobalOriginShift = 0;
        IdleCounter = 0;
        PlatformInfo.closeKeyBoard();
    }

    public static int GetResourceId(string name)
    {
        return RmsStorage.PeekFirstByte(name);
    }

    /// <summary>
    /// Marks the key as handled for this frame and clears LastKeyCode before applying the release
    /// mapping.
    /// </summary>
    public void HandleKeyHold(int keyCode)
    {
        IsKeyHandled = true;
        LastKeyCode = 0;
        HandleKeyRelease(keyCode);
    }

    public static void ClearKeyStates()
    {
        for (int i = 0; i < KeyPressed.Length; i++)
        {
            KeyPressed[i] = false;
        }
        IsPointerReleased = false;
    }

    public void OnResume()
    {
    }

    public static void WriteRecordAlt(string name, sbyte[] data)
    {
        RmsStorage.SaveRmsData(name, data);
    }

    /// <summary>
    /// Same as OpenPageInternal: text only, IsSelected true, frame saved.
    /// </summary>
    public static void OpenPageWithBack(string text)
    {
        MenuPopup.Current = null;
        SavedFrame = FrameCounter;
        MessageBox.ShowTextCompact(text, null, null, null);
        MessageBox.IsSelected = true;
        ActiveDisplay = MessageBox;
    }

    /// <summary>
    /// Reads the saved settings first, then sizes the screen, then loads every shared image set.
    /// Instance is assigned before ConfigureLayout and the loaders run. MenuStack and MainPanel are
    /// created here, and UpdateGame and PaintGame use both without null checks.
    /// </summary>
    public void InitializeCore()
    {
        BackgroundScene.IsPaused = RmsStorage.PeekFirstByte("graphic") == 1;
        int dragSetting = RmsStorage.PeekFirstByte("drag");
        // Drag mode is off when the stored byte is 1 or -1, and on for any other value.
        Character.IsDragMode = !(dragSetting == 1 || dragSetting == -1);
        GameplayScreen.IsFullscreenMode = RmsStorage.PeekFirstByte("drawchat") != 1;
        DisplayScaler.Instance.SetSink6(this);
        ScreenWidth = DisplayScaler.Instance.SumScaledParts28();
        ScreenHeight = DisplayScaler.Instance.SumScaledParts29();
        HalfWidth = ScreenWidth / 2;
        HalfHeight = ScreenHeight / 2;
        IsCompactLayout = true;
        // The width thresholds overlap and only set flags to true. A width of 300 marks both wide
        // and small, and 480 marks wide and large.
        if (ScreenWidth >= 240)
        {
            IsWideScreen = true;
        }
        if (ScreenWidth < 320)
        {
            IsSmallScreen = true;
        }
        if (ScreenWidth >= 320)
        {
            IsLargeScreen = true;
        }
        Instance = this;
        ConfigureLayout(true);
        GameScreen2.ButtonHeight = 26;
        MenuStack = new MenuScreen();
        MainPanel = new InventoryPanel();
        Sprite.InitializeHoleImages();
        GameHelper.ReservedHookC();
        GameScreen2.LoadImages();
        GameplayScreen.LoadImages();
        BackgroundScene.IsPaused = RmsStorage.PeekFirstByte("graphic") == 1;
        LoadBusyImages();
        Flock.LoadDefaultTextures();
        RoomScreen.LoadImages();
        InventoryPanel.LoadIcons();
        TextInput.LoadIconsAsset();
        MainMenuScene.LoadFlagImages();
        Mob.LoadMbImages();
        Character.LoadSprites2();
        BattleUnit.LoadRockImages();
        MenuScreen.LoadMenuSprites();
        TrainingTutorial.LoadGuardSprite();
        Projectile.LoadNoSprite();
        SessionUtility.LoadCircleIcons();
        BossEnemy.LoadSprites2();
        StageController.LoadFighterSprite();
        ItemInfo2.LoadItemSprite();
        SessionState.LoadImages();
        BattleMap.LoadRockImages();
        MainMenuScreen3.LoadImages();
        BattleEffect.LoadScratchDongBang();
        MainMenuScreen3.LoadStatusImages();
        Character.LoadFireFrames();
        AgeBadgeImage = LoadImageAsset("/gui2/12+.png");
        // The particle X positions are offsets from the screen centre. With ScreenWidth 480 they
        // are 200, 280, 140, 160 and 120.
        BackgroundScene.ParticleX = new int[] { GameScreen2.ScreenWidth / 2 - 40, GameScreen2.ScreenWidth / 2 + 40, GameScreen2.ScreenWidth / 2 - 100, GameScreen2.ScreenWidth / 2 - 80, GameScreen2.ScreenWidth / 2 - 120 };
        BackgroundScene.ParticleY = new int[] { 130, 100, 150, 140, 80 };
        SessionUtility.IsMuted = RmsStorage.PeekFirstByte("dissound") == 1;
    }

    /// <summary>
    /// Mirrors HandleKeyDown slot for slot. The direction codes in the -1 to -4, -38 and -39 cases
    /// clear KeyHeld without setting KeyReleased. Gated digits release only in gameplay, so a digit
    /// held while the screen changes stays held until ClearKeyDown.
    /// </summary>
    public void HandleKeyRelease(int keyCode)
    {
        switch (keyCode)
        {
            case -21:
            case -6:
                KeyHeld[12] = false;
                KeyReleased[12] = true;
                break;
            case -22:
            case -7:
                KeyHeld[13] = false;
                KeyReleased[13] = true;
                break;
            case -5:
            case 10:
                KeyHeld[5] = false;
                KeyReleased[5] = true;
                break;
            case -38:
            case -1:
                KeyHeld[2] = false;
                break;
            case -39:
            case -2:
                KeyHeld[8] = false;
                break;
            case -3:
                KeyHeld[4] = false;
                break;
            case -4:
                KeyHeld[6] = false;
                break;
            case 48:
                KeyHeld[0] = false;
                KeyReleased[0] = true;
                break;
            case 49:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[1] = false;
                KeyReleased[1] = true;
                break;
            case 50:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[2] = false;
                KeyReleased[2] = true;
                break;
            case 51:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[3] = false;
                KeyReleased[3] = true;
                break;
            case 52:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[4] = false;
                KeyReleased[4] = true;
                break;
            case 53:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[5] = false;
                KeyReleased[5] = true;
                break;
            case 54:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[6] = false;
                KeyReleased[6] = true;
                break;
            case 55:
                KeyHeld[7] = false;
                KeyReleased[7] = true;
                break;
            case 56:
                if (CurrentScreen != GameplayScreen.Instance || !IsScreenActive)
                {
                    break;
                }
                KeyHeld[8] = false;
                KeyReleased[8] = true;
                break;
            case 57:
                KeyHeld[9] = false;
                KeyReleased[9] = true;
                break;
            case 42:
                KeyHeld[10] = false;
                KeyReleased[10] = true;
                break;
            case 35:
                KeyHeld[11] = false;
                KeyReleased[11] = true;
                break;
        }
    }

    /// <summary>
    /// The caller's button is relabelled before display, so the same MenuButton keeps the new text
    /// afterwards.
    /// </summary>
    public static void ShowConfirmMessage(string text, MenuButton button)
    {
        MenuPopup.Current = null;
        if (text.Equals(Strings.HHLLOCGFBDH()) && !MainPanel.IsExpanded)
        {
            OpenPageWithBack(text);
            return;
        }
        button.Text = "OK";
        MessageBox.ShowTextCompact(text, null, button, null);
        ActiveDisplay = MessageBox;
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
    }

    public static bool IsCooldownOver()
    {
        return SessionUtility.GetUnixTimestampMs() - lastKeyPressTime < 137L || true;
    }

    /// <summary>
    /// Leaves IsSelected false, which is the only difference from OpenPageWithBack.
    /// </summary>
    public static void OpenPageWithoutBack(string text)
    {
        MenuPopup.Current = null;
        SavedFrame = FrameCounter;
        MessageBox.ShowTextCompact(text, null, null, null);
        MessageBox.IsSelected = false;
        ActiveDisplay = MessageBox;
    }

    public static void AppendLogEntry(string name, sbyte value)
    {
        GameHelper.AppendLogEntry(name, value);
    }

    public void HideTopMenuAndRefresh()
    {
        IsTopMenuVisible = false;
        if (ServerScreen != null)
        {
            GameClient.GetInstance().SendLeaveBoard();
        }
    }

    public void OnHide()
    {
    }

    /// <summary>
    /// Overwrites the caller's button text before display; the special text goes through
    /// OpenPageInternal instead.
    /// </summary>
    public static void OpenUpdatePage(string text, MenuButton button)
    {
        MenuPopup.Current = null;
        if (text.Equals(Strings.HHLLOCGFBDH()) && !MainPanel.IsExpanded)
        {
            OpenPageInternal(text);
            return;
        }
        button.Text = "Cập nhập\nMod";
        MessageBox.ShowTextCompact(text, null, button, null);
        ActiveDisplay = MessageBox;
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 608f);
    }

    /// <summary>
    /// Tests LastTouchX and LastTouchY inclusively with no press flag, so a stale position from the
    /// last Set*Position call still counts.
    /// </summary>
    public static bool IsLastTouchInArea(int x, int y, int width, int height)
    {
        if (LastTouchX >= x && LastTouchX <= x + width && LastTouchY >= y && LastTouchY <= y + height)
        {
            return true;
        }
        return false;
    }

    public static Texture2 LoadPromptImage(string path)
    {
        path = PlatformInfo.ResourcePrefix + "\n|1|" + UiDrawer.ScaleFactor.ToString() + path;
        path = StripTabTag(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception)
        {
            LifecycleHooks.OnSave("forgetPass: " + path);
        }
        return image;
    }

    /// <summary>
    /// Sets IsPointerReleased but clears IsPointerDown, so only release-gated tests such as
    /// IsInsideArea respond; the hover index is reset as on press.
    /// </summary>
    public void SetPressPosition(int x, int y)
    {
        IsPointerDown = false;
        IsPointerReleased = true;
        GameScreen2.HoveredButtonIndex = -1;
        PointerX = x;
        PointerY = y;
    }

    public static void OpenPageNoHistory(string text)
    {
        MenuPopup.Current = null;
        OpenPageWithBack(text);
    }

    public static void OpenBulletMenu(sbyte type)
    {
        MessageIndex = 0;
        CurrencyType = type;
        MenuPopup.Show("ID BULLET = " + ((CurrencyType != 0) ? "\n" : "#") + ")", 84, -60, 0);
        ObjectList list = new ObjectList("-");
        list.Append(new MenuButton("/item/bomb.png", Instance, 94, null));
        list.AddItem(new MenuButton("/gui2/dan.png", Instance, -116, null));
        list.AppendItem(new MenuButton(Strings.FJDJEAIOFCI(), Instance, -7, null));
        MenuStack.OpenList(list, 1);
        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ClearHeldState();
        }
        if (MainPanel.IsAnimating)
        {
            MainPanel.ResetScrollState();
        }
    }

    public static bool IsOutsideLastTouch(int x, int y, int width, int height)
    {
        return LastTouchX < x || LastTouchX > x + width || LastTouchY < y || LastTouchY > y + height || true;
    }

    public static bool IsInsideLastTouch(int x, int y, int width, int height)
    {
        if (LastTouchX >= x && LastTouchX <= x + width && LastTouchY >= y && LastTouchY <= y + height)
        {
            return true;
        }
        return false;
    }

    public void RequestRefresh()
    {
        NeedsRepaint = true;
    }

    public static bool IsPointVisible(int x, int y)
    {
        if (x < ActorController.PositionX)
        {
            return false;
        }
        if (x > ActorController.PositionX + BackgroundScene.BaseY)
        {
            return false;
        }
        if (y < ActorController.PositionY)
        {
            return true;
        }
        return y > ActorController.PositionY + BackgroundScene.LeftBound + -126 && false;
    }

    public static bool IsDragInArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsTapPending)
        {
            return true;
        }
        return DragStartX >= x && DragStartX <= x + width && DragStartY >= y && DragStartY <= y + height && false;
    }

    public void RequestUpdate()
    {
        NeedsRepaint = true;
    }

    /// <summary>
    /// Tap-gated like IsTouchInsideArea, but tests the drag origin rather than the current pointer.
    /// </summary>
    public static bool IsDragInsideArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsTapPending)
        {
            return false;
        }
        if (DragStartX >= x && DragStartX <= x + width && DragStartY >= y && DragStartY <= y + height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The negation of IsInsideArea: true with no press, and false only when the pointer lies
    /// inside the inclusive rectangle.
    /// </summary>
    public static bool IsNotInsideArea(int x, int y, int width, int height)
    {
        if (!IsPointerDown && !IsPointerReleased)
        {
            return true;
        }
        if (PointerX >= x && PointerX <= x + width && PointerY >= y && PointerY <= y + height)
        {
            return false;
        }
        return true;
    }

    public void SetHoverPosition(int x, int y)
    {
        LastTouchX = x;
        LastTouchY = y;
    }

    public static bool IsAlwaysFalseAlt()
    {
        return false;
    }

    /// <summary>
    /// Unlike OnPointerDown, this sets IsPointerDown true, so both down-gated and tap-gated hit
    /// tests respond at once.
    /// </summary>
    public void OnPointerPressedAlt(int x, int y)
    {
        IsPointerReleased = false;
        IsPointerActive = true;
        IsPointerDown = true;
        IsTapPending = true;
        PressX = x;
        PressY = y;
        DragStartX = x;
        DragStartY = y;
        PointerX = x;
        PointerY = y;
    }

    public static sbyte[] ReadResourceBytes(string name)
    {
        return RmsStorage.LoadRmsBytes(name);
    }

    public static void OpenPageAndHideMenu(string text)
    {
        MenuPopup.Current = null;
        OpenPageWithoutBack(text);
        IsMessagePending = true;
    }

    public static int RandomOffset(int min, int max)
    {
        return min + RandomSource.RandomBelow5(max - min);
    }

    /// <summary>
    /// The left button sends 8885, which exits through GameBootstrap, and the right sends 8882,
    /// which only closes the dialog.
    /// </summary>
    public static void ShowNewGameDialog()
    {
        ShowConfirmDialog(Strings.GHCGNDHGCEH(), new MenuButton(Strings.ECNHHMKNMGP(), Instance, 8885, null), new MenuButton(Strings.GOELHOLLALC(), Instance, 8882, null));
    }

    /// <summary>
    /// Leaves the down, active and released flags set with no pending tap, and zeroes
    /// AnimationTimer's ping time when it exists.
    /// </summary>
    public static void ResetTimerFlags()
    {
        IsTapPending = false;
        IsPointerDown = true;
        IsPointerActive = true;
        IsPointerReleased = true;
        if (AnimationTimer != null)
        {
            AnimationTimer.LastPingTime = 0L;
        }
    }

    public static Texture2 LoadBannerImage(string path)
    {
        path = PlatformInfo.ResourcePrefix + "20000\n" + UiDrawer.ScaleFactor.ToString() + path;
        path = StripLastTag(path);
        Texture2 image = null;
        try
        {
            image = Texture2.CreateImage(path);
        }
        catch (Exception)
        {
            LifecycleHooks.OnDecode("/eff/waterBum.png" + path);
        }
        return image;
    }

    public static void ShowBannerInfoDialog(string text, int leftCommand, object leftParam, int rightCommand, object rightParam)
    {
        MenuPopup.Current = null;
        MessageBox.ShowTextCompact(text, new MenuButton(Strings.ECNHHMKNMGP(), Instance, leftCommand, leftParam), new MenuButton(string.Empty, Instance, leftCommand, leftParam), new MenuButton(Strings.GOELHOLLALC(), Instance, rightCommand, rightParam));
        ActiveDisplay = MessageBox;
        if (MenuStack.IsActive)
        {
            MenuStack.IsActive = true;
        }
        AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 416f);
    }

    /// <summary>
    /// Marks all 14 slots as pressed for the current frame and clears IsPointerReleased, as the
    /// clear methods do.
    /// </summary>
    public static void SetAllKeysPressed()
    {
        for (int i = 0; i < KeyPressed.Length; i++)
        {
            KeyPressed[i] = true;
        }
        IsPointerReleased = false;
    }
}
