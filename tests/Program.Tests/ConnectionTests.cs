using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConnectionTests : IDisposable
{
	TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	TcpClient server;
	NetworkStream s;
	byte[] key = { 0x5A, 0x13, 0xC7, 0x81 };
	int sendIndex, receiveIndex;

	// Starts the game as the Player does, with the saved settings in dir (none if null), up to its first frame (the screens are made).
	internal static void StartGame(string dir = null)
	{
		Directory.SetCurrentDirectory(Path.GetFullPath(Path.Combine(Src(), "../../..")));
		dir ??= Directory.CreateTempSubdirectory().FullName;
		// No test reaches the game's default server, a fixed address: unless a test's folder names its server, the saved
		// link (ARMYIPlink, kept by the version key) points the game at a closed port of this machine.
		if (!File.Exists(Path.Combine(dir, "ARMYIPlink")))
		{
			File.WriteAllBytes(Path.Combine(dir, "ARMYIPlink"), new byte[] { 0, 11 }.Concat(Encoding.ASCII.GetBytes("127.0.0.1:1")).ToArray());
			File.WriteAllBytes(Path.Combine(dir, "3.7.3"), new byte[] { 1 });
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dir);
		new GameObject("Main Camera").AddComponent<PlatformInfo>().Start();
		PlatformInfo.main.Update();
	}

	// Starts the game and points it at the fake server.
	void StartServed()
	{
		StartGame();
		listener.Start();
		GameBootstrap.ServerHost = "127.0.0.1";
		GameBootstrap.ServerPort = Port;
	}

	int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	// Accepts the client and answers its plaintext hello with a key.
	void Accept()
	{
		Assert.True(listener.Server.Poll(5000000, SelectMode.SelectRead));
		server = listener.AcceptTcpClient();
		s = server.GetStream();
		s.ReadTimeout = 5000;
		Assert.Equal(new byte[] { 0xE5, 0, 0 }, Read(3));
		byte[] name = Encoding.UTF8.GetBytes("room7");
		s.Write(new byte[] { 0xE5, 0, (byte)(3 + key.Length + name.Length), (byte)key.Length }.Concat(key).Concat(new byte[] { 0, (byte)name.Length }).Concat(name).ToArray());
		for (int i = 1; i < key.Length; i++) key[i] ^= key[i - 1];
	}

	// Logs in from the form.
	void LogIn(string user, string pass)
	{
		StartServed();
		SessionState form = SessionState.GetInstance();
		form.UserField.ResetWithText(user);
		form.PasswordField.ResetWithText(pass);
		form.Notify(1000, null);
		Accept();
	}

	// Reads the client's packets up to the first with opcode op and returns its body.
	BinaryDataReader Expect(int op)
	{
		while (true)
		{
			byte[] h = Xor(Read(3), ref receiveIndex), b = Xor(Read(h[1] << 8 | h[2]), ref receiveIndex);
			if ((sbyte)h[0] == op) return new BinaryDataReader((sbyte[])(Array)b);
		}
	}

	public void Dispose()
	{
		server?.Dispose();
		listener.Stop();
		MainMenuScreen.SelectedServerIndex = 0;
		SpinWait.SpinUntil(() => !GameClient2.IsConnected2, 5000);
	}

	[Fact]
	public void LoginSendsEncryptedCredentialsAfterKeyExchange()
	{
		LogIn("Tester", "secret");
		BinaryDataReader r = Expect(1);
		Assert.Equal("tester", r.ReadStringHcnKpi());
		Assert.Equal("secret", r.ReadStringHcnKpi());
		Assert.Equal("3.7.3", r.ReadStringHcnKpi());
		Assert.Equal(0, r.ReadSByte());
		Assert.Equal("room7", GameClient2.GetCurrentSession().BoardId);
	}

	[Fact]
	public void ServerFramesAreDecryptedAndQueuedForTheMainThread()
	{
		LogIn("tester", "secret");
		// A big-data frame: only its opcode is encrypted; a raw 4-byte length and body follow.
		s.Write(Xor(new byte[] { unchecked((byte)-60) }, ref sendIndex).Concat(new byte[] { 0, 0, 1, 44 }).Concat(new byte[300]).ToArray());
		s.Write(Xor(new byte[] { 10, 0, 3, 1, 2, 3 }, ref sendIndex));
		Assert.True(SpinWait.SpinUntil(() => GameClient2.MainThreadQueue.LengthOrZero() == 2, 5000));
		Packet bulk = (Packet)GameClient2.MainThreadQueue.ReadAt(0), small = (Packet)GameClient2.MainThreadQueue.ReadAt(1);
		Assert.Equal(10, small.Opcode);
		Assert.Equal(new sbyte[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(_ => small.GetReader().ReadSByte()));
		Assert.Equal(-60, bulk.Opcode);
		Assert.Equal(300, bulk.GetReader().RemainingBytes());
		GameClient2.DispatchAllPackets();
		Assert.Equal(0, GameClient2.MainThreadQueue.LengthOrZero());
	}

	byte[] Xor(byte[] b, ref int k) => GameServer.Cipher.Xor(b, key, ref k);

	byte[] Read(int n) => GameServer.Cipher.Read(s, n);

	static string Src([CallerFilePath] string f = "") => f;
}
