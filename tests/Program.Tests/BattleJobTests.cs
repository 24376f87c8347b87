using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The battle and the training against the server stand-in. In a room's battle I am the host (seat 0, the first turn) and
// the other player is a peer (Peer) in seat 1; the training's computer is the stand-in's.
public class BattleJobTests : Served
{
	static GameplayScreen Battle => GameMain.ServerScreen;
	static RoomScreen Room => GameMain.CharacterSelectScreen;
	static Character Me => GameBoard.players[0];
	static Character You => GameBoard.players[1];
	static int MyId => GameBootstrap.MainHandler.Id;

	// A player on the stand-in with its training done.
	GameServer.Player Trained(string name)
	{
		GameServer.Player p = Account(name);
		lock (server.Lock) server.FindAccount(name).TrainingDone = true;
		return p;
	}

	// The battle on the stand-in, changed under its lock.
	void OnServer(Action<GameServer.Battle> change)
	{
		lock (server.Lock) change(server.Players.First(p => p.Battle != null).Battle);
	}

	// Picks rows of the lobby menu's levels as its OK button does, from the root.
	static void Choose(params int[] rows)
	{
		MainMenuScreen3.Instance.ShowMenuPage(0, 0);
		foreach (int r in rows) { MainMenuScreen3.Instance.SelectedIndex = r; MainMenuScreen3.Instance.Notify(1002, null); }
	}

	static void Keys(params KeyCode[] ks) { foreach (var k in ks) BattleTests.Press(k, 5); }

	static void Ok() => GameMain.MessageBox.MainPart.CommitAction();

	// Me in a new room of two of mine (the lobby's "Chiến đấu"); you join it (28, one against one) and are ready; I start:
	// the battle.
	Peer InBattle(Action<GameServer.Player> mine = null)
	{
		StartWithData();
		GameServer.Player me = Trained("me");
		lock (server.Lock) mine?.Invoke(me);
		LogIn("me");
		Choose(0, 0);
		Until(() => GameMain.CurrentScreen == Room);
		Trained("you");
		Peer you = Peer.LogIn(server.Port, "you");
		you.Send(new Out(28).B(1));
		Assert.Equal(1, you.Expect(28).B());
		you.Send(new Out(16).Z(true));
		Until(() => You?.HasTag == true);
		Room.Notify(1008, null);
		Begun();
		you.Expect(20, 1);
		return you;
	}

	// Me in training from the lobby, the tutorial done before (its saved mark), so that no hint stops the keys.
	void InTraining()
	{
		StartWithData();
		Account("me");
		LogIn("me");
		RmsStorage.SaveRmsInt("trainarm3", 1);
		Choose(0, 5);
		Begun();
		Assert.Equal("Máy", You.Name);
	}

	// The battle has begun and my player has come down to the ground: at the Player's pace, so that the map's ground
	// (126) has come before the players fall onto it.
	static void Begun()
	{
		Until(() => GameMain.CurrentScreen == Battle);
		Until(() => { System.Threading.Thread.Sleep(10); return !Battle.IsMoving && !GameBoard.GetHostPlayer().IsAdvancing; });
	}

	// Aims flat with the aim keys, a degree a press (a room's seat may start the battle aiming up), then fires as the
	// fire key held for n frames does (a longer hold, a stronger shot), with no wind on the stand-in, and waits for the
	// shot to land.
	void Fire(int frames)
	{
		OnServer(b => b.WindX = b.WindY = 0);
		for (int i = 0; i < 200 && GameBoard.GetHostPlayer().Angle != 0; i++) BattleTests.Press(GameBoard.GetHostPlayer().Angle > 0 ? KeyCode.Alpha8 : KeyCode.Alpha2, 1);
		BattleTests.Press(KeyCode.Alpha5, frames);
		Until(() => GameplayScreen.Connection.Bullets.LengthOrZero() > 0);
		Until(() => GameplayScreen.Connection.Bullets.LengthOrZero() == 0, 10000);
	}

