/*
 * Runs a 3x3 grid picker on the game screen and floats short messages above characters.
 * UpdateMoveInput runs once per frame. It counts the bob timer down, handles buttons, moves cells
 * from state 0 to 1 to 2, moves the selection with keys 2, 8, 4 and 6, and takes a tap on a cell.
 * The two post methods and TickCooldown2 share the static cooldownTicks counter. OnKeyUp opens a
 * chat dialog for ordinary keys.
 */
using UnityEngine;

public partial class GameScreen : GameScreen2 , IStateNotifier {

    /// <summary>
    /// Skips the text when charId is -1 but still starts the cooldown. The cooldown is only set
    /// when it is zero, so a running one is never extended.
    /// </summary>
    public void PostMessageToItem(int charId, string message)
    {
        if (charId != -1) {
            Character character = GameBoard.SafeFindNpc(charId);
            if (character != null) {
                FloatingText floatingText = new FloatingText();
                floatingText.EnqueueAbove(-10,character,message);
            }
        }
        if (cooldownTicks == 0) {
            cooldownTicks = DefaultCooldown;
        }
    }

    /// <summary>
    /// Same as PostMessageToItem, except it looks the character up with SafeGetNpcSlot and uses an
    /// offset of -110 instead of -10.
    /// </summary>
    public void PostItemNotice(int charId, string message)
    {
        if (charId != -1) {
            Character character = GameBoard.SafeGetNpcSlot(charId);
            if (character != null) {
                FloatingText floatingText = new FloatingText();
                floatingText.EnqueueAbove(-110,character,message);
            }
        }
        if (cooldownTicks == 0) {
            cooldownTicks = DefaultCooldown;
        }
    }

    private void UpdateMoveInput()
    {
        // Stops at 0. Each key move sets it back to 50.
        this.BobTimer--;
        if (this.BobTimer < 0) {
            this.BobTimer = 0;
        }
        if (GameMain.IsCompactLayout) {
            if (this.HudBar != null && this.HudBar.UpdatePressedLatch()) {
                this.HudBar.CommitOrderedJ();
            }
        } else {
            base.HandleButtonInput();
        }
        if (this.SpawnEnabled) {
            this.SpawnTimer++;
            // After the timer passes 30 it stays at 31. From then on, every frame moves the first
            // cell still in state 0 to state 1, one cell per frame.
            if (this.SpawnTimer > 30) {
                this.SpawnTimer = 31;
                {
                    int slot = 0;
                    while (slot < 9) {
                        {
                            if (this.cellStates[slot] == 0) {
                                this.cellStates[slot] = 1;
                                break;
                            }
                        }
                        slot++;
                    }
                }
            }
        }
        {
            int cell = 0;
            while (cell < 9) {
                {
                    // A cell in state 1 counts up. Once its timer goes past 5, the timer is held
                    // at 5, the cell moves to state 2, and spawning is turned back on.
                    if (this.cellStates[cell] == 1) {
                        this.cellTimers[cell]++;
                        if (this.cellTimers[cell] > 5) {
                            this.cellTimers[cell] = 5;
                            this.cellStates[cell] = 2;
                            this.SpawnEnabled = true;
                        }
                    }
                }
                cell++;
            }
        }
        // A tap sets isIdle. It blocks keys and taps, but the cell animation above keeps running.
        if (this.isIdle) {
            return;
        }
        // Up wraps to the bottom row of the same column, for example 1 - 3 = -2, plus 9 = 7. The
        // key flag is cleared so one press moves only once.
        if (GameMain.KeyPressed[2]) {
            this.BobTimer = 50;
            this.SelectedIndex -= 3;
            if (this.SelectedIndex < 0) {
                this.SelectedIndex += 9;
            }
            GameMain.KeyPressed[2] = false;
        }
        if (GameMain.KeyPressed[8]) {
            this.BobTimer = 50;
            this.SelectedIndex += 3;
            if (this.SelectedIndex > 8) {
                this.SelectedIndex -= 9;
            }
            GameMain.KeyPressed[8] = false;
        }
        // Left and right wrap across the whole grid, so index 0 goes to 8, not to the end of its
        // own row.
        if (GameMain.KeyPressed[4]) {
            this.BobTimer = 50;
            this.SelectedIndex--;
            if (this.SelectedIndex < 0) {
                this.SelectedIndex = 8;
            }
            GameMain.KeyPressed[4] = false;
        }
        if (GameMain.KeyPressed[6]) {
            this.BobTimer = 50;
            this.SelectedIndex++;
            if (this.SelectedIndex > 8) {
                this.SelectedIndex = 0;
            }
            GameMain.KeyPressed[6] = false;
        }
        int columns = 3;
        int rows = 3;
        int cellSize = 32;
        // Subtraction binds tighter than the shift, so this centres the grid. For example, a width
        // of 240 gives (240 - 96) >> 1 = 72.
        int cellX = GameScreen2.ScreenWidth - cellSize * columns >> 1;
        int startY = GameScreen2.ScreenHeight - cellSize * rows >> 1;
        int startX = cellX;
        {
            int row = 0;
            while (row < rows) {
                {
                    // Each row starts again at the left edge.
                    cellX = startX;
                    {
                        int col = 0;
                        while (col < columns) {
                            {
                                // The tap counts only if the pointer was released inside this cell
                                // and a tap is pending. Clearing both flags uses up the tap, so no
                                // later cell reacts to it.
                                if (GameMain.IsPointerReleased && GameMain.IsTouchInsideArea(cellX,startY + row * cellSize,cellSize,cellSize) && GameMain.IsTapPending) {
                                    // For example, row 1, column 2 gives index 5.
                                    this.SelectedIndex = col + row * 3;
                                    this.cellStates[this.SelectedIndex] = 1;
                                    GameMain.IsTapPending = false;
                                    GameMain.IsPointerReleased = false;
                                    GameClient.GetInstance().SendCommand119();
                                    MessageOverlay.BeginSourceTip();
                                    this.isIdle = true;
                                    return;
                                }
                                cellX += cellSize;
                            }
                            col++;
                        }
                    }
                }
                row++;
            }
        }
    }

    public void OnKeyUp(int keyCode)
    {
        // Key 10 and navigation keys never open the chat dialog, and neither does any key while a
        // menu or display is active.
        if (!GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != 10 && GameMain.ActiveDisplay == null && ActorController.CurrentState != 0 && ActorController.CurrentState != 0 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode)) {
            GameMain.InputDialogBox.MainItem.IsFocused = true;
            GameMain.InputDialogBox.ShowConfirmMenu("Chat",new MenuButton(Strings.SendLabel(),this,1,null),new MenuButton(Strings.CloseLabel(),this,2,null),TextInput.FieldTypeDefault);
            GameMain.InputDialogBox.Update();
            // The key that opened the dialog is passed on to it.
            GameMain.InputDialogBox.ApplyCommand(keyCode);
            if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1) {
                GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
            }
        }
        base.OnKeyUp(keyCode);
    }

    public static void TickCooldown2()
    {
        // Stops at zero, so the zero checks in the post methods can restart the cooldown.
        if (cooldownTicks > 0) {
            cooldownTicks--;
        }
    }
}
