/*
 * Draws the inventory panel's scrolling lists and its detail text, and refreshes the linked
 * expanded panel. The two list methods follow the same pattern. Each clips to the panel rectangle,
 * shifts up by ScrollOffset, then draws rows in unscrolled panel coordinates. On the selected row
 * each one calls DrawStatePanel and then rebuilds the drawer's offset and clip, so later rows are
 * placed as before. DrawDetails prints either a single message or the fields of OverrideItem.
 * RefreshInfoPanel creates ExpandedPanel on first use and copies the input dialog's text into it.
 */
using System;

public partial class InventoryPanel : IStateNotifier {
	
  private void DrawRowList(UiDrawer graphics) {
    // Row positions are computed without scrolling; the negative scroll offset applied next moves
    // them into view.
    graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
    graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
    graphics.SetTintOpaque(0);
    for (int i = 0; i < this.RowCount; i++) {
      // Subtracting one from RowHeight leaves a one-pixel gap between adjacent bars.
      int clipHeight = this.RowHeight - 1;
      int rowY = this.PanelY + i * this.RowHeight;
      int barHeight = this.RowHeight - 1;
      TextStyle style = TextStyle.PaletteStyle14;
      // The selected row gets a taller bar, another text style and a clip widened by ExpandOffset
      // to make room for its state panel.
      if (i == this.selectedIndex) {
        barHeight = this.BaseItemHeight;
        style = TextStyle.PaletteStyle13;
        graphics.SetClipRect(2 + this.OffsetX, rowY, this.PanelWidth, clipHeight + this.ExpandOffset);
      }
      // Rows after the selection move down by ExpandOffset. With RowHeight 20 and ExpandOffset 40,
      // row 3 moves from PanelY+60 to PanelY+100.
      if (i > this.selectedIndex) {
        rowY += this.ExpandOffset;
      }
      graphics.SetTintOpaque((i != this.selectedIndex) ? 11657202 : 24725);
      graphics.DrawFilledRect(2 + this.OffsetX, rowY, InventoryPanel.BarWidth, barHeight, true);
      // Counts every map whose name starts with "Boss"; this is recomputed for each row.
      int bossCount = 0;
      for (int j = 0; j < BattleMap.mapData.LengthOrZero(); j++) {
        if (((MapData)BattleMap.mapData.ReadAt(j)).MapName.StartsWith("Boss")) {
          bossCount++;
        }
      }
      // When MapKind is 4, rows read from the last bossCount entries. With 10 maps and 3 boss
      // names, row 0 reads entry 7.
      MapData map = (MapData)BattleMap.mapData.ReadAt((RoomScreen.MapKind != 4) ? i : (BattleMap.mapData.LengthOrZero() - bossCount + i));
      style.DrawText(graphics, map.MapName, this.PanelX + 5, rowY + 5, 0);
      style.DrawText(graphics, map.WidthTiles.ToString() + "m x" + map.HeightTiles.ToString() + "m", this.PanelX + this.PanelWidth - 5, rowY + 5, 1);
      if (i == this.selectedIndex) {
        this.DrawStatePanel(graphics, 2 + this.OffsetX, rowY + this.RowHeight - 1);
        // These calls cancel the drawer's accumulated offset, reapply the panel offsets, reset the
        // clip and reapply the scroll, so the remaining rows draw in the same space as before the
        // state panel.
        graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
        graphics.AccumulateOffsetScaled(-this.ClipInsetX, 0);
        graphics.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
        graphics.SetClipRect(-1000, -1000, 2000, 2000);
        graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
        graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
      }
    }
  }
  private void DrawItemBars(UiDrawer graphics) {
    graphics.SetTintOpaque(16711680);
    graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
    graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
    for (int i = 0; i < InventoryPanel.IconIndices.Length; i++) {
      int barX = this.PanelX + 36;
      int rowY = this.PanelY + i * this.RowHeight;
      int barWidth = this.PanelWidth - 36;
      int barHeight = this.RowHeight - 1;
      int iconX = this.PanelX;
      int iconY = this.PanelY + i * this.RowHeight;
      int iconWidth = 34;
      int iconHeight = this.RowHeight - 1;
      // Skips rows whose scrolled top is off-panel. With PanelY 0, PanelHeight 100, RowHeight 20
      // and ScrollOffset 50, only rows 2 to 7 are drawn.
      if (rowY - this.ScrollOffset <= this.PanelY + this.PanelHeight && rowY - this.ScrollOffset >= this.PanelY - this.RowHeight) {
        graphics.SetTintOpaque((i != this.selectedIndex) ? 15196114 : 16383818);
        graphics.DrawFilledRect(barX, rowY, barWidth, barHeight, true);
        // The icon colour is found through IconIndices, which maps the row to its entry in
        // IconIds.
        graphics.SetTintOpaque(this.IconIds[InventoryPanel.IconIndices[i]]);
        graphics.DrawFilledRect(iconX, iconY, iconWidth, iconHeight, true);
        // A slot state of -1 suppresses both the count and the price/bonus text.
        if (InventoryPanel.SlotStates[i] != -1) {
          if (InventoryPanel.IconIndices[i] != 1) {
            TextStyle.PaletteStyle13.DrawText(graphics, InventoryPanel.SlotStates[i].ToString() + string.Empty, iconX + iconWidth / 2, rowY + 6, TextStyle.StyleSlotTwo);
          } else {
            TextStyle.PaletteStyle14.DrawText(graphics, InventoryPanel.SlotStates[i].ToString() + string.Empty, iconX + iconWidth / 2, rowY + 6, TextStyle.StyleSlotTwo);
          }
          TextStyle.PaletteStyle12.DrawText(graphics, InventoryPanel.BasePrices[i].ToString() + "/" + InventoryPanel.BonusValues[i].ToString(), barX + 5, rowY + 6, 0);
        }
        if (i == this.selectedIndex) {
          this.DrawStatePanel(graphics, 2 + this.OffsetX, rowY + this.RowHeight - 1);
          graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
          graphics.AccumulateOffsetScaled(-this.ClipInsetX, 0);
          graphics.AccumulateOffsetScaled(this.OffsetX, this.OffsetY);
          graphics.SetClipRect(-1000, -1000, 2000, 2000);
          graphics.SetClipRect(this.PanelX, this.PanelY, this.PanelWidth, this.PanelHeight);
          graphics.AccumulateOffsetScaled(0, -this.ScrollOffset);
        }
      }
    }
  }
  private void DrawDetails(UiDrawer graphics) {
    // With no selection, a single string is drawn and nothing else.
    if (!this.HasSelection2) {
      TextStyle.PaletteStyle3.DrawShadowLayer(graphics, Strings.LKOAFBADPBB(), this.Width / 4, 22, TextStyle.StyleSlotTwo);
      return;
    }
    ActorRecord record = this.OverrideItem;
    // The record's title, summary and stats are drawn at negative y, above the drawer's current
    // origin.
    TextStyle.PaletteStyle3.DrawThickText(graphics, record.Title, 7, -48, TextStyle.StyleSlotZero);
    TextStyle.PaletteStyle18.DrawThickText(graphics, Strings.MNIAEPKBDLO() + "\n--" + record.Summary, 3, -70, TextStyle.StyleSlotZero);
    TextStyle.PaletteStyle13.DrawThickText(graphics, record.Hp.ToString() + "c2" + record.Morale.ToString(), this.Width - 2, -69, TextStyle.StyleSlotOne);
  }
  public void RefreshInfoPanel() {
    // The expanded panel is created once and reused. Each refresh overwrites its title and
    // switches it to the non-compact layout.
    if (this.ExpandedPanel == null) {
      this.ExpandedPanel = new LevelSelectScreen();
    }
    this.ExpandedPanel.titleText = GameMain.InputDialogBox.MainItem.GetTextValue();
    this.ExpandedPanel.SetCompactLayout(false);
  }
}
