/*
 * Abstract base for game screens that also holds shared UI state: screen size, the popup and
 * button sprites, input flags and the soft-key button hit areas along the bottom edge. Activate or
 * ActivateFrom makes a screen current through GameMain.CurrentScreen and clears input with
 * ResetInputState. Each frame, HandleButtonInput maps key slots or taps through IsButtonActivated
 * onto the three soft buttons, and DrawScreen draws them. The popup frame helpers read the static
 * textures, so they draw nothing useful until LoadImages has assigned them. UpdateScroll eases
 * ScrollPosition toward TargetScroll in integer steps.
 */
using System;
using UnityEngine;

public abstract class GameScreen2
{
    /// <summary>
    /// Side codes for IsSideHovered and IsSideActivated. Those methods compare against the literals
    /// 0 and 1, and any other value selects the centered area.
    /// </summary>
    public const sbyte LeftSide = 0;

    public const sbyte RightSide = 1;

    public const sbyte MiddleSide = 2;

    /// <summary>
    /// Layout size used by the hit areas and drawing helpers here. IsButtonActivated and
    /// DrawLabeledPopup read GameMain.ScreenWidth instead, so the two must hold the same values for
    /// those areas to line up.
    /// </summary>
    public static int ScreenWidth;

    public static int ScreenHeight;

    public static int FrameCount;

    /// <summary>
    /// Soft-key buttons for the bottom-left, bottom-middle and bottom-right areas. Each may be
    /// null; HandleButtonInput checks for null before committing.
    /// </summary>
    public MenuButton LeftButton;

    public MenuButton MiddleButton;

    public MenuButton RightButton;

    public bool IsAnimating;

    /// <summary>
    /// Scroll state driven by UpdateScroll: ScrollPosition moves toward TargetScroll, and
    /// ScrollVelocity carries the low-bit remainder between frames.
    /// </summary>
    public int TargetScroll;

    public int ScrollPosition;

    public int ScrollVelocity;

    public int ScrollDelta;

    public int ScrollSpeed;

    public static Texture2 BlankSprite;

    public static Texture2 CupSprite;

    public static Texture2 CommandSprite;

    public static Texture2 ExtraSprite;

    public static Texture2 PopupTopLeft;

    public static Texture2 PopupTop;

    public static Texture2 PopupTopRight;

    public static Texture2 PopupLeft;

    public static Texture2 PopupRight;

    public static Texture2 PopupBottomRight;

    public static Texture2 PopupBottom;

    public static Texture2 PopupBottomLeft;

    public static Texture2 AltPopupTopLeft;

    public static Texture2 AltPopupTop;

    public static Texture2 AltPopupTopRight;

    public static Texture2 AltPopupLeft;

    public static Texture2 AltPopupRight;

    public static Texture2 AltPopupBottomRight;

    public static Texture2 AltPopupBottom;

    public static Texture2 AltPopupBottomLeft;

    public static Texture2 PrimaryButtonLeft;

    public static Texture2 PrimaryButtonRight;

    public static Texture2 PrimaryButtonMid;

    public static Texture2 SecondaryButtonLeft;

    public static Texture2 SecondaryButtonRight;

    public static Texture2 SecondaryButtonMid;

    public static bool IsLoaded;

    public static bool IsSoundEnabled = true;

    public static bool IsDebugView;

    public static GameScreen2 PreviousScreen;

    public static int ScreenIndex;

    public static bool IsRedrawPending;

    public static bool IsSelectionChanged;

    public static bool IsDragging;

    public static bool IsClickHandled;

    public static bool IsFullscreen;

    public int RowHeight = 32;

    public static void RenderEmpty(UiDrawer g)
    {
    }

    public virtual void DrawScreen(UiDrawer g)
    {
        // Shifts the drawer offset by the negated values from GetHalfOffsetX and
        // ComputeScaledOffsetY, then clips to the whole screen before the soft buttons are drawn.
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
        g.SetClipRect(0, 0, ScreenWidth, ScreenHeight);
        // The screen's own buttons are drawn only when no ActiveDisplay is set and the menu stack
        // is inactive. This matches IsButtonActivated, which tests the ActiveDisplay parts instead
        // of the screen buttons whenever a display is set.
        if (GameMain.ActiveDisplay == null && !GameMain.MenuStack.IsActive)
        {
            GameMain.InventoryView.EmitLinksQuaternary(g, LeftButton, MiddleButton, RightButton);
        }
    }

