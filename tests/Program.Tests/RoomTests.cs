using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Room list, game room and battle jobs: the state a server reply would set is put by hand, then the button's id runs.
public class RoomTests : IDisposable
{
	static InventoryPanel P => GameMain.MainPanel;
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
	// The room list: row 0 "by number", row 1 a room; down twice and fire joins it.
	static void JoinListed(sbyte room)
	{
		Room(7);
		P.InventoryList = new ObjectList();
		P.InventoryList.Attach(new RatioStateEvaluator());
		P.InventoryList.Attach(new RatioStateEvaluator { Alpha = 3, Beta = room, Gamma = 2 });
		P.ShowRootMenu();
		P.Initialize();
		Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
	}
	static void Keys(params KeyCode[] ks) { foreach (var k in ks) BattleTests.Press(k, 5); }
	// BattleTests' battle on my turn, training done (no tutorial cursor), with a foe.
	static GameplayScreen Battle() { GameBootstrap.IsPaused = true; GameplayScreen g = BattleTests.StartBattle(); GameBoard.players[1] = new Character { Id = 9, Name = "foe", Team = 1, CurrentBattlefield = 1 }; GameClient2.PendingPackets.PurgeAll(); return g; }
	static void Type(string s) => GameMain.InputDialogBox.MainItem.ResetWithText(s);
	static void Enter(string s) { Type(s); GameMain.InputDialogBox.MainPart.CommitAction(); }
	static void Pick(int i) { GameMain.MenuStack.SelectedIndex = i; GameMain.MenuStack.ActivatePreviewItem(); }
	// All queued packets: opcode, then body bytes.
	static int[] Sent() => BattleTests.Queued().SelectMany(p => (p.GetBytes() ?? new sbyte[0]).Prepend(p.Opcode)).Select(b => (int)b).ToArray();
	public void Dispose() => Clear();
	internal static void Clear() { Array.Clear(GameBoard.players); GameBootstrap.MainHandler = Character.Current = null; MessageOverlay.ClearHiddenState(); GameMain.ClearActiveDisplay(); BattleMap.mapData.PurgeAll(); GameBootstrap.IsPaused = GameplayScreen.IsCursorVisible = false; GameClient2.PendingPackets.PurgeAll(); }

	[Fact] public void JoinListedRoom() { JoinListed(5); Assert.Equal(new[] { 8, 3, 5, 0, 0 }, Sent()); }
	[Fact] public void NewRoomForAMap() { JoinListed(-1); Assert.Equal(new[] { -28, 1, 2 }, Sent()); }
	[Fact] public void JoinRoomByNumber() { Room(7); P.Notify(1094, null); Enter("12"); Enter("5"); Assert.Equal(new[] { -28, 2, 0, 5, 49, 50, 48, 48, 53 }, Sent()); }

	[Fact] public void Ready() { Room(9).Notify(1007, null); Assert.Equal(new[] { 16, 1 }, Sent()); }
	[Fact] public void Start() { Room(7).Notify(1008, null); Assert.Equal(new[] { 20 }, Sent()); }
	[Fact] public void Leave() { Room(9).Notify(1003, null); Assert.Equal(new[] { 71 }, Sent()); }
	[Fact] public void ExitToLobby() { Room(7).Notify(1009, null); Assert.Equal(new[] { 15, -98, 0 }, Sent()); }
	[Fact] public void Chat() { RoomScreen r = Room(7); Type("hi"); r.Notify(1002, null); Assert.Equal(new[] { 9, 0, 2, 104, 105 }, Sent()); }
	[Fact] public void Kick() { Room(7).Notify(1031, null); Pick(0); Assert.Equal(new[] { 11, 0, 0, 0, 9 }, Sent()); }
	[Fact] public void AddFriend() { Room(9).Notify(1004, null); Pick(0); Assert.Equal(new[] { 29, 1, 0, 0, 0, 9 }, Sent()); }
	[Fact] public void InviteAll() { Room(7).Notify(1006, null); Assert.Equal(new[] { 78, 1, -1, -1, -1, -1 }, Sent()); }
	[Fact] public void Bet() { Room(7).Notify(1026, null); Pick(1); Assert.Equal(new[] { 19, 0, 0, 0, -56 }, Sent()); }
	[Fact] public void Password() { Room(7).Notify(1028, null); Enter("pw"); Assert.Equal(new[] { 18, 0, 2, 112, 119 }, Sent()); }
	[Fact] public void RoomName() { Room(7).Notify(1030, null); Enter("ab"); Assert.Equal(new[] { 54, 0, 2, 97, 98 }, Sent()); }
	[Fact] public void PlayerCount() { Room(7).Notify(1029, null); Pick(2); Assert.Equal(new[] { 56, 4 }, Sent()); }
	[Fact] public void Quick() { Room(7).Notify(1033, null); Assert.Equal(new[] { -46, 0 }, Sent()); }
	[Fact] public void MapPick()
	{
		RoomScreen r = Room(7);
		BattleMap.ReadMapDataStream(new BinaryDataReader(new sbyte[] { 1, 5, 0, 4, 0, 100, 0, 100, 0, 1, 109, 0, 0, 0 }));
		r.Notify(1005, null);
		Keys(KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);
		Assert.Equal(new[] { 75, 5 }, Sent()[^2..]);
	}

	[Fact] public void UseItem() { Battle().Notify(1002, null); Assert.Equal(new[] { 26, 100 }, Sent()); }
	[Fact] public void SkipTurn() { Battle().Notify(1004, null); Assert.Equal(new[] { 49 }, Sent()); }
	[Fact] public void BattleChat() { GameplayScreen g = Battle(); Type("hi"); g.Notify(1, null); Assert.Equal(new[] { 9, 0, 2, 104, 105 }, Sent()); }
	[Fact] public void LeaveBattle() { Battle().Notify(1006, null); Assert.Equal(new[] { 15, -98, 0 }, Sent()); }
	[Fact] public void Target() { Battle().Notify(15000, GameBoard.GetHostPlayer()); Pick(0); Assert.Equal(new[] { -91, 0, 1 }, Sent()); }
}
