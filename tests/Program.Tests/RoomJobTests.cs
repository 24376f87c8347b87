using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The room jobs against the server stand-in: the room list, joining, and what players do in a room. The other players
// are peers (Peer) on the same stand-in.
public class RoomJobTests : Served
{
	static RoomScreen Room => GameMain.CharacterSelectScreen;
	static InventoryPanel P => GameMain.MainPanel;
	static int MyId => GameBootstrap.MainHandler.Id;

	// A player on the stand-in with its training done, whose rank (2) shows the room list under "Chiến đấu".
	GameServer.Player Trained(string name)
	{
		GameServer.Player p = Account(name);
		lock (server.Lock) { server.FindAccount(name).TrainingDone = true; p.Experience = 300; }
		return p;
	}

	// Me, logged in, in the lobby.
	void Lobby()
	{
		StartWithData();
		Trained("me");
		LogIn("me");
		Assert.IsType<MainMenuScreen3>(GameMain.CurrentScreen);
	}

	Peer Other(string name)
	{
		Trained(name);
		return Peer.LogIn(server.Port, name);
	}

	// A peer that opens a room of the first kind (room 1), as its host.
	Peer Host(string name)
	{
		Peer p = Other(name);
		p.Send(new Out(-28).B(1).B(0));
		Assert.Equal(1, p.Expect(-28, 1).B());
		return p;
	}

	// Picks rows of the lobby menu's levels as its OK button does, from the root.
	static void Choose(params int[] rows)
	{
		MainMenuScreen3.Instance.ShowMenuPage(0, 0);
		foreach (int r in rows) { MainMenuScreen3.Instance.SelectedIndex = r; MainMenuScreen3.Instance.Notify(1002, null); }
	}

	// The room list from the lobby's "Chiến đấu" › "Quick".
	static void List()
	{
		Choose(0, 0, 0);
		Until(() => P.IsExpanded && P.InventoryList != null);
	}

	// Fires the room list's row that the keys reach: the first under the first kind's header (its first room, else its
	// "new room" row), or, down then up, row 0 ("by number").
	static void FirstRow() => Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
	static void ByNumber() => Keys(KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.Return);
	static void Keys(params KeyCode[] ks) { foreach (var k in ks) BattleTests.Press(k, 5); }

	// In the room, the room list slid away.
	static void InRoom() => Until(() => GameMain.CurrentScreen == Room && !P.IsExpanded);
	// Back in the lobby, which enters the base.
	static void InLobby() => Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
	static void Pick(int i) { GameMain.MenuStack.SelectedIndex = i; GameMain.MenuStack.ActivatePreviewItem(); }
	static void Enter(string s) { GameMain.InputDialogBox.MainItem.ResetWithText(s); GameMain.InputDialogBox.MainPart.CommitAction(); }
	static void Ok() => GameMain.MessageBox.MainPart.CommitAction();

	// Me in your room (you host it), joined from the list.
	Peer InYourRoom()
	{
		Lobby();
		Peer you = Host("you");
		List();
		FirstRow();
		InRoom();
		return you;
	}

	// You in my room: I open it from the list's "new room" row, you join it.
	Peer YouInMyRoom()
	{
		Lobby();
		List();
		FirstRow();
		InRoom();
		Peer you = Other("you");
		you.Send(new Out(8).B(0).B(1).U(""));
		you.Expect(8, 1);
		Until(() => GameBoard.players[1] != null);
		return you;
	}

	[Fact]
	public void TheRoomListShowsTheRoomsOfEachKindAndANewRoomRow()
	{
		Lobby();
		Host("you");
		List();
		BattleTests.Frames(1);
		Assert.Equal(new[] { "Vào phòng theo số", "Phòng thường", "Phòng 1", "Tạo phòng mới", "Phòng cao cấp", "Tạo phòng mới" }, Enumerable.Range(0, P.InventoryList.LengthOrZero()).Select(i => ((RatioStateEvaluator)P.InventoryList.ReadAt(i)).Name));
		Assert.True(Shows("Phòng 1") && Shows("Phòng cao cấp"));
	}

