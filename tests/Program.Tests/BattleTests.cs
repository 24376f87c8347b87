using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Frames of the Player, keys held for frames, and the messages queued to send: the tests' means.
public class BattleTests
{
	internal static void Frames(int n) { for (int i = 0; i < n; i++) { PlatformInfo.main.Update(); Input.KeysDown.Clear(); FrameLog.Clear(); PlatformInfo.main.OnGUI(); } }
	internal static void Press(KeyCode k, int frames) { Input.KeysHeld.Add(k); Input.KeysDown.Add(k); Frames(frames); Input.KeysHeld.Remove(k); Frames(3); }
	internal static Packet[] Queued() => Enumerable.Range(0, GameClient2.PendingPackets.LengthOrZero()).Select(i => (Packet)GameClient2.PendingPackets.ReadAt(i)).ToArray();
}
