// Stand-in of the game's server: the battles. A room's battle, which the host starts (20) once all are ready, and the
// training (83), a battle against a computer player that the stand-in plays. It keeps each player's place and health
// and the map's ground (the one-colour tiles that it sends, less the holes that shots cut), computes each shot's path
// from the shooter's place, angle and force under gravity and the wind until it meets the ground or a player or leaves
// the map, and takes the health of those whom the blast reaches, by their distance from it. The turn passes after each
// shot, on a skip and when its time runs out; the battle ends when one side is left.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public sealed class Battle
	{
		/// <summary>Gravity and the wind's pull (a unit of wind), in pixels a tick squared; the speed of a unit of force.</summary>
		const double Gravity = 0.3, WindPull = 0.01, Speed = 0.6;
		/// <summary>Players within Blast of a shell's landing lose up to MostDamage, less by their distance.</summary>
		const int Blast = 60, MostDamage = 300;
		/// <summary>The hole that a shell cuts: the client's for an ordinary shell (res/hole/h36x30).</summary>
		const int HoleWidth = 36, HoleHeight = 30;
		static readonly Random random = new Random();

		readonly Server server;
		/// <summary>The room whose battle this is; null in training.</summary>
		readonly Room room;
		/// <summary>The opcode of the request that started it (20, 83), which its start and end carry.</summary>
		readonly int opcode;
		public readonly Player[] Seats = new Player[8];
		public readonly int[] X = new int[8], Y = new int[8], Hp = new int[8], MaxHp = new int[8];
		readonly bool[,] ground;
		readonly int width, height;
		public int Turn, WindX, WindY;
		/// <summary>Where the shells of the shot in flight land (none: off the map), until a client has seen it land.</summary>
		List<(int X, int Y)> landing;
		/// <summary>The players blinded by a smoke bomb: they see again when their turn has passed.</summary>
		readonly HashSet<int> blind = new HashSet<int>();
		/// <summary>The players who have used item 100, the "use item" button, in this battle.</summary>
		readonly HashSet<int> usedItem = new HashSet<int>();
		Timer timer;
		int turns;
		bool over;

		IEnumerable<int> Alive => Enumerable.Range(0, 8).Where(s => Seats[s] != null && Hp[s] > 0);

		/// <summary>
		/// Seats the players (by seat; the side is the seat's parity) on the map's ground, one side from the left and the
		/// other from the right, and sends everyone [1, b map, b turn seconds, b n, n × (b seat, player, s x, s y, s most
		/// health, s health)] and the first turn.
		/// </summary>
		public Battle(Server server, Room room, Player[] seats, int map, int opcode)
		{
			this.server = server;
			this.room = room;
			this.opcode = opcode;
			var m = Data.Maps.First(x => x.Id == map);
			width = m.Width;
			height = m.Height;
			ground = new bool[width, height];
			foreach (var (tile, gx, gy) in m.Ground)
			{
				var t = Data.Tiles.First(x => x.Id == tile);
				for (int i = Math.Max(0, gx); i < Math.Min(width, gx + t.Width); i++)
					for (int j = Math.Max(0, gy); j < Math.Min(height, gy + t.Height); j++) ground[i, j] = true;
			}
			int[] placed = new int[2];
			for (int s = 0; s < 8; s++)
			{
				if ((Seats[s] = seats[s]) == null) continue;
				int k = placed[s % 2]++;
				X[s] = s % 2 == 0 ? 150 + 80 * k : width - 150 - 80 * k;
				Y[s] = Top(X[s], 0);
				MaxHp[s] = Hp[s] = seats[s].Session == null ? 500 : 1000;
				if (seats[s].Session != null) seats[s].Battle = this;
				seats[s].Ready = false;
			}
			Turn = Array.FindIndex(Seats, p => p != null);
			Wind();
			Out o = new Out(opcode).B(1).B(map).B(server.TurnSeconds).B(Seats.Count(p => p != null));
			for (int s = 0; s < 8; s++)
				if (Seats[s] != null) Seats[s].Write(o.B(s)).S(X[s]).S(Y[s]).S(MaxHp[s]).S(Hp[s]);
			ToAll(WriteTurn(o));
			Clock();
		}

		/// <summary>Sends m to the players in the battle, but one.</summary>
		public void ToAll(Out m, Player except = null)
		{
			foreach (Player p in Seats)
				if (p != null && p != except && p.Session != null && p.Session.Me == p && server.Sessions.Contains(p.Session)) p.Session.Send(m);
		}

		bool Solid(int x, int y) => x >= 0 && x < width && y >= 0 && y < height && ground[x, y];

		/// <summary>The ground's top under (x, y): where one standing there comes to rest; the map's height if none.</summary>
		int Top(int x, int y)
		{
			while (y < height && !Solid(x, y)) y++;
			return y;
		}

		/// <summary>A player's new place: where it says, on the ground there as the stand-in has it.</summary>
		public void Walk(int seat, int x)
		{
			X[seat] = x;
			Y[seat] = Top(x, 0);
		}

		/// <summary>Whether (x, y) is in a living player other than the shooter (24 wide, 36 high above the feet).</summary>
		bool Hits(int shooter, int x, int y) => Alive.Any(s => s != shooter && Math.Abs(x - X[s]) <= 12 && y <= Y[s] && y >= Y[s] - 36);

		/// <summary>The turn: [b seat, s x, s y, b ChatMode (100 until the seat has used item 100, then 0), b wind x, b wind y].</summary>
		Out WriteTurn(Out o) => o.B(Turn).S(X[Turn]).S(Y[Turn]).B(usedItem.Contains(Turn) ? 0 : 100).B(WindX).B(WindY);

		void Wind()
		{
			WindX = random.Next(-5, 6);
			WindY = random.Next(-3, 4);
		}

		/// <summary>
		/// A shot's path, a point a tick as the client replays it: from the gun, 25 above the feet, at the angle (degrees,
		/// anticlockwise from the right) and a speed by the force, pulled down by gravity and aside by the wind; it ends on
		/// the first point in the ground or in another player, or once off the map (100 beyond its sides or its bottom).
		/// </summary>
		List<(int X, int Y)> Path(int shooter, int x, int y, int angle, int force)
		{
			var path = new List<(int X, int Y)>();
			double px = x, py = y - 25, a = angle * Math.PI / 180, vx = Math.Cos(a) * force * Speed, vy = -Math.Sin(a) * force * Speed;
			while (path.Count < 500 && px >= -100 && px <= width + 100 && py <= height + 100)
			{
				vx += WindX * WindPull;
				vy += Gravity + WindY * WindPull;
				// Four looks a tick, so that a fast shell does not pass through a player.
				for (int k = 1; k <= 4; k++)
				{
					int qx = (int)Math.Round(px + vx * k / 4), qy = (int)Math.Round(py + vy * k / 4);
					if (Solid(qx, qy) || Hits(shooter, qx, qy))
					{
						path.Add((qx, qy));
						return path;
					}
				}
				px += vx;
				py += vy;
				path.Add(((int)Math.Round(px), (int)Math.Round(py)));
			}
			return path;
		}

		/// <summary>
		/// The shooter's shot, to everyone: [b seat, s x, s y, b kind, s angle, b volleys, b n, n × (s length, length ×
		/// (s x, s y))]. Every shell takes the same path: kind 2 fires three a volley (as the client's SpawnBullets takes
		/// them at level 0), the others one.
		/// </summary>
		public void Shoot(int seat, int kind, int x, int angle, int force, int volleys)
		{
			if (landing != null || over) return;
			Walk(seat, x);
			int y = Y[seat];
			var path = Path(seat, x, y, angle, force);
			var (lx, ly) = path[path.Count - 1];
			int n = (kind == 2 ? 3 : 1) * Math.Max(1, volleys);
			landing = Enumerable.Repeat((lx, ly), Solid(lx, ly) || Hits(seat, lx, ly) ? n : 0).ToList();
			Out o = new Out(22).B(seat).S(x).S(y).B(kind).S(angle).B(volleys).B(n);
			for (int i = 0; i < n; i++)
			{
				o.S(path.Count);
				foreach (var (px, py) in path) o.S(px).S(py);
			}
			ToAll(o);
		}

		/// <summary>
		/// The shot has landed (a client's 79): the shells cut their holes, the blasts take health, whoever stands over a
		/// hole falls (off the map's bottom, out); everyone gets the health changed [b n, n × (b seat, s health)], then the
		/// next turn or the end.
		/// </summary>
		public void Settle()
		{
			if (landing == null) return;
			var shells = landing;
			landing = null;
			int[] before = (int[])Hp.Clone();
			foreach (var (x, y) in shells)
			{
				for (int i = Math.Max(0, x - HoleWidth / 2); i < Math.Min(width, x + HoleWidth / 2); i++)
					for (int j = Math.Max(0, y - HoleHeight / 2); j < Math.Min(height, y + HoleHeight / 2); j++) ground[i, j] = false;
				foreach (int s in Alive.ToArray())
				{
					double d = Math.Sqrt((x - X[s]) * (x - X[s]) + (y - Y[s] + 15) * (y - Y[s] + 15));
					if (d < Blast) Hp[s] = Math.Max(0, Hp[s] - (int)(MostDamage * (Blast - d) / Blast));
				}
			}
			foreach (int s in Alive.ToArray())
				if ((Y[s] = Top(X[s], Y[s])) >= height) Hp[s] = 0;
			var changed = Enumerable.Range(0, 8).Where(s => Seats[s] != null && Hp[s] != before[s]).ToList();
			Out o = new Out(79).B(changed.Count);
			foreach (int s in changed) o.B(s).S(Hp[s]);
			ToAll(o);
			NextTurn();
		}

		/// <summary>A skip: the turn passes, unless a shot is in flight.</summary>
		public void Pass()
		{
			if (landing == null) NextTurn();
		}

		/// <summary>The turn passes to the next living player, with a new wind: to everyone 49 [turn]; or the battle ends.</summary>
		void NextTurn()
		{
			if (Finish()) return;
			if (blind.Remove(Turn)) ToAll(new Out(26).B(1).B(1).B(Turn).B(1).S(1));
			do Turn = (Turn + 1) % 8; while (Seats[Turn] == null || Hp[Turn] <= 0);
			Wind();
			ToAll(WriteTurn(new Out(49)));
			Clock();
		}

		/// <summary>
		/// The turn's clock: the computer shoots a moment after its turn comes; a player's turn passes when its time runs
		/// out, but in training, whose client counts no time.
		/// </summary>
		void Clock()
		{
			int turn = ++turns;
			bool computer = Seats[Turn].Session == null;
			timer?.Dispose();
			if (!computer && room == null) return;
			timer = new Timer(_ =>
			{
				lock (server.Lock)
					if (turn == turns && landing == null && !over)
					{
						if (computer) ComputerShot();
						else NextTurn();
					}
			}, null, computer ? 1500 : server.TurnSeconds * 1000, Timeout.Infinite);
		}

		/// <summary>The computer aims at its nearest foe: the force whose shell lands nearest, give or take a slip of the hand.</summary>
		void ComputerShot()
		{
			int s = Turn, foe = Alive.Where(f => f % 2 != s % 2).OrderBy(f => Math.Abs(X[f] - X[s])).First();
			int angle = X[foe] < X[s] ? 120 : 60, best = 30, miss = int.MaxValue;
			for (int f = 1; f <= 30; f++)
			{
				int d = Math.Abs(Path(s, X[s], Y[s], angle, f)[^1].X - X[foe]);
				if (d < miss)
				{
					miss = d;
					best = f;
				}
			}
			Shoot(s, 0, X[s], angle, Math.Clamp(best + random.Next(-2, 3), 1, 30), 1);
		}

		/// <summary>
		/// Ends the battle once one side, or none, is left. Each player gets [2, b result (1 won, 2 draw, 0 lost), s
		/// experience, i coins, s stat points, b n, n × s item icon]: a win earns 50 experience, the room's bet (100 in
		/// training), a stat point and a "Hồi máu", and in training marks the training done; a draw 20 experience, a loss 10.
		/// </summary>
		bool Finish()
		{
			var sides = Alive.Select(s => s % 2).Distinct().ToList();
			if (sides.Count > 1) return false;
			over = true;
			timer?.Dispose();
			for (int s = 0; s < 8; s++)
			{
				Player p = Seats[s];
				if (p?.Session == null) continue;
				p.Battle = null;
				int result = sides.Count == 0 ? 2 : sides[0] == s % 2 ? 1 : 0;
				int experience = result == 1 ? 50 : result == 2 ? 20 : 10, coins = result == 1 ? room?.Bet ?? 100 : 0, points = result == 1 ? 1 : 0;
				p.Experience += experience;
				p.Coins += coins;
				p.Points += points;
				if (result == 1)
				{
					p.Wins++;
					p.Give(3, 1);
					if (room == null) p.Session.Account.TrainingDone = true;
				}
				else if (result == 0) p.Losses++;
				Out o = new Out(opcode).B(2).B(result).S(experience).I(coins).S(points);
				if (result == 1) o.B(1).S(Data.Icon(3));
				else o.B(0);
				if (server.Sessions.Contains(p.Session)) p.Session.Ended(o);
			}
			return true;
		}

		/// <summary>A player leaves the battle (15, or the connection ends): the battle ends or goes on without them.</summary>
		public void Leave(Player p)
		{
			int s = Array.IndexOf(Seats, p);
			Seats[s] = null;
			p.Battle = null;
			if (room == null)
			{
				over = true;
				timer?.Dispose();
			}
			else if (!Finish() && s == Turn) Pass();
		}

		/// <summary>
		/// A backpack item on the player's own turn (index 100, the battle's "use item" button: once a battle, as "Hồi máu"
		/// heals), to everyone [1, b n, n × (b seat, b effect, s value)]: effect 0 the seat's health now, 1 its sight (0
		/// blind, 1 seeing), 2 a gain shown over it. "Hồi máu" heals 300, "Tiếp sức" gives 50 energy and "Bom khói" blinds
		/// the other side.
		/// </summary>
		public void Use(Player p, int index)
		{
			int s = Array.IndexOf(Seats, p);
			Item item = index >= 0 && index < p.Backpack.Count ? p.Backpack[index] : null;
			if (s != Turn || landing != null || (index == 100 ? !usedItem.Add(s) : item == null)) return;
			var effects = new List<(int Seat, int Effect, int Value)>();
			switch (index == 100 ? 3 : item.Template)
			{
			case 3:
				Hp[s] = Math.Min(MaxHp[s], Hp[s] + 300);
				effects.Add((s, 0, Hp[s]));
				break;
			case 7:
				p.Energy += 50;
				effects.Add((s, 2, 50));
				break;
			case 8:
				foreach (int foe in Alive.Where(f => f % 2 != s % 2))
				{
					blind.Add(foe);
					effects.Add((foe, 1, 0));
				}
				break;
			}
			if (index != 100 && --item.Quantity <= 0) p.Backpack.Remove(item);
			Out o = new Out(26).B(1).B(effects.Count);
			foreach (var e in effects) o.B(e.Seat).B(e.Effect).S(e.Value);
			ToAll(o);
		}
	}

	public sealed partial class Player
	{
		/// <summary>The battle that the player is in.</summary>
		public Battle Battle;
	}

	public sealed partial class Server
	{
		/// <summary>The seconds that a player's turn lasts in a room's battle.</summary>
		public int TurnSeconds = 30;
	}

	public sealed partial class Session
	{
		/// <summary>The host's start with all ready: the battle, to everyone in the room (20 [1, ...]); refused with a side empty.</summary>
		void Fight(Room room)
		{
			if (room.Members.Select(p => Array.IndexOf(room.Seats, p) % 2).Distinct().Count() < 2) Send(new Out(20).B(0).U("Cần người chơi ở cả hai bên"));
			else new Battle(Server, room, room.Seats.ToArray(), room.Map, 20);
		}

		/// <summary>Training: a battle on the first map against the computer (id 0), which the stand-in plays.</summary>
		[Op(83)]
		void Training(In r)
		{
			if (Me == null) return;
			LeaveBattle();
			Player[] seats = new Player[8];
			seats[0] = Me;
			seats[1] = new Player { Id = 0, Name = "Máy" };
			new Battle(Server, null, seats, 0, 83);
		}

		/// <summary>A walk to [s x, s y]: the others see the walker go there, on the ground [b seat, s x, s y].</summary>
		[Op(21)]
		void BattleWalk(In r)
		{
			Battle b = Me?.Battle;
			if (b == null) return;
			int s = Array.IndexOf(b.Seats, Me);
			b.Walk(s, r.S());
			b.ToAll(new Out(21).B(s).S(b.X[s]).S(b.Y[s]), Me);
		}

		/// <summary>
		/// A shot on the player's turn: [b kind, s x, s y, s angle, b force, (b timer: kinds 17 and 19), b volleys], from the
		/// ground at x as the stand-in has it (the client's player may stand a little in it).
		/// </summary>
		[Op(22)]
		void Fire(In r)
		{
			Battle b = Me?.Battle;
			if (b == null || b.Seats[b.Turn] != Me) return;
			int kind = r.B(), x = r.S();
			r.S();
			int angle = r.S(), force = r.B();
			if (kind == 17 || kind == 19) r.B();
			b.Shoot(b.Turn, kind, x, angle, force, r.B());
		}

		/// <summary>A client has seen the shot land (79, from every client; the shooter's 23 and -92 follow, unneeded).</summary>
		[Op(79)]
		void Landed(In r) => Me?.Battle?.Settle();

		[Op(49)]
		void Skip(In r)
		{
			Battle b = Me?.Battle;
			if (b != null && b.Seats[b.Turn] == Me) b.Pass();
		}

		/// <summary>26 [b index] (Items.cs's Use with the one-byte body).</summary>
		void UseInBattle(int index) => Me?.Battle?.Use(Me, index);

		partial void LeaveBattle() => Me?.Battle?.Leave(Me);

		/// <summary>The battle's end for this player, then its items and money with the prize.</summary>
		public void Ended(Out end)
		{
			Send(end);
			SendItems();
		}
	}
}
