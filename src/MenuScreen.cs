/// <summary>
/// Shows a horizontal row of menu items that slide up from below the screen, lets the user pick one
/// by keys, tap or long press, and runs the picked item's commit. Opening starts with OpenList or
/// one of the variants that call it. After that, each frame calls ProcessNavigationUp for input,
/// TickScrollHalf for animation and delayed selection, and DrawList for rendering. Horizontal
/// scrolling uses two values, a target and a displayed value that eases toward it, and supports
/// dragging with a fling. Slot positions, scroll state and sprites are static, so all instances
/// share them.
/// </summary>
public class MenuScreen
{
    /// <summary>
    /// Set true only when OpenList receives a non-empty list, and cleared by CloseWithPreview.
    /// While it is true, further open calls are ignored.
    /// </summary>
    public bool IsActive;
    public ObjectList Items;
    public int SelectedIndex;
    public int OriginX;
    /// <summary>
    /// Resting Y coordinate that every slot slides up to, and the top edge of the touch area for
    /// the row.
    /// </summary>
    public int ScrollTarget;
    public int ItemSpacing;
    public int ItemHeight;
    /// <summary>
    /// Current Y of each item, one entry per item. Every entry starts at ScreenHeight, so the items
    /// begin below the visible area.
    /// </summary>
    public static int[] SlotPositions = null;
    /// <summary>
    /// Target horizontal scroll, kept within 0..MaxScroll. DisplayedScroll is the value actually
    /// drawn; it eases toward this one and may pass the ends while dragging.
    /// </summary>
    public static int ScrollOffset;
    public static int DisplayedScroll;
    public static int SpareValue = 0;
    public static int SpareCount;
    public static int MaxScroll;
    /// <summary>
    /// Halved every tick from 50, giving 50, 25, 12, 6, 3, 1, 0.
    /// </summary>
    public static int ShakeAmount;
    MenuButton centerButton = null;
    public static Texture2 ItemImage = null;
    public static Texture2 SelectedImage = null;
    /// <summary>
    /// When true, the close key, the right button and a tap outside the row cannot close the menu.
    /// </summary>
    bool withoutCloseButton = false;
    public int AnimTick;
    public int ScrollLimit;
    int pointerHoldTicks = 0;
    int pointerStartX = 0;
    bool isDragging = false;
    bool wasScrolling = false;
    bool pulledPastTop = false;
    /// <summary>
    /// Ticks left before TickScrollHalf acts on SelectedIndex. Zero means no selection is pending.
    /// </summary>
    int selectDelay = 0;
    /// <summary>
    /// Fling speed in hundredths of a pixel per tick.
    /// </summary>
    int scrollVelocity = 0;
    /// <summary>
    /// CloseWithPreview commits the selected item only when performOnClose is true and closedByUser
    /// is false.
    /// </summary>
    bool performOnClose = false;
    bool closedByUser = false;
    MenuButton leftButton = new MenuButton(Strings.SelectText(), 0);
    MenuButton rightButton = new MenuButton(Strings.CloseText(), 0, GameMain.ScreenWidth - 71, GameMain.ScreenHeight - GameScreen2.ButtonHeight + 1);
    int scrollDelta = 0;
    /// <summary>
    /// Carries the fractional part of the scroll easing, in sixteenths of a pixel, from tick to
    /// tick.
    /// </summary>
    int scrollRemainder = 0;
    bool isClosing = false;
    /// <summary>
    /// OpenList sets every entry to false. A pending selection therefore closes the menu and
    /// commits on close, unless the caller sets the entry to true; in that case the item commits at
    /// once and the menu stays open.
    /// </summary>
    public bool[] ItemEnabled;
    /// <summary>
    /// Last three pointer X values, with the newest at index 0.
    /// </summary>
    int[] pointerHistory = new int[3];
    public void OpenList(ObjectList items, int position)
    {
        if (IsActive)
        {
            return;
        }
        // Clears stale input, so the next ProcessNavigationUp does not read a press from before
        // the menu opened.
        GameMain.ResetInputFlags();
        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
        ScrollOffset = 0;
        DisplayedScroll = 0;
        isClosing = false;
        performOnClose = false;
        closedByUser = false;
        AnimTick = 0;
        // A single-item list whose text is "Camera" commits at once and shows no menu.
        if (items.LengthOrZero() == 1)
        {
            SelectedIndex = 0;
            MenuButton button = (MenuButton)items.ReadAt(0);
            if (button != null && button.Text.Equals("Camera"))
            {
                button.CommitOrderedJ();
                IsActive = false;
                return;
            }
        }
        ItemEnabled = new bool[items.LengthOrZero()];
        for (int i = 0; i < ItemEnabled.Length; i++)
        {
            ItemEnabled[i] = false;
        }
        withoutCloseButton = false;
        // For an empty list, IsActive stays false and Items keeps its previous value.
        if (items.LengthOrZero() != 0)
        {
            this.Items = items;
            ItemSpacing = 60;
            ItemHeight = 60;
            for (int i = 0; i < items.LengthOrZero(); i++)
            {
                MenuButton button = (MenuButton)this.Items.ReadAt(i);
                button.IsEnabled = false;
                TextStyle.PaletteStyle5.MeasureLineWidth(button.Text);
                // Wraps each label to the item width minus 16, which is 44 px at spacing 60.
                // DrawList stacks the resulting lines.
                button.Options = TextStyle.PaletteStyle5.WrapTextList(button.Text, ItemSpacing - 16);
            }
            SlotPositions = new int[items.LengthOrZero()];
            // Centers the row. For example, width 240 with 3 items gives (240-180)/2 = 30. A row
            // wider than the screen gives a negative value, which is clamped to 1; scrolling
            // covers the rest.
            OriginX = (GameMain.ScreenWidth - items.LengthOrZero() * ItemSpacing) / 2;
            if (OriginX < 1)
            {
                OriginX = 1;
            }
            ScrollTarget = GameMain.ScreenHeight - ItemHeight - (GameScreen2.ButtonHeight + 1) - 1;
            if (GameMain.IsCompactLayout)
            {
                ScrollTarget -= 3;
            }
            ScrollTarget += 27;
            for (int i = 0; i < SlotPositions.Length; i++)
            {
                SlotPositions[i] = GameMain.ScreenHeight;
            }
            IsActive = true;
            SelectedIndex = 0;
            // How far the row can scroll. For example, 5 items at width 240 give 300-240 = 60; a
            // row that fits gives 0.
            MaxScroll = this.Items.LengthOrZero() * ItemSpacing - GameMain.ScreenWidth;
            if (MaxScroll < 0)
            {
                MaxScroll = 0;
            }
            ShakeAmount = 50;
            // Width of the touch area: the row width minus 1, capped at ScreenWidth-2.
            ScrollLimit = items.LengthOrZero() * ItemSpacing - 1;
            if (ScrollLimit > GameMain.ScreenWidth - 2)
            {
                ScrollLimit = GameMain.ScreenWidth - 2;
            }
            if (GameMain.IsCompactLayout)
            {
                // In compact layout the menu opens with no item selected (-1).
                SelectedIndex = -1;
            }
        }
    }
    public void ApplyScrollVelocity()
    {
        if (scrollVelocity != 0 && !isDragging)
        {
            // Fling step. A velocity of 1000 moves 10 px, then 900, 810 and so on, and stops once
            // the magnitude drops below 100.
            ScrollOffset += scrollVelocity / 100;
            if (ScrollOffset < 0)
            {
                ScrollOffset = 0;
            }
            else if (ScrollOffset > MaxScroll)
            {
                ScrollOffset = MaxScroll;
            }
            else
            {
                // DisplayedScroll snaps only when no clamp occurred. After a clamp, the easing
                // below catches up instead.
                DisplayedScroll = ScrollOffset;
            }
            scrollVelocity = scrollVelocity * 9 / 10;
            if (scrollVelocity < 100 && scrollVelocity > -100)
            {
                scrollVelocity = 0;
            }
        }
        if (DisplayedScroll != ScrollOffset && !isDragging)
        {
            // Moves a quarter of the gap per tick, counted in sixteenths. A gap of 60 gives 240,
            // so 15 px move and 0 carries over. A gap of 1 adds 4 per tick and moves 1 px after
            // four ticks.
            scrollDelta = (ScrollOffset - DisplayedScroll) << 2;
            scrollRemainder += scrollDelta;
            DisplayedScroll += scrollRemainder >> 4;
            scrollRemainder &= 15;
        }
    }
    /// <summary>
    /// Opens at a given spot. If the row would extend past the bottom, it is raised in 2 px steps
    /// until it fits.
    /// </summary>
    public void OpenListAt(ObjectList items, int x, int y)
    {
        OpenList(items, 0);
        OriginX = x;
        ScrollTarget = y;
        while (ScrollTarget + ItemHeight > GameMain.ScreenHeight)
        {
            ScrollTarget -= 2;
        }
    }
    /// <summary>
    /// Shifts the drawer by -DisplayedScroll, then draws each item at its current slot Y with the
    /// selected sprite or the normal one.
    /// </summary>
    public void DrawList(UiDrawer graphics)
    {
        GameMain.PaintBackground(graphics);
        graphics.AccumulateOffsetScaled(-DisplayedScroll, 0);
        for (int i = 0; i < Items.LengthOrZero(); i++)
        {
            if (i == SelectedIndex)
            {
                graphics.DrawSpriteWithFlags(SelectedImage, OriginX + i * ItemSpacing + 1, SlotPositions[i] + 1, 0, false);
            }
            else
            {
                graphics.DrawSpriteWithFlags(ItemImage, OriginX + i * ItemSpacing + 1, SlotPositions[i] + 1, 0, false);
            }
            string[] lines = ((MenuButton)Items.ReadAt(i)).Options;
            if (lines == null)
            {
                lines = new string[]
                {
                    ((MenuButton)Items.ReadAt(i)).Text
                };
            }
            // Centers the text block vertically at 14 px per line. Two lines in height 60 give
            // (60-28)/2 = 16, plus 1.
            int textY = SlotPositions[i] + ((ItemHeight - lines.Length * 14) >> 1) + 1;
            for (int f = 0; f < lines.Length; f++)
            {
                TextStyle.PaletteStyle5.DrawCenteredText(graphics, lines[f], OriginX + i * ItemSpacing + ItemSpacing / 2,
                    textY + f * 14, 2);
            }
        }
        graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
    }
    /// <summary>
    /// Same as OpenList, but with every close path disabled.
    /// </summary>
    public void OpenLocked(ObjectList items, int position)
    {
        OpenList(items, position);
        withoutCloseButton = true;
    }
    /// <summary>
    /// Runs input for one frame and is ignored while inactive or while slots are still moving. At
    /// most one key branch runs per call. Pointer handling follows, and key states are cleared at
    /// the end so each press counts once.
    /// </summary>
    public void ProcessNavigationUp()
    {
        if (!IsActive || IsOutOfBounds())
        {
            return;
        }
        bool moved = false;
        if (GameMain.KeyPressed[2] || GameMain.KeyPressed[4])
        {
            moved = true;
            SelectedIndex--;
            if (SelectedIndex < 0)
            {
                // Moving past either end wraps to the other end.
                SelectedIndex = Items.LengthOrZero() - 1;
            }
        }
        else if (GameMain.KeyPressed[8] || GameMain.KeyPressed[6])
        {
            moved = true;
            SelectedIndex++;
            if (SelectedIndex > Items.LengthOrZero() - 1)
            {
                SelectedIndex = 0;
            }
        }
        else if (GameMain.KeyPressed[5])
        {
            if (centerButton != null)
            {
                if (centerButton.Slot > 0)
                {
                    if (centerButton.Host == GameMain.ServerScreen)
                    {
                        GameMain.ServerScreen.Notify(centerButton.Slot, centerButton.Tag);
                    }
                    else
                    {
                        HandleCommandThree(centerButton.Slot, centerButton.Tag);
                    }
                }
            }
            else
            {
                // Without a center button, this schedules selection of SelectedIndex two ticks
                // later in TickScrollHalf.
                selectDelay = 2;
            }
        }
        else if (GameMain.KeyPressed[12])
        {
            if (IsOutOfBounds())
            {
                return;
            }
            if (leftButton.Slot > 0)
            {
                HandleCommandThree(leftButton.Slot, leftButton.Tag);
            }
            else
            {
                selectDelay = 2;
            }
        }
        else if (!withoutCloseButton)
        {
            if (GameMain.KeyPressed[13] || GameScreen2.IsButtonActivated(rightButton))
            {
                if (IsOutOfBounds())
                {
                    return;
                }
                if (!closedByUser)
                {
                    closedByUser = true;
                }
                // Makes TickScrollHalf slide the items out. Because closedByUser is set, nothing
                // commits on close.
                isClosing = true;
                MenuPopup.Current = null;
            }
        }
        if (moved)
        {
            // Scrolls so the selected item sits near the center. Index 3 at spacing 60 and width
            // 240 gives 180+60-120 = 120, which is then clamped to MaxScroll. At the first or last
            // item the display snaps instead of easing.
            ScrollOffset = SelectedIndex * ItemSpacing + ItemSpacing - GameMain.ScreenWidth / 2;
            if (ScrollOffset > MaxScroll)
            {
                ScrollOffset = MaxScroll;
            }
            if (ScrollOffset < 0)
            {
                ScrollOffset = 0;
            }
            if (SelectedIndex == Items.LengthOrZero() - 1 || SelectedIndex == 0)
            {
                DisplayedScroll = ScrollOffset;
            }
        }
        // A release outside the row closes the menu unless it is locked, and returns before the
        // drag code runs.
        if (!withoutCloseButton && GameMain.IsPointerReleased && !GameMain.IsTouchInsideArea(OriginX, ScrollTarget, ScrollLimit, ItemHeight) && !isDragging)
        {
            if (!IsOutOfBounds())
            {
                pointerHoldTicks = pointerStartX = 0;
                isDragging = false;
                GameMain.ResetInputFlags();
                isClosing = true;
                closedByUser = true;
                if (MenuPopup.Current != null)
                {
                    MenuPopup.Current = null;
                }
            }
            return;
        }
        if (GameMain.IsPointerDown)
        {
            if (!isDragging && GameMain.IsTouchInsideArea(OriginX, ScrollTarget, ScrollLimit, ItemHeight))
            {
                // Seeding the history with the current X makes the first drag delta 0.
                // wasScrolling records whether this press stopped a fling, so that press is not
                // treated as a tap.
                for (int i = 0; i < pointerHistory.Length; i++)
                {
                    pointerHistory[i] = GameMain.PointerX;
                }
                pointerStartX = GameMain.PointerX;
                isDragging = true;
                wasScrolling = scrollVelocity != 0;
                scrollVelocity = 0;
            }
            else if (isDragging)
            {
                pointerHoldTicks++;
                if (pointerHoldTicks > 5 && pointerStartX == GameMain.PointerX && !wasScrolling)
                {
                    pointerStartX = -1000;
                    SelectedIndex = (ScrollOffset + GameMain.PointerX - OriginX) / ItemSpacing;
                }
                int delta = GameMain.PointerX - pointerHistory[0];
                // Any movement clears the selection, so a drag does not pick an item.
                if (delta != 0 && SelectedIndex != -1)
                {
                    SelectedIndex = -1;
                }
                for (int i = pointerHistory.Length - 1; i > 0; i--)
                {
                    pointerHistory[i] = pointerHistory[i - 1];
                }
                pointerHistory[0] = GameMain.PointerX;
                ScrollOffset -= delta;
                if (ScrollOffset < 0)
                {
                    ScrollOffset = 0;
                }
                if (ScrollOffset > MaxScroll)
                {
                    ScrollOffset = MaxScroll;
                }
                // ScrollOffset stays clamped, but the displayed scroll follows the finger past an
                // end at half speed. Easing pulls it back after release.
                if (DisplayedScroll < 0 || DisplayedScroll > MaxScroll)
                {
                    delta /= 2;
                }
                DisplayedScroll -= delta;
                if (DisplayedScroll < -(GameMain.ScreenHeight / 3))
                {
                    pulledPastTop = true;
                }
                else
                {
                    pulledPastTop = false;
                }
            }
        }
        if (GameMain.IsPointerReleased && isDragging)
        {
            int releaseDelta = GameMain.PointerX - pointerHistory[0];
            GameMain.IsPointerReleased = false;
            // A tap needs little movement in both the last frame and the whole press, and must not
            // have stopped a fling. The target is set to the drawn scroll, so the computed index
            // matches what is on screen.
            if (GameHelper.AbsoluteValueD(releaseDelta) < 20 && GameHelper.AbsoluteValueD(GameMain.PointerX - pointerStartX) < 20 && !wasScrolling)
            {
                scrollVelocity = 0;
                ScrollOffset = DisplayedScroll;
                pointerStartX = -1000;
                SelectedIndex = (ScrollOffset + GameMain.PointerX - OriginX) / ItemSpacing;
                pointerHoldTicks = 0;
                selectDelay = 10;
            }
            else if (SelectedIndex != -1 && pointerHoldTicks > 5)
            {
                pointerHoldTicks = 0;
                selectDelay = 1;
            }
            else if (SelectedIndex == -1 && !wasScrolling)
            {
                // A drag that ended past an end sets the target to that end, so easing springs
                // back.
                if (DisplayedScroll < 0)
                {
                    ScrollOffset = 0;
                }
                else if (DisplayedScroll > MaxScroll)
                {
                    ScrollOffset = MaxScroll;
                }
                else
                {
                    // The sum equals PointerX minus pointerHistory[2]. Only a value beyond ±10
                    // produces a fling of ∓1000; anything smaller gives 0. The sign is reversed
                    // because dragging left scrolls right.
                    int velocity = GameMain.PointerX - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
                    velocity = velocity > 10 ? 10 : velocity < -10 ? -10 : 0;
                    scrollVelocity = -velocity * 100;
                }
            }
            isDragging = false;
            pointerHoldTicks = 0;
            GameMain.IsPointerReleased = false;
        }
        GameMain.ClearKeyStates();
        GameMain.ClearKeyDown();
    }
    /// <summary>
    /// Called by TickScrollHalf once the slide-out ends. It clears the message logs and commits the
    /// selected item only for a selection-driven close that was not cancelled.
    /// </summary>
    public void CloseWithPreview()
    {
        isClosing = false;
        IsActive = false;
        GameMain.MainPanel.MessageLog = null;
        if (GameMain.SubPanel != null && GameMain.SubPanel.MessageLog != null)
        {
            GameMain.SubPanel.MessageLog = null;
        }
        if (!closedByUser && performOnClose && SelectedIndex >= 0)
        {
            MenuButton button = (MenuButton)Items.ReadAt(SelectedIndex);
            if (button != null)
            {
                button.CommitOrderedJ();
            }
        }
    }
    /// <summary>
    /// Returns true while the last slot, the one that starts moving last, has not reached its
    /// destination. That destination is ScrollTarget when opening and ScreenHeight when closing.
    /// Callers use this to ignore input during the animation.
    /// </summary>
    public bool IsOutOfBounds()
    {
        if (!isClosing && SlotPositions[SlotPositions.Length - 1] > ScrollTarget || isClosing && SlotPositions[SlotPositions.Length - 1] < GameMain.ScreenHeight)
        {
            return true;
        }
        return false;
    }
    public void HandleCommandThree(int slot, object tag)
    {
    }
    public void TickScrollHalf()
    {
        try
        {
            ApplyScrollVelocity();
            if (!isClosing)
            {
                AnimTick++;
                for (int i = 0; i < SlotPositions.Length; i++)
                {
                    if (SlotPositions[i] > ScrollTarget)
                    {
                        // Each slot covers half its remaining distance per tick, at least 1 px. A
                        // gap of 70 moves 35, then 17, and so on. The AnimTick > i check starts
                        // item i on tick i+1, which staggers the items into a cascade.
                        int step = (SlotPositions[i] - ScrollTarget) >> 1;
                        if (step < 1)
                        {
                            step = 1;
                        }
                        if (AnimTick > i)
                        {
                            SlotPositions[i] -= step;
                        }
                    }
                }
                if (SlotPositions[SlotPositions.Length - 1] <= ScrollTarget)
                {
                    AnimTick = 0;
                }
            }
            else
            {
                AnimTick++;
                for (int i = 0; i < SlotPositions.Length; i++)
                {
                    if (SlotPositions[i] < GameMain.ScreenHeight)
                    {
                        // Closing speeds up as it goes: each step is half the gap plus 2 px.
                        int step = ((GameMain.ScreenHeight - SlotPositions[i]) >> 1) + 2;
                        if (step < 1)
                        {
                            step = 1;
                        }
                        if (AnimTick > i)
                        {
                            SlotPositions[i] += step;
                        }
                    }
                }
                if (SlotPositions[SlotPositions.Length - 1] >= GameMain.ScreenHeight)
                {
                    AnimTick = 0;
                    CloseWithPreview();
                }
            }
            if (ShakeAmount != 0)
            {
                ShakeAmount >>= 1;
                if (ShakeAmount < 0)
                {
                    ShakeAmount = 0;
                }
            }
            // The selection countdown runs only after the animation has settled.
            if (IsOutOfBounds() || selectDelay <= 0)
            {
                return;
            }
            selectDelay--;
            if (selectDelay == 0)
            {
                // An entry that is not enabled closes the menu and commits on close. An enabled
                // entry commits now and leaves the menu open.
                if (!ItemEnabled[SelectedIndex])
                {
                    isClosing = true;
                    performOnClose = true;
                }
                else
                {
                    ActivatePreviewItem();
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
    public void OpenLockedBasic(ObjectList items, int position)
    {
        OpenList(items, position);
        withoutCloseButton = true;
    }
    /// <summary>
    /// Must run before DrawList, because both sprites are static and start as null.
    /// </summary>
    public static void LoadMenuSprites()
    {
        ItemImage = GameMain.LoadImageAsset("/gui2/menu0.png");
        SelectedImage = GameMain.LoadImageAsset("/gui2/menu1.png");
    }
    public void OpenLockedFull(ObjectList items, int position)
    {
        OpenList(items, position);
        withoutCloseButton = true;
    }
    /// <summary>
    /// Commits the selected item, or does nothing when SelectedIndex is -1.
    /// </summary>
    public void ActivatePreviewItem()
    {
        if (SelectedIndex >= 0)
        {
            MenuButton button = (MenuButton)Items.ReadAt(SelectedIndex);
            if (button != null)
            {
                button.CommitOrderedJ();
            }
        }
    }
    public void OpenLockedExtra(ObjectList items, int position)
    {
        OpenList(items, position);
        withoutCloseButton = true;
    }
}
