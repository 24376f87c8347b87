using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The lobby menu's own rows and the base world against the server stand-in; the jobs between players with a Peer.
public class BaseTests : Served
{
	static MainMenuScreen3 Lobby => MainMenuScreen3.Instance;
	static GameScreen Base => GameMain.AnimationTimer;
	static Character Me => GameBootstrap.MainHandler;

	/// <summary>Logs name in, up to the lobby with the game's data loaded (the base row needs it).</summary>
	void LogInToLobby(string name = "tester")
	{
		StartWithData();
		Account(name);
		LogIn(name);
		Until(() => SessionState.IsDataLoaded);
	}

	/// <summary>Picks the rows of the lobby's menu with the OK soft key, one level after another, from the root.</summary>
	static void Choose(params int[] rows)
	{
		Lobby.ShowMenuPage(0, 0);
		foreach (int r in rows) { Lobby.SelectedIndex = r; Lobby.Notify(1002, null); }
	}

	/// <summary>Logs name in and enters the base from the lobby's row (Play › Căn cứ).</summary>
	void InBase(string name = "tester")
	{
		LogInToLobby(name);
		Choose(0, 1);
		Until(() => GameMain.CurrentScreen == Base);
	}

	/// <summary>Another player, logged in on the stand-in and in the base (seen there when this one is too); its slot.</summary>
	(Peer Peer, int Slot) Other(string name = "other")
	{
		Account(name);
		Peer p = Peer.LogIn(server.Port, name);
		p.Send(new Out(-98).B(0));
		int slot = p.Expect(-98, 0).B();
		if (GameMain.CurrentScreen == Base) Until(() => GameBoard.monsters[slot]?.Name == name);
		return (p, slot);
	}

	/// <summary>Picks a player or an NPC of the base with a tap on it, then opens its menu from the bottom-right corner.</summary>
	static void OpenMenuOf(Character c)
	{
		int s = UiDrawer.ScaleFactor;
		Tap((c.PosX - ActorController.PositionX) * s, (c.PosY - 20 - ActorController.PositionY) * s);
		Tap(GameMain.ScreenWidth * s - 20, GameMain.ScreenHeight * s - 10);
		BattleTests.Frames(1);
	}

	/// <summary>Runs frames until the menus and panels that just opened have slid into place.</summary>
	static void Settle() => BattleTests.Frames(30);

	static NpcCharacter Npc(int id) => Enumerable.Range(0, GameScreen.Objects.LengthOrZero()).Select(i => (NpcCharacter)GameScreen.Objects.ReadAt(i)).First(n => n.Id == id);

	static string[] MenuRows => !GameMain.MenuStack.IsActive ? new string[0] : Enumerable.Range(0, GameMain.MenuStack.Items.LengthOrZero()).Select(i => ((MenuButton)GameMain.MenuStack.Items.ReadAt(i)).Text).ToArray();

	[Fact]
	public void CanCuEntersTheBaseWithTheOtherPlayersAndTheNpcs()
	{
		LogInToLobby();
		var (other, slot) = Other();
		Choose(0, 1);
		Until(() => GameMain.CurrentScreen == Base);
		Assert.Same(Me, GameBoard.monsters[GameScreen.ItemLayer]);
		Assert.NotEqual(slot, GameScreen.ItemLayer);
		Assert.Equal(("other", (sbyte)slot), (GameBoard.monsters[slot].Name, GameBoard.monsters[slot].Kind));
		Assert.Equal(new[] { "Quân nhu", "Tình báo", "Đội trưởng", "Đại úy" }, Enumerable.Range(0, 4).Select(i => Npc(i).Name));
		BattleTests.Frames(1);
		Assert.True(Shows("tester") && Shows("other") && Shows("Đại úy"));
		other.Dispose();
	}

	[Fact]
	public void EveryWayBackToTheLobbyEntersTheBaseAgainInTheSameZone()
	{
		InBase();
		var (other, slot) = Other();
		// Both go to zone 2, the other first, as the zone list's row asks.
		other.Send(new Out(-98).B(8).B(2));
		slot = other.Expect(-98, 8).B();
		GameClient.GetInstance().SendCommand8(2, -1);
		Until(() => GameScreen.MapLayer == 2 && GameBoard.monsters[slot] != null);
		MainMenuScreen3.GetInstance().Activate();
		Assert.Equal("TipPanel", GameMain.CurrentScreen.GetType().Name);
		Assert.Null(GameBoard.monsters[slot]);
		Until(() => GameMain.CurrentScreen == Base);
		Assert.Equal(2, GameScreen.MapLayer);
		Assert.Same(Me, GameBoard.monsters[GameScreen.ItemLayer]);
		Assert.Equal("other", GameBoard.monsters[slot].Name);
		other.Dispose();
	}

	[Fact]
	public void AnotherPlayerAppearsWhenEnteringAndVanishesWhenLeaving()
	{
		InBase();
		var (other, slot) = Other();
		BattleTests.Frames(1);
		Assert.True(Shows("other"));
		other.Dispose();
		Until(() => GameBoard.monsters[slot] == null);
		Assert.False(Shows("other"));
	}

