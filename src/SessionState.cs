/*
 * Drives the login and registration screen: it builds two text inputs and a set of menu buttons,
 * and routes every button and dialog action back through Notify by numeric id. Notify, Login,
 * ConfirmRegister and Register read the field texts, start a connection and send login, register
 * or password-recovery requests through the game client. OnUpdate, HandleButtonInput and
 * DrawScreen run each frame: they tick the reconnect countdown, move focus between the two fields
 * and lay them out inside a centred panel. Focus state is shared through focusIndex,
 * isRegisterMode and IsGuestAccount, and the soft buttons are reassigned every update from those
 * flags.
 */
using System;
public class SessionState : GameScreen2, IStateNotifier
{
	public TextInput UserField;
	
	public TextInput PasswordField;
	
	private int focusIndex;
	
	private int fieldOffset;
	
	private int fieldWidth;
	
	private int lowerTop;
	
	public static Texture2 LogoSprite;
	
	public static Texture2 ShieldSprite;
	
	public int OffsetX;
	
	public int OffsetY;
	
	public int LogoY;
	
	public int OffsetX2;
	
	public int LogoMaxY;
	
	public int AnimFrame;
	
	public int AnimTimer;
	
	public static bool IsLoading;
	
	public bool AllowSkip;
	
	public bool IsScrolling;
	
	public bool IsDragging;
	
	public bool IsSkipped;
	
	public bool AllowFocusNavigation;
	
	public int SettingIndex;
	
	public static Texture2 BackgroundSprite;
	
	public static int AnimStep;
	
	private int panelX;
	
	private int panelY;
	
	public static Texture2 RememberSprite;
	
	public MenuButton RegisterButton;
	
	public MenuButton ReturnButton;
	
	public static SessionState Instance;
	
	private MenuButton loginButton;
	
	private MenuButton menuButton;
	
	private MenuButton nextButton;
	
	private MenuButton guideButton;
	
	private MenuButton aboutButton;
	
	private MenuButton exitButton;
	
	private MenuButton serverButton;
	
	private MenuButton forgotPasswordButton;
	
	public bool IsGuestAccount;
	
	private bool isRegisterMode;
	
	private bool isInitialized;
	
	private int skipOffset;
	
	public static short ReconnectCountdown;
	
	public static long LastTick;
	
	public static long CurrentTick;
	
	public static bool IsDataLoaded;
	
	public static int Stage;
	
	public static int ProgressLevel;
	
	public static bool IFJHBEOOIPM;
	
	public bool IsStandalone;
	
	public bool IsLoggedIn;
	
	/// <summary>
	/// Returns the screen to plain login mode with the caret in the user field; same steps as the
	/// tail of LeaveRegisterMode, but without its guest shortcut.
	/// </summary>
	public void Reset() {
		isRegisterMode = false;
		PasswordField.IsFocused = false;
		UserField.IsFocused = true;
	}
	
