/// <summary>
/// A centered popup menu of MenuButton entries. ConfigureLayoutThird must run first: it stores the
/// items, sizes the box from the widest label and the row count, centers it, selects row 0 and sets
/// IsActive. UpdateCursorNext moves or commits the selection from keys, flags and taps, and clears
/// IsActive on commit. DrawRightMenu paints the rows at PosY, highlighting SelectedIndex. Row
/// height is 24, or 30 in compact layout, so that taps map onto drawn rows.
/// </summary>
public class MenuView {
    public bool IsActive;
    public ObjectList Items;
    public int SelectedIndex;
    public int PosX;
    public int PosY;
    public int Width;
    public int Height;
    public int ScrollOffset;
    public void DrawRightMenu(UiDrawer graphicsContext) {
        graphicsContext.AccumulateOffsetScaled(-graphicsContext.GetHalfOffsetX(), -graphicsContext.ComputeScaledOffsetY());
        graphicsContext.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
        GameScreen2.DrawLabeledPopup(graphicsContext, PosY - 25, 4, Height + 25, string.Empty);
        int rowHeight = !GameMain.IsCompactLayout ? 24 : 30;
        // Each row is drawn at PosY plus its index times rowHeight, in black unless it is
        // selected.
        for (int i = 0; i < Items.LengthOrZero(); i++) {
            graphicsContext.SetTintOpaque(0);
            if (i == SelectedIndex) {
                graphicsContext.SetTintOpaque(16767817);
                graphicsContext.DrawFilledRect(GameMain.ScreenWidth / 2 - 85, PosY + i * rowHeight - 1, 170, 24, false);
            }
            TextStyle.TwoStyleAlias.DrawText(graphicsContext, ((MenuButton)Items.ReadAt(i)).Text, GameMain.HalfWidth, PosY + i * rowHeight, 2);
        }
    }
    public void ConfigureLayoutThird(ObjectList items) {
        int rowHeight = !GameMain.IsCompactLayout ? 24 : 30;
        this.Items = items;
        Width = 0;
        Height = 0;
        for (int i = 0; i < items.LengthOrZero(); i++) {
            MenuButton button = (MenuButton)items.ReadAt(i);
            int textWidth = TextStyle.TwoStyleAlias.MeasureLineWidth(button.Text);
            if (textWidth > Width) {
                Width = textWidth;
            }
            Height += rowHeight;
        }
        // The width is the widest label plus 10, never below 100; a widest label of 60 gives 100.
        Width += 10;
        if (Width < 100) {
            Width = 100;
        }
        Height += 4;
        PosX = (GameMain.ScreenWidth >> 1) - (Width >> 1);
        // Subtraction binds before the shift, so this is (ScreenHeight - Height) / 2; a 320 screen
        // and a 100 box give 110.
        PosY = GameMain.ScreenHeight - Height >> 1;
        ScrollOffset = GameMain.ScreenHeight - 24;
        IsActive = true;
        SelectedIndex = 0;
    }
    public void AnimateScrollEase() {
        if (ScrollOffset > PosY) {
            // The step halves the remaining gap, with a minimum of 1; a gap of 200 gives a step of
            // 100.
            int step = ScrollOffset - PosY >> 1;
            if (step < 1) {
                step = 1;
            }
            ScrollOffset -= step;
        }
        ScrollOffset = PosY;
    }
    public void UpdateCursorNext() {
        // Moving past either end wraps to the other end.
        if (GameMain.KeyPressed[2] || GameScreen2.IsRedrawPending) {
            SelectedIndex--;
            if (SelectedIndex < 0) {
                SelectedIndex = Items.LengthOrZero() - 1;
            }
        } else if (GameMain.KeyPressed[8] || GameScreen2.IsSelectionChanged) {
            SelectedIndex++;
            if (SelectedIndex > Items.LengthOrZero() - 1) {
                SelectedIndex = 0;
            }
        } else if (GameMain.KeyPressed[5] || GameMain.KeyPressed[12] || GameMain.KeyPressed[13] || GameScreen2.IsSideHovered(2) || GameScreen2.IsSideHovered(0) || GameScreen2.IsSideHovered(1)) {
            IsActive = false;
            if (Items.LengthOrZero() > 0) {
                ((MenuButton)Items.ReadAt(SelectedIndex)).CommitOrderedJ();
            }
        }
        if (GameMain.IsTapPending && GameMain.IsTouchInsideArea(0, PosY, GameMain.ScreenWidth, Height)) {
            // The row is the pointer's distance below PosY divided by row height; 50 pixels at
            // height 24 gives row 2. A first tap only selects, and a second tap on the same row
            // commits it.
            int tappedIndex = (GameMain.PointerY - PosY) / (!GameMain.IsCompactLayout ? 24 : 30);
            if (SelectedIndex != tappedIndex) {
                SelectedIndex = tappedIndex;
            } else {
                IsActive = false;
                if (Items.LengthOrZero() > 0) {
                    ((MenuButton)Items.ReadAt(SelectedIndex)).CommitOrderedJ();
                }
            }
        }
        // Input flags are cleared after every update, whether or not anything was handled.
        GameScreen2.ResetInputState();
    }
    public void AnimateScrollEaseOut() {
        if (ScrollOffset > PosY) {
            int step = ScrollOffset - PosY >> 1;
            if (step < 1) {
                step = 1;
            }
            ScrollOffset -= step;
        }
        ScrollOffset = PosY;
    }
}
