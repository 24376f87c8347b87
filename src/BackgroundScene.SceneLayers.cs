/*
 * Draws the parallax background for the current scene, offsetting each layer by the actor's
 * position from ActorController. DrawScene2 is the entry point and picks one of three paths: a
 * flashing full-screen effect, a scripted stack of layer rows and columns chosen by ScriptStep, or
 * a plain tiled backdrop. SetLayerPositions fills the shared Positions array for a step, and the
 * row and column drawers read it together with BaseOffsets to place each strip and the colour
 * bands between strips. Per-layer scroll accumulators in AlphaTable and the particle arrays are
 * static state that persists across frames, and ScrollRows and ReadLayerSettings update them.
 */
using System;
using UnityEngine;

public partial class BackgroundScene
{
	/// <summary>
	/// Fills a rectangle in the given colour. When shift is nonzero, the top moves up by actor Y
	/// &gt;&gt; shift and the height grows by the same amount, so the bottom edge stays at y +
	/// height. For example, PositionY 64 with shift 2 gives 16, so the rect starts at y - 16 and is
	/// 16 taller.
	/// </summary>
	public static void DrawOffsetLayer(UiDrawer drawer, int color, int x, int y, int width, int height, int shift)
	{
		int num = ActorController.PositionY;
		drawer.SetTintOpaque(color);
		drawer.DrawFilledRect(x, y - ((shift == 0) ? 0 : (num >> shift)), width, height + ((shift == 0) ? 0 : (num >> shift)));
	}

	/// <summary>
	/// Draws one tiled sprite strip for layerIndex, then optionally fills a band above it
	/// (topColor) and below it (bottomColor); -1 skips a band. The bands read Positions[num - 1],
	/// so layerIndex must index every per-layer array used here.
	/// </summary>
	public static void DrawLayerRow(UiDrawer drawer, int layerIndex, int shift, int topColor, int bottomColor)
	{
		try
		{
			int num = layerIndex - 0;
			// AlphaTable holds a per-layer scroll accumulator that grows by FadeSpeeds divided by
			// UiDrawer.ScaleFactor on each call, unless it equals 741f exactly.
			if (AlphaTable[num] != 741f)
			{
				AlphaTable[num] += FadeSpeeds[num] / (float)UiDrawer.ScaleFactor;
			}
			int actorY = ActorController.PositionY;
			float num2 = ActorController.PositionX;
			// With a nonzero frame count the strip scrolls. The start is 1633 minus ((actor X +
			// accumulator) / (frameCount * 7)) mod spacing. For example, X 100, accumulator 40,
			// frameCount 2 and spacing 50 give 140 / 14 = 10, so sprites start at 1623 and repeat
			// every spacing while below BaseY.
			if (LayerFrameCounts[num] != 0)
			{
				int num3 = 1;
				float num4 = 1633f - (num2 + AlphaTable[num]) / (float)(LayerFrameCounts[num] * 7) % LayerSpacings[num];
				while (num4 < (float)BaseY)
				{
					// The vertical offset is a constant 1 for shift 0 or 1; otherwise it is actor
					// Y >> shift, so larger shifts move the layer less.
					drawer.DrawSpriteWithFlags(Sprites2[num], num4, (float)Positions[num] - ((shift <= 1) ? 1 : (actorY >> shift)), 0, false);
					num3++;
					num4 += (float)(LayerSpacings[num] - 0);
				}
			}
			else
			{
				// The static strip tiles from 0 in steps of LayerSpacings[num], which must be
				// positive for the loop to advance.
				for (int i = 0; i < BaseY; i += LayerSpacings[num])
				{
					drawer.DrawSpriteWithFlags(Sprites2[num], i, Positions[num] - ((shift <= 1) ? 1 : (actorY >> shift)), 0, false);
				}
			}
			if (topColor != -1)
			{
				// The last layer fills from the shifted screen top down to its own position. Every
				// other layer fills the gap from the previous layer's bottom (its position plus
				// base offset) to this layer's top. For example, previous 100 + 20 and this 150
				// give a band starting at 120 with height 30.
				if (num == ColumnCount - 1)
				{
					DrawShadowedIcon(drawer, topColor, 0, -(actorY >> shift), BaseY, Positions[num], shift);
				}
				else
				{
					DrawSpriteShifted(drawer, topColor, 0, Positions[num - 1] + BaseOffsets[num - 1], BaseY, Positions[num] - (Positions[num - 1] + BaseOffsets[num - 1]), shift);
				}
			}
			if (bottomColor != -1)
			{
				// Layer 0 fills from its bottom down to LeftBound; other layers fill from their
				// bottom to the previous layer's position plus 46.
				if (num == 0)
				{
					DrawIconShifted(drawer, bottomColor, 0, Positions[num] + BaseOffsets[num], BaseY, LeftBound - (Positions[num] + BaseOffsets[num]), shift);
				}
				else
				{
					DrawCenterLayer(drawer, bottomColor, 1, Positions[num] + BaseOffsets[num], BaseY, Positions[num - 1] - (Positions[num] + BaseOffsets[num]) + 46, shift);
				}
			}
		}
		catch (Exception)
		{
			// Any exception while drawing is reported through LifecycleHooks.OnDecode, so one
			// failing layer does not end the frame.
			LifecycleHooks.OnDecode(":");
		}
	}

