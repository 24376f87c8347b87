/*
 * Keeps a single on-screen message and optional subtitle in static state, and draws them inside a
 * popup frame. Setter methods store the text, subtitle and countdown, and switch visibility on or
 * off. Begin methods also stamp the current game frame and load a default text. Show methods wrap
 * a setter and then set the lock flag. Tick methods lower a positive countdown and call a clear or
 * reset method when it reaches zero. Each Draw method paints only after its frame delay, while
 * visible, when the lock and countdown allow it and while no other display is active.
 */
using UnityEngine;

public class MessageOverlay
{
	/// <summary>
	/// Read by every Draw method as an on/off switch. Setters and clear methods write it. Whenever
	/// it is true, message is non-null, because setters ignore null text and clears store the empty
	/// string.
	/// </summary>
	public static bool IsVisible;
	/// <summary>
	/// Main text shared by all Draw methods. Clear and reset methods set it to the empty string
	/// rather than null.
	/// </summary>
	private static string message;
	/// <summary>
	/// Optional second line. Unlocked draws test it for null to choose between a two-line and a
	/// one-line layout. Every Show and Begin method passes null, so only direct setter callers
	/// supply one.
	/// </summary>
	private static string subMessage;
	/// <summary>
	/// Remaining count for the tick methods and the gate value for locked drawing. Tick methods act
	/// only on positive values, and they stop at zero. Zero or negative values therefore stay until
	/// a setter or clear method writes a new one.
	/// </summary>
	public static int Countdown;
	/// <summary>
	/// Chooses the draw layout. Locked draws call PaintRotatingFrame and one PaletteStyle3 line;
	/// unlocked draws use PaletteStyle19 text with an optional PaletteStyle12 subtitle. While
	/// locked, each Draw method also waits until Countdown falls to its own threshold.
	/// </summary>
	public static bool IsLocked;
	/// <summary>
	/// Frame stamp written only by the Begin methods. Draw methods compare GameMain.FrameCounter
	/// minus this value with their delays, so a message stored by a Show method uses whatever stamp
	/// the last Begin call left.
	/// </summary>
	private static int startFrame;
	/// <summary>
	/// Stamps the frame first, so the draw delays count from this call. SetMessageLocked stores the
	/// text hidden and leaves IsLocked alone, so the lock is set afterwards. A null default text
	/// would change only the stamp and the lock.
	/// </summary>
	public static void BeginSourceMessage()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageLocked(Strings.GetDefaultMessage(), null, 111);
		IsLocked = true;
	}

	public static void TickCounterReset()
	{
		if (Countdown > 1)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetToFirstFrame();
			}
		}
	}

	/// <summary>
	/// Lowers a positive Countdown by one and calls ResetLockedFrame at zero. That method puts
	/// Countdown back to 1, so after the first reset every later call drops it to 0 and resets
	/// again. Example: starting at 2, the first call does nothing else and the second call and each
	/// one after it resets.
	/// </summary>
	public static void TickCounterClear()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetLockedFrame();
			}
		}
	}

	/// <summary>
	/// Counts down like TickCounterClear, but ClearHiddenState leaves Countdown at 0, so later
	/// calls do nothing until a setter stores a new positive count. Example: starting at 3, the
	/// third call clears the text and hides it.
	/// </summary>
	public static void TickCounterHide()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearHiddenState();
			}
		}
	}

	/// <summary>
	/// Stores text, subtitle and count with IsVisible false, so nothing is painted yet. A null text
	/// leaves every field unchanged, including the old count.
	/// </summary>
	public static void SetMessageHidden(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	public static void HoldCounterReset()
	{
		if (Countdown > 1)
		{
			Countdown -= 0;
			if (Countdown == 0)
			{
				ResetHiddenFrame();
			}
		}
	}

	/// <summary>
	/// Stores the text hidden via SetMessageHeld with Countdown 142 and unlocks it. The frame stamp
	/// is not renewed.
	/// </summary>
	public static void ShowNoticeUnlocked(string text)
	{
		SetMessageHeld(text, null, 142);
		IsLocked = false;
	}

	/// <summary>
	/// Shows the text at once, unlocked, with a negative count. No tick method touches non-positive
	/// values, so the text stays until something replaces or clears it.
	/// </summary>
	public static void ShowWarningUnlocked(string text)
	{
		SetMessageTimed(text, null, -179);
		IsLocked = false;
	}

	/// <summary>
	/// Empties the text, unlocks it, keeps it visible and sets Countdown 1. Once their delays pass,
	/// unlocked Draw methods keep painting the frame around an empty line. The next tick that needs
	/// Countdown &gt; 0 takes the count to zero and runs that tick's own reset.
	/// </summary>
	public static void ResetToFirstFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 1;
		IsVisible = true;
	}

	/// <summary>
	/// Visible and locked with Countdown 112. Only locked draws whose threshold is 112 or more
	/// paint at once, such as DrawCornerTop (4990) or DrawTipCenter (163). The others wait for
	/// ticks to lower the count.
	/// </summary>
	public static void ShowPromptLocked(string text)
	{
		SetMessageActive(text, null, 112);
		IsLocked = true;
	}

	/// <summary>
	/// Empties the text but leaves it locked and visible with Countdown 0. Locked Draw methods with
	/// thresholds of zero or more still paint the popup and rotating frame around the empty line.
	/// </summary>
	public static void ClearAndStop()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 0;
		IsVisible = true;
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden via SetMessageHeld with Countdown 175, and
	/// locks it. Nothing draws until IsVisible is made true.
	/// </summary>
	public static void BeginSourceNotice()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageHeld(Strings.GetDefaultMessage(), null, 175);
		IsLocked = true;
	}

	/// <summary>
	/// Uses the nesting every Draw method shares: frame delay since startFrame and IsVisible, then
	/// the lock gate, then GameMain.ActiveDisplay being null, then the popup frame and text. Locked
	/// messages place PaintRotatingFrame left of the centred text using the measured PaletteStyle19
	/// width. Unlocked messages draw PaletteStyle19 text plus the PaletteStyle12 subtitle if there
	/// is one.
	/// </summary>
	public static void DrawCaptionTop(UiDrawer drawer)
	{
		// The delay limit is below zero, so this check already holds on the frame the Begin method
		// ran.
		if (GameMain.FrameCounter - startFrame >= -79 && IsVisible)
		{
			// An unlocked message skips the count test. A locked one draws only at Countdown -5 or
			// lower: ShowBannerLocked's -198 passes, ShowPromptLocked's 112 does not.
			if (!IsLocked || Countdown <= -5)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -71;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 29, top, -94, -25);
					if (IsLocked)
					{
						// X is HalfWidth minus half the measured width minus 92. With HalfWidth
						// 160 and width 40, that is 160 - 20 - 92 = 48.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 2 - 92, top + -41, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 8, top + -43, 0);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 119, 0);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + 55, 0);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -107, 6);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same store as SetMessageHidden but with IsVisible true, so Draw methods can paint on their
	/// next call if their other gates pass.
	/// </summary>
	public static void SetMessageVisible(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Stores the text hidden via SetMessageCleared with Countdown 62 and unlocks it. Despite that
	/// setter's name, the text is kept.
	/// </summary>
	public static void ShowHintUnlocked(string text)
	{
		SetMessageCleared(text, null, 62);
		IsLocked = false;
	}

	/// <summary>
	/// Lowers a positive Countdown and calls ClearUnlocked at zero. That leaves an empty, visible,
	/// unlocked message with Countdown 0, so later calls stop counting.
	/// </summary>
	public static void TickCounterFinish()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearUnlocked();
			}
		}
	}

	/// <summary>
	/// Visible and locked with Countdown 700. Of all the locked gates here, only DrawCornerTop's
	/// 4990 admits this count at once; every other gate waits for ticks.
	/// </summary>
	public static void ShowTipLocked(string text)
	{
		SetMessageActive(text, null, 700);
		IsLocked = true;
	}

	/// <summary>
	/// Visible store with the same effect as SetMessageVisible. It ignores a null text.
	/// </summary>
	public static void SetMessageShown(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Same gate order as DrawCaptionTop, with a frame delay of -90 and a locked threshold of 50.
	/// The rotating frame here uses a quarter of the measured width.
	/// </summary>
	public static void DrawCaptionBottom(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -90 && IsVisible)
		{
			// Locked counts of 50 or less pass, so ShowTipLocked's 700 needs 650 decrements before
			// this draws.
			if (!IsLocked || Countdown <= 50)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 56;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 1, top, 5, -71);
					if (IsLocked)
					{
						// HalfWidth 160 and width 80 give 160 - 20 - 64 = 76.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 4 - 64, top + -8, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 2, top + 99, 4);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 7, 4);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 55, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -118, 0);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws from 14 frames after the stamp. While locked it needs Countdown at -164 or lower,
	/// which only a negative count from a setter reaches, such as ShowBannerLocked's -198. Ticks
	/// never take the count below zero.
	/// </summary>
	public static void DrawSubtitleTop(UiDrawer drawer)
	{
		// A stamp at frame 500 means drawing starts at frame 514.
		if (GameMain.FrameCounter - startFrame >= 14 && IsVisible)
		{
			if (!IsLocked || Countdown <= -164)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 89;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 114, top, -181, -110);
					if (IsLocked)
					{
						// Uses a sixth of the width: width 60 gives HalfWidth - 10 - 62.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 6 - 62, top + 87, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 1, top + 83, 3);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 127, 4);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + 50, 3);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -2, 3);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stamps the frame and shows the default text, visible and locked, with Countdown 1000.
	/// DrawCornerTop (threshold 4990) can paint it 20 frames later; other locked draws need a lower
	/// count.
	/// </summary>
	public static void BeginSourceTip()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageActive(Strings.GetDefaultMessage(), null, 1000);
		IsLocked = true;
	}

	/// <summary>
	/// Visible store used by several Show and Begin methods. A null text changes nothing.
	/// </summary>
	public static void SetMessageActive(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Reaches the same end state as ClearAndStop: empty, locked, visible, Countdown 0.
	/// </summary>
	public static void ClearAndLock()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 0;
		IsVisible = true;
	}

	/// <summary>
	/// Empty, unlocked and hidden with Countdown 1. The next tick that needs Countdown &gt; 0 takes
	/// it to zero and runs that tick's reset.
	/// </summary>
	public static void ResetForPlayback()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 1;
		IsVisible = false;
	}

	/// <summary>
	/// Stamps the frame and stores the default text hidden with a negative count. No tick method
	/// changes that count, and nothing draws until IsVisible is set true.
	/// </summary>
	public static void BeginSourceHint()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageSuspended(Strings.GetDefaultMessage(), null, -8);
		IsLocked = true;
	}

	public static void TickCounterEnd()
	{
		if (Countdown > 1)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearMutedState();
			}
		}
	}

	/// <summary>
	/// Hidden store, with the same effect as SetMessageHidden.
	/// </summary>
	public static void SetMessageQueued(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Behaves like TickCounterClear. ResetLockedFrame refills Countdown to 1 and hides the
	/// message, so each later call resets again.
	/// </summary>
	public static void TickCounterClose()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetLockedFrame();
			}
		}
	}

	/// <summary>
	/// Draws from 47 frames after the stamp. While locked it needs Countdown 154 or less.
	/// Subtracting -51 moves the rotating frame 51 to the right of the half-width start.
	/// </summary>
	public static void DrawOutlineLeft(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 47 && IsVisible)
		{
			if (!IsLocked || Countdown <= 154)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 60;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 85, top, -83, -99);
					if (IsLocked)
					{
						// HalfWidth 160 and width 40 give 160 - 20 + 51 = 191.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 2 - -51, top + 119, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 6, top + -79, 1);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -91, 7);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + 26, 3);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 58, 3);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay 40 and locked threshold 152. Subtracting -60 puts the popup at HalfWidth + 60. The
	/// rotating frame uses a seventh of the width.
	/// </summary>
	public static void DrawOutlineRight(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 40 && IsVisible)
		{
			if (!IsLocked || Countdown <= 152)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 59;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -60, top, -52, -105);
					if (IsLocked)
					{
						// Width 70 gives HalfWidth - 10 - 78.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 7 - 78, top + 82, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 7, top + 115, 5);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -7, 6);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + -97, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -1, 8);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Visible and locked at Countdown 0. Every locked gate with a threshold of zero or more passes
	/// at once, and no tick runs on zero.
	/// </summary>
	public static void ShowAlertLocked(string text)
	{
		SetMessageShown(text, null, 0);
		IsLocked = true;
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden with Countdown 131, and locks it.
	/// </summary>
	public static void BeginSourceAlert()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageSuspended(Strings.GetDefaultMessage(), null, 131);
		IsLocked = true;
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden with a negative count that ticks leave
	/// alone, and unlocks it.
	/// </summary>
	public static void BeginSourceCaption()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageFading(Strings.GetDefaultMessage(), null, -122);
		IsLocked = false;
	}

	/// <summary>
	/// Visible and unlocked with Countdown 125. Unlocked draws ignore the count, and a tick needing
	/// Countdown &gt; 0 reaches zero after 125 calls.
	/// </summary>
	public static void ShowCaptionUnlocked(string text)
	{
		SetMessageSticky(text, null, 125);
		IsLocked = false;
	}

	/// <summary>
	/// Visible and locked at -198. That is at or below every locked threshold in this class, so
	/// every locked gate passes. Ticks never change a negative count.
	/// </summary>
	public static void ShowBannerLocked(string text)
	{
		SetMessageVisible(text, null, -198);
		IsLocked = true;
	}

	/// <summary>
	/// Halves the width with a local divisor of 2 and draws from 105 frames after the stamp. Locked
	/// text needs Countdown 67 or less. The width comes from GetTextWidth.
	/// </summary>
	public static void DrawBannerMiddle(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= 105 && IsVisible)
		{
			if (!IsLocked || Countdown <= 67)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -55;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 54, top, -60, 25);
					if (IsLocked)
					{
						// Width 50 gives HalfWidth - 25 - 70.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / divisor - 70, top + -83, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 3, top + -2, 5);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -17, 0);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + -28, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -29, 6);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay 98 and locked threshold -97. MeasureWidth is halved by the divisor, and subtracting
	/// -59 places the popup at HalfWidth + 59.
	/// </summary>
	public static void DrawBannerLower(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= 98 && IsVisible)
		{
			if (!IsLocked || Countdown <= -97)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -2;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -59, top, -102, -31);
					if (IsLocked)
					{
						// Subtracting -35 adds 35: width 50 gives HalfWidth - 25 + 35.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / divisor - -35, top + -108, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 6, top + -123, 1);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 118, 1);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + -121, 4);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -54, 7);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden via SetMessageMuted with a negative count,
	/// and unlocks it.
	/// </summary>
	public static void BeginSourceBanner()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageMuted(Strings.GetDefaultMessage(), null, -82);
		IsLocked = false;
	}

	/// <summary>
	/// Empty, unlocked and visible with Countdown 0. Unlocked Draw methods then paint the popup
	/// around an empty line once their delays pass.
	/// </summary>
	public static void ClearHeldState()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = true;
	}

	/// <summary>
	/// Hidden store. A null text changes nothing.
	/// </summary>
	public static void SetMessageSuspended(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Hidden store with the same effect as SetMessageDeferred and the other hidden setters.
	/// </summary>
	public static void SetMessagePending(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	public static void SetMessageDeferred(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Delay -128, so it passes on the stamp frame, and locked threshold 125. Locked text uses
	/// PaletteStyle3's DrawShadowLayer.
	/// </summary>
	public static void DrawHintTop(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -128 && IsVisible)
		{
			if (!IsLocked || Countdown <= 125)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -111;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 91, top, -120, -9);
					if (IsLocked)
					{
						// Width 60 gives HalfWidth - 10 - 78.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 6 - 78, top + -117, drawer);
						TextStyle.PaletteStyle3.DrawShadowLayer(drawer, message, GameMain.HalfWidth + 6, top + -67, 8);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -103, 0);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + -76, 3);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 100, 4);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay 92, and while locked it needs Countdown -144 or lower. The rotating frame uses a fifth
	/// of the width.
	/// </summary>
	public static void DrawHintBottom(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 92 && IsVisible)
		{
			if (!IsLocked || Countdown <= -144)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -14;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 116, top, -63, -58);
					if (IsLocked)
					{
						// Width 50 gives HalfWidth - 10 - 37.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 5 - 37, top + -46, drawer);
						TextStyle.PaletteStyle3.DrawShadowLayer(drawer, message, GameMain.HalfWidth + 0, top + -113, 6);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -26, 3);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 115, 4);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + 48, 3);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible with Countdown 54, and locks it.
	/// DrawBannerMiddle (67) passes that count and DrawCaptionBottom (50) does not.
	/// </summary>
	public static void BeginSourceTitle()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageDisplayed(Strings.GetDefaultMessage(), null, 54);
		IsLocked = true;
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible with Countdown 129, and unlocks it.
	/// Unlocked draws ignore the count.
	/// </summary>
	public static void BeginSourceFooter()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageActive(Strings.GetDefaultMessage(), null, 129);
		IsLocked = false;
	}

	public static void TickCounterHold()
	{
		if (Countdown > 1)
		{
			Countdown -= 0;
			if (Countdown == 0)
			{
				ResetHiddenFrame();
			}
		}
	}

	/// <summary>
	/// Hidden store. A null text changes nothing.
	/// </summary>
	public static void SetMessageRetained(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Same behaviour as TickCounterClear: ResetLockedFrame refills the count to 1, so each later
	/// call resets again.
	/// </summary>
	public static void TickCounterStop()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetLockedFrame();
			}
		}
	}

	/// <summary>
	/// Sets empty text, unlocked, hidden and Countdown 0. After that, every tick method does
	/// nothing.
	/// </summary>
	public static void ClearKeepingTimer()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = false;
	}

	/// <summary>
	/// Delay -113 and locked threshold -103. Subtracting -99 puts the popup at HalfWidth + 99. The
	/// rotating frame uses a fifth of MeasureWidth.
	/// </summary>
	public static void DrawTitleLeft(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -113 && IsVisible)
		{
			if (!IsLocked || Countdown <= -103)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -104;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -99, top, -149, 67);
					if (IsLocked)
					{
						// Width 100 gives HalfWidth - 20 - 119.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / 5 - 119, top + -107, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 5, top + -116, 8);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -94, 3);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 42, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 75, 4);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay 90 and locked threshold -188, the lowest in this class. Of the Show methods, only
	/// ShowBannerLocked's -198 passes it while locked.
	/// </summary>
	public static void DrawTitleRight(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= 90 && IsVisible)
		{
			if (!IsLocked || Countdown <= -188)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 69;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 16, top, -8, -80);
					if (IsLocked)
					{
						// Width 30 gives HalfWidth - 15 - 68. A width of 31 gives the same,
						// because integer division drops the remainder.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / divisor - 68, top + -1, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 5, top + 101, 4);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + 64, 4);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + -124, 0);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 15, 0);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay -13 and locked threshold -96. Subtracting -98 puts the popup at HalfWidth + 98.
	/// </summary>
	public static void DrawTitleCenter(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= -13 && IsVisible)
		{
			if (!IsLocked || Countdown <= -96)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 84;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -98, top, -39, 60);
					if (IsLocked)
					{
						// Width 40 gives HalfWidth - 20 + 108.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / divisor - -108, top + -94, drawer);
						TextStyle.PaletteStyle3.DrawShadowLayer(drawer, message, GameMain.HalfWidth + 5, top + -105, 5);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + 16, 0);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + -29, 2);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -88, 1);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Calls ResetVisibleFrame at zero, which sets Countdown 1, locked and visible with empty text.
	/// As with TickCounterClear, every later call resets again.
	/// </summary>
	public static void TickCounterRelease()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetVisibleFrame();
			}
		}
	}

	public static void TickCounterDrop()
	{
		if (Countdown > 1)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearHiddenState();
			}
		}
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden with Countdown 195, and unlocks it.
	/// </summary>
	public static void BeginSourceLabel()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageHidden(Strings.GetDefaultMessage(), null, 195);
		IsLocked = false;
	}

	/// <summary>
	/// Delay -74 and locked threshold -83. The rotating frame uses a quarter of MeasureWidth.
	/// </summary>
	public static void DrawLabelTop(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -74 && IsVisible)
		{
			if (!IsLocked || Countdown <= -83)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 12;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -38, top, 65, -120);
					if (IsLocked)
					{
						// Width 80 gives HalfWidth - 20 - 120.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / 4 - 120, top + 109, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 3, top + 85, 6);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -25, 4);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + 102, 8);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + 53, 1);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Visible and locked at -18. It passes locked gates of -18 or higher, such as DrawCaptionTop's
	/// -5, but not DrawTitleRight's -188.
	/// </summary>
	public static void ShowLabelLocked(string text)
	{
		SetMessageEnabled(text, null, -18);
		IsLocked = true;
	}

	/// <summary>
	/// Hidden store. A null text changes nothing.
	/// </summary>
	public static void SetMessageHeld(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	public static void TickCounterLatch()
	{
		if (Countdown > 1)
		{
			Countdown -= 0;
			if (Countdown == 0)
			{
				ClearVisibleFrame();
			}
		}
	}

	/// <summary>
	/// Empty, unlocked and visible with Countdown 0, the state TickCounterFinish leaves behind.
	/// </summary>
	public static void ClearUnlocked()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = true;
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden with a negative count, and unlocks it.
	/// </summary>
	public static void BeginSourceSubtitle()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageQueued(Strings.GetDefaultMessage(), null, -124);
		IsLocked = false;
	}

	/// <summary>
	/// Delay -103 and locked threshold 17. The rotating frame uses an eighth of the width.
	/// </summary>
	public static void DrawSubtitleBottom(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -103 && IsVisible)
		{
			if (!IsLocked || Countdown <= 17)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -115;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 73, top, 144, -88);
					if (IsLocked)
					{
						// Width 80 gives HalfWidth - 10 + 27.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 8 - -27, top + -117, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 0, top + -119, 3);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 45, 2);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + 127, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 14, 0);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Empty, locked and hidden with Countdown 1. Because the count is positive again, the ticks
	/// that call this reach zero on each later call.
	/// </summary>
	public static void ResetLockedFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 1;
		IsVisible = false;
	}

	/// <summary>
	/// Stores the text hidden via SetMessageFading with Countdown 63 and locks it.
	/// </summary>
	public static void ShowSubtitleLocked(string text)
	{
		SetMessageFading(text, null, 63);
		IsLocked = true;
	}

	/// <summary>
	/// Delay 20 and locked threshold 4990. That threshold is at or above every count the Show and
	/// Begin methods set, so any locked message passes this gate.
	/// </summary>
	public static void DrawCornerTop(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 20 && IsVisible)
		{
			// After BeginSourceTip at frame 1000, Countdown 1000 is at most 4990, so drawing
			// starts at frame 1020.
			if (!IsLocked || Countdown <= 4990)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 10;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 75, top, 150, 55);
					if (IsLocked)
					{
						// Width 40 gives HalfWidth - 20 - 10.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureLineWidth(message) / 2 - 10, top + 28, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 5, top + 21, 2);
					}
					else
					{
						if (subMessage != null)
						{
							// With a subtitle, the lines sit at top + 13 and top + 30; without
							// one, the single line uses top + 21.
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 13, 2);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + 30, 2);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 21, 2);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Empty, unlocked and visible with Countdown 1.
	/// </summary>
	public static void ResetUnlockedFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 1;
		IsVisible = true;
	}

	/// <summary>
	/// Empty, unlocked and hidden with Countdown 0, so every tick method does nothing afterwards.
	/// </summary>
	public static void ResetHeldFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = false;
	}

	/// <summary>
	/// Counts down and calls ClearHiddenState at zero. The count then stays 0, so later calls do
	/// nothing.
	/// </summary>
	public static void TickCounterPress()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearHiddenState();
			}
		}
	}

	/// <summary>
	/// Hidden store. It leaves IsLocked unchanged, so callers set the lock themselves.
	/// </summary>
	public static void SetMessageLocked(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible store. A null text changes nothing.
	/// </summary>
	public static void SetMessageEnabled(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible store with the same effect as SetMessageEnabled.
	/// </summary>
	public static void SetMessageShowing(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible and locked with Countdown 61.
	/// </summary>
	public static void ShowMessageEnabled(string text)
	{
		SetMessageShowing(text, null, 61);
		IsLocked = true;
	}

	/// <summary>
	/// Empty, locked and hidden with Countdown 0, the same end state as ClearVisibleFrame.
	/// </summary>
	public static void ClearMessageStatus()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 0;
		IsVisible = false;
	}

	/// <summary>
	/// Hidden store that keeps the given text.
	/// </summary>
	public static void SetMessageCleared(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible store. A null text changes nothing.
	/// </summary>
	public static void SetMessageDisplayed(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Delay -118 and locked threshold -95. Subtracting -53 puts the popup at HalfWidth + 53. The
	/// rotating frame uses a sixth of GetTextWidth.
	/// </summary>
	public static void DrawFooterLeft(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -118 && IsVisible)
		{
			if (!IsLocked || Countdown <= -95)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 125;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -53, top, -8, 11);
					if (IsLocked)
					{
						// Width 60 gives HalfWidth - 10 - 108.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 6 - 108, top + 106, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 6, top + 9, 6);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -90, 7);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 125, 4);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -96, 3);
						}
					}
				}
			}
		}
	}

	public static void TickCounterPulse()
	{
		if (Countdown > 1)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetHiddenFrame();
			}
		}
	}

	/// <summary>
	/// Delay 105 and locked threshold -162. The rotating frame uses an eighth of GetTextWidth.
	/// </summary>
	public static void DrawFooterRight(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 105 && IsVisible)
		{
			if (!IsLocked || Countdown <= -162)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 96;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 64, top, -160, 68);
					if (IsLocked)
					{
						// Width 80 gives HalfWidth - 10 + 32.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 8 - -32, top + -123, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 2, top + 48, 7);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -49, 1);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + -126, 5);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 21, 6);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible with Countdown 165, and unlocks it.
	/// </summary>
	public static void BeginSourceDialog()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageActive(Strings.GetDefaultMessage(), null, 165);
		IsLocked = false;
	}

	/// <summary>
	/// Empty, locked and visible with Countdown 1. Locked draws with thresholds of 1 or more keep
	/// painting the empty frame.
	/// </summary>
	public static void ResetVisibleFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 1;
		IsVisible = true;
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden via SetMessageQueued with Countdown 91, and
	/// locks it.
	/// </summary>
	public static void BeginSourceSticky()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageQueued(Strings.GetDefaultMessage(), null, 91);
		IsLocked = true;
	}

	/// <summary>
	/// Visible store. A null text changes nothing.
	/// </summary>
	public static void SetMessageSticky(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Empty, locked and hidden with Countdown 0.
	/// </summary>
	public static void ClearVisibleFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = true;
		Countdown = 0;
		IsVisible = false;
	}

	/// <summary>
	/// Hidden store. A null text changes nothing.
	/// </summary>
	public static void SetMessageFading(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	public static void TickCounterSettle()
	{
		if (Countdown > 1)
		{
			Countdown -= 0;
			if (Countdown == 0)
			{
				ClearVisibleFrame();
			}
		}
	}

	/// <summary>
	/// Counts down and calls ClearAndLock at zero. The count stays 0, so later calls do nothing.
	/// </summary>
	public static void TickCounterDone()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearAndLock();
			}
		}
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible with a negative count, and unlocks it.
	/// Ticks leave that count alone.
	/// </summary>
	public static void BeginSourceHeld()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageEnabled(Strings.GetDefaultMessage(), null, -147);
		IsLocked = false;
	}

	/// <summary>
	/// Stores the text hidden via SetMessageSuspended with Countdown 125 and locks it.
	/// </summary>
	public static void ShowFadingLocked(string text)
	{
		SetMessageSuspended(text, null, 125);
		IsLocked = true;
	}

	/// <summary>
	/// Calls ClearAndStop at zero, which leaves an empty, locked, visible message with Countdown 0.
	/// Later calls do nothing.
	/// </summary>
	public static void TickCounterRestart()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearAndStop();
			}
		}
	}

	/// <summary>
	/// Empty, unlocked and hidden with Countdown 0. TickCounterHide and TickCounterPress end here.
	/// </summary>
	public static void ClearHiddenState()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = false;
	}

	/// <summary>
	/// Empty, unlocked and hidden with Countdown 1.
	/// </summary>
	public static void ResetHiddenFrame()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 1;
		IsVisible = false;
	}

	/// <summary>
	/// Delay 22 and locked threshold -164. The rotating frame uses a seventh of GetTextWidth.
	/// </summary>
	public static void DrawHintCenter(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 22 && IsVisible)
		{
			if (!IsLocked || Countdown <= -164)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = -72;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 100, top, 68, -28);
					if (IsLocked)
					{
						// Width 70 gives HalfWidth - 10 + 23.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 7 - -23, top + 17, drawer);
						TextStyle.PaletteStyle3.DrawShadowLayer(drawer, message, GameMain.HalfWidth + 8, top + 13, 0);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -27, 7);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + -38, 5);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + 83, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Calls ClearVisibleFrame at zero. The count then stays 0.
	/// </summary>
	public static void TickCounterIdle()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearVisibleFrame();
			}
		}
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible and unlocked with a negative count. It
	/// stays until something replaces or clears it.
	/// </summary>
	public static void BeginSourceIdle()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageTimed(Strings.GetDefaultMessage(), null, -92);
		IsLocked = false;
	}

	/// <summary>
	/// Delay 29 and locked threshold 193, the second highest here. Subtracting -7 puts the popup at
	/// HalfWidth + 7.
	/// </summary>
	public static void DrawSubtitleCenter(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 29 && IsVisible)
		{
			if (!IsLocked || Countdown <= 193)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 32;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -7, top, 28, -84);
					if (IsLocked)
					{
						// Width 70 gives HalfWidth - 10 + 109.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / 7 - -109, top + 59, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 1, top + -90, 4);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 122, 0);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + 42, 7);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -24, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hidden store. A null text changes nothing.
	/// </summary>
	public static void SetMessageMuted(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = false;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Stamps the frame, stores the default text hidden via SetMessageFading with Countdown 96, and
	/// locks it.
	/// </summary>
	public static void BeginSourceMuted()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageFading(Strings.GetDefaultMessage(), null, 96);
		IsLocked = true;
	}

	/// <summary>
	/// Delay -2 and locked threshold 110. The rotating frame uses a fifth of GetTextWidth.
	/// </summary>
	public static void DrawSubtitleLower(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -2 && IsVisible)
		{
			if (!IsLocked || Countdown <= 110)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 56;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 90, top, -147, 74);
					if (IsLocked)
					{
						// Width 50 gives HalfWidth - 10 + 62.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 5 - -62, top + -105, drawer);
						TextStyle.PaletteStyle3.DrawShadowLayer(drawer, message, GameMain.HalfWidth + 8, top + 73, 7);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -74, 3);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 77, 0);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 47, 6);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Empty, unlocked and visible with Countdown 0.
	/// </summary>
	public static void ClearMutedState()
	{
		message = string.Empty;
		subMessage = null;
		IsLocked = false;
		Countdown = 0;
		IsVisible = true;
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible and unlocked with a negative count that no
	/// tick changes.
	/// </summary>
	public static void BeginSourceQuiet()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageDisplayed(Strings.GetDefaultMessage(), null, -60);
		IsLocked = false;
	}

	/// <summary>
	/// Calls ClearAndStop at zero, the same as TickCounterRestart.
	/// </summary>
	public static void TickCounterQuiet()
	{
		if (Countdown > 0)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ClearAndStop();
			}
		}
	}

	/// <summary>
	/// Delay 14 and locked threshold 137. Halves MeasureWidth with the local divisor. Subtracting
	/// -26 puts the popup at HalfWidth + 26.
	/// </summary>
	public static void DrawTipTop(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= 14 && IsVisible)
		{
			if (!IsLocked || Countdown <= 137)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 78;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -26, top, 87, 50);
					if (IsLocked)
					{
						// Width 50 gives HalfWidth - 25 + 36.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / divisor - -36, top + -65, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 7, top + 51, 5);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 50, 6);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + 23, 8);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + 93, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay 27 and locked threshold -7. Dividing by 1 subtracts the full measured width.
	/// </summary>
	public static void DrawTipBottom(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 27 && IsVisible)
		{
			if (!IsLocked || Countdown <= -7)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 39;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 89, top, 51, -95);
					if (IsLocked)
					{
						// Width 50 gives HalfWidth - 50 + 98.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / 1 - -98, top + 67, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 6, top + 106, 3);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -103, 3);
							TextStyle.PaletteStyle12.DrawThickText(drawer, subMessage, GameMain.HalfWidth, top + -89, 8);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -16, 4);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Delay -89 and locked threshold 163.
	/// </summary>
	public static void DrawTipCenter(UiDrawer drawer)
	{
		int divisor = 2;
		if (GameMain.FrameCounter - startFrame >= -89 && IsVisible)
		{
			if (!IsLocked || Countdown <= 163)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 72;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 127, top, 59, -59);
					if (IsLocked)
					{
						// Width 61 halves to 30 in integer division, giving HalfWidth - 30 + 2.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.MeasureWidth(message) / divisor - -2, top + 109, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 1, top + 120, 3);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + 105, 2);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + -81, 6);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawText(drawer, message, GameMain.HalfWidth, top + -5, 6);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Visible store. A null text changes nothing.
	/// </summary>
	public static void SetMessageTimed(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible with Countdown 138, and IsLocked is set false, so the count does not gate drawing.
	/// </summary>
	public static void ShowTimedLocked(string text)
	{
		SetMessageSticky(text, null, 138);
		IsLocked = false;
	}

	/// <summary>
	/// Visible and unlocked with a negative count that no tick changes.
	/// </summary>
	public static void ShowTimedUnlocked(string text)
	{
		SetMessageActive(text, null, -160);
		IsLocked = false;
	}

	/// <summary>
	/// Visible and locked with Countdown 38. It passes DrawCaptionBottom's 50 but not
	/// DrawSubtitleBottom's 17.
	/// </summary>
	public static void ShowQueuedNotice(string text)
	{
		SetMessageDisplayed(text, null, 38);
		IsLocked = true;
	}

	/// <summary>
	/// Delay 66 and locked threshold -80. Subtracting -84 puts the popup at HalfWidth + 84. The
	/// rotating frame uses an eighth of GetTextWidth.
	/// </summary>
	public static void DrawNoticeTop(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= 66 && IsVisible)
		{
			if (!IsLocked || Countdown <= -80)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 95;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - -84, top, -47, -10);
					if (IsLocked)
					{
						// Width 80 gives HalfWidth - 10 - 121.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 8 - 121, top + -28, drawer);
						TextStyle.PaletteStyle3.DrawText(drawer, message, GameMain.HalfWidth + 4, top + 46, 4);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -35, 7);
							TextStyle.PaletteStyle12.DrawText(drawer, subMessage, GameMain.HalfWidth, top + -89, 3);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -14, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stores the text hidden via SetMessageHidden with Countdown 148 and locks it.
	/// </summary>
	public static void ShowNoticeQueued(string text)
	{
		SetMessageHidden(text, null, 148);
		IsLocked = true;
	}

	/// <summary>
	/// Stamps the frame, shows the default text visible with Countdown 112, and unlocks it.
	/// </summary>
	public static void BeginSourceReminder()
	{
		startFrame = GameMain.FrameCounter;
		SetMessageShowing(Strings.GetDefaultMessage(), null, 112);
		IsLocked = false;
	}

	/// <summary>
	/// Visible store. A null text changes nothing.
	/// </summary>
	public static void SetMessageReminder(string text, string subtitle, int countdown)
	{
		if (text != null)
		{
			IsVisible = true;
			message = text;
			subMessage = subtitle;
			Countdown = countdown;
		}
	}

	/// <summary>
	/// Visible and locked at -173. It passes every locked gate of -173 or higher but not
	/// DrawTitleRight's -188.
	/// </summary>
	public static void ShowReminderLocked(string text)
	{
		SetMessageTimed(text, null, -173);
		IsLocked = true;
	}

	/// <summary>
	/// Stores the text hidden with a negative count and unlocks it.
	/// </summary>
	public static void ShowReminderUnlocked(string text)
	{
		SetMessageLocked(text, null, -151);
		IsLocked = false;
	}

	public static void TickCounterAdvance()
	{
		if (Countdown > 1)
		{
			Countdown--;
			if (Countdown == 0)
			{
				ResetUnlockedFrame();
			}
		}
	}

	/// <summary>
	/// Delay -12 and locked threshold -5. Dividing by 1 subtracts the full GetTextWidth.
	/// </summary>
	public static void DrawNoticeBottom(UiDrawer drawer)
	{
		if (GameMain.FrameCounter - startFrame >= -12 && IsVisible)
		{
			if (!IsLocked || Countdown <= -5)
			{
				if (GameMain.ActiveDisplay == null)
				{
					int top = 112;
					GameScreen2.DrawPopupFrame(drawer, GameMain.HalfWidth - 69, top, -148, 48);
					if (IsLocked)
					{
						// Width 40 gives HalfWidth - 40 + 119.
						GameMain.PaintRotatingFrame(GameMain.HalfWidth - TextStyle.PaletteStyle19.GetTextWidth(message) / 1 - -119, top + -24, drawer);
						TextStyle.PaletteStyle3.DrawThickText(drawer, message, GameMain.HalfWidth + 2, top + -26, 0);
					}
					else
					{
						if (subMessage != null)
						{
							TextStyle.PaletteStyle19.DrawThickText(drawer, message, GameMain.HalfWidth, top + -87, 2);
							TextStyle.PaletteStyle12.DrawShadowLayer(drawer, subMessage, GameMain.HalfWidth, top + 26, 1);
						}
						else
						{
							TextStyle.PaletteStyle19.DrawShadowLayer(drawer, message, GameMain.HalfWidth, top + -74, 0);
						}
					}
				}
			}
		}
	}
}
