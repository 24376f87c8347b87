using System;
using System.Linq;
using GameServer;
using Xunit;

// Friends, chat, clan, ranking and achievements against the server stand-in; another player is a Peer.
public class SocialTests : Served
{
	/// <summary>
	/// The lobby's shared panel; ViewMode tells which view it currently shows.
	/// </summary>
	static InventoryPanel Panel => GameMain.MainPanel;

	// Logs in as tester (an account with its character, see Account) and reaches the lobby, with its clan if it has one.
	void Lobby()
	{
		LogIn("tester");
		Assert.IsType<MainMenuScreen3>(GameMain.CurrentScreen);
		// A player without a clan returns here, because Bubble is only filled once the clan's data
		// arrives.
		lock (server.Lock)
			if (server.FindAccount("tester").Player.Clan == null) return;
		Until(() => Character.Current.Bubble != null);
	}

	// Picks the lobby's rows, one menu level after another.
	static void Choose(params int[] rows)
	{
		MainMenuScreen3 m = MainMenuScreen3.Instance;
		// Resets to the first page so the rows are always counted from the same starting point.
		m.ShowMenuPage(0, 0);
		foreach (int r in rows) { m.SelectedIndex = r; m.Notify(1002, null); }
	}


	// Types text into the open input box.
	static void Type(string text) => GameMain.InputDialogBox.MainItem.ResetWithText(text);

	// The base's "add friend" (only the command is given: the base's world, where the other player stands, is not set up here).
	[Fact]
	public void AFriendAddedInTheBaseShowsInTheListOnline()
	{
		StartWithData();
		Account("buddy");
		Account("tester");
		Lobby();
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		// Only the Id is set; the reply still names buddy, so the name comes from the server.
		GameMain.AnimationTimer.Notify(10, new Character { Id = buddy.Id });
		Until(() => Message == "Đã kết bạn với buddy");
		// Closes the message box so that Choose acts on the lobby and not on the box.
		GameMain.ClearActiveDisplay();
		Choose(2, 0);
		Until(() => Panel.ViewMode == 9 && Shows("buddy"));
		Character friend = (Character)Panel.FriendList.ReadAt(0);
		// Status 1 because buddy's Peer is connected; the offline friend in AFriendIsAddedOnce
		// shows 0.
		Assert.Equal((buddy.Id, 1), (friend.Id, friend.OnlineStatus));
	}

	[Fact]
	public void APrivateMessageIsUnreadUntilTheChatOpensAndTheReplyReachesTheSender()
	{
		StartWithData();
		Account("buddy");
		Account("tester");
		Lobby();
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		// A private message to tester: the recipient's id, then the text.
		buddy.Send(new Out(5).I(GameBootstrap.MainHandler.Id).U("psst"));
		// The lobby's unread badge.
		Until(() => Panel.MessageCount == 1 && Shows("1\""));
		Choose(2, 1);
		Until(() => Panel.ViewMode == 6 && Shows("psst"));
		Assert.Equal(0, Panel.MessageCount);
		// Row 1 is buddy's conversation, and its SlotIndex holds the sender's id.
		MenuEntry from = (MenuEntry)Panel.ItemList.ReadAt(1);
		Assert.Equal((buddy.Id, "buddy"), (from.SlotIndex, from.Title));
		Panel.Notify(1032, from);
		Type("hello");
		GameMain.InputDialogBox.MainPart.CommitAction();
		// The first matching message is read and dropped; the second one carries tester's reply.
		buddy.Expect(5, 0);
		In m = buddy.Expect(5, 0);
		Assert.Equal((GameBootstrap.MainHandler.Id, "tester", "hello"), (m.I(), m.U(), m.U()));
		Until(() => Shows("hello"));
	}