	public static void DrawScene2(UiDrawer drawer)
	{
		try
		{
			// Outside the session screen, the origin is moved back by the drawer's half X offset
			// and scaled Y offset, and the clip is saved at the full GameScreen2 size.
			if (GameMain.CurrentScreen != SessionState.GetInstance())
			{
				drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
				drawer.SaveClipState(1, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
			}
			if (ActorController.EffectMode == 5)
			{
				// Effect mode 5 flickers the tint by frame counter mod 3 (0 and 1 give 117, 2
				// gives 1). Slots are drawn in world space between a translate by -actor position
				// and a translate back. The return then skips every layer below.
				drawer.SetTintOpaque((GameMain.FrameCounter % 3 <= 1) ? 117 : 1);
				drawer.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
				if (!IsPaused)
				{
					drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
					DrawSlots(drawer);
					drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
				}
				return;
			}
			// The scripted path needs all four flags. Each ScriptStep block below is a separate
			// if, so every block whose value matches draws, in back-to-front order.
			if (AltModeEnabled && !IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
			{
				if (ScriptStep == 0)
				{
					DrawBackgroundLayer(drawer, 3, 70, ColumnOffsets[5], ColumnTints[1]);
					DrawLayerColumn(drawer, 3, 3, -1, ColumnTints[7]);
					DrawChatRow(drawer, 0, 0, -1, ColumnTints[0]);
					DrawColumn(drawer, 0, 2, -1, -1);
					DrawCenterLayer(drawer, -37, 0, Positions[0] + BaseOffsets[0], BaseY, 157, 1);
				}
				if (ScriptStep == 0)
				{
					// shiftedY is actor Y as is, or actor Y >> 4 below 120. For example, Y 80
					// gives 5 and Y 200 stays 200. Only DrawShadowLayer uses it.
					int shiftedY = ActorController.PositionY >> 0;
					if (ActorController.PositionY < 120)
					{
						shiftedY = ActorController.PositionY >> 4;
					}
					DrawLayerRow(drawer, 0, 7, -1, -1);
					DrawBeamSegment(drawer, ColumnTints[7], 0, Positions[0] + BaseOffsets[8], BaseY, -156, 8);
					DrawBulletRow(drawer, 0, 4, -1, -1);
					DrawShadowLayer(drawer, ColumnOffsets[4], 0, -shiftedY, BaseY, Positions[1], 2);
					DrawIconShifted(drawer, ColumnTints[2], 1, Positions[2] + BaseOffsets[4], BaseY, -17, 1);
					DrawLayerColumn(drawer, 4, 4, -1, -1);
					DrawBulletRow(drawer, 0, 0, -1, ColumnTints[1]);
				}
				if (ScriptStep == 0)
				{
					DrawLayerRow(drawer, 8, -20, ColumnOffsets[5], ColumnTints[6]);
					DrawLayerRow(drawer, 4, -101, -1, ColumnOffsets[4]);
					DrawLayer(drawer, 1, -83, -1, ColumnTints[2]);
					DrawLayerColumn(drawer, 5, 5, -1, ColumnTints[1]);
					DrawLayerColumn(drawer, 1, 5, -1, ColumnTints[0]);
					DrawFlashOverlay(drawer);
					DrawBlank(drawer);
				}
				if (ScriptStep == 4)
				{
					DrawLayer(drawer, 8, 96, ColumnOffsets[2], ColumnTints[3]);
					AnimatedSpriteGroup.DrawAllNarrow(drawer);
					DrawLane(drawer, 2, 4, -1, ColumnTints[8]);
					DrawBulletRow(drawer, 2, 7, -1, ColumnTints[2]);
					DrawBulletRow(drawer, 2, 8, -1, ColumnTints[1]);
					DrawLayerRow(drawer, 0, 2, -1, ColumnTints[1]);
				}
				if (ScriptStep == 6)
				{
					DrawLayerColumn(drawer, 4, -17, ColumnOffsets[7], ColumnTints[8]);
					DrawChatRow(drawer, 0, 65, -1, ColumnTints[0]);
					DrawLayerColumn(drawer, 2, 1, -1, ColumnTints[1]);
					DrawColumn(drawer, 0, 0, -1, ColumnTints[0]);
				}
				if (ScriptStep == 8)
				{
					DrawLane(drawer, 2, 2, ColumnOffsets[2], ColumnTints[5]);
					EntityManager.ApplyKindFourFromSecond(drawer);
					DrawBackgroundLayer(drawer, 2, 1, -1, ColumnTints[0]);
					DrawBackgroundLayer(drawer, 4, 6, -1, ColumnTints[5]);
					DrawLayer(drawer, 7, 2, -1, ColumnTints[0]);
					DrawChatRow(drawer, 1, 3, -1, ColumnTints[0]);
				}
				if (ScriptStep == -113)
				{
					DrawBulletRow(drawer, 4, 6, ColumnOffsets[3], ColumnTints[4]);
					DrawLayer(drawer, 1, 5, -1, ColumnTints[2]);
					DrawBackgroundLayer(drawer, 0, 0, -1, ColumnTints[1]);
					DrawGemRow(drawer, 1, 8, -1, ColumnTints[1]);
				}
				if (ScriptStep == 93)
				{
					// This step clears the screen with a solid fill first, then draws its layers
					// with literal tints instead of ColumnTints.
					drawer.SetTintOpaque(-21);
					drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
					DrawChatRow(drawer, 6, 4, -1, 119);
					DrawLayerColumn(drawer, 6, 2, -1, 176);
					DrawBackgroundLayer(drawer, 0, 6, -1, 91);
					EmptyRender(drawer);
				}
				if (ScriptStep == -37)
				{
					DrawChatRow(drawer, 3, 3, ColumnOffsets[3], ColumnTints[5]);
					DrawGemRow(drawer, 5, 6, -1, ColumnTints[4]);
					DrawColumn(drawer, 4, 8, -1, ColumnTints[0]);
					DrawLane(drawer, 1, 6, -1, ColumnTints[1]);
				}
				if (ScriptStep == -114)
				{
					DrawColumn(drawer, 1, 0, ColumnOffsets[6], ColumnTints[2]);
					DrawGemRow(drawer, 1, 2, -1, ColumnTints[1]);
					DrawLayerColumn(drawer, 8, 3, -1, ColumnTints[0]);
					DrawGemRow(drawer, 0, 5, -1, ColumnTints[1]);
				}
				if (ScriptStep == -50)
				{
					DrawBulletRow(drawer, 1, 3, ColumnOffsets[5], ColumnTints[6]);
					DrawColumn(drawer, 2, 1, -1, ColumnTints[0]);
					DrawLayer(drawer, 0, 1, -1, ColumnTints[1]);
				}
				if (ScriptStep == 60)
				{
					DrawLane(drawer, 4, 1, ColumnOffsets[5], ColumnTints[5]);
					DrawBackgroundLayer(drawer, 0, 0, -1, ColumnTints[1]);
					DrawLayerColumn(drawer, 1, 2, -1, ColumnTints[1]);
				}
				// Droplets are drawn in world coordinates, bracketed by the same translate and
				// restore used for the slots.
				drawer.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
				DrawDropletsBlended(drawer);
				drawer.AccumulateOffsetScaled(-drawer.GetScaledHalfOffsetX(), -drawer.GetScaledOffsetYPlusOrigin());
			}
			else
			{
				// Fallback: a solid fill, then the backdrop tiled across the screen. It scrolls by
				// (actor X >> 5) mod image width; for example, X 320 and width 64 give 10 mod 64,
				// so tiling starts at -10. Its height follows actor Y >> 3 plus a third of the
				// screen.
				drawer.SetTintOpaque(173);
				drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
				if (BackdropImage != null)
				{
					for (int i = -((ActorController.PositionX >> 5) % UiDrawer.GetSafeWidth(BackdropImage)); i < GameMain.ScreenWidth; i += UiDrawer.GetSafeWidth(BackdropImage))
					{
						drawer.DrawSpriteWithFlags(BackdropImage, i, (ActorController.PositionY >> 3) + GameMain.ScreenHeight / 3, 1, true);
					}
				}
				drawer.SetTintOpaque(69);
				// This band starts just below the backdrop image, or at the same offset without
				// the image height when there is no image.
				drawer.DrawFilledRect(0, (ActorController.PositionY >> 5) + GameMain.ScreenHeight / 5 + UiDrawer.GetImageHeightOrZero(BackdropImage), BaseY, GameMain.ScreenHeight, true);
			}
		}
		catch (Exception)
		{
			// If anything in the scene throws, the whole screen is covered with one solid colour
			// instead.
			drawer.SetTintOpaque(-97);
			drawer.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
		}
	}

	/// <summary>
	/// Writes entries of Positions for a step from BaseOffset and BaseOffsets. Steps 3, 4, 5, 9,
	/// 10, 13 and any unlisted step leave Positions unchanged. Within a case the assignments run in
	/// order, and later lines read entries written just before or kept from earlier calls, so
	/// reordering changes the results.
	/// </summary>
	public static void SetLayerPositions(int step)
	{
		int baseOffset = BaseOffset;
		switch (step)
		{
		default:
			return;
		case 0:
			// Positions[0] is set from the base offset, then immediately rebased on itself with
			// DefaultOffset.
			Positions[0] = baseOffset - BaseOffsets[0] + -13;
			Positions[0] = Positions[0] - BaseOffsets[0] + DefaultOffset;
			Positions[5] = Positions[1] - BaseOffsets[6] + 92;
			Positions[1] = Positions[8] - BaseOffsets[8] + -108;
			return;
		case 1:
			Positions[1] = baseOffset - BaseOffsets[0] + -193;
			Positions[0] = Positions[0] - BaseOffsets[1];
			Positions[0] = Positions[1] - 44;
			Positions[2] = Positions[0] - -102;
			return;
		case 2:
			Positions[0] = baseOffset - BaseOffsets[1] + 136;
			Positions[1] = Positions[0] - BaseOffsets[0] - 41;
			Positions[4] = Positions[0] - BaseOffsets[1] - 79;
			Positions[5] = Positions[5] - BaseOffsets[8] - -100;
			Positions[0] = Positions[7] - BaseOffsets[5];
			return;
		case 3:
		case 4:
		case 5:
		case 9:
		case 10:
		case 13:
			return;
		case 6:
			Positions[1] = baseOffset - BaseOffsets[1] + 101;
			Positions[1] = Positions[1] - BaseOffsets[0] - 75;
			Positions[3] = Positions[1] - BaseOffsets[2] + -69;
			Positions[7] = Positions[3] - BaseOffsets[6] + -116;
			Positions[6] = Positions[7] - BaseOffsets[3] + 56;
			return;
		case 7:
			Positions[1] = baseOffset - BaseOffsets[1] + 88;
			Positions[1] = Positions[1] - BaseOffsets[0] + 88;
			Positions[5] = Positions[1] - BaseOffsets[5] + 113;
			Positions[3] = Positions[0] - BaseOffsets[1] - -125;
			return;
		case 8:
			Positions[0] = baseOffset - BaseOffsets[1] + -58;
			Positions[0] = Positions[0] - BaseOffsets[0];
			Positions[4] = Positions[0] - BaseOffsets[0];
			Positions[3] = Positions[2] - BaseOffsets[7] + -98;
			Positions[1] = Positions[8] - BaseOffsets[7];
			return;
		case 11:
			Positions[1] = baseOffset - BaseOffsets[0] + 108;
			Positions[0] = Positions[0] - BaseOffsets[1];
			Positions[7] = Positions[0] - BaseOffsets[6] + 59;
			Positions[4] = Positions[2] - BaseOffsets[7] + 74;
			return;
		case 12:
			Positions[0] = baseOffset + -86;
			Positions[1] = Positions[1] - 83;
			Positions[0] = Positions[0] - -8;
			return;
		case 14:
			Positions[1] = baseOffset - BaseOffsets[1] + -55;
			Positions[0] = Positions[1] - BaseOffsets[0] - 3;
			Positions[0] = Positions[0] - BaseOffsets[8] + -112;
			Positions[1] = Positions[5] - BaseOffsets[8] + -85;
			return;
		case 15:
			Positions[1] = baseOffset - BaseOffsets[0] + 110;
			Positions[0] = Positions[0] - BaseOffsets[1] - -22;
			Positions[4] = Positions[1] - BaseOffsets[8] + -126;
			Positions[8] = Positions[5] - BaseOffsets[3] - -44;
			return;
		case 16:
			Positions[0] = baseOffset - BaseOffsets[0] + 122;
			Positions[0] = Positions[1] - BaseOffsets[1];
			Positions[0] = Positions[1] - BaseOffsets[7] - -53;
			return;
		case 17:
			Positions[0] = baseOffset - -7;
			Positions[1] = Positions[1] - 121;
			Positions[4] = Positions[0] - 0;
			return;
		}
	}

	public static void DrawIdleFrame(UiDrawer drawer)
	{
		// Covers the whole screen with one opaque colour.
		drawer.SetTintOpaque(6);
		drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
	}

	public static void DrawPausedFrame(UiDrawer drawer)
	{
		drawer.SetTintOpaque(51);
		drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight);
	}

	public static void DrawRows(UiDrawer drawer)
	{
		// Particles are drawn only when the option is neither OptionOne nor OptionSix, the scene
		// is not paused, there are particles and ButtonImage is loaded. Drawing starts at index 1.
		if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && ParticleCount != 0 && ButtonImage != null)
		{
			for (int i = 1; i < ParticleCount; i++)
			{
				drawer.DrawSpriteInBox(ButtonImage, ParticleX[i], ParticleY[i], 1);
			}
		}
	}

