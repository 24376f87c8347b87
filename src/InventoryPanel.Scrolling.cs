public partial class InventoryPanel : IStateNotifier
{
	private static int MaxPartySlots;

	private static int DefaultPadding;

	private static int PanelPadding;

	public static string[][] ItemCategoryNames;

	public static string[][] AllCategoryNames;

	public static int DefaultCategory;

	private static string[][] ChestTabNames;

	private static string[][] BagTabNames;

	private static string[][] FunctionTabNames;

	private static string[][] EquipTabNames;

	private static string[][] ZoneNames;

	private static string[][] MapNames;

	public static string[][] EmptyLabels;

	public static string[][] GemTabNames;

	public static string[][] GemActionNamesFull;

	private static int[] ColorRampRed;

	private static int[] ColorRampOrange;

	private static int[] ColorRampYellow;

	private static int[] ColorRampGreen;

	private static int[] ColorRampBlue;

	private static int[][] ColorRamps;

	private static int[] CachedCounts;

	public static int[] NormalFrames;

	public static int[] HoverFrames;

	public static int[] PressedFrames;

	public static int[] DisabledFrames;

	public static int[] SelectedFrames;

	public static int[] FocusFrames;

	public static int[] EmptyLevelIds;

	public static int[] EmptyCosts;

	public static int[] EmptyRewards;

	public static int BarWidth;

	public static int ViewHeight;

	public static string[] MenuItemNames;

	public static int ButtonWidth;

	public static int ListWidth;

	public static int FrameCycle;

	public static int SelectedTabIndex;

	public static int PendingIndex;

	public static int NoSelection;

	public static int InitialStage;

	public static int MaxLevelCount;

	private static string[] MainMenuItems;

	public static string CurrentRoomLabel;

	private static string[][] DefaultLabels;

	public void HandleInput3()
	{
		ScrollRight = false;
		if (GameMain.IsCompactLayout)
		{
			if (FocusIndex > 0)
			{
				FocusIndex--;
			}
			else
			{
				HoverSlot = -1;
			}
		}
		if ((ViewMode != 0 && ViewMode != 1) || (TabIndex != 0 && TabIndex != 2))
		{
			return;
		}
		if (GameMain.IsPointerReleased)
		{
			AnimationTick = 0;
			ScrollThreshold = 4;
			if (GameMain.IsTouchInsideArea(36, 32, HitWidth, EmptyItemKind))
			{
				GameMain.ResetInputFlags();
				if (selectedIndex != -1)
				{
					RepeatCount++;
					HoverSlot = 0;
					FocusIndex = 5;
					ScrollRight = true;
				}
			}
			else
			{
				if (!GameMain.IsTouchInsideArea(116, 32, HitWidth, EmptyItemKind))
				{
					return;
				}
				GameMain.ResetInputFlags();
				if (selectedIndex != -1)
				{
					RepeatCount--;
					if (RepeatCount < 1)
					{
						RepeatCount = 1;
					}
					HoverSlot = 1;
					FocusIndex = 5;
					ScrollRight = true;
				}
			}
		}
		else
		{
			if (!GameMain.IsPointerDown)
			{
				return;
			}
			AnimationTick++;
			if (GameMain.IsTouchInsideArea(36, 32, HitWidth, EmptyItemKind))
			{
				if (selectedIndex != -1 && AnimationTick > ScrollThreshold)
				{
					if (ScrollThreshold > 0)
					{
						ScrollThreshold--;
					}
					AnimationTick = 0;
					RepeatCount++;
					HoverSlot = 0;
					FocusIndex = 5;
					ScrollRight = true;
				}
			}
			else if (GameMain.IsTouchInsideArea(116, 32, HitWidth, EmptyItemKind) && selectedIndex != -1 && AnimationTick > ScrollThreshold)
			{
				if (ScrollThreshold > 0)
				{
					ScrollThreshold--;
				}
				AnimationTick = 0;
				RepeatCount--;
				if (RepeatCount < 1)
				{
					RepeatCount = 1;
				}
				HoverSlot = 1;
				FocusIndex = 5;
				ScrollRight = true;
			}
		}
	}

	/// <summary>
	/// Has an empty body, so a change of target does nothing in this panel.
	/// </summary>
	private void OnTargetChanged(ActorRecord target)
	{
	}

	/// <summary>
	/// Draws one bar per DefaultRowNames entry inside the panel clip, translated up by
	/// ScrollOffset. The selected row gets the taller BaseItemHeight bar, the alternate tint and
	/// text style, and its state panel drawn beneath it; every row after it moves down by
	/// ExpandOffset so the state panel has room.
	/// </summary>
	private void DrawSlots(UiDrawer graphics)
	{
		graphics.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		graphics.AccumulateOffsetScaled(0, -ScrollOffset);
		for (int i = 0; i < DefaultRowNames.Length; i++)
		{
			int rowX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int labelOffset = 32;
			int rowInnerHeight = RowHeight - 1;
			int textX = PanelX + labelOffset;
			int rowY = PanelY + i * RowHeight;
			int barHeight = RowHeight - 1;
			TextStyle nameStyle = TextStyle.PaletteStyle14;
			TextStyle valueStyle = TextStyle.PaletteStyle14;
			if (i == selectedIndex)
			{
				barHeight = BaseItemHeight;
				valueStyle = (nameStyle = TextStyle.PaletteStyle3);
				// Narrows the clip to the selected row plus ExpandOffset, so DrawStatePanel output
				// past that height is cut off.
				graphics.SetClipRect(2 + OffsetX, rowY, PanelWidth, rowInnerHeight + ExpandOffset);
			}
			// Only rows below the selection shift, which keeps the selected row in place while its
			// panel opens underneath.
			if (i > selectedIndex)
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			graphics.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
			graphics.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
			// Row i uses icon i from the six images that LoadItemIcons loads; the icon is skipped
			// while the cache is unloaded or that entry is null.
			if (FrameCache != null && FrameCache[i] != null)
			{
				graphics.DrawSpriteWithFlags(FrameCache[i], rowX + IconMarginLeft, iconY + IconOffsetY, 3, true);
			}
			nameStyle.DrawText(graphics, DefaultRowNames[i], textX + 5, rowY + 5, 0);
			// Appends the bonus only when positive: SlotValues[i] 120 with statFlags[i] 15 gives
			// "120 (+15)", and statFlags[i] 0 gives "120".
			valueStyle.DrawText(graphics, SlotValues[i] + ((statFlags[i] <= 0) ? string.Empty : (" (+" + statFlags[i] + ")")), Width - 5, rowY + 5, 1);
			if (RowStates[i] > 0)
			{
				TextStyle.PaletteStyle15.DrawText(graphics, "+" + RowStates[i], textX + 56, rowY + 5, 0);
			}
			if (i == selectedIndex)
			{
				DrawStatePanel(graphics, 2 + OffsetX, rowY + RowHeight - 1);
				// After the state panel is drawn, these calls undo the drawer's current offsets,
				// re-add ClipInsetX and OffsetX/OffsetY, reset the clip, then reapply the panel
				// clip and scroll translation so the remaining rows draw the same way as those
				// before the selection.
				graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
				graphics.AccumulateOffsetScaled(-ClipInsetX, 0);
				graphics.AccumulateOffsetScaled(OffsetX, OffsetY);
				graphics.SetClipRect(-1000, -1000, 2000, 2000);
				graphics.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
				graphics.AccumulateOffsetScaled(0, -ScrollOffset);
			}
		}
	}

	/// <summary>
	/// ViewMode must be set before ChangeMode, which reads it to choose tab labels and the saved
	/// tab. TabIndex is then forced to 0 even if ChangeMode restored a saved tab. The extra
	/// requests, including the request for page 0, are sent only when the character's Bubble exists
	/// and its Id is not -1.
	/// </summary>
	public void EnterScreen()
	{
		ViewMode = EmptyItemKind;
		GameClient.GetInstance().SendCommandMinus117();
		if (Character.Current.Bubble != null && Character.Current.Bubble.Id != -1)
		{
			GameClient.GetInstance().SendCommandMinus119();
			GameClient.GetInstance().SendShopClanPage(0);
		}
		ChangeMode(0);
		TabIndex = 0;
		ResetScreen();
		MessageOverlay.BeginSourceTip();
	}

	/// <summary>
	/// In layoutMode 0 the panel sits at x=2 with ClipInsetX starting at PanelWidth and target
	/// IndentLimit 0, so UpdateScrolling slides it in from the right edge of the panel. In
	/// layoutMode 1 it is right-aligned. For example, with ScreenWidth 320 and Width 176:
	/// PanelWidth 172, PanelX 148, OffsetX 146, ClipInsetX -496 and IndentLimit 144.
	/// </summary>
	private void UpdateLayout()
	{
		if (layoutMode == 0)
		{
			PanelX = 2;
			PanelY = 30;
			PanelWidth = Width - 4;
			PanelHeight = Height - 52;
			ClipInsetX = PanelWidth;
			IndentLimit = 0;
			OffsetX = 0;
		}
		else if (layoutMode == 1)
		{
			PanelWidth = Width - 4;
			PanelX = GameMain.ScreenWidth - PanelWidth;
			PanelY = 30;
			PanelHeight = Height - 52;
			OffsetX = PanelX - 2;
			ClipInsetX = -(GameMain.ScreenWidth + Width);
			IndentLimit = GameMain.ScreenWidth - Width;
		}
		// ViewMode 4 subtracts 32 instead of 52, so its panel is 20 pixels taller.
		if (ViewMode == 4)
		{
			PanelHeight = Height - 32;
		}
	}

	/// <summary>
	/// Restores the tab saved in SelectedIndices for the current ViewMode, where -1 means none was
	/// saved and tab 0 is used. It then sizes the panel, picks the labels and recreates the per-tab
	/// arrays. The parameter shadows the field, which is why this.layoutMode is assigned
	/// explicitly.
	/// </summary>
	public void ChangeMode(int layoutMode)
	{
		TabIndex = 0;
		if (SelectedIndices[ViewMode] != -1)
		{
			TabIndex = SelectedIndices[ViewMode];
		}
		Width = BarWidth;
		Height = GameMain.ScreenHeight;
		OffsetY = 0;
		RowHeight = HitWidth;
		this.layoutMode = layoutMode;
		LayoutPanels();
		TabLabels = LabelGroups[ViewMode];
		// Wide tab strips use narrower columns: more than four tabs get 35 pixels each, otherwise
		// 42.
		if (TabLabels.Length > 4)
		{
			ColumnWidth = 35;
		}
		else
		{
			ColumnWidth = 42;
		}
		// Centers the tab strip in the panel. With PanelX 2, PanelWidth 172 and four tabs of 42: 2
		// + 86 - 84 = 4. TabWidth is then (176 - 168) / 5 = 1 pixel of gap.
		menuLevel = PanelX + PanelWidth / 2 - TabLabels.Length * ColumnWidth / 2;
		TabWidth = (Width - TabLabels.Length * ColumnWidth) / (TabLabels.Length + 1);
		// Both arrays are rebuilt to match the tab count. UpdateScrolling writes
		// pageCounts[TabIndex] every frame, so TabIndex must stay below TabLabels.Length.
		SavedRowIndices = new int[TabLabels.Length];
		pageCounts = new int[TabLabels.Length];
		for (int i = 0; i < TabLabels.Length; i++)
		{
			// In compact layout each tab starts with no row selected (-1); otherwise row 0 is
			// selected.
			SavedRowIndices[i] = (GameMain.IsCompactLayout ? (-1) : 0);
		}
		// Unless ViewMode is CoinIconOffset or ChatPadding, all four quick slots are emptied, and
		// the bag item each one points to through SourceIndex is unmarked first.
		if (ViewMode != CoinIconOffset && ViewMode != ChatPadding)
		{
			if (Character.QuickSlots[0] != null)
			{
				Character.BagItems[Character.QuickSlots[0].SourceIndex].IsSelected = false;
				Character.QuickSlots[0] = null;
			}
			if (Character.QuickSlots[1] != null)
			{
				Character.BagItems[Character.QuickSlots[1].SourceIndex].IsSelected = false;
				Character.QuickSlots[1] = null;
			}
			if (Character.QuickSlots[2] != null)
			{
				Character.BagItems[Character.QuickSlots[2].SourceIndex].IsSelected = false;
				Character.QuickSlots[2] = null;
			}
			if (Character.QuickSlots[3] != null)
			{
				Character.BagItems[Character.QuickSlots[3].SourceIndex].IsSelected = false;
				Character.QuickSlots[3] = null;
			}
		}
	}

	/// <summary>
	/// Acts only when no display is active. It opens a numeric-input confirm menu whose OK and
	/// Cancel buttons report back to this panel with 7003 and 7005, then updates it once so it is
	/// laid out before drawing.
	/// </summary>
	public void InitializeChatHandler()
	{
		if (GameMain.ActiveDisplay == null)
		{
			GameMain.InputDialogBox = new ActionMenu();
			GameMain.InputDialogBox.ShowConfirmMenu(Strings.InputTitle, new MenuButton(Strings.GetOkText(), this, 7003, null), new MenuButton(Strings.GetCancelText(), this, 7005, null), TextInput.FieldTypeNumber);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
	}

	/// <summary>
	/// Loads the icons lazily and only once: six images, from /item/0.png to /item/5.png, indexed
	/// by row in DrawSlots.
	/// </summary>
	public static void LoadItemIcons()
	{
		if (FrameCache == null)
		{
			FrameCache = new Texture2[6];
			for (int i = 0; i < FrameCache.Length; i++)
			{
				FrameCache[i] = GameMain.LoadImageAsset("/item/" + i + ".png");
			}
		}
	}

	/// <summary>
	/// Has an empty body, so status text is ignored by this panel.
	/// </summary>
	public void OnStatusText(string message, string detail)
	{
	}

	/// <summary>
	/// Runs every frame. It pages on overscroll, eases the horizontal slide in ClipInsetX toward
	/// IndentLimit, closes the panel once it has slid out, applies fling momentum and eases
	/// ScrollOffset toward ScrollIndex. It finishes by saving the offset for the current tab.
	/// </summary>
	public void UpdateScrolling()
	{
		// Pulling more than 50 pixels past either end requests the previous or next page, wrapping
		// around: with MaxTier 3 and PageIndex 0, pulling above the top requests page 2. Clearing
		// NeedsRedraw allows only one request per pull.
		if (MaxTier > 1 && NeedsRedraw && !MessageOverlay.IsVisible)
		{
			if (ScrollOffset < -50)
			{
				NeedsRedraw = false;
				if (PageIndex <= 0)
				{
					GameClient.GetInstance().SendShopClanPage((sbyte)(MaxTier - 1));
				}
				else
				{
					GameClient.GetInstance().SendShopClanPage((sbyte)(PageIndex - 1));
				}
			}
			else if (ScrollOffset > MaxScroll + 50)
			{
				NeedsRedraw = false;
				if (PageIndex >= MaxTier - 1)
				{
					GameClient.GetInstance().SendShopClanPage(0);
				}
				else
				{
					GameClient.GetInstance().SendShopClanPage((sbyte)(PageIndex + 1));
				}
			}
		}
		// Does the same wrap-around paging per tab. ItemCounts holds the current page,
		// CategoryCounts the page count, and SlotIds identifies the tab to the server.
		if (ViewMode == 0 && NeedsRedraw && Equals(GameMain.MainPanel) && TabIndex < Character.pieceImageGrid.Length && CategoryCounts[TabIndex] > 1 && !MessageOverlay.IsVisible && CategoryCounts[TabIndex] > 1 && !IsAnimating)
		{
			if (ScrollOffset < -50)
			{
				NeedsRedraw = false;
				if (ItemCounts[TabIndex] <= 0)
				{
					GameClient.GetInstance().SendTabPage((sbyte)SlotIds[TabIndex], (sbyte)(CategoryCounts[TabIndex] - 1));
				}
				else
				{
					GameClient.GetInstance().SendTabPage((sbyte)SlotIds[TabIndex], (sbyte)(ItemCounts[TabIndex] - 1));
				}
			}
			else if (ScrollOffset > MaxScroll + 50)
			{
				NeedsRedraw = false;
				if (ItemCounts[TabIndex] >= CategoryCounts[TabIndex] - 1)
				{
					GameClient.GetInstance().SendTabPage((sbyte)SlotIds[TabIndex], 0);
				}
				else
				{
					GameClient.GetInstance().SendTabPage((sbyte)SlotIds[TabIndex], (sbyte)(ItemCounts[TabIndex] + 1));
				}
			}
		}
		// Eases the slide: four times the remaining distance is added to SlideMomentum, and one
		// eighth of that moves ClipInsetX. For example, ClipInsetX 172 toward 0 from rest adds
		// -688, which moves it by -86 to 86. The AND with IconMarginLeft keeps only those bits of
		// the accumulator for the next frame.
		if (ClipInsetX != IndentLimit && !isDragging)
		{
			SlideDelta = IndentLimit - ClipInsetX << 2;
			SlideMomentum += SlideDelta;
			ClipInsetX += SlideMomentum >> 3;
			SlideMomentum &= IconMarginLeft;
		}
		// Snaps to the target once within CornerSize, so the easing does not creep forever.
		if (GameHelper.AbsoluteValueB(IndentLimit - ClipInsetX) < CornerSize)
		{
			ClipInsetX = IndentLimit;
		}
		// A dirty flag retargets the slide to PanelWidth, which moves the panel back out.
		if (IsDirty)
		{
			IsDirty = false;
			IndentLimit = PanelWidth;
		}
		// Once the slide-out has finished in layoutMode 0, the panel closes. ViewMode 7 also
		// releases the frame cache before OnLeave.
		if (IndentLimit >= PanelWidth - CornerSize && ClipInsetX >= PanelWidth - CornerSize && layoutMode == 0)
		{
			IsExpanded = false;
			if (ViewMode == 7)
			{
				ClearFrameCache();
			}
			OnLeave();
		}
		// A fling moves ScrollIndex by MomentumValue / 100 per frame, so 1000 moves it 10 pixels,
		// clamped to the range 0 to MaxScroll. ScrollOffset follows directly only on frames that
		// were not clamped. Momentum then decays by 9/CornerSize and stops inside ±100.
		if (MomentumValue != 0 && !isDragging)
		{
			ScrollIndex += MomentumValue / 100;
			if (ScrollIndex < 0)
			{
				ScrollIndex = 0;
			}
			else if (ScrollIndex > MaxScroll)
			{
				ScrollIndex = MaxScroll;
			}
			else
			{
				ScrollOffset = ScrollIndex;
			}
			MomentumValue = MomentumValue * 9 / CornerSize;
			if (MomentumValue < 100 && MomentumValue > -100)
			{
				MomentumValue = 0;
			}
		}
		// Eases ScrollOffset toward ScrollIndex, using visibleRows as the delta and maxScroll as a
		// carry accumulator. With a gap of 100 from rest, the accumulator reaches 400 and the
		// offset moves 25.
		if (ScrollOffset != ScrollIndex && !isDragging)
		{
			visibleRows = ScrollIndex - ScrollOffset << 2;
			maxScroll += visibleRows;
			ScrollOffset += maxScroll >> 4;
			maxScroll &= IconMarginLeft;
		}
		pageCounts[TabIndex] = ScrollOffset;
	}

	/// <summary>
	/// Shows a two-line centered hint and returns when FriendList is empty. Otherwise it loops over
	/// RowCount rows and casts each FriendList entry to Character, with the same selection
	/// expansion and transform restore as DrawSlots.
	/// </summary>
	private void DrawPlayerList(UiDrawer graphics)
	{
		graphics.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		graphics.AccumulateOffsetScaled(0, -ScrollOffset);
		if (FriendList.LengthOrZero() == 0)
		{
			TextStyle.PaletteStyle14.DrawText(graphics, "Bạn có thể kết bạn bằng cách chọn", PanelX + PanelWidth / 2, PanelY + PanelHeight / 2 - CornerSize, 2);
			TextStyle.PaletteStyle14.DrawText(graphics, "menu Kết bạn trong phòng chờ", PanelX + PanelWidth / 2, PanelY + PanelHeight / 2 + CornerSize, 2);
			return;
		}
		for (int i = 0; i < RowCount; i++)
		{
			Character player = (Character)FriendList.ReadAt(i);
			int rowX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int labelOffset = 32;
			int rowInnerHeight = RowHeight - 1;
			int textX = PanelX + labelOffset;
			int rowY = PanelY + i * RowHeight;
			int barHeight = RowHeight - 1;
			TextStyle levelStyle = TextStyle.PaletteStyle14;
			if (i == selectedIndex)
			{
				barHeight = BaseItemHeight;
				levelStyle = TextStyle.PaletteStyle18;
				graphics.SetClipRect(2 + OffsetX, rowY, PanelWidth, rowInnerHeight + ExpandOffset);
			}
			if (i > selectedIndex)
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			graphics.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
			graphics.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
			// The selected row shows the full character facing direction 0, lower in the row, but
			// only while IsAnimating; other rows draw sprites only.
			if (i != selectedIndex)
			{
				player.DrawSprites(graphics, rowX + IconMarginLeft, iconY + IconOffsetY);
			}
			else if (IsAnimating)
			{
				player.Direction = 0;
				player.Render(graphics, rowX + IconMarginLeft, iconY + 35);
			}
			else
			{
				player.DrawSprites(graphics, rowX + IconMarginLeft, iconY + IconOffsetY);
			}
			((i == selectedIndex) ? TextStyle.PaletteStyle4 : TextStyle.PaletteStyle6).DrawText(graphics, player.Name, textX + IconMarginLeft, rowY + 1, 0);
			levelStyle.DrawText(graphics, player.GetLevelName(), textX + 5, rowY + ArmorItemType, 0);
			// OnlineStatus 0, 1 and 2 each draw a 7x7 region of SelectionImage, chosen by a
			// different second coordinate; any other status draws no badge.
			if (player.OnlineStatus == 0)
			{
				graphics.DrawSpriteScaledRotated(SelectionImage, 0, 0, 7, 7, 0, rowX + labelOffset + 5, rowY + 3, 0, true);
			}
			if (player.OnlineStatus == 1)
			{
				graphics.DrawSpriteScaledRotated(SelectionImage, 0, BadgeWidth, 7, 7, 0, rowX + labelOffset + 5, rowY + 3, 0, true);
			}
			if (player.OnlineStatus == 2)
			{
				graphics.DrawSpriteScaledRotated(SelectionImage, 0, 7, 7, 7, 0, rowX + labelOffset + 5, rowY + 3, 0, true);
			}
			SpriteCache.DrawTileDefault(graphics, player.AudioClipId, PanelWidth - CornerSize, rowY + rowInnerHeight / 2, 0, 3, true);
			if (player.Bubble != null && player.Bubble.Attack != 0)
			{
				player.DrawAt(graphics, PanelWidth - BottomMargin, rowY + rowInnerHeight / 2);
			}
			if (i == selectedIndex)
			{
				DrawStatePanel(graphics, 2 + OffsetX, rowY + RowHeight - 1);
				graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
				graphics.AccumulateOffsetScaled(-ClipInsetX, 0);
				graphics.AccumulateOffsetScaled(OffsetX, OffsetY);
				graphics.SetClipRect(-1000, -1000, 2000, 2000);
				graphics.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
				graphics.AccumulateOffsetScaled(0, -ScrollOffset);
			}
		}
	}

	/// <summary>
	/// Clears the selection and sets one row per backpack slot. With no slots, RowCount stays 0 and
	/// the scroll limits are not recomputed.
	/// </summary>
	public void RefreshList2()
	{
		HasSelection = false;
		RowCount = 0;
		if (BackpackSlots != null)
		{
			RowCount = BackpackSlots.Length;
			ResetScrollLimits();
		}
	}

	/// <summary>
	/// Rows 0 and 1 are not equipment, so row n maps to EquippedSlots[n - 2]. With three equipped
	/// slots, rows 2 to 4 return an entry, and rows below 2 (including -1) or above 4 return null.
	/// </summary>
	public ActorRecord GetSelectedEntry()
	{
		if (selectedIndex < 2)
		{
			return null;
		}
		if (selectedIndex > EquippedSlots.Length + 1)
		{
			return null;
		}
		return EquippedSlots[selectedIndex - 2];
	}

	/// <summary>
	/// Fills the tables once, when the type is first used. Each tab label is a pair of strings, and
	/// some second parts are empty.
	/// </summary>
	static InventoryPanel()
	{
		MaxPartySlots = 4;
		DefaultPadding = 50;
		PanelPadding = 50;
		ItemCategoryNames = new string[4][]
		{
			new string[2] { "Vật", "phẩm" },
			new string[2] { "Trang", "bị" },
			new string[2] { "Đặc", "biệt" },
			new string[2] { "Biệt", "đội" }
		};
		AllCategoryNames = new string[5][]
		{
			new string[2] { "Vật", "phẩm" },
			new string[2] { "Trang", "bị" },
			new string[2] { "Đặc", "biệt" },
			new string[2] { "Biệt", "đội" },
			new string[2] { "Hành", "Trang" }
		};
		DefaultCategory = 0;
		ChestTabNames = new string[3][]
		{
			new string[2] { "Rương", "Đồ" },
			new string[2] { "Ba lô", string.Empty },
			new string[2] { "Hành", "Trang" }
		};
		BagTabNames = new string[2][]
		{
			new string[2] { "Rương", "Đồ" },
			new string[2] { "Ba lô", string.Empty }
		};
		FunctionTabNames = new string[2][]
		{
			new string[2] { "Ba lô", string.Empty },
			new string[2] { "Chức", "Năng" }
		};
		EquipTabNames = new string[4][]
		{
			new string[2] { "Trang", "bị" },
			new string[2] { "Ba lô", string.Empty },
			new string[2] { "Rương", "Đồ" },
			new string[2] { "Chức", "Năng" }
		};
		ZoneNames = new string[1][]
		{
			new string[2] { "Khu", "Vực" }
		};
		MapNames = new string[1][]
		{
			new string[2] { "Bản", "đồ" }
		};
		EmptyLabels = new string[1][]
		{
			new string[2] { string.Empty, string.Empty }
		};
		GemTabNames = new string[2][]
		{
			new string[2] { "Đính", "ngọc" },
			new string[2] { "Nhập", "ngọc" }
		};
		GemActionNamesFull = new string[3][]
		{
			new string[2] { "Đính", "ngọc" },
			new string[2] { "Nhập", "ngọc" },
			new string[2] { "Hành", "Trang" }
		};
		ColorRampRed = new int[6] { 18687, 16869, 15052, 13235, 11161, 9344 };
		ColorRampOrange = new int[6] { 45824, 39168, 32768, 26112, 19712, 13056 };
		ColorRampYellow = new int[6] { 16744192, 15037184, 13395456, 11753728, 10046464, 8404992 };
		ColorRampGreen = new int[6] { 13500671, 12058853, 10682572, 9371827, 7995545, 6684800 };
		ColorRampBlue = new int[6] { 16711705, 15007767, 13369364, 11730962, 10027023, 8388621 };
		// Groups the five six-entry ramps so that a ramp index from 0 to 4 selects one of them.
		ColorRamps = new int[5][]
		{
			ColorRampRed,
			ColorRampOrange,
			ColorRampYellow,
			ColorRampGreen,
			ColorRampBlue
		};
		CachedCounts = new int[6] { 2, 1, 1, 1, 1, 1 };
		// The six frame tables each hold 13 entries, so a shared index from 0 to 12 is valid in
		// every one.
		NormalFrames = new int[13]
		{
			21, 0, 1, 2, 24, 3, 4, 5, 6, 27,
			28, 29, 30
		};
		HoverFrames = new int[13]
		{
			24, 28, 92, 81, 49, 80, 131, 154, 199, 85,
			154, 208, 218
		};
		PressedFrames = new int[13]
		{
			27, 63, 48, 96, 98, 131, 137, 95, 36, 203,
			188, 167, 123
		};
		DisabledFrames = new int[13]
		{
			22, 7, 8, 9, 25, 11, 12, 13, 10, 31,
			32, 33, 34
		};
		SelectedFrames = new int[13]
		{
			42, 26, 55, 29, 46, 115, 139, 188, 168, 145,
			198, 219, 203
		};
		FocusFrames = new int[13]
		{
			62, 11, 110, 167, 208, 67, 37, 67, 9, 192,
			202, 99, 156
		};
		EmptyLevelIds = new int[0];
		EmptyCosts = new int[0];
		EmptyRewards = new int[0];
		BarWidth = 176;
		ViewHeight = 88;
		MenuItemNames = new string[4] { "0", "100-1000", "1000-10000", "10000-50000" };
		ButtonWidth = 140;
		ListWidth = 160;
		FrameCycle = 28;
		SelectedTabIndex = 0;
		PendingIndex = 0;
		// Matches the -1 the panel uses for "no row selected".
		NoSelection = -1;
		InitialStage = 0;
		MaxLevelCount = 6;
		MainMenuItems = new string[4] { string.Empty, "Chọn chiến trường", "Chọn tiền cược", "Thoát" };
		CurrentRoomLabel = string.Empty;
		// Reads the Strings label sets at type initialization, so later changes to those sets are
		// seen only if the same arrays are modified.
		DefaultLabels = new string[3][]
		{
			Strings.LabelSetA,
			Strings.LabelSetB,
			Strings.LabelSetC
		};
	}

	private void OnDeactivate()
	{
	}

	/// <summary>
	/// Counts seven fixed rows plus one per bag item: 10 bag items give 17 rows.
	/// </summary>
	private void RebuildFriendList()
	{
		ItemInfo2[] items = Character.BagItems;
		RowCount = 7 + items.Length;
		ResetScrollLimits();
	}

	private void ResetData()
	{
		HandleInput4();
		HandleScrollInput();
	}

	/// <summary>
	/// Ends the selection animation, clamps ScrollIndex and collapses the expanded row before
	/// acting on the selection.
	/// </summary>
	private void ConfirmSelection2()
	{
		GameplayScreen.IsCursorVisible = false;
		IsAnimating = false;
		if (ScrollIndex > MaxScroll)
		{
			ScrollIndex = MaxScroll;
		}
		ExpandOffset = (AnimOffsetX = 0);
		if (selectedIndex != -1)
		{
			// Row 0 only raises notification 1094.
			if (selectedIndex == 0)
			{
				Notify(1094, null);
				return;
			}
			RatioStateEvaluator entry = (RatioStateEvaluator)InventoryList.ReadAt(selectedIndex);
			// An Alpha of -1 means the entry has nothing to act on. A Beta of -1 first requests an
			// empty room of kind Gamma, and otherwise the existing room Beta is joined. The room
			// label and codes are stored in both cases.
			if (entry.Alpha != -1)
			{
				if (entry.Beta == -1)
				{
					GameClient.GetInstance().SendEmptyRoomRequest(1, entry.Gamma, null);
				}
				CurrentRoomLabel = Strings.GetRoomText() + " " + entry.Beta;
				RoomScreen.ReserveCode = entry.Alpha;
				RoomScreen.MapKind = entry.Gamma;
				if (entry.Beta != -1)
				{
					GameClient.GetInstance().SendClanMemberAction(entry.Alpha, entry.Beta, string.Empty);
				}
				MessageOverlay.BeginSourceTip();
			}
		}
	}
}
