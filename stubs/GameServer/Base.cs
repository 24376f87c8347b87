// Stand-in of the game's server: the base world. Whoever enters it is kept in one of its zones with a slot (the index
// of the player on the client's board, which the challenge sends back), a place and a facing; the others in the zone
// see the player come, walk, speak and go. The base's NPCs, player info, the zone list and zone change.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed partial class Player
	{
		/// <summary>Where the player is in the base: zone, slot (-1: not in the base), place, facing (0 right, 2 left).</summary>
		public int Zone, Slot = -1, X, Y, Dir = 2;
	}

	public sealed partial class Server
	{
		/// <summary>The base's zones and how many players each holds (slots 0 to Capacity - 1).</summary>
		public const int Zones = 10, Capacity = 20;

		public IEnumerable<Player> InZone(int zone) => Players.Where(p => p.Slot >= 0 && p.Zone == zone);

		/// <summary>The player in a slot of a zone: the base's others are named by their slot.</summary>
		public Player InBase(int zone, int slot) => InZone(zone).FirstOrDefault(p => p.Slot == slot);
	}

	public sealed partial class Session
	{
		/// <summary>The base's NPCs: id (the client names ids 0-3), place and avatar; all wear the default look.</summary>
		static readonly (int Id, int X, int Y, int Avatar)[] npcs = { (0, 100, 300, 0), (1, 200, 300, 1), (2, 300, 300, 2), (3, 400, 300, 3) };

		/// <summary>NPC 3's rows, each with its sub-rows: where the players of the base are.</summary>
		static readonly string[][] captainRows = { new[] { "Khu vực này" }, new[] { "Tìm đồng đội" }.Concat(Enumerable.Range(0, Server.Zones).Select(z => "Khu vực " + z)).ToArray() };

		/// <summary>Enter the base, in the zone that the player was last in (zone 0 at first).</summary>
		[Op(-98, 0)]
		void EnterBase(In r)
		{
			if (Me != null) Place(0, Me.Zone);
		}

		/// <summary>Change zone: the zone's row in the zone list.</summary>
		[Op(-98, 8)]
		void ChangeZone(In r)
		{
			int zone = r.B();
			if (Me != null && zone >= 0 && zone < Server.Zones) Place(8, zone);
		}

		/// <summary>
		/// Puts the player in a free slot of the zone, at a start place, and sends the base: its slot, the zone, every player
		/// there and the NPCs. The others in the zone get the newcomer.
		/// </summary>
		void Place(int sub, int zone)
		{
			LeaveBase();
			Me.Zone = zone;
			Me.Slot = Enumerable.Range(0, Server.Capacity).First(s => Server.InBase(zone, s) == null);
			Me.X = 150 + 30 * Me.Slot;
			Me.Y = 340;
			Me.Dir = 2;
			Out o = new Out(-98).B(sub).B(Me.Slot).B(zone).B(Server.InZone(zone).Count());
			foreach (Player p in Server.InZone(zone)) Entry(o.B(p.Slot), p);
			o.B(npcs.Length);
			foreach (var n in npcs) o.B(n.Id).S(n.X).S(n.Y).S(n.Avatar).S(0).S(17).S(1);
			Send(o);
			ToZone(Entry(new Out(-98).B(1).B(Me.Slot).Z(true), Me), false);
		}

		static Out Entry(Out o, Player p) => p.Write(o).S(p.X).S(p.Y).B(p.Dir);

		/// <summary>Sends to the players of this player's zone, this one included or not.</summary>
		void ToZone(Out m, bool self)
		{
			foreach (Player p in Server.InZone(Me.Zone).ToArray())
				if ((self || p != Me) && p.Session != null) p.Session.Send(m);
		}

		/// <summary>The player leaves the base (another place, or the connection ends): the others see the slot empty.</summary>
		partial void LeaveBase()
		{
			if (Me == null || Me.Slot < 0) return;
			ToZone(new Out(-98).B(1).B(Me.Slot).Z(false), false);
			Me.Slot = -1;
		}

		[Op(-98, 2)]
		void Walk(In r)
		{
			if (Me == null || Me.Slot < 0) return;
			int x = r.S(), y = r.S();
			if (x != Me.X) Me.Dir = x > Me.X ? 0 : 2;
			Me.X = x;
			Me.Y = y;
			ToZone(new Out(-98).B(2).B(Me.Slot).S(x).S(y), false);
		}

		[Op(-98, 3)]
		void BaseChat(In r)
		{
			if (Me != null && Me.Slot >= 0) ToZone(new Out(-98).B(3).B(Me.Slot).U(r.U()), true);
		}

		/// <summary>The zones: each one's number, how full it is (0-2), its players and how many it holds.</summary>
		[Op(-98, 7)]
		void ZoneList(In r)
		{
			Out o = new Out(-98).B(7).B(Server.Zones);
			for (int z = 0; z < Server.Zones; z++)
			{
				int n = Server.InZone(z).Count();
				o.B(z).B(3 * n / (Server.Capacity + 1)).B(n).B(Server.Capacity);
			}
			Send(o);
		}

		/// <summary>An NPC the client has no menu for: its greeting and rows.</summary>
		[Op(-98, 11)]
		void NpcMenu(In r)
		{
			short id = r.S();
			if (id != 3) return;
			Out o = new Out(-98).B(11).U("Đồng chí muốn biết gì?").B(captainRows.Length);
			foreach (string[] row in captainRows)
			{
				o.U(row[0]).B(row.Length - 1);
				foreach (string sub in row.Skip(1)) o.U(sub);
			}
			Send(o);
		}

		/// <summary>A row of an NPC's menu: the players in this zone, or in the zone that the sub-row names.</summary>
		[Op(-98, 12)]
		void NpcRow(In r)
		{
			int id = r.B(), row = r.B(), sub = r.B();
			if (id != 3 || Me == null || row < 0 || row >= captainRows.Length) return;
			int zone = row == 0 ? Me.Zone : sub;
			string[] names = Server.InZone(zone).Select(p => p.Name).ToArray();
			Send(new Out(-98).B(12).U("Khu vực " + zone + ": " + (names.Length == 0 ? "không có ai" : string.Join(", ", names))));
		}

		/// <summary>A player's info: the player as lists carry one, and whether it is online.</summary>
		[Op(-126)]
		void PlayerInfo(In r)
		{
			Player p = Server.FindPlayer(r.I());
			if (p != null) Send(p.Write(new Out(-126)).Z(Server.Sessions.Any(s => s.Me == p)));
		}
	}
}
