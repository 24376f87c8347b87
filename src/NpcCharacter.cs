/*
 * Represents a non-player character on the game board that draws itself, tests a point against its
 * own hit boxes, and advances its animation. Drawing comes in two families. Label methods draw a
 * bobbing marker when the selected monster's SelectedWeapon equals this Id, then draw the sprite
 * and the Name text. Frame methods pick one sprite from GameMain.SpriteGroups[Template.Width]
 * through Character.FrameTable and place it relative to GameMain.ScreenWidth. The Try methods
 * write this object into the selected monster's gridState and Id into its SelectedWeapon when the
 * point is inside their box, and the label methods read that state on a later draw.
 */
using UnityEngine;

public class NpcCharacter : Character {

    public bool IsActive4 = true;

    public const sbyte WalkPose = 1;
    public const sbyte AttackPose = 2;
    public const sbyte HurtPose = 3;
    public const sbyte DiePose = 4;
    public const sbyte TalkPose = 5;
    public const sbyte EmotePose = 6;
    public const sbyte IdlePose = 0;

    /// <summary>
    /// Every frame-drawing method uses Template.Width as the index into GameMain.SpriteGroups, so
    /// Template must be set before any of them runs.
    /// </summary>
    public LayoutInfo Template;
    /// <summary>
    /// The label methods compare this against the selected monster's SelectedWeapon to decide
    /// whether to draw the marker. The Try methods write it into SelectedWeapon, and the
    /// constructor switches on it to choose Name.
    /// </summary>
    public int Id;
    public int Rank2;

    public static LayoutInfo[] Templates;

    public int Facing;

    public bool IsHidden;
    public int AvatarId;
    private int frameCounter = 0;

    private int bounceFrame;
    
    public void OnEnter() {
    }


    /// <summary>
    /// Calls base.Update rather than Update. This class's Update also runs AdvanceIdleAnimation, so
    /// calling it here would advance the idle animation twice per call.
    /// </summary>
    public virtual void ResetDown() {
        AdvanceIdleAnimation();
        base.Update();
    }

   