    /// <summary>
    /// True only when the frame rate is at least 48 and the frame counter is even, so at high rates
    /// the result alternates every frame. Below 48 it is always false.
    /// </summary>
    public static bool ShouldBlink()
    {
        if (PlatformInfo.FPS >= 48 && GameMain.FrameCounter % 2 == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs a pending tap. Each area is ButtonWidth by ButtonHeight along the bottom edge. The
    /// middle x parses as (ScreenWidth - ButtonWidth) &gt;&gt; 1, because shift binds looser than
    /// subtraction; for example, width 240 gives (240 - 76) &gt;&gt; 1 = 82.
    /// </summary>
    public static bool IsSideHovered(sbyte side)
    {
        if (GameMain.IsTapPending)
        {
            if (side == 0)
            {
                if (GameMain.IsTouchInsideArea(0, ScreenHeight - ButtonHeight, ButtonWidth, ButtonHeight))
                {
                    return true;
                }
            }
            else if (side == 1)
            {
                if (GameMain.IsTouchInsideArea(ScreenWidth - ButtonWidth, ScreenHeight - ButtonHeight, ButtonWidth, ButtonHeight))
                {
                    return true;
                }
            }
            else if (GameMain.IsTouchInsideArea(ScreenWidth - ButtonWidth >> 1, ScreenHeight - ButtonHeight, ButtonWidth, ButtonHeight))
            {
                return true;
            }
        }
        return false;
    }

    public static void DrawFrame(int x, int y, int width, int height, UiDrawer g)
    {
        GameScreen2.DrawPopupFrame(g, x, y, width, height);
    }

    public static void DrawPopupFrame(UiDrawer g, int x, int y, int width, int height)
    {
        // Edge tiles step by 22 pixels. For width 100, tilesX = 100 / 22 - 1 = 3, so the loop
        // draws top pieces at x+22 and x+44, and the extra piece at x+56 closes the gap before the
        // corner at x+78.
        int tilesX = width / 22 - 1;
        int tilesY = height / 22 - 1;
        g.DrawSpriteWithFlags(GameScreen2.PopupTopLeft, x, y, 0, false);
        for (int i = 0; i < tilesX - 1; i++)
        {
            g.DrawSpriteWithFlags(GameScreen2.PopupTop, x + 22 + i * 22, y, 0, false);
            g.DrawSpriteWithFlags(GameScreen2.PopupBottom, x + 22 + i * 22, y + height - 22, 0, false);
        }
        // Anchored to the right corner so that widths which are not multiples of 22 still have a
        // closed edge; this piece may overlap the last loop piece.
        g.DrawSpriteWithFlags(GameScreen2.PopupTop, x + width - 44, y, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.PopupBottom, x + width - 44, y + height - 22, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.PopupTopRight, x + width - 22, y, 0, false);
        for (int i = 0; i < tilesY; i++)
        {
            int offsetY = 0;
            // The last side piece is anchored at height - 44 rather than stepping on. For height
            // 88, tilesY = 3 and this piece lands at y+44, on top of the i = 1 piece.
            if (i == tilesY - 1)
            {
                offsetY = height - 44;
                g.DrawSpriteWithFlags(GameScreen2.PopupLeft, x, y + offsetY, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.PopupRight, x + width - 22, y + offsetY, 0, false);
            }
            else
            {
                g.DrawSpriteWithFlags(GameScreen2.PopupLeft, x, y + 22 + i * 22, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.PopupRight, x + width - 22, y + 22 + i * 22, 0, false);
            }
        }
        g.DrawSpriteWithFlags(GameScreen2.PopupBottomLeft, x, y + height - 22, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.PopupBottomRight, x + width - 22, y + height - 22, 0, false);
        g.SetTintOpaque(40416);
        // Fills the interior, inset 22 pixels on every side, so width and height below 44 leave
        // nothing to fill.
        g.DrawFilledRect(x + 22, y + 22, width - 44, height - 44, false);
    }

    public static void LoadImages()
    {
        // The loads run in order. An exception skips all later loads, leaves the earlier textures
        // assigned, and is reported through LifecycleHooks.OnLoad instead of propagating.
        try
        {
            GameScreen2.CupSprite = GameMain.LoadImageAsset("/cup.png");
            GameScreen2.CommandSprite = GameMain.LoadImageAsset("/gui2/cmd.png");
            GameScreen2.PopupTopLeft = GameMain.LoadImageAsset("/gui2/popup00.png");
            GameScreen2.PopupTop = GameMain.LoadImageAsset("/gui2/popup01.png");
            GameScreen2.PopupTopRight = GameMain.LoadImageAsset("/gui2/popup02.png");
            GameScreen2.PopupLeft = GameMain.LoadImageAsset("/gui2/popup03.png");
            GameScreen2.PopupRight = GameMain.LoadImageAsset("/gui2/popup04.png");
            GameScreen2.PopupBottomRight = GameMain.LoadImageAsset("/gui2/popup05.png");
            GameScreen2.PopupBottom = GameMain.LoadImageAsset("/gui2/popup06.png");
            GameScreen2.PopupBottomLeft = GameMain.LoadImageAsset("/gui2/popup07.png");
            GameScreen2.AltPopupTopLeft = GameMain.LoadImageAsset("/gui2/popup10.png");
            GameScreen2.AltPopupTop = GameMain.LoadImageAsset("/gui2/popup11.png");
            GameScreen2.AltPopupTopRight = GameMain.LoadImageAsset("/gui2/popup12.png");
            GameScreen2.AltPopupLeft = GameMain.LoadImageAsset("/gui2/popup13.png");
            GameScreen2.AltPopupRight = GameMain.LoadImageAsset("/gui2/popup14.png");
            GameScreen2.AltPopupBottomRight = GameMain.LoadImageAsset("/gui2/popup15.png");
            GameScreen2.AltPopupBottom = GameMain.LoadImageAsset("/gui2/popup16.png");
            GameScreen2.AltPopupBottomLeft = GameMain.LoadImageAsset("/gui2/popup17.png");
            GameScreen2.PrimaryButtonLeft = GameMain.LoadImageAsset("/gui2/btn0left.png");
            GameScreen2.PrimaryButtonMid = GameMain.LoadImageAsset("/gui2/btn0mid.png");
            GameScreen2.PrimaryButtonRight = GameMain.LoadImageAsset("/gui2/btn0right.png");
            GameScreen2.SecondaryButtonLeft = GameMain.LoadImageAsset("/gui2/btn1left.png");
            GameScreen2.SecondaryButtonMid = GameMain.LoadImageAsset("/gui2/btn1mid.png");
            GameScreen2.SecondaryButtonRight = GameMain.LoadImageAsset("/gui2/btn1right.png");
        }
        catch (Exception)
        {
            LifecycleHooks.OnLoad("loadImage cscreen");
        }
    }

    public virtual void HandleButtonInput()
    {
        // The buttons are checked middle, left, right. Each hit clears its key slot, resets
        // HoveredButtonIndex to -1 and sets IsPointerReleased to false, so one pointer release
        // cannot fire a later button in the same call. Activation is tested against
        // CurrentScreen's buttons but commits this instance's, and these agree when this screen is
        // current.
        if (GameMain.KeyPressed[5] || IsButtonActivated(GameMain.CurrentScreen.MiddleButton))
        {
            GameMain.KeyPressed[5] = false;
            GameScreen2.HoveredButtonIndex = -1;
            GameMain.IsPointerReleased = false;
            if (this.MiddleButton != null)
            {
                this.MiddleButton.CommitOrderedJ();
            }
        }
        if (GameMain.KeyPressed[12] || IsButtonActivated(GameMain.CurrentScreen.LeftButton))
        {
            GameMain.KeyPressed[12] = false;
            GameScreen2.HoveredButtonIndex = -1;
            GameMain.IsPointerReleased = false;
            if (this.LeftButton != null)
            {
                this.LeftButton.CommitOrderedJ();
            }
        }
        if (GameMain.KeyPressed[13] || IsButtonActivated(GameMain.CurrentScreen.RightButton))
        {
            GameMain.KeyPressed[13] = false;
            GameScreen2.HoveredButtonIndex = -1;
            GameMain.IsPointerReleased = false;
            if (this.RightButton != null)
            {
                this.RightButton.CommitOrderedJ();
            }
        }
    }

    public static void ResetInputState()
    {
        // Clears KeyPressed and KeyHeld together by index, so KeyHeld must be at least as long as
        // KeyPressed.
        for (int i = 0; i < GameMain.KeyPressed.Length; i++)
        {
            GameMain.KeyPressed[i] = (GameMain.KeyHeld[i] = false);
        }
        GameScreen2.IsRedrawPending = false;
        GameScreen2.IsSelectionChanged = false;
        GameScreen2.IsDragging = false;
        GameScreen2.IsClickHandled = false;
    }

    /// <summary>
    /// Unlike ActivateFrom, this also calls GameMain.ResetInputFlags and logs the new current
    /// screen, and it leaves PreviousScreen unchanged.
    /// </summary>
    public virtual void Activate()
    {
        GameScreen2.ResetInputState();
        GameMain.ResetInputFlags();
        GameMain.CurrentScreen = this;
        LifecycleHooks.OnDeserialize("======Cur scr: " + GameMain.CurrentScreen);
    }

    /// <summary>
    /// Takes y before x. Draws a filled rectangle, then an outline starting one pixel up and left
    /// of it, with width + 1 and height + 1.
    /// </summary>
    public static void DrawOutlinedRect(UiDrawer g, int y, int x, int width, int height)
    {
        g.SetTintOpaque(16777215);
        g.DrawFilledRect(x, y, width, height, false);
        g.SetTintOpaque(0);
        g.DrawRectOutline(x - 1, y - 1, width + 1, height + 1, false);
    }

    public void ActivateFrom(GameScreen2 previous)
    {
        // Records the caller's previous screen and clears key state, but does not call
        // GameMain.ResetInputFlags.
        GameScreen2.PreviousScreen = previous;
        GameScreen2.ResetInputState();
        GameMain.CurrentScreen = this;
    }

    public virtual void OnInput(int keyCode)
    {
    }

    public static void DrawNarrowPopupFrame(UiDrawer g, int x, int y, int rows)
    {
        // Uses a fixed width of 96, so tilesX = 96 / 22 - 1 = 3. The loop runs all three times
        // (x+22, x+44, x+66) and the right corner sits at x+74, so no extra closing piece is
        // needed. With 3 rows the height is 3 * 26 + 20 = 98, and the last side piece sits at
        // y+54.
        int width = 96;
        int tilesX = width / 22 - 1;
        int height = rows * 26 + 20;
        int tilesY = height / 22 - 1;
        g.DrawSpriteWithFlags(GameScreen2.PopupTopLeft, x, y, 0, false);
        for (int i = 0; i < tilesX; i++)
        {
            g.DrawSpriteWithFlags(GameScreen2.PopupTop, x + 22 + i * 22, y, 0, false);
            g.DrawSpriteWithFlags(GameScreen2.PopupBottom, x + 22 + i * 22, y + height - 22, 0, false);
        }
        g.DrawSpriteWithFlags(GameScreen2.PopupTopRight, x + width - 22, y, 0, false);
        for (int i = 0; i < tilesY; i++)
        {
            int offsetY = 0;
            if (i == tilesY - 1)
            {
                offsetY = height - 44;
                g.DrawSpriteWithFlags(GameScreen2.PopupLeft, x, y + offsetY, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.PopupRight, x + width - 22, y + offsetY, 0, false);
            }
            else
            {
                g.DrawSpriteWithFlags(GameScreen2.PopupLeft, x, y + 22 + i * 22, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.PopupRight, x + width - 22, y + 22 + i * 22, 0, false);
            }
        }
        g.DrawSpriteWithFlags(GameScreen2.PopupBottomLeft, x, y + height - 22, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.PopupBottomRight, x + width - 22, y + height - 22, 0, false);
        g.SetTintOpaque(40416);
        g.DrawFilledRect(x + 22, y + 22, width - 44, height - 44, false);
    }

    public static bool IsHighFps()
    {
        // Same 48 FPS threshold that ShouldBlink uses.
        if (PlatformInfo.FPS >= 48)
        {
            return true;
        }
        return false;
    }

    public virtual void OnKeyUp(int keyCode)
    {
    }

    public virtual void UpdateScroll()
    {
        // Stops once the position equals the target exactly. Each step adds four times the gap to
        // the velocity, moves by velocity / 8 (arithmetic shift) and keeps the low four bits. For
        // example, from 0 toward 10: position 5 with velocity 8, then 8 with velocity 12, then 10.
        if (int.Equals(this.ScrollPosition, this.TargetScroll))
        {
            return;
        }
        this.ScrollDelta = this.TargetScroll - this.ScrollPosition << 2;
        this.ScrollVelocity += this.ScrollDelta;
        this.ScrollPosition += this.ScrollVelocity >> 3;
        // The mask keeps velocity in 0..15 even after a negative step; for example, -40 & 15 = 8.
        this.ScrollVelocity &= 15;
    }

    public static void DrawLabeledPopup(UiDrawer g, int y, int columns, int height, string title)
    {
        // For 4 columns the width is 4 * 32 + 56 = 184. On a 240-wide screen the frame x is (240 -
        // 184) >> 1 = 28 and the title centre is 28 + 92 = 120.
        int width = columns * 32 + 56;
        int left = GameMain.ScreenWidth / 2 - width / 2;
        GameScreen2.DrawPopupFrame(g, GameScreen2.ScreenWidth - width >> 1, y, width, height);
        // A null or empty title skips the label box, leaving only the frame.
        if (title != null && !title.Equals(string.Empty))
        {
            g.SetTintOpaque(12965614);
            int titleWidth = TextStyle.PaletteStyle3.MeasureLineWidth(title);
            // The label box is padded 5 pixels on each side of the measured text width and sits
            // one pixel below the frame top.
            g.DrawFilledRect(left + width / 2 - titleWidth / 2 - 5, y + 1, titleWidth + 10, 18, false);
            g.SetTintOpaque(6985149);
            g.DrawRectOutline(left + width / 2 - titleWidth / 2 - 5, y + 1, titleWidth + 10, 17, false);
            TextStyle.PaletteStyle3.DrawText(g, title, left + width / 2, y + 3, 2);
        }
    }

    public virtual void OnUpdate()
    {
    }

    public static void DrawCommandBar(UiDrawer g)
    {
        // Tiles CommandSprite every 50 pixels along the bottom 20-pixel strip, using ScreenWidth /
        // 50 + 1 tiles; for width 240 that is 5 tiles, at x = 0 through 200.
        for (int i = 0; i < ScreenWidth / 50 + 1; i++)
        {
            g.DrawSpriteWithFlags(CommandSprite, i * 50, ScreenHeight - 20, 0, false);
        }
    }

    public bool IsActive()
    {
        return GameMain.CurrentScreen == this;
    }

    /// <summary>
    /// Same tiling geometry as DrawPopupFrame, but with the alternate sprite set and a different
    /// interior tint.
    /// </summary>
    public static void DrawAltPopupFrame(UiDrawer g, int x, int y, int width, int height)
    {
        int tilesX = width / 22 - 1;
        int tilesY = height / 22 - 1;
        g.DrawSpriteWithFlags(GameScreen2.AltPopupTopLeft, x, y, 0, false);
        for (int i = 0; i < tilesX - 1; i++)
        {
            g.DrawSpriteWithFlags(GameScreen2.AltPopupTop, x + 22 + i * 22, y, 0, false);
            g.DrawSpriteWithFlags(GameScreen2.AltPopupBottom, x + 22 + i * 22, y + height - 22, 0, false);
        }
        g.DrawSpriteWithFlags(GameScreen2.AltPopupTop, x + width - 44, y, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.AltPopupBottom, x + width - 44, y + height - 22, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.AltPopupTopRight, x + width - 22, y, 0, false);
        for (int i = 0; i < tilesY; i++)
        {
            int offsetY = 0;
            if (i == tilesY - 1)
            {
                offsetY = height - 44;
                g.DrawSpriteWithFlags(GameScreen2.AltPopupLeft, x, y + offsetY, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.AltPopupRight, x + width - 22, y + offsetY, 0, false);
            }
            else
            {
                g.DrawSpriteWithFlags(GameScreen2.AltPopupLeft, x, y + 22 + i * 22, 0, false);
                g.DrawSpriteWithFlags(GameScreen2.AltPopupRight, x + width - 22, y + 22 + i * 22, 0, false);
            }
        }
        g.DrawSpriteWithFlags(GameScreen2.AltPopupBottomLeft, x, y + height - 22, 0, false);
        g.DrawSpriteWithFlags(GameScreen2.AltPopupBottomRight, x + width - 22, y + height - 22, 0, false);
        g.SetTintOpaque(16769464);
        g.DrawFilledRect(x + 22, y + 22, width - 44, height - 44, false);
    }

    /// <summary>
    /// Size of each bottom soft-key hit area, shared by the side tests and IsButtonActivated.
    /// </summary>
    public static int ButtonWidth = 76;

    public static int ButtonHeight = 25;

    /// <summary>
    /// -1 means no button is hovered; IsButtonActivated sets 0 for left, 1 for middle and 2 for
    /// right.
    /// </summary>
    public static int HoveredButtonIndex = -1;

    public static bool IsButtonActivated(MenuButton button)
    {
        if (button == null)
        {
            return false;
        }
        // A button with both PosX and PosY nonzero uses its own latch. A button with either
        // coordinate at zero falls through to the bottom-bar areas.
        if (button.PosX != 0 && button.PosY != 0)
        {
            return button.UpdatePressedLatch();
        }
        if (GameMain.ActiveDisplay != null)
        {
            // These areas start 5 pixels above the button row and are 10 pixels taller. With
            // ScreenHeight 320 the area spans y = 290 to 325, past the bottom edge.
            if (GameMain.ActiveDisplay.MainPart != null && GameMain.IsPointerInArea(GameMain.ScreenWidth - GameScreen2.ButtonWidth >> 1, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                // The hover index is set whenever the pointer is in the area, even if the button
                // passed in is not this part. It reports true only on a pending tap after a
                // pointer release.
                GameScreen2.HoveredButtonIndex = 1;
                if (object.ReferenceEquals(button, GameMain.ActiveDisplay.MainPart) && GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
            if (GameMain.ActiveDisplay.UpperPart != null && GameMain.IsPointerInArea(0, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                GameScreen2.HoveredButtonIndex = 0;
                if (object.ReferenceEquals(button, GameMain.ActiveDisplay.UpperPart) && GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
            if (GameMain.ActiveDisplay.LowerPart != null && GameMain.IsPointerInArea(GameMain.ScreenWidth - GameScreen2.ButtonWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                GameScreen2.HoveredButtonIndex = 2;
                if (object.ReferenceEquals(button, GameMain.ActiveDisplay.LowerPart) && GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
        }
        else
        {
            // Without an ActiveDisplay, the button must be one of the current screen's three soft
            // buttons. Any other button reaching this point returns false.
            if (object.ReferenceEquals(button, GameMain.CurrentScreen.LeftButton) && GameMain.IsPointerInArea(0, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                GameScreen2.HoveredButtonIndex = 0;
                if (GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
            if (object.ReferenceEquals(button, GameMain.CurrentScreen.RightButton) && GameMain.IsPointerInArea(GameMain.ScreenWidth - GameScreen2.ButtonWidth, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                GameScreen2.HoveredButtonIndex = 2;
                if (GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
            if (object.ReferenceEquals(button, GameMain.CurrentScreen.MiddleButton) && GameMain.IsPointerInArea(GameMain.ScreenWidth - GameScreen2.ButtonWidth >> 1, GameMain.ScreenHeight - GameScreen2.ButtonHeight - 5, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight + 10))
            {
                GameScreen2.HoveredButtonIndex = 1;
                if (GameMain.IsTapPending && GameMain.IsPointerReleased)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool IsSideActivated(sbyte side)
    {
        // Same areas and side codes as IsSideHovered, but tested with IsDragInsideArea.
        if (GameMain.IsTapPending)
        {
            if (side == 0)
            {
                if (GameMain.IsDragInsideArea(0, ScreenHeight - GameScreen2.ButtonHeight, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight))
                {
                    return true;
                }
            }
            else if (side == 1)
            {
                if (GameMain.IsDragInsideArea(GameScreen2.ScreenWidth - GameScreen2.ButtonWidth, GameScreen2.ScreenHeight - GameScreen2.ButtonHeight, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight))
                {
                    return true;
                }
            }
            else if (GameMain.IsDragInsideArea(GameScreen2.ScreenWidth - GameScreen2.ButtonWidth >> 1, GameScreen2.ScreenHeight - GameScreen2.ButtonHeight, GameScreen2.ButtonWidth, GameScreen2.ButtonHeight))
            {
                return true;
            }
        }
        return false;
    }
}
