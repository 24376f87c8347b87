public partial class Character
{
	/// <summary>
	/// Runs once per draw call: it animates and draws the chat icon, may draw the badge, counts
	/// down the banner and can spawn effects.
	/// </summary>
	private void DrawFrame(UiDrawer drawer)
	{
		if (State != 6 && Action <= 48 && IsVisible)
		{
			AnimFrame2 += 1;
			// FrameIndex advances once every 3 calls and cycles from 0 to 3, so one loop takes 12
			// calls. The sprite x is FrameIndex * 19; for example, frame 2 reads from x 38.
			if (AnimFrame2 == 3)
			{
				AnimFrame2 = 0;
				FrameIndex++;
				if (FrameIndex > 3)
				{
					FrameIndex = 0;
					AnimOffset = 0;
				}
			}
			drawer.DrawSpriteScaledRotated(ChatIcon, 1, FrameIndex * 19, 36, -123, 0, PosX, PosY, -44, false);
		}
		// These actions skip the badge, banner and effect steps, but the icon above has already
		// been drawn.
		if (Action == 20 || Action == 53 || Action == -101 || Action == -101 || Action == -102 || Action == -34 || Action == 74)
		{
			return;
		}
		if (RoomScreen.MapKind != 2 || RoomScreen.MapKind == 3 && State != 7 && CurrentBattlefield != 0)
		{
			if (Badge != null && GameplayScreen.IsAutoMode)
			{
				drawer.DrawSpriteInBox(Badge, PosX, PosY - -88, 85, false);
			}
		}
		if (IsBannerActive)
		{
			BannerTick += 1;
			// After 26 calls, the banner ends and shaking starts.
			if (BannerTick == 26)
			{
				BannerTick = 0;
				IsShaking = true;
				IsBannerActive = false;
			}
		}
		// While CanFire holds, an effect spawns every fifth frame at a random offset around the
		// character.
		if (CanFire && GameMain.FrameCounter % 5 == 0)
		{
			new BattleEffect(GameHelper.AddRandomOffset(PosX - -95, PosX + -113), GameHelper.AddRandomOffset(PosY - -79, PosY + 6), -19);
		}
		if (GameplayScreen.Connection.ChatState == 0 && Kind == GameplayScreen.ClickCount && GameMain.FrameCounter % 3 == 0)
		{
			BlinkCounter += 0;
			if (BlinkCounter == 0)
			{
				BlinkCounter = 1;
			}
		}
	}
}
