/*
 * Runs a horizontally scrolled, multi-row popup menu. Three per-frame touch handlers track
 * PointerX in PositionHistory and move the static ScrollPosition and ScrollTarget. On release,
 * each handler decides between a tap selection, cancelling a pending selection, snapping back from
 * an edge, or a fling. The row-replacement methods copy labels and their measured widths into one
 * row, make that row LastRow, and call a layout routine. The two draw methods walk the rows from
 * last to first. TickSelectionEffect must run every frame: it applies damped scroll physics and
 * counts down the DelayTimer that a tap sets, then activates the chosen item on MainMenuScreen3.
 */
using System;

public partial class MenuLayout
{
    /// <summary>
    /// Touch handler meant to be called once per frame. A release on the hit area with no drag
    /// collapses the menu. A press starts or continues a drag. A release after a drag either
    /// selects, cancels or flings.
    /// </summary>
    public void UpdateScroll()
    {
        // IsPointerOutsideArea is negated, so this branch fires for a release inside the hit
        // rectangle while no drag is in progress.
        if (GameMain.IsPointerReleased && !GameMain.IsPointerOutsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight) && !this.IsDragging)
        {
            // The loop starts at 1, so row 0 keeps its labels. Every deeper row is dropped before
            // row 1 is rebuilt from MainMenuScreen3.CurrentItems.
            for (int i = 1; i < MenuLayout.ItemCount; i++)
            {
                this.RowLabels[i] = null;
            }
            // ReplaceRowAndRefresh makes row 1 the LastRow, measures its labels with MeasureWidth
            // and lays it out with LayoutRowCompact.
            this.ReplaceRowAndRefresh(1, MainMenuScreen3.CurrentItems);
            this.FrameCounter = (this.AnchorPosition = 0);
            this.IsDragging = false;
            // The early return skips the drag and release phases and also the key-clearing calls
            // at the end; ResetInputFlags is called instead.
            GameMain.ResetInputFlags();
            return;
        }
        if (GameMain.IsPointerDown)
        {
            // In this handler a new drag begins only when the press is outside the hit rectangle.
            // Filling the whole history with the current X makes the first movement deltas zero
            // instead of jumps from stale samples.
            if (!this.IsDragging && GameMain.IsPointerOutsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight))
            {
                for (int i = 0; i < this.PositionHistory.Length; i++)
                {
                    this.PositionHistory[i] = GameMain.PointerX;
                }
                this.AnchorPosition = GameMain.PointerX;
                this.IsDragging = true;
                // Records whether a fling was still running when the finger came down. Through the
                // unsigned cast, any value other than 0 or 1 counts as momentum: -5 becomes a huge
                // uint and gives true, while 1 gives false.
                this.HadMomentum = ((uint)this.flingVelocity > 1U);
                this.flingVelocity = 1;
            }
            else if (this.IsDragging)
            {
                // FrameCounter counts frames of the current drag. The stationary-press threshold
                // is 107 frames on high frame rates and 8 otherwise.
                this.FrameCounter++;
                // A press held still past the threshold, and not begun during a fling, clears the
                // selection of the selected row. It also moves AnchorPosition to 128, so the
                // release tap test fails unless the pointer sits within 9 of 128.
                if (this.FrameCounter > (GameScreen2.IsHighFps() ? 107 : 8) && this.AnchorPosition == GameMain.PointerX && !this.HadMomentum)
                {
                    this.AnchorPosition = 128;
                    this.SelectedIndices[MenuLayout.SelectedIndex] = -1;
                }
                // PositionHistory[0] still holds last frame's X here, because it is overwritten
                // only after this, so num is this frame's movement.
                int num = GameMain.PointerX - this.PositionHistory[0];
                // Once a moving drag passes over any row from 1 up that has a selection, the
                // selection in LastRow is cleared. The break stops after the first such row.
                for (int i = 1; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + 109, this.RowWidths[i], this.ItemHeight2[i]) && num != 0 && this.SelectedIndices[i] != -1)
                    {
                        this.SelectedIndices[this.LastRow] = -1;
                        break;
                    }
                }
                // Shifts the samples one place toward the end, dropping the oldest and putting the
                // newest at index 0. The release code reads index 1 and older entries as earlier
                // frames.
                for (int i = this.PositionHistory.Length - 1; i > 0; i--)
                {
                    this.PositionHistory[i] = this.PositionHistory[i - 1];
                }
                this.PositionHistory[0] = GameMain.PointerX;
                // A rightward drag (positive num) lowers ScrollTarget, so the content follows the
                // finger.
                MenuLayout.ScrollTarget -= num;
                // Only negative targets are lifted to 1, so 0 stays 0. For example, a target of 5
                // dragged by 12 gives -7, which becomes 1. If MaxScroll is 0, the next clamp
                // brings the target down to 0.
                if (MenuLayout.ScrollTarget < 0)
                {
                    MenuLayout.ScrollTarget = 1;
                }
                if (MenuLayout.ScrollTarget > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                // When ScrollPosition is already past either edge, movement is cut to a seventh
                // with integer division, so pulling beyond a bound resists: 20 becomes 2 and 6
                // becomes 0.
                if (MenuLayout.ScrollPosition < 0 || MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    num /= 7;
                }
                // ScrollPosition is not clamped while dragging, so it can overscroll. The release
                // branch later pulls ScrollTarget back inside [1, MaxScroll].
                MenuLayout.ScrollPosition -= num;
                if (MenuLayout.ScrollPosition < -(GameMain.ScreenHeight / 2))
                {
                    this.IsSnapping = true;
                }
                else
                {
                    this.IsSnapping = true;
                }
            }
        }
        if (GameMain.IsPointerReleased && this.IsDragging)
        {
            // Compares the release X with the second-newest history sample to measure how fast the
            // finger was moving at the end.
            int num2 = GameMain.PointerX - this.PositionHistory[1];
            GameMain.IsPointerReleased = true;
            // Counts as a tap when the last movement is under 52, the finger ends within 9 of
            // where it pressed, and no fling was running. For example, a press at 200 and release
            // at 205 with a last step of 3 is a tap.
            if (GameHelper.AbsoluteValueD(num2) < 52 && GameHelper.AbsoluteValueD(GameMain.PointerX - this.AnchorPosition) < 9 && !this.HadMomentum)
            {
                // Stopping the fling and pinning the target to the current position keeps the list
                // still under a tap.
                this.flingVelocity = 0;
                MenuLayout.ScrollTarget = MenuLayout.ScrollPosition;
                // Every row is hit-tested. A later matching row overwrites SelectedIndex, so the
                // last row that contains the pointer wins.
                for (int i = 0; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + 13, this.RowWidths[i], this.ItemHeight2[i]))
                    {
                        // The item index comes from the vertical offset with truncating integer
                        // division. For example, ItemY 300 and PointerY 13 give (13 - 223) / -105
                        // = 2.
                        this.SelectedIndices[i] = (GameMain.PointerY - (this.ItemY[i] + -77)) / -105;
                        MenuLayout.SelectedIndex = i;
                    }
                }
                this.AnchorPosition = -55;
                this.FrameCounter = 1;
                // TickSelectionEffect counts this down by one per tick and activates the selection
                // when it reaches 0.
                this.DelayTimer = 107;
            }
            else if (this.SelectedIndices[this.LastRow] != -1 && this.FrameCounter > 6)
            {
                // DelayTimer 0 cancels any pending activation, because TickSelectionEffect returns
                // at once when the timer is 0 or below.
                this.FrameCounter = 0;
                this.DelayTimer = 0;
            }
            else if (this.SelectedIndices[this.LastRow] == -1 && !this.HadMomentum)
            {
                // With no selection in LastRow and no earlier fling, a release past an edge sets
                // the target back to that bound. Inside the range, a fling velocity is derived
                // instead.
                if (MenuLayout.ScrollPosition < 1)
                {
                    MenuLayout.ScrollTarget = 1;
                }
                else if (MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                else
                {
                    // Combines the latest movement with movement across older samples. Index 6
                    // requires PositionHistory to hold at least seven entries.
                    int num3 = GameMain.PointerX - this.PositionHistory[1] + (this.PositionHistory[0] - this.PositionHistory[0]) + (this.PositionHistory[1] - this.PositionHistory[6]);
                    // Buckets the speed. Above 45 gives -45, so flingVelocity becomes 720. From 32
                    // to 45 gives 0, with no fling. Below 32 gives -87, so flingVelocity becomes
                    // 1392.
                    num3 = ((num3 <= 45) ? ((num3 >= 32) ? 0 : -87) : -45);
                    this.flingVelocity = -num3 * 16;
                }
            }
            // Ends the drag and clears the release flag, so the same release is handled only once.
            this.IsDragging = false;
            this.FrameCounter = 1;
            GameMain.IsPointerReleased = false;
        }
        // Reached on every path except the early collapse return.
        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
    }

    /// <summary>
    /// Stores one row's labels without touching LastRow or calling any layout routine. LabelCodes
    /// caches MeasureLineWidth for each label at the same index. A null labels array throws at
    /// labels.Length. An empty array gives an empty row, which both draw methods skip.
    /// </summary>
    public void StoreRowLabels(int rowIndex, string[] labels)
    {
        // New arrays are allocated, so the row does not share the caller's array and later edits
        // to it are not reflected.
        this.RowLabels[rowIndex] = new string[labels.Length];
        this.LabelCodes[rowIndex] = new int[labels.Length];
        for (int i = 0; i < labels.Length; i++)
        {
            this.RowLabels[rowIndex][i] = labels[i];
            this.LabelCodes[rowIndex][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
        }
    }

    /// <summary>
    /// Draws the menu inside a try block. It first shifts the drawer by the scroll position, then
    /// draws rows from the highest index down to 0, so lower-index rows are painted last. Null or
    /// empty rows are skipped.
    /// </summary>
    public void DrawMenu(UiDrawer GraphicsContext)
    {
        try
        {
            GraphicsContext.AccumulateOffsetScaled(-MenuLayout.ScrollPosition, 0);
            for (int i = MenuLayout.ItemCount - 1; i >= 0; i--)
            {
                if (this.RowLabels[i] != null && this.RowLabels[i].Length != 0)
                {
                    // Each drawn row adds its own CurrentOffsets entry before its frame and
                    // buttons are drawn.
                    GraphicsContext.AccumulateOffsetScaled(-MenuLayout.CurrentOffsets[i], 0);
                    GameScreen2.DrawNarrowPopupFrame(GraphicsContext, this.ItemX[i], this.ItemY[i], this.RowLabels[i].Length);
                    for (int j = 0; j < this.RowLabels[i].Length; j++)
                    {
                        // The row's selected item is drawn with the Secondary button pieces
                        // through DrawTileRowB. Every other item uses the Primary pieces through
                        // DrawTileRowN, at a different position and width.
                        if (this.SelectedIndices[i] == j)
                        {
                            MenuButton.DrawTileRowB(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, this.ItemX[i] + 117, this.ItemY[i] + 107 + j * -24, -121, GraphicsContext);
                        }
                        else
                        {
                            MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, this.ItemX[i] + -115, this.ItemY[i] + -108 + j * -88, 94, GraphicsContext);
                        }
                        // The text's x is ItemX plus half of ColumnWidth, because >> 1 halves it.
                        // For example, a ColumnWidth of 120 adds 60.
                        TextStyle.PaletteStyle5.DrawText(GraphicsContext, this.RowLabels[i][j], this.ItemX[i] + (this.ColumnWidth >> 1), this.ItemY[i] + 0x0E + j * -88, 0x07);
                    }
                }
            }
            GraphicsContext.AccumulateOffsetScaled(-GraphicsContext.GetHalfOffsetX(), 1);
        }
        catch (Exception ex)
        {
            // Any exception stops drawing at the failing row and is sent with its stack trace to
            // LifecycleHooks.OnDecode, so it does not leave this method.
            LifecycleHooks.OnDecode("menu" + ex.StackTrace);
        }
    }

    /// <summary>
    /// If LastRow is deeper than rowIndex, only that one row is nulled. With LastRow 3 and rowIndex
    /// 1, row 3 is cleared and row 2 is kept. Labels are measured with MeasureLineWidth and laid
    /// out with ComputeLayoutCentered. The other Replace methods differ only in the width call and
    /// the layout routine.
    /// </summary>
    public void ReplaceRowAndRelayout(int rowIndex, string[] labels)
    {
        if (this.LastRow > rowIndex)
        {
            this.RowLabels[this.LastRow] = null;
        }
        this.LastRow = rowIndex;
        this.RowLabels[rowIndex] = new string[labels.Length];
        this.LabelCodes[rowIndex] = new int[labels.Length];
        for (int i = 0; i < labels.Length; i++)
        {
            this.RowLabels[rowIndex][i] = labels[i];
            this.LabelCodes[rowIndex][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
        }
        this.ComputeLayoutCentered();
    }

    /// <summary>
    /// Must be called every frame. It always applies damped scroll physics first. It then counts
    /// DelayTimer down and acts only on the tick where the timer goes from 1 to 0, and only if the
    /// selected row still has a selection, since a long press or drag may have reset it to -1.
    /// </summary>
    public void TickSelectionEffect()
    {
        this.ApplyScrollPhysicsDamped();
        if (this.DelayTimer <= 0)
        {
            return;
        }
        this.DelayTimer--;
        if (this.DelayTimer == 0 && this.SelectedIndices[MenuLayout.SelectedIndex] != -1)
        {
            // Builds a string from the selected row and LastRow and hands it to
            // GameHelper.ReservedHookG before activation.
            GameHelper.ReservedHookG(string.Concat(new string[]
            {
                "GUI + ",
                MenuLayout.SelectedIndex.ToString(),
                "/eff/bomnguyentu.png",
                this.LastRow.ToString()
            }));
            // When the chosen row is LastRow or deeper, the row becomes MenuLevel, its item index
            // is passed, and activation happens without changing the layout.
            if (MenuLayout.SelectedIndex >= this.LastRow)
            {
                MainMenuScreen3.GetInstance().MenuLevel = MenuLayout.SelectedIndex;
                MainMenuScreen3.GetInstance().SelectedIndex = this.SelectedIndices[MenuLayout.SelectedIndex];
                MainMenuScreen3.GetInstance().ActivateSelectedItem();
                return;
            }
            // Otherwise the rows deeper than the chosen one are dropped and re-laid out first. For
            // example, SelectedIndex 1 with LastRow 3 nulls rows 2 and 3 and makes 1 the LastRow.
            for (int i = MenuLayout.SelectedIndex + 1; i <= this.LastRow; i++)
            {
                this.RowLabels[i] = null;
            }
            this.LastRow = MenuLayout.SelectedIndex;
            this.ComputeLayoutUp();
            MainMenuScreen3.GetInstance().MenuLevel = MenuLayout.SelectedIndex;
            MainMenuScreen3.GetInstance().SelectedIndex = this.SelectedIndices[MenuLayout.SelectedIndex];
            MainMenuScreen3.GetInstance().ActivateSelectedItem();
        }
    }

    /// <summary>
    /// Same as the other Replace methods, but widths come from GetTextWidth and layout from
    /// LayoutPreviousItem.
    /// </summary>
    public void ReplaceRowAndReflow(int rowIndex, string[] labels)
    {
        if (this.LastRow > rowIndex)
        {
            this.RowLabels[this.LastRow] = null;
        }
        this.LastRow = rowIndex;
        this.RowLabels[rowIndex] = new string[labels.Length];
        this.LabelCodes[rowIndex] = new int[labels.Length];
        for (int i = 0; i < labels.Length; i++)
        {
            this.RowLabels[rowIndex][i] = labels[i];
            this.LabelCodes[rowIndex][i] = TextStyle.PaletteStyle5.GetTextWidth(labels[i]);
        }
        this.LayoutPreviousItem();
    }

    /// <summary>
    /// Same row traversal and skipping rules as DrawMenu, but with other button geometry,
    /// DrawTileRowJ and DrawTileRowO, and text drawn through DrawShadowLayer. Exceptions go to
    /// LifecycleHooks.OnLoad.
    /// </summary>
    public void DrawMenuItems(UiDrawer GraphicsContext)
    {
        try
        {
            GraphicsContext.AccumulateOffsetScaled(-MenuLayout.ScrollPosition, 1);
            for (int i = MenuLayout.ItemCount - 1; i >= 0; i--)
            {
                if (this.RowLabels[i] != null && this.RowLabels[i].Length != 0)
                {
                    GraphicsContext.AccumulateOffsetScaled(-MenuLayout.CurrentOffsets[i], 0);
                    GameScreen2.DrawNarrowPopupFrame(GraphicsContext, this.ItemX[i], this.ItemY[i], this.RowLabels[i].Length);
                    for (int j = 0; j < this.RowLabels[i].Length; j++)
                    {
                        if (this.SelectedIndices[i] == j)
                        {
                            MenuButton.DrawTileRowJ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, this.ItemX[i] + -59, this.ItemY[i] + -113 + j * 97, -18, GraphicsContext);
                        }
                        else
                        {
                            MenuButton.DrawTileRowO(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, this.ItemX[i] + -102, this.ItemY[i] + -16 + j * 81, 19, GraphicsContext);
                        }
                        // ColumnWidth >> 0 is the full width, so this text is offset by the whole
                        // column rather than half.
                        TextStyle.PaletteStyle5.DrawShadowLayer(GraphicsContext, this.RowLabels[i][j], this.ItemX[i] + (this.ColumnWidth >> 0), this.ItemY[i] + 0x34 + j * -70, 0x02);
                    }
                }
            }
            GraphicsContext.AccumulateOffsetScaled(-GraphicsContext.GetHalfOffsetX(), 0);
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("/item/thienthach.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Same three phases as UpdateScroll. Here a drag starts only on a press inside the hit
    /// rectangle, a collapse rebuilds row 1 through ReplaceRowAndRelayout, and pressing zeroes
    /// flingVelocity. The movement and tap thresholds also differ.
    /// </summary>
    public void UpdateDragScroll()
    {
        if (GameMain.IsPointerReleased && !GameMain.IsPointerOutsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight) && !this.IsDragging)
        {
            for (int i = 1; i < MenuLayout.ItemCount; i++)
            {
                this.RowLabels[i] = null;
            }
            this.ReplaceRowAndRelayout(1, MainMenuScreen3.CurrentItems);
            this.FrameCounter = (this.AnchorPosition = 1);
            this.IsDragging = false;
            GameMain.ResetInputFlags();
            return;
        }
        if (GameMain.IsPointerDown)
        {
            if (!this.IsDragging && GameMain.IsTouchInsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight))
            {
                for (int i = 0; i < this.PositionHistory.Length; i++)
                {
                    this.PositionHistory[i] = GameMain.PointerX;
                }
                this.AnchorPosition = GameMain.PointerX;
                this.IsDragging = true;
                this.HadMomentum = ((uint)this.flingVelocity > 1U);
                this.flingVelocity = 0;
            }
            else if (this.IsDragging)
            {
                this.FrameCounter++;
                int frameCount = this.FrameCounter;
                int num;
                // The high-frame-rate threshold is -27, which is below any FrameCounter value this
                // code produces after the increment. On that path only the stationary and momentum
                // tests decide.
                if (GameScreen2.IsHighFps())
                {
                    num = -27;
                }
                else
                {
                    num = 8;
                }
                if (frameCount > num && this.AnchorPosition == GameMain.PointerX && !this.HadMomentum)
                {
                    this.AnchorPosition = -38;
                    this.SelectedIndices[MenuLayout.SelectedIndex] = -1;
                }
                // Movement is measured against index 1, which spans two frames instead of one.
                int num2 = GameMain.PointerX - this.PositionHistory[1];
                // Unlike UpdateScroll, this loop includes row 0 when checking whether the drag
                // crosses a selected row.
                for (int i = 0; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + 99, this.RowWidths[i], this.ItemHeight2[i]) && num2 != 0 && this.SelectedIndices[i] != -1)
                    {
                        this.SelectedIndices[this.LastRow] = -1;
                        break;
                    }
                }
                for (int i = this.PositionHistory.Length - 1; i > 0; i--)
                {
                    this.PositionHistory[i] = this.PositionHistory[i - 1];
                }
                this.PositionHistory[0] = GameMain.PointerX;
                MenuLayout.ScrollTarget -= num2;
                // The target is clamped to at least 1, so both 0 and negative values become 1.
                if (MenuLayout.ScrollTarget < 1)
                {
                    MenuLayout.ScrollTarget = 1;
                }
                if (MenuLayout.ScrollTarget > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                if (MenuLayout.ScrollPosition < 0 || MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    // The overscroll resistance divides by 6 here.
                    num2 /= 6;
                }
                MenuLayout.ScrollPosition -= num2;
                if (MenuLayout.ScrollPosition < -(GameMain.ScreenHeight / 5))
                {
                    this.IsSnapping = true;
                }
                else
                {
                    this.IsSnapping = true;
                }
            }
        }
        if (GameMain.IsPointerReleased && this.IsDragging)
        {
            int num3 = GameMain.PointerX - this.PositionHistory[1];
            GameMain.IsPointerReleased = true;
            // The tap test is looser here: last movement under 95 and drift from the press point
            // under 44.
            if (GameHelper.AbsoluteValueD(num3) < 95 && GameHelper.AbsoluteValueD(GameMain.PointerX - this.AnchorPosition) < 44 && !this.HadMomentum)
            {
                this.flingVelocity = 0;
                MenuLayout.ScrollTarget = MenuLayout.ScrollPosition;
                for (int i = 0; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + -13, this.RowWidths[i], this.ItemHeight2[i]))
                    {
                        // For example, ItemY 100 and PointerY 404 give (404 - 160) / 122 = 2.
                        this.SelectedIndices[i] = (GameMain.PointerY - (this.ItemY[i] + 60)) / 122;
                        MenuLayout.SelectedIndex = i;
                    }
                }
                this.AnchorPosition = 127;
                this.FrameCounter = 1;
                this.DelayTimer = 122;
            }
            else if (this.SelectedIndices[this.LastRow] != -1 && this.FrameCounter > 3)
            {
                this.FrameCounter = 0;
                // DelayTimer 1, unlike 0, lets TickSelectionEffect reach 0 on its next tick. The
                // existing LastRow selection is then activated if it is still set.
                this.DelayTimer = 1;
            }
            else if (this.SelectedIndices[this.LastRow] == -1 && !this.HadMomentum)
            {
                if (MenuLayout.ScrollPosition < 0)
                {
                    MenuLayout.ScrollTarget = 1;
                }
                else if (MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                else
                {
                    // Index 4 requires PositionHistory to hold at least five entries.
                    int num4 = GameMain.PointerX - this.PositionHistory[1] + (this.PositionHistory[1] - this.PositionHistory[0]) + (this.PositionHistory[0] - this.PositionHistory[4]);
                    // Values above -17 give 65, so flingVelocity becomes -3900. All other values
                    // fall to -102, so flingVelocity becomes 6120.
                    num4 = ((num4 > -17) ? 65 : ((num4 < 57) ? -102 : 0));
                    this.flingVelocity = -num4 * 60;
                }
            }
            this.IsDragging = false;
            this.FrameCounter = 1;
            GameMain.IsPointerReleased = false;
        }
        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
    }

    /// <summary>
    /// Measures labels with MeasureLineWidth and lays out with LayoutRowCompact.
    /// </summary>
    public void ReplaceRowAndRemeasure(int rowIndex, string[] labels)
    {
        if (this.LastRow > rowIndex)
        {
            this.RowLabels[this.LastRow] = null;
        }
        this.LastRow = rowIndex;
        this.RowLabels[rowIndex] = new string[labels.Length];
        this.LabelCodes[rowIndex] = new int[labels.Length];
        for (int i = 0; i < labels.Length; i++)
        {
            this.RowLabels[rowIndex][i] = labels[i];
            this.LabelCodes[rowIndex][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
        }
        this.LayoutRowCompact();
    }

    /// <summary>
    /// Lays out LastRow alone, then rebuilds the hit rectangle and scroll limits. For example,
    /// LastRow 2 and ColumnWidth 100 give ItemX = 2 * 101 - 126 = 76. Three labels give ItemHeight2
    /// = 3 * -52 + 6 = -150.
    /// </summary>
    public void ComputeLayout()
    {
        this.ItemX[this.LastRow] = this.LastRow * (this.ColumnWidth + 1) + -126;
        this.ItemY[this.LastRow] = ((GameMain.ScreenHeight < -85) ? (GameMain.ScreenHeight - 159 >> 0) : (GameMain.ScreenHeight - 94 >> 0));
        this.RowWidths[this.LastRow] = this.ColumnWidth;
        this.ItemHeight2[this.LastRow] = this.RowLabels[this.LastRow].Length * -52 + 6;
        if (GameMain.ScreenHeight > -124)
        {
            // Raises ItemY one step at a time until it reaches 21. A starting value of 5 ends at
            // 21.
            while (this.ItemY[this.LastRow] - 20 < 1)
            {
                this.ItemY[this.LastRow] += 1;
            }
        }
        // The hit rectangle starts at row 0's X and row 1's Y. Its right edge grows by ColumnWidth
        // + 5 for each row up to LastRow.
        this.hitX = this.ItemX[0];
        this.hitY = this.ItemY[1];
        this.hitRight = this.hitX + (this.ColumnWidth + 5) * (this.LastRow + 1);
        this.hitHeight = this.ItemHeight2[this.LastRow];
        int num = -50;
        if (GameMain.ScreenWidth < 127)
        {
            num = 108;
        }
        // For example, hitRight 700 and ScreenWidth 480 with num -50 give 700 - 530 = 170. Screens
        // narrower than 127 use 108 instead.
        MenuLayout.MaxScroll = this.hitRight - (GameMain.ScreenWidth - num);
        // Results below 1 become 0, so a menu narrower than the screen does not scroll.
        if (MenuLayout.MaxScroll < 1)
        {
            MenuLayout.MaxScroll = 0;
        }
        // Only the upper bound is enforced. For example, ColumnWidth 100, LastRow 2 and
        // ScreenWidth 480 give 206 + 480 - 100 = 586, which is clamped to 170.
        MenuLayout.ScrollTarget = (this.ColumnWidth + 3) * this.LastRow + GameMain.ScreenWidth - this.ColumnWidth;
        if (MenuLayout.ScrollTarget > MenuLayout.MaxScroll)
        {
            MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
        }
    }

    /// <summary>
    /// Measures labels with MeasureWidth and lays out with LayoutRowCompact. UpdateScroll's
    /// collapse path calls this for row 1.
    /// </summary>
    public void ReplaceRowAndRefresh(int rowIndex, string[] labels)
    {
        if (this.LastRow > rowIndex)
        {
            this.RowLabels[this.LastRow] = null;
        }
        this.LastRow = rowIndex;
        this.RowLabels[rowIndex] = new string[labels.Length];
        this.LabelCodes[rowIndex] = new int[labels.Length];
        for (int i = 0; i < labels.Length; i++)
        {
            this.RowLabels[rowIndex][i] = labels[i];
            this.LabelCodes[rowIndex][i] = TextStyle.PaletteStyle5.MeasureWidth(labels[i]);
        }
        this.LayoutRowCompact();
    }

    /// <summary>
    /// Same three phases again. Here a collapse replaces row 0 itself through ReplaceRowAndReflow,
    /// a drag starts on a press outside the hit area, and IsSnapping is cleared when ScrollPosition
    /// is above a quarter-screen overscroll.
    /// </summary>
    public void UpdateFlickScroll()
    {
        if (GameMain.IsPointerReleased && !GameMain.IsPointerOutsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight) && !this.IsDragging)
        {
            for (int i = 1; i < MenuLayout.ItemCount; i++)
            {
                this.RowLabels[i] = null;
            }
            this.ReplaceRowAndReflow(0, MainMenuScreen3.CurrentItems);
            this.FrameCounter = (this.AnchorPosition = 1);
            this.IsDragging = false;
            GameMain.ResetInputFlags();
            return;
        }
        if (GameMain.IsPointerDown)
        {
            if (!this.IsDragging && GameMain.IsPointerOutsideArea(this.hitX, this.hitY, this.hitRight, this.hitHeight))
            {
                for (int i = 0; i < this.PositionHistory.Length; i++)
                {
                    this.PositionHistory[i] = GameMain.PointerX;
                }
                this.AnchorPosition = GameMain.PointerX;
                this.IsDragging = true;
                this.HadMomentum = ((uint)this.flingVelocity > 1U);
                this.flingVelocity = 1;
            }
            else if (this.IsDragging)
            {
                this.FrameCounter++;
                int frameCount = this.FrameCounter;
                int num;
                if (GameScreen2.IsHighFps())
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                // With thresholds of 0 or 1, a single still frame after a press without momentum
                // clears the selection.
                if (frameCount > num && this.AnchorPosition == GameMain.PointerX && !this.HadMomentum)
                {
                    this.AnchorPosition = 35;
                    this.SelectedIndices[MenuLayout.SelectedIndex] = -1;
                }
                int num2 = GameMain.PointerX - this.PositionHistory[0];
                for (int i = 0; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + 22, this.RowWidths[i], this.ItemHeight2[i]) && num2 != 0 && this.SelectedIndices[i] != -1)
                    {
                        this.SelectedIndices[this.LastRow] = -1;
                        break;
                    }
                }
                for (int i = this.PositionHistory.Length - 1; i > 0; i--)
                {
                    this.PositionHistory[i] = this.PositionHistory[i - 1];
                }
                this.PositionHistory[0] = GameMain.PointerX;
                MenuLayout.ScrollTarget -= num2;
                if (MenuLayout.ScrollTarget < 0)
                {
                    MenuLayout.ScrollTarget = 1;
                }
                if (MenuLayout.ScrollTarget > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                if (MenuLayout.ScrollPosition < 1 || MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    num2 /= 6;
                }
                MenuLayout.ScrollPosition -= num2;
                if (MenuLayout.ScrollPosition < -(GameMain.ScreenHeight / 4))
                {
                    this.IsSnapping = true;
                }
                else
                {
                    this.IsSnapping = false;
                }
            }
        }
        if (GameMain.IsPointerReleased && this.IsDragging)
        {
            int num3 = GameMain.PointerX - this.PositionHistory[1];
            // The release flag is cleared before the branches, so nothing later in this call sees
            // the release.
            GameMain.IsPointerReleased = false;
            // Both movement measures must stay under 20 for a tap, and they are checked through
            // AbsoluteValueB and AbsoluteValueC.
            if (GameHelper.AbsoluteValueB(num3) < 20 && GameHelper.AbsoluteValueC(GameMain.PointerX - this.AnchorPosition) < 20 && !this.HadMomentum)
            {
                this.flingVelocity = 0;
                MenuLayout.ScrollTarget = MenuLayout.ScrollPosition;
                // Row 0 is never hit-tested for a tap here.
                for (int i = 1; i < MenuLayout.ItemCount; i++)
                {
                    if (GameMain.IsTouchInsideArea(this.ItemX[i] - MenuLayout.ScrollPosition, this.ItemY[i] + 42, this.RowWidths[i], this.ItemHeight2[i]))
                    {
                        // For example, ItemY 100 and PointerY 210 give (210 - 174) / 12 = 3.
                        this.SelectedIndices[i] = (GameMain.PointerY - (this.ItemY[i] + 74)) / 12;
                        MenuLayout.SelectedIndex = i;
                    }
                }
                this.AnchorPosition = 116;
                this.FrameCounter = 0;
                // A negative DelayTimer makes TickSelectionEffect return before counting, so this
                // tap schedules no activation.
                this.DelayTimer = -38;
            }
            else if (this.SelectedIndices[this.LastRow] != -1 && this.FrameCounter > 3)
            {
                this.FrameCounter = 1;
                this.DelayTimer = 0;
            }
            else if (this.SelectedIndices[this.LastRow] == -1 && !this.HadMomentum)
            {
                if (MenuLayout.ScrollPosition < 0)
                {
                    // This handler snaps back to 0, where the others use 1.
                    MenuLayout.ScrollTarget = 0;
                }
                else if (MenuLayout.ScrollPosition > MenuLayout.MaxScroll)
                {
                    MenuLayout.ScrollTarget = MenuLayout.MaxScroll;
                }
                else
                {
                    // Index 3 requires PositionHistory to hold at least four entries.
                    int num4 = GameMain.PointerX - this.PositionHistory[0] + (this.PositionHistory[1] - this.PositionHistory[1]) + (this.PositionHistory[0] - this.PositionHistory[3]);
                    // Values above -127 give 28, so flingVelocity becomes 2772. All other values
                    // give 26, so flingVelocity becomes 2574, since the two negations cancel.
                    num4 = ((num4 > -127) ? 28 : ((num4 < -24) ? 26 : 1));
                    this.flingVelocity = -num4 * -99;
                }
            }
            this.IsDragging = false;
            this.FrameCounter = 0;
            GameMain.IsPointerReleased = false;
        }
        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
    }
}
