using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// Tests against the server stand-in (stubs/GameServer) on free ports: the game starts as the Player starts it, with the
// stand-in as its only server, and frames run until what a job waits for has arrived.
public abstract class Served : IDisposable
{
	static int nextPort = 20000;
	static string downloaded;
	protected readonly Server server;

	protected Served()
	{
		// The client keeps server ports as shorts: take a free one below 32768.
		for (; ; nextPort++)
			try { server = Server.Start(nextPort, 0); break; }
			catch (SocketException) when (nextPort < 32767) { }
		server.Quiet = true;
		MainMenuScreen.ServerListUrl = "http://127.0.0.1:" + server.HttpPort + "/sv.txt";
	}

	public void Dispose()
	{
		// The client sends what a test queued within a few ms; the next test's game must not send it.
		Thread.Sleep(100);
		server.Stop();
		SpinWait.SpinUntil(() => !GameClient2.IsConnected2, 5000);
		RoomTests.Clear();
	}

	/// <summary>
	/// Starts the game on the saved data in dir (a new folder if null), pointed at the stand-in by the saved key
	/// ARMYIPlink as README's start command does, and runs frames until the start menu.
	/// </summary>
	protected void Start(string dir = null)
	{
		// As a player's restart does, the last run's connection ends first.
		GameClient2.GetCurrentSession().AbortPendingReceive();
		Assert.True(SpinWait.SpinUntil(() => { lock (server.Lock) return server.Sessions.Count == 0; }, 5000));
		// A connection that an earlier test began ends, and its failure is not this run's; nor
		// are the messages that tests without a server queued, which a connection sends again (RoutePacket).
		GameClient2.ConnectThread?.Join(10000);
		Assert.True(SpinWait.SpinUntil(() => !GameClient2.IsConnected2, 5000));
		// What the old connection's receiving thread still hands on is not this start's.
		Thread.Sleep(50);
		GameClient2.MainThreadQueue.PurgeAll();
		GameClient3.IsBusy2 = GameClient3.IsAudioStopped = GameClient3.IsBusy = false;
		GameClient2.PendingPackets.PurgeAll();
		GameClient2.GetInstance().ClearSentPackets();
		dir ??= Directory.CreateTempSubdirectory().FullName;
		byte[] link = System.Text.Encoding.UTF8.GetBytes("127.0.0.1:" + server.Port);
		if (!File.Exists(Path.Combine(dir, "ARMYIPlink"))) File.WriteAllBytes(Path.Combine(dir, "ARMYIPlink"), new byte[] { 0, (byte)link.Length }.Concat(link).ToArray());
		File.WriteAllBytes(Path.Combine(dir, "3.7.3"), new byte[] { 1 });
		// The statics that a new process would start with.
		MainMenuScreen.IsOnlineMode = MainMenuScreen.IsDataLoaded = false;
		MainMenuScreen.SelectedServerIndex = 0;
		GameBootstrap.ServerPort = 19150;
		TouchScreenKeyboard.Current = null;
		System.Array.Clear(GameBoard.players);
		ConnectionTests.StartGame(dir);
		Until(() => GameMain.CurrentScreen is MainMenuScreen && MainMenuScreen.ServerPorts?[0] == server.Port);
	}

	/// <summary>Starts the game with this stand-in's data already downloaded (done once, then copied).</summary>
	protected void StartWithData()
	{
		if (downloaded == null)
		{
			Start();
			GameMain.SplashView.Notify(2, null);
			Until(() => MainMenuScreen.IsOnlineMode, 20000);
			downloaded = Application.persistentDataPath;
		}
		string dir = Directory.CreateTempSubdirectory().FullName;
		foreach (string f in Directory.GetFiles(downloaded).Select(Path.GetFileName).Where(k => k.StartsWith("b") || k.StartsWith("data") || k == "vcBig"))
			File.Copy(Path.Combine(downloaded, f), Path.Combine(dir, f));
		Start(dir);
	}

	/// <summary>Ends the game's connection and starts it again on the same saved data, up to the start menu.</summary>
	protected void Restart()
	{
		Start(Application.persistentDataPath);
		BattleTests.Frames(1);
	}

	/// <summary>Runs frames until done holds; fails after ms milliseconds.</summary>
	protected static void Until(Func<bool> done, int ms = 5000)
	{
		Assert.True(SpinWait.SpinUntil(() => { BattleTests.Frames(1); return done(); }, ms), "timed out");
	}

	/// <summary>An account with its character and real name, on the stand-in.</summary>
	protected GameServer.Player Account(string name, string password = "secret")
	{
		lock (server.Lock)
		{
			Account a = server.AddAccount(name, password, false);
			a.RealNameGiven = true;
			a.Player = new GameServer.Player { Id = ++server.LastPlayerId, Name = name };
			server.Players.Add(a.Player);
			return a.Player;
		}
	}

	/// <summary>Logs in from the login form; returns once the answer has come.</summary>
	protected static void LogIn(string name, string password = "secret")
	{
		SessionState form = SessionState.GetInstance();
		form.Activate();
		form.UserField.ResetWithText(name);
		form.PasswordField.ResetWithText(password);
		form.Notify(1000, null);
		Until(() => GameMain.CurrentScreen != form || Message != null);
	}

	/// <summary>Taps screen pixel (x, y) as the Player does: press for one frame, release the next.</summary>
	protected static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.MouseHeld.Add(0); Input.MouseDown.Add(0); BattleTests.Frames(1); Input.MouseDown.Clear();
		Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); BattleTests.Frames(1); Input.MouseUp.Clear();
	}

	/// <summary>
	/// Taps the box of the first label drawn in the last frame whose text starts with start (ended with a quote: is
	/// start); text is drawn about 21 px above the top of the box that it belongs to.
	/// </summary>
	protected static void TapLabel(string start)
	{
		float[] r = System.Text.RegularExpressions.Regex.Match(FrameLog.Items.First(i => i.StartsWith("Label \"" + start)), @"\((.*)\)$").Groups[1].Value.Split(", ").Select(float.Parse).ToArray();
		Tap(r[0] + r[2] / 2, r[1] + 30);
	}

	/// <summary>Taps the field whose placeholder or text is drawn as label, types text on its keyboard and hides it.</summary>
	protected static void TypeInto(string label, string text)
	{
		TouchScreenKeyboard.Current = null;
		TapLabel(label + "\"");
		BattleTests.Frames(3);
		Assert.NotNull(TouchScreenKeyboard.Current);
		TouchScreenKeyboard.Current.text = text;
		TouchScreenKeyboard.Current.active = false;
		BattleTests.Frames(2);
	}

	/// <summary>Whether the last frame drew a label that starts with text.</summary>
	protected static bool Shows(string text) => FrameLog.Items.Any(i => i.StartsWith("Label \"" + text));

	/// <summary>The text of the open message box, when it has a button (not a wait box).</summary>
	protected static string Message => GameMain.ActiveDisplay == GameMain.MessageBox && GameMain.MessageBox.MainPart != null ? string.Join(" ", GameMain.MessageBox.Text) : null;
}
