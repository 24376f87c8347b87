using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A training battle offline: what the server would send is set by hand, then the keys aim and fire.
public class BattleTests
{
	internal static void Frames(int n) { for (int i = 0; i < n; i++) { PlatformInfo.main.Update(); Input.KeysDown.Clear(); FrameLog.Clear(); PlatformInfo.main.OnGUI(); } }
	internal static void Press(KeyCode k, int frames) { Input.KeysHeld.Add(k); Input.KeysDown.Add(k); Frames(frames); Input.KeysHeld.Remove(k); Frames(3); }
	internal static Packet[] Queued() => Enumerable.Range(0, GameClient2.PendingPackets.LengthOrZero()).Select(i => (Packet)GameClient2.PendingPackets.ReadAt(i)).ToArray();

	// Starts the game and a training battle with the local player's turn begun, past the welcome boxes.
	internal static GameplayScreen StartBattle()
	{
		ConnectionTests.StartGame();
		byte[] map = { 1, 0, 0, 10, 3, 232, 2, 88, 1, 1, 0, 0, 1, 144, 0, 1, (byte)'m', 0, 0, 0 };
		BattleMap.ReadMapDataStream(new BinaryDataReader((sbyte[])(Array)map));
		Character me = GameBootstrap.MainHandler = Character.Current = GameBoard.players[0] = new Character { Id = 7, Name = "me" };
		Character.EquippedItems = Enumerable.Range(0, 8).Select(_ => new ItemInfo2 { Owner = new CharacterProfile(0, 0, 0, "", "", 0, 0, 0, 0, false) }).ToArray();
		GameplayScreen gs = GameMain.ServerScreen = new GameplayScreen();
		BackgroundScene.IsPaused = true;
		BattleMap.blockedIds = new short[0];
		gs.Notify(999, null);
		GameplayScreen.CurrentInput.RegisterImageHit(1, GameMain.LoadImageAsset("/randomMap.png"));
		short[] one(short v) => new short[] { v, 0, 0, 0, 0, 0, 0, 0 };
		gs.InitGame(0, 1, one(1), one(100), one(1000), one(1000), one(100), 0, 0);
		gs.Activate();
		GameplayScreen.BattleFieldRef.BeginPlayerTurn(0, 1, 100);
		Frames(50);
		// The training camp's welcome boxes: OK each.
		for (var m = GameMain.MessageBox; GameMain.ActiveDisplay == m; Frames(5)) (m.UpperPart ?? m.MainPart ?? m.LowerPart).CommitAction();
		return gs;
	}

	[Fact]
	public void AimAndFireQueueTheShot()
	{
		StartBattle();
		Character me = Character.Current;
		int angle = me.Angle;
		Press(KeyCode.Alpha2, 10);
		Assert.NotEqual(angle, me.Angle);
		Press(KeyCode.Alpha5, 15);
		BinaryDataReader r = new BinaryDataReader(Queued().Last(p => p.Opcode == 22).GetBytes());
		r.ReadSByte(); r.ReadShortTwo(); r.ReadShortTwo();
		Assert.Equal(me.Angle, r.ReadShortTwo());
		Assert.True(r.ReadSByte() > 0);
		// The server's shot reply: the projectile flies along the path, lands and the holes are sent.
		short[][] xs = { Enumerable.Range(0, 30).Select(i => (short)(1 + i * 10)).ToArray() }, ys = { Enumerable.Range(0, 30).Select(i => (short)(380 - 40 * i + 3 * i * i)).ToArray() };
		me.SpawnPiece(0, 0, 1, 400, 0, xs, ys, 1, 0, 45, null, null, 1, 400);
		Frames(1);
		Assert.Equal(1, GameplayScreen.Connection.Bullets.LengthOrZero());
		Frames(60);
		Assert.Equal(0, GameplayScreen.Connection.Bullets.LengthOrZero());
		Assert.Equal(new sbyte[] { 22, 79, -92 }, Queued().Select(p => p.Opcode).SkipWhile(o => o != 22));
	}
}
