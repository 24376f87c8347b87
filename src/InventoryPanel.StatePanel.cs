/*
 * Builds and draws several views of the inventory panel and resets its state. ViewMode and
 * TabIndex choose what is shown, and selectedIndex, RowCount, ExpandOffset and ScrollOffset set
 * where list rows go. RefreshChat and RecalculateItemCount set RowCount before calling
 * ResetScrollLimits, so the scroll limits follow the new count. DrawStatePanel writes ButtonBaseY,
 * and its button row reads ActiveMenu, DetailLines, HighlightIndex and IsActionLocked. The
 * remaining members merge item slot data, reset the layout or session, pick visible indices and
 * compute a cyclic value.
 */
using UnityEngine;
using System;

public partial class InventoryPanel : IStateNotifier
{
    /// <summary>
    /// Returns at the first non-null equipped item whose Owner.Kind matches the entry's, provided
    /// both have Slots: entry.Slots is replaced by the MergeItemDeltas result and true comes back.
    /// A matching item whose Slots is null does not stop the scan. If nothing merges, the result is
    /// false and entry is left as it was. entry and its Owner are read on every non-null equipped
    /// item, so neither may be null.
    /// </summary>
    private bool MergeDuplicateEntry(ItemInfo2 entry)
    {
        for (int i = 0; i < Character.EquippedItems.Length; i++)
        {
            if (Character.EquippedItems[i] != null && Character.EquippedItems[i].Owner.Kind == entry.Owner.Kind)
            {
                if (entry.Slots != null
                    && Character.EquippedItems[i].Slots != null)
                {
                    // Only entry gets the merged array here; the equipped item's own Slots
                    // reference is not reassigned by this method.
                    entry.Slots = MergeItemDeltas(entry.Slots, Character.EquippedItems[i].Slots);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Makes sure the list has at least one row, recounts the rows and fills ChatLines with one
    /// display line per entry.
    /// </summary>
    public void RefreshChat()
    {
        // The message counter goes back to zero on every refresh, whether or not rows are added.
        MessageCount = 0;
        // chat the gioi
        if (this.ItemList.LengthOrZero() == 0)
        {
            MenuEntry entry = new MenuEntry();
            // The world chat row is added only when the list is empty, so it becomes row 0, with
            // slot index -9999 and an empty description.
            entry.SlotIndex = -9999;
            entry.Title = "Chat thế giới";
            entry.Description = string.Empty;
            this.ItemList.Attach(entry);
        }

        // RowCount has to be set before ResetScrollLimits so the limits match the new list length.
        RowCount = this.ItemList.LengthOrZero();
        ResetScrollLimits();

        if (this.ItemList.LengthOrZero() > 0)
        {
            ChatLines = new string[this.ItemList.LengthOrZero()];

            for (int i = 0; i < this.ItemList.LengthOrZero(); i++)
            {
                // Row 0 gets a single blank line and is never cast. Every other row must be a
                // MenuEntry, and its Description is wrapped to BarWidth - CornerSize with
                // PaletteStyle3; only the first wrapped line is kept.
                string[] lines = ((i == 0) ? new string[]
                {
                    string.Empty
                } : TextStyle.PaletteStyle3.WrapTextList(((MenuEntry)this.ItemList.ReadAt(i)).Description, BarWidth - CornerSize));

                ChatLines[i] = lines[0];
            }
        }
    }

    /// <summary>
    /// Puts focus, hover and selection indices back to -1, counters back to 0 and ScrollThreshold
    /// back to 8, then places the panel and marks it expanded and dirty.
    /// </summary>
    public void ResetLayout()
    {
        BaseItemHeight = RowHeight;
        AnimationTick = 0;
        ScrollThreshold = 8;
        FocusIndex = -1;
        HoverSlot = -1;
        RepeatCount = 0;
        HoveredIndex = -1;
        // In compact layout the position is fixed at 66, 4.
        if (GameMain.IsCompactLayout)
        {
            Layout.PosX = 66;
            Layout.PosY = 4;
        }
        else
        {
            // Otherwise the position follows the screen size: an 800x480 screen gives PosX 888 and
            // PosY 413.
            Layout.PosX = GameMain.ScreenWidth + 88;
            Layout.PosY = GameMain.ScreenHeight - 67;
        }
        IsExpanded = true;
        IsDirty = true;
        // The sound plays only when this instance is the main panel.
        if (this == GameMain.MainPanel)
        {
            AudioManager.PlayFxByOffset(AudioManager.SoundCode62, 490f);
        }
    }

    /// <summary>
    /// Moves y down by CornerSize when a badge is shown, and draws nothing while IsAnimating is
    /// false. It then draws according to ViewMode.
    /// </summary>
    private void DrawStatePanel(UiDrawer g, int x, int y)
    {
        if (HasBadge)
        {
            y += CornerSize;
        }

        if (!IsAnimating)
        {
            return;
        }

        switch (ViewMode)
        {
            case 11:
                
                break;
            case 17:
                {
                    // Counts the maps whose MapName starts with "Boss".
                    int bossCount = 0;
                    for (int i = 0; i < BattleMap.mapData.LengthOrZero(); i++)
                    {
                        if (((MapData)BattleMap.mapData.ReadAt(i)).MapName.StartsWith("Boss"))
                        {
                            bossCount++;
                        }
                    }

                    // When MapKind is 4, selectedIndex is counted from the first of the last
                    // bossCount entries. With 10 maps of which 3 are boss maps, selectedIndex 1
                    // reads entry 10 - 3 + 1 = 8. Any other kind uses selectedIndex as it is.
                    MapData map = (MapData)BattleMap.mapData.ReadAt((RoomScreen.MapKind != 4) ? selectedIndex : (BattleMap.mapData.LengthOrZero() - bossCount + selectedIndex));
                    // The 100x50 frame is centred on the panel, so its left edge is at x + Width/2
                    // - 50.
                    DrawFramedPanel(g, x + (Width >> 1) - 50, y, 100, 50, 16777215, false);
                    // The clip is inset by 2 pixels (96x46) so the map tile stays inside the frame
                    // border.
                    g.SetClipRect(x + (Width >> 1) - 48 + 0, y + 2, 96, 46);
                    SpriteCache.DrawTileDefault(g, map.SpawnCode, x + (Width >> 1), y + ModeFriendInfo, 0, 3, false);
                    // Puts back the panel clip, including ScrollOffset, for the drawing that
                    // follows.
                    g.SetClipRect(PanelX, PanelY + ScrollOffset, PanelWidth, PanelHeight);
                    // Label rows start 62 pixels below the frame top, which is 12 below its bottom
                    // edge.
                    ButtonBaseY = y + 62;

                    DrawLabelRows(g, x, ButtonBaseY);
                    break;
                }

            default:
                {
                    // Without ExpandedLabels this mode draws nothing.
                    if (ExpandedLabels == null)
                    {
                        return;
                    }

                    int top = y;
                    int innerWidth = ContentWidth - 0 + 2;
                    // Labels and buttons are drawn only when x and top are both positive;
                    // otherwise the method falls through to the break.
                    if (x > 0 && top > 0)
                    {
                        // Label row i has its top at y + 3 + i * ArmorItemType.
                        int lineOffset = 3;

                        // draw string infomation
                        int lastStyle = -1;
                        for (int i = 0; i < ExpandedLabels.Length; i++)
                        {
                            // A line starting with "--" becomes a 1-pixel rule 6 pixels into its
                            // row, innerWidth - ChatPadding wide.
                            if (ExpandedLabels[i].StartsWith("--")) // is line
                            {
                                g.SetTintOpaque(16777215);

                                g.DrawFilledRect(x + ArmorItemType - 2, y + lineOffset + i * ArmorItemType + 4 + 2, innerWidth - ChatPadding, 1, true);
                            }
                            else
                            {
                                TextStyle style = TextStyle.PaletteStyle10;
                                int align = 2;
                                string text = ExpandedLabels[i];

                                int styleIndex = 0;

                                // With three parts, parts[1] is the style index and parts[2] the
                                // text. With four parts, parts[2] is also parsed as the alignment
                                // and parts[3] is the text. With any other count the raw line
                                // stays as the text, but parts[1] is still parsed, and int.Parse
                                // throws on text that is not a number.
                                if (ExpandedLabels[i].StartsWith("|"))
                                {
                                    string[] parts = GameHelper.SplitStringFromEnd(ExpandedLabels[i], "|", 0);
                                    if (parts.Length == 3) // no alignment
                                    {
                                        text = parts[2];
                                    }

                                    if (parts.Length == 4)
                                    {
                                        text = parts[3];
                                        align = int.Parse(parts[2]);
                                    }

                                    styleIndex = int.Parse(parts[1]);
                                    lastStyle = styleIndex;

                                }
                                else
                                {
                                    styleIndex = lastStyle;
                                }

                                // The style starts as PaletteStyle10 for each line, so -1 and any
                                // index not listed (6, say) both end up with PaletteStyle10.
                                switch (styleIndex)
                                {
                                    case -1:
                                        style = TextStyle.PaletteStyle10;
                                        break;
                                    case 0:
                                        style = TextStyle.PaletteStyle18;
                                        break;
                                    case 1:
                                        style = TextStyle.PaletteStyle7;
                                        break;
                                    case 2:
                                        style = TextStyle.PaletteStyle2;
                                        break;
                                    case 3:
                                        style = TextStyle.PaletteStyle13;
                                        break;
                                    case 4:
                                        style = TextStyle.PaletteStyle17;
                                        break;
                                    case 5:
                                        style = TextStyle.PaletteStyle16;
                                        break;
                                    case 7:
                                        style = TextStyle.PaletteStyle1;
                                        break;
                                }

                                int lift = 0;
                                // The x anchor depends on align: 1 uses x + ContentWidth -
                                // CornerSize, 2 (the default for plain lines) uses the middle x +
                                // ContentWidth/2, and any other value uses x + CornerSize.
                                switch (align)
                                {
                                    case 1:
                                        style.DrawText(g, text, x + ContentWidth - CornerSize, y + lineOffset + i * ArmorItemType - lift, align);
                                        break;
                                    case 2:
                                        style.DrawText(g, text, x + ContentWidth / 2, y + lineOffset + i * ArmorItemType - lift, align);
                                        break;
                                    default:
                                        style.DrawText(g, text, x + CornerSize, y + lineOffset + i * ArmorItemType - lift, align);
                                        break;
                                }
                            }
                        }
                        // The button row starts 8 pixels below the last label row.
                        ButtonBaseY = y + ExpandedLabels.Length * ArmorItemType + 8;

                        // draw button bottom
                        int buttonCount = ActiveMenu.LengthOrZero();
                        // The 42-pixel buttons are spaced evenly. With innerWidth 200 and 3
                        // buttons the gap is (200 - 126) / 4 = 18, which puts the buttons at x+18,
                        // x+78 and x+138. With no buttons the loop does not run.
                        ItemGap = (innerWidth - buttonCount * 42) / (buttonCount + 1);
                        int buttonX = x + ItemGap;
                        for (int j = 0; j < buttonCount; j++)
                        {
                            // In ButtonInset mode IsActionLocked overrides the highlight and every
                            // button gets LockedFrame.
                            if (ViewMode != ButtonInset)
                            {
                                if (j == HighlightIndex)
                                {
                                    g.DrawSpriteWithFlags(HighlightFrame, buttonX, ButtonBaseY, 0, true);
                                }
                                else
                                {
                                    g.DrawSpriteWithFlags(ListItemSprite, buttonX, ButtonBaseY, 0, true);
                                }
                            }
                            else
                            {
                                if (IsActionLocked)
                                {
                                    g.DrawSpriteWithFlags(LockedFrame, buttonX, ButtonBaseY, 0, true);
                                }
                                else if (j == HighlightIndex)
                                {
                                    g.DrawSpriteWithFlags(HighlightFrame, buttonX, ButtonBaseY, 0, true);
                                }
                                else
                                {
                                    g.DrawSpriteWithFlags(ListItemSprite, buttonX, ButtonBaseY, 0, true);
                                }
                            }

                            // DetailLines needs an entry for each button index. A single line is
                            // centred on the button at y+8; more lines are stacked CornerSize
                            // apart, starting at y+2.
                            if (DetailLines[j].Length == 1)
                            {
                                TextStyle.PaletteStyle10.DrawText(g, DetailLines[j][0], buttonX + (42 >> 1), ButtonBaseY + 8, 2);
                            }
                            else
                            {
                                for (int k = 0; k < DetailLines[j].Length; k++)
                                {
                                    TextStyle.PaletteStyle10.DrawText(g, DetailLines[j][k], buttonX + (42 >> 1), ButtonBaseY + k * CornerSize + 2, 2);
                                }
                            }
                            buttonX = buttonX + ItemGap + 42;
                        }
                        // Returning here means the break below is reached only when x or top was
                        // not positive.
                        return;
                    }
                    break;
                }
        }
    }

    private void DrawHeaderPlaceholder(string text, UiDrawer g)
    {

    }

    /// <summary>
    /// Draws the bag list inside the panel clip, shifted up by ScrollOffset. When the bag array is
    /// empty it shows a message instead of rows.
    /// </summary>
    private void DrawItemList6(UiDrawer g)
    {
        g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
        g.AccumulateOffsetScaled(0, -ScrollOffset);

        g.SetTintOpaque(0);


        if (Character.EmptyItems.Length == 0)
        {
            TextStyle.PaletteStyle14.DrawText(g, "Balô bị hỏng", PanelX + 5, PanelY + 5, 0);
            return;
        }

        // The loop indexes EmptyItems by row, so RowCount must not exceed EmptyItems.Length.
        for (int j = 0; j < RowCount; j++)
        {
            int rowX = PanelX;
            int rowY = PanelY + j * RowHeight;

            int iconWidth = 32;
            int rowInner = RowHeight - 1;
            int textX = PanelX + iconWidth;
            int rectY = PanelY + j * RowHeight;
            int rectHeight = RowHeight - 1;

            TextStyle style = TextStyle.PaletteStyle14;

            // The selected row takes BaseItemHeight as its rectangle height, switches to
            // PaletteStyle3 and narrows the clip to its row plus ExpandOffset.
            if (j == selectedIndex)
            {
                rectHeight = BaseItemHeight;
                style = TextStyle.PaletteStyle3;
                g.SetClipRect(2 + this.OffsetX, rectY, PanelWidth, rowInner + ExpandOffset);
            }
            // Rows after the selection move down by ExpandOffset. With RowHeight 30, selection 1
            // and ExpandOffset 40, row 2 is drawn at PanelY + 60 + 40 = PanelY + 100.
            if (j > selectedIndex)
            {
                rowY += ExpandOffset;
                rectY += ExpandOffset;
            }

            g.SetTintOpaque((j != selectedIndex) ? 11657202 : 24725);
            g.DrawFilledRect(2 + this.OffsetX, rectY, BarWidth, rectHeight, true);

            if (Character.EmptyItems[j] != null)
            {
                // The icon is centred in the 32-pixel column, then moved +5 for Kind 5 and -5 for
                // kinds equal to CornerSize or ArmorItemType.
                int iconX = rowX + iconWidth / 2 + ((Character.EmptyItems[j].Owner.Kind == 5) ? 5 : 0)
                                          + ((Character.EmptyItems[j].Owner.Kind == CornerSize
                                              || Character.EmptyItems[j].Owner.Kind == ArmorItemType) ? -5 : 0);
                int iconY = rowY + rowInner / 2;

                SpriteCache.DrawTileDefault(g, Character.EmptyItems[j].Owner.IconId, iconX, iconY, 0, 3, true);
                // For Kind 5 the name moves 7 + 5 = 12 pixels further right, in line with the
                // shifted icon.
                int nameShift = (Character.EmptyItems[j].Owner.Kind == 5) ? 7 : 0;
                // The upgrade suffix " +n" appears only when UpgradeLevel is above 0.
                style.DrawText(g, Character.EmptyItems[j].Owner.Name
                                                          + ((Character.EmptyItems[j].UpgradeLevel <= 0) ? string.Empty : (" +" + Character.EmptyItems[j].UpgradeLevel)), textX + 5 + nameShift + ((Character.EmptyItems[j].Owner.Kind == 5) ? 5 : 0), rectY + 5, 0);

                // A count badge appears only for stacks of two or more.
                if (Character.EmptyItems[j].Quantity > 1)
                {
                    TextStyle.PaletteStyle31.DrawText(g, Character.EmptyItems[j].Quantity + string.Empty, rowX + BadgeOffsetX, rowY + 10, 0);
                }
            }

            // Details are drawn after the row's own contents, starting at the row's rectangle top.
            if (j == selectedIndex)
            {
                DrawShopDetails(g, rectY, Character.EmptyItems[j]);
            }
        }
    }

    /// <summary>
    /// Fills a 30-pixel header bar, then draws either the tab strip or a single centred title,
    /// depending on ViewMode.
    /// </summary>
    private void DrawTabMenu(UiDrawer g)
    {
        g.SetTintOpaque(14434);
        g.DrawFilledRect(OffsetX + 1, 0, Width - 2, 30, false);
        switch (ViewMode)
        {
            case 0:
            case 1:
            case 2:
            case 5:
            case 16:
            case 18:
            case 19:
            case 20:
            case 21:
            case 23:
            case 24:
            {
                // Tabs start at TabWidth and each one moves TabWidth + ColumnWidth further on.
                // With TabWidth 4 and ColumnWidth 60 they sit at 4, 68 and 132, and each label is
                // centred 30 pixels in.
                int tabX = TabWidth;
                for (int i = 0; i < TabLabels.Length; i++)
                {
                    g.SetTintOpaque((i != TabIndex) ? 16773296 : 6805896);
                    // The current tab shows its highlight frame when FrameCounter % 8 is above 1,
                    // which is 6 of every 8 frames, so it blinks. Wide frames are used once there
                    // are more than four tabs.
                    if (i == TabIndex && GameMain.FrameCounter % 8 > 1)
                    {
                        if (TabLabels.Length > 4)
                        {
                            g.DrawSpriteWithFlags(WideHighlightFrame, tabX, 2, 0, false);
                        }
                        else
                        {
                            g.DrawSpriteWithFlags(HighlightFrame, tabX, 2, 0, false);
                        }
                    }
                    else if (TabLabels.Length > 4)
                    {
                        g.DrawSpriteWithFlags(WideFrame, tabX, 2, 0, false);
                    }
                    else
                    {
                        g.DrawSpriteWithFlags(ListItemSprite, tabX, 2, 0, false);
                    }
                    TextStyle style = (i != TabIndex) ? TextStyle.PaletteStyle10 : TextStyle.PaletteStyle10;
                    // Each TabLabels entry needs at least two strings. A non-empty second string
                    // gives a two-line label at y 4 and 15; otherwise one line is drawn at
                    // CornerSize.
                    if (!TabLabels[i][1].Equals(string.Empty))
                    {
                        style.DrawText(g, TabLabels[i][0], tabX + ColumnWidth / 2, 4, TextStyle.StyleSlotTwo);
                        style.DrawText(g, TabLabels[i][1], tabX + ColumnWidth / 2, 15, TextStyle.StyleSlotTwo);
                    }
                    else
                    {
                        style.DrawText(g, TabLabels[i][0], tabX + ColumnWidth / 2, CornerSize, TextStyle.StyleSlotTwo);
                    }
                    tabX = tabX + TabWidth + ColumnWidth;
                }
                break;
            }
            case 4:
                TextStyle.PaletteStyle9.DrawText(g, "Hành trang", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                return;
            case 6:
                TextStyle.PaletteStyle9.DrawText(g, Strings.GetDescription(), OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 7:
                TextStyle.PaletteStyle9.DrawText(g, ("Tiềm năng: " + Potential + " điểm"), OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 8:
                TextStyle.PaletteStyle9.DrawText(g, "Danh sách phòng", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 9:
                TextStyle.PaletteStyle9.DrawText(g, "Bạn bè", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 28:
            case 29:
                TextStyle.PaletteStyle9.DrawText(g, "Thông tin cá nhân", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 10:
                TextStyle.PaletteStyle9.DrawText(g, "Bảng xếp hạng", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 11:
                TextStyle.PaletteStyle9.DrawText(g, "Nhiệm vụ", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 14:
                TextStyle.PaletteStyle9.DrawText(g, "Nạp tiền", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 17:
                TextStyle.PaletteStyle9.DrawText(g, "Chọn map", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 26:
                TextStyle.PaletteStyle9.DrawText(g, "Chọn chiến trường", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 27:
                TextStyle.PaletteStyle9.DrawText(g, "Tiền cược", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 15:
                TextStyle.PaletteStyle9.DrawText(g, "Biệt đội", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            case 22:
                TextStyle.PaletteStyle9.DrawText(g, "Thành tích", OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
            // Modes 3, 12 and 13, and any mode not listed, get only the bare header bar.
            case 3:
            case 12:
            case 13:
                break;
            case 25:
                TextStyle.PaletteStyle9.DrawText(g, Strings.GetMapLabel() + " " + GameScreen.MapLayer, OffsetX + (BarWidth >> 1), CornerSize, TextStyle.StyleSlotTwo);
                break;
        }
    }

    /// <summary>
    /// Acts only in the EmptyItemKind view on tab 0. Selection 0 makes every button index visible,
    /// and selection 1 clears the selection. A higher selection without slots shows only index 0. A
    /// higher selection with slots, or a negative one, leaves HasSelection false.
    /// </summary>
    private void UpdateSelection()
    {
        if (ViewMode != EmptyItemKind || TabIndex != 0)
        {
            return;
        }
        HasSelection = false;
        GameHelper.LogDebugMessage("select= " + selectedIndex);
        if (selectedIndex == 0)
        {
            VisibleIndices = new int[ButtonLabels.Length];
            for (int i = 0; i < VisibleIndices.Length; i++)
            {
                VisibleIndices[i] = i;
            }
            HasSelection = true;
            return;
        }
        if (selectedIndex == 1)
        {
            HasSelection = false;
            return;
        }
        if (!this.HasSlots && selectedIndex > 0)
        {
            VisibleIndices = new int[1];
            for (int j = 0; j < VisibleIndices.Length; j++)
            {
                VisibleIndices[j] = j;
            }
            HasSelection = true;
        }
    }

    /// <summary>
    /// Tab 0 always has 4 rows. Any other tab has 7 rows plus one per bag entry, so a 20-slot bag
    /// gives 27. The scroll limits are then recomputed from the new count.
    /// </summary>
    private void RecalculateItemCount()
    {
        if (TabIndex == 0)
        {
            RowCount = 4;
        }
        else
        {
            ItemInfo2[] bagItems = Character.BagItems;
            RowCount = 7 + bagItems.Length;
        }
        ResetScrollLimits();
    }

    /// <summary>
    /// Switches ViewMode to ChatPadding before calling ChangeMode(0), recounts the rows, clears
    /// every backup slot and deselects all non-null bag items.
    /// </summary>
    public void ResetSession()
    {
        ViewMode = ChatPadding;
        ChangeMode(0);
        RecalculateItemCount();
        for (int i = 0; i < Character.BackupSlots.Length; i++)
        {
            Character.BackupSlots[i] = null;
        }
        for (int i = 0; i < Character.BagItems.Length; i++)
        {
            if (Character.BagItems[i] != null)
            {
                Character.BagItems[i].IsSelected = false;
            }
        }
    }

    private void DrawScrollIndicators(UiDrawer g)
    {
        // Applies the negated results of GetHalfOffsetX and ComputeScaledOffsetY as an accumulated
        // offset.
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
    }

    public static void ClearFrameCache()
    {
        // FrameCache is static, so clearing it affects every panel instance.
        FrameCache = null;
    }

    /// <summary>
    /// Draws the footer strip with the coin and gem icons and their text.
    /// </summary>
    private void DrawScrollBar(UiDrawer g)
    {
        int divisor = 2;
        g.SetTintOpaque(-191);
        g.DrawFilledRect(OffsetX + 1, Height - 107, Width - 1, 102 - 204, false);
        g.DrawSpriteRotatedAlt(CoinIcon, OffsetX + 35 - 114, Height - 47 + 4, 2, true);
        g.DrawSpriteRotatedAlt(CursorSprite, OffsetX + 33 - 120, Height + 89, 8, true);
        // The coin text y is Height minus half the line height minus OptionNine; the gem text
        // below uses a quarter of the measured height instead.
        TextStyle.PaletteStyle31.DrawThickText(g, GameBootstrap.MainHandler.CoinText, OffsetX + 35, Height - TextStyle.PaletteStyle31.GetLineHeight() / divisor - SessionUtility.OptionNine, TextStyle.StyleSlotZero);
        TextStyle.PaletteStyle31.DrawText(g, GameBootstrap.MainHandler.GemText, OffsetX - 13, Height - TextStyle.PaletteStyle31.GetMeasuredHeight() / 4 - SessionUtility.OptionNine, TextStyle.StyleSlotZero);
    }

    /// <summary>
    /// Gives a cyclic value over a period of 3 * cycle, and cycle must not be zero. With cycle 10:
    /// phases 1 to 9 return 1 to 9, phases 10 to 29 return 10, and phase 0 returns 0. A negative
    /// tick gives a negative phase, which returns 0.
    /// </summary>
    private int ComputeWaveValue(int tick, int cycle)
    {
        int phase = tick % (3 * cycle);
        if (1 <= phase && phase < cycle)
        {
            return phase % cycle;
        }
        if (cycle <= phase && phase < cycle * 7)
        {
            return cycle;
        }
        if (cycle * 6 <= phase && phase < cycle * 2)
        {
            return cycle - phase % cycle;
        }

        return 0;
    }
}
