using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The start and the account's jobs against the server stand-in: data download, server choice, login, guest, character
// creation, real-name form, register, forgotten and changed password, icons.
public class AccountTests : Served
{
	/// <summary>
	/// The as-cast gives null on any other screen, so Lobby != null is how these tests tell that a
	/// login has reached the lobby.
	/// </summary>
	static MainMenuScreen3 Lobby => GameMain.CurrentScreen as MainMenuScreen3;

	[Fact]
	public void TheDownloadStoresTheDataMovesTheBarAndOpensTheStartMenu()
	{
		Start();
		Assert.Equal(new[] { "Local", "localhost" }, MainMenuScreen.ServerNames);
		Assert.Null(GameMain.ActiveDisplay);
		GameMain.SplashView.Notify(2, null);
		HashSet<int> phases = new HashSet<int>();
		// Every ActionPhase seen while polling is kept, so the next check can see the bar move.
		// For example, phases {0, 40, 80, 100} give two values strictly between 0 and 100, which
		// passes; a jump from 0 straight to 100 would fail.
		Until(() => { phases.Add(MainMenuScreen.ActionPhase); return MainMenuScreen.IsOnlineMode; }, 20000);
		Assert.True(phases.Count(p => p > 0 && p < 100) > 1);
		Assert.Equal(1, RmsStorage.PeekFirstByte("vcBig"));
		Assert.Equal(4, Character.LevelNames.Length);
		Assert.Equal(60, GameMain.SpriteGroups.Length);
		BattleTests.Frames(1);
		Assert.True(Shows("Chơi mới") && Shows("Chọn tài khoản") && Shows("Máy chủ: Local"));
	}

	[Fact]
	public void TheChosenServerIsKeptAtTheNextStart()
	{
		StartWithData();
		Account("tester");
		// The first server is linked first, as the data download's connection links it; that connection has ended.
		SessionState.Connect();
		// Index 0 must be stored first; otherwise the later wait for 1 could be met before the
		// choice is made.
		Until(() => RmsStorage.PeekFirstByte("svselect") == 0);
		GameClient2.GetCurrentSession().AbortPendingReceive();
		System.Threading.Thread.Sleep(100);
		GameMain.SplashView.Notify(5, null);
		// Notify(5) opens the server menu with the two names checked in the first test; row 1 is
		// localhost, and Notify(6) confirms it.
		Assert.Equal(2, GameMain.MenuStack.Items.LengthOrZero());
		GameMain.MenuStack.SelectedIndex = 1;
		GameMain.SplashView.Notify(6, null);
		Until(() => RmsStorage.PeekFirstByte("svselect") == 1);
		Restart();
		// After Restart the choice is read back from the store: the index, the drawn label and the
		// host and port used for the connection.
		Assert.Equal(1, MainMenuScreen.SelectedServerIndex);
		Assert.True(Shows("Máy chủ: localhost"));
		Assert.Equal(("localhost", server.Port), (GameBootstrap.ServerHost, GameBootstrap.ServerPort));
		LogIn("tester");
		Assert.NotNull(Lobby);
	}

	[Fact]
	public void LoginLoadsTheDataAndShowsTheLobbyWithThePlayersRecord()
	{
		StartWithData();
		// 1234 coins checks the grouping: CoinText must give "1.234", with a dot between
		// thousands.
		Account("tester").Coins = 1234;
		LogIn("tester");
		Assert.NotNull(Lobby);
		Character me = GameBootstrap.MainHandler;
		Assert.Same(me, Character.Current);
		Assert.Equal(("tester", "1.234", "Lv 0+0%"), (me.Name, me.CoinText, me.StatusText2));
		Assert.Equal((2, 2, 0), (GameplayScreen.SpriteSheets.Length, BattleMap.mapData.LengthOrZero(), BattleMap.blockedIds.Length));
		Assert.Equal("tester", RmsStorage.ReadRmsStringByKey("armyUser"));
		Until(() => SessionState.IsDataLoaded);
		BattleTests.Frames(1);
		Assert.True(Shows("tester") && Shows("1.234"));
	}

