/*
 * Draws the inventory panel's scrolling row lists, bordered frames and button strip, and sets the
 * view state those draws read. DrawBoard and DrawItemList both clip to the panel rectangle and
 * shift the drawer up by ScrollOffset. They draw only rows near the visible band, and after the
 * selected row's DrawStatePanel they rebuild the offset and clip before the next row. Entry
 * methods such as OpenLevel, SetChapter, OpenBossList and ResetState set ViewMode and call
 * ChangeMode(0). RowCount and selectedIndex set here decide which rows the draw loops visit and
 * highlight.
 */
using System;
using UnityEngine;
public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Draws one row per entry of IconIndices. SlotStates, BasePrices and BonusValues are read with
	/// the same index, so each must be at least as long as IconIndices.
	/// </summary>
	private void DrawBoard(UiDrawer g)
	{
		g.SetTintOpaque(181);
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		// Moves content up by ScrollOffset so that row i, laid out at PanelY + i * RowHeight,
		// scrolls inside the clip.
		g.AccumulateOffsetScaled(1, -this.ScrollOffset);
		for (int i = 0; i < InventoryPanel.IconIndices.Length; i++)
		{
			int x = this.PanelX - 83;
			int num = this.PanelY + i * this.RowHeight;
			int y = this.PanelWidth - 122;
			int height = this.RowHeight - 1;
			int x2 = this.PanelX;
			int num2 = this.PanelY + i * this.RowHeight;
			int width = 6;
			int height2 = this.RowHeight - 1;
			// Skips rows outside the band from one row above the panel to its bottom. With PanelY
			// 100, PanelHeight 200, RowHeight 30 and ScrollOffset 60, row 2 sits at 160 - 60 = 100
			// and is drawn, while row 10 sits at 400 - 60 = 340 and is skipped.
			if (num - this.ScrollOffset <= this.PanelY + this.PanelHeight && num - this.ScrollOffset >= this.PanelY - this.RowHeight)
			{
				g.SetTintOpaque((i != this.selectedIndex) ? 193 : -101);
				g.DrawFilledRect(x, num, y, height, true);
				// The narrow left strip's tint comes through two lookups: the row's IconIndices
				// entry selects an element of IconIds.
				g.SetTintOpaque(this.IconIds[InventoryPanel.IconIndices[i]]);
				g.DrawFilledRect(x2, num2, width, height2, true);
				// A SlotStates value of -1 leaves the row with only its two rectangles and no
				// text.
				if (InventoryPanel.SlotStates[i] != -1)
				{
					// Icon index 0 uses thick text at the row top; other icons use plain text two
					// pixels lower.
					if (InventoryPanel.IconIndices[i] != 0)
					{
						TextStyle.PaletteStyle13.DrawText(g, InventoryPanel.SlotStates[i].ToString() + string.Empty, x2 + width / 2, num + 2, TextStyle.StyleSlotTwo);
					}
					else
					{
						TextStyle.PaletteStyle14.DrawThickText(g, InventoryPanel.SlotStates[i].ToString() + string.Empty, x2 + width / 2, num + 0, TextStyle.StyleSlotTwo);
					}
					TextStyle.PaletteStyle12.DrawThickText(g, InventoryPanel.BasePrices[i].ToString() + " +" + InventoryPanel.BonusValues[i].ToString(), x + 7, num + 0, 1);
				}
				if (i == this.selectedIndex)
				{
					// DrawStatePanel leaves the drawer shifted. The following calls remove the
					// offsets the drawer reports and the clip inset, restore OffsetX/OffsetY,
					// re-clip to the panel and reapply the scroll so later rows use the same
					// coordinates as earlier ones.
					this.DrawStatePanel(g, 0 + this.OffsetX, num + this.RowHeight - 0);
					g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
					g.AccumulateOffsetScaled(-this.ClipInsetX, 0);
					g.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
					g.SetClipRect(-83, 35, -182, -88);
					g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
					g.AccumulateOffsetScaled(0, -this.ScrollOffset);
				}
			}
		}
	}

	/// <summary>
	/// Draws a bordered box in one of two styles. Without a sprite it lays black rectangles under
	/// colored ones and stamps four 7x6 corner cells from BorderSprite. With a sprite it builds the
	/// border from CornerSize cells of a frame texture and fills the interior.
	/// </summary>
	public static void DrawFramedPanel(UiDrawer g, int x, int y, int width, int height, int color, bool useSprite)
	{
		if (!useSprite)
		{
			g.SetTintOpaque(0);
			g.DrawFilledRect(x + 6, y, width - InventoryPanel.BadgeWidth + 1, height, false);
			g.DrawFilledRect(x, y + 6, width, height - InventoryPanel.ArmorItemType + 1, false);
			g.SetTintOpaque(color);
			g.DrawFilledRect(x + 6, y + 1, width - InventoryPanel.ArmorItemType, height - 2, false);
			g.DrawFilledRect(x + 1, y + 6, width - 2, height - InventoryPanel.ArmorItemType, false);
			g.DrawSpriteScaledRotated(InventoryPanel.BorderSprite, 0, 0, 7, 6, 0, x, y, 0, false);
			g.DrawSpriteScaledRotated(InventoryPanel.BorderSprite, 0, 0, 7, 6, 2, x + width - 7, y, 0, false);
			g.DrawSpriteScaledRotated(InventoryPanel.BorderSprite, 0, 0, 7, 6, 6, x, y + height, 0, false);
			g.DrawSpriteScaledRotated(InventoryPanel.BorderSprite, 0, 0, 7, 6, 3, x + width - 7, y + height - 6, 0, false);
			return;
		}
		// A color of 1 picks the selected frame texture and, further down, the matching interior
		// tint.
		Texture2 frame = (color != 1) ? InventoryPanel.NormalFrameSprite : InventoryPanel.SelectedFrameSprite;
		g.DrawSpriteScaledRotated(frame, 0, 0, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x, y, 0, false);
		g.DrawSpriteScaledRotated(frame, 0, InventoryPanel.ChatPadding, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x + width - InventoryPanel.CornerSize, y, 0, false);
		g.DrawSpriteScaledRotated(frame, 0, 50, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x, y + height - InventoryPanel.CornerSize, 0, false);
		g.DrawSpriteScaledRotated(frame, 0, 70, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x + width - InventoryPanel.CornerSize, y + height - InventoryPanel.CornerSize, 0, false);
		// Edge tile counts are the span (width minus ChatPadding) divided by CornerSize, rounded
		// up, so a partial remainder still gets a full tile. For example, with CornerSize 10 and
		// ChatPadding 20, width 100 gives 8 tiles and width 105 gives 9.
		int num = (width - InventoryPanel.ChatPadding) % InventoryPanel.CornerSize != 0 ? ((width - InventoryPanel.ChatPadding) / InventoryPanel.CornerSize + 1) : ((width - InventoryPanel.ChatPadding) / InventoryPanel.CornerSize);
		int num2 = (height - InventoryPanel.ChatPadding) % InventoryPanel.CornerSize != 0 ? ((height - InventoryPanel.ChatPadding) / InventoryPanel.CornerSize + 1) : ((height - InventoryPanel.ChatPadding) / InventoryPanel.CornerSize);
		for (int i = 0; i < num; i++)
		{
			// Top edge tiles start one cell in from the left corner. The loops below use source
			// rows 30, 60 and 40 for the left, bottom and right edges.
			g.DrawSpriteScaledRotated(frame, 0, InventoryPanel.CornerSize, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x + InventoryPanel.CornerSize + i * InventoryPanel.CornerSize, y, 0, false);
		}
		for (int j = 0; j < num2; j++)
		{
			g.DrawSpriteScaledRotated(frame, 0, 30, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x, y + InventoryPanel.CornerSize + j * InventoryPanel.CornerSize, 0, false);
		}
		for (int k = 0; k < num; k++)
		{
			g.DrawSpriteScaledRotated(frame, 0, 60, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x + InventoryPanel.CornerSize + k * InventoryPanel.CornerSize, y + height - InventoryPanel.CornerSize, 0, false);
		}
		for (int l = 0; l < num2; l++)
		{
			g.DrawSpriteScaledRotated(frame, 0, 40, InventoryPanel.CornerSize, InventoryPanel.CornerSize, 0, x + width - InventoryPanel.CornerSize, y + InventoryPanel.CornerSize + l * InventoryPanel.CornerSize, 0, false);
		}
		g.SetTintOpaque((color != 1) ? 15512379 : 15366185);
		// The interior starts inside the corner cell and spans the size minus ChatPadding on each
		// axis.
		g.DrawFilledRect(x + InventoryPanel.CornerSize, y + InventoryPanel.CornerSize, width - InventoryPanel.ChatPadding, height - InventoryPanel.ChatPadding, false);
	}

	/// <summary>
	/// Builds a two-button menu only while a row is selected; otherwise ActiveMenu is left as it
	/// was. Both buttons receive this panel along with their command numbers -50 and -67.
	/// </summary>
	private void BuildContextMenu()
	{
		if (this.selectedIndex != -1)
		{
			this.ActiveMenu = new ObjectList("menu");
			this.ActiveMenu.AppendItem(new MenuButton("Image map size= ", this, -50, null));
			this.ActiveMenu.Append(new MenuButton(Strings.CloseLabel(), this, -67, null));
			// Clears the message area whenever the menu is rebuilt.
			this.SetMessage(string.Empty, null);
		}
	}

	/// <summary>
	/// Draws three nested rectangles, each one pixel smaller per side, giving two one-pixel borders
	/// around a fill. A width of 20 yields widths of 20, 18 and 16.
	/// </summary>
	private void DrawFrame(int x, int y, int width, int height, UiDrawer g)
	{
		g.SetTintOpaque(16498);
		g.DrawFilledRect(x, y, width, height, false);
		g.SetTintOpaque(29357);
		g.DrawFilledRect(x + 1, y + 1, width - 2, height - 2, false);
		g.SetTintOpaque(7852020);
		g.DrawFilledRect(x + 2, y + 2, width - 4, height - 4, false);
	}

	/// <summary>
	/// The early returns on a null or empty menu also keep the gap division from dividing by zero.
	/// </summary>
	private void DrawListItems(UiDrawer g, int x, int y)
	{
		if (this.ActiveMenu == null)
		{
			return;
		}
		int num = this.ActiveMenu.LengthOrZero();
		if (num == 0)
		{
			return;
		}
		// The gap is (Width + count) / count. With Width 300 and 3 buttons it is 303 / 3 = 101,
		// and the first button sits at x = 101.
		this.ItemGap = (this.Width - num * -1) / (num + 0);
		int num2 = this.ItemGap - 0;
		for (int i = 0; i < num; i++)
		{
			if (i == this.HighlightIndex)
			{
				g.DrawSpriteRotatedAlt(InventoryPanel.HighlightFrame, num2, this.ButtonBaseY, 0, true);
			}
			else
			{
				g.DrawSpriteInBox(InventoryPanel.ListItemSprite, num2, this.ButtonBaseY, 1, true);
			}
			// DetailLines needs an entry for every menu item. A single-line entry draws element 0
			// offset right, while longer entries draw from element 1 on and leave element 0
			// unused.
			if (this.DetailLines[i].Length == 1)
			{
				TextStyle.PaletteStyle10.DrawThickText(g, this.DetailLines[i][0], num2 + 31, this.ButtonBaseY + 8, 8);
			}
			else
			{
				for (int j = 1; j < this.DetailLines[i].Length; j++)
				{
					// Each further line moves up 94 pixels: j = 1 draws at ButtonBaseY - 87 and j
					// = 2 at ButtonBaseY - 181.
					TextStyle.PaletteStyle10.DrawText(g, this.DetailLines[i][j], num2 - 17, this.ButtonBaseY + j * -94 + 7, 8);
				}
			}
			// The next button is ItemGap - 78 further right. With a gap of 101 that is 23 pixels.
			num2 = num2 + this.ItemGap - 78;
		}
	}

	private void ClearHover()
	{
	}

	/// <summary>
	/// RowCount is 0 when Entries is null and Entries.Length otherwise.
	/// </summary>
	public void RefreshGemCount()
	{
		this.RowCount = 0;
		if (this.Entries != null)
		{
			this.RowCount = this.Entries.Length;
			GameHelper.ReservedHookL("Sửa tất cả 1 ngọc" + this.Entries.Length.ToString());
			this.selectedIndex = ((!GameMain.IsCompactLayout) ? 0 : -1);
		}
		// This assignment runs in both cases, so selectedIndex ends as 1 in the normal layout and
		// -1 in the compact layout.
		this.selectedIndex = ((!GameMain.IsCompactLayout) ? 1 : -1);
		// Runs after RowCount is updated, so it sees the new count.
		this.ResetScrollLimits();
	}

	/// <summary>
	/// Shows a centered empty-list message and returns when the active source has nothing to show;
	/// otherwise draws up to RowCount rows in one of two modes chosen by HasSelection2.
	/// </summary>
	private void DrawItemList(UiDrawer g)
	{
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		g.AccumulateOffsetScaled(-this.ClipInsetX, -this.ScrollOffset);
		g.SetTintOpaque(0);
		if ((this.BackpackSlots == null && !this.HasSelection2) || (this.BackpackSlots != null && this.BackpackSlots.Length == 0))
		{
			TextStyle.PaletteStyle12.DrawText(g, Strings.EmptyListText(), this.PanelX + this.PanelWidth / 2, this.PanelY + this.PanelHeight / 2 - TextStyle.PaletteStyle10.GetLineHeight() / 2, 2);
			return;
		}
		if (this.ActiveSubList == null && this.HasSelection2)
		{
			TextStyle.PaletteStyle12.DrawText(g, Strings.EmptyListText(), this.PanelX + this.PanelWidth / 2, this.PanelY + this.PanelHeight / 2 - TextStyle.PaletteStyle10.GetLineHeight() / 2, 2);
			return;
		}
		for (int i = 0; i < this.RowCount; i++)
		{
			int x = this.PanelX;
			int num = this.PanelY + i * this.RowHeight;
			int num2 = 24;
			int height = this.RowHeight - 1;
			int x2 = this.PanelX + num2;
			int num3 = this.PanelY + i * this.RowHeight;
			int width = this.PanelWidth - num2;
			int height2 = this.RowHeight - 1;
			// Uses the same visible-band test as DrawBoard, applied before the selected-row
			// expansion shift.
			if (num3 - this.ScrollOffset <= this.PanelY + this.PanelHeight && num3 - this.ScrollOffset >= this.PanelY - this.RowHeight)
			{
				TextStyle detailStyle = TextStyle.PaletteStyle14;
				TextStyle titleStyle = TextStyle.PaletteStyle5;
				// The selected row uses BaseItemHeight for its colored bar, brighter styles, and a
				// clip widened by ExpandOffset for its detail panel.
				if (i == this.selectedIndex)
				{
					height2 = this.BaseItemHeight;
					detailStyle = TextStyle.PaletteStyle13;
					titleStyle = TextStyle.PaletteStyle4;
					g.SetClipRect(2 + this.OffsetX, num3, this.PanelWidth, height + this.ExpandOffset);
				}
				// Rows after the selected one move down by ExpandOffset to leave room for the
				// expanded panel.
				if (i > this.selectedIndex)
				{
					num += this.ExpandOffset;
					num3 += this.ExpandOffset;
				}
				// Tint precedence: selected row, then the entry whose Id matches the current
				// character's Bubble (backpack mode only), then the first three rows, then all
				// other rows.
				int color = (i == this.selectedIndex) ? 24725 : ((Character.Current.Bubble != null && !this.HasSelection2 && this.BackpackSlots[i].Id == Character.Current.Bubble.Id) ? 5373951 : ((i < 3) ? 16759377 : 11657202));
				if (this.HasSelection2)
				{
					color = ((i != this.selectedIndex) ? 11657202 : 24725);
				}
				g.SetTintOpaque(color);
				g.DrawFilledRect(2 + this.OffsetX, num3, InventoryPanel.BarWidth, height2, true);
				if (!this.HasSelection2)
				{
					if (this.BackpackSlots != null)
					{
						if (this.BackpackSlots.Length == 0)
						{
							continue;
						}
						// A non-negative Attack is drawn as a tile id. A negative one is negated
						// to index RowColors, so -3 uses RowColors[3], and is drawn as a colored
						// swatch.
						if (this.BackpackSlots[i].Attack >= 0)
						{
							SpriteCache.DrawTileDefault(g, this.BackpackSlots[i].Attack, x + num2 / 2, num + height / 2, 0, 3, true);
						}
						else
						{
							g.SetTintOpaque(0);
							// The swatch outline is black unless the swatch color itself is 0, in
							// which case it becomes white so it stays visible.
							if (LevelSelectScreen.RowColors[-this.BackpackSlots[i].Attack] == 0)
							{
								g.SetTintOpaque(16777215);
							}
							// The 14x8 outline starts one pixel left and above the 12x6 fill,
							// leaving a one-pixel border on every side.
							g.DrawFilledRect(x + num2 / 2 - 7 - 1, num3 - 1 + 8, 14, 8, true);
							g.SetTintOpaque(LevelSelectScreen.RowColors[-this.BackpackSlots[i].Attack]);
							g.DrawFilledRect(x + num2 / 2 - 7, num3 + 8, 12, 6, true);
						}
						titleStyle.DrawText(g, this.BackpackSlots[i].Speed.ToString() + "." + this.BackpackSlots[i].Title, x2 + 5, num3, 0);
						detailStyle.DrawText(g, this.BackpackSlots[i].Notes + "...", x2 + 5, num3 + 11, 0);
						detailStyle.DrawText(g, Strings.ExperienceLabel() + string.Empty + this.BackpackSlots[i].Experience.ToString() + "+" + this.BackpackSlots[i].Rank.ToString() + "%", x2 + width - 5, num3 + 11, TextStyle.StyleSlotOne);
					}
				}
				else
				{
					// Reads from ActiveSubList when one is set and from BackpackInventory
					// otherwise. The element must be a TextLookup or the cast fails.
					TextLookup entry = (this.ActiveSubList == null) ? ((TextLookup)this.BackpackInventory.ReadAt(i)) : ((TextLookup)this.ActiveSubList.ReadAt(i));
					// Two sprites are layered: one from group 59, then one from the group named by
					// entry.Width. Both use the slot picked by FrameTable[0][0][0].
					SlotGroup group = GameMain.SpriteGroups[59];
					SpriteCache.DrawTileDefault(g, group.Slots[(int)Character.FrameTable[0][0][0]].SpriteId, x + group.Slots[(int)Character.FrameTable[0][0][0]].OffsetX, num + 3 + group.Slots[(int)Character.FrameTable[0][0][0]].OffsetY, 0, 0, true);
					group = GameMain.SpriteGroups[(int)entry.Width];
					SpriteCache.DrawTileDefault(g, group.Slots[(int)Character.FrameTable[0][0][0]].SpriteId, x + group.Slots[(int)Character.FrameTable[0][0][0]].OffsetX, num + 3 + group.Slots[(int)Character.FrameTable[0][0][0]].OffsetY, 0, 0, true);
					TextStyle nameStyle = TextStyle.PaletteStyle5;
					// Categories 0, 1 and 2 get their own colors and share PaletteStyle3 when
					// selected. Any other category keeps PaletteStyle5.
					if (entry.Category == 0)
					{
						nameStyle = ((i == this.selectedIndex) ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle1);
					}
					else if (entry.Category == 1)
					{
						nameStyle = ((i == this.selectedIndex) ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle7);
					}
					else if (entry.Category == 2)
					{
						nameStyle = ((i == this.selectedIndex) ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle6);
					}
					nameStyle.DrawText(g, entry.Title, x2 + 5, num3, 0);
					detailStyle.DrawText(g, entry.Name, x2 + 5, num3 + 11, 0);
					detailStyle.DrawText(g, entry.Power.ToString() + " " + Strings.PowerUnit(), x2 + width - 3, num3, 1);
				}
				if (i == this.selectedIndex)
				{
					// Same offset and clip restoration as in DrawBoard, so the remaining rows draw
					// in panel coordinates.
					this.DrawStatePanel(g, 2 + this.OffsetX, num3 + this.RowHeight - 1);
					g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
					g.AccumulateOffsetScaled(-this.ClipInsetX, 0);
					g.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
					g.SetClipRect(-1000, -1000, 2000, 2000);
					g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
					g.AccumulateOffsetScaled(0, -this.ScrollOffset);
				}
			}
		}
	}

	/// <summary>
	/// Adjusts each entry of current in place and returns a new array in which entries found only
	/// in previous are appended.
	/// </summary>
	private MessageFormatter[] MergeLanes(MessageFormatter[] current, MessageFormatter[] previous)
	{
		// For each current entry, Extra becomes its Position minus that of the previous entry with
		// the same Payload.Code, or its own Position when the last previous entry is reached
		// without a match. For example, positions 5 and 2 give 3; an unmatched entry at 5 gets 5.
		// Pairs with a null entry or payload are skipped, so an entry whose last comparison was
		// skipped keeps its old Extra.
		for (int i = 0; i < current.Length; i++)
		{
			for (int j = 0; j < previous.Length; j++)
			{
				if (current[i] != null && previous[j] != null && current[i].Payload != null && previous[j].Payload != null)
				{
					if (current[i].Payload.Code == previous[j].Payload.Code)
					{
						current[i].Extra = current[i].Position - previous[j].Position;
						break;
					}
					if (j == previous.Length - 1)
					{
						current[i].Extra = current[i].Position;
					}
				}
			}
		}
		// Appends go into a clone, so the loops below still compare against the original current
		// entries.
		MessageFormatter[] array = this.CloneItemInfos(current);
		for (int k = 0; k < previous.Length; k++)
		{
			for (int l = 0; l < current.Length; l++)
			{
				if (current[l] != null && previous[k] != null && current[l].Payload != null && previous[k].Payload != null)
				{
					if (previous[k].Payload.Code == current[l].Payload.Code)
					{
						break;
					}
					// Entries only in previous are added as ready entries with Extra set to minus
					// their Position, so Position 4 gives -4. An empty current array never enters
					// this inner loop, so nothing is appended in that case.
					if (l == current.Length - 1)
					{
						MessageFormatter added = new MessageFormatter();
						added.Payload = previous[k].Payload;
						added.Position = previous[k].Position;
						added.Extra = -1 * previous[k].Position;
						added.IsReady = true;
						array = this.AppendIngredient(array, added);
					}
				}
			}
		}
		current = null;
		current = this.CloneItemInfos(array);
		return current;
	}

	/// <summary>
	/// Does nothing without a selection. Otherwise it resets key state and, on tab 0 only, notifies
	/// -163 when Quantity exceeds 1, else -157 when Price is positive.
	/// </summary>
	private void ValidateSelection()
	{
		if (this.selectedIndex == -1)
		{
			return;
		}
		GameMain.SetAllKeysPressed();
		GameMain.ClearKeyDown();
		if (this.TabIndex != 0)
		{
			return;
		}
		if (Character.pieceImageGrid[this.TabIndex][this.selectedIndex].Quantity > 1)
		{
			this.Notify(-163, null);
			return;
		}
		if (Character.pieceImageGrid[this.TabIndex][this.selectedIndex].Price > 0)
		{
			this.Notify(-157, null);
		}
	}

	public void OnSpriteChanged(int id, Texture2 sprite)
	{
	}

	/// <summary>
	/// Builds a multi-line message: title, a category line, the name, a separator and the
	/// description, each behind a "|a|b|" prefix. Only category 2 changes the category line's
	/// prefix.
	/// </summary>
	public void ShowItemInfo(TextLookup info)
	{
		string text = "|0|1|" + info.Title;
		string str = "\n|1|1|";
		if (info.Category == 0)
		{
			str = "\n|1|1|";
		}
		if (info.Category == 1)
		{
			str = "\n|1|1|";
		}
		if (info.Category == 2)
		{
			str = "\n|0|1|";
		}
		text = text + str + TextLookup.ResolveText34(info.Category);
		text = text + "\n|3|1|" + info.Name;
		text += "\n--";
		string str2 = text;
		text = str2 + "\n|3|" + Strings.DescriptionLabel() + ": " + info.Description;
		this.SetMessage(text, null);
		// Keeps Width, Height and Offset for later use and clears the pending item and slot group.
		this.ItemValues = new int[]
		{
			info.Width,
			info.Height,
			info.Offset
		};
		this.PendingItem = null;
		this.ActiveSlotGroup = null;
	}

	/// <summary>
	/// Switches to view 19, then clears every BackupSlots entry and deselects every non-null bag
	/// item.
	/// </summary>
	public void ResetState()
	{
		this.ViewMode = 19;
		this.ChangeMode(0);
		this.ShowTabs();
		for (int i = 0; i < Character.BackupSlots.Length; i++)
		{
			Character.BackupSlots[i] = null;
		}
		for (int j = 0; j < Character.BagItems.Length; j++)
		{
			if (Character.BagItems[j] != null)
			{
				Character.BagItems[j].IsSelected = false;
			}
		}
	}

	private void DrawEmptyState(UiDrawer g)
	{
	}

	/// <summary>
	/// The element at index must be a RatioStateEvaluator, or the cast throws.
	/// </summary>
	public void RenameItem(int index, string name)
	{
		((RatioStateEvaluator)this.InventoryList.ReadAt(index)).Name = name;
	}

	/// <summary>
	/// Shows a single row for the given level. selectedIndex is set to 0 only after SendPlayerInfo
	/// runs.
	/// </summary>
	public void OpenLevel(Character level)
	{
		this.CurrentLevel = level;
		this.ViewMode = 28;
		this.ChangeMode(0);
		this.RowCount = 1;
		this.IsAnimating = true;
		this.SendPlayerInfo();
		this.selectedIndex = 0;
	}

	public void SetChapter(sbyte chapter)
	{
		this.ChapterIndex = chapter;
		this.ViewMode = 0;
		this.ChangeMode(0);
		this.InitializeTabRows();
	}

	/// <summary>
	/// Counts maps whose name starts with "Boss". MapKind 4 lists only that many rows and other
	/// kinds list the rest, so 10 maps with 3 bosses give 3 or 7 rows.
	/// </summary>
	public void OpenBossList()
	{
		this.ViewMode = 17;
		this.ChangeMode(0);
		int num = 0;
		for (int i = 0; i < BattleMap.mapData.LengthOrZero(); i++)
		{
			if (((MapData)BattleMap.mapData.ReadAt(i)).MapName.StartsWith("Boss"))
			{
				num++;
			}
		}
		if (RoomScreen.MapKind != 4)
		{
			this.RowCount = BattleMap.mapData.LengthOrZero() - num;
		}
		else
		{
			this.RowCount = num;
		}
		this.ResetScrollLimits();
	}

	public void DrawOverlay(UiDrawer g)
	{
	}

	/// <summary>
	/// Returns 0 for every item, including null.
	/// </summary>
	public int GetGemCost(ItemInfo2 item)
	{
		return 0;
	}
}
