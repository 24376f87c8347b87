using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Battle item, friends, chat and clan jobs: the button's id queues the packet the server is sent (the item, shop and
// trade jobs are in ItemTests, against the server stand-in).
public class InventoryTests
{
	static InventoryPanel P => GameMain.MainPanel;
	static ObjectList Q => GameClient2.PendingPackets;
	static void Row(int r) => typeof(InventoryPanel).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(P, r);
	static void Type(string s) => GameMain.InputDialogBox.MainItem.ResetWithText(s);
	static sbyte[] U(string s) => new sbyte[] { 0, (sbyte)s.Length }.Concat(s.Select(c => (sbyte)c)).ToArray();
	static sbyte[] B(params int[] b) => b.Select(x => (sbyte)x).ToArray();

	// Starts the game, opens the equipment panel, runs the job and returns the one packet it queues: opcode, then body.
	static sbyte[] Sent(Action job)
	{
		ConnectionTests.StartGame();
		GameBootstrap.MainHandler = Character.Current = new Character { Id = 7, Coins = 500 };
		Character.BagItems = new ItemInfo2[3];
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

	[Fact] public void Use() => Assert.Equal(B(26, 3), Sent(1057, null, 3));
	[Fact] public void Command88() => Assert.Equal(B(88, 1, 3), Sent(70001, new ItemInfo3 { Level = 3 }));
	[Fact] public void ToggleOption() => Assert.Equal(B(-98, 14, 4, 1), Sent(1201, null, 1));
	[Fact] public void AddFriend() => Assert.Equal(B(29, 1, 0, 0, 0, 42), Sent(1033, new MenuEntry { SlotIndex = 42 }));
	[Fact] public void WorldChat() => Assert.Equal(B(5, -1, -1, -1, -1).Concat(U("hi")), Sent(() => { P.Notify(1035, null); Type("hi"); P.Notify(1036, null); }));
	[Fact] public void ClanChat() => Assert.Equal(B(-106, 0).Concat(U("yo")), Sent(() => { Type("yo"); P.Notify(2007, null); }));
	[Fact] public void ClanMemberInfo() => Assert.Equal(B(-105, 0, 0, 0, 9), Sent(4001, new ActorRecord { Id = 9 }));
	[Fact] public void ClanExpel() => Assert.Equal(B(-110, 0, 0, 0, 9, 0), Sent(5001, new TextLookup { Id = 9 }));
	[Fact] public void SearchClan() => Assert.Equal(B(-113).Concat(U("ab")), Sent(() => { Type("ab"); P.Notify(2006, null); }));
	[Fact] public void LeaveClan() => Assert.Equal(B(-109), Sent(1202));
	[Fact] public void ClanSlogan() => Assert.Equal(B(-103, 4, 0, 5).Concat(U("go")), Sent(() => { Character.Current.Bubble = new ActorRecord { Attack = 5 }; Type("go"); P.Notify(2004, null); }));
	[Fact] public void CreateClanEmblem()
	{
		Type t = typeof(GameMain).Assembly.GetType("ClanImage");
		object img = Activator.CreateInstance(t);
		t.GetField("Id").SetValue(img, (short)5);
		var images = (ObjectList)t.GetField("Images").GetValue(null);
		images.Attach(img);
		Assert.Equal(B(-103, 2, 0, 5).Concat(U("Team")), Sent(() => { P.Notify(6002, null); Type("Team"); P.Notify(1006, null); Q.PurgeAll(); P.ExpandedPanel.Notify(1, null); }));
		images.PurgeAll();
	}
}
