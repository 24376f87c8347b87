/*
 * A single menu button that holds a label or icon, a screen position, a hit box and a target for
 * its choice, with many variants of three jobs: drawing, per-frame pointer handling and committing
 * a choice. Preset methods write State, HitWidth and OffsetX together. State picks which tile-row
 * helper a Draw method uses, OffsetX moves the label in one State branch of each Draw method, and
 * HitWidth sizes the box the Update methods pass to GameMain. Update methods write IsPressed, and
 * every Draw method reads it to choose textures, text style and the cursor overlay. Commit methods
 * call a GameMain input or timer method and then pass Slot and Tag to Host, or to
 * GameMain.ServerScreen when Host is null; Raise methods pass a message to the Activated handler.
 */
using UnityEngine;

public class MenuButton
{
    /// <summary>
    /// Handler that every Raise method invokes with its message. It starts null, and each Raise
    /// method checks for null first, so a button with no handler assigned ignores Raise calls
    /// instead of throwing.
    /// </summary>
    public LogHandler Activated;

    /// <summary>
    /// Label for text buttons, used only when Icon is null. An empty string skips the tiled
    /// background, but the label call after it still runs. Null is not equal to string.Empty, so a
    /// button built with the parameterless constructor still gets a background.
    /// </summary>
    public string Text;

    public string[] Options;

    /// <summary>
    /// Receiver for the Commit methods. When it is null they send Slot and Tag to
    /// GameMain.ServerScreen instead. Only the first two constructors assign it.
    /// </summary>
    public IStateNotifier Host;

    /// <summary>
    /// Identifier sent with Tag by the Commit methods, and also their gate. Methods that test Slot
    /// &gt; 1 send nothing for Slot 0 or 1. Methods that test Slot &gt; 0 send nothing only for
    /// Slot 0. Negative values are dropped by both kinds.
    /// </summary>
    public int Slot;

    /// <summary>
    /// Optional sprite. When it is non-null, every Draw method draws it in place of the tile row
    /// and label and returns right after, so Text, State and OffsetX have no visible effect. No
    /// constructor sets it.
    /// </summary>
    public Texture2 Icon;

    /// <summary>
    /// Origin for drawing and for the hit box passed to GameMain, so moving the button moves where
    /// it responds as well as where it appears. Constructors without position arguments leave it
    /// and PosY at 0.
    /// </summary>
    public int PosX;

    public int PosY;

    /// <summary>
    /// Horizontal label shift added to PosX in one State branch of each Draw method; the other
    /// branch uses a constant written in that method. It starts at 0, and only the Preset methods
    /// change it.
    /// </summary>
    public int OffsetX;

    /// <summary>
    /// Width of the hit box passed to every GameMain area test in the Update methods. It starts at
    /// GameScreen2.ButtonWidth, and each Preset method overwrites it.
    /// </summary>
    public int HitWidth = GameScreen2.ButtonWidth;

    /// <summary>
    /// Height of the hit box. Nothing in this class changes it after this initializer.
    /// </summary>
    public int HitHeight = GameScreen2.ButtonHeight;

    /// <summary>
    /// IsPressed is written at the start of every Update method and read by every Draw method to
    /// pick textures, text style and the cursor overlay. It starts false.
    /// </summary>
    public bool IsPressed = false, IsEnabled = true;

    /// <summary>
    /// Payload chosen by the caller and delivered with Slot by the Commit methods. Nothing else in
    /// this class reads it.
    /// </summary>
    public object Tag;

    /// <summary>
    /// Loaded once by the static initializer. Draw methods compare Icon with this field using ==,
    /// and the result picks where, and through which call, the cursor overlay is drawn.
    /// </summary>
    public static Texture2 CloseIcon = GameMain.LoadImageAsset("/close.png");

    /// <summary>
    /// Layout selector that the Preset methods set to 0 or 1. Draw methods branch on it to pick a
    /// tile-row helper, a width, and whether the label uses OffsetX. Some methods test State == 1
    /// and others test State == 0, so any other value lands in the else branch of both kinds.
    /// </summary>
    public int State = 0;

    public static Texture2 BackIcon = GameMain.LoadImageAsset("/back.png");

    /// <summary>
    /// Use this form when a host should receive Commit calls. Tag defaults to null, and the
    /// position stays at 0,0 until PosX and PosY are set.
    /// </summary>
    public MenuButton(string text, IStateNotifier host, int slot, object tag = null)
    {
        this.Text = text;
        this.Slot = slot;
        this.Host = host;
        this.Tag = tag;
    }

    /// <summary>
    /// Same as the constructor above, but it also places the button, which fixes both where it
    /// draws and where it is hit-tested.
    /// </summary>
    public MenuButton(string text, IStateNotifier host, int slot, object tag, int posX, int posY)
    {
        this.Text = text;
        this.Slot = slot;
        this.Host = host;
        this.Tag = tag;
        this.PosX = posX;
        this.PosY = posY;
    }

    /// <summary>
    /// Leaves Host null, so the Commit methods on this button report to GameMain.ServerScreen.
    /// </summary>
    public MenuButton(string text, int slot, object tag)
    {
        this.Text = text;
        this.Slot = slot;
        this.Tag = tag;
    }

    /// <summary>
    /// Minimal form: no host, a null Tag and position 0,0.
    /// </summary>
    public MenuButton(string text, int slot)
    {
        this.Text = text;
        this.Slot = slot;
    }

    /// <summary>
    /// Positioned button with no host or tag. Commit methods send a null Tag to
    /// GameMain.ServerScreen.
    /// </summary>
    public MenuButton(string text, int slot, int posX, int posY)
    {
        this.Text = text;
        this.Slot = slot;
        this.PosX = posX;
        this.PosY = posY;
    }

    /// <summary>
    /// Leaves every field at its initializer. Text stays null, which still passes the string.Empty
    /// check in the Draw methods.
    /// </summary>
    public MenuButton()
    {
    }

    /// <summary>
    /// Preset methods write State, HitWidth and OffsetX as one unit and leave HitHeight alone; the
    /// values stay until another Preset runs. Here State 1 makes DrawOpen place the label at PosX +
    /// OffsetX, which is PosX - 57. DrawClosed uses OffsetX only for State 0, so it draws the label
    /// at its fixed PosX - 106.
    /// </summary>
    public void PresetOpen()
    {
        State = 1;
        HitWidth = -34;
        OffsetX = -57;
    }

