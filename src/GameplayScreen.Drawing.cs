/*
 * Renders one frame of the gameplay screen by making a fixed sequence of draw calls on the shared
 * drawer. The world, actors and effects are drawn first, then overlays, then screen-space HUD, the
 * score list, notices and cursors, so each later call paints over earlier ones. Several boolean
 * flags act as timed animations: each call advances them one step until they clear themselves, and
 * some spawn BattleEffect objects as they run. The drawer offset is cancelled at several points so
 * that HUD parts use screen coordinates. Drawing stops early when there is no host player, and any
 * exception ends the frame's drawing silently.
 */
using System;

public partial class GameplayScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// The flag animations and counters below are advanced inside this method, so each call moves
	/// them exactly one step, and two calls in one frame would run them twice as fast.
	/// </summary>
	public override void DrawScreen(UiDrawer drawer)
	{
		try
		{
			BackgroundScene.DrawFrame(drawer);
			// Many later steps call GetHostPlayer() without a null check, so this early return is
			// what keeps them from running with no host player.
			if (GameBoard.GetHostPlayer() == null)
			{
				return;
			}
			if (PrimaryLink != null)
			{
				PrimaryLink.Dispatch(drawer);
			}
			if (!GameMain.MainPanel.IsExpanded)
			{
				GameMain.PaintFirstSprite(drawer);
			}
			EntityManager.ProcessKindZeroItems(drawer);
			ActorController.ReflectPositionOntoHost(drawer);
			if (IsTextInputActive)
			{
				// The shake uses GameMain.FrameCounter modulo 3: it is +3 when the remainder is 0
				// and -3 otherwise, so counts 6, 7 and 8 give +3, -3 and -3.
				int shakeOffset = ((GameMain.FrameCounter % 3 != 0) ? (-3) : 3);
				drawer.AccumulateOffsetScaled(shakeOffset, 0);
			}
			CurrentInput.DrawUnits(drawer);
			if (IsShopOpen)
			{
				// While the shop is open, a filled screen-sized rectangle at the camera position
				// covers the world layers drawn so far.
				drawer.SetTintOpaque(16777215);
				drawer.DrawFilledRect(ActorController.PositionX, ActorController.PositionY, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, false);
			}
			if (Dispatcher != null && Dispatcher.LengthOrZero() > 0)
			{
				for (int i = 0; i < Dispatcher.LengthOrZero(); i++)
				{
					Mob mob = (Mob)Dispatcher.ReadAt(i);
					mob.PaintTilesBase(drawer);
				}
			}
			BattleFieldRef.DrawPlayers(drawer);
			for (int j = 0; j < GameMain.SpriteList.LengthOrZero(); j++)
			{
				// MainMenuScene entries are skipped; every other entry is cast to WorkItem and
				// executed with the drawer.
				if (!(GameMain.SpriteList.ReadAt(j) is MainMenuScene))
				{
					((WorkItem)GameMain.SpriteList.ReadAt(j)).Execute(drawer);
				}
			}
			if (BattleFieldRef.IsLocalTurn() && GameBoard.GetHostPlayer().ShowMarker)
			{
				// The marker texture alternates between TileTextures[0] and [1] as ComboTimer
				// changes parity; a negative ComboTimer would give index -1.
				drawer.DrawSpriteWithFlags(TileTextures[ComboTimer % 2], GameBoard.GetHostPlayer().MarkerX, GameBoard.GetHostPlayer().MarkerY, 3, false);
			}
			for (int k = 0; k < BombList.LengthOrZero(); k++)
			{
				WanderingActor bomb = (WanderingActor)BombList.ReadAt(k);
				if (bomb != null)
				{
					bomb.DrawScoreLabel(drawer);
				}
			}
			EntityManager.ApplyKindThreeItems(drawer);
			for (int l = 0; l < GameBoard.players.Length; l++)
			{
				if (GameBoard.players[l] != null && GameBoard.players[l].IsFrozen)
				{
					// Frozen players get the scratch image 12 pixels above their position.
					drawer.DrawSpriteWithFlags(BattleEffect.ScratchImage, GameBoard.players[l].PosX, GameBoard.players[l].PosY - 12, 3, false);
				}
			}
			SceneTimer.PropagateTicks(drawer);
			Connection.Draw(drawer);
			if (IsTextInputActive)
			{
				// RoomHeight grows by one per call and RoomX grows by RoomHeight while it is not
				// negative, so from 0 and 0, RoomX runs 1, 3, 6, 10 and the drawn shape widens
				// faster each frame.
				RoomHeight++;
				if (RoomX >= 0)
				{
					RoomX += RoomHeight;
				}
				if (RoomX < 0)
				{
					// After the shape stops being drawn, RoomX is set to -1 and then counts down
					// one per call, so the animation ends 19 calls later at -20, resetting both
					// fields and the flag that also drives the shake above.
					RoomX--;
					if (RoomX == -20)
					{
						IsTextInputActive = false;
						RoomX = 0;
						RoomHeight = 0;
						GameHelper.ReservedHookA();
					}
				}
				else if ((RoomY - RoomX > 0 || RoomX < BattleMap.mapWidth) && RoomX > 0)
				{
					drawer.SetTintOpaque(16777215);
					if (!BackgroundScene.IsPaused && SessionUtility.DefaultOptionFour != SessionUtility.OptionThree && SessionUtility.DefaultOptionFour != SessionUtility.OptionFive)
					{
						// The bounds are a square of side 2·RoomX whose corner is RoomX left of
						// RoomY and above RoomWidth, so the shape stays centred on (RoomY,
						// RoomWidth) as it grows.
						drawer.DrawSpriteFlipped(RoomY - RoomX, RoomWidth - RoomX, 2 * RoomX, 2 * RoomX, 0, 360);
					}
					else
					{
						// When the background is paused or the option matches either excluded
						// value, the whole screen is filled instead of drawing the growing shape.
						drawer.DrawFilledRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);
					}
				}
				else
				{
					RoomX = -1;
				}
			}
			if (DungeonData != null)
			{
				DungeonData.Dispatch(drawer);
				// After DungeonData draws, the full-screen clip is restored and the camera
				// position reapplied before the following layers.
				drawer.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
				ActorController.ReflectPositionOntoHost(drawer);
			}
			if (BattleMap.isOnlineMode)
			{
				// In online mode units are drawn a second time, on top of every layer drawn since
				// the first pass.
				CurrentInput.DrawUnits(drawer);
			}
			for (int m = 0; m < MenuRef.LengthOrZero(); m++)
			{
				((BattleEffect)MenuRef.ReadAt(m)).DrawBurst(drawer);
			}
			BackgroundScene.DrawMessageRow(drawer);
			if (IsPaused)
			{
				drawer.SetTintOpaque(16777215);
				// The shape's corner sits CameraY before the screen-centre point and its size is
				// CameraX, which is always twice CameraY, so it is a growing shape centred there;
				// both coordinates add half of ScreenWidth.
				drawer.DrawSpriteFlipped(ActorController.PositionX + GameMain.ScreenWidth / 2 - CameraY, ActorController.PositionY + GameMain.ScreenWidth / 2 - CameraY, CameraX, CameraX, 0, 360);
				CameraY += 30;
				CameraX += 60;
				// CameraY grows by 30 per call, so with ScreenWidth 240 it must pass 340, which
				// happens on the twelfth call at 360; then seven effects spawn at the arrow points
				// and the pause animation ends.
				if (CameraY > GameMain.ScreenWidth + 100)
				{
					CameraY = 0;
					CameraX = 0;
					int[][] points = ComputeArrowPoints(LoadProgress, MaxLoadProgress, 7);
					for (int n = 0; n < 7; n++)
					{
						// points[0] holds the x values and points[1] the y values, one pair for
						// each of the seven effects.
						_ = new BattleEffect(points[0][n], points[1][n], (sbyte)7);
					}
					IsPaused = false;
				}
			}
			if (IsMuted)
			{
				// The five flag animations below all increment the same FrameCounter and finish
				// only when it equals their limit exactly; with two flags active it rises by two
				// per call.
				FrameCounter++;
				// With a limit of 10 this spawns effects on counts 2, 4, 6, 8 and 10, five in all,
				// each within 20 pixels of (ItemCount, SelectedSlot).
				if (FrameCounter % 2 == 0)
				{
					_ = new BattleEffect(ItemCount + GameHelper.NextRandomOffset(-20, 20), SelectedSlot + GameHelper.NextRandomOffset(-20, 20), (sbyte)8);
				}
				if (FrameCounter == 10)
				{
					FrameCounter = 0;
					IsMuted = false;
				}
			}
			if (IsFullscreen2)
			{
				FrameCounter++;
				if (FrameCounter % 2 == 0)
				{
					_ = new BattleEffect(ItemCount + GameHelper.NextRandomOffset(-50, 50), SelectedSlot + GameHelper.NextRandomOffset(-50, 50), (sbyte)8);
				}
				// This animation runs 30 calls, spawns 15 effects within 50 pixels, and calls
				// ReservedHookA when it ends.
				if (FrameCounter == 30)
				{
					FrameCounter = 0;
					IsFullscreen2 = false;
					GameHelper.ReservedHookA();
				}
			}
			if (IsDebugOverlay)
			{
				FrameCounter++;
				if (FrameCounter % 2 == 0)
				{
					_ = new BattleEffect(GoldAmount + GameHelper.NextRandomOffset(-50, 50), ExperienceAmount + GameHelper.NextRandomOffset(-50, 50), (sbyte)14);
				}
				// This one also runs 30 calls and spawns 15 effects, placed around (GoldAmount,
				// ExperienceAmount).
				if (FrameCounter == 30)
				{
					FrameCounter = 0;
					IsDebugOverlay = false;
				}
			}
			if (IsLoggedIn)
			{
				FrameCounter++;
				if (FrameCounter % 2 == 0)
				{
					_ = new BattleEffect(LevelValue + GameHelper.NextRandomOffset(-50, 50), HealthValue + GameHelper.NextRandomOffset(-50, 50), (sbyte)0);
				}
				// The two 60-call animations each spawn 30 effects, one around (LevelValue,
				// HealthValue) and the next around (ManaValue, StaminaValue).
				if (FrameCounter == 60)
				{
					FrameCounter = 0;
					IsLoggedIn = false;
				}
			}
			if (IsConnected)
			{
				FrameCounter++;
				if (FrameCounter % 2 == 0)
				{
					_ = new BattleEffect(ManaValue + GameHelper.NextRandomOffset(-50, 50), StaminaValue + GameHelper.NextRandomOffset(-50, 50), (sbyte)15);
				}
				if (FrameCounter == 60)
				{
					FrameCounter = 0;
					IsConnected = false;
				}
			}
			// The border flashes on three of every five frames (remainders 2, 3 and 4) while the
			// host player is in state 8.
			if (ActorController.EffectMode == 2 && GameMain.FrameCounter % 5 > 1 && GameBoard.GetHostPlayer().State == 8 && !BackgroundScene.IsPaused)
			{
				drawer.DrawSpriteWithFlags(ButtonHoverTexture, ActorController.PositionX, ActorController.PositionY, 0, false);
				// Edges are tiled in 256-pixel pieces with 50-pixel strips, and the extra tiles at
				// 256 and 512 cover screens up to 768 pixels tall or wide.
				drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 3, ActorController.PositionX + GameMain.ScreenWidth - 50, ActorController.PositionY, 0, false);
				if (GameMain.ScreenHeight > 256)
				{
					drawer.DrawSpriteWithFlags(ButtonHoverTexture, ActorController.PositionX, ActorController.PositionY + 256, 0, false);
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 3, ActorController.PositionX + GameMain.ScreenWidth - 50, ActorController.PositionY + 256, 0, false);
				}
				if (GameMain.ScreenHeight > 512)
				{
					drawer.DrawSpriteWithFlags(ButtonHoverTexture, ActorController.PositionX, ActorController.PositionY + 512, 0, false);
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 3, ActorController.PositionX + GameMain.ScreenWidth - 50, ActorController.PositionY + 512, 0, false);
				}
				drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 4, ActorController.PositionX, ActorController.PositionY + 50, 0, false);
				drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 6, ActorController.PositionX, ActorController.PositionY + GameMain.ScreenHeight, 0, false);
				if (GameMain.ScreenWidth > 256)
				{
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 4, ActorController.PositionX + 256, ActorController.PositionY + 50, 0, false);
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 6, ActorController.PositionX + 256, ActorController.PositionY + GameMain.ScreenHeight, 0, false);
				}
				if (GameMain.ScreenWidth > 512)
				{
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 4, ActorController.PositionX + 512, ActorController.PositionY + 50, 0, false);
					drawer.DrawSpriteScaledRotated(ButtonHoverTexture, 0, 0, 50, 256, 6, ActorController.PositionX + 512, ActorController.PositionY + GameMain.ScreenHeight, 0, false);
				}
			}
			DrawMapCells(drawer);
			if (!GameMain.MenuStack.IsActive && GameBoard.GetHostPlayer() != null && GameBoard.GetHostPlayer().CanAct() && BattleFieldRef.IsLocalTurn() && !GameMain.IsCompactLayout)
			{
				if (GameBoard.GetHostPlayer().IsFlipped)
				{
					// The aim hint blinks and is shown only on remainders 3 and 4 of every five
					// frames; its text depends on whether the host player is flipped.
					if (GameMain.FrameCounter % 5 > 2)
					{
						TextStyle.PaletteStyle4.DrawText(drawer, "Bấm phím bắn để canh góc", ActorController.PositionX + GameMain.HalfWidth, ActorController.PositionY + GameMain.ScreenHeight - 32, 2);
					}
				}
				else if (GameMain.FrameCounter % 5 > 2)
				{
					TextStyle.PaletteStyle1.DrawText(drawer, "Chế độ nhắm bắn được kích hoạt", ActorController.PositionX + GameMain.HalfWidth, ActorController.PositionY + GameMain.ScreenHeight - 32, 2);
				}
			}
			if (!IsCursorVisible)
			{
				ActiveCamera.SendBoardUpdateB(drawer);
			}
			DrawHud(drawer);
			BattleFieldRef.DrawHoverMarkers(drawer);
			if (!GameMain.MenuStack.IsActive && GameMain.ActiveDisplay == null && !IsPaused2)
			{
				DrawHint(drawer);
			}
			// The bars and power cursor are drawn only while InputBuffer is null or empty.
			if (InputBuffer == null || InputBuffer.Equals(string.Empty))
			{
				if (ActorController.CurrentState != 0 && !GameMain.MenuStack.IsActive)
				{
					if (BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						DrawRepeatedBar(drawer);
						float barX;
						float barWidth;
						if (GameMain.IsCompactLayout)
						{
							// The shift binds more loosely than the subtraction, so with
							// ScreenWidth 320 the compact bar starts at PositionX + 70 + 105 and
							// is 75 wide, while the normal bar starts at PositionX + 160 and is 85
							// wide.
							barX = ActorController.PositionX + 70 + (GameScreen2.ScreenWidth - 110 >> 1);
							barWidth = GameScreen2.ScreenWidth - 170 >> 1;
						}
						else
						{
							barX = ActorController.PositionX + (GameScreen2.ScreenWidth >> 1);
							barWidth = GameScreen2.ScreenWidth - 150 >> 1;
						}
						// A narrow screen would give a small or negative width; for example,
						// compact width 220 gives 25, so the width is clamped to 30.
						if (barWidth < 30f)
						{
							barWidth = 30f;
						}
						DrawStatusBars(drawer, barX, ActorController.PositionY + GameScreen2.ScreenHeight - 25 + 5, GameBoard.GetHostPlayer().FireHoldTime, (int)GameBoard.GetHostPlayer().PreviousX, GameBoard.GetHostPlayer().StepCount, (int)barWidth);
						if (GameBoard.GetHostPlayer().FireHeld)
						{
							// The release bar is drawn over the hold bar, at the same place, only
							// while fire is held.
							DrawProgressBar(drawer, barX, ActorController.PositionY + GameScreen2.ScreenHeight - 25 + 5, GameBoard.GetHostPlayer().ReleaseHoldTime, (int)GameBoard.GetHostPlayer().PreviousY, GameBoard.GetHostPlayer().StepCount, (int)barWidth);
						}
						DrawAngleIndicator(drawer, (int)barX, ActorController.PositionY + GameScreen2.ScreenHeight - 25 + 8, GameBoard.GetHostPlayer().Angle);
					}
					// The negation of the drawer's reported offsets is applied so the following
					// HUD calls use screen coordinates rather than camera-relative ones.
					drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
					if (!IsMoving)
					{
						if (GameMain.IsCompactLayout)
						{
							DrawHud(drawer, (GameScreen2.ScreenWidth >> 1) + 70, GameScreen2.ScreenHeight - 25);
						}
						else
						{
							drawer.DrawSpriteWithFlags(IconFrameTexture, GameScreen2.ScreenWidth - 35, GameScreen2.ScreenHeight - 20, 0, false);
							if (BattleFieldRef.IsLocalTurn())
							{
								drawer.DrawSpriteScaledRotated(MarkerImage, 0, 0, 35, 20, 1, 0, GameScreen2.ScreenHeight - 20, 0, false);
								if (!IsCursorVisible)
								{
									drawer.DrawSpriteWithFlags(FooterImage, GameScreen2.ScreenWidth - 25, GameScreen2.ScreenHeight - 50, 0, false);
									if (GameBoard.GetHostPlayer().PowerPercent == 100)
									{
										// At full power the cursor blinks, visible on 7 of every
										// 10 frames.
										if (GameMain.FrameCounter % 10 > 2)
										{
											drawer.DrawSpriteWithFlags(CursorImage, GameScreen2.ScreenWidth - 25, GameScreen2.ScreenHeight - 50, 0, false);
										}
									}
									else
									{
										// Below full power the cursor is cut to a height of
										// PowerPercent·13/100 pixels with integer division, so 50
										// gives 6 and 99 gives 12.
										int barHeight = GameBoard.GetHostPlayer().PowerPercent * 13 / 100;
										drawer.DrawSpriteScaledRotated(CursorImage, 0, 0, 21, barHeight, 0, GameScreen2.ScreenWidth - 60, GameScreen2.ScreenHeight - 50, 0, false);
									}
								}
							}
						}
					}
				}
			}
			drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
			DrawScene(drawer);
			DrawStatus(drawer);
			// Score rows start 35 pixels from the top and are spaced 12 pixels apart.
			int rowTop = 35;
			drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
			if (ActorController.CurrentState != 0)
			{
				if (InputBuffer == null || InputBuffer.Equals(string.Empty))
				{
					if (CollisionMap != null && SpawnMap != null)
					{
						// A row whose entry matches no player is skipped but still keeps its
						// 12-pixel slot. SpawnMap[row] is read for every shown row, so it must be
						// at least as long as CollisionMap.
						for (int row = 0; row < CollisionMap.Length; row++)
						{
							Character player = GameBoard.FindPlayerOrNull(CollisionMap[row]);
							if (player != null)
							{
								TextStyle nameStyle;
								TextStyle outlineStyle;
								// Team 2 and team 0 each have their own name style; any other team
								// uses the third style.
								if (player.Team == 2)
								{
									nameStyle = TextStyle.PaletteStyle15;
									outlineStyle = TextStyle.PaletteStyle14;
								}
								else
								{
									nameStyle = ((player.Team != 0) ? TextStyle.PaletteStyle13 : TextStyle.PaletteStyle11);
									outlineStyle = ((player.Team != 0) ? TextStyle.PaletteStyle14 : TextStyle.PaletteStyle14);
								}
								TextStyle.PaletteStyle3.MeasureLineWidth(SpawnMap[row].ToString() + string.Empty);
								if (row == 0)
								{
									// Only the first row gets a coin icon, placed left of the
									// measured name and shifted right by QuestProgress.
									int nameWidth = TextStyle.PaletteStyle3.MeasureLineWidth(GameBoard.FindPlayerOrNull(CollisionMap[row]).Name + ": ");
									drawer.DrawSpriteWithFlags(CoinTexture, GameMain.ScreenWidth - 34 - nameWidth + QuestProgress, row * 12 + rowTop - 2, 0, false);
								}
								// Names end 26 pixels from the right edge and values end 5 pixels
								// from it, both aligned with alignment flag 1.
								nameStyle.DrawTextWithStyle(drawer, GameBoard.FindPlayerOrNull(CollisionMap[row]).Name + ": ", GameMain.ScreenWidth - 26, row * 12 + rowTop, 1, outlineStyle);
								TextStyle.PaletteStyle18.DrawTextWithStyle(drawer, SpawnMap[row].ToString() + string.Empty, GameMain.ScreenWidth - 5, row * 12 + rowTop, 1, TextStyle.PaletteStyle14);
							}
						}
					}
				}
				if (IsCursorVisible)
				{
					PathSearch.DrawHintThree(drawer);
				}
			}
			drawer.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
			if (ActorController.CurrentState == 0)
			{
				ValidatePacket(drawer);
			}
			if (GameMain.ShowAgeNotice)
			{
				// This is true when MainPanel is null or not expanded.
				if (GameMain.MainPanel == null || (GameMain.MainPanel != null && !GameMain.MainPanel.IsExpanded))
				{
					drawer.DrawSpriteWithFlags(GameMain.AgeBadgeImage, 2, GameScreen2.ScreenHeight - 70, 0, false);
					TextStyle.PaletteStyle18.DrawText(drawer, "Dành cho người chơi trên 12 tuổi.", 23, GameScreen2.ScreenHeight - 70, 0);
					TextStyle.PaletteStyle18.DrawText(drawer, "Chơi quá 180 phút mỗi ngày ", 23, GameScreen2.ScreenHeight - 60, 0);
					TextStyle.PaletteStyle18.DrawText(drawer, "sẽ hại sức khỏe.", 23, GameScreen2.ScreenHeight - 50, 0);
				}
			}
			DrawSelectedUnits(drawer);
			DrawNameList(drawer);
			// A HighlightColumn of -1 shows the cursor at x 29, raised by RespawnDelay from the
			// bottom.
			if (HighlightColumn == -1)
			{
				drawer.DrawSpriteWithFlags(CursorTexture, 29, GameScreen2.ScreenHeight - RespawnDelay - 9, 3, false);
			}
			// In compact layout, BoardStyle picks where the guide cursor goes; -1 hides it.
			if (GameMain.IsCompactLayout && BoardStyle != -1 && ActorController.CurrentState != 0)
			{
				if (BoardStyle == 12)
				{
					if (BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						// Styles 12 and 13 place the cursor 30 pixels left or right of the centre,
						// each plus 16.
						drawer.DrawSpriteWithFlags(CursorTexture, GameMain.HalfWidth - 30 + 16, GameMain.ScreenHeight - 46 + 16, 3, false);
					}
				}
				else if (BoardStyle == 13)
				{
					if (BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						drawer.DrawSpriteWithFlags(CursorTexture, GameMain.HalfWidth + 30 + 16, GameMain.ScreenHeight - 46 + 16, 3, false);
					}
				}
				else if (BoardStyle == 14)
				{
					if (!Character.IsTouchLayout && BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						// Player anchors are turned into screen positions by subtracting the
						// camera position, and the cursor sits 11 pixels above the anchor.
						drawer.DrawSpriteWithFlags(CursorTexture, GameBoard.GetActivePlayer().PosX + GameBoard.GetActivePlayer().AnchorX2 - ActorController.PositionX, GameBoard.GetActivePlayer().PosY - GameBoard.GetActivePlayer().AnchorY - 11 - ActorController.PositionY, 3, false);
					}
				}
				else if (BoardStyle == 15)
				{
					if (!Character.IsTouchLayout && BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						drawer.DrawSpriteWithFlags(CursorTexture, GameBoard.GetActivePlayer().PosX + GameBoard.GetActivePlayer().oppositeOffsetX - ActorController.PositionX, GameBoard.GetActivePlayer().PosY - GameBoard.GetActivePlayer().oppositeOffsetY - 11 - ActorController.PositionY, 3, false);
					}
				}
				else if (BoardStyle == 16)
				{
					if (BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer() != null)
					{
						drawer.DrawSpriteWithFlags(CursorTexture, Character.HintX, Character.HintY, 3, false);
					}
				}
				else if (BoardStyle == 11)
				{
					drawer.DrawSpriteWithFlags(CursorTexture, 29, SpawnTimer + WeatherTimer + BoardWidth - 14, 3, false);
				}
				else if (BoardStyle == 8)
				{
					int x;
					int y;
					if (Character.IsTouchLayout)
					{
						// Styles 8 and 9 use bottom-right corner positions that sit closer to the
						// corner in touch layout.
						x = GameScreen2.ScreenWidth - 15;
						y = GameScreen2.ScreenHeight - 32;
					}
					else
					{
						x = GameScreen2.ScreenWidth - 20;
						y = GameScreen2.ScreenHeight - 53;
					}
					drawer.DrawSpriteWithFlags(CursorTexture, x, y, 3, false);
				}
				else if (BoardStyle == 9)
				{
					int x2;
					int y2;
					if (Character.IsTouchLayout)
					{
						x2 = GameScreen2.ScreenWidth - 40;
						y2 = GameScreen2.ScreenHeight - 30;
					}
					else
					{
						x2 = GameScreen2.ScreenWidth - 50;
						y2 = GameScreen2.ScreenHeight - 40;
					}
					drawer.DrawSpriteWithFlags(CursorTexture, x2, y2, 3, false);
				}
				else
				{
					// Any other style reads an x, y pair from TileLayers[BoardStyle].
					drawer.DrawSpriteWithFlags(CursorTexture, TileLayers[BoardStyle][0], TileLayers[BoardStyle][1], 3, false);
				}
			}
			// The offset is cancelled and the full clip restored one last time, so the inventory
			// buttons are drawn in screen coordinates without clipping.
			drawer.AccumulateOffsetScaled(-drawer.GetHalfOffsetX(), -drawer.ComputeScaledOffsetY());
			drawer.SetClipRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight);
			if (ActorController.CurrentState == 0 && GameMain.ActiveDisplay == null && !GameMain.MenuStack.IsActive)
			{
				// The three buttons are drawn only in state 0 with no active display and no open
				// menu.
				GameMain.InventoryView.EmitLinksQuaternary(drawer, LeftButton, MiddleButton, RightButton);
			}
		}
		catch (Exception)
		{
		}
	}
}