	// The shot's path in the 22 that a peer gets: the shooter's seat and the last point of the first shell.
	static (int Seat, int X, int Y) Landing(In shot)
	{
		int seat = shot.B();
		shot.S(); shot.S(); shot.B(); shot.S(); shot.B(); shot.B();
		int n = shot.S();
		for (int i = 1; i < n; i++) { shot.S(); shot.S(); }
		return (seat, shot.S(), shot.S());
	}

	// The health changes in a 79: seat → health.
	static int[] Health(In m) => Enumerable.Range(0, m.B()).Select(_ => m.B() * 10000 + m.S()).ToArray();

	[Fact]
	public void StartShowsTheMapThePlayersTheirHealthTheTimerTheWindAndMyTurnOnBoth()
	{
		InBattle();
		Assert.Equal((0, "me", "you"), ((int)GameplayScreen.ClickCount, Me.Name, You.Name));
		Assert.Equal((150, 850, 1000, 1000), (Me.PosX, You.PosX, Me.CurrentBattlefield, You.CurrentBattlefield));
		Assert.Equal(5, BattleMap.units.LengthOrZero());
		Assert.True(GameplayScreen.BattleFieldRef.IsLocalTurn());
		OnServer(b => Assert.Equal((b.WindX, b.WindY), (GameplayScreen.TargetX, GameplayScreen.TargetY)));
		BattleTests.Frames(1);
		Assert.True(Shows("30") && Shows("YourTurnText"));
	}

	[Fact]
	public void TheOtherSeesTheStartOfTheBattleWithBothPlayersAndTheFirstTurn()
	{
		StartWithData();
		Trained("me");
		LogIn("me");
		Trained("you");
		Peer you = Peer.LogIn(server.Port, "you");
		you.Send(new Out(28).B(1));
		Assert.Equal(1, you.Expect(28).B());
		Choose(0, 0);
		Until(() => GameMain.CurrentScreen == Room);
		Room.Notify(1007, null);
		you.Expect(16);
		you.Send(new Out(20));
		Until(() => GameMain.CurrentScreen == Battle);
		In start = you.Expect(20, 1);
		Assert.Equal((0, 30, 2, 0, you.Id), (start.B(), start.B(), start.B(), start.B(), start.I()));
		Assert.Equal((1, you.Id, MyId), ((int)GameplayScreen.ClickCount, Me.Id, You.Id));
		Assert.False(GameplayScreen.BattleFieldRef.IsLocalTurn());
	}

	[Fact]
	public void AWalkIsSeenOnTheOtherScreen()
	{
		Peer you = InBattle();
		you.Send(new Out(21).S(700).S(400));
		Until(() => You.PosX == 700, 10000);
		// Once there, it stays: the wait's fallback (200 frames) does not place it elsewhere.
		BattleTests.Frames(250);
		Assert.Equal((700, 400), (You.PosX, You.PosY));
	}

	[Fact]
	public void ATapOnOpenGroundOnMyTurnWalksThereAndTheOtherSeesIt()
	{
		Peer you = InBattle();
		Tap((Me.PosX + 60 - ActorController.PositionX) * UiDrawer.ScaleFactor, (Me.PosY - ActorController.PositionY) * UiDrawer.ScaleFactor);
		Until(() => Me.PosX == 210 && Me.State == 0);
		In move = you.Expect(21);
		Assert.Equal((0, 210, 400), (move.B(), move.S(), move.S()));
	}

