/*
 * Handles navigation, scrolling, drawing and menu actions for a scrollable list panel. All of it
 * turns on one shared field, selectedIndex, where -1 means no row is selected. HandleInput4 moves
 * it with keys 2 and 8, wrapping at the ends or asking the server for another page, and then
 * recentres ScrollIndex. It also turns pointer drags into scrolling, taps into row selection or
 * menu button hits, and quick releases into flick momentum. The draw methods render rows shifted
 * by ScrollOffset and expand the selected row by ExpandOffset. The menu methods build or run
 * actions for that row. Many paths repeat one reset: clear IsAnimating, clamp ScrollIndex to
 * MaxScroll, and zero ExpandOffset and AnimOffsetX.
 */
using UnityEngine;
public partial class InventoryPanel : IStateNotifier
{
    /// <summary>
    /// Handles all list input in one pass, in a fixed order: key navigation first, then recentring
    /// if a key moved the selection, then pointer-down dragging, then pointer-release handling.
    /// Each handled key or release flag is cleared so the same press is not processed twice.
    /// </summary>
    void HandleInput4()
    {
        // Set only by a handled up or down key, so the recentring step below runs only after key
        // navigation and never after pointer movement.
        bool flag = false;
        if (this.IsAnimating)
        {
            // When a row is expanded, HandleSelectionInput gets the input before the navigation
            // checks below.
            this.HandleSelectionInput();
        }
        if (GameMain.KeyPressed[2])
        {
            flag = true;
            if (this.ViewMode == 0)
            {
                // In mode 0, pressing up while row 0 is expanded leaves the index at 0, so neither
                // the wrap nor the page request below fires.
                if (!this.IsAnimating || this.selectedIndex != 0)
                {
                    this.selectedIndex--;
                }
                if (this.selectedIndex < 0)
                {
                    // Moving above the first row asks the server for the previous page. This
                    // happens only for a tab inside pieceImageGrid's range, on the main panel,
                    // with more than one page. Page 0 wraps to the last page: with CategoryCounts
                    // 3, ItemCounts 0 requests page 2, and ItemCounts 2 requests page 1.
                    if (this.TabIndex < Character.pieceImageGrid.Length && this.Equals(GameMain.MainPanel) && InventoryPanel.CategoryCounts[this.TabIndex] > 1)
                    {
                        if (InventoryPanel.ItemCounts[this.TabIndex] <= 0)
                        {
                            GameClient.GetInstance().SendTabPage((sbyte)this.SlotIds[this.TabIndex], (sbyte)(InventoryPanel.CategoryCounts[this.TabIndex] - 1));
                        }
                        else
                        {
                            GameClient.GetInstance().SendTabPage((sbyte)this.SlotIds[this.TabIndex], (sbyte)(InventoryPanel.ItemCounts[this.TabIndex] - 1));
                        }
                        GameMain.KeyPressed[2] = false;
                    }
                    // This also runs after a page request, so the index lands on 0, or on -1 when
                    // HasSelection is set.
                    this.selectedIndex = 0;
                    if (this.HasSelection)
                    {
                        this.selectedIndex = -1;
                    }
                }
            }
            else
            {
                this.selectedIndex--;
                // In mode 8, an entry whose Alpha is -1 is skipped by one extra step. Only one
                // entry is skipped, and index 0 is never skipped on the way up.
                if (this.selectedIndex > 0 && this.ViewMode == 8 && ((RatioStateEvaluator)this.InventoryList.ReadAt(this.selectedIndex)).Alpha == -1)
                {
                    this.selectedIndex--;
                }
                if (this.selectedIndex < 0)
                {
                    // Wraps to the last row. In mode 21 on tab 2 with several tiers, it instead
                    // requests the previous clan page, wrapping page 0 to MaxTier-1 (MaxTier 4
                    // gives page 3). It then returns, skipping the save and reset below.
                    this.selectedIndex = this.RowCount - 1;
                    if (this.ViewMode == 21 && this.TabIndex == 2 && this.MaxTier > 1)
                    {
                        if (this.PageIndex <= 0)
                        {
                            GameClient.GetInstance().SendShopClanPage((sbyte)(this.MaxTier - 1));
                        }
                        else
                        {
                            GameClient.GetInstance().SendShopClanPage((sbyte)(this.PageIndex - 1));
                        }
                        GameMain.KeyPressed[2] = false;
                        return;
                    }
                    if (this.HasSelection)
                    {
                        this.selectedIndex = -1;
                    }
                }
            }
            // Stores the row per tab so that tab's position can be restored later.
            this.SavedRowIndices[this.TabIndex] = this.selectedIndex;
            // Collapses any expanded row: no focus shift, no animation, base height back to a
            // plain row, scroll clamped, and both offsets zeroed before UpdateSelection recomputes
            // the selection.
            this.FocusRowDelta = 0;
            this.IsAnimating = false;
            this.BaseItemHeight = this.RowHeight;
            if (this.ScrollIndex > this.MaxScroll)
            {
                this.ScrollIndex = this.MaxScroll;
            }
            this.ExpandOffset = (this.AnimOffsetX = 0);
            this.UpdateSelection();
            GameMain.KeyPressed[2] = false;
        }
        else if (GameMain.KeyPressed[8])
        {
            flag = true;
            if (this.ViewMode == 0)
            {
                // Mirror of the up case: pressing down on an expanded last row does not advance
                // the index.
                if (!this.IsAnimating || this.selectedIndex != this.RowCount - 1)
                {
                    this.selectedIndex++;
                }
                if (this.selectedIndex > this.RowCount - 1)
                {
                    // Moving past the last row requests the next page, wrapping the last page back
                    // to 0. With CategoryCounts 3, ItemCounts 2 requests page 0 and ItemCounts 0
                    // requests page 1. It returns before the save and reset, unlike the up case.
                    if (this.TabIndex < Character.pieceImageGrid.Length && this.Equals(GameMain.MainPanel) && InventoryPanel.CategoryCounts[this.TabIndex] > 1)
                    {
                        if (InventoryPanel.ItemCounts[this.TabIndex] >= InventoryPanel.CategoryCounts[this.TabIndex] - 1)
                        {
                            GameClient.GetInstance().SendTabPage((sbyte)this.SlotIds[this.TabIndex], 0);
                        }
                        else
                        {
                            GameClient.GetInstance().SendTabPage((sbyte)this.SlotIds[this.TabIndex], (sbyte)(InventoryPanel.ItemCounts[this.TabIndex] + 1));
                        }
                        GameMain.KeyPressed[8] = false;
                        return;
                    }
                    this.selectedIndex = 0;
                }
            }
            else
            {
                this.selectedIndex++;
                // The mode 8 skip is bounded by the list length, so the extra step can reach but
                // never pass the final entry.
                if (this.ViewMode == 8 && this.selectedIndex < this.InventoryList.LengthOrZero() - 1 && ((RatioStateEvaluator)this.InventoryList.ReadAt(this.selectedIndex)).Alpha == -1)
                {
                    this.selectedIndex++;
                }
                if (this.selectedIndex > this.RowCount - 1)
                {
                    // Next clan page, wrapping from MaxTier-1 to 0, and returns early like the up
                    // case.
                    if (this.ViewMode == 21 && this.TabIndex == 2 && this.MaxTier > 1)
                    {
                        if (this.PageIndex >= this.MaxTier - 1)
                        {
                            GameClient.GetInstance().SendShopClanPage(0);
                        }
                        else
                        {
                            GameClient.GetInstance().SendShopClanPage((sbyte)(this.PageIndex + 1));
                        }
                        GameMain.KeyPressed[8] = false;
                        return;
                    }
                    this.selectedIndex = 0;
                }
            }
            this.SavedRowIndices[this.TabIndex] = this.selectedIndex;
            this.FocusRowDelta = 0;
            this.IsAnimating = false;
            this.BaseItemHeight = this.RowHeight;
            if (this.ScrollIndex > this.MaxScroll)
            {
                this.ScrollIndex = this.MaxScroll;
            }
            this.ExpandOffset = (this.AnimOffsetX = 0);
            this.UpdateSelection();
            GameMain.KeyPressed[8] = false;
        }
        if (flag)
        {
            // Centres the selected row in the panel. With RowHeight 30, row 5 and PanelHeight 100,
            // this gives 150-50=100. The MaxScroll clamp comes before the zero clamp, so a
            // negative MaxScroll still ends at 0.
            this.ScrollIndex = this.selectedIndex * this.RowHeight - this.PanelHeight / 2;
            if (this.ScrollIndex > this.MaxScroll)
            {
                this.ScrollIndex = this.MaxScroll;
            }
            if (this.ScrollIndex < 0)
            {
                this.ScrollIndex = 0;
            }
            // At the first row, ScrollOffset jumps straight to the new ScrollIndex instead of
            // catching up gradually.
            if (this.selectedIndex == this.RowCount || this.selectedIndex == 0)
            {
                this.ScrollOffset = this.ScrollIndex;
            }
        }
        if (GameMain.IsPointerDown)
        {
            // Redraw is held off while the pointer is down and turned back on at release.
            this.NeedsRedraw = false;
            // A new touch inside the panel starts a drag. The position history is filled with the
            // current Y so the first frame deltas are zero. HadMomentum records whether a flick
            // was running, so the touch that stops a flick is not read as a hold or a tap-scroll.
            if (!this.isDragging && GameMain.IsTouchInsideArea(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight))
            {
                for (int i = 0; i < this.RecentPositions.Length; i++)
                {
                    this.RecentPositions[i] = GameMain.PointerY;
                }
                this.DragStartY = GameMain.PointerY;
                this.isDragging = true;
                this.HadMomentum = (this.MomentumValue != 0);
                this.MomentumValue = 0;
            }
            else if (this.isDragging && !this.IsAnimating)
            {
                this.DragFrameCount++;
                // A hold is more than 5 frames with the pointer exactly at its start Y and no
                // interrupted flick. It selects the row under the pointer as (ScrollIndex +
                // PointerY - PanelY) / RowHeight: with ScrollIndex 60, PointerY 145, PanelY 25 and
                // RowHeight 40, that is 180/40 = row 4. A point below the last row gives -1.
                if (this.DragFrameCount > 5 && this.DragStartY == GameMain.PointerY && !this.HadMomentum)
                {
                    this.selectedIndex = (this.ScrollIndex + GameMain.PointerY - this.PanelY) / this.RowHeight;
                    if (this.selectedIndex >= this.RowCount)
                    {
                        this.selectedIndex = -1;
                    }
                    UpdateHoverIndex();
                    this.IsAnimating = false;
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                }
                else
                {
                    this.ScrollSteps = -1;
                }
                // Movement since the previous frame. Any movement drops the selection, so a drag
                // never leaves a row selected.
                int delta = GameMain.PointerY - this.RecentPositions[0];
                if (delta != 0 && this.selectedIndex != -1)
                {
                    this.selectedIndex = -1;
                    this.FocusRowDelta = -1;
                }
                // Shifts the history so the newest Y sits at index 0 and older ones follow. The
                // flick estimate at release reads the first three entries.
                for (int j = this.RecentPositions.Length - 1; j > 0; j--)
                {
                    this.RecentPositions[j] = this.RecentPositions[j - 1];
                }
                this.RecentPositions[0] = GameMain.PointerY;
                // ScrollIndex follows the finger and stays within [0, MaxScroll]. ScrollOffset is
                // not clamped, so the drawn list can be pulled past either end.
                this.ScrollIndex -= delta;
                if (this.ScrollIndex < 0)
                {
                    this.ScrollIndex = 0;
                }
                if (this.ScrollIndex > this.MaxScroll)
                {
                    this.ScrollIndex = this.MaxScroll;
                }
                // Once the drawn offset is already past either end, further movement counts half,
                // which makes overscrolling resist the finger.
                if (this.ScrollOffset < 0 || this.ScrollOffset > this.MaxScroll)
                {
                    delta /= 2;
                }
                this.ScrollOffset -= delta;
                // IsOverScrolled is set once the list is pulled down further than a third of the
                // screen height.
                if (this.ScrollOffset < -(GameMain.ScreenHeight / 3))
                {
                    this.IsOverScrolled = true;
                }
                else
                {
                    this.IsOverScrolled = false;
                }
            }
        }
        if (GameMain.IsPointerReleased && this.isDragging)
        {
            this.NeedsRedraw = true;
            int delta = GameMain.PointerY - this.RecentPositions[0];
            GameMain.IsPointerReleased = false;
            // A tap is a release where both the last-frame movement and the total movement from
            // the start are under 20 pixels, and ScrollRight is not set. The logical scroll then
            // takes on the drawn offset.
            if (GameHelper.AbsoluteValueD(delta) < 20 && GameHelper.AbsoluteValueD(GameMain.PointerY - this.DragStartY) < 20 && !this.ScrollRight)
            {
                this.MomentumValue = 0;
                this.ScrollIndex = this.ScrollOffset;
                this.DragStartY = -1000;
                if (!this.IsAnimating)
                {
                    // With nothing expanded, a tap selects the row under the pointer, using the
                    // same formula as a hold, and starts the expand animation. A tap below the
                    // last row cancels back to -1 with the usual reset.
                    this.selectedIndex = (this.ScrollIndex + GameMain.PointerY - this.PanelY) / this.RowHeight;
                    this.IsAnimating = true;
                    this.IsSnapping = true;
                    if (this.selectedIndex >= this.RowCount)
                    {
                        this.selectedIndex = -1;
                        this.IsAnimating = false;
                        if (this.ScrollIndex > this.MaxScroll)
                        {
                            this.ScrollIndex = this.MaxScroll;
                        }
                        this.ExpandOffset = (this.AnimOffsetX = 0);
                        this.IsSnapping = false;
                    }
                    UpdateHoverIndex();
                    this.DragFrameCount = 0;
                    this.PendingAnimationSteps = 1;
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                }
                else
                {
                    // With a row already expanded, the tap is tested against that row's buttons.
                    // They are laid out left to right, 42 by 24, at ButtonBaseY minus the scroll,
                    // starting at OffsetX+ItemGap and spaced by ItemGap. With ItemGap 4 and
                    // OffsetX 10, they start at x 14, 60 and 106. Mode 22 additionally requires
                    // IsActionLocked to be false.
                    if (this.ViewMode == 22)
                    {
                        if (!this.IsActionLocked && this.ActiveMenu != null)
                        {
                            int buttonCount = this.ActiveMenu.LengthOrZero();
                            int buttonX = this.OffsetX + this.ItemGap;
                            for (int k = 0; k < buttonCount; k++)
                            {
                                if (GameMain.IsTouchInsideArea(buttonX, this.ButtonBaseY - this.ScrollIndex, 42, 24))
                                {
                                    ((MenuButton)this.ActiveMenu.ReadAt(k)).CommitOrderedJ();
                                    // A hit clears all key and pointer state and ends the drag, so
                                    // the release cannot also trigger something else in this pass
                                    // or the next.
                                    GameMain.IsPointerReleased = false;
                                    GameMain.ClearKeyDown();
                                    GameMain.ClearKeyStates();
                                    GameMain.ResetInputFlags();
                                    this.isDragging = false;
                                    this.DragFrameCount = 0;
                                    GameMain.IsPointerReleased = false;
                                    return;
                                }
                                buttonX = buttonX + this.ItemGap + 42;
                            }
                        }
                    }
                    else if (this.ActiveMenu != null)
                    {
                        int menuCount = this.ActiveMenu.LengthOrZero();
                        int menuX = this.OffsetX + this.ItemGap;
                        for (int l = 0; l < menuCount; l++)
                        {
                            if (GameMain.IsTouchInsideArea(menuX, this.ButtonBaseY - this.ScrollIndex, 42, 24))
                            {
                                ((MenuButton)this.ActiveMenu.ReadAt(l)).CommitOrderedJ();
                                GameMain.IsPointerReleased = false;
                                GameMain.ClearKeyDown();
                                GameMain.ClearKeyStates();
                                GameMain.ResetInputFlags();
                                this.isDragging = false;
                                this.DragFrameCount = 0;
                                GameMain.IsPointerReleased = false;
                                return;
                            }
                            menuX = menuX + this.ItemGap + 42;
                        }
                    }
                    // A tap that misses every button collapses the expanded row.
                    this.selectedIndex = -1;
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.IsSnapping = false;
                }
            }
            else if (this.selectedIndex != -1 && this.DragFrameCount > 5)
            {
                // Releasing after a hold selection starts the expand animation for the held row.
                this.NeedsRedraw = true;
                this.DragFrameCount = 0;
                this.PendingAnimationSteps = 1;
                this.ExpandOffset = (this.AnimOffsetX = 0);
            }
            else if (this.selectedIndex == -1 && !this.HadMomentum)
            {
                this.NeedsRedraw = true;
                if (this.ScrollOffset < 0)
                {
                    this.ScrollIndex = 0;
                }
                else if (this.ScrollOffset > this.MaxScroll)
                {
                    this.ScrollIndex = this.MaxScroll;
                }
                else
                {
                    // The three frame deltas telescope to PointerY minus the third-newest sample.
                    // The result becomes ±10 only past ±10 and otherwise 0. A finger moving up 15
                    // pixels gives -15, then -10, then momentum +1000; small movements give no
                    // flick at all.
                    int flick = GameMain.PointerY - this.RecentPositions[0] + (this.RecentPositions[0] - this.RecentPositions[1]) + (this.RecentPositions[1] - this.RecentPositions[2]);
                    flick = ((flick > 10) ? 10 : ((flick < -10) ? (-10) : 0));
                    this.MomentumValue = -flick * 100;
                }
            }
            // Drag state is always cleared at release, whichever branch ran.
            this.isDragging = false;
            this.DragFrameCount = 0;
            GameMain.IsPointerReleased = false;
        }
    }
    /// <summary>
    /// Draws one row per RowCount from Character.QuickSlots. Drawing is clipped to the panel and
    /// shifted up by ScrollOffset. The selected row uses BaseItemHeight and its own clip rect grown
    /// by ExpandOffset, and every later row is pushed down by ExpandOffset. With selectedIndex -1,
    /// every row counts as later.
    /// </summary>
    void DrawSlotList(UiDrawer graphics)
    {
        graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
        graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
        graphics.SetTintOpaque(0);
        for (int i = 0; i < this.RowCount; i++)
        {
            int iconX = this.PanelX;
            int iconY = this.PanelY + i * this.RowHeight;
            int iconWidth = 32;
            int iconHeight = this.RowHeight - 1;
            int textX = this.PanelX + iconWidth;
            int rowY = this.PanelY + i * this.RowHeight;
            int barHeight = this.RowHeight - 1;
            TextStyle style = TextStyle.PaletteStyle14;
            if (i == this.selectedIndex)
            {
                barHeight = this.BaseItemHeight;
                style = TextStyle.PaletteStyle3;
                graphics.SetClipRect(2 + this.OffsetX, rowY, this.PanelWidth, iconHeight + this.ExpandOffset);
            }
            if (i > this.selectedIndex)
            {
                iconY += this.ExpandOffset;
                rowY += this.ExpandOffset;
            }
            // One tint for ordinary rows and another for the selected row.
            graphics.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
            graphics.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, barHeight, true);
            // Empty slots show only the bar. Otherwise the icon is centred in a 32-pixel column
            // and the name follows. Kind 5 items indent the name 7 more pixels, and a positive
            // UpgradeLevel appends " +N", for example " +3".
            if (Character.QuickSlots[i] != null)
            {
                SpriteCache.DrawTileDefault(graphics, Character.QuickSlots[i].Owner.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3, true);
                int kindOffset = (Character.QuickSlots[i].Owner.Kind == 5) ? 7 : 0;
                style.DrawText(graphics, Character.QuickSlots[i].Owner.Name + ((Character.QuickSlots[i].UpgradeLevel <= 0) ? string.Empty : (" +" + Character.QuickSlots[i].UpgradeLevel.ToString())), textX + 5 + kindOffset, rowY + 5, 0);
            }
            if (i == this.selectedIndex)
            {
                // Runs for the selected row even when its slot is empty, so DrawShopDetails
                // receives the slot as it is.
                this.DrawShopDetails(graphics, rowY, Character.QuickSlots[i]);
            }
        }
    }
    public void ResetPresentation()
    {
    }
    /// <summary>
    /// Needs a valid selection with a non-null EmptyItems entry, otherwise nothing changes. It
    /// builds a single-button menu whose label and command id depend on the current screen: 1057 on
    /// GameplayScreen, 1056 elsewhere. It then passes the entry to SendShopReply.
    /// </summary>
    void BuildActionMenu()
    {
        if (this.selectedIndex != -1 && this.selectedIndex < this.RowCount && Character.EmptyItems[this.selectedIndex] != null)
        {
            this.ActiveMenu = new ObjectList("cmd do fire balo");
            if (GameMain.CurrentScreen is GameplayScreen)
            {
                this.ActiveMenu.Attach(new MenuButton("Sử dụng", this, 1057, null));
            }
            else
            {
                this.ActiveMenu.Attach(new MenuButton("Xóa", this, 1056, null));
            }
            this.SendShopReply(Character.EmptyItems[this.selectedIndex]);
        }
    }
    /// <summary>
    /// Does nothing without a valid row. When HasSelection2 is false, it builds an action button
    /// (-169, carrying the item) and a close button (148) for the selected slot, and posts its
    /// details. A null slot leaves ActiveMenu untouched. When HasSelection2 is true, it builds only
    /// a close button (194) for the selected entry and hands that entry to ApplyAudioResult.
    /// </summary>
    void BuildItemMenu()
    {
        if (this.selectedIndex == -1 || this.selectedIndex >= this.RowCount)
        {
            return;
        }
        if (!this.HasSelection2)
        {
            this.OverrideItem = GetSelectedSlot();
            if (this.OverrideItem != null)
            {
                this.ActiveMenu = new ObjectList(string.Empty);
                this.ActiveMenu.Append(new MenuButton(Strings.ActionLabel(), this, -169, this.OverrideItem));
                this.ActiveMenu.Append(new MenuButton(Strings.CloseLabel(), this, 148, null));
                this.PostItemDetails(this.OverrideItem);
                return;
            }
        }
        else
        {
            this.ActiveTarget = this.GetSelectedEntry3();
            this.ActiveMenu = new ObjectList(string.Empty);
            this.ActiveMenu.Append(new MenuButton(Strings.CloseLabel(), this, 194, null));
            this.ApplyAudioResult(this.ActiveTarget);
        }
    }
    /// <summary>
    /// Runs the action for the selected row. The row-to-action mapping depends on
    /// MainMenuItems.Length. With 4 items, rows 0 to 3 map to notify 1003, drag-mode toggle,
    /// fullscreen toggle and notify 1005. Otherwise a trade entry comes first at row 0 and those
    /// four shift down by one. Rows past the handled cases return without closing the menu.
    /// </summary>
    void ExecuteMenuAction()
    {
        if (this.selectedIndex == -1 || this.selectedIndex >= this.RowCount)
        {
            return;
        }
        if (InventoryPanel.MainMenuItems.Length == 4)
        {
            switch (this.selectedIndex)
            {
                case 0:
                    GameMain.ServerScreen.Notify(1003, null);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                case 1:
                    Character.IsDragMode = !Character.IsDragMode;
                    // The log entry stores 0 when the mode is now on and 1 when it is off.
                    GameHelper.AppendLogEntry("drag", Character.IsDragMode ? 0 : 1);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                case 2:
                    GameplayScreen.IsFullscreenMode = !GameplayScreen.IsFullscreenMode;
                    GameHelper.AppendLogEntry("drawchat", GameplayScreen.IsFullscreenMode ? 0 : 1);
                    // The fullscreen toggle uses ResetScrollState instead of the inline reset the
                    // other cases repeat.
                    this.ResetScrollState();
                    this.CloseMenu();
                    return;
                case 3:
                    GameMain.ServerScreen.Notify(1005, null);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                default:
                    return;
            }
        }
        else
        {
            switch (this.selectedIndex)
            {
                case 0:
                    // The first set flag among sell, buy, discard and repair picks the
                    // notification (15000, 15002, 15004, 15005), sent with the host player. With
                    // none set, nothing is sent but the menu still closes.
                    if (this.HasSellOption)
                    {
                        GameMain.ServerScreen.Notify(15000, GameBoard.GetHostPlayer());
                    }
                    else
                    {
                        if (this.HasBuyOption)
                        {
                            GameMain.ServerScreen.Notify(15002, GameBoard.GetHostPlayer());
                        }
                        else
                        {
                            if (this.HasDiscardOption)
                            {
                                GameMain.ServerScreen.Notify(15004, GameBoard.GetHostPlayer());
                            }
                            else
                            {
                                if (this.HasRepairOption)
                                {
                                    GameMain.ServerScreen.Notify(15005, GameBoard.GetHostPlayer());
                                }
                            }
                        }
                    }
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                case 1:
                    GameMain.ServerScreen.Notify(1003, null);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                case 2:
                    Character.IsDragMode = !Character.IsDragMode;
                    GameHelper.AppendLogEntry("drag", Character.IsDragMode ? 0 : 1);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                case 3:
                    GameplayScreen.IsFullscreenMode = !GameplayScreen.IsFullscreenMode;
                    GameHelper.AppendLogEntry("drawchat", GameplayScreen.IsFullscreenMode ? 0 : 1);
                    this.ResetScrollState();
                    this.CloseMenu();
                    return;
                case 4:
                    GameMain.ServerScreen.Notify(1005, null);
                    this.IsAnimating = false;
                    if (this.ScrollIndex > this.MaxScroll)
                    {
                        this.ScrollIndex = this.MaxScroll;
                    }
                    this.ExpandOffset = (this.AnimOffsetX = 0);
                    this.CloseMenu();
                    return;
                default:
                    return;
            }
        }
    }
    /// <summary>
    /// Draws rows from DataSource as ItemDetails, with the same scroll, selection clip and
    /// expansion rules as DrawSlotList. A positive Width is shown as a price with the coin icon.
    /// Otherwise a positive Height is shown with the cursor sprite. Both are drawn with alignment 1
    /// at ButtonInset from the right edge.
    /// </summary>
    void DrawOfferList(UiDrawer graphics)
    {
        graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
        graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
        graphics.SetTintOpaque(0);
        for (int i = 0; i < this.RowCount; i++)
        {
            int margin = InventoryPanel.BottomMargin;
            int innerHeight = this.RowHeight - 1;
            int textX = this.PanelX + margin;
            int rowY = this.PanelY + i * this.RowHeight;
            int textWidth = this.PanelWidth - margin;
            int barHeight = this.RowHeight - 1;
            TextStyle style = TextStyle.PaletteStyle14;
            if (i == this.selectedIndex)
            {
                barHeight = this.BaseItemHeight;
                style = TextStyle.PaletteStyle13;
                graphics.SetClipRect(2 + this.OffsetX, rowY, this.PanelWidth, innerHeight + this.ExpandOffset);
            }
            if (i > this.selectedIndex)
            {
                rowY += this.ExpandOffset;
            }
            graphics.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
            graphics.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, barHeight, true);
            ItemDetails details = (ItemDetails)this.DataSource.ReadAt(i);
            style.DrawText(graphics, details.Title, this.PanelX + 5, rowY + 5, 0);
            if (details.Width > 0)
            {
                TextStyle.PaletteStyle31.DrawText(graphics, details.Width.ToString() + string.Empty, textX + textWidth - InventoryPanel.ButtonInset, rowY + 7, 1);
                graphics.DrawSpriteWithFlags(InventoryPanel.CoinIcon, textX + textWidth - InventoryPanel.CoinIconOffset, rowY + 5, 0, true);
            }
            else if (details.Height > 0)
            {
                TextStyle.PaletteStyle31.DrawText(graphics, details.Height.ToString() + string.Empty, textX + textWidth - InventoryPanel.ButtonInset, rowY + 7, 1);
                graphics.DrawSpriteWithFlags(InventoryPanel.CursorSprite, textX + textWidth - InventoryPanel.CoinIconOffset, rowY + 6, 0, true);
            }
            if (i == this.selectedIndex)
            {
                // The state panel sits just below the selected row's plain height. Afterwards the
                // graphics offset and clip are rebuilt: the drawer's own offsets are undone,
                // ClipInsetX is removed, OffsetX and OffsetY are reapplied, and the panel clip and
                // scroll shift are set again, so later rows draw as at the start of the loop.
                this.DrawStatePanel(graphics, 2 + this.OffsetX, rowY + (this.RowHeight - 1));
                graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
                graphics.AccumulateOffsetScaled(-this.ClipInsetX, 0);
                graphics.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
                graphics.SetClipRect(-1000, -1000, 2000, 2000);
                graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
                graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
            }
        }
    }
    /// <summary>
    /// For a valid row, it shows the loading page and sends the row index with -1, but only when
    /// that slot's state differs from the current map layer. The main panel's menu closes either
    /// way.
    /// </summary>
    void ConfirmSlotChoice()
    {
        if (this.selectedIndex != -1 && this.selectedIndex < this.RowCount)
        {
            if (InventoryPanel.SlotStates[this.selectedIndex] != GameScreen.MapLayer)
            {
                GameMain.OpenPageNoHistory(Strings.LoadingText());
                GameClient.GetInstance().SendCommand8(this.selectedIndex, -1);
            }
            GameMain.MainPanel.CloseMenu();
        }
    }
    /// <summary>
    /// The first two rows are not chat entries, so row n maps to AllEntries[n-2]. With 5 entries,
    /// rows 2 to 6 give entries 0 to 4. Row 7, rows 0 and 1, and -1 all give null.
    /// </summary>
    public ChatEntry GetListEntryAt()
    {
        if (this.selectedIndex < 2)
        {
            return null;
        }
        if (this.selectedIndex > ChatEntry.AllEntries.LengthOrZero() + 1)
        {
            return null;
        }
        return (ChatEntry)ChatEntry.AllEntries.ReadAt(this.selectedIndex - 2);
    }
}