	/// <summary>
	/// Every block is a separate if rather than else-if, so one call runs only the block whose id
	/// matches. Several ids are the targets of buttons and dialogs built in this class: 1002 comes
	/// from the Register button, 4000 from the register confirmation, and 10019/10020 from the
	/// logout dialog opened by 3000.
	/// </summary>
	public void Notify(int actionId, Object data)
	{
		if (actionId == 10020) {
			GameMain.ClearActiveDisplay();
		}
			
		if (actionId == 10019) {
			GameMain.ClearActiveDisplay();
			GameClient2.GetCurrentSession().AbortPendingReceive();
			isRegisterMode = false;
			PasswordField.IsFocused = false;
			UserField.IsFocused = true;
			Activate();
		}
		
		//*********************************************
		//Vao tro choi moi
		if (actionId == 2002) {
			Connect();
			GameMain.OpenPageWithBack(Strings.PleaseWait());
			string guestUser = RmsStorage.ReadRmsStringByKey("userAo");
			if (guestUser == null || guestUser.Equals(string.Empty)) {
				GameClient.GetInstance().SendLogin2(string.Empty);
			}
			//tu dong login//dang nhap tu dong
			else {
				GetInstance().IsGuestAccount = true;
				(GameClient.GetInstance()).SendLoginCredentials(guestUser, string.Empty, GameBootstrap.ResourceVersion, 1);
				GameMain.OpenPageWithBack(Strings.PleaseWait());
			}
		}

		if (actionId == 2001) {
			GameMain.ClearActiveDisplay();
		}

		// A login request is ignored unless the client status is 0, the same status that
		// PaintLoginPanel needs before it draws the fields.
		if ((actionId == 1000) && (GameBootstrap.ClientStatus == 0)) {
			Login();
		}
		
		if (actionId == 1002) {
			ConfirmRegister();
		}
		
		// On this screen the user is asked for a phone or email, and the dialog's confirm button
		// comes back as 1004. Anywhere else the keyboard title of the main handler is used
		// directly as the account name.
		if (actionId == 1003) {
			if (GameMain.CurrentScreen == Instance) {
				GameMain.InputDialogBox.ShowConfirmMenu(Strings.PhoneLabel() + "/" + Strings.EmailLabel(), new MenuButton(string.Empty, this, 1004, null), new MenuButton(Strings.Back(), this, 1005, null), TextInput.FieldTypeDefault);
				GameMain.InputDialogBox.Update();
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			} else {
				RequestPassword(GameBootstrap.MainHandler.KeyboardTitle);
			}
		}
		
		// An empty entry leaves the dialog open and sends nothing.
		if (actionId == 1004) {
			string text = GameMain.InputDialogBox.MainItem.GetTextValue();
			if (text.Equals(string.Empty)) {
				return;
			}
			RequestPassword(text);
		}
		
		//Back
		if (actionId == 1005) {
			GameMain.ClearActiveDisplay();
		}
		
		//Tong dai
		if (actionId == 1006) {
			if (!hotline.Equals(string.Empty)) {
				try {
					GameBootstrap.Instance.PlatformRequest("tel:" + hotline);
				}
				catch (Exception e) {
					LifecycleHooks.OnLoad("perform  idAction == 1006: " + e.StackTrace);
				}
			}
			else {
				if (!GameClient2.IsConnected2) {
					GameMain.OpenPageNoHistory(Strings.Connecting());
					Connect();
				}
				else {
					GameMain.OpenPageNoHistory(Strings.PleaseWait());
				}
				GameClient.GetInstance().SendTextMessage(5, null);
			}
		}
		
		if (actionId == 1007) {
			RmsStorage.UnusedHookTwo();
		}
		
		if (actionId == 1008) {
			if (MainMenuScreen.IsOnlineMode) {
				GameMain.SplashView.Activate();
			} else {
				GameMain.SplashView.EnterLoginMode();
			}
		}
		
		// Saves the trimmed field texts under the armyUser and armyPass keys, which the
		// constructor loads back into the fields, and only then leaves for the splash view.
		if (actionId == 2008) {
			RmsStorage.SaveRmsString("armyUser", UserField.GetTextValue().Trim());
			RmsStorage.SaveRmsString("armyPass", PasswordField.GetTextValue().Trim());
			
			if (MainMenuScreen.IsOnlineMode) {
				GameMain.SplashView.Activate();
			} else {
				GameMain.SplashView.EnterLoginMode();
			}
		}
		
		// The change-server entry is offered only when more than one server name is configured.
		if (actionId == 1001) {
			ObjectList menuMain = new ObjectList();
			menuMain.Attach(new MenuButton(Strings.Register(), this, 1002, null));
			menuMain.Attach(new MenuButton(Strings.Keypad(), this, 1007, null));
			if (MainMenuScreen.ServerNames.Length > 1) {
				menuMain.Attach(new MenuButton(Strings.ChangeServer(), this, 1008, null));
			}
			GameMain.MenuStack.OpenList(menuMain, 0);
		}
		
		if (actionId == 1009) {
			IsSkipped = true;
		}
		
		// data must be a string here; RequestPassword passes the account name through this id.
		if (actionId == 1014) {
			String userpass = (string)data;
			if (!GameClient2.IsConnected2) {
				Connect();
			}
			
			GameMain.OpenPageNoHistory(Strings.PleaseWait());
			(GameClient.GetInstance()).SendForgetPassword(userpass);
		}
		
		if (actionId == 1015) {
			GameMain.ShowConfirmMessage(Strings.Info());
		}
		
		// Ids 1016, 1018 and 1019 all move focus to the password field; 1018 also clears its text.
		// The right soft button becomes the password field's overlay, except in compact layout,
		// where it is removed.
		if (actionId == 1016) {
			focusIndex = 1;
			UserField.IsFocused = false;
			PasswordField.IsFocused = true;
			if (!GameMain.IsCompactLayout) {
				RightButton = PasswordField.MainOverlay;
			} else {
				RightButton = null;
			}
			GameMain.ClearActiveDisplay();
		}
		
		if (actionId == 1018) {
			GameMain.ClearActiveDisplay();
			focusIndex = 1;
			PasswordField.ResetWithText(string.Empty);
			UserField.IsFocused = false;
			PasswordField.IsFocused = true;
			if (!GameMain.IsCompactLayout) {
				RightButton = PasswordField.MainOverlay;
			} else {
				RightButton = null;
			}
		}
		
		if (actionId == 1019) {
			GameMain.ClearActiveDisplay();
			focusIndex = 1;
			UserField.IsFocused = false;
			PasswordField.IsFocused = true;
			if (!GameMain.IsCompactLayout) {
				RightButton = PasswordField.MainOverlay;
			} else {
				RightButton = null;
			}
		}
		
		if (actionId == 8882) {
			GameMain.ClearActiveDisplay();
		}
		
		if (actionId == 4000) {
			Register(UserField.GetTextValue());
		}
		
		if (actionId == 10021) {
			LeaveRegisterMode();
		}
		
		if (actionId == 3000) {
			GameMain.ShowConfirmDialog(Strings.LogoutConfirm(), new MenuButton(Strings.Yes(), this, 10019, null), new MenuButton(Strings.No(), this, 10020, null));
		}
		
		// Drops any pending receive before switching to register mode and re-activating, which
		// also puts the fields back at their start positions.
		if (actionId == 3001) {
			GameClient2.GetCurrentSession().AbortPendingReceive();
			EnterRegisterMode();
			Activate();
		}
		
		if (actionId == 3002) {
			MainMenuScreen3.GetInstance().ShowLoginDialog();
		}
		
		if (actionId == 3003) {
			Activate();
			GameClient2.GetCurrentSession().AbortPendingReceive();
		}
	}
	
