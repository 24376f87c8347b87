// Stand-in of the game's server: the player's items and money (worn, bag, chest, backpack), kept per character and
// sent after the login; moving, using, selling, gems, stat points, repair, the shops, the lucky chest and trading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>An item that a player owns: its template (Data.Items), count, upgrade level, wear and socketed gems.</summary>
	public sealed class Item
	{
		public int Template, Quantity, Upgrade, Durability = 100;
		public List<int> Gems = new List<int>();

		public Item(int template, int quantity = 1)
		{
			Template = template;
			Quantity = quantity;
		}

		public int Kind => Data.Items[Template].Kind;
		public string Name => Data.Items[Template].Name;
		/// <summary>Battle items and gems stack; worn items don't.</summary>
		public bool Stacks => Kind == 10 || Kind == 12;
		/// <summary>What the stand-in pays for one: half its gold price, or five gold a gem of its gem price.</summary>
		public int SellPrice => Data.Items[Template].Gold > 0 ? Data.Items[Template].Gold / 2 : Data.Items[Template].Gems * 5;
	}

	public sealed partial class Player
	{
		/// <summary>The seven equipment slots; an item of kind k (below 7) is worn in slot k.</summary>
		public Item[] Equipped = { new Item(0), null, null, null, null, new Item(2) { Durability = 60 }, null };
		public List<Item> Bag = new List<Item> { new Item(1), new Item(3, 3), new Item(4, 4), new Item(10) };
		public List<Item> Chest = new List<Item> { new Item(5) };
		public List<Item> Backpack = new List<Item> { new Item(3) };
		/// <summary>The stats that points raise: health, defence, attack, luck, team, speed.</summary>
		public short[] Stats = { 100, 10, 10, 5, 5, 5 };
		public static readonly sbyte[] StatGain = { 10, 1, 1, 1, 1, 1 };
		/// <summary>A lucky chest that the player has opened from the bag and not yet picked from.</summary>
		public bool ChestOffered;
		/// <summary>Until when the player's hired squad serves.</summary>
		public DateTime SquadUntil;
		/// <summary>The trade that the player is in: the partner, and what each side offers.</summary>
		public Player Partner;
		public Dictionary<int, int> Offered = new Dictionary<int, int>();
		public int OfferedGold;
		public bool Confirmed;

		public Player() => Points = 5;

		/// <summary>Puts an item in the bag: a stacking item joins its stack.</summary>
		public void Give(int template, int quantity)
		{
			Item same = Bag.FirstOrDefault(i => i.Template == template && i.Stacks);
			if (same != null) same.Quantity += quantity;
			else if (new Item(template).Stacks) Bag.Add(new Item(template, quantity));
			else for (int n = 0; n < quantity; n++) Bag.Add(new Item(template));
		}

		/// <summary>Takes quantity of a bag item; the item goes when none is left.</summary>
		public void Take(Item item, int quantity)
		{
			item.Quantity -= quantity;
			if (item.Quantity <= 0) Bag.Remove(item);
		}
	}

	public sealed partial class Session
	{
		const int PageSize = 2;
		static readonly Random random = new Random();

		/// <summary>An item as the client reads it (GameClient3.ReadItem); -1 for an empty slot.</summary>
		static Out Write(Out o, Item item, int gold, int gems)
		{
			if (item == null) return o.S(-1);
			var t = Data.Items[item.Template];
			o.S(item.Template).B(t.Kind).S(Data.Icon(item.Template)).B(t.Level).S(item.Quantity).B(item.Upgrade).B(item.Durability).B(t.Sockets).B(item.Gems.Count);
			foreach (int g in item.Gems) o.S(Data.Icon(g));
			return o.I(gold).I(gems);
		}

		static Out WriteOwned(Out o, IList<Item> items)
		{
			o.B(items.Count);
			foreach (Item i in items) Write(o, i, i?.SellPrice ?? 0, 0);
			return o;
		}

		/// <summary>The player's money, stat points and stats, then the worn items, the bag, the chest and the backpack.</summary>
		Out Items(Out o)
		{
			o.I(Me.Coins).I(Me.Gems).I(Me.Points);
			for (int i = 0; i < 6; i++) o.S(Me.Stats[i]).B(Player.StatGain[i]);
			WriteOwned(o, Me.Equipped);
			WriteOwned(o, Me.Bag);
			WriteOwned(o, Me.Chest);
			return WriteOwned(o, Me.Backpack);
		}

		/// <summary>The reply to a job on the items: the new state and what the stand-in says about it.</summary>
		void SendItems(Out o, string message) => Send(Items(o).U(message));

		/// <summary>Sent after the player's record at the login, as the first item message.</summary>
		void SendItems() => SendItems(new Out(-44), "");

		static Item At(IList<Item> list, int i) => i >= 0 && i < list.Count ? list[i] : null;

		/// <summary>Moves between the lists: 0 from the chest, 1 to the chest, 4 wear, 5 take off, 6 to the backpack, 7 delete from the backpack.</summary>
		[Op(-44)]
		void Move(In r)
		{
			int type = r.B(), index = r.B();
			string message = "";
			Item item = type == 0 ? At(Me.Chest, index) : type == 5 ? At(Me.Equipped, index) : type == 7 ? At(Me.Backpack, index) : At(Me.Bag, index);
			if (item == null) message = "Không có vật phẩm";
			else if (type == 0 && Me.Chest.Remove(item)) Me.Bag.Add(item);
			else if (type == 1 && Me.Bag.Remove(item)) Me.Chest.Add(item);
			else if (type == 4)
			{
				if (item.Kind >= 7) message = "Không thể trang bị " + item.Name;
				else
				{
					Item worn = Me.Equipped[item.Kind];
					Me.Equipped[item.Kind] = item;
					if (worn != null) Me.Bag[index] = worn;
					else Me.Bag.Remove(item);
				}
			}
			else if (type == 5)
			{
				Me.Equipped[index] = null;
				Me.Bag.Add(item);
			}
			else if (type == 6)
			{
				if (item.Kind != 10) message = "Chỉ cất được vật phẩm chiến đấu";
				else if (Me.Bag.Remove(item)) Me.Backpack.Add(item);
			}
			else if (type == 7) Me.Backpack.Remove(item);
			SendItems(new Out(-44), message);
		}

		/// <summary>
		/// Use a worn item (b index, 0) or a bag item (b index, 1), answered [0, the items]; the lucky chest is what can be
		/// used here. A backpack item in a battle (b index alone) is Battle.cs's.
		/// </summary>
		[Op(26)]
		void Use(In r)
		{
			int index = r.B();
			if (r.Left == 0)
			{
				UseInBattle(index);
				return;
			}
			Item item = r.B() == 0 ? At(Me.Equipped, index) : At(Me.Bag, index);
			if (item == null || item.Kind != 14)
			{
				SendItems(new Out(26).B(0), "Không thể sử dụng vật phẩm này");
				return;
			}
			Me.Take(item, 1);
			Me.ChestOffered = true;
			SendItems(new Out(26).B(0), "");
			Send(new Out(119).B(0));
		}

		[Op(-48)]
		void Sell(In r)
		{
			Item item = At(Me.Bag, r.B());
			if (item == null)
			{
				SendItems(new Out(-48), "Không có vật phẩm");
				return;
			}
			Me.Bag.Remove(item);
			Me.Coins += item.SellPrice * item.Quantity;
			SendItems(new Out(-48), "Đã bán " + item.Name + " được " + item.SellPrice * item.Quantity + " xu");
		}

		/// <summary>Sockets up to three gems (bag indexes) into the bag item at the first index.</summary>
		[Op(-65)]
		void Socket(In r)
		{
			Item item = At(Me.Bag, r.B());
			List<Item> gems = new List<Item>();
			while (r.Left > 0) gems.Add(At(Me.Bag, r.B()));
			string refusal = item == null || item.Kind == 12 ? "Không có vật phẩm để đính" : gems.Any(g => g == null || g.Kind != 12) ? "Chỉ đính được ngọc"
				: item.Gems.Count + gems.Count > Data.Items[item.Template].Sockets ? "Không đủ lỗ để đính" : null;
			if (refusal == null)
				foreach (Item g in gems)
				{
					item.Gems.Add(g.Template);
					Me.Take(g, 1);
				}
			SendItems(new Out(-65), refusal ?? "Đã đính " + gems.Count + " ngọc vào " + item.Name);
		}

		/// <summary>Combines gems (seven template ids, -1 for an empty place): three small gems make a big one.</summary>
		[Op(-66)]
		void Combine(In r)
		{
			int[] ids = Enumerable.Range(0, 7).Select(_ => (int)r.S()).Where(id => id != -1).ToArray();
			Item small = Me.Bag.FirstOrDefault(i => i.Template == 4);
			string message;
			if (ids.Length != 3 || ids.Any(id => id != 4) || small == null || small.Quantity < 3) message = "Cần ba viên Ngọc để ghép";
			else
			{
				Me.Take(small, 3);
				Me.Give(9, 1);
				message = "Ghép được " + Data.Items[9].Name;
			}
			SendItems(new Out(-66), message);
		}

		/// <summary>Spends a stat point (b 1, b stat).</summary>
		[Op(-46, 1)]
		void RaiseStat(In r)
		{
			int stat = r.B();
			if (Me.Points > 0 && stat >= 0 && stat < 6)
			{
				Me.Points--;
				Me.Stats[stat] += Player.StatGain[stat];
			}
			Out o = new Out(-46).B(1).I(Me.Points);
			foreach (short s in Me.Stats) o.S(s);
			Send(o);
		}

		/// <summary>Hires a squad (b 1, b 0 with gold or 1 with gems, b squad id) for its hours.</summary>
		[Op(-12, 1)]
		void HireSquad(In r)
		{
			bool withGems = r.B() == 1;
			int id = r.B();
			var squad = Data.Squads.FirstOrDefault(s => s.Id == id);
			int price = withGems ? squad.Gems : squad.Gold;
			string message = squad.Name == null || price < 0 ? "Không có biệt đội này" : (withGems ? Me.Gems : Me.Coins) < price ? (withGems ? "Không đủ ngọc" : "Không đủ xu") : null;
			if (message == null)
			{
				if (withGems) Me.Gems -= price;
				else Me.Coins -= price;
				Me.SquadUntil = DateTime.Now.AddHours(squad.Hours);
				message = "Đã thuê " + squad.Name + " trong " + squad.Hours + " giờ";
			}
			SendItems(new Out(-12), message);
		}

		/// <summary>Repairs every item for one gem.</summary>
		[Op(-98, 16)]
		void RepairAll(In r)
		{
			var all = Me.Equipped.Concat(Me.Bag).Concat(Me.Chest).Concat(Me.Backpack).Where(i => i != null).ToList();
			string message = all.All(i => i.Durability >= 100) ? "Không có gì cần sửa" : Me.Gems < 1 ? "Không đủ ngọc" : null;
			if (message == null)
			{
				all.ForEach(i => i.Durability = 100);
				Me.Gems--;
				message = "Đã sửa tất cả";
			}
			SendItems(new Out(-98).B(16), message);
		}

		/// <summary>Opens the lucky chest that the player used: nine prizes show, one of them goes to the bag.</summary>
		[Op(119)]
		void OpenChest(In r)
		{
			if (!Me.ChestOffered) return;
			Me.ChestOffered = false;
			// Any item but the chest itself (the last template).
			int[] prizes = Enumerable.Range(0, 9).Select(_ => random.Next(Data.Items.Length - 1)).ToArray();
			int won = prizes[random.Next(9)];
			Me.Give(won, 1);
			Out o = new Out(119).B(1);
			foreach (int p in prizes) Write(o, new Item(p), 0, 0);
			SendItems(o, "Bạn nhận được " + Data.Items[won].Name);
		}

		/// <summary>A shop: the chapter that picks its buy buttons, then its tabs, each with its id, page count and first page.</summary>
		void Shop(int op, int chapter, int firstTab)
		{
			Out o = new Out(op).B(chapter).B(3);
			for (int tab = firstTab; tab < firstTab + 3; tab++) Page(o.B(tab).B((Sold(tab).Length + PageSize - 1) / PageSize), tab, 0);
			Send(o);
		}

		static int[] Sold(int tab) => Enumerable.Range(0, Data.Items.Length).Where(t => Data.Items[t].Tab == tab).ToArray();

		static Out Page(Out o, int tab, int page)
		{
			int[] items = Sold(tab).Skip(page * PageSize).Take(PageSize).ToArray();
			o.B(items.Length);
			foreach (int t in items) Write(o, new Item(t, 0), Data.Items[t].Gold, Data.Items[t].Gems);
			return o;
		}

		/// <summary>"Quân dụng": battle items and gems, bought 1, 10 or 50 at a time.</summary>
		[Op(-33)]
		void Supplies(In r) => Shop(-33, 1, 0);

		/// <summary>"Quân trang": what is worn, bought one at a time or many.</summary>
		[Op(103)]
		void Uniforms(In r) => Shop(103, 0, 3);

		/// <summary>A page of a shop tab (b tab id, b page).</summary>
		[Op(-43)]
		void ShopPage(In r)
		{
			int tab = r.B(), page = r.B();
			Send(Page(new Out(-43).B(tab).B(page), tab, page));
		}

		/// <summary>Buys (b 0 with gold or 1 with gems, s template, b quantity) into the bag.</summary>
		[Op(72)]
		void Buy(In r)
		{
			bool withGems = r.B() == 1;
			int template = r.S(), quantity = r.B();
			var t = template >= 0 && template < Data.Items.Length ? Data.Items[template] : default;
			int price = (withGems ? t.Gems : t.Gold) * quantity;
			string message;
			if (t.Name == null || t.Tab < 0 || price <= 0 || quantity <= 0) message = "Không bán vật phẩm này";
			else if ((withGems ? Me.Gems : Me.Coins) < price) message = withGems ? "Không đủ ngọc" : "Không đủ xu";
			else
			{
				if (withGems) Me.Gems -= price;
				else Me.Coins -= price;
				Me.Give(template, quantity);
				message = "Đã mua " + quantity + " " + t.Name;
			}
			SendItems(new Out(72), message);
		}

		/// <summary>
		/// Trading between two players (b 9, b action): 0 ask (i player), 1 accept (i player), 2 offer (b bag index and
		/// i quantity, or -1 and i gold), 4 take an item back (b bag index), 5 lock, 3 unlock (the trade ends), 7 confirm.
		/// Each step goes on to the partner; once both have confirmed, the offers change hands.
		/// </summary>
		[Op(-98, 9)]
		void Trade(In r)
		{
			int action = r.B();
			Player partner = Trading(Me) ? Me.Partner : null;
			if (action == 0 || action == 1)
			{
				LeaveTrade();
				Player other = Server.FindPlayer(r.I());
				if (other == null || other == Me || !Server.Sessions.Contains(other.Session) || Trading(other))
					Send(new Out(-98).B(9).B(3).U("Không thể giao dịch lúc này"));
				else if (action == 0) other.Session.Send(new Out(-98).B(9).B(0).I(Me.Id));
				else
				{
					foreach (var (p, q) in new[] { (Me, other), (other, Me) })
					{
						p.Partner = q;
						p.Offered.Clear();
						p.OfferedGold = 0;
						p.Confirmed = false;
						p.Session.Send(new Out(-98).B(9).B(1).I(q.Id));
					}
				}
				return;
			}
			if (partner == null) return;
			if (action == 2)
			{
				int index = r.B(), quantity = r.I();
				Item item = At(Me.Bag, index);
				if (index == -1 && quantity >= 0 && quantity <= Me.Coins)
				{
					Me.OfferedGold = quantity;
					partner.Session.Send(new Out(-98).B(9).B(2).B(-1).I(quantity));
				}
				else if (item != null && Math.Max(quantity, 1) <= item.Quantity)
				{
					Me.Offered[index] = Math.Max(quantity, 1);
					partner.Session.Send(Write(new Out(-98).B(9).B(2).B(index), item, 0, 0).I(Me.Offered[index]));
				}
			}
			else if (action == 4)
			{
				int index = r.B();
				Me.Offered.Remove(index);
				partner.Session.Send(new Out(-98).B(9).B(4).B(index));
			}
			else if (action == 5) partner.Session.Send(new Out(-98).B(9).B(5));
			else if (action == 3) EndTrade(Me.Name + " đã hủy giao dịch", false);
			else if (action == 7)
			{
				Me.Confirmed = true;
				if (partner.Confirmed) Exchange(Me, partner);
			}
		}

		/// <summary>
		/// The player's open trade ends for the partner, whose panel closes: when the player leaves, and when it asks for or
		/// accepts a new trade (its trade row shows only with its own panel closed, and a panel closed by hand sends nothing).
		/// </summary>
		partial void LeaveTrade()
		{
			if (Me == null || !Trading(Me)) return;
			Player partner = Me.Partner;
			Me.Partner = partner.Partner = null;
			partner.Session.Send(new Out(-98).B(9).B(3).U(Me.Name + " đã hủy giao dịch"));
		}

		/// <summary>Whether the player is in a trade whose partner is still connected.</summary>
		bool Trading(Player p) => p.Partner != null && p.Partner.Partner == p && Server.Sessions.Contains(p.Partner.Session);

		/// <summary>Both have confirmed: the offered items and gold move, and both get their new state.</summary>
		void Exchange(Player a, Player b)
		{
			var moves = new[] { (a, b), (b, a) }.SelectMany(p => p.Item1.Offered.Select(o => (From: p.Item1, To: p.Item2, Item: At(p.Item1.Bag, o.Key), Quantity: o.Value))).ToList();
			if (moves.Any(m => m.Item == null || m.Item.Quantity < m.Quantity) || a.OfferedGold > a.Coins || b.OfferedGold > b.Coins)
			{
				EndTrade("Giao dịch không thành", false);
				return;
			}
			foreach (var m in moves)
			{
				if (m.Item.Stacks)
				{
					m.From.Take(m.Item, m.Quantity);
					m.To.Give(m.Item.Template, m.Quantity);
				}
				else
				{
					m.From.Bag.Remove(m.Item);
					m.To.Bag.Add(m.Item);
				}
			}
			a.Coins += b.OfferedGold - a.OfferedGold;
			b.Coins += a.OfferedGold - b.OfferedGold;
			EndTrade("Giao dịch thành công", true);
		}

		/// <summary>Ends the trade for both: with their new state (done), or with the trade panel closed (cancelled).</summary>
		void EndTrade(string message, bool done)
		{
			foreach (Player p in new[] { Me, Me.Partner })
			{
				p.Partner = null;
				if (done) p.Session.SendItems(new Out(-98).B(9).B(7), message);
				else p.Session.Send(new Out(-98).B(9).B(3).U(message));
			}
		}
	}
}