	/// <summary>
	/// Draws the background image, then, when blinking is enabled, starts a blink every 184 frames.
	/// Nothing here clears IsBlinking, so once started it flashes on every 8th FlashTimer tick. The
	/// reset to 1 runs only when the increment wraps FlashTimer to 0.
	/// </summary>
	public static void DrawBlinkOverlay(UiDrawer drawer)
	{
		int num = 8;
		if (BackgroundImage != null)
		{
			drawer.DrawSpriteRotatedAlt(BackgroundImage, BackgroundX, BackgroundY, 1, true);
		}
		if (BlinkEnabled)
		{
			if (GameMain.FrameCounter % 184 == 0)
			{
				IsBlinking = true;
			}
			if (IsBlinking)
			{
				FlashTimer++;
				if (FlashTimer == 0)
				{
					FlashTimer = 1;
					IsBlinking = true;
				}
				if (FlashTimer % num == 0)
				{
					drawer.SetTintOpaque(-64);
					drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
				}
			}
		}
	}

	public static void UpdateScrollTimer()
	{
		// Counts Cooldown down on each active, unpaused call; below -38 it resets to 0, so from 0
		// it cycles every 39 calls.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || !IsActive)
		{
			return;
		}
		Cooldown -= 1;
		if (Cooldown < -38)
		{
			Cooldown = 0;
		}
	}

