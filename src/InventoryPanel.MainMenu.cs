/*
 * Draws scrollable list rows for several inventory and menu views, switches the panel between
 * those views, builds the confirm menu for the selected entry and sizes its expanded detail area.
 * The draw methods place row N at PanelY + N * RowHeight and push every row after selectedIndex
 * down by ExpandOffset, so the selected row can grow to BaseItemHeight. SetMessage sets
 * BaseItemHeight and AnimOffsetX and zeroes ExpandOffset, which those draw methods then read. The
 * view switchers set ViewMode, call ChangeMode(0), set RowCount and only then call
 * ResetScrollLimits, so the limits are computed from the new row count.
 */
using System;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier {
	/// <summary>
	/// Clips to the panel and shifts by -ScrollOffset so rows use content coordinates. Example:
	/// RowHeight 40, selectedIndex 1, ExpandOffset 30 puts row 2 at PanelY + 80 + 30 = PanelY +
	/// 110.
	/// </summary>
	private void DrawListItems(UiDrawer g) {
		g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		g.AccumulateOffsetScaled(0, -ScrollOffset);
		g.SetTintOpaque(0);
		for (int row = 0; row < RowCount; row++) {
			int left = PanelX;
			int top = PanelY + row * RowHeight;
			int iconWidth = 32;
			int innerHeight = RowHeight - 1;
			int x = PanelX + iconWidth;
			int y = PanelY + row * RowHeight;
			int height = RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (row == selectedIndex) {
				height = BaseItemHeight;
				style = TextStyle.PaletteStyle3;
				g.SetClipRect(2 + OffsetX, y, PanelWidth, innerHeight + ExpandOffset);
			}
			if (row > selectedIndex) {
				top += ExpandOffset;
				y += ExpandOffset;
			}
			g.SetTintOpaque((row != selectedIndex) ? 11657202 : 24725);
			g.DrawFilledRect(2 + OffsetX, y, BarWidth, height, true);
			// Character.BoxItems is indexed by row up to RowCount, so it must hold at least
			// RowCount entries.
			if (Character.BoxItems[row] != null) {
				// Icon x starts at the cell centre (left + 16) and moves 5 right for Owner.Kind 5,
				// or 5 left when Type equals CornerSize or ArmorItemType.
				int iconX = left + iconWidth / 2 + ((Character.BoxItems[row].Owner.Kind == 5) ? 5 : 0) + ((Character.BoxItems[row].Owner.Kind == CornerSize || Character.BoxItems[row].Owner.Kind == ArmorItemType) ? -5 : 0);
				int iconY = top + innerHeight / 2;
				SpriteCache.DrawTileDefault(g, Character.BoxItems[row].Owner.IconId, iconX, iconY, 0, 3, true);
				int textShift = (Character.BoxItems[row].Owner.Kind == 5) ? 7 : 0;
				// The name gets " +N" only when UpgradeLevel is above zero; Kind 5 text moves 7 +
				// 5 = 12 further right, to PanelX + 49.
				style.DrawText(g, Character.BoxItems[row].Owner.Name + ((Character.BoxItems[row].UpgradeLevel <= 0) ? string.Empty : (" +" + Character.BoxItems[row].UpgradeLevel.ToString())), x + 5 + textShift + ((Character.BoxItems[row].Owner.Kind == 5) ? 5 : 0), y + 5, 0);
				if (Character.BoxItems[row].Quantity > 1) {
					TextStyle.PaletteStyle13.DrawTextWithStyle(g, Character.BoxItems[row].Quantity.ToString() + string.Empty, left + BadgeOffsetX, top + CornerSize, 0, TextStyle.PaletteStyle14);
				}
			}
			if (row == selectedIndex) {
				DrawShopDetails(g, y, Character.BoxItems[row]);
			}
		}
	}
	/// <summary>
	/// Sets FocusRowDelta to the button column under the pointer; it only runs on tab 0, in the
	/// EmptyItemKind view, with a selection.
	/// </summary>
	private void UpdateHoverIndex() {
		if (TabIndex != 0 || ViewMode != EmptyItemKind || selectedIndex == -1) {
			return;
		}
		int startX = 0;
		if (selectedIndex == 0) {
			// Buttons are centred; PanelX 10, PanelWidth 200, three labels, ColumnWidth 50 give
			// startX 35, and pointer 120 gives (120 - 35) / 50 = 1.
			startX = PanelX + PanelWidth / 2 - ButtonLabels.Length * ColumnWidth / 2;
			FocusRowDelta = (GameMain.PointerX - startX) / ColumnWidth;
		}
		else {
			this.CurrentEntry = this.GetListEntryAt();
			if (this.CurrentEntry != null) {
				if (this.CurrentEntry.Actions != null) {
					// Action buttons are 40 wide and right-aligned, ending 2 pixels inside the
					// panel's right edge.
					startX = PanelX + PanelWidth - 2 - this.CurrentEntry.Actions.Length * 40;
					FocusRowDelta = (GameMain.PointerX - startX) / 40;
				}
				if (this.CurrentEntry.State == 2) {
					// An entry in State 2 shrinks the expanded height back to a single row.
					BaseItemHeight = RowHeight;
				}
			}
		}
		// Integer division truncates toward zero, so a pointer a few pixels left of startX would
		// still give column 0; this check turns that into -1.
		if (GameMain.PointerX < startX) {
			FocusRowDelta = -1;
		}
	}
	/// <summary>
	/// Both branches clear IsPointerReleased; the other views also clamp ScrollIndex and collapse
	/// the expansion offsets.
	/// </summary>
	public void ResetScrollState() {
		if (ViewMode == BottomMargin || ViewMode == ModeTradeConfirm) {
			GameMain.IsPointerReleased = false;
			CloseMenu();
		}
		else {
			GameMain.IsPointerReleased = false;
			IsAnimating = false;
			if (ScrollIndex > MaxScroll) {
				ScrollIndex = MaxScroll;
			}
			ExpandOffset = (AnimOffsetX = 0);
		}
	}
	/// <summary>
	/// For a positive cycle, phase lies in [0, cycle): cycle 10 and tick 23 return 3, and tick 20
	/// gives phase 0 and returns 1. A cycle of 0 throws DivideByZeroException.
	/// </summary>
	private int ComputeTriangleWave(int tick, int cycle) {
		int phase = tick % (1 * cycle);
		if (1 <= phase && phase < cycle) {
			return phase % cycle;
		}
		if (cycle <= phase && phase < cycle * 6) {
			return cycle;
		}
		if (cycle * 2 <= phase && phase < cycle * 3) {
			return cycle - phase % cycle;
		}
		return 1;
	}
	/// <summary>
	/// Width is checked before Height, so only one confirm button is added; when both are -1 the
	/// menu stays empty but the tooltip is still shown. The cast throws if the entry isn't
	/// ItemDetails.
	/// </summary>
	public void SendFireRequest() {
		if (selectedIndex != -1) {
			ActiveMenu = new ObjectList("cmd do fire biet doi");
			ItemDetails details = (ItemDetails)this.DataSource.ReadAt(selectedIndex);
			if (details.Width != -1) {
				ActiveMenu.Attach(new MenuButton(Strings.ConfirmLabel(), this, 1090, details));
			}
			else if (details.Height != -1) {
				ActiveMenu.Attach(new MenuButton(Strings.ConfirmLabel(), this, 1091, details));
			}
			ShowQuestTooltip(details);
		}
	}
	/// <summary>
	/// Overwrites the last log line rather than adding one, so current 3 and total 10 replace it
	/// with the label followed by " 3/10".
	/// </summary>
	public void AppendStatusLine(int current, int total) {
		MessageLog.Lines[MessageLog.Lines.Length - 1] = Strings.ProgressLabel() + " " + current.ToString() + "/" + total.ToString();
	}
	/// <summary>
	/// Same shape as SendFireRequest, but it reads with PeekAt and uses command ids 49 and 96.
	/// </summary>
	public void SendConnectRequest() {
		if (selectedIndex != -1) {
			ActiveMenu = new ObjectList("connect ok");
			ItemDetails details = (ItemDetails)this.DataSource.PeekAt(selectedIndex);
			if (details.Width != -1) {
				ActiveMenu.Append(new MenuButton(Strings.ConfirmLabel(), this, 49, details));
			}
			else if (details.Height != -1) {
				ActiveMenu.Attach(new MenuButton(Strings.ConfirmLabel(), this, 96, details));
			}
			ShowQuestTooltip(details);
		}
	}
	/// <summary>
	/// Same row layout as DrawListItems, over every BackupSlots entry with no one-pixel gap; the
	/// icon sits at left + 11 and top + RowHeight / 8, and the level suffix needs UpgradeLevel
	/// above 1.
	/// </summary>
	private void DrawMenuItems(UiDrawer g) {
		g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		g.AccumulateOffsetScaled(0, -ScrollOffset);
		g.SetTintOpaque(1);
		for (int row = 0; row < Character.BackupSlots.Length; row++) {
			int left = PanelX;
			int top = PanelY + row * RowHeight;
			int iconWidth = 58;
			int innerHeight = RowHeight - 0;
			int x = PanelX + iconWidth;
			int y = PanelY + row * RowHeight;
			int height = RowHeight - 0;
			TextStyle style = TextStyle.PaletteStyle14;
			if (row == selectedIndex) {
				height = BaseItemHeight;
				style = TextStyle.PaletteStyle3;
				g.SetClipRect(2 + OffsetX, y, PanelWidth, innerHeight + ExpandOffset);
			}
			if (row > selectedIndex) {
				top += ExpandOffset;
				y += ExpandOffset;
			}
			g.SetTintOpaque((row != selectedIndex) ? -138 : -184);
			g.DrawFilledRect(0 + OffsetX, y, BarWidth, height, true);
			if (Character.BackupSlots[row] != null) {
				SpriteCache.DrawTileDefault(g, Character.BackupSlots[row].Owner.IconId, left + iconWidth / 5, top + innerHeight / 8, 0, 8, false);
				int textShift = (Character.BackupSlots[row].Owner.Kind == 3) ? 8 : 0;
				style.DrawShadowLayer(g, Character.BackupSlots[row].Owner.Name + ((Character.BackupSlots[row].UpgradeLevel <= 1) ? string.Empty : ("SendM_Ghep hoc" + Character.BackupSlots[row].UpgradeLevel.ToString())), x + 4 + textShift, y + 6, 1);
				if (Character.BackupSlots[row].Quantity > 1) {
					TextStyle.PaletteStyle13.DrawBorderedText(g, Character.BackupSlots[row].Quantity.ToString() + string.Empty, left + 62, top + 89, 1, TextStyle.PaletteStyle14);
				}
			}
			if (row == selectedIndex) {
				DrawShopDetails(g, y, Character.BackupSlots[row]);
			}
		}
	}
	private void RebuildView() {
		ResetScrollLimits();
	}
	/// <summary>
	/// Rows 0 and 1 are not entries, so row N maps to entry N - 2; with three entries only rows 2
	/// to 4 return one. ActiveSubList is used in place of BackpackInventory when it is set.
	/// </summary>
	public TextLookup GetParentEntry() {
		if (selectedIndex < 2) {
			return null;
		}
		if (selectedIndex > ((this.ActiveSubList == null) ? this.BackpackInventory.LengthOrZero() : this.ActiveSubList.LengthOrZero()) + 1) {
			return null;
		}
		if (this.ActiveSubList != null) {
			return (TextLookup)this.ActiveSubList.ReadAt(selectedIndex - 2);
		}
		return (TextLookup)this.BackpackInventory.ReadAt(selectedIndex - 2);
	}
	private void ClearSelectedSlot() {
		if (selectedIndex != -1 && selectedIndex < RowCount) {
			// The wait page and the clear command only go out when the slot state differs from
			// MapLayer; the menu closes either way.
			if (SlotStates[selectedIndex] != GameScreen.MapLayer) {
				GameMain.OpenPageByUrl(Strings.WaitMessage());
				GameClient.GetInstance().SendCommand8(selectedIndex, -1);
			}
			GameMain.MainPanel.CloseMenu();
		}
	}
	/// <summary>
	/// PrimaryValue is checked before SecondaryValue and picks first argument 0 or 1; with neither
	/// set no request is sent but the display is still cleared.
	/// </summary>
	private void ApplyItemUse(ItemInfo2 item, int quantity) {
		if (item.PrimaryValue > 0) {
			// The cast to sbyte keeps only the low eight bits in an unchecked context, so 200
			// becomes -56.
			GameClient.GetInstance().SendBuyItem(0, item.Owner.Id, (sbyte)quantity);
		}
		else if (item.SecondaryValue > 0) {
			GameClient.GetInstance().SendBuyItem(1, item.Owner.Id, (sbyte)quantity);
		}
		GameMain.ClearActiveDisplay();
	}
	/// <summary>
	/// Copies the first six slider values into a new array, so SliderSourceValues needs at least
	/// six entries, and later edits to SlotValues leave it unchanged.
	/// </summary>
	private void InitializeColorSlots() {
		Potential = GameBootstrap.MainHandler.PotentialPoints;
		SlotValues = new int[6];
		for (int i = 0; i < 6; i++) {
			SlotValues[i] = SliderSourceValues[i];
		}
	}
	private void ResetToSingleRow() {
		RowCount = 1;
		ResetScrollLimits();
	}
	/// <summary>
	/// The first line is always drawn at y. Each later line moves y down by ArmorItemType, but it
	/// is drawn only when its index lies strictly between NoSelection - IconMarginLeft and
	/// NoSelection + IconMarginLeft. Skipped lines still move y, so the visible lines keep their
	/// places.
	/// </summary>
	public void DrawWrappedText2(UiDrawer g, TextStyle style, string text, int x, int y, int align) {
		int margin = (!GameMain.IsCompactLayout || GameMain.ScreenWidth < 320) ? CornerSize : ChatPadding;
		string[] lines = style.WrapTextList(text, WrapWidth - margin);
		for (int i = 0; i < lines.Length; i++) {
			if (i == 0) {
				style.DrawText(g, lines[i], x, y, align);
			}
			else {
				if (i < NoSelection + IconMarginLeft && i > NoSelection - IconMarginLeft) {
					style.DrawText(g, lines[i], x, y += ArmorItemType, align);
				}
				else {
					y += ArmorItemType;
				}
				// These counters grow for every line after the first, whether it was drawn or not.
				WrappedX += ArmorItemType;
				TotalLinesDrawn++;
			}
		}
	}
	/// <summary>
	/// Removes the first entry whose Payload is the same reference as target.Payload; [A, B, C]
	/// with B matched gives a new [A, C].
	/// </summary>
	private MessageFormatter[] RemoveEntry2(MessageFormatter[] entries, MessageFormatter target) {
		int index = 0;
		for (int i = 0; i < entries.Length; i++) {
			if (ReferenceEquals(entries[i].Payload, target.Payload)) {
				index = i;
				break;
			}
			// Reached only when even the last entry fails to match; the caller then gets the same
			// array instance back.
			if (i == entries.Length - 1) {
				return entries;
			}
		}
		MessageFormatter[] array = new MessageFormatter[entries.Length - 1];
		for (int i = 0; i < array.Length; i++) {
			if (i < index) {
				array[i] = entries[i];
			}
			else {
				array[i] = entries[i + 1];
			}
		}
		return array;
	}
	public void ShowRootMenu() {
		ViewMode = 8;
		ChangeMode(0);
		RowCount = InventoryList.LengthOrZero();
		ResetScrollLimits();
	}
	public void DrawHeaderAndFooter(UiDrawer g, int x, int y, int size) {
		GameplayScreen.DrawBackgroundRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, -40, g);
		DrawFrameTiles(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, 56, size, g);
	}
	public void OnIdle() {
	}
	private void DrawEmptyOverlay(UiDrawer g) {
	}
	public void ShowFriendInfo() {
		ViewMode = ModeFriendInfo;
		ChangeMode(0);
		InitializePages();
	}
	public void ShowSubList(ObjectList members) {
		ViewMode = IconMarginLeft;
		ChangeMode(0);
		SetMemberList(members);
	}
	public void SetFriendList(ObjectList friendList) {
		this.FriendList = friendList;
		GameHelper.LogDebugMessage("set friend size= " + friendList.LengthOrZero().ToString());
		ViewMode = 9;
		ChangeMode(0);
		RowCount = friendList.LengthOrZero();
		ResetScrollLimits();
	}
	private void DrawPartyList(UiDrawer g) {
		g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		g.AccumulateOffsetScaled(0, -ScrollOffset);
		// The clip and scroll offset are already applied when the empty list returns here.
		if (ItemList.Quantity() == 0) {
			return;
		}
		// Row 0 is included by the loop start, so the row == 0 branch below draws its header.
		for (int row = 0; row < ItemList.Quantity(); row++) {
			int left = PanelX;
			int top = PanelY + row * RowHeight;
			int innerHeight = RowHeight - 1;
			int y = PanelY + row * RowHeight;
			int height = RowHeight - 0;
			TextStyle style = TextStyle.PaletteStyle14;
			if (row == selectedIndex) {
				height = BaseItemHeight;
				style = TextStyle.PaletteStyle18;
				g.SetClipRect(7 + OffsetX, y, PanelWidth, innerHeight + ExpandOffset);
			}
			if (row > selectedIndex) {
				top += ExpandOffset;
				y += ExpandOffset;
			}
			g.SetTintOpaque((row != selectedIndex) ? (-11) : (-37));
			g.DrawFilledRect(6 + OffsetX, y, BarWidth, height, true);
			// Row text is drawn only when the reported count is above one; the bars are still
			// drawn.
			if (ItemList.ReportedCount() > 1) {
				if (row == 0) {
					g.DrawSpriteWithFlags(ArrowSprite, left + 5, top + 8, 1, false);
					TextStyle.PaletteStyle13.DrawStyledText(g, "currListLent= ", PanelX + BarWidth - 54, top + 2, 1, TextStyle.PaletteStyle14);
					g.DrawSpriteWithFlags(CursorSprite, PanelX + BarWidth - (-63), top + 6, 1, true);
				}
				MenuEntry entry = (MenuEntry)ItemList.PeekAt(row);
				style.DrawText(g, entry.Title, left + ((row != 0) ? 6 : 55), y + ((row != 0) ? 1 : 3), 0);
				// The selected row's chat line is hidden while IsAnimating is set.
				if (row != selectedIndex || !IsAnimating) {
					style.DrawText(g, ChatLines[row] + string.Empty, left + ((row != 0) ? 6 : (-125)), y + (-27), 1);
				}
			}
			if (row == selectedIndex) {
				DrawStatePanel(g, 4 + OffsetX, y + RowHeight - 0);
				// After the state panel is drawn, the offsets are rewound and the clip is reset,
				// then the panel clip and scroll offset are applied again for the following rows.
				g.AccumulateOffsetScaled(-g.GetScaledHalfOffsetX(), -g.ComputeScaledOffsetY());
				g.AccumulateOffsetScaled(-ClipInsetX, 1);
				g.AccumulateOffsetScaled(OffsetX, OffsetY);
				g.SetClipRect(-1000, -1000, 2000, 2000);
				g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
				g.AccumulateOffsetScaled(1, -ScrollOffset);
			}
		}
	}
	private void ShowRegionPicker() {
		if (selectedIndex != -1 && selectedIndex < RowCount) {
			// Without potential points it only shows a message and returns.
			if (Potential <= 0) {
				GameMain.ShowConfirmMessage("Top");
				return;
			}
			ActiveMenu = new ObjectList("rommList2");
			if (Potential > 0) {
				ActiveMenu.AppendItem(new MenuButton("Tìm khu vực", this, IconMarginLeft, null));
			}
			if (!GameMain.IsCompactLayout) {
				// HoverSlot starts at 1 in the full layout and at -1 in the compact layout.
				HoverSlot = 1;
			}
			else {
				HoverSlot = -1;
			}
			if (Potential > 1) {
				SetMessage(string.Empty, null);
			}
		}
	}
	public void ShowMainMenu() {
		MainMenuItems = new string[]
		{
			"Tìm khu vực",
			"Tin nhắn",
			"Thông tin",
			((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
			"Đổi khu vực",
			"Chat thế giới",
			"Cấu hình",
			((!GameplayScreen.IsFullscreenMode) ? "Bật" : "Tắt") + " tán gẫu",
			"Đổi tài khoản"
		};
		ViewMode = BadgeOffsetX;
		ChangeMode(0);
		// Five bag items give 7 + 5 = 12 rows; tab 1 uses the EmptyItems count and any other tab
		// uses the nine labels.
		if (TabIndex == 0) {
			ItemInfo2[] shopItems = Character.BagItems;
			// Tab 0 adds 7 fixed rows before the bag items.
			RowCount = 7 + shopItems.Length;
		}
		else if (TabIndex == 1) {
			RowCount = Character.EmptyItems.Length;
		}
		else {
			RowCount = MainMenuItems.Length;
		}
		ResetScrollLimits();
	}
	/// <summary>
	/// Builds a summary from the item's slot texts, skipping three payload codes and any empty
	/// text. The first slot uses one separator and later slots another. The owner's bonus value and
	/// description are then appended, and the result goes to SetMessage. Every slot's Payload must
	/// be non-null.
	/// </summary>
	public void ShowReceiveSummary(ItemInfo2 item) {
		string text = string.Empty;
		string summary = string.Empty;
		if (item.Slots != null) {
			for (int i = 0; i < item.Slots.Length; i++) {
				if (item.Slots[i].Payload.Code != -117 && item.Slots[i].Payload.Code != 38 && item.Slots[i].Payload.Code != -5) {
					text = item.Slots[i].FormatPipeOneOne();
					if (!text.Equals(string.Empty)) {
						summary = ((i != 0) ? (summary + ".000" + text) : (summary + "/eff/khoidoc.png" + text));
					}
				}
			}
		}
		summary = summary + "+" + item.Owner.BonusValue.ToString();
		summary += " nhan ve tong cong ";
		summary = summary + "h" + item.Owner.Description;
		SetMessage(summary, item);
	}
	/// <summary>
	/// The expanded height is the wrapped line count times ArmorItemType plus RowHeight, with 33
	/// added when ActiveMenu has buttons and CornerSize added for a badge. Three lines at 12 with
	/// RowHeight 40 and a non-empty menu give 109.
	/// </summary>
	public void SetMessage(string message, ItemInfo2 item) {
		this.ExpandedLabels = TextStyle.PaletteStyle10.WrapTextList(message, this.ContentWidth - CornerSize);
		if (ActiveMenu.LengthOrZero() > 0) {
			BaseItemHeight = this.ExpandedLabels.Length * ArmorItemType + 33 + RowHeight;
		}
		else {
			BaseItemHeight = this.ExpandedLabels.Length * ArmorItemType + RowHeight;
		}
		if (item != null) {
			if (item.BadgeValue > 0) {
				BaseItemHeight += CornerSize;
				HasBadge = true;
			}
			else {
				HasBadge = false;
			}
		}
		else {
			HasBadge = false;
		}
		BuildWrappedLines();
		ExpandOffset = 0;
		// ExpandOffset starts at 0, and AnimOffsetX holds the extra height over a collapsed row:
		// 109 - 39 = 70.
		AnimOffsetX = BaseItemHeight - (RowHeight - 1);
	}
}
