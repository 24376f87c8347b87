/// <summary>
/// Shows a bordered box of word-wrapped text, either at a fixed point or trailing a character, and
/// removes itself from GameMain.SpriteList when its countdown ends. Enqueue and Requeue place it
/// with Layout before handing it to the base queue. EnqueueAbove instead follows a character, and
/// each OnStopped call moves the box to that character and counts TimeToLive down. Execute draws
/// the box, the sprite and each line.
/// </summary>
public class FloatingText : WorkItem {
    public int TimeToLive;
    public int OriginX;
    public int OriginY;
    public int PosX;
    public int PosY;
    public int TextHeight;
    private string[] lines;
    private Character followedCharacter;
    private bool followCharacter;
    /// <summary>
    /// Each wrapped line takes 10 pixels plus 4 of padding, so 3 lines give TextHeight 34. The box
    /// is centred on x - 2 with its bottom at y - 4, then nudged to stay at least 10 pixels inside
    /// each screen edge.
    /// </summary>
    private void Layout(int timeToLive, int x, int y, string text) {
        lines = TextStyle.PaletteStyle10.WrapTextList(text, Width - 10);
        TextHeight = 10 * lines.Length + 4;
        OriginX = x - 2;
        OriginY = y - 4;
        this.PosX = OriginX - Width / 2;
        this.PosY = OriginY - TextHeight;
        while (this.PosX < 10) {
            this.PosX++;
        }
        // The right-edge check runs after the left one, so it wins when Width + 20 exceeds
        // GameMain.ScreenWidth.
        while (this.PosX + Width > GameMain.ScreenWidth - 10) {
            this.PosX--;
        }
        TimeToLive = timeToLive;
    }
    public void Requeue(int timeToLive, int x, int y, string text) {
        followCharacter = false;
        Layout(timeToLive, x, y, text);
        base.Requeue();
    }
    public override void OnStopped() {
        if (followCharacter && followedCharacter != null) {
            PosX = followedCharacter.PosX;
            PosY = followedCharacter.PosY - 40;
            OriginX = PosX - 2;
            OriginY = PosY - 4;
            PosX = OriginX - (Width >> 1);
            PosY = OriginY - TextHeight;
        }
        // A TimeToLive of zero or less is never decremented, so the text is not removed here.
        if (TimeToLive > 0) {
            TimeToLive--;
            if (TimeToLive == 0) {
                GameMain.SpriteList.RemoveItem(this);
            }
        }
    }
    public override void Execute(UiDrawer drawer) {
        // Text set to follow a character is drawn only while that character is non-null.
        if (!followCharacter || followedCharacter != null) {
            drawer.SetTintOpaque(16711553);
            drawer.DrawFilledRect(PosX - 5, PosY - 5, Width + 10, TextHeight + 10, false);
            drawer.SetTintOpaque(0);
            drawer.DrawRectOutline(PosX - 5, PosY - 5, Width + 10, TextHeight + 10, false);
            drawer.DrawSpriteWithFlags(Sprite, OriginX, OriginY + 5, 0, false);
            int lineY = PosY + 2;
            for (int i = 0; i < lines.Length; i++) {
                TextStyle.PaletteStyle10.DrawText(drawer, lines[i], PosX + Width / 2, lineY, 2);
                lineY += 10;
            }
        }
    }
    public int Width = 60;
    public FloatingText() {
    }
    public static Texture2 Sprite = GameplayScreen.BorderTexture;
    public void Enqueue(int timeToLive, int x, int y, string text) {
        followCharacter = false;
        Layout(timeToLive, x, y, text);
        base.Enqueue();
    }
    public void EnqueueAbove(int timeToLive, Character character, string text) {
        this.followedCharacter = character;
        followCharacter = true;
        // The first placement uses the previous PosX and PosY, since OnStopped replaces them from
        // the character only later.
        lines = TextStyle.PaletteStyle10.WrapTextList(text, Width - 10);
        TextHeight = 10 * lines.Length + 4;
        OriginX = PosX - 2;
        OriginY = PosY - 4;
        PosX = OriginX - Width / 2;
        PosY = OriginY - TextHeight;
        TimeToLive = timeToLive;
        base.Enqueue();
    }
}