	// The aim has a handle at its end and one opposite it, each where the game draws it (11 above the point); a press
	// on either takes the aim, the back one mirrored (BoardStyle 15, which UpdateAiming reads).
	[Fact]
	public void EachAimHandleIsTakenWhereItIsDrawn()
	{
		InTraining();
		foreach (var (dx, dy, style) in new[] { (Me.AnchorX2, Me.AnchorY, 14), (Me.oppositeOffsetX, Me.oppositeOffsetY, 15) })
		{
			Input.mousePosition = new Vector3((Me.PosX + dx - ActorController.PositionX) * UiDrawer.ScaleFactor, Screen.height - (Me.PosY - dy - 11 - ActorController.PositionY) * UiDrawer.ScaleFactor, 0);
			Input.MouseHeld.Add(0); Input.MouseDown.Add(0); BattleTests.Frames(1); Input.MouseDown.Clear();
			Assert.Equal((style, true), (GameplayScreen.BoardStyle, Me.IsLocked2));
			Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); BattleTests.Frames(1); Input.MouseUp.Clear();
		}
	}

	[Fact]
	public void AShotFliesLandsCutsItsHoleAndBothSeeTheHealthThatItsBlastTook()
	{
		Peer you = InBattle();
		you.Send(new Out(21).S(340).S(400));
		Until(() => You.PosX == 340, 10000);
		Fire(40);
		var (seat, x, y) = Landing(you.Expect(22));
		Assert.Equal(0, seat);
		Assert.InRange(y, 400, 410);
		// The hole in the ground piece under the landing (200 wide, its top at 400), and its image made again through the
		// scaler at the Player's scale (3): 600 wide, the hole's pixels clear.
		Sprite piece = (Sprite)BattleMap.units.ReadAt(x / 200);
		Assert.Equal(0xFFFFFF, piece.pixels[x % 200]);
		BattleTests.Frames(1);
		Texture2 image = (Texture2)typeof(Sprite).GetField("image", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(piece);
		int[] pixel = new int[1];
		image.GetRGB(ref pixel, 0, 1, 3 * (x % 200) + 1, 1, 1, 1);
		Assert.Equal((600, 0), (image.GetPixelWidth(), pixel[0] >>> 24));
		int hp = Health(you.Expect(79)).Single() - 10000;
		Assert.InRange(hp, 700, 999);
		Until(() => You.TargetBattlefield == hp);
		Assert.Equal(1, you.Expect(49).B());
		Until(() => !GameplayScreen.BattleFieldRef.IsLocalTurn());
	}

	[Fact]
	public void ASkipPassesTheTurnOnBoth()
	{
		Peer you = InBattle();
		Battle.Notify(1004, null);
		Assert.Equal(1, you.Expect(49).B());
		Until(() => GameBoard.activePlayerIndex == 1);
		you.Send(new Out(49));
		Until(() => GameBoard.activePlayerIndex == 0);
	}

	[Fact]
	public void TheTurnPassesWhenItsTimeRunsOut()
	{
		server.TurnSeconds = 1;
		Peer you = InBattle();
		Until(() => GameBoard.activePlayerIndex == 1, 3000);
		Assert.Equal(1, you.Expect(49).B());
	}

	[Fact]
	public void AQuickSlotsHealthItemHealsAfterAHitOnBoth()
	{
		Peer you = InBattle();
		Fire(12);
		int hurt = Health(you.Expect(79)).Single();
		Assert.InRange(hurt, 700, 999);
		you.Send(new Out(49));
		Until(() => GameplayScreen.BattleFieldRef.IsLocalTurn());
		// The item bar's only slot: 20 wide, centred, 70 above the bottom.
		Tap(GameMain.ScreenWidth / 2 * UiDrawer.ScaleFactor, (GameMain.ScreenHeight - 60) * UiDrawer.ScaleFactor);
		In heal = you.Expect(26, 1);
		Assert.Equal((1, 0, 0, 1000), (heal.B(), heal.B(), heal.B(), heal.S()));
		Until(() => Me.TargetBattlefield == 1000);
		lock (server.Lock) Assert.Empty(server.Players.First(p => p.Name == "me").Backpack);
	}

	[Fact]
	public void TheUseItemButtonHealsOnBothOnceABattle()
	{
		Peer you = InBattle();
		Fire(12);
		Assert.InRange(Health(you.Expect(79)).Single(), 700, 999);
		you.Send(new Out(49));
		Until(() => GameplayScreen.BattleFieldRef.IsLocalTurn() && Me.IsVisible);
		// The button: 21 wide, 60 from the right and 50 from the bottom.
		Tap((GameMain.ScreenWidth - 50) * UiDrawer.ScaleFactor, (GameMain.ScreenHeight - 40) * UiDrawer.ScaleFactor);
		In heal = you.Expect(26, 1);
		Assert.Equal((1, 0, 0, 1000), (heal.B(), heal.B(), heal.B(), heal.S()));
		Until(() => Me.TargetBattlefield == 1000);
		Battle.Notify(1004, null);
		you.Expect(49);
		you.Send(new Out(49));
		Until(() => GameplayScreen.BattleFieldRef.IsLocalTurn() && !Me.IsVisible);
	}

	[Fact]
	public void TheItemBarsSmokeBombBlindsTheOtherSideUntilItsTurnHasPassed()
	{
		Peer you = InBattle(me => me.Backpack[0] = new Item(8));
		Tap(GameMain.ScreenWidth / 2 * UiDrawer.ScaleFactor, (GameMain.ScreenHeight - 60) * UiDrawer.ScaleFactor);
		In smoke = you.Expect(26, 1);
		Assert.Equal((1, 1, 1, 0), (smoke.B(), smoke.B(), smoke.B(), smoke.S()));
		Until(() => You.IsFrozen);
		Battle.Notify(1004, null);
		you.Expect(49);
		you.Send(new Out(49));
		Until(() => !You.IsFrozen);
	}

	[Fact]
	public void ChatInABattleShowsOnBoth()
	{
		Peer you = InBattle();
		GameMain.InputDialogBox.MainItem.ResetWithText("hi");
		Battle.Notify(1, null);
		In chat = you.Expect(9);
		Assert.Equal(("hi", MyId), (chat.U(), chat.I()));
		Until(() => Enumerable.Range(0, GameplayScreen.CharacterList.LengthOrZero()).Any(i => (string)GameplayScreen.CharacterList.ReadAt(i) == "me: hi"));
	}

	[Fact]
	public void LeavingTakesMeToTheLobbyAndTheOtherSeesMySeatGoAndWins()
	{
		Peer you = InBattle();
		// F1 › "Chức Năng" › "Thoát", then Yes.
		BattleTests.Press((KeyCode)282, 30);
		TapLabel("Năng");
		BattleTests.Frames(30);
		TapLabel("Thoát");
		BattleTests.Frames(30);
		TapLabel("Yes\"");
		Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
		Assert.Equal(MyId, you.Expect(15).I());
		Assert.Equal(1, you.Expect(20, 2).B());
	}

	[Fact]
	public void WhenTheOtherLeavesItsSeatGoesAndIWin()
	{
		Peer you = InBattle();
		you.Send(new Out(15));
		Until(() => You.Id == -1 && GameplayScreen.InputBuffer == Strings.GetWinText());
	}

	[Fact]
	public void TheEndShowsTheResultOnBothAndOkGoesBackToTheRoom()
	{
		Peer you = InBattle();
		OnServer(b => b.Hp[0] = 1);
		Fire(12);
		Until(() => Me.State == 5 && GameplayScreen.InputBuffer == Strings.GetLoseText());
		In won = you.Expect(20, 2);
		Assert.Equal((1, 50, 100, 1, 1), (won.B(), won.S(), won.I(), won.S(), won.B()));
		BattleTests.Frames(30);
		Assert.True(Shows("+10") && Shows("+0"));
		Battle.Notify(1999, null);
		Until(() => GameMain.CurrentScreen == Room);
		// The stand-in has cleared your ready mark for the next battle: so has the room.
		Assert.False(You.HasTag);
	}

	[Fact]
	public void TheTargetListOffersTheOtherSide()
	{
		InBattle();
		GameClient2.PendingPackets.PurgeAll();
		Battle.Notify(15000, Me);
		GameMain.MenuStack.SelectedIndex = 0;
		GameMain.MenuStack.ActivatePreviewItem();
		Assert.Equal(new sbyte[] { 0, 1 }, BattleTests.Queued().Single(p => p.Opcode == -91).GetBytes());
	}

	[Fact]
	public void TrainingFromTheLobbyIsABattleAgainstTheComputerWithTheTutorialsWelcome()
	{
		StartWithData();
		Account("me");
		LogIn("me");
		Choose(0, 5);
		Begun();
		Assert.Equal((0, "Máy", 500), (You.Id, You.Name, You.CurrentBattlefield));
		Until(() => Message != null);
		Assert.Equal(TrainingTutorial.TouchHints[0], Message);
	}

	[Fact]
	public void TrainingFromTheBasesNpc()
	{
		StartWithData();
		Account("me");
		LogIn("me");
		Until(() => SessionState.IsDataLoaded);
		Choose(0, 1);
		Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
		GameMain.AnimationTimer.Notify(20, null);
		Begun();
		Assert.Equal("Máy", You.Name);
	}

	[Fact]
	public void TheTutorialWaitsAfterTheShotUntilMyTurnComesBack()
	{
		StartWithData();
		Account("me");
		LogIn("me");
		Choose(0, 5);
		Begun();
		// The welcome, then the walk's hint: walk left, then right; the hints on the bar and the aim; aim; the shot's hint.
		Until(() => Message != null);
		Ok();
		Ok();
		BattleTests.Press(KeyCode.Alpha4, 10);
		BattleTests.Press(KeyCode.Alpha6, 10);
		Until(() => Message != null);
		Ok();
		Until(() => Message != null);
		Ok();
		BattleTests.Press(KeyCode.Alpha2, 5);
		Until(() => Message != null);
		Ok();
		BattleTests.Press(KeyCode.Alpha5, 5);
		Fire(40);
		BattleTests.Frames(30);
		Assert.Null(Message);
		Until(() => Message != null, 15000);
		Assert.Equal(TrainingTutorial.TouchHints[5], Message);
		Assert.True(GameplayScreen.BattleFieldRef.IsLocalTurn());
	}

	[Fact]
	public void AWinInTrainingMarksItDoneOnTheStandInAndInTheGame()
	{
		InTraining();
		// A short shot first; after the computer's, my turn's shot still fires.
		Fire(12);
		Until(() => !GameplayScreen.BattleFieldRef.IsLocalTurn());
		Until(() => GameplayScreen.BattleFieldRef.IsLocalTurn(), 10000);
		// The battle's frame, the last shot's power mark on the bar included, is drawn to its end: the HUD.
		BattleTests.Frames(1);
		Assert.Contains(FrameLog.Items, i => i.StartsWith("Texture res/x3/gui2/angle0"));
		// The computer, at one health, where my short shot lands: near me, even when the computer's shot has left me in
		// its hole, where a long flat shot stops at the hole's side.
		OnServer(b => { b.X[1] = b.X[0]; b.Y[1] = b.Y[0]; b.Hp[1] = 1; });
		Fire(12);
		Until(() => Message != null, 10000);
		Assert.Equal("Xin chúc mừng, bạn đã hoàn thành phần chơi luyện tập", Message);
		lock (server.Lock) Assert.True(server.FindAccount("me").TrainingDone);
		Ok();
		Assert.True(GameBootstrap.IsPaused);
		Until(() => GameMain.CurrentScreen == GameMain.AnimationTimer);
	}

	[Fact]
	public void ALossInTrainingOffersARetry()
	{
		InTraining();
		OnServer(b => b.Hp[0] = 1);
		Fire(12);
		Until(() => Message != null, 10000);
		Assert.Equal("Bạn phải chiến thắng đối thủ mới có thể đi tiếp, vui lòng chơi lại", Message);
		Ok();
		Until(() => Me.CurrentBattlefield == 1000 && Message == null);
		Assert.Same(Battle, GameMain.CurrentScreen);
		lock (server.Lock) Assert.False(server.FindAccount("me").TrainingDone);
	}
}