	[Fact]
	public void WorldChatReachesEveryoneAndCostsGemsUntilThereAreTooFew()
	{
		StartWithData();
		Account("buddy");
		// 15 gems pay for one world message and leave 5 (see the assertion below), which is too
		// few for the second.
		Account("tester").Gems = 15;
		LogIn("tester");
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		Choose(2, 1);
		foreach (string text in new[] { "hi all", "again" })
		{
			Panel.Notify(1035, null);
			Type(text);
			GameMain.InputDialogBox.MainPart.CommitAction();
		}
		In m = buddy.Expect(5, 0);
		Assert.Equal((GameBootstrap.MainHandler.Id, "tester", "hi all", 50), (m.I(), m.U(), m.U(), m.I()));
		Until(() => Message == "Không đủ ngọc để chat thế giới");
		Assert.Equal("5", GameBootstrap.MainHandler.GemText);
		// The refused second message must never reach buddy.
		Assert.Throws<TimeoutException>(() => buddy.Expect(5, 0, 300));
	}

	[Fact]
	public void TheRankingListsThePlayersByExperienceWithThePlayersOwnRow()
	{
		StartWithData();
		Account("ace").Experience = 500;
		Account("newbie");
		// Experience 500, 100 and the default give the order ace, tester, newbie, so tester's own
		// row is "2. tester".
		Account("tester").Experience = 100;
		LogIn("tester");
		Choose(2, 2);
		Until(() => Panel.ViewMode == 18 && Shows("2. tester"));
		Assert.Equal(new[] { "ace", "tester", "newbie" }, Character.pieceGrid[0].Select(c => c.Name));
		// Only tester is logged in, so its row is online (1) and newbie's is not (0).
		Assert.Equal(("500 KN", 1, 0), (Character.pieceGrid[0][0].statusText, Character.pieceGrid[0][1].OnlineStatus, Character.pieceGrid[0][2].OnlineStatus));
	}

	[Fact]
	public void AnAchievementDoneIsClaimedOnceForItsGems()
	{
		StartWithData();
		// With buddy already a friend, the friend achievement is complete: 1 of 1.
		Account("tester").Friends.Add(Account("buddy").Id);
		Lobby();
		Choose(2, 4);
		Until(() => Panel.ViewMode == 22 && Shows("Kết bạn"));
		ItemInfo3 friends = (ItemInfo3)Panel.ExpandedMenu.ReadAt(0);
		Assert.Equal((1, 1, 1, 100), (friends.Status, friends.Current, friends.Maximum, friends.Durability));
		// Claiming twice must pay once: the first claim gives the reward, and the second is
		// refused.
		foreach (string answer in new[] { "Nhận 5 ngọc từ thành tích Kết bạn", "Đã nhận thưởng thành tích này" })
		{
			GameMain.ClearActiveDisplay();
			Panel.Notify(70001, friends);
			Until(() => Message == answer);
		}
		// 55 after a 5-gem reward means the account held 50 before the claim; Status drops to 0
		// once claimed.
		Assert.Equal(("55", 0), (GameBootstrap.MainHandler.GemText, ((ItemInfo3)Panel.ExpandedMenu.ReadAt(0)).Status));
	}

	[Fact]
	public void AFriendIsAddedOnceAndRemovedFromTheList()
	{
		StartWithData();
		Account("buddy").Experience = 100;
		Account("tester");
		Lobby();
		// Relies on buddy being the first account created, with id 1.
		Character buddy = new Character { Id = 1 };
		foreach (string answer in new[] { "Đã kết bạn với buddy", "buddy đã là bạn của bạn" })
		{
			GameMain.AnimationTimer.Notify(10, buddy);
			Until(() => Message == answer);
			GameMain.ClearActiveDisplay();
		}
		Choose(2, 0);
		Until(() => Shows("buddy"));
		Assert.Equal(0, ((Character)Panel.FriendList.ReadAt(0)).OnlineStatus);
		Panel.Notify(1070, Panel.FriendList.ReadAt(0));
		Until(() => Message == "Đã xóa buddy khỏi danh sách bạn" && Panel.FriendList.LengthOrZero() == 0);
		GameMain.ClearActiveDisplay();
		// Shows reads the last frame, so one frame runs after the box closes.
		BattleTests.Frames(1);
		Assert.True(Shows("Bạn có thể kết bạn bằng cách chọn"));
	}

