using System;
using System.Linq;
using Xunit;

// The game room's add-friend and the battle jobs: the state a server reply would set is put by hand, then the button's id
// runs. The room list and the room's own jobs run against the server stand-in (RoomJobTests).
public class RoomTests : IDisposable
{
	// The game room: me (id 7, seat 0) and you (id 9); host is the host's id.
	static RoomScreen Room(int host)
	{
		ConnectionTests.StartGame();
		Clear();
		GameBoard.players[0] = GameBootstrap.MainHandler = Character.Current = new Character { Id = 7, Name = "me", Coins = 500 };
		GameBoard.players[1] = new Character { Id = 9, Name = "you" };
		GameMain.CharacterSelectScreen.SetOwnTeam(host);
		return GameMain.CharacterSelectScreen;
	}
	static void Type(string s) => GameMain.InputDialogBox.MainItem.ResetWithText(s);
	static void Pick(int i) { GameMain.MenuStack.SelectedIndex = i; GameMain.MenuStack.ActivatePreviewItem(); }
	// All queued packets: opcode, then body bytes.
	static int[] Sent() => BattleTests.Queued().SelectMany(p => (p.GetBytes() ?? new sbyte[0]).Prepend(p.Opcode)).Select(b => (int)b).ToArray();
	public void Dispose() => Clear();
	internal static void Clear() { Array.Clear(GameBoard.players); GameBootstrap.MainHandler = Character.Current = null; MessageOverlay.ClearHiddenState(); GameMain.ClearActiveDisplay(); BattleMap.mapData.PurgeAll(); GameBootstrap.IsPaused = GameplayScreen.IsCursorVisible = false; GameClient2.PendingPackets.PurgeAll(); GameplayScreen.ClickCount = RoomScreen.SelectedPage = RoomScreen.MapKind = 0; MainMenuScreen3.IsTrainingMode = false; }

	[Fact] public void AddFriend() { Room(9).Notify(1004, null); Pick(0); Assert.Equal(new[] { 29, 1, 0, 0, 0, 9 }, Sent()); }

}