	/// <summary>
	/// Creates the single screen object on first use and returns that same object afterwards.
	/// Notify and OnUpdate reach the current screen through this call.
	/// </summary>
	public static SessionState GetInstance()
	{
		if (Instance == null)
		{
			Instance = new SessionState();
		}
		return Instance;
	}
	
	/// <summary>
	/// Checks run in order: empty user name, empty password, then a name shorter than 5 characters.
	/// Each failure shows one message and stops. Only when all pass does a confirmation appear
	/// listing both values; Agree sends id 4000, which calls Register.
	/// </summary>
	protected void ConfirmRegister() {
		if (UserField.GetTextValue().Equals(string.Empty)) {
			GameMain.ShowConfirmMessage(Strings.EnterUserName());
			return;
		}
		
		if (PasswordField.GetTextValue().Equals(string.Empty)) {
			GameMain.ShowConfirmMessage(Strings.EnterPassword());
		}
		else if (UserField.GetTextValue().Length < 5) {
			GameMain.ShowConfirmMessage(Strings.UserNameTooShort());
		}
		else {
			GameMain.MessageBox.ShowTextCompact(Strings.RegisterConfirm() + Strings.UserName() + ": " + UserField.GetTextValue() + "\n" + Strings.Password() + ": " + PasswordField.GetTextValue(), new MenuButton(Strings.Agree(), this, 4000, null), null, new MenuButton(Strings.Cancel(), GameMain.Instance, 8882, null));
			GameMain.ActiveDisplay = GameMain.MessageBox;
		}
	}
	
	//Update toa do va trang thai cua text field
	public void ResetFieldPositions() {
		UserField.PosX = 0 - fieldOffset;
		PasswordField.PosX = GameMain.ScreenWidth + fieldOffset;
		UserField.IsFocused = true;
		PasswordField.IsFocused = false;
	}
	
	/// <summary>
	/// For a guest account, leaving register mode means logging in straight away with the stored
	/// guest name.
	/// </summary>
	public void LeaveRegisterMode() {
		if (IsGuestAccount) {
			Login();
			return;
		}
		
		isRegisterMode = false;
		PasswordField.IsFocused = false;
		UserField.IsFocused = true;
	}
	
