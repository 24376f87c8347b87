using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using Xunit;

// A second player on the server stand-in for jobs between players: it speaks the wire format itself, since the game
// keeps its state in statics and runs once per process.
public sealed class Peer : IDisposable
{
	readonly TcpClient tcp;
	readonly Stream s;
	byte[] key;
	int sendIndex, receiveIndex;
	readonly BlockingCollection<(sbyte Op, byte[] Body)> received = new BlockingCollection<(sbyte, byte[])>();
	public int Id;

	public Peer(int port)
	{
		tcp = new TcpClient("127.0.0.1", port);
		s = tcp.GetStream();
		s.Write(new byte[] { 0xE5, 0, 0 });
		byte[] head = Read(3);
		In exchange = new In(Read(head[2]));
		key = new byte[exchange.B()];
		for (int i = 0; i < key.Length; i++) key[i] = (byte)exchange.B();
		for (int i = 1; i < key.Length; i++) key[i] ^= key[i - 1];
		new Thread(ReadLoop) { IsBackground = true }.Start();
	}

	/// <summary>A peer logged in as an account that has its character (see Served.Account), past its record.</summary>
	public static Peer LogIn(int port, string name, string password = "secret")
	{
		Peer p = new Peer(port);
		p.Send(new Out(1).U(name).U(password).U("3.7.3").B(0));
		Assert.Equal(1, p.Expect(1).B());
		p.Send(new Out(-37));
		In record = p.Expect(-37);
		Assert.Equal(0, record.B());
		p.Id = record.I();
		return p;
	}

	public void Send(Out m)
	{
		byte[] body = m.Body;
		s.Write(Xor(new Out(0).B(m.Op).S(body.Length).Raw(body).Body, ref sendIndex));
	}

	/// <summary>The next received message with opcode op (and, if given, whose body starts with sub); others are passed over.</summary>
	public In Expect(int op, int sub = int.MinValue, int ms = 5000)
	{
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); received.TryTake(out var m, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds));)
			if (m.Op == op && (sub == int.MinValue || m.Body.Length > 0 && (sbyte)m.Body[0] == sub))
			{
				In r = new In(m.Body);
				if (sub != int.MinValue) r.B();
				return r;
			}
		throw new TimeoutException("no message " + op + (sub == int.MinValue ? "" : " [" + sub + "]"));
	}

	void ReadLoop()
	{
		try
		{
			while (true)
			{
				sbyte op = (sbyte)Xor(Read(1), ref receiveIndex)[0];
				byte[] body = new sbyte[] { -120, -31, -41, -60, -92 }.Contains(op)
					? Read(new In(Read(4)).I())
					: Xor(Read(new In(Xor(Read(2), ref receiveIndex)).S() & 0xFFFF), ref receiveIndex);
				received.Add((op, body));
			}
		}
		catch (Exception) { }
	}

	byte[] Xor(byte[] b, ref int index) => Cipher.Xor(b, key, ref index);

	byte[] Read(int n) => Cipher.Read(s, n);

	public void Dispose() => tcp.Close();
}