	// Opens the clan view from the lobby and waits for its replies.
	static void OpenClan()
	{
		Choose(2, 3);
		// The clan view is ready once its wait overlay has gone.
		Until(() => Panel.ViewMode == 21 && !MessageOverlay.IsVisible);
	}

	// The clan Wolves on the stand-in, led by the first of members; the others are members.
	Clan Wolves(params GameServer.Player[] members)
	{
		lock (server.Lock)
		{
			Clan c = new Clan { Id = ++server.LastClanId, Name = "Wolves", Emblem = -1 };
			server.Clans.Add(c);
			foreach (GameServer.Player p in members)
			{
				p.Clan = c;
				// Role 0 is given to the first member as leader, and role 2 to every later one.
				p.Role = c.Members.Count == 0 ? 0 : 2;
				c.Members.Add(p);
			}
			return c;
		}
	}

	// Another clan, first on the stand-in but ranked after Wolves: requests name Wolves by its id, which is read once.
	void FirstClan()
	{
		// Bears has only bear as a member and is never joined.
		lock (server.Lock) server.Clans.Insert(0, new Clan { Id = 99, Name = "Bears", Members = { Account("bear") } });
	}

	[Fact]
	public void AClanIsCreatedWithItsEmblemAndName()
	{
		StartWithData();
		Account("tester");
		Lobby();
		OpenClan();
		Assert.True(Shows("Biệt") && Shows("Xếp") && Shows("Cửa") && Shows("Vật"));
		// An empty name is refused with a message.
		Panel.Notify(6002, null);
		Panel.Notify(1006, null);
		Assert.Equal("TitleEmpty", Message);
		Panel.Notify(6002, null);
		Type("Team");
		Panel.Notify(1006, null);
		// After the name is accepted, the panel moves on to the emblem colour step.
		Until(() => Panel.ExpandedPanel.NeedsRedraw && Shows("Màu 1"));
		Panel.ExpandedPanel.Notify(1, null);
		Until(() => Message == "Đã lập biệt đội Team");
		// The new clan keeps the Title that was typed, and its creator becomes role 0.
		Assert.Equal(("Team", -1, 0), (Character.Current.Bubble.Title, Character.Current.Bubble.Attack, Character.Current.Role));
		GameMain.ClearActiveDisplay();
		Until(() => Shows("ChatListTitle"));
	}

	[Fact]
	public void AClanFoundByNameTakesThePlayerWhenItsLeaderAccepts()
	{
		StartWithData();
		Wolves(Account("boss"));
		FirstClan();
		Account("tester");
		Lobby();
		using Peer boss = Peer.LogIn(server.Port, "boss");
		OpenClan();
		Type("wol");
		// A lower-case fragment of the name is enough to find Wolves.
		Panel.Notify(2006, null);
		Until(() => Shows("Wolves"));
		Panel.Notify(4000, Panel.EquippedSlots[0]);
		// The leader receives the request as a request id, then the applicant's id; the leader
		// answers with that id and 1.
		In request = boss.Expect(-106, 2);
		int id = request.I();
		Assert.Equal(GameBootstrap.MainHandler.Id, request.I());
		boss.Send(new Out(-104).I(id).B(1));
		Until(() => Character.Current.Bubble?.Title == "Wolves" && Shows("ChatListTitle"));
		// Tester joins as role 2, and the member list now holds boss and tester.
		Assert.Equal((2, 2), (Character.Current.Role, Panel.BackpackInventory.LengthOrZero()));
	}

