using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Inventory, shop, trade and friend jobs: the button's id queues the packet the server is sent.
public class InventoryTests
{
	static InventoryPanel P => GameMain.MainPanel;
	static ObjectList Q => GameClient2.PendingPackets;
	static void Row(int r) => typeof(InventoryPanel).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(P, r);
	static void Type(string s) => GameMain.InputDialogBox.MainItem.ResetWithText(s);
	static ItemInfo2 Item(short id, int coins = 0) => new ItemInfo2 { Owner = new CharacterProfile(id, 0, 0, "", "", 0, 0, 0, 0, false), PrimaryValue = coins };
	static sbyte[] U(string s) => new sbyte[] { 0, (sbyte)s.Length }.Concat(s.Select(c => (sbyte)c)).ToArray();
	static sbyte[] B(params int[] b) => b.Select(x => (sbyte)x).ToArray();

	// Starts the game, opens the equipment panel, runs the job and returns the one packet it queues: opcode, then body.
	static sbyte[] Sent(Action job)
	{
		ConnectionTests.StartGame();
		GameBootstrap.MainHandler = Character.Current = new Character { Id = 7, Coins = 500 };
		Character.ShopItems = Character.BagItems = new ItemInfo2[3];
		P.ShowMainMenu();
		P.Initialize();
		Q.PurgeAll();
		job();
		Character.BackupSlots = new ItemInfo2[7];
		MessageOverlay.ClearHiddenState();
		Packet p = (Packet)Assert.Single(Enumerable.Range(0, Q.LengthOrZero()).Select(Q.ReadAt));
		return (p.GetBytes() ?? new sbyte[0]).Prepend(p.Opcode).ToArray();
	}
	static sbyte[] Sent(int id, object tag = null, int row = 0) => Sent(() => { Row(row); P.Notify(id, tag); });

	[Fact] public void Equip() => Assert.Equal(B(-44, 4, 2), Sent(1051, null, 9));
	[Fact] public void Use() => Assert.Equal(B(26, 3), Sent(1057, null, 3));
	[Fact] public void UseBodyItem() => Assert.Equal(B(26, 3, 0), Sent(1093, null, 3));
	[Fact] public void UseBagItem() => Assert.Equal(B(26, 2, 1), Sent(1059, null, 9));
	[Fact] public void Sell() => Assert.Equal(B(-48, 2), Sent(1058, null, 9));
	[Fact] public void RaiseStat() => Assert.Equal(B(-46, 1, 2), Sent(() => { Character.Current.PotentialPoints = 1; P.BeginRefresh(); Row(2); P.Notify(1060, null); }));
	[Fact] public void SocketGem() => Assert.Equal(B(-65, 4, 6), Sent(() => { Character.QuickSlots = new[] { new ItemInfo2 { SourceIndex = 4 }, new ItemInfo2 { SourceIndex = 6 }, null, null }; P.Notify(1098, null); }));
	[Fact] public void SetGems() => Assert.Equal(B(-66, 0, 12).Concat(Enumerable.Repeat((sbyte)-1, 12)), Sent(() => { Character.BackupSlots[0] = Item(12); P.Notify(2002, null); }));
	[Fact] public void Upgrade() => Assert.Equal(B(-12, 1, 0, 3), Sent(1090, new ItemDetails { Level = 3 }));
	[Fact] public void ToggleOption() => Assert.Equal(B(-98, 14, 4, 1), Sent(1201, null, 1));
	[Fact] public void BuyWithGems() => Assert.Equal(B(72, 1, 0, 12, 1), Sent(1102, Item(12)));
	[Fact] public void BuyAfterConfirm() => Assert.Equal(B(72, 0, 0, 12, 1), Sent(() => { P.Notify(1020, Item(12, 30)); GameMain.MessageBox.UpperPart.CommitAction(); }));
	[Fact] public void OfferGold() => Assert.Equal(B(-98, 9, 2, -1, 0, 0, 0, 50), Sent(() => { Type("50"); P.Notify(7003, null); }));
	[Fact] public void AddFriend() => Assert.Equal(B(29, 1, 0, 0, 0, 42), Sent(1033, new MenuEntry { SlotIndex = 42 }));
	// The card's serial and code are sent; no reply is faked, so nothing is bought.
	[Fact] public void TopUpCard() => Assert.Equal(B(-62).Concat(U("123")).Concat(U("456")).Concat(B(1)), Sent(() =>
	{
		GameMain.GemPrompt = "?";
		GameMain.OpenRechargeMenu(1);
		GameMain.Instance.Notify(9002, null);
		GameMain.InputDialogBox.SecondaryButton.ResetWithText("123");
		Type("456");
		GameMain.Instance.Notify(9003, null);
	}));
}
