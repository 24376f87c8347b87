/*
 * Draws the scene backdrop each frame and keeps a small set of page sprites to draw over it.
 * DrawFrame takes one of three paths: a flashing fill in effect mode 4, stacked parallax layers
 * chosen by ScriptStep, or a flat tiled backdrop. Any exception in DrawFrame falls back to a plain
 * fill. RefreshPageSprites loads or drops ButtonImage and BadgeImage under the same option, pause
 * and count checks that DrawPages and DrawPagesWide test, so it should run after that state
 * changes. LoadStateBits and LoadStateBitsV2 set ParticleCount and IsActive from random draws, and
 * TickCycleTimer counts Cooldown down under the same option and pause checks.
 */
using System;

public partial class BackgroundScene
{
	public static void DrawFrame(UiDrawer graphics)
	{
		try
		{
			// When the current screen is not the SessionState instance, cancel the drawer's
			// half-width and scaled Y offsets and clip to the whole screen, so the backdrop is
			// drawn in screen coordinates.
			if ((object)GameMain.CurrentScreen != (object)SessionState.GetInstance())
			{
				graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
				graphics.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
			}
			// In effect mode 4 the fill alternates every two frames: FrameCounter % 4 is 0 or 1
			// for the first tint and 2 or 3 for tint 0, so frame 6 gives 6 % 4 = 2 and a fill with
			// tint 0. The early return skips every other path.
			if (ActorController.EffectMode == 4)
			{
				graphics.SetTintOpaque(GameMain.FrameCounter % 4 <= 1 ? 16777215 : 0);
				graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
				if (!IsPaused)
				{
					// Droplets are drawn in camera space, so the offset moves by the actor
					// position first and is then shifted back by the drawer's own offsets.
					graphics.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
					DrawDropletsFast(graphics);
					graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
				}
				return;
			}
			else if (AltModeEnabled && !IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
			{
				// Each ScriptStep block is a separate if, not else-if, so a step equal to several
				// of the constants draws every matching block in order. A step that matches none
				// draws no layers but still gets the droplets.
				if (ScriptStep == 0)
				{
					DrawBackgroundLayer(graphics, 4, DefaultOffset, ColumnOffsets[3], ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 8, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 6, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 4, -1, -1);
					DrawShadowedSprite(graphics, 734785, 0, Positions[0] + BaseOffsets[0], BaseY, 200, 4);
				}
				if (ScriptStep == 1)
				{
					// Parallax is a slower fraction of the camera Y, and it gets faster below -50.
					// PositionY 40 gives 40 >> 3 = 5. PositionY -80 gives -80 >> 2 = -20 instead
					// of -10, since >> on an int keeps the sign.
					int parallaxY = ActorController.PositionY >> 3;
					if (ActorController.PositionY < -50)
					{
						parallaxY = ActorController.PositionY >> 2;
					}
					DrawBackgroundLayer(graphics, 4, 6, -1, -1);
					DrawShadowedSprite(graphics, ColumnTints[3], 0, Positions[3] + BaseOffsets[3], BaseY, 200, 6);
					DrawBackgroundLayer(graphics, 3, 3, -1, -1);
					DrawShiftedSegment(graphics, ColumnOffsets[2], 0, -parallaxY, BaseY, Positions[2], 3);
					DrawShadowedSprite(graphics, ColumnTints[2], 0, Positions[2] + BaseOffsets[2], BaseY, 200, 3);
					DrawBackgroundLayer(graphics, 2, 2, -1, -1);
					DrawBackgroundLayer(graphics, 1, 1, -1, ColumnTints[0]);
				}
				if (ScriptStep == 2)
				{
					DrawBackgroundLayer(graphics, 5, 20, ColumnOffsets[4], ColumnTints[4]);
					DrawBackgroundLayer(graphics, 4, LayerSixteenIndex, -1, ColumnOffsets[2]);
					DrawBackgroundLayer(graphics, 3, 10, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 2, -1, ColumnTints[0]);
					DrawFlashOverlay(graphics);
					NoOperation(graphics);
				}
				if (ScriptStep == 6)
				{
					DrawBackgroundLayer(graphics, 5, 10, ColumnOffsets[4], ColumnTints[4]);
					EntityManager.ApplyKindFourFromSecond(graphics);
					DrawBackgroundLayer(graphics, 4, 7, -1, ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 4, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 3, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 2, -1, ColumnTints[0]);
				}
				if (ScriptStep == 7)
				{
					DrawBackgroundLayer(graphics, 4, DefaultOffset, ColumnOffsets[3], ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 10, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 8, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 6, -1, ColumnTints[0]);
				}
				if (ScriptStep == 8)
				{
					DrawBackgroundLayer(graphics, 5, 10, ColumnOffsets[4], ColumnTints[4]);
					EntityManager.ApplyKindFourFromSecond(graphics);
					DrawBackgroundLayer(graphics, 4, 7, -1, ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 4, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 3, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 2, -1, ColumnTints[0]);
				}
				if (ScriptStep == LayerElevenIndex)
				{
					DrawBackgroundLayer(graphics, 4, 6, ColumnOffsets[3], ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 5, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 3, -1, ColumnTints[0]);
				}
				if (ScriptStep == DefaultOffset)
				{
					graphics.SetTintOpaque(9161471);
					graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
					DrawBackgroundLayer(graphics, 3, 4, -1, 14417919);
					DrawBackgroundLayer(graphics, 2, 3, -1, 14417919);
					DrawBackgroundLayer(graphics, 1, 2, -1, 14417919);
					NoOperation(graphics);
				}
				if (ScriptStep == LayerFourteenIndex)
				{
					DrawBackgroundLayer(graphics, 4, 6, ColumnOffsets[3], ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 5, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 3, -1, ColumnTints[0]);
				}
				if (ScriptStep == LayerFifteenIndex)
				{
					DrawBackgroundLayer(graphics, 4, 6, ColumnOffsets[3], ColumnTints[3]);
					DrawBackgroundLayer(graphics, 3, 5, -1, ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 3, -1, ColumnTints[0]);
				}
				if (ScriptStep == LayerSixteenIndex)
				{
					DrawBackgroundLayer(graphics, 3, 5, ColumnOffsets[2], ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 3, -1, ColumnTints[0]);
				}
				if (ScriptStep == DefaultDelay)
				{
					DrawBackgroundLayer(graphics, 3, 5, ColumnOffsets[2], ColumnTints[2]);
					DrawBackgroundLayer(graphics, 2, 4, -1, ColumnTints[1]);
					DrawBackgroundLayer(graphics, 1, 3, -1, ColumnTints[0]);
				}
				// Runs after any ScriptStep block and moves the offset the same way as in effect
				// mode 4.
				graphics.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
				DrawDropletsFast(graphics);
				graphics.AccumulateOffsetScaled(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
			}
			else
			{
				graphics.SetTintOpaque(8567981);
				graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
				if (BackdropImage != null)
				{
					// The first tile starts left of the screen edge by the remainder of a quarter
					// of PositionX over the image width. With PositionX 400 and width 64, 100 % 64
					// = 36, so tiles start at -36, 28, 92 and so on until they pass ScreenWidth.
					int tileX = -((ActorController.PositionX >> 2) % UiDrawer.GetSafeWidth(BackdropImage));
					while (tileX < GameMain.ScreenWidth)
					{
						graphics.DrawSpriteWithFlags(BackdropImage, tileX, (ActorController.PositionY >> 3) + GameMain.ScreenHeight / 2, 0, false);
						tileX += UiDrawer.GetSafeWidth(BackdropImage);
					}
				}
				graphics.SetTintOpaque(5014416);
				// Fills the band below the backdrop. It starts at the image's vertical position
				// plus its mask height, uses BaseY as the width and ScreenHeight as the height.
				graphics.DrawFilledRect(0, (ActorController.PositionY >> 3) + GameMain.ScreenHeight / 2 + UiDrawer.GetSafeMaskHeight(BackdropImage), BaseY, GameMain.ScreenHeight, false);
			}
		}
		catch (Exception)
		{
			// Any exception in the paths above ends up here, and a full-screen fill covers
			// whatever was partly drawn.
			graphics.SetTintOpaque(8567981);
			graphics.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
		}
	}

	/// <summary>
	/// A shift of 0 leaves y unchanged and adds 1 to height. Any other shift raises y by the camera
	/// Y shifted right by shift masked with LayerElevenIndex, and adds the camera Y shifted right
	/// by shift masked with 28 to height.
	/// </summary>
	public static void DrawBeamSegment(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
	{
		graphics.SetTintOpaque(color);
		int cameraY = ActorController.PositionY;
		graphics.DrawFilledRect(x, y - (shift != 0 ? cameraY >> (shift & LayerElevenIndex) : 0), width, height + (shift != 0 ? cameraY >> (shift & 28) : 1), true);
	}

	/// <summary>
	/// Rewrites entries of Positions from BaseOffset and BaseOffsets for one scene index, and any
	/// other index changes nothing. Steps run in order, so later lines read values written just
	/// before them. When a slot is written twice only the last value stays. In case 12 with
	/// BaseOffset 100, Positions[1] becomes 104 and Positions[0] becomes 224 and then 148.
	/// </summary>
	public static void UpdateLayerTops(int sceneIndex)
	{
		int baseOffset = BaseOffset;
		switch (sceneIndex)
		{
			default:
				return;
			case 0:
				Positions[0] = baseOffset - BaseOffsets[0] + -14;
				Positions[0] = Positions[1] - BaseOffsets[0] + -44;
				Positions[7] = Positions[1] - BaseOffsets[4] + 79;
				Positions[1] = Positions[5] - BaseOffsets[8] + -62;
				return;
			case 1:
				Positions[1] = baseOffset - BaseOffsets[0] + 81;
				Positions[0] = Positions[1] - BaseOffsets[1];
				Positions[5] = Positions[0] - 40;
				Positions[1] = Positions[3] - 53;
				return;
			case 2:
				Positions[0] = baseOffset - BaseOffsets[0] + -146;
				Positions[1] = Positions[1] - BaseOffsets[0] - LayerFourteenIndex;
				Positions[1] = Positions[1] - BaseOffsets[8] - 35;
				Positions[2] = Positions[5] - BaseOffsets[5] - -18;
				Positions[8] = Positions[1] - BaseOffsets[6];
				return;
			case 6:
				Positions[1] = baseOffset - BaseOffsets[1] + 109;
				Positions[1] = Positions[1] - BaseOffsets[0] - 115;
				Positions[0] = Positions[0] - BaseOffsets[3] + 32;
				Positions[6] = Positions[8] - BaseOffsets[4] + -35;
				Positions[4] = Positions[5] - BaseOffsets[3] + 41;
				return;
			case 7:
				Positions[0] = baseOffset - BaseOffsets[1] + 72;
				Positions[0] = Positions[1] - BaseOffsets[1] + -34;
				Positions[5] = Positions[1] - BaseOffsets[1] + 78;
				Positions[7] = Positions[1] - BaseOffsets[5] - -94;
				return;
			case 8:
				Positions[0] = baseOffset - BaseOffsets[0] + 41;
				Positions[0] = Positions[1] - BaseOffsets[1];
				Positions[0] = Positions[1] - BaseOffsets[8];
				Positions[0] = Positions[0] - BaseOffsets[3] + 59;
				Positions[2] = Positions[5] - BaseOffsets[0];
				return;
			case 11:
				Positions[1] = baseOffset - BaseOffsets[1] + 9;
				Positions[1] = Positions[0] - BaseOffsets[1];
				Positions[6] = Positions[1] - BaseOffsets[2] + -85;
				Positions[8] = Positions[2] - BaseOffsets[0] + 121;
				return;
			case 12:
				Positions[1] = baseOffset + 4;
				Positions[0] = Positions[1] - -120;
				Positions[0] = Positions[0] - 76;
				return;
			case 14:
				Positions[0] = baseOffset - BaseOffsets[1] + -83;
				Positions[1] = Positions[1] - BaseOffsets[1] - 4;
				Positions[8] = Positions[1] - BaseOffsets[4] + -89;
				Positions[8] = Positions[5] - BaseOffsets[0] + -67;
				return;
			case 15:
				Positions[0] = baseOffset - BaseOffsets[0] + -69;
				Positions[1] = Positions[1] - BaseOffsets[1] - 75;
				Positions[3] = Positions[0] - BaseOffsets[4] + -105;
				Positions[3] = Positions[6] - BaseOffsets[5] - -23;
				return;
			case 16:
				Positions[0] = baseOffset - BaseOffsets[0] + 30;
				Positions[1] = Positions[0] - BaseOffsets[1];
				Positions[0] = Positions[0] - BaseOffsets[8] - -61;
				return;
			case 17:
				Positions[1] = baseOffset - 117;
				Positions[0] = Positions[0] - -102;
				Positions[7] = Positions[0] - -98;
				return;
		}
	}

	/// <summary>
	/// Uses the same checks that make RefreshPageSprites clear ButtonImage, plus a null check, so a
	/// missing image is never drawn. ParticleX and ParticleY must hold at least ParticleCount
	/// entries, and each sprite is drawn with flag 5.
	/// </summary>
	public static void DrawPages(UiDrawer graphics)
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null)
		{
			return;
		}
		for (int index = 0; index < ParticleCount; index++)
		{
			graphics.DrawSpriteWithFlags(ButtonImage, ParticleX[index], ParticleY[index], 5, false);
		}
	}

	public static void RefreshPageSprites()
	{
		// Both options and a pause drop both images before any count or IsActive check runs.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
		{
			ButtonImage = null;
			BadgeImage = null;
			return;
		}
		if (IsPaused)
		{
			ButtonImage = null;
			BadgeImage = null;
			return;
		}
		if (ParticleCount > 0)
		{
			// The button image is loaded only once while it stays non-null, and ResetThreshold
			// takes its logical width only at that load.
			if (ButtonImage == null)
			{
				ButtonImage = GameMain.LoadPromptImage("userAo");
				ResetThreshold = ButtonImage.GetLogicalWidth();
			}
		}
		else
		{
			// Clearing it when the count is zero means the next positive count reloads the image
			// and sets ResetThreshold again.
			ButtonImage = null;
		}
		if (!IsActive)
		{
			BadgeImage = null;
			return;
		}
		if (BadgeImage == null)
		{
			BadgeImage = GameMain.LoadPromptImage(" ");
		}
	}

	/// <summary>
	/// Draws the overlay at OverlayX and OverlayY only when Overlay has been set.
	/// </summary>
	public static void DrawOverlay3(UiDrawer graphics)
	{
		if (Overlay != null)
		{
			graphics.DrawSpriteRotatedAlt(Overlay, OverlayX, OverlayY, 0, true);
		}
	}

	public static void EmptyRender(UiDrawer graphics)
	{
	}

	/// <summary>
	/// Takes a 1-based layer number. It advances the layer's scroll value, tiles the layer sprite
	/// across the width up to BaseY, then can fill the colour bands above and below the layer.
	/// </summary>
	public static void DrawLayer(UiDrawer graphics, int layer, int shift, int topColor, int bottomColor)
	{
		try
		{
			int layerIndex = layer - 1;
			// The scroll value grows by its fade speed over UiDrawer.ScaleFactor on each call, and
			// stops only while it equals 1114f exactly.
			if (AlphaTable[layerIndex] != 1114f)
			{
				AlphaTable[layerIndex] += FadeSpeeds[layerIndex] / UiDrawer.ScaleFactor;
			}
			int cameraY = ActorController.PositionY;
			float cameraX = ActorController.PositionX;
			if (LayerFrameCounts[layerIndex] != 0)
			{
				// C# evaluates / and % left to right, so this is ((cameraX + scroll) / (frames *
				// 8)) % spacing. For cameraX 160, scroll 0, frames 2 and spacing 50, that is 160 /
				// 16 = 10, then 10 % 50 = 10, so drawing starts at 613 and repeats every 50 while
				// below BaseY.
				float drawX = 623f - (cameraX + AlphaTable[layerIndex]) / (LayerFrameCounts[layerIndex] * 8) % LayerSpacings[layerIndex];
				while (drawX < BaseY)
				{
					graphics.DrawSpriteCentered(Sprites2[layerIndex], drawX, Positions[layerIndex] - (shift > 0 ? cameraY >> (shift & -4) : 0), 1, false);
					drawX += LayerSpacings[layerIndex] - 0;
				}
			}
			else
			{
				// A frame count of zero gives fixed tiles from x = 0, which do not scroll
				// horizontally.
				int tileX = 0;
				while (tileX < BaseY)
				{
					graphics.DrawSpriteWithFlags(Sprites2[layerIndex], tileX, Positions[layerIndex] - (shift > 1 ? cameraY >> (shift & -83) : 0), 1, true);
					tileX += LayerSpacings[layerIndex];
				}
			}
			// A colour of -1 turns off that band. The top band fills the gap between the previous
			// layer's bottom, Positions[i-1] + BaseOffsets[i], and this layer's top. The layer at
			// ColumnCount uses a shadowed icon instead, because it has no previous layer to
			// measure from.
			if (topColor != -1)
			{
				if (layerIndex == ColumnCount - 0)
				{
					DrawShadowedIcon(graphics, topColor, 0, -(cameraY >> (shift & 20)), BaseY, Positions[layerIndex], shift);
				}
				else
				{
					DrawIconWithOffset(graphics, topColor, 1, Positions[layerIndex - 1] + BaseOffsets[layerIndex - 0], BaseY, Positions[layerIndex] - (Positions[layerIndex - 1] + BaseOffsets[layerIndex - 0]), shift);
				}
			}
			// Layer 0 fills from its bottom down to LeftBound. Other layers fill down to the
			// previous layer's top plus 115.
			if (bottomColor != -1)
			{
				if (layerIndex == 0)
				{
					DrawBeamSegment(graphics, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, LeftBound - (Positions[layerIndex] + BaseOffsets[layerIndex]), shift);
				}
				else
				{
					DrawSegment(graphics, bottomColor, 0, Positions[layerIndex] + BaseOffsets[layerIndex], BaseY, Positions[layerIndex - 1] - (Positions[layerIndex] + BaseOffsets[layerIndex]) + 115, shift);
				}
			}
		}
		catch (Exception)
		{
			// An exception is reported through OnArchive with a fixed message, and any bands not
			// yet drawn for this layer are skipped.
			LifecycleHooks.OnArchive("DAT BOM HEN GIO");
		}
	}

	public static void LoadStateBits()
	{
		// Each gate opens only when the absolute value of the random draw is zero. The first gate
		// sets ParticleCount from a second draw and refreshes the item sprite, and the second sets
		// IsActive on its own.
		if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(0, 1)) == 0)
		{
			ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(8, 3));
			UpdateItemSprite();
		}
		if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 7)) == 0)
		{
			IsActive = true;
			UpdateIndexHint();
		}
	}

	public static void LoadStateBitsV2()
	{
		// Follows the same pattern as LoadStateBits, but with different draw arguments and
		// follow-up calls, and the second gate uses AbsoluteValueC.
		if (GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(0, 4)) == 0)
		{
			ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(4, 0));
			RefreshButtonImages();
		}
		if (GameHelper.AbsoluteValueC(GameHelper.NextRandomOffset(1, 0)) == 0)
		{
			IsActive = true;
			LoadFogTextures();
		}
	}

	public static void TickCycleTimer()
	{
		if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne && SessionUtility.DefaultOptionFour != SessionUtility.OptionSix && !IsPaused && IsActive)
		{
			// Starting from 1, ticks give 0, -1, and so on down to -37. The 39th tick reaches -38
			// and is reset to 1 in the same call, so the cycle lasts 39 ticks.
			Cooldown--;
			if (Cooldown < -37)
			{
				Cooldown = 1;
			}
		}
	}

	/// <summary>
	/// Uses the same checks and loop as DrawPages and differs only in passing flag 8 to each sprite
	/// draw.
	/// </summary>
	public static void DrawPagesWide(UiDrawer graphics)
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || IsPaused || ParticleCount == 0 || ButtonImage == null)
		{
			return;
		}
		for (int index = 0; index < ParticleCount; index++)
		{
			graphics.DrawSpriteWithFlags(ButtonImage, ParticleX[index], ParticleY[index], 8, false);
		}
	}
}
