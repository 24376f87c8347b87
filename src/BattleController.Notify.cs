/*
 * Builds a character-creation screen. It centres a 176-pixel panel, gives a new current character
 * a random part for each slot, and adds a name field, a start button and, outside compact layout,
 * a middle button that cycles the selected slot. Notify receives every button action. It handles
 * leaving the screen, confirmation choices, sending the create request with the trimmed name and
 * chosen parts, and cycling. Each change of slot 1 or 2 rebuilds OffsetGrid from its base values.
 */
using System;

public partial class BattleController : GameScreen2, IStateNotifier
{
    /// <summary>
    /// Current position of each slot within its row of frameSequences.
    /// </summary>
    private int[] frameIndices = new int[3];

    /// <summary>
    /// Rows 0 to 2 are the choices for each slot. Rows 3 to 5 run parallel to row 1 and are read
    /// with slot 1's index, so their lengths must match row 1.
    /// </summary>
    private int[][] frameSequences = new int[][]
    {
        new int[] { 0, 6, 11, 16, 21 },
        new int[] { 8, 2, 17, 22, 12 },
        new int[] { 57, 27, 54 },
        new int[] { 10, 4, 20, 25, 15 },
        new int[] { 7, 1, 18, 23, 13 },
        new int[] { 9, 3, 19, 24, 14 }
    };

    private int[] tierStepsOne = new int[] { 10, 15, 20, 25, 30 };
    private int[] tierStepsTwo = new int[] { 35, 40, 45, 50, 55 };
    private int[] tierStepsThree = new int[] { 85, 90, 95, 100, 105 };
    private int[] tierStepsFour = new int[] { 110, 120, 130, 140, 150, 160, 190, 200 };
    private int[] rowBonuses = new int[] { 280, 125, 70 };
    private int[] columnBonuses = new int[] { 280, 250, 350 };
    private int[] ammoCounts = new int[] { 1, 2, 3 };

    /// <summary>
    /// Row index follows slot 1's choice and bonus index follows slot 2's. Row 1 and the bonus
    /// arrays have five and three entries, matching the five rows here and slot 2's three choices.
    /// </summary>
    private int[][] OffsetGrid = new int[][]
    {
        new int[] { 400, 0, 0, 0, 0, 0 },
        new int[] { 0, 20, 0, 0, 0, 0 },
        new int[] { 0, 0, 20, 0, 0, 0 },
        new int[] { 0, 0, 0, 40, 0, 0 },
        new int[] { 0, 0, 0, 0, 40, 0 }
    };

    private int[] pendingScores = new int[6];

    public BattleController()
    {
        panelWidth = 176;
        panelHeight = 176;
        // Halves the free space to centre the panel. The subtraction binds tighter than the shift.
        originX = GameScreen2.ScreenWidth - panelWidth >> 1;
        originY = GameScreen2.ScreenHeight - panelHeight >> 1;
        originY -= 6;
        Character.Current = new Character();
        Character.Current.Direction = 0;
        RandomizeLayoutA();
        Character.Current.PosX = originX + 43;
        Character.Current.PosY = originY + 110;
        inputField = new TextInput();
        inputField.PosX = originX + 16;
        inputField.PosY = originY + 10;
        inputField.Width = 138;
        inputField.Height = GameScreen2.FrameCount + 2;
        inputField.SetFieldType(TextInput.FieldTypeDefault);
        inputField.KeyboardTitle = "Tên nhân vật";
        inputField.Placeholder = "Tên nhân vật";
        inputField.IsFocused = true;
        selectedSlot = -1;
        LeftButton = menuButton = new MenuButton("Bắt đầu", this, 1000, null);
        menuButton.PosX = GameMain.ScreenWidth / 2 - 38;
        // The button sits 3 pixels under the panel when its 24-pixel height still fits on screen.
        // Otherwise it is pinned to the bottom edge.
        if ((originY + panelHeight + 3 + 24) <= GameScreen2.ScreenHeight)
        { menuButton.PosY = originY + panelHeight + 3; }
        else
        { menuButton.PosY = GameScreen2.ScreenHeight - 24; }
        LeftButton = menuButton;
        if (!GameMain.IsCompactLayout)
        {
            MiddleButton = new MenuButton(string.Empty, this, 1001, null);
        }
        // Starts from a fresh table, so bonuses from an earlier choice never pile up. Example:
        // slot 1 at index 3 and slot 2 at index 1 give OffsetGrid[3][2] = 125 and OffsetGrid[3][5]
        // = 250.
        OffsetGrid = new int[][]
        {
            new int[] { 400, 0, 0, 0, 0, 0 },
            new int[] { 0, 20, 0, 0, 0, 0 },
            new int[] { 0, 0, 20, 0, 0, 0 },
            new int[] { 0, 0, 0, 40, 0, 0 },
            new int[] { 0, 0, 0, 0, 40, 0 }
        };
        OffsetGrid[frameIndices[1]][2] += rowBonuses[frameIndices[2]];
        OffsetGrid[frameIndices[1]][5] += columnBonuses[frameIndices[2]];
    }

