/*
 * Builds the inventory panel's scrolling item and skill lists, the tooltip text for an item, and
 * the panel state reset after an audio result. DrawItemList4 and DrawSkillList share a row layout
 * in which the selected row grows by ExpandOffset and pushes the rows after it down. They differ
 * only in their data source, which is Entries or Character.pieceImageGrid[TabIndex], and in their
 * details. AdjustScroll turns scroll deltas into ScrollSteps and ScrollIndex, both clamped to the
 * range 0..MaxScroll. ShowItemTooltip and ApplyAudioResult both send their composed text to
 * SetMessage.
 */
using System;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier {

    public void ApplyAudioResult(TextLookup lookup) {
        string filterText = "." + lookup.Title;
        string idToken = " lastBgID= ";
        if (lookup.Category == 0) { idToken = " have= "; }
        if (lookup.Category == 0) { idToken = "TOO LONG FOR START AUDIO"; }
        if (lookup.Category == 2) { idToken = "get bull image id= "; }
        filterText = filterText + idToken + TextLookup.ResolveText23(lookup.Category);
        filterText = filterText + "EXCEPTION WHEN REAL SPLIT " + lookup.Name;
        filterText = filterText + "armyUser";
        Strings.GetExpText();
        filterText = "isMember cSelect= " + ", exp=" + lookup.Description;
        // Hands the composed text to SetMessage with no item context, unlike ShowItemTooltip,
        // which passes its item.
        SetMessage(filterText, null);
        // ItemValues ends up as {Height, Offset, 0, 0}, because the Width placed in slot 1 is
        // overwritten on the next lines.
        ItemValues = new int[] {0, lookup.Width, 0, 0};
        ItemValues[0] = lookup.Height;
        ItemValues[1] = lookup.Offset;
        // Clears PendingItem and ActiveSlotGroup, so nothing chosen before this result carries
        // over.
        PendingItem = null;
        ActiveSlotGroup = null;
    }

    public void AdjustScroll(int delta) {
        bool scrolled = false;
        // Ignores the scroll when the last touch lies right of PanelWidth.
        if (GameMain.LastTouchX > PanelWidth) { return; }
        // A ScrollSteps of -1 means not yet set, so the first scroll starts from the selected row.
        if (ScrollSteps == -1) { ScrollSteps = selectedIndex; }
        // A positive delta scrolls toward the top and a negative one toward the bottom. A delta of
        // 0 changes nothing except the seeding above.
        if (delta > 0) {
            ScrollSteps -= delta;
            scrolled = true;
        }
        if (delta < 0) {
            ScrollSteps += -delta;
            scrolled = true;
        }
        // Steps can go below zero, for example 3 steps with delta 5 gives -2, so they are clamped
        // to 0 before conversion.
        if (ScrollSteps < 0) { ScrollSteps = 0; }
        if (scrolled) {
            // Turns steps into a pixel-like index and clamps it to 0..MaxScroll. For example, with
            // ArmorItemType 20, steps 5 give 100, which drops to MaxScroll if that is smaller.
            ScrollIndex = ScrollSteps * ArmorItemType;
            if (ScrollIndex > MaxScroll) { ScrollIndex = MaxScroll; }
            if (ScrollIndex < 0) { ScrollIndex = 0; }
        }
    }

    private void DrawPlaceholder(int x, int y, int width,
                                 int height, int style,
                                 UiDrawer drawer) { }

    private void DrawItemList4(UiDrawer drawer) {
        // Clips all drawing to the panel rectangle before any row is painted.
        drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
        // Draws overscroll feedback on compact layouts only. More than 50 past either end shows
        // the rotating frame, and a smaller overscroll shows the pull-down or pull-up hint text.
        // The bottom checks run only when MaxScroll is not negative.
        if (MaxTier > 1 && GameMain.IsCompactLayout) {
            if (ScrollOffset < -50) {
                GameMain.PaintRotatingFrame(PanelX + PanelWidth / 2, PanelY + 30, drawer);
            } else if (ScrollOffset < 0) {
                TextStyle.PaletteStyle14.DrawText(drawer, Strings.GetPullDownText(),
                                                  PanelX + PanelWidth / 2, PanelY + IconMarginLeft, 2);
            } else if (MaxScroll >= 0) {
                if (ScrollOffset > MaxScroll + 50) {
                    GameMain.PaintRotatingFrame(PanelX + PanelWidth / 2,
                                                PanelY + PanelHeight - 30, drawer);
                } else if (ScrollOffset > MaxScroll) {
                    TextStyle.PaletteStyle14.DrawText(drawer, Strings.GetPullUpText(),
                                                      PanelX + PanelWidth / 2,
                                                      PanelY + PanelHeight - ModeFriendInfo, 2);
                }
            }
        }
        // Shifts everything drawn after this line up by ScrollOffset, so the row coordinates below
        // stay in unscrolled panel space.
        drawer.AccumulateOffsetScaled(0, -ScrollOffset);
        drawer.SetTintOpaque(0);
        // With no entries, a centered empty-list message replaces the rows.
        if (Entries == null) {
            TextStyle.PaletteStyle12.DrawText(drawer, Strings.GetEmptyListText(),
                                              PanelX + PanelWidth / 2,
                                              PanelY + PanelHeight / 2 - TextStyle.PaletteStyle10.GetLineHeight() / 2, 2);
            return;
        }
        // Loops over RowCount rather than Entries.Length, so a background bar is drawn for every
        // row slot, and rows without an entry keep just the bar.
        for (int j = 0; j < RowCount; j++) {
            int rowX = PanelX;
            int rowY = PanelY + j * RowHeight;
            int strX = BottomMargin;
            int strH = RowHeight - 1;
            int nameX = PanelX + strX;
            int nameY = PanelY + j * RowHeight;
            int strW = PanelWidth - strX;
            int textH = RowHeight - 1;
            TextStyle rowGuiStyle = TextStyle.PaletteStyle14;
            // The selected row gets a taller bar of height BaseItemHeight and style 13, and its
            // clip is widened by ExpandOffset to make room for the state panel drawn under it.
            if (j == selectedIndex) {
                textH = BaseItemHeight;
                rowGuiStyle = TextStyle.PaletteStyle13;
                drawer.SetClipRect(2 + OffsetX, nameY, PanelWidth, strH + ExpandOffset);
            }
            // Rows after the selected one move down by ExpandOffset to clear the expanded area.
            if (j > selectedIndex) {
                rowY += ExpandOffset;
                nameY += ExpandOffset;
            }
            // The selected row uses one tint and every other row uses the other.
            drawer.SetTintOpaque(j != selectedIndex ? 11657202 : 24725);
            drawer.DrawFilledRect(2 + OffsetX, nameY, BarWidth, textH, true);
            if (j >= Entries.Length) { continue; }
            ItemInfo2 eData = Entries[j];
            if (eData == null || eData.Owner == null) { continue; }
            // Moves the icon 8 units left when Quantity is above 1.
            SpriteCache.DrawTileDefault(drawer, eData.Owner.IconId,
                                        rowX + strX / 2 - (eData.Quantity > 1 ? 8 : 0),
                                        rowY + strH / 2, 0, 3, true);
            // Owners of Kind 5 have their text indented by 7.
            int nameInset = eData.Owner.Kind == 5 ? 7 : 0;
            rowGuiStyle.DrawText(drawer,
                                 Entries[j].Owner.Name
                                 + (Entries[j].UpgradeLevel <= 0 ? string.Empty : " +" + Entries[j].UpgradeLevel.ToString()),
                                 nameX + nameInset, nameY, 0);
            if (Entries[j].Slots != null) {
                // Reads Slots[1], so a non-null Slots array must hold at least two elements.
                string slotText = Entries[j].Slots[1].FormatHashSign();
                rowGuiStyle.DrawText(drawer, slotText, nameX + nameInset, nameY + IconOffsetY, 0);
            }
            // When there is a primary value, Description and the coin icon sit at the right edge.
            // Notes and the cursor sprite appear below them only on the selected row.
            if (eData.PrimaryValue > 0) {
                TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Description,
                                                           nameX + strW - ButtonInset, nameY + 7, 1,
                                                           TextStyle.PaletteStyle14);
                drawer.DrawSpriteWithFlags(CoinIcon, nameX + strW - CoinIconOffset,
                                           nameY + 5, 0, true);
                if (eData.SecondaryValue > 0 && selectedIndex == j) {
                    TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Notes,
                                                               nameX + strW - ButtonInset,
                                                               nameY + ButtonInset, 1,
                                                               TextStyle.PaletteStyle14);
                    drawer.DrawSpriteWithFlags(CursorSprite, nameX + strW - CoinIconOffset,
                                               nameY + EmptyItemKind, 0, true);
                }
            } else if (eData.SecondaryValue > 0) {
                TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Notes,
                                                           nameX + strW - ButtonInset, nameY + 7, 1,
                                                           TextStyle.PaletteStyle14);
                drawer.DrawSpriteWithFlags(CursorSprite, nameX + strW - CoinIconOffset,
                                           nameY + 6, 0, true);
            }
            // Draws the state panel under the selected row, then resets the clip to the panel and
            // applies -ScrollOffset again, so later rows are not drawn inside the selected row's
            // expanded clip.
            if (j == selectedIndex) {
                DrawStatePanel(drawer, 2 + OffsetX,
                               nameY + RowHeight - 1);
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(),
                                              -drawer.ComputeScaledOffsetY());
                drawer.AccumulateOffsetScaled(-ClipInsetX, 0);
                drawer.AccumulateOffsetScaled(OffsetX, OffsetY);
                drawer.SetClipRect(-1000, -1000, 2000, 2000);
                drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
                drawer.AccumulateOffsetScaled(0, -ScrollOffset);
            }
        }
    }

    /// <summary>
    /// Builds tooltip text in which each line starts with a "|n|0|" prefix, which SetMessage
    /// receives together with the item. buildContext.Owner must not be null, since it is read at
    /// the end.
    /// </summary>
    public void ShowItemTooltip(ItemInfo2 buildContext) {
        string leftOptText = string.Empty;
        string msg = string.Empty;
        if (buildContext.Slots != null) {
            // Works on a clone and drops every ready slot from it. The item's Slots is then
            // replaced by a copy of what remains, so the ready slots are removed from the item
            // itself.
            MessageFormatter[] others = CloneItemInfos(buildContext.Slots);
            int di;
            for (di = 0; di < buildContext.Slots.Length; ++di) {
                if (buildContext.Slots[di].IsReady) {
                    others = RemoveEntry2(others, buildContext.Slots[di]);
                }
            }
            buildContext.Slots = CloneItemInfos(others);
            // The flag from MergeDuplicateEntry decides between plain lines and lines that show
            // the signed Extra value.
            bool branchGuardFlag = MergeDuplicateEntry(buildContext);
            int i;
            for (i = 0; i < buildContext.Slots.Length; ++i) {
                // Slots whose payload code equals IconMarginLeft, HiddenKindFirst or FilterKindA
                // produce no line.
                bool suppressLabel = buildContext.Slots[i].Payload.Code == IconMarginLeft
                                  || buildContext.Slots[i].Payload.Code == HiddenKindFirst
                                  || buildContext.Slots[i].Payload.Code == FilterKindA;
                if (suppressLabel) { continue; }
                if (!branchGuardFlag) {
                    leftOptText = buildContext.Slots[i].FormatHashSign();
                    if (!leftOptText.Equals(string.Empty)) {
                        if (i != 0) { msg += "\n"; }
                        msg = msg + "|0|0|" + leftOptText;
                    }
                } else {
                    if (buildContext.Slots[i].IsReady) {
                        leftOptText = buildContext.Slots[i].FormatPlusHashSigned();
                    } else {
                        // A nonzero Extra is added in parentheses with its sign. Extra 3 gives "
                        // (+3)", and Extra -2 gives " (-2)", because ToString supplies the minus
                        // sign.
                        leftOptText = buildContext.Slots[i].Extra != 0
                                    ? buildContext.Slots[i].FormatHashSign()
                                      + " (" + (buildContext.Slots[i].Extra <= 0 ? string.Empty : "+")
                                      + buildContext.Slots[i].Extra.ToString() + ")"
                                    : buildContext.Slots[i].FormatHashSign();
                    }
                    if (!leftOptText.Equals(string.Empty)) {
                        if (i != 0) { msg += "\n"; }
                        // The prefix depends on the sign of Extra: "|1|0|" for positive, "|7|0|"
                        // for negative and "|0|0|" for zero.
                        msg = buildContext.Slots[i].Extra > 0
                            ? msg + "|1|0|" + leftOptText
                            : (buildContext.Slots[i].Extra < 0
                               ? msg + "|7|0|" + leftOptText
                               : msg + "|0|0|" + leftOptText);
                    }
                }
            }
        }
        // Always adds the required-level line, a "--" line and the owner description, even when
        // Slots is null.
        msg = msg + "\n|0|0|Cấp độ yêu cầu: " + buildContext.Owner.RequiredLevel;
        msg += "\n--";
        msg = msg + "\n|3|" + buildContext.Owner.Description;
        SetMessage(msg, buildContext);
    }

    public void ActivateDefaultView() {
        // Sets ViewMode before ChangeMode(0) runs, then rebuilds the friend list.
        ViewMode = 5;
        ChangeMode(0);
        RebuildFriendList();
    }

    /// <summary>
    /// Uses the same row layout as DrawItemList4, but takes its rows from
    /// Character.pieceImageGrid[TabIndex]. The name shows without an upgrade suffix or slot line,
    /// and a quantity badge can be added.
    /// </summary>
    private void DrawSkillList(UiDrawer drawer) {
        drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
        // The overscroll feedback appears only when this panel equals GameMain.MainPanel, the
        // current tab has more than one category count and the layout is compact.
        if (Equals(GameMain.MainPanel)
            && CategoryCounts[TabIndex] > 1 && GameMain.IsCompactLayout) {
            if (ScrollOffset < -50) {
                GameMain.PaintRotatingFrame(PanelX + PanelWidth / 2, PanelY + 30, drawer);
            } else if (ScrollOffset < 0) {
                TextStyle.PaletteStyle14.DrawText(drawer, Strings.GetPullDownText(),
                                                  PanelX + PanelWidth / 2, PanelY + IconMarginLeft, 2);
            } else if (MaxScroll >= 0) {
                if (ScrollOffset > MaxScroll + 50) {
                    GameMain.PaintRotatingFrame(PanelX + PanelWidth / 2,
                                                PanelY + PanelHeight - 30, drawer);
                } else if (ScrollOffset > MaxScroll) {
                    TextStyle.PaletteStyle14.DrawText(drawer, Strings.GetPullUpText(),
                                                      PanelX + PanelWidth / 2,
                                                      PanelY + PanelHeight - ModeFriendInfo, 2);
                }
            }
        }
        drawer.AccumulateOffsetScaled(0, -ScrollOffset);
        drawer.SetTintOpaque(0);
        // With no rows for the tab, the method returns silently and draws no empty-list text.
        if (Character.pieceImageGrid[TabIndex] == null
            || Character.pieceImageGrid[TabIndex].Length == 0) { return; }
        for (int j = 0; j < RowCount; j++) {
            int rowX = PanelX;
            int rowY = PanelY + j * RowHeight;
            int strX = BottomMargin;
            int strH = RowHeight - 1;
            int nameX = PanelX + strX;
            int nameY = PanelY + j * RowHeight;
            int strW = PanelWidth - strX;
            int textH = RowHeight - 1;
            TextStyle rowGuiStyle = TextStyle.PaletteStyle14;
            if (j == selectedIndex) {
                textH = BaseItemHeight;
                rowGuiStyle = TextStyle.PaletteStyle13;
                drawer.SetClipRect(2 + OffsetX, nameY, PanelWidth, strH + ExpandOffset);
            }
            if (j > selectedIndex) {
                rowY += ExpandOffset;
                nameY += ExpandOffset;
            }
            drawer.SetTintOpaque(j != selectedIndex ? 11657202 : 24725);
            drawer.DrawFilledRect(2 + OffsetX, nameY, BarWidth, textH, true);
            if (j >= Character.pieceImageGrid[TabIndex].Length) { continue; }
            ItemInfo2 eData = Character.pieceImageGrid[TabIndex][j];
            if (eData == null || eData.Owner == null) { continue; }
            // Kind 5 owners have the icon shifted 5 right. Their name moves right by 5 + 7 + 5 =
            // 17, against 5 for other kinds.
            SpriteCache.DrawTileDefault(drawer, eData.Owner.IconId,
                                        rowX + strX / 2 + (eData.Owner.Kind == 5 ? 5 : 0),
                                        rowY + strH / 2, 0, 3, true);
            int nameInset = eData.Owner.Kind == 5 ? 7 : 0;
            rowGuiStyle.DrawText(drawer, eData.Owner.Name,
                                 nameX + 5 + nameInset + (eData.Owner.Kind == 5 ? 5 : 0),
                                 nameY + 5, 0);
            // Draws the quantity badge at BadgeOffsetX and CornerSize within the row for any
            // Quantity above 0.
            if (eData.Quantity > 0) {
                TextStyle.PaletteStyle13.DrawTextWithStyle(drawer,
                                                           eData.Quantity.ToString() + string.Empty,
                                                           rowX + BadgeOffsetX, rowY + CornerSize, 0,
                                                           TextStyle.PaletteStyle14);
            }
            if (eData.PrimaryValue > 0) {
                TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Description,
                                                           nameX + strW - ButtonInset, nameY + 7, 1,
                                                           TextStyle.PaletteStyle14);
                drawer.DrawSpriteWithFlags(CoinIcon, nameX + strW - CoinIconOffset,
                                           nameY + 5, 0, true);
                if (eData.SecondaryValue > 0 && selectedIndex == j) {
                    TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Notes,
                                                               nameX + strW - ButtonInset,
                                                               nameY + ButtonInset, 1,
                                                               TextStyle.PaletteStyle14);
                    drawer.DrawSpriteWithFlags(CursorSprite, nameX + strW - CoinIconOffset,
                                               nameY + EmptyItemKind, 0, true);
                }
            } else if (eData.SecondaryValue > 0) {
                TextStyle.PaletteStyle13.DrawTextWithStyle(drawer, eData.Notes,
                                                           nameX + strW - ButtonInset, nameY + 7, 1,
                                                           TextStyle.PaletteStyle14);
                drawer.DrawSpriteWithFlags(CursorSprite, nameX + strW - CoinIconOffset,
                                           nameY + 6, 0, true);
            }
            // Resets the clip and scroll offset after the state panel in the same way as
            // DrawItemList4, so the following rows keep the panel clip.
            if (j == selectedIndex) {
                DrawStatePanel(drawer, 2 + OffsetX,
                               nameY + RowHeight - 1);
                drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(),
                                              -drawer.ComputeScaledOffsetY());
                drawer.AccumulateOffsetScaled(-ClipInsetX, 0);
                drawer.AccumulateOffsetScaled(OffsetX, OffsetY);
                drawer.SetClipRect(-1000, -1000, 2000, 2000);
                drawer.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
                drawer.AccumulateOffsetScaled(0, -ScrollOffset);
            }
        }
    }
}