	[Fact]
	public void JoiningAListedRoomSeatsMeByTheHostAndShowsTheRoom()
	{
		Peer you = InYourRoom();
		In seated = you.Expect(8, 2);
		Assert.Equal((1, MyId), (seated.B(), seated.I()));
		Assert.Equal((you.Id, 1), (GameBoard.players[0].Id, (int)GameplayScreen.ClickCount));
		Assert.IsType<PlayerCharacter>(GameBoard.players[1]);
		Assert.Equal(1, BattleMap.imageEntries.LengthOrZero());
		BattleTests.Frames(1);
		Assert.True(Shows("Room 1-0") && Shows("Đồng cỏ") && Shows("Host") && Shows("100"));
	}

	[Fact]
	public void ANewRoomFromTheListHasMeAsItsHost()
	{
		Lobby();
		List();
		FirstRow();
		InRoom();
		BattleTests.Frames(1);
		Assert.True(Shows("Host") && Shows("Start"));
	}

	[Fact]
	public void JoinByNumberTakesTheRoomAndTheArea()
	{
		Lobby();
		Peer you = Host("you");
		List();
		ByNumber();
		Enter("1");
		Enter("0");
		InRoom();
		Assert.Equal(you.Id, GameBoard.players[0].Id);
	}

	[Fact]
	public void AFullOrUnknownRoomIsRefusedAndOkShowsTheListAgain()
	{
		Lobby();
		Peer you = Other("you"), him = Other("him");
		you.Send(new Out(28).B(1));
		you.Expect(28);
		him.Send(new Out(28).B(1));
		Assert.Equal(1, him.Expect(28).B());
		List();
		foreach (var (number, refusal) in new[] { ("1", "Phòng đã đủ người"), ("9", "Không tìm thấy phòng") })
		{
			ByNumber();
			Enter(number);
			Enter("0");
			Until(() => Message != null);
			Assert.Equal(refusal, Message);
			ObjectList shown = P.InventoryList;
			Ok();
			Until(() => P.InventoryList != shown);
			Assert.Null(GameMain.ActiveDisplay);
		}
	}

	[Fact]
	public void TeamSizeJoinsAWaitingRoomOfThatSizeElseOpensOne()
	{
		Lobby();
		Choose(0, 0, 2);
		Assert.Equal("TipPanel", GameMain.CurrentScreen.GetType().Name);
		InRoom();
		Peer you = Other("you");
		you.Send(new Out(28).B(2));
		Assert.Equal(1, you.Expect(28).B());
		Until(() => GameBoard.players[1]?.Id == you.Id);
		you.Send(new Out(28).B(1));
		Assert.Equal(1, you.Expect(28).B());
		lock (server.Lock) Assert.Equal(new[] { 4, 2 }, server.Rooms.Select(r => r.Size));
	}

	[Fact]
	public void QuickPlayJoinsAWaitingRoomAndWithNoneSaysSo()
	{
		Lobby();
		Choose(0, 2);
		Until(() => Message != null);
		Assert.Equal("Không tìm thấy phòng", Message);
		GameMain.ClearActiveDisplay();
		Peer you = Host("you");
		Choose(0, 2);
		InRoom();
		Assert.Equal(you.Id, GameBoard.players[0].Id);
	}

	// Me in the base (the lobby's "Căn cứ") and you there too: your character on my board.
	Character YouInTheBase(out Peer you)
	{
		Lobby();
		Until(() => SessionState.IsDataLoaded);
		Choose(0, 1);
		Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
		you = Other("you");
		you.Send(new Out(-98).B(0));
		int slot = you.Expect(-98, 0).B();
		Until(() => GameBoard.monsters[slot] != null);
		return GameBoard.monsters[slot];
	}

	[Fact]
	public void AChallengeAcceptedPutsBothInANewRoomOfTwo()
	{
		GameMain.AnimationTimer.Notify(7, YouInTheBase(out Peer you));
		Assert.Equal(MyId, you.Expect(-98, 4).I());
		you.Send(new Out(-98).B(5));
		Assert.Equal(1, you.Expect(-98, 5).B());
		InRoom();
		Assert.Equal((MyId, you.Id), (GameBoard.players[0].Id, GameBoard.players[1].Id));
	}