    /// <summary>
    /// Picks a random index for each slot and dresses the character. The three linked parts then
    /// follow slot 1's pick, which is why it must run before OffsetGrid is built.
    /// </summary>
    private void RandomizeLayoutA()
    {
        for (int i = 0; i < ItemCount; i++)
        {
            frameIndices[i] = GameHelper.NextRandomOffset(0, frameSequences[i].Length);
            ApplyClothes((short)frameSequences[i][frameIndices[i]], i);
        }
        Character.Current.BackLimbId = (short)frameSequences[4][frameIndices[1]];
        Character.Current.AccessoryPartId = (short)frameSequences[3][frameIndices[1]];
        Character.Current.SecondarySpriteIndex = (short)frameSequences[5][frameIndices[1]];
    }

    public void Notify(int actionId, object data)
    {
        GameHelper.LogDebugMessage("action = " + actionId.ToString());
        // Answer to the "no" choice of the back confirmation: only the dialog is closed.
        if (actionId == 10020) { GameMain.ClearActiveDisplay(); }
        // Leaves the screen: stops any pending receive, closes the display and reactivates the
        // session state.
        if (actionId == 10019)
        {
            GameClient2.GetCurrentSession().AbortPendingReceive();
            GameMain.ClearActiveDisplay();
            SessionState.GetInstance().Activate();
        }
        if (actionId == 2000)
        {
            if (SessionState.GetInstance().IsLoggedIn)
            {
                // With a proxy, leaving skips the dialog and goes straight through the 10019 path,
                // then returns.
                if (SessionUtility.UseProxy)
                {
                    Notify(10019, null);
                    return;
                }
                GameMain.ShowConfirmDialog(Strings.GetConfirmBackText(), new MenuButton(Strings.GetYesText(), this, 10019, null), new MenuButton(Strings.GetNoText(), this, 10020, null));
            }
            else
            {
                // Not logged in: leaves without confirmation and, unlike 10019, does not clear the
                // active display.
                GameClient2.GetCurrentSession().AbortPendingReceive();
                SessionState.GetInstance().Activate();
            }
        }
        if (actionId == 1000)
        {
            // Shows a waiting page before the request, so it is already on screen while the reply
            // is pending.
            GameMain.OpenPageWithBack(Strings.GetPleaseWaitText());
            string name = inputField.GetTextValue().Trim();
            GameClient.GetInstance().SendCreateCharacter(name, Character.Current.BackLimbIndex, Character.Current.BackLimbId, Character.Current.BodyPartId, Character.Current.AccessoryPartId, Character.Current.Damage, Character.Current.SecondarySpriteIndex);
        }
        if (actionId == 1001 && selectedSlot != -1)
        {
            GameHelper.LogDebugMessage("select=" + selectedSlot.ToString());
            // Advances the selected slot and wraps past the end. Example: slot 2 at index 2 goes
            // to 3, which is over its last index 2, so it becomes 0.
            frameIndices[selectedSlot]++;
            if (frameIndices[selectedSlot] > frameSequences[selectedSlot].Length - 1)
            {
                frameIndices[selectedSlot] = 0;
            }
            int index = frameIndices[selectedSlot];
            int partId = frameSequences[selectedSlot][index];
            ApplyClothes((short)partId, selectedSlot);
            // Only slot 1 drives the linked parts, reading rows 4, 3 and 5 at the same index.
            if (selectedSlot == 1)
            {
                int linkedId = frameSequences[4][index];
                Character.Current.BackLimbId = (short)linkedId;
                linkedId = frameSequences[3][index];
                Character.Current.AccessoryPartId = (short)linkedId;
                linkedId = frameSequences[5][index];
                Character.Current.SecondarySpriteIndex = (short)linkedId;
            }
            OffsetGrid = new int[][]
            {
                new int[] { 400, 0, 0, 0, 0, 0 },
                new int[] { 0, 20, 0, 0, 0, 0 },
                new int[] { 0, 0, 20, 0, 0, 0 },
                new int[] { 0, 0, 0, 40, 0, 0 },
                new int[] { 0, 0, 0, 0, 40, 0 }
            };
            OffsetGrid[frameIndices[1]][2] += rowBonuses[frameIndices[2]];
            OffsetGrid[frameIndices[1]][5] += columnBonuses[frameIndices[2]];
        }
    }
}
