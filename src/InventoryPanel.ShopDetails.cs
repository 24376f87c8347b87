/*
 * Lays out and draws the panel's list views (character rows, map rows and main-menu rows) and
 * builds the shop item text shown through SetMessage. The Set and Refresh methods fill RowCount,
 * ViewMode and selectedIndex and then call ResetScrollLimits. The draw methods read those fields
 * together with ScrollOffset and ExpandOffset, and push every row after the selected one down to
 * make room for its expanded area. MergeItemDeltas matches two slot arrays by Payload.Code and
 * records each slot's change in Extra. SendShopReply turns those slots into color-tagged message
 * lines.
 */
using System;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// First pass: for each current entry, Extra becomes its Position minus the Position of the
	/// previous entry with the same code, or its own Position if no match is found. For example,
	/// current code 5 at 7 and previous code 5 at 4 give Extra 3. Second pass: each previous entry
	/// whose code is absent from current is appended as a ready entry with Extra set to minus its
	/// Position, so previous code 9 at 6 gives Extra -6. The first pass writes Extra into the
	/// caller's own current entries.
	/// </summary>
	private MessageFormatter[] MergeItemDeltas(MessageFormatter[] current, MessageFormatter[] previous)
	{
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
					// The no-match value is written only when the scan reaches the last previous
					// index without an earlier break.
					if (j == previous.Length - 1)
					{
						current[i].Extra = current[i].Position;
					}
				}
			}
		}
		// Appends go into a copy, so current keeps its length while the second loop is still
		// scanning it.
		MessageFormatter[] merged = this.CloneItemInfos(current);
		for (int i = 0; i < previous.Length; i++)
		{
			for (int j = 0; j < current.Length; j++)
			{
				if (current[j] != null && previous[i] != null && current[j].Payload != null && previous[i].Payload != null)
				{
					if (previous[i].Payload.Code == current[j].Payload.Code)
					{
						break;
					}
					if (j == current.Length - 1)
					{
						MessageFormatter entry = new MessageFormatter();
						entry.Payload = previous[i].Payload;
						entry.Position = previous[i].Position;
						entry.Extra = -1 * previous[i].Position;
						entry.IsReady = true;
						merged = this.AppendIngredient(merged, entry);
					}
				}
			}
		}
		current = this.CloneItemInfos(merged);
		return current;
	}

	public void SetSelection(bool useReturnMenu)
	{
		// Row count is the chosen menu's length plus three. For example, a return menu of 4
		// entries gives 7 rows.
		this.RowCount = (!useReturnMenu ? (this.ConfirmMenu.LengthOrZero() + 3) : (this.ReturnMenu.LengthOrZero() + 3));
		// When GameMain.IsCompactLayout is set, nothing starts selected (-1), so confirm and cancel
		// become no-ops.
		this.selectedIndex = ((!GameMain.IsCompactLayout) ? 0 : -1);
		// Called after RowCount changes so the scroll range follows the new row count.
		this.ResetScrollLimits();
	}

	private void CancelSelection2()
	{
		// Sends notification 1201 only when a row is selected.
		if (this.selectedIndex != -1)
		{
			this.Notify(1201, null);
		}
	}

	/// <summary>
	/// Counts EmptyItems entries whose Owner.Id equals kind and skips null entries. Any kind other
	/// than 220 or 221 returns -1. For example, three entries owned by 221 make
	/// CountItemsByKind(221) return 3.
	/// </summary>
	private int CountItemsByKind(int kind)
	{
		if (kind != 220 && kind != 221)
		{
			return -1;
		}
		int firstCount = 0;
		int secondCount = 0;
		for (int i = 0; i < Character.EmptyItems.Length; i++)
		{
			if (Character.EmptyItems[i] != null)
			{
				if (Character.EmptyItems[i].Owner.Id == 220)
				{
					firstCount++;
				}
				if (Character.EmptyItems[i].Owner.Id == 221)
				{
					secondCount++;
				}
			}
		}
		if (kind == 220)
		{
			return firstCount;
		}
		if (kind != 221)
		{
			return -1;
		}
		return secondCount;
	}

	public void OpenDialog()
	{
		// Opens a numeric input dialog whose accept (7004) and close (7005) buttons send their
		// command ids back to this panel.
		GameMain.InputDialogBox.ShowConfirmMenu(Strings.InputPrompt(), new MenuButton(Strings.GetAcceptLabel(), this, 7004, null), new MenuButton(Strings.GetCloseLabel(), this, 7005, null), TextInput.FieldTypeNumber);
		GameMain.InputDialogBox.MainItem.IsFocused = true;
		GameMain.InputDialogBox.Update();
		// On the compact layout with a scale factor above 1, focus is cleared again after Update
		// has run.
		if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
		{
			GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
		}
	}

	private void ConfirmSelection()
	{
		GameHelper.LogDebugMessage("select= " + this.selectedIndex);
		if (this.selectedIndex != -1)
		{
			if (this.selectedIndex < this.RowCount)
			{
				// Only statuses 1 and 0 build a menu. Both attach the same 70001 button and differ
				// only in IsActionLocked, and any other status leaves ActiveMenu unchanged.
				ItemInfo3 info = (ItemInfo3)this.ExpandedMenu.ReadAt(this.selectedIndex);
				if (info != null)
				{
					if (info.Status == 1)
					{
						this.ActiveMenu = new ObjectList(string.Empty);
						this.ActiveMenu.Attach(new MenuButton(Strings.GetSelectLabel(), this, 70001, info));
						this.IsActionLocked = false;
						this.SetMessage(string.Empty, null);
					}
					else if (info.Status == 0)
					{
						this.IsActionLocked = true;
						this.ActiveMenu = new ObjectList(string.Empty);
						this.ActiveMenu.Attach(new MenuButton(Strings.GetSelectLabel(), this, 70001, info));
						this.SetMessage(string.Empty, null);
					}
				}
			}
		}
	}

	private void DrawTabRows(UiDrawer g)
	{
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		// Scrolling shifts the drawing origin by -ScrollOffset inside the panel clip, so row
		// positions below are computed in unscrolled panel coordinates.
		g.AccumulateOffsetScaled(0, -this.ScrollOffset);
		g.SetTintOpaque(0);
		for (int i = 0; i < this.RowCount; i++)
		{
			int x = this.PanelX;
			int y = this.PanelY + i * this.RowHeight;
			int rowY = this.PanelY + i * this.RowHeight;
			int rowHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (i == this.selectedIndex)
			{
				style = TextStyle.PaletteStyle13;
			}
			// When selectedIndex is -1, every row index is greater than it, so all rows shift down
			// by ExpandOffset.
			if (i > this.selectedIndex)
			{
				y += this.ExpandOffset;
				rowY += this.ExpandOffset;
			}
			g.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
			g.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, rowHeight, true);
			MapData map = (MapData)BattleMap.mapData.ReadAt(i);
			if (map.HasOverlay)
			{
				g.DrawSpriteScaledRotated(InventoryPanel.FrameSprite, 0, 0, 12, 14, 0, x + 10, y + 11, 3, true);
			}
			style.DrawText(g, map.MapName, this.PanelX + 20, rowY + 5, 0);
			// The size text is anchored near the panel's right edge, five pixels in.
			style.DrawText(g, string.Concat(new string[]
			{
				map.WidthTiles.ToString(),
				"m x",
				map.HeightTiles.ToString(),
				"m"
			}), this.PanelX + this.PanelWidth - 5, rowY + 5, 1);
		}
	}

	/// <summary>
	/// Clears the four option flags, then sets at most one of them when it is the local turn. The
	/// host player's BehaviorMode values 4, 7, 8 and 3 are distinct, and each also needs its
	/// matching capability flag. A set flag yields a five-entry menu with a mode-specific first
	/// label; otherwise the menu has four entries. Toggle labels read IsAutoMode, IsDragMode and
	/// IsFullscreenMode at call time, so a later toggle shows only after this runs again.
	/// </summary>
	public void RefreshMenuLabels()
	{
		this.HasSellOption = false;
		this.HasBuyOption = false;
		this.HasDiscardOption = false;
		this.HasRepairOption = false;
		if (GameplayScreen.BattleFieldRef.IsLocalTurn())
		{
			if (GameBoard.GetHostPlayer().BehaviorMode == 4 && GameBoard.GetHostPlayer().CanDisguise)
			{
				this.HasSellOption = true;
			}
			if (GameBoard.GetHostPlayer().BehaviorMode == 7)
			{
				if (GameBoard.GetHostPlayer().CanTarget)
				{
					this.HasBuyOption = true;
				}
			}
			else if (GameBoard.GetHostPlayer().BehaviorMode == 8)
			{
				if (GameBoard.GetHostPlayer().CanClone)
				{
					this.HasDiscardOption = true;
				}
			}
			else if (GameBoard.GetHostPlayer().BehaviorMode == 3 && GameBoard.GetHostPlayer().CanThunder)
			{
				this.HasRepairOption = true;
			}
		}
		if (this.HasSellOption)
		{
			InventoryPanel.MainMenuItems = new string[]
			{
				"Giả dạng",
				((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
				"Chế độ " + ((!Character.IsDragMode) ? "kéo thả" : "bình thường"),
				((GameplayScreen.IsFullscreenMode ? "Tắt" : "Bật") + " tán gẫu"),
				"Thoát"
			};
		}
		else if (this.HasBuyOption)
		{
			InventoryPanel.MainMenuItems = new string[]
			{
				"Chọn mục tiêu",
				((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
				"Chế độ " + ((!Character.IsDragMode) ? "kéo thả" : "bình thường"),
				((GameplayScreen.IsFullscreenMode ? "Tắt" : "Bật") + " tán gẫu"),
				"Thoát"
			};
		}
		else if (this.HasDiscardOption)
		{
			InventoryPanel.MainMenuItems = new string[]
			{
				"Nhân bản",
				((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
				"Chế độ " + ((!Character.IsDragMode) ? "kéo thả" : "bình thường"),
				((GameplayScreen.IsFullscreenMode ? "Tắt" : "Bật") + " tán gẫu"),
				"Thoát"
			};
		}
		else if (this.HasRepairOption)
		{
			InventoryPanel.MainMenuItems = new string[]
			{
				"Sấm sét",
				((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
				"Chế độ " + ((!Character.IsDragMode) ? "kéo thả" : "bình thường"),
				((GameplayScreen.IsFullscreenMode ? "Tắt" : "Bật") + " tán gẫu"),
				"Thoát"
			};
		}
		else
		{
			InventoryPanel.MainMenuItems = new string[]
			{
				((!GameplayScreen.IsAutoMode) ? "Bật" : "Tắt") + " icon",
				"Chế độ " + ((!Character.IsDragMode) ? "kéo thả" : "bình thường"),
				((GameplayScreen.IsFullscreenMode ? "Tắt" : "Bật") + " tán gẫu"),
				"Thoát"
			};
		}
		this.ViewMode = 16;
		this.ChangeMode(0);
		// Tab 0 sizes the list by EmptyItems and every other tab by the menu just built.
		if (this.TabIndex == 0)
		{
			this.RowCount = Character.EmptyItems.Length;
		}
		else
		{
			this.RowCount = InventoryPanel.MainMenuItems.Length;
		}
		this.ResetScrollLimits();
	}

	private void RefreshLayout()
	{
		this.HandleInput4();
	}

	private void DrawItemRows(UiDrawer g)
	{
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		g.AccumulateOffsetScaled(0, -this.ScrollOffset);
		// This loop covers the whole pieceGrid row for the current tab rather than RowCount.
		for (int i = 0; i < Character.pieceGrid[this.TabIndex].Length; i++)
		{
			Character character = Character.pieceGrid[this.TabIndex][i];
			int x = this.PanelX;
			int y = this.PanelY + i * this.RowHeight;
			int iconWidth = 32;
			int rowHeight = this.RowHeight - 1;
			int textX = this.PanelX + iconWidth;
			int rowY = this.PanelY + i * this.RowHeight;
			int textWidth = this.PanelWidth - iconWidth;
			int barHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (i == this.selectedIndex)
			{
				barHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle18;
				// Narrows the clip to the selected row plus its expanded band while the selected
				// row and its state panel are drawn.
				g.SetClipRect(2 + this.OffsetX, rowY, this.PanelWidth, rowHeight + this.ExpandOffset);
			}
			if (i > this.selectedIndex)
			{
				y += this.ExpandOffset;
				rowY += this.ExpandOffset;
			}
			int color;
			// Row color priority is: selected row, then the row whose Id matches MainHandler, then
			// position. For example, an unselected non-handler row at index 2 gets 16759377, and
			// rows from index 3 onward get 11657202.
			if (i == this.selectedIndex)
			{
				color = 24725;
			}
			else
			{
				if (character.Id == GameBootstrap.MainHandler.Id)
				{
					color = 5373951;
				}
				else
				{
					color = ((i >= 3) ? 11657202 : 16759377);
				}
			}
			g.SetTintOpaque(color);
			g.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, barHeight, true);
			if (i != this.selectedIndex)
			{
				character.DrawSprites(g, x + 15, y + 11);
			}
			else if (this.IsAnimating)
			{
				character.Direction = 0;
				character.Render(g, x + 15, y + 35);
			}
			else
			{
				character.DrawSprites(g, x + 15, y + 11);
			}
			((i != this.selectedIndex) ? TextStyle.PaletteStyle6 : TextStyle.PaletteStyle4).DrawText(g, character.Number.ToString() + ". " + character.Name, textX + 15, rowY + 1, 0);
			int rightMargin = 25;
			// The wider right margin makes room for the bubble drawn at PanelWidth - 28.
			if (character.Bubble != null && character.Bubble.Count != 0)
			{
				rightMargin = 40;
			}
			style.DrawText(g, character.statusText, textX + textWidth - rightMargin, rowY + 12, 1);
			style.DrawText(g, character.GetLevelName(), textX + 5, rowY + 12, 0);
			// Each status value 0, 1 or 2 picks a 7x7 cell of SelectionImage at source y 0, 14 or
			// 7. Any other value draws no marker.
			if (character.OnlineStatus == 0)
			{
				g.DrawSpriteScaledRotated(InventoryPanel.SelectionImage, 0, 0, 7, 7, 0, x + iconWidth + 5, rowY + 3, 0, true);
			}
			if (character.OnlineStatus == 1)
			{
				g.DrawSpriteScaledRotated(InventoryPanel.SelectionImage, 0, 14, 7, 7, 0, x + iconWidth + 5, rowY + 3, 0, true);
			}
			if (character.OnlineStatus == 2)
			{
				g.DrawSpriteScaledRotated(InventoryPanel.SelectionImage, 0, 7, 7, 7, 0, x + iconWidth + 5, rowY + 3, 0, true);
			}
			SpriteCache.DrawTileDefault(g, character.AudioClipId, this.PanelWidth - 10, rowY + rowHeight / 2, 0, 3, true);
			if (character.Bubble != null && character.Bubble.Count != 0)
			{
				character.DrawAt(g, this.PanelWidth - 28, rowY + rowHeight / 2);
			}
			if (i == this.selectedIndex)
			{
				// After the state panel is drawn, the offset steps and clip resets that follow
				// restore the panel clip and the -ScrollOffset shift. Without them, the remaining
				// rows would be drawn in a different coordinate setup.
				this.DrawStatePanel(g, 2 + this.OffsetX, rowY + this.RowHeight - 1);
				g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
				g.AccumulateOffsetScaled(-this.ClipInsetX, 0);
				g.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
				g.SetClipRect(-1000, -1000, 2000, 2000);
				g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
				g.AccumulateOffsetScaled(0, -this.ScrollOffset);
			}
		}
	}

	private void DrawEmpty(UiDrawer g)
	{
	}

	/// <summary>
	/// Does nothing when CurrentLevel is null. Otherwise it builds a one-button menu with command
	/// 1073 carrying CurrentLevel and a message tagged |1|.
	/// </summary>
	private void SendPlayerInfo()
	{
		if (this.CurrentLevel != null)
		{
			this.ActiveMenu = new ObjectList("cmd do fire player info");
			this.ActiveMenu.Attach(new MenuButton("Chat", this, 1073, this.CurrentLevel));
			this.SetMessage("|1|" + this.CurrentLevel.StatusText2, null);
		}
	}

	/// <summary>
	/// While animating, draws one cell per socket, stepping 14 pixels from OffsetX + 45. Sockets
	/// that have a Background entry draw the tile id parsed from that entry's text, and the rest
	/// draw DigitSprite. For example, SocketCount 3 with one Background entry draws one tile, then
	/// DigitSprite at +14 and +28. The state panel and coordinate restore then run whether or not
	/// it is animating.
	/// </summary>
	private void DrawShopDetails(UiDrawer g, int posY, ItemInfo2 item)
	{
		int x = this.OffsetX + 45;
		if (this.IsAnimating)
		{
			if (item != null && item.SocketCount > 0)
			{
				for (int i = 0; i < item.SocketCount; i++)
				{
					if (i < item.Background.LengthOrZero())
					{
						int count = int.Parse(item.Background.ReadAt(i).ToString());
						SpriteCache.DrawTileDefault(g, count, x, posY + 18, 0, 0, true);
					}
					else
					{
						g.DrawSpriteWithFlags(InventoryPanel.DigitSprite, x, posY + 18, 0, false);
					}
					x += 14;
				}
			}
		}
		this.DrawStatePanel(g, 2 + this.OffsetX, posY + this.RowHeight - 1);
		g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
		g.AccumulateOffsetScaled(-this.ClipInsetX, 0);
		g.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		g.AccumulateOffsetScaled(0, -this.ScrollOffset);
	}

	public void SetUserList(ObjectList friendList)
	{
		this.FriendList = friendList;
		GameHelper.LogDebugMessage("userAo" + friendList.ItemTotal());
		this.ViewMode = 66;
		this.ChangeMode(1);
		// The row count comes from the list, so it must be set after FriendList is replaced.
		this.RowCount = friendList.LengthOrZero();
		this.ResetScrollLimits();
	}

	private void DrawMenuRows(UiDrawer g)
	{
		g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		g.AccumulateOffsetScaled(0, -this.ScrollOffset);
		g.SetTintOpaque(0);
		// With no menu labels, nothing is drawn beyond the clip and scroll setup.
		if (InventoryPanel.MainMenuItems.Length == 0)
		{
			return;
		}
		for (int i = 0; i < this.RowCount; i++)
		{
			int rowHeight = this.RowHeight - 1;
			int rowY = this.PanelY + i * this.RowHeight;
			int barHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle5;
			if (i == this.selectedIndex)
			{
				barHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle3;
				g.SetClipRect(2 + this.OffsetX, rowY, this.PanelWidth, rowHeight + this.ExpandOffset);
			}
			if (i > this.selectedIndex)
			{
				rowY += this.ExpandOffset;
			}
			g.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
			g.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, barHeight, true);
			// Labels are centered on the panel's horizontal midpoint, PanelWidth >> 1.
			style.DrawText(g, InventoryPanel.MainMenuItems[i], this.PanelX + (this.PanelWidth >> 1), rowY + 5, 2);
			if (i == this.selectedIndex)
			{
				this.DrawStatePanel(g, 2 + this.OffsetX, rowY + this.RowHeight - 1);
				g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
				g.AccumulateOffsetScaled(-this.ClipInsetX, 0);
				g.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
				g.SetClipRect(-1000, -1000, 2000, 2000);
				g.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
				g.AccumulateOffsetScaled(0, -this.ScrollOffset);
			}
		}
	}

	/// <summary>
	/// First drops ready slots whose code is not 15, 16 or 17, working on a copy so the loop over
	/// the original Slots is not disturbed. Slots with codes 15-17 are kept but never written to
	/// the text. MergeDuplicateEntry's result chooses between plain |0|0| lines and delta-tagged
	/// lines. Required level, a separator and the owner's description are always appended, even
	/// when Slots is null.
	/// </summary>
	public void SendShopReply(ItemInfo2 item)
	{
		string text = string.Empty;
		string message = string.Empty;
		if (item.Slots != null)
		{
			MessageFormatter[] entries = this.CloneItemInfos(item.Slots);
			for (int i = 0; i < item.Slots.Length; i++)
			{
				if (item.Slots[i].Payload.Code != 15 && item.Slots[i].Payload.Code != 16 && item.Slots[i].Payload.Code != 17 && item.Slots[i].IsReady)
				{
					entries = this.RemoveEntry2(entries, item.Slots[i]);
				}
			}
			item.Slots = this.CloneItemInfos(entries);
			bool merged = this.MergeDuplicateEntry(item);
			for (int i = 0; i < item.Slots.Length; i++)
			{
				if (item.Slots[i].Payload.Code != 15 && item.Slots[i].Payload.Code != 16 && item.Slots[i].Payload.Code != 17)
				{
					if (!merged)
					{
						text = item.Slots[i].FormatHashSign();
						if (!text.Equals(string.Empty))
						{
							if (i != 0)
							{
								message += "\n";
							}
							message = message + "|0|0|" + text;
						}
					}
					else
					{
						// Ready slots use FormatPlusHashSigned. Other slots show their delta in
						// brackets, and only positive values get an explicit plus sign. For
						// example, Extra 3 becomes "text (+3)" tagged |1|0|, and Extra -2 becomes
						// "text (-2)" tagged |7|0|.
						text = ((!item.Slots[i].IsReady) ? ((item.Slots[i].Extra != 0) ? (item.Slots[i].FormatHashSign() + " (" + ((item.Slots[i].Extra <= 0) ? "" : "+") + item.Slots[i].Extra + ")") : item.Slots[i].FormatHashSign()) : item.Slots[i].FormatPlusHashSigned());
						if (!text.Equals(string.Empty))
						{
							if (i != 0)
							{
								message += "\n";
							}
							if (item.Slots[i].Extra > 0)
							{
								message = message + "|1|0|" + text;
							}
							else if (item.Slots[i].Extra < 0)
							{
								message = message + "|7|0|" + text;
							}
							else
							{
								message = message + "|0|0|" + text;
							}
						}
					}
				}
			}
		}
		// The |3| tag on the description follows the same tag convention as the slot lines.
		message = message + "\n|0|0| Cấp độ yêu cầu: " + item.Owner.RequiredLevel;
		message += "\n--";
		message = message + "\n|3|" + item.Owner.Description;
		this.SetMessage(message, item);
	}
}
