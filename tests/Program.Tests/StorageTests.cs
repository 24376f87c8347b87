/*
 * Tests RmsStorage, where each key is a file in the data folder. A save made from another thread
 * stays pending until the main thread pumps it, and the saving thread then continues. Strings are
 * stored as a two-byte length followed by their UTF-8 bytes. A start without the version mark
 * wipes the saved files and then writes the mark.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// RmsStorage: one file per key under Application.persistentDataPath, written on the main thread only.
public class StorageTests
{
	// A fresh data folder (the stand-in reads UNITY_PERSISTENT_DATA at each access); this thread is the main one.
	static string Fresh()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dir);
		// Naming this thread after the main thread makes saves from it write straight away.
		Thread.CurrentThread.Name = PlatformInfo.mainThreadName;
		return dir;
	}

	static string Src([CallerFilePath] string f = "") => f;

	[Fact]
	public void ABackgroundSaveIsWrittenWhenTheMainThreadPumpsAndABackgroundLoadReturnsIt()
	{
		string dir = Fresh();
		sbyte[] loaded = null;
		Thread t = new Thread(() => { RmsStorage.SaveRmsData("svselect", new sbyte[] { 3, -1 }); loaded = RmsStorage.LoadRmsBytes("svselect"); });
		t.Start();
		// RmsState 2 means a background save is waiting, and at that point the file must not exist
		// yet.
		Assert.True(SpinWait.SpinUntil(() => RmsStorage.RmsState == 2, 2000));
		Assert.False(File.Exists(Path.Combine(dir, "svselect")));
		// Each pump writes the pending save; the worker's load then returns and the thread ends.
		Assert.True(SpinWait.SpinUntil(() => { RmsStorage.ProcessPendingSave(); return !t.IsAlive; }, 2000));
		// The sbyte -1 is stored as the byte 255.
		Assert.Equal(new byte[] { 3, 255 }, File.ReadAllBytes(Path.Combine(dir, "svselect")));
		Assert.Equal(new sbyte[] { 3, -1 }, loaded);
	}

	[Fact]
	public void AMainThreadSaveWritesAtOnceAndStringsRoundTripAsLengthAndUtf8()
	{
		string dir = Fresh(), text = "Trần Ánh ✓:8888";
		RmsStorage.SaveRmsString("ARMYIPlink", text);
		byte[] utf8 = Encoding.UTF8.GetBytes(text);
		// The length counts UTF-8 bytes, not characters, and is written high byte first.
		Assert.Equal(new byte[] { 0, (byte)utf8.Length }.Concat(utf8), File.ReadAllBytes(Path.Combine(dir, "ARMYIPlink")));
		Assert.Equal(text, RmsStorage.ReadRmsStringByKey("ARMYIPlink"));
	}

	[Fact]
	public void StartingWithoutTheVersionMarkClearsSavedDataAndStoresTheMark()
	{
		string dir = Fresh();
		File.WriteAllBytes(Path.Combine(dir, "armyUser"), new byte[] { 1 });
		// Three levels up from this source file is the project root, which Start needs as its
		// working directory.
		Directory.SetCurrentDirectory(Path.GetFullPath(Path.Combine(Src(), "../../..")));
		new GameObject("Main Camera").AddComponent<PlatformInfo>().Start();
		// armyUser is gone because no 3.7.3 mark existed before this start.
		Assert.False(File.Exists(Path.Combine(dir, "armyUser")));
		Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(dir, "3.7.3")));
	}
}
