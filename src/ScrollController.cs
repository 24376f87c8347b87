/// <summary>
/// Turns pointer input into drag scrolling, fling momentum and item selection for a list or grid,
/// with one shared instance returned by several identical lazy accessors. ConfigureItemLogged must
/// run first so that ItemSize and the extents are set, because the touch code divides by ItemSize
/// and clamps to the extents. ResolveTouch moves targets and positions from the pointer and reports
/// the selected index, and ApplyMomentumSlow plays out fling momentum and springs each position
/// toward its target. When IsHorizontal is true, the pointer's Y coordinate drives the Horizontal
/// fields; otherwise its X coordinate drives the Vertical fields.
/// </summary>
public class ScrollController {
    /// <summary>
    /// Targets are where scrolling settles and are kept within 0 to the matching extent; positions
    /// are the offsets actually shown and may pass those bounds while dragging.
    /// </summary>
    public int VerticalTarget;
    public int HorizontalTarget;
    public int VerticalPosition;
    public int HorizontalPosition;
    /// <summary>
    /// Spring force is four times the last target-position gap; velocity keeps only its low four
    /// bits between calls, so it carries a 0 to 15 remainder in sixteenths.
    /// </summary>
    public int VerticalSpringForce;
    public int HorizontalSpringForce;
    public int VerticalVelocity;
    public int HorizontalVelocity;
    public int ItemX;
    public int ItemY;
    public int ItemWidth;
    public int ItemHeight;
    /// <summary>
    /// Largest scroll offset, meaning content length minus viewport size, clamped to at least zero
    /// by ConfigureItemLogged.
    /// </summary>
    public int VerticalExtent;
    public int HorizontalExtent;
    /// <summary>
    /// Public and lazily created by every Get...Instance accessor, so all of them return whatever
    /// object is stored here.
    /// </summary>
    public static ScrollController Instance;
    /// <summary>
    /// Counts ResolveTouch calls during a drag; a count above 5 means the pointer has been held. It
    /// is reset on release.
    /// </summary>
    private int holdCounter;
    /// <summary>
    /// Pointer coordinate at press time. The value -1000 marks the press as used, so later equality
    /// checks and the 20-unit tap check fail unless the coordinate is near -1000.
    /// </summary>
    private int pressStart;
    public bool IsDragging;
    public bool WasMoving;
    /// <summary>
    /// Momentum in hundredths of a unit per ApplyMomentumSlow call. A fling sets it to +1000 or
    /// -1000.
    /// </summary>
    private int flingVelocity;
    public int SelectedIndex;
    public int ItemSize;
    public int ItemCount;
    /// <summary>
    /// Last three sampled pointer coordinates along the scroll axis, with the newest at index 0.
    /// </summary>
    private int[] pointerHistory = new int[3];
    public int Columns;
    public bool IsHorizontal = true;
    /// <summary>
    /// Cleared whenever the pointer is down and set by some releases; only the horizontal touch
    /// path writes it.
    /// </summary>
    public bool IsOverscrolling;
    public void ConfigureItemLogged(int itemCount, int itemSize, int itemX, int itemY, int itemWidth, int itemHeight, bool isHorizontal, int columns) {
        this.ItemX = itemX;
        this.ItemY = itemY;
        this.ItemSize = itemSize;
        ItemCount = itemCount;
        this.ItemWidth = itemWidth;
        this.ItemHeight = itemHeight;
        this.IsHorizontal = isHorizontal;
        this.Columns = columns;
        GameHelper.LogDebugMessage("nItem= " + itemCount.ToString() + " ITEMSIZE= " + itemSize.ToString() + "x=" + itemX.ToString() + " y=" + itemY.ToString() + " widtg= " + itemWidth.ToString() + " height= " + itemHeight.ToString());
        // Rows are itemCount divided by columns, rounded up. For example, 7 items in 3 columns
        // give 3 rows; with itemSize 50 and itemHeight 100 the extent is 3*50-100 = 50. Columns
        // must be nonzero or the division throws.
        if (isHorizontal) {
            int rows = itemCount / columns;
            if (itemCount % columns != 0) {
                rows++;
            }
            HorizontalExtent = rows * itemSize - itemHeight;
        } else {
            // Here the content length is columns times itemSize, so columns stands in for the item
            // count along X.
            VerticalExtent = columns * itemSize - itemWidth;
        }
        // Each branch sets only one extent, so the other keeps its earlier value unless
        // ResetPositions cleared it.
        if (HorizontalExtent < 0) {
            HorizontalExtent = 0;
        }
        if (VerticalExtent < 0) {
            VerticalExtent = 0;
        }
    }
    /// <summary>
    /// Clears scroll state and viewport size but leaves item position, ItemSize, Columns,
    /// flingVelocity, SelectedIndex and drag flags unchanged.
    /// </summary>
    public void ResetPositions() {
        VerticalTarget = 0;
        HorizontalTarget = 0;
        VerticalPosition = 0;
        HorizontalPosition = 0;
        VerticalSpringForce = 0;
        HorizontalSpringForce = 0;
        VerticalVelocity = 0;
        HorizontalVelocity = 0;
        VerticalExtent = 0;
        HorizontalExtent = 0;
        ItemWidth = 0;
        ItemHeight = 0;
    }
    /// <summary>
    /// Is skipped for both axes while dragging, so the pointer alone moves positions during a drag.
    /// </summary>
    public void ApplyMomentumSlow() {
        if (flingVelocity != 0 && !IsDragging) {
            if (IsHorizontal) {
                // Starting from 1000, successive calls move the target by 10, 9, 8, 7, 6, 5, 5 and
                // 4, following the decay below.
                HorizontalTarget += flingVelocity / 100;
                if (HorizontalTarget < 0) {
                    HorizontalTarget = 0;
                } else if (HorizontalTarget > HorizontalExtent) {
                    HorizontalTarget = HorizontalExtent;
                } else {
                    // Position snaps to the target only while the target is in range; at a clamped
                    // edge, the spring below closes the remaining gap.
                    HorizontalPosition = HorizontalTarget;
                }
            } else {
                VerticalTarget += flingVelocity / 100;
                if (VerticalTarget < 0) {
                    VerticalTarget = 0;
                } else if (VerticalTarget > VerticalExtent) {
                    VerticalTarget = VerticalExtent;
                } else {
                    VerticalPosition = VerticalTarget;
                }
            }
            // Integer decay of 10 percent per call: 1000, 900, 810, 729, 656 and so on, until the
            // magnitude drops below 100 at 94 and the fling stops.
            flingVelocity = flingVelocity * 9 / 10;
            if (flingVelocity < 100 && flingVelocity > -100) {
                flingVelocity = 0;
            }
        }
        if (VerticalPosition != VerticalTarget && !IsDragging) {
            // Because subtraction binds tighter than the shift, the force is the gap times 4. With
            // a gap of 100 and velocity 0, velocity becomes 400, position moves 400>>4 = 25, and
            // 400&15 leaves 0. Each call closes about a quarter of the gap, and a small positive
            // gap collects remainder over several calls before it moves.
            VerticalSpringForce = VerticalTarget - VerticalPosition << 2;
            VerticalVelocity += VerticalSpringForce;
            VerticalPosition += VerticalVelocity >> 4;
            VerticalVelocity &= 15;
        }
        if (HorizontalPosition != HorizontalTarget && !IsDragging) {
            HorizontalSpringForce = HorizontalTarget - HorizontalPosition << 2;
            HorizontalVelocity += HorizontalSpringForce;
            HorizontalPosition += HorizontalVelocity >> 4;
            HorizontalVelocity &= 15;
        }
    }
    /// <summary>
    /// Same lazy shared-instance pattern as the other Get...Instance methods.
    /// </summary>
    public static ScrollController GetInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    public static ScrollController GetSharedInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    /// <summary>
    /// keepSelection only affects horizontal mode; the vertical path always clears the selection on
    /// press and on movement.
    /// </summary>
    public ColorBlendState ResolveTouch(bool keepSelection) {
        if (IsHorizontal) {
            return ResolveHorizontalTouch(keepSelection);
        }
        return ResolveVerticalTouch();
    }
    public static ScrollController GetDefaultInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    public static ScrollController GetPrimaryInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    /// <summary>
    /// Handles a press that starts inside the item area, movement while dragging, and release, all
    /// in one call. The release check runs after the down check, so a single call can handle both.
    /// </summary>
    private ColorBlendState ResolveHorizontalTouch(bool keepSelection) {
        int left = ItemX;
        int top = ItemY;
        int width = ItemWidth;
        int height = ItemHeight;
        bool selected;
        if (GameMain.IsPointerDown) {
            IsOverscrolling = false;
            // A new drag starts only inside the item area. Filling the history with the press
            // coordinate makes the first movement delta and the fling sum start from zero.
            if (!IsDragging && GameMain.IsTouchInsideArea(left, top, width, height)) {
                for (int x = 0; x < pointerHistory.Length; x++) {
                    pointerHistory[x] = GameMain.PointerY;
                }
                pressStart = GameMain.PointerY;
                IsDragging = true;
                if (!keepSelection) {
                    SelectedIndex = -1;
                }
                // A press that stops a running fling is recorded as WasMoving, which blocks tap,
                // long-press and new-fling handling for this drag.
                WasMoving = flingVelocity != 0;
                flingVelocity = 0;
            } else if (IsDragging) {
                holdCounter++;
                int delta;
                // A long press is more than 5 calls at exactly the press coordinate; setting
                // pressStart to -1000 makes it select only once.
                if (holdCounter > 5 && pressStart == GameMain.PointerY && !WasMoving) {
                    pressStart = -1000;
                    if (Columns > 1) {
                        // Content offset plus pointer offset, divided by ItemSize, gives row and
                        // column. With top 100, target 120, PointerY 180 and ItemSize 50, the row
                        // is 200/50 = 4; with column 1 and Columns 3, the index is 13.
                        int row = (HorizontalTarget + GameMain.PointerY - top) / ItemSize;
                        int column = (VerticalTarget + GameMain.PointerX - left) / ItemSize;
                        SelectedIndex = row * Columns + column;
                    } else {
                        SelectedIndex = (HorizontalTarget + GameMain.PointerY - top) / ItemSize;
                    }
                }
                // Movement since the previous call, taken before the history is shifted.
                delta = GameMain.PointerY - pointerHistory[0];
                // Without keepSelection any movement cancels the selection; with it, the selection
                // follows the item under the pointer on every call.
                if (!keepSelection) {
                    if (delta != 0 && SelectedIndex != -1) {
                        SelectedIndex = -1;
                    }
                } else if (Columns > 1) {
                    SelectedIndex = (HorizontalTarget + GameMain.PointerY - top) / ItemSize * Columns + (VerticalTarget + GameMain.PointerX - left) / ItemSize;
                } else {
                    SelectedIndex = (HorizontalTarget + GameMain.PointerY - top) / ItemSize;
                }
                for (int i = pointerHistory.Length - 1; i > 0; i--) {
                    pointerHistory[i] = pointerHistory[i - 1];
                }
                pointerHistory[0] = GameMain.PointerY;
                HorizontalTarget -= delta;
                if (HorizontalTarget < 0) {
                    HorizontalTarget = 0;
                }
                if (HorizontalTarget > HorizontalExtent) {
                    HorizontalTarget = HorizontalExtent;
                }
                // Outside the bounds, movement is halved to give drag resistance. Integer division
                // turns a 1-unit move into 0.
                if (HorizontalPosition < 0 || HorizontalPosition > HorizontalExtent) {
                    delta /= 2;
                }
                HorizontalPosition -= delta;
            }
        }
        selected = false;
        // Clears IsPointerReleased so the release event is consumed here.
        if (GameMain.IsPointerReleased && IsDragging) {
            int releaseDelta = GameMain.PointerY - pointerHistory[0];
            GameMain.IsPointerReleased = false;
            // A tap needs less than 20 units of movement both since the last sample and since the
            // press. The target is set to the current position, clamped, and the item is picked
            // from that target.
            if (GameHelper.AbsoluteValueD(releaseDelta) < 20 && GameHelper.AbsoluteValueD(GameMain.PointerY - pressStart) < 20 && !WasMoving) {
                flingVelocity = 0;
                HorizontalTarget = HorizontalPosition;
                if (HorizontalTarget < 0) {
                    HorizontalTarget = 0;
                } else if (HorizontalTarget > HorizontalExtent) {
                    HorizontalTarget = HorizontalExtent;
                }
                pressStart = -1000;
                if (Columns > 1) {
                    int row = (HorizontalTarget + GameMain.PointerY - top) / ItemSize;
                    int column = (VerticalTarget + GameMain.PointerX - left) / ItemSize;
                    SelectedIndex = row * Columns + column;
                } else {
                    SelectedIndex = (HorizontalTarget + GameMain.PointerY - top) / ItemSize;
                }
                holdCounter = 0;
                selected = true;
            } else if (SelectedIndex != -1 && holdCounter > 5) {
                holdCounter = 0;
                selected = true;
                IsOverscrolling = true;
            } else if (SelectedIndex == -1 && !WasMoving || keepSelection && SelectedIndex != -1 && !WasMoving) {
                IsOverscrolling = true;
                if (HorizontalPosition < 0) {
                    HorizontalTarget = 0;
                } else if (HorizontalPosition > HorizontalExtent) {
                    HorizontalTarget = HorizontalExtent;
                } else {
                    // The three differences telescope to PointerY minus the oldest sample. With
                    // history {170,185,200} and PointerY 160, the sum is -40, which becomes -10,
                    // and flingVelocity becomes +1000. Any sum from -10 to 10 gives no fling.
                    int fling = GameMain.PointerY - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
                    fling = fling > 10 ? 10 : fling < -10 ? -10 : 0;
                    flingVelocity = -fling * 100;
                }
            }
            IsDragging = false;
            holdCounter = 0;
            GameMain.IsPointerReleased = false;
        }
        // Premultiplied is true only when a selection was committed in this call, and Inverted
        // mirrors IsDragging, which is false after a release.
        return new ColorBlendState(){SourceIndex = SelectedIndex, Premultiplied = selected, Inverted = IsDragging};
    }
    /// <summary>
    /// Same as ResolveTouch(false).
    /// </summary>
    public ColorBlendState ResolveTouch() {
        if (IsHorizontal) {
            return ResolveHorizontalTouch(false);
        }
        return ResolveVerticalTouch();
    }
    public static ScrollController GetMainInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    public static ScrollController GetActiveInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    /// <summary>
    /// Sets the target so the item at this content offset sits centred in the viewport, then clamps
    /// it. For example, ItemHeight 300, ItemSize 50 and position 500 give 500-125 = 375. Only the
    /// target changes, and ApplyMomentumSlow springs the position toward it.
    /// </summary>
    public void DragClampedB(int position) {
        if (IsHorizontal) {
            position -= (ItemHeight - ItemSize) / 2;
            HorizontalTarget = position;
            if (HorizontalTarget < 0) {
                HorizontalTarget = 0;
            }
            if (HorizontalTarget > HorizontalExtent) {
                HorizontalTarget = HorizontalExtent;
                return;
            }
        } else {
            position -= (ItemWidth - ItemSize) / 2;
            VerticalTarget = position;
            if (VerticalTarget < 0) {
                VerticalTarget = 0;
            }
            if (VerticalTarget > VerticalExtent) {
                VerticalTarget = VerticalExtent;
            }
        }
    }
    public static ScrollController GetCurrentInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    public static ScrollController GetGlobalInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    public static ScrollController GetRootInstance() {
        if (Instance == null) {
            Instance = new ScrollController();
        }
        return Instance;
    }
    /// <summary>
    /// Works like the horizontal path but uses PointerX and the Vertical fields, single-column
    /// indexing, no keepSelection handling and no IsOverscrolling updates.
    /// </summary>
    private ColorBlendState ResolveVerticalTouch() {
        int left = ItemX;
        int top = ItemY;
        int width = ItemWidth;
        int height = ItemHeight;
        bool selected;
        if (GameMain.IsPointerDown) {
            if (!IsDragging && GameMain.IsTouchInsideArea(left, top, width, height)) {
                for (int x = 0; x < pointerHistory.Length; x++) {
                    pointerHistory[x] = GameMain.PointerX;
                }
                pressStart = GameMain.PointerX;
                IsDragging = true;
                SelectedIndex = -1;
                WasMoving = flingVelocity != 0;
                flingVelocity = 0;
            } else if (IsDragging) {
                holdCounter++;
                if (holdCounter > 5 && pressStart == GameMain.PointerX && !WasMoving) {
                    pressStart = -1000;
                    SelectedIndex = (VerticalTarget + GameMain.PointerX - left) / ItemSize;
                }
                int delta = GameMain.PointerX - pointerHistory[0];
                if (delta != 0 && SelectedIndex != -1) {
                    SelectedIndex = -1;
                }
                for (int i = pointerHistory.Length - 1; i > 0; i--) {
                    pointerHistory[i] = pointerHistory[i - 1];
                }
                pointerHistory[0] = GameMain.PointerX;
                VerticalTarget -= delta;
                if (VerticalTarget < 0) {
                    VerticalTarget = 0;
                }
                if (VerticalTarget > VerticalExtent) {
                    VerticalTarget = VerticalExtent;
                }
                if (VerticalPosition < 0 || VerticalPosition > VerticalExtent) {
                    delta /= 2;
                }
                VerticalPosition -= delta;
            }
        }
        selected = false;
        if (GameMain.IsPointerReleased && IsDragging) {
            int releaseDelta = GameMain.PointerX - pointerHistory[0];
            GameMain.IsPointerReleased = false;
            if (GameHelper.AbsoluteValueD(releaseDelta) < 20 && GameHelper.AbsoluteValueD(GameMain.PointerX - pressStart) < 20 && !WasMoving) {
                flingVelocity = 0;
                VerticalTarget = VerticalPosition;
                if (VerticalTarget < 0) {
                    VerticalTarget = 0;
                } else if (VerticalTarget > VerticalExtent) {
                    VerticalTarget = VerticalExtent;
                }
                pressStart = -1000;
                SelectedIndex = (VerticalTarget + GameMain.PointerX - left) / ItemSize;
                holdCounter = 0;
                selected = true;
            } else if (SelectedIndex != -1 && holdCounter > 5) {
                holdCounter = 0;
                selected = true;
            } else if (SelectedIndex == -1 && !WasMoving) {
                if (VerticalPosition < 0) {
                    VerticalTarget = 0;
                } else if (VerticalPosition > VerticalExtent) {
                    VerticalTarget = VerticalExtent;
                } else {
                    int fling = GameMain.PointerX - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
                    fling = fling > 10 ? 10 : fling < -10 ? -10 : 0;
                    flingVelocity = -fling * 100;
                }
            }
            IsDragging = false;
            holdCounter = 0;
            GameMain.IsPointerReleased = false;
        }
        return new ColorBlendState(){SourceIndex = SelectedIndex, Premultiplied = selected, Inverted = IsDragging};
    }
}
