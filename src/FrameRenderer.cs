/// <summary>
/// Draws one texture sheet through UiDrawer and keeps two animation counters, StepCount and
/// FrameCount, in step with the global GameMain.FrameCounter. Each render method draws the sheet
/// once using one of three draw calls, two small integer arguments and one of three height helpers.
/// After drawing, it checks the frame counter against its own divisor. Some render methods then
/// increment StepCount and copy it into FrameCount, while others only copy it. The Advance methods
/// add one to FrameCount without touching StepCount, so the next copy from a render method
/// overwrites those increments. Drawing happens on every screen, but counter changes are skipped
/// while CurrentScreen is the server screen.
/// </summary>
public class FrameRenderer {
	/// <summary>
	/// The only texture drawn here; every render method passes it both to the draw call and to the
	/// width and height helpers, and the constructor stores it without any check.
	/// </summary>
	public Texture2 Sheet;

	/// <summary>
	/// Set only by the constructor and not read by any method of this class.
	/// </summary>
	public int Layer;

	/// <summary>
	/// Only ever rises, by one at a time, in the render methods that increment before copying; it
	/// is the value FrameCount is reset to.
	/// </summary>
	public int StepCount;

	/// <summary>
	/// Advance methods add one to it and render methods overwrite it with StepCount: with StepCount
	/// 3, two Advance calls give 5, then a matching copy-only render sets it back to 3.
	/// </summary>
	public int FrameCount;

	public void RenderFrontPrimary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 0, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		// The draw above has already run, so this guard only controls the counter update; counter
		// 18 passes with divisor 9 and 19 does not, and counter 0 passes for every divisor in this
		// class.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 9 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void RenderBackSecondary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		// C# gives the remainder the sign of the dividend, so a zero test with -29 passes on the
		// same values as 29, for example 58 % -29 is 0.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -29 == 0)
		{
			// Incrementing before the copy leaves FrameCount equal to the new StepCount, which
			// drops any increments the Advance methods made since the last copy.
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderShadowPrimary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 0, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 131 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderFrontTertiary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		// The render methods differ only in draw call, the two integer arguments, the height
		// helper (this one uses the OrZero mask variant) and the divisor, so a change to one
		// pattern usually has to be repeated across them.
		graphics.DrawSpriteScaled(Sheet, 0, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 188 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void SyncFrameCount()
	{
	}

	public void AdvanceFrameCount()
	{
		// Uses the same server-screen guard as the render methods but has no frame-counter
		// divisor, so every client call adds exactly one.
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void AdvanceFrameCountB()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void RenderFrontQuaternary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// The negative divisor behaves like 148 in this zero test.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -148 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void AdvanceFrameCountC()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void RenderFrontQuinary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -150 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void RenderShadowSecond(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 0, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 122 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderBackTertiary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 0, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// Acts as a divisor of 20, so on client screens this method steps the counters more often
		// than most of the others.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -20 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderBackQuaternary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 175 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void SyncFrameCountB()
	{
	}

	public void SyncFrameCountC()
	{
	}

	public void RenderBackQuinary(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 0, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		// 1500 is the largest divisor here, so this method steps the counters least often, on
		// counter values 0, 1500, 3000 and so on.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 1500 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void AdvanceFrameCountD()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void SyncFrameCountD()
	{
	}

	public void RenderShadowThird(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 0, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 42 == 0)
		{
			FrameCount = StepCount;
		}
	}

	/// <summary>
	/// Both counters start at zero, so the first incrementing render that matches makes StepCount
	/// and FrameCount both 1.
	/// </summary>
	public FrameRenderer(Texture2 Sheet, int Layer)
	{
		this.Sheet = Sheet;
		this.Layer = Layer;
		StepCount = 0;
		FrameCount = 0;
	}

	public void SyncFrameCountE()
	{
	}

	public void AdvanceFrameCountE()
	{
		// Has the same body as the other Advance methods, so calling any two of them in one frame
		// raises FrameCount by two.
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void AdvanceFrameCountF()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void SyncFrameCountF()
	{
	}

	public void AdvanceFrameCountG()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void RenderShadowFourth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 0, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// The negative divisor behaves like 109 in this zero test; this method only copies and
		// never increments StepCount.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -109 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void AdvanceFrameCountH()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void RenderShadowFifth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 115 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderFrontSixth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 191 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void AdvanceFrameCountI()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void RenderBackSixth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -114 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderFrontSeventh(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 139 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderBackSeventh(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaledRotated(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// A divisor of 1 passes for every whole counter value, so on client screens each call
		// resets FrameCount to StepCount and cancels any earlier Advance increments.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 1 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void AdvanceFrameCountJ()
	{
		if (GameMain.CurrentScreen != GameMain.ServerScreen)
		{
			FrameCount++;
		}
	}

	public void SyncFrameCountG()
	{
	}

	public void RenderShadowSixth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawScaledSprite(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeight(Sheet), transform, x, y, anchor, flip);
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % -32 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}

	public void RenderFrontEighth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 1, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetImageHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// Like the divisor-1 back render, this copies StepCount into FrameCount on every client
		// call with a whole counter value.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 1 == 0)
		{
			FrameCount = StepCount;
		}
	}

	public void SyncFrameCountH()
	{
	}

	public void RenderFrontNinth(UiDrawer graphics, int transform, float x, float y, int anchor, bool flip)
	{
		graphics.DrawSpriteScaled(Sheet, 1, 0, UiDrawer.GetSafeWidth(Sheet), UiDrawer.GetSafeMaskHeightOrZero(Sheet), transform, x, y, anchor, flip);
		// With divisor 72, counter values 0, 72 and 144 each increment StepCount here before the
		// copy.
		if (GameMain.CurrentScreen != GameMain.ServerScreen && GameMain.FrameCounter % 72 == 0)
		{
			StepCount++;
			FrameCount = StepCount;
		}
	}
}