	[Fact]
	public void TheLeaderAcceptsARequestOnTheClansBoard()
	{
		StartWithData();
		Account("pup");
		Clan wolves = Wolves(Account("tester"));
		Lobby();
		using Peer pup = Peer.LogIn(server.Port, "pup");
		// Pup asks to join Wolves by its id.
		pup.Send(new Out(-106).B(2).I(wolves.Id));
		OpenClan();
		Until(() => Shows("AcceptOption"));
		// The accept button's screen position in the clan board.
		Tap(331, 345);
		Until(() => Message == "pup đã vào biệt đội" && Panel.BackpackInventory.LengthOrZero() == 2);
		In joined = pup.Expect(-104);
		// The answer's flag is true, then an int and a short are skipped before the clan name.
		Assert.True(joined.Z());
		joined.I();
		joined.S();
		Assert.Equal("Wolves", joined.U());
	}

	[Fact]
	public void ClanChatReachesTheOtherMember()
	{
		StartWithData();
		Wolves(Account("tester"), Account("pup"));
		Lobby();
		using Peer pup = Peer.LogIn(server.Port, "pup");
		OpenClan();
		pup.Send(new Out(-106).B(0).U("hi boss"));
		Until(() => Shows("hi boss"));
		// The message's detail: the sender as a member (its power), then the text.
		Tap(150, 350);
		Until(() => Shows("CloseText") && Shows("LEBCOPMEFHI: 0"));
		Type("welcome");
		Panel.Notify(2007, null);
		pup.Expect(-106, 0);
		// As above, the first message is dropped; the fields are then read in their sent order up
		// to the text.
		In m = pup.Expect(-106, 0);
		m.I();
		Assert.Equal((GameBootstrap.MainHandler.Id, "tester"), (m.I(), m.U()));
		m.B();
		m.I();
		Assert.Equal("welcome", m.U());
		Until(() => Shows("welcome"));
	}

	[Fact]
	public void AClanInTheRankingShowsItsMembers()
	{
		StartWithData();
		Wolves(Account("tester"), Account("pup"));
		FirstClan();
		Lobby();
		OpenClan();
		// Opens the ranking tab; Wolves must rank first even though Bears comes first in the
		// server list.
		Tap(190, 20);
		Until(() => Shows("1.Wolves"));
		Tap(250, 200);
		Until(() => Shows("UseText"));
		Tap(154, 516);
		Until(() => Panel.HasSelection2 && Panel.ActiveSubList.LengthOrZero() == 2 && Shows("pup"));
	}

	[Fact]
	public void AClanFoundOnTheClanTabShowsItsMembers()
	{
		StartWithData();
		Wolves(Account("boss"), Account("pup"));
		FirstClan();
		Account("tester");
		Lobby();
		OpenClan();
		Until(() => Shows("Wolves"));
		// The list's header row, then Wolves' row, and its UseText.
		Tap(100, 290);
		Tap(265, 350);
		// The row is tapped twice: the first tap selects it and the second shows UseText.
		Tap(265, 350);
		Until(() => Shows("UseText"));
		TapLabel("UseText");
		Until(() => Shows("boss") && Shows("pup") && Shows("ClanTitle"));
	}

	[Fact]
	public void TheLeaderPromotesAndExpelsAMember()
	{
		StartWithData();
		Wolves(Account("tester"), Account("pup"));
		Lobby();
		using Peer pup = Peer.LogIn(server.Port, "pup");
		OpenClan();
		TextLookup member = (TextLookup)Panel.BackpackInventory.ReadAt(1);
		Panel.Notify(5002, member);
		Until(() => Message == "Đã đổi vai trò của pup");
		// After the role change, pup's Category in the member list is 1.
		Assert.Equal(1, ((TextLookup)Panel.BackpackInventory.ReadAt(1)).Category);
		// The members (row 0's second button), then pup's row: its info names the deputy's role.
		GameMain.ClearActiveDisplay();
		Tap(322, 200);
		Until(() => Panel.IsMenuMode);
		Tap(200, 430);
		Until(() => Shows("GetFallbackText"));
		Panel.Notify(5001, member);
		Until(() => Message == "Đã khai trừ pup" && Panel.BackpackInventory.LengthOrZero() == 1);
		pup.Expect(-110);
		// Pup is sent two messages with this code, and in the second the flag is false.
		Assert.False(pup.Expect(-110).Z());
	}

