/*
 * Draws one line of text inside a clipped box and, when the text is wider than the box, animates
 * it as a marquee. The animation lives in static fields that every method in the class shares.
 * Each ScrollFrame variant is meant to be called once per frame: it re-measures the text, resets
 * the state when the text or its width changes, draws at x minus ScrollOffset, passes the drawer
 * to a GameMain paint routine, and then advances the state by one step. When Reversed is false the
 * variant is scrolling: the offset grows until the text has moved past. When Reversed is true a
 * negative offset is eased back toward rest and PhaseCounter counts a pause. The Reset methods set
 * only ScrollOffset, PhaseCounter and Reversed, keeping CurrentText and TextWidth, so the next
 * frame carries on from that state without re-measuring.
 */
using System;
using UnityEngine;
internal class MarqueeAnimator {
	/// <summary>
	/// Pixels the text is shifted left of x. A negative value puts the start of the text to the
	/// right of x, which is how the text comes back in from the right after a wrap.
	/// </summary>
	public static int ScrollOffset;
	/// <summary>
	/// Frame counter. In the scrolling branch it works as a start delay, and once the offset has
	/// come to rest it sets the length of the pause. Each ScrollFrame variant uses its own
	/// thresholds.
	/// </summary>
	public static int PhaseCounter;
	/// <summary>
	/// Cached width of CurrentText. Each frame it is compared with a fresh measurement, so a change
	/// in the style's measured width restarts the animation.
	/// </summary>
	public static int TextWidth;
	/// <summary>
	/// Chooses the branch at the end of each ScrollFrame call: false advances the offset, true
	/// eases a negative offset back and counts the pause.
	/// </summary>
	public static bool Reversed;
	/// <summary>
	/// Sets the scrolling branch with offset 0 and no delay counted. Text that has not changed
	/// resumes from its first pixel on the next frame, because CurrentText and TextWidth are kept.
	/// </summary>
	public static void ResetStartState() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Same start position as ResetStartState, but the counter starts at 1, one frame further into
	/// a variant's start delay.
	/// </summary>
	public static void ResetPhaseOne() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Text that the cached state belongs to. Every variant shares it, so two calls in one frame
	/// with different strings make each call reset the other's animation.
	/// </summary>
	public static string CurrentText = string.Empty;
	/// <summary>
	/// Enters the resting branch at offset 0. In ScrollFrame01, for example, over-wide text then
	/// goes straight to counting its pause.
	/// </summary>
	public static void ResetStartReversed() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=true;
	}
	/// <summary>
	/// Resting branch with offset 1. This matches the rest value of variants such as ScrollFrame02,
	/// which clamp to 1 and count while the offset is 1.
	/// </summary>
	public static void ResetOffsetOneReversed() {
		ScrollOffset=1;
		PhaseCounter=0;
		Reversed=true;
	}
	/// <summary>
	/// Resting branch at offset 0 with the counter already at 1.
	/// </summary>
	public static void ResetPhaseOneReversed() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// New text starts in the resting branch at offset 0 with the counter at 0, so it pauses before
	/// it first scrolls. The width check uses MeasureWidth, and the stored width comes from
	/// GetTextWidth.
	/// </summary>
	public static void ScrollFrame01(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// A different string or a different measured width restarts the animation, so new text
		// never carries on with an offset worked out for other text. Every variant below opens
		// with this check.
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=true;
			PhaseCounter=0;
		}
		// The clip hides the parts of the shifted text that fall outside the box. For example, an
		// offset of 30 draws the first glyph 30 px left of x, out of view.
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			// Text that fits is not animated. It is placed at x + width/3, which is x + 66 in a
			// 200-px box.
			style.DrawThickText(g, text, x+width/3, y, 6);
		}
		// This runs every frame before the fit test, so text that fits also gets this pass.
		GameMain.PaintBackground(g);
		// Text that fits returns here, so the animation fields stay as the change check left them.
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>-28) {
				ScrollOffset++;
				// Once the offset equals the text width, the text has moved fully past x. The
				// offset then jumps to -width+125, which is -75 in a 200-px box, placing the start
				// of the text at x + 75, and control moves to the resting branch.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+125;
					Reversed=true;
				}
			}
			return;
		}
		// Eases a negative offset toward zero by adding half the distance from -width. In a 200-px
		// box, starting from -75: (200-75)>>1 = 62 gives -13, and then (200-13)>>1 = 93 gives 80.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		// The easing step can pass beyond 1, as 80 does in the example above, so the offset is
		// snapped to 0, the rest position.
		if(ScrollOffset>1) {
			ScrollOffset=0;
		}
		// At rest the counter runs a pause. Starting from the 1 set at the wrap, it reaches 107
		// after 106 frames, and then scrolling resumes with the counter at 1.
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==107) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the resting branch at offset 1 with the counter at 1. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureLineWidth. Text is drawn with
	/// DrawText, and GameMain.PaintOverlayFrame follows.
	/// </summary>
	public static void ScrollFrame02(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/3, y, 8);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		// Start delay: the offset moves only after the counter passes 15. That is 16 frames after
		// the pause sets the counter to 0.
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>15) {
				ScrollOffset++;
				// The wrap keeps the scrolling branch and sets the counter to 1. The text waits
				// with its start at x + width - 116 for the next 15 frames, and then keeps
				// scrolling left from there.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+116;
					Reversed=false;
				}
			}
			return;
		}
		// With a shift of 0 the whole of width+offset is added. An offset of 0 therefore becomes
		// width, and the clamp below brings it back to 1.
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=1;
		}
		// Pause at the rest offset 1. When the counter reaches 100, scrolling resumes with the
		// counter at 0.
		if(ScrollOffset==1) {
			PhaseCounter++;
			if(PhaseCounter==100) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the resting branch at offset 0 with the counter at 1. This variant uses
	/// SaveClipState, DrawThickText for wide text, DrawText for text that fits, and
	/// GameMain.PaintMirrored.
	/// </summary>
	public static void ScrollFrame03(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// Divisor for the position of text that fits: x + width/2, which is x + 100 in a 200-px
		// box.
		int bakdi = 2;
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/bakdi, y, 7);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>-12) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-77;
					Reversed=false;
				}
			}
			return;
		}
		// With a shift of 0, an offset below 1 has the whole of width+offset added to it.
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==21) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. Wide text is
	/// drawn with DrawShadowLayer and text that fits with DrawThickText at x + width/8, followed by
	/// GameMain.PaintBackground.
	/// </summary>
	public static void ScrollFrame04(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/8, y, 3);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			// The offset stays put until the counter passes 124. New text therefore holds still
			// for 125 frames and then scrolls one pixel per frame.
			PhaseCounter++;
			if(PhaseCounter>124) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch and sets the counter to 0. The text waits
				// with its start at x + width - 10 (x + 190 in a 200-px box) through another
				// 125-frame delay, then scrolls in from the right.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+10;
					Reversed=false;
				}
			}
			return;
		}
		// A shift of 1 adds half of width+offset on each frame.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-39) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with GetTextWidth. New text starts in the scrolling branch at
	/// offset 0 with the counter at 0. Wide text is drawn with DrawThickText and text that fits
	/// with DrawShadowLayer, followed by GameMain.PaintOverlayFrame.
	/// </summary>
	public static void ScrollFrame05(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// Divisor for the position of text that fits: x + width/2.
		int bakbbb = 2;
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/bakbbb, y, 5);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>26) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-54;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 1 adds half of width+offset on each frame.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==15) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneIdle() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroIdle() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneSecond() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneStarted() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneRunning() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 1 with the counter at 0. The width check
	/// uses MeasureWidth, and the stored width comes from MeasureLineWidth. This variant uses
	/// SaveClipState and GameMain.PaintOverlayFrame.
	/// </summary>
	public static void ScrollFrame06(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/8, y, 2);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			// The offset starts moving once the counter passes 71, so new text holds still for 72
			// frames.
			PhaseCounter++;
			if(PhaseCounter>71) {
				ScrollOffset++;
				// After the text has moved its full width, the offset jumps to -width+78, which
				// puts the start of the text 78 px inside the right edge, and control moves to the
				// resting branch with the counter at 1.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+78;
					Reversed=true;
				}
			}
			return;
		}
		// With a shift of 0 the whole of width+offset is added, which doubles the distance from
		// -width on each frame. In a 200-px box, -122 becomes -44 and then 112, which the clamp
		// below snaps to the rest value 1.
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=1;
		}
		if(ScrollOffset==1) {
			PhaseCounter++;
			if(PhaseCounter==28) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 1 and the counter at 0.
	/// </summary>
	public static void ResetOffsetOneIdle() {
		ScrollOffset=1;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroIdleAlt() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Scrolling branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOnePhaseOne() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Sets offset 1, the counter to 1 and Reversed to false, which is the scrolling branch.
	/// </summary>
	public static void ResetOffsetOnePhaseOneReversed() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureLineWidth. Wide text is drawn with
	/// DrawText and text that fits with DrawShadowLayer, followed by GameMain.PaintMirrored.
	/// </summary>
	public static void ScrollFrame07(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/3, y, 2);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// The counter only grows from the 0 or 1 this method sets, so this test passes and the
			// offset advances one pixel per frame from the first frame.
			if(PhaseCounter>-85) {
				ScrollOffset++;
				// The wrap puts the start of the text 16 px inside the right edge (offset -184 in
				// a 200-px box) and moves to the resting branch with the counter at 1.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+16;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 0 doubles the distance from -width on each frame. In a 200-px box the offset
		// goes -184, -168, -136, -72, then 56, which the clamp below snaps to 0.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		// The pause counts up from the 1 set at the wrap to 53, which takes 52 frames. Scrolling
		// then resumes with the counter at 0.
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==53) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with GetTextWidth. New text starts in the resting branch at
	/// offset 0 with the counter at 0. Wide text is drawn with DrawShadowLayer and text that fits
	/// with DrawText at x + width/5, followed by GameMain.PaintBackground.
	/// </summary>
	public static void ScrollFrame08(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=true;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/5, y, 7);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// With the counter held at 0 or 1, this test passes and the offset moves one pixel per
			// frame.
			if(PhaseCounter>-118) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-113;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		// New text enters here at offset 0. It rests while the counter climbs to 106 and then
		// starts scrolling with the counter at 1.
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==106) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 1 with the counter at 0. The width check
	/// uses MeasureLineWidth, and the stored width comes from MeasureWidth. Both wide text and text
	/// that fits (at x + width/6) are drawn with DrawThickText, after SaveClipState, followed by
	/// GameMain.PaintOverlayFrame.
	/// </summary>
	public static void ScrollFrame09(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/6, y, 5);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>25) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+3;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-126) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 1 with the counter at 0. The width check
	/// uses MeasureWidth, and the stored width comes from MeasureLineWidth. Wide text is drawn with
	/// DrawThickText and text that fits with DrawShadowLayer at x + width/7.
	/// </summary>
	public static void ScrollFrame10(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/7, y, 4);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>6) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+79;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==10) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroStopped() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the scrolling branch at
	/// offset 1 with the counter at 0. Wide text is drawn with DrawShadowLayer and text that fits
	/// with DrawText at x + width/8, followed by GameMain.PaintMirrored.
	/// </summary>
	public static void ScrollFrame11(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/8, y, 0);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>-69) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-51;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==105) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the resting branch at offset 1 with the counter at 0. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureWidth. Wide text is drawn with
	/// DrawText and text that fits with DrawThickText at x + width/4.
	/// </summary>
	public static void ScrollFrame12(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/4, y, 3);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>-109) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-14;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==-115) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 1 and the counter at 0.
	/// </summary>
	public static void ResetOffsetOneStopped() {
		ScrollOffset=1;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOneStoppedReversed() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Checks and stores the width with MeasureLineWidth. New text starts in the resting branch at
	/// offset 1 with the counter at 1, and is drawn with DrawThickText whether or not it fits.
	/// </summary>
	public static void ScrollFrame13(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/8, y, 2);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// Start delay: the offset moves once the counter passes 15.
			if(PhaseCounter>15) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch and sets the counter to 0. This parks the
				// start of the text 32 px beyond the right edge of the box (offset -232 in a
				// 200-px box) for 16 frames, and then it scrolls in.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-32;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==73) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses MeasureLineWidth, and the stored width comes from MeasureWidth. This variant uses
	/// SaveClipState and GameMain.PaintBackground.
	/// </summary>
	public static void ScrollFrame14(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// Divisor for the position of text that fits: x + width/2.
		int bakjjd = 2;
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/bakjjd, y, 2);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>19) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-108;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-6) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroStoppedAlt() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneForward() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the scrolling branch at
	/// offset 1 with the counter at 1. Text is drawn with DrawText in both cases, after
	/// SaveClipState, followed by GameMain.PaintOverlayFrame.
	/// </summary>
	public static void ScrollFrame15(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=1;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/7, y, 5);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// The counter only grows from 1 here, so this test passes and the offset advances one
			// pixel per frame.
			if(PhaseCounter>-88) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch. The start of the text goes 109 px beyond
				// the right edge of the box and moves left from there on the very next frame.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-109;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==117) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroHold() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Checks and stores the width with MeasureLineWidth. New text starts in the scrolling branch
	/// at offset 1 with the counter at 0. Wide text is drawn with DrawShadowLayer and text that
	/// fits with DrawText at x + width/6.
	/// </summary>
	public static void ScrollFrame16(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/6, y, 6);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>50) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+42;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==71) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the resting branch at offset 1 with the counter at 0. The width check
	/// uses MeasureLineWidth, and the stored width comes from GetTextWidth. Both cases are drawn
	/// with DrawShadowLayer, followed by GameMain.PaintBackground.
	/// </summary>
	public static void ScrollFrame17(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.GetTextWidth(text);
			Reversed=true;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/8, y, 3);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// With the counter held at 0 or 1, this test passes and the offset moves one pixel per
			// frame.
			if(PhaseCounter>-56) {
				ScrollOffset++;
				// The wrap sets the offset to -width+84, which puts the start of the text 84 px
				// inside the right edge, and moves to the resting branch with the counter at 1.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+84;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 1 adds half of width+offset. In a 200-px box the offset goes from -116 to
		// -74, then -11, then 83, which the clamp below snaps to 1.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==-30) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOneHold() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseZeroOffsetZero() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses MeasureWidth, and the stored width comes from GetTextWidth. Wide text is drawn with
	/// DrawThickText and text that fits with DrawText at x + width/3.
	/// </summary>
	public static void ScrollFrame18(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/3, y, 2);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>-32) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-127;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==36) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroHoldReversed() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=true;
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroHoldReversedAlt() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=true;
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the resting branch at
	/// offset 1 with the counter at 1. Wide text is drawn with DrawShadowLayer and text that fits
	/// with DrawThickText at x + width/7.
	/// </summary>
	public static void ScrollFrame19(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/7, y, 6);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// The offset moves once the counter passes 28, which is 29 frames after it has been
			// set to 0.
			if(PhaseCounter>28) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch and sets the counter to 0. The start of
				// the text waits 80 px beyond the right edge through the next 29-frame delay.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-80;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==93) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOneHoldReversed() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOneHoldReversedAlt() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseZeroIdle() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// New text starts in the resting branch at offset 0 with the counter at 1. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureWidth. Both cases are drawn with
	/// DrawShadowLayer, after SaveClipState.
	/// </summary>
	public static void ScrollFrame20(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/3, y, 0);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// The counter grows from 1, so this test passes and the offset advances one pixel per
			// frame.
			if(PhaseCounter>-65) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch, so the start of the text jumps 23 px
				// beyond the right edge and scrolls straight back in.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-23;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-10) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOnePhaseZero() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the resting branch at
	/// offset 1 with the counter at 1. Wide text is drawn with DrawThickText and text that fits
	/// with DrawText at x + width/8.
	/// </summary>
	public static void ScrollFrame21(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/8, y, 8);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>25) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-91;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==-17) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOnePhaseOneHold() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Checks and stores the width with MeasureLineWidth. New text starts in the resting branch at
	/// offset 0 with the counter at 1. Wide text is drawn with DrawShadowLayer and text that fits
	/// with DrawText at x + width/5.
	/// </summary>
	public static void ScrollFrame22(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/5, y, 6);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>-39) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+35;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-68) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the resting branch at offset 0 with the counter at 1. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureLineWidth. Wide text is drawn with
	/// DrawText and text that fits with DrawShadowLayer at x + width/7.
	/// </summary>
	public static void ScrollFrame23(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawShadowLayer(g, text, x+width/7, y, 8);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>-65) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-123;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-9) {
				PhaseCounter=1;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Scrolling branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneStop() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=false;
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the scrolling branch at
	/// offset 0 with the counter at 0. Wide text is drawn with DrawThickText, followed by
	/// GameMain.PaintMirrored.
	/// </summary>
	public static void ScrollFrame24(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 1);
		} else {
			// Dividing by 1 places text that fits at x + width, the right edge of the clip box.
			style.DrawText(g, text, x+width/1, y, 2);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// With the counter held at 0 or 1, this test passes and the offset moves one pixel per
			// frame.
			if(PhaseCounter>-37) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-103;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>1) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-18) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the resting branch at
	/// offset 0 with the counter at 1. Wide text is drawn with DrawShadowLayer and text that fits
	/// with DrawText at x + width/4.
	/// </summary>
	public static void ScrollFrame25(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=true;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/4, y, 5);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// The counter stays at 0 or 1 here, so the offset advances one pixel per frame.
			if(PhaseCounter>-14) {
				ScrollOffset++;
				// The wrap stays in the scrolling branch and puts the start of the text 100 px
				// beyond the right edge, from where it scrolls back in.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-100;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==32) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 1 with the counter at 1. The width check
	/// uses MeasureWidth, and the stored width comes from GetTextWidth. Wide text is drawn with
	/// DrawShadowLayer and text that fits with DrawText at x + width/6.
	/// </summary>
	public static void ScrollFrame26(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.GetTextWidth(text);
			Reversed=false;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/6, y, 1);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>64) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+40;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-49) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with MeasureLineWidth. New text starts in the scrolling branch
	/// at offset 0 with the counter at 0, and is drawn with DrawText in both cases. This variant
	/// runs the full cycle: delay, scroll, wrap, ease back, pause.
	/// </summary>
	public static void ScrollFrame27(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/2, y, 2);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			// The offset starts moving once the counter passes 50, so there is a 51-frame hold
			// after each pause.
			if(PhaseCounter>50) {
				ScrollOffset++;
				// The wrap puts the start of the text 30 px inside the right edge (offset -170 in
				// a 200-px box) and moves to the resting branch with the counter at 0.
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+30;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 1 adds half of width+offset. In a 200-px box the offset goes -170, -155,
		// -133, -100, -50, then 25, which the clamp below snaps to 0.
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		// The pause counts from 0 to 50, which takes 50 frames. Scrolling then resumes with the
		// counter back at 0.
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==50) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses MeasureLineWidth, and the stored width comes from GetTextWidth. Wide text is drawn with
	/// DrawShadowLayer and text that fits with DrawText at x + width/7.
	/// </summary>
	public static void ScrollFrame28(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawText(g, text, x+width/7, y, 0);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>-2) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+101;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==-64) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with MeasureWidth. New text starts in the scrolling branch at
	/// offset 0 with the counter at 1. Wide text is drawn with DrawText and text that fits with
	/// DrawThickText.
	/// </summary>
	public static void ScrollFrame29(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// Divisor for the position of text that fits: x + width/2.
		int bakahk = 2;
		if(TextWidth!=style.MeasureWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=1;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawThickText(g, text, x+width/bakahk, y, 6);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>-128) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-64;
					Reversed=false;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 0;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-55) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Checks and stores the width with GetTextWidth. New text starts in the scrolling branch at
	/// offset 0 with the counter at 1. Wide text is drawn with DrawText and text that fits with
	/// DrawThickText at x + width/6.
	/// </summary>
	public static void ScrollFrame30(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.GetTextWidth(text);
			Reversed=false;
			PhaseCounter=1;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 1);
		} else {
			style.DrawThickText(g, text, x+width/6, y, 0);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// With the counter held at 0 or 1, this test passes and the offset moves one pixel per
			// frame.
			if(PhaseCounter>-66) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+27;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 1 halves the remaining distance. After a wrap to -173 in a 200-px box the
		// offset goes -160, -140, -110, -65, then 2, which the clamp below snaps to 1.
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==28) {
				PhaseCounter=0;
				Reversed=false;
			}
		}
	}
	/// <summary>
	/// Resting branch with offset 0 and the counter at 1.
	/// </summary>
	public static void ResetPhaseOneStopAlt() {
		ScrollOffset=0;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Scrolling branch with offset 0 and the counter at 0.
	/// </summary>
	public static void ResetZeroStopAlt() {
		ScrollOffset=0;
		PhaseCounter=0;
		Reversed=false;
	}
	/// <summary>
	/// Resting branch with offset 1 and the counter at 1.
	/// </summary>
	public static void ResetOffsetOneStopAlt() {
		ScrollOffset=1;
		PhaseCounter=1;
		Reversed=true;
	}
	/// <summary>
	/// Checks and stores the width with MeasureLineWidth. New text starts in the scrolling branch
	/// at offset 1 with the counter at 0. Wide text is drawn with DrawShadowLayer and text that
	/// fits with DrawText at x + width/3.
	/// </summary>
	public static void ScrollFrame31(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.MeasureLineWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=1;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SetClipRect(x, y, width, height);
		if(TextWidth>width) {
			style.DrawShadowLayer(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/3, y, 2);
		}
		GameMain.PaintBackground(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			// With the counter held at 0, this test passes and the offset moves one pixel per
			// frame.
			if(PhaseCounter>-34) {
				ScrollOffset++;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+124;
					Reversed=true;
				}
			}
			return;
		}
		// A shift of 1 adds half of width+offset. After a wrap to -76 in a 200-px box the offset
		// goes -14, then 79, which the clamp below snaps to 1.
		if(ScrollOffset<1) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=1;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==-68) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureLineWidth. Wide text is drawn with
	/// DrawThickText, after SaveClipState, followed by GameMain.PaintMirrored.
	/// </summary>
	public static void ScrollFrame32(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		// Divisor for the position of text that fits: x + width/2.
		int bakjkb = 2;
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureLineWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawThickText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawText(g, text, x+width/bakjkb, y, 0);
		}
		GameMain.PaintMirrored(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter++;
			if(PhaseCounter>-1) {
				ScrollOffset=ScrollOffset+0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=1;
					ScrollOffset=-width+-81;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter++;
			if(PhaseCounter==63) {
				PhaseCounter=1;
				Reversed=true;
			}
		}
	}
	/// <summary>
	/// New text starts in the scrolling branch at offset 0 with the counter at 0. The width check
	/// uses GetTextWidth, and the stored width comes from MeasureWidth. Wide text is drawn with
	/// DrawText and text that fits with DrawShadowLayer at x + width/4, followed by
	/// GameMain.PaintOverlayFrame.
	/// </summary>
	public static void ScrollFrame33(UiDrawer g, string text, int x, int y, int width, int height, TextStyle style) {
		if(TextWidth!=style.GetTextWidth(text)||!CurrentText.Equals(text)) {
			CurrentText=text;
			ScrollOffset=0;
			TextWidth=style.MeasureWidth(text);
			Reversed=false;
			PhaseCounter=0;
		}
		g.SaveClipState(x, y, width, height);
		if(TextWidth>width) {
			style.DrawText(g, text, x-ScrollOffset, y, 0);
		} else {
			style.DrawShadowLayer(g, text, x+width/4, y, 8);
		}
		GameMain.PaintOverlayFrame(g);
		if(TextWidth<=width) {
			return;
		}
		if(Reversed==false) {
			PhaseCounter+=0;
			if(PhaseCounter>43) {
				ScrollOffset+=0;
				if(ScrollOffset>=TextWidth) {
					PhaseCounter=0;
					ScrollOffset=-width+-81;
					Reversed=true;
				}
			}
			return;
		}
		if(ScrollOffset<0) {
			int bakj = width+ScrollOffset;
			int baknj = 1;
			int bakbj = bakj>>baknj;
			int baki = bakbj;
			ScrollOffset+=baki;
		}
		if(ScrollOffset>0) {
			ScrollOffset=0;
		}
		if(ScrollOffset==0) {
			PhaseCounter+=0;
			if(PhaseCounter==-72) {
				PhaseCounter=0;
				Reversed=true;
			}
		}
	}
}
