public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Rebuilds ActiveMenu for the slot at selectedIndex and returns at once when nothing is
	/// selected (-1) or the index is at or past RowCount. An equipped slot gets a fixed pair of
	/// buttons and then ShowItemDetails. A bag slot gets buttons chosen by
	/// GameMain.MainPanel.ViewMode and the item's lock, bound and kind state, and then
	/// SendShopReply.
	/// </summary>
	public void ShowSlotMenu()
	{
		if (selectedIndex == -1 || selectedIndex >= RowCount)
		{
			return;
		}
		// The first seven indices address Character.EquippedItems. From index 7 on, the code reads
		// Character.BagItems[selectedIndex - 7].
		if (selectedIndex < 7)
		{
			// An empty equipped slot leaves the previous ActiveMenu in place and shows no details.
			if (Character.EquippedItems[selectedIndex] != null)
			{
				ActiveMenu = new ObjectList("SendM RequestBoardList BID: ");
				ActiveMenu.AppendItem(new MenuButton("Tiền cược", this, -35, null));
				ActiveMenu.Attach(new MenuButton("/gui2/btnMenu.png", this, -27, null));
				ShowItemDetails(Character.EquippedItems[selectedIndex]);
			}
		}
		else
		{
			// This return comes before ActiveMenu is replaced, so an empty bag slot keeps the old
			// menu and skips SendShopReply.
			if (Character.BagItems[selectedIndex - 7] == null)
			{
				return;
			}
			ActiveMenu = new ObjectList("Cất vào rương");
			// View modes -41 and 121 share this branch; each MenuButton's third argument is the
			// command code it carries, and some buttons also carry the item.
			if (GameMain.MainPanel != null && (GameMain.MainPanel.ViewMode == -41 || GameMain.MainPanel.ViewMode == 121))
			{
				ItemInfo2 item = Character.BagItems[selectedIndex - 7];
				if (!item.IsLocked)
				{
					if (item.Owner.Kind != EmptyItemKind)
					{
						ActiveMenu.AppendItem(new MenuButton("14.0.240.360.-1.70.3", this, 146, null));
					}
					// Kinds -89, 38 and 124 get a button carrying the item itself; every other
					// unlocked kind gets command -175 with no argument.
					if (item.Owner.Kind == -89 || item.Owner.Kind == 38 || item.Owner.Kind == 124)
					{
						ActiveMenu.Attach(new MenuButton("curr Member= ", this, -62, item));
					}
					else
					{
						ActiveMenu.Attach(new MenuButton("Số seri", this, -175, null));
					}
				}
				// These checks compare by reference and form one else-if chain, so an item in
				// QuickSlots[1] never gets the slot 3 or slot 8 buttons. The bound and kind test
				// runs only when the item sits in none of the three quick slots.
				if (item == Character.QuickSlots[1])
				{
					ActiveMenu.AppendItem(new MenuButton("SEND PING ", this, 33, item));
				}
				else if (item == Character.QuickSlots[3])
				{
					ActiveMenu.Attach(new MenuButton("/eff/waterBum.png", this, -183, item));
				}
				else if (item == Character.QuickSlots[8])
				{
					ActiveMenu.AppendItem(new MenuButton(" leg ", this, 183, item));
				}
				else if (!item.IsBound && item.Owner.Kind != FilterKindA)
				{
					if (!item.IsLocked)
					{
						// For example, SocketCount 3 with a one-element Background gives 2 > 1 and
						// adds the button. SocketCount 2 gives 1 and adds it only when the kind is
						// -83.
						if (item.SocketCount - item.Background.LengthOrZero() > 1 || item.Owner.Kind == -83)
						{
							ActiveMenu.Append(new MenuButton("<", this, -43, Character.BagItems[selectedIndex - 7]));
						}
					}
					else
					{
						// A locked item that is not bound uses HitWidth as its command code.
						ActiveMenu.Append(new MenuButton(" level= ", this, HitWidth, null));
					}
				}
			}
			else if (GameMain.MainPanel != null && GameMain.MainPanel.ViewMode == 94)
			{
				ActiveMenu.Append(new MenuButton(Strings.JKNHFALGBPN, this, 54, Character.BagItems[selectedIndex - 7]));
			}
			else
			{
				// Every other view mode lands here; the kind picks the first buttons, and the -119
				// button plus one of the two buttons below always follow.
				ItemInfo2 selectedItem = Character.BagItems[selectedIndex - 7];
				if (selectedItem.Owner.Kind == 33)
				{
					// The extra button appears only when fewer than 6 items share this Owner.Id
					// kind.
					if ((!selectedItem.IsTimed || selectedItem.Owner.Id == -94 || selectedItem.Owner.Id == -73) && CountItemsByKind(selectedItem.Owner.Id) < 6)
					{
						ActiveMenu.Append(new MenuButton("JOINT BOARD SUCCESS", this, -64, null));
					}
				}
				else if (selectedItem.Owner.Kind == 7)
				{
					ActiveMenu.AddItem(new MenuButton("/gui2/zoom2.png", this, 169, null));
					// Kind 7 always gets the command 169 button, and the second button uses the
					// same cap of fewer than 6 as kind 33, with Ids 161 and 154 exempt from the
					// IsTimed test.
					if ((!selectedItem.IsTimed || selectedItem.Owner.Id == 161 || selectedItem.Owner.Id == 154) && CountItemsByKind(selectedItem.Owner.Id) < 6)
					{
						ActiveMenu.AppendItem(new MenuButton("+++++++++++++++++++++++++++++++++++++++++++++++++++++", this, 92, null));
					}
				}
				else
				{
					ActiveMenu.AppendItem(new MenuButton(", name=", this, 32, null));
				}
				ActiveMenu.AddItem(new MenuButton(" ", this, -119, null));
				// Both comparisons test for 0, so view mode 0 gets command EmptyItemKind and any
				// other mode gets command -59.
				if (GameMain.MainPanel.ViewMode == 0 || GameMain.MainPanel.ViewMode == 0)
				{
					ActiveMenu.AddItem(new MenuButton("armyPass", this, EmptyItemKind, null));
				}
				else
				{
					ActiveMenu.Append(new MenuButton(" ", this, -59, null));
				}
			}
			// This runs for every non-empty slot at index 7 or above, whichever branch built the
			// menu.
			SendShopReply(Character.BagItems[selectedIndex - 7]);
		}
	}

	/// <summary>
	/// The steps run in this order: the view mode is set, ChangeMode(0) is called, RowCount is
	/// taken from the BattleMap.mapData length, and only then is ResetScrollLimits called.
	/// </summary>
	public void ResetView()
	{
		ViewMode = FanpageCommand;
		ChangeMode(0);
		RowCount = BattleMap.mapData.LengthOrZero();
		ResetScrollLimits();
	}

	/// <summary>
	/// Uses the same selection guard as ShowSlotMenu, then stores Entries[selectedIndex] in
	/// PendingItem for the buttons to carry. Command 6000 appears when PrimaryValue is positive and
	/// 6001 when SecondaryValue is positive, so the menu can hold both, one or neither.
	/// </summary>
	private void BuildShopMenu()
	{
		if (selectedIndex == -1 || selectedIndex >= RowCount)
		{
			return;
		}
		ActiveMenu = new ObjectList("cmd do fire shop");
		PendingItem = Entries[selectedIndex];
		if (PendingItem != null)
		{
			if (PendingItem.PrimaryValue > 0)
			{
				ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.ECBFGLMIMHL(), this, 6000, PendingItem));
			}
			if (PendingItem.SecondaryValue > 0)
			{
				ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.GNHAIELFKHB(), this, 6001, PendingItem));
			}
		}
		// This runs even when PendingItem is null or no button was added.
		ShowItemTooltip(PendingItem);
		// HoverSlot starts at 0 in the full layout and at -1 (nothing hovered) in the compact
		// layout.
		if (!GameMain.IsCompactLayout)
		{
			HoverSlot = 0;
		}
		else
		{
			HoverSlot = -1;
		}
	}

	/// <summary>
	/// Draws the CurrentLevel character's block: background, sprite, name, level, status badge,
	/// tile, optional bubble, and then the state panel 50 pixels below the top.
	/// </summary>
	private void DrawActiveBag(UiDrawer drawer)
	{
		if (CurrentLevel == null)
		{
			return;
		}
		Character character = CurrentLevel;
		int left = PanelX;
		int top = PanelY;
		int iconSize = 32;
		int rowSpan = RowHeight - 1;
		int textX = PanelX + iconSize;
		int rowY = PanelY;
		TextStyle levelStyle = TextStyle.PaletteStyle14;
		drawer.SetTintOpaque(11657202);
		drawer.DrawFilledRect(2 + OffsetX, rowY, BarWidth - 4, Height - rowY, true);
		// This sets the character's own Direction, so after any draw the object faces direction 0.
		character.Direction = 0;
		character.Render(drawer, left + IconMarginLeft, top + 45);
		TextStyle.PaletteStyle4.DrawText(drawer, character.Name, textX + ModeFriendInfo, rowY + 1, 0);
		levelStyle.DrawText(drawer, character.GetLevelName(), textX + IconMarginLeft, rowY + ArmorItemType, 0);
		// Statuses 0, 1 and 2 differ only in the third argument (0, BadgeWidth, 7) of the 7×7 draw
		// from SelectionImage. Any other status draws no badge.
		if (character.OnlineStatus == 0)
		{
			drawer.DrawSpriteScaledRotated(SelectionImage, 0, 0, 7, 7, 0, left + iconSize + 5, rowY + 3, 0, true);
		}
		if (character.OnlineStatus == 1)
		{
			drawer.DrawSpriteScaledRotated(SelectionImage, 0, BadgeWidth, 7, 7, 0, left + iconSize + 5, rowY + 3, 0, true);
		}
		if (character.OnlineStatus == 2)
		{
			drawer.DrawSpriteScaledRotated(SelectionImage, 0, 7, 7, 7, 0, left + iconSize + 5, rowY + 3, 0, true);
		}
		// rowSpan / 2 places the tile and the bubble at the vertical middle of the row.
		SpriteCache.DrawTileDefault(drawer, character.AudioClipId, PanelWidth - CornerSize, rowY + rowSpan / 2, 0, 3, true);
		if (character.Bubble != null && character.Bubble.Count != 0)
		{
			character.DrawAt(drawer, PanelWidth - BottomMargin, rowY + rowSpan / 2);
		}
		DrawStatePanel(drawer, 2 + OffsetX, rowY + 50);
	}

	/// <summary>
	/// Splits each 4 × cycle ticks into quarters: it rises from 0 to cycle-1, holds at cycle, falls
	/// from cycle to 1, then stays at 0. For cycle 5, tick 3 gives 3, tick 7 gives 5, tick 12 gives
	/// 5 - 2 = 3, and tick 17 gives 0. A negative tick has a negative remainder in C# and returns
	/// 0, and a cycle of 0 throws DivideByZeroException.
	/// </summary>
	private int PingPongWrap(int tick, int cycle)
	{
		int phase = tick % (4 * cycle);
		if (0 <= phase && phase < cycle)
		{
			return phase % cycle;
		}
		if (cycle <= phase && phase < cycle * 2)
		{
			return cycle;
		}
		if (cycle * 2 <= phase && phase < cycle * 3)
		{
			return cycle - phase % cycle;
		}
		return 0;
	}

	/// <summary>
	/// Builds a new array of new MessageFormatter objects and copies only Payload, Position, Extra
	/// and IsReady from each. Any other field keeps its default from the constructor, and a null
	/// source or element throws.
	/// </summary>
	private MessageFormatter[] CloneItemInfos(MessageFormatter[] source)
	{
		MessageFormatter[] array = new MessageFormatter[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			array[i] = new MessageFormatter();
			array[i].Payload = source[i].Payload;
			array[i].Position = source[i].Position;
			array[i].Extra = source[i].Extra;
			array[i].IsReady = source[i].IsReady;
		}
		return array;
	}

	private void DrawBackdrop(UiDrawer drawer)
	{
	}

	/// <summary>
	/// Keys 2 and 8 move targetY by 2, and keys 4 and 6 move targetX by 2. Each move recentres the
	/// thumb on the target: with PanelY 60, PanelHeight 200 and targetY 300, ThumbY becomes 300 -
	/// 160 = 140.
	/// </summary>
	private void MoveCursorWithKeys()
	{
		if (GameMain.KeyHeld[2])
		{
			targetY -= 2;
			ThumbY = targetY - (PanelY + PanelHeight / 2);
		}
		if (GameMain.KeyHeld[8])
		{
			targetY += 2;
			ThumbY = targetY - (PanelY + PanelHeight / 2);
		}
		if (GameMain.KeyHeld[4])
		{
			targetX -= 2;
			ThumbX = targetX - PanelWidth / 2;
		}
		if (GameMain.KeyHeld[6])
		{
			targetX += 2;
			ThumbX = targetX - PanelWidth / 2;
		}
		if (GameMain.IsPointerDown)
		{
			isDragging = true;
			// The origin is captured once per press, so each later frame measures from the same
			// starting thumb position.
			if (!hasDragOrigin)
			{
				dragStartX = ThumbX;
				dragStartY = ThumbY;
				hasDragOrigin = true;
			}
			// The offset is the start minus the current pointer, so the thumb moves opposite to
			// the pointer. With origin 100, drag start 50 and pointer 30, ThumbX becomes 120.
			ThumbX = dragStartX + (GameMain.DragStartX - GameMain.PointerX);
			ThumbY = dragStartY + (GameMain.DragStartY - GameMain.PointerY);
		}
		if (GameMain.IsPointerReleased)
		{
			hasDragOrigin = false;
			// Moving the drag start to the release point makes the next press begin with zero
			// offset.
			GameMain.DragStartX = GameMain.PointerX;
			GameMain.DragStartY = GameMain.PointerY;
		}
		if (GameMain.IsTapPending)
		{
			isDragging = false;
		}
		// The clamps run last, so key and drag changes both end within 0 to MaxThumbX and 0 to
		// MaxThumbY.
		if (ThumbX < 0)
		{
			ThumbX = 0;
		}
		if (ThumbX > MaxThumbX)
		{
			ThumbX = MaxThumbX;
		}
		if (ThumbY < 0)
		{
			ThumbY = 0;
		}
		if (ThumbY > MaxThumbY)
		{
			ThumbY = MaxThumbY;
		}
	}

	/// <summary>
	/// Index 0 gets a single -46 button. Any higher index gets three buttons, plus a fourth
	/// carrying the entry unless its Title is exactly ".". The entry is then marked visible and its
	/// description is shown.
	/// </summary>
	public void ShowItemQuality()
	{
		if (selectedIndex == -1)
		{
			return;
		}
		MenuEntry entry = (MenuEntry)ItemList.FetchAt(selectedIndex);
		ActiveMenu = new ObjectList("item quaitly= ");
		if (selectedIndex > 0)
		{
			ActiveMenu.Append(new MenuButton(Strings.HHHHNLEBCFK(), this, 97, null));
			ActiveMenu.AppendItem(new MenuButton(Strings.JDADOKOMNNI(), this, -139, null));
			ActiveMenu.AppendItem(new MenuButton(Strings.PLDCIICKJLC(), this, -161, entry));
			if (!entry.Title.Equals("."))
			{
				ActiveMenu.Attach(new MenuButton(Strings.CDDAJCGJOEP(), this, -30, entry));
			}
		}
		else
		{
			ActiveMenu.Append(new MenuButton("Lấy ra", this, -46, null));
		}
		entry.IsVisible = true;
		ShowEntryDescription(entry);
	}

	/// <summary>
	/// Mode 0 anchors the panel at x = 2. Mode 1 aligns it to the right of the screen: with
	/// ScreenWidth 320 and Width 180, PanelWidth is 176, PanelX is 144, OffsetX is 142 and
	/// IndentLimit is 140. Any other layoutMode leaves every field unchanged.
	/// </summary>
	private void LayoutPanels()
	{
		if (layoutMode == 0)
		{
			PanelX = 2;
			PanelY = 60;
			PanelWidth = Width - 4;
			PanelHeight = Height - 81;
			ClipInsetX = PanelWidth;
			IndentLimit = 0;
			OffsetX = 0;
		}
		else if (layoutMode == 1)
		{
			PanelWidth = Width - 4;
			PanelX = GameMain.ScreenWidth - PanelWidth;
			PanelY = 60;
			PanelHeight = Height - 81;
			OffsetX = PanelX - 2;
			ClipInsetX = -(GameMain.ScreenWidth + Width);
			IndentLimit = GameMain.ScreenWidth - Width;
		}
	}

	/// <summary>
	/// HasSelection and RowCount are always cleared. When LentItems is null, the selection and
	/// scroll fields keep their old values.
	/// </summary>
	public void LoadLentList()
	{
		HasSelection = false;
		RowCount = 0;
		if (LentItems != null)
		{
			RowCount = LentItems.Length;
			string text = "currListLent= ";
			int num = LentItems.Length;
			GameHelper.LogDebugMessage(text + num);
			FocusRowDelta = -1;
			selectedIndex = -1;
			ResetScrollLimits();
			ScrollIndex = (ScrollOffset = 0);
		}
	}

	/// <summary>
	/// Has the same structure as MoveCursorWithKeys but with other key indices, step sizes and
	/// centring divisors; it clears isDragging on press and clamps both thumb axes to a minimum of
	/// 1.
	/// </summary>
	private void MoveCursorBounded()
	{
		if (GameMain.KeyHeld[6])
		{
			targetY -= 7;
			ThumbY = targetY - (PanelY + PanelHeight / 6);
		}
		if (GameMain.KeyHeld[5])
		{
			targetY += 2;
			ThumbY = targetY - (PanelY + PanelHeight / 2);
		}
		if (GameMain.KeyHeld[2])
		{
			// For example, with PanelWidth 180 and targetX 100, key 2 makes targetX 93 and ThumbX
			// 93 - 30 = 63.
			targetX -= 7;
			ThumbX = targetX - PanelWidth / 6;
		}
		if (GameMain.KeyHeld[7])
		{
			targetX += 8;
			ThumbX = targetX - PanelWidth / 8;
		}
		if (GameMain.IsPointerDown)
		{
			isDragging = false;
			if (!hasDragOrigin)
			{
				dragStartX = ThumbX;
				dragStartY = ThumbY;
				hasDragOrigin = true;
			}
			ThumbX = dragStartX + (GameMain.DragStartX - GameMain.PointerX);
			ThumbY = dragStartY + (GameMain.DragStartY - GameMain.PointerY);
		}
		if (GameMain.IsPointerReleased)
		{
			hasDragOrigin = false;
			GameMain.DragStartX = GameMain.PointerX;
			GameMain.DragStartY = GameMain.PointerY;
		}
		if (GameMain.IsTapPending)
		{
			isDragging = false;
		}
		if (ThumbX < 1)
		{
			ThumbX = 1;
		}
		if (ThumbX > MaxThumbX)
		{
			ThumbX = MaxThumbX;
		}
		if (ThumbY < 1)
		{
			ThumbY = 1;
		}
		if (ThumbY > MaxThumbY)
		{
			ThumbY = MaxThumbY;
		}
	}

	/// <summary>
	/// Lays out count buttons, each 42 wide, with equal gaps. With Width 240 and count 3, ItemGap
	/// is (240 - 126) / 4 = 28, and the buttons start at 28, 98 and 168. DetailLines needs at least
	/// count entries.
	/// </summary>
	private void DrawLabelRows(UiDrawer drawer, int x, int y)
	{
		if (ActiveMenu == null)
		{
			return;
		}
		int count = ActiveMenu.LengthOrZero();
		if (count == 0)
		{
			return;
		}
		ItemGap = (Width - count * 42) / (count + 1);
		int left = ItemGap;
		for (int i = 0; i < count; i++)
		{
			if (i == HighlightIndex)
			{
				drawer.DrawSpriteWithFlags(HighlightFrame, left, ButtonBaseY, 0, false);
			}
			else
			{
				drawer.DrawSpriteWithFlags(ListItemSprite, left, ButtonBaseY, 0, false);
			}
			// A single line is placed at ButtonBaseY + 8. Several lines start at +2 and are spaced
			// CornerSize apart.
			if (DetailLines[i].Length == 1)
			{
				TextStyle.PaletteStyle10.DrawText(drawer, DetailLines[i][0], left + EmptyItemKind, ButtonBaseY + 8, 2);
			}
			else
			{
				for (int j = 0; j < DetailLines[i].Length; j++)
				{
					TextStyle.PaletteStyle10.DrawText(drawer, DetailLines[i][j], left + EmptyItemKind, ButtonBaseY + j * CornerSize + 2, 2);
				}
			}
			left = left + ItemGap + 42;
		}
	}

	private void DrawHeaderText(UiDrawer drawer)
	{
		// BarWidth >> 1 halves the bar width, so both lines are placed at its middle, at y 32 and
		// 43.
		TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, Strings.CEMJAELOFJA + ", " + Strings.MCHGPDGKHNO, OffsetX + (BarWidth >> 1), 32, 2, TextStyle.PaletteStyle14);
		TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, Strings.OFCINBNMMCN + ", " + Strings.EINOGBHIKJO, OffsetX + (BarWidth >> 1), 43, 2, TextStyle.PaletteStyle14);
	}

	private void DrawSlotDetails(UiDrawer drawer)
	{
		// Reads Character.Current.Bubble directly, so it must be set before this draw.
		TextStyle.PaletteStyle3.DrawText(drawer, Character.Current.Bubble.Title, 5, 32, TextStyle.StyleSlotZero);
		TextStyle.PaletteStyle18.DrawText(drawer, Strings.KBILGFIEGFG() + ": " + Character.Current.Bubble.Summary, 5, 44, TextStyle.StyleSlotZero);
		// The page is shown 1-based, so PageIndex 0 with MaxTier 4 reads "1/4".
		TextStyle.PaletteStyle13.DrawText(drawer, Strings.OHJDEEGCEJG() + " " + (PageIndex + 1) + "/" + MaxTier, Width - 5, 44, TextStyle.StyleSlotOne);
	}

	private void ShowTopPlayerMenu()
	{
		if (selectedIndex != -1)
		{
			// The row comes from pieceGrid[TabIndex], both buttons carry that player, and the
			// message is cleared.
			ActiveMenu = new ObjectList("cmd do fire top player");
			Character player = Character.pieceGrid[TabIndex][selectedIndex];
			ActiveMenu.Attach(new MenuButton("Tán gẫu", this, 1073, player));
			ActiveMenu.Attach(new MenuButton(Strings.NNEICOFEMKH(), this, 1037, player));
			SetMessage(string.Empty, null);
		}
	}

	private void DrawForeground(UiDrawer drawer)
	{
	}
}
