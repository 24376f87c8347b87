/*
 * Dispatches action ids raised by menus, dialogs and buttons to the inventory, trade, shop, clan,
 * chat, socketing and map logic of this panel. Notify tests actionId against a long chain of
 * separate if blocks rather than else-ifs, and every call that does not return early ends in
 * DisableEditing. Many ids work in pairs: one block opens InputDialogBox or a confirm dialog whose
 * MenuButtons carry a follow-up id and payload back into Notify, and the follow-up reads the typed
 * text and sends a GameClient request. Blocks share selectedIndex, RepeatCount, PendingItem, the
 * Character slot arrays and the scroll fields, and some blocks re-enter Notify with another id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	public void Notify(int actionId, object payload)
	{
		// A TradeWorker is built on every call, but only the 204001 branch fills and starts it.
		// Owner links it back to this panel.
		InventoryPanel.TradeWorker worker = new InventoryPanel.TradeWorker();
		worker.Owner = this;
		GameHelper.LogDebugMessage("id action=" + actionId.ToString());
		// This opens a numeric prompt. Its OK button raises 204001, and its cancel button raises
		// 1026, which only clears the display.
		if (actionId == 204000)
		{
			GameMain.InputDialogBox.ShowConfirmMenu("Nhập số lượng", new MenuButton(string.Empty, this, 204001, null), new MenuButton(string.Empty, this, 1026, null), TextInput.FieldTypeNumber);
			GameMain.InputDialogBox.Update();
			// On a compact layout with ScaleFactor above 1, the text field starts without focus.
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 204001)
		{
			GameMain.ClearActiveDisplay();
			if (GameMain.InputDialogBox.MainItem.GetTextValue() == null || GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				GameMain.MainPanel.DisableEditing();
				return;
			}
			// The typed text is parsed as a short and copied into the worker with timesleep 300
			// and typebuy 0. For example, typing 50 sets soluong to 50 and passes the 127 cap.
			// Typing 200 shows the message and returns before any thread starts.
			worker.soluong = short.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
			worker.timesleep = 300;
			worker.typebuy = 0;
			if (worker.soluong > 127)
			{
				GameMain.ShowConfirmMessage("Vật phẩm sẽ bị lỗi khi số lượng quá x127;");
				return;
			}
			// An item priced only in coins needs Coins >= PrimaryValue, and an item priced only in
			// gems needs Gems >= SecondaryValue. Otherwise the branch returns without a message.
			// For example, PrimaryValue 100, SecondaryValue 0 and Coins 80 returns here. An item
			// with both prices above zero passes this check.
			if ((GameBootstrap.MainHandler.Coins < PendingItem.PrimaryValue && PendingItem.SecondaryValue <= 0) || (GameBootstrap.MainHandler.Gems < PendingItem.SecondaryValue && PendingItem.PrimaryValue <= 0))
			{
				return;
			}
			// RunTrades runs on its own thread while WaitAndRelease is queued on the thread pool.
			// Both use the same worker object.
			worker.thread = new Thread(new ThreadStart(worker.RunTrades));
			worker.thread.Start();
			Task.Run(new Action(worker.WaitAndRelease));
		}
		if (actionId == 7000)
		{
			// An item is offered to the trade only while IsClosing is false.
			if (this.IsClosing)
			{
				GameMain.ShowConfirmMessage(Strings.TradeLocked);
				return;
			}
			ItemInfo2 item = (ItemInfo2)payload;
			// Items already in ReturnMenu are compared by TradeIndex, so the same bag position
			// cannot be offered twice.
			for (int i = 0; i < GameMain.MainPanel.ReturnMenu.LengthOrZero(); i++)
			{
				if (((ItemInfo2)GameMain.MainPanel.ReturnMenu.ReadAt(i)).TradeIndex == item.TradeIndex)
				{
					GameMain.ShowConfirmMessage(Strings.ItemAlreadyInTrade);
					return;
				}
			}
			// A stack with more than one unit goes through OpenDialog instead of being added here
			// directly.
			if (item.Quantity > 1)
			{
				this.OpenDialog();
				return;
			}
			item.IsInTrade = true;
			// The bag item is only flagged IsInTrade. The list gets a new ItemInfo2 with Owner,
			// Slots and TradeIndex copied from it.
			ItemInfo2 tradeItem = new ItemInfo2();
			tradeItem.Owner = item.Owner;
			tradeItem.Slots = item.Slots;
			tradeItem.TradeIndex = item.TradeIndex;
			GameMain.MainPanel.ReturnMenu.Attach(tradeItem);
			// The first argument 2 is also used for adding coins (7003) and partial stacks (7004).
			// The item index is cast to sbyte.
			GameClient.GetInstance().SendTradeAction(2, -1, (sbyte)tradeItem.TradeIndex, tradeItem.Quantity);
			this.ResetScrollState();
		}
		if (actionId == 7001)
		{
			// This reverses 7000: it clears IsInTrade, detaches the payload from ReturnMenu and
			// sends action 4 with quantity -1. When TabIndex is 1, the selection is refreshed.
			ItemInfo2 removedItem = (ItemInfo2)payload;
			removedItem.IsInTrade = false;
			GameMain.MainPanel.ReturnMenu.Detach(removedItem);
			if (GameMain.MainPanel.TabIndex == 1)
			{
				GameMain.MainPanel.SetSelection(true);
			}
			GameClient.GetInstance().SendTradeAction(4, -1, (sbyte)removedItem.TradeIndex, -1);
		}
		if (actionId == 7002)
		{
			// This sets IsActive, sends trade action 7 with every other argument -1, and closes
			// the menu.
			this.IsActive = true;
			GameMain.ClearActiveDisplay();
			GameClient.GetInstance().SendTradeAction(7, -1, -1, -1);
			this.CloseMenu();
		}
		if (actionId == 7003)
		{
			// Every exit from this branch, whether it fails or succeeds, sets the input field back
			// to FieldTypeDefault.
			int amount = 0;
			try
			{
				amount = int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
			}
			catch (Exception)
			{
				GameMain.ClearActiveDisplay();
				GameMain.ShowConfirmMessage(Strings.InvalidAmount);
				GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
				return;
			}
			// The amount is checked against Coins only. For example, with Coins at 500, typing 600
			// shows NotEnoughCoins and nothing is sent.
			if (amount > GameBootstrap.MainHandler.Coins)
			{
				GameMain.ClearActiveDisplay();
				GameMain.ShowConfirmMessage(Strings.NotEnoughCoins);
				GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
				return;
			}
			// FadeStep keeps the offered amount. The request uses item index -1, unlike item
			// offers, which pass a TradeIndex.
			this.FadeStep = amount;
			GameClient.GetInstance().SendTradeAction(2, -1, -1, amount);
			GameMain.ClearActiveDisplay();
			GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
			this.ResetScrollState();
		}
		if (actionId == 7004)
		{
			// Rows below 7 are not bag rows, and a bag row's slot is selectedIndex - 7. For
			// example, selectedIndex 9 reads BagItems[2].
			if (this.selectedIndex == -1 || this.selectedIndex < 7 || Character.BagItems[this.selectedIndex - 7] == null)
			{
				return;
			}
			ItemInfo2 bagItem = Character.BagItems[this.selectedIndex - 7];
			int quantity = 0;
			try
			{
				quantity = int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
			}
			catch (Exception)
			{
				GameMain.ClearActiveDisplay();
				GameMain.ShowConfirmMessage(Strings.InvalidQuantity);
				GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
				return;
			}
			// The quantity must lie in 1..bagItem.Quantity. For a stack of 5, the values 1 to 5
			// are accepted, while 0 or 6 show InvalidQuantity.
			if (quantity <= 0 || quantity > bagItem.Quantity)
			{
				GameMain.ClearActiveDisplay();
				GameMain.ShowConfirmMessage(Strings.InvalidQuantity);
				GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
				return;
			}
			bagItem.IsInTrade = true;
			// Unlike the copy made in 7000, this copy carries the chosen Quantity, so part of a
			// stack can enter the trade.
			ItemInfo2 tradeItem2 = new ItemInfo2();
			tradeItem2.Owner = bagItem.Owner;
			tradeItem2.Quantity = quantity;
			tradeItem2.TradeIndex = bagItem.TradeIndex;
			tradeItem2.Slots = bagItem.Slots;
			GameMain.MainPanel.ReturnMenu.Attach(tradeItem2);
			GameClient.GetInstance().SendTradeAction(2, -1, (sbyte)tradeItem2.TradeIndex, tradeItem2.Quantity);
			GameMain.ClearActiveDisplay();
			GameMain.InputDialogBox.MainItem.SetFieldType(TextInput.FieldTypeDefault);
			this.ResetScrollState();
		}
		if (actionId == 7005)
		{
			GameMain.ClearActiveDisplay();
			this.ResetScrollState();
		}
		// This opens a text prompt for a title. OK raises 1006, which stores the text, and cancel
		// raises 1007.
		if (actionId == 6002)
		{
			GameMain.InputDialogBox.ShowConfirmMenu(Strings.EnterTitlePrompt(), new MenuButton(string.Empty, this, 1006, null), new MenuButton(string.Empty, this, 1007, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 6003)
		{
			MessageOverlay.ClearHiddenState();
			GameMain.ClearActiveDisplay();
		}
		// 6000 and 6001 each buy one PendingItem and differ only in the first SendBuyItem
		// argument. 1101 and 1102 follow the same 0/1 pattern with the payload item.
		if (actionId == 6000)
		{
			GameClient.GetInstance().SendBuyItem(0, this.PendingItem.Owner.Id, 1);
			this.ResetScrollState();
		}
		if (actionId == 6001)
		{
			GameClient.GetInstance().SendBuyItem(1, this.PendingItem.Owner.Id, 1);
			this.ResetScrollState();
		}
		if (actionId == 8000)
		{
			this.ResetScrollState();
		}
		// 5001 to 5004 all send the payload TextLookup's Id, with mode 0, 1, 2 and -1 in turn.
		if (actionId == 5001)
		{
			TextLookup entry = (TextLookup)payload;
			GameClient.GetInstance().SendRemoteClan(entry.Id, 0);
			this.ResetScrollState();
		}
		if (actionId == 5002)
		{
			TextLookup entry2 = (TextLookup)payload;
			GameClient.GetInstance().SendRemoteClan(entry2.Id, 1);
			this.ResetScrollState();
		}
		if (actionId == 5003)
		{
			TextLookup entry3 = (TextLookup)payload;
			GameClient.GetInstance().SendRemoteClan(entry3.Id, 2);
			this.ResetScrollState();
		}
		if (actionId == 5004)
		{
			TextLookup entry4 = (TextLookup)payload;
			GameClient.GetInstance().SendRemoteClan(entry4.Id, -1);
			this.ResetScrollState();
		}
		if (actionId == 4000)
		{
			// Reached directly or as the Yes choice of 4004, which passes OverrideItem as the
			// payload. A null payload does nothing.
			ActorRecord member = (ActorRecord)payload;
			if (member != null)
			{
				GameMain.ClearActiveDisplay();
				this.IsAnimating = false;
				this.ResetScrollState();
				GameClient.GetInstance().SendClanMessage(2, null, member.Id);
			}
		}
		if (actionId == 4001)
		{
			ActorRecord member2 = (ActorRecord)payload;
			if (member2 != null)
			{
				// Footer shows a waiting text while the member info request is out.
				// ResetScrollState runs even when the payload is null.
				MessageOverlay.BeginSourceTip();
				this.Footer = Strings.PleaseWait();
				GameClient.GetInstance().SendClanMemberInfo(member2.Id);
			}
			this.ResetScrollState();
		}
		if (actionId == 4004)
		{
			GameMain.ShowConfirmDialog(Strings.ConfirmPrompt() + this.OverrideItem.Title, new MenuButton(Strings.Yes(), this, 4000, this.OverrideItem), new MenuButton(Strings.No(), this, 4005, this.OverrideItem));
		}
		if (actionId == 4005)
		{
			GameMain.ClearActiveDisplay();
			this.ResetScrollState();
		}
		// s is used only by the 2007 branch.
		string s;
		if (actionId == 2007)
		{
			s = GameMain.InputDialogBox.MainItem.GetTextValue();
			// Empty text returns here, so the DisableEditing at the end of Notify is skipped on
			// this path. The same holds for every early return in this method.
			if (s == null || s == string.Empty)
			{
				return;
			}
			MessageOverlay.BeginSourceTip();
			GameClient.GetInstance().SendClanMessage(0, s, -1);
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 2006)
		{
			string s2 = GameMain.InputDialogBox.MainItem.GetTextValue();
			if (s2 == null || s2 == string.Empty)
			{
				return;
			}
			MessageOverlay.BeginSourceTip();
			GameMain.ClearActiveDisplay();
			GameClient.GetInstance().SendSearchClan(s2);
		}
		if (actionId == 2004)
		{
			// An empty string shows SloganEmpty. A null value passes this test and is caught by
			// the inner check, which returns silently.
			if (GameMain.InputDialogBox.MainItem.GetTextValue() == string.Empty)
			{
				GameMain.ShowConfirmMessage(Strings.SloganEmpty());
			}
			else
			{
				string nosign = GameMain.InputDialogBox.MainItem.GetTextValue();
				if (nosign == null || nosign == string.Empty)
				{
					return;
				}
				// The slogan is sent with mode 4 and the current Bubble.Attack cast to short.
				GameClient.GetInstance().SendClanSlogan(4, (short)Character.Current.Bubble.Attack, nosign, -1);
				GameMain.ClearActiveDisplay();
			}
		}
		if (actionId == 2005)
		{
			GameMain.ClearActiveDisplay();
		}
		// After sending BackupSlots, the shared reset follows: IsAnimating is turned off,
		// ScrollIndex is clamped to MaxScroll, and both offsets are zeroed. For example,
		// ScrollIndex 12 with MaxScroll 8 becomes 8.
		if (actionId == 2002)
		{
			GameClient.GetInstance().SendSevenSlots(Character.BackupSlots);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 2003)
		{
			// selectedIndex is used here as an index into BackupSlots, not into the bag.
			if (this.selectedIndex == -1)
			{
				return;
			}
			// Only the first bag item whose Owner.Id matches is deselected, because the loop
			// breaks on the first hit. A duplicate of the same level stays marked.
			for (int num = 0; num < Character.BagItems.Length; num++)
			{
				ItemInfo2 bagEntry = Character.BagItems[num];
				if (bagEntry != null && bagEntry.Owner.Id == Character.BackupSlots[this.selectedIndex].Owner.Id)
				{
					bagEntry.IsSelected = false;
					break;
				}
			}
			// The slot is cleared only after the loop, because the loop reads this slot's
			// Owner.Id.
			Character.BackupSlots[this.selectedIndex] = null;
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 2001)
		{
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 2000)
		{
			ItemInfo2 backupItem = (ItemInfo2)payload;
			// The item goes into the first empty BackupSlots entry and is marked selected. When
			// every entry is full, the item is neither stored nor marked.
			for (int i = 0; i < Character.BackupSlots.Length; i++)
			{
				if (Character.BackupSlots[i] == null)
				{
					Character.BackupSlots[i] = backupItem;
					Character.BackupSlots[i].IsSelected = true;
					break;
				}
			}
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1000)
		{
			GameMain.CharacterSelectScreen.Notify(1013, null);
		}
		if (actionId == 1001)
		{
			// 1001 applies PendingItem once, while 1003 and 1004 apply the slot from
			// GetSelectedSlot2 RepeatCount times.
			this.ApplyItemUse(this.PendingItem, 1);
		}
		if (actionId == 1002)
		{
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 1003)
		{
			this.ApplyItemUse(this.GetSelectedSlot2(), (int)this.RepeatCount);
		}
		if (actionId == 1004)
		{
			this.ApplyItemUse(this.GetSelectedSlot2(), (int)this.RepeatCount);
		}
		if (actionId == 1006)
		{
			GameMain.ClearActiveDisplay();
			if (GameMain.InputDialogBox.MainItem.GetTextValue() == string.Empty)
			{
				GameMain.ShowConfirmMessage(Strings.TitleEmpty());
			}
			else
			{
				// ExpandedPanel is created on first use and then keeps the typed title.
				// SendClanSlogan is called with mode 1.
				if (this.ExpandedPanel == null)
				{
					this.ExpandedPanel = new LevelSelectScreen();
				}
				this.ExpandedPanel.titleText = GameMain.InputDialogBox.MainItem.GetTextValue();
				GameClient.GetInstance().SendClanSlogan(1, -1, null, 0);
			}
			MessageOverlay.ClearHiddenState();
		}
		if (actionId == 1007)
		{
			GameMain.ClearActiveDisplay();
			MessageOverlay.ClearHiddenState();
		}
		if (actionId == 1009)
		{
			this.CloseMenu();
		}
		// 1020 to 1022 set RepeatCount to 1, CornerSize or 50 and re-enter Notify with 1028 and
		// the same payload. DisableEditing then runs once in the nested call and again in this
		// one.
		if (actionId == 1020)
		{
			this.RepeatCount = 1;
			this.Notify(1028, payload);
		}
		if (actionId == 1021)
		{
			this.RepeatCount = CornerSize;
			this.Notify(1028, payload);
		}
		if (actionId == 1022)
		{
			this.RepeatCount = 50;
			this.Notify(1028, payload);
		}
		if (actionId == 1026)
		{
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 1027)
		{
			this.IsEnteringRoom = false;
			GameMain.ClearActiveDisplay();
		}
		// RepeatCount persists after this call, so a later 1029 confirmation buys the same count
		// chosen here.
		if (actionId == 1028)
		{
			GameMain.ClearActiveDisplay();
			string text = string.Empty;
			ItemInfo2 shopItem = (ItemInfo2)payload;
			// PrimaryValue takes priority over SecondaryValue. For example, PrimaryValue 20 with
			// RepeatCount 50 gives "1000 " plus CoinsLabel. When both prices are 0 or below, text
			// stays empty and the item is bought at once.
			if (shopItem.PrimaryValue > 0)
			{
				int num2 = shopItem.PrimaryValue * (int)this.RepeatCount;
				text = num2.ToString() + " " + Strings.CoinsLabel();
			}
			else if (shopItem.SecondaryValue > 0)
			{
				int num2 = shopItem.SecondaryValue * (int)this.RepeatCount;
				text = num2.ToString() + " " + Strings.GemsLabel();
			}
			if (text.Equals(string.Empty))
			{
				GameClient.GetInstance().SendBuyItem(0, shopItem.Owner.Id, (sbyte)this.RepeatCount);
			}
			else
			{
				// The item phrase includes the count only when more than one unit is bought. Yes
				// raises 1029 with the same payload, and No raises 1026.
				string arg = (this.RepeatCount > 1) ? (this.RepeatCount.ToString() + " vật phẩm " + shopItem.Owner.Name) : ("vật phẩm " + shopItem.Owner.Name);
				GameMain.ShowConfirmDialog(Strings.BuyConfirmPrefix() + arg + Strings.BuyConfirmMiddle() + text + Strings.BuyConfirmSuffix(), new MenuButton(Strings.Yes(), this, 1029, payload), new MenuButton(Strings.No(), this, 1026, null));
			}
		}
		if (actionId == 1101)
		{
			GameMain.ClearActiveDisplay();
			ItemInfo2 shopItem2 = (ItemInfo2)payload;
			GameClient.GetInstance().SendBuyItem(0, shopItem2.Owner.Id, 1);
		}
		if (actionId == 1102)
		{
			GameMain.ClearActiveDisplay();
			ItemInfo2 shopItem3 = (ItemInfo2)payload;
			GameClient.GetInstance().SendBuyItem(1, shopItem3.Owner.Id, 1);
		}
		if (actionId == 1029)
		{
			ItemInfo2 confirmedItem = (ItemInfo2)payload;
			this.ApplyItemUse(confirmedItem, (int)this.RepeatCount);
		}
		// Deletion needs a selected row. 1031 clears the whole ItemList, and both branches refresh
		// chat before the shared scroll reset.
		if (actionId == 1030 && this.selectedIndex != -1)
		{
			this.ItemList.DeleteAt(this.selectedIndex);
			this.RefreshChat();
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1031)
		{
			this.ItemList.PurgeAll();
			this.RefreshChat();
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1032)
		{
			MenuEntry menuEntry = (MenuEntry)payload;
			// The OK button raises 1034 carrying the same MenuEntry, whose SlotIndex becomes the
			// message target. 1035/1036 use -1 as the target, and 1073/1074 use a Character's Id.
			GameMain.InputDialogBox.ShowConfirmMenu("Tán gẫu với " + menuEntry.Title, new MenuButton(string.Empty, this, 1034, payload), new MenuButton(Strings.CloseLabel(), this, 1026, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 1033)
		{
			MenuEntry menuEntry2 = (MenuEntry)payload;
			// 1033 and 1037 send friend mode 1 for an entry's SlotIndex or a character's Id. 1070
			// sends mode 2.
			GameClient.GetInstance().SendFriend(1, menuEntry2.SlotIndex);
			MessageOverlay.BeginSourceTip();
		}
		if (actionId == 1034)
		{
			// Empty text only turns editing off and returns, leaving nothing sent.
			if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				this.DisableEditing();
				return;
			}
			MenuEntry menuEntry3 = (MenuEntry)payload;
			GameClient.GetInstance().SendIntString(menuEntry3.SlotIndex, GameMain.InputDialogBox.MainItem.GetTextValue());
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 1035)
		{
			GameMain.InputDialogBox.ShowConfirmMenu("Chat thế giới", new MenuButton(string.Empty, this, 1036, payload), new MenuButton(Strings.CloseLabel(), this, 1026, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 1036)
		{
			if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				this.DisableEditing();
				return;
			}
			GameClient.GetInstance().SendIntString(-1, GameMain.InputDialogBox.MainItem.GetTextValue());
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 1037)
		{
			Character character = (Character)payload;
			GameClient.GetInstance().SendFriend(1, character.Id);
			MessageOverlay.BeginSourceTip();
		}
		if (actionId == 1050)
		{
			// The 1050 to 1059 branches differ in the action code and in the index they send. Some
			// send raw selectedIndex, while others send selectedIndex - 7 as a bag slot.
			GameClient.GetInstance().SendPlusIdAction(5, (sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1051)
		{
			if (GameBoard.GetSelectedMonster() != null)
			{
				// When a monster is selected and its PosY is greater than 360, a message is shown
				// and no request is sent. Without a selected monster, the request always goes out.
				if (GameBoard.GetSelectedMonster().PosY > 360)
				{
					GameMain.ShowConfirmMessage("Không thể thay đổi trang phục khi đang ở dưới đất");
				}
				else
				{
					GameClient.GetInstance().SendPlusIdAction(4, (sbyte)(this.selectedIndex - 7));
				}
			}
			else
			{
				GameClient.GetInstance().SendPlusIdAction(4, (sbyte)(this.selectedIndex - 7));
			}
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
			this.ResetScrollLimits();
		}
		if (actionId == 1052)
		{
			GameClient.GetInstance().SendPlusIdAction(1, (sbyte)(this.selectedIndex - 7));
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1053)
		{
			GameClient.GetInstance().SendPlusIdAction(0, (sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1054)
		{
			GameClient.GetInstance().SendPlusIdAction(6, (sbyte)(this.selectedIndex - 7));
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1055)
		{
			GameClient.GetInstance().SendPlusIdAction(7, (sbyte)(this.selectedIndex - 7));
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1056)
		{
			GameClient.GetInstance().SendPlusIdAction(7, (sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1057)
		{
			GameClient.GetInstance().SendUseItem((sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
			this.CloseMenu();
		}
		// 1058 and 1059 run only for bag rows (selectedIndex of 7 or more), so the sbyte cast
		// never receives a negative slot.
		if (actionId == 1058 && this.selectedIndex - 7 >= 0)
		{
			GameClient.GetInstance().SendSellItem((sbyte)(this.selectedIndex - 7));
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1059 && this.selectedIndex - 7 >= 0)
		{
			GameClient.GetInstance().SendBagItemUse((sbyte)(this.selectedIndex - 7));
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		// Each press of 1060 spends one Potential, then 1063 sends the row, bumps RowStates and
		// adds statFlags to SlotValues, and 1064 rebuilds the menu. For example, with Potential 2,
		// one press leaves 1 and the button is offered again. At 0 the menu is empty.
		if (actionId == 1060 && this.Potential - 1 >= 0)
		{
			this.Potential--;
			this.Notify(1063, null);
		}
		if (actionId == 1063)
		{
			GameClient.GetInstance().SendCommandOne((sbyte)this.selectedIndex);
			this.RowStates[this.selectedIndex]++;
			this.SlotValues[this.selectedIndex] += (int)this.statFlags[this.selectedIndex];
			this.Notify(1064, null);
		}
		if (actionId == 1064)
		{
			this.ActiveMenu = new ObjectList("cmd action 1-64");
			if (this.Potential > 0)
			{
				this.ActiveMenu.Attach(new MenuButton("Tăng", this, 1060, null));
			}
		}
		if (actionId == 1070)
		{
			MessageOverlay.BeginSourceTip();
			GameClient.GetInstance().SendFriend(2, ((Character)payload).Id);
		}
		if (actionId == 1072)
		{
			this.EnterScreen();
		}
		if (actionId == 1073)
		{
			Character character2 = (Character)payload;
			GameMain.InputDialogBox.ShowConfirmMenu("Tán gẫu với " + character2.Name, new MenuButton(string.Empty, this, 1074, character2), new MenuButton(Strings.CloseLabel(), this, 1026, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 1074)
		{
			if (GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				this.DisableEditing();
				return;
			}
			Character character3 = (Character)payload;
			GameClient.GetInstance().SendIntString(character3.Id, GameMain.InputDialogBox.MainItem.GetTextValue());
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 1090)
		{
			// 1090 and 1091 differ only in the second byte, 0 or 1. Both send the payload's Level
			// and show a wait message.
			GameClient.GetInstance().SendCommandTwoBytes(1, 0, ((ItemDetails)payload).Level);
			GameMain.ShowConfirmMessage(Strings.PleaseWait());
		}
		if (actionId == 1091)
		{
			GameClient.GetInstance().SendCommandTwoBytes(1, 1, ((ItemDetails)payload).Level);
			GameMain.ShowConfirmMessage(Strings.PleaseWait());
		}
		if (actionId == 1092)
		{
			int num3 = 0;
			// This counts maps whose MapName starts with "Boss". With MapKind 4, the selection is
			// offset into the last num3 entries. For example, 20 maps with 3 boss maps and
			// selectedIndex 1 gives index 18.
			for (int j = 0; j < BattleMap.mapData.LengthOrZero(); j++)
			{
				if (((MapData)BattleMap.mapData.ReadAt(j)).MapName.StartsWith("Boss"))
				{
					num3++;
				}
			}
			GameClient.GetInstance().SendMapGui(BattleMap.FindMapDataAtIndex((RoomScreen.MapKind == 4) ? (BattleMap.mapData.LengthOrZero() - num3 + this.selectedIndex) : this.selectedIndex).MapId);
			this.CloseMenu();
		}
		if (actionId == 1093)
		{
			GameClient.GetInstance().SendUseBodyItem((sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1094)
		{
			// IsEnteringRoom stays true until 1027 clears it. InputDialogBox is replaced with a
			// new ActionMenu, so no earlier prompt state carries over.
			this.IsEnteringRoom = true;
			GameMain.InputDialogBox = new ActionMenu();
			GameMain.InputDialogBox.ShowConfirmMenu("Nhập số phòng", new MenuButton(Strings.OkLabel(), this, 1095, null), new MenuButton(Strings.CloseLabel(), this, 1027, null), TextInput.FieldTypeNumber);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(true);
			}
		}
		if (actionId == 1095)
		{
			GameMain.ClearActiveDisplay();
			if (GameMain.InputDialogBox.MainItem.GetTextValue() == null || GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				this.DisableEditing();
				return;
			}
			// The room number travels to the second prompt as a string payload, which 1096 parses
			// back.
			int num4 = int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
			GameMain.InputDialogBox = new ActionMenu();
			GameMain.InputDialogBox.ShowConfirmMenu("Nhập khu vực", new MenuButton(Strings.OkLabel(), this, 1096, num4.ToString() + string.Empty), new MenuButton(Strings.CloseLabel(), this, 1027, null), TextInput.FieldTypeNumber);
			GameMain.InputDialogBox.Update();
			if (GameMain.IsCompactLayout)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
			}
		}
		if (actionId == 1096)
		{
			int num5 = int.Parse((string)payload);
			GameMain.ClearActiveDisplay();
			if (GameMain.InputDialogBox.MainItem.GetTextValue() == null || GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty))
			{
				this.DisableEditing();
				return;
			}
			int num6 = int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
			// Room and area are combined as room * 1000 + area. For example, room 12 and area 3
			// are sent as "12003".
			GameClient.GetInstance().SendEmptyRoomRequest(2, -1, (num5 * 1000 + num6).ToString() + string.Empty);
			MessageOverlay.BeginSourceTip();
		}
		if (actionId == 1988)
		{
			ItemInfo2 releasedItem = (ItemInfo2)payload;
			for (int k = 0; k < Character.BagItems.Length; k++)
			{
				// Bag entries are matched by reference, not by Owner.Id, so only the exact
				// released object is deselected.
				if (Character.BagItems[k] != null && Character.BagItems[k] == releasedItem)
				{
					Character.BagItems[k].IsSelected = false;
				}
			}
		}
		if (actionId == 1097)
		{
			ItemInfo2 socketItem = (ItemInfo2)payload;
			// SourceIndex records the bag slot, which is later used by 1098, 1099 and 1988's
			// callers.
			socketItem.SourceIndex = this.selectedIndex - 7;
			socketItem.IsSelected = true;
			// An armor-kind item fills QuickSlots[1], then [2], and after that replaces [3],
			// releasing any item there through 1988. Any other kind always replaces QuickSlots[0].
			if (socketItem.Owner.Kind == ArmorItemType)
			{
				if (Character.QuickSlots[1] == null)
				{
					Character.QuickSlots[1] = socketItem;
				}
				else if (Character.QuickSlots[2] == null)
				{
					Character.QuickSlots[2] = socketItem;
				}
				else
				{
					if (Character.QuickSlots[3] != null)
					{
						this.Notify(1988, Character.QuickSlots[3]);
					}
					Character.QuickSlots[3] = socketItem;
				}
			}
			else
			{
				if (Character.QuickSlots[0] != null)
				{
					this.Notify(1988, Character.QuickSlots[0]);
				}
				Character.QuickSlots[0] = socketItem;
			}
			// Once slots 0 and 1 both hold items, the view returns to tab 0 with its saved row.
			// RowCount becomes the QuickSlots length in those view modes.
			if (Character.QuickSlots[0] != null && Character.QuickSlots[1] != null)
			{
				this.TabIndex = 0;
				this.SelectedIndices[this.ViewMode] = 0;
				this.selectedIndex = this.SavedRowIndices[this.TabIndex];
				if (this.ViewMode == CoinIconOffset)
				{
					this.RowCount = Character.QuickSlots.Length;
					this.ResetScrollLimits();
				}
				else if (this.ViewMode == ChatPadding)
				{
					if (this.TabIndex == 0)
					{
						this.RowCount = Character.QuickSlots.Length;
					}
					else
					{
						this.RebuildFriendList();
					}
					this.ResetScrollLimits();
				}
			}
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 70001)
		{
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
			GameClient.GetInstance().SendCommand88(((ItemInfo3)payload).Level);
			MessageOverlay.BeginSourceTip();
		}
		if (actionId == 1098)
		{
			// A request needs an item in slot 0 and at least one item in slots 1 to 3. Empty slots
			// are sent as -1.
			if (Character.QuickSlots[0] == null)
			{
				GameMain.ShowConfirmMessage("Vui lòng vào hành trang, chọn vật phẩm có lỗ để đính ngọc");
				return;
			}
			if (Character.QuickSlots[1] == null && Character.QuickSlots[2] == null && Character.QuickSlots[3] == null)
			{
				GameMain.ShowConfirmMessage("Vui lòng vào hành trang, chọn ngọc để đính vào vật phẩm");
				return;
			}
			GameClient.GetInstance().SendFourIntCommand(Character.QuickSlots[0].SourceIndex, (Character.QuickSlots[1] != null) ? Character.QuickSlots[1].SourceIndex : -1, (Character.QuickSlots[2] != null) ? Character.QuickSlots[2].SourceIndex : -1, (Character.QuickSlots[3] != null) ? Character.QuickSlots[3].SourceIndex : -1);
			// All four slots are cleared by replacing the array once the request is sent.
			Character.QuickSlots = new ItemInfo2[4];
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1099)
		{
			// The bag entry is deselected through the slot's SourceIndex before the slot is
			// emptied.
			Character.BagItems[Character.QuickSlots[this.selectedIndex].SourceIndex].IsSelected = false;
			Character.QuickSlots[this.selectedIndex] = null;
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1100)
		{
			((ItemInfo2)payload).IsSelected = false;
			// An armor-kind payload is located by reference among the slots, released through 1988
			// and nulled. Any other kind always empties slot 0.
			if (((ItemInfo2)payload).Owner.Kind == ArmorItemType)
			{
				for (int l = 0; l < Character.QuickSlots.Length; l++)
				{
					if (Character.QuickSlots[l] != null && Character.QuickSlots[l] == payload)
					{
						if (Character.QuickSlots[l] != null)
						{
							this.Notify(1988, Character.QuickSlots[l]);
						}
						Character.QuickSlots[l] = null;
						break;
					}
				}
			}
			else
			{
				if (Character.QuickSlots[0] != null)
				{
					this.Notify(1988, Character.QuickSlots[0]);
				}
				Character.QuickSlots[0] = null;
			}
			this.IsAnimating = false;
			if (this.ScrollIndex > this.MaxScroll)
			{
				this.ScrollIndex = this.MaxScroll;
			}
			this.AnimOffsetX = (this.ExpandOffset = 0);
		}
		if (actionId == 1200)
		{
			MapData selectedMap = (MapData)BattleMap.mapData.ReadAt(this.selectedIndex);
			// The map's overlay flag is toggled by sending its negation. On compact layout the
			// selection is then cleared.
			GameClient.GetInstance().SendBoolOption14(!selectedMap.HasOverlay, BattleMap.FindMapDataAtIndex(this.selectedIndex).MapId);
			this.IsAnimating = false;
			if (GameMain.IsCompactLayout)
			{
				this.selectedIndex = -1;
			}
		}
		if (actionId == 1201)
		{
			// The same toggle pattern applies to RowSelected at the selected row.
			GameClient.GetInstance().SendMenuChoice(!this.RowSelected[this.selectedIndex], (sbyte)this.selectedIndex);
			this.IsAnimating = false;
			if (GameMain.IsCompactLayout)
			{
				this.selectedIndex = -1;
			}
		}
		if (actionId == 1202)
		{
			GameClient.GetInstance().SendLeaveClan();
			GameMain.ClearActiveDisplay();
		}
		// Every path that reaches this point turns editing off, including nested Notify calls.
		this.DisableEditing();
	}
}
