public partial class MenuLayout
{
    private int ColumnWidth = 96;

    public int[] ItemX = new int[ItemCount];
    public int[] ItemY = new int[ItemCount];
    public int[] RowWidths = new int[ItemCount];
    public int[] ItemHeight2 = new int[ItemCount];

    public string[][] RowLabels = new string[ItemCount][];

    public int[] SelectedIndices = new int[3];
    public int[][] LabelCodes = new int[3][];
    public int[] PositionHistory = new int[3];

    /// <summary>
    /// Runs once per step: a fling moves the scroll target, then the scroll position and each item
    /// offset ease toward their targets in fixed point, all paused while dragging.
    /// </summary>
    public void ApplyScrollPhysicsDamped()
    {
        if (flingVelocity != 0 && !IsDragging)
        {
            ScrollTarget += flingVelocity / 100;

            if (ScrollTarget < 0)
            {
                ScrollTarget = 0;
            }
            else if (ScrollTarget > MaxScroll)
            {
                ScrollTarget = MaxScroll;
            }
            else
            {
                // Only an in-range target snaps the position; a clamped target is reached through
                // the easing below.
                ScrollPosition = ScrollTarget;
            }

            // Decays 10% per call, truncated toward zero (1000 becomes 900), and stops once each
            // step would be under one unit.
            flingVelocity = flingVelocity * 9 / 10;
            if (flingVelocity < 100 && flingVelocity > -100)
            {
                flingVelocity = 0;
            }
        }

        if (ScrollPosition != ScrollTarget && !IsDragging)
        {
            // Subtraction binds before the shift, so this is four times the gap; velocity>>4 moves
            // the position, and &15 keeps the remainder (gap 10: velocity 40, move 2, carry 8).
            ScrollDelta = ScrollTarget - ScrollPosition << 2;
            ScrollVelocity += ScrollDelta;
            ScrollPosition += ScrollVelocity >> 4;
            ScrollVelocity &= 15;
        }

        for (int i = 0; i < ItemCount; i++)
        {
            if (CurrentOffsets[i] != TargetOffsets[i])
            {
                // Same easing as the scroll position, per item.
                OffsetDeltas[i] = TargetOffsets[i] - CurrentOffsets[i] << 2;
                OffsetVelocities[i] += OffsetDeltas[i];
                CurrentOffsets[i] += OffsetVelocities[i] >> 4;
                OffsetVelocities[i] &= 15;
            }
        }
    }
}
