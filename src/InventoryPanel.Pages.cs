/*
 * Sets up and draws the pages of a list panel. RefreshLayout2 picks the row count, title and
 * button set from the panel's mode, the current character's Bubble and Role, then clamps the
 * scroll position to the content height. The init methods set ViewMode or row counts and call
 * ResetScrollLimits. The Open, Register and Subscribe methods build small menus or dialogs whose
 * buttons carry numeric command ids back to this panel. The draw methods lay rows out at RowHeight
 * steps, grow the selected row to BaseItemHeight, and push later rows down by ExpandOffset.
 */
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Only the first true mode among HasSlots, IsMenuMode and IsPageMode sets the row count and
	/// title. Buttons are then chosen separately, and the scroll offset is recomputed last so it
	/// matches the new RowCount.
	/// </summary>
	public void RefreshLayout2()
	{
		if (this.HasSlots)
		{
			// Two rows are added to the equipped slot count, so a null array still gives 2 rows
			// and 5 slots give 7.
			this.RowCount = ((this.EquippedSlots != null) ? (this.EquippedSlots.Length + 2) : 2);
			this.ActiveLabel = Strings.SlotsTitle();
		}
		else if (this.IsMenuMode)
		{
			this.Footer = string.Empty;
			this.RowCount = ((this.BackpackInventory != null) ? (this.BackpackInventory.LengthOrZero() + 2) : 2);
			this.ActiveLabel = Strings.MembersLabel();
		}
		else if (this.IsPageMode)
		{
			// Chat entries take rows from 2 onward; DrawPreview relies on this when it reads entry
			// selectedIndex - 2.
			this.RowCount = ChatEntry.AllEntries.LengthOrZero() + 2;
			this.ActiveLabel = Strings.ChatListTitle();
			this.Footer = string.Empty;
		}
		// Without a Bubble, the create and find buttons are shown whatever the mode.
		if (Character.Current.Bubble == null)
		{
			this.ButtonLabels = new string[][]
			{
				Strings.CreateGroupButton(),
				Strings.FindGroupButton()
			};
		}
		else if (!this.IsMenuMode)
		{
			// With more than one BackpackInventory entry, a view-members button is offered next to
			// leave.
			if (this.BackpackInventory.LengthOrZero() > 1)
			{
				this.ButtonLabels = new string[][]
				{
					Strings.ViewMembersButton(),
					Strings.LeaveGroupButton()
				};
			}
			else
			{
				this.ButtonLabels = new string[][]
				{
					Strings.LeaveGroupButton()
				};
			}
		}
		else if (Character.Current.Role > 0)
		{
			// A Role above 0 gets only invite and kick. Role 0 also gets settings and disband, and
			// kick only when BackpackInventory has more than one entry.
			this.ButtonLabels = new string[][]
			{
				Strings.InviteButton(),
				Strings.KickButton()
			};
		}
		else if (this.BackpackInventory.LengthOrZero() > 1)
		{
			this.ButtonLabels = new string[][]
			{
				Strings.InviteButton(),
				Strings.KickButton(),
				Strings.SettingsButton(),
				Strings.DisbandButton()
			};
		}
		else
		{
			this.ButtonLabels = new string[][]
			{
				Strings.InviteButton(),
				Strings.SettingsButton(),
				Strings.DisbandButton()
			};
		}
		// For example, 10 rows of 30 in a 200-high panel give 100. Content that fits gives a
		// negative value, which is clamped to 0.
		this.MaxScroll = this.RowCount * this.RowHeight - this.PanelHeight;
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		// pageCounts holds a saved offset per tab and is read only when TabIndex is inside the
		// array. The result is then clamped to 0..MaxScroll, with ScrollIndex kept equal to
		// ScrollOffset.
		if (this.pageCounts != null && this.TabIndex <= this.pageCounts.Length - 1)
		{
			this.ScrollOffset = (this.ScrollIndex = this.pageCounts[this.TabIndex]);
		}
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollIndex = 0);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollIndex = this.MaxScroll);
		}
	}

	/// <summary>
	/// Builds one text in which each line starts with a |n| tag: the title, the wrapped subtitle
	/// lines, a "--" line, summary, Hp/Morale and a creation date. The text is then handed to
	/// SetMessage.
	/// </summary>
	public void PostItemDetails(ActorRecord record)
	{
		string text = "|0|" + record.Title;
		// Subtitle wrapping leaves 60 pixels of the panel width unused.
		string[] lines = TextStyle.PaletteStyle17.WrapTextList(record.Subtitle, this.PanelWidth - 60);
		for (int i = 0; i < lines.Length; i++)
		{
			text = text + "\n|1|" + lines[i];
		}
		string previous = text + "\n--";
		text = previous + "\n|0|" + Strings.SummaryLabel() + ": " + record.Summary;
		previous = text;
		text = previous + "\n|0|" + Strings.MembersLabel() + ": " + record.Hp.ToString() + "/" + record.Morale.ToString();
		previous = text;
		// Defense is passed to FormatUnixDate, so it is read as a unix timestamp.
		text = previous + "\n|3|" + Strings.CreatedLabel() + ": " + DataFormatUtils.FormatUnixDate(record.Defense);
		GameHelper.LogDebugMessage("chat= " + text);
		this.SetMessage(text, null);
	}

	/// <summary>
	/// selectedIndex -1 means no row is selected, and then nothing is sent.
	/// </summary>
	private void HandleCancel()
	{
		if (this.selectedIndex != -1)
		{
			this.Notify(-151, null);
		}
	}

	/// <summary>
	/// Gives the selected row a one-button menu with command 1092, clears ExpandedLabels and
	/// rebuilds the wrapped lines. It then sizes the expanded row.
	/// </summary>
	private void OpenFireMapMenu()
	{
		if (this.selectedIndex != -1)
		{
			this.ActiveMenu = new ObjectList("cmd do fire map");
			this.ActiveMenu.Attach(new MenuButton(Strings.ConfirmLabel(), this, 1092, null));
			this.ExpandedLabels = null;
			this.BuildWrappedLines();
			// The 33 is added only when the menu has items. With RowHeight 30 and one button, the
			// height is 54 + 33 + 30 = 117.
			this.BaseItemHeight = 54 + ((this.ActiveMenu.LengthOrZero() <= 0) ? 0 : 33) + this.RowHeight;
			this.ExpandOffset = 0;
			// This is how far the selected row grows past a plain row's drawn height of RowHeight
			// - 1: with 117 and 30, it is 88. ExpandOffset starts at 0, so nothing is shifted yet.
			this.AnimOffsetX = this.BaseItemHeight - (this.RowHeight - 1);
		}
	}

	private void RegisterPurchaseCallbacks()
	{
		// Opens a name prompt whose confirm and cancel buttons send 2004 and 2005 to this panel.
		GameMain.InputDialogBox.ShowConfirmMenu(Strings.EnterNamePrompt(), new MenuButton(Strings.ConfirmLabel(), this, 2004, null), new MenuButton(Strings.CancelLabel(), this, 2005, null), TextInput.FieldTypeDefault);
		GameMain.InputDialogBox.MainItem.IsFocused = true;
		GameMain.InputDialogBox.Update();
		// The focus flag is cleared only after Update has run with focus on, and only on a compact
		// layout with ScaleFactor above 1.
		if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
		{
			GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
		}
	}

	public void ResetSelections()
	{
		// Keeps one selection per label group, each starting at -1 for none.
		this.SelectedIndices = new int[this.LabelGroups.Length];
		for (int i = 0; i < this.SelectedIndices.Length; i++)
		{
			this.SelectedIndices[i] = -1;
		}
	}

	public void InitializeItemPage()
	{
		this.ViewMode = 27;
		this.ChangeMode(0);
		// RowCount must be set before ResetScrollLimits, which works from the new count.
		this.RowCount = InventoryPanel.MenuItemNames.Length;
		this.ResetScrollLimits();
	}

	private void InitializeListPage()
	{
		// Tab 0 lists BoxItems and every other tab lists EmptyItems.
		if (this.TabIndex == 0)
		{
			this.RowCount = Character.BoxItems.Length;
		}
		else
		{
			this.RowCount = Character.EmptyItems.Length;
		}
		this.ResetScrollLimits();
	}

	/// <summary>
	/// Clips to the panel and shifts everything up by ScrollOffset. Row i sits at PanelY + i *
	/// RowHeight, and rows after the selected one move down by ExpandOffset. Row 0 also gets an
	/// arrow, a "10" label and a cursor sprite, with its text indented 30 instead of 5.
	/// </summary>
	private void DrawMenuList(UiDrawer drawer)
	{
		drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
		if (this.ItemList.LengthOrZero() == 0)
		{
			return;
		}
		for (int i = 0; i < this.ItemList.LengthOrZero(); i++)
		{
			int rowX = this.PanelX;
			int rowY = this.PanelY + i * this.RowHeight;
			int innerHeight = this.RowHeight - 1;
			int boxY = this.PanelY + i * this.RowHeight;
			int boxHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (i == this.selectedIndex)
			{
				boxHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle18;
				// The selected row gets its own clip of RowHeight - 1 + ExpandOffset, so only the
				// grown part shows.
				drawer.SetClipRect(2 + this.OffsetX, boxY, this.PanelWidth, innerHeight + this.ExpandOffset);
			}
			if (i > this.selectedIndex)
			{
				rowY += this.ExpandOffset;
				boxY += this.ExpandOffset;
			}
			drawer.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
			drawer.DrawFilledRect(2 + this.OffsetX, boxY, InventoryPanel.BarWidth, boxHeight, true);
			if (this.ItemList.LengthOrZero() > 0)
			{
				if (i == 0)
				{
					drawer.DrawSpriteWithFlags(InventoryPanel.ArrowSprite, rowX + 2, rowY + 2, 0, true);
					TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, "10", this.PanelX + InventoryPanel.BarWidth - 30, rowY + 5, 0, TextStyle.PaletteStyle14);
					drawer.DrawSpriteWithFlags(InventoryPanel.CursorSprite, this.PanelX + InventoryPanel.BarWidth - 21, rowY + 6, 0, true);
				}
				MenuEntry entry = (MenuEntry)this.ItemList.ReadAt(i);
				style.DrawText(drawer, entry.Title, rowX + ((i == 0) ? 30 : 5), boxY + ((i == 0) ? 5 : 1), 0);
				// The second line of the selected row is hidden while IsAnimating is set.
				if (i != this.selectedIndex || !this.IsAnimating)
				{
					style.DrawText(drawer, this.ChatLines[i] + string.Empty, rowX + ((i == 0) ? 30 : 5), boxY + 11, 0);
				}
			}
			if (i == this.selectedIndex)
			{
				this.DrawStatePanel(drawer, 2 + this.OffsetX, boxY + this.RowHeight - 1);
				// After the state panel is drawn, the drawer offset is rebuilt and the panel clip
				// and scroll shift are applied again, so later rows draw in list coordinates.
				drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.AccumulateOffsetScaled(-this.ClipInsetX, 0);
				drawer.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
				drawer.SetClipRect(-1000, -1000, 2000, 2000);
				drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
				drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
			}
		}
	}

	private void DrawPreview(UiDrawer drawer)
	{
		if (this.TabIndex != 0)
		{
			return;
		}
		// Without a Bubble, only a centered message is drawn. Tabs other than 0 draw nothing at
		// all.
		if (Character.Current.Bubble == null)
		{
			TextStyle.PaletteStyle3.DrawText(drawer, Strings.NoGroupMessage(), this.PanelWidth / 2, 36, TextStyle.StyleSlotTwo);
			return;
		}
		// In page mode, a chat entry is shown only for selectedIndex from 2 to RowCount - 1, so
		// row 2 shows entry 0.
		if (!this.IsPageMode)
		{
			if (!this.IsMenuMode)
			{
				ActorRecord bubble = Character.Current.Bubble;
				if (bubble != null)
				{
					TextStyle.PaletteStyle3.DrawText(drawer, bubble.Title, this.Width / 2, 32, TextStyle.StyleSlotTwo);
					MarqueeAnimator.ScrollFrame27(drawer, bubble.Subtitle, 0, 44, this.PanelWidth - 5, this.RowHeight, TextStyle.PaletteStyle18);
					return;
				}
			}
			else
			{
				// OverrideItem, when set, is shown instead of the character's Bubble.
				ActorRecord record = ((this.OverrideItem == null) ? Character.Current.Bubble : this.OverrideItem);
				TextStyle.PaletteStyle3.DrawText(drawer, record.Title, 5, 32, TextStyle.StyleSlotZero);
				TextStyle.PaletteStyle18.DrawText(drawer, Strings.LevelLabel() + " " + record.Experience.ToString(), this.Width - 5, 32, TextStyle.StyleSlotOne);
				TextStyle.PaletteStyle18.DrawText(drawer, Strings.SummaryLabel() + ": " + record.Summary, 5, 44, TextStyle.StyleSlotZero);
				TextStyle.PaletteStyle13.DrawText(drawer, record.Hp.ToString() + "/" + record.Morale.ToString(), this.Width - 5, 44, TextStyle.StyleSlotOne);
				return;
			}
		}
		else if (this.selectedIndex >= 2 && this.selectedIndex <= this.RowCount - 1)
		{
			((ChatEntry)ChatEntry.AllEntries.ReadAt(this.selectedIndex - 2)).Draw(drawer, 5, 32, true);
		}
	}

	public void InitializeShopPage()
	{
		this.ViewMode = 22;
		this.ChangeMode(0);
		// RowHeight is fixed at 50 before the limits are recomputed.
		this.RowHeight = 50;
		this.RowCount = this.ExpandedMenu.LengthOrZero();
		this.ResetScrollLimits();
	}

	private void SubscribeEvents()
	{
		// Shows a yes/cancel confirmation whose buttons send 6002 and 6003 to this panel.
		GameMain.ShowConfirmDialog(Strings.LeaveGroupQuestion(), new MenuButton(Strings.YesLabel(), this, 6002, null), new MenuButton(Strings.CancelLabel(), this, 6003, null));
	}

	private void OpenExchangeMenu()
	{
		if (this.selectedIndex != -1)
		{
			this.ActiveMenu = new ObjectList("command fire money");
			// Row 3 gets a different button label, but both labels send the same command, 1084.
			if (this.selectedIndex == 3)
			{
				this.ActiveMenu.Attach(new MenuButton("Đổi", this, 1084, null));
			}
			else
			{
				this.ActiveMenu.Attach(new MenuButton("Nạp tiền", this, 1084, null));
			}
			this.SetMessage(string.Empty, null);
		}
	}

	/// <summary>
	/// Draws every row up to RowCount with item icons, names, quantities, prices and a durability
	/// mark. The selected row is expanded as in DrawMenuList and ends with DrawShopDetails.
	/// </summary>
	private void DrawItemList2(UiDrawer drawer)
	{
		drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
		drawer.SetTintOpaque(0);
		for (int i = 0; i < this.RowCount; i++)
		{
			int rowX = this.PanelX;
			int rowY = this.PanelY + i * this.RowHeight;
			int iconWidth = 32;
			int innerHeight = this.RowHeight - 1;
			int textX = this.PanelX + iconWidth;
			int boxY = this.PanelY + i * this.RowHeight;
			int boxHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (i == this.selectedIndex)
			{
				boxHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle13;
				drawer.SetClipRect(2 + this.OffsetX, boxY, this.PanelWidth, innerHeight + this.ExpandOffset);
			}
			// Rows 0 to 6 show worn items and rows from 7 onward show stored items at index i - 7.
			// A worn row past the end of EquippedItems gets a null item, so it is drawn as an empty
			// bar.
			ItemInfo2 item = (i >= 7) ? Character.BagItems[i - 7] : ((i <= Character.EquippedItems.Length - 1) ? Character.EquippedItems[i] : null);
			if (i > this.selectedIndex)
			{
				rowY += this.ExpandOffset;
				boxY += this.ExpandOffset;
			}
			// The bar tint is chosen in order: selected row, then any worn row, then a locked
			// stored item. A tradable stored item gets its own tint only while MainPanel's
			// ViewMode is 19 or 20.
			int color = 11657202;
			if (i == this.selectedIndex)
			{
				color = 24725;
			}
			else if (i < 7)
			{
				color = 14281983;
			}
			else if (Character.BagItems[i - 7] != null)
			{
				if (Character.BagItems[i - 7].IsLocked)
				{
					color = 16755251;
				}
				else if (GameMain.MainPanel != null && (GameMain.MainPanel.ViewMode == 19 || GameMain.MainPanel.ViewMode == 20) && Character.BagItems[i - 7].IsTradable)
				{
					color = 8967679;
				}
			}
			drawer.SetTintOpaque(color);
			drawer.DrawFilledRect(2 + this.OffsetX, boxY, InventoryPanel.BarWidth, boxHeight, true);
			if (item != null && item.Owner != null)
			{
				// The icon is centered in a 32-wide cell, moved 5 right for Kind 5 and 5 left for
				// Kind 10 or 12. For Kind 5 this gives rowX + 21.
				int iconX = rowX + iconWidth / 2 + ((item.Owner.Kind == 5) ? 5 : 0) + ((item.Owner.Kind == 10 || item.Owner.Kind == 12) ? (-5) : 0);
				int iconY = rowY + innerHeight / 2;
				SpriteCache.DrawTileDefault(drawer, item.Owner.IconId, iconX, iconY, 0, 3, true);
				this.DrawPlaceholder(iconX, iconY, 20, 20, item.UpgradeLevel, drawer);
				if (item.IsForSale)
				{
					this.DrawHole(drawer, this.OffsetX + this.PanelWidth - 13, rowY + 2);
					if (i == this.selectedIndex)
					{
						// Each price part is left out when it is 0 or less: SecondaryValue 0 and
						// PrimaryValue 500 give "500g".
						TextStyle.PaletteStyle18.DrawText(drawer, ((item.SecondaryValue <= 0) ? string.Empty : (item.SecondaryValue.ToString() + "n")) + ((item.PrimaryValue <= 0) ? string.Empty : (item.PrimaryValue.ToString() + "g")), this.OffsetX + this.PanelWidth - 24, boxY + 5, 1);
					}
					else
					{
						TextStyle.PaletteStyle14.DrawText(drawer, ((item.SecondaryValue <= 0) ? string.Empty : (item.SecondaryValue.ToString() + "n")) + ((item.PrimaryValue <= 0) ? string.Empty : (item.PrimaryValue.ToString() + "g")), this.OffsetX + this.PanelWidth - 24, boxY + 5, 1);
					}
				}
			}
			if (item != null && item.Owner != null)
			{
				int nameShift = (item.Owner.Kind == 5) ? 7 : 0;
				// " +N" is appended only for an UpgradeLevel above 0. Kind 5 names move 12 pixels
				// right, matching their shifted icon.
				style.DrawText(drawer, item.Owner.Name + ((item.UpgradeLevel <= 0) ? string.Empty : (" +" + item.UpgradeLevel.ToString())), textX + 5 + nameShift + ((item.Owner.Kind == 5) ? 5 : 0), boxY + 5, 0);
				if (item.Quantity > 1)
				{
					TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, item.Quantity.ToString() + string.Empty, rowX + 23, rowY + 10, 0, TextStyle.PaletteStyle14);
				}
				// Integer division maps Durability to a sprite frame: 100 gives 0, 50 gives 3, and
				// 0 to 19 give 5, which is clamped to 4.
				int grade = 5 - item.Durability / 20;
				if (grade == 5)
				{
					grade = 4;
				}
				drawer.DrawSpriteScaledRotated(InventoryPanel.CheckmarkSprite, 0, grade * InventoryPanel.IconMarginLeft, InventoryPanel.IconMarginLeft, InventoryPanel.IconMarginLeft, 0, this.PanelX + this.PanelWidth + 3, boxY + boxHeight + 3, UiDrawer.FlagFullWidth | UiDrawer.FlagFullHeight, true);
			}
			if (i == this.selectedIndex)
			{
				// Only the selected row draws its details, using the bar top and the item it
				// resolved, which may be null.
				this.DrawShopDetails(drawer, boxY, item);
			}
		}
	}
}
