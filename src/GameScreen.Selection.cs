/*
 * Part of the game screen that handles target selection, pointer taps, a confirmation prompt and
 * two small marker drawings. SelectNextTarget cycles the selected monster's target through the 100
 * monster slots in GameBoard.monsters and the NPC list in Objects. It stores the choice either in
 * Parent (a monster) or gridState (an NPC), and always clears the other. SyncPosition tells single
 * from double pointer releases using LastPingTime, and RefreshMemberPanel reloads a panel on a
 * timer.
 */
using System;

public partial class GameScreen : GameScreen2, IStateNotifier
{
    public static void DrawSelectionMarker(UiDrawer drawer, int x, int y)
    {
        // The clip width below is half of this value; for example, 80 gives a 40-pixel-wide,
        // 7-pixel-high clip.
        int width = GameBootstrap.MainHandler.Energy;
        GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, 50, drawer);
        drawer.SetClipRect(x, y, width >> 1, 7);
        GameplayScreen.DrawBorderedRow(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, drawer);
        GameMain.PaintBackground(drawer);
    }

    public int SelectNextTarget(int currentId)
    {
        // With no weapon selected and NPCs present, the monster target is dropped, so the NPC
        // branch below runs.
        if ((GameBoard.GetSelectedMonster().SelectedWeapon == -1) && (Objects.LengthOrZero() > 0))
        {
            GameBoard.GetSelectedMonster().Parent = null;
        }
        // The return value is a slot index when a monster is chosen and an NPC Id when an NPC is
        // chosen, and the caller passes it back as currentId.
        if (GameBoard.GetSelectedMonster().Parent != null)
        {
            // Picks the first live slot after currentId that is not the selector itself and whose
            // State is not 5.
            for (int index = 0; index < 100; index++)
            {
                if ((index > currentId) && (GameBoard.monsters[index] != null) && (!object.ReferenceEquals(GameBoard.monsters[index], GameBoard.GetSelectedMonster())) && (GameBoard.monsters[index].State != 5))
                {
                    GameBoard.GetSelectedMonster().Parent = GameBoard.monsters[index];
                    GameBoard.GetSelectedMonster().gridState = null;
                    return index;
                }
            }
            // No later monster qualifies, so selection wraps to the first NPC.
            if (Objects.LengthOrZero() > 0)
            {
                NpcCharacter npc = (NpcCharacter)Objects.ReadAt(0);
                GameBoard.GetSelectedMonster().gridState = npc;
                GameBoard.GetSelectedMonster().Parent = null;
                return npc.Id;
            }
        }
        else
        {
            int currentIndex = 0;
            if (Objects.LengthOrZero() == 0)
            {
                return -1;
            }
            if ((currentId == -1) || (Objects.LengthOrZero() == 1))
            {
                NpcCharacter npc = (NpcCharacter)Objects.ReadAt(0);
                GameBoard.GetSelectedMonster().gridState = npc;
                GameBoard.GetSelectedMonster().Parent = null;
                return npc.Id;
            }
            // If currentId matches no NPC, currentIndex stays 0 and the second NPC is chosen next.
            for (int index = 0; index < Objects.LengthOrZero(); index++)
            {
                if (((NpcCharacter)Objects.ReadAt(index)).Id == currentId)
                {
                    currentIndex = index;
                    break;
                }
            }
            // Example: NPC ids [7, 9, 12] with currentId 12 give currentIndex 2, the last, so
            // selection moves on to the first eligible monster.
            if (currentIndex == (Objects.LengthOrZero() - 1))
            {
                for (int index = 0; index < 100; index++)
                {
                    if ((GameBoard.monsters[index] != null) && (!object.ReferenceEquals(GameBoard.monsters[index], GameBoard.GetSelectedMonster())) && (GameBoard.monsters[index].State != 5))
                    {
                        GameBoard.GetSelectedMonster().Parent = GameBoard.monsters[index];
                        GameBoard.GetSelectedMonster().gridState = null;
                        return index;
                    }
                }
                if (Objects.LengthOrZero() > 0)
                {
                    NpcCharacter npc = (NpcCharacter)Objects.ReadAt(0);
                    GameBoard.GetSelectedMonster().gridState = npc;
                    GameBoard.GetSelectedMonster().Parent = null;
                    return npc.Id;
                }
            }
            else
            {
                // Here currentIndex is not the last index, so this always returns the NPC right
                // after it; with ids [7, 9, 12], currentId 9 returns 12.
                for (int index = 0; index < Objects.LengthOrZero(); index++)
                {
                    if (index > currentIndex)
                    {
                        NpcCharacter npc = (NpcCharacter)Objects.ReadAt(index);
                        GameBoard.GetSelectedMonster().gridState = npc;
                        GameBoard.GetSelectedMonster().Parent = null;
                        return npc.Id;
                    }
                }
            }
        }
        // Reached only when a monster is targeted and no other monster or NPC is available.
        return -1;
    }

    private void SyncPosition()
    {
        if ((GameMain.ActiveDisplay != null) || (GameBoard.GetSelectedMonsterSafe() == null))
        {
            return;
        }
        long now = SessionUtility.GetUnixTimestampMs();
        // A recorded release with no second release within 159 ms is handled as a single tap;
        // resetting to 0 stops it from firing again.
        if ((LastPingTime != 0) && ((now - LastPingTime) > 159))
        {
            LastPingTime = 0;
            GameMain.IsPointerActive = true;
            if (!isLocked)
            {
                TouchLayoutFields();
                GameMain.IsTapPending = true;
            }
        }
        if (GameMain.IsPointerReleased)
        {
            // Example: a release at 1000 ms stores 1000; another release at 1200 ms (200 < 300)
            // selects the target under the cursor.
            if ((now - LastPingTime) < 300)
            {
                LastPingTime = 1;
                SelectTargetUnderCursor();
            }
            else
            {
                // The first release of a possible pair records the time and the actor position.
                LastPingTime = now;
                OffsetX = ActorController.PositionX;
                OffsetY = ActorController.PositionY;
            }
            GameMain.IsPointerReleased = false;
        }
    }

    public void BroadcastEntityAction(int characterId)
    {
        Character character = GameBoard.FindMonsterByIdSafe(characterId);
        if (character != null)
        {
            // Both buttons carry action code 6 and the found character.
            GameMain.ShowConfirmDialog(character.Name + Strings.ConfirmSuffix, new MenuButton(Strings.Yes(), this, 6, character), new MenuButton(Strings.No(), this, 6, character));
        }
    }

    private void RefreshMemberPanel()
    {
        try
        {
            // The timer starts on the first call.
            if (createStartTime == DateTime.MinValue)
            {
                createStartTime = DateTime.Now;
            }
            // Fires once 1310 seconds have passed. If the download throws, the timer is not reset,
            // so the next call tries again.
            if ((DateTime.Now - createStartTime) >= TimeSpan.FromSeconds(1310))
            {
                string s = DownloadText("GameCanvas.panel.myMember ");
                GameMain.WorldPanel.SelectChoice(s);
                GameMain.WorldPanel.Enqueue();
                createStartTime = DateTime.Now;
            }
        }
        catch (Exception)
        {
        }
    }

    public static void DrawHoverMarker(UiDrawer drawer, int x, int y)
    {
        int width = GameBootstrap.MainHandler.Energy;
        GameplayScreen.DrawBorderedRow(GameplayScreen.SkillBackdrop, GameplayScreen.QuestBackdrop, GameplayScreen.MapBackdrop, x, y, -128, drawer);
        // Shifting by 0 keeps the full width, unlike the halved clip in DrawSelectionMarker.
        drawer.SaveClipState(x, y, width >> 0, 7);
        GameplayScreen.DrawSpriteTriplet(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, x, y, drawer);
        GameMain.PaintMirrored(drawer);
    }

    /// <summary>
    /// Pointer movement is ignored, and no state changes here.
    /// </summary>
    public void HandleMouseMove(int x, int y)
    {
    }
}
