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
	}
}
