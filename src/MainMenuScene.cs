/// <summary>
/// Scrolls queued messages from right to left across the top of the screen in one shared banner.
/// Each Select method adds a message to Options, and when that message is the only entry it resets
/// the scroll position and sizes for it. Execute draws the banner frame, the runner mob, the tiled
/// middle pieces and the wrapped text at textX. OnStopped moves textX left by speed, drops the
/// front message once it passes endX, and detaches the scene from GameMain.SpriteList when no
/// messages remain. Execute reads Images[0] to Images[3].
/// </summary>
public class MainMenuScene : WorkItem {

    /// <summary>
    /// One shared scene, created on the first request through any accessor; every accessor returns
    /// this same object.
    /// </summary>
    private static MainMenuScene instance;

    private int tick;

    /// <summary>
    /// Shared by all instances. Each Load method replaces the whole array, so whichever ran last
    /// decides what Execute draws.
    /// </summary>
    public static Texture2[] Images;

    /// <summary>
    /// Left edge of the banner in screen pixels. It starts at GameMain.ScreenWidth and falls by
    /// speed on each OnStopped call.
    /// </summary>
    private int textX;
    /// <summary>
    /// Limit for textX: once textX drops below it, the front message is finished. It is the negated
    /// text width plus a margin that each method picks.
    /// </summary>
    private int endX;
    private int textWidth;
    /// <summary>
    /// Execute draws segmentCount + 1 middle tiles, each 40 pixels apart.
    /// </summary>
    private int segmentCount;
    /// <summary>
    /// Pixels moved per OnStopped call; runner.Speed is kept equal to it.
    /// </summary>
    private int speed;

    /// <summary>
    /// Returns the shared instance, creating it on the first call.
    /// </summary>
    public static MainMenuScene GetInstance() {
        if (instance == null) {
            return instance = new MainMenuScene();
        }
        return instance;
    }