	[Fact]
	public void OnlyTheLeaderExpelsAndAfterTheLeaderLeavesTheDeputyLeads()
	{
		StartWithData();
		Clan wolves = Wolves(Account("boss"), Account("tester"), Account("pup"));
		// Tester, the second account, is made role 1, so its own expel attempt must be refused.
		lock (server.Lock) server.FindPlayer(2).Role = 1;
		Lobby();
		using Peer boss = Peer.LogIn(server.Port, "boss");
		OpenClan();
		Panel.Notify(5001, Panel.BackpackInventory.ReadAt(2));
		Until(() => Message == "Không thể làm điều này");
		boss.Send(new Out(-109));
		// Once boss leaves, tester becomes role 0 and two members remain.
		Until(() => Character.Current.Role == 0 && Panel.BackpackInventory.LengthOrZero() == 2);
		Assert.Equal("tester", wolves.Leader.Name);
	}

	// The chat view's "Chat" button (its "Chat thế giới" row) is not left to the clan list, where it stood on a clan's row.
	[Fact]
	public void NoChatButtonIsLeftInTheClanList()
	{
		StartWithData();
		Wolves(Account("boss"));
		Account("tester");
		Lobby();
		Choose(2, 1);
		Until(() => Shows("Chat thế giới"));
		BattleTests.Frames(30);
		TapLabel("Chat thế giới");
		Until(() => Shows("Chat\""));
		// Two taps outside the chat close it before the clan view opens.
		Tap(1000, 400);
		Tap(1000, 400);
		OpenClan();
		Until(() => Shows("Wolves"));
		// The list's header row, then Wolves' row.
		Tap(100, 290);
		Tap(265, 350);
		BattleTests.Frames(1);
		// After the first tap on Wolves' row, the world chat label must not appear in the clan
		// list.
		Assert.False(Shows("Chat thế giới"));
		Tap(265, 350);
		Until(() => Shows("UseText"));
	}

	[Fact]
	public void TheLeaderChangesTheSlogan()
	{
		StartWithData();
		Wolves(Account("tester"));
		Lobby();
		OpenClan();
		Type("Together");
		Panel.Notify(2004, null);
		// The new slogan shows up as the clan Bubble's Subtitle.
		Until(() => Message == "Đã đổi khẩu hiệu" && Character.Current.Bubble.Subtitle == "Together");
	}

	[Fact]
	public void AMemberLeavesTheClanAndSeesTheClansToJoin()
	{
		StartWithData();
		Wolves(Account("boss"), Account("tester"));
		Lobby();
		OpenClan();
		Panel.Notify(1202, null);
		Until(() => Message == "Đã rời biệt đội Wolves" && Character.Current.Bubble == null);
		GameMain.ClearActiveDisplay();
		// Having left, the player sees the create button and the clans it could join.
		Until(() => Shows("CreateGroupButton") && Shows("Wolves"));
	}

	[Fact]
	public void TheClanShopTabListsItsItems()
	{
		StartWithData();
		Wolves(Account("tester"));
		Lobby();
		OpenClan();
		// The tab strip's shop tab, tapped by its screen position.
		Tap(318, 20);
		Until(() => Shows("Hồi máu") && Shows("Ngọc"));
	}

	// The base's NPC 1 opens the clan view as the lobby does (the base itself is put by hand, without its world).
	[Fact]
	public void TheBasesNpcOpensTheClanView()
	{
		StartWithData();
		Wolves(Account("tester"));
		Lobby();
		// Code 15 is the base NPC's command; the clan view must open fully expanded, as it does
		// from the lobby.
		GameMain.AnimationTimer.Notify(15, null);
		Until(() => Panel.ViewMode == 21 && !MessageOverlay.IsVisible);
		BattleTests.Frames(30);
		Assert.True(Panel.IsExpanded && Shows("ChatListTitle"));
	}
}
