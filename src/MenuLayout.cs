/*
 * Lays out up to ItemCount (3) columns of labelled buttons side by side, draws them under a
 * horizontal scroll, and turns pointer drags and taps into scrolling and a chosen item. The label
 * setters fill RowLabels and a measured width per label in LabelCodes. The layout methods place
 * the column at LastRow, then set the hit rectangle, MaxScroll and ScrollTarget. Each frame,
 * UpdateScrollState moves ScrollTarget and ScrollPosition and records a tap into SelectedIndices,
 * SelectedIndex and DelayTimer; a Tick method then counts DelayTimer down and passes the choice to
 * MainMenuScreen3. The scroll fields and SelectedIndex are static, so every instance shares them.
 */
using System;
using UnityEngine;

public partial class MenuLayout : System.Object
{
    /// <summary>
    /// Left edge of the drag and tap hit rectangle, set by the layout methods and passed first to
    /// IsTouchInsideArea.
    /// </summary>
    private int hitX;

    /// <summary>
    /// Top of the hit rectangle; LayoutLastRow and LayoutRowCompact take it from column 1's Y, not
    /// from column 0's.
    /// </summary>
    private int hitY;

    /// <summary>
    /// Third hit-test argument: hitX plus one stride per laid-out column.
    /// </summary>
    private int hitRight;

    /// <summary>
    /// Fourth hit-test argument, copied from ItemHeight2 of the column at LastRow.
    /// </summary>
    private int hitHeight;

    /// <summary>
    /// Scroll goal; while dragging it is held within 0..MaxScroll, and the layout methods clamp it
    /// only from above.
    /// </summary>
    public static int ScrollTarget;

    /// <summary>
    /// Scroll offset used for drawing and for hit tests; while dragging it can pass 0 or MaxScroll,
    /// moving at half speed beyond them.
    /// </summary>
    public static int ScrollPosition;

    public static int ScrollDelta;

    public static int ScrollVelocity;

    /// <summary>
    /// Upper scroll limit, recomputed by each layout method; the floor is 0, or 1 in LayoutRowWide.
    /// </summary>
    public static int MaxScroll;

    /// <summary>
    /// Column of the most recent tap; it indexes SelectedIndices when the Tick methods act.
    /// </summary>
    public static int SelectedIndex;

    /// <summary>
    /// Index of the rightmost column in use; the layout methods write only the entries at this
    /// index.
    /// </summary>
    private int LastRow;

    private int ItemHeight;

    private bool IsDirty;

    /// <summary>
    /// Frames counted while a drag lasts, reset to 0 on release.
    /// </summary>
    public int FrameCounter;

    /// <summary>
    /// Pointer X when the drag started; a release within 47 pixels of it can count as a tap, and
    /// the code also sets it to fixed values.
    /// </summary>
    public int AnchorPosition;

    public bool IsDragging;

    /// <summary>
    /// True when a drag began while flingVelocity was nonzero; while it is set, a release is
    /// neither a tap nor a new fling.
    /// </summary>
    public bool HadMomentum;

    /// <summary>
    /// Set while ScrollPosition is below minus a third of the screen height.
    /// </summary>
    public bool IsSnapping;

    /// <summary>
    /// Frames left before a tapped item is acted on; only the frame on which it reaches 0 acts.
    /// </summary>
    private int DelayTimer;

    private int flingVelocity;

    private bool IsPaused;

    private bool IsHovered;

    public const int ItemCount = 3;

    /// <summary>
    /// Per-column arrays of length ItemCount, indexed by column; the render methods shift each
    /// column by its CurrentOffsets entry.
    /// </summary>
    public static int[] CurrentOffsets = new int[ItemCount], TargetOffsets = new int[ItemCount], OffsetDeltas = new int[ItemCount], OffsetVelocities = new int[ItemCount];

