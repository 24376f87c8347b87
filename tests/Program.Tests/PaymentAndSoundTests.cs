using System.Linq;
using UnityEngine;
using Xunit;

// The card top-up against the payment stand-in, which never pays; and the music and sounds that the game plays, which
// the Unity stand-in's AudioSource notes (AudioSource.Played).
public class PaymentAndSoundTests : Served
{
	static MainMenuScreen3 Lobby => GameMain.CurrentScreen as MainMenuScreen3;

	/// <summary>Logs in to the lobby of a new account, then chooses the given lobby rows.</summary>
	GameServer.Player InLobby(params int[] rows)
	{
		StartWithData();
		GameServer.Player me = Account("tester");
		LogInAndChoose(rows);
		return me;
	}

	/// <summary>Logs in from the form, waits for the top-up offer that comes after the record, then chooses the given lobby rows as the OK key does.</summary>
	static void LogInAndChoose(params int[] rows)
	{
		GameMain.GoldTexts = null;
		LogIn("tester");
		Until(() => GameMain.GoldTexts != null);
		foreach (int r in rows)
		{
			Lobby.SelectedIndex = r;
			Lobby.Notify(1002, null);
		}
	}

	/// <summary>Chooses an item of the open menu row (MenuStack) with the OK key, once the row has slid in; returns once it has run.</summary>
	static void Pick(int row)
	{
		ObjectList items = GameMain.MenuStack.Items;
		Until(() => !GameMain.MenuStack.IsOutOfBounds());
		GameMain.MenuStack.SelectedIndex = row;
		BattleTests.Press(KeyCode.Return, 1);
		Until(() => !GameMain.MenuStack.IsActive || GameMain.MenuStack.Items != items);
	}

	/// <summary>The clips played since the last call.</summary>
	static string[] Played()
	{
		lock (AudioSource.Played)
		{
			string[] played = AudioSource.Played.ToArray();
			AudioSource.Played.Clear();
			return played;
		}
	}

	[Fact]
	public void TheShopsTopUpRowShowsTheHelpPageByPage()
	{
		InLobby(1);
		BattleTests.Frames(1);
		Assert.True(Shows("Nạp vàng") && Shows("Nạp ngọc"));
		Lobby.SelectedIndex = 3;
		Lobby.Notify(1002, null);
		Pick(0);
		Assert.StartsWith("Nạp ngọc: chọn Nạp thẻ", Message);
		GameMain.MessageBox.MainPart.CommitAction();
		Assert.StartsWith("Máy chủ thử: thẻ cào không được thanh toán", Message);
		GameMain.MessageBox.MainPart.CommitAction();
		Assert.Null(GameMain.ActiveDisplay);
	}

	[Fact]
	public void ACardSentIsAnsweredUnpaidAndAddsNoMoney()
	{
		GameServer.Player me = InLobby(1, 2);
		Pick(1);
		BattleTests.Frames(1);
		Assert.True(Shows("Nhập số seri và mã thẻ cào để nạp vàng"));
		TypeInto("Số seri", "123456");
		TypeInto("Mã thẻ", "987654");
		GameMain.InputDialogBox.MainPart.CommitAction();
		Until(() => Message != null);
		Assert.Equal("Thẻ 123456 chưa được thanh toán: không nạp được vàng", Message);
		Assert.Equal((5000, 50, "5.000"), (GameBootstrap.MainHandler.Coins, GameBootstrap.MainHandler.Gems, GameBootstrap.MainHandler.CoinText));
		lock (server.Lock) Assert.Equal((5000, 50), (me.Coins, me.Gems));
	}

	[Fact]
	public void AnEmptySerialOrCodeTakesTheFocusAndNothingIsSent()
	{
		InLobby(1, 2);
		Pick(1);
		ActionMenu form = GameMain.InputDialogBox;
		form.SecondaryButton.ResetWithText("123456");
		form.MainPart.CommitAction();
		Assert.True(form.MainItem.IsFocused && !form.SecondaryButton.IsFocused);
		form.SecondaryButton.ResetWithText("");
		form.MainItem.ResetWithText("987654");
		form.MainPart.CommitAction();
		Assert.True(form.SecondaryButton.IsFocused && !form.MainItem.IsFocused);
		BattleTests.Frames(30);
		Assert.Null(Message);
	}

	// NPC 2 of the base: the base's state (the player's place and the NPC picked) is put by hand, as its reply is not
	// in the stand-in yet.
	[Fact]
	public void NpcTwoInTheBaseOffersTheTopUp()
	{
		InLobby();
		Character me = Character.Current;
		Character.EquippedItems = Character.BagItems = Character.EmptyItems = Character.AccessoryItems = new ItemInfo2[0];
		GameBoard.monsters[GameScreen.ItemLayer] = me;
		me.gridState = new NpcCharacter(2, 0, 0, 0, 0, 0, 0, 0, 0);
		me.ShowInteractionMenu();
		Assert.Equal(new[] { "Nạp vàng", "Nạp ngọc" }, Enumerable.Range(0, GameMain.MenuStack.Items.LengthOrZero()).Select(i => ((MenuButton)GameMain.MenuStack.Items.ReadAt(i)).Text).TakeLast(2));
		Pick(GameMain.MenuStack.Items.LengthOrZero() - 1);
		BattleTests.Frames(1);
		Assert.True(Shows("Nạp ngọc từ thẻ cào") && Shows("Hướng dẫn"));
	}

	[Fact]
	public void TheLobbyPlaysItsMusicAndATapItsSound()
	{
		Played();
		InLobby(1, 2);
		Assert.Contains("res/music/0", Played());
		TapTheHelpsButton();
		Assert.Contains("res/sound/61", Played());
	}

	[Fact]
	public void TheSoundSettingSilencesMusicAndSoundsAlsoAfterARestart()
	{
		InLobby(3, 1);
		Assert.True(AudioManager.PlayerSource.isPlaying);
		Lobby.SelectedIndex = 1;
		Lobby.Notify(1002, null);
		BattleTests.Frames(1);
		Assert.True(Shows("Bật âm thanh"));
		Assert.False(AudioManager.PlayerSource.isPlaying);
		Restart();
		Played();
		LogInAndChoose(1, 2);
		TapTheHelpsButton();
		Assert.StartsWith("Máy chủ thử", Message);
		Assert.Empty(Played());
	}

	// The battle and the server's shot reply are put by hand, as in BattleTests: the stand-in has no battle yet.
	[Fact]
	public void AShotPlaysItsSound()
	{
		// Training from the lobby (Play's row 5), its tutorial done before (its saved mark), so that no hint stops the key.
		InLobby();
		RmsStorage.SaveRmsInt("trainarm3", 1);
		foreach (int r in new[] { 0, 5 }) { Lobby.SelectedIndex = r; Lobby.Notify(1002, null); }
		Until(() => GameMain.CurrentScreen == GameMain.ServerScreen);
		Until(() => { System.Threading.Thread.Sleep(10); return !GameMain.ServerScreen.IsMoving && !GameBoard.GetHostPlayer().IsAdvancing; });
		Played();
		BattleTests.Press(KeyCode.Alpha5, 15);
		Until(() => Played().Contains("res/sound/50"));
	}

	/// <summary>From the open top-up menu, opens the help and taps its button.</summary>
	static void TapTheHelpsButton()
	{
		Pick(0);
		BattleTests.Frames(1);
		TapLabel(GameMain.MessageBox.MainPart.Text + "\"");
	}
}
