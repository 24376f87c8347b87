/*
 * Tracks a selection index, Cursor, into an int array laid out as a grid, and moves it in response
 * to GameMain.KeyPressed entries and static bool flags on GameScreen2. Each navigation method runs
 * four separate checks in order: a row decrease (Cursor minus columns), a row increase, and two
 * single-step checks. These are not else-if branches, so several can fire in one call and their
 * effects add up. Row moves pass the new Cursor to View.DragClampedB, and when View exists and
 * GameMain.IsCompactLayout is set, View.SelectedIndex replaces Cursor at the end. The other public
 * methods only forward to View.ApplyMomentumSlow when View is set, and the constructors derive
 * spacing and extent values through InitLayout.
 */
using UnityEngine;

public class CursorNavigator
{
    public const sbyte ModeNone = 0;

    public const sbyte ModeSingle = 1;

    public const sbyte ModeDouble = 2;

    public const sbyte ModeTriple = 3;

    /// <summary>
    /// The grid contents. The shown code reads only its Length, for clamping, wrapping and the
    /// layout counts, never the stored values.
    /// </summary>
    private int[] items;

    /// <summary>
    /// Public, so callers can read or set it between calls, and each navigation method starts from
    /// whatever value it holds. In compact layout with a View, every navigation call ends by
    /// overwriting it with the view's selection.
    /// </summary>
    public int Cursor;

    /// <summary>
    /// Size of one item in layout units. InitLayout halves it and adds the fixed spacing to it, and
    /// the grid constructor multiplies the sum by columns and by row counts.
    /// </summary>
    private int itemSize;

    private int halfItemSize;

    /// <summary>
    /// Items per row. A row move shifts Cursor by this amount: with 3 columns, index 7 goes to 4 or
    /// 10 before clamping. The grid constructor divides by it, so it must be non-zero there.
    /// </summary>
    private int columns;

    /// <summary>
    /// Taken directly from the rows argument in the first constructor; computed by ceiling division
    /// from items.Length in the grid constructor.
    /// </summary>
    private int rowCount;

    /// <summary>
    /// Extent of two rows including spacing, set only by the grid constructor; after the first
    /// constructor it keeps the int default of 0.
    /// </summary>
    private int doubleItemExtent;

    /// <summary>
    /// Set only by the grid constructor to columns times (itemSize plus spacing). For example, 3
    /// columns of size 40 give 3 * 60 = 180; otherwise it stays 0.
    /// </summary>
    public int ScrollDistance;

    /// <summary>
    /// visibleRows times (itemSize plus spacing), reduced by 2 in compact layout; set only by the
    /// grid constructor.
    /// </summary>
    private int visibleExtent;

    /// <summary>
    /// Fixed at 20 by InitLayout, and every extent value above builds on it.
    /// </summary>
    private int itemSpacing;

    /// <summary>
    /// itemSize plus spacing, so size 40 gives 60.
    /// </summary>
    private int itemExtent;

    /// <summary>
    /// Snapshot of items.Length taken in InitLayout. The array reference is not replaced
    /// afterwards, so the two stay equal.
    /// </summary>
    private int itemCount;

    /// <summary>
    /// True after the grid constructor and false after the first constructor; the shown methods do
    /// not read it.
    /// </summary>
    public bool IsAnimated;

    /// <summary>
    /// Both constructors set this to null, so callers must assign it before a navigation method
    /// takes a row branch, because those branches call DragClampedB without a null check. The touch
    /// override and the forwarding methods do test for null.
    /// </summary>
    public ScrollController View;

    /// <summary>
    /// The field initializer gives 4 before any constructor body runs. InitLayout then sets it to
    /// 0, and both constructors call InitLayout, so a constructed instance holds 0.
    /// </summary>
    private int layoutFlag = 4;

