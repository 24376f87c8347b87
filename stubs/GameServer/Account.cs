// Stand-in of the game's server: accounts, characters, the data download, login and the account's own requests.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public sealed partial class Account
	{
		public string Name, Password;
		public bool Guest, RealNameGiven, TrainingDone;
		public Player Player;
	}

	/// <summary>A character: what the client shows of a player.</summary>
	public sealed partial class Player
	{
		public int Id, Experience, Coins = 5000, Gems = 50, Energy = 100, Points;
		public string Name;
		/// <summary>head, leg, body, wing, weapon, backpack: the order that character creation sends.</summary>
		public short[] Look = new short[6];
		public int Wins, Losses;
		public Session Session;

		/// <summary>What every list of players carries: id, name, experience and look.</summary>
		public Out Write(Out o)
		{
			o.I(Id).U(Name).I(Experience);
			foreach (short l in Look) o.S(l);
			return o;
		}
	}

	public sealed partial class Server
	{
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		public readonly List<Player> Players = new List<Player>();
		public int LastPlayerId, LastGuest;

		public Player FindPlayer(int id) => Players.FirstOrDefault(p => p.Id == id);

		public Account FindAccount(string name) => name != null && Accounts.TryGetValue(name.Trim().ToLowerInvariant(), out Account a) ? a : null;

		public Account AddAccount(string name, string password, bool guest)
		{
			Account a = new Account { Name = name.Trim().ToLowerInvariant(), Password = password, Guest = guest };
			Accounts[a.Name] = a;
			return a;
		}
	}

	public sealed partial class Session
	{
		public Account Account;
		public Player Me => Account?.Player;
		/// <summary>The client's drawing scale (from its version message 114); images are made at this scale.</summary>
		public int Scale = 1;

		[Op(114)]
		void Version(In r)
		{
			r.B();
			Scale = r.B();
		}

		/// <summary>The data download: one message a record, paced as a download would be, so that the client's bar moves.</summary>
		[Op(-60)]
		void Download(In r)
		{
			new Thread(() =>
			{
				// The client's scale comes in the message after this request.
				Thread.Sleep(200);
				var records = Data.Download(Scale);
				for (int i = 0; i < records.Length; i++)
				{
					Send(new Out(-60).B(i).B(records.Length).U(records[i].Key).Bytes(records[i].Bytes));
					Thread.Sleep(100);
				}
			}) { IsBackground = true }.Start();
		}

		[Op(1)]
		void Login(In r)
		{
			string name = r.U(), password = r.U();
			r.U();
			bool guest = r.B() == 1;
			Account a = Server.FindAccount(name);
			string refusal = a == null || a.Guest != guest ? "Tài khoản không tồn tại" : !guest && a.Password != password ? "Sai mật khẩu"
				: Server.Sessions.Any(s => s != this && s.Account == a) ? "Tài khoản đang được sử dụng" : null;
			if (refusal != null)
			{
				Send(new Out(1).B(0).U(refusal));
				return;
			}
			Account = a;
			// The data that the client loads before it says it is ready (-37): items, maps, the unbreakable ground pieces.
			Out o = new Out(1).B(1);
			Data.ItemTable(o);
			Data.MapTable(o);
			Send(o.S(0));
		}

		/// <summary>The player leaves for the login form as when the connection ends (Left), and the account is free to log in again.</summary>
		[Op(-4)]
		void LogOut(In r)
		{
			Left();
			Account = null;
		}

		[Op(-58)]
		void NewGuest(In r)
		{
			string name = r.U();
			if (name == "" || Server.FindAccount(name) != null) name = "guest" + ++Server.LastGuest + "_" + Number;
			Server.AddAccount(name, "", true);
			Send(new Out(-58).U(name));
		}

		/// <summary>The client has loaded the data: it goes on to the lobby, or first to what the account still lacks.</summary>
		[Op(-37)]
		void DataLoaded(In r) => Enter(-37);

		[Op(-99)]
		void CreateCharacter(In r)
		{
			string name = r.U().Trim();
			if (Account == null || Me != null) return;
			if (name.Length < 3 || Server.Players.Any(p => p.Name.ToLowerInvariant() == name.ToLowerInvariant()))
			{
				Send(new Out(-99).B(3).U(name.Length < 3 ? "Tên nhân vật quá ngắn" : "Tên nhân vật đã có"));
				return;
			}
			Player p = new Player { Id = ++Server.LastPlayerId, Name = name };
			for (int i = 0; i < 6; i++) p.Look[i] = r.S();
			Account.Player = p;
			Server.Players.Add(p);
			Enter(-99);
		}

		[Op(43)]
		void RealName(In r)
		{
			if (Account == null) return;
			Account.RealNameGiven = true;
			Enter(43);
		}

		/// <summary>Where the account goes next: 1 character creation, 2 the real-name form, else 0 and its record (the lobby).</summary>
		void Enter(int op)
		{
			if (Account == null) return;
			if (Me == null) Send(new Out(op).B(1));
			else if (!Account.RealNameGiven) Send(new Out(op).B(2));
			else
			{
				Me.Session = this;
				Out o = Me.Write(new Out(op).B(0));
				Send(o.I(Me.Coins).I(Me.Gems).I(Me.Energy).I(Me.Points).U(Me.Wins + "/" + Me.Losses).Z(Account.TrainingDone));
				TopUpOffer();
				SendItems();
				SendOwnClan(Me, -119);
			}
		}

		[Op(-71)]
		void Register(In r)
		{
			string name = r.U().Trim(), password = r.U(), guest = r.U();
			if (name.Length < 5 || password == "") Send(new Out(-71).U("Tên hoặc mật khẩu không hợp lệ"));
			else if (Server.FindAccount(name) != null) Send(new Out(-71).U("Tên tài khoản đã có người dùng"));
			else
			{
				// A guest that registers becomes the new account, with its character.
				Account a = Server.FindAccount(guest);
				if (a == null || !a.Guest) a = Server.AddAccount(name, password, false);
				else
				{
					Server.Accounts.Remove(a.Name);
					a.Name = name.ToLowerInvariant();
					a.Password = password;
					a.Guest = false;
					Server.Accounts[a.Name] = a;
				}
				Send(new Out(-71).U("Đăng ký thành công tài khoản " + a.Name));
			}
		}

		[Op(-61)]
		void ForgotPassword(In r)
		{
			string name = r.U();
			Send(new Out(-61).U(Server.FindAccount(name) is Account a && !a.Guest ? "Mật khẩu đã được gửi cho " + a.Name : "Không có tài khoản " + name));
		}

		[Op(81)]
		void ChangePassword(In r)
		{
			string old = r.U(), changed = r.U();
			if (Account == null || Account.Guest || Account.Password != old) Send(new Out(81).U("Mật khẩu cũ không đúng"));
			else
			{
				Account.Password = changed;
				Send(new Out(81).U("Đã đổi mật khẩu"));
			}
		}

		/// <summary>An icon that the client lacks: a blank image, 25 units square at the client's scale.</summary>
		[Op(-41)]
		void Icon(In r)
		{
			short id = r.S();
			Send(new Out(-41).S(id).Bytes(Png.Blank(25 * Scale, 25 * Scale)));
		}
	}
}
