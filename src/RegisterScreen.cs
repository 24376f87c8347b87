/*
 * Shows and runs a nine-field registration form for name, birth day, month and year, address, ID
 * number, issue date, issue place and contact. The constructor builds each TextInput and the
 * confirm and exit buttons, and DrawScreen re-lays out the fields on every frame it draws them.
 * HandleButtonInput and OnKeyUp share focusIndex and the fields' IsFocused flags: the first moves
 * focus by keys or taps through ApplyFocus, and the second sends typed keys to the focused field.
 * Notify and the other Handle...Action methods check that no field is empty, then open a page and
 * send all nine values through SendNineStrings, or stop the client and return to the splash view.
 */
using System;
using UnityEngine;

/// <summary>
/// MiddleButton, LeftButton and RightButton are assigned here but declared in GameScreen2 or above
/// it. The constructor passes this screen to its buttons as the notifier, with action numbers 1 and
/// 2.
/// </summary>
public class RegisterScreen : GameScreen2, IStateNotifier
{
    /// <summary>
    /// The nine inputs are created in the constructor. Their focus indices in ApplyFocus are Name
    /// 0, Day 1, Month 2, Year 3, Address 4, IdNumber 5, IssueDate 6, IssuePlace 7 and Contact 8,
    /// so Contact is last in key order even though DrawScreen places it at the top of the panel.
    /// </summary>
    public TextInput NameInput;
    public TextInput DayInput;
    public TextInput MonthInput;
    public TextInput YearInput;
    public TextInput AddressInput;
    public TextInput IdNumberInput;
    public TextInput IssueDateInput;
    public TextInput IssuePlaceInput;
    public TextInput ContactInput;

    /// <summary>
    /// Ranges over 0..8 while HandleButtonInput runs, with wrap-around at both ends. Activate sets
    /// it to -1 in compact layout, and ApplyFocus's default case then leaves every field unfocused.
    /// </summary>
    private int focusIndex;

    /// <summary>
    /// Set once in the constructor: 140 on screens under 200 pixels wide, otherwise 160.
    /// </summary>
    private int listWidth;

    /// <summary>
    /// Current scroll position. The four step methods ease it toward scrollTarget, and the
    /// ResetScrollOffset and ScrollTo...Edge methods jump it to fixed values.
    /// </summary>
    private int scrollOffset;

    /// <summary>
    /// Destination for the easing steps, fixed in the constructor from half the screen height.
    /// </summary>
    private int scrollTarget;

    public bool IsReady;

    /// <summary>
    /// Decides in OnUpdate which button pair fills the middle and left slots, and picks the box
    /// height in the constructor.
    /// </summary>
    public bool IsCompactLayout;

    /// <summary>
    /// Exit button, created with action 2 and the label "Thoát".
    /// </summary>
    private MenuButton exitButton;

    /// <summary>
    /// The compact button pair is never assigned in this class. OnUpdate copies whatever these hold
    /// into the button slots when IsCompactLayout is true.
    /// </summary>
    private MenuButton compactMiddleButton;

    private MenuButton compactLeftButton;

    public string PrimaryLabel;

    public string SecondaryLabel;

    public static bool IsDebugMode;

    public static bool IsLocked;

    public static bool IsSoundOn;

    public static bool IsTrialActive;

    public static bool IsNetworkReady;

    /// <summary>
    /// Drawn after "Máy chủ: " (server) under the date row, only on screens narrower than 176
    /// pixels.
    /// </summary>
    public static string ServerName;

    /// <summary>
    /// Drawn centred above the form only when the screen is taller than 160 pixels and this is
    /// non-null.
    /// </summary>
    public static Texture2 BackgroundImage;

    public int ItemOffsetX;

    public int ItemOffsetY;

    /// <summary>
    /// Set in the constructor from NameInput.PosY or panelY, minus 30.
    /// </summary>
    public int ScrollBase;

    public int ContentWidth;

    public int ContentHeight;

    public int LabelWidth;

    public int LabelHeight;

    public static bool IsSoundDisabled;

    public static short ServerPort;

    public static long LastSyncTicks;

    public static long StartTicks;

    /// <summary>
    /// Vertical content start from the constructor: half height minus GameScreen2.FrameCount minus
    /// 5, or 20 on screens 160 pixels tall or less, then increased by 35.
    /// </summary>
    private int contentTop;

    private MenuButton confirmButton;

    /// <summary>
    /// panelX and panelY are written by the constructor and again by DrawScreen whenever it draws
    /// the form, so the constructor values only last until the first such frame.
    /// </summary>
    private int panelX;

    private int panelY;

    /// <summary>
    /// The box rectangle is computed in the constructor. The methods shown here do not read it.
    /// </summary>
    private int boxX;

    private int boxY;

    private int boxWidth;

    private int boxHeight;

    /// <summary>
    /// Set to true by the connect, login and save handlers when they start a connection. Nothing
    /// here resets it.
    /// </summary>
    public bool IsConnecting;

    public bool IsFocused;

    public static bool IsLoggedIn;

