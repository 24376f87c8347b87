using System;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

// The items, the shops and trading against the server stand-in. A new character owns: worn Mũ (slot 0) and Súng (slot
// 5, worn down to 60); in the bag Áo, 3 Hồi máu, 4 Ngọc and a Rương may mắn; Giày in the chest; a Hồi máu in the
// backpack; 5000 gold, 50 gems and 5 stat points.
public class ItemTests : Served
{
	static InventoryPanel P => GameMain.MainPanel;
	static InventoryPanel Sub => GameMain.SubPanel;
	static void Row(InventoryPanel p, int r) => typeof(InventoryPanel).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, r);
	static int BagRow(string name) => 7 + Array.FindIndex(Character.BagItems, i => i.Owner.Name == name);
	static string[] Names(ItemInfo2[] items) => items.Select(i => i?.Owner.Name).ToArray();

	/// <summary>Logs in as a new account, with its items arrived; returns its character on the stand-in.</summary>
	GameServer.Player Enter(string name = "tester")
	{
		StartWithData();
		GameServer.Player me = Account(name);
		Character.BagItems = null;
		GameMain.SubPanel = null;
		LogIn(name);
		Until(() => Character.BagItems != null);
		return me;
	}

	/// <summary>Picks lobby rows with the OK soft key, one menu level after another.</summary>
	static void Choose(params int[] rows)
	{
		foreach (int r in rows) { MainMenuScreen3.Instance.SelectedIndex = r; MainMenuScreen3.Instance.Notify(1002, null); }
	}

	/// <summary>Runs a job on a panel row and waits for the stand-in's reply (new lists); returns its message, closed.</summary>
	static string Job(InventoryPanel p, int row, int id, object tag = null)
	{
		ItemInfo2[] before = Character.BagItems;
		Row(p, row);
		p.Notify(id, tag);
		Until(() => Character.BagItems != before);
		string m = Message;
		GameMain.ClearActiveDisplay();
		return m;
	}

	T Locked<T>(Func<T> f) { lock (server.Lock) return f(); }

	[Fact]
	public void TheItemsComeWithTheLoginAndHanhTrangShowsThem()
	{
		Enter();
		Choose(0, 3);
		Until(() => Sub.ClipInsetX == Sub.IndentLimit);
		Assert.Equal((2, 4), (P.ViewMode, Sub.ViewMode));
		Assert.Equal(new[] { "Mũ", null, null, null, null, "Súng", null }, Names(Character.EquippedItems));
		Assert.Equal(new[] { "Áo", "Hồi máu", "Ngọc", "Rương may mắn" }, Names(Character.BagItems));
		Assert.Equal(7 + 4, Sub.RowCount);
		Assert.True(Shows("Giày") && Shows("Mũ") && Shows("Súng") && Shows("Áo") && Shows("25g") && Shows("Rương may mắn"));
		Assert.Equal(("5.000", "50", 5), (GameBootstrap.MainHandler.CoinText, GameBootstrap.MainHandler.GemText, GameBootstrap.MainHandler.PotentialPoints));
	}

	[Fact]
	public void TheBaseMenusTabsShowTheBagTheBackpackAndTheChest()
	{
		Enter();
		// The base's top-left corner opens this menu (the base itself is the base world's job).
		P.ShowMainMenu();
		P.Initialize();
		Assert.Equal(7 + 4, P.RowCount);
		foreach (var (tab, rows, shown) in new[] { (1, 1, "Hồi máu"), (2, 1, "Giày") })
		{
			// A tap on the tab's caption.
			Input.mousePosition = new Vector3(3 * (tab * 43 + 1) + 60, Screen.height - 45, 0);
			Input.MouseHeld.Add(0); Input.MouseDown.Add(0); BattleTests.Frames(1); Input.MouseDown.Clear();
			Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); BattleTests.Frames(2); Input.MouseUp.Clear();
			Assert.Equal((tab, rows), (P.TabIndex, P.RowCount));
			Assert.True(Shows(shown));
		}
	}

	[Fact]
	public void WearingABagItemPutsTheWornOneInItsPlace()
	{
		GameServer.Player me = Enter();
		lock (server.Lock) me.Bag.Add(new Item(0) { Upgrade = 2 });
		Choose(0, 3);
		Until(() => Sub.ClipInsetX == Sub.IndentLimit);
		Job(Sub, 7 + 4, 1051);
		Assert.Equal(2, Character.EquippedItems[0].UpgradeLevel);
		Assert.Equal(new[] { "Áo", "Hồi máu", "Ngọc", "Rương may mắn", "Mũ" }, Names(Character.BagItems));
		// The view counts its rows again where it stands.
		Assert.Equal((4, 7 + 5, Sub.IndentLimit), (Sub.ViewMode, Sub.RowCount, Sub.ClipInsetX));
		BattleTests.Frames(1);
		Assert.True(Shows("Mũ +2"));
	}

	[Fact]
	public void WhatIsNotWornIsNotPutOn()
	{
		Enter();
		Choose(0, 3);
		Assert.Equal("Không thể trang bị Rương may mắn", Job(Sub, BagRow("Rương may mắn"), 1051));
		Assert.Equal(4, Character.BagItems.Length);
	}

	[Fact]
	public void ItemsGoOffToTheChestBackAndToTheBackpackAndAreDeletedThere()
	{
		GameServer.Player me = Enter();
		Choose(0, 3);
		Job(Sub, 5, 1050);
		Assert.Null(Character.EquippedItems[5]);
		Job(Sub, BagRow("Súng"), 1052);
		Assert.Equal(new[] { "Giày", "Súng" }, Names(Character.BoxItems));
		Assert.Equal(2, P.RowCount);
		Job(P, 0, 1053);
		Assert.Equal(new[] { "Súng" }, Names(Character.BoxItems));
		Job(Sub, BagRow("Hồi máu"), 1054);
		Assert.Equal(new[] { "Hồi máu", "Hồi máu" }, Names(Character.EmptyItems));
		Job(P, 0, 1056);
		Assert.Equal(1, Character.EmptyItems.Length);
		Assert.Equal((4, 1, 1), Locked(() => (me.Bag.Count, me.Chest.Count, me.Backpack.Count)));
	}

	[Fact]
	public void TheLuckyChestOpensOnTheBaseAndGivesOneOfItsPrizes()
	{
		Enter();
		Choose(0, 3);
		Row(Sub, BagRow("Rương may mắn"));
		Sub.Notify(1059, null);
		Until(() => GameMain.AnimationTimer.InMenu);
		Assert.DoesNotContain("Rương may mắn", Names(Character.BagItems));
		// On the base (its entry is the base world's job) a cell is chosen, then the grid's button opens it.
		GameMain.AnimationTimer.SelectedIndex = 4;
		GameMain.AnimationTimer.Notify(33, null);
		Until(() => Message != null);
		string won = Message.Replace("Bạn nhận được ", "");
		Assert.Contains(won, Names(Character.BagItems));
	}

	[Fact]
	public void OnlyTheLuckyChestIsUsedHere()
	{
		Enter();
		Choose(0, 3);
		Assert.Equal("Không thể sử dụng vật phẩm này", Job(Sub, 0, 1093));
		Assert.False(GameMain.AnimationTimer.InMenu);
	}

	[Fact]
	public void SellingInTheShopsBagTabPaysHalfThePrice()
	{
		GameServer.Player me = Enter();
		Choose(1, 0);
		Until(() => P.ViewMode == 0 && P.IsExpanded);
		P.TabIndex = Character.pieceImageGrid.Length;
		P.InitializeTabRows();
		Assert.Equal("Đã bán Áo được 100 xu", Job(P, BagRow("Áo"), 1058));
		Assert.Equal(("5.100", 7 + 3), (GameBootstrap.MainHandler.CoinText, P.RowCount));
		Assert.Equal(5100, Locked(() => me.Coins));
	}

	[Fact]
	public void QuanDungListsItsTabsAndTurnsItsPages()
	{
		Enter();
		Choose(1, 0);
		Until(() => P.ViewMode == 0 && P.IsExpanded);
		Assert.Equal(new[] { "Hồi máu", "Tiếp sức" }, Names(Character.pieceImageGrid[0]));
		Assert.Equal(new[] { 2, 1, 1 }, InventoryPanel.CategoryCounts);
		BattleTests.Frames(1);
		Assert.True(Shows("Chọn một vật phẩm (Trang 1/2)") && Shows("Tiếp sức"));
		// Down past the last row asks for the next page.
		for (int i = 0; i < 4 && InventoryPanel.ItemCounts[0] == 0; i++)
		{
			BattleTests.Press(KeyCode.DownArrow, 1);
			System.Threading.SpinWait.SpinUntil(() => { BattleTests.Frames(1); return InventoryPanel.ItemCounts[0] == 1; }, 300);
		}
		Assert.Equal(1, InventoryPanel.ItemCounts[0]);
		Assert.Equal(new[] { "Bom khói" }, Names(Character.pieceImageGrid[0]));
		Assert.Equal(1, P.RowCount);
	}

	[Fact]
	public void BuyingTakesThePriceAndPutsTheItemInTheBag()
	{
		Enter();
		Choose(1, 1);
		Until(() => P.ViewMode == 0 && P.IsExpanded);
		P.Notify(1020, Character.pieceImageGrid[0][1]);
		GameMain.MessageBox.UpperPart.CommitAction();
		Until(() => Message != null);
		Assert.Equal("Đã mua 1 Áo", Message);
		Assert.Equal("4.800", GameBootstrap.MainHandler.CoinText);
		Assert.Equal(2, Character.BagItems.Count(i => i.Owner.Name == "Áo"));
	}

	[Fact]
	public void BuyingManyRepeatsTheBuyQuietly()
	{
		Enter();
		Choose(1, 1);
		Until(() => P.ViewMode == 0 && P.IsExpanded);
		// The row's menu (a tap on it) keeps the item that "Mua nhiều" buys.
		Row(P, 0);
		typeof(InventoryPanel).GetMethod("ShowShopMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(P, null);
		P.Notify(204000, null);
		GameMain.InputDialogBox.MainItem.ResetWithText("3");
		P.Notify(204001, null);
		Until(() => Character.BagItems.Count(i => i.Owner.Name == "Mũ") == 3, 10000);
		Assert.Equal(4700, GameBootstrap.MainHandler.Coins);
		Assert.Null(Message);
		Until(() => !InventoryPanel.IsBulkBuying);
	}

	[Fact]
	public void NotEnoughGemsGiveAMessageAndBuyNothing()
	{
		GameServer.Player me = Enter();
		lock (server.Lock) me.Gems = 1;
		Choose(1, 0);
		Until(() => P.ViewMode == 0 && P.IsExpanded);
		P.Notify(1102, Character.pieceImageGrid[1][0]);
		Until(() => Message != null);
		Assert.Equal("Không đủ ngọc", Message);
		Assert.Equal(4, Character.BagItems.Single(i => i.Owner.Name == "Ngọc").Quantity);
	}

	[Fact]
	public void ASocketedGemShowsInItsItem()
	{
		Enter();
		Choose(0, 4);
		Assert.Equal(19, P.ViewMode);
		Row(Sub, BagRow("Áo"));
		Sub.Notify(1097, Character.BagItems[0]);
		Row(Sub, BagRow("Ngọc"));
		Sub.Notify(1097, Character.BagItems[2]);
		P.Notify(1098, null);
		Until(() => Message != null);
		Assert.Equal("Đã đính 1 ngọc vào Áo", Message);
		Assert.Equal((1, "104"), (Character.BagItems[0].Background.LengthOrZero(), Character.BagItems[0].Background.ReadAt(0)));
		Assert.Equal(3, Character.BagItems[2].Quantity);
	}

	[Fact]
	public void ThreeGemsCombineIntoABigOne()
	{
		Enter();
		Choose(0, 4);
		for (int i = 0; i < 3; i++) P.Notify(2000, Character.BagItems[2]);
		P.Notify(2002, null);
		Until(() => Message != null);
		Assert.Equal("Ghép được Ngọc lớn", Message);
		Assert.Equal(1, Character.BagItems.Single(i => i.Owner.Name == "Ngọc").Quantity);
		Assert.Contains("Ngọc lớn", Names(Character.BagItems));
		Assert.All(Character.BackupSlots, Assert.Null);
	}

	[Fact]
	public void ASpentStatPointIsKept()
	{
		Enter();
		// Nothing in this client opens the stat view (mode 7): it is opened by hand.
		P.BeginRefresh();
		P.Initialize();
		Row(P, 2);
		P.Notify(1060, null);
		Until(() => GameBootstrap.MainHandler.PotentialPoints == 4);
		Assert.Equal(11, P.SliderSourceValues[2]);
		Restart();
		Character.BagItems = null;
		LogIn("tester");
		Until(() => Character.BagItems != null);
		Assert.Equal((4, 11), (GameBootstrap.MainHandler.PotentialPoints, (int)P.SliderSourceValues[2]));
	}

	[Fact]
	public void HiringASquadTakesItsPrice()
	{
		Enter();
		// Nothing in this client opens the squad list (mode 15): its rows are put by hand.
		ObjectList squads = new ObjectList("squads");
		squads.Attach(new ItemDetails { Title = "Biệt đội trinh sát", Level = 1, Width = 500, Height = -1, Priority = 2 });
		P.ShowSubList(squads);
		P.Initialize();
		Row(P, 0);
		P.Notify(1090, squads.ReadAt(0));
		Until(() => Message != "PleaseWait");
		Assert.Equal("Đã thuê Biệt đội trinh sát trong 2 giờ", Message);
		Assert.Equal("4.500", GameBootstrap.MainHandler.CoinText);
	}

	[Fact]
	public void RepairAllMendsEveryItemForAGem()
	{
		Enter();
		GameMain.AnimationTimer.Notify(30, null);
		Until(() => Message != null);
		Assert.Equal("Đã sửa tất cả", Message);
		Assert.Equal((100, "49"), (Character.EquippedItems[5].Durability, GameBootstrap.MainHandler.GemText));
	}
	/// <summary>
	/// A trade between this client and a peer ("friend"): this side asks (the friend gets the question), then the friend
	/// asks and the dialog's Accept answers. The peer stands in the base, put there by hand (the base's entry is the base world's job).
	/// </summary>
	Peer Trade()
	{
		Enter();
		Account("friend");
		Peer friend = Peer.LogIn(server.Port, "friend");
		GameBoard.monsters[1] = new Character { Id = friend.Id, Name = "friend" };
		GameMain.AnimationTimer.Notify(6, GameBoard.monsters[1]);
		In asked = friend.Expect(-98, 9);
		Assert.Equal((0, GameBootstrap.MainHandler.Id), (asked.B(), asked.I()));
		friend.Send(new Out(-98).B(9).B(0).I(GameBootstrap.MainHandler.Id));
		Until(() => GameMain.ActiveDisplay == GameMain.MessageBox);
		GameMain.MessageBox.UpperPart.CommitAction();
		Until(() => P.ViewMode == InventoryPanel.HitWidth && P.IsExpanded);
		In opened = friend.Expect(-98, 9);
		Assert.Equal((1, GameBootstrap.MainHandler.Id), (opened.B(), opened.I()));
		return friend;
	}

	static void Tap(string row) => typeof(InventoryPanel).GetMethod(row, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(P, null);

	[Fact]
	public void ATradeAskedAndAcceptedOpensOnBothSides()
	{
		using Peer friend = Trade();
		Assert.Same(GameBoard.monsters[1], P.ParentPage);
		Assert.Equal(7 + 4, P.RowCount);
	}

	[Fact]
	public void OffersAndTheLockShowOnTheOtherSide()
	{
		using Peer friend = Trade();
		// The friend's offers are on tab 2.
		P.TabIndex = 2;
		P.SetSelection(false);
		friend.Send(new Out(-98).B(9).B(2).B(0).I(0));
		friend.Send(new Out(-98).B(9).B(2).B(-1).I(300));
		friend.Send(new Out(-98).B(9).B(5));
		Until(() => P.IsOpen);
		Assert.Equal(("Áo", 300, 1 + 3), (((ItemInfo2)P.ConfirmMenu.ReadAt(0)).Owner.Name, P.FadeTimer, P.RowCount));
		Assert.True(Shows("Áo") && Shows("300"));
		P.TabIndex = 0;
		friend.Send(new Out(-98).B(9).B(4).B(0));
		Until(() => P.ConfirmMenu.LengthOrZero() == 0);
		// This side offers its Ngọc (a stack: two of four; nine is refused with a message) and takes it back; the friend
		// sees both. More gold than owned is refused too.
		Row(P, BagRow("Ngọc"));
		P.Notify(7000, Character.BagItems[2]);
		GameMain.InputDialogBox.MainItem.ResetWithText("9");
		P.Notify(7004, null);
		Assert.Equal("InvalidQuantity", Message);
		GameMain.InputDialogBox.MainItem.ResetWithText("99999");
		P.Notify(7003, null);
		Assert.Equal("NotEnoughCoins", Message);
		GameMain.InputDialogBox.MainItem.ResetWithText("2");
		P.Notify(7004, null);
		In offer = friend.Expect(-98, 9);
		Assert.Equal((2, 2, 4), (offer.B(), offer.B(), offer.S()));
		P.Notify(7001, P.ReturnMenu.ReadAt(0));
		In back = friend.Expect(-98, 9);
		Assert.Equal((4, 2), (back.B(), back.B()));
		GameMain.InputDialogBox.MainItem.ResetWithText("50");
		P.Notify(7003, null);
		In gold = friend.Expect(-98, 9);
		Assert.Equal((2, -1, 50), (gold.B(), gold.B(), gold.I()));
	}

	[Fact]
	public void AConfirmedTradeMovesTheItemsAndTheGold()
	{
		using Peer friend = Trade();
		P.Notify(7000, Character.BagItems[0]);
		friend.Send(new Out(-98).B(9).B(2).B(1).I(2));
		friend.Send(new Out(-98).B(9).B(2).B(-1).I(300));
		friend.Send(new Out(-98).B(9).B(5));
		Until(() => P.IsOpen);
		P.TabIndex = 1;
		P.SetSelection(true);
		Row(P, P.RowCount - 2);
		Tap("HandleInput");
		Assert.True(P.IsClosing);
		P.Notify(7002, null);
		friend.Send(new Out(-98).B(9).B(7));
		Until(() => Message != null);
		Assert.Equal("Giao dịch thành công", Message);
		Assert.Equal(("5.300", 5), (GameBootstrap.MainHandler.CoinText, Character.BagItems.Single(i => i.Owner.Name == "Hồi máu").Quantity));
		Assert.DoesNotContain("Áo", Names(Character.BagItems));
		GameServer.Player other = server.Players.Single(p => p.Name == "friend");
		Assert.Equal((4700, 2), Locked(() => (other.Coins, other.Bag.Count(i => i.Name == "Áo"))));
	}

	[Fact]
	public void ATradeClosedByEscapeOnOneSideEndsForTheOtherAtTheNextAskAndTheNewTradeOpens()
	{
		using Peer friend = Trade();
		BattleTests.Press(KeyCode.Escape, 1);
		Until(() => !P.IsExpanded);
		GameMain.AnimationTimer.Notify(6, GameBoard.monsters[1]);
		In ended = friend.Expect(-98, 9);
		Assert.Equal((3, "tester đã hủy giao dịch"), (ended.B(), ended.U()));
		Assert.Equal(0, friend.Expect(-98, 9).B());
		friend.Send(new Out(-98).B(9).B(1).I(GameBootstrap.MainHandler.Id));
		Until(() => P.ViewMode == InventoryPanel.HitWidth && P.IsExpanded);
		Assert.Equal(1, friend.Expect(-98, 9).B());
	}

	[Fact]
	public void UnlockingEndsTheTradeForBoth()
	{
		using Peer friend = Trade();
		friend.Send(new Out(-98).B(9).B(3));
		Until(() => Message != null);
		Assert.Equal("friend đã hủy giao dịch", Message);
		Assert.True(P.IsDirty);
		Assert.Equal(3, friend.Expect(-98, 9).B());
		P.Notify(7000, Character.BagItems[0]);
		Assert.Throws<TimeoutException>(() => friend.Expect(-98, 9, 300));
	}
}
