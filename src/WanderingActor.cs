/// <summary>
/// Models a placed object that falls under gravity until it lands on collidable ground, and draws
/// itself with a blinking amount label and an optional level bar. ScanFloorAhead is the per-tick
/// step: it can burst into seven effects and leave BombList, recheck the ground when probeRequested
/// is set, and otherwise drop with a speed that grows each call. The constructor loads the sprite
/// sheet shared by all instances on first use.
/// </summary>
public class WanderingActor
{
    public int slot;
    public int positionX;
    public int positionY;
    public int amount;
    public bool pendingInit;
    public bool probeRequested;
    public bool isMoving;
    public static Texture2 Texture;
    public sbyte Level;
    /// <summary>
    /// Grows by one on each falling tick and resets to zero on landing, so successive drops are 1,
    /// 2, 3… pixels.
    /// </summary>
    private int fallSpeed;
    public void ScanFloorAhead()
    {
        if (pendingInit)
        {
            // After the effects and the removal, execution still reaches the probe and falling
            // steps below.
            ActorController.EffectMode = 2;
            int[][] arrowPoints = GameplayScreen.ComputeArrowPoints(positionX, positionY, 7);
            for (int i = 0; i < 7; i++)
            {
                new BattleEffect(arrowPoints[0][i], arrowPoints[1][i], 7);
            }
            GameHelper.ReservedHookA();
            GameplayScreen.BombList.RemoveItem(this);
        }
        if (probeRequested)
        {
            isMoving = true;
            // Tests a 14-pixel row from positionX-7 to positionX+6 at the current height; any hit
            // means the object is supported.
            for (int offset = 0; offset < 14; offset++)
            {
                if (GameplayScreen.CurrentInput.IsCollidingWith(positionX - 7 + offset, positionY))
                {
                    isMoving = false;
                    fallSpeed = 0;
                    break;
                }
            }
            probeRequested = false;
        }
        if (isMoving == false)
        {
            return;
        }
        int previousX = positionX;
        int previousY = positionY;
        fallSpeed++;
        // The move happens before the collision test, so a fast fall can end inside the ground and
        // is corrected below.
        positionY += fallSpeed;
        for (int offset = 0; offset < 14; offset++)
        {
            if (GameplayScreen.CurrentInput.IsCollidingWith(positionX - 7 + offset, positionY))
            {
                isMoving = false;
                fallSpeed = 0;
                // Snaps to the row that FindLinePath returns between the old and new positions; on
                // null, the overshooting positionY stays.
                int[] landing = Projectile.FindLinePath(previousX, previousY, positionX, positionY);
                if (landing == null)
                    break;
                positionY = landing[1];
                return;
            }
        }
    }
    public WanderingActor(int slot, int positionX, int positionY, int amount)
    {
        this.slot = slot;
        this.positionX = positionX;
        this.positionY = positionY;
        this.amount = amount;
        new BattleEffect(positionX, positionY, 1);
        if (Texture == null)
        {
            // Loaded once and shared by all instances through the static field.
            Texture = GameMain.LoadImageAsset("/eff/thuocno.png");
        }
    }
    public void DrawScoreLabel(UiDrawer g)
    {
        int frameSelect;
        // Shows frame 0 on one tick in three, so the two 15-pixel-high frames flicker.
        if (GameMain.FrameCounter % 3 == 0)
        {
            frameSelect = 0;
        }
        else
        {
            frameSelect = 1;
        }
        int frame = frameSelect;
        g.DrawSpriteScaledRotated(Texture, 0, frame * 15, 28, 15,
            0, positionX, positionY,
             UiDrawer.FlagHalfWidth |
             UiDrawer.FlagFullHeight, false);
        // True when FrameCounter % 10 is 6 to 9, so the label blinks.
        if (GameMain.FrameCounter % 10 > 5)
        {
            TextStyle.PaletteStyle3.DrawTextWithStyle(g, amount.ToString() + string.Empty, positionX + -18, positionY - 10, 1,
                TextStyle.PaletteStyle5);
        }
        if (Level != 0)
        {
            if (GameMain.FrameCounter % 10 > 5)
            {
                SpriteCache.DrawTileDefault(g, 1698, positionX, positionY + 18,
                  0, 3, false);
            }
            else
            {
                SpriteCache.DrawTileDefault(g, 1699, positionX, positionY + 18,
                  0, 3, false);
            }
            g.SetTintOpaque(16777215);
            g.DrawFilledRect(positionX - 10, positionY + 10, 20, 5, false);
            g.SetTintOpaque(16711680);
            g.DrawFilledRect(positionX + -9, positionY + 11, 18, 3, false);
            g.SetTintOpaque(16777215);
            // Level is read as a percentage of the 18-pixel inner bar; for example Level 50 gives
            // (18*50)/100 = 9 pixels.
            int barWidth = (18 * Level) / 100;
            g.DrawFilledRect(positionX + -9, positionY + 11, barWidth, 3, false);
        }
    }
}
