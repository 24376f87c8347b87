// Stand-in of the game's server: a console program on 127.0.0.1. It speaks the client's wire format (the -27 key
// exchange, then a repeating XOR both ways), keeps accounts, characters, rooms and battles in memory, computes each
// reply from the request and that state, and prints one line per request and reply. It also serves the server list
// (/sv.txt) over HTTP. Usage: GameServer [gamePort=19150] [httpPort=80] [name:password ...] (accounts to start with).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>Marks a session method as the handler of a client opcode (and, if given, of the body's first byte).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class OpAttribute : Attribute
	{
		public readonly sbyte Op;
		public readonly int Sub;
		public OpAttribute(int op, int sub = int.MinValue) { Op = (sbyte)op; Sub = sub; }
	}

	public sealed partial class Server
	{
		public readonly int Port, HttpPort;
		readonly TcpListener game, http;
		public readonly object Lock = new object();
		public readonly List<Session> Sessions = new List<Session>();
		/// <summary>The accounts of the connections that have ended, by session name, for a client that resumes.</summary>
		public readonly Dictionary<string, Account> Ended = new Dictionary<string, Account>();
		public bool Quiet;
		volatile bool stopped;

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 19150, httpPort = args.Length > 1 ? int.Parse(args[1]) : 80;
			Server s = Start(port, httpPort);
			// Accounts to start with, as name:password.
			foreach (string account in args.Skip(2)) s.AddAccount(account.Split(':')[0], account.Split(':')[1], false);
			Console.WriteLine("game server on 127.0.0.1:" + s.Port + ", server list on http://127.0.0.1:" + s.HttpPort + "/sv.txt");
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Starts listening; port 0 takes a free port. The server list is left out when its port can't be had.</summary>
		public static Server Start(int port, int httpPort) => new Server(port, httpPort);

		Server(int port, int httpPort)
		{
			game = new TcpListener(IPAddress.Loopback, port);
			game.Start();
			Port = ((IPEndPoint)game.LocalEndpoint).Port;
			try
			{
				http = new TcpListener(IPAddress.Loopback, httpPort);
				http.Start();
				HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
				Background(ServeList);
			}
			catch (SocketException e) { Console.WriteLine("no server list on port " + httpPort + ": " + e.Message); }
			Background(AcceptGame);
			Background(KeepAlive);
		}

		public void Stop()
		{
			stopped = true;
			game.Stop();
			http?.Stop();
			lock (Lock) foreach (Session s in Sessions.ToArray()) s.Close();
		}

		static void Background(ThreadStart run) => new Thread(run) { IsBackground = true }.Start();

		public void Log(string line)
		{
			if (!Quiet) Console.WriteLine(line);
		}

		void AcceptGame()
		{
			try
			{
				while (true)
				{
					Session s = new Session(this, game.AcceptTcpClient());
					Background(s.Run);
				}
			}
			catch (Exception) when (stopped) { }
		}

		/// <summary>The client's keep-alive: it drops a link that has sent nothing for 15 s.</summary>
		void KeepAlive()
		{
			while (!stopped)
			{
				Thread.Sleep(5000);
				lock (Lock) foreach (Session s in Sessions.Where(s => s.Keyed).ToArray()) s.Send(new Out(-102));
			}
		}

		/// <summary>Answers GET /sv.txt with this server twice (name:host:port:flag): by its address and by the name localhost.</summary>
		void ServeList()
		{
			try
			{
				while (true)
					using (TcpClient c = http.AcceptTcpClient())
					{
						NetworkStream s = c.GetStream();
						string request = new StreamReader(s).ReadLine() ?? "";
						bool found = request.Split(' ').ElementAtOrDefault(1) == "/sv.txt";
						byte[] body = Encoding.UTF8.GetBytes(found ? "Local:127.0.0.1:" + Port + ":0,localhost:localhost:" + Port + ":0" : "not found");
						s.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
						s.Write(body);
						Log("http " + request);
					}
			}
			catch (Exception) when (stopped) { }
		}
	}

	/// <summary>One client connection: framing, cipher, and the handlers (one partial file per subject).</summary>
	public sealed partial class Session
	{
		static readonly Dictionary<(sbyte, int), MethodInfo> handlers = typeof(Session).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
			.SelectMany(m => m.GetCustomAttributes<OpAttribute>().Select(a => (a, m))).ToDictionary(p => (p.a.Op, p.a.Sub), p => p.m);
		/// <summary>Opcodes whose frames carry a 4-byte length and a body that is not enciphered.</summary>
		static readonly sbyte[] bigFrames = { -120, -31, -41, -60, -92 };
		static int lastNumber;

		public readonly Server Server;
		readonly TcpClient tcp;
		readonly Stream stream;
		readonly byte[] key = new byte[8];
		int sendIndex, receiveIndex;
		public bool Keyed;
		public readonly int Number = Interlocked.Increment(ref lastNumber);

		public Session(Server server, TcpClient tcp)
		{
			Server = server;
			this.tcp = tcp;
			stream = tcp.GetStream();
			Random.Shared.NextBytes(key);
		}

		public override string ToString() => "#" + Number + (Account == null ? "" : " " + Account.Name);

		/// <summary>The session's name, given with the key; a client that reconnects names it to resume.</summary>
		string Name => "s" + Number;

		/// <summary>
		/// A client's resume after its link dropped (-127 [0, session name, sent, received]). This stand-in replays no
		/// messages: it answers 2 (start the counts afresh), which opens the client's sending again, and the account
		/// that the named session had logged in carries on in this one.
		/// </summary>
		[Op(-127)]
		void Resume(In r)
		{
			if (r.B() == 0 && Server.Ended.TryGetValue(r.U(), out Account a) && !Server.Sessions.Any(s => s.Account == a))
			{
				Account = a;
				if (Me != null) Me.Session = this;
			}
			Send(new Out(-127).B(2));
		}

		public void Run()
		{
			try
			{
				byte[] hello = Read(3);
				if ((sbyte)hello[0] != -27) return;
				lock (Server.Lock)
				{
					Server.Sessions.Add(this);
					// The key goes plain; the client chains it (each byte XORed with the one before) before use.
					Out exchange = new Out(-27).B(key.Length).Raw(key).U(Name);
					Write(new byte[] { unchecked((byte)-27), 0, (byte)exchange.Body.Length }.Concat(exchange.Body).ToArray());
					for (int i = 1; i < key.Length; i++) key[i] ^= key[i - 1];
					Keyed = true;
					Send(new Out(-102));
				}
				while (true)
				{
					byte[] head = Xor(Read(3), ref receiveIndex);
					In body = new In(Xor(Read(head[1] << 8 | head[2]), ref receiveIndex));
					lock (Server.Lock) Dispatch((sbyte)head[0], body);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
			finally
			{
				lock (Server.Lock)
				{
					Server.Sessions.Remove(this);
					if (Account != null) Server.Ended[Name] = Account;
					Left();
				}
				tcp.Close();
			}
		}

		void Dispatch(sbyte op, In body)
		{
			Server.Log(this + " > " + op + " [" + body.Left + "]" + (body.Left == 1 ? " " + body.Peek() : ""));
			try
			{
				if (body.Left > 0 && handlers.TryGetValue((op, body.Peek()), out MethodInfo sub))
				{
					body.B();
					sub.Invoke(this, new object[] { body });
				}
				else if (handlers.TryGetValue((op, int.MinValue), out MethodInfo m)) m.Invoke(this, new object[] { body });
			}
			catch (TargetInvocationException e) { Server.Log(this + " ! " + op + ": " + e.InnerException); }
		}

		public void Send(Out m)
		{
			byte[] body = m.Body;
			lock (key)
			{
				try
				{
					if (bigFrames.Contains(m.Op)) Write(Xor(new[] { (byte)m.Op }, ref sendIndex).Concat(new Out(0).I(body.Length).Body).Concat(body).ToArray());
					else Write(Xor(new Out(0).B(m.Op).S(body.Length).Raw(body).Body, ref sendIndex));
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { Close(); }
			}
			if (m.Op != -102) Server.Log(this + " < " + m.Op + " [" + body.Length + "]");
		}

		public void Close() => tcp.Close();

		/// <summary>The connection has ended: the player leaves where they were.</summary>
		void Left()
		{
			LeaveBase();
			LeaveRoom();
			LeaveBattle();
			LeaveTrade();
		}

		partial void LeaveBase();
		partial void LeaveRoom();
		partial void LeaveBattle();
		partial void LeaveTrade();

		byte[] Xor(byte[] b, ref int index) => Cipher.Xor(b, key, ref index);

		byte[] Read(int n) => Cipher.Read(stream, n);

		void Write(byte[] b) => stream.Write(b);
	}
}
