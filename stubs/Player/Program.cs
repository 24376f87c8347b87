// Stand-in of the Unity player: makes "Main Camera" with PlatformInfo, calls its Start, then runs Update and OnGUI
// 30 times a second. Commands on standard input (tap, drag, key, type, wait, screen, quit) set Unity's Input; screen
// prints what the last frame drew and the sounds played since the last screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Player
{
	const int Fps = 30;
	static PlatformInfo game;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static long frames;
	static string lastError;

	static void Main()
	{
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => { for (string l; (l = Console.ReadLine()) != null;) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		game = new GameObject("Main Camera").AddComponent<PlatformInfo>();
		try { game.Start(); } catch (Exception e) { Log(e); }
		while (!lines.IsCompleted)
		{
			if (!lines.TryTake(out string line)) { Frame(); continue; }
			string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = Array.ConvertAll(a, s => float.TryParse(s, out float f) ? f : 0);
			switch (a.Length == 0 ? "" : a[0])
			{
				case "tap": Press(n[1], n[2]); Release(n[1], n[2]); break;
				case "drag":
					Press(n[1], n[2]);
					for (int i = 1; i < 5; i++) Move(n[1] + (n[3] - n[1]) * i / 5, n[2] + (n[4] - n[2]) * i / 5, null);
					Release(n[3], n[4]); break;
				case "key":
					if (!Enum.TryParse(a[1], true, out KeyCode k)) { Console.WriteLine("unknown key " + a[1]); break; }
					// As a phone's back key does, Escape first hides an on-screen keyboard that shows.
					if (k == KeyCode.Escape && TouchScreenKeyboard.visible) { TouchScreenKeyboard.Current.active = false; TouchScreenKeyboard.Current.wasCanceled = true; Frame(); break; }
					// key K N holds it for N frames (a longer hold of the fire key, a stronger shot).
					Input.KeysDown.Add(k); Input.KeysHeld.Add(k);
					for (int i = 0; i < Math.Max(1, a.Length > 2 ? n[2] : 1); i++) Frame();
					Input.KeysHeld.Remove(k); Frame(); break;
				case "type":
					if (TouchScreenKeyboard.Current == null) Console.WriteLine("no keyboard open");
					else { TouchScreenKeyboard.Current.text = line.Trim().Substring(4).Trim(); TouchScreenKeyboard.Current.active = false; }
					break;
				case "wait": for (int i = 0; i < n[1]; i++) Frame(); break;
				case "screen":
					FrameLog.Items.ForEach(Console.WriteLine);
					lock (AudioSource.Played) { AudioSource.Played.ForEach(c => Console.WriteLine("Sound " + c)); AudioSource.Played.Clear(); }
					Console.WriteLine("--"); break;
				case "quit": Environment.Exit(0); break;
				case "": break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		// As a player does on quitting, end the game's own threads too (its connection watchdog runs for good).
		Environment.Exit(0);
	}

	static void Press(float x, float y) { Input.MouseHeld.Add(0); Move(x, y, Input.MouseDown); }
	static void Release(float x, float y) { Input.MouseHeld.Remove(0); Move(x, y, Input.MouseUp); }
	static void Move(float x, float y, HashSet<int> set) { Input.mousePosition = new Vector3(x, Screen.height - y, 0); set?.Add(0); Frame(); }

	static void Frame()
	{
		try { game.Update(); } catch (Exception e) { Log(e); }
		Input.MouseDown.Clear(); Input.MouseUp.Clear(); Input.KeysDown.Clear();
		FrameLog.Clear();
		try { game.OnGUI(); } catch (Exception e) { Log(e); }
		long wait = ++frames * 1000 / Fps - clock.ElapsedMilliseconds;
		if (wait > 0) Thread.Sleep((int)wait);
	}

	static void Log(Exception e)
	{
		if (e.ToString() != lastError) Console.WriteLine(lastError = e.ToString());
	}
}
