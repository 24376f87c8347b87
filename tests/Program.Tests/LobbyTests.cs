using System.Linq;
using GameServer;
using Xunit;

// The lobby menu's rows and the base world's commands: the request that each sends. The player and the menu come
// from the stand-in's login, the base (the player's slot, the other player there) from its reply to entering it.
public class LobbyTests : Served
{
	Character me, you;
	MainMenuScreen3 Lobby()
	{
		if (me == null)
		{
			StartWithData();
			Account("tester");
			LogIn("tester");
			me = GameBootstrap.MainHandler;
			// Play's battle sizes show from stage 2 on, and play checks the equipment: neither comes with these replies.
			me.CurrentStage = 2;
			Character.EquippedItems = new ItemInfo2[0];
			GameClient2.PendingPackets.PurgeAll();
		}
		return MainMenuScreen3.Instance;
	}
	// The base, entered with another player there.
	GameScreen Base
	{
		get
		{
			if (you == null)
			{
				Lobby();
				Account("other");
				Peer other = Peer.LogIn(server.Port, "other");
				other.Send(new Out(-98).B(0));
				int slot = other.Expect(-98, 0).B();
				MainMenuScreen3.Instance.Activate();
				Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
				you = GameBoard.monsters[slot];
				GameClient2.PendingPackets.PurgeAll();
			}
			return GameMain.AnimationTimer;
		}
	}
	// Picks the rows with the OK soft key, one menu level after another, from the root.
	void Choose(params int[] rows)
	{
		MainMenuScreen3 m = Lobby();
		m.ShowMenuPage(0, 0);
		foreach (int r in rows) { m.SelectedIndex = r; m.Notify(1002, null); }
	}
	// The last queued packet: opcode, then the body's bytes.
	static int[] Sent()
	{
		Packet p = (Packet)GameClient2.PendingPackets.ReadAt(GameClient2.PendingPackets.LengthOrZero() - 1);
		return (p.GetBytes() ?? new sbyte[0]).Select(b => (int)b).Prepend(p.Opcode).ToArray();
	}

	[Fact] public void FightTeamSize() { Choose(0, 0, 2); Assert.Equal(new[] { 28, 2 }, Sent()); }
	[Fact] public void FightQuick() { Choose(0, 0, 0); Assert.Equal(new[] { -28, 0 }, Sent()); }
	[Fact] public void QuickPlay() { Choose(0, 2); Assert.Equal(new[] { -46, 0 }, Sent()); }
	[Fact] public void Training() { Choose(0, 5); Assert.Equal(new[] { 83 }, Sent()); }
	[Fact] public void Challenge() { Base.Notify(7, you); Assert.Equal(new[] { -98, 4, you.Kind }, Sent()); }
	[Fact] public void AcceptChallenge() { Base.Notify(2, you); GameMain.MessageBox.UpperPart.CommitAction(); Assert.Equal(new[] { -98, 5 }, Sent()); }
	[Fact] public void NpcShops() { Base.Notify(11, null); Assert.Equal(new[] { -33 }, Sent()); Base.Notify(12, null); Assert.Equal(new[] { 103 }, Sent()); }
	[Fact] public void NpcRanking() { Base.Notify(17, null); Assert.Equal(new[] { -57 }, Sent()); }
	[Fact] public void NpcTraining() { Base.Notify(20, null); Assert.Equal(new[] { 83 }, Sent()); }
	[Fact] public void PlayMode() { GameScreen g = Base; g.Notify(19, null); GameMain.MenuStack.SelectedIndex = 2; g.Notify(23, null); Assert.Equal(new[] { 28, 2 }, Sent()); }
	[Fact] public void RankedQuickPlay() { Base.Notify(21, null); Assert.Equal(new[] { -46, 0 }, Sent()); }
	[Fact] public void ServerDialogRow() { GameScreen g = Base; GameMain.MenuStack.SelectedIndex = 2; g.Notify(8, null); Assert.Equal(new[] { -98, 12, 1 }, Sent()); }
	[Fact] public void BaseLogOut() { Base.Notify(31, null); Assert.IsType<SessionState>(GameMain.CurrentScreen); }
}