	/// <summary>
	/// Both texts are lower-cased and trimmed before use. A typed user name always means a normal
	/// account. With the name empty, the stored guest name decides guest mode, and a guest logs in
	/// with that name and a fixed password.
	/// </summary>
	public void Login() {
		GameHelper.LogDebugMessage("user ao= " + RmsStorage.ReadRmsStringByKey("userAo"));
		
		string user = UserField.GetTextValue().ToLower().Trim();
		string pass = PasswordField.GetTextValue().ToLower().Trim();
		
		if (user != null && !user.Equals(string.Empty)) {
			IsGuestAccount = false;
		} else if (RmsStorage.ReadRmsStringByKey("userAo") != null && !RmsStorage.ReadRmsStringByKey("userAo").Equals(string.Empty)) {
			IsGuestAccount = true;
		} else {
			IsGuestAccount = false;
		}
		
		//**********************************
		if (IsGuestAccount) {
			user = RmsStorage.ReadRmsStringByKey("userAo");
			pass = "a";
		}
		//**********************************
		
		GameHelper.LogDebugMessage("user = " + user);
		if (user == null || pass == null || GameBootstrap.ResourceVersion == null || user.Equals(string.Empty)) {
			return;
		}
		
		// With a name but no password nothing is sent; focus moves to the password field so the
		// user can fill it in.
		if (pass.Equals(string.Empty)) {
			focusIndex = 1;
			UserField.IsFocused = false;
			PasswordField.IsFocused = true;
			if (!GameMain.IsCompactLayout) {
				RightButton = PasswordField.MainOverlay;
			}
			return;
		}
		Connect();
		GameClient.GetInstance().SendLoginCredentials(user, pass, GameBootstrap.ResourceVersion, (sbyte)(IsGuestAccount ? 1 : 0));//Login
		GameMain.OpenPageWithBack(Strings.PleaseWait());
		focusIndex = 0;
		if (!IsGuestAccount) {
			LeaveRegisterMode();
		}
	}
	
	/// <summary>
	/// Each frame: runs the reconnect countdown, reports loaded game data, clamps scrolling, and
	/// reassigns the soft buttons for the current mode.
	/// </summary>
	public override void OnUpdate()
	{
		// The wait page is reopened on every frame while the countdown runs. The count drops by at
		// most one per 1000 ms, so a value of 3 triggers a fresh Login about three seconds later.
		// LastTick moves only when a step is taken.
		if (ReconnectCountdown > 0)
		{
			GameMain.OpenPageWithBack(Strings.PleaseWait());
			CurrentTick = SessionUtility.GetUnixTimestampMs();
			if (CurrentTick - LastTick >= 1000L)
			{
				ReconnectCountdown--;
				if (ReconnectCountdown == 0)
				{
					GameClient2.GetCurrentSession().AbortPendingReceive();
					GetInstance().Login();
				}
				LastTick = CurrentTick;
			}
		}
		// Once all scene data are ready, the load-ok message is sent and the three ready flags are
		// cleared so it is sent only once. The frame ends early, skipping base.OnUpdate.
		if (GameplayScreen.AreAllReady())
		{
			IsDataLoaded = true;
			GameClient.GetInstance().SendLoadDataOk();
			GameplayScreen.IsTileLoaded = false;
			GameplayScreen.IsMapLoaded = false;
			GameplayScreen.IsSoundEnabled2 = false;
			return;
		}
		if (ScrollOffset > 0)
		{
			ScrollOffset = 0;
		}
		if (IsSkipped)
		{
			skipOffset = 15;
		}
		else
		{
			skipOffset = 0;
		}
		// A guest in login mode has both carets hidden, since the fields are not edited there.
		if (IsGuestAccount && !isRegisterMode)
		{
			UserField.IsCaretVisible = false;
			PasswordField.IsCaretVisible = false;
			UserField.UpdateFocusedTimers();
			PasswordField.UpdateFocusedTimers();
		}
		else
		{
			UserField.UpdateFocusedTimers();
			PasswordField.UpdateFocusedTimers();
		}
		if (UnityEngine.TouchScreenKeyboard.visible)
		{
			UiDrawer.GlobalOriginShift = 0;
		}
		// Compact layout also puts the menu button on the right. In both layouts the middle and
		// left buttons are register/return in register mode, and choose-server/forgot-password
		// otherwise.
		if (GameMain.IsCompactLayout)
		{
			RightButton = menuButton;
			if (isRegisterMode)
			{
				MiddleButton = RegisterButton;
				LeftButton = ReturnButton;
			}
			else
			{
				MiddleButton = serverButton;
				LeftButton = forgotPasswordButton;
			}
		}
		else if (isRegisterMode)
		{
			MiddleButton = RegisterButton;
			LeftButton = ReturnButton;
		}
		else
		{
			MiddleButton = serverButton;
			LeftButton = forgotPasswordButton;
		}
		base.OnUpdate();
	}
	
