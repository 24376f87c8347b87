using System;
using System.Linq;
using GameServer;
using Xunit;

// Friends, chat, clan, ranking and achievements against the server stand-in; another player is a Peer.
public class SocialTests : Served
{
	static InventoryPanel Panel => GameMain.MainPanel;

	// Logs in as name (an account with its character) and picks the lobby's rows, one menu level after another.
	void Lobby(string name = "tester")
	{
		Account(name);
		LogIn(name);
		Assert.IsType<MainMenuScreen3>(GameMain.CurrentScreen);
	}

	static void Choose(params int[] rows)
	{
		MainMenuScreen3 m = MainMenuScreen3.Instance;
		m.ShowMenuPage(0, 0);
		foreach (int r in rows) { m.SelectedIndex = r; m.Notify(1002, null); }
	}

	[Fact]
	public void AFriendAddedInTheBaseShowsInTheListOnline()
	{
		StartWithData();
		Account("buddy");
		Lobby();
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		GameMain.AnimationTimer.Notify(10, new Character { Id = buddy.Id });
		Until(() => Message == "Đã kết bạn với buddy");
		GameMain.ClearActiveDisplay();
		Choose(2, 0);
		Until(() => Panel.ViewMode == 9 && Shows("buddy"));
		Character friend = (Character)Panel.FriendList.ReadAt(0);
		Assert.Equal((buddy.Id, 1), (friend.Id, friend.OnlineStatus));
	}

	[Fact]
	public void APrivateMessageIsUnreadUntilTheChatOpensAndTheReplyReachesTheSender()
	{
		StartWithData();
		Account("buddy");
		Lobby();
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		buddy.Send(new Out(5).I(GameBootstrap.MainHandler.Id).U("psst"));
		Until(() => Panel.MessageCount == 1 && Shows("1\""));
		Choose(2, 1);
		Until(() => Panel.ViewMode == 6 && Shows("psst"));
		Assert.Equal(0, Panel.MessageCount);
		MenuEntry from = (MenuEntry)Panel.ItemList.ReadAt(1);
		Assert.Equal((buddy.Id, "buddy"), (from.SlotIndex, from.Title));
		Panel.Notify(1032, from);
		GameMain.InputDialogBox.MainItem.ResetWithText("hello");
		GameMain.InputDialogBox.MainPart.CommitAction();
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
		Account("tester").Gems = 15;
		LogIn("tester");
		using Peer buddy = Peer.LogIn(server.Port, "buddy");
		Choose(2, 1);
		foreach (string text in new[] { "hi all", "again" })
		{
			Panel.Notify(1035, null);
			GameMain.InputDialogBox.MainItem.ResetWithText(text);
			GameMain.InputDialogBox.MainPart.CommitAction();
		}
		In m = buddy.Expect(5, 0);
		Assert.Equal((GameBootstrap.MainHandler.Id, "tester", "hi all", 50), (m.I(), m.U(), m.U(), m.I()));
		Until(() => Message == "Không đủ ngọc để chat thế giới");
		Assert.Equal("5", GameBootstrap.MainHandler.GemText);
		Assert.Throws<TimeoutException>(() => buddy.Expect(5, 0, 300));
	}

	[Fact]
	public void TheRankingListsThePlayersByExperienceWithThePlayersOwnRow()
	{
		StartWithData();
		Account("ace").Experience = 500;
		Account("newbie");
		Account("tester").Experience = 100;
		LogIn("tester");
		Choose(2, 2);
		Until(() => Panel.ViewMode == 18 && Shows("2. tester"));
		Assert.Equal(new[] { "ace", "tester", "newbie" }, Character.pieceGrid[0].Select(c => c.Name));
		Assert.Equal(("500 KN", 1, 0), (Character.pieceGrid[0][0].statusText, Character.pieceGrid[0][1].OnlineStatus, Character.pieceGrid[0][2].OnlineStatus));
	}

	[Fact]
	public void AnAchievementDoneIsClaimedOnceForItsGems()
	{
		StartWithData();
		Account("buddy");
		Lobby();
		GameClient.GetInstance().SendFriend(1, server.FindPlayer(1).Id);
		Choose(2, 4);
		Until(() => Panel.ViewMode == 22 && Shows("Kết bạn"));
		ItemInfo3 friends = (ItemInfo3)Panel.ExpandedMenu.ReadAt(0);
		Assert.Equal((1, 1, 1, 100), (friends.Status, friends.Current, friends.Maximum, friends.Durability));
		foreach (string answer in new[] { "Nhận 5 ngọc từ thành tích Kết bạn", "Đã nhận thưởng thành tích này" })
		{
			GameMain.ClearActiveDisplay();
			Panel.Notify(70001, friends);
			Until(() => Message == answer);
		}
		Assert.Equal(("55", 0), (GameBootstrap.MainHandler.GemText, ((ItemInfo3)Panel.ExpandedMenu.ReadAt(0)).Status));
	}
}
