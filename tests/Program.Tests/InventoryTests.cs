using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Panel jobs that no reply-driven test takes: using an item, an item option, adding a friend from the chat list;
// the button's id queues the packet that the server is sent.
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
	[Fact] public void ToggleOption() => Assert.Equal(B(-98, 14, 4, 1), Sent(1201, null, 1));
	[Fact] public void AddFriend() => Assert.Equal(B(29, 1, 0, 0, 0, 42), Sent(1033, new MenuEntry { SlotIndex = 42 }));
}
