/*
 * Builds the per-row context menus of an inventory-style list panel, draws several of its list
 * views, and keeps selection and scroll state consistent. Render shifts the drawer to the panel's
 * corner, draws the frame, hint, header and tabs, then picks one body drawer by ViewMode and
 * TabIndex before drawing overlays. The row builders set RowCount and RowHeight first and then
 * call ResetScrollLimits, which needs both to compute MaxScroll. A selectedIndex of -1 means no
 * row is selected, which is what compact layout starts with. Menu buttons are created with this
 * panel and a numeric command code.
 */
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Rows 0 to 6 map to Character.EquippedItems and rows from 7 onward to BagItems[selectedIndex
	/// - 7], so row 9 is bag slot 2. An index of -1 or one past the last row returns with no menu.
	/// </summary>
	public void ShowItemContextMenu()
	{
		if (selectedIndex == -1 || selectedIndex >= RowCount)
		{
			return;
		}
		// An empty equipped slot creates no menu, so ActiveMenu keeps whatever it held before.
		if (selectedIndex < 7)
		{
			if (Character.EquippedItems[selectedIndex] != null)
			{
				ActiveMenu = new ObjectList("cmd o fire my equip");
				ActiveMenu.Attach(new MenuButton("Tháo ra", this, 1050));
				ActiveMenu.Attach(new MenuButton("Sử dụng", this, 1093));
				ShowItemDetails(Character.EquippedItems[selectedIndex]);
			}
		}
		else
		{
			// An empty bag slot returns before ActiveMenu is replaced and before SendShopReply
			// runs.
			if (Character.BagItems[selectedIndex - 7] == null)
			{
				return;
			}
			ActiveMenu = new ObjectList("cmd do fire my equip");
			// Views CoinIconOffset and ChatPadding build equip, use and socket commands. View
			// HitWidth offers only command 7000. Every other view builds the equip, store and sell
			// set.
			if (GameMain.MainPanel != null && (GameMain.MainPanel.ViewMode == CoinIconOffset || GameMain.MainPanel.ViewMode == ChatPadding))
			{
				ItemInfo2 item = Character.BagItems[selectedIndex - 7];
				if (!item.IsLocked)
				{
					// Unlocked items of kind ArmorItemType get 2000 but no 1051. Kinds BadgeWidth
					// and IconMarginLeft get both 1051 and 2000, and other kinds get 1051 and
					// 1059. Locked items get none of these.
					if (item.Owner.Kind != ArmorItemType)
					{
						ActiveMenu.Attach(new MenuButton("Trang bị", this, 1051));
					}
					if (item.Owner.Kind == ArmorItemType || item.Owner.Kind == BadgeWidth || item.Owner.Kind == IconMarginLeft)
					{
						ActiveMenu.Attach(new MenuButton("Nhập ngọc", this, 2000, item));
					}
					else
					{
						ActiveMenu.Attach(new MenuButton("Sử dụng", this, 1059));
					}
				}
				// These are reference checks against the first four quick slots. A match adds only
				// command 1100 carrying the item and skips the socket branch below.
				if (item == Character.QuickSlots[0])
				{
					ActiveMenu.Attach(new MenuButton("Hủy đính", this, 1100, item));
				}
				else if (item == Character.QuickSlots[1])
				{
					ActiveMenu.Attach(new MenuButton("Hủy đính", this, 1100, item));
				}
				else if (item == Character.QuickSlots[2])
				{
					ActiveMenu.Attach(new MenuButton("Hủy đính", this, 1100, item));
				}
				else if (item == Character.QuickSlots[3])
				{
					ActiveMenu.Attach(new MenuButton("Hủy đính", this, 1100, item));
				}
				else if (!item.IsBound && item.Owner.Kind != CornerSize)
				{
					// This branch is reached only for unbound items that sit in no quick slot and
					// whose kind is not CornerSize. A locked item gets command 2001 instead of
					// 1097.
					if (!item.IsLocked)
					{
						// Free sockets are SocketCount minus Background.LengthOrZero(). With 3
						// sockets and 2 entries the result is 1, so 1097 is offered. Kind
						// ArmorItemType is offered it regardless.
						if (item.SocketCount - item.Background.LengthOrZero() > 0 || item.Owner.Kind == ArmorItemType)
						{
							ActiveMenu.Attach(new MenuButton("Đính ngọc", this, 1097, Character.BagItems[selectedIndex - 7]));
						}
					}
					else
					{
						ActiveMenu.Attach(new MenuButton("Đóng", this, 2001));
					}
				}
			}
			else if (GameMain.MainPanel != null && GameMain.MainPanel.ViewMode == HitWidth)
			{
				ActiveMenu.Attach(new MenuButton(Strings.OfferLabel, this, 7000, Character.BagItems[selectedIndex - 7]));
			}
			else
			{
				ItemInfo2 bagItem = Character.BagItems[selectedIndex - 7];
				// For kinds CornerSize and 5, command 1054 needs the item to be untimed or have
				// Owner.Id 220 or 221, and CountItemsByKind to be below 2. Kind 5 also gets 1051.
				if (bagItem.Owner.Kind == CornerSize)
				{
					if (!bagItem.IsTimed || bagItem.Owner.Id == 220 || bagItem.Owner.Id == 221)
					{
						if (CountItemsByKind(bagItem.Owner.Id) < 2)
						{
							ActiveMenu.Attach(new MenuButton("Cất vào balô", this, 1054));
						}
					}
				}
				else if (bagItem.Owner.Kind == 5)
				{
					ActiveMenu.Attach(new MenuButton("Trang bị", this, 1051));
					if (!bagItem.IsTimed || bagItem.Owner.Id == 220 || bagItem.Owner.Id == 221)
					{
						if (CountItemsByKind(bagItem.Owner.Id) < 2)
						{
							ActiveMenu.Attach(new MenuButton("Cất vào balô", this, 1054));
						}
					}
				}
				else
				{
					ActiveMenu.Attach(new MenuButton("Trang bị", this, 1051));
				}
				// Every item in this branch gets 1052. Views 1 and 0 add sell (1058), and any
				// other view adds use (1059).
				ActiveMenu.Attach(new MenuButton("Cất vào rương", this, 1052));
				if (GameMain.MainPanel != null && (GameMain.MainPanel.ViewMode == 1 || GameMain.MainPanel.ViewMode == 0))
				{
					ActiveMenu.Attach(new MenuButton("Bán", this, 1058));
				}
				else
				{
					ActiveMenu.Attach(new MenuButton("Sử dụng", this, 1059));
				}
			}
			// This runs for every non-empty bag row after its menu is built, whichever branch
			// built it. Equipped rows never reach it.
			SendShopReply(Character.BagItems[selectedIndex - 7]);
		}
	}

	/// <summary>
	/// Without HasSelection2 it draws only the empty-selection text at Width/2. Otherwise it draws
	/// the record's title, its summary line, and Hp and Morale joined by a slash (such as 40/100)
	/// at x = Width - 5.
	/// </summary>
	private void DrawHeroStats(UiDrawer graphics)
	{
		if (!HasSelection2)
		{
			TextStyle.PaletteStyle3.DrawText(graphics, Strings.EmptySelectionText(), Width / 2, 37, TextStyle.StyleSlotTwo);
			return;
		}
		ActorRecord record = OverrideItem;
		TextStyle.PaletteStyle3.DrawText(graphics, record.Title, 5, 32, TextStyle.StyleSlotZero);
		TextStyle.PaletteStyle18.DrawText(graphics, Strings.SummaryLabel() + ": " + record.Summary, 5, 44, TextStyle.StyleSlotZero);
		TextStyle.PaletteStyle13.DrawText(graphics, record.Hp.ToString() + "/" + record.Morale.ToString(), Width - 5, 44, TextStyle.StyleSlotOne);
	}

	/// <summary>
	/// Rows lie at PanelY + index * RowHeight, shifted up by ScrollOffset inside the panel's clip.
	/// Rows after the selected one move down by ExpandOffset. With RowHeight 30, selection 2 and
	/// ExpandOffset 40, row 3 is drawn at PanelY + 130.
	/// </summary>
	private void DrawRows(UiDrawer graphics)
	{
		graphics.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		graphics.AccumulateOffsetScaled(0, -ScrollOffset);
		graphics.SetTintOpaque(0);
		for (int index = 0; index < RowCount; index++)
		{
			int rowX = PanelX;
			int iconY = PanelY + index * RowHeight;
			int rowY = PanelY + index * RowHeight;
			// One pixel less than the pitch leaves a one-pixel gap between bars.
			int rowHeight = RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (index == selectedIndex)
			{
				style = TextStyle.PaletteStyle13;
			}
			if (index > selectedIndex)
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			graphics.SetTintOpaque((index != selectedIndex) ? 11657202 : 24725);
			graphics.DrawFilledRect(2 + OffsetX, rowY, BarWidth, rowHeight, true);
			// The frame sprite is drawn only on rows flagged in RowSelected, separately from the
			// highlighted selectedIndex.
			if (RowSelected[index])
			{
				graphics.DrawSpriteScaledRotated(FrameSprite, 0, 0, ArmorItemType, BadgeWidth, 0, rowX + CornerSize, iconY + IconOffsetY, 3, true);
			}
			style.DrawText(graphics, MenuItemNames[index], PanelX + ChatPadding, rowY + 5, 0);
		}
	}

	/// <summary>
	/// The sound plays only when this is the main panel, and SubPanel is cleared only when this is
	/// the sub panel. Drag state is reset every time.
	/// </summary>
	public void CloseMenu()
	{
		if (this == GameMain.MainPanel)
		{
			AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 10f);
		}
		if (GameMain.CurrentScreen is RoomScreen)
		{
			GameMain.CharacterSelectScreen.IsTeamSwitching = false;
		}
		if (this == GameMain.SubPanel)
		{
			GameMain.SubPanel = null;
		}
		HasSelection = false;
		IsDirty = true;
		GameMain.ResetInputFlags();
		DragFrameCount = (DragStartY = 0);
		isDragging = false;
		// In view EmptyItemKind on tab 1 with an inner selection, closing clears that selection,
		// reloads the list and returns scroll and selection to the top.
		if (ViewMode == EmptyItemKind && TabIndex == 1 && HasSelection2)
		{
			HasSelection2 = false;
			RefreshList2();
			ScrollOffset = (ScrollIndex = 0);
			selectedIndex = ((!GameMain.IsCompactLayout) ? 0 : (-1));
		}
		else
		{
			HasSelection = false;
			IsDirty = true;
		}
	}

	/// <summary>
	/// MaxScroll is content height minus visible height. For example 12 rows of 30 against
	/// PanelHeight 300 gives 60, and 8 rows gives -60, clamped to 0. Scroll is restored from
	/// pageCounts[TabIndex] and clamped to 0..MaxScroll, so RowCount, RowHeight and a valid
	/// TabIndex must be set before calling.
	/// </summary>
	private void ResetScrollLimits()
	{
		MaxScroll = RowCount * RowHeight - PanelHeight;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		ScrollOffset = (ScrollIndex = pageCounts[TabIndex]);
		if (ScrollOffset < 0)
		{
			ScrollOffset = (ScrollIndex = 0);
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = (ScrollIndex = MaxScroll);
		}
		selectedIndex = ((!GameMain.IsCompactLayout) ? 0 : (-1));
		IsAnimating = false;
		ExpandOffset = (AnimOffsetX = 0);
		if (ScrollIndex > MaxScroll)
		{
			ScrollIndex = MaxScroll;
		}
	}

	/// <summary>
	/// The last tab with no sub panel lists the 7 equipped slots plus the bag, so a 20-slot bag
	/// gives 27 rows, matching the offset of 7 in ShowItemContextMenu. Other tabs clamp TabIndex to
	/// pieceImageGrid and take that row's length.
	/// </summary>
	public void InitializeTabRows()
	{
		HasSelection = false;
		RowHeight = HitWidth;
		if (TabIndex == TabLabels.Length - 1 && GameMain.SubPanel == null)
		{
			RowCount = Character.BagItems.Length + 7;
		}
		else
		{
			if (TabIndex > Character.pieceImageGrid.Length - 1)
			{
				TabIndex = Character.pieceImageGrid.Length - 1;
			}
			RowCount = Character.pieceImageGrid[TabIndex].Length;
		}
		if (!GameMain.IsCompactLayout)
		{
			selectedIndex = 0;
		}
		else
		{
			selectedIndex = -1;
		}
		// ResetScrollLimits then replaces these zeros with the value saved in pageCounts for the
		// tab.
		ScrollOffset = (ScrollIndex = 0);
		ResetScrollLimits();
	}

	/// <summary>
	/// Unlike InitializeTabRows, there is no clamp here, so TabIndex must already be a valid index
	/// into pieceGrid.
	/// </summary>
	private void InitializeTopTabRows()
	{
		RowHeight = HitWidth;
		RowCount = Character.pieceGrid[TabIndex].Length;
		GameHelper.LogDebugMessage(">>>> n top " + TabIndex + " = " + RowCount);
		ResetScrollLimits();
	}

	/// <summary>
	/// Command 1200 is sent only while some row is selected.
	/// </summary>
	private void CancelSelection()
	{
		if (selectedIndex != -1)
		{
			Notify(1200, null);
		}
	}

	/// <summary>
	/// SlotValues starts as 8 zeros, and the loop copies only index 1 from SliderSourceValues.
	/// Whether the old ViewMode was 2 is captured before it is overwritten with 7.
	/// </summary>
	public void BeginLayout()
	{
		LoadItemIcons();
		Potential = GameBootstrap.MainHandler.PotentialPoints;
		SlotValues = new int[8];
		for (int i = 1; i < 2; i++)
		{
			SlotValues[i] = SliderSourceValues[i];
		}
		bool wasModeTwo = true;
		if (ViewMode != 2)
		{
			wasModeTwo = false;
		}
		ViewMode = 7;
		RowCount = DefaultRowNames.Length;
		// When not expanded, it switches to mode 0, rebuilds and marks every RowStates entry 1.
		// When expanded, scroll limits are recomputed only if the panel came from mode 2.
		if (!IsExpanded)
		{
			ChangeMode(0);
			RebuildView();
			for (int j = 0; j < RowStates.Length; j++)
			{
				RowStates[j] = 1;
			}
		}
		else if (wasModeTwo)
		{
			ResetScrollLimits();
		}
	}

	/// <summary>
	/// Rows 0 to 8 each trigger one action, and higher rows fall through the switch with no effect.
	/// </summary>
	private void ActivateSelectedRow()
	{
		if (selectedIndex == -1 || selectedIndex >= RowCount)
		{
			return;
		}
		switch (selectedIndex)
		{
		case 0:
			Notify(1094, null);
			break;
		case 1:
			EnterConfirmState();
			break;
		case 2:
			ResetToDefault();
			break;
		case 3:
			// Toggling auto mode also stops the expand animation and clamps ScrollIndex before the
			// panel closes.
			GameplayScreen.IsAutoMode = !GameplayScreen.IsAutoMode;
			IsAnimating = false;
			if (ScrollIndex > MaxScroll)
			{
				ScrollIndex = MaxScroll;
			}
			ExpandOffset = (AnimOffsetX = 0);
			CloseMenu();
			break;
		case 4:
			GameClient.GetInstance().SendCommand7();
			break;
		case 5:
			GameMain.InputDialogBox.ShowConfirmMenu("Chat thế giới", new MenuButton(string.Empty, this, 1036), new MenuButton(Strings.CloseText(), this, 1026), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			// On compact layouts the dialog's main item is left unfocused after Update.
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
			break;
		case 6:
		{
			// The stored "graphic" flag equals 1 for low graphics and "dissound" 1 for muted; each row
			// names what choosing it switches to (commands 28 and 27 flip them).
			bool lowGraphics = RmsStorage.PeekFirstByte("graphic") == 1;
			ObjectList menu = new ObjectList("menu rpg");
			menu.Attach(new MenuButton((!lowGraphics) ? "Đồ họa thấp" : "Đồ họa cao", GameMain.AnimationTimer, BottomMargin));
			// The sound row is added only when DefaultOptionFour differs from OptionOne. All three
			// buttons go to GameMain.AnimationTimer rather than to this panel.
			if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne)
			{
				menu.Attach(new MenuButton((!SessionUtility.IsMuted) ? "Tắt âm thanh" : "Bật âm thanh", GameMain.AnimationTimer, LineTwoY));
			}
			menu.Attach(new MenuButton("Fanpage Game", GameMain.AnimationTimer, FanpageCommand));
			GameMain.MenuStack.OpenList(menu, 0);
			ResetScrollState();
			break;
		}
		case 7:
			GameplayScreen.IsFullscreenMode = !GameplayScreen.IsFullscreenMode;
			// Logged "drawchat" is 1 when fullscreen mode is now off and 0 when it is on.
			GameHelper.AppendLogEntry("drawchat", (!GameplayScreen.IsFullscreenMode) ? 1 : 0);
			ResetScrollState();
			CloseMenu();
			break;
		case 8:
			// Exiting activates the session state and sends the command first. It then clears the
			// display and closes the main panel, which need not be this one.
			GameHelper.LogDebugMessage("thoat game");
			SessionState.GetInstance().Activate();
			GameClient.GetInstance().SendCommandMinus4();
			GameMain.ClearActiveDisplay();
			GameMain.MainPanel.CloseMenu();
			break;
		}
	}

	public void Render(UiDrawer graphics)
	{
		// These three shifts move the origin to the panel's OffsetX/OffsetY, after undoing the
		// centering offsets and ClipInsetX. The wide clip rectangle spans -1000 to 1000 in both
		// directions.
		graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY() + UiDrawer.GlobalOriginShift);
		graphics.AccumulateOffsetScaled(-ClipInsetX, 0);
		graphics.AccumulateOffsetScaled(OffsetX, OffsetY);
		graphics.SetClipRect(-1000, -1000, 2000, 2000);
		DrawFrame(OffsetX, OffsetY, Width, Height, graphics);
		DrawHint(graphics);
		DrawShopHeader(graphics);
		DrawTabMenu(graphics);
		// A ViewMode not listed here draws frame, header and overlays but no body.
		switch (ViewMode)
		{
		case 18:
			DrawItemRows(graphics);
			break;
		case 0:
		case 1:
			// A TabIndex equal to pieceImageGrid.Length, one past the last grid row, selects the
			// item list instead of the skill list.
			if (TabIndex == Character.pieceImageGrid.Length)
			{
				DrawItemList2(graphics);
			}
			else
			{
				DrawSkillList(graphics);
			}
			break;
		case 4:
			DrawItemList2(graphics);
			break;
		case 2:
			if (TabIndex == 0)
			{
				DrawListItems(graphics);
			}
			else
			{
				DrawItemList6(graphics);
			}
			break;
		case 5:
			if (TabIndex == 0)
			{
				DrawListItems(graphics);
			}
			else if (TabIndex == 1)
			{
				DrawItemList6(graphics);
			}
			else if (TabIndex == 2)
			{
				DrawItemList2(graphics);
			}
			break;
		case 6:
			DrawMenuList(graphics);
			break;
		case 7:
			DrawSlots(graphics);
			break;
		case 8:
			DrawItemList3(graphics);
			break;
		case 9:
		case 10:
			DrawPlayerList(graphics);
			break;
		case 28:
			DrawActiveBag(graphics);
			break;
		case 29:
			DrawMemberInfo(graphics);
			break;
		case 11:
			DrawEmptyOverlay(graphics);
			break;
		case 12:
			DrawForeground(graphics);
			break;
		case 13:
			DrawEmptyState(graphics);
			break;
		case 14:
			DrawBackdrop(graphics);
			break;
		case 17:
			DrawRowList(graphics);
			break;
		case 26:
			DrawTabRows(graphics);
			break;
		case 27:
			DrawRows(graphics);
			break;
		case 15:
			DrawOfferList(graphics);
			break;
		case 16:
			if (TabIndex == 0)
			{
				DrawItemList6(graphics);
			}
			else
			{
				DrawMenuRows(graphics);
			}
			break;
		case 23:
			if (TabIndex == 0)
			{
				DrawItemList2(graphics);
			}
			else if (TabIndex == 1)
			{
				DrawItemList6(graphics);
			}
			else if (TabIndex == 2)
			{
				DrawListItems(graphics);
			}
			else
			{
				DrawMenuRows(graphics);
			}
			break;
		case 19:
			if (TabIndex == 0)
			{
				DrawSlotList(graphics);
			}
			if (TabIndex == 1)
			{
				DrawPartySlots(graphics);
			}
			break;
		case 20:
			if (TabIndex == 0)
			{
				DrawSlotList(graphics);
			}
			if (TabIndex == 1)
			{
				DrawPartySlots(graphics);
			}
			if (TabIndex == 2)
			{
				DrawItemList2(graphics);
			}
			break;
		case 21:
			if (TabIndex == 0)
			{
				if (ButtonLabels == null)
				{
					DrawItemList(graphics);
				}
				else
				{
					DrawPanel(graphics);
				}
			}
			if (TabIndex == 1)
			{
				DrawItemList(graphics);
			}
			if (TabIndex == 2)
			{
				DrawItemList4(graphics);
			}
			if (TabIndex == 3)
			{
				DrawItemList5(graphics);
			}
			break;
		case 22:
			DrawSummaryView(graphics);
			break;
		case 24:
			if (TabIndex == 0)
			{
				if (Equals(GameMain.MainPanel))
				{
					DrawItemList2(graphics);
				}
				else
				{
					DrawRows(graphics, false);
				}
			}
			if (TabIndex == 1)
			{
				DrawRows(graphics, true);
			}
			if (TabIndex == 2)
			{
				DrawRows(graphics, false);
			}
			break;
		case 25:
			DrawItemBars(graphics);
			break;
		}
		GameMain.PaintBackground(graphics);
		DrawOverlay(graphics);
		graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
		// The stacked layout is drawn only when ClipInsetX equals IndentLimit. An expanded panel
		// that needs a redraw is painted last, on top of everything.
		if (ClipInsetX == IndentLimit)
		{
			Layout.DrawStacked(graphics);
		}
		if (ExpandedPanel != null && ExpandedPanel.NeedsRedraw)
		{
			ExpandedPanel.RenderBody(graphics);
		}
	}

	public void OnOpened()
	{
	}

	public void OnClosed()
	{
	}

	/// <summary>
	/// With no ActiveSubList there is 1 row, otherwise ItemTotal() + 5 rows. Null entries in
	/// ButtonLabels are positions with no button. Members with RoleLevel &gt; 0 get info and leave;
	/// otherwise a list with more than one item adds manage at slot 4 and chat at slot 7; a list
	/// with one item gets info, join and chat.
	/// </summary>
	public void BuildSelectRows()
	{
		GameHelper.ReservedHookG("select= ");
		Footer = string.Empty;
		RowCount = ((ActiveSubList == null) ? 1 : (ActiveSubList.ItemTotal() + 5));
		ActiveLabel = Strings.SelectTitle();
		if (Character.Current.Bubble == null)
		{
			ButtonLabels = new string[1][] { Strings.CreateRow() };
		}
		else if (Character.Current.Bubble.RoleLevel > 0)
		{
			ButtonLabels = new string[8][]
			{
				Strings.InfoRow(),
				Strings.LeaveClan(),
				null,
				null,
				null,
				null,
				null,
				null
			};
		}
		else if (ActiveSubList.ItemTotal() > 1)
		{
			ButtonLabels = new string[8][]
			{
				Strings.InfoRow(),
				Strings.LeaveClan(),
				null,
				null,
				Strings.ManageRow(),
				null,
				null,
				Strings.ChatRow()
			};
		}
		else
		{
			ButtonLabels = new string[8][]
			{
				Strings.InfoRow(),
				Strings.JoinRow(),
				Strings.ChatRow(),
				null,
				null,
				null,
				null,
				null
			};
		}
		// ResetScrollLimits then overwrites both scroll values from pageCounts and sets the
		// selection to 0 or -1.
		ScrollOffset = (ScrollIndex = 1);
		selectedIndex = ((!GameMain.IsCompactLayout) ? 1 : (-1));
		ResetScrollLimits();
	}

	public void RefreshCurrentList()
	{
		// With no sublist the row count drops to 0 and the scroll and selection state is left
		// untouched.
		if (ActiveSubList == null)
		{
			RowCount = 0;
			return;
		}
		RowCount = ActiveSubList.LengthOrZero();
		// The title uses OverrideItem's title when present, otherwise the current character's
		// Bubble name.
		ActiveLabel = Strings.ListTitle() + " " + ((OverrideItem != null) ? OverrideItem.Title : Character.Current.Bubble.Name);
		ScrollOffset = (ScrollIndex = 0);
		selectedIndex = ((!GameMain.IsCompactLayout) ? 0 : (-1));
		ResetScrollLimits();
	}
}
