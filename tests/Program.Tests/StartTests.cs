using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

// Drives PlatformInfo through the Unity stand-in as stubs/Player does, from the start to the start menu.
public class StartTests
{
	PlatformInfo game;

	// Starts the game with the saved data in dir (files named by RMS key); no server is running.
	void Start(string dir, string[] setKeys = null, [CallerFilePath] string root = "")
	{
		while (!Directory.Exists(Path.Combine(root, "Assets"))) root = Path.GetDirectoryName(root);
		Directory.SetCurrentDirectory(root);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dir);
		foreach (string key in setKeys ?? new string[0]) File.WriteAllBytes(Path.Combine(dir, key), new byte[] { 1 });
		bool fetch = !File.Exists(Path.Combine(dir, "MAlink"));
		MainMenuScreen.IsOnlineMode = false;
		RoomTests.Clear();
		game = new GameObject("Main Camera").AddComponent<PlatformInfo>();
		game.Start();
		for (int i = 0; i < 100; i++) Frame();
		Assert.IsType<MainMenuScreen>(GameMain.CurrentScreen);
		// Unless cached, the server list is fetched and, as no server runs, the connection error shows; OK closes it.
		if (!fetch) return;
		Assert.True(SpinWait.SpinUntil(() => { Frame(); return GameMain.ActiveDisplay != null; }, 5000));
		Tap("OK");
		Assert.Null(GameMain.ActiveDisplay);
	}

	void Frame()
	{
		game.Update();
		Input.MouseDown.Clear(); Input.MouseUp.Clear(); Input.KeysDown.Clear();
		FrameLog.Clear();
		game.OnGUI();
	}

	void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.MouseHeld.Add(0); Input.MouseDown.Add(0); Frame();
		Input.MouseHeld.Remove(0); Input.MouseUp.Add(0); Frame();
	}

	static float[] Rect(string item) => Regex.Match(item, @"\((.*)\)$").Groups[1].Value.Split(", ").Select(float.Parse).ToArray();

	// Taps the button under the label: the one whose left end is drawn nearest below the label's top.
	void Tap(string label)
	{
		float[] l = Rect(FrameLog.Items.Single(i => i.StartsWith("Label \"" + label + "\"")));
		float[] b = FrameLog.Items.Where(i => i.StartsWith("Texture res/x3/gui2/btn0left ")).Select(Rect).Where(r => r[1] >= l[1]).MinBy(r => r[1]);
		Tap(l[0] + l[2] / 2, b[1] + b[3] / 2);
	}

	[Fact]
	public void WithoutDataTheStartMenuOffersTheDownloadAndKeepsTheFallbackServer()
	{
		Start(Directory.CreateTempSubdirectory().FullName);
		Assert.Contains("Label \"Tải dữ liệu\"", string.Join("\n", FrameLog.Items));
		Assert.Equal(new[] { "Demo[Test]" }, MainMenuScreen.ServerNames);
	}

	[Fact]
	public void WithDataTheAccountButtonOpensTheLoginFormAndLoginWithoutPasswordFocusesIt()
	{
		// "vcBig" marks the downloaded data; "graphic" 1 (low) draws no background layers.
		Start(Directory.CreateTempSubdirectory().FullName, new[] { "3.7.3", "vcBig", "graphic" });
		foreach (string b in new[] { "Chơi mới", "Chọn tài khoản", "Máy chủ: Demo[Test]" }) Assert.Contains(FrameLog.Items, i => i.StartsWith("Label \"" + b + "\""));
		Tap("Chọn tài khoản");
		SessionState form = Assert.IsType<SessionState>(GameMain.CurrentScreen);
		Tap((form.UserField.PosX + 10) * UiDrawer.ScaleFactor, (form.UserField.PosY + 5) * UiDrawer.ScaleFactor);
		TouchScreenKeyboard.Current.text = "tester";
		Frame(); Frame();
		Assert.Contains(FrameLog.Items, i => i.StartsWith("Label \"tester\""));
		Input.KeysDown.Add(KeyCode.Return); Frame(); Frame();
		Tap("Chơi TK: tester");
		form = Assert.IsType<SessionState>(GameMain.CurrentScreen);
		Assert.True(form.PasswordField.IsFocused && !form.UserField.IsFocused);
	}

	[Fact]
	public void TheGraphicsSettingIsSavedAndReadAtTheNextStart()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Start(dir);
		Assert.False(BackgroundScene.IsPaused);
		GameMain.SplashView.Notify(9, null);
		Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(dir, "graphic")));
		Start(dir);
		Assert.True(BackgroundScene.IsPaused);
		GameMain.SplashView.Notify(8, null);
		Assert.Equal(0, GameMain.MenuStack.SelectedIndex);
	}
}