    /// <summary>
    /// Runs the same pair of steps as ResetDown: one idle-animation step, then the Character
    /// update.
    /// </summary>
    public virtual void ResetUp() {
        AdvanceIdleAnimation();
        base.Update();
    }

  
    /// <summary>
    /// Draws the selection marker, the sprite and the Name label. It returns without drawing
    /// anything when GameBoard.GetSelectedMonsterRef() is null.
    /// </summary>
    public virtual void DrawDown(UiDrawer drawer) {
        // Starts true, and the marker branch only sets it to true again, so the label always takes
        // the first position, PosY - 6 - line height. With PosY 200 and a line height of 12, that
        // gives y 182.
        bool selected = true;
        if (GameBoard.GetSelectedMonsterRef() == null) {
            return;
        }
        // All three parts must hold for the marker: a non-null gridState, a SelectedWeapon other
        // than -1, and that value equal to Id. The && stops at the first false part, so later
        // getters are not called.
        if(GameBoard.GetSelectedMonster().gridState != null && GameBoard.GetSelectedMonsterSafe().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            selected = true;
            // PosY - -57 is PosY + 57, and GameBoard.bounceFrame is added so the marker moves with
            // the shared bounce value. PosY 200 and bounceFrame 3 give y 260.
            drawer.DrawSpriteRotatedAlt(GameplayScreen.ButtonPressedTexture, PosX, PosY - -57 + GameBoard.bounceFrame, 4, false);
        }
        // IsHidden suppresses the sprite and the label, but not the marker drawn above.
        if(!IsHidden) {
            Draw(drawer, PosX, PosY);
            if(selected) {               
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 6 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 84 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

   /// <summary>
   /// Follows the same steps as DrawDown but draws through Render and DrawTextWithStyle, with the
   /// marker at PosY - 60 + bounceFrame. Here selected starts false, so the label sits at PosY - 65
   /// - line height when marked and at PosY - 45 - line height otherwise.
   /// </summary>
   public virtual void DrawBotEntity(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonster() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonster().gridState != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonster().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture,  PosX, PosY - 60 + GameBoard.bounceFrame, 3, false);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - 65 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - 45 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

   public void OnShow() {
    }

    public void OnHide() {
    }

  /// <summary>
  /// Places the marker at PosY + 105 + bounceFrame. The label is bordered at PosY + 14 - max line
  /// height when marked and plain at PosY - 12 - line height otherwise. With PosY 100 and both
  /// heights 10, it moves from 78 unmarked to 104 marked.
  /// </summary>
  public virtual void DrawLeft(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterSafe() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterRef().gridState != null && GameBoard.GetSelectedMonsterFromList().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterSafe().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteRotatedAlt(GameplayScreen.ButtonPressedTexture, PosX, PosY - -105 + GameBoard.bounceFrame, 6, false);
        }
        if(!IsHidden) {
            DrawCharacter(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - -14 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - 12 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    /// <summary>
    /// Gets a sprite id from group.Slots[FrameTable[AnimFrame][0][d]], where d is 0 when Direction
    /// is 0 and 1 otherwise, and draws that sprite as a tile.
    /// </summary>
    public void DrawWalkFrame(UiDrawer drawer) {
        // An index outside GameMain.SpriteGroups or Character.FrameTable fails here, before
        // anything is drawn.
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            // x is ScreenWidth + 29 minus the drawer's half offset, so ScreenWidth 320 and a half
            // offset of 16 give 333. y is 2 minus the scaled Y offset.
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - -29 - drawer.GetHalfOffsetX(), 2 - drawer.ComputeScaledOffsetY(), 0, 1, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][1]].SpriteId, GameMain.ScreenWidth - 53 - drawer.GetScaledHalfOffsetX(), 8 - drawer.GetScaledOffsetYPlusOrigin(), 3, 85, false);
        }
    }

    public void OnLeave() {
    }

  /// <summary>
  /// Places the marker at PosY + 76 + bounceFrame. The label is at PosY + 89 - max line height when
  /// marked, and at PosY + 113 - measured height otherwise.
  /// </summary>
  public virtual void DrawRight(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterSafe() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterFromList().gridState != null && GameBoard.GetSelectedMonsterOrNull().SelectedWeapon != -1 && GameBoard.GetSelectedMonster().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, PosX, PosY - -76 + GameBoard.bounceFrame, 1, false);
        }
        if(!IsHidden) {
            DrawCharacter(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -89 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - -113 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetLeft() {
        AdvanceIdleAnimation();
        base.Update();
    }

   

    public void OnHit() {
    }

    public static void ClearCache() {
    }

    /// <summary>
    /// Runs the idle-animation step first and the Character update second; the Reset methods repeat
    /// this same pair.
    /// </summary>
    public virtual void Update() {
        AdvanceIdleAnimation();
        base.Update();

    }

    /// <summary>
    /// Follows DrawWalkFrame with the frame columns swapped: column 1 when Direction is 0, column 0
    /// otherwise. The sprite goes at x = ScreenWidth + 121 or ScreenWidth - 119, less the scaled
    /// half offset.
    /// </summary>
    public void DrawAttack(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][1]].SpriteId, GameMain.ScreenWidth - -121 - drawer.GetScaledHalfOffsetX(), 3 - drawer.GetScaledOffsetYPlusOrigin(), 1, 0, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 119 - drawer.GetScaledHalfOffsetX(), 4 - drawer.ComputeScaledOffsetY(), 8, -45, false);
        }
    }

    /// <summary>
    /// The hit box starts at (PosX + 52, PosY + 104) and is 111 by 63, so with PosX 100 and PosY 50
    /// it starts at (152, 154). Returns false on a hit, after selecting this NPC, and true on a
    /// miss.
    /// </summary>
    public bool TryStepUp(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - -52, PosY - -104, 111, 63)) {
            // On a hit, the selected monster is detached from its Parent and given this NPC as
            // gridState and this Id as SelectedWeapon. That turns on the marker in the label
            // methods on the next draw.
            GameBoard.GetSelectedMonster().Parent = null;
            GameBoard.GetSelectedMonsterFromList().gridState = this;
            GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = Id;
            return false;
        }
        return true;
    }

  /// <summary>
  /// selected starts true and is only ever set to true, so the bordered label always sits at PosY -
  /// 88 - measured height. The marker is at PosY - 38 + bounceFrame.
  /// </summary>
  public virtual void PushRight(UiDrawer drawer) {
        bool selected = true;
        if (GameBoard.GetSelectedMonsterFromList() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterOrNull().gridState != null && GameBoard.GetSelectedMonsterFromList().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterSafe().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, PosX, PosY - 38 + GameBoard.bounceFrame, 6, true);
        }
        if(!IsHidden) {
            Draw(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - 88 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - 25 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public void OnDie() {
    }

    /// <summary>
    /// Uses IsInsideRect with a box at (PosX + 64, PosY - 98), 95 by 46. The method returns
    /// true on both paths, so callers cannot tell a hit from a miss by the result.
    /// </summary>
    public bool TryStepDown(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - -64, PosY - 98, 95, 46)) {
            GameBoard.GetSelectedMonsterRef().Parent = null;
            GameBoard.GetSelectedMonster().gridState = this;
            GameBoard.GetSelectedMonster().SelectedWeapon = Id;
            return true;
        }
        return true;
    }

    public static void ResetStatics() {
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetIdle() {
        AdvanceIdleAnimation();
        base.Update();
    }

   /// <summary>
   /// Draws the marker through DrawSpriteInBox at PosY + 6 + bounceFrame. The label goes at PosY +
   /// 53 - line height when marked, and at PosY + 88 - line height otherwise.
   /// </summary>
   public virtual void DrawAttackUp(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterRef() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterFromList().gridState != null && GameBoard.GetSelectedMonsterSafe().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - -6 + GameBoard.bounceFrame, 7, false);
        }
        if(!IsHidden) {
            DrawCharacter(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - -53 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -88 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public virtual void DrawAttackDown(UiDrawer drawer) {
        // Starts true and stays true, so the label is always at PosY + 44 - line height. PosY 120
        // and a line height of 14 give y 150.
        bool selected = true;
        if (GameBoard.GetSelectedMonster() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterFromList().gridState != null && GameBoard.GetSelectedMonsterSafe().SelectedWeapon != -1 && GameBoard.GetSelectedMonster().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, PosX, PosY - -111 + GameBoard.bounceFrame, 5, false);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -44 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 97 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public void OnSpawn() {
    }

  
  /// <summary>
  /// The hit box is (PosX + 19, PosY - 90), 62 wide and 105 high. Returns true on a hit and false
  /// on a miss, after the same three writes to the selected monster as the other Try methods.
  /// </summary>
  public bool TryStepLeft( int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - -19, PosY - 90, 62, 105)) {
            GameBoard.GetSelectedMonsterOrNull().Parent = null;
            GameBoard.GetSelectedMonsterSafe().gridState = this;
            GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = Id;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetTalk() {
        AdvanceIdleAnimation();
        base.Update();
    }


    /// <summary>
    /// Direction 0 uses FrameTable[AnimFrame][1][1] at ScreenWidth - 82 - half offset. Any other
    /// Direction uses [0][0] at ScreenWidth - 5 - scaled half offset.
    /// </summary>
    public void DrawHurt(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - 82 - drawer.GetHalfOffsetX(), 5 - drawer.ComputeScaledOffsetY(), 1, 0, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 5 - drawer.GetScaledHalfOffsetX(), 1 - drawer.ComputeScaledOffsetY(), 8, 118, false);
        }
    }

    /// <summary>
    /// Direction 0 uses [1][1] at ScreenWidth - 105, and other directions use [0][0] at ScreenWidth
    /// + 93, each less the drawer's scaled half offset. The last argument is true only in the first
    /// branch.
    /// </summary>
    public void DrawDie(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - 105 - drawer.GetScaledHalfOffsetX(), 5 - drawer.ComputeScaledOffsetY(), 1, 0, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - -93 - drawer.GetScaledHalfOffsetX(), 6 - drawer.ComputeScaledOffsetY(), 2, -25, false);
        }
    }

    public static void ResetCounters() {
    }

    /// <summary>
    /// Passes IsInsideRect the box (PosX - 37, PosY + 10) with size 0 by -97. Returns false when
    /// that call reports a hit, and true otherwise.
    /// </summary>
    public bool TryStepRight(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 37, PosY - -10, 0, -97)) {
            GameBoard.GetSelectedMonsterSafe().Parent = null;
            GameBoard.GetSelectedMonsterSafe().gridState = this;
            GameBoard.GetSelectedMonsterFromList().SelectedWeapon = Id;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetEmote() {
        AdvanceIdleAnimation();
        base.Update();
    }

   public virtual void DrawEmote(UiDrawer drawer) {
        bool selected = true;
        if (GameBoard.GetSelectedMonsterRef() == null) {
            return;
        }
        if(GameBoard.GetSelectedMonsterOrNull().gridState != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            // A marked NPC flips selected to false, so the label goes at PosY + 111 - max line
            // height when marked and at PosY + 81 - max line height when unmarked.
            selected = false;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - -124 + GameBoard.bounceFrame, 6, false);
        }
        if(!IsHidden) {
            Draw(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -81 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - -111 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    /// <summary>
    /// Both directions use FrameTable[AnimFrame][1][0]; only the position and trailing arguments
    /// change. The x is ScreenWidth + 76 - half offset for Direction 0, and ScreenWidth - 88 -
    /// scaled half offset otherwise.
    /// </summary>
    public void DrawWalkLeft(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - -76 - drawer.GetHalfOffsetX(), 0 - drawer.GetScaledOffsetYPlusOrigin(), 1, 1, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - 88 - drawer.GetScaledHalfOffsetX(), 1 - drawer.GetScaledOffsetYPlusOrigin(), 5, 45, true);
        }
    }

    public static void LoadAssets() {
    }

    /// <summary>
    /// The hit box is (PosX - 26, PosY - 93), 87 by 65, so PosX 200 and PosY 300 put its corner at
    /// (174, 207). Returns true on a hit and false on a miss.
    /// </summary>
    public bool TryMoveTo(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 26, PosY - 93, 87, 65)) {
            GameBoard.GetSelectedMonsterSafe().Parent = null;
            GameBoard.GetSelectedMonsterOrNull().gridState = this;
            GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = Id;
            return true;
        } else {
            return false;
        }
    }

  
    
  /// <summary>
  /// The hit box is (PosX - 39, PosY - 72), 107 by 124. Returns false on both paths, so a hit shows
  /// only in the selected monster's fields.
  /// </summary>
  public bool TryTurn(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 39, PosY - 72, 107, 124)) {
            GameBoard.GetSelectedMonsterFromList().Parent = null;
            GameBoard.GetSelectedMonsterSafe().gridState = this;
            GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = Id;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetWander() {
        AdvanceIdleAnimation();
        base.Update();
    }

    public static void ClearTargets() {
    }

    /// <summary>
    /// Direction 0 draws FrameTable[AnimFrame][0][0] at ScreenWidth + 74 - half offset. Other
    /// directions draw [1][1] at ScreenWidth + 87 - half offset, taking y from
    /// GetScaledOffsetYPlusOrigin.
    /// </summary>
    public void DrawIdleFrame(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - -74 - drawer.GetHalfOffsetX(), 1 - drawer.ComputeScaledOffsetY(), 0, 0, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - -87 - drawer.GetHalfOffsetX(), 0 - drawer.GetScaledOffsetYPlusOrigin(), 3, -77, false);
        }
    }

    /// <summary>
    /// Uses row 1 of the frame entry: column 1 for Direction 0 at ScreenWidth + 66, and column 0
    /// otherwise at ScreenWidth + 99, each less a half offset.
    /// </summary>
    public void DrawTalk(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - -66 - drawer.GetHalfOffsetX(), 7 - drawer.ComputeScaledOffsetY(), 0, 0, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - -99 - drawer.GetScaledHalfOffsetX(), 6 - drawer.ComputeScaledOffsetY(), 6, -70, false);
        }
    }

    /// <summary>
    /// The hit box is (PosX - 52, PosY - 75), 92 wide and 11 high, the shortest positive height
    /// among these boxes. Returns true only on a hit.
    /// </summary>
    public bool TryAttack(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 52, PosY - 75, 92, 11)) {
            GameBoard.GetSelectedMonsterOrNull().Parent = null;
            GameBoard.GetSelectedMonsterSafe().gridState = this;
            GameBoard.GetSelectedMonsterRef().SelectedWeapon = Id;
            return true;
        }
        return false;
    }

   /// <summary>
   /// Draws the marker through DrawSpriteInBox at PosY - 31 + bounceFrame.
   /// </summary>
   public virtual void DrawCast(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterSafe() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterRef().gridState != null && GameBoard.GetSelectedMonsterFromList().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            // selected starts false and a marked NPC leaves it false, so the label always takes
            // the bordered branch at PosY - 126 - max line height.
            selected = false;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - 31 + GameBoard.bounceFrame, 1, true);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 72 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - 126 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public static void ResetCasting() {
    }

    /// <summary>
    /// Both branches draw the same sprite, FrameTable[AnimFrame][0][0], at the same x and y. Only
    /// the two trailing numeric arguments depend on Direction: 0,0 versus 2,24.
    /// </summary>
    public void DrawBlink(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 31 - drawer.GetHalfOffsetX(), 2 - drawer.ComputeScaledOffsetY(), 0, 0, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 31 - drawer.GetHalfOffsetX(), 2 - drawer.ComputeScaledOffsetY(), 2, 24, false);
        }
    }

   /// <summary>
   /// selected stays false on every path, so the label uses the second branch at PosY + 34 -
   /// measured height. The marker is at PosY - 48 + bounceFrame.
   /// </summary>
   public virtual void DrawShadow(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonster() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterFromList().gridState != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterSafe().SelectedWeapon == Id) {
            selected = false;
            drawer.DrawSpriteRotatedAlt(GameplayScreen.ButtonPressedTexture, PosX, PosY - 48 + GameBoard.bounceFrame, 2, false);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -28 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -34 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public static void ResetShadow() {
    }

    /// <summary>
    /// selected starts true and becomes false when marked. The label goes at PosY + 19 - measured
    /// height when unmarked, and bordered at PosY - 16 - line height when marked. The marker sits
    /// at PosY + 124 + bounceFrame.
    /// </summary>
    public virtual void DrawSelected(UiDrawer drawer) {
        bool selected = true;
        if (GameBoard.GetSelectedMonsterOrNull() == null) {
            return;
        }
        if(GameBoard.GetSelectedMonsterOrNull().gridState != null && GameBoard.GetSelectedMonsterOrNull().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterSafe().SelectedWeapon == Id) {
            selected = false;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - -124 + GameBoard.bounceFrame, 5, false);
        }
        if(!IsHidden) {
            Draw(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - -19 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - 16 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    /// <summary>
    /// Passes IsInsideRect the box (PosX + 101, PosY - 3) with size 117 by -10. Returns true
    /// whether or not that call reports a hit.
    /// </summary>
    public bool TryInteract(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - -101, PosY - 3, 117, -10)) {
            GameBoard.GetSelectedMonsterSafe().Parent = null;
            GameBoard.GetSelectedMonsterFromList().gridState = this;
            GameBoard.GetSelectedMonster().SelectedWeapon = Id;
            return true;
        }
        return true;
    }

    public void OnInteract() {
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetAll() {
        AdvanceIdleAnimation();
        base.Update();
    }

   

    /// <summary>
    /// Direction 0 uses [1][0] at ScreenWidth + 122 - half offset; other directions use [0][0] at
    /// ScreenWidth - 67 - half offset.
    /// </summary>
    public void DrawFlee(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - -122 - drawer.GetHalfOffsetX(), 7 - drawer.GetScaledOffsetYPlusOrigin(), 0, 1, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 67 - drawer.GetHalfOffsetX(), 4 - drawer.ComputeScaledOffsetY(), 5, 41, true);
        }
    }

    public static void ClearFlags() {
    }

    public void OnWake() {
    }

    public void OnSleep() {
    }

    public static void ResetTimers() {
    }

  /// <summary>
  /// The hit box corner is (PosX - 10, PosY - 40), with width 20 and height 40. All three writes go
  /// through GetSelectedMonster, and the method returns true only on a hit.
  /// </summary>
  public bool TryFollow(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 10, PosY - 40, 20, 40)) {
            GameBoard.GetSelectedMonster().Parent = null;
            GameBoard.GetSelectedMonster().gridState = this;
            GameBoard.GetSelectedMonster().SelectedWeapon = Id;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetPatrol() {
        AdvanceIdleAnimation();
        base.Update();
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetGuard() {
        AdvanceIdleAnimation();
        base.Update();
    }

    /// <summary>
    /// Draws the same sprite, FrameTable[AnimFrame][0][0], for both directions. Direction 0 places
    /// it at ScreenWidth + 80 - half offset, and other directions at ScreenWidth - 95 - scaled half
    /// offset.
    /// </summary>
    public void DrawPatrol(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - -80 - drawer.GetHalfOffsetX(), 3 - drawer.ComputeScaledOffsetY(), 1, 1, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 95 - drawer.GetScaledHalfOffsetX(), 0 - drawer.GetScaledOffsetYPlusOrigin(), 7, -36, true);
        }
    }

   /// <summary>
   /// Draws a rotated marker at PosY - 69 + bounceFrame. The label goes at PosY - 28 - max line
   /// height when marked, and at PosY - 15 - measured height otherwise.
   /// </summary>
   public virtual void DrawHighlight(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterOrNull() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterRef().gridState != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonster().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteRotatedAlt(GameplayScreen.ButtonPressedTexture, PosX, PosY - 69 + GameBoard.bounceFrame, 4, true);
        }
        if(!IsHidden) {
            Draw(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 28 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 15 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    public static void ResetHighlight() {
    }

   /// <summary>
   /// Marking sets selected to false, the value it starts with, so the label always uses PosY - 56
   /// - measured height. The marker is at PosY + 71 + bounceFrame.
   /// </summary>
   public virtual void DrawGuard(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterSafe() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterRef().gridState != null && GameBoard.GetSelectedMonsterRef().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterSafe().SelectedWeapon == Id) {
            selected = false;
            drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, PosX, PosY - -71 + GameBoard.bounceFrame, 2, false);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -18 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 56 - TextStyle.PaletteStyle10.GetMeasuredHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

 

    /// <summary>
    /// Stores identity, position, rank and the three limb values; Id also decides Name.
    /// </summary>
    public NpcCharacter(int id, int kind, int x, int y, int rank2, int avatarId, short backLimbIndex, short bodyPartId, short backLimbId) {
        this.Id = id;
        this.AvatarId = avatarId;
        // Logs the avatar id through GameHelper.LogDebugMessage each time an NPC is built.
        GameHelper.LogDebugMessage("npc avatar= " + this.AvatarId);
        PosX = x;
        PosY = y;
        this.Rank2 = rank2;
        // The pose constants double as case labels here. Ids 0 to 3 get a fixed Name, and any
        // other id leaves Name unassigned by this constructor.
        switch(id) {
            case IdlePose:
                Name = "Quân nhu";
                break;
            case WalkPose:
                Name = "Tình báo";
                break;
            case AttackPose:
                Name = "Đội trưởng";
                break;
            case HurtPose:
                Name = "Đại úy";
                break;
        }
        BackLimbIndex = backLimbIndex;
        BodyPartId = bodyPartId;
        BackLimbId = backLimbId;
        // Every NPC built through this constructor starts with Damage at -1.
        Damage = -1;
    }

   

    /// <summary>
    /// The hit box is (PosX - 4, PosY - 18), 19 by 84. Returns true on both paths, so only the
    /// selected monster's fields show whether a hit happened.
    /// </summary>
    public bool TryOpen(int x, int y) {
        if (GameHelper.IsInsideRect(x, y, PosX - 4, PosY - 18, 19, 84)) {
            GameBoard.GetSelectedMonster().Parent = null;
            GameBoard.GetSelectedMonster().gridState = this;
            GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = Id;
            return true;
        }
        return true;
    }

    public static void ResetOpen() {
    }

    public static void ResetSwing() {
    }

   /// <summary>
   /// selected starts true and marking clears it. Unmarked labels go at PosY + 128 - line height,
   /// and marked ones at PosY - 29 - line height. PosY 100 and a line height of 10 give 218 versus
   /// 61.
   /// </summary>
   public virtual void DrawCharge(UiDrawer drawer) {
        bool selected = true;
        if (GameBoard.GetSelectedMonsterOrNull() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonsterFromList().gridState != null && GameBoard.GetSelectedMonsterOrNull().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            selected = false;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - -102 + GameBoard.bounceFrame, 6, true);
        }
        if(!IsHidden) {
            DrawCharacter(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - -128 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 29 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

  /// <summary>
  /// Places the marker at PosY + 121 + bounceFrame. A bordered label goes at PosY - 45 - line
  /// height when marked, and a plain label at PosY + 106 - line height otherwise.
  /// </summary>
  public virtual void DrawRelease(UiDrawer drawer) {
        bool selected = false;
        if (GameBoard.GetSelectedMonsterOrNull() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonster().gridState != null && GameBoard.GetSelectedMonsterOrNull().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterRef().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - -121 + GameBoard.bounceFrame, 7, false);
        }
        if(!IsHidden) {
            DrawCharacter(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - 45 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, Name, PosX, PosY - -106 - TextStyle.PaletteStyle10.GetLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

   /// <summary>
   /// Both directions use FrameTable[AnimFrame][1][0]. The x is ScreenWidth + 64 - half offset for
   /// Direction 0, and ScreenWidth - 77 - scaled half offset otherwise.
   /// </summary>
   public void DrawRecover(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - -64 - drawer.GetHalfOffsetX(), 7 - drawer.GetScaledOffsetYPlusOrigin(), 0, 0, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][0]].SpriteId, GameMain.ScreenWidth - 77 - drawer.GetScaledHalfOffsetX(), 3 - drawer.ComputeScaledOffsetY(), 0, -18, false);
        }
    }

    public static void ResetRecover() {
    }

    /// <summary>
    /// The width is -60, so whether this box can ever contain a point depends on
    /// IsInsideRect.
    /// </summary>
    public bool TryGuard(int x, int y) {
       
        if (GameHelper.IsInsideRect(x, y, PosX - -108, PosY - 62, -60, 113)) {
            GameBoard.GetSelectedMonsterOrNull().Parent = null;
            GameBoard.GetSelectedMonsterSafe().gridState = this;
            GameBoard.GetSelectedMonsterFromList().SelectedWeapon = Id;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Both directions use [0][1]. Direction 0 draws at ScreenWidth + 15 - scaled half offset, and
    /// other directions at ScreenWidth - 16 - half offset.
    /// </summary>
    public void DrawSwing(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][1]].SpriteId, GameMain.ScreenWidth - -15 - drawer.GetScaledHalfOffsetX(), 5 - drawer.ComputeScaledOffsetY(), 1, 0, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][1]].SpriteId, GameMain.ScreenWidth - 16 - drawer.GetHalfOffsetX(), 0 - drawer.ComputeScaledOffsetY(), 8, 31, false);
        }
    }

    /// <summary>
    /// selected starts true and stays true, so the label is always at PosY - 45 - max line height.
    /// The marker is at PosY - 116 + bounceFrame.
    /// </summary>
    public virtual void DrawGreet(UiDrawer drawer) {
        bool selected = true;
        if (GameBoard.GetSelectedMonster() == null) {
            return;
        }
        if (GameBoard.GetSelectedMonster().gridState != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterFromList().SelectedWeapon == Id) {
            selected = true;
            drawer.DrawSpriteInBox(GameplayScreen.ButtonPressedTexture, PosX, PosY - 116 + GameBoard.bounceFrame, 3, false);
        }
        if(!IsHidden) {
            Render(drawer, PosX, PosY);
            if(selected) {
                TextStyle.PaletteStyle18.DrawStyledText(drawer, Name, PosX, PosY - 45 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            } else {
                TextStyle.PaletteStyle18.DrawBorderedText(drawer, Name, PosX, PosY - -113 - TextStyle.PaletteStyle10.GetMaxLineHeight(), TextStyle.StyleSlotTwo, TextStyle.PaletteStyle10);
            }
        }
    }

    /// <summary>
    /// Runs the same idle-animation step and Character update as ResetDown.
    /// </summary>
    public virtual void ResetFollow() {
        AdvanceIdleAnimation();
        base.Update();
    }

    public static void ResetGreet() {
    }

    /// <summary>
    /// Draws the same sprite, [0][0], both ways. The x is ScreenWidth - 127 or ScreenWidth - 95,
    /// less the half offset, and both branches take y from GetScaledOffsetYPlusOrigin.
    /// </summary>
    public void DrawBlinkSide(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 127 - drawer.GetHalfOffsetX(), 5 - drawer.GetScaledOffsetYPlusOrigin(), 0, 1, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - 95 - drawer.GetHalfOffsetX(), 0 - drawer.GetScaledOffsetYPlusOrigin(), 0, -81, true);
        }
    }

    /// <summary>
    /// Direction 0 draws [1][1] at ScreenWidth + 14, and other directions draw [0][0] at
    /// ScreenWidth + 72, each less the half offset.
    /// </summary>
    public void DrawSpin(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - -14 - drawer.GetHalfOffsetX(), 2 - drawer.GetScaledOffsetYPlusOrigin(), 1, 0, true);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][0][0]].SpriteId, GameMain.ScreenWidth - -72 - drawer.GetHalfOffsetX(), 2 - drawer.GetScaledOffsetYPlusOrigin(), 0, 88, true);
        }
    }

    public void OnFaceChange() {
    }

  
    /// <summary>
    /// Both directions use [1][1]. The x is ScreenWidth + 34 or ScreenWidth - 25, less the half
    /// offset, and y switches from GetScaledOffsetYPlusOrigin to ComputeScaledOffsetY.
    /// </summary>
    public void DrawSlide(UiDrawer drawer) {
        SlotGroup group = GameMain.SpriteGroups[Template.Width];
        if (Direction == 0) {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - -34 - drawer.GetHalfOffsetX(), 6 - drawer.GetScaledOffsetYPlusOrigin(), 1, 0, false);
        } else {
            SpriteCache.DrawTileDefault(drawer, group.Slots[Character.FrameTable[AnimFrame][1][1]].SpriteId, GameMain.ScreenWidth - 25 - drawer.GetHalfOffsetX(), 0 - drawer.ComputeScaledOffsetY(), 6, -106, false);
        }
    }

    public void OnSlideEnd() {
    }


}
