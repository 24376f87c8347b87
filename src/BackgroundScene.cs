/*
 * Draws the scrolling backdrop behind the play area and keeps the fog effect's images and particle
 * positions. RenderFrame picks one of three paths each frame: a solid fill with droplets when
 * ActorController.EffectMode is 1, a scripted stack of coloured bands chosen by ScriptStep when
 * the alternate online mode is on, or a tiled backdrop image over two fills. The band helpers read
 * ActorController.PositionY, so bands move with the camera's vertical position. The fog loaders
 * set ButtonImage, BadgeImage and ResetThreshold, which the fog draw and update methods then read.
 * Fog draws nothing until a loader has set those images.
 */
using System;

public partial class BackgroundScene
{
	public static Texture2 BackdropImage;

	/// <summary>
	/// The values 0, 1, 2 and most of the following index constants match case labels in
	/// UpdateOffsets.
	/// </summary>
	public const int IdleState = 0;
	public const int RunState = 1;
	public const int JumpState = 2;
	public const int LayerSixIndex = 6;
	public const int LayerSevenIndex = 7;
	public const int LayerEightIndex = 8;
	public const int LayerElevenIndex = 11;
	public const int DefaultOffset = 12;
	public const int LayerFourteenIndex = 14;
	public const int LayerFifteenIndex = 15;
	public const int LayerSixteenIndex = 16;
	public const int DefaultDelay = 17;
	public const int MaxParticleSlots = 287;
	public static Texture2 SecondTimerImage;
	public static Texture2 BackgroundImage;
	public static Texture2 Overlay;
	public static bool AltModeEnabled;
	public static int BackdropX;
	public static int BackdropY;
	public static int HorizonLine;
	public static int SkyOffset;
	/// <summary>
	/// Parallel with ParticleY: slot i holds one fog particle's x, and only slots below
	/// ParticleCount are read or moved.
	/// </summary>
	public static int[] ParticleX;
	public static int[] ParticleY;
	public static int BackgroundX;
	public static int BackgroundY;
	public static int OverlayX;
	public static int CameraX;
	public static int CameraY;
	public static int ScrollSpeedX;
	public static int OverlayY;
	public static int ScrollSpeedY;
	public static int LayerTimer;
	public static int WindPhase;
	public static int FogAlpha;
	public static bool IsPaused;
	public static int Countdown;
	/// <summary>
	/// Read by RenderFrame's scripted path; entries are passed to the band helpers as colours or
	/// offsets.
	/// </summary>
	public static int[] ColumnOffsets;
	public static int[] ColumnTints;
	public static int TileCursor;
	public static int TileWidth;
	public static int TileHeight;
	public static Texture2[] Sprites2;
	public static int[] LayerFrameCounts;
	public static float[] AlphaTable;
	public static float[] FadeSpeeds;
	public static sbyte WindDirection;
	public static sbyte WindStrength;
	public static sbyte GustTimer;
	public static sbyte GustDirection;
	public static sbyte TiltLevel;
	public static int ColorIndex;
	public static int[] LayerSpacings;
	/// <summary>
	/// Subtracted from BaseOffset or from other Positions entries in UpdateOffsets, and added to
	/// Positions entries when RenderFrame places some bands.
	/// </summary>
	public static int[] BaseOffsets;
	public static int BaseY;
	public static int LeftBound;
	public static int HalfScreenWidth;
	public static int TopBound;
	public static int BottomBound;
	public static int SeedValue;
	public static int FrameDelay;
	public static int ScrollLimit;
	public static int BaseOffset;
	public static int LayerGap;
	public static int FogDensity;
	public static int FogBias;
	public static int LastTick;

