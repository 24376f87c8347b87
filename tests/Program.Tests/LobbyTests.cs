using System.Linq;
using Xunit;

// The lobby menu and the base world: what the login and base replies would set is put by hand.
public class LobbyTests
{
	static Character me, you = new Character { Id = 9 };
	static MainMenuScreen3 Lobby()
	{
		ConnectionTests.StartGame();
		MainMenuScreen3.LoadMainMenuData(0);
		GameBootstrap.MainHandler = Character.Current = me = new Character { Id = 7, CurrentStage = 2 };
		MainMenuScreen3.GetInstance().Activate();
		Character.EquippedItems = new ItemInfo2[0];
		GameBoard.monsters[GameScreen.ItemLayer] = me;
		GameBoard.monsters[3] = you;
		me.gridState = new NpcCharacter(5, 0, 0, 0, 0, 0, 0, 0, 0);
		GameClient2.PendingPackets.PurgeAll();
		return MainMenuScreen3.Instance;
	}
	static GameScreen Base { get { Lobby(); return GameMain.AnimationTimer; } }
	// Picks the rows with the OK soft key, one menu level after another.
	static void Choose(params int[] rows)
	{
		MainMenuScreen3 m = Lobby();
		foreach (int r in rows) { m.SelectedIndex = r; m.Notify(1002, null); }
	}
	// The last queued packet: opcode, then the body's bytes.
	static int[] Sent()
	{
		Packet p = (Packet)GameClient2.PendingPackets.ReadAt(GameClient2.PendingPackets.LengthOrZero() - 1);
		return (p.GetBytes() ?? new sbyte[0]).Select(b => (int)b).Prepend(p.Opcode).ToArray();
	}

	[Fact] public void EnterLobby() { Lobby().Activate(); Assert.Equal(new[] { -98, 0 }, Sent()); }
	[Fact] public void FightTeamSize() { Choose(0, 0, 2); Assert.Equal(new[] { 28, 2 }, Sent()); }
	[Fact] public void FightQuick() { Choose(0, 0, 0); Assert.Equal(new[] { -28, 0 }, Sent()); }
	[Fact] public void GoToBase() { SessionState.IsDataLoaded = true; Choose(0, 1); SessionState.IsDataLoaded = false; Assert.Equal(new[] { -98, 0 }, Sent()); }
	[Fact] public void QuickPlay() { Choose(0, 2); Assert.Equal(new[] { -46, 0 }, Sent()); }
	[Fact] public void Training() { Choose(0, 5); Assert.Equal(new[] { 83 }, Sent()); }
	[Fact] public void Shops() { Choose(1, 0); Assert.Equal(new[] { -33 }, Sent()); Choose(1, 1); Assert.Equal(new[] { 103 }, Sent()); }
	[Fact] public void ExitToLogin() { Lobby().Notify(1001, null); GameMain.MessageBox.UpperPart.CommitAction(); Assert.IsType<SessionState>(GameMain.CurrentScreen); }
	[Fact] public void BaseChat() { GameScreen g = Base; GameMain.InputDialogBox.MainItem.ResetWithText("hi"); g.Notify(1, null); Assert.Equal(new[] { -98, 3, 0, 2, 104, 105 }, Sent()); }
	[Fact] public void Trade() { Base.Notify(6, you); Assert.Equal(new[] { -98, 9, 0, 0, 0, 0, 9 }, Sent()); }
	[Fact] public void Challenge() { Base.Notify(7, you); Assert.Equal(new[] { -98, 4, 3 }, Sent()); }
	[Fact] public void AcceptChallenge() { Base.Notify(2, you); GameMain.MessageBox.UpperPart.CommitAction(); Assert.Equal(new[] { -98, 5 }, Sent()); }
	[Fact] public void ViewInfo() { Base.Notify(9, you); Assert.Equal(new[] { -126, 0, 0, 0, 9 }, Sent()); }
	[Fact] public void NpcShops() { Base.Notify(11, null); Assert.Equal(new[] { -33 }, Sent()); Base.Notify(12, null); Assert.Equal(new[] { 103 }, Sent()); }
	[Fact] public void NpcRanking() { Base.Notify(17, null); Assert.Equal(new[] { -57 }, Sent()); }
	[Fact] public void NpcTraining() { Base.Notify(20, null); Assert.Equal(new[] { 83 }, Sent()); }
	[Fact] public void RepairAll() { Base.Notify(30, null); Assert.Equal(new[] { -98, 16 }, Sent()); }
	[Fact] public void PlayMode() { GameScreen g = Base; g.Notify(19, null); GameMain.MenuStack.SelectedIndex = 2; g.Notify(23, null); Assert.Equal(new[] { 28, 2 }, Sent()); }
	[Fact] public void RankedQuickPlay() { Base.Notify(21, null); Assert.Equal(new[] { -46, 0 }, Sent()); }
	[Fact] public void ServerDialogRow() { GameScreen g = Base; GameMain.MenuStack.SelectedIndex = 2; g.Notify(8, null); Assert.Equal(new[] { -98, 12, 1 }, Sent()); }
	[Fact] public void Id33() { Base.Notify(33, null); Assert.Equal(new[] { 119 }, Sent()); }
	[Fact] public void BaseLogOut() { Base.Notify(31, null); Assert.IsType<SessionState>(GameMain.CurrentScreen); }
	[Fact] public void OtherNpc() { Lobby(); me.ShowInteractionMenu(); Assert.Equal(new[] { -98, 11, 0, 5 }, Sent()); }
	[Fact] public void NpcSubmenu() { Lobby(); GameMain.MenuStack.SelectedIndex = 1; GameMain.Instance.Notify(88820, new[] { "a" }); Assert.Equal(new[] { -98, 12, 5, 1, 0 }, Sent()); }
}
