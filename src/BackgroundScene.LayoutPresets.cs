/*
 * Lays out and draws a layered, scrolling background whose state lives in static arrays shared
 * across BackgroundScene. The three layout methods write vertical layer positions into Positions
 * from BaseOffset and BaseOffsets. DrawColumn reads Positions together with AlphaTable,
 * LayerSpacings, LayerFrameCounts and Sprites2 to tile one layer across the screen and fill the
 * bands beside it, so the layout applied last decides where every layer lands. ScrollLayers and
 * ScrollLayersWithDelay shift the ParticleX entries left and wrap them back to the right, and
 * DrawItems draws those entries. Camera offsets are read from ActorController at draw time.
 */
using System;
using UnityEngine;

public partial class BackgroundScene
{
	/// <summary>
	/// Stacks the layers downward. Each entry is the previous entry minus that layer's BaseOffsets
	/// value plus a per-preset adjustment, so the lines must run in order. For example, in preset 0
	/// with BaseOffset 300, BaseOffsets[0] 60 and BaseOffsets[1] 20, Positions[0] is 300-60+50=290
	/// and Positions[1] is 290-20+30=300.
	/// </summary>
	public static void ApplyLayoutPreset(int layout)
	{
		int num = BackgroundScene.BaseOffset;
		// Presets 2, 6 and 8 write five entries, 12, 16 and 17 write three, and the rest write
		// four. Entries a preset does not write keep whatever value they held before.
		switch (layout)
		{
		case 0:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 50;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] + 30;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 40;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] + 40;
			return;
		case 1:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 200;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - 90;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - 25;
			return;
		case 2:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 150;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] - 60;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] - 40;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] - 10;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[4];
			return;
		// These presets and any unlisted value return at once and leave Positions unchanged.
		case 3:
		case 4:
		case 5:
		case 9:
		case 10:
		case 13:
			return;
		case 6:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 100;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] - 30;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 10;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] + 15;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[4] + 15;
			return;
		case 7:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 20;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] + 10;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 20;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] - 60;
			return;
		case 8:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 150;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2];
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] + 40;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[4];
			return;
		case 11:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 80;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 10;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] + 70;
			return;
		// Presets 12 and 17 ignore BaseOffsets and step each layer a fixed 40 below the previous
		// one.
		case 12:
			BackgroundScene.Positions[0] = num + 40;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - 40;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - 40;
			return;
		case 14:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 80;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] - 5;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 10;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] + 20;
			return;
		case 15:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 60;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] - 15;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] + 10;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[3] - 30;
			return;
		case 16:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 90;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[2] - 50;
			return;
		case 17:
			BackgroundScene.Positions[0] = num - 60;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - 40;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - 40;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Both blocks run only when the GameHelper expression returns 0. The first sets ParticleCount
	/// from another GameHelper value and loads the fog textures; the second marks the scene active
	/// and refreshes the index hint. The two blocks are independent, so either, both or neither may
	/// run.
	/// </summary>
	public static void ProcessStartupFlags()
	{
		if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 1)) == 0)
		{
			BackgroundScene.ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(7, 7));
			BackgroundScene.LoadFogTextures();
		}
		if (GameHelper.AbsoluteValueB(GameHelper.AddRandomOffset(0, 7)) == 0)
		{
			BackgroundScene.IsActive = true;
			BackgroundScene.UpdateIndexHint();
		}
	}

	/// <summary>
	/// DrawColumn divides by ScaleFactor when advancing AlphaTable, and this check reports whether
	/// that divisor is positive.
	/// </summary>
	public static bool HasValidFrameRate()
	{
		return UiDrawer.ScaleFactor > 0;
	}

	/// <summary>
	/// Draws the background image if one is loaded, then, while blinking, flashes a full-screen
	/// tinted rectangle.
	/// </summary>
	public static void DrawBackground(UiDrawer graphics)
	{
		if (BackgroundScene.BackgroundImage != null)
		{
			graphics.DrawSpriteWithFlags(BackgroundScene.BackgroundImage, BackgroundScene.BackgroundX, BackgroundScene.BackgroundY, 0, false);
		}
		if (!BackgroundScene.BlinkEnabled)
		{
			return;
		}
		// Every 147th frame force-stops any blink in progress, whatever FlashTimer holds.
		if (GameMain.FrameCounter % 147 == 0)
		{
			BackgroundScene.IsBlinking = false;
		}
		if (BackgroundScene.IsBlinking)
		{
			// FlashTimer counts blink ticks. When it reaches 95 it resets to 0 and the blink ends.
			// Because 0 % 8 is 0, that final tick still draws a flash.
			BackgroundScene.FlashTimer += 1;
			if (BackgroundScene.FlashTimer == 95)
			{
				BackgroundScene.FlashTimer = 0;
				BackgroundScene.IsBlinking = false;
			}
			// A flash is drawn on every eighth tick, for example at timer values 8, 16 and 24,
			// which gives the blinking effect.
			if (BackgroundScene.FlashTimer % 8 == 0)
			{
				graphics.SetTintOpaque(129);
				graphics.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
			}
		}
	}

	public static void DrawItems(UiDrawer graphics)
	{
		// Nothing is drawn for the two listed session options, while paused, with no particles, or
		// without the button sprite.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount == 0 || BackgroundScene.ButtonImage == null)
		{
			return;
		}
		// The loop starts at 1, so only entries 1 through ParticleCount-1 are drawn.
		for (int i = 1; i < BackgroundScene.ParticleCount; i++)
		{
			graphics.DrawSpriteInBox(BackgroundScene.ButtonImage, BackgroundScene.ParticleX[i], BackgroundScene.ParticleY[i], 4, true);
		}
	}

	/// <summary>
	/// Fills a solid rectangle in the given colour. A nonzero shift raises the top by PositionY
	/// &gt;&gt; shift and adds the same amount to the height, so the bottom edge stays put while
	/// the top follows the camera. For example, PositionY 64 with shift 2 moves the top up by 16.
	/// </summary>
	public static void DrawShadowedSprite(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
	{
		graphics.SetTintOpaque(color);
		int positionY = ActorController.PositionY;
		graphics.DrawFilledRect(x, y - ((shift != 0) ? (positionY >> shift) : 0), width, height + ((shift != 0) ? (positionY >> shift) : 0), false);
	}

	/// <summary>
	/// Writes Positions entries in a different pattern from ApplyLayoutPreset. Several lines read
	/// entries that the same case has not written, and some entries are written more than once in
	/// one case, where only the last write survives. The result therefore depends on what Positions
	/// already holds. Indices up to 8 of both arrays are touched.
	/// </summary>
	public static void ApplyAltLayout(int layout)
	{
		int num = BackgroundScene.BaseOffset;
		switch (layout)
		{
		case 0:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 14;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] + -68;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[5] + 82;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[6] + -127;
			return;
		case 1:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 15;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[6] = BackgroundScene.Positions[0] - 30;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[5] - 50;
			return;
		case 2:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 196;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - 80;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] - -20;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[8] - BackgroundScene.BaseOffsets[0] - 7;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[5];
			return;
		// As in the other layout methods, these presets and unlisted values leave Positions
		// unchanged.
		case 3:
		case 4:
		case 5:
		case 9:
		case 10:
		case 13:
			return;
		case 6:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -9;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] - -120;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[8] + -20;
			BackgroundScene.Positions[7] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[8] + -6;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[7] - BackgroundScene.BaseOffsets[1] + 72;
			return;
		case 7:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -87;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] + 104;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1] + 36;
			BackgroundScene.Positions[5] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[3] - -21;
			return;
		case 8:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + 111;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[5] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[1] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[8] + 62;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[7];
			return;
		case 11:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + 119;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[6] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[6] + -29;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[7] + 77;
			return;
		case 12:
			BackgroundScene.Positions[0] = num + -52;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - 66;
			BackgroundScene.Positions[7] = BackgroundScene.Positions[1] - -125;
			return;
		case 14:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[1] + 22;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] - 6;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[5] + -113;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[2] + -121;
			return;
		case 15:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + -120;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] - 116;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] + 108;
			BackgroundScene.Positions[5] = BackgroundScene.Positions[6] - BackgroundScene.BaseOffsets[0] - -6;
			return;
		case 16:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 42;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[7] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[7] - -8;
			return;
		case 17:
			BackgroundScene.Positions[0] = num - -78;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - -46;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[1] - 1;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Covers the whole screen with one rectangle in a fixed tint.
	/// </summary>
	public static void DrawCursor(UiDrawer graphics)
	{
		graphics.SetTintOpaque(-145);
		graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
	}

	/// <summary>
	/// Same shape as DrawShadowedSprite, but the shift is masked by a different constant for the
	/// top and for the height. When shift is 0 the height grows by 1 instead of staying the same.
	/// </summary>
	public static void DrawSpriteMasked(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
	{
		graphics.SetTintOpaque(color);
		int positionY = ActorController.PositionY;
		graphics.DrawFilledRect(x, y - ((shift != 0) ? (positionY >> (shift & 24)) : 0), width, height + ((shift != 0) ? (positionY >> (shift & -100)) : 1), false);
	}

	/// <summary>
	/// Each call moves particle i left by i+1 pixels, so higher indices move faster; particle 2,
	/// for example, moves 3 pixels per call.
	/// </summary>
	public static void ScrollLayers()
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount <= 0)
		{
			return;
		}
		// The wrap point is the camera's right edge by default. On the two listed screens it is
		// replaced by a map width, and the second check wins if both screens match.
		int num = ActorController.PositionX + GameMain.ScreenWidth;
		if (GameMain.CurrentScreen == GameMain.ServerScreen)
		{
			num = BattleMap.mapWidth;
		}
		if (GameMain.CurrentScreen == GameMain.AnimationTimer)
		{
			num = TileMap.PixelWidth;
		}
		for (int i = 0; i < BackgroundScene.ParticleCount; i++)
		{
			int n = i + 1;
			int[] array = BackgroundScene.ParticleX;
			int num2 = i;
			array[num2] -= n;
			// Once a particle is more than ResetThreshold pixels past the left edge, it reappears
			// 100 pixels beyond the wrap point.
			if (BackgroundScene.ParticleX[i] < -BackgroundScene.ResetThreshold)
			{
				BackgroundScene.ParticleX[i] = num + 100;
			}
		}
	}

	/// <summary>
	/// Has the same structure as ProcessStartupFlags, with different GameHelper arguments. The
	/// first block calls UpdateIndexHint rather than loading fog textures.
	/// </summary>
	public static void LoadConfig3()
	{
		if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(1, 7)) == 0)
		{
			BackgroundScene.ParticleCount = GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(4, 7));
			BackgroundScene.UpdateIndexHint();
		}
		if (GameHelper.AbsoluteValueB(GameHelper.NextRandomOffset(1, 1)) == 0)
		{
			BackgroundScene.IsActive = true;
			BackgroundScene.UpdateIndexHint();
		}
	}

	/// <summary>
	/// Tiles layer layerIndex horizontally, then optionally fills the band below it with fillColor
	/// and the band above it with gapColor. Passing -1 for a colour skips that fill.
	/// </summary>
	public static void DrawColumn(UiDrawer graphics, int layerIndex, int shift, int fillColor, int gapColor)
	{
		try
		{
			int num = layerIndex - 0;
			// AlphaTable holds each layer's scroll accumulator. It advances by FadeSpeeds divided
			// by ScaleFactor on each call unless it equals exactly 994, which freezes it.
			if (BackgroundScene.AlphaTable[num] != 994f)
			{
				float[] alphaTable = BackgroundScene.AlphaTable;
				int num2 = num;
				alphaTable[num2] += BackgroundScene.FadeSpeeds[num] / (float)UiDrawer.ScaleFactor;
			}
			int positionY = ActorController.PositionY;
			float positionX = ActorController.PositionX;
			// With a nonzero frame count the tiling scrolls. The start is 1241 minus ((PositionX +
			// alpha) / (frames*7)) mod spacing. For example, PositionX 100, alpha 40, frames 2 and
			// spacing 64 give 140/14=10, 10 % 64=10, so the start is 1231. Tiles are then placed
			// every spacing pixels while x stays below BaseY.
			if (BackgroundScene.LayerFrameCounts[num] != 0)
			{
				float num3 = 1241f - (positionX + BackgroundScene.AlphaTable[num]) / (float)(BackgroundScene.LayerFrameCounts[num] * 7) % (float)BackgroundScene.LayerSpacings[num];
				while (num3 < (float)BackgroundScene.BaseY)
				{
					// The vertical position is the layer's Positions entry raised by a camera-Y
					// parallax term when shift is positive. When shift is not positive, a constant
					// 1 is subtracted instead.
					graphics.DrawSpriteCentered(BackgroundScene.Sprites2[num], num3, BackgroundScene.Positions[num] - ((shift > 0) ? (positionY >> (shift & 34)) : 1), 1, false);
					float num5 = num3;
					int spacing = BackgroundScene.LayerSpacings[num];
					num3 = num5 + (float)spacing;
				}
			}
			else
			{
				// With a zero frame count the tiles are fixed, starting at x 0 and stepping by the
				// layer spacing up to BaseY.
				for (int j = 0; j < BackgroundScene.BaseY; j += BackgroundScene.LayerSpacings[num])
				{
					graphics.DrawSpriteInBox(BackgroundScene.Sprites2[num], j, BackgroundScene.Positions[num] - ((shift > 0) ? (positionY >> (shift & 18)) : 0), 1, true);
				}
			}
			if (fillColor != -1)
			{
				// The last column fills through DrawSpriteWithShift, starting above the screen by
				// the parallax amount. Any other column fills the gap between the bottom of the
				// previous layer (its position plus its base offset) and the top of this one.
				if (num == BackgroundScene.ColumnCount - 1)
				{
					BackgroundScene.DrawSpriteWithShift(graphics, fillColor, 1, -(positionY >> (shift & -120)), BackgroundScene.BaseY, BackgroundScene.Positions[num], shift);
				}
				else
				{
					BackgroundScene.DrawOffsetLayer(graphics, fillColor, 1, BackgroundScene.Positions[num - 1] + BackgroundScene.BaseOffsets[num - 1], BackgroundScene.BaseY, BackgroundScene.Positions[num] - (BackgroundScene.Positions[num - 1] + BackgroundScene.BaseOffsets[num - 1]), shift);
				}
			}
			if (gapColor != -1)
			{
				// Layer 0 fills from its own bottom edge down to LeftBound. Other layers fill from
				// their bottom edge toward the previous layer's top, shortened by 106.
				if (num == 0)
				{
					BackgroundScene.DrawSegment(graphics, gapColor, 0, BackgroundScene.Positions[num] + BackgroundScene.BaseOffsets[num], BackgroundScene.BaseY, BackgroundScene.LeftBound - (BackgroundScene.Positions[num] + BackgroundScene.BaseOffsets[num]), shift);
				}
				else
				{
					BackgroundScene.DrawIconShifted(graphics, gapColor, 1, BackgroundScene.Positions[num] + BackgroundScene.BaseOffsets[num], BackgroundScene.BaseY, BackgroundScene.Positions[num - 1] - (BackgroundScene.Positions[num] + BackgroundScene.BaseOffsets[num]) + -106, shift);
				}
			}
		}
		catch (Exception)
		{
			// Any exception raised while drawing this column is swallowed here, and a fixed
			// message is passed to LifecycleHooks.OnLoad instead.
			LifecycleHooks.OnLoad("Chơi quá 180 phút mỗi ngày ");
		}
	}

	/// <summary>
	/// Another Positions writer with the same skipped presets as the other two. As in
	/// ApplyAltLayout, several reads come from entries this case has not set, and repeated writes
	/// leave only the last value.
	/// </summary>
	public static void ApplyTallLayout(int layout)
	{
		int num = BackgroundScene.BaseOffset;
		switch (layout)
		{
		case 0:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + -97;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] + 113;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[4] + 90;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[5] - BackgroundScene.BaseOffsets[3] + -32;
			return;
		case 1:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + -115;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - 85;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[6] - 81;
			return;
		case 2:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[1] + 138;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - -18;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - -27;
			BackgroundScene.Positions[7] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - 54;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[8] - BackgroundScene.BaseOffsets[3];
			return;
		case 3:
		case 4:
		case 5:
		case 9:
		case 10:
		case 13:
			return;
		case 6:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[1] + 98;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] - 98;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] + -92;
			BackgroundScene.Positions[5] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[7] + -81;
			BackgroundScene.Positions[7] = BackgroundScene.Positions[8] - BackgroundScene.BaseOffsets[7] + 94;
			return;
		case 7:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[1] + -67;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] + -56;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] + -45;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[2] - 74;
			return;
		case 8:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 182;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[8];
			BackgroundScene.Positions[8] = BackgroundScene.Positions[7] - BackgroundScene.BaseOffsets[1] + -92;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[8] - BackgroundScene.BaseOffsets[2];
			return;
		case 11:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + -43;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[6] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[4] + 32;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[8] + -99;
			return;
		case 12:
			BackgroundScene.Positions[0] = num + 63;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - -90;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[0] - -1;
			return;
		case 14:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -11;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] - 0;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[4] + -88;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[3] - BackgroundScene.BaseOffsets[6] + -13;
			return;
		case 15:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + -22;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] - -33;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[7] + 73;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[8] - BackgroundScene.BaseOffsets[0] - -59;
			return;
		case 16:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 60;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[4] - -69;
			return;
		case 17:
			BackgroundScene.Positions[1] = num - -7;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - 20;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - 103;
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Same shape as DrawShadowedSprite with different shift masks. When shift is 0 the top moves
	/// down by 1 and the height is unchanged.
	/// </summary>
	public static void DrawSpriteShifted(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
	{
		graphics.SetTintOpaque(color);
		int positionY = ActorController.PositionY;
		graphics.DrawFilledRect(x, y - ((shift != 0) ? (positionY >> (shift & -70)) : 1), width, height + ((shift != 0) ? (positionY >> (shift & 113)) : 0), false);
	}

	/// <summary>
	/// Identical to ScrollLayers, including the i+1 pixel speed per particle, except that wrapped
	/// particles reappear 48 pixels past the wrap point instead of 100.
	/// </summary>
	public static void ScrollLayersWithDelay()
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount <= 0)
		{
			return;
		}
		int num = ActorController.PositionX + GameMain.ScreenWidth;
		if (GameMain.CurrentScreen == GameMain.ServerScreen)
		{
			num = BattleMap.mapWidth;
		}
		if (GameMain.CurrentScreen == GameMain.AnimationTimer)
		{
			num = TileMap.PixelWidth;
		}
		for (int i = 0; i < BackgroundScene.ParticleCount; i++)
		{
			int n = i + 1;
			int[] array = BackgroundScene.ParticleX;
			int num2 = i;
			array[num2] -= n;
			if (BackgroundScene.ParticleX[i] < -BackgroundScene.ResetThreshold)
			{
				BackgroundScene.ParticleX[i] = num + 48;
			}
		}
	}
}
