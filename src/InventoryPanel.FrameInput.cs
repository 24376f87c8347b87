/*
 * Handles per-frame tab switching, row activation and list drawing for the inventory panel.
 * HandleInput2 moves TabIndex from key 6, key 4 or a tab tap. When the tab has changed, it
 * rebuilds the rows for the current ViewMode, restores the saved row, stops the expand animation
 * and clears input. UpdateFrame eases the selected row's expansion and counts down
 * PendingAnimationSteps; at zero it saves the row in SavedRowIndices, runs the action for the
 * ViewMode and tab, then scrolls the row into view. The draw methods share ScrollOffset,
 * selectedIndex, ExpandOffset and the drawer's clip and offset, which they restore after the
 * selected row's state panel.
 */
using System;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Does nothing while dragging. Key-driven tab changes wait until no expand animation is
	/// running, but a tab tap is handled even during one.
	/// </summary>
	private void HandleInput2()
	{
		if (this.isDragging)
		{
			return;
		}
		// The tab before any change is kept so that the per-mode rebuild below runs only when the
		// tab actually changed this frame.
		int previousTab = this.TabIndex;
		if (!this.IsAnimating)
		{
			// Key 6 moves to the next tab. Past the last tab it stays on the last one and hands
			// focus to the sub panel if one exists, otherwise it wraps to 0. With 4 labels and
			// TabIndex 3, it stays at 3 with UseSecondaryPanel set when SubPanel exists, and
			// becomes 0 when it does not.
			if (GameMain.KeyPressed[6])
			{
				this.TabIndex++;
				if (this.TabIndex >= TabLabels.Length)
				{
					if (GameMain.SubPanel != null)
					{
						this.TabIndex = TabLabels.Length - 1;
						GameMain.UseSecondaryPanel = true;
					}
					else
					{
						this.TabIndex = 0;
					}
				}
				// Each tab remembers its last activated row, and SelectedIndices keyed by ViewMode
				// remembers the tab per mode. The key flag is cleared so the press is handled
				// once.
				this.selectedIndex = SavedRowIndices[this.TabIndex];
				SelectedIndices[this.ViewMode] = this.TabIndex;
				GameMain.KeyPressed[6] = false;
			}
			// Key 4 moves to the previous tab, wrapping from 0 to the last tab, and always returns
			// focus from the secondary panel.
			if (GameMain.KeyPressed[4])
			{
				this.TabIndex--;
				if (this.TabIndex < 0)
				{
					this.TabIndex = TabLabels.Length - 1;
				}
				if (GameMain.UseSecondaryPanel)
				{
					GameMain.UseSecondaryPanel = false;
				}
				this.selectedIndex = SavedRowIndices[this.TabIndex];
				SelectedIndices[this.ViewMode] = this.TabIndex;
				GameMain.KeyPressed[4] = false;
			}
		}
		// Tab t is hit-tested at x = t*ColumnWidth + (t+1)*TabWidth, y 2, with height
		// ModeFriendInfo. With TabWidth 10 and ColumnWidth 50, tab 0 starts at 10 and tab 1 at 70.
		// The first hit wins and consumes the release.
		if (GameMain.IsPointerReleased)
		{
			int offset = 0;
			for (int tab = 0; tab < TabLabels.Length; tab++)
			{
				offset += this.TabWidth;
				if (GameMain.IsTouchInsideArea(tab * this.ColumnWidth + offset, 2, this.ColumnWidth, ModeFriendInfo))
				{
					this.TabIndex = tab;
					SelectedIndices[this.ViewMode] = tab;
					GameMain.IsPointerReleased = false;
					this.selectedIndex = SavedRowIndices[this.TabIndex];
					break;
				}
			}
		}
		if (previousTab != this.TabIndex)
		{
			int mode = this.ViewMode;
			switch (mode)
			{
			// Mode 21 drops its secondary selection and loads a different list for each of tabs 0
			// to 3.
			case 21:
				this.HasSelection2 = false;
				if (this.TabIndex == 0)
				{
					this.ResetScreen();
				}
				if (this.TabIndex == 1)
				{
					this.RefreshList2();
				}
				if (this.TabIndex == 2)
				{
					this.RefreshList();
				}
				if (this.TabIndex == 3)
				{
					this.LoadLentList();
				}
				break;
			case 0:
			case 1:
			{
				// ClipInsetX is kept across InitializeTabRows, whatever that call does to it, and
				// IndentLimit is set to the same value.
				int savedInset = this.ClipInsetX;
				this.InitializeTabRows();
				this.ClipInsetX = savedInset;
				this.IndentLimit = savedInset;
				break;
			}
			case 2:
				if (this.TabIndex == 0)
				{
					this.InitializeListPage();
				}
				else
				{
					// Each fixed-size tab takes its row count from a Character array.
					// ResetScrollLimits is called after RowCount is set so the limits match the
					// new list.
					this.RowCount = Character.EmptyItems.Length;
					this.ResetScrollLimits();
				}
				break;
			case 5:
				this.UpdateItemCount();
				break;
			case 16:
				if (this.TabIndex == 0)
				{
					this.RowCount = Character.EmptyItems.Length;
				}
				else
				{
					this.RowCount = MainMenuItems.Length;
				}
				this.ResetScrollLimits();
				break;
			case 18:
				this.InitializeTopTabRows();
				break;
			case 19:
				if (this.TabIndex == 0)
				{
					this.RowCount = Character.QuickSlots.Length;
				}
				else
				{
					this.RowCount = Character.BackupSlots.Length;
				}
				this.ResetScrollLimits();
				break;
			case 20:
				if (this.TabIndex == 0)
				{
					this.RowCount = Character.QuickSlots.Length;
				}
				else if (this.TabIndex == 1)
				{
					this.RowCount = Character.BackupSlots.Length;
				}
				else
				{
					this.RebuildFriendList();
				}
				this.ResetScrollLimits();
				break;
			case 23:
				if (this.TabIndex == 0)
				{
					this.RebuildFriendList();
				}
				else if (this.TabIndex == 1)
				{
					this.RowCount = Character.EmptyItems.Length;
				}
				else if (this.TabIndex == 2)
				{
					this.RowCount = Character.BoxItems.Length;
				}
				else
				{
					this.RowCount = MainMenuItems.Length;
				}
				this.ResetScrollLimits();
				break;
			case 24:
				if (this.TabIndex == 0)
				{
					// On tab 0, mode 24 acts according to which panel instance this is. The main
					// panel rebuilds the friend list and the sub panel clears its selection.
					if (this.Equals(GameMain.MainPanel))
					{
						this.RebuildFriendList();
					}
					else if (this.Equals(GameMain.SubPanel))
					{
						this.SetSelection(false);
					}
				}
				if (this.TabIndex == 1)
				{
					this.SetSelection(true);
				}
				if (this.TabIndex == 2)
				{
					this.SetSelection(false);
				}
				break;
			}
			// selectedIndex is set again after the rebuild, so the saved row of the new tab is
			// what stays selected.
			this.selectedIndex = SavedRowIndices[this.TabIndex];
			// An expanding row is collapsed at once, and ScrollIndex is clamped so the new list
			// does not start past its MaxScroll.
			if (this.IsAnimating)
			{
				this.IsAnimating = false;
				this.AnimOffsetX = 0;
				this.ExpandOffset = 0;
				if (this.ScrollIndex > this.MaxScroll)
				{
					this.ScrollIndex = this.MaxScroll;
				}
			}
			// All key and input flags are cleared so the press or tap that switched tabs is not
			// seen again by later input handling.
			GameMain.ClearKeyDown();
			GameMain.ClearKeyStates();
			GameMain.ResetInputFlags();
		}
	}

	/// <summary>
	/// Runs HandleInput4 before HandleScrollInput.
	/// </summary>
	private void RefreshView()
	{
		this.HandleInput4();
		this.HandleScrollInput();
	}

	/// <summary>
	/// Resets the drawer's scaled offset, then tests whether the list is at its top (ScrollOffset
	/// at or below -68) or bottom (at MaxScroll), or has at most one row. These tests apply to the
	/// main panel in chapter 4.
	/// </summary>
	private void DrawScrollArrows(UiDrawer drawer)
	{
		drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.ComputeScaledOffsetY());
		if (this.ScrollOffset <= -68 || this.RowCount <= 1)
		{
			if (this.Equals(GameMain.MainPanel) && this.ChapterIndex == 4)
			{
				_ = CategoryCounts[this.TabIndex];
			}
		}
		if (this.ScrollOffset >= this.MaxScroll || this.RowCount <= 1)
		{
			if (this.Equals(GameMain.MainPanel) && this.ChapterIndex == 4)
			{
				_ = CategoryCounts[this.TabIndex];
			}
		}
	}

	/// <summary>
	/// Draws the characters of Character.pieceGrid for the current tab, starting from index 1. Row
	/// i sits at PanelY + i*RowHeight, shifted up by ScrollOffset.
	/// </summary>
	private void DrawCharacterList(UiDrawer drawer)
	{
		drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
		for (int index = 1; index < Character.pieceGrid[this.TabIndex].Length; index++)
		{
			Character character = Character.pieceGrid[this.TabIndex][index];
			int left = this.PanelX;
			int spriteY = this.PanelY + index * this.RowHeight;
			int indent = 34;
			int height = this.RowHeight - 0;
			int textX = this.PanelX + indent;
			int textY = this.PanelY + index * this.RowHeight;
			int textWidth = this.PanelWidth - indent;
			int barHeight = this.RowHeight - 0;
			TextStyle style = TextStyle.PaletteStyle14;
			if (index == this.selectedIndex)
			{
				barHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle18;
				// The selected row is clipped to its own bar plus ExpandOffset, so its growing
				// content shows only inside the expanded area.
				drawer.SetClipRect(7 + this.OffsetX, textY, this.PanelWidth, height + this.ExpandOffset);
			}
			// Rows after the selection are pushed down by the current expansion. With
			// selectedIndex -1 every row would shift, which is why UpdateFrame zeroes ExpandOffset
			// in that case.
			if (index > this.selectedIndex)
			{
				spriteY += this.ExpandOffset;
				textY += this.ExpandOffset;
			}
			// Bar tint: -117 for the selected row, 162 for the character whose Id matches
			// MainHandler, and otherwise -100 for rows below 7 and -136 for the rest.
			int color = (index != this.selectedIndex) ? ((GameBootstrap.MainHandler.Id != character.Id) ? ((index < 7) ? -100 : -136) : 162) : -117;
			drawer.SetTintOpaque(color);
			drawer.DrawFilledRect(7 + this.OffsetX, textY, BarWidth, barHeight, false);
			if (index != this.selectedIndex)
			{
				// Unselected rows draw sprites only. A selected row that is animating faces
				// direction 1 and draws in full, and a settled selected row draws sprites offset
				// by HitWidth.
				character.DrawSprites(drawer, left + -78, spriteY + 106);
			}
			else if (this.IsAnimating)
			{
				character.Direction = 1;
				character.Draw(drawer, left + -126, spriteY + -84);
			}
			else
			{
				character.DrawSprites(drawer, left + HitWidth, spriteY + -117);
			}
			if (index == this.selectedIndex)
			{
				TextStyle.PaletteStyle4.DrawShadowLayer(drawer, character.Level.ToString() + ", exp=" + character.Name, textX + 112, textY + 1, 0);
			}
			else
			{
				TextStyle.PaletteStyle6.DrawShadowLayer(drawer, character.Level.ToString() + ", exp=" + character.Name, textX + 112, textY + 1, 0);
			}
			// When the character has a non-empty Bubble, the status text moves from margin -8 to
			// -35 to leave room for the bubble drawn later.
			int statusMargin = -8;
			if (character.Bubble != null && character.Bubble.Count != 0)
			{
				statusMargin = -35;
			}
			style.DrawShadowLayer(drawer, character.statusText, textX + textWidth - statusMargin, textY + -7, 1);
			style.DrawShadowLayer(drawer, character.GetLevelName(), textX + 7, textY + 63, 0);
			// A character with Status 0 gets three marker sprites from SelectionImage beside its
			// text.
			if (character.Status == 0)
			{
				drawer.DrawSpriteScaledRotated(SelectionImage, 0, 1, 2, 8, 0, left + indent + 8, textY + 5, 0, false);
			}
			if (character.Status == 0)
			{
				drawer.DispatchSpriteDraw(SelectionImage, 0, -21, 2, 6, 0, left + indent + 7, textY + 3, 1, true);
			}
			if (character.Status == 0)
			{
				drawer.DrawSpriteScaledRotated(SelectionImage, 0, 0, 6, 8, 1, left + indent + 8, textY + 1, 1, false);
			}
			SpriteCache.DrawTileDefault(drawer, character.AudioClipId, this.PanelWidth - 48, textY + height / 1, 1, 2, true);
			if (character.Bubble != null && character.Bubble.Count != 0)
			{
				character.DrawAt(drawer, this.PanelWidth - 50 + 83, textY + height / 1);
			}
			// Below the selected row, the state panel is drawn. The drawer's offset is then
			// unwound and rebuilt, and the clip reset to the panel, so the rows that follow draw
			// in the same scrolled frame as before.
			if (index == this.selectedIndex)
			{
				this.DrawStatePanel(drawer, 0 + this.OffsetX, textY + this.RowHeight - 0);
				drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.AccumulateOffsetScaled(-this.ClipInsetX, 1);
				drawer.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
				drawer.SetClipRect(-1000, -1000, 2000, 2000);
				drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
				drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
			}
		}
	}

	public void ShowEntryDescription(MenuEntry entry)
	{
		string text = "|0|1|" + entry.Description;
		this.SetMessage(text, null);
	}

	/// <summary>
	/// The confirm button's value is read from the input field before the dialog is shown, since
	/// call arguments are evaluated first. Confirm sends command 2006 and close sends 2005.
	/// </summary>
	private void RegisterNetworkHandlers()
	{
		GameMain.InputDialogBox.ShowConfirmMenu(Strings.InputPrompt(), new MenuButton(Strings.ConfirmLabel(), this, 2006, GameMain.InputDialogBox.MainItem.GetTextValue()), new MenuButton(Strings.CloseLabel(), this, 2005, null), TextInput.FieldTypeDefault);
		GameMain.InputDialogBox.MainItem.IsFocused = true;
		GameMain.InputDialogBox.Update();
		// In compact layout with a scale factor above 1, the field is marked unfocused again after
		// the update.
		if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1)
		{
			GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
		}
	}

	public void UpdateFrame()
	{
		// With no selection, both animation offsets are zeroed so no row stays expanded.
		if (this.selectedIndex == -1)
		{
			this.AnimOffsetX = 0;
			this.ExpandOffset = 0;
		}
		else if (this.IsAnimating && this.ExpandOffset != this.AnimOffsetX)
		{
			// Eases ExpandOffset toward AnimOffsetX in fixed point: the gap is scaled by 4,
			// accumulated, and the whole part (sum >> 4) applied, so each frame moves about a
			// quarter of the gap. For a gap of 40, SlideDelta is 160 and ExpandOffset grows by 10
			// on the first frame.
			this.SlideDelta = this.AnimOffsetX - this.ExpandOffset << 2;
			this.SlideMomentum += this.SlideDelta;
			this.ExpandOffset += this.SlideMomentum >> 4;
			this.SlideMomentum &= IconMarginLeft;
		}
		// In compact layout, FocusIndex counts down one per frame, and once it reaches 0 the hover
		// slot is cleared to -1.
		if (GameMain.IsCompactLayout)
		{
			if (this.FocusIndex > 0)
			{
				this.FocusIndex--;
			}
			else
			{
				this.HoverSlot = -1;
			}
		}
		this.UpdateScrolling();
		// When ViewMode equals BottomMargin, row 0 is forced selected and animating, and no action
		// is run.
		if (this.ViewMode == BottomMargin)
		{
			this.IsAnimating = true;
			this.selectedIndex = 0;
			return;
		}
		// The countdown pauses while a message overlay is visible or the expanded panel needs a
		// redraw, because both return before the decrement.
		if (MessageOverlay.IsVisible)
		{
			return;
		}
		if (this.ExpandedPanel != null && this.ExpandedPanel.NeedsRedraw)
		{
			this.ExpandedPanel.UpdateItemScroll();
			return;
		}
		// PendingAnimationSteps is a frame countdown, and the action runs on the frame it drops
		// from 1 to 0. A value of 3 runs the action on the third frame that gets this far, and 0
		// or less does nothing.
		if (this.PendingAnimationSteps <= 0)
		{
			return;
		}
		this.PendingAnimationSteps--;
		if (this.PendingAnimationSteps != 0)
		{
			return;
		}
		// The activated row is saved for this tab before the action runs, so returning to the tab
		// restores it.
		SavedRowIndices[this.TabIndex] = this.selectedIndex;
		GameHelper.LogDebugMessage("DO FIRE AT " + this.selectedIndex.ToString());
		// ViewMode 3, 12 and any value outside 0 to 27 match no case and run no action.
		switch (this.ViewMode)
		{
		case 0:
		case 1:
			// In modes 0 and 1, the tab one past the last grid tab (TabIndex equal to
			// pieceImageGrid.Length) opens the context menu; every other tab opens the shop.
			if (this.TabIndex == Character.pieceImageGrid.Length)
			{
				this.ShowItemContextMenu();
			}
			else
			{
				this.ShowShopMenu();
			}
			break;
		case 2:
			if (this.TabIndex == 0)
			{
				this.TakeFromInventory();
			}
			else if (this.TabIndex == 1)
			{
				this.BuildActionMenu();
			}
			break;
		case 4:
			this.ShowItemContextMenu();
			break;
		case 5:
			if (this.TabIndex == 0)
			{
				this.TakeFromInventory();
			}
			else if (this.TabIndex == 1)
			{
				this.BuildActionMenu();
			}
			else
			{
				this.ShowItemContextMenu();
			}
			break;
		case 6:
			this.OpenMailMenu();
			break;
		case 7:
			this.ShowLevelUp();
			break;
		case 8:
			this.ConfirmSelection2();
			break;
		case 9:
			this.FireFriendAction();
			break;
		case 10:
			this.ShowTopPlayerMenu2();
			break;
		case 11:
			this.OnDeactivate();
			break;
		case 13:
			this.OnEnter();
			break;
		case 14:
			this.OpenExchangeMenu();
			break;
		case 15:
			this.SendFireRequest();
			break;
		case 16:
			if (this.TabIndex == 0)
			{
				this.BuildActionMenu();
			}
			else
			{
				this.ExecuteMenuAction();
			}
			break;
		case 17:
			this.OpenFireMapMenu();
			break;
		case 18:
			this.ShowTopPlayerMenu();
			break;
		// Modes 19 and 20 use separate checks, so a tab outside the listed values does nothing.
		case 19:
			if (this.TabIndex == 0)
			{
				this.ShowSocketMenu();
			}
			if (this.TabIndex == 1)
			{
				this.ShowGemMenu();
			}
			break;
		case 20:
			if (this.TabIndex == 0)
			{
				this.ShowSocketMenu();
			}
			if (this.TabIndex == 1)
			{
				this.ShowGemMenu();
			}
			if (this.TabIndex == 2)
			{
				this.ShowItemContextMenu();
			}
			break;
		case 21:
			if (this.TabIndex == 0)
			{
				this.HandleMenuAction();
			}
			if (this.TabIndex == 1)
			{
				this.SendSelectionRequest();
			}
			if (this.TabIndex == 2)
			{
				this.BuildShopMenu();
			}
			if (this.TabIndex == 3)
			{
				this.FireShopItem();
			}
			break;
		case 22:
			this.ConfirmSelection();
			break;
		case 23:
			if (this.TabIndex == 0)
			{
				this.ShowItemContextMenu();
			}
			else if (this.TabIndex == 1)
			{
				this.BuildActionMenu();
			}
			else if (this.TabIndex == 2)
			{
				this.TakeFromInventory();
			}
			else
			{
				this.ActivateSelectedRow();
			}
			break;
		case 24:
			this.HandleInput();
			break;
		case 25:
			this.ConfirmSlotChoice();
			break;
		case 26:
			this.CancelSelection();
			break;
		case 27:
			this.CancelSelection2();
			break;
		}
		// Keeps the animating row visible. Example: row 5, RowHeight 40, BaseItemHeight 60,
		// PanelHeight 200, ScrollOffset 0 gives a bottom of 260, past 200, so ScrollIndex becomes
		// 60. A row above ScrollOffset gets ScrollIndex = selectedIndex*RowHeight.
		if (this.selectedIndex != -1 && this.IsAnimating)
		{
			if (this.selectedIndex * this.RowHeight + this.BaseItemHeight > this.ScrollOffset + this.PanelHeight)
			{
				this.ScrollIndex = this.ScrollOffset + (this.selectedIndex * this.RowHeight + this.BaseItemHeight - this.ScrollOffset - this.PanelHeight);
			}
			if (this.selectedIndex * this.RowHeight < this.ScrollOffset)
			{
				this.ScrollIndex = this.ScrollOffset + (this.selectedIndex * this.RowHeight - this.ScrollOffset);
			}
		}
	}

	/// <summary>
	/// Sets mode 2, then calls ChangeMode(0), then loads the list page, in that order.
	/// </summary>
	public void EnterPurchaseState()
	{
		this.ViewMode = 2;
		this.ChangeMode(0);
		this.InitializeListPage();
	}

	/// <summary>
	/// Draws a bar of middle segments, a remainder piece, a left cap at 0 and a right cap at
	/// width-2. Each piece is drawn only if it starts before visibleWidth, with its width cut to
	/// what remains visible.
	/// </summary>
	public void DrawBar(Texture2 left, Texture2 middle, Texture2 right, float x, float y, int width, int visibleWidth, UiDrawer drawer)
	{
		int offset = 1;
		for (int step = 75; step <= width - -103; step += 55)
		{
			offset += -16;
			if (offset < visibleWidth)
			{
				int segmentWidth = (visibleWidth - offset <= -108) ? (visibleWidth - offset) : -109;
				drawer.DrawScaledSprite(middle, 1, 1, segmentWidth, 7, 0, x + (float)offset, y, 0, true);
			}
		}
		// The leftover width after whole 62-wide steps gets its own piece. The QuestBackdrop
		// middle texture places and samples that piece differently from other textures.
		int remainder = width % 62;
		if (remainder > 1)
		{
			if (object.ReferenceEquals(middle, GameplayScreen.QuestBackdrop))
			{
				offset = width + 67 - remainder;
				if (offset < visibleWidth)
				{
					int segmentWidth = (visibleWidth - offset <= remainder) ? (visibleWidth - offset) : remainder;
					drawer.DrawSpriteScaled(middle, 0, 0, segmentWidth, 0, 0, x + (float)offset, y, 1, true);
				}
			}
			else
			{
				offset = width - 5 - remainder;
				if (offset < visibleWidth)
				{
					int segmentWidth = (visibleWidth - offset <= remainder) ? (visibleWidth - offset) : remainder;
					drawer.DrawSpriteScaled(middle, 1, 1, segmentWidth, 6, 0, x + (float)offset, y, 0, true);
				}
			}
		}
		// The left cap starts at offset 0, so it is drawn whenever visibleWidth is positive.
		offset = 0;
		if (offset < visibleWidth)
		{
			int segmentWidth = (visibleWidth - offset <= IconOffsetY) ? (visibleWidth - offset) : 65;
			drawer.DrawScaledSprite(left, 0, 0, segmentWidth, 0, 0, x + (float)offset, y, 1, true);
		}
		offset = width - 2;
		if (offset < visibleWidth)
		{
			int segmentWidth = (visibleWidth - offset <= IconOffsetY) ? (visibleWidth - offset) : ModeTradeConfirm;
			drawer.DrawSpriteScaled(right, 0, 1, segmentWidth, 4, 0, x + (float)offset, y, 0, false);
		}
	}

	/// <summary>
	/// Sets mode 6, then calls ChangeMode(0), then refreshes the chat, in that order.
	/// </summary>
	public void EnterConfirmState()
	{
		this.ViewMode = 6;
		this.ChangeMode(0);
		this.RefreshChat();
	}

	/// <summary>
	/// A null or empty name falls back to the numeric room id for both the status text and the
	/// label. Room 12 with no name gives label "12".
	/// </summary>
	public static void SetCurrentRoom(int roomId, string roomName)
	{
		if (roomName != null && !roomName.Equals(string.Empty))
		{
			InventoryPanel.statusText = Strings.RoomPrefix() + " " + roomName;
			InventoryPanel.CurrentRoomLabel = roomName;
			return;
		}
		InventoryPanel.statusText = Strings.RoomPrefix() + " " + roomId.ToString();
		InventoryPanel.CurrentRoomLabel = roomId.ToString() + string.Empty;
	}

	/// <summary>
	/// Removes the first entry from index 1 onward whose Payload is the same reference as
	/// entry.Payload. Index 0 is never checked or removed. [A,B,C] with B's payload gives a new
	/// array [A,C], reusing the same entry objects.
	/// </summary>
	private MessageFormatter[] RemoveEntry(MessageFormatter[] entries, MessageFormatter entry)
	{
		if (entries.Length < 2)
		{
			return entries;
		}
		int removeIndex = 1;
		for (int i = 1; i < entries.Length; i++)
		{
			if (object.ReferenceEquals(entries[i].Payload, entry.Payload))
			{
				removeIndex = i;
				break;
			}
			// If the last index is reached with no match, the input array is returned unchanged.
			if (i == entries.Length - 1)
			{
				return entries;
			}
		}
		// Entries before the match keep their index, and later ones move down by one.
		MessageFormatter[] result = new MessageFormatter[entries.Length - 1];
		for (int j = 0; j < result.Length; j++)
		{
			if (j < removeIndex)
			{
				result[j] = entries[j];
			}
			else
			{
				result[j] = entries[j + 1];
			}
		}
		return result;
	}

	// Mode 22 (missions): the ExpandedMenu rows, drawn as .18's DrawItemList was in the first commit.
	private void DrawSummaryView(UiDrawer drawer)
	{
		// Only visible rows are drawn. With ScrollOffset 90, RowHeight 40 and PanelHeight 200,
		// first is 2 and last is 8. Both are clamped to 0 and the ExpandedMenu length.
		int first = this.ScrollOffset / this.RowHeight;
		int last = (this.ScrollOffset + this.PanelHeight) / this.RowHeight + 1;
		if (first < 0)
		{
			first = 0;
		}
		if (last > ExpandedMenu.LengthOrZero())
		{
			last = ExpandedMenu.LengthOrZero();
		}
		drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
		drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
		for (int index = first; index < last; index++)
		{
			ItemInfo3 item = (ItemInfo3)ExpandedMenu.ReadAt(index);
			int left = this.PanelX;
			int iconY = this.PanelY + index * this.RowHeight;
			int height = this.RowHeight - 1;
			int textX = this.PanelX + 32;
			int textY = this.PanelY + index * this.RowHeight;
			int textWidth = this.PanelWidth - 32;
			int barHeight = this.RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;
			if (index == this.selectedIndex)
			{
				barHeight = this.BaseItemHeight;
				style = TextStyle.PaletteStyle18;
				drawer.SetClipRect(2 + this.OffsetX, textY, this.PanelWidth, height + this.ExpandOffset);
			}
			if (index > this.selectedIndex)
			{
				iconY += this.ExpandOffset;
				textY += this.ExpandOffset;
			}
			// The selected row gets tint 24725 and every other row 11657202.
			drawer.SetTintOpaque((index == this.selectedIndex) ? 24725 : 11657202);
			drawer.DrawFilledRect(2 + this.OffsetX, textY, BarWidth, barHeight, true);
			// One star sprite is drawn per StarCount, spaced CornerSize apart.
			for (int star = 0; star < item.StarCount; star++)
			{
				drawer.DrawSpriteScaledRotated(FrameSprite, 0, BadgeWidth, ArmorItemType, BadgeWidth, 0, left + 9 + star * CornerSize, iconY + CornerSize, 3, true);
			}
			((index == this.selectedIndex) ? TextStyle.PaletteStyle4 : TextStyle.PaletteStyle6).DrawText(drawer, item.Name, this.PanelX + ViewHeight, textY + 1, 2);
			this.DrawFrame(drawer, this.PanelX + ViewHeight - 50, textY + BadgeWidth, item.Durability);
			TextStyle.PaletteStyle18.DrawText(drawer, item.Current.ToString() + "/" + item.Maximum.ToString(), this.PanelX + (this.PanelWidth >> 1), textY + ArmorItemType, 2);
			style.DrawText(drawer, item.Price.ToString() + string.Empty, textX + textWidth - FilterKindA, textY + 5, 1);
			drawer.DrawSpriteWithFlags(CursorSprite, textX + textWidth - HiddenKindFirst, textY + 1, 0, true);
			// Description lines stack downward ArmorItemType apart, starting HitWidth below the
			// row top.
			for (int line = 0; line < item.Descriptions.Length; line++)
			{
				style.DrawText(drawer, item.Descriptions[line], this.PanelX + ViewHeight, textY + HitWidth + line * ArmorItemType, 2);
			}
			// Restores the drawer the same way as in the character list, so later rows stay in the
			// scrolled frame.
			if (index == this.selectedIndex)
			{
				this.DrawStatePanel(drawer, 2 + this.OffsetX, textY + this.RowHeight - 1);
				drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.AccumulateOffsetScaled(-this.ClipInsetX, 0);
				drawer.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
				drawer.SetClipRect(-1000, -1000, 2000, 2000);
				drawer.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
				drawer.AccumulateOffsetScaled(0, -this.ScrollOffset);
			}
		}
	}

	/// <summary>
	/// Existing entries are copied into new MessageFormatter objects, so the result shares no old
	/// entry object with the input. The new entry is appended as given.
	/// </summary>
	private MessageFormatter[] AppendEntry(MessageFormatter[] entries, MessageFormatter entry)
	{
		MessageFormatter[] result = new MessageFormatter[entries.Length + 1];
		for (int i = 0; i < entries.Length; i++)
		{
			result[i] = new MessageFormatter();
			result[i].Payload = entries[i].Payload;
			result[i].Position = entries[i].Position;
			result[i].Extra = entries[i].Extra;
			result[i].IsReady = entries[i].IsReady;
		}
		result[result.Length - 1] = entry;
		return result;
	}

	public void Idle()
	{
	}

	/// <summary>
	/// With a row selected, builds a two-button menu sending commands 1073 and 1071, then shows it
	/// through SetMessage with an empty message.
	/// </summary>
	private void ShowTopPlayerMenu2()
	{
		if (this.selectedIndex != -1)
		{
			this.ActiveMenu = new ObjectList("cmd do fire top player");
			this.ActiveMenu.Attach(new MenuButton("Tán gẫu", this, 1073, null));
			this.ActiveMenu.Attach(new MenuButton(Strings.ProfileLabel(), this, 1071, null));
			this.SetMessage(string.Empty, null);
		}
	}

	/// <summary>
	/// Without lent items, draws two lines at x 5. With lent items, draws a single header at half
	/// the panel width using StyleSlotTwo.
	/// </summary>
	private void DrawSupportItemsHeader(UiDrawer drawer)
	{
		if (this.LentItems == null)
		{
			TextStyle.PaletteStyle3.DrawTextWithStyle(drawer, "Vật phẩm hỗ trợ đội", 5, 32, TextStyle.StyleSlotZero);
			TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, "Vui lòng mua tại cửa hàng", 5, 44, TextStyle.StyleSlotZero);
			return;
		}
		TextStyle.PaletteStyle3.DrawTextWithStyle(drawer, "Vật phẩm hỗ trợ đang dùng", this.Width / 2, 35, TextStyle.StyleSlotTwo);
	}
}