    /// <summary>
    /// Draws the columns from the last index down to 0, so column 0 is drawn last. Each column gets
    /// its frame, one button per label and the label text.
    /// </summary>
    public void RenderRowsReversed(UiDrawer drawer)
    {
        try
        {
            // Shifts everything that follows left by the scroll amount; the final call below adds
            // a further offset.
            drawer.AccumulateOffsetScaled(-ScrollPosition, 1);
            var firstRow = ItemCount - 1;
            for (var row = firstRow;
                row >= 0;
                row--)
            {
                // Columns with null or empty labels are skipped, so a cleared column takes no
                // space on screen.
                if (!(RowLabels[row] != null) ||
                    !(RowLabels[row].Length != 0))
                {
                    continue;
                }

                // These shifts are not undone between columns, so a column is drawn with its own
                // offset added to the offsets of every column drawn before it.
                drawer.AccumulateOffsetScaled(-CurrentOffsets[row], 1);
                GameScreen2.DrawNarrowPopupFrame(drawer,
                    ItemX[row], ItemY[row],
                    RowLabels[row].Length
                );
                var lastItem = RowLabels[row].Length - 1;
                for (var item = 0; item <= lastItem; item++)
                {
                    // The selected item uses the secondary button pieces and the others use the
                    // primary ones; items step down by 78 or 105 pixels, so item 2 of the selected
                    // style sits at ItemY + 283.
                    if (SelectedIndices[row] == item)
                    {
                        MenuButton.DrawTileRowH(
                            GameScreen2.SecondaryButtonLeft,
                            GameScreen2.SecondaryButtonMid,
                            GameScreen2.SecondaryButtonRight,
                            ItemX[row] + 76,
                            ItemY[row] + 127 +
                            item * 78,
                            94,
                            drawer);
                    }
                    else
                    {
                        MenuButton.DrawTileRowO(
                            GameScreen2.PrimaryButtonLeft,
                            GameScreen2.PrimaryButtonMid,
                            GameScreen2.PrimaryButtonRight,
                            ItemX[row] + 96,
                            ItemY[row] + 97 +
                            item * 105, -32,
                            drawer);
                    }

                    // ColumnWidth >> 0 is ColumnWidth itself, so the text starts one column width
                    // to the right of the column's X.
                    TextStyle.PaletteStyle5.DrawShadowLayer(
                        drawer,
                        RowLabels[row][item],
                        ItemX[row] + (ColumnWidth >> 0),
                        ItemY[row] + -88 + item * 31, 2);
                }
            }

            drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), 1);
        }
        catch (Exception e)
        {
            // An exception stops drawing the remaining columns and skips the closing offset shift;
            // only the stack trace, with a prefix, is passed on.
            LifecycleHooks.OnRestore("X= " + e.StackTrace);
        }
    }

    /// <summary>
    /// Replaces both arrays of the column, so a null labels array throws; an empty array leaves a
    /// column the renderers skip. LastRow and the layout stay unchanged.
    /// </summary>
    public void SetRowLabels(int row, string[] labels)
    {
        this.RowLabels[row] = new string[labels.Length];
        LabelCodes[row] = new int[labels.Length];
        var first = 0;
        var last = labels.Length - 1;
        for (var index = first; index <= last; index++)
        {
            this.RowLabels[row][index] = labels[index];
            // Each label's measured width is kept at the same index in LabelCodes.
            LabelCodes[row][index] =
                TextStyle.PaletteStyle5.MeasureLineWidth(labels[index]);
        }
    }

    /// <summary>
    /// Places the column at LastRow, then recomputes the hit rectangle and the scroll limits.
    /// RowLabels[LastRow] must not be null.
    /// </summary>
    public void LayoutLastRow()
    {
        // Example: ColumnWidth 100 and LastRow 1 give X = 1 × 108 + 127 = 235.
        ItemX[LastRow] = (LastRow * (ColumnWidth + 8)) + 127;
        ItemY[LastRow] = (GameMain.ScreenHeight < -64
            ? (GameMain.ScreenHeight - -71) >> 0
            : ((GameMain.ScreenHeight - -26) - 0) >> 0);
        RowWidths[LastRow] = ColumnWidth;
        // With 3 labels the height is 3 × -80 - 76 = -316.
        ItemHeight2[LastRow] = (RowLabels[LastRow].Length * -80) + -76;
        if (GameMain.ScreenHeight > -163)
        {
            // Raises Y one pixel at a time until Y + 128 is at least 1, so Y ends at -127 or
            // above.
            while (ItemY[LastRow] - -128 < 1)
            {
                ItemY[LastRow]++;
            }
        }

        hitX = ItemX[0];
        hitY = ItemY[1];
        // Example: hitX 127, ColumnWidth 100, LastRow 1 gives hitRight = 127 + 102 × 2 = 331.
        hitRight = hitX + ((ColumnWidth + 2) * (LastRow + 1));
        hitHeight = ItemHeight2[LastRow];
        var margin = 108;
        if (GameMain.ScreenWidth < 182)
        {
            margin = -25;
        }

        // Continuing the example on a 320-wide screen, MaxScroll = 331 - (320 - 108) = 119.
        MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
        if (MaxScroll < 0)
        {
            MaxScroll = 0;
        }

        // Here that is 108 + 320 - 100 = 328, clamped down to 119; there is no lower clamp.
        ScrollTarget = ((ColumnWidth + 8) * LastRow) + GameMain.ScreenWidth -
                      ColumnWidth;
        if (ScrollTarget > MaxScroll)
        {
            ScrollTarget = MaxScroll;
        }
    }

    /// <summary>
    /// Same walk as RenderRowsReversed, but the scroll shift uses scale argument 0, the items use
    /// other tile rows and spacing, and the thick text is placed at half the column width
    /// (ColumnWidth 100 puts it 50 in).
    /// </summary>
    public void RenderRowsForward(UiDrawer drawer)
    {
        try
        {
            drawer.AccumulateOffsetScaled(-ScrollPosition, 0);
            var firstRow = ItemCount - 1;
            for (var row = firstRow;
                row >= 0;
                row--)
            {
                if (!(RowLabels[row] != null) ||
                    !(RowLabels[row].Length != 0))
                {
                    continue;
                }

                drawer.AccumulateOffsetScaled(-CurrentOffsets[row], 1);
                GameScreen2.DrawNarrowPopupFrame(drawer,
                    ItemX[row], ItemY[row],
                    RowLabels[row].Length
                );
                var lastItem = RowLabels[row].Length - 1;
                for (var item = 0; item <= lastItem; item++)
                {
                    if (SelectedIndices[row] == item)
                    {
                        MenuButton.DrawTileRowS(
                            GameScreen2.SecondaryButtonLeft,
                            GameScreen2.SecondaryButtonMid,
                            GameScreen2.SecondaryButtonRight,
                            ItemX[row] + 89,
                            ItemY[row] + -55 + item * 125,
                            -101, drawer
                        );
                    }
                    else
                    {
                        MenuButton.DrawTileRowN(
                            GameScreen2.PrimaryButtonLeft,
                            GameScreen2.PrimaryButtonMid,
                            GameScreen2.PrimaryButtonRight,
                            ItemX[row] + 7,
                            ItemY[row] + -100 + item * 15,
                            -33, drawer
                        );
                    }

                    TextStyle.PaletteStyle5.DrawThickText(drawer,
                        RowLabels[row][item],
                        ItemX[row] + (ColumnWidth >> 1),
                        ItemY[row] + -73 + item * 32, 2
                    );
                }
            }

            drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), 0);
        }
        catch (Exception e)
        {
            // Reports the stack trace behind a fixed text prefix; the closing offset shift is
            // skipped.
            LifecycleHooks.OnCommit("Xếp hạng" + e.StackTrace);
        }
    }

    /// <summary>
    /// Same drawing walk with scale argument 0 for both the scroll and the per-column shifts. The
    /// unselected buttons' Y falls by 64 per item, while the label Y rises by 82.
    /// </summary>
    public void RenderShopRows(UiDrawer drawer)
    {
        try
        {
            drawer.AccumulateOffsetScaled(-ScrollPosition, 0);
            var firstRow = ItemCount - 1;
            for (var row = firstRow;
                row >= 0;
                row--)
            {
                if (!(RowLabels[row] != null) ||
                    !(RowLabels[row].Length != 0))
                {
                    continue;
                }

                drawer.AccumulateOffsetScaled(-CurrentOffsets[row], 0);
                GameScreen2.DrawNarrowPopupFrame(drawer,
                    ItemX[row], ItemY[row],
                    RowLabels[row].Length
                );
                var lastItem = RowLabels[row].Length - 1;
                for (var item = 0; item <= lastItem; item++)
                {
                    if (SelectedIndices[row] == item)
                    {
                        MenuButton.DrawTileRowS(
                            GameScreen2.SecondaryButtonLeft,
                            GameScreen2.SecondaryButtonMid,
                            GameScreen2.SecondaryButtonRight,
                            ItemX[row] + 76,
                            ItemY[row] + -32 + item * 126,
                            -125, drawer
                        );
                    }
                    else
                    {
                        MenuButton.DrawTileRowI(
                            GameScreen2.PrimaryButtonLeft,
                            GameScreen2.PrimaryButtonMid,
                            GameScreen2.PrimaryButtonRight,
                            ItemX[row] + 90,
                            ItemY[row] + 127 + item * -64,
                            -28, drawer
                        );
                    }

                    TextStyle.PaletteStyle5.DrawShadowLayer(drawer,
                        RowLabels[row][item],
                        ItemX[row] + (ColumnWidth >> 1),
                        ItemY[row] + -58 + item * 82, 0
                    );
                }
            }

            drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), 1);
        }
        catch (Exception e)
        {
            // The closing shift has been skipped, and the trace is reported with a text prefix.
            LifecycleHooks.OnArchive("shop clan page " + e.StackTrace);
        }
    }

    /// <summary>
    /// Same as SetRowLabels.
    /// </summary>
    public void SetRowLabelsSkipFirst(int row, string[] labels)
    {
        this.RowLabels[row] = new string[labels.Length];
        LabelCodes[row] = new int[labels.Length];
        var first = 0;
        var last = labels.Length - 1;
        for (var index = first; index <= last; index++)
        {
            this.RowLabels[row][index] = labels[index];
            LabelCodes[row][index] =
                TextStyle.PaletteStyle5.MeasureLineWidth(labels[index]);
        }
    }

    /// <summary>
    /// Runs once per frame. It handles a release outside the hit area, the start and continuation
    /// of a drag, and the end of a drag as a tap, a quick confirm or a fling.
    /// </summary>
    public void UpdateScrollState()
    {
        // Divisor that halves the scroll step once ScrollPosition has passed a limit.
        var dx = 2;
        // A release outside the area with no drag active resets to one column. This path returns
        // early, so the key states cleared at the end are left as they are.
        if (GameMain.IsPointerReleased && !GameMain.IsTouchInsideArea(hitX,
                hitY, hitRight, hitHeight
            ) && !IsDragging)
        {
            // Only columns 1 and above are cleared; column 0 keeps its labels.
            var firstRow = 1;
            var lastRow = ItemCount - 1;
            for (var row = firstRow; row <= lastRow; row++)
            {
                RowLabels[row] = null;
            }

            SetItemLabelsAndLayoutUp(1, MainMenuScreen3.CurrentItems);
            FrameCounter = AnchorPosition = 0;
            IsDragging = false;
            GameMain.ResetInputForIdle();
            return;
        }

        if (GameMain.IsPointerDown)
        {
            if (!IsDragging && GameMain.IsTouchInsideArea(hitX,
                    hitY, hitRight, hitHeight
                ))
            {
                // Fills the whole history with the current X, so the first deltas of the drag
                // measure only real movement.
                var historyLength = PositionHistory.Length;
                for (var index = 0; index < historyLength; index++)
                {
                    PositionHistory[index] = GameMain.PointerX;
                }

                AnchorPosition = GameMain.PointerX;
                IsDragging = true;
                // A touch during a fling stops it, and the fact is kept so that this drag's
                // release is not treated as a tap.
                HadMomentum = flingVelocity != 0;
                flingVelocity = 0;
            }
            else if (IsDragging)
            {
                FrameCounter++;
                // The threshold is 0 frames, or -40 when IsHighFps holds. A pointer still exactly
                // at the anchor then moves the anchor to -76 and clears the tapped column's
                // selection.
                if (FrameCounter > (!GameScreen2.IsHighFps() ? 0 : -40) &&
                    AnchorPosition == GameMain.PointerX && !HadMomentum)
                {
                    AnchorPosition = -76;
                    SelectedIndices[SelectedIndex] = -1;
                }

                // PositionHistory[1] is the X from two frames back, so delta covers two frames:
                // history [100, 96] with PointerX 104 gives 8.
                var delta = GameMain.PointerX - PositionHistory[1];
                var lastRow = ItemCount - 1;
                for (var row = 0; row <= lastRow; row++)
                {
                    // Moving outside a column that has a selection clears the selection of column
                    // LastRow, not of that column, and stops the search.
                    if (GameMain.IsPointerOutsideArea(ItemX[row] - ScrollPosition,
                            ItemY[row] + -119, RowWidths[row],
                            ItemHeight2[row]
                        ) && delta != 0 && SelectedIndices[row] != -1)
                    {
                        SelectedIndices[LastRow] = -1;
                        break;
                    }
                }

                var historyEnd = PositionHistory.Length;
                // Shifts the samples one slot older, then stores this frame's X at index 0.
                for (var index = historyEnd - 1; index > 0; index--)
                {
                    PositionHistory[index] = PositionHistory[index - 1];
                }

                PositionHistory[0] = GameMain.PointerX;
                ScrollTarget -= delta;
                if (ScrollTarget < 0)
                {
                    ScrollTarget = 0;
                }

                if (ScrollTarget > MaxScroll)
                {
                    ScrollTarget = MaxScroll;
                }

                if (ScrollPosition < 1 || ScrollPosition > MaxScroll)
                {
                    // Integer division truncates toward zero, so a delta of 7 or -7 becomes 3 or
                    // -3 beyond the limits.
                    delta /= dx;
                }

                ScrollPosition -= delta;
                // Example: a screen height of 480 sets IsSnapping once ScrollPosition drops below
                // -160.
                if (ScrollPosition < -(GameMain.ScreenHeight / 3))
                {
                    IsSnapping = true;
                }
                else
                {
                    IsSnapping = false;
                }
            }
        }

        if (GameMain.IsPointerReleased && IsDragging)
        {
            // Movement over the last frame only; a small value together with little total travel
            // from the anchor makes the release a tap.
            var velocity = GameMain.PointerX - PositionHistory[0];
            GameMain.IsPointerReleased = true;
            if (
                GameHelper.AbsoluteValueD(velocity) < 24 &&
                GameHelper.AbsoluteValueD(GameMain.PointerX - AnchorPosition) < 47 &&
                !HadMomentum)
            {
                // The nonzero value makes the next touch count as HadMomentum, and ScrollTarget is
                // frozen at the current position.
                flingVelocity = 1;
                ScrollTarget = ScrollPosition;
                var lastRow = ItemCount - 1;
                for (var row = 0; row <= lastRow; row++)
                {
                    if (GameMain.IsTouchInsideArea(ItemX[row] - ScrollPosition,
                            ItemY[row] + 93, RowWidths[row],
                            ItemHeight2[row]
                        ))
                    {
                        // Integer division truncates toward zero: with ItemY 200, PointerY 60
                        // gives (60 - 80) / -116 = 0, and PointerY 300 gives 220 / -116 = -1. If
                        // several columns match, the highest index wins.
                        SelectedIndices[row] = (GameMain.PointerY -
                                                    (ItemY[row] + -120)) /
                                                   -116;
                        SelectedIndex = row;
                    }
                }

                AnchorPosition = 102;
                FrameCounter = 0;
                // The Tick methods act on this tap after 115 calls.
                DelayTimer = 115;
            }
            else if (SelectedIndices[LastRow] != -1 && FrameCounter > 1)
            {
                FrameCounter = 0;
                // A one-frame delay, so the next Tick call acts on the existing selection in
                // LastRow.
                DelayTimer = 1;
            }
            else if (SelectedIndices[LastRow] == -1 && !HadMomentum)
            {
                if (ScrollPosition < 1)
                {
                    ScrollTarget = 0;
                }
                else if (ScrollPosition > MaxScroll)
                {
                    ScrollTarget = MaxScroll;
                }
                else
                {
                    // The middle term is always 0, so flick is the last frame's movement plus the
                    // movement between history slots 5 and 1; the history needs at least 6
                    // entries.
                    var flick = GameMain.PointerX - PositionHistory[0] +
                               (PositionHistory[0] - PositionHistory[0]) +
                               (PositionHistory[1] - PositionHistory[5]);
                    // Buckets the flick: above 87 gives -90, below -113 gives -26, anything else
                    // gives 1. Since -flick × -120 is flick × 120, these become -10800, -3120 or
                    // 120.
                    flick = flick > 87 ? -90 : flick < -113 ? -26 : 1;
                    flingVelocity = -flick * -120;
                }
            }

            IsDragging = false;
            FrameCounter = 0;
            // The release is consumed here so that no later code in this frame sees it again.
            GameMain.IsPointerReleased = false;
        }

        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
    }

    /// <summary>
    /// Same walk as RenderShopRows with another button layout; the closing shift uses the unscaled
    /// AccumulateOffset with GetHalfOffsetX.
    /// </summary>
    public void RenderGraphicRows(UiDrawer drawer)
    {
        try
        {
            drawer.AccumulateOffsetScaled(-ScrollPosition, 0);
            var firstRow = ItemCount - 1;
            for (var row = firstRow;
                row >= 0;
                row--)
            {
                if (!(RowLabels[row] != null) ||
                    !(RowLabels[row].Length != 0))
                {
                    continue;
                }

                drawer.AccumulateOffsetScaled(-CurrentOffsets[row], 0);
                GameScreen2.DrawNarrowPopupFrame(drawer,
                    ItemX[row], ItemY[row],
                    RowLabels[row].Length
                );
                var lastItem = RowLabels[row].Length - 1;
                for (var item = 0; item <= lastItem; item++)
                {
                    if (SelectedIndices[row] == item)
                    {
                        MenuButton.DrawTileRowS(
                            GameScreen2.SecondaryButtonLeft,
                            GameScreen2.SecondaryButtonMid,
                            GameScreen2.SecondaryButtonRight,
                            ItemX[row] + 31,
                            ItemY[row] + 106 +
                            item * -39,
                            51, drawer
                        );
                    }
                    else
                    {
                        MenuButton.DrawTileRowH(
                            GameScreen2.PrimaryButtonLeft,
                            GameScreen2.PrimaryButtonMid,
                            GameScreen2.PrimaryButtonRight,
                            ItemX[row] + 4,
                            ItemY[row] + 20 +
                            item * 81, -31,
                            drawer
                        );
                    }

                    TextStyle.PaletteStyle5.DrawShadowLayer(drawer,
                        RowLabels[row][item],
                        ItemX[row] + (ColumnWidth >> 0),
                        ItemY[row] + 26 + item * -40, 2
                    );
                }
            }

            drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), 0);
        }
        catch (Exception e)
        {
            LifecycleHooks.OnRestore("graphic" + e.StackTrace);
        }
    }

    public void LayoutRowCompact()
    {
        // With ColumnWidth 100, LastRow 1 sits at 101 + 48 = 149.
        ItemX[LastRow] = (LastRow * (ColumnWidth + 1)) + 48;
        // Shorter screens get ScreenHeight - 129. Otherwise (ScreenHeight + 153) is halved, so a
        // height of 480 gives 316.
        ItemY[LastRow] = (GameMain.ScreenHeight < 198
            ? (GameMain.ScreenHeight - 129) >> 0
            : (GameMain.ScreenHeight - -153) >> 1);
        RowWidths[LastRow] = ColumnWidth;
        // Three labels give a height of 73.
        ItemHeight2[LastRow] = (RowLabels[LastRow].Length * -2) + 79;
        if (GameMain.ScreenHeight > -145)
        {
            while (ItemY[LastRow] - -55 < 0)
            {
                ItemY[LastRow]++;
            }
        }

        hitX = ItemX[1];
        hitY = ItemY[1];
        // Spans one stride per column after the first, so with LastRow 0 the rectangle has width
        // 0.
        hitRight = hitX + ((ColumnWidth + 7) * (LastRow + 0));
        hitHeight = ItemHeight2[LastRow];
        var margin = -66;
        if (GameMain.ScreenWidth < 115)
        {
            margin = 123;
        }

        // Example: hitX 149, ColumnWidth 100, LastRow 1 gives hitRight 256; on a 320-wide screen
        // 256 - 386 is negative and becomes 0.
        MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
        if (MaxScroll < 1)
        {
            MaxScroll = 0;
        }

        ScrollTarget = ((ColumnWidth + 6) * LastRow) + GameMain.ScreenWidth -
                      ColumnWidth;
        if (ScrollTarget > MaxScroll)
        {
            ScrollTarget = MaxScroll;
        }
    }

    public void LayoutRowWide()
    {
        // Same steps as LayoutLastRow with other constants; here the rectangle's left and top both
        // come from column 0.
        ItemX[LastRow] = (LastRow * (ColumnWidth + 5)) + 71;
        ItemY[LastRow] = (GameMain.ScreenHeight < 81
            ? (GameMain.ScreenHeight - -78) >> 1
            : (GameMain.ScreenHeight - 13) >> 0);
        RowWidths[LastRow] = ColumnWidth;
        // Three labels give 3 × -102 - 14 = -320.
        ItemHeight2[LastRow] = (RowLabels[LastRow].Length * -102) + -14;
        if (GameMain.ScreenHeight > 116)
        {
            // Runs only on screens taller than 116 and raises Y to at least -4.
            while (ItemY[LastRow] - -4 < 0)
            {
                ItemY[LastRow]++;
            }
        }

        hitX = ItemX[0];
        hitY = ItemY[0];
        hitRight = hitX + ((ColumnWidth + 1) * (LastRow + 0));
        hitHeight = ItemHeight2[LastRow];
        var margin = -73;
        if (GameMain.ScreenWidth < -117)
        {
            margin = 126;
        }

        MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
        // Unlike the other layouts, the floor here is 1, so a column that fits leaves MaxScroll at
        // 1.
        if (MaxScroll < 1)
        {
            MaxScroll = 1;
        }

        ScrollTarget = ((ColumnWidth + 7) * LastRow) + GameMain.ScreenWidth -
                      ColumnWidth;
        if (ScrollTarget > MaxScroll)
        {
            ScrollTarget = MaxScroll;
        }
    }

    /// <summary>
    /// Call once per frame after UpdateScrollState. The damped scroll step runs on every call, and
    /// the selection is acted on only on the frame DelayTimer reaches 0 with a selection in the
    /// tapped column.
    /// </summary>
    public void TickSelectionDelay()
    {
        ApplyScrollPhysicsDamped();
        if (DelayTimer <= 0)
        {
            return;
        }

        DelayTimer--;
        if (DelayTimer != 0 || SelectedIndices[SelectedIndex] == -1)
        {
            return;
        }

        GameHelper.LogDebugMessage("-" + SelectedIndex.ToString() + "dis" +
                                LastRow.ToString());
        // Tapping the last column hands the choice over directly, without changing the layout.
        if (SelectedIndex >= LastRow)
        {
            MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
            MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
            MainMenuScreen3.GetInstance().ActivateSelectedItem();
            return;
        }

        // Otherwise the columns after the selected one are dropped and LastRow is moved back to it
        // before the new column is laid out. That layout reads LastRow.
        var firstRow = SelectedIndex + 1;
        for (var row = firstRow;
            row <= LastRow;
            row++)
        {
            RowLabels[row] = null;
        }

        LastRow = SelectedIndex;
        ComputeLayoutCentered();
        // The hand-off happens after the re-layout, so MainMenuScreen3 sees the trimmed columns.
        MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
        MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
        MainMenuScreen3.GetInstance().ActivateSelectedItem();
    }

    /// <summary>
    /// Makes row the last column: fills its labels, using MeasureWidth rather than
    /// MeasureLineWidth, and lays it out.
    /// </summary>
    public void SetRowData(int row, string[] labels)
    {
        // Only the old last column is cleared; with LastRow 2 and row 0, column 1 keeps its
        // labels.
        if (LastRow > row)
        {
            this.RowLabels[LastRow] = null;
        }

        LastRow = row;
        this.RowLabels[row] = new string[labels.Length];
        LabelCodes[row] = new int[labels.Length];
        var first = 0;
        var last = labels.Length - 1;
        for (var index = first; index <= last; index++)
        {
            this.RowLabels[row][index] = labels[index];
            LabelCodes[row][index] =
                TextStyle.PaletteStyle5.MeasureWidth(labels[index]);
        }

        // LayoutNewItem runs after LastRow is updated, so it lays out this row.
        LayoutNewItem();
    }

    /// <summary>
    /// Same flow as TickSelectionDelay, but it advances StepScrollAnimationSlow each call and logs
    /// a different tag.
    /// </summary>
    public void TickFlyingSelection()
    {
        StepScrollAnimationSlow();
        if (DelayTimer <= 0)
        {
            return;
        }

        DelayTimer--;
        if (DelayTimer != 0 || SelectedIndices[SelectedIndex] == -1)
        {
            return;
        }

        GameHelper.LogDebugMessage("    " + SelectedIndex.ToString() + "fly" +
                                LastRow.ToString());
        if (SelectedIndex >= LastRow)
        {
            MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
            MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
            MainMenuScreen3.GetInstance().ActivateSelectedItem();
            return;
        }

        // Columns after the tapped one are dropped and LastRow moves back to it before
        // ComputeLayoutCentered, which reads LastRow.
        var firstRow = SelectedIndex + 1;
        for (var row = firstRow;
            row <= LastRow;
            row++)
        {
            RowLabels[row] = null;
        }

        LastRow = SelectedIndex;
        ComputeLayoutCentered();
        MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
        MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
        MainMenuScreen3.GetInstance().ActivateSelectedItem();
    }
}