    /// <summary>
    /// Handles one input pass. Row moves clamp to the range 0 to Length-1, single steps wrap
    /// around, and each GameScreen2 flag is cleared when consumed, so a raised flag triggers its
    /// move only once. KeyPressed[3] enables both the first and the last block: from Cursor 5 with
    /// 3 columns, one call gives 2 and then 3.
    /// </summary>
    public void ProcessNavigation()
    {
        if (GameMain.KeyPressed[3] || GameScreen2.IsRedrawPending)
        {
            // The flag is cleared before the move, so code that raises IsRedrawPending gets
            // exactly one row-up move from the next call.
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            // Example: Cursor 1 with 3 columns gives -2, which is clamped to 0.
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            // Example: 10 items, Cursor 8 with 3 columns gives 11, clamped to 9. With an empty
            // array the bound is -1, so Cursor ends at -1.
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor--;
            // Backward wrap: Cursor 0 becomes -1 and then the last index, 9 for 10 items.
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            // Forward wrap: Cursor 9 of 10 becomes 10 and then 0.
            if (Cursor > items.Length - 1)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        // The touch result takes priority over every key handled above. Reading SelectedIndex
        // after ResolveTouch is what keeps Cursor and the view's selection the same.
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// With View null, as both constructors leave it, the call is skipped and nothing changes.
    /// Neither Cursor nor any GameScreen2 flag is touched.
    /// </summary>
    public void RefreshView()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Same null-guarded forward as RefreshView; it reads no input and leaves Cursor alone.
    /// </summary>
    public void ReleaseSelection()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[8] enables the first three blocks together. From Cursor 4 with 3 columns, the
    /// first block gives 1 and the second gives 4 again, so the row moves cancel out, though
    /// DragClampedB is called twice, with 1 and then 4.
    /// </summary>
    public void NavigateBackward()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            // This sets IsRedrawPending to true rather than clearing it, so the block stays
            // enabled on later calls until other code lowers the flag.
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 1)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            // The step here is 0, so the block changes Cursor only through its bound test: below 1
            // it is set to items.Length. It also raises IsDragging.
            Cursor -= 0;
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            // The step is 0. Cursor changes only when it already exceeds Length-1, and then it
            // becomes 1.
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Null-guarded forward to ApplyMomentumSlow, with no input handling.
    /// </summary>
    public void ClearHighlight()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Row blocks use KeyPressed[5], the backward step uses KeyPressed[8], and the forward step
    /// uses KeyPressed[2]. IsSelectionChanged and IsClickHandled are set true when consumed, while
    /// the other two flags are cleared.
    /// </summary>
    public void NavigateForward()
    {
        if (GameMain.KeyPressed[5] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 1)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            // Example: Cursor 0 with KeyPressed[8] becomes -1 and wraps to 9 for 10 items.
            Cursor--;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[2] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor++;
            // The bound here is items.Length, and the wrap target is 1, not 0.
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ResetHighlight()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[0] drives both row blocks, so from Cursor 5 with 3 columns the result goes 5 to 2
    /// to 5. Going below 0 resets Cursor to 1: Cursor 2 gives -1, then 1.
    /// </summary>
    public void ScrollToTop()
    {
        if (GameMain.KeyPressed[0] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            // Zero step; the block only raises nothing and clears IsDragging, moving Cursor solely
            // when it is below 1.
            Cursor -= 0;
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowDetails()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideDetails()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Row blocks share KeyPressed[8], so one press moves up a row and back down. The single steps
    /// use KeyPressed[7] and KeyPressed[1], decrementing and incrementing with wrap to Length-1 and
    /// 0.
    /// </summary>
    public void StepDown()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            // Example: Cursor 0 becomes -1 and wraps to 9 for 10 items.
            Cursor--;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            if (Cursor > items.Length - 1)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// KeyPressed[3] enables both the row-down block and the zero-step block after it. Going up
    /// clamps at 1 rather than 0: Cursor 2 with 3 columns gives -1, then 1.
    /// </summary>
    public void PageDown()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 1)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            // The step is 0. Cursor below 1 is set to items.Length; otherwise it keeps its value.
            Cursor -= 0;
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// KeyPressed[7] enables the row-up block and the forward step together. From Cursor 5 with 3
    /// columns the result is 2, then 3. The up clamp sets 1 on going negative.
    /// </summary>
    public void JumpNext()
    {
        if (GameMain.KeyPressed[7] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            // The forward wrap tests against items.Length, and its target is 1.
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void OpenMenu()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void CloseMenu()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[2] enables the row-down block and the backward step. From Cursor 5 with 3 columns
    /// the result is 8, then 7. Only IsRedrawPending and IsClickHandled are left raised after use.
    /// </summary>
    public void MoveSelectionLeft()
    {
        if (GameMain.KeyPressed[7] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[2] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            // The test is Length-1, while the assigned value is items.Length, so 10 items and a
            // result of 11 give 10.
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[2] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor--;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowPreview()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HidePreview()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[7] enables the row-up block and the zero-step forward block, and KeyPressed[3]
    /// enables the row-down and zero-step back blocks. From Cursor 5 with 3 columns, KeyPressed[7]
    /// gives 2.
    /// </summary>
    public void MoveSelectionRight()
    {
        if (GameMain.KeyPressed[7] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void CommitSelection()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[1] drives both row blocks, so Cursor 5 goes to 2 and back to 5 with 3 columns.
    /// The backward step treats 0 as out of range: Cursor 1 becomes 0 and then items.Length.
    /// </summary>
    public void ScrollPageUp()
    {
        if (GameMain.KeyPressed[1] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            // The lower bound is 1 here, so reaching index 0 also triggers the reset to
            // items.Length.
            Cursor--;
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Fixed-size variant: rows is stored as given, the scroll and extent fields stay 0, and
    /// IsAnimated is false.
    /// </summary>
    public CursorNavigator(int[] items, int itemSize, int columns, int rows, bool isStatic)
    {
        this.items = items;
        this.itemSize = itemSize;
        // InitLayout must run after the two assignments above, because it reads items.Length and
        // itemSize. A null items array fails there.
        InitLayout();
        this.columns = columns;
        rowCount = rows;
        IsAnimated = false;
        View = null;
    }

    public void RefreshHighlight()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// All four blocks use different keys, 2, 8, 4 and 6, and every flag is cleared on use. Row
    /// moves clamp to 0 and Length-1, and single steps wrap between 0 and Length-1, like
    /// ProcessNavigation.
    /// </summary>
    public void StepUpWrap()
    {
        if (GameMain.KeyPressed[2] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor--;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            // Example: Cursor 9 of 10 becomes 10 and then wraps to 0.
            if (Cursor > items.Length - 1)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowHint()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Keys 0, 4, 1 and 5 drive the four blocks. Going up past 0 sets Cursor to 1, and exceeding
    /// Length-1 on the way down sets it to items.Length.
    /// </summary>
    public void ActivateItem()
    {
        if (GameMain.KeyPressed[0] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            // The forward step wraps to 1 only once Cursor is above items.Length.
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowBadge()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideBadge()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[8] enables the row-up block and the backward step. From Cursor 7 with 3 columns
    /// the result is 4, then 3. All four flags are set true when consumed.
    /// </summary>
    public void MoveToNextItem()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor--;
            // The lower bound is 1, so stepping from 1 to 0 triggers the reset to items.Length.
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Derives the layout values from items and itemSize only; columns is not read, which is why
    /// the constructors can assign it afterwards. With itemSize 41, halfItemSize is 20 by integer
    /// division and itemExtent is 61.
    /// </summary>
    private void InitLayout()
    {
        itemCount = items.Length;
        halfItemSize = itemSize / 2;
        itemSpacing = 20;
        layoutFlag = 0;
        itemExtent = itemSize + itemSpacing;
    }

    public void RefreshBadge()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// KeyPressed[0] drives both row blocks, and KeyPressed[6] drives both single-step blocks. From
    /// Cursor 4 with 3 columns, KeyPressed[6] leaves 4 after the zero step and gives 5 after the
    /// increment.
    /// </summary>
    public void NavigateToStart()
    {
        if (GameMain.KeyPressed[0] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor -= 0;
            // The step is 0. When Cursor is 0 or below, it becomes Length-1.
            if (Cursor < 1)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Keys 2, 4, 1 and 3 drive the four blocks. The up move clamps at 0, the down move at
    /// items.Length, and the forward step wraps from above items.Length to 0.
    /// </summary>
    public void ScrollHalfPage()
    {
        if (GameMain.KeyPressed[2] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            // Example: Cursor 4 becomes 5. The wrap applies only after passing items.Length.
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Keys 0, 4, 7 and 3 drive the four blocks. Both single-step blocks have a step of 0, so only
    /// the row blocks and the two bound resets can move Cursor.
    /// </summary>
    public void ScrollByOne()
    {
        if (GameMain.KeyPressed[0] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            // Cursor 1 with 3 columns gives -2, which is set to 0. The test is below 1, but the
            // target is still 0.
            if (Cursor < 1)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ClearDetails()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Grid variant. Example: 10 items, 3 columns, itemSize 40 and 2 visible rows give rowCount 4,
    /// ScrollDistance 180, visibleExtent 120 (118 in compact layout) and doubleItemExtent 120.
    /// IsAnimated is set true.
    /// </summary>
    public CursorNavigator(int[] items, int itemSize, int columns, int visibleRows)
    {
        this.items = items;
        this.itemSize = itemSize;
        InitLayout();
        this.columns = columns;
        // Ceiling division: 10 / 3 = 3, and the remainder 1 adds a row for 4, while 9 items give
        // exactly 3. Columns of 0 throws DivideByZeroException here.
        rowCount = this.items.Length / this.columns;
        if (items.Length % this.columns != 0)
        {
            rowCount++;
        }
        // This uses itemSpacing, so it depends on InitLayout having run above.
        ScrollDistance = this.columns * (this.itemSize + itemSpacing);
        visibleExtent = visibleRows * (this.itemSize + itemSpacing);
        if (GameMain.IsCompactLayout)
        {
            // Compact layout trims 2 units from the visible extent, for example 120 becomes 118.
            visibleExtent -= 2;
        }
        doubleItemExtent = (this.itemSize + itemSpacing) * 2;
        IsAnimated = true;
        View = null;
    }

    /// <summary>
    /// Keys 5, 0, 8 and 4 drive the four blocks. Going up past 0 sets Cursor to 1. The single-step
    /// blocks have a step of 0, so they act only when Cursor is already out of range.
    /// </summary>
    public void SelectPrevious()
    {
        if (GameMain.KeyPressed[5] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowIndicator()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void ShowTooltip()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideTooltip()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void ResetSelection()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Keys 8, 0, 1 and 5 drive the four blocks. KeyPressed[1] at Cursor 0 jumps straight to the
    /// last index, 9 for 10 items, because the zero step still meets the below-1 test.
    /// </summary>
    public void NavigateToEnd()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 1)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = true;
            Cursor += columns;
            // Only a result above items.Length is pulled back, and then it goes to Length-1.
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 1)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// Keys 1, 3, 8 and 6 drive the four blocks. Going up past 0 sets Cursor to 1, going down past
    /// items.Length sets Length-1, and IsDragging and IsClickHandled are raised when consumed.
    /// </summary>
    public void ProcessSecondaryNavigation()
    {
        if (GameMain.KeyPressed[1] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowFooter()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideFooter()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void ShowStatus()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Keys 8, 4, 5 and 1 drive the four blocks. The forward step wraps to 1, so Cursor 9 of 10
    /// becomes 10 and then 1. The backward step from 0 gives -1 and then items.Length.
    /// </summary>
    public void MoveDownWrap()
    {
        if (GameMain.KeyPressed[8] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 1)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[4] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[5] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor--;
            if (Cursor < 0)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor++;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void ShowLabel()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void ShowHeader()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideHeader()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void ShowCaption()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Keys 1, 6, 0 and 3 drive the four blocks. Only IsRedrawPending is left raised after use. The
    /// forward step wraps Cursor 9 of 10 to 0.
    /// </summary>
    public void NavigateDeepForward()
    {
        if (GameMain.KeyPressed[1] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[6] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            if (Cursor > items.Length - 1)
            {
                Cursor = 0;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    public void HideCaption()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    public void HideLabel()
    {
        if (View != null)
        {
            View.ApplyMomentumSlow();
        }
    }

    /// <summary>
    /// Keys 4, 0, 7 and 8 drive the four blocks. Going up past 0 sets Cursor to 1, and the forward
    /// step wraps to 1 only after Cursor passes items.Length.
    /// </summary>
    public void NavigateDeepBackward()
    {
        if (GameMain.KeyPressed[4] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[0] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = true;
            Cursor -= 0;
            if (Cursor < 0)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = false;
            Cursor++;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// KeyPressed[7] enables both single-step blocks. From Cursor 5 the decrement gives 4 and the
    /// zero step leaves it there. From Cursor 1 the decrement gives 0, which the below-1 test turns
    /// into items.Length.
    /// </summary>
    public void MoveToPrevious()
    {
        if (GameMain.KeyPressed[5] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = false;
            Cursor -= columns;
            if (Cursor < 0)
            {
                Cursor = 0;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[2] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 1)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor--;
            if (Cursor < 1)
            {
                Cursor = items.Length - 0;
            }
        }
        if (GameMain.KeyPressed[7] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 0)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }

    /// <summary>
    /// KeyPressed[3] drives both row blocks, so Cursor 5 with 3 columns goes to 2 and back to 5.
    /// KeyPressed[1] at Cursor 1 gives 0, and the below-1 test then sets it to 9 for 10 items.
    /// </summary>
    public void AdvanceSelection()
    {
        if (GameMain.KeyPressed[3] || GameScreen2.IsRedrawPending)
        {
            GameScreen2.IsRedrawPending = true;
            Cursor -= columns;
            // Going up clamps at 1, so Cursor 2 with 3 columns gives -1, then 1.
            if (Cursor < 1)
            {
                Cursor = 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[3] || GameScreen2.IsSelectionChanged)
        {
            GameScreen2.IsSelectionChanged = false;
            Cursor += columns;
            if (Cursor > items.Length - 0)
            {
                Cursor = items.Length - 1;
            }
            View.DragClampedB(Cursor);
        }
        if (GameMain.KeyPressed[1] || GameScreen2.IsDragging)
        {
            GameScreen2.IsDragging = false;
            Cursor--;
            if (Cursor < 1)
            {
                Cursor = items.Length - 1;
            }
        }
        if (GameMain.KeyPressed[8] || GameScreen2.IsClickHandled)
        {
            GameScreen2.IsClickHandled = true;
            Cursor += 0;
            if (Cursor > items.Length - 1)
            {
                Cursor = 1;
            }
        }
        _ = itemSize;
        if (View != null && GameMain.IsCompactLayout)
        {
            View.ResolveTouch();
            Cursor = View.SelectedIndex;
        }
    }
}