    /// <summary>
    /// Draws the button for one frame in layers: either the icon with an optional cursor, or a
    /// tiled background followed by the label. With State 1 and not pressed, it calls DrawTileRowP
    /// with the primary textures and width -39, then DrawText at PosX + OffsetX, PosY + 6. Pressing
    /// swaps to the secondary textures and DrawTileRowQ, and the label is drawn through
    /// DrawShadowLayer one pixel lower.
    /// </summary>
    public void DrawOpen(UiDrawer drawer)
    {
        // An icon replaces everything else. The return below keeps the tile row and label from
        // being drawn as well.
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 0, true);
            // The cursor overlay appears only while the last Update call left IsPressed true.
            if (IsPressed)
            {
                // The close icon gets its cursor at a different offset, and through a different
                // draw call, than any other icon.
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture, PosX + 35,
                        PosY + 114, 2, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -105, PosY + 6, 3, false);
                }
            }

            return;
        }

        // The background is skipped for an empty label, but the label call further down is not, so
        // an empty Text still reaches DrawText or DrawShadowLayer.
        if (Text != string.Empty)
        {
            // State 0 uses DrawTileRowO and DrawTileRowK; any other value uses DrawTileRowP and
            // DrawTileRowQ. Example: State 0 and not pressed calls DrawTileRowO with width 45,
            // which places middle pieces at x - 62 and x + 51 before drawing the caps.
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowO(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 45, drawer);
                }
                else
                {
                    DrawTileRowK(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -12, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowP(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -39, drawer);
                }
                else
                {
                    DrawTileRowQ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -60, drawer);
                }
            }
        }

        // OffsetX matters here only when State is 1. State 0 fixes the label at PosX - 65,
        // whatever value the preset wrote.
        int textX = State == 1 ? PosX + OffsetX : PosX + -65;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 6, 0);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 7, 0);
        }
    }

    /// <summary>
    /// Same layered flow as DrawOpen, with different sprite calls and offsets; the icon is drawn
    /// through DrawSpriteRotatedAlt. State 0 chooses DrawTileRowR (width -131) or DrawTileRowI
    /// (106); other values choose DrawTileRowB (38) or DrawTileRowG (-9). After PresetClosed (State
    /// 0, OffsetX 58), an unpressed label is drawn at PosX + 58, PosY + 7.
    /// </summary>
    public void DrawClosed(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + -19,
                        PosY + 10, 5, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -76, PosY + -29, 3, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -131, drawer);
                }
                else
                {
                    DrawTileRowI(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 106, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowB(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 38, drawer);
                }
                else
                {
                    DrawTileRowG(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -9, drawer);
                }
            }
        }

        // Example: PresetOpen leaves State at 1, so this picks the fixed PosX - 106 and ignores
        // its OffsetX of -57.
        int textX = State == 0 ? PosX + OffsetX : PosX + -106;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 7, 2);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 0, 4);
        }
    }

    /// <summary>
    /// Passes message to the Activated handler if one is set. All the Raise methods share this
    /// body, so a handler can tell which one called it only from the message text.
    /// </summary>
    public void RaiseActivated(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// State 1 selects DrawTileRowC (76) or DrawTileRowT (-111). Otherwise DrawTileRowE draws both
    /// looks, with the primary textures at width -41 and the secondary at -3. The label uses
    /// DrawThickText in both pressed states, differing only in y offset and the last argument. It
    /// takes OffsetX only when State is 0; with State 1 it sits at PosX + 86.
    /// </summary>
    public void DrawSelected(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + 70,
                        PosY + -43, 6, true);
                }
                else
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + 65, PosY + 80, 3, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowC(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 76, drawer);
                }
                else
                {
                    DrawTileRowT(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -111, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -41, drawer);
                }
                else
                {
                    DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -3, drawer);
                }
            }
        }

        int textX = State == 0 ? PosX + OffsetX : PosX + 86;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 1, 2);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 3, 8);
        }
    }

    /// <summary>
    /// State 0 with OffsetX 58. DrawClosed, DrawSelected and the other methods that use OffsetX for
    /// State 0 put the label at PosX + 58, while DrawOpen falls back to PosX - 65.
    /// </summary>
    public void PresetClosed()
    {
        State = 0;
        HitWidth = -15;
        OffsetX = 58;
    }

    /// <summary>
    /// The tile-row helpers share one shape: repeat the middle texture in a loop, add a partial
    /// middle piece sized by a remainder, then draw the left cap at x and the right cap offset from
    /// x + width. Each helper has its own start, step, divisor and cap offsets. In C# the sign of %
    /// follows the dividend, so width % -82 equals width % 82 for positive widths and is never
    /// positive for negative ones. Example from DrawFocused, width -76: -24 &gt; -122, so no middle
    /// pieces are drawn; the remainder -76 is skipped; and the right cap lands at x - 176.
    /// </summary>
    public static void DrawTileRowA(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -24; offset <= width - 46;
            offset += 106)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % -82;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 1, 1, remainder, -119, 1,
                x + width - 337 - remainder, y, 0,
                false);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, false);
        drawer.DrawSpriteCentered(right, x + width - 100,
            y, 1, false);
    }

    /// <summary>
    /// State 0, HitWidth 54, OffsetX 26. DrawClosed would draw the label at PosX + 26, while
    /// DrawOpen uses its fixed PosX - 65.
    /// </summary>
    public void PresetHidden()
    {
        State = 0;
        HitWidth = 54;
        OffsetX = 26;
    }

    /// <summary>
    /// Per-frame input step. It clears IsPressed, asks GameMain.IsPointerInArea about the hit box,
    /// and inside that test plays SoundCode61 when the pointer is released with a tap pending.
    /// IsPressed ends false on every path, so Draw methods show the unpressed look after this call.
    /// </summary>
    public bool UpdatePressedOff()
    {
        IsPressed = false;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1241f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// State 1 with OffsetX 68. DrawOpen, DrawFocused and the other methods that use OffsetX for
    /// State 1 place the label at PosX + 68. DrawSelected uses OffsetX only for State 0, so it
    /// draws at PosX + 86.
    /// </summary>
    public void PresetSelected()
    {
        State = 1;
        HitWidth = -11;
        OffsetX = 68;
    }

    /// <summary>
    /// Same body as RaiseActivated; the handler receives only message.
    /// </summary>
    public void RaiseRefreshed(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Sets IsPressed true before the GameMain.IsNotInsideArea test and again on pointer down, so
    /// the button reads as pressed after every call. Inside the test, a release with a tap pending
    /// plays SoundCode61 before the method returns.
    /// </summary>
    public bool UpdatePressedOn()
    {
        IsPressed = true;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1143f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// IsPressed is cleared, then set only while the pointer is down and GameMain.IsAreaFree
    /// accepts the hit box, so it follows the held pointer frame by frame. A release with a tap
    /// pending plays SoundCode61 with this method's own float argument.
    /// </summary>
    public bool UpdateHoverOn()
    {
        IsPressed = false;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 368f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Commit methods share one sequence: a GameMain call first, then delivery of Slot and Tag if
    /// Slot passes the threshold. Here GameMain.LockInput runs before the check, so a Slot of 0 or
    /// 1 still locks input even though nothing is delivered. Example: Slot 3 with Host set calls
    /// Host.Notify(3, Tag); with Host null it calls GameMain.ServerScreen.OnEventReceived(3, Tag).
    /// </summary>
    public void CommitSelection()
    {
        GameMain.LockInput();
        if (Slot > 1)
        {
            // Host takes priority. The server screen is used only when no host was given.
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// The loop bound is width + 29 and the step is 127. Example from DrawBordered, width 73: one
    /// middle piece at x + 7 (the next, 134, exceeds 102). The remainder 73 % -52 = 21 passes the
    /// &gt; 1 test and draws a scaled piece at x + 73 - 68 - 21 = x - 16. The right cap then goes
    /// to x - 812.
    /// </summary>
    public static void DrawTileRowB(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 7; offset <= width - -29;
            offset += 127)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % -52;
        if (remainder > 1)
        {
            drawer.DrawScaledSprite(middle, 1, 0, remainder, 123, 0,
                x + width - 68 - remainder, y, 1,
                false);
        }

        drawer.DrawSpriteCentered(left, x, y, 1, true);
        drawer.DrawSpriteWithFlags(right, x + width - 885,
            y, 0, false);
    }

    /// <summary>
    /// The icon is drawn through DrawSpriteWithFlags. State 0 selects DrawTileRowN (9) or
    /// DrawTileRowH (98); other values select DrawTileRowA (-76) or DrawTileRowO (-88). Both label
    /// branches use DrawShadowLayer. The label takes OffsetX only for State 1 and otherwise sits at
    /// PosX + 29.
    /// </summary>
    public void DrawFocused(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteWithFlags(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + -73,
                        PosY + -106, 2, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + 116, PosY + 109, 8, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 9, drawer);
                }
                else
                {
                    DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 98, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowA(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -76, drawer);
                }
                else
                {
                    DrawTileRowO(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -88, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + 29;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 2, 7);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 7, 2);
        }
    }

    /// <summary>
    /// Same flow as CommitSelection, but GameMain.ResetInputForIdle replaces LockInput. Slot must
    /// be above 1, and the fallback is ServerScreen.OnEventReceived.
    /// </summary>
    public void CommitCancel()
    {
        GameMain.ResetInputForIdle();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Uses % 8 for the partial piece and draws both caps through DrawSpriteCentered. Example from
    /// DrawSelected, width 76: middle pieces at x - 119, x - 78 and x - 37 (the next, 4, would
    /// exceed -8). The remainder 4 gives a scaled piece at x - 1470, and the right cap sits at x -
    /// 361.
    /// </summary>
    public static void DrawTileRowC(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -119; offset <= width - 84;
            offset += 41)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 8;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 1, remainder, 9, 1,
                x + width - 1542 - remainder, y, 0,
                true);
        }

        drawer.DrawSpriteCentered(left, x, y, 1,
            false);
        drawer.DrawSpriteCentered(right, x + width - 437,
            y, 1, false);
    }

    /// <summary>
    /// Starts at 109 with a step of 95, and tests width % -81 against &gt; 1. Example from
    /// DrawGlowing, width 158: one middle piece at x + 109; the remainder 77 draws a scaled piece
    /// at x + 158 - 1769 - 77 = x - 1688; the right cap lands at x - 1613. Negative widths such as
    /// -59 give no middle pieces and a non-positive remainder, so only the caps are drawn.
    /// </summary>
    public static void DrawTileRowD(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 109; offset <= width - 26;
            offset += 95)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 0, true);
        }

        int remainder = width % -81;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaled(middle, 0, 0, remainder, 121, 0,
                x + width - 1769 - remainder, y, 1,
                false);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, true);
        drawer.DrawSpriteWithFlags(right, x + width - 1771,
            y, 1, false);
    }

    /// <summary>
    /// Uses GameMain.IsInsideArea. IsPressed is cleared, and the pointer-down branch writes false
    /// again, so it ends false. A release with a tap pending inside the area plays SoundCode61.
    /// </summary>
    public bool UpdateHoverOff()
    {
        IsPressed = false;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1871f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true only when GameMain.IsPointerInArea accepts the hit box and the pointer is
    /// released with a tap pending, after playing SoundCode61; all other frames return false.
    /// IsPressed is set true on entry, so it stays true even when the pointer is elsewhere.
    /// </summary>
    public bool UpdatePressedHold()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1637f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// State 1 with OffsetX -125. Methods that use OffsetX for State 1, such as DrawOpen, draw the
    /// label at PosX - 125. DrawDisabled uses OffsetX only for State 0, so it draws the label at
    /// PosX - 123.
    /// </summary>
    public void PresetDisabled()
    {
        State = 1;
        HitWidth = -12;
        OffsetX = -125;
    }

    /// <summary>
    /// State 1 uses DrawTileRowD for both looks, at width 92 unpressed and -59 pressed. State 0
    /// uses DrawTileRowF (16) or DrawTileRowN (-54). Unpressed labels go through DrawShadowLayer
    /// and pressed ones through DrawText, the reverse of DrawOpen. The label uses OffsetX only for
    /// State 0.
    /// </summary>
    public void DrawDisabled(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 0, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + 79,
                        PosY + -81, 1, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -10, PosY + -87, 4, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 92, drawer);
                }
                else
                {
                    DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -59, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowF(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 16, drawer);
                }
                else
                {
                    DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -54, drawer);
                }
            }
        }

        int textX = State == 0 ? PosX + OffsetX : PosX + -123;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 4, 5);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 8, 3);
        }
    }

    /// <summary>
    /// Middle pieces go through DrawSpriteCentered with a small step of 22 and a bound of width +
    /// 128, so even small widths draw several. Example from DrawPressed, width 20: pieces at x +
    /// 60, 82, 104, 126 and 148 (148 equals the bound). The remainder 20 % -49 = 20 draws a scaled
    /// piece at x - 1442, and the right cap goes to x - 744.
    /// </summary>
    public static void DrawTileRowE(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 60; offset <= width - -128;
            offset += 22)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % -49;
        if (remainder > 1)
        {
            drawer.DrawScaledSprite(middle, 1, 0, remainder, -10, 0,
                x + width - 1442 - remainder, y, 1,
                true);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, true);
        drawer.DrawSpriteWithFlags(right, x + width - 764,
            y, 1, false);
    }

    /// <summary>
    /// Calls GameMain.ResetInputFlags. Then, for Slot above 1, it notifies Host, or without one
    /// calls GameMain.ServerScreen.OnNotified rather than OnEventReceived.
    /// </summary>
    public void CommitAction()
    {
        GameMain.ResetInputFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseSubmitted(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same effect as CommitSelection: lock input, then deliver Slot and Tag to Host, or to
    /// ServerScreen.OnEventReceived, when Slot is above 1.
    /// </summary>
    public void CommitChoice()
    {
        GameMain.LockInput();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 0, HitWidth 25, OffsetX 15. Methods that use OffsetX for State 0, such as DrawClosed,
    /// draw the label at PosX + 15.
    /// </summary>
    public void PresetWide()
    {
        State = 0;
        HitWidth = 25;
        OffsetX = 15;
    }

    /// <summary>
    /// State 0 with OffsetX -104, so DrawClosed, DrawSelected, DrawInset and the other methods that
    /// use OffsetX for State 0 place the label at PosX - 104.
    /// </summary>
    public void PresetNarrow()
    {
        State = 0;
        HitWidth = -163;
        OffsetX = -104;
    }

    /// <summary>
    /// Same steps as CommitAction: reset the input flags, then fall back to OnNotified for Slot
    /// above 1.
    /// </summary>
    public void CommitAltAction()
    {
        GameMain.ResetInputFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 0 chooses DrawTileRowN (38) or DrawTileRowE (20); other values choose DrawTileRowG
    /// (22) or DrawTileRowQ (-122). The label uses OffsetX for State 1 and PosX - 57 for State 0.
    /// It switches from DrawShadowLayer to DrawThickText when pressed, at the same y offset.
    /// </summary>
    public void DrawPressed(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 0,
                false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + -6,
                        PosY + -89, 6, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + 63, PosY + 7, 3, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 38, drawer);
                }
                else
                {
                    DrawTileRowE(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 20, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowG(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 22, drawer);
                }
                else
                {
                    DrawTileRowQ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -122, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + -57;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 6, 3);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 6, 6);
        }
    }

    /// <summary>
    /// Returns true only after GameMain.IsInsideArea accepts the hit box and a tap completes,
    /// playing SoundCode61 first; otherwise it returns false. IsPressed is true on entry and stays
    /// true on every path.
    /// </summary>
    public bool UpdatePressedHover()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1346f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The label test is State != 0 ? fixed : OffsetX, so OffsetX applies for State 0 and any
    /// non-zero State draws at PosX - 122. The tile test is State == 1: it picks DrawTileRowN
    /// (-179) or DrawTileRowP (-184), and other values pick DrawTileRowD (-41) or DrawTileRowF
    /// (94). A State of 2 would therefore get the D/F rows together with the fixed label position.
    /// </summary>
    public void DrawActive(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 0, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + 24,
                        PosY + 118, 2, true);
                }
                else
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + -36, PosY + 94, 1, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -179, drawer);
                }
                else
                {
                    DrawTileRowP(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -184, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -41, drawer);
                }
                else
                {
                    DrawTileRowF(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 94, drawer);
                }
            }
        }

        int textX = State != 0 ? PosX + -122 : PosX +
            OffsetX;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 3, 4);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX,
                PosY + 1, 7);
        }
    }

    /// <summary>
    /// State 1 with OffsetX 23. DrawLocked uses OffsetX only for State 0, so after this preset it
    /// draws the label at PosX + 90.
    /// </summary>
    public void PresetLocked()
    {
        State = 1;
        HitWidth = -133;
        OffsetX = 23;
    }

    /// <summary>
    /// State 1, HitWidth 68, OffsetX 38. DrawOpen, DrawStacked and the other methods that use
    /// OffsetX for State 1 draw the label at PosX + 38.
    /// </summary>
    public void PresetUnlocked()
    {
        State = 1;
        HitWidth = 68;
        OffsetX = 38;
    }

    /// <summary>
    /// Calls GameMain.ResetTimerFlags instead of an input method, then for Slot above 1 notifies
    /// Host or ServerScreen.OnNotified.
    /// </summary>
    public void CommitCloseAction()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Uses DrawTileRowM in all four branches. Pressing changes only the texture set: State 1 draws
    /// width 160 either way, other States draw width 76, and the label call is the same DrawText in
    /// both branches. The label goes at OffsetX for State 1 and at PosX + 38 otherwise.
    /// </summary>
    public void DrawStacked(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteWithFlags(Icon, PosX, PosY, 0, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture, PosX + 11,
                        PosY + 11, 3, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + 17, PosY + 11, 3, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowM(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 160, drawer);
                }
                else
                {
                    DrawTileRowM(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 160, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowM(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 76, drawer);
                }
                else
                {
                    DrawTileRowM(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 76, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + 38;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 7, 2);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 7, 2);
        }
    }

    /// <summary>
    /// State 1 with OffsetX 80. DrawStacked then draws its 160-wide row and places the label at
    /// PosX + 80.
    /// </summary>
    public void PresetCompact()
    {
        State = 1;
        HitWidth = -200;
        OffsetX = 80;
    }

    /// <summary>
    /// State 1 chooses DrawTileRowE (97) or DrawTileRowN (166); other values choose DrawTileRowK
    /// (0) or DrawTileRowF (-112). Example, State 0 and unpressed: DrawTileRowK with width 0 draws
    /// one middle piece at x - 38 and skips the partial piece, since 0 % -32 is 0. The label then
    /// lands at PosX + 47 through DrawShadowLayer.
    /// </summary>
    public void DrawFlipped(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 1, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture, PosX + -22,
                        PosY + 46, 2, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -117,
                        PosY + -36, 4, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 97, drawer);
                }
                else
                {
                    DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 166, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 0, drawer);
                }
                else
                {
                    DrawTileRowF(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -112, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + 47;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX,
                PosY + 6, 7);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX,
                PosY + 3, 6);
        }
    }

    /// <summary>
    /// State 1, HitWidth 117, OffsetX 29. DrawFlipped would then place the label at PosX + 29.
    /// </summary>
    public void PresetExpanded()
    {
        State = 1;
        HitWidth = 117;
        OffsetX = 29;
    }

    /// <summary>
    /// State 1 with OffsetX -79, which methods such as DrawCaptioned apply to the label for State
    /// 1.
    /// </summary>
    public void PresetPinned()
    {
        State = 1;
        HitWidth = -161;
        OffsetX = -79;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseCancelled(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseConfirmed(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// The step is 105, and the bound is width - 105. Example from DrawActive, width 94: pieces at
    /// x - 116 and x - 11 (the bound -11 is inclusive). The remainder 94 % 37 = 20 draws a scaled
    /// piece at x - 191, and the right cap goes to x - 691.
    /// </summary>
    public static void DrawTileRowF(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -116; offset <= width - 105;
            offset += 105)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 37;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaled(middle, 0, 0, remainder, 114, 0,
                x + width - 265 - remainder, y, 0,
                false);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, true);
        drawer.DrawSpriteWithFlags(right, x + width - 785,
            y, 1, true);
    }

    /// <summary>
    /// State 0 with OffsetX -122. DrawActive uses OffsetX for State 0, so it draws the label at
    /// PosX - 122, the same x as its fixed branch.
    /// </summary>
    public void PresetMinimal()
    {
        State = 0;
        HitWidth = -16;
        OffsetX = -122;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseOpened(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Resets timer flags, then delivers for any Slot above 0, so Slot 1 is delivered here but not
    /// by CommitOrderedB. The fallback is ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedA()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Resets input flags, then delivers only for Slot above 1, with ServerScreen.OnMessageIgnored
    /// as the fallback.
    /// </summary>
    public void CommitOrderedB()
    {
        GameMain.ResetInputFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// IsPressed is cleared, set while the pointer is down inside the GameMain.IsAreaFree test, and
    /// true is returned only for a tap completed there, after SoundCode61 plays. A caller can
    /// commit on a true result and draw the pressed look from IsPressed on other frames.
    /// </summary>
    public bool UpdateHoverRelease()
    {
        IsPressed = false;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 228f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same as CommitCloseAction: timer reset, then the OnNotified fallback when Slot is above 1.
    /// </summary>
    public void CommitOrderedC()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Input-flag reset, then delivery for Slot above 0 with OnMessageIgnored as the fallback. It
    /// matches CommitOrderedB except that Slot 1 is also delivered.
    /// </summary>
    public void CommitOrderedD()
    {
        GameMain.ResetInputFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 1, HitWidth 38, OffsetX -23. Methods that use OffsetX for State 1 draw the label at
    /// PosX - 23.
    /// </summary>
    public void PresetHalf()
    {
        State = 1;
        HitWidth = 38;
        OffsetX = -23;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseClosed(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same shape as UpdateHoverRelease, but with GameMain.IsNotInsideArea as the area test and its
    /// own sound argument.
    /// </summary>
    public bool UpdatePressedRelease()
    {
        IsPressed = false;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 112f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// State 0 with OffsetX -68. DrawGhosted, which uses OffsetX for State 0, would draw the label
    /// at PosX - 68.
    /// </summary>
    public void PresetDefault()
    {
        State = 0;
        HitWidth = -126;
        OffsetX = -68;
    }

    /// <summary>
    /// Sets IsPressed true, then clears it while the pointer is down inside GameMain.IsAreaFree, so
    /// it reads true whenever the pointer is not held there. A tap completed there plays
    /// SoundCode61 and returns false; every other frame returns true.
    /// </summary>
    public bool UpdateHoverHold()
    {
        IsPressed = true;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 703f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 0 chooses DrawTileRowK (87) or DrawTileRowN (-66); other values choose DrawTileRowI
    /// (85) or DrawTileRowT (-70). The label uses OffsetX for State 0 and PosX - 85 otherwise,
    /// drawn with DrawThickText unpressed and DrawShadowLayer pressed. Example, DrawTileRowK at
    /// width 87: middle pieces at x - 38 and x + 80, and the remainder 87 % -32 = 23 draws a scaled
    /// piece at x - 535.
    /// </summary>
    public void DrawHighlighted(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 0, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + 114,
                        PosY + -49, 6, false);
                }
                else
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + -5, PosY + -51, 3, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 87, drawer);
                }
                else
                {
                    DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -66, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowI(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 85, drawer);
                }
                else
                {
                    DrawTileRowT(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -70, drawer);
                }
            }
        }

        int textX = State == 0 ? PosX + OffsetX : PosX + -85;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 5, 1);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 1, 7);
        }
    }

    /// <summary>
    /// Returns false exactly when a tap completes inside GameMain.IsNotInsideArea, after
    /// SoundCode61; all other frames return true. IsPressed is true only while the pointer is down
    /// inside the area.
    /// </summary>
    public bool UpdateFocusOff()
    {
        IsPressed = false;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1868f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 1 chooses DrawTileRowG (-73) or DrawTileRowC (176); other values choose DrawTileRowV
    /// (-55) or DrawTileRowR (-60). The label uses OffsetX for State 0 and PosX + 90 otherwise,
    /// through DrawText when up and DrawThickText when pressed.
    /// </summary>
    public void DrawLocked(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteWithFlags(Icon, PosX, PosY, 0, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + -116,
                        PosY + -72, 4, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + 51, PosY + 51, 0, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowG(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -73, drawer);
                }
                else
                {
                    DrawTileRowC(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 176, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowV(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -55, drawer);
                }
                else
                {
                    DrawTileRowR(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -60, drawer);
                }
            }
        }

        int textX = State == 0 ? PosX + OffsetX : PosX + 90;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 1, 6);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 3, 6);
        }
    }

    /// <summary>
    /// IsPressed starts true and is cleared while the pointer is down inside GameMain.IsInsideArea.
    /// The result is true only for a tap completed there, after SoundCode61.
    /// </summary>
    public bool UpdateFocusOn()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 163f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Begins at 109 with a bound of width + 41, so widths below 68 draw no middle pieces. Example
    /// from DrawPressed, width 22: no pieces; the remainder 22 % -9 = 4 draws a scaled piece at x +
    /// 22 - 663 - 4 = x - 645; the right cap lands at x - 1834.
    /// </summary>
    public static void DrawTileRowG(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 109; offset <= width - -41;
            offset += 80)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % -9;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaled(middle, 0, 1, remainder, 53, 0,
                x + width - 663 - remainder, y, 1,
                true);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, true);
        drawer.DrawSpriteCentered(right, x + width - 1856,
            y, 0, true);
    }

    /// <summary>
    /// IsPressed is true on every path. Inside GameMain.IsPointerInArea, a completed tap plays
    /// SoundCode61 and returns false; otherwise the method returns true.
    /// </summary>
    public bool UpdateFocusHold()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1490f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 1 with OffsetX 90. DrawBlinking and the other methods that use OffsetX for State 1
    /// draw the label at PosX + 90.
    /// </summary>
    public void PresetTall()
    {
        State = 1;
        HitWidth = -26;
        OffsetX = 90;
    }

    /// <summary>
    /// Locks input, then delivers for Slot above 0, falling back to ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedE()
    {
        GameMain.LockInput();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same behavior as UpdateFocusHold, with a different sound argument.
    /// </summary>
    public bool UpdateFocusRelease()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 42f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 0 with OffsetX 107. DrawClosed and the other methods that use OffsetX for State 0 draw
    /// the label at PosX + 107.
    /// </summary>
    public void PresetShort()
    {
        State = 0;
        HitWidth = -78;
        OffsetX = 107;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseLoaded(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same as CommitAction: ResetInputFlags, then the OnNotified fallback for Slot above 1.
    /// </summary>
    public void CommitOrderedF()
    {
        GameMain.ResetInputFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Both caps use DrawSpriteWithFlags, and the right one sits only 23 left of x + width. Example
    /// from DrawGhosted, width 113: one middle piece at x - 93 (the next, -1, exceeds -8). The
    /// remainder 113 % 84 = 29 draws a scaled piece at x - 391, and the right cap sits at x + 90.
    /// </summary>
    public static void DrawTileRowV(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -93; offset <= width - 121;
            offset += 92)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 0, true);
        }

        int remainder = width % 84;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 1, 0, remainder, -118, 0,
                x + width - 475 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteWithFlags(right, x + width - 23,
            y, 0, false);
    }

    /// <summary>
    /// Timer reset, then delivery for Slot above 0 with OnEventReceived as the fallback.
    /// </summary>
    public void CommitOrderedG()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 0, HitWidth 61, OffsetX -76. Methods that use OffsetX for State 0 draw the label at
    /// PosX - 76.
    /// </summary>
    public void PresetFull()
    {
        State = 0;
        HitWidth = 61;
        OffsetX = -76;
    }

    /// <summary>
    /// Locks input, then sends any Slot above 0 to Host or ServerScreen.OnEventReceived. Unlike
    /// CommitSelection, Slot 1 is delivered.
    /// </summary>
    public void CommitOrderedH()
    {
        GameMain.LockInput();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// IsPressed starts true and is cleared while the pointer is down inside GameMain.IsInsideArea.
    /// A tap completed there returns false after SoundCode61; other frames return true.
    /// </summary>
    public bool UpdateFocusTrail()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 16f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 0 with OffsetX 122. Methods that use OffsetX for State 0 draw the label at PosX + 122.
    /// </summary>
    public void PresetSplit()
    {
        State = 0;
        HitWidth = -155;
        OffsetX = 122;
    }

    /// <summary>
    /// IsPressed ends false on every path. Inside GameMain.IsInsideArea, a completed tap plays
    /// SoundCode61.
    /// </summary>
    public bool UpdateHoverTrail()
    {
        IsPressed = false;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1166f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// The left cap is drawn through DrawSpriteWithFlags and the right through DrawSpriteCentered.
    /// Example from DrawRaised, width 44: middle pieces at x + 48 and x + 91 against a bound of
    /// 111. The remainder 44 % 28 = 16 draws a scaled piece at x - 1605, and the right cap goes to
    /// x - 1613.
    /// </summary>
    public static void DrawTileRowH(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 48; offset <= width - -67;
            offset += 43)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % 28;
        if (remainder > 1)
        {
            drawer.DrawScaledSprite(middle, 0, 0, remainder, -109, 0,
                x + width - 1633 - remainder, y, 0,
                false);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteCentered(right, x + width - 1657,
            y, 1, false);
    }

    /// <summary>
    /// State 0, HitWidth 68, OffsetX 120. DrawInset would then draw the label at PosX + 120.
    /// </summary>
    public void PresetCentered()
    {
        State = 0;
        HitWidth = 68;
        OffsetX = 120;
    }

    /// <summary>
    /// Same pattern as UpdatePressedRelease: IsPressed follows the held pointer inside
    /// GameMain.IsNotInsideArea, and true means a tap completed there.
    /// </summary>
    public bool UpdatePressedTrail()
    {
        IsPressed = false;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1205f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Locks input, then sends any Slot above 0 to Host or ServerScreen.OnNotified.
    /// </summary>
    public void CommitOrderedI()
    {
        GameMain.LockInput();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseRenamed(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseReset(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsNotInsideArea plays
    /// SoundCode61 and returns false; otherwise the method returns true.
    /// </summary>
    public bool UpdateHoverArmed()
    {
        IsPressed = true;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 986f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// ResetInputFlags, then any Slot above 0 goes to Host or ServerScreen.OnEventReceived.
    /// </summary>
    public void CommitOrderedJ()
    {
        GameMain.ResetInputFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsInsideArea plays
    /// SoundCode61.
    /// </summary>
    public bool UpdateFocusArmed()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 402f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// State 0 chooses DrawTileRowR (-167) or DrawTileRowI (46). Other values use DrawTileRowU for
    /// both looks, at width -115 unpressed and 72 pressed. The label uses OffsetX for State 1 and
    /// PosX + 115 otherwise.
    /// </summary>
    public void DrawBlinking(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture, PosX + 79,
                        PosY + 83, 5, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -98, PosY + 92, 5, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -167, drawer);
                }
                else
                {
                    DrawTileRowI(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 46, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowU(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -115, drawer);
                }
                else
                {
                    DrawTileRowU(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 72, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + 115;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 4, 4);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 7, 0);
        }
    }

    /// <summary>
    /// ResetInputForIdle, then any Slot above 0 goes to Host or ServerScreen.OnEventReceived.
    /// CommitCancel does the same but needs Slot above 1.
    /// </summary>
    public void CommitOrderedK()
    {
        GameMain.ResetInputForIdle();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same as UpdateHoverOff, with another sound argument: IsPressed ends false, and a tap
    /// completed inside GameMain.IsInsideArea plays SoundCode61.
    /// </summary>
    public bool UpdateFocusDrop()
    {
        IsPressed = false;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1437f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Timer reset, then the OnNotified fallback for Slot above 1; the same steps as
    /// CommitOrderedC.
    /// </summary>
    public void CommitOrderedL()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseChanged(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// State 1 with OffsetX -46. Methods that use OffsetX for State 1 draw the label at PosX - 46.
    /// </summary>
    public void PresetSmall()
    {
        State = 1;
        HitWidth = -159;
        OffsetX = -46;
    }

    /// <summary>
    /// State 0, HitWidth 122, OffsetX 78. DrawInset would then draw the label at PosX + 78.
    /// </summary>
    public void PresetLarge()
    {
        State = 0;
        HitWidth = 122;
        OffsetX = 78;
    }

    /// <summary>
    /// State 0, HitWidth 80, OffsetX 48. Methods that use OffsetX for State 0 draw the label at
    /// PosX + 48.
    /// </summary>
    public void PresetRest()
    {
        State = 0;
        HitWidth = 80;
        OffsetX = 48;
    }

    /// <summary>
    /// Start 2, step 36 and a bound of width + 71; the partial test uses % 127. Example from
    /// DrawBlinking, width 46: pieces at x + 2, 38, 74 and 110. The remainder 46 draws a scaled
    /// piece at x - 638, and the right cap lands at x - 325.
    /// </summary>
    public static void DrawTileRowI(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 2; offset <= width - -71;
            offset += 36)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 127;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaled(middle, 0, 1, remainder, -123, 1,
                x + width - 638 - remainder, y, 0,
                false);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 0, false);
        drawer.DrawSpriteWithFlags(right, x + width - 371,
            y, 0, true);
    }

    /// <summary>
    /// IsPressed stays true on every path. A tap completed inside GameMain.IsPointerInArea plays
    /// SoundCode61.
    /// </summary>
    public bool UpdatePressedFall()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1355f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// State 0 with OffsetX -42. Methods that use OffsetX for State 0 draw the label at PosX - 42.
    /// </summary>
    public void PresetReset()
    {
        State = 0;
        HitWidth = -106;
        OffsetX = -42;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseValidated(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Same layout steps, with start 54, step 48 and a &gt; 0 test on width % 115. Example, width
    /// 100: pieces at x + 54, 102 and 150 (bound 153), a scaled piece at x + 100 - 1236 - 100 = x -
    /// 1236, and the right cap at x + 67.
    /// </summary>
    public static void DrawTileRowJ(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 54; offset <= width - -53;
            offset += 48)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 115;
        if (remainder > 0)
        {
            drawer.DrawScaledSprite(middle, 1, 1, remainder, 3, 0,
                x + width - 1236 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteWithFlags(right, x + width - 33,
            y, 1, false);
    }

    /// <summary>
    /// State 0 with OffsetX 0, so methods that use OffsetX for State 0, such as DrawClosed, draw
    /// the label at PosX itself.
    /// </summary>
    public void PresetZero()
    {
        State = 0;
        HitWidth = -118;
        OffsetX = 0;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseFocused(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// Uses GameMain.IsPointerInArea. IsPressed mirrors pointer-down inside the hit box, and true
    /// marks a completed tap, after SoundCode61.
    /// </summary>
    public bool UpdatePressedLatch()
    {
        IsPressed = false;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 10f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsAreaFree plays
    /// SoundCode61.
    /// </summary>
    public bool UpdateHoverLatch()
    {
        IsPressed = true;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 794f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Bound width + 3 and step 118. Example from DrawOpen pressed, width -12: one middle piece at
    /// x - 38 (since -38 &lt;= -9). The remainder -12 is skipped, and the right cap lands at x -
    /// 1612.
    /// </summary>
    public static void DrawTileRowK(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -38; offset <= width - -3;
            offset += 118)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % -32;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 1, remainder, -64, 1,
                x + width - 599 - remainder, y, 1,
                true);
        }

        drawer.DrawSpriteCentered(left, x, y, 1, false);
        drawer.DrawSpriteCentered(right, x + width - 1600,
            y, 0, true);
    }

    /// <summary>
    /// Starts at 86 with a bound of width - 99, so widths under 185 draw no middle pieces. Its
    /// callers pass -75 and -68. For -68, the remainder -68 % 57 = -11 fails the &gt; 1 test, so
    /// only the left cap at x and the right cap at x - 1074 are drawn.
    /// </summary>
    public static void DrawTileRowL(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 86; offset <= width - 99;
            offset += 85)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % 57;
        if (remainder > 1)
        {
            drawer.DrawScaledSprite(middle, 0, 1, remainder, 38, 1,
                x + width - 1334 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteCentered(right, x + width - 1006,
            y, 0, false);
    }

    /// <summary>
    /// IsPressed starts true and is cleared while the pointer is held down inside
    /// GameMain.IsNotInsideArea. A completed tap there plays SoundCode61.
    /// </summary>
    public bool UpdateFocusLatch()
    {
        IsPressed = true;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1808f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// State 1 chooses DrawTileRowD (158) or DrawTileRowA (-2); other values choose DrawTileRowH
    /// (8) or DrawTileRowN (-51). The label uses OffsetX for State 1 and PosX - 1 otherwise, with
    /// DrawShadowLayer unpressed and DrawThickText pressed.
    /// </summary>
    public void DrawGlowing(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + -127,
                        PosY + 0, 0, true);
                }
                else
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + 4,
                        PosY + -62, 5, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 158, drawer);
                }
                else
                {
                    DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -2, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowH(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 8, drawer);
                }
                else
                {
                    DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -51, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX :
            PosX + -1;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX,
                PosY + 7, 6);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX,
                PosY + 1, 7);
        }
    }

    /// <summary>
    /// The label test is State != 1 ? fixed : OffsetX, which gives the same result as DrawOpen's
    /// State == 1 test: OffsetX for State 1 and PosX - 39 otherwise. State 0 picks DrawTileRowB
    /// (-55) or DrawTileRowF (-35); other values pick DrawTileRowF (-106) or DrawTileRowS (47).
    /// Both label branches use DrawThickText.
    /// </summary>
    public void DrawShadowed(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + 99,
                        PosY + -111, 7, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -4,
                        PosY + -35, 8, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowB(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -55, drawer);
                }
                else
                {
                    DrawTileRowF(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -35, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowF(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -106, drawer);
                }
                else
                {
                    DrawTileRowS(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 47, drawer);
                }
            }
        }

        int textX = State != 1 ? PosX + -39 : PosX +
            OffsetX;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX,
                PosY + 2, 1);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX,
                PosY + 7, 0);
        }
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsAreaFree plays
    /// SoundCode61 and returns false; otherwise the method returns true.
    /// </summary>
    public bool UpdateHoverFall()
    {
        IsPressed = true;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 458f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// State 1, HitWidth 143, OffsetX -128. Methods that use OffsetX for State 1 draw the label at
    /// PosX - 128.
    /// </summary>
    public void PresetFloating()
    {
        State = 1;
        HitWidth = 143;
        OffsetX = -128;
    }

    /// <summary>
    /// State 1 chooses DrawTileRowF (-152) or DrawTileRowI (-116); other values choose DrawTileRowB
    /// (73) or DrawTileRowT (-80). The label goes at OffsetX for State 1 or PosX - 50 otherwise. It
    /// is drawn with DrawShadowLayer at PosY when up, and with DrawThickText 8 lower when pressed.
    /// </summary>
    public void DrawBordered(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 0,
                true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + -61,
                        PosY + 76, 2, true);
                }
                else
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + -124,
                        PosY + 51, 1, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowF(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -152, drawer);
                }
                else
                {
                    DrawTileRowI(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -116, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowB(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 73, drawer);
                }
                else
                {
                    DrawTileRowT(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -80, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + -50;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX,
                PosY + 0, 8);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX,
                PosY + 8, 3);
        }
    }

    /// <summary>
    /// State 0, HitWidth 82, OffsetX 32. Methods that use OffsetX for State 0 draw the label at
    /// PosX + 32.
    /// </summary>
    public void PresetFaded()
    {
        State = 0;
        HitWidth = 82;
        OffsetX = 32;
    }

    /// <summary>
    /// Locks input, then for Slot above 1 notifies Host or falls back to
    /// ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedM()
    {
        GameMain.LockInput();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseSaved(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// ResetInputForIdle, then for Slot above 1 notifies Host or falls back to
    /// ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedN()
    {
        GameMain.ResetInputForIdle();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Uses 10 for the start, step, divisor and right-cap inset. Example from DrawStacked, width
    /// 76: middle pieces at x + 10 through x + 50 (bound 56), the remainder 6 draws a scaled piece
    /// at x + 60, and the right cap sits at x + 66. At width 160 the remainder is 0, so fourteen
    /// pieces from x + 10 to x + 140 and a cap at x + 150 make up the row.
    /// </summary>
    public static void DrawTileRowM(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 10; offset <= width - 20;
            offset += 10)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 0, true);
        }

        int remainder = width % 10;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 0, remainder, 24, 0,
                x + width - 10 - remainder, y, 0,
                true);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 0, true);
        drawer.DrawSpriteWithFlags(right, x + width - 10,
            y, 0, true);
    }

    /// <summary>
    /// State 0 with OffsetX 95. Methods that use OffsetX for State 0 draw the label at PosX + 95.
    /// </summary>
    public void PresetOutline()
    {
        State = 0;
        HitWidth = -131;
        OffsetX = 95;
    }

    /// <summary>
    /// State 1 with OffsetX -120. Methods that use OffsetX for State 1 draw the label at PosX -
    /// 120.
    /// </summary>
    public void PresetGhost()
    {
        State = 1;
        HitWidth = -1;
        OffsetX = -120;
    }

    /// <summary>
    /// The label test is State != 1 ? PosX + 81 : OffsetX, so only State 1 uses OffsetX. State 0
    /// picks DrawTileRowD (-183) or DrawTileRowN (112); other values pick DrawTileRowV (19) or
    /// DrawTileRowH (44). Both label branches use DrawText at PosY, differing only in the last
    /// argument.
    /// </summary>
    public void DrawRaised(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 1, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + -68,
                        PosY + 95, 0, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture, PosX + 93,
                        PosY + -107, 6, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowD(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -183, drawer);
                }
                else
                {
                    DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 112, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowV(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 19, drawer);
                }
                else
                {
                    DrawTileRowH(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 44, drawer);
                }
            }
        }

        int textX = State != 1 ? PosX + 81 : PosX +
            OffsetX;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX,
                PosY + 0, 1);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX,
                PosY + 0, 5);
        }
    }

    /// <summary>
    /// State 1 picks DrawTileRowK (-142) or DrawTileRowM (-116); other values pick DrawTileRowL
    /// (-75) or DrawTileRowD (-33). The label uses OffsetX for State 0 and PosX + 65 otherwise,
    /// with DrawText in both branches.
    /// </summary>
    public void DrawInset(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteWithFlags(Icon, PosX, PosY, 1, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture, PosX + 120,
                        PosY + -70, 8, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + 54, PosY + 108, 6, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowK(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -142, drawer);
                }
                else
                {
                    DrawTileRowM(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -116, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowL(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -75, drawer);
                }
                else
                {
                    DrawTileRowD(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -33, drawer);
                }
            }
        }

        int textX = State == 0 ? PosX + OffsetX : PosX + 65;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 3, 7);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 3, 8);
        }
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsPointerInArea plays
    /// SoundCode61 and returns false; otherwise the method returns true.
    /// </summary>
    public bool UpdateHoverDrop()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 636f);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The label test is State != 0 ? PosX - 35 : OffsetX, so OffsetX applies only for State 0.
    /// State 0 picks DrawTileRowR (-95) or DrawTileRowI (-130); other values pick DrawTileRowV
    /// (113) or DrawTileRowT (-43).
    /// </summary>
    public void DrawGhosted(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 1,
                true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + -56,
                        PosY + -80, 2, true);
                }
                else
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + 81,
                        PosY + -23, 7, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -95, drawer);
                }
                else
                {
                    DrawTileRowI(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -130, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowV(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 113, drawer);
                }
                else
                {
                    DrawTileRowT(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -43, drawer);
                }
            }
        }

        int textX = State != 0 ? PosX + -35 : PosX +
            OffsetX;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 5,
                1);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 8,
                7);
        }
    }

    /// <summary>
    /// Example from DrawFlipped, width 166: middle pieces at x - 88, x - 8 and x + 72 (the next,
    /// 152, exceeds 93). The remainder 166 % 94 = 72 draws a scaled piece at x + 166 - 1348 - 72 =
    /// x - 1254, and the right cap goes to x - 659.
    /// </summary>
    public static void DrawTileRowN(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -88; offset <= width - 73;
            offset += 80)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 94;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 0, remainder, -39, 1,
                x + width - 1348 - remainder,
                y, 0, false);
        }

        drawer.DrawSpriteCentered(left, x, y, 1, false);
        drawer.DrawSpriteWithFlags(right, x + width - 825,
            y, 0, true);
    }

    /// <summary>
    /// State 0 chooses DrawTileRowC (157) or DrawTileRowQ (-83); other values choose DrawTileRowC
    /// (-78) or DrawTileRowO (4). The label goes at OffsetX for State 1 or PosX - 77 otherwise,
    /// with DrawText in both branches. The cursor uses DrawSpriteInBox for both kinds of icon, at
    /// different offsets.
    /// </summary>
    public void DrawOutlined(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 0, true);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + 127,
                        PosY + -63, 1, false);
                }
                else
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture,
                        PosX + 66,
                        PosY + -73, 1, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowC(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, 157, drawer);
                }
                else
                {
                    DrawTileRowQ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -83, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowC(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -78, drawer);
                }
                else
                {
                    DrawTileRowO(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 4, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX :
            PosX + -77;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 8,
                5);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawText(drawer, Text, textX, PosY + 3,
                2);
        }
    }

    /// <summary>
    /// State 0 with OffsetX 13. Methods that use OffsetX for State 0 draw the label at PosX + 13.
    /// </summary>
    public void PresetNeutral()
    {
        State = 0;
        HitWidth = -92;
        OffsetX = 13;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseDeleted(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// State 0 chooses DrawTileRowM (-168) or DrawTileRowQ (2). Other values use DrawTileRowB for
    /// both looks, at width -115 up and -92 pressed. The label goes at OffsetX for State 1 or PosX
    /// + 110 otherwise.
    /// </summary>
    public void DrawSelectedOutline(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteRotatedAlt(Icon, PosX, PosY, 1,
                false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteRotatedAlt(GameplayScreen.CursorTexture,
                        PosX + -89,
                        PosY + 59, 4, true);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -30,
                        PosY + -82, 8, true);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 0)
            {
                if (!IsPressed)
                {
                    DrawTileRowM(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -168, drawer);
                }
                else
                {
                    DrawTileRowQ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, 2, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowB(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -115, drawer);
                }
                else
                {
                    DrawTileRowB(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -92, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX :
            PosX + 110;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 8,
                3);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawThickText(drawer, Text, textX, PosY + 1,
                6);
        }
    }

    /// <summary>
    /// IsPressed ends false on every path. A tap completed inside GameMain.IsNotInsideArea plays
    /// SoundCode61.
    /// </summary>
    public bool UpdateHoverMark()
    {
        IsPressed = false;
        if (GameMain.IsNotInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1919f);
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// State 1 with OffsetX -17. Methods that use OffsetX for State 1 draw the label at PosX - 17.
    /// </summary>
    public void PresetAlert()
    {
        State = 1;
        HitWidth = -116;
        OffsetX = -17;
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsAreaFree plays
    /// SoundCode61.
    /// </summary>
    public bool UpdateFocusMark()
    {
        IsPressed = true;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 763f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// IsPressed is true on every path. A tap completed inside GameMain.IsInsideArea plays
    /// SoundCode61.
    /// </summary>
    public bool UpdatePressedMark()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 64f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Example from DrawOpen, width 45: middle pieces at x - 62 and x + 51 (the next, 164, exceeds
    /// 149). The remainder 45 % -87 = 45 draws a scaled piece at x - 1732, and the right cap is
    /// centered at x - 500.
    /// </summary>
    public static void DrawTileRowO(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -62; offset <= width - -104;
            offset += 113)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % -87;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 1, 0, remainder, -45, 1,
                x + width - 1732 - remainder,
                y, 1, false);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, false);
        drawer.DrawSpriteCentered(right, x + width - 545,
            y, 1, false);
    }

    /// <summary>
    /// Starts at 83 with a bound of width + 8, so widths below 75 draw no middle pieces. Its
    /// callers pass -39 and -184. At -39 the loop draws nothing, the remainder -39 fails the &gt; 1
    /// test, and only the caps are drawn, the right one at x - 2023.
    /// </summary>
    public static void DrawTileRowP(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 83; offset <= width - -8;
            offset += 95)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % 72;
        if (remainder > 1)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 1, remainder, 11, 0,
                x + width - 1464 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, false);
        drawer.DrawSpriteWithFlags(right, x + width - 1984,
            y, 1, true);
    }

    /// <summary>
    /// Returns true only for a tap completed inside GameMain.IsInsideArea, after SoundCode61.
    /// IsPressed is true on every path.
    /// </summary>
    public bool UpdateHoverSwap()
    {
        IsPressed = true;
        if (GameMain.IsInsideArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = true;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 544f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseDropped(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// ResetInputForIdle, then any Slot above 0 goes to Host or ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedO()
    {
        GameMain.ResetInputForIdle();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// IsPressed starts true and is cleared while the pointer is held inside
    /// GameMain.IsPointerInArea. The result is true only for a tap completed there, after
    /// SoundCode61.
    /// </summary>
    public bool UpdatePressedSwap()
    {
        IsPressed = true;
        if (GameMain.IsPointerInArea(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 120f);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Example from DrawSelectedOutline, width 2: six middle pieces from x - 80 to x + 30 in steps
    /// of 22 (bound 49). The remainder 2 draws a scaled piece at x - 92, and the right cap lands at
    /// x - 319.
    /// </summary>
    public static void DrawTileRowQ(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -80; offset <= width - -47;
            offset += 22)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 1, false);
        }

        int remainder = width % -29;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 1, remainder, 105, 0,
                x + width - 92 - remainder,
                y, 0, false);
        }

        drawer.DrawSpriteCentered(left, x, y, 1, true);
        drawer.DrawSpriteCentered(right, x + width - 321,
            y, 0, true);
    }

    /// <summary>
    /// Example from DrawCaptioned, width -18: one middle piece at x - 39, since -39 &lt;= -31. The
    /// remainder -18 % 75 = -18 is skipped, and the right cap is centered at x - 48.
    /// </summary>
    public static void DrawTileRowR(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -39; offset <= width - 13;
            offset += 97)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 0, false);
        }

        int remainder = width % 75;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaled(middle, 1, 0, remainder, -118, 0,
                x + width - 1075 - remainder,
                y, 1, false);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteCentered(right, x + width - 30,
            y, 0, true);
    }

    /// <summary>
    /// ResetInputFlags, then for Slot above 1 notifies Host or falls back to
    /// ServerScreen.OnMessageIgnored.
    /// </summary>
    public void CommitOrderedP()
    {
        GameMain.ResetInputFlags();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnMessageIgnored(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 0, HitWidth 155, OffsetX 6. Methods that use OffsetX for State 0 draw the label at
    /// PosX + 6.
    /// </summary>
    public void PresetAccent()
    {
        State = 0;
        HitWidth = 155;
        OffsetX = 6;
    }

    /// <summary>
    /// ResetInputForIdle, then for Slot above 1 notifies Host or falls back to
    /// ServerScreen.OnNotified.
    /// </summary>
    public void CommitOrderedQ()
    {
        GameMain.ResetInputForIdle();
        if (Slot > 1)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// Same forwarding body as RaiseActivated.
    /// </summary>
    public void RaiseDragged(string message)
    {
        if (Activated != null)
        {
            Activated.Invoke(message);
        }
    }

    /// <summary>
    /// IsPressed starts true and is cleared while the pointer is held inside GameMain.IsAreaFree. A
    /// completed tap there plays SoundCode61.
    /// </summary>
    public bool UpdateFocusSwap()
    {
        IsPressed = true;
        if (GameMain.IsAreaFree(PosX, PosY, HitWidth, HitHeight))
        {
            if (GameMain.IsPointerDown)
            {
                IsPressed = false;
            }

            if (GameMain.IsPointerReleased && GameMain.IsTapPending)
            {
                AudioManager.PlayFxByOffset(AudioManager.SoundCode61, 1027f);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// ResetInputFlags, then any Slot above 0 goes to Host or ServerScreen.OnNotified.
    /// </summary>
    public void CommitOrderedR()
    {
        GameMain.ResetInputFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 1 with OffsetX 97. Methods that use OffsetX for State 1 draw the label at PosX + 97.
    /// </summary>
    public void PresetBold()
    {
        State = 1;
        HitWidth = 125;
        OffsetX = 97;
    }

    /// <summary>
    /// Example from DrawShadowed, width 47: one middle piece at x + 90 (bound 127). The remainder
    /// 47 draws a scaled piece at x - 1267, and the right cap sits at x - 1379.
    /// </summary>
    public static void DrawTileRowS(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 90; offset <= width - -80;
            offset += 85)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % 105;
        if (remainder > 0)
        {
            drawer.DrawScaledSprite(middle, 1, 0, remainder, -60, 0,
                x + width - 1267 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteWithFlags(left, x, y, 1, true);
        drawer.DrawSpriteWithFlags(right, x + width - 1426,
            y, 1, true);
    }

    /// <summary>
    /// State 1 chooses DrawTileRowR (-18) or DrawTileRowQ (-140); other values choose DrawTileRowL
    /// (-68) or DrawTileRowR (-73). The label goes at OffsetX for State 1 or PosX - 35 otherwise,
    /// with DrawShadowLayer in both branches.
    /// </summary>
    public void DrawCaptioned(UiDrawer drawer)
    {
        if (Icon != null)
        {
            drawer.DrawSpriteInBox(Icon, PosX, PosY, 1, false);
            if (IsPressed)
            {
                if (Icon == CloseIcon)
                {
                    drawer.DrawSpriteInBox(GameplayScreen.CursorTexture, PosX + -47,
                        PosY + 127, 0, false);
                }
                else
                {
                    drawer.DrawSpriteWithFlags(GameplayScreen.CursorTexture,
                        PosX + -37, PosY + 28, 7, false);
                }
            }

            return;
        }

        if (Text != string.Empty)
        {
            if (State == 1)
            {
                if (!IsPressed)
                {
                    DrawTileRowR(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -18, drawer);
                }
                else
                {
                    DrawTileRowQ(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -140, drawer);
                }
            }
            else
            {
                if (!IsPressed)
                {
                    DrawTileRowL(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid,
                        GameScreen2.PrimaryButtonRight, PosX, PosY, -68, drawer);
                }
                else
                {
                    DrawTileRowR(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid,
                        GameScreen2.SecondaryButtonRight, PosX, PosY, -73, drawer);
                }
            }
        }

        int textX = State == 1 ? PosX + OffsetX : PosX + -35;

        if (!IsPressed)
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 3, 4);
        }
        else
        {
            TextStyle.PaletteStyle5.DrawShadowLayer(drawer, Text, textX, PosY + 6, 3);
        }
    }

    /// <summary>
    /// Start 55 with a bound of width - 118, so widths below 173 draw no middle pieces. Its callers
    /// pass negative widths. At -43 the loop is empty, -43 % -10 = -3 is skipped, and the right cap
    /// lands at x - 1210.
    /// </summary>
    public static void DrawTileRowT(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = 55; offset <= width - 118;
            offset += 109)
        {
            drawer.DrawSpriteCentered(middle, x + offset,
                y, 0, true);
        }

        int remainder = width % -10;
        if (remainder > 0)
        {
            drawer.DrawSpriteScaledRotated(middle, 0, 0, remainder, -118, 0,
                x + width - 1513 - remainder,
                y, 1, true);
        }

        drawer.DrawSpriteCentered(left, x, y, 0, false);
        drawer.DrawSpriteWithFlags(right, x + width - 1167,
            y, 1, false);
    }

    /// <summary>
    /// Example from DrawBlinking, width 72: middle pieces at x - 37, 6, 49, 92 and 135 (bound 155).
    /// The remainder 72 draws a scaled piece at x - 1868, and the right cap goes to x - 1753.
    /// </summary>
    public static void DrawTileRowU(Texture2 left, Texture2 middle,
        Texture2 right, float x, float y,
        int width, UiDrawer drawer)
    {
        for (int offset = -37; offset <= width - -83;
            offset += 43)
        {
            drawer.DrawSpriteWithFlags(middle, x + offset,
                y, 1, true);
        }

        int remainder = width % 78;
        if (remainder > 1)
        {
            drawer.DrawScaledSprite(middle, 0, 0, remainder, 74, 0,
                x + width - 1868 - remainder,
                y, 0, true);
        }

        drawer.DrawSpriteCentered(left, x, y, 1, false);
        drawer.DrawSpriteWithFlags(right, x + width - 1825,
            y, 0, true);
    }

    /// <summary>
    /// Timer reset, then any Slot above 0 goes to Host or ServerScreen.OnEventReceived.
    /// </summary>
    public void CommitOrderedS()
    {
        GameMain.ResetTimerFlags();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnEventReceived(Slot, Tag);
            }
        }
    }

    /// <summary>
    /// State 1, HitWidth 160, OffsetX 80. Methods that use OffsetX for State 1 draw the label at
    /// PosX + 80.
    /// </summary>
    public void PresetRoomy()
    {
        State = 1;
        HitWidth = 160;
        OffsetX = 80;
    }

    /// <summary>
    /// State 0, HitWidth 198, OffsetX 123. Methods that use OffsetX for State 0 draw the label at
    /// PosX + 123.
    /// </summary>
    public void PresetTight()
    {
        State = 0;
        HitWidth = 198;
        OffsetX = 123;
    }

    /// <summary>
    /// Locks input, then any Slot above 0 goes to Host or ServerScreen.OnNotified.
    /// </summary>
    public void CommitOrderedT()
    {
        GameMain.LockInput();
        if (Slot > 0)
        {
            if (Host != null)
            {
                Host.Notify(Slot, Tag);
            }
            else
            {
                GameMain.ServerScreen.OnNotified(Slot, Tag);
            }
        }
    }
}