	/// <summary>
	/// The popup frame and version texts are drawn every call, but the frame only when no other
	/// display is active. The logo and fields appear only when the client status is 0. tw is 160 on
	/// screens narrower than 200 pixels, else 180.
	/// </summary>
	public void PaintLoginPanel(UiDrawer g) {
		PaintSceneBackground(g);
		
		//khung Menu
		int th = 105;
		int tw = GameMain.ScreenWidth < 200 ? 160 : 180;
		if (GameMain.ActiveDisplay == null) {
			GameScreen2.DrawPopupFrame(g, panelX, panelY - 10, tw, th);
			if (GameBootstrap.ClientStatus == 0) {
				g.DrawSpriteWithFlags(GameplayScreen.ButtonTexture, GameMain.ScreenWidth / 2, LogoY, 3, false);
				UserField.DrawFieldWithTitle(g);
				PasswordField.DrawFieldWithTitle(g);
			}
		}
		
		// The version string goes 5 pixels from the right edge and the resource version 5 pixels
		// from the left, both at the top.
		TextStyle.PaletteStyle3.DrawText(g, VersionText, GameMain.ScreenWidth - 5, 5, 1);
		TextStyle.PaletteStyle3.DrawText(g, GameBootstrap.ResourceVersion, 5, 5, 0);
	}
	
	public void EnterRegisterMode() {
		GameMain.ClearActiveDisplay();
		isRegisterMode = true;
		PasswordField.IsFocused = false;
		UserField.IsFocused = true;
	}
	
	/// <summary>
	/// Key codes go to whichever field has focus, at most one of them, before the base screen
	/// handles the key.
	/// </summary>
	public override void OnKeyUp(int keyCode) {
		if (UserField.IsFocused) {
			UserField.ProcessCharKey(keyCode);
		} else if (PasswordField.IsFocused) {
			PasswordField.ProcessCharKey(keyCode);
		}
		base.OnKeyUp(keyCode);
	}
	
	/// <summary>
	/// Reads the first stored byte under the sound key, replacing the default of 50.
	/// </summary>
	private void LoadSoundSetting() {
		SettingIndex = 0;
		SoundSetting = RmsStorage.PeekFirstByte("sound");
	}
	
