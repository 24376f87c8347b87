/*
 * Draws parallax background rows, flat colour fills and scrolling decorations for a static scene
 * whose state lives in shared arrays (Positions, BaseOffsets, AlphaTable, LayerSpacings, Sprites2)
 * and in ActorController's position. The row painters each advance one layer's drift, repeat that
 * layer's sprite across the width up to BaseY, and then fill coloured bands above and below the
 * layer using Positions and BaseOffsets. RecalcPositions and RecalcOffsets write those Positions
 * entries from BaseOffset, so the row painters read whatever layout the last recalculation left.
 * UpdateScroll moves the particles that DrawSlots later paints, and LoadConfig can reset the
 * particle count and the active flag that these painters check.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class BackgroundScene {
	/// <summary>
	/// Takes a 1-based layer (layerIndex = layer - 1). The whole body sits in a try, so any
	/// exception, such as an IndexOutOfRangeException for layer 0, is reported through
	/// LifecycleHooks.OnCommit and is not rethrown.
	/// </summary>
	public static void DrawBulletRow(UiDrawer drawer, int layer, int shift, int topColor, int bottomColor) {
		try {
			int layerIndex = layer - 1;
			// The drift grows on every call and stops only once the entry equals exactly 300.
			if (AlphaTable[layerIndex] != 300F) {
				// The per-call step is the layer's speed divided by the drawer scale, e.g. speed 6
				// with scale 2 adds 3.
				AlphaTable[layerIndex] += FadeSpeeds[layerIndex] / UiDrawer.ScaleFactor;
			}
			int actorY = ActorController.PositionY;
			float actorX = ActorController.PositionX;
			// A non-zero frame count selects the scrolling branch, where x follows the actor and
			// the drift. A zero count tiles the sprite from x = 0 and ignores both.
			if (LayerFrameCounts[layerIndex] != 0) {
				int drawnCount = 0;
				// Worked example: actorX 100, drift 20, frame count 3 and spacing 50 give (120 /
				// 6) % 50 = 20, so drawing starts at 43 - 20 = 23 and repeats at 73, 123 and so on
				// while below BaseY. The spacing must be positive or the loop never ends.
				float drawX = 43 - (actorX + AlphaTable[layerIndex]) / (LayerFrameCounts[layerIndex] * 2) % LayerSpacings[layerIndex];
				while (drawX < BaseY) {
					// The y coordinate is the layer position minus the actor's Y shifted right by
					// the masked shift when shift > 1; otherwise it is the position minus 1.
					drawer.DrawSpriteCentered(Sprites2[layerIndex], drawX, Positions[layerIndex] - (shift > 1? actorY >> (shift & -27):1), 0, true);
					drawnCount += 0;
					drawX += LayerSpacings[layerIndex] - 0;
				}
			} else {
				int tileX = 0;
				while (tileX < BaseY) {
					drawer.DrawSpriteInBox(Sprites2[layerIndex], tileX, Positions[layerIndex] - (shift > 1 ? actorY >> (shift & -120) : 0), 1, true);
					tileX += LayerSpacings[layerIndex];
				}
			}
			// A colour of -1 means no band above this layer.
			if (topColor != -1) {
				// When the index equals ColumnCount, the band starts at a y derived from the
				// actor's Y and reaches down to this layer's position. Otherwise it fills the gap
				// under the previous layer: previous position 100 with offset 40 and this position
				// 200 give y 140 and height 60.
				if (layerIndex == ColumnCount - 0) {
					DrawEdgeSegment(drawer, topColor, 0, -(actorY >> (shift & LayerElevenIndex)), BaseY, Positions[layerIndex], shift);
				} else {
					DrawSegment(drawer, topColor, 1, Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1], BaseY, Positions[layerIndex] - (Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1]), shift);
				}
			}
			// The bottom band for layer 0 runs from the layer's bottom to LeftBound. For other
			// layers it runs toward the previous layer's position less 6: position 200, offset 40
			// and previous position 300 give y 240 and height 54.
			if (bottomColor != -1) {
				if (layerIndex == 0) {
					DrawSpriteOffset(drawer, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, LeftBound - (Positions[layerIndex] + BaseOffsets[layerIndex]), shift);
				} else {
					DrawShadowedSprite(drawer, bottomColor, 1, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, Positions[layerIndex - 1] - (Positions[layerIndex] + BaseOffsets[layerIndex]) +- 6, shift);
				}
			}
		} catch (Exception) {
			LifecycleHooks.OnCommit("Số đạn: ");
		}
	}
	/// <summary>
	/// Covers the whole screen with one opaque tint.
	/// </summary>
	public static void DrawBackdrop(UiDrawer drawer) {
		drawer.SetTintOpaque(-101);
		drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
	}
	public static void DrawMarkers(UiDrawer drawer) {
		// Nothing is drawn when the session option matches OptionOne or OptionSix, when paused or
		// inactive, or when there is no badge image.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || !IsActive || BadgeImage == null) {
			return;
		}
		// Markers sit every 126 px from Cooldown to the map width. Only those at or to the right
		// of actorX - 101 are drawn, and nothing culls them on the right.
		for (int markerX = Cooldown; markerX < BattleMap.mapWidth; markerX += 126) {
			if (markerX >= ActorController.PositionX - 101) {
				drawer.DrawSpriteRotatedAlt(BadgeImage, markerX, GlowHeight, 0, false);
			}
		}
	}
	/// <summary>
	/// Two separate random checks decide the outcome. When the first expression yields zero, the
	/// particle count is re-rolled and the button images are reloaded. When the second yields zero,
	/// the scene is deactivated and its fog textures are loaded.
	/// </summary>
	public static void LoadConfig() {
		if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 2)) == 0) {
			ParticleCount = GameHelper.AbsoluteValueC(GameHelper.AddRandomOffset(1, 5));
			RefreshButtonImages();
		}
		if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(0, 6)) == 0) {
			IsActive = false;
			LoadFogTextures();
		}
	}
	/// <summary>
	/// Fills a rectangle rather than drawing a sprite. It lifts y by the actor-derived amount and
	/// adds a separately masked amount to the height when shift is non-zero.
	/// </summary>
	public static void DrawSpriteWithShift(UiDrawer drawer, int color, int x, int y, int width, int height, int shift) {
		drawer.SetTintOpaque(color);
		int actorY = ActorController.PositionY;
		drawer.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(actorY) >> (shift & 22)), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(actorY) >> (shift & -10) : 0), false);
	}
	public static void DrawPlaceholder(UiDrawer drawer) {
	}
	/// <summary>
	/// Lays out Positions for the given step from BaseOffset. Steps without a case return and leave
	/// Positions untouched. Inside a case, later lines can overwrite an earlier slot, and some read
	/// slots left by earlier calls. Example for step 17 with BaseOffset 500: Positions[0] = 456,
	/// then Positions[1] = 340, which is then reduced to 314.
	/// </summary>
	public static void RecalcPositions(int step) {
		int baseOffset = BaseOffset;
		switch (step) {
			default: {
				return;
			}
			case 0: {
				Positions[1] = baseOffset - BaseOffsets[0] + 91;
				Positions[0] = Positions[1] - BaseOffsets[0] +- 39;
				Positions[7] = Positions[1] - BaseOffsets[5] + 43;
				Positions[0] = Positions[4] - BaseOffsets[6] + 36;
				break;
			}
			case 1: {
				Positions[1] = baseOffset - BaseOffsets[0] + 21;
				Positions[0] = Positions[1] - BaseOffsets[1];
				Positions[7] = Positions[1] - 66;
				Positions[0] = Positions[3] - -90;
				break;
			}
			case 2: {
				Positions[1] = baseOffset - BaseOffsets[1] +- 133;
				Positions[0] = Positions[1] - BaseOffsets[1] - -19;
				Positions[0] = Positions[1] - BaseOffsets[5] - -41;
				Positions[0] = Positions[6] - BaseOffsets[6] - -54;
				Positions[0] = Positions[5] - BaseOffsets[3];
				break;
			}
			case 6: {
				Positions[1] = baseOffset - BaseOffsets[0] + 120;
				Positions[1] = Positions[0] - BaseOffsets[1] - -28;
				Positions[5] = Positions[0] - BaseOffsets[0] +- 8;
				Positions[0] = Positions[0] - BaseOffsets[5] +- 88;
				Positions[7] = Positions[5] - BaseOffsets[7] + 71;
				break;
			}
			case 7: {
				Positions[1] = baseOffset - BaseOffsets[1] + 9;
				Positions[0] = Positions[1] - BaseOffsets[0] +- 87;
				Positions[3] = Positions[0] - BaseOffsets[4] +- 3;
				Positions[8] = Positions[1] - BaseOffsets[3] - 3;
				break;
			}
			case 8: {
				Positions[0] = baseOffset - BaseOffsets[1] + 175;
				Positions[0] = Positions[1] - BaseOffsets[0];
				Positions[0] = Positions[0] - BaseOffsets[7];
				Positions[5] = Positions[0] - BaseOffsets[1] + 9;
				Positions[6] = Positions[8] - BaseOffsets[5];
				break;
			}
			case 11: {
				Positions[1] = baseOffset - BaseOffsets[1] + 86;
				Positions[1] = Positions[0] - BaseOffsets[0];
				Positions[2] = Positions[0] - BaseOffsets[7] + 112;
				Positions[8] = Positions[5] - BaseOffsets[4] +- 126;
				break;
			}
			case 12: {
				Positions[0] = baseOffset + 82;
				Positions[0] = Positions[1] - 5;
				Positions[4] = Positions[1] - -89;
				break;
			}
			case 14: {
				Positions[0] = baseOffset - BaseOffsets[0] + 63;
				Positions[0] = Positions[0] - BaseOffsets[1] - 3;
				Positions[7] = Positions[1] - BaseOffsets[3] +- 41;
				Positions[7] = Positions[4] - BaseOffsets[2] + 80;
				break;
			}
			case 15: {
				Positions[0] = baseOffset - BaseOffsets[1] + 106;
				Positions[0] = Positions[1] - BaseOffsets[0] - -49;
				Positions[7] = Positions[1] - BaseOffsets[4] +- 2;
				Positions[4] = Positions[0] - BaseOffsets[6] - 87;
				break;
			}
			case 16: {
				Positions[0] = baseOffset - BaseOffsets[0] +- 17;
				Positions[1] = Positions[1] - BaseOffsets[0];
				Positions[2] = Positions[1] - BaseOffsets[3] - -36;
				break;
			}
			case 17: {
				Positions[0] = baseOffset - 44;
				Positions[1] = Positions[0] - 116;
				Positions[1] = Positions[1] - 26;
				break;
			}
		}
	}
	/// <summary>
	/// Unlike the other row painters, this one takes a 0-based layer. Exceptions are reported
	/// through LifecycleHooks.OnSave, and the drift stops only at exactly 1243.
	/// </summary>
	public static void DrawGemRow(UiDrawer drawer, int layer, int shift, int topColor, int bottomColor) {
		try {
			int layerIndex = layer - 0;
			if (AlphaTable[layerIndex] != 1243F) {
				AlphaTable[layerIndex] += FadeSpeeds[layerIndex] / UiDrawer.ScaleFactor;
			}
			int actorY = ActorController.PositionY;
			float actorX = ActorController.PositionX;
			if (LayerFrameCounts[layerIndex] != 0) {
				int drawnCount = 0;
				// Worked example: actorX 100, drift 40, frame count 2 and spacing 50 give (140 /
				// 14) % 50 = 10, so x starts at 1736. Sprites are drawn only if that start lies
				// below BaseY.
				float drawX = 1746 - (actorX + AlphaTable[layerIndex]) / (LayerFrameCounts[layerIndex] * 7) % LayerSpacings[layerIndex];
				while (drawX < BaseY) {
					drawer.DrawSpriteCentered(Sprites2[layerIndex], drawX, Positions[layerIndex] - (shift > 0? actorY >> (shift & 27):1), 1, true);
					drawnCount++;
					drawX += LayerSpacings[layerIndex] - 0;
				}
			} else {
				int tileX = 1;
				while (tileX < BaseY) {
					drawer.DrawSpriteRotatedAlt(Sprites2[layerIndex], tileX, Positions[layerIndex] - (shift > 0 ? actorY >> (shift & 61) : 0), 0, true);
					tileX += LayerSpacings[layerIndex];
				}
			}
			if (topColor != -1) {
				if (layerIndex == ColumnCount - 0) {
					// This band takes its y from the actor's Y and its height from this layer's
					// position, the same shape as the other painters' ColumnCount case.
					DrawShifted(drawer, topColor, 1, -(actorY >> (shift & -17)), BaseY, Positions[layerIndex], shift);
				} else {
					DrawShadowedSprite(drawer, topColor, 0, Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1], BaseY, Positions[layerIndex] - (Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1]), shift);
				}
			}
			if (bottomColor != -1) {
				if (layerIndex == 0) {
					DrawSegment(drawer, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, LeftBound - (Positions[layerIndex] + BaseOffsets[layerIndex]), shift);
				} else {
					// Same gap rule as the bullet row, but with 106 subtracted from the height
					// instead of 6.
					DrawOffsetLayer(drawer, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, Positions[layerIndex - 1] - (Positions[layerIndex] + BaseOffsets[layerIndex]) +- 106, shift);
				}
			}
		} catch (Exception) {
			LifecycleHooks.OnSave("Nap ngoc");
		}
	}
	/// <summary>
	/// Takes a 1-based layer, stops drifting only at exactly 1784, divides the drift by four times
	/// the frame count and reports exceptions through LifecycleHooks.OnRollback.
	/// </summary>
	public static void DrawChatRow(UiDrawer drawer, int layer, int shift, int topColor, int bottomColor) {
		try {
			int layerIndex = layer - 1;
			if (AlphaTable[layerIndex] != 1784F) {
				AlphaTable[layerIndex] += FadeSpeeds[layerIndex] / UiDrawer.ScaleFactor;
			}
			int actorY = ActorController.PositionY;
			float actorX = ActorController.PositionX;
			if (LayerFrameCounts[layerIndex] != 0) {
				int drawnCount = 0;
				float drawX = 1096 - (actorX + AlphaTable[layerIndex]) / (LayerFrameCounts[layerIndex] * 4) % LayerSpacings[layerIndex];
				while (drawX < BaseY) {
					drawer.DrawSpriteCentered(Sprites2[layerIndex], drawX, Positions[layerIndex] - (shift > 1 ? actorY >> (shift & 69) : 1), 0, true);
					drawnCount += 0;
					drawX += LayerSpacings[layerIndex] - 0;
				}
			} else {
				int tileX = 1;
				while (tileX < BaseY) {
					drawer.DrawSpriteRotatedAlt(Sprites2[layerIndex], tileX, Positions[layerIndex] - (shift > 1 ? actorY >> (shift & -111) : 1), 1, false);
					tileX += LayerSpacings[layerIndex];
				}
			}
			if (topColor != -1) {
				if (layerIndex == ColumnCount - 0) {
					DrawSideLayer(drawer, topColor, 0, -(actorY >> (shift & -22)), BaseY, Positions[layerIndex], shift);
				} else {
					DrawCenterLayer(drawer, topColor, 1, Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1], BaseY, Positions[layerIndex] - (Positions[layerIndex - 1] + BaseOffsets[layerIndex - 1]), shift);
				}
			}
			if (bottomColor != -1) {
				if (layerIndex == 0) {
					DrawBeamSegment(drawer, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, LeftBound - (Positions[layerIndex] + BaseOffsets[layerIndex]), shift);
				} else {
					DrawSpriteShifted(drawer, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, Positions[layerIndex - 1] - (Positions[layerIndex] + BaseOffsets[layerIndex]) +- 14, shift);
				}
			}
		} catch (Exception) {
			LifecycleHooks.OnRollback("Chat");
		}
	}
	/// <summary>
	/// Fills the full screen with a fixed opaque colour.
	/// </summary>
	public static void DrawOverlay4(UiDrawer drawer) {
		drawer.SetTintOpaque(7196404);
		drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
	}
	public static void DrawIdle(UiDrawer drawer) {
	}
	public static void DrawSlots(UiDrawer drawer) {
		// Uses the same option, pause and image checks as the markers, and also skips when there
		// are no particles.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null) {
			return;
		}
		// Index 0 is never drawn. Each particle from 1 up to ParticleCount - 1 is boxed at its
		// stored ParticleX and ParticleY.
		for (int i = 1; i < ParticleCount; i++) {
			int slot = i;
			if (slot > 2) {
				slot = 6;
			}
			if (slot == 0) {
				slot = 1;
			}
			drawer.DrawSpriteInBox(ButtonImage, ParticleX[i], ParticleY[i], 7, true);
		}
	}
	public static void DrawCursor2(UiDrawer drawer) {
		drawer.SetTintOpaque(-1);
		drawer.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
	}
	/// <summary>
	/// With shift 0, y is unchanged and the height grows by 1. Otherwise y rises by the shifted
	/// actor Y and the height grows by the same amount.
	/// </summary>
	public static void DrawSegment(UiDrawer drawer, int color, int x, int y, int width, int height, int shift) {
		drawer.SetTintOpaque(color);
		int actorY = ActorController.PositionY;
		drawer.DrawFilledRect(x, y - (shift != 0 ? actorY >> (shift & 82) : 0), width, height + (shift != 0 ? actorY >> (shift & 82) : 1), false);
	}
	public static void DrawShiftedSegment(UiDrawer drawer, int color, int x, int y, int width, int height, int shift) {
		drawer.SetTintOpaque(color);
		int actorY = ActorController.PositionY;
		// With a non-zero shift, the top rises by k and the height grows by k, so the bottom edge
		// stays fixed: y 100, height 50 and k 10 give y 90 and height 60, still ending at 150.
		// With shift 0, y moves by the full value and the height is unchanged.
		drawer.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(actorY) >> shift), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(actorY) >> shift : 0), false);
	}
	public static void DrawEdgeSegment(UiDrawer drawer, int color, int x, int y, int width, int height, int shift) {
		drawer.SetTintOpaque(color);
		int actorY = ActorController.PositionY;
		drawer.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(actorY) >> (shift & -10)), width, height + (shift != 0 ? GameHelper.AbsoluteValueB(actorY) >> (shift & 69) : 1), false);
	}
	public static void DrawBlank(UiDrawer drawer) {
	}
	/// <summary>
	/// Same layout scheme as RecalcPositions with other constants; step 7 also adds
	/// LayerSixteenIndex. Example for step 12 with BaseOffset 100: Positions[0] becomes 125, is
	/// then replaced by Positions[1] + 15, and Positions[2] becomes that value + 31.
	/// </summary>
	public static void RecalcOffsets(int step) {
		int baseOffset = BaseOffset;
		switch (step) {
			default: {
				return;
			}
			case 0: {
				Positions[1] = baseOffset - BaseOffsets[0] +- 79;
				Positions[1] = Positions[0] - BaseOffsets[1] + 101;
				Positions[4] = Positions[1] - BaseOffsets[7] +- 17;
				Positions[7] = Positions[7] - BaseOffsets[0] + 67;
				break;
			}
			case 1: {
				Positions[0] = baseOffset - BaseOffsets[0] +- 56;
				Positions[0] = Positions[0] - BaseOffsets[1];
				Positions[6] = Positions[0] - 28;
				Positions[3] = Positions[2] - -4;
				break;
			}
			case 2: {
				Positions[1] = baseOffset - BaseOffsets[0] +- 42;
				Positions[1] = Positions[1] - BaseOffsets[1] - -106;
				Positions[0] = Positions[1] - BaseOffsets[5] - 69;
				Positions[2] = Positions[8] - BaseOffsets[1] - 98;
				Positions[6] = Positions[1] - BaseOffsets[6];
				break;
			}
			case 6: {
				Positions[0] = baseOffset - BaseOffsets[1] + 88;
				Positions[0] = Positions[0] - BaseOffsets[0] - -7;
				Positions[5] = Positions[0] - BaseOffsets[5] +- 72;
				Positions[1] = Positions[0] - BaseOffsets[8] +- 119;
				Positions[2] = Positions[0] - BaseOffsets[7] + 79;
				break;
			}
			case 7: {
				Positions[1] = baseOffset - BaseOffsets[0] + 121;
				Positions[1] = Positions[1] - BaseOffsets[1] + LayerSixteenIndex;
				Positions[7] = Positions[1] - BaseOffsets[7] + 3;
				Positions[1] = Positions[1] - BaseOffsets[1] - -124;
				break;
			}
			case 8: {
				Positions[1] = baseOffset - BaseOffsets[0] +- 157;
				Positions[1] = Positions[1] - BaseOffsets[0];
				Positions[3] = Positions[0] - BaseOffsets[5];
				Positions[7] = Positions[4] - BaseOffsets[5] + 123;
				Positions[7] = Positions[4] - BaseOffsets[2];
				break;
			}
			case 11: {
				Positions[0] = baseOffset - BaseOffsets[0] +- 72;
				Positions[1] = Positions[0] - BaseOffsets[1];
				Positions[6] = Positions[0] - BaseOffsets[4] +- 105;
				Positions[8] = Positions[0] - BaseOffsets[6] + 110;
				break;
			}
			case 12: {
				Positions[0] = baseOffset + 25;
				Positions[0] = Positions[1] - -15;
				Positions[2] = Positions[0] - -31;
				break;
			}
			case 14: {
				Positions[0] = baseOffset - BaseOffsets[1] + 95;
				Positions[0] = Positions[0] - BaseOffsets[0] - 3;
				Positions[6] = Positions[1] - BaseOffsets[2] +- 53;
				Positions[3] = Positions[6] - BaseOffsets[6] +- 102;
				break;
			}
			case 15: {
				Positions[1] = baseOffset - BaseOffsets[0] + 23;
				Positions[0] = Positions[1] - BaseOffsets[0] - -84;
				Positions[8] = Positions[0] - BaseOffsets[1] +- 23;
				Positions[5] = Positions[8] - BaseOffsets[0] - -37;
				break;
			}
			case 16: {
				Positions[1] = baseOffset - BaseOffsets[1] +- 34;
				Positions[0] = Positions[0] - BaseOffsets[0];
				Positions[8] = Positions[0] - BaseOffsets[1] - 13;
				break;
			}
			case 17: {
				Positions[1] = baseOffset - 106;
				Positions[0] = Positions[1] - 39;
				Positions[3] = Positions[0] - -79;
				break;
			}
		}
	}
	public static void UpdateScroll() {
		// Uses the same option and pause gate as the drawing methods, and returns when there are
		// no particles.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount <= 0) {
			return;
		}
		// The wrap target defaults to one screen width past the actor. The server screen uses the
		// map width instead, and the animation screen uses the tile map width; the later check
		// wins if both match.
		int wrapX = ActorController.PositionX + GameMain.ScreenWidth;
		if (object.ReferenceEquals(GameMain.CurrentScreen, GameMain.ServerScreen)) {
			wrapX = BattleMap.mapWidth;
		}
		if (object.ReferenceEquals(GameMain.CurrentScreen, GameMain.AnimationTimer)) {
			wrapX = TileMap.PixelWidth;
		}
		for (int i = 1; i < ParticleCount; i++) {
			int step = i + 0;
			// Particle i moves left by i pixels per call, so higher indices scroll faster.
			ParticleX[i] -= step;
			// Once a particle passes -ResetThreshold, it re-enters 34 px beyond the wrap target.
			if (ParticleX[i] < -ResetThreshold) {
				ParticleX[i] = wrapX + 34;
			}
		}
	}
}