    /// <summary>
    /// Sizes and the sound are reset only when this message becomes the sole entry. Later messages
    /// wait until OnStopped brings them to the front, which recomputes the sizes with its own
    /// margins. Example: a 100-pixel message gives endX -229, textWidth 141 and segmentCount 6.
    /// </summary>
    public void SelectOption(string message) {
        Options.Attach(message);
        if (Options.ItemTotal() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.GetTextWidth(message) - 129;
            textWidth = TextStyle.PaletteStyle10.GetTextWidth((string) Options.PeekAt(0)) + 41;
            segmentCount = textWidth / 22;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 498);
        }
        // Speed is set on every call, so queuing a message also changes the pace of the one
        // already scrolling. A message equal to Strings.DIELCKAIEOK() gets 8 at a high frame rate.
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 8;
            }
            else {
                speed = 5;
            }
        }
        else {
            speed = 5;
        }
        // Keeps the runner mob moving at the same pace as the text.
        runner.Speed = speed;
    }

    /// <summary>
    /// Lays out from textX, left to right: the runner at textX + 5, the start piece at textX + 60,
    /// the text at textX + 88, clipped tiles from textX + 100, and the end piece at textX + 100 +
    /// textWidth.
    /// </summary>
    public override void Execute(UiDrawer g) {
        g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
        // Sets the vertical position: 17 by default and 20 on the server screen. It is 27 when the
        // main panel is expanded or the character select screen shows, and that case wins over the
        // server case.
        int top = 17;
        if (GameMain.CurrentScreen == GameMain.ServerScreen) {
            top = 20;
        }
        if (GameMain.MainPanel.IsExpanded || GameMain.CurrentScreen == GameMain.CharacterSelectScreen) {
            top = 27;
        }
        // Only the front message is drawn; the rest of Options waits its turn.
        string message = (string) Options.ReadAt(0);
        int drawX = textX + 60;
        g.DrawSpriteWithFlags(Images[0], drawX, top, 0, false);
        runner.DrawCenterFlag3(g, textX + 5, top - 6, 0);
        // Tiles are clipped to textWidth so they stop at the end piece; the clip goes back to the
        // full screen right after.
        g.SetClipRect(drawX + 40, top, textWidth, 30);
        ObjectList lines;
        int maxWidth;
        // Example: segmentCount 6 draws seven tiles starting from textX + 100 through textX + 340,
        // which the clip trims to textWidth.
        for (int i = 0; i <= segmentCount; i++) {
            drawX += 40;
            g.DrawSpriteWithFlags(Images[1], drawX, top, 0, true);
        }
        g.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
        // Swaps Images[2] and Images[3] every four frames, with the first drawn one pixel lower,
        // animating the end piece.
        if (GameMain.FrameCounter % 8 < 4) {
            g.DrawSpriteWithFlags(Images[2], textX + 100 + textWidth, top + 1, 0, false);
        }
        else {
            g.DrawSpriteWithFlags(Images[3], textX + 100 + textWidth, top, 0, false);
        }
        lines = new ObjectList();
        maxWidth = GameMain.ScreenWidth - 30;
        // The wrap result replaces the empty list made just before.
        lines = TextStyle.PaletteStyle10.WrapTextToLines(message, maxWidth);
        for (int line = 0; line < lines.LengthOrZero(); line++) {
            string text = (string)lines.ReadAt(line);
            // Wrapped lines sit side by side, each maxWidth further right, so a long message stays
            // on one row. Example: on a 240-pixel screen maxWidth is 210, and the second line
            // starts at textX + 298.
            int lineX = (textX + 88) + maxWidth * line;
            if (GameMain.CurrentScreen != GameMain.ServerScreen) {
                TextStyle.PaletteStyle10.DrawText(g, text, lineX, top + 9, 0);
            }
            else {
                TextStyle.PaletteStyle10.DrawText(g, text, lineX, top + 9, 0);
            }
        }
    }

    /// <summary>
    /// Example: a 300-pixel message gives endX -325, textWidth 180 and segmentCount 3.
    /// </summary>
    public void SelectAlternate(string message) {
        Options.AddItem(message);
        if (Options.ItemTotal() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.MeasureLineWidth(message) - 25;
            textWidth = TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.ReadAt(0)) - 120;
            segmentCount = textWidth / 46;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 158);
        }
        // Here the high frame rate case is slower (3) than the other case (8).
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 3;
            }
            else {
                speed = 8;
            }
        }
        else {
            speed = 5;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Fills slots 0 to 4 of a seven-slot array with banner images whose names are built from the
    /// index.
    /// </summary>
    public static void LoadAgeWarnings() {
        Images = new Texture2[7];
        for (int i = 0; i < 5; i++) {
            Images[i] = GameMain.LoadBannerImage("0" + i.ToString() + "Dưới 18 tuổi chỉ có thể chơi");
        }
    }

    /// <summary>
    /// Example: a 100-pixel message gives endX 85, textWidth 201 and segmentCount 1.
    /// </summary>
    public void SelectTarget(string message) {
        Options.AddItem(message);
        if (Options.Quantity() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.GetTextWidth(message) + 185;
            textWidth = TextStyle.PaletteStyle10.GetTextWidth((string) Options.FetchAt(0)) + 101;
            segmentCount = textWidth / 106;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 1443);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 5;
            }
            else {
                speed = 8;
            }
        }
        else {
            speed = 6;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Measures the new message with MeasureWidth for endX, but the front message with
    /// MeasureLineWidth. Example: 100 pixels gives endX -41, textWidth 68 and segmentCount 1.
    /// </summary>
    public void SelectItem(string message) {
        Options.AppendItem(message);
        if (Options.ItemTotal() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.MeasureWidth(message) + 59;
            textWidth = TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.PeekAt(0)) - 32;
            segmentCount = textWidth / 48;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 1021);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 8;
            }
            else {
                speed = 3;
            }
        }
        else {
            speed = 5;
        }
        runner.Speed = speed;
    }

    public static void LoadSaleBadges() {
        Images = new Texture2[1];
        for (int i = 0; i < 0; i++) {
            Images[i] = GameMain.LoadPromptImage(" da nhan = " + i.ToString() + "Bán");
        }
    }

    /// <summary>
    /// Returns the same lazily created shared instance as GetInstance.
    /// </summary>
    public static MainMenuScene GetSharedInstance() {
        if (instance == null) {
            return instance = new MainMenuScene();
        }
        return instance;
    }

    /// <summary>
    /// Example: a 100-pixel message gives endX -142, textWidth 82 and segmentCount 1.
    /// </summary>
    public void SelectSlot(string message) {
        Options.Append(message);
        if (Options.Quantity() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.MeasureWidth(message) - 42;
            textWidth = TextStyle.PaletteStyle10.GetTextWidth((string) Options.FetchAt(0)) - 18;
            segmentCount = textWidth / 48;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 1808);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 8;
            }
            else {
                speed = 5;
            }
        }
        else {
            speed = 5;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Example: a 100-pixel message gives endX -76, textWidth 42 and segmentCount 0, so Execute
    /// draws one tile.
    /// </summary>
    public void SelectEntry(string message) {
        Options.AppendItem(message);
        if (Options.ReportedCount() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.GetTextWidth(message) + 24;
            textWidth = TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.ReadAt(0)) - 58;
            segmentCount = textWidth / 50;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 160);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 3;
            }
            else {
                speed = 4;
            }
        }
        else {
            speed = 5;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Example: a 200-pixel message gives endX -346, textWidth 124 and segmentCount 3.
    /// </summary>
    public void SelectValue(string message) {
        Options.AddItem(message);
        if (Options.LengthOrZero() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.GetTextWidth(message) - 146;
            textWidth = TextStyle.PaletteStyle10.GetTextWidth((string) Options.GetItemAt(0)) - 76;
            segmentCount = textWidth / 36;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 1133);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 3;
            }
            else {
                speed = 4;
            }
        }
        else {
            speed = 6;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Queue of pending messages. Index 0 is on screen, and OnStopped removes it once it has
    /// scrolled off.
    /// </summary>
    public ObjectList Options = new ObjectList();

    /// <summary>
    /// Mob drawn at the banner's left. It advances once per OnStopped call.
    /// </summary>
    private Mob runner = new Mob((sbyte) 1, (sbyte) 0);

    public MainMenuScene() : base() {
    }

    public static MainMenuScene GetDefaultInstance() {
        if (instance == null) {
            return instance = new MainMenuScene();
        }
        return instance;
    }

    /// <summary>
    /// Its margins (-148, -20, /40) match the ones OnStopped uses for each later message. Example:
    /// a 100-pixel message gives endX -248, textWidth 80 and segmentCount 2. At speed 2 on a
    /// 240-pixel screen, textX first drops below -248 on the 245th OnStopped call.
    /// </summary>
    public void SelectChoice(string message) {
        Options.Attach(message);
        if (Options.LengthOrZero() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.MeasureLineWidth(message) - 148;
            textWidth = TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.ReadAt(0)) - 20;
            segmentCount = textWidth / 40;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 10);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 3;
            }
            else {
                speed = 5;
            }
        }
        else {
            speed = 2;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Fills the four slots Execute reads, from /gui2/flag0.png through /gui2/flag3.png.
    /// </summary>
    public static void LoadFlagImages() {
        Images = new Texture2[4];
        for (int i = 0; i < 4; i++) {
            Images[i] = GameMain.LoadImageAsset("/gui2/flag" + i.ToString() + ".png");
        }
    }

    public static MainMenuScene AcquireInstance() {
        if (instance == null) {
            return instance = new MainMenuScene();
        }
        return instance;
    }

    /// <summary>
    /// Fills slots 1 to 3 of a six-slot array with paths built from the index.
    /// </summary>
    public static void LoadBigCards() {
        Images = new Texture2[6];
        for (int i = 1; i < 4; i++) {
            Images[i] = GameMain.LoadImageAsset("vcBig" + i.ToString() + "/gui2/lineBack2.png");
        }
    }

    public static MainMenuScene ResolveInstance() {
        if (instance == null) {
            return instance = new MainMenuScene();
        }
        return instance;
    }

    public void SelectFilter(string message) {
        Options.Append(message);
        if (Options.ReportedCount() == 1) {
            textX = GameMain.ScreenWidth;
            endX = - TextStyle.PaletteStyle10.MeasureLineWidth(message) + 137;
            textWidth = TextStyle.PaletteStyle10.MeasureWidth((string) Options.ReadAt(0)) - 115;
            segmentCount = textWidth / 126;
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 1162);
        }
        if (message.Equals(Strings.DIELCKAIEOK())) {
            if (GameScreen2.IsHighFps()) {
                speed = 6;
            }
            else {
                speed = 7;
            }
        }
        else {
            speed = 5;
        }
        runner.Speed = speed;
    }

    /// <summary>
    /// Adds the scene through the base class only when no MainMenuScene is already in
    /// GameMain.SpriteList, so repeated calls do not add it twice.
    /// </summary>
    public override void Enqueue() {
        int found = 0;
        for (int i = 0; i < GameMain.SpriteList.LengthOrZero(); i++) {
            if (GameMain.SpriteList.ReadAt(i) is MainMenuScene) {
                found = 1;
                break;
            }
        }
        if (found == 0) {
            base.Enqueue();
        }
    }

    /// <summary>
    /// Advances the scroll by one step. When textX passes endX, the front message is removed. If
    /// none remain, the scene detaches itself and stops; otherwise textX returns to the screen edge
    /// and the sizes are recomputed for the new front message.
    /// </summary>
    public override void OnStopped() {
        runner.AdvanceRunning();
        textX = textX - speed;
        if (textX < endX) {
            textX = GameMain.ScreenWidth;
            Options.DeleteAt(0);
            if (Options.LengthOrZero() <= 0) {
                GameMain.SpriteList.Detach(this);
                return;
            }
            AudioManager.PlayFxByOffset(AudioManager.SoundCode60, 10);
            // Example: a 60-pixel message gives endX -208, textWidth 40 and segmentCount 1.
            endX = - TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.ReadAt(0)) - 148;
            textWidth = TextStyle.PaletteStyle10.MeasureLineWidth((string) Options.ReadAt(0)) - 20;
            segmentCount = textWidth / 40;
        }
    }
}
