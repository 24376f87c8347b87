/*
 * Draws the scrollable list panel of InventoryPanel in each of its modes, lays out the panel
 * rectangle, and moves focus left and right within the selected row. The draw methods share
 * PanelX/PanelY/PanelWidth/PanelHeight, RowHeight, ScrollOffset and selectedIndex. Each one clips
 * to the panel, shifts the drawer up by ScrollOffset, places row i at PanelY + i * RowHeight, and
 * pushes rows after the selection down by ExpandOffset so the selected row's details panel fits.
 * LayoutPanel sets the rectangle and offsets the draw methods read, so it must run before drawing.
 * The Open* methods set ViewMode before calling ChangeMode.
 */
using System;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Row 0 holds the tab buttons and row 1 a header bar. Rows 2 and up are content taken from
	/// EquippedSlots, the menu list or chat entries, depending on the mode, and each content index
	/// is row - 2.
	/// </summary>
	private void DrawPanel(UiDrawer drawer)
	{
		drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		// All coordinates below are in unscrolled panel space; this shift applies the inset and
		// the scroll.
		drawer.AccumulateOffsetScaled(-ClipInsetX, -ScrollOffset);
		drawer.SetTintOpaque(0);
		// Centers the tab strip. With PanelX 2, PanelWidth 200, 3 labels and ColumnWidth 40: 2 +
		// 100 - 60 = 42.
		int tabsX = PanelX + PanelWidth / 2 - ButtonLabels.Length * ColumnWidth / 2;
		// With only the tab and header rows there is no content, so the footer is centered in the
		// body. In page mode with exactly one backpack entry, the empty-list lines are stacked
		// around the center, ArmorItemType apart.
		if (RowCount == 2)
		{
			TextStyle.PaletteStyle12.DrawText(drawer, Footer, PanelX + PanelWidth / 2, PanelY + HitWidth + PanelHeight / 2 - TextStyle.PaletteStyle10.GetLineHeight() / 2, 2);
			if (IsPageMode && BackpackInventory.LengthOrZero() == 1)
			{
				for (int line = 0; line < Strings.EmptyListLines().Length; line++)
				{
					TextStyle.PaletteStyle5.DrawText(drawer, Strings.EmptyListLines()[line], PanelX + PanelWidth / 2, PanelY + HitWidth + PanelHeight / 2 - Strings.EmptyListLines().Length * ArmorItemType / 2 + line * ArmorItemType, TextStyle.StyleSlotTwo);
				}
			}
		}
		for (int row = 0; row < RowCount; row++)
		{
			int cellX = PanelX;
			int cellY = PanelY + row * RowHeight;
			int iconWidth = HitWidth;
			int iconHeight = RowHeight - 1;
			int textX = PanelX + iconWidth;
			int rowY = PanelY + row * RowHeight;
			int textWidth = PanelWidth - iconWidth;
			int barHeight = RowHeight - 1;
			// Culls rows whose scrolled top lies below the panel bottom or more than a row above
			// its top; rowY does not yet include ExpandOffset here.
			if (rowY - ScrollOffset > PanelY + PanelHeight || rowY - ScrollOffset < PanelY - RowHeight)
			{
				continue;
			}
			if (row == 0)
			{
				for (int column = 0; column < ButtonLabels.Length; column++)
				{
					// A tab counts as focused only while row 0 is selected and its column equals
					// FocusRowDelta.
					bool focused = column == FocusRowDelta && row == selectedIndex;
					drawer.SetTintOpaque(focused ? 24725 : 11657202);
					drawer.DrawFilledRect(tabsX + column * ColumnWidth, rowY, ColumnWidth - 1, BadgeOffsetX, true);
					TextStyle labelStyle = focused ? TextStyle.PaletteStyle18 : TextStyle.PaletteStyle14;
					for (int line = 0; line < ButtonLabels[column].Length; line++)
					{
						// A label may span several lines, stacked IconOffsetY apart from PanelY.
						labelStyle.DrawText(drawer, ButtonLabels[column][line], tabsX + column * ColumnWidth + ColumnWidth / 2, PanelY + line * IconOffsetY, TextStyle.StyleSlotTwo);
					}
				}
				continue;
			}
			if (row == 1)
			{
				drawer.SetTintOpaque(row != selectedIndex ? 11657202 : 24725);
				drawer.DrawFilledRect(PanelX, rowY, PanelWidth, barHeight, true);
				TextStyle headerStyle = row != selectedIndex ? TextStyle.PaletteStyle5 : TextStyle.PaletteStyle3;
				if (ActiveLabel != null)
				{
					headerStyle.DrawText(drawer, ActiveLabel, PanelX + 5, rowY + 6, TextStyle.StyleSlotZero);
				}
				if (IsMenuMode)
				{
					headerStyle.DrawText(drawer, Strings.MenuHint(), PanelX + PanelWidth - 5, rowY + 6, TextStyle.StyleSlotOne);
				}
				continue;
			}
			TextStyle textStyle = TextStyle.PaletteStyle14;
			// The selected row gets the taller BaseItemHeight bar and a clip rect that covers its
			// expanded height.
			if (row == selectedIndex)
			{
				barHeight = BaseItemHeight;
				textStyle = TextStyle.PaletteStyle13;
				drawer.SetClipRect(2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset);
			}
			// Rows after the selection move down by ExpandOffset to make room for the details
			// panel.
			if (row > selectedIndex)
			{
				cellY += ExpandOffset;
				rowY += ExpandOffset;
			}
			drawer.SetTintOpaque(row != selectedIndex ? 11657202 : 24725);
			drawer.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
			if (HasSlots)
			{
				if (EquippedSlots != null)
				{
					// This continue also skips the selected-row details and state restore further
					// down for this row.
					if (EquippedSlots.Length == 0)
					{
						continue;
					}
					ActorRecord actor = EquippedSlots[row - 2];
					if (actor != null)
					{
						// A non-negative Attack is drawn as a sprite icon. A negative one indexes
						// RowColors by its negation and draws a colored swatch over a one-pixel
						// border, which is white when that color is 0 and black otherwise.
						if (actor.Attack >= 0)
						{
							SpriteCache.DrawTileDefault(drawer, actor.Attack, cellX + iconWidth / 2, cellY + iconHeight / 2, 0, 3, true);
						}
						else
						{
							drawer.SetTintOpaque(0);
							if (LevelSelectScreen.RowColors[-actor.Attack] == 0)
							{
								drawer.SetTintOpaque(16777215);
							}
							drawer.DrawFilledRect(cellX + iconWidth / 2 - 7 - 1, rowY - 1 + 8, BadgeWidth, 8, true);
							drawer.SetTintOpaque(LevelSelectScreen.RowColors[-actor.Attack]);
							drawer.DrawFilledRect(cellX + iconWidth / 2 - 7, rowY + 8, ArmorItemType, 6, true);
						}
						textStyle.DrawText(drawer, actor.Title, textX + 5, rowY, 0);
						textStyle.DrawText(drawer, actor.Subtitle, textX + 5, rowY + IconOffsetY, 0);
						// Right-aligned as "Hp/Morale".
						textStyle.DrawText(drawer, actor.Hp.ToString() + "/" + actor.Morale.ToString(), textX + textWidth - 5, rowY, TextStyle.StyleSlotOne);
					}
				}
			}
			else if (IsMenuMode)
			{
				// Reads from ActiveSubList when one is set, otherwise from BackpackInventory.
				TextLookup entry = (TextLookup)(ActiveSubList == null ? BackpackInventory.ReadAt(row - 2) : ActiveSubList.ReadAt(row - 2));
				// Two sprite layers are drawn at the same origin: group 59 first, then the group
				// chosen by entry.Width, both using frame FrameTable[0][0][0].
				SlotGroup group = GameMain.SpriteGroups[59];
				var slot = group.Slots[Character.FrameTable[0][0][0]];
				SpriteCache.DrawTileDefault(drawer, slot.SpriteId, cellX + slot.OffsetX, cellY + 3 + slot.OffsetY, 0, 0, true);
				group = GameMain.SpriteGroups[(int)entry.Width];
				slot = group.Slots[Character.FrameTable[0][0][0]];
				SpriteCache.DrawTileDefault(drawer, slot.SpriteId, cellX + slot.OffsetX, cellY + 3 + slot.OffsetY, 0, 0, true);
				TextStyle titleStyle = TextStyle.PaletteStyle5;
				// Categories 0, 1 and 2 get their own title style, and all three switch to
				// PaletteStyle3 when the row is selected; any other category keeps PaletteStyle5.
				if (entry.Category == 0)
				{
					titleStyle = row == selectedIndex ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle1;
				}
				else if (entry.Category == 1)
				{
					titleStyle = row == selectedIndex ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle7;
				}
				else if (entry.Category == 2)
				{
					titleStyle = row == selectedIndex ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle6;
				}
				titleStyle.DrawText(drawer, entry.Title, textX + 5, rowY, 0);
				textStyle.DrawText(drawer, Strings.NameLabel() + ": " + entry.Name, textX + 5, rowY + IconOffsetY, 0);
				textStyle.DrawText(drawer, GameHelper.FormatAbbreviatedCount(entry.Power), textX + textWidth - 3, rowY, 1);
			}
			else if (IsPageMode && ChatEntry.AllEntries.LengthOrZero() != 0)
			{
				ChatEntry chat = (ChatEntry)ChatEntry.AllEntries.ReadAt(row - 2);
				chat.Draw(drawer, cellX, cellY, row == selectedIndex);
				if (chat.Actions != null)
				{
					// Buttons are 40 wide and right-aligned with a 2-pixel margin. For example, 3
					// actions with PanelX 2 and PanelWidth 200 start at 2 + 200 - 2 - 120 = 80.
					int buttonsX = PanelX + PanelWidth - 2 - chat.Actions.Length * 40;
					for (int button = 0; button < chat.Actions.Length; button++)
					{
						Texture2 buttonImage = (row == selectedIndex && button == FocusRowDelta) ? GameplayScreen.ButtonFocusImage : GameplayScreen.ButtonNormalImage;
						drawer.DrawSpriteWithFlags(buttonImage, buttonsX + button * 40 + ChatPadding, rowY + barHeight / 2, 3, true);
						TextStyle.PaletteStyle14.DrawText(drawer, chat.Actions[button], buttonsX + button * 40 + ChatPadding, rowY + 6, TextStyle.StyleSlotTwo);
					}
				}
			}
			// After the details panel, the drawing state is rebuilt for the rows that follow. The
			// accumulated offset is wound back using the drawer's reported offsets, the inset and
			// layout offsets are reapplied, and the clip and scroll shift are set again as at the
			// top of the method.
			if (row == selectedIndex)
			{
				DrawStatePanel(drawer, 2 + OffsetX, rowY + RowHeight - 1);
				drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.AccumulateOffsetScaled(-ClipInsetX, 0);
				drawer.AccumulateOffsetScaled(OffsetX, OffsetY);
				drawer.SetClipRect(-1000, -1000, 2000, 2000);
				drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
				drawer.AccumulateOffsetScaled(0, -ScrollOffset);
			}
		}
		// Scroll indicators are drawn last, after every row.
		DrawScrollIndicators(drawer);
	}

	/// <summary>
	/// ViewMode is assigned first, so it is already in place when ChangeMode and
	/// InitializeTopTabRows run.
	/// </summary>
	public void OpenEquipment()
	{
		ViewMode = 18;
		ChangeMode(0);
		InitializeTopTabRows();
	}

	/// <summary>
	/// Mode 0 anchors a full-width panel at the left. Mode 1 anchors the panel to the right screen
	/// edge. Any other layoutMode leaves the fields unchanged, and ViewMode 4 overrides the height
	/// afterwards.
	/// </summary>
	private void LayoutPanel()
	{
		if (layoutMode == 0)
		{
			PanelX = 2;
			PanelY = 74;
			PanelWidth = Width - 3;
			PanelHeight = Height - BottomMargin;
			ClipInsetX = PanelWidth;
			IndentLimit = 1;
			OffsetX = 1;
		}
		else if (layoutMode == 1)
		{
			PanelWidth = Width - 6;
			// With ScreenWidth 320 and Width 150: PanelWidth 144, PanelX 176, OffsetX 168,
			// ClipInsetX -470 and IndentLimit 170.
			PanelX = GameMain.ScreenWidth - PanelWidth;
			PanelY = 103;
			PanelHeight = Height - 111;
			OffsetX = PanelX - 8;
			ClipInsetX = -(GameMain.ScreenWidth + Width);
			IndentLimit = GameMain.ScreenWidth - Width;
		}
		if (ViewMode == 4)
		{
			PanelHeight = Height - -115;
		}
	}

	public void OnClose()
	{
	}

	/// <summary>
	/// Shop and sell modes share ViewMode 5 and differ only in the ChangeMode argument (0 here, 1
	/// in OpenSellMode).
	/// </summary>
	public void OpenShopMode()
	{
		ViewMode = 5;
		ChangeMode(0);
		UpdateItemCount();
	}

	private void ShowTabs()
	{
		// Scroll limits are reset after RowCount changes so they match the new row count.
		RowCount = 4;
		ResetScrollLimits();
	}

	public void OpenSellMode()
	{
		ViewMode = 5;
		ChangeMode(1);
		UpdateItemCount();
	}

	/// <summary>
	/// Draws only the rows inside the scroll window. With ScrollOffset 50, RowHeight 20 and
	/// PanelHeight 100, first is 2 and last is 8, with last clamped to the list length.
	/// </summary>
	private void DrawItemList3(UiDrawer drawer)
	{
		int first = ScrollOffset / RowHeight;
		int last = (ScrollOffset + PanelHeight) / RowHeight + 1;
		if (first < 0)
		{
			first = 0;
		}
		if (last > InventoryList.LengthOrZero())
		{
			last = InventoryList.LengthOrZero();
		}
		drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		drawer.AccumulateOffsetScaled(0, -ScrollOffset);
		for (int i = first; i < last; i++)
		{
			RatioStateEvaluator entry = (RatioStateEvaluator)InventoryList.ReadAt(i);
			int iconX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int iconWidth = 32;
			int iconHeight = RowHeight - 1;
			int textX = PanelX + iconWidth;
			int rowY = PanelY + i * RowHeight;
			int width = PanelWidth;
			int barHeight = RowHeight - 1;
			TextStyle textStyle = TextStyle.PaletteStyle14;
			if (i == selectedIndex)
			{
				barHeight = BaseItemHeight;
				textStyle = TextStyle.PaletteStyle18;
				drawer.SetClipRect(2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset);
			}
			if (i > selectedIndex)
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			// Entries with Alpha -1 keep the unselected tint even when selected. Except at index
			// 0, they show only their name.
			drawer.SetTintOpaque((i != selectedIndex || entry.Alpha == -1) ? 11657202 : 24725);
			drawer.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
			if (entry.Alpha == -1 && i != 0)
			{
				TextStyle.PaletteStyle2.DrawText(drawer, entry.Name, PanelX + 5, rowY + 5, 0);
			}
			else
			{
				try
				{
					// The frame count is the sprite's mask height divided by BadgeWidth, minus
					// Gamma; the source strip starts at BadgeWidth * (frame - 1). Any exception
					// falls back to the strip at y 0.
					int frame = UiDrawer.GetSafeMaskHeight(FrameSprite) / BadgeWidth - entry.Gamma;
					drawer.DrawSpriteScaledRotated(FrameSprite, 0, BadgeWidth * (frame - 1), ArmorItemType, BadgeWidth, 0, iconX + CornerSize, iconY + IconOffsetY, 3, true);
				}
				catch (Exception)
				{
					drawer.DrawSpriteScaledRotated(FrameSprite, 0, 0, ArmorItemType, BadgeWidth, 0, iconX + CornerSize, iconY + IconOffsetY, 3, true);
				}
				TextStyle.PaletteStyle16.DrawText(drawer, entry.Tag, iconX + EmptyItemKind, rowY + 5, 0);
				textStyle.DrawText(drawer, entry.Name, textX + 8, rowY + 5, 0);
				if (entry.Alpha != -1)
				{
					// The level is shown right-aligned, and only for entries whose Alpha is not
					// -1.
					TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, entry.Level.ToString() + string.Empty, PanelX + width - 5, rowY + 5, 1, TextStyle.PaletteStyle14);
				}
			}
			if (i == selectedIndex)
			{
				DrawStatePanel(drawer, 2 + OffsetX, rowY + RowHeight - 1);
				drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.AccumulateOffsetScaled(-ClipInsetX, 0);
				drawer.AccumulateOffsetScaled(OffsetX, OffsetY);
				drawer.SetClipRect(-1000, -1000, 2000, 2000);
				drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
				drawer.AccumulateOffsetScaled(0, -ScrollOffset);
			}
		}
	}

	private void HandleScrollInput()
	{
		// With no selection, focus is cleared and no key is read.
		if (selectedIndex == -1)
		{
			FocusRowDelta = -1;
			return;
		}
		if (VisibleIndices == null)
		{
			return;
		}
		int leftKey = 4;
		int rightKey = 6;
		if (GameMain.KeyPressed[leftKey])
		{
			// The entry is captured before the decrement so its Actions can bound the wrap below.
			CurrentEntry = GetListEntryAt();
			FocusRowDelta--;
			// Left wraps to the last tab on row 0, or to the last action button on a page-mode
			// content row. Rows without actions can go below zero.
			if (selectedIndex == 0 && FocusRowDelta < 0)
			{
				FocusRowDelta = VisibleIndices.Length - 1;
			}
			if (selectedIndex > 1 && IsPageMode && CurrentEntry.Actions != null && FocusRowDelta < 0)
			{
				FocusRowDelta = CurrentEntry.Actions.Length - 1;
			}
			// Clearing the right key means a frame with both keys pressed moves left only.
			GameMain.KeyPressed[rightKey] = false;
		}
		else if (GameMain.KeyPressed[rightKey])
		{
			FocusRowDelta++;
			// Right wraps back to 0 only on the tab row and is unbounded elsewhere.
			if (selectedIndex == 0 && FocusRowDelta > VisibleIndices.Length - 1)
			{
				FocusRowDelta = 0;
			}
		}
	}

	/// <summary>
	/// Draws a strip width wide from tiles IconMarginLeft wide, cut off at visibleWidth like a fill
	/// bar. If IconMarginLeft were 10, with width 100 and visibleWidth 45: middle tiles at 10, 20
	/// and 30 are full, the tile at 40 is 5 wide, the left tile fills 0–10, and the right tile at
	/// 90 is skipped.
	/// </summary>
	public void DrawFrameTiles(Texture2 leftTile, Texture2 middleTile, Texture2 rightTile, float x, float y, int width, int visibleWidth, UiDrawer drawer)
	{
		int offset = 0;
		for (int i = IconMarginLeft; i <= width - 30; i += IconMarginLeft)
		{
			offset += IconMarginLeft;
			if (offset < visibleWidth)
			{
				int tileWidth = visibleWidth - offset <= IconMarginLeft ? (visibleWidth - offset) : IconMarginLeft;
				drawer.DrawSpriteScaledRotated(middleTile, 0, 0, tileWidth, 7, 0, x + (float)offset, y, 0, true);
			}
		}
		// When width is not a multiple of the tile width, one extra middle tile of remainder width
		// is placed before the right cap; for QuestBackdrop it is drawn 8 high instead of 7.
		int remainder = width % IconMarginLeft;
		if (remainder > 0)
		{
			if (ReferenceEquals(middleTile, GameplayScreen.QuestBackdrop))
			{
				offset = width - IconMarginLeft - remainder;
				if (offset < visibleWidth)
				{
					int tileWidth = visibleWidth - offset <= remainder ? (visibleWidth - offset) : remainder;
					drawer.DrawSpriteScaledRotated(middleTile, 0, 0, tileWidth, 8, 0, x + (float)offset, y, 0, true);
				}
			}
			else
			{
				offset = width - IconMarginLeft - remainder;
				if (offset < visibleWidth)
				{
					int tileWidth = visibleWidth - offset <= remainder ? (visibleWidth - offset) : remainder;
					drawer.DrawSpriteScaledRotated(middleTile, 0, 0, tileWidth, 7, 0, x + (float)offset, y, 0, true);
				}
			}
		}
		// The caps are drawn after the middle tiles, so they overlap any middle tile they meet.
		offset = 0;
		if (offset < visibleWidth)
		{
			int tileWidth = visibleWidth - offset <= IconMarginLeft ? (visibleWidth - offset) : IconMarginLeft;
			drawer.DrawSpriteScaledRotated(leftTile, 0, 0, tileWidth, 7, 0, x + (float)offset, y, 0, true);
		}
		offset = width - IconMarginLeft;
		if (offset < visibleWidth)
		{
			int tileWidth = visibleWidth - offset <= IconMarginLeft ? (visibleWidth - offset) : IconMarginLeft;
			drawer.DrawSpriteScaledRotated(rightTile, 0, 0, tileWidth, 7, 0, x + (float)offset, y, 0, true);
		}
	}

	public void DrawFrame(UiDrawer drawer, int x, int y, int fillWidth)
	{
		// A 100-wide bordered row is drawn first, then the fill tiles are drawn over it up to
		// fillWidth.
		GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, 100, drawer);
		DrawFrameTiles(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, 100, fillWidth, drawer);
	}

	public ActorRecord GetSelectedSlot()
	{
		// Returns null when the selection is negative or past the end of BackpackSlots.
		if (selectedIndex < 0)
		{
			return null;
		}
		if (selectedIndex > BackpackSlots.Length - 1)
		{
			return null;
		}
		return BackpackSlots[selectedIndex];
	}

	public void ShowQuestTooltip(ItemDetails details)
	{
		// Builds the message line by line: the title, then Priority after a fixed label, then a
		// "--" line, then Category after another label.
		string str = string.Empty;
		str = str + "|0|1|" + details.Title;
		str = str + "\n|0|1|Thời gian: " + details.Priority.ToString() + " giờ";
		str += "\n--";
		str = str + "\n|3|Cấp độ yêu cầu: " + details.Category.ToString();
		SetMessage(str, null);
	}

	/// <summary>
	/// Draws one row per BackupSlots entry with no culling. A null slot gets only its bar, and the
	/// selected row shows DrawShopDetails rather than DrawStatePanel.
	/// </summary>
	private void DrawPartySlots(UiDrawer drawer)
	{
		drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		drawer.AccumulateOffsetScaled(0, -ScrollOffset);
		drawer.SetTintOpaque(0);
		for (int i = 0; i < Character.BackupSlots.Length; i++)
		{
			int iconX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int iconWidth = 32;
			int iconHeight = RowHeight - 1;
			int textX = PanelX + iconWidth;
			int rowY = PanelY + i * RowHeight;
			int barHeight = RowHeight - 1;
			TextStyle textStyle = TextStyle.PaletteStyle14;
			if (i == selectedIndex)
			{
				barHeight = BaseItemHeight;
				textStyle = TextStyle.PaletteStyle3;
				drawer.SetClipRect(2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset);
			}
			if (i > selectedIndex)
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			drawer.SetTintOpaque((i != selectedIndex) ? 11657202 : 24725);
			drawer.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
			if (Character.BackupSlots[i] != null)
			{
				SpriteCache.DrawTileDefault(drawer, Character.BackupSlots[i].Owner.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3, true);
				// Owners of kind 5 have their name shifted right by 7 pixels.
				int kindShift = (Character.BackupSlots[i].Owner.Kind == 5) ? 7 : 0;
				// The " +n" suffix appears only when UpgradeLevel is above 0.
				textStyle.DrawText(drawer, Character.BackupSlots[i].Owner.Name + ((Character.BackupSlots[i].UpgradeLevel <= 0) ? string.Empty : (" +" + Character.BackupSlots[i].UpgradeLevel.ToString())), textX + 5 + kindShift, rowY + 5, 0);
				// The quantity badge appears only for stacks larger than one.
				if (Character.BackupSlots[i].Quantity > 1)
				{
					TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, Character.BackupSlots[i].Quantity.ToString() + string.Empty, iconX + EmptyItemKind, iconY + CornerSize, 0, TextStyle.PaletteStyle14);
				}
			}
			if (i == selectedIndex)
			{
				DrawShopDetails(drawer, rowY, Character.BackupSlots[i]);
			}
		}
	}

	private void BuildWrappedLines()
	{
		// DetailLines is indexed the same as ActiveMenu, and each button's text is wrapped at
		// width 36.
		DetailLines = new string[ActiveMenu.LengthOrZero()][];
		for (int i = 0; i < ActiveMenu.LengthOrZero(); i++)
		{
			MenuButton button = (MenuButton)ActiveMenu.ReadAt(i);
			DetailLines[i] = TextStyle.PaletteStyle10.WrapTextList(button.Text, 36);
		}
	}
}
