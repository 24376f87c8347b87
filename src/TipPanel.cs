/// <summary>
/// Shows a random tip as a shared singleton screen: Activate clears two lists and picks a tip,
/// wrapping it into TipLines, and DrawScreen paints an overlay, a sprite, a rotating frame and
/// those lines centred on screen.
/// </summary>
internal class TipPanel : GameScreen2 {
    public static TipPanel Instance;
    public static string[] TipLines;
    public static int TipIndex;
    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static TipPanel GetSharedInstance() {
        if (Instance == null) {
            Instance = new TipPanel();
        }
        return Instance;
    }
    public override void DrawScreen(UiDrawer drawer) {
        BackgroundScene.DrawOverlay4(drawer);
        drawer.AccumulateOffset(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
        drawer.DrawSpriteWithFlags(GameplayScreen.ButtonTexture, GameMain.HalfWidth, GameMain.HalfHeight - 30, 3, false);
        GameMain.PaintRotatingFrame(GameMain.HalfWidth, GameMain.HalfHeight + 40, drawer);
        for (int i = 0; i < TipLines.Length; i++) {
            // Lines stack 20 units apart from HalfHeight + 60, so a three-line tip lands at +60,
            // +80 and +100.
            TextStyle.DrawCrossText(drawer, TipLines[i], GameMain.HalfWidth, GameMain.HalfHeight + 60 + i * 20, 2);
        }
    }
    public static void PickTipRandomIndex0to7() {
        TipIndex = GameHelper.NextRandomOffset(0, 7);
        // Wrapping to ScreenWidth - 30 leaves a margin; DrawScreen reads TipLines, so it must be
        // set here first.
        TipLines = TextStyle.PaletteStyle5.WrapTextList(Tips[TipIndex], GameScreen2.ScreenWidth - 30);
    }
    public override void Activate() {
        // Activating the screen that is already current does nothing, so the shown tip stays the
        // same.
        if ((object)GameMain.CurrentScreen != (object)this) {
            GameplayScreen.CharacterList.EmptyList();
            GameScreen.MainMenu.EmptyList();
            PickTipRandomIndex0to7();
            base.Activate();
        }
    }
    public TipPanel() {
    }
    public static string[] Tips = new string[]{"Level 2 đến Đội trưởng để nạp tiền", "Sử dụng balo để mang được nhiều vật phẩm", "Cần quan sát tốc độ gió trước khi bắn", "Thời gian nạp đạn của súng là chìa khoá chiến thắng", "Khảm nạm trang bị để tăng tấn công", "Level 5 mới có thể đấu boss", "Đăng nhập mỗi ngày để nhận thưởng", "Không cung cấp thông tin tài khoản cho bất kỳ ai"};
}
