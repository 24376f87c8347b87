using System;
using UnityEngine;
public partial class InventoryPanel : IStateNotifier
{
		/// <summary>
		/// Clears a strip 28 pixels high at y 30, inset one pixel on each side of the panel, then
		/// draws a caption centered at OffsetX + Width / 2 (Width &gt;&gt; 1) and y 38, chosen by
		/// ViewMode. Modes 3, 6, 15, 19, 20 and any value not listed leave the strip empty. Mode 21
		/// hands the strip to other draw methods instead of drawing text.
		/// </summary>
		private void DrawHint(UiDrawer drawer)
		{
			// The tint is set before the fill so that the rectangle below is drawn in it.
			drawer.SetTintOpaque(40416);
			drawer.DrawFilledRect(this.OffsetX + 1, 30, this.Width - 2, 28, false);
			switch (this.ViewMode)
			{
			case 0:
			case 1:
				// Tabs up to pieceImageGrid.Length - 1 get the paged caption, and any higher tab
				// falls to the fixed caption in the else branch. CategoryCounts and ItemCounts are
				// indexed by the same TabIndex, so each needs at least as many entries as
				// pieceImageGrid has rows.
				if (this.TabIndex <= Character.pieceImageGrid.Length - 1)
				{
					string text = "Chọn một vật phẩm";
					// The page suffix appears only when the category has more than one page.
					if (InventoryPanel.CategoryCounts[this.TabIndex] > 1)
					{
						// ItemCounts holds a zero-based page, so it is shown plus one: with
						// ItemCounts[tab] = 0 and CategoryCounts[tab] = 3, the text ends in "
						// (Trang 1/3)".
						text = text + " (Trang " + (InventoryPanel.ItemCounts[this.TabIndex] + 1) + "/" + InventoryPanel.CategoryCounts[this.TabIndex] + ")";
					}
					TextStyle.PaletteStyle18.DrawText(drawer, text, this.OffsetX + (this.Width >> 1), 38, 2);
				}
				else
				{
					TextStyle.PaletteStyle18.DrawText(drawer, "Trang bị", this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 2:
			case 4:
			case 5:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn một vật phẩm", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 3:
			case 6:
			case 15:
			case 19:
			case 20:
				break;
			case 7:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn tiềm năng", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 8:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn phòng để chơi", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 9:
				// A FriendList that LengthOrZero counts as empty gets its own caption instead of
				// the selection prompt.
				if (this.FriendList.LengthOrZero() == 0)
				{
					TextStyle.PaletteStyle18.DrawText(drawer, "Chưa có bạn bè", this.OffsetX + (this.Width >> 1), 38, 2);
				}
				else
				{
					TextStyle.PaletteStyle18.DrawText(drawer, "Chọn người chơi", this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 10:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn người chơi", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 11:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn nhiệm vụ", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 12:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn đội", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 13:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn thành viên", this.Width >> 1, 38, 2);
				break;
			case 14:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn mệnh giá", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 16:
				if (this.TabIndex == 0)
				{
					TextStyle.PaletteStyle18.DrawText(drawer, "Chọn một vật phẩm", this.OffsetX + (this.Width >> 1), 38, 2);
				}
				if (this.TabIndex == 1)
				{
					// The caption joins a string with LevelValue and RankValue: level 5 and rank 2
					// give "<text> 5-2".
					TextStyle.PaletteStyle18.DrawText(drawer, Strings.CFKPGLGBHGJ() + " " + GameMain.CharacterSelectScreen.LevelValue + "-" + GameMain.CharacterSelectScreen.RankValue, this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 17:
			case 26:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn bản đồ chiến đấu", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 18:
				TextStyle.PaletteStyle18.DrawText(drawer, "Bảng xếp hạng", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 21:
				// Each of tabs 0, 1 and 2 draws its own content into the strip, and any other tab
				// leaves it empty after the fill.
				if (this.TabIndex == 0)
				{
					this.DrawPreview(drawer);
				}
				if (this.TabIndex == 1)
				{
					this.DrawHeroStats(drawer);
				}
				if (this.TabIndex == 2)
				{
					this.DrawSlotDetails(drawer);
				}
				break;
			case 22:
				TextStyle.PaletteStyle18.DrawText(drawer, "Hoàn thành nhiệm vụ để nhận thưởng", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 23:
				if (this.TabIndex == 3)
				{
					TextStyle.PaletteStyle18.DrawText(drawer, Strings.FODBKBMGHLO() + " " + GameScreen.MapLayer, this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 24:
				// The header text is drawn only by the instance that is GameMain.MainPanel, and
				// only on tabs 0 or 1.
				if ((this.TabIndex == 0 || this.TabIndex == 1) && this.Equals(GameMain.MainPanel))
				{
					this.DrawHeaderText(drawer);
				}
				break;
			case 25:
				if (this.TabIndex == 0)
				{
					TextStyle.PaletteStyle18.DrawText(drawer, "Chọn khu vực", this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 27:
				TextStyle.PaletteStyle18.DrawText(drawer, "Chọn tiền cược", this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			case 28:
				// With no CurrentLevel set, the strip stays empty instead of reading a name.
				if (this.CurrentLevel != null)
				{
					TextStyle.PaletteStyle18.DrawText(drawer, this.CurrentLevel.Name, this.OffsetX + (this.Width >> 1), 38, 2);
				}
				break;
			case 29:
				TextStyle.PaletteStyle18.DrawText(drawer, GameBootstrap.MainHandler.Name, this.OffsetX + (this.Width >> 1), 38, 2);
				break;
			}
		}
		private void OnPacketReceived(MapData mapData)
		{
		}
		/// <summary>
		/// On the main panel, tab 0 opens the slot menu and returns at once. The sub panel on tab
		/// 0, and either panel on tab 1, reads the item at selectedIndex from that panel's
		/// ConfirmMenu and builds a one-button menu. There is no return after that branch, so the
		/// sub panel on tab 0 goes on into the row checks below, which can replace ActiveMenu and
		/// PendingItem again.
		/// </summary>
		private void HandleSelect()
		{
			if (this.TabIndex == 0 && this.Equals(GameMain.MainPanel))
			{
				this.ShowSlotMenu();
				return;
			}
			else if ((this.TabIndex == 0 && this.Equals(GameMain.SubPanel)) || this.TabIndex == 1)
			{
				if (this.Equals(GameMain.SubPanel))
				{
					// The sub panel reads its own ConfirmMenu with GetItemAt, and the main panel's
					// list is read with PeekAt.
					this.PendingItem = (ItemInfo2)GameMain.SubPanel.ConfirmMenu.GetItemAt(this.selectedIndex);
				}
				else
				{
					this.PendingItem = (ItemInfo2)GameMain.MainPanel.ConfirmMenu.PeekAt(this.selectedIndex);
				}
				this.ActiveMenu = new ObjectList(string.Empty);
				// The button carries code -60 and the chosen item, which can be null.
				this.ActiveMenu.Attach(new MenuButton(Strings.FJDJEAIOFCI(), this, -60, this.PendingItem));
				// A found item is sent through SendShopReply. A null item clears MessageLog, so no
				// old text stays next to the menu.
				if (this.PendingItem != null)
				{
					this.SendShopReply(this.PendingItem);
				}
				else
				{
					this.MessageLog = null;
				}
			}
			if (this.TabIndex == 0)
			{
				// Rows are counted from the end of the list. With RowCount 10, row 8 starts the
				// chat handler, row 5 toggles IsClosing, row 9 can open the dialog, and any other
				// row opens a menu for a ReturnMenu item.
				if (this.selectedIndex == this.RowCount - 2)
				{
					if (!this.IsClosing)
					{
						this.InitializeChatHandler();
					}
				}
				else if (this.selectedIndex == this.RowCount - 5)
				{
					if (!this.IsActive)
					{
						// Turning IsClosing on sends trade action 2. Turning it off first closes
						// the menu and starts the sticky overlay, then sends action 8.
						this.IsClosing = !this.IsClosing;
						if (this.IsClosing)
						{
							GameClient.GetInstance().SendTradeAction(2, -1, -1, -1);
						}
						else
						{
							this.CloseMenu();
							MessageOverlay.BeginSourceSticky();
							GameClient.GetInstance().SendTradeAction(8, -1, -1, -1);
						}
					}
					else
					{
						// While IsActive is set, this row only clears that flag and leaves
						// IsClosing as it was.
						this.IsActive = false;
					}
				}
				else if (this.selectedIndex == this.RowCount - 1)
				{
					// The last row acts only when IsClosing is set, IsActive is clear and IsOpen
					// holds. It then shows a dialog whose buttons carry codes 90 and -30.
					if (this.IsClosing && !this.IsActive)
					{
						if (this.IsOpen)
						{
							GameMain.ShowPersistentDialog(Strings.HBACMOMGFMJ, new MenuButton(Strings.ECNHHMKNMGP(), this, 90, null), new MenuButton(Strings.GOELHOLLALC(), this, -30, null));
						}
					}
				}
				else if (!this.IsClosing)
				{
					// The other rows act only while IsClosing is false, and their button uses code
					// 128 rather than the -60 used above.
					this.PendingItem = (ItemInfo2)GameMain.MainPanel.ReturnMenu.GetItemAt(this.selectedIndex);
					this.ActiveMenu = new ObjectList(string.Empty);
					this.ActiveMenu.Attach(new MenuButton(Strings.FJDJEAIOFCI(), this, 128, this.PendingItem));
					if (this.PendingItem != null)
					{
						this.SendShopReply(this.PendingItem);
					}
					else
					{
						this.MessageLog = null;
					}
				}
			}
		}
		private void ShowGemMenu()
		{
			// A selectedIndex of -1 means nothing is selected. The index must also be below
			// RowCount, and the BackupSlots entry at it must not be null, before the two-button
			// menu (codes 2002 and 2003) opens.
			if (this.selectedIndex != -1 && this.selectedIndex < this.RowCount && Character.BackupSlots[this.selectedIndex] != null)
			{
				this.ActiveMenu = new ObjectList(string.Empty);
				this.ActiveMenu.Attach(new MenuButton("Nhập ngọc", this, 2002, null));
				this.ActiveMenu.Attach(new MenuButton("Hủy nhập", this, 2003, null));
				this.SendShopReply(Character.BackupSlots[this.selectedIndex]);
			}
		}
		private void OnLeave()
		{
			// The room list closed over the wait screen (no room, or none allowed): back to the lobby.
			if (this.ViewMode == 8 && GameMain.CurrentScreen is TipPanel)
			{
				MainMenuScreen3.GetInstance().Activate();
			}
		}
		public static void SetStatus(int statusCode, string label)
		{
			// A null label and an empty label both take the else branch, which builds the text
			// from statusCode.
			if (label != null && !label.Equals(string.Empty))
			{
				InventoryPanel.statusText = Strings.FODBKBMGHLO() + "Load Audio " + label;
				InventoryPanel.CurrentRoomLabel = label;
			}
			else
			{
				InventoryPanel.statusText = Strings.FODBKBMGHLO() + "\n" + statusCode;
				// Concatenating with string.Empty turns the code into text: statusCode 7 makes
				// CurrentRoomLabel "7".
				InventoryPanel.CurrentRoomLabel = statusCode + string.Empty;
			}
		}
		public TextLookup GetSelectedEntry3()
		{
			// The entry is read from ActiveSubList when one is set and from BackpackInventory
			// otherwise. A negative index or one past the end returns null: with a list of 3,
			// index 3 is above 3 - 1 and gives null.
			if (this.selectedIndex < 0)
			{
				return null;
			}
			if (this.selectedIndex > (this.ActiveSubList != null ? this.ActiveSubList : this.BackpackInventory).LengthOrZero() - 1)
			{
				return null;
			}
			if (this.ActiveSubList != null)
			{
				return (TextLookup)this.ActiveSubList.ReadAt(this.selectedIndex);
			}
			return (TextLookup)this.BackpackInventory.ReadAt(this.selectedIndex);
		}
		private void DrawMenuInfo(UiDrawer drawer)
		{
			// The four lines share x 60 and sit at y 4, 16, 27 and 38. The first uses a different
			// pair of text styles from the other three.
			TextStyle.PaletteStyle3.DrawTextWithStyle(drawer, "Chức năng", 60, 4, TextStyle.StyleSlotZero, TextStyle.PaletteStyle5);
			TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, "Ngọc rồng online", 60, 16, TextStyle.StyleSlotZero, TextStyle.PaletteStyle14);
			TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, "Phiên bản: 1.2.0", 60, 27, TextStyle.StyleSlotZero, TextStyle.PaletteStyle14);
			TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, "Tài khoản: demo_user", 60, 38, TextStyle.StyleSlotZero, TextStyle.PaletteStyle14);
		}
		private void UseItem()
		{
			if (this.selectedIndex == -1)
			{
				return;
			}
			// Key state is cleared before the tab check, so it is cleared even on tabs that then
			// return without acting.
			GameMain.ClearKeyStates();
			GameMain.ClearKeyDown();
			int num = this.TabIndex;
			if (num != 0)
			{
				return;
			}
			// Quantity is checked first, so an item with both Quantity and Price above zero raises
			// 1003 only. An item with neither raises nothing.
			if (Character.pieceImageGrid[this.TabIndex][this.selectedIndex].Quantity > 0)
			{
				this.Notify(1003, null);
				return;
			}
			if (Character.pieceImageGrid[this.TabIndex][this.selectedIndex].Price > 0)
			{
				this.Notify(1004, null);
			}
		}
		private void ShowLevelUp()
		{
			if (this.selectedIndex == -1 || this.selectedIndex >= this.RowCount)
			{
				return;
			}
			// With no potential points, a message is shown and no menu is built.
			if (this.Potential <= 0)
			{
				GameMain.ShowConfirmMessage("Bạn hãy tiếp tục chiến đấu để có thêm điểm tiềm năng.");
				return;
			}
			this.ActiveMenu = new ObjectList("cmd dofire level");
			if (this.Potential > 0)
			{
				this.ActiveMenu.Attach(new MenuButton("Tăng", this, 1060, null));
			}
			// HoverSlot 0 pre-highlights the first button. -1 leaves none highlighted when the
			// compact layout is on.
			if (!GameMain.IsCompactLayout)
			{
				this.HoverSlot = 0;
			}
			else
			{
				this.HoverSlot = -1;
			}
			if (this.Potential > 0)
			{
				this.SetMessage(string.Empty, null);
			}
		}
		private void ShowSocketMenu()
		{
			// This follows the same rules as the gem menu, but reads QuickSlots and uses button
			// codes 1098 and 1099.
			if (this.selectedIndex != -1 && this.selectedIndex < this.RowCount && Character.QuickSlots[this.selectedIndex] != null)
			{
				this.ActiveMenu = new ObjectList(string.Empty);
				this.ActiveMenu.Attach(new MenuButton("Đính ngọc", this, 1098, null));
				this.ActiveMenu.Attach(new MenuButton("Hủy đính", this, 1099, null));
				this.SendShopReply(Character.QuickSlots[this.selectedIndex]);
			}
		}
		private void UseSelectedItem()
		{
			// The menu gets a single button with code 1001. The message is cleared and
			// isPickingItem on the character select screen is reset before Notify(1000) runs.
			if (this.selectedIndex != -1)
			{
				this.ActiveMenu = new ObjectList("cmd do  fire item");
				this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC(), this, 1001, null));
				this.SetMessage(string.Empty, null);
				GameMain.CharacterSelectScreen.isPickingItem = false;
				this.Notify(1000, null);
			}
		}
		private void UpdateItemCount()
		{
			// Tab 0 counts BoxItems and tab 1 counts EmptyItems. Any other tab adds 7 fixed rows
			// to the BagItems count, so 20 bag items give 27 rows.
			if (this.TabIndex == 0)
			{
				this.RowCount = Character.BoxItems.Length;
			}
			else if (this.TabIndex == 1)
			{
				this.RowCount = Character.EmptyItems.Length;
			}
			else
			{
				ItemInfo2[] items = Character.BagItems;
				this.RowCount = 7 + items.Length;
			}
			// ResetScrollLimits runs after RowCount is set, so the new limits use the new count.
			this.ResetScrollLimits();
		}
		private void RequestCatalog()
		{
			// The input dialog gets two buttons with codes 2007 and 2005. The field is focused,
			// and on a disabled client with UiDrawer.ScaleFactor above 1 it is then activated with false.
			GameMain.InputDialogBox.ShowConfirmMenu(Strings.GELLCNEJFNE(), new MenuButton(Strings.NPIAMKCFPBG(), this, 2007, null), new MenuButton(Strings.FJDJEAIOFCI(), this, 2005, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.MainItem.IsFocused = true;
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		private void ShowShopMenu()
		{
			// selectedIndex is checked only against RowCount, so RowCount must not exceed the
			// length of pieceImageGrid[TabIndex] for the read below to stay in range.
			if (this.selectedIndex == -1 || this.selectedIndex >= this.RowCount)
			{
				return;
			}
			this.ActiveMenu = new ObjectList("cmd do fire shop");
			this.PendingItem = Character.pieceImageGrid[this.TabIndex][this.selectedIndex];
			// ChapterIndex 1 offers the pair of buttons 1101 and 1102 when both values are
			// positive, and otherwise quantity buttons for 1, 10 and 50 (codes 1020 to 1022).
			// ChapterIndex 0 offers the same pair or a single 1020, each followed by a 204000
			// button. Any other chapter leaves the menu empty.
			if (this.ChapterIndex == 1)
			{
				if (this.PendingItem != null)
				{
					if (this.PendingItem.PrimaryValue > 0 && this.PendingItem.SecondaryValue > 0)
					{
						this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.ECBFGLMIMHL(), this, 1101, this.PendingItem));
						this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.GNHAIELFKHB(), this, 1102, this.PendingItem));
					}
					else
					{
						this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " 1", this, 1020, this.PendingItem));
						this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " 10", this, 1021, this.PendingItem));
						this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " 50", this, 1022, this.PendingItem));
					}
				}
			}
			if (this.ChapterIndex == 0 && this.PendingItem != null)
			{
				if (this.PendingItem.PrimaryValue > 0 && this.PendingItem.SecondaryValue > 0)
				{
					this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.ECBFGLMIMHL(), this, 1101, this.PendingItem));
					this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC() + " " + Strings.GNHAIELFKHB(), this, 1102, this.PendingItem));
					this.ActiveMenu.Attach(new MenuButton("Mua nhiều", this, 204000, this.PendingItem));
				}
				else
				{
					this.ActiveMenu.Attach(new MenuButton(Strings.NIICMNMJEHC(), this, 1020, this.PendingItem));
					this.ActiveMenu.Attach(new MenuButton("Mua nhiều", this, 204000, this.PendingItem));
				}
			}
			// The tooltip is shown even when PendingItem is null or the menu is empty.
			this.ShowItemTooltip(this.PendingItem);
			// HoverSlot 0 pre-highlights the first button. -1 leaves none highlighted when
			// GameMain.IsCompactLayout is set.
			if (!GameMain.IsCompactLayout)
			{
				this.HoverSlot = 0;
				return;
			}
			this.HoverSlot = -1;
		}
		public void ShowItemDetail(ChatEntry chatEntry)
		{
			// The "|n|" prefixes mark each line. A sender "A" with two lines gives "|0|A", then
			// "|1|" and the resolved text, a "|3|" power line if one is found, then "--" and the
			// two lines.
			string text = "|0|" + chatEntry.SenderName;
			text = text + "\n|1|" + TextLookup.ResolveText34(chatEntry.DetailTextIndex);
			// Only the first BackpackInventory entry whose Id equals SenderId is used, because
			// break stops the search. With no match, no power line is added and ItemValues keeps
			// its earlier value.
			for (int i = 0; i < this.BackpackInventory.LengthOrZero(); i++)
			{
				TextLookup entry = (TextLookup)this.BackpackInventory.ReadAt(i);
				if (chatEntry.SenderId == entry.Id)
				{
					text = text + "\n|3|" + Strings.LEBCOPMEFHI() + ": " + entry.Power;
					this.ItemValues = new int[]
					{
						entry.Width,
						entry.Height,
						entry.Offset
					};
					break;
				}
			}
			text += "\n--";
			// Each line is appended after the "--" separator in array order.
			for (int j = 0; j < chatEntry.Lines.Length; j++)
			{
				text = text + "\n" + chatEntry.Lines[j];
			}
			this.SetMessage(text, null);
			// ActiveSlotGroup is cleared after the message is set, so the detail text shows
			// without a slot group.
			this.ActiveSlotGroup = null;
		}
		private void LoadStats()
		{
			this.Potential = GameBootstrap.MainHandler.PotentialPoints;
			// SlotValues is reset to an array holding a single zero.
			this.SlotValues = new int[1];
		}
		private void Refresh()
		{
			this.HandleInput4();
		}
		private MenuButton LeftButton = new MenuButton(Strings.KAHMBDCOODE(), 0);
		public InventoryPanel()
		{
			// ResetSelections runs first, but field initializers such as ContentWidth and the
			// lists below have already run by then. Each shared static image is loaded only while
			// it is still null, so later panels reuse the images already loaded.
			this.ResetSelections();
			// The two buttons carry codes 1094 and 1009 and report back to this panel.
			this.findAreaButton = new MenuButton("Tìm khu\nvực", this, 1094, null);
			this.Layout = new MenuButton(string.Empty, this, 1009, null);
			if (InventoryPanel.ListItemSprite == null)
			{
				InventoryPanel.ListItemSprite = GameMain.LoadImageAsset("/gui2/tabshop0.png");
			}
			if (InventoryPanel.HighlightFrame == null)
			{
				InventoryPanel.HighlightFrame = GameMain.LoadImageAsset("/gui2/tabshop1.png");
			}
			if (InventoryPanel.LockedFrame == null)
			{
				InventoryPanel.LockedFrame = GameMain.LoadImageAsset("/gui2/tabshop2.png");
			}
			if (InventoryPanel.WideFrame == null)
			{
				InventoryPanel.WideFrame = GameMain.LoadImageAsset("/gui2/tabshops0.png");
			}
			if (InventoryPanel.WideHighlightFrame == null)
			{
				InventoryPanel.WideHighlightFrame = GameMain.LoadImageAsset("/gui2/tabshops1.png");
			}
			if (InventoryPanel.BadgeIcon == null)
			{
				InventoryPanel.BadgeIcon = GameMain.LoadImageAsset("/gui2/it.png");
			}
			if (InventoryPanel.EquipItemSprite == null)
			{
				InventoryPanel.EquipItemSprite = GameMain.LoadImageAsset("/gui2/itequip.png");
			}
			if (InventoryPanel.ItemFocusSprite == null)
			{
				InventoryPanel.ItemFocusSprite = GameMain.LoadImageAsset("/gui2/itf.png");
			}
			if (InventoryPanel.BorderSprite == null)
			{
				InventoryPanel.BorderSprite = GameMain.LoadImageAsset("/gui2/bd3.png");
			}
			if (InventoryPanel.CoinIcon == null)
			{
				InventoryPanel.CoinIcon = GameMain.LoadImageAsset("/imgMoney.png");
			}
			if (InventoryPanel.CursorSprite == null)
			{
				InventoryPanel.CursorSprite = GameMain.LoadImageAsset("/imgDiamond.png");
			}
			if (InventoryPanel.ArrowSprite == null)
			{
				InventoryPanel.ArrowSprite = GameMain.LoadImageAsset("/gui2/loa.png");
			}
			if (InventoryPanel.CheckmarkSprite == null)
			{
				InventoryPanel.CheckmarkSprite = GameMain.LoadImageAsset("/gui2/22.png");
			}
			if (InventoryPanel.CharmSprite0 == null)
			{
				InventoryPanel.CharmSprite0 = GameMain.LoadImageAsset("/gui2/bua0.png");
			}
			if (InventoryPanel.CharmSprite1 == null)
			{
				InventoryPanel.CharmSprite1 = GameMain.LoadImageAsset("/gui2/bua1.png");
			}
			if (InventoryPanel.DigitSprite == null)
			{
				InventoryPanel.DigitSprite = GameMain.LoadImageAsset("/gui2/socket.png");
			}
		}
		/// <summary>
		/// Indexed by view mode 0–29, one label set per mode.
		/// </summary>
		public string[][][] LabelGroups = new string[][][]
		{
			InventoryPanel.ItemCategoryNames,
			InventoryPanel.ItemCategoryNames,
			InventoryPanel.BagTabNames,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.ChestTabNames,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.FunctionTabNames,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.GemTabNames,
			InventoryPanel.GemActionNamesFull,
			new string[][] { new string[] { "Biệt", "đội" }, new string[] { "Xếp", "hạng" }, new string[] { "Cửa", "hàng" }, new string[] { "Vật", "phẩm" } },
			InventoryPanel.EmptyLabels,
			InventoryPanel.EquipTabNames,
			InventoryPanel.DefaultLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels,
			InventoryPanel.EmptyLabels
		};
		private int[] RecentPositions = new int[3];
		public int ScrollSteps = -1;
		public string ActiveLabel = string.Empty;
		public string Footer = string.Empty;
		public bool[] RowSelected = new bool[4];
		public ObjectList ItemList = new ObjectList(string.Empty);
		/// <summary>
		/// The six row names match the length of the six-element RowStates, SliderSourceValues and
		/// statFlags arrays.
		/// </summary>
		private string[] DefaultRowNames = new string[]
		{
			"Sinh lực",
			"Phòng thủ",
			"Tấn công",
			"May mắn",
			"Đồng đội",
			"Tốc độ"
		};
		private int[] RowStates = new int[6];
		/// <summary>
		/// Computed once when the panel is built, from whatever BarWidth holds at that moment.
		/// </summary>
		private int ContentWidth = InventoryPanel.BarWidth - 2;
		public short[] SliderSourceValues = new short[6];
		public sbyte[] statFlags = new sbyte[6];
		private int[] IconIds = new int[]
		{
			43520,
			14743570,
			14155776
		};
		/// <summary>
		/// HandleSelect reads this list through GameMain.MainPanel for rows that are not special on
		/// tab 0.
		/// </summary>
		public ObjectList ReturnMenu = new ObjectList("vMyGD");
		/// <summary>
		/// HandleSelect reads this list from whichever of GameMain.MainPanel or GameMain.SubPanel
		/// is the current panel.
		/// </summary>
		public ObjectList ConfirmMenu = new ObjectList("vFriendGD");
	}
