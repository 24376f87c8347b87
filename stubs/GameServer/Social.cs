// Stand-in of the game's server: friends, chat, the clans, the ranking and the achievements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed partial class Player
	{
		public readonly List<int> Friends = new List<int>();
		public readonly HashSet<int> Claimed = new HashSet<int>();
		public Clan Clan;
		/// <summary>0 leader, 1 deputy, 2 member.</summary>
		public int Role;

		public bool Online => Session != null && Session.Server.Sessions.Contains(Session);
	}

	public sealed class Clan
	{
		public int Id, Emblem, Created;
		public string Name, Slogan = "";
		public readonly List<Player> Members = new List<Player>();
		public readonly List<ClanMessage> Messages = new List<ClanMessage>();
		public const int MaxMembers = 10;

		public Player Leader => Members.First(m => m.Role == 0);
		public int Points => Members.Sum(m => m.Experience);
	}

	/// <summary>A message on a clan's board: 0 a member's text, 2 a player's request to join.</summary>
	public sealed class ClanMessage
	{
		public int Id, Type, Time;
		public Player Sender;
		public string Text;
	}

	public sealed partial class Server
	{
		public readonly List<Clan> Clans = new List<Clan>();
		public int LastClanId, LastClanMessage;

		/// <summary>The clans by their points, best first.</summary>
		public List<Clan> ClanRanking() => Clans.OrderByDescending(c => c.Points).ThenBy(c => c.Id).ToList();
	}

	public sealed partial class Session
	{
		/// <summary>What world chat costs, in gems (the chat view's header shows it).</summary>
		public const int WorldChatPrice = 10;

		/// <summary>The achievements: id, name, what it asks, its target, its reward in gems and its stars.</summary>
		static readonly (int Id, string Name, string Text, Func<Player, int> Progress, int Target, int Reward, int Stars)[] achievements =
		{
			(0, "Kết bạn", "Kết bạn với 1 người chơi", p => p.Friends.Count, 1, 5, 1),
			(1, "Đồng đội", "Gia nhập một biệt đội", p => p.Clan == null ? 0 : 1, 1, 10, 2),
			(2, "Chiến thắng", "Thắng 10 trận", p => p.Wins, 10, 20, 3),
		};

		// Friends (29): [0] the list; [1, i id] add; [2, i id] remove. A reply is [0][b n]{player, b online} or [1|2][U text].

		[Op(29, 0)]
		void Friends(In r)
		{
			if (Me == null) return;
			Out o = new Out(29).B(0).B(Me.Friends.Count);
			foreach (Player f in Me.Friends.Select(Server.FindPlayer)) f.Write(o).B(f.Online ? 1 : 0);
			Send(o);
		}

		[Op(29, 1)]
		void AddFriend(In r)
		{
			Player p = Server.FindPlayer(r.I());
			if (Me == null) return;
			string text = p == null ? "Không có người chơi này" : p == Me ? "Không thể kết bạn với chính mình"
				: Me.Friends.Contains(p.Id) ? p.Name + " đã là bạn của bạn" : null;
			if (text == null)
			{
				Me.Friends.Add(p.Id);
				text = "Đã kết bạn với " + p.Name;
			}
			Send(new Out(29).B(1).U(text));
		}

		[Op(29, 2)]
		void RemoveFriend(In r)
		{
			Player p = Server.FindPlayer(r.I());
			if (Me == null || p == null || !Me.Friends.Remove(p.Id)) return;
			Send(new Out(29).B(2).U("Đã xóa " + p.Name + " khỏi danh sách bạn"));
			Friends(r);
		}

		// Chat (5): [i to (-1 the world), U text]. Each reader gets [0][i sender][U name][U text][i the reader's gems],
		// the sender too; a refusal is [1][U text].

		[Op(5)]
		void Chat(In r)
		{
			int to = r.I();
			string text = r.U();
			if (Me == null) return;
			Player p = Server.FindPlayer(to);
			List<Player> readers = to == -1 ? Server.Players.Where(x => x.Online).ToList() : p != null && p.Online ? new List<Player> { p, Me } : null;
			if (readers == null) Send(new Out(5).B(1).U((p?.Name ?? "Người chơi") + " không trực tuyến"));
			else if (to == -1 && Me.Gems < WorldChatPrice) Send(new Out(5).B(1).U("Không đủ ngọc để chat thế giới"));
			else
			{
				if (to == -1) Me.Gems -= WorldChatPrice;
				foreach (Player x in readers.Distinct()) x.Session.Send(new Out(5).B(0).I(Me.Id).U(Me.Name).U(text).I(x.Gems));
			}
		}

		/// <summary>The ranking (-57): every player by experience, [b n]{player, b online, U score}.</summary>
		[Op(-57)]
		void Ranking(In r)
		{
			List<Player> ranked = Server.Players.OrderByDescending(p => p.Experience).ThenBy(p => p.Id).ToList();
			Out o = new Out(-57).B(ranked.Count);
			foreach (Player p in ranked) p.Write(o).B(p.Online ? 1 : 0).U(p.Experience + " KN");
			Send(o);
		}

		// Achievements (88): [0] the list, [b 0][b n]{b id, b claimable, b stars, U name, b percent, i progress, i target,
		// i reward, U text}; [1, b id] claims one: [b 1][U text][i coins][i gems], then the list again.

		[Op(88, 0)]
		void Achievements(In r)
		{
			if (Me == null) return;
			Out o = new Out(88).B(0).B(achievements.Length);
			foreach (var a in achievements)
			{
				int done = Math.Min(a.Progress(Me), a.Target);
				o.B(a.Id).B(done == a.Target && !Me.Claimed.Contains(a.Id) ? 1 : 0).B(a.Stars).U(a.Name).B(done * 100 / a.Target)
					.I(done).I(a.Target).I(a.Reward).U(a.Text);
			}
			Send(o);
		}

		[Op(88, 1)]
		void Claim(In r)
		{
			int id = r.B();
			if (Me == null) return;
			var a = achievements.FirstOrDefault(x => x.Id == id);
			string text;
			if (a.Name == null || a.Progress(Me) < a.Target) text = "Chưa hoàn thành thành tích";
			else if (!Me.Claimed.Add(id)) text = "Đã nhận thưởng thành tích này";
			else
			{
				Me.Gems += a.Reward;
				text = "Nhận " + a.Reward + " ngọc từ thành tích " + a.Name;
			}
			Send(new Out(88).B(1).U(text).I(Me.Coins).I(Me.Gems));
			Achievements(r);
		}

		// Clans. A clan as the lists carry it: [i id][s emblem][U name][U slogan][U leader][i level][b level %]
		// [b members][b most members][i created (unix time)][b place in the ranking]. A member: [i id][U name][U rank]
		// [b role][i experience][b head]. A board message: [b type][i id][i sender][U sender][b 0][i time - 10^9], then
		// for type 0 [U text][b 0]. The player's own clan (-119 and the replies that change it):
		// [z in a clan]{clan, b role, b n, members, b m, messages}[U text to show, or ""].

		Out WriteClan(Out o, Clan c)
		{
			int points = c.Points;
			return o.I(c.Id).S(c.Emblem).U(c.Name).U(c.Slogan).U(c.Leader.Name).I(1 + points / 1000).B(points % 1000 / 10)
				.B(c.Members.Count).B(Clan.MaxMembers).I(c.Created).B(Server.ClanRanking().IndexOf(c) + 1);
		}

		Out WriteClans(Out o, List<Clan> clans)
		{
			o.B(clans.Count);
			foreach (Clan c in clans) WriteClan(o, c);
			return o;
		}

		static Out WriteMembers(Out o, Clan c)
		{
			o.B(c.Members.Count);
			foreach (Player m in c.Members.OrderBy(m => m.Role))
				o.I(m.Id).U(m.Name).U(Data.Ranks[Data.RankOf(m.Experience)].Name).B(m.Role).I(m.Experience).B(m.Look[0]);
			return o;
		}

		static Out WriteMessage(Out o, ClanMessage m)
		{
			o.B(m.Type).I(m.Id).I(m.Sender.Id).U(m.Sender.Name).B(0).I(m.Time - 1000000000);
			return m.Type == 0 ? o.U(m.Text).B(0) : o;
		}

		/// <summary>Sends p (if online) its own clan under the opcode op (-103: after its sub), with a text to show ("" for none).</summary>
		void SendOwnClan(Player p, int op, string text = "", int sub = 2)
		{
			if (!p.Online) return;
			Out o = new Out(op);
			if (op == -103) o.B(sub);
			o.Z(p.Clan != null);
			if (p.Clan != null)
			{
				WriteMembers(WriteClan(o, p.Clan).B(p.Role), p.Clan).B(p.Clan.Messages.Count);
				foreach (ClanMessage m in p.Clan.Messages) WriteMessage(o, m);
			}
			p.Session.Send(o.U(text));
		}

		/// <summary>Every member of c (and the players in others, who have just left it) gets its clan anew; this player with text.</summary>
		void SendClanToAll(Clan c, int op, string text, params Player[] others)
		{
			foreach (Player m in c.Members.Concat(others).ToList()) SendOwnClan(m, op, m == Me ? text : "", 4);
		}

		static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		/// <summary>The clans' ranking (sent first whenever the clan view opens).</summary>
		[Op(-117)]
		void ClanRanking(In r) => Send(WriteClans(new Out(-117), Server.ClanRanking()));

		[Op(-119)]
		void OwnClan(In r)
		{
			if (Me != null) SendOwnClan(Me, -119);
		}

		/// <summary>The clan shop's page: [b page][b pages][b n]{s item id, i price in gold, i price in gems}.</summary>
		[Op(-118)]
		void ClanShop(In r)
		{
			int[] sold = { 3, 4 };
			Out o = new Out(-118).B(0).B(1).B(sold.Length);
			foreach (int i in sold) o.S(i).I(Data.Items[i].Gold).I(Data.Items[i].Gems);
			Send(o);
		}

		/// <summary>Clans whose name holds the text (all for ""), at most 10.</summary>
		[Op(-113)]
		void SearchClans(In r)
		{
			string text = r.U().Trim().ToLowerInvariant();
			Send(WriteClans(new Out(-113), Server.ClanRanking().Where(c => c.Name.ToLowerInvariant().Contains(text)).Take(10).ToList()));
		}

		[Op(-105)]
		void ClanMembers(In r)
		{
			int id = r.I();
			Clan c = Server.Clans.FirstOrDefault(x => x.Id == id);
			Send(c == null ? new Out(-105).B(0) : WriteMembers(new Out(-105), c));
		}

		/// <summary>The emblems, a page at a time: [b page][b pages][b n]{s id (a colour if negative), U name, i coins, i gold}.</summary>
		[Op(-103, 1)]
		void Emblems(In r)
		{
			int page = Math.Clamp((int)r.B(), 0, 1);
			Out o = new Out(-103).B(1).B(page).B(2).B(6);
			for (int i = 1; i <= 6; i++)
				if (page == 0) o.S(-i).U("Màu " + i).I(0).I(0);
				else o.S(300 + i).U("Huy hiệu " + i).I(0).I(0);
			Send(o);
		}

		/// <summary>The emblems' pages for a player in a clan (its leader changes the emblem).</summary>
		[Op(-103, 3)]
		void EmblemsInClan(In r) => Emblems(r);

		[Op(-103, 2)]
		void CreateClan(In r)
		{
			int emblem = r.S();
			string name = r.U().Trim(), refusal = Me == null ? "" : Me.Clan != null ? "Bạn đã ở trong một biệt đội"
				: name.Length < 3 ? "Tên biệt đội quá ngắn" : Server.Clans.Any(c => c.Name.ToLowerInvariant() == name.ToLowerInvariant()) ? "Tên biệt đội đã có" : null;
			if (refusal == null)
			{
				Clan c = new Clan { Id = ++Server.LastClanId, Emblem = emblem, Name = name, Created = Now };
				Server.Clans.Add(c);
				Join(c, Me, 0);
				refusal = "Đã lập biệt đội " + name;
			}
			if (Me != null) SendOwnClan(Me, -103, refusal);
		}

		/// <summary>[s emblem][U slogan]: a new emblem (the slogan "") or a new slogan (the emblem as it was); the leader's.</summary>
		[Op(-103, 4)]
		void ClanEmblemOrSlogan(In r)
		{
			int emblem = r.S();
			string slogan = r.U().Trim();
			Clan c = Me?.Clan;
			if (c == null || Me.Role != 0)
			{
				if (Me != null) SendOwnClan(Me, -103, "Chỉ đội trưởng được đổi", 4);
				return;
			}
			if (slogan == "") c.Emblem = emblem;
			else c.Slogan = slogan;
			SendClanToAll(c, -103, slogan == "" ? "Đã đổi huy hiệu" : "Đã đổi khẩu hiệu");
		}

		void Join(Clan c, Player p, int role)
		{
			p.Clan = c;
			p.Role = role;
			c.Members.Add(p);
		}

		// The clan's board (-106): [0, U text] a message to the members; [2, i clan] asks to join a clan (the request goes to
		// its board). Each message reaches the members online.
		[Op(-106, 0)]
		void ClanChat(In r)
		{
			string text = r.U();
			if (Me?.Clan != null) Post(Me.Clan, new ClanMessage { Type = 0, Sender = Me, Text = text });
		}

		[Op(-106, 2)]
		void AskToJoin(In r)
		{
			int id = r.I();
			Clan c = Server.Clans.FirstOrDefault(x => x.Id == id);
			if (Me == null || Me.Clan != null || c == null || c.Members.Count >= Clan.MaxMembers || c.Messages.Any(m => m.Type == 2 && m.Sender == Me)) return;
			Post(c, new ClanMessage { Type = 2, Sender = Me });
		}

		void Post(Clan c, ClanMessage m)
		{
			m.Id = ++Server.LastClanMessage;
			m.Time = Now;
			c.Messages.Add(m);
			if (c.Messages.Count > 20) c.Messages.RemoveAt(0);
			foreach (Player p in c.Members.Where(p => p.Online)) p.Session.Send(WriteMessage(new Out(-106), m));
		}

		/// <summary>[i request (its message id)][b 1 accept, 0 decline]: the leader's or a deputy's answer to a request to join.</summary>
		[Op(-104)]
		void AnswerRequest(In r)
		{
			int id = r.I();
			bool accept = r.B() == 1;
			Clan c = Me?.Clan;
			ClanMessage m = c?.Messages.FirstOrDefault(x => x.Type == 2 && x.Id == id);
			if (m == null || Me.Role > 1) return;
			c.Messages.Remove(m);
			string text = !accept ? "Đã từ chối " + m.Sender.Name : m.Sender.Clan != null ? m.Sender.Name + " đã ở trong một biệt đội"
				: c.Members.Count >= Clan.MaxMembers ? "Biệt đội đã đủ người" : null;
			if (text == null)
			{
				Join(c, m.Sender, 2);
				text = m.Sender.Name + " đã vào biệt đội";
			}
			SendClanToAll(c, -104, text);
		}

		[Op(-109)]
		void LeaveClan(In r)
		{
			Clan c = Me?.Clan;
			if (c == null) return;
			Leave(Me);
			SendClanToAll(c, -109, "Đã rời biệt đội " + c.Name, Me);
		}

		void Leave(Player p)
		{
			Clan c = p.Clan;
			c.Members.Remove(p);
			p.Clan = null;
			if (c.Members.Count == 0) Server.Clans.Remove(c);
			else if (p.Role == 0) c.Members.OrderBy(m => m.Role).First().Role = 0;
		}

		/// <summary>[i member][b 0 expel, 1 make deputy, 2 make member, -1 make leader]: the leader's (a deputy may make deputies).</summary>
		[Op(-110)]
		void ClanRole(In r)
		{
			Player p = Server.FindPlayer(r.I());
			int action = r.B();
			Clan c = Me?.Clan;
			if (c == null) return;
			bool allowed = p != null && p != Me && p.Clan == c && (Me.Role == 0 || action == 1 && Me.Role == 1 && p.Role == 2);
			if (!allowed)
			{
				SendOwnClan(Me, -110, "Không thể làm điều này");
				return;
			}
			if (action == 0) Leave(p);
			else if (action == -1)
			{
				Me.Role = 1;
				p.Role = 0;
			}
			else p.Role = action;
			SendClanToAll(c, -110, (action == 0 ? "Đã khai trừ " : "Đã đổi vai trò của ") + p.Name, action == 0 ? new[] { p } : new Player[0]);
		}
	}
}
