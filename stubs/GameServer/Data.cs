// Stand-in of the game's server: the game data that it hands out, in the plainest form that the client reads.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public static class Data
	{
		/// <summary>The sprite that every body part is drawn with (the client ships it: res/x3/Small/Small1299.png).</summary>
		public const int PartSprite = 1299;

		/// <summary>Experience at which each rank starts, with its name; the rank icon is the part sprite.</summary>
		public static readonly (string Name, int From)[] Ranks = { ("Hạng 1", 0), ("Hạng 2", 100), ("Hạng 3", 300), ("Hạng 4", 700) };

		/// <summary>Background scenes and their layer counts: the start menu (6), the base (15) and the maps' scenes.</summary>
		static readonly (int Scene, int Layers)[] scenes = { (6, 5), (15, 4), (0, 4) };

		/// <summary>
		/// The records of the data download, stored by the client under these keys; vcBig (the data version) last.
		/// The background layers (b + scene + layer, and b151, the low-graphics backdrop) are blank images at the
		/// client's scale.
		/// </summary>
		public static (string Key, byte[] Bytes)[] Download(int scale)
		{
			// dataPart: 60 look groups, each of kind 1 (10 slots), every slot the part sprite at offset 0.
			Out part = new Out(0).S(60);
			for (int g = 0; g < 60; g++)
			{
				part.B(1);
				for (int slot = 0; slot < 10; slot++) part.S(PartSprite).B(0).B(0);
			}
			// dataLevel: the ranks, each with its name, the experience it starts at and its icon.
			Out level = new Out(0).B(Ranks.Length);
			foreach (var r in Ranks) level.U(r.Name).I(r.From).S(PartSprite);
			var records = new List<(string, byte[])> { ("dataPart", part.Body), ("dataLevel", level.Body), ("b151", Png.Blank(240 * scale, 160 * scale)) };
			foreach (var (scene, layers) in scenes)
				for (int l = 0; l < layers; l++) records.Add(("b" + scene + l, Png.Blank(240 * scale, 40 * scale)));
			records.Add(("vcBig", new byte[] { 1 }));
			return records.ToArray();
		}

		/// <summary>
		/// Item templates, by id: name, description, kind (0-6 worn in that equipment slot, 10 battle item kept in the
		/// backpack, 12 gem, 14 lucky chest), price in gold and in gems, required level, sockets, and the shop tab that
		/// sells it (0-2 "Quân dụng", 3-5 "Quân trang", -1 none).
		/// </summary>
		public static readonly (string Name, string Text, int Kind, int Gold, int Gems, int Level, int Sockets, int Tab)[] Items =
		{
			("Mũ", "+5 phòng thủ", 0, 100, 0, 0, 1, 3), ("Áo", "+10 phòng thủ", 2, 200, 0, 1, 2, 3), ("Súng", "+5 sát thương", 5, 300, 0, 0, 2, 4),
			("Hồi máu", "+300 máu", 10, 50, 0, 0, 0, 0), ("Ngọc", "+1 may mắn", 12, 0, 5, 0, 0, 1), ("Giày", "+5 tốc độ", 1, 150, 0, 0, 1, 3),
			("Kính", "+3 may mắn", 4, 120, 2, 0, 1, 5), ("Tiếp sức", "+50 năng lượng", 10, 80, 0, 0, 0, 0), ("Bom khói", "Che mắt đối thủ", 10, 0, 3, 0, 0, 0),
			("Ngọc lớn", "+3 may mắn", 12, 0, 30, 0, 0, -1), ("Rương may mắn", "Mở ra một vật phẩm", 14, 0, 10, 0, 0, 2),
		};

		/// <summary>The icon of an item template: fetched by the client like any icon (-41).</summary>
		public static int Icon(int template) => 100 + template;

		/// <summary>The item table, as GameClient3.ReadItemTemplates reads it.</summary>
		public static void ItemTable(Out o)
		{
			o.B(1).B(2).U("+# phòng thủ").B(1).U("+# sát thương").B(1);
			o.S(Items.Length);
			for (int i = 0; i < Items.Length; i++)
				o.B(0).B(Items[i].Kind).U(Items[i].Name).U(Items[i].Text).B(0).B(0).S(Items[i].Gold).S(Items[i].Gems);
		}

		/// <summary>The squads that a player can hire ("Biệt đội", -12): id, name, price in gold or gems (-1: not in that), hours.</summary>
		public static readonly (int Id, string Name, int Gold, int Gems, int Hours)[] Squads = { (1, "Biệt đội trinh sát", 500, -1, 2), (2, "Biệt đội đặc nhiệm", -1, 20, 24) };

		/// <summary>The maps: (id, name, width, height, ground pieces (tile id, x, y)).</summary>
		public static readonly (int Id, string Name, int Width, int Height, (int Tile, int X, int Y)[] Ground)[] Maps =
		{
			(0, "Đồng cỏ", 1000, 600, Row(1)),
			(1, "Sa mạc", 1000, 600, Row(2)),
		};

		/// <summary>The ground's tiles, each a plain shape of one colour (ARGB) that fills its size.</summary>
		public static readonly (int Id, int Width, int Height, uint Colour)[] Tiles = { (1, 200, 200, 0xFF3C8C3C), (2, 200, 200, 0xFFC8A050) };

		/// <summary>A flat ground across a map: five tiles side by side, their tops at 400.</summary>
		static (int, int, int)[] Row(int tile) => Enumerable.Range(0, 5).Select(i => (tile, 200 * i, 400)).ToArray();

		/// <summary>A tile's image, as the client asks for it (126); an unknown tile is blank.</summary>
		public static byte[] TileImage(int id)
		{
			foreach (var t in Tiles)
				if (t.Id == id) return Png.Filled(t.Width, t.Height, t.Colour);
			return Png.Blank(100, 50);
		}

		/// <summary>The map table, as BattleMap.ReadMapDataStream reads it.</summary>
		public static void MapTable(Out o)
		{
			o.B(Maps.Length);
			foreach (var m in Maps)
			{
				Out raw = new Out(0).S(m.Width).S(m.Height).B(m.Ground.Length);
				foreach (var g in m.Ground) raw.B(g.Tile).S(g.X).S(g.Y);
				o.B(m.Id).S(raw.Body.Length).Raw(raw.Body).U(m.Name).S(PartSprite).B(0);
			}
		}

		public static int RankOf(int experience) => Ranks.Count(r => experience >= r.From) - 1;
	}
}