    /// <summary>
    /// Follows Notify's pattern for actions 0 and 4. Action 0 checks the fields, opens the page
    /// with OpenPageInternal and sends the nine values. Action 4 calls ResetReceiveAndDispatch on
    /// GetInstance4 and shows the splash view. Other action numbers do nothing.
    /// </summary>
    public void HandleFireShopAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                // The || chain stops at the first empty field. Any one empty field shows the
                // message and returns before anything is sent.
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetText().Equals(string.Empty) || this.AddressInput.GetTextValue().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("cmd do fire shop");
                    return;
                }
                // The page opens before the values are sent, so it is on screen while the request
                // is in flight.
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetTextValue(), this.AddressInput.GetTextValue(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            // Leaves the form without sending anything.
            case 4:
                GameClient2.GetInstance4().ResetReceiveAndDispatch();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// The IStateNotifier entry point. Action 1 matches the confirm button and action 2 matches the
    /// exit button that the constructor creates; other actions are ignored.
    /// </summary>
    public void Notify(int action, object tag)
    {
        switch (action)
        {
            case 1:
                // Every field is read through GetTextValue, both here and in the send below, so
                // the check covers the same values that are sent.
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetTextValue().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    // Shows "Please fill in all information" and returns, so no page opens and
                    // nothing is sent.
                    GameMain.ShowConfirmMessage("Vui lòng điền đầy đủ thông tin");
                    return;
                }
                // OpenPageWithBack is called before sending, so the page is already open when the
                // nine strings go out.
                GameMain.OpenPageWithBack(Strings.HHLLOCGFBDH());
                // Argument order is Day, Month, Year, Address, IdNumber, IssueDate, IssuePlace,
                // Contact, Name. This differs from both the focus order and the drawing order, so
                // changes here must keep the receiver's field order.
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetTextValue(), this.AddressInput.GetTextValue(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            // Calls AbortPendingReceive on GetCurrentSession's result before the splash view is
            // activated.
            case 2:
                GameClient2.GetCurrentSession().AbortPendingReceive();
                GameMain.SplashView.Activate();
                break;
        }
    }

    protected void ResetLayout()
    {
    }

    /// <summary>
    /// Same pattern on actions 1 and 2. Here the check and the send mix GetText and GetTextValue
    /// per field, and the client call on action 2 goes through GetInstance2.
    /// </summary>
    public void HandleIndexOfMeAction(int action, object tag)
    {
        switch (action)
        {
            case 1:
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetText().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("indexOfme= ");
                    return;
                }
                GameMain.OpenPageWithBack(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetText());
                break;

            case 2:
                GameClient2.GetInstance2().AbortPendingReceive();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Same pattern on actions 0 and 2. The page opens through OpenPageInternal, and action 2 calls
    /// Shutdown on GetDefaultInstance.
    /// </summary>
    public void HandleQwertyAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetText().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("qwerty");
                    return;
                }
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetText(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetText(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            case 2:
                GameClient2.GetDefaultInstance().Shutdown();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Puts scrollOffset at -50. In the constructor this runs after scrollTarget is set, so the
    /// easing starts from -50.
    /// </summary>
    public void ResetScrollOffset()
    {
        this.scrollOffset = -50;
    }

    public void OnShown()
    {
    }

    /// <summary>
    /// Stores the value under the record name " +" through SaveRmsInt.
    /// </summary>
    protected void AppendDelta(int value)
    {
        RmsStorage.SaveRmsInt(" +", value);
    }

    public void OnHidden()
    {
    }

    public void OnEnter()
    {
    }

    public void OnLeave()
    {
    }

    protected void OnTextChanged(string text)
    {
    }

    protected void OnTextEntered(string text)
    {
    }

    /// <summary>
    /// Halves the remaining gap on each call. With target 60 and offset -50, the gap of 110 gives
    /// 55, so the offset becomes 5, then 32, and so on. The arithmetic shift rounds down: a gap of
    /// +1 becomes 0 and the offset stays one below the target, while a gap of -1 stays -1 and
    /// closes.
    /// </summary>
    public void SmoothScroll()
    {
        if (this.scrollTarget != this.scrollOffset)
        {
            // The shift binds looser than the subtraction, so this is (scrollTarget -
            // scrollOffset) >> 1.
            this.scrollOffset += this.scrollTarget - this.scrollOffset >> 1;
        }
    }

    /// <summary>
    /// Unfocuses all nine inputs. ApplyFocus relies on this so that at most one field is focused
    /// after it runs.
    /// </summary>
    private void ClearFocus()
    {
        this.NameInput.IsFocused = false;
        this.DayInput.IsFocused = false;
        this.MonthInput.IsFocused = false;
        this.YearInput.IsFocused = false;
        this.AddressInput.IsFocused = false;
        this.IdNumberInput.IsFocused = false;
        this.IssueDateInput.IsFocused = false;
        this.IssuePlaceInput.IsFocused = false;
        this.ContactInput.IsFocused = false;
    }

    /// <summary>
    /// Clears every flag, then focuses only the field that matches focusIndex. An index outside
    /// 0..8 leaves no field focused.
    /// </summary>
    private void ApplyFocus()
    {
        this.ClearFocus();
        switch (this.focusIndex)
        {
            case 0:
                this.NameInput.IsFocused = true;
                return;

            case 1:
                this.DayInput.IsFocused = true;
                return;

            case 2:
                this.MonthInput.IsFocused = true;
                return;

            case 3:
                this.YearInput.IsFocused = true;
                return;

            case 4:
                this.AddressInput.IsFocused = true;
                return;

            case 5:
                this.IdNumberInput.IsFocused = true;
                return;

            case 6:
                this.IssueDateInput.IsFocused = true;
                return;

            case 7:
                this.IssuePlaceInput.IsFocused = true;
                return;

            case 8:
                this.ContactInput.IsFocused = true;
                return;

            // Reached for -1, which Activate sets in compact layout.
            default:
                return;
        }
    }

    /// <summary>
    /// Jumps the offset to -6. The easing methods pull it back toward scrollTarget only when one of
    /// them is called.
    /// </summary>
    public void ScrollToTopEdge()
    {
        this.scrollOffset = -6;
    }

    /// <summary>
    /// Starts a connection only when GameClient2.IsConnected2 is false, and marks IsConnecting
    /// first.
    /// </summary>
    public void HandleConnectClick()
    {
        if (!GameClient2.IsConnected2)
        {
            this.IsConnecting = true;
            SessionState.Connect();
        }
        // Runs whether or not a connection was just started, so the page does not wait for the
        // connection.
        GameMain.OpenPageWithBack(Strings.HHLLOCGFBDH());
    }

    /// <summary>
    /// Jumps the offset to 54, with the same easing behaviour as ScrollToTopEdge.
    /// </summary>
    public void ScrollToBottomEdge()
    {
        this.scrollOffset = 54;
    }

    /// <summary>
    /// Same pattern on actions 0 and 8. Action 0 opens the page through OpenUrlPage.
    /// </summary>
    public void HandleVersionCheckAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetTextValue().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("14.0.1000.360.-1.50.3");
                    return;
                }
                // The page opens before the send, as in the other handlers.
                GameMain.OpenUrlPage(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetText(), this.IssueDateInput.GetText(), this.IssuePlaceInput.GetText(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            case 8:
                // Calls FlushPendingPackets on GetInstance3, rather than a receive reset, before
                // leaving to the splash view.
                GameClient2.GetInstance3().FlushPendingPackets();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Stores the value through SaveRmsInt under the record name given here.
    /// </summary>
    protected void AppendCountText(int value)
    {
        RmsStorage.SaveRmsInt("", value);
    }

    protected void OnRefresh()
    {
    }

    /// <summary>
    /// Draws the scene background first. If a MenuPopup is current or pending, it returns before
    /// the form, the version box, the age notice and base.DrawScreen. Otherwise it draws the form
    /// only when GameMain.ActiveDisplay is null, and always draws the version box, the notice and
    /// the base screen after that.
    /// </summary>
    public override void DrawScreen(UiDrawer g)
    {
        BackgroundScene.DrawFrame(g);
        // Reads NameInput.PosY before this frame's layout reassigns it, so the image follows the
        // previous frame's position (the constructor's on the first frame). It moves down 5 pixels
        // on screens 220 pixels tall or less.
        int imageY = this.NameInput.PosY - 50;
        if (GameMain.ScreenHeight <= 220)
        {
            imageY += 5;
        }
        // Field positions are not updated on frames that return here, so pointer hit tests in
        // HandleButtonInput use the last drawn layout.
        if (MenuPopup.Current != null || MenuPopup.Pending != null)
        {
            return;
        }
        // Only this branch positions the fields, so the layout can change on any frame when this
        // branch runs.
        if (GameMain.ActiveDisplay == null)
        {
            this.panelX = 5;
            int panelHeight = 233;
            // Centres the 240-pixel panel on screens narrower than 260 pixels. For example, a
            // width of 250 gives (250 - 240) / 2 = 5, which is the same as the default.
            if (GameMain.ScreenWidth < 260)
            {
                this.panelX = (GameMain.ScreenWidth - 240) / 2;
            }
            // Centres the 233-pixel-tall panel vertically. For example, a height of 320 gives (320
            // - 233) / 2 = 43.
            this.panelY = (GameMain.ScreenHeight - panelHeight) / 2;
            GameScreen2.DrawPopupFrame(g, this.panelX, this.panelY, 240, panelHeight);
            // Height and null are checked on each frame that draws the form, so the image can be
            // set or cleared at any time.
            if (GameMain.ScreenHeight > 160 && BackgroundImage != null)
            {
                g.DrawSpriteWithFlags(RegisterScreen.BackgroundImage, GameMain.HalfWidth, imageY, 3, false);
            }
            // Contact sits at panelY + 15, and each row below it is 30 pixels lower. With panelY
            // 43, the rows are Contact 58, Name 88, date row 118, Address 148, IdNumber 178,
            // IssueDate 208 and IssuePlace 238.
            this.ContactInput.PosX = this.panelX + 10;
            this.ContactInput.PosY = this.panelY + 15;
            this.NameInput.PosX = this.ContactInput.PosX;
            this.NameInput.PosY = this.ContactInput.PosY + 30;
            this.DayInput.PosX = this.panelX + 10;
            this.DayInput.PosY = this.NameInput.PosY + 30;
            // Day, Month and Year share one row, 75 pixels apart. Each is 70 pixels wide, which
            // leaves a 5-pixel gap between them.
            this.MonthInput.PosX = this.DayInput.PosX + 75;
            this.MonthInput.PosY = this.DayInput.PosY;
            this.YearInput.PosX = this.MonthInput.PosX + 75;
            this.YearInput.PosY = this.MonthInput.PosY;
            this.AddressInput.PosX = this.NameInput.PosX;
            this.AddressInput.PosY = this.DayInput.PosY + 30;
            this.IdNumberInput.PosX = this.NameInput.PosX;
            this.IdNumberInput.PosY = this.AddressInput.PosY + 30;
            this.IssueDateInput.PosX = this.NameInput.PosX;
            this.IssueDateInput.PosY = this.IdNumberInput.PosY + 30;
            this.IssuePlaceInput.PosX = this.NameInput.PosX;
            this.IssuePlaceInput.PosY = this.IssueDateInput.PosY + 30;
            this.NameInput.DrawFieldWithTitle(g);
            this.DayInput.DrawFieldWithTitle(g);
            this.MonthInput.DrawFieldWithTitle(g);
            this.YearInput.DrawFieldWithTitle(g);
            this.AddressInput.DrawFieldWithTitle(g);
            this.IdNumberInput.DrawFieldWithTitle(g);
            this.IssueDateInput.DrawFieldWithTitle(g);
            this.IssuePlaceInput.DrawFieldWithTitle(g);
            this.ContactInput.DrawFieldWithTitle(g);
            // Only screens under 176 pixels wide get the text labels, placed 35 pixels left of the
            // Name and Day fields, plus the server line.
            if (GameMain.ScreenWidth < 176)
            {
                TextStyle.PaletteStyle6.DrawText(g, Strings.CDBLHCMEACD() + ":", this.NameInput.PosX - 35, this.NameInput.PosY + 7, 0);
                TextStyle.PaletteStyle6.DrawText(g, Strings.HMCOLEOHKPD() + ":", this.DayInput.PosX - 35, this.DayInput.PosY + 7, 0);
                // Alignment 2 at half the screen width, 32 pixels below the top of the date row.
                TextStyle.PaletteStyle6.DrawText(g, "Máy chủ: " + RegisterScreen.ServerName, GameMain.ScreenWidth / 2, this.DayInput.PosY + 32, 2);
            }
        }
        // The resource version is drawn in every case that gets past the popup check, including
        // when ActiveDisplay is set.
        string text = GameBootstrap.ResourceVersion;
        g.SetTintOpaque(8567981);
        // A 36x11 box whose left edge is 40 pixels from the right. Its centre, ScreenWidth - 40 +
        // 18, is the ScreenWidth - 22 used for the text below.
        g.DrawFilledRect(GameMain.ScreenWidth - 40, 4, 36, 11, false);
        // Alignment uses TextStyle.StyleSlotTwo at the box's centre x.
        TextStyle.PaletteStyle14.DrawText(g, text, GameMain.ScreenWidth - 22, 4, TextStyle.StyleSlotTwo);
        GameMain.PaintBackground(g);
        if (GameMain.ScreenWidth > 250)
        {
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, "Dưới 18 tuổi", 260, 10, 0, TextStyle.PaletteStyle5);
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, "chỉ có thể chơi", 260, 25, 0, TextStyle.PaletteStyle5);
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, "180 phút 1 ngày", 260, 40, 0, TextStyle.PaletteStyle5);
        }
        else
        {
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, "Dưới 18 tuổi chỉ có thể chơi", GameMain.ScreenWidth / 2, 5, 2, TextStyle.PaletteStyle5);
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, "180 phút 1 ngày", GameMain.ScreenWidth / 2, 15, 2, TextStyle.PaletteStyle5);
        }
        // The base screen draws last, on top of the form and the notices.
        base.DrawScreen(g);
    }

    protected void OnCaptionChanged(string text)
    {
    }

    /// <summary>
    /// When true, HandleButtonInput returns at once, skipping focus moves, pointer taps and the
    /// base input handling.
    /// </summary>
    public static bool IsPaused = false;

    public static bool IsMuted = false;

    public string ErrorText = string.Empty;

    public static int[] TabOrder = new int[]
    {
        0,
        8,
        2,
        6,
        9
    };

    protected void OnDeactivated()
    {
    }

    public void OnClosed()
    {
    }

    /// <summary>
    /// Same pattern on actions 1 and 7. The send takes Day, Month and Year through GetText, and
    /// action 7 calls ResetReceiveAndDispatch on GetInstance3.
    /// </summary>
    public void HandleChatAction(int action, object tag)
    {
        switch (action)
        {
            case 1:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetText().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetText().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("Chat");
                    return;
                }
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetText(), this.MonthInput.GetText(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetText(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetText());
                break;

            case 7:
                GameClient2.GetInstance3().ResetReceiveAndDispatch();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Runs UpdateFocusedTimers on all nine inputs every update, then picks the middle and left
    /// buttons.
    /// </summary>
    public override void OnUpdate()
    {
        this.NameInput.UpdateFocusedTimers();
        this.DayInput.UpdateFocusedTimers();
        this.MonthInput.UpdateFocusedTimers();
        this.YearInput.UpdateFocusedTimers();
        this.AddressInput.UpdateFocusedTimers();
        this.IdNumberInput.UpdateFocusedTimers();
        this.IssuePlaceInput.UpdateFocusedTimers();
        this.ContactInput.UpdateFocusedTimers();
        this.IssueDateInput.UpdateFocusedTimers();
        // Both branches of GameMain.IsCompactLayout make the same choice, so the result depends
        // only on this screen's IsCompactLayout. True selects the compact pair; false selects
        // confirm and exit.
        if (GameMain.IsCompactLayout)
        {
            if (this.IsCompactLayout)
            {
                this.MiddleButton = this.compactMiddleButton;
                this.LeftButton = this.compactLeftButton;
                return;
            }
            else
            {
                this.MiddleButton = this.confirmButton;
                this.LeftButton = this.exitButton;
                return;
            }
        }
        else
        {
            if (this.IsCompactLayout)
            {
                this.MiddleButton = this.compactMiddleButton;
                this.LeftButton = this.compactLeftButton;
                return;
            }
            else
            {
                this.MiddleButton = this.confirmButton;
                this.LeftButton = this.exitButton;
                return;
            }
        }
    }

    protected void OnPrepared()
    {
    }

    protected void OnRestored()
    {
    }

    /// <summary>
    /// Handles input in this order: pause check, right-button choice, key focus moves, pointer
    /// focus, then the base handler.
    /// </summary>
    public override void HandleButtonInput()
    {
        // The early return also skips base.HandleButtonInput.
        if (RegisterScreen.IsPaused)
        {
            return;
        }
        // Outside compact layout, the right button becomes the MainOverlay of the first focused
        // field in this fixed order. If no field is focused, RightButton keeps its previous value.
        if (!GameMain.IsCompactLayout)
        {
            if (this.NameInput.IsFocused)
            {
                RightButton = this.NameInput.MainOverlay;
            }
            else if (this.DayInput.IsFocused)
            {
                RightButton = this.DayInput.MainOverlay;
            }
            else if (this.MonthInput.IsFocused)
            {
                RightButton = this.MonthInput.MainOverlay;
            }
            else if (this.YearInput.IsFocused)
            {
                RightButton = this.YearInput.MainOverlay;
            }
            else if (this.AddressInput.IsFocused)
            {
                RightButton = this.AddressInput.MainOverlay;
            }
            else if (this.IdNumberInput.IsFocused)
            {
                RightButton = this.IdNumberInput.MainOverlay;
            }
            else if (this.IssueDateInput.IsFocused)
            {
                RightButton = this.IssueDateInput.MainOverlay;
            }
            else if (this.IssuePlaceInput.IsFocused)
            {
                RightButton = this.IssuePlaceInput.MainOverlay;
            }
            else if (this.ContactInput.IsFocused)
            {
                RightButton = this.ContactInput.MainOverlay;
            }
        }

        // Key slot 2 steps focusIndex back and slot 8 steps it forward. With both pressed, only
        // slot 2 is handled because of the else.
        if (GameMain.KeyPressed[2])
        {
            this.focusIndex--;
            if (this.focusIndex < 0)
            {
                // Wrap-around. Going back from 0 gives 8 (Contact), and forward from 8 gives 0.
                // From the compact-layout -1, going back gives -2 and so wraps to 8, and going
                // forward gives 0.
                this.focusIndex = 8;
            }
            this.ApplyFocus();
        }
        else if (GameMain.KeyPressed[8])
        {
            this.focusIndex++;
            if (this.focusIndex > 8)
            {
                this.focusIndex = 0;
            }
            this.ApplyFocus();
        }
        // Key states are cleared after either focus key, before base.HandleButtonInput runs in
        // this call.
        if (GameMain.KeyPressed[2] || GameMain.KeyPressed[8])
        {
            GameMain.ClearKeyStates();
        }
        // Uses each field's last drawn position and size. The first field whose rectangle contains
        // the pointer takes focus, and a tap outside every field leaves focus unchanged.
        if (GameMain.IsPointerReleased)
        {
            if (GameMain.IsPointerInArea(this.NameInput.PosX, this.NameInput.PosY, this.NameInput.Width, this.NameInput.Height))
            {
                this.focusIndex = 0;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.DayInput.PosX, this.DayInput.PosY, this.DayInput.Width, this.DayInput.Height))
            {
                this.focusIndex = 1;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.MonthInput.PosX, this.MonthInput.PosY, this.MonthInput.Width, this.MonthInput.Height))
            {
                this.focusIndex = 2;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.YearInput.PosX, this.YearInput.PosY, this.YearInput.Width, this.YearInput.Height))
            {
                this.focusIndex = 3;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.AddressInput.PosX, this.AddressInput.PosY, this.AddressInput.Width, this.AddressInput.Height))
            {
                this.focusIndex = 4;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.IdNumberInput.PosX, this.IdNumberInput.PosY, this.IdNumberInput.Width, this.IdNumberInput.Height))
            {
                this.focusIndex = 5;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.IssueDateInput.PosX, this.IssueDateInput.PosY, this.IssueDateInput.Width, this.IssueDateInput.Height))
            {
                this.focusIndex = 6;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.IssuePlaceInput.PosX, this.IssuePlaceInput.PosY, this.IssuePlaceInput.Width, this.IssuePlaceInput.Height))
            {
                this.focusIndex = 7;
                this.ApplyFocus();
            }
            else if (GameMain.IsPointerInArea(this.ContactInput.PosX, this.ContactInput.PosY, this.ContactInput.Width, this.ContactInput.Height))
            {
                this.focusIndex = 8;
                this.ApplyFocus();
            }
        }
        // Runs after the focus changes on every unpaused call.
        base.HandleButtonInput();
    }

    protected void OnPaused()
    {
    }

    protected void OnResumed()
    {
    }

    /// <summary>
    /// Identical to SmoothScroll: one halving step toward scrollTarget per call.
    /// </summary>
    public void ScrollStep()
    {
        if (this.scrollTarget != this.scrollOffset)
        {
            this.scrollOffset += this.scrollTarget - this.scrollOffset >> 1;
        }
    }

    protected void OnDisposing()
    {
    }

    /// <summary>
    /// Same pattern on actions 0 and 4. The page opens through OpenPageWithoutBack, and action 4
    /// calls ResetReceiveState on GetInstance4.
    /// </summary>
    public void HandleDisableSoundAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetText().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("dissound");
                    return;
                }
                GameMain.OpenPageWithoutBack(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetText(), this.NameInput.GetTextValue());
                break;

            case 4:
                GameClient2.GetInstance4().ResetReceiveState();
                GameMain.SplashView.Activate();
                break;
        }
    }

    protected void OnTitleChanged(string text)
    {
    }

    /// <summary>
    /// Same pattern on actions 0 and 7. Action 7 calls Shutdown on GetSharedInstance.
    /// </summary>
    public void HandleDataImageAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetText().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetText().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetText().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("dataImage");
                    return;
                }
                GameMain.OpenPageWithBack(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetText(), this.MonthInput.GetText(), this.YearInput.GetText(), this.AddressInput.GetTextValue(), this.IdNumberInput.GetText(), this.IssueDateInput.GetText(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            case 7:
                GameClient2.GetSharedInstance().Shutdown();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Stores the value under the record name " Money ".
    /// </summary>
    protected void AppendMoneyText(int value)
    {
        RmsStorage.SaveRmsInt(" Money ", value);
    }

    public void OnMenuOpened()
    {
    }

    /// <summary>
    /// Same pattern on actions 0 and 7. The page opens through OpenPageWithoutBack, and action 7
    /// calls AbortPendingReceive on GetInstance2.
    /// </summary>
    public void HandleColonAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetTextValue().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetText().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetText().Equals(string.Empty) || this.NameInput.GetText().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage(": ");
                    return;
                }
                GameMain.OpenPageWithoutBack(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetText(), this.YearInput.GetText(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetText(), this.NameInput.GetText());
                break;

            case 7:
                GameClient2.GetInstance2().AbortPendingReceive();
                GameMain.SplashView.Activate();
                break;
        }
    }

    protected void OnMenuClosed()
    {
    }

    protected void OnMessageShown(string text)
    {
    }

    protected void OnMessageHidden(string text)
    {
    }

    public void OnSceneEnter()
    {
    }

    public void OnSceneExit()
    {
    }

    /// <summary>
    /// Same connect-if-needed step as HandleConnectClick, but it opens the page through
    /// OpenUrlPage.
    /// </summary>
    public void HandleLoginAction()
    {
        if (!GameClient2.IsConnected2)
        {
            this.IsConnecting = true;
            SessionState.Connect();
        }
        GameMain.OpenUrlPage(Strings.HHLLOCGFBDH());
    }

    /// <summary>
    /// A prefill of 1 fills every field with fixed text through ResetWithText; any other value
    /// leaves the fields empty. Field sizes, types and keyboard titles are set here, while
    /// positions are mostly left for DrawScreen.
    /// </summary>
    public RegisterScreen(sbyte prefill)
    {
        // Overwritten to 5 further down, before anything in this constructor reads it.
        this.panelY = 130;
        if (GameMain.ScreenHeight > 200)
        {
            // Screens over 200 pixels tall aim 80 pixels above the vertical centre, and shorter
            // ones aim 65 above.
            this.scrollTarget = GameMain.HalfHeight - 80;
        }
        else
        {
            this.scrollTarget = GameMain.HalfHeight - 65;
        }
        // Runs after scrollTarget is set, so the first easing steps start from -50.
        this.ResetScrollOffset();
        // Screens under 200 pixels wide get 140, others 160.
        this.listWidth = GameMain.ScreenWidth < 200 ? 140 : 160;
        // The 160-pixel check below replaces this value with 20, and 35 is added near the end of
        // the constructor.
        this.contentTop = GameMain.HalfHeight - GameScreen2.FrameCount - 5;
        if (GameMain.ScreenHeight <= 160)
        {
            this.contentTop = 20;
        }
        // Contact is created first, but its index in ApplyFocus is 8.
        this.ContactInput = new TextInput();
        // Contact uses the number field type, as do Day, Month, Year, IdNumber and IssueDate.
        // Name, Address and IssuePlace use the default type.
        this.ContactInput.SetFieldType(TextInput.FieldTypeNumber);
        this.ContactInput.Width = 220;
        this.ContactInput.Height = GameScreen2.FrameCount + 2;
        this.ContactInput.KeyboardTitle = "Số điện thoại/ địa chỉ email";
        // Each field checks prefill on its own, so every field gets its text only when prefill is
        // 1.
        if (prefill == 1)
        {
            this.ContactInput.ResetWithText("01234567890");
        }
        this.NameInput = new TextInput();
        this.NameInput.Width = 220;
        this.NameInput.Height = GameScreen2.FrameCount + 2;
        // Name starts focused, which matches focusIndex 0 set below. Activate later resets focus
        // again.
        this.NameInput.IsFocused = true;
        this.NameInput.KeyboardTitle = "Họ và tên";
        if (prefill == 1)
        {
            this.NameInput.ResetWithText("Nguyễn Văn A");
        }
        // Name's field type is set after its prefill text, unlike the number fields, which set the
        // type first.
        this.NameInput.SetFieldType(TextInput.FieldTypeDefault);
        this.DayInput = new TextInput();
        this.DayInput.SetFieldType(TextInput.FieldTypeNumber);
        this.DayInput.Width = 70;
        this.DayInput.Height = GameScreen2.FrameCount + 2;
        this.DayInput.KeyboardTitle = "Ngày sinh";
        if (prefill == 1)
        {
            this.DayInput.ResetWithText("01");
        }
        this.MonthInput = new TextInput();
        this.MonthInput.SetFieldType(TextInput.FieldTypeNumber);
        this.MonthInput.Width = 70;
        this.MonthInput.Height = GameScreen2.FrameCount + 2;
        this.MonthInput.KeyboardTitle = "Tháng sinh";
        if (prefill == 1)
        {
            this.MonthInput.ResetWithText("01");
        }
        this.YearInput = new TextInput();
        this.YearInput.SetFieldType(TextInput.FieldTypeNumber);
        this.YearInput.Width = 70;
        this.YearInput.Height = GameScreen2.FrameCount + 2;
        this.YearInput.KeyboardTitle = "Năm sinh";
        if (prefill == 1)
        {
            this.YearInput.ResetWithText("1990");
        }
        this.AddressInput = new TextInput();
        this.AddressInput.SetFieldType(TextInput.FieldTypeDefault);
        this.AddressInput.Width = 220;
        this.AddressInput.Height = GameScreen2.FrameCount + 2;
        this.AddressInput.KeyboardTitle = "Địa chỉ đăng ký thường trú";
        if (prefill == 1)
        {
            this.AddressInput.ResetWithText("123 đường số 1, Quận 1, TP.HCM");
        }
        this.IdNumberInput = new TextInput();
        this.IdNumberInput.SetFieldType(TextInput.FieldTypeNumber);
        this.IdNumberInput.Width = 220;
        this.IdNumberInput.Height = GameScreen2.FrameCount + 2;
        this.IdNumberInput.KeyboardTitle = "Số Chứng minh nhân dân hoặc số hộ chiếu";
        if (prefill == 1)
        {
            this.IdNumberInput.ResetWithText("123456789");
        }
        this.IssueDateInput = new TextInput();
        this.IssueDateInput.SetFieldType(TextInput.FieldTypeNumber);
        this.IssueDateInput.Width = 220;
        this.IssueDateInput.Height = GameScreen2.FrameCount + 2;
        this.IssueDateInput.KeyboardTitle = "Ngày cấp";
        if (prefill == 1)
        {
            this.IssueDateInput.ResetWithText("01/01/2005");
        }
        this.IssuePlaceInput = new TextInput();
        this.IssuePlaceInput.SetFieldType(TextInput.FieldTypeDefault);
        this.IssuePlaceInput.Width = 220;
        this.IssuePlaceInput.Height = GameScreen2.FrameCount + 2;
        this.IssuePlaceInput.KeyboardTitle = "Nơi cấp";
        if (prefill == 1)
        {
            this.IssuePlaceInput.ResetWithText("TP.HCM");
        }
        // Adds 35 to whichever value contentTop got above, for example 20 + 35 = 55 on short
        // screens.
        this.contentTop += 35;
        this.IsReady = true;
        this.focusIndex = 0;
        this.boxWidth = 170;
        // Reads IsCompactLayout before this constructor assigns it.
        this.boxHeight = !this.IsCompactLayout ? 100 : 110;
        this.boxX = GameMain.HalfWidth - this.boxWidth / 2;
        // Reads NameInput.PosY before it is assigned further down.
        this.boxY = this.NameInput.PosY - 15;
        int columns = 4;
        // Four columns give 4 * 32 + 23 + 33 = 184. If that does not fit the screen width, three
        // columns give 152.
        int rowWidth = columns * 32 + 23 + 33;
        // Only one column is removed, so screens 152 pixels wide or less keep a row of 152.
        if (rowWidth >= GameMain.ScreenWidth)
        {
            columns--;
            rowWidth = columns * 32 + 23 + 33;
        }
        // Centres the row. For example, a width of 240 gives 120 - 92 = 28.
        this.panelX = GameMain.ScreenWidth / 2 - rowWidth / 2;
        this.panelY = 5;
        // Narrow screens use NameInput.PosY - 30, read before Name is positioned. Wider screens
        // use 5 - 30 = -25.
        this.ScrollBase = GameMain.ScreenWidth < 200 ? this.NameInput.PosY - 30 : this.panelY - 30;
        // These positions hold only until DrawScreen first lays out the form.
        this.NameInput.PosX = this.panelX + 10;
        this.NameInput.PosY = this.panelY + 20;
        // Action 1, the confirm button, is the case Notify treats as submit. Its label comes from
        // Strings.
        this.confirmButton = new MenuButton(Strings.NPIAMKCFPBG(), this, 1, null);
        this.confirmButton.PosX = 260;
        this.confirmButton.PosY = GameMain.ScreenHeight - 60;
        this.exitButton = new MenuButton("Thoát", this, 2, null);
        this.exitButton.PosX = 260;
        this.exitButton.PosY = GameMain.ScreenHeight - 30;
        // Screens under 250 pixels wide put both buttons on one row 25 pixels from the bottom. For
        // example, a width of 240 places them at x 40 and 130.
        if (GameMain.ScreenWidth < 250)
        {
            this.confirmButton.PosX = GameMain.ScreenWidth / 2 - 80;
            this.exitButton.PosX = GameMain.ScreenWidth / 2 + 10;
            this.exitButton.PosY = this.confirmButton.PosY = GameMain.ScreenHeight - 25;
        }
        // Starts with the non-compact pair, which OnUpdate may replace.
        this.MiddleButton = this.confirmButton;
        this.LeftButton = this.exitButton;
    }

    protected void OnTextCleared()
    {
    }

    /// <summary>
    /// Returns PeekFirstByte of the record named by this string.
    /// </summary>
    protected int MeasureText()
    {
        return RmsStorage.PeekFirstByte("TOO LONG FOR CREATE EMPTY IMAGE");
    }

    /// <summary>
    /// Writes the record "indServer", which ReadServerIndex reads back.
    /// </summary>
    protected void AppendServerText(int value)
    {
        RmsStorage.SaveRmsInt("indServer", value);
    }

    protected void AppendEmptyText(int value)
    {
        RmsStorage.SaveRmsInt("", value);
    }

    protected void OnStatusChanged(string text)
    {
    }

    /// <summary>
    /// Returns ReadFirstByte of the record named "|".
    /// </summary>
    protected int MeasureSeparatorWidth()
    {
        return RmsStorage.ReadFirstByte("|");
    }

    public void OnFocusLost()
    {
    }

    /// <summary>
    /// Same connect-if-needed step as HandleConnectClick, followed by OpenPageWithBack.
    /// </summary>
    public void HandleSaveAction()
    {
        if (!GameClient2.IsConnected2)
        {
            this.IsConnecting = true;
            SessionState.Connect();
        }
        GameMain.OpenPageWithBack(Strings.HHLLOCGFBDH());
    }

    /// <summary>
    /// Same pattern on actions 0 and 4. The page opens through OpenUrlPage, and action 4 calls
    /// ResetReceiveAndDispatch on GetSharedInstance.
    /// </summary>
    public void HandleStringAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("string = ");
                    return;
                }
                GameMain.OpenUrlPage(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetText(), this.MonthInput.GetText(), this.YearInput.GetTextValue(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetText(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            case 4:
                GameClient2.GetSharedInstance().ResetReceiveAndDispatch();
                GameMain.SplashView.Activate();
                break;
        }
    }

    protected void OnLoadCompleted()
    {
    }

    /// <summary>
    /// Same pattern on actions 0 and 6. Action 6 calls Shutdown on GetSharedInstance.
    /// </summary>
    public void HandleLeftImageAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetTextValue().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("/gui2/btn0left.png");
                    return;
                }
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetText(), this.MonthInput.GetText(), this.YearInput.GetTextValue(), this.AddressInput.GetTextValue(), this.IdNumberInput.GetText(), this.IssueDateInput.GetTextValue(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetTextValue(), this.NameInput.GetTextValue());
                break;

            case 6:
                GameClient2.GetSharedInstance().Shutdown();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Resets focus each time the screen is activated. Controller.GetShared().RefreshState runs
    /// before base.Activate.
    /// </summary>
    public override void Activate()
    {
        if (GameMain.IsCompactLayout)
        {
            // ApplyFocus is not called here, so any field that was already focused stays focused
            // even though the index is -1.
            this.focusIndex = -1;
        }
        else
        {
            this.focusIndex = 0;
            this.ApplyFocus();
        }
        // Runs on both layout paths, after focus is set.
        Controller.GetShared().RefreshState();
        base.Activate();
    }

    public void OnGainedFocus()
    {
    }

    public void OnWindowResized()
    {
    }

    /// <summary>
    /// Sends the key to the first focused field. The order checks IssuePlace, Contact and IssueDate
    /// last, which differs from ApplyFocus's order but matters only if more than one field is
    /// focused. With no focused field, only the base handler sees the key.
    /// </summary>
    public override void OnKeyUp(int keyCode)
    {
        if (this.NameInput.IsFocused)
        {
            this.NameInput.ProcessCharKey(keyCode);
        }
        else if (this.DayInput.IsFocused)
        {
            this.DayInput.ProcessCharKey(keyCode);
        }
        else if (this.MonthInput.IsFocused)
        {
            this.MonthInput.ProcessCharKey(keyCode);
        }
        else if (this.YearInput.IsFocused)
        {
            this.YearInput.ProcessCharKey(keyCode);
        }
        else if (this.AddressInput.IsFocused)
        {
            this.AddressInput.ProcessCharKey(keyCode);
        }
        else if (this.IdNumberInput.IsFocused)
        {
            this.IdNumberInput.ProcessCharKey(keyCode);
        }
        else if (this.IssuePlaceInput.IsFocused)
        {
            this.IssuePlaceInput.ProcessCharKey(keyCode);
        }
        else if (this.ContactInput.IsFocused)
        {
            this.ContactInput.ProcessCharKey(keyCode);
        }
        else if (this.IssueDateInput.IsFocused)
        {
            this.IssueDateInput.ProcessCharKey(keyCode);
        }
        // The base handler receives every key, whether or not a field consumed it.
        base.OnKeyUp(keyCode);
    }

    /// <summary>
    /// Identical to SmoothScroll.
    /// </summary>
    public void SmoothScrollTick()
    {
        if (this.scrollTarget != this.scrollOffset)
        {
            this.scrollOffset += this.scrollTarget - this.scrollOffset >> 1;
        }
    }

    /// <summary>
    /// Same pattern on actions 0 and 1. Action 1 calls ResetReceiveAndDispatch on GetInstance4.
    /// </summary>
    public void HandleCount1Action(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetText().Equals(string.Empty) || this.MonthInput.GetTextValue().Equals(string.Empty) || this.YearInput.GetTextValue().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetText().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetTextValue().Equals(string.Empty) || this.ContactInput.GetTextValue().Equals(string.Empty) || this.NameInput.GetTextValue().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("count 1= ");
                    return;
                }
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetText(), this.MonthInput.GetTextValue(), this.YearInput.GetTextValue(), this.AddressInput.GetText(), this.IdNumberInput.GetText(), this.IssueDateInput.GetText(), this.IssuePlaceInput.GetTextValue(), this.ContactInput.GetText(), this.NameInput.GetTextValue());
                break;

            case 1:
                GameClient2.GetInstance4().ResetReceiveAndDispatch();
                GameMain.SplashView.Activate();
                break;
        }
    }

    protected int MeasureProviderWidth()
    {
        return RmsStorage.ReadFirstByte("gui provider= ");
    }

    /// <summary>
    /// Same pattern on actions 0 and 4. Action 4 calls Shutdown on GameClient2.GetInstance.
    /// </summary>
    public void HandleJewelAction(int action, object tag)
    {
        switch (action)
        {
            case 0:
                if (this.DayInput.GetTextValue().Equals(string.Empty) || this.MonthInput.GetText().Equals(string.Empty) || this.YearInput.GetText().Equals(string.Empty) || this.AddressInput.GetText().Equals(string.Empty) || this.IdNumberInput.GetTextValue().Equals(string.Empty) || this.IssueDateInput.GetTextValue().Equals(string.Empty) || this.IssuePlaceInput.GetText().Equals(string.Empty) || this.ContactInput.GetText().Equals(string.Empty) || this.NameInput.GetText().Equals(string.Empty))
                {
                    GameMain.ShowConfirmMessage("Nhập ngọc");
                    return;
                }
                GameMain.OpenPageInternal(Strings.HHLLOCGFBDH());
                GameClient.GetInstance().SendNineStrings(this.DayInput.GetTextValue(), this.MonthInput.GetTextValue(), this.YearInput.GetTextValue(), this.AddressInput.GetText(), this.IdNumberInput.GetTextValue(), this.IssueDateInput.GetText(), this.IssuePlaceInput.GetText(), this.ContactInput.GetText(), this.NameInput.GetText());
                break;

            case 4:
                GameClient2.GetInstance().Shutdown();
                GameMain.SplashView.Activate();
                break;
        }
    }

    /// <summary>
    /// Reads back the record that AppendServerText writes.
    /// </summary>
    protected int ReadServerIndex()
    {
        return RmsStorage.PeekFirstByte("indServer");
    }

    public void OnUnloaded()
    {
    }

    /// <summary>
    /// Identical to SmoothScroll: one halving step per call.
    /// </summary>
    public void ScrollToTarget()
    {
        if (this.scrollTarget != this.scrollOffset)
        {
            this.scrollOffset += this.scrollTarget - this.scrollOffset >> 1;
        }
    }
}