	[Fact]
	public void AChallengeShowsItsDialogAndAcceptingOpensTheRoom()
	{
		YouInTheBase(out Peer you);
		you.Send(new Out(-98).B(4).B(GameScreen.ItemLayer));
		Until(() => GameMain.ActiveDisplay == GameMain.MessageBox);
		Assert.Equal("Người chơi you muốn thách đấu với bạn", string.Join(" ", GameMain.MessageBox.Text));
		GameMain.MessageBox.UpperPart.CommitAction();
		InRoom();
		Assert.Equal(you.Id, GameBoard.players[0].Id);
	}

	[Fact]
	public void APlayerWithoutTrainingIsRefusedARoom()
	{
		StartWithData();
		Account("me");
		LogIn("me");
		Choose(0, 0);
		Until(() => Message != null);
		Assert.Equal("Hãy hoàn thành huấn luyện trước", Message);
		// Under the box, the wait screen draws its spinner and tip; the box's OK shows the room list, and closing the
		// list (a tap beside it) goes back the lobby's way, which enters the base.
		Assert.Contains(FrameLog.Items, i => i.StartsWith("Texture res/x3/gui2/busy"));
		Ok();
		Until(() => P.IsExpanded);
		Tap(1150, 400);
		InLobby();
	}

	[Fact]
	public void ReadyShowsOnBothScreens()
	{
		Peer you = InYourRoom();
		Room.Notify(1007, null);
		In ready = you.Expect(16);
		Assert.Equal((MyId, true), (ready.I(), ready.Z()));
		Until(() => GameBoard.players[1].HasTag);
		BattleTests.Frames(1);
		Assert.True(Shows("ok"));
	}

	[Fact]
	public void StartIsRefusedWhileSomeoneIsNotReady()
	{
		YouInMyRoom();
		Room.Notify(1008, null);
		Until(() => Message != null);
		Assert.Equal("Còn người chơi chưa sẵn sàng", Message);
	}

	[Fact]
	public void ABetUnreadiesEveryoneOnBothScreens()
	{
		Peer you = YouInMyRoom();
		you.Send(new Out(16).Z(true));
		Until(() => GameBoard.players[1].HasTag);
		Room.Notify(1026, null);
		Pick(1);
		Assert.Equal(200, you.Expect(19).I());
		Until(() => !GameBoard.players[1].HasTag);
		BattleTests.Frames(1);
		Assert.True(Shows("200"));
	}

	[Fact]
	public void ChatShowsOverTheSendersSeatOnTheOtherScreen()
	{
		Peer you = InYourRoom();
		GameMain.InputDialogBox.MainItem.ResetWithText("hi");
		Room.Notify(1002, null);
		In chat = you.Expect(9);
		Assert.Equal(("hi", MyId), (chat.U(), chat.I()));
		you.Send(new Out(9).U("yo"));
		Until(() => Shows("yo"));
	}

	[Fact]
	public void KickingEmptiesTheSeat()
	{
		Peer you = YouInMyRoom();
		Room.Notify(1031, null);
		Pick(0);
		Assert.Equal(you.Id, you.Expect(11).I());
		Until(() => GameBoard.players[1].Id == -1);
	}

	[Fact]
	public void TheKickedPlayerIsToldAndGoesBackToTheLobby()
	{
		Peer you = InYourRoom();
		you.Send(new Out(11).I(MyId));
		Until(() => Message != null);
		Assert.Equal("Bạn đã bị mời ra khỏi phòng", Message);
		Ok();
		InLobby();
	}

	[Fact]
	public void AnInvitationInTheLobbyJoinsTheRoom()
	{
		Lobby();
		Peer you = Host("you");
		you.Send(new Out(78).Z(true).I(-1));
		Until(() => GameMain.ActiveDisplay == GameMain.MessageBox);
		Assert.Equal("you mời bạn vào Phòng 1", string.Join(" ", GameMain.MessageBox.Text));
		GameMain.MessageBox.UpperPart.CommitAction();
		InRoom();
		Assert.Equal(you.Id, GameBoard.players[0].Id);
	}