	[Fact]
	public void AWrongPasswordOrAnUnknownNameIsRefusedOnTheForm()
	{
		StartWithData();
		Account("tester");
		LogIn("tester", "wrong");
		Assert.Equal("Sai mật khẩu", Message);
		// A refused login leaves the login form as the current screen. The message is cleared
		// before the second attempt, so the next check reads only its reply.
		Assert.IsType<SessionState>(GameMain.CurrentScreen);
		GameMain.ClearActiveDisplay();
		LogIn("nobody");
		Assert.Equal("Tài khoản không tồn tại", Message);
	}

	[Fact]
	public void AGuestCreatesACharacterGivesItsRealNameAndIsLoggedInAgainAtTheNextStart()
	{
		StartWithData();
		// Notify(3) on the splash plays as a guest. The generated name, starting with "guest", is
		// stored under userAo and reused at the next start.
		GameMain.SplashView.Notify(3, null);
		Until(() => GameMain.CurrentScreen is BattleController);
		string guest = RmsStorage.ReadRmsStringByKey("userAo");
		Assert.StartsWith("guest", guest);
		GameMain.LoadingView.Notify(1000, null);
		Until(() => Message != null);
		Assert.Equal("Tên nhân vật quá ngắn", Message);
		GameMain.ClearActiveDisplay();
		BattleTests.Frames(1);
		TypeInto("Tên nhân vật", "Hero");
		GameMain.LoadingView.Notify(1000, null);
		Until(() => GameMain.CurrentScreen is RegisterScreen);
		// A tap's release is one frame's: the hidden keyboard stays hidden and the form is drawn on screen.
		BattleTests.Frames(11);
		Assert.True(!UnityEngine.TouchScreenKeyboard.visible && Shows("Họ và tên\" (57, 120"));
		RegisterScreen form = GameMain.MainLayout;
		// Every field of the real-name form is filled with "1" before Notify(1) submits it. The
		// name field's keyboard is opened first, so the later check shows that submitting also
		// closes it.
		foreach (TextInput t in new[] { form.DayInput, form.MonthInput, form.YearInput, form.AddressInput, form.IdNumberInput, form.IssueDateInput, form.IssuePlaceInput, form.ContactInput, form.NameInput }) t.ResetWithText("1");
		form.NameInput.ShowKeyboard(true);
		form.Notify(1, null);
		Until(() => Lobby != null);
		Assert.Equal("Hero", GameBootstrap.MainHandler.Name);
		// The forms' keyboard closes with them: the lobby is drawn where it is tapped.
		Assert.False(UnityEngine.TouchScreenKeyboard.visible);
		Restart();
		// After Restart the start menu offers "Chơi tiếp". The same Notify(3) then logs the stored
		// guest in as Hero, without creating the character again.
		Assert.True(Shows("Chơi tiếp"));
		GameMain.SplashView.Notify(3, null);
		Until(() => Lobby != null);
		Assert.Equal("Hero", GameBootstrap.MainHandler.Name);
	}

	[Fact]
	public void RegisterCreatesTheAccountAndRefusesATakenName()
	{
		StartWithData();
		SessionState form = SessionState.GetInstance();
		form.Activate();
		// The same registration runs twice: the first pass creates newuser, and the second is
		// refused because the name is now taken.
		foreach (string answer in new[] { "Đăng ký thành công tài khoản newuser", "Tên tài khoản đã có người dùng" })
		{
			form.UserField.ResetWithText("newuser");
			form.PasswordField.ResetWithText("secret");
			// The form's right soft key: Menu › Register.
			BattleTests.Frames(1);
			TapLabel("Menu\"");
			BattleTests.Frames(30);
			TapLabel("Register");
			Until(() => GameMain.ActiveDisplay == GameMain.MessageBox);
			GameMain.MessageBox.UpperPart.CommitAction();
			Until(() => Message == answer);
			GameMain.ClearActiveDisplay();
		}
		Assert.Equal(new[] { "newuser", "secret" }, new[] { "user", "pass" }.Select(RmsStorage.ReadRmsStringByKey));
		lock (server.Lock) server.FindAccount("newuser").RealNameGiven = true;
		LogIn("newuser");
		Assert.IsType<BattleController>(GameMain.CurrentScreen);
	}