	/// <summary>
	/// Fills one horizontal band in a flat colour, lifted and stretched by a shifted copy of the
	/// camera Y so the band tracks vertical scrolling.
	/// </summary>
	public static void DrawParallaxLayer(UiDrawer g, int color, int x, int y, int width, int height, int shift)
	{
		g.SetTintOpaque(color);
		int num = ActorController.PositionY;
		// The lift and the extra height use different masks on shift. With shift 4 and PositionY
		// 320, 4&16 is 0, so y moves up by the full 320, while 4&15 is 4 and the height grows by
		// 320>>4 = 20. With shift 0 there is no lift and the height grows by 1.
		g.DrawFilledRect(x, y - ((shift != 0) ? (num >> (shift & 16)) : 0), width, height + ((shift != 0) ? (num >> (shift & 15)) : 1), false);
	}

	public static void RenderFrame(UiDrawer g)
	{
		try
		{
			// Outside the session screen the drawer's origin is moved back by its scaled half
			// offsets and clipping is set to the screen size before anything is drawn.
			if (GameMain.CurrentScreen != SessionState.GetInstance())
			{
				g.AccumulateOffsetScaled(-g.GetScaledHalfOffsetX(), -g.ComputeScaledOffsetY());
				g.SaveClipState(1, 1, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
			}
			if (ActorController.EffectMode == 1)
			{
				// The modulo result is 0 or 1 for non-negative counters and 0 or -1 for negative
				// ones; every one of these values is at most 1.
				g.SetTintOpaque((GameMain.FrameCounter % 2 <= 1) ? 174 : 1);
				g.DrawFilledRect(1, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
				// Droplets are drawn in world space: the origin is shifted by the camera position,
				// then restored with the same scaled offsets used above. Paused frames keep only
				// the fill.
				if (!BackgroundScene.IsPaused)
				{
					g.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
					BackgroundScene.DrawDropletsAlt(g);
					g.AccumulateOffsetScaled(-g.GetScaledHalfOffsetX(), -g.ComputeScaledOffsetY());
				}
				return;
			}
			// All four flags must hold; otherwise control falls through to the tiled backdrop path
			// below.
			if (BackgroundScene.AltModeEnabled && !BackgroundScene.IsPaused && MainMenuScreen.IsReturnScreen && MainMenuScreen.IsOnlineMode)
			{
				// The ScriptStep checks are separate ifs, not an else chain, so step 0 runs both
				// of the first two blocks in order, the second drawing over the first.
				if (BackgroundScene.ScriptStep == 0)
				{
					BackgroundScene.DrawBackgroundLayer(g, 6, -34, BackgroundScene.ColumnOffsets[2], BackgroundScene.ColumnTints[3]);
					BackgroundScene.DrawLayer(g, 6, 3, -1, BackgroundScene.ColumnTints[2]);
					BackgroundScene.DrawColumn(g, 6, 7, -1, BackgroundScene.ColumnTints[0]);
					BackgroundScene.DrawBulletRow(g, 1, 8, -1, -1);
					BackgroundScene.DrawOffsetLayer(g, -161, 0, BackgroundScene.Positions[1] + BackgroundScene.BaseOffsets[0], BackgroundScene.BaseY, 114, 0);
				}
				if (BackgroundScene.ScriptStep == 0)
				{
					// Picks a coarser shift for small camera Y. PositionY 160 gives 160>>4 = 10,
					// while PositionY 64 is below 82 and gives 64>>7 = 0, so the side band is
					// raised by 10 or not at all.
					int num = ActorController.PositionY >> 4;
					if (ActorController.PositionY < 82)
					{
						num = ActorController.PositionY >> 7;
					}
					BackgroundScene.DrawColumn(g, 0, 7, -1, -1);
					BackgroundScene.DrawSpriteOffset(g, BackgroundScene.ColumnTints[0], 1, BackgroundScene.Positions[7] + BackgroundScene.BaseOffsets[0], BackgroundScene.BaseY, -199, 5);
					BackgroundScene.DrawLayerColumn(g, 6, 2, -1, -1);
					BackgroundScene.DrawSideLayer(g, BackgroundScene.ColumnOffsets[6], 0, -num, BackgroundScene.BaseY, BackgroundScene.Positions[6], 6);
					BackgroundScene.DrawCenterLayer(g, BackgroundScene.ColumnTints[5], 1, BackgroundScene.Positions[2] + BackgroundScene.BaseOffsets[6], BackgroundScene.BaseY, -68, 0);
					BackgroundScene.DrawGemRow(g, 4, 1, -1, -1);
					BackgroundScene.DrawLayer(g, 0, 0, -1, BackgroundScene.ColumnTints[0]);
				}
				if (BackgroundScene.ScriptStep == 7)
				{
					BackgroundScene.DrawBulletRow(g, 7, -110, BackgroundScene.ColumnOffsets[8], BackgroundScene.ColumnTints[2]);
					BackgroundScene.DrawBulletRow(g, 0, 22, -1, BackgroundScene.ColumnOffsets[7]);
					BackgroundScene.DrawChatRow(g, 3, 76, -1, BackgroundScene.ColumnTints[7]);
					BackgroundScene.DrawLayer(g, 3, 4, -1, BackgroundScene.ColumnTints[0]);
					BackgroundScene.DrawLane(g, 0, 7, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawBackground(g);
					BackgroundScene.DrawPlaceholder(g);
				}
				if (BackgroundScene.ScriptStep == 5)
				{
					BackgroundScene.DrawLane(g, 0, 106, BackgroundScene.ColumnOffsets[1], BackgroundScene.ColumnTints[0]);
					EntityManager.ApplyKindOneItems(g);
					BackgroundScene.DrawBulletRow(g, 8, 4, -1, BackgroundScene.ColumnTints[7]);
					BackgroundScene.DrawLane(g, 0, 7, -1, BackgroundScene.ColumnTints[8]);
					BackgroundScene.DrawGemRow(g, 8, 0, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawBackgroundLayer(g, 1, 0, -1, BackgroundScene.ColumnTints[0]);
				}
				if (BackgroundScene.ScriptStep == 4)
				{
					BackgroundScene.DrawColumn(g, 5, 84, BackgroundScene.ColumnOffsets[7], BackgroundScene.ColumnTints[8]);
					BackgroundScene.DrawLayer(g, 8, 87, -1, BackgroundScene.ColumnTints[6]);
					BackgroundScene.DrawLayer(g, 2, 1, -1, BackgroundScene.ColumnTints[0]);
					BackgroundScene.DrawBulletRow(g, 0, 3, -1, BackgroundScene.ColumnTints[1]);
				}
				if (BackgroundScene.ScriptStep == 6)
				{
					BackgroundScene.DrawLayerColumn(g, 0, -25, BackgroundScene.ColumnOffsets[7], BackgroundScene.ColumnTints[2]);
					AnimatedSpriteGroup.DrawEachKindSeven(g);
					BackgroundScene.DrawLayer(g, 1, 8, -1, BackgroundScene.ColumnTints[8]);
					BackgroundScene.DrawChatRow(g, 1, 8, -1, BackgroundScene.ColumnTints[8]);
					BackgroundScene.DrawLayerColumn(g, 8, 3, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawColumn(g, 0, 3, -1, BackgroundScene.ColumnTints[1]);
				}
				if (BackgroundScene.ScriptStep == 50)
				{
					BackgroundScene.DrawBackgroundLayer(g, 0, 1, BackgroundScene.ColumnOffsets[7], BackgroundScene.ColumnTints[2]);
					BackgroundScene.DrawGemRow(g, 0, 5, -1, BackgroundScene.ColumnTints[5]);
					BackgroundScene.DrawChatRow(g, 8, 8, -1, BackgroundScene.ColumnTints[0]);
					BackgroundScene.DrawChatRow(g, 1, 7, -1, BackgroundScene.ColumnTints[1]);
				}
				if (BackgroundScene.ScriptStep == 39)
				{
					// Step 39 clears the whole screen first and then uses literal tints instead of
					// ColumnTints.
					g.SetTintOpaque(197);
					g.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
					BackgroundScene.DrawBackgroundLayer(g, 7, 3, -1, 96);
					BackgroundScene.DrawChatRow(g, 2, 7, -1, -102);
					BackgroundScene.DrawLane(g, 0, 5, -1, -14);
					BackgroundScene.DrawBlank(g);
				}
				if (BackgroundScene.ScriptStep == -119)
				{
					BackgroundScene.DrawBackgroundLayer(g, 2, 0, BackgroundScene.ColumnOffsets[5], BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawChatRow(g, 2, 7, -1, BackgroundScene.ColumnTints[2]);
					BackgroundScene.DrawBackgroundLayer(g, 5, 8, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawBackgroundLayer(g, 0, 2, -1, BackgroundScene.ColumnTints[1]);
				}
				if (BackgroundScene.ScriptStep == -75)
				{
					BackgroundScene.DrawChatRow(g, 7, 3, BackgroundScene.ColumnOffsets[6], BackgroundScene.ColumnTints[7]);
					BackgroundScene.DrawChatRow(g, 4, 7, -1, BackgroundScene.ColumnTints[7]);
					BackgroundScene.DrawLayer(g, 5, 4, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawBackgroundLayer(g, 1, 1, -1, BackgroundScene.ColumnTints[0]);
				}
				if (BackgroundScene.ScriptStep == 75)
				{
					BackgroundScene.DrawLane(g, 7, 0, BackgroundScene.ColumnOffsets[4], BackgroundScene.ColumnTints[4]);
					BackgroundScene.DrawBackgroundLayer(g, 8, 4, -1, BackgroundScene.ColumnTints[0]);
					BackgroundScene.DrawLayer(g, 0, 5, -1, BackgroundScene.ColumnTints[1]);
				}
				if (BackgroundScene.ScriptStep == -10)
				{
					BackgroundScene.DrawGemRow(g, 5, 8, BackgroundScene.ColumnOffsets[4], BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawBulletRow(g, 2, 3, -1, BackgroundScene.ColumnTints[1]);
					BackgroundScene.DrawChatRow(g, 1, 6, -1, BackgroundScene.ColumnTints[1]);
				}
				// Markers are drawn in camera space after the bands. The restore uses
				// GetScaledOffsetYPlusOrigin, not the ComputeScaledOffsetY call used by the other
				// paths.
				g.AccumulateOffsetScaled(-ActorController.PositionX, -ActorController.PositionY);
				BackgroundScene.DrawMarkers2(g);
				g.AccumulateOffsetScaled(-g.GetScaledHalfOffsetX(), -g.GetScaledOffsetYPlusOrigin());
				return;
			}
			g.SetTintOpaque(-184);
			g.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
			if (BackgroundScene.BackdropImage != null)
			{
				// Tiles the backdrop across the screen at 1/32 of the camera x. In C# the
				// remainder keeps the dividend's sign: PositionX 4000 and width 100 give -(125) %
				// 100 = -25, so tiles start at -25, 75, 175 and continue until x reaches
				// ScreenWidth.
				for (int num = -(ActorController.PositionX >> 5) % UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage); num < GameMain.ScreenWidth; num += UiDrawer.GetSafeWidth(BackgroundScene.BackdropImage))
				{
					// The backdrop's y follows half the camera Y, plus a seventh of the screen
					// height.
					g.DrawSpriteInBox(BackgroundScene.BackdropImage, num, (ActorController.PositionY >> 1) + GameMain.ScreenHeight / 7, 0, false);
				}
			}
			g.SetTintOpaque(-26);
			// The lower fill starts below the backdrop: a sixteenth of camera Y, plus half the
			// screen height, plus the backdrop's mask height or zero when there is no backdrop.
			g.DrawFilledRect(1, (ActorController.PositionY >> 4) + GameMain.ScreenHeight / 2 + UiDrawer.GetSafeMaskHeightOrZero(BackgroundScene.BackdropImage), BackgroundScene.BaseY, GameMain.ScreenHeight, false);
		}
		catch (Exception)
		{
			// Any exception during drawing replaces the frame with one full-screen fill, so a
			// frame is still painted.
			g.SetTintOpaque(-196);
			g.DrawFilledRect(0, 1, GameMain.ScreenWidth, GameMain.ScreenHeight, true);
		}
	}
	public static void DrawFogParticles(UiDrawer g)
	{
		// Returns with nothing drawn under either of the two option values, when paused, with no
		// particles, or before a loader has set ButtonImage.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount == 0 || BackgroundScene.ButtonImage == null)
		{
			return;
		}
		for (int i = 0; i < BackgroundScene.ParticleCount; i++)
		{
			// Every particle is drawn with the same image.
			g.DrawSpriteWithFlags(BackgroundScene.ButtonImage, BackgroundScene.ParticleX[i], BackgroundScene.ParticleY[i], 3, true);
		}
	}
	public static void DrawGroundFog(UiDrawer g)
	{
		// Needs IsActive and a loaded BadgeImage as well as the same option and pause checks as
		// the particle fog.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || !BackgroundScene.IsActive || BackgroundScene.BadgeImage == null)
		{
			return;
		}
		// Ground fog repeats every 171 pixels from Cooldown to the map's right edge. Copies more
		// than 186 pixels left of the camera are skipped. With Cooldown 10 and PositionX 500,
		// copies at 10 and 181 are skipped and drawing starts at 352. No check limits copies on
		// the right.
		for (int i = BackgroundScene.Cooldown; i < BattleMap.mapWidth; i += 171)
		{
			if (i >= ActorController.PositionX - 186)
			{
				g.DrawSpriteInBox(BackgroundScene.BadgeImage, i, BackgroundScene.GlowHeight, 0, true);
			}
		}
	}
	/// <summary>
	/// Loads or releases the fog images to match the current flags. LoadFogTextures sets the same
	/// fields from a different image source, so whichever loader runs last decides which images are
	/// used.
	/// </summary>
	public static void LoadFogImages()
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
		{
			// Both images are released under these options, so the draw methods' null checks stop
			// all fog output.
			BackgroundScene.ButtonImage = null;
			BackgroundScene.BadgeImage = null;
			return;
		}
		if (BackgroundScene.IsPaused)
		{
			BackgroundScene.ButtonImage = null;
			BackgroundScene.BadgeImage = null;
			return;
		}
		if (BackgroundScene.ParticleCount > 0)
		{
			if (BackgroundScene.ButtonImage == null)
			{
				BackgroundScene.ButtonImage = GameMain.LoadPromptImage("http://wap.example?info=checkupdate&game=3&version=");
				// ResetThreshold takes the particle image's logical width. UpdateFogPositions
				// wraps a particle once it is more than this far past the left edge.
				BackgroundScene.ResetThreshold = BackgroundScene.ButtonImage.GetLogicalWidth();
			}
		}
		else
		{
			// With no particles the image is released, but ResetThreshold keeps its last value.
			BackgroundScene.ButtonImage = null;
		}
		if (!BackgroundScene.IsActive)
		{
			BackgroundScene.BadgeImage = null;
			return;
		}
		// The badge image is loaded once and kept while IsActive stays true.
		if (BackgroundScene.BadgeImage == null)
		{
			BackgroundScene.BadgeImage = GameMain.LoadImageAsset("-");
		}
	}
	public static int EighthWidth;
	public static int ButtonSpacing;
	public static int AnimationIndex;
	public static int AnimationSpeed;
	private static int cachedShift;
	/// <summary>
	/// Turns ground fog on; when false the loaders release BadgeImage.
	/// </summary>
	public static bool IsActive;
	/// <summary>
	/// Number of live fog particles. ParticleX and ParticleY must hold at least this many entries.
	/// </summary>
	public static int ParticleCount;
	public static Texture2 ButtonImage;
	public static Texture2 BadgeImage;
	public static int ResetThreshold;
	/// <summary>
	/// X of the first ground-fog copy; GlowHeight is the y every copy is drawn at.
	/// </summary>
	public static int Cooldown;
	public static int GlowHeight;
	public static bool BlinkEnabled;
	public static bool IsBlinking;
	public static int FlashTimer;
	
	/// <summary>
	/// Same band fill as DrawParallaxLayer, but the camera Y passes through GameHelper.AbsoluteValueB
	/// before shifting, and the lift applies even when shift is zero.
	/// </summary>
	public static void DrawShadowLayer(UiDrawer g, int color, int x, int y, int width, int height, int shift)
	{
		g.SetTintOpaque(color);
		int num = ActorController.PositionY;
		// With shift 0, 0&50 is 0, so the band is raised by the full transformed camera Y while
		// its height is unchanged.
		g.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(num) >> (shift & 50)), width, height + ((shift != 0) ? (GameHelper.AbsoluteValueB(num) >> (shift & 25)) : 0), true);
	}
	public static void DrawSideLayer(UiDrawer g, int color, int x, int y, int width, int height, int shift)
	{
		g.SetTintOpaque(color);
		int num = ActorController.PositionY;
		// Same shape as DrawShadowLayer, using masks 13 and 15. With shift 6 both masks keep 6, so
		// the lift and the extra height both equal the transformed camera Y shifted right by 6.
		g.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(num) >> (shift & 13)), width, height + ((shift != 0) ? (GameHelper.AbsoluteValueB(num) >> (shift & 15)) : 0), true);
	}
	public static void DrawCenterLayer(UiDrawer g, int color, int x, int y, int width, int height, int shift)
	{
		g.SetTintOpaque(color);
		int num = ActorController.PositionY;
		// Unlike DrawParallaxLayer, a zero shift leaves both the position and the height
		// untouched, and the last flag passed is true.
		g.DrawFilledRect(x, y - ((shift != 0) ? (num >> (shift & 23)) : 0), width, height + ((shift != 0) ? (num >> (shift & 24)) : 0), true);
	}
	/// <summary>
	/// Same flow as LoadFogImages, but both images come from LoadImageAsset paths under /gui2.
	/// </summary>
	public static void LoadFogTextures()
	{
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
		{
			BackgroundScene.ButtonImage = null;
			BackgroundScene.BadgeImage = null;
			return;
		}
		if (BackgroundScene.IsPaused)
		{
			BackgroundScene.ButtonImage = null;
			BackgroundScene.BadgeImage = null;
			return;
		}
		if (BackgroundScene.ParticleCount > 0)
		{
			if (BackgroundScene.ButtonImage == null)
			{
				BackgroundScene.ButtonImage = GameMain.LoadImageAsset("/gui2/fog1.png");
				BackgroundScene.ResetThreshold = BackgroundScene.ButtonImage.GetLogicalWidth();
			}
		}
		else
		{
			BackgroundScene.ButtonImage = null;
		}
		if (!BackgroundScene.IsActive)
		{
			BackgroundScene.BadgeImage = null;
			return;
		}
		if (BackgroundScene.BadgeImage == null)
		{
			BackgroundScene.BadgeImage = GameMain.LoadImageAsset("/gui2/fog0.png");
		}
	}
	/// <summary>
	/// Writes some Positions slots for the given step. A step with no case changes nothing. Lines
	/// in a case read slots written just above, so their order matters, and a slot written twice
	/// keeps only the last value.
	/// </summary>
	public static void UpdateOffsets(int step)
	{
		int num = BackgroundScene.BaseOffset;
		switch (step)
		{
		case 0:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + 62;
			// This line reads Positions[1]'s own previous value, so each call with step 0 moves it
			// again by 87 minus BaseOffsets[1]; the result depends on how many times the step has
			// run.
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] + 87;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[7] + 36;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[2] + 85;
			return;
		case 1:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + 161;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[3] = BackgroundScene.Positions[1] - -17;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[8] - -76;
			return;
		case 2:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[1] + -16;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - 50;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[5] - -66;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[6] - BackgroundScene.BaseOffsets[5] - -40;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[0];
			return;
		case 6:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -27;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] - -30;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] + -118;
			BackgroundScene.Positions[2] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[6] + -110;
			BackgroundScene.Positions[6] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[8] + -110;
			return;
		case 7:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + -23;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] + -103;
			BackgroundScene.Positions[5] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[8] + -100;
			BackgroundScene.Positions[4] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[4] - 89;
			return;
		case 8:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -77;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[7] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[6];
			BackgroundScene.Positions[6] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[3] + 123;
			BackgroundScene.Positions[3] = BackgroundScene.Positions[2] - BackgroundScene.BaseOffsets[4];
			return;
		case 11:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + 2;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[1];
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[1] + 74;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[7] - BackgroundScene.BaseOffsets[1] + 29;
			return;
		case 12:
			// Worked case: BaseOffset 200 gives Positions[1] = 322 and Positions[8] = 322 - 91 =
			// 231. Positions[0] grows by 30 on every call, whatever BaseOffset is.
			BackgroundScene.Positions[1] = num + 122;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[0] - -30;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[1] - 91;
			return;
		case 14:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[0] + -91;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[0] - BackgroundScene.BaseOffsets[0] - 7;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[6] + -111;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[3] + -69;
			return;
		case 15:
			BackgroundScene.Positions[1] = num - BackgroundScene.BaseOffsets[1] + -14;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0] - 80;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[3] + -15;
			BackgroundScene.Positions[1] = BackgroundScene.Positions[4] - BackgroundScene.BaseOffsets[1] - 78;
			return;
		case 16:
			BackgroundScene.Positions[0] = num - BackgroundScene.BaseOffsets[0] + -54;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[0];
			BackgroundScene.Positions[2] = BackgroundScene.Positions[1] - BackgroundScene.BaseOffsets[4] - 15;
			return;
		case 17:
			BackgroundScene.Positions[0] = num - 119;
			BackgroundScene.Positions[0] = BackgroundScene.Positions[1] - -11;
			BackgroundScene.Positions[8] = BackgroundScene.Positions[0] - -52;
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// Moves the fog particles left each call and wraps those that leave the screen back to the
	/// right edge.
	/// </summary>
	public static void UpdateFogPositions()
	{
		// Unlike DrawFogParticles, this also returns when there is exactly one particle, so a
		// single particle never moves.
		if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne || SessionUtility.DefaultOptionFour == SessionUtility.OptionSix || BackgroundScene.IsPaused || BackgroundScene.ParticleCount <= 1)
		{
			return;
		}
		// The wrap target is the right edge of the view. On the server screen it is the battle
		// map's width instead, and on the screen held in GameMain.AnimationTimer it is the tile
		// map's pixel width.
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
			// The step equals the index, so particle 0 never moves and particle 5 moves 5 pixels
			// per call, giving each particle its own speed.
			int num2 = i + 3 - 3;
			BackgroundScene.ParticleX[i] -= num2;
			// With ResetThreshold 64, a particle at x = -65 jumps to the wrap target minus 31. Its
			// y is unchanged.
			if (BackgroundScene.ParticleX[i] < -BackgroundScene.ResetThreshold)
			{
				BackgroundScene.ParticleX[i] = num + -31;
			}
		}
	}
	/// <summary>
	/// True only when the drawer's scale factor is above 1.
	/// </summary>
	public static bool IsHighDensity()
	{
		return UiDrawer.ScaleFactor > 1;
	}
}
