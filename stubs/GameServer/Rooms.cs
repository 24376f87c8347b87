// Stand-in of the game's server: the rooms. Their list by kind, joining (from the list, by number, a new room, by team
// size, quick play, an invitation, an accepted challenge), the map tiles, and what players do in a room: ready, bet,
// chat, kick, invite, password, name, size, map, leave; the host passes on when the host leaves.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>A game room: its kind (the area that its number belongs to), number, map, bet, seats and host.</summary>
	public sealed class Room
	{
		public int Kind, Number, Map, Bet, Size = 8;
		public string Name, Password = "";
		public Player Host;
		public readonly Player[] Seats = new Player[8];
		/// <summary>Players invited in: they join without the password.</summary>
		public readonly List<Player> Invited = new List<Player>();
		public IEnumerable<Player> Members => Seats.Where(p => p != null);
	}

	public sealed partial class Player
	{
		public Room Room;
		public bool Ready;
		/// <summary>The player whose challenge this player may accept.</summary>
		public Player Challenger;
		/// <summary>Shown as "SM" on the seat and weighed into the teams' shares.</summary>
		public int Strength => 10 * (Data.RankOf(Experience) + 1);
	}

	public sealed partial class Server
	{
		/// <summary>The kinds of room, each with its name in the list and its first bet (the lowest of its bet menu).</summary>
		public static readonly (string Name, int Bet)[] Kinds = { ("Phòng thường", 100), ("Phòng cao cấp", 1000) };
		public readonly List<Room> Rooms = new List<Room>();

		public Room FindRoom(int kind, int number) => Rooms.FirstOrDefault(r => r.Kind == kind && r.Number == number);

		public Room Open(int kind, int size)
		{
			int number = 1;
			while (FindRoom(kind, number) != null) number++;
			Room r = new Room { Kind = kind, Number = number, Size = size, Bet = Kinds[kind].Bet, Name = "Phòng " + number };
			Rooms.Add(r);
			return r;
		}
	}

	public sealed partial class Session
	{
		static bool Online(Player p) => p.Session != null && p.Session.Server.Sessions.Contains(p.Session) && p.Session.Me == p;

		/// <summary>
		/// The room list: row 0 opens "by number"; per kind a header (-1), its rooms and a "new room" row (number -1).
		/// A row: area, number, kind, name, tag and the number of players.
		/// </summary>
		[Op(-28, 0)]
		void RoomList(In r)
		{
			List<Out> rows = new List<Out> { Row(-1, 0, 0, "Vào phòng theo số", "#", 0) };
			for (int k = 0; k < Server.Kinds.Length; k++)
			{
				rows.Add(Row(-1, 0, k, Server.Kinds[k].Name, "", 0));
				foreach (Room room in Server.Rooms.Where(x => x.Kind == k).OrderBy(x => x.Number))
					rows.Add(Row(k, room.Number, k, room.Name, room.Number.ToString(), room.Members.Count()));
				rows.Add(Row(k, -1, k, "Tạo phòng mới", "+", 0));
			}
			Out o = new Out(-28).B(0).B(rows.Count);
			foreach (Out row in rows) o.Raw(row.Body);
			Send(o);
		}

		static Out Row(int area, int number, int kind, string name, string tag, int players) => new Out(0).B(area).B(number).B(kind).U(name).U(tag).I(players);

		[Op(8)]
		void Join(In r)
		{
			int area = r.B(), number = r.B();
			Seat(Me, Server.FindRoom(area, number), r.U(), new Out(8));
		}

		[Op(-28, 1)]
		void NewRoom(In r) => Seat(Me, Server.Open(r.B(), 8), "", new Out(-28).B(1));

		/// <summary>By number: "room * 1000 + area", as the client's two prompts make it.</summary>
		[Op(-28, 2)]
		void JoinByNumber(In r)
		{
			int.TryParse(r.U(), out int n);
			Seat(Me, Server.FindRoom(n % 1000, n / 1000), "", new Out(-28).B(2));
		}

		/// <summary>n against n: a waiting room of that size with a free seat, else a new one.</summary>
		[Op(28)]
		void TeamSize(In r)
		{
			int size = 2 * r.B();
			Seat(Me, Waiting().FirstOrDefault(x => x.Size == size) ?? Server.Open(0, size), "", new Out(28));
		}

		[Op(-46, 0)]
		void QuickPlay(In r) => Seat(Me, Waiting().FirstOrDefault(), "", new Out(-46).B(0));

		IEnumerable<Room> Waiting() => Server.Rooms.Where(x => x.Password == "" && x.Members.Count() < x.Size);

		/// <summary>
		/// Seats p in the room, replying with the opcode (and first byte) of its request: 0 and a text when refused; 1 and
		/// the room (area, number, kind, map, host, bet, the seats) when seated. The others in the room get 8 [2, seat, player].
		/// </summary>
		void Seat(Player p, Room room, string password, Out reply)
		{
			string refusal = room == null ? "Không tìm thấy phòng" : !p.Session.Account.TrainingDone ? "Hãy hoàn thành huấn luyện trước"
				: room.Password != "" && password != room.Password && !room.Invited.Contains(p) ? "Phòng có mật khẩu"
				: room.Members.Count() >= room.Size ? "Phòng đã đủ người" : null;
			if (refusal != null)
			{
				p.Session.Send(reply.B(0).U(refusal));
				if (room != null && !room.Members.Any()) Server.Rooms.Remove(room);
				return;
			}
			p.Session.LeaveBase();
			int seat = System.Array.IndexOf(room.Seats, null);
			room.Seats[seat] = p;
			room.Invited.Remove(p);
			room.Host ??= p;
			p.Room = room;
			p.Ready = false;
			reply.B(1).B(room.Kind).B(room.Number).B(room.Kind).B(room.Map).I(room.Host.Id).I(room.Bet).B(room.Members.Count());
			for (int i = 0; i < room.Seats.Length; i++)
				if (room.Seats[i] != null) SeatOf(reply.B(i), room.Seats[i]);
			p.Session.Send(reply);
			ToRoom(room, SeatOf(new Out(8).B(2).B(seat), p), p);
		}

		static Out SeatOf(Out o, Player p) => p.Write(o).I(p.Strength).Z(p.Ready);

		/// <summary>Sends m to everyone in the room but one.</summary>
		static void ToRoom(Room room, Out m, Player except = null)
		{
			foreach (Player x in room.Members)
				if (x != except && Online(x)) x.Session.Send(m);
		}

		/// <summary>
		/// p leaves its room: the others (and p, if told) get [i id, U text, i host]; the host passes to the first player
		/// left; an empty room goes.
		/// </summary>
		void Quit(Player p, int op, string text, bool told)
		{
			Room room = p.Room;
			room.Seats[System.Array.IndexOf(room.Seats, p)] = null;
			p.Room = null;
			if (room.Host == p) room.Host = room.Members.FirstOrDefault();
			if (room.Host == null)
			{
				Server.Rooms.Remove(room);
				if (told) p.Session.Send(new Out(op).I(p.Id).U(text).I(0));
				return;
			}
			Out m = new Out(op).I(p.Id).U(text).I(room.Host.Id);
			if (told) p.Session.Send(m);
			ToRoom(room, m);
		}

		/// <summary>A map tile that the client lacks: its one-colour image.</summary>
		[Op(126)]
		void Tile(In r)
		{
			short id = r.S();
			Send(new Out(126).S(id).Bytes(Data.TileImage(id)));
		}

		[Op(16)]
		void Ready(In r)
		{
			if (Me?.Room == null) return;
			Me.Ready = r.Z();
			ToRoom(Me.Room, new Out(16).I(Me.Id).Z(Me.Ready));
		}

		/// <summary>Chat in the room: the others get [U text, i id] (the sender shows its own); in a battle, everyone in it.</summary>
		[Op(9)]
		void RoomChat(In r)
		{
			if (Me?.Battle != null) Me.Battle.ToAll(new Out(9).U(r.U()).I(Me.Id));
			else if (Me?.Room != null) ToRoom(Me.Room, new Out(9).U(r.U()).I(Me.Id), Me);
		}

		[Op(71)]
		void Leave(In r)
		{
			if (Me?.Room != null) Quit(Me, 71, "Bạn đã rời phòng", true);
		}

		/// <summary>Out of the room, or the battle, to the lobby: the client goes by itself.</summary>
		[Op(15)]
		void Exit(In r)
		{
			if (Me?.Room != null) Quit(Me, 15, "", false);
			LeaveBattle();
		}

		partial void LeaveRoom()
		{
			if (Me?.Room != null) Quit(Me, 15, "", false);
		}

		/// <summary>The host's own: null when this player is not a host.</summary>
		Room Hosted => Me?.Room?.Host == Me ? Me.Room : null;

		[Op(19)]
		void Bet(In r)
		{
			if (Hosted == null) return;
			Hosted.Bet = r.I();
			foreach (Player p in Hosted.Members) p.Ready = false;
			ToRoom(Hosted, new Out(19).I(Hosted.Bet));
		}

		[Op(11)]
		void Kick(In r)
		{
			int id = r.I();
			Player p = Hosted?.Members.FirstOrDefault(x => x.Id == id && x != Me);
			if (p != null) Quit(p, 11, "Bạn đã bị mời ra khỏi phòng", true);
		}

		/// <summary>Invites a player (or, with id -1, everyone) in the lobby or the base: [b area, b number, U text].</summary>
		[Op(78)]
		void Invite(In r)
		{
			r.Z();
			int id = r.I();
			Room room = Me?.Room;
			if (room == null) return;
			foreach (Player p in Server.Players.Where(p => p != Me && p.Room == null && (id == -1 || p.Id == id) && Online(p)))
			{
				room.Invited.Add(p);
				p.Session.Send(new Out(78).B(room.Kind).B(room.Number).U(Me.Name + " mời bạn vào " + room.Name));
			}
		}

		[Op(18)]
		void RoomPassword(In r)
		{
			if (Hosted != null) Hosted.Password = r.U();
		}

		[Op(54)]
		void RoomName(In r)
		{
			if (Hosted != null) Hosted.Name = r.U();
		}

		/// <summary>
		/// The number of seats: refused [1, U text] below the players in the room; else [0, b n] and n moves (i id, b seat)
		/// of the players whose seats are past the new size, to everyone.
		/// </summary>
		[Op(56)]
		void RoomSize(In r)
		{
			Room room = Hosted;
			int size = r.B();
			if (room == null) return;
			if (room.Members.Count() > size)
			{
				Send(new Out(56).B(1).U("Phòng đang có " + room.Members.Count() + " người"));
				return;
			}
			room.Size = size;
			List<(Player, int)> moves = new List<(Player, int)>();
			for (int s = size; s < room.Seats.Length; s++)
				if (room.Seats[s] != null)
				{
					int to = System.Array.IndexOf(room.Seats, null);
					moves.Add((room.Seats[s], to));
					room.Seats[to] = room.Seats[s];
					room.Seats[s] = null;
				}
			Out m = new Out(56).B(0).B(moves.Count);
			foreach (var (p, to) in moves) m.I(p.Id).B(to);
			ToRoom(room, m);
		}

		[Op(75)]
		void RoomMap(In r)
		{
			int map = r.B();
			if (Hosted == null || !Data.Maps.Any(m => m.Id == map)) return;
			Hosted.Map = map;
			ToRoom(Hosted, new Out(75).B(map));
		}

		/// <summary>Start: refused while a player other than the host is not ready; else the battle (Battle.cs).</summary>
		[Op(20)]
		void Start(In r)
		{
			if (Hosted != null && Hosted.Members.Any(p => p != Me && !p.Ready)) Send(new Out(20).B(0).U("Còn người chơi chưa sẵn sàng"));
			else if (Hosted != null) Fight(Hosted);
		}

		/// <summary>A challenge from the base to the player in a slot of its zone: that player gets -98 [4, i challenger].</summary>
		[Op(-98, 4)]
		void Challenge(In r)
		{
			int slot = r.B();
			Player p = Me?.Slot >= 0 ? Server.InBase(Me.Zone, slot) : null;
			if (p == null || p == Me || !Online(p)) return;
			p.Challenger = Me;
			p.Session.Send(new Out(-98).B(4).I(Me.Id));
		}

		/// <summary>The challenge accepted: both in a new room of two, the challenger its host; each gets -98 [5] and the room.</summary>
		[Op(-98, 5)]
		void Accept(In r)
		{
			Player c = Me?.Challenger;
			if (Me == null) return;
			Me.Challenger = null;
			if (c == null || c.Room != null || !Online(c))
			{
				Send(new Out(-98).B(5).B(0).U("Người thách đấu đã đi"));
				return;
			}
			Room room = Server.Open(0, 2);
			Seat(c, room, "", new Out(-98).B(5));
			Seat(Me, room, "", new Out(-98).B(5));
		}
	}
}