	/// <summary>
	/// Online mode draws the animated background scene; otherwise the whole screen is filled with a
	/// solid rectangle.
	/// </summary>
	public void PaintSceneBackground(UiDrawer g) {
		if (MainMenuScreen.IsOnlineMode) {
			BackgroundScene.DrawFrame(g);
			return;
		}
		
		g.SetTintOpaque(0);
		g.DrawFilledRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, false);
	}
	
	/// <summary>
	/// Up and down step focusIndex between 0 and 1 with wrap-around: up from 0 gives 1, down from 1
	/// gives 0.
	/// </summary>
	public override void HandleButtonInput()
	{
		if (!GameMain.IsCompactLayout)
		{
			if (UserField.IsFocused)
			{
				RightButton = UserField.MainOverlay;
			}
			else
			{
				RightButton = PasswordField.MainOverlay;
			}
		}
		if (AllowFocusNavigation)
		{
			if (GameMain.KeyPressed[2])//Menu up
			{
				focusIndex--;
				if (focusIndex < 0)
				{
					focusIndex = 1;
				}
			}
			if (GameMain.KeyPressed[8])//Menu xuong
			{
				focusIndex++;
				if (focusIndex > 1)
				{
					focusIndex = 0;
				}
			}
		}
		// When skipping is not allowed and the screen is already skipped, the rest of the input
		// handling is dropped, including base.HandleButtonInput and the input reset.
		if (AllowSkip)
		{
			if (GameMain.KeyPressed[13])//Nhan Space
			{
				IsSkipped = true;
				GameScreen2.ResetInputState();
			}
		}
		else if (IsSkipped)
		{
			return;
		}
		// Key states are cleared so the same press does not move focus again next frame. A guest
		// in login mode keeps focusIndex changing, but the fields' focus flags stay as they are.
		if (GameMain.KeyPressed[2] || GameMain.KeyPressed[8])
		{
			GameMain.ClearKeyStates();
			if (!IsGuestAccount || isRegisterMode)
			{
				if (focusIndex == 1)
				{
					UserField.IsFocused = false;
					PasswordField.IsFocused = true;
					if (!GameMain.IsCompactLayout)
					{
						RightButton = PasswordField.MainOverlay;
					}
					else
					{
						RightButton = null;
					}
				}
				else if (focusIndex == 0)
				{
					UserField.IsFocused = true;
					PasswordField.IsFocused = false;
					if (!GameMain.IsCompactLayout)
					{
						RightButton = PasswordField.MainOverlay;
					}
					else
					{
						RightButton = null;
					}
				}
				else
				{
					UserField.IsFocused = false;
					PasswordField.IsFocused = false;
				}
			}
		}
		// A release inside a field's rectangle focuses that field; the checks use the positions
		// DrawScreen set this frame.
		if (GameMain.IsPointerReleased)
		{
			if (GameMain.IsPointerInArea(UserField.PosX, UserField.PosY, UserField.Width, UserField.Height))
			{
				focusIndex = 0;
				UpdateFieldFocus();
			}
			else if (GameMain.IsPointerInArea(PasswordField.PosX, PasswordField.PosY, PasswordField.Width, PasswordField.Height))
			{
				focusIndex = 1;
				UpdateFieldFocus();
			}
		}
		// On PC, key slot 5 fires the action of the current right soft button.
		if (PlatformInfo.isPC && GameMain.KeyPressed[5] && RightButton != null)
		{
			RightButton.CommitOrderedJ();
		}
		base.HandleButtonInput();
		GameScreen2.ResetInputState();
	}
	
	/// <summary>
	/// Chooses a panel width from i slots of 32 plus 56 pixels. It starts at 184 and drops to 152
	/// when the screen is 184 pixels or narrower. On a 320-pixel screen, panelX = 160 - 92 = 68, so
	/// both fields sit at x = 78, at panelY+20 and panelY+55.
	/// </summary>
	public override void DrawScreen(UiDrawer g) {
		int i = 4;
		int tmp = i * 32 + 23 + 33;
		if (tmp >= GameMain.ScreenWidth ) {
			i--;
			tmp = i * 32 + 23 + 33;
		}
		panelX = GameMain.ScreenWidth / 2 - tmp / 2;
		int top = panelY;
		
		UserField.PosX = panelX + 10;
		UserField.PosY = top + 20;
		PasswordField.PosX = panelX + 10;
		PasswordField.PosY = top + 55;
		
		// Advanced once for every drawn frame.
		ActorController.PositionX++;
		
		g.AccumulateOffsetScaled(0, -ScrollOffset);
		PaintLoginPanel(g);
		
		// While loading, the message box is refilled with the current percentage on every draw.
		if (IsLoading) {
			GameMain.MessageBox.ShowTextCompact(Strings.Loading() + " " + LoadingPercent + "%", null, null, null);
		}
		
		GameMain.PaintBackground(g);
		
		base.DrawScreen(g);
	}
	
	/// <summary>
	/// Goes through Notify so the request shares the connect-and-wait steps of id 1014.
	/// </summary>
	protected void RequestPassword(string userName) {
		Notify(1014, userName);
	}
	
	/// <summary>
	/// Maps focusIndex to the two focus flags: 0 is the user field, 1 is the password field, 2 is
	/// neither. Any other value leaves the flags unchanged.
	/// </summary>
	public void UpdateFieldFocus() {
		if (focusIndex == 0) {
			UserField.IsFocused = true;
			PasswordField.IsFocused = false;
		}
		
		if (focusIndex == 1) {
			UserField.IsFocused = false;
			PasswordField.IsFocused = true;
		}
		
		if (focusIndex == 2) {
			UserField.IsFocused = false;
			PasswordField.IsFocused = false;
		}
	}
	
	/// <summary>
	/// The stored guest name is sent with the new credentials. The typed name and password are
	/// saved under the user and pass keys right after the request is sent, before any reply.
	/// </summary>
	protected void Register(string userName) {
		GameMain.OpenPageNoHistory(Strings.Connecting());
		Connect();
		GameMain.OpenPageNoHistory(Strings.PleaseWait());
		
		GameClient.GetInstance().SendRegister(userName, PasswordField.GetTextValue(), RmsStorage.ReadRmsStringByKey("userAo"));
		
		RmsStorage.SaveRmsString("user", userName);
		RmsStorage.SaveRmsString("pass", PasswordField.GetTextValue());
	}
	
	/// <summary>
	/// Clears the title background and returns the fields to their start positions before the base
	/// activation.
	/// </summary>
	public override void Activate()
	{
		GameMain.TitleBackground = null;
		ResetFieldPositions();
		base.Activate();
	}
	
	public static void LoadImages() {
		RememberSprite = GameMain.LoadImageAsset("/gui/remember.png");
	}
	
	public static int LoadingPercent = 0;
	
	public static int ScrollSpeed = 15;

	public static bool IsTileLoaded = false;
	
	/// <summary>
	/// The static initializer copies whatever reference Projectile.RocketSprite holds when this
	/// type is first initialised; later changes to that field are not seen here.
	/// </summary>
	public static Texture2 RocketSprite = Projectile.RocketSprite;
	
	public static int SoundSetting = 50;

	public static string VersionText = string.Empty;
	
	/// <summary>
	/// A connection to the configured host and port is begun only when the current session reports
	/// it is not closed.
	/// </summary>
	public static void Connect()
	{
		if (!GameClient2.GetCurrentSession().IsClosed())
		{
			GameClient2.GetCurrentSession().BeginConnect(GameBootstrap.ServerHost, GameBootstrap.ServerPort);
		}
	}
	
	private String hotline = string.Empty;
	
	/// <summary>
	/// Instance initializers run before the constructor body, so the constructor's first layout
	/// values are built from -1500. OffsetY becomes -1440 and LogoY briefly -1320, before
	/// ScrollOffset is set to 0.
	/// </summary>
	public int ScrollOffset = -1500;
	
	public int[] CloudX = new int[] { GameMain.ScreenWidth + 15, GameMain.ScreenWidth + 15 };
	
	public int[] CloudY = new int[2];
	
	public int HoveredButtonIndex = -1;
	
	/// <summary>
	/// Order matters here. Both fields must exist before ResetFieldPositions and LogoMaxY, which
	/// read them, and LogoY is assigned several times, with the last value at the end winning.
	/// </summary>
	public SessionState()
	{
		LoadSoundSetting();
		AllowSkip = false;
		// The shared scene timer is created only if absent, since the spawn call on the next line
		// needs it.
		if (GameplayScreen.SceneTimer == null)
		{
			GameplayScreen.SceneTimer = new Playfield();
		}
		GameplayScreen.SceneTimer.SpawnTileFloatsB(-100f, -100f, 19);
		GameplayScreen.MenuRef = new ObjectList("GameScr.exs");
		new BattleEffect(-100, -100, 0);
		panelY = GameMain.HalfHeight - 30;
		OffsetX = -100;
		OffsetY = ScrollOffset + 60;
		OffsetX2 = -100;
		LogoY = OffsetY + 120;
		CloudY[0] = LogoY - 39;
		CloudY[1] = -1450;
		lowerTop = GameMain.HalfHeight - 80;
		BattleMap.mapHeight = GameMain.ScreenHeight;
		fieldWidth = ((GameMain.ScreenWidth < 200) ? 140 : 160);
		fieldOffset = ((GameMain.ScreenWidth - fieldWidth) >> 1) + 29;
		ReturnButton = new MenuButton(Strings.Return(), this, 10021, null);
		RegisterButton = new MenuButton(Strings.Register(), this, 1002, null);
		UserField = new TextInput();
		UserField.PosY = GameMain.HalfHeight - GameScreen2.FrameCount - 9;
		UserField.Width = fieldWidth;
		UserField.Height = GameScreen2.FrameCount + 2;
		UserField.IsFocused = true;
		UserField.SetFieldType(TextInput.FieldTypeDefault);
		if (SessionUtility.UseProxy && SessionUtility.IsMobileClient)
		{
			UserField.KeyboardTitle = Strings.UserName();
		}
		else
		{
			UserField.KeyboardTitle = Strings.EmailLabel() + "/" + Strings.PhoneLabel();
		}
		PasswordField = new TextInput();
		PasswordField.PosY = GameMain.HalfHeight - 4;
		PasswordField.Width = fieldWidth;
		PasswordField.Height = GameScreen2.FrameCount + 2;
		PasswordField.IsFocused = false;
		PasswordField.SetFieldType(TextInput.FieldTypePassword);
		PasswordField.KeyboardTitle = Strings.PasswordHint();
		UserField.Placeholder = Strings.UserName();
		PasswordField.Placeholder = Strings.PasswordHint();
		UserField.ResetWithText(GameHelper.LoadResourcePath("armyUser"));
		PasswordField.ResetWithText(GameHelper.LoadResourcePath("armyPass"));
		Stage = 1;
		ResetFieldPositions();
		LogoMaxY = ((GameMain.ScreenWidth < 200) ? (UserField.PosY - 20) : (panelY - 30));
		focusIndex = 0;
		loginButton = new MenuButton(Strings.Login(), this, 1000, null);
		menuButton = new MenuButton("Menu", this, 1001, null);
		// loginButton.PosY is set only in compact layout on screens at least 200 pixels tall. The
		// server and forgot-password buttons copy that value further down, so they share its row.
		if (GameMain.IsCompactLayout)
		{
			loginButton.PosX = GameMain.ScreenWidth / 2 + 8;
			if (GameScreen2.ScreenHeight >= 200)
			{
				loginButton.PosY = panelY + 110;
				menuButton.PosY = panelY + 110;
			}
			ReturnButton.PosX = GameMain.ScreenWidth / 2 + 3;
			ReturnButton.PosY = panelY + 110;
			RegisterButton.PosX = GameMain.ScreenWidth / 2 - 84;
			RegisterButton.PosY = menuButton.PosY;
		}
		nextButton = new MenuButton(Strings.Next(), this, 1009, null);
		if (!GameMain.IsCompactLayout && UiDrawer.ScaleFactor == 1)
		{
			MiddleButton = new MenuButton(Strings.MoreOptions(), this, 1010, null);
		}
		guideButton = new MenuButton(Strings.Guide(), this, 1011, null);
		aboutButton = new MenuButton(Strings.About(), this, 1012, null);
		exitButton = new MenuButton(Strings.ExitGame(), this, 1013, null);
		AllowSkip = false;
		AllowFocusNavigation = true;
		LogoY = LogoMaxY + 2;
		isInitialized = true;
		ScrollOffset = 0;
		if (!GameMain.IsCompactLayout)
		{
			RightButton = UserField.MainOverlay;
		}
		else
		{
			RightButton = null;
		}
		serverButton = new MenuButton(Strings.ChooseServer(), this, 2008, null);
		serverButton.PosX = GameMain.ScreenWidth / 2 - 84;
		serverButton.PosY = loginButton.PosY;
		forgotPasswordButton = new MenuButton(Strings.ForgotPassword(), this, 1003, null);
		forgotPasswordButton.PosX = GameMain.ScreenWidth / 2 + 3;
		forgotPasswordButton.PosY = loginButton.PosY;
		MiddleButton = serverButton;
		LeftButton = forgotPasswordButton;
		LogoY = ((GameMain.ScreenWidth < 200) ? (UserField.PosY - 30) : (panelY - 30));
		// Guest mode starts on whenever a non-empty guest name is stored, and decides whether the
		// fields are editable until Login re-evaluates it.
		if (RmsStorage.ReadRmsStringByKey("userAo") != null && !RmsStorage.ReadRmsStringByKey("userAo").Equals(string.Empty))
		{
			IsGuestAccount = true;
		}
		else
		{
			IsGuestAccount = false;
		}
	}

}