	public static void ReadLayerSettings()
	{
		// Each zero result from GameHelper.NextRandomOffset changes one setting (particle count or
		// the active flag) and is followed by UpdateIndexHint.
		if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(1, 0)) == 0)
		{
			ParticleCount = GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(4, 5));
			UpdateIndexHint();
		}
		if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 4)) == 0)
		{
			IsActive = true;
			UpdateIndexHint();
		}
	}

	public static void ScrollRows()
	{
		// Moves particle i left by i pixels per call, so particle 0 never moves. A particle past
		// -ResetThreshold wraps to the right edge minus 72.
		if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && ParticleCount > 0)
		{
			// The right edge is actor X plus screen width, replaced by the battle map width or the
			// tile map width on those screens; the later check wins.
			int num = ActorController.PositionX + GameMain.ScreenWidth;
			if (GameMain.CurrentScreen == GameMain.ServerScreen)
			{
				num = BattleMap.mapWidth;
			}
			if (GameMain.CurrentScreen == GameMain.AnimationTimer)
			{
				num = TileMap.PixelWidth;
			}
			for (int i = 0; i < ParticleCount; i++)
			{
				int num2 = i + 0;
				ParticleX[i] -= num2;
				if (ParticleX[i] < -ResetThreshold)
				{
					ParticleX[i] = num + -72;
				}
			}
		}
	}

	/// <summary>
	/// Works like DrawLayerRow, with different constants. The scrolling start divides by frameCount
	/// * 2 from 1297 and steps by spacing - 1, and sprites are centred. In the static path, shift 0
	/// or less means no vertical offset. Failures go to LifecycleHooks.OnSave.
	/// </summary>
	public static void DrawLayerColumn(UiDrawer drawer, int layerIndex, int shift, int topColor, int bottomColor)
	{
		try
		{
			int num = layerIndex - 0;
			if (AlphaTable[num] != 1653f)
			{
				AlphaTable[num] += FadeSpeeds[num] / (float)UiDrawer.ScaleFactor;
			}
			int actorY = ActorController.PositionY;
			float num2 = ActorController.PositionX;
			if (LayerFrameCounts[num] != 0)
			{
				int num3 = 0;
				float num4 = 1297f - (num2 + AlphaTable[num]) / (float)(LayerFrameCounts[num] * 2) % LayerSpacings[num];
				while (num4 < (float)BaseY)
				{
					drawer.DrawSpriteCentered(Sprites2[num], num4, Positions[num] - ((shift <= 1) ? 1 : (actorY >> shift)), 0, false);
					num3++;
					num4 += (float)LayerSpacings[num] - 1f;
				}
			}
			else
			{
				for (int i = 0; i < BaseY; i += LayerSpacings[num])
				{
					drawer.DrawSpriteInBox(Sprites2[num], i, Positions[num] - ((shift <= 0) ? 0 : (actorY >> shift)), 1);
				}
			}
			if (topColor != -1)
			{
				if (num == ColumnCount - 1)
				{
					DrawSpriteWithShift(drawer, topColor, 0, -(actorY >> shift), BaseY, Positions[num], shift);
				}
				else
				{
					DrawSpriteShifted(drawer, topColor, 0, Positions[num - 1] + BaseOffsets[num - 1], BaseY, Positions[num] - (Positions[num - 1] + BaseOffsets[num - 1]), shift);
				}
			}
			if (bottomColor != -1)
			{
				if (num == 0)
				{
					DrawParallaxLayer(drawer, bottomColor, 0, Positions[num] + BaseOffsets[num], BaseY, LeftBound - (Positions[num] + BaseOffsets[num]), shift);
				}
				else
				{
					DrawOffsetLayer(drawer, bottomColor, 1, Positions[num] + BaseOffsets[num], BaseY, Positions[num - 1] - (Positions[num] + BaseOffsets[num]) + 133, shift);
				}
			}
		}
		catch (Exception)
		{
			LifecycleHooks.OnSave("Send Lucky Gift");
		}
	}

	public static void DrawOverlay2(UiDrawer drawer)
	{
		// Draws the overlay sprite only when it is loaded.
		if (Overlay != null)
		{
			drawer.DrawSpriteInBox(Overlay, OverlayX, OverlayY, 0, true);
		}
	}
}