	// Me in a new room of mine.
	void MyRoom()
	{
		Lobby();
		List();
		FirstRow();
		InRoom();
	}

	// Runs frames until the stand-in's only room holds.
	void UntilTheRoom(System.Func<GameServer.Room, bool> holds) => Until(() => { lock (server.Lock) return holds(server.Rooms.Single()); });

	[Fact]
	public void APasswordKeepsOutAllButTheInvited()
	{
		MyRoom();
		Room.Notify(1028, null);
		Enter("pw");
		UntilTheRoom(r => r.Password == "pw");
		Peer you = Other("you");
		you.Send(new Out(8).B(0).B(1).U(""));
		Assert.Equal("Phòng có mật khẩu", you.Expect(8, 0).U());
		Room.Notify(1006, null);
		you.Expect(78);
		you.Send(new Out(8).B(0).B(1).U(""));
		you.Expect(8, 1);
	}

	[Fact]
	public void TheRoomsNameShowsInTheList()
	{
		MyRoom();
		Room.Notify(1030, null);
		Enter("ab");
		UntilTheRoom(r => r.Name == "ab");
		Peer you = Other("you");
		you.Send(new Out(-28).B(0));
		In list = you.Expect(-28, 0);
		Assert.Contains("ab", Enumerable.Range(0, list.B()).Select(_ => { list.B(); list.B(); list.B(); string name = list.U(); list.U(); list.I(); return name; }).ToArray());
	}

	[Fact]
	public void ASmallerRoomMovesThePlayersPastItsSeatsButNotBelowThePlayersIn()
	{
		MyRoom();
		Peer you = Other("you"), him = Other("him");
		foreach (Peer p in new[] { you, him })
		{
			p.Send(new Out(8).B(0).B(1).U(""));
			p.Expect(8, 1);
		}
		Until(() => GameBoard.players[2] != null);
		Room.Notify(1029, null);
		Pick(3);
		Until(() => Message != null);
		Assert.Equal("Phòng đang có 3 người", Message);
		GameMain.ClearActiveDisplay();
		you.Send(new Out(71));
		Until(() => GameBoard.players[1].Id == -1);
		Room.Notify(1029, null);
		Pick(3);
		Until(() => GameBoard.players[1].Id == him.Id);
		Assert.Null(GameBoard.players[2]);
	}

	[Fact]
	public void ANewMapLoadsItsTilesOnBoth()
	{
		Peer you = YouInMyRoom();
		Room.Notify(1005, null);
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);
		Assert.Equal(1, you.Expect(75).B());
		Until(() => RoomScreen.SelectedPage == 1 && BattleMap.imageEntries.LengthOrZero() == 1);
		BattleTests.Frames(1);
		Assert.True(Shows("Sa mạc"));
	}

	[Fact]
	public void LeavingShowsAMessageThenTheLobbyAndEmptiesTheSeatOnTheOther()
	{
		Peer you = InYourRoom();
		Room.Notify(1003, null);
		Assert.Equal(MyId, you.Expect(71).I());
		Until(() => Message != null);
		Assert.Equal("Bạn đã rời phòng", Message);
		Ok();
		InLobby();
	}

	[Fact]
	public void ExitToTheLobbyEmptiesTheSeatOnTheOther()
	{
		Peer you = InYourRoom();
		Room.Notify(1009, null);
		InLobby();
		In gone = you.Expect(15);
		Assert.Equal((MyId, "", you.Id), (gone.I(), gone.U(), gone.I()));
	}

	[Fact]
	public void TheHostPassesOnWhenTheHostGoes()
	{
		Peer you = InYourRoom();
		you.Dispose();
		Until(() => GameBoard.players[0].Id == -1);
		BattleTests.Frames(1);
		Assert.True(Shows("Host") && Shows("Start"));
	}
}
