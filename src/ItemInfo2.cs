/// <summary>
/// Holds one item's data (kind, code, quantity, price and many numeric and flag fields) and
/// provides static helpers for drawing grids of item slots. The four-argument constructor fills the
/// label, category and group from static per-kind tables indexed by the kind. It then sets the
/// consumable or equipable flags for particular kinds. GetIconIndex and HasFewStars read the Owner
/// profile, so Owner must be set before either is called. Both DrawSlotGrid overloads lay cells out
/// row by row: a first pass draws cell images or a highlight, and a second pass draws code labels
/// over the same positions. CloneShallow copies only some fields into a fresh instance.
/// </summary>
public class ItemInfo2 {
    public const int CellSize = 20;
    public const int LargeCellSize = 24;
    /// <summary>
    /// Kind36 is defined as this constant, so changing KindLimit changes Kind36 too.
    /// </summary>
    public const sbyte KindLimit = (sbyte)36;
    /// <summary>
    /// The constructor indexes this array directly by kind, so it needs an entry for every kind
    /// passed there.
    /// </summary>
    public static string[] KindNames = Strings.KCKNBDBPJOM();
    /// <summary>
    /// KindNone and KindUnset are negative, so passing either to the four-argument constructor
    /// would throw when it indexes the kind tables.
    /// </summary>
    public const sbyte KindNone = (sbyte)(-2);
    public const sbyte KindUnset = (sbyte)(-1);
    public const sbyte Kind0 = (sbyte)0;
    public const sbyte Kind1 = (sbyte)1;
    public const sbyte Kind2 = (sbyte)2;
    public const sbyte Kind3 = (sbyte)3;
    public const sbyte Kind4 = (sbyte)4;
    public const sbyte Kind5 = (sbyte)5;
    public const sbyte Kind6 = (sbyte)6;
    public const sbyte Kind7 = (sbyte)7;
    public const sbyte Kind8 = (sbyte)8;
    public const sbyte Kind9 = (sbyte)9;
    public const sbyte Kind10 = (sbyte)10;
    public const sbyte Kind11 = (sbyte)11;
    public const sbyte Kind12 = (sbyte)12;
    public const sbyte Kind13 = (sbyte)13;
    public const sbyte Kind14 = (sbyte)14;
    public const sbyte Kind15 = (sbyte)15;
    public const sbyte Kind16 = (sbyte)16;
    public const sbyte Kind17 = (sbyte)17;
    public const sbyte Kind18 = (sbyte)18;
    public const sbyte Kind19 = (sbyte)19;
    public const sbyte Kind20 = (sbyte)20;
    public const sbyte Kind21 = (sbyte)21;
    public const sbyte Kind22 = (sbyte)22;
    public const sbyte Kind23 = (sbyte)23;
    public const sbyte Kind24 = (sbyte)24;
    public const sbyte Kind25 = (sbyte)25;
    public const sbyte Kind26 = (sbyte)26;
    public const sbyte Kind27 = (sbyte)27;
    public const sbyte Kind28 = (sbyte)28;
    public const sbyte Kind29 = (sbyte)29;
    public const sbyte Kind100 = (sbyte)100;
    public const sbyte Kind30 = (sbyte)30;
    public const sbyte Kind31 = (sbyte)31;
    public const sbyte Kind32 = (sbyte)32;
    public const sbyte Kind33 = (sbyte)33;
    public const sbyte Kind34 = (sbyte)34;
    public const sbyte Kind35 = (sbyte)35;
    public const sbyte Kind36 = KindLimit;
    public const sbyte Kind37 = (sbyte)37;
    public const sbyte Kind42 = (sbyte)42;
    public const int SlotStart = 0;
    public const int SlotCount = 6;
    public const int Slot0 = 0;
    public const int Slot1 = 1;
    public const int Slot2 = 2;
    public const int Slot3 = 3;
    public const int Slot4 = 4;
    public const int Slot5 = 5;
    public const int Slot6 = 6;
    public const int Slot12 = 12;
    public const int Slot7 = 7;
    public const int Slot8 = 8;
    public const int Slot9 = 9;
    public const int Slot10 = 10;
    public const int Slot11 = 11;
    /// <summary>
    /// The constructor copies the entry for the kind into Group: kinds 0 and 1 give 2, kinds 12 to
    /// 15 give -1, and every other listed kind gives 1.
    /// </summary>
    public static sbyte[] KindGroups = new sbyte[]{2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, -1, -1, -1, -1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
    public static sbyte[] KindCategories = new sbyte[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
    /// <summary>
    /// In the byte-code DrawSlotGrid this is added to the cell pitch, and it enlarges the selection
    /// highlight by the same amount.
    /// </summary>
    private static int CellPadding = 2;
    /// <summary>
    /// Only the byte-code DrawSlotGrid wraps rows at this width; the sbyte overload takes its own
    /// column count.
    /// </summary>
    public static int Columns = 4;
    public sbyte Kind;
    public string Label;
    public sbyte Code;
    public int Quantity;
    public int Price;
    public sbyte Tier;
    public sbyte Slot;
    public sbyte Category;
    public sbyte Group;
    /// <summary>
    /// Only the four-argument constructor changes this, setting it to false when the quantity is
    /// negative.
    /// </summary>
    public bool IsPositive = true;
    public bool IsEquipable;
    public bool Flag1;
    public bool IsConsumable;
    public bool Flag2;
    public bool Flag3;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Rarity;
    public int Value4;
    public string Description = string.Empty;
    public ObjectList Background;
    public string Notes = string.Empty;
    public MessageFormatter[] Slots;
    public CharacterProfile Owner;
    public sbyte Rank = (sbyte)-1;
    public ObjectList Effects;
    public int Value5;
    public int Value6;
    public bool Flag4;
    public int Value7;
    public int Value8;
    public int Durability;
    public long Price64;
    public sbyte ColorIndex;
    public int Value9;
    public bool Flag5;
    public int Value10;
    public int IconIndex;
    public int PrimaryValue;
    public int Value11;
    public int SecondaryValue;
    public int Value12;
    public int Value13;
    public int Value14;
    public bool Flag6;
    public Room Bonus;
    public int Value15;
    public Texture2 Sprite;
    private static Texture2 ItemSheet;
    public string Title;
    public string Subtitle;
    public int Score;
    public sbyte Extra1;
    public sbyte Extra2;
    public bool Flag7;
    public static int SelectedIndex;
    public bool IsLocked;
    public bool IsBound;
    public bool IsTimed;
    public bool IsTradable;
    public bool IsForSale;
    public bool IsInTrade;
    public bool IsSelected;
    public int SocketCount;
    public int SourceIndex;
    public int TradeIndex;
    public int UpgradeLevel;
    public int BadgeValue;
    public int Value;
    public ItemInfo2() {
    }
    /// <summary>
    /// The kind must be a valid index into KindNames, KindCategories and KindGroups. A negative or
    /// too-large kind throws before any flags are set.
    /// </summary>
    public ItemInfo2(sbyte kind, sbyte code, int quantity, int price) {
        this.Kind = kind;
        this.Code = code;
        this.Tier = 0;
        this.Slot = 0;
        this.Quantity = quantity;
        this.Price = price;
        this.Label = ItemInfo2.KindNames[kind];
        this.Category = ItemInfo2.KindCategories[kind];
        this.Group = ItemInfo2.KindGroups[kind];
        // A quantity of zero still counts as positive; only values below zero clear the flag.
        if (quantity < 0) {
            this.IsPositive = false;
        } else {
            this.IsPositive = true;
        }
        this.IsEquipable = false;
        // Kinds not listed here keep both flags false and keep the code that was passed in.
        switch (this.Kind) {
            case 0:
            case 1:
                this.IsConsumable = true;
                // The code argument is discarded for kinds 0 and 1 and replaced with 99.
                this.Code = 99;
                return;
            case 12:
            case 13:
            case 14:
            case 15:
                this.IsEquipable = true;
                return;
        }
    }
    /// <summary>
    /// True only when the stored IconIndex equals the value GetIconIndex derives from the owner's
    /// current rarity.
    /// </summary>
    public bool IsIconIndexReached() {
        if (this.GetIconIndex() == this.IconIndex) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Maps Owner.Rarity to bands: 1 to 19 gives 4, 20 to 39 gives 8, 40 to 49 gives 12, and 50 to
    /// 59 gives 14. For example, rarity 45 gives 12.
    /// </summary>
    public int GetIconIndex() {
        if (this.Owner.Rarity >= 1 && this.Owner.Rarity < 20) {
            return 4;
        }
        if (this.Owner.Rarity >= 20 && this.Owner.Rarity < 40) {
            return 8;
        }
        if (this.Owner.Rarity >= 40 && this.Owner.Rarity < 50) {
            return 12;
        }
        if (this.Owner.Rarity >= 50 && this.Owner.Rarity < 60) {
            return 14;
        }
        // Rarity 0, negative values and 60 or more all fall through to 16.
        return 16;
    }
    public void RefreshScore() {
        // Score is recomputed on each call and not updated automatically, so call this after
        // changing fields the cost depends on.
        this.Score = GameMain.MainPanel.GetGemCost(this);
    }
    public static void LoadItemSprite() {
        // ItemSheet stays null until this static loader runs.
        ItemInfo2.ItemSheet = GameMain.LoadImageAsset("/gui2/item.png");
    }
    /// <summary>
    /// Draws the tile from the sprite cache, and on any exception falls back to a CellSize-square
    /// filled rectangle at the same position.
    /// </summary>
    public static void DrawLabelBox(UiDrawer graphics, int tileId, int x, int y) {
        try {
            SpriteCache.DrawTileDefault(graphics, tileId, x, y, 0, 3, false);
        } catch (System.Exception) {
            graphics.SetTintOpaque(16777215);
            graphics.DrawFilledRect(x, y, CellSize, CellSize, false);
        }
    }
    /// <summary>
    /// Draws cells.Length cells, left to right, wrapping after the given number of columns. With
    /// columns 4, cell 5 lands in column 1, row 1.
    /// </summary>
    public static void DrawSlotGrid(UiDrawer graphics, int[] cells, int selected, int x, int y, bool isCompact, sbyte[] codes, int columns) {
        int column = 0;
        int row = 0;
        int textColumn = 0;
        int textRow = 0;
        int spacing = isCompact ? 3 : 3;
        int extra = 0;
        for (int i = 0; i < cells.Length; i++) {
            // Cells sit 24 pixels apart horizontally (20 + 0 + 3 + 1) and 23 pixels vertically. In
            // the example above, cell 5 is drawn at x + 24, y + 23.
            int cellX = x + (column * (CellSize + extra + spacing + 1));
            int cellY = GameMain.CurrentScreen != GameMain.ServerScreen ? y + (row * (CellSize + extra + spacing)) : y + (row * (CellSize + extra + spacing));
            // A negative selected index draws every cell with the plain cell image.
            if (selected >= 0 && i == selected) {
                graphics.DrawSpriteWithFlags(GameplayScreen.CursorSprite, cellX + 10, cellY + 10, 3, false);
            } else {
                graphics.DrawSpriteWithFlags(GameplayScreen.CellImage, cellX + 10, cellY + 10, 3, false);
            }
            column = column + 1;
            if (column > columns - 1) {
                column = 0;
                row = row + 1;
            }
        }
        // A second pass draws each cell's code label, so labels appear above all cell images.
        for (int i = 0; i < cells.Length; i++) {
            int textX = x + (textColumn * (CellSize + extra + spacing));
            int textY = GameMain.CurrentScreen != GameMain.ServerScreen ? y + (textRow * (CellSize + extra + spacing)) : y + (textRow * (CellSize + extra + spacing));
            // If codes is shorter than cells, the out-of-range lookup throws and is swallowed, so
            // those cells get no label.
            try {
                // A code of 100 is drawn as an empty label; any other code is drawn as its number.
                string text = codes[i] == (sbyte)100 ? string.Empty : codes[i] + string.Empty;
                TextStyle.PaletteStyle10.DrawText(graphics, text, textX + 12, textY + 12, 0);
            } catch (System.Exception) {
            }
            textColumn = textColumn + 1;
            if (textColumn > columns - 1) {
                textColumn = 0;
                textRow = textRow + 1;
            }
        }
    }
    /// <summary>
    /// Unlike the sbyte overload, no cell images are drawn: only the selected cell gets a
    /// highlight, and then labels are drawn for every cell.
    /// </summary>
    public static void DrawSlotGrid(UiDrawer graphics, int[] cells, int selected, int x, int y, bool isCompact, byte[] codes) {
        int column = 0;
        int row = 0;
        int textColumn = 0;
        int textRow = 0;
        // The pitch is CellSize + CellPadding + spacing: 22 pixels normally and 44 in compact
        // mode.
        int spacing = isCompact ? 22 : 0;
        for (int i = 0; i < cells.Length; i++) {
            int cellX = x + (column * (CellSize + CellPadding + spacing));
            int cellY = GameMain.CurrentScreen != GameMain.ServerScreen ? y + (row * (CellSize + CellPadding + spacing)) : y + (row * (CellSize + CellPadding + spacing));
            if (selected >= 0 && i == selected) {
                // FrameCounter modulo 5 picks the first tint for 0 to 2 and the second for 3 or 4,
                // so the highlight alternates on a five-frame cycle.
                int color = GameMain.FrameCounter % 5 <= 2 ? 16711680 : 16776960;
                graphics.SetTintOpaque(color);
                // The rectangle starts CellPadding / 2 (1 pixel) up and left of the cell and is 22
                // pixels square, framing the 20-pixel cell.
                graphics.DrawFilledRect(cellX - CellPadding / 2, cellY - CellPadding / 2, CellSize + CellPadding, CellSize + CellPadding, false);
            }
            column = column + 1;
            // Wraps using the static Columns (4 by default), so every call shares one column
            // count.
            if (column > ItemInfo2.Columns - 1) {
                column = 0;
                row = row + 1;
            }
        }
        for (int i = 0; i < cells.Length; i++) {
            int textX = x + (textColumn * (CellSize + CellPadding + spacing));
            int textY = GameMain.CurrentScreen != GameMain.ServerScreen ? y + (textRow * (CellSize + CellPadding + spacing)) : y + (textRow * (CellSize + CellPadding + spacing));
            try {
                // The byte code is compared with 100 the same way: 100 gives an empty label.
                string text = codes[i] == 100 ? string.Empty : codes[i] + string.Empty;
                TextStyle.PaletteStyle10.DrawText(graphics, text, textX + 12, textY + 12, 0);
            } catch (System.Exception) {
            }
            textColumn = textColumn + 1;
            if (textColumn > ItemInfo2.Columns - 1) {
                textColumn = 0;
                textRow = textRow + 1;
            }
        }
    }
    /// <summary>
    /// Owner is shared by reference. Any field not assigned below, such as Kind, Code, Quantity,
    /// Label or Slots, keeps the defaults of the parameterless constructor.
    /// </summary>
    public ItemInfo2 CloneShallow() {
        ItemInfo2 copy = new ItemInfo2();
        copy.Owner = this.Owner;
        if (this.Effects != null) {
            copy.Effects = new ObjectList();
            // Each effect gets a new MessageFormatter holding the source's Payload and Position,
            // so the two lists can be changed independently. Every element must be a
            // MessageFormatter, or the cast throws.
            for (int i = 0; i < this.Effects.LengthOrZero(); i++) {
                MessageFormatter effect = new MessageFormatter();
                effect.Payload = ((MessageFormatter)this.Effects.FetchAt(i)).Payload;
                effect.Position = ((MessageFormatter)this.Effects.FetchAt(i)).Position;
                copy.Effects.Append(effect);
            }
        }
        copy.Value5 = this.Value5;
        copy.Value6 = this.Value6;
        copy.Value7 = this.Value7;
        copy.Value8 = this.Value8;
        copy.Price64 = this.Price64;
        copy.Flag5 = this.Flag5;
        copy.Value10 = this.Value10;
        copy.IconIndex = this.IconIndex;
        copy.PrimaryValue = this.PrimaryValue;
        copy.Value11 = this.Value11;
        copy.SecondaryValue = this.SecondaryValue;
        copy.Value12 = this.Value12;
        copy.Value13 = this.Value13;
        copy.Value14 = this.Value14;
        copy.Flag6 = this.Flag6;
        return copy;
    }
    /// <summary>
    /// True for star counts 0 through 5 inclusive; negative counts and counts of 6 or more return
    /// false.
    /// </summary>
    public bool HasFewStars() {
        if (0 <= this.Owner.Stars && this.Owner.Stars < 6) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns null when neither value is positive. Otherwise each positive value gets its own
    /// suffix string; for example, primary 3 and secondary 0 give "3" followed by the ECBFGLMIMHL
    /// text.
    /// </summary>
    public string BuildRatioText() {
        string text = string.Empty;
        if (this.PrimaryValue <= 0 && this.SecondaryValue <= 0) {
            return null;
        }
        if (this.PrimaryValue > 0 && this.SecondaryValue <= 0) {
            text = this.PrimaryValue + Strings.ECBFGLMIMHL();
        } else if (this.SecondaryValue > 0 && this.PrimaryValue <= 0) {
            text = this.SecondaryValue + Strings.GNHAIELFKHB();
        } else if (this.PrimaryValue > 0 && this.SecondaryValue > 0) {
            // When both values are positive, the two suffixed parts are joined with a slash.
            text = this.PrimaryValue + Strings.ECBFGLMIMHL() + "/" + this.SecondaryValue + Strings.GNHAIELFKHB();
        }
        return text;
    }
    /// <summary>
    /// Scans Slots in order and stops at the first match. Slots itself must not be null.
    /// </summary>
    public bool HasSlotOption(int optionId) {
        for (int i = 0; i < this.Slots.Length; i++) {
            MessageFormatter slot = this.Slots[i];
            // Null slots are skipped, but a non-null slot with a null Payload would throw here.
            if (slot != null && slot.Payload.Code == optionId) {
                return true;
            }
        }
        return false;
    }
}