	[Fact]
	public void ForgotPasswordSaysWhetherTheNameExists()
	{
		StartWithData();
		Account("tester");
		SessionState form = SessionState.GetInstance();
		form.Activate();
		foreach (var (name, answer) in new[] { ("tester", "Mật khẩu đã được gửi cho tester"), ("nobody", "Không có tài khoản nobody") })
		{
			// Notify(1003) opens the input dialog that asks which name forgot its password.
			form.Notify(1003, null);
			GameMain.InputDialogBox.MainItem.ResetWithText(name);
			GameMain.InputDialogBox.MainPart.CommitAction();
			Until(() => Message == answer);
			GameMain.ClearActiveDisplay();
		}
	}

	[Fact]
	public void AChangedPasswordNeedsTheOldOneAndThenOnlyTheNewOneLogsIn()
	{
		StartWithData();
		Account("tester");
		LogIn("tester");
		foreach (var (old, answer) in new[] { ("wrong", "Mật khẩu cũ không đúng"), ("secret", "Đã đổi mật khẩu") })
		{
			Lobby.ShowLoginDialog();
			// The dialog asks for the old password, the new one and the new one again, in that
			// order; each answer is committed before the next is typed.
			foreach (string t in new[] { old, "fresh", "fresh" }) { GameMain.InputDialogBox.MainItem.ResetWithText(t); GameMain.InputDialogBox.MainPart.CommitAction(); }
			Until(() => Message == answer);
		}
		// The old password now fails, and only "fresh" reaches the lobby.
		LogIn("tester");
		Assert.Equal("Sai mật khẩu", Message);
		GameMain.ClearActiveDisplay();
		LogIn("tester", "fresh");
		Assert.NotNull(Lobby);
	}

	[Fact]
	public void AMissingIconIsFetchedKeptAndDrawn()
	{
		StartWithData();
		Account("tester");
		LogIn("tester");
		SpriteCache.LoadSlotFromSmall(77);
		Until(() => RmsStorage.LoadRmsBytes("3Small77") != null);
		Assert.Equal(25, SpriteCache.Slots[77].Sheet.GetLogicalWidth());
	}

	[Fact]
	public void TheLoginFormsFieldDeletesOnlyTheCharacterBeforeTheCaret()
	{
		Start();
		SessionState form = SessionState.GetInstance();
		form.Activate();
		form.UserField.ResetWithText("tester");
		// Going by the result, the two 14 keys move the caret two places left and 8 deletes the
		// character before it: "tester" with the caret at 6, then at 4, loses its second 't' and
		// becomes "teser".
		form.UserField.ProcessCharKey(14);
		form.UserField.ProcessCharKey(14);
		form.UserField.ProcessCharKey(8);
		Assert.Equal("teser", form.UserField.GetText());
	}

	[Fact]
	public void AMessageWithAWordWiderThanItsBoxShowsEveryCharacter()
	{
		Start();
		// The word is 300 letters ("abcdefghij" thirty times) with no space to break at. The
		// message must split it into several lines whose joined text still equals the word.
		string word = string.Concat(Enumerable.Range(0, 300).Select(i => "abcdefghij"[i % 10]));
		GameMain.MessageBox.ShowTextCompact(word, null, new MenuButton("OK", null, 1000, null), null);
		Assert.True(GameMain.MessageBox.Text.Length > 1);
		Assert.Equal(word, string.Concat(GameMain.MessageBox.Text));
	}
}