	[Fact]
	public void AWalkIsSeenByTheOthers()
	{
		InBase();
		var (other, slot) = Other();
		// The right arrow of the touch controls (bottom left, second square), held for a few frames.
		int x = Me.PosX;
		Input.mousePosition = new Vector3(50 * UiDrawer.ScaleFactor, 10 * UiDrawer.ScaleFactor, 0);
		Input.MouseHeld.Add(0); Input.MouseDown.Add(0); BattleTests.Frames(1); Input.MouseDown.Clear();
		BattleTests.Frames(5);
		Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); BattleTests.Frames(1); Input.MouseUp.Clear();
		Assert.True(Me.PosX > x);
		In walk = other.Expect(-98, 2);
		Assert.Equal((GameScreen.ItemLayer, Me.PosX, Me.PosY), ((sbyte)walk.B(), (int)walk.S(), (int)walk.S()));
		other.Send(new Out(-98).B(2).S(100).S(330));
		Until(() => GameBoard.monsters[slot].PosX == 100);
		Assert.Equal((330, 2), (GameBoard.monsters[slot].PosY, GameBoard.monsters[slot].Direction));
		// After the walk the bottom-right corner opens the other's menu.
		OpenMenuOf(GameBoard.monsters[slot]);
		Assert.Equal(new[] { "Giao dịch", "Thách đấu", "Xem thông tin", "Kết bạn" }, MenuRows);
		other.Dispose();
	}

	[Fact]
	public void ATapOnOpenGroundWalksThereAndTheOthersSeeIt()
	{
		InBase();
		var (other, slot) = Other();
		int s = UiDrawer.ScaleFactor, x = Me.PosX + 60;
		Tap((x - ActorController.PositionX) * s, (Me.PosY - 20 - ActorController.PositionY) * s);
		Until(() => !Me.IsMovingToTarget);
		Assert.InRange(Me.PosX, x - 4, x + 4);
		In walk = other.Expect(-98, 2);
		Assert.Equal((GameScreen.ItemLayer, Me.PosX, Me.PosY), ((sbyte)walk.B(), (int)walk.S(), (int)walk.S()));
		other.Dispose();
	}

	[Fact]
	public void ChatShowsABubbleOverTheSenderOnEveryScreen()
	{
		InBase();
		var (other, slot) = Other();
		// The chat box opens from the top-right corner.
		Tap(GameMain.ScreenWidth * UiDrawer.ScaleFactor - 20, 20);
		Assert.Same(GameMain.InputDialogBox, GameMain.ActiveDisplay);
		GameMain.InputDialogBox.MainItem.ResetWithText("xin chào");
		GameMain.InputDialogBox.MainPart.CommitOrderedJ();
		In chat = other.Expect(-98, 3);
		Assert.Equal((GameScreen.ItemLayer, "xin chào"), ((sbyte)chat.B(), chat.U()));
		Until(() => Shows("xin chào"));
		other.Send(new Out(-98).B(3).U("chào bạn"));
		Until(() => Shows("chào bạn"));
		other.Dispose();
	}

	[Fact]
	public void PlayerInfoShowsTheOthersRecord()
	{
		InBase();
		var (other, slot) = Other();
		OpenMenuOf(GameBoard.monsters[slot]);
		Assert.Equal(new[] { "Giao dịch", "Thách đấu", "Xem thông tin", "Kết bạn" }, MenuRows);
		Settle();
		TapLabel("Xem thông tin");
		Until(() => GameMain.MainPanel.ViewMode == 28);
		Settle();
		Assert.True(Shows("Thông tin cá nhân") && Shows("other") && Shows("Hạng 1"));
		other.Dispose();
	}

	[Fact]
	public void TheFirstNpcsHaveTheClientsOwnMenus()
	{
		InBase();
		OpenMenuOf(Npc(0));
		Assert.Equal(new[] { "Quân dụng", "Quân trang", "Nâng cấp", "Ghép ngọc" }, MenuRows);
		Assert.True(Shows("Đồng chí cần gì không?"));
	}

	[Fact]
	public void TheOtherNpcsRowsAndTheirAnswersComeFromTheStandIn()
	{
		InBase();
		var (other, slot) = Other();
		other.Send(new Out(-98).B(8).B(1));
		Until(() => GameBoard.monsters[slot] == null);
		OpenMenuOf(Npc(3));
		Until(() => MenuRows.Length == 2);
		Assert.Equal(new[] { "Khu vực này", "Tìm đồng đội" }, MenuRows);
		Settle();
		Assert.True(Shows("Đồng chí muốn biết gì?"));
		TapLabel("Khu vực này");
		Until(() => Shows("Khu vực 0: tester"));
		OpenMenuOf(Npc(3));
		Until(() => MenuRows.Length == 2);
		Settle();
		TapLabel("Tìm đồng đội");
		Until(() => MenuRows.Length == 10);
		Settle();
		TapLabel("Khu vực 1");
		Until(() => Shows("Khu vực 1: other"));
		other.Dispose();
	}

	[Fact]
	public void TheZoneListAndAZoneChange()
	{
		InBase();
		var (other, slot) = Other();
		int mine = GameScreen.ItemLayer;
		OpenFunctions();
		TapLabel("Đổi khu vực");
		Until(() => GameMain.MainPanel.ViewMode == 25);
		Settle();
		Assert.Equal(10, InventoryPanel.SlotStates.Length);
		Assert.True(Shows("2/20") && Shows("0/20"));
		TapLabel("3");
		Until(() => GameScreen.MapLayer == 3);
		Assert.Same(Me, GameBoard.monsters[GameScreen.ItemLayer]);
		Assert.Null(GameBoard.monsters[slot]);
		In left = other.Expect(-98, 1);
		Assert.Equal((mine, false), ((int)left.B(), left.Z()));
		other.Dispose();
	}

	/// <summary>Opens the base's panel from the top-left corner at its last tab ("Chức Năng").</summary>
	static void OpenFunctions()
	{
		// The inventory's lists (another subject's replies) are drawn by the panel's first tab.
		Character.EquippedItems = Character.BagItems = Character.ShopItems = new ItemInfo2[0];
		Tap(40, 100);
		Settle();
		TapLabel("Năng");
		Settle();
	}

	/// <summary>The rows of the base's settings (the panel › "Chức Năng" › "Cấu hình"): each names what it switches to.</summary>
	static string[] Settings()
	{
		OpenFunctions(); TapLabel("Cấu hình"); Settle();
		return MenuRows;
	}

	[Fact]
	public void ChangingAccountLeavesTheBaseAndTheAccountLogsInAgain()
	{
		InBase();
		var (other, slot) = Other();
		int mine = GameScreen.ItemLayer;
		OpenFunctions();
		// Its last row is below the screen: a drag up brings it in.
		Input.mousePosition = new Vector3(260, Screen.height - 600, 0);
		Input.MouseHeld.Add(0); Input.MouseDown.Add(0); BattleTests.Frames(1); Input.MouseDown.Clear();
		for (int y = 540; y >= 300; y -= 60) { Input.mousePosition = new Vector3(260, Screen.height - y, 0); BattleTests.Frames(1); }
		Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); BattleTests.Frames(1); Input.MouseUp.Clear();
		Settle();
		TapLabel("Đổi tài khoản");
		Until(() => GameMain.CurrentScreen is SessionState);
		In left = other.Expect(-98, 1);
		Assert.Equal((mine, false), ((int)left.B(), left.Z()));
		LogIn("tester");
		Assert.Same(Lobby, GameMain.CurrentScreen);
		other.Dispose();
	}

	[Fact]
	public void TheBasesGraphicsAndSoundRowsAreKeptAtTheNextStart()
	{
		InBase();
		Assert.Equal(new[] { "Đồ họa thấp", "Tắt âm thanh", "Fanpage Game" }, Settings());
		Base.Notify(28, null);
		Base.Notify(27, null);
		Assert.True(SessionUtility.IsMuted);
		Restart();
		Assert.True(BackgroundScene.IsPaused && SessionUtility.IsMuted);
		LogIn("tester");
		Until(() => SessionState.IsDataLoaded);
		Choose(0, 1);
		Until(() => GameMain.CurrentScreen == Base);
		Assert.Equal(new[] { "Đồ họa cao", "Bật âm thanh", "Fanpage Game" }, Settings());
		Base.Notify(28, null);
		Base.Notify(27, null);
		Restart();
		Assert.False(BackgroundScene.IsPaused || SessionUtility.IsMuted);
	}

	[Fact]
	public void TheLobbysSettingsAreKeptAtTheNextStart()
	{
		LogInToLobby();
		Choose(3, 1);
		Assert.Equal(new[] { "Đồ họa: Cao", "Tắt âm thanh" }, Lobby.Panel.RowLabels[2].Take(2));
		Lobby.SelectedIndex = 0; Lobby.Notify(1002, null);
		Lobby.SelectedIndex = 1; Lobby.Notify(1002, null);
		Restart();
		Assert.True(BackgroundScene.IsPaused && SessionUtility.IsMuted);
		LogIn("tester");
		Choose(3, 1);
		Assert.Equal(new[] { "Đồ họa: Thấp", "Bật âm thanh" }, Lobby.Panel.RowLabels[2].Take(2));
	}

	[Fact]
	public void TheForumRowOpensTheForum()
	{
		LogInToLobby();
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { Choose(3, 0); }
		finally { System.Console.SetOut(console); }
		Assert.Contains("OpenURL: http://forum.portal.example/", output.ToString());
	}

	[Fact]
	public void InfoShowsTheGamesInfo()
	{
		LogInToLobby();
		Choose(4);
		Assert.Equal("Info", Message);
	}

	[Fact]
	public void LeavingTheLobbyGoesBackToTheLoginForm()
	{
		LogInToLobby();
		Lobby.Notify(1001, null);
		GameMain.MessageBox.UpperPart.CommitAction();
		Assert.IsType<SessionState>(GameMain.CurrentScreen);
		LogIn("tester");
		Assert.Same(Lobby, GameMain.CurrentScreen);
	}
}
