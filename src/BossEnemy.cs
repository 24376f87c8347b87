/*
 * A Character whose behaviour is chosen by the Action code it is built with. The constructor sets
 * per-kind flags, seeds random slot positions for kind 22 and spawns an effect for some kinds.
 * Update runs base.Update and then one per-kind branch that advances counters, drop and rise
 * motion, float offsets and attack timers; kind 17 also pins other players from GameBoard.players
 * to offsets around itself. DrawBotEntity picks a per-kind draw routine and usually a health bar,
 * reading the frames and offsets Update left. Static sprites and pulseOffset are shared by all
 * instances, and LoadSprites2 must run before kinds 23 and 24 are drawn.
 */
using System;
using UnityEngine;

public class BossEnemy : Character
{
	/// <summary>
	/// True only for kind 12 while isRotating; it makes UpdateBlinkState hold AnimTimer at 4.
	/// </summary>
	private bool isHalted;

	private bool dropLanded;

	private bool riseLanded;

	private bool bobbingUp;

	/// <summary>
	/// Screen y of the falling box for kind 23; it starts at 0 and speeds up until it passes PosY.
	/// </summary>
	private int dropY;

	private int dropSpeed;

	private int balloonFrame;

	private int balloonTick;

	public static Texture2 PrimaryLabel;

	public static Texture2 SecondaryLabel;

	public static Texture2 TertiaryLabel;

	public static Texture2 FooterLabel;

	private int eyeFrame;

	/// <summary>
	/// Static, so every instance's name-tag and coin sprites and the kind 17 body share the offset
	/// that kind 17's Update copies from GameBoard.
	/// </summary>
	private static int pulseOffset;

	public static int PlayerX;

	private int floatOffsetX;

	private int floatOffsetY;

	private int floatTickX;

	private int floatTickY;

	private bool beamGrowing;

	private int bobPhase;

	private int bobTick;

	private int flagFrame;

	private int flagTick;

	private int attackTick;

	private int sparkFrame;

	private int sparkTick;

	private int walkTick;

	/// <summary>
	/// Static downward offset added to the player's hold point while a kind 17 returns with
	/// Direction2 43; reset to 0 when it is not returning.
	/// </summary>
	public static int ComboBonus;

	/// <summary>
	/// Six x/y pairs filled for kind 22 in the constructor; DrawSlotRow draws only the first three.
	/// </summary>
	private int[] slotX = new int[6];

	private int[] slotY = new int[6];

	public bool HasShot;

	private bool bobbingDown = true;

	/// <summary>
	/// Starts 30 past mapHeight, so a kind 24 rises in from beyond the map edge until it reaches
	/// PosY.
	/// </summary>
	private int riseY = BattleMap.mapHeight + 30;

	private int beamLength = 8;

	/// <summary>
	/// Initial step of the kind 14 jump; after the jump it is restored to this value.
	/// </summary>
	private int jumpSpeed = 18;

	public static Texture2 NameTagSprite, SlotSprite, CoinSprite, BossBodySprite, FlickerSprite, BlinkSprite, BossTopSprite, StarSprite, SparkSprite;

	private int markerFrame, NPGECBKLPNF, HIIHPACHLCO, BIJIMKOGNPC, DEFCHGINJJH;

	private bool jumpActive, GAENAIOOONA, isStationary;

	/// <summary>
	/// Character's constructor stores none of these, so they are set here before the checks below
	/// read Action, PosX and PosY.
	/// </summary>
	public BossEnemy(int id, sbyte kind, int x, int y, bool isLocal, int direction, sbyte action, int health)
	{
		// Character's constructor stores none of these, so they are set here before the checks
		// below read Action, PosX and PosY.
		Id = id;
		Kind = kind;
		PosX = x;
		PosY = y;
		IsLocal = isLocal;
		Direction = direction;
		Action = action;
		CurrentBattlefield = health;
		if (Action == 11)
		{
			new BattleEffect(PosX, PosY, 1);
		}
		if (Action == 13 || Action == 14)
		{
			isStationary = true;
		}
		if (Action == 16 || Action == 17 || Action == 19 || Action == 18 || Action == 21 || Action == 20 || Action == 22 || Action == 24 || Action == 25 || Action == 26)
		{
			IsHolding = true;
		}
		if (Action == 22)
		{
			// Each slot x is the previous slot x plus 25 plus a random offset between 0 and
			// mapWidth/3 - 20, so slots march rightward; each y is random within the 44 pixels
			// above PosY.
			for (int i = 0; i < 6; i++)
			{
				if (i == 0)
				{
					slotX[i] = 25 + GameHelper.NextRandomOffset(0, BattleMap.mapWidth / 3 - 20);
					slotY[i] = GameHelper.NextRandomOffset(PosY - 44, PosY);
					continue;
				}
				slotX[i] = slotX[i - 1] + (25 + GameHelper.NextRandomOffset(0, BattleMap.mapWidth / 3 - 20));
				slotY[i] = GameHelper.NextRandomOffset(PosY - 44, PosY);
			}
		}
		if (Action == 23)
		{
			// dropY is still 0 here, so this effect appears at y 0 above the box's start point.
			new BattleEffect(PosX, dropY, 1);
		}
		if (Action == 25 || Action == 26)
		{
			new BattleEffect(PosX, PosY, 1);
		}
	}

	/// <summary>
	/// A 10-tick cycle shared through walkTick: AnimTimer is 0 for ticks 0–4 and 1 for ticks 5–9.
	/// </summary>
	public void UpdateBlinkState()
	{
		if (isHalted)
		{
			AnimTimer = 4;
			return;
		}
		walkTick++;
		if (walkTick == 10)
		{
			walkTick = 0;
		}
		if (walkTick < 5)
		{
			AnimTimer = 0;
		}
		else
		{
			AnimTimer = 1;
		}
	}

	public void DrawFrontLayer(UiDrawer g)
	{
	}

	public void DrawNameTag(UiDrawer g)
	{
		// Once State is 5 the pulse is ignored, so the tag stops moving.
		int offsetY = ((State != 5) ? pulseOffset : 0);
		g.DrawSpriteWithFlags(NameTagSprite, PosX, PosY + offsetY, 33, false);
	}

	public void DrawFlagSprite(UiDrawer g, int variant)
	{
		g.DrawSpriteScaledRotated((variant != 0) ? SelectedIconSprite : UnselectedIconSprite, 0, flagFrame * 32, 35, 32, Direction, PosX, PosY, 33, false);
	}

	public static void LoadSprites2()
	{
		PrimaryLabel = GameMain.LoadImageAsset("/item/box.png");
		SecondaryLabel = GameMain.LoadImageAsset("/item/bongbong.png");
		TertiaryLabel = GameMain.LoadImageAsset("/item/box2.png");
		FooterLabel = GameMain.LoadImageAsset("/item/boxEmpty.png");
	}

	public void DrawSlotRow(UiDrawer g)
	{
		// Three rows 22 pixels apart at MarkY - 44, MarkY - 22 and MarkY, each spanning the full
		// map width.
		g.SetTintOpaque(8026746);
		for (int i = 0; i < 3; i++)
		{
			g.SkipLayoutPass(0, MarkY + i * 22 - 44, BattleMap.mapWidth, MarkY + i * 22 - 44, false);
		}
		for (int j = 0; j < 3; j++)
		{
			g.DrawSpriteWithFlags(SlotSprite, slotX[j], slotY[j], 3, false);
		}
		// Each power level draws two 41x22 frames of the marker sheet with its own pair of
		// transform codes; markerFrame, set by Update for kind 22, selects the 22-pixel row.
		if (PowerLevel == PowerLow)
		{
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 1, PosX + 1, PosY, 33, false);
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 0, PosX, PosY - 22, 33, false);
		}
		if (PowerLevel == PowerMid)
		{
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 3, PosX, PosY, 33, false);
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 2, PosX, PosY - 22, 33, false);
		}
		if (PowerLevel == PowerHigh)
		{
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 4, PosX, PosY, 40, false);
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 5, PosX + 22, PosY, 40, false);
		}
		if (PowerLevel == PowerMax)
		{
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 6, PosX, PosY, 40, false);
			g.DrawSpriteScaledRotated(GameplayScreen.MarkerImage, 0, markerFrame * 22, 41, 22, 7, PosX + 22, PosY, 40, false);
		}
		if (HasPendingShot)
		{
			g.SetTintOpaque(5395026);
			// A one-pixel-wide bar from MarkY - 41 whose height is PosY - MarkY.
			g.DrawFilledRect(MarkX, MarkY - 41, 1, PosY - MarkY, false);
		}
	}

	public override void Update()
	{
		base.Update();
		switch (Action)
		{
		case 23:
			// On map kind 7 while GameClient3 is busy, the fall is skipped by snapping straight to
			// the landed state.
			if (RoomScreen.MapKind == 7 && GameClient3.IsBusy3)
			{
				dropY = PosY;
				dropLanded = true;
				GameHelper.ReservedHookA();
			}
			if (!dropLanded)
			{
				// The speed rises by one each tick, so after n ticks dropY is n(n+1)/2; with PosY
				// 100 it passes at tick 14 (105) and is snapped back to 100.
				dropSpeed++;
				dropY += dropSpeed;
				GameplayScreen.CurrentPlayer.RequestHoldAt(PosX, dropY);
				if (dropY > PosY)
				{
					dropLanded = true;
					dropY = PosY;
					GameplayScreen.ActiveCamera.Ammo += 2;
					GameMain.TimerTicks = 0;
					GameMain.IsTimerActive = true;
				}
			}
			// HasShot makes the death effect fire once, not every tick State stays 5.
			if (State == 5 && !HasShot)
			{
				HasShot = true;
				new BattleEffect(PosX, PosY, 1);
			}
			break;
		case 24:
			if (RoomScreen.MapKind == 7 && GameClient3.IsBusy3)
			{
				riseY = PosY;
				riseLanded = true;
				GameHelper.ReservedHookA();
			}
			if (!riseLanded)
			{
				// The box climbs 9 pixels per tick until it passes PosY, then snaps to PosY and
				// grants the same ammo and timer reward as kind 23.
				riseY -= 9;
				GameplayScreen.CurrentPlayer.RequestHoldAt(PosX, riseY);
				if (riseY < PosY)
				{
					riseLanded = true;
					riseY = PosY;
					GameplayScreen.ActiveCamera.Ammo += 2;
					GameMain.TimerTicks = 0;
					GameMain.IsTimerActive = true;
				}
			}
			else
			{
				// After landing, riseY bobs one pixel per tick; the flags flip once it passes PosY
				// ± 3, so it swings between PosY - 4 and PosY + 4.
				if (bobbingDown)
				{
					riseY--;
				}
				if (bobbingUp)
				{
					riseY++;
				}
				if (riseY < PosY - 3)
				{
					bobbingUp = true;
					bobbingDown = false;
				}
				if (riseY > PosY + 3)
				{
					bobbingUp = false;
					bobbingDown = true;
				}
			}
			if (State == 5 && !HasShot)
			{
				HasShot = true;
				new BattleEffect(PosX, PosY, 1);
			}
			break;
		case 14:
			if (jumpActive)
			{
				// The step shrinks 18, 17 … 1, so one jump raises PosY by 171 pixels before the
				// step resets and IsAdvancing is set.
				PosY -= jumpSpeed;
				jumpSpeed--;
				if (jumpSpeed == 0)
				{
					jumpActive = false;
					jumpSpeed = 18;
					IsAdvancing = true;
				}
			}
			break;
		case 11:
		case 12:
			if (State == 5)
			{
				AnimTimer = 3;
				break;
			}
			if (IsLocal && !isStationary)
			{
				// A local, non-stationary enemy steps one Move toward SavedX per tick; the break
				// skips the halt check and UpdateBlinkState so UpdateTurnState alone sets the walk
				// frame.
				if (SavedX < PosX && !IsAdvancing)
				{
					Move(DirectionLeft);
					UpdateTurnState();
					break;
				}
				if (SavedX > PosX && !IsAdvancing)
				{
					Move(DirectionRight);
					UpdateTurnState();
					break;
				}
				// Once x matches, a pending y from LastY is applied only when State is 0 and the
				// enemy is not advancing.
				if (SavedX == PosX && LastY != PosY && State == 0 && !IsAdvancing)
				{
					PosY = LastY;
				}
			}
			if (isRotating)
			{
				if (Action == 12)
				{
					isHalted = true;
				}
			}
			else
			{
				isHalted = false;
			}
			UpdateBlinkState();
			break;
		case 13:
			if (State == 5)
			{
				NPGECBKLPNF = 2;
				HIIHPACHLCO = 1;
				AnimTimer = 0;
				break;
			}
			// BIJIMKOGNPC climbs by 2 toward 0 and DEFCHGINJJH counts down by 1, both clamped at
			// 0.
			if (BIJIMKOGNPC < 0)
			{
				BIJIMKOGNPC += 2;
			}
			if (BIJIMKOGNPC > 0)
			{
				BIJIMKOGNPC = 0;
			}
			if (DEFCHGINJJH > 0)
			{
				DEFCHGINJJH--;
			}
			if (DEFCHGINJJH < 0)
			{
				DEFCHGINJJH = 0;
			}
			if (State != 4)
			{
				bobTick++;
				if (bobTick == 10)
				{
					bobTick = 0;
				}
				if (bobTick == 5)
				{
					bobPhase = 1;
				}
				if (bobTick == 0)
				{
					bobPhase = 0;
				}
			}
			if (State == 4)
			{
				bobTick = 0;
				bobPhase = 0;
			}
			if (NPGECBKLPNF != 0)
			{
				if (PosX < lineCount)
				{
					Direction = DirectionRight;
				}
				else
				{
					Direction = DirectionLeft;
				}
			}
			break;
		case 17:
			if (State == 5)
			{
				// While State is 5 the body sinks one pixel per tick and every fifth frame spawns
				// an effect up to 50 pixels left or right and up to 40 pixels above PosY.
				PosY++;
				IsAdvancing = false;
				if (GameMain.FrameCounter % 5 == 0)
				{
					new BattleEffect(GameHelper.NextRandomOffset(PosX - 50, PosX + 50), GameHelper.NextRandomOffset(PosY - 40, PosY), 0);
				}
			}
			if (IsReturning)
			{
				MoveToTarget(10);
				pulseOffset = 0;
				// ComboBonus grows by 2 each tick here, so the player's hold point moves steadily
				// further below PosY.
				if (Direction2 == 43)
				{
					ComboBonus += 2;
					GameplayScreen.CurrentPlayer.RequestHoldAt(PosX, PosY + ComboBonus);
				}
			}
			else
			{
				ComboBonus = 0;
				pulseOffset = GameBoard.pulseOffset;
			}
			for (int i = 0; i < GameBoard.players.Length; i++)
			{
				if (GameBoard.players[i] == null)
				{
					continue;
				}
				// Attached players with Action 18, 19 or 20 are pinned at fixed offsets unless
				// their State is 5; Action 21 is pinned whatever its State.
				if (GameBoard.players[i].State != 5)
				{
					if (GameBoard.players[i].Action == 18)
					{
						GameBoard.players[i].PosX = PosX + 51;
						GameBoard.players[i].PosY = PosY + 10;
					}
					if (GameBoard.players[i].Action == 19)
					{
						GameBoard.players[i].PosX = PosX - 10;
						GameBoard.players[i].PosY = PosY + 30;
					}
					if (GameBoard.players[i].Action == 20)
					{
						GameBoard.players[i].PosX = PosX - 60;
						GameBoard.players[i].PosY = PosY - 13;
					}
				}
				if (GameBoard.players[i].Action == 21)
				{
					GameBoard.players[i].PosX = PosX + 53;
					GameBoard.players[i].PosY = PosY - 24;
				}
			}
			break;
		case 16:
			if (IsReturning)
			{
				MoveToTarget(10);
			}
			else if (State != 4 && State != 5)
			{
				// Offsets change every other frame. X steps +1 for 10 counts and -1 for 10,
				// sweeping 10 pixels and back; Y steps -1 and +1 over 5 counts each, so both
				// return to their start every cycle.
				if (GameMain.FrameCounter % 2 == 0)
				{
					floatTickX++;
					if (floatTickX == 20)
					{
						floatTickX = 0;
					}
					if (floatTickX < 10)
					{
						floatOffsetX++;
					}
					else
					{
						floatOffsetX--;
					}
					floatTickY++;
					if (floatTickY == 10)
					{
						floatTickY = 0;
					}
					if (floatTickY < 5)
					{
						floatOffsetY--;
					}
					else
					{
						floatOffsetY++;
					}
				}
			}
			else
			{
				floatOffsetX = 0;
				floatOffsetY = 0;
			}
			break;
		case 25:
		case 26:
			// While idle the flag toggles frames 0 and 1 every 5 ticks and the attack timer stays
			// at 0.
			if (!HasPendingSelection)
			{
				flagTick++;
				if (flagTick == 10)
				{
					flagTick = 0;
				}
				if (flagTick < 5)
				{
					flagFrame = 0;
				}
				else
				{
					flagFrame = 1;
				}
				attackTick = 0;
			}
			else
			{
				// Attack timeline: frame 2 at tick 5; at tick 10 frame 3 plus damage to
				// players[TargetIndex] (0 when Direction is 2, otherwise 2) and floats at its
				// position; at tick 18 the selection is cleared.
				attackTick++;
				if (attackTick == 5)
				{
					flagFrame = 2;
				}
				if (attackTick == 10)
				{
					flagFrame = 3;
					GameBoard.players[TargetIndex].OnHurt((Direction != 2) ? 2 : 0);
					GameplayScreen.SceneTimer.SpawnTileFloatsB(GameBoard.players[TargetIndex].PosX, GameBoard.players[TargetIndex].PosY, 22);
				}
				if (attackTick == 18)
				{
					HasPendingSelection = false;
					GameHelper.ReservedHookA();
				}
			}
			if (IsReturning)
			{
				MoveToTarget(10);
			}
			break;
		case 22:
			BaseSpeed = 5;
			if (IsReturning)
			{
				// While returning, markerFrame alternates 0 and 1 every two ticks on the walkTick
				// counter shared with the other kinds' cycles.
				walkTick++;
				if (walkTick == 4)
				{
					walkTick = 0;
				}
				if (walkTick < 2)
				{
					markerFrame = 0;
				}
				else
				{
					markerFrame = 1;
				}
			}
			else if (State == 5)
			{
				markerFrame = 3;
			}
			else if (State == 8)
			{
				markerFrame = 2;
			}
			else
			{
				markerFrame = 0;
			}
			if (IsReturning)
			{
				MoveToTarget(8);
			}
			if (HasPendingShot)
			{
				UpdateLift();
			}
			break;
		default:
			break;
		}
	}

	public void DrawFlagBody(UiDrawer g)
	{
		if (State == 8)
		{
			// The sprite sheet holds three 51x46 frames: y 0 for normal, 46 for State 8 and 92 for
			// State 5.
			g.DrawSpriteScaledRotated(IconBackgroundSprite, 0, 46, 51, 46, 0, PosX + floatOffsetX, PosY + floatOffsetY, 33, false);
		}
		else if (State == 5)
		{
			g.DrawSpriteScaledRotated(IconBackgroundSprite, 0, 92, 51, 46, 0, PosX + floatOffsetX, PosY + floatOffsetY, 33, false);
		}
		else
		{
			g.DrawSpriteScaledRotated(IconBackgroundSprite, 0, 0, 51, 46, 0, PosX + floatOffsetX, PosY + floatOffsetY, 33, false);
		}
		if (State == 5)
		{
			return;
		}
		if (GameMain.FrameCounter % 3 == 0)
		{
			g.DrawSpriteScaledRotated(IconBlinkSprite, 0, 0, 16, 11, 0, PosX + floatOffsetX, PosY + floatOffsetY - 5, 17, false);
		}
		else
		{
			g.DrawSpriteScaledRotated(IconBlinkSprite, 0, 11, 16, 11, 0, PosX + floatOffsetX, PosY + floatOffsetY - 5, 17, false);
		}
		// The beam is drawn only while IsLocked3 holds; each column runs from the body down to
		// ScanY.
		if (!IsLocked3)
		{
			return;
		}
		g.SetTintOpaque(149905);
		for (int i = 0; i < beamLength; i++)
		{
			// With beamLength 8, columns 3 to 5 (between 4 - 2 and 4 + 2, exclusive) get the inner
			// tint and the rest the outer tint.
			if (i < beamLength / 2 + beamLength / 3 && i > beamLength / 2 - beamLength / 3)
			{
				g.SetTintOpaque(16777215);
			}
			else
			{
				g.SetTintOpaque(5880763);
			}
			g.SkipLayoutPass(PosX - beamLength / 2 + i + floatOffsetX, PosY + floatOffsetY, PosX - beamLength / 2 + i + floatOffsetX, ScanY, false);
		}
		// The length sweeps 8 → 0 → 8 one step every other frame; it advances here in the draw
		// routine, so its speed follows the draw rate.
		if (beamLength == 0)
		{
			beamGrowing = true;
		}
		if (beamLength == 8)
		{
			beamGrowing = false;
		}
		if (GameMain.FrameCounter % 2 == 0)
		{
			if (beamGrowing)
			{
				beamLength++;
			}
			else
			{
				beamLength--;
			}
		}
	}

	public void DrawTeamLayer(UiDrawer g)
	{
	}

	public void UpdateSeekState()
	{
		// Within 50 pixels of PlayerX it uses AnimTimer 1 without turning; farther away it faces
		// the player with AnimTimer 0.
		if (PlayerX <= PosX + 50 && PlayerX >= PosX - 50)
		{
			AnimTimer = 1;
		}
		else if (PlayerX > PosX + 50)
		{
			AnimTimer = 0;
			Direction = DirectionRight;
		}
		else if (PlayerX < PosX - 50)
		{
			AnimTimer = 0;
			Direction = DirectionLeft;
		}
	}

	public void DrawCoinSprite(UiDrawer g)
	{
		int offsetY = ((State != 5) ? pulseOffset : 0);
		g.DrawSpriteWithFlags(CoinSprite, PosX, PosY + offsetY, 33, false);
	}

	/// <summary>
	/// Same 10-tick walkTick cycle as UpdateBlinkState, but with frames 1 and 2 for walking.
	/// </summary>
	public void UpdateTurnState()
	{
		walkTick++;
		if (walkTick == 10)
		{
			walkTick = 0;
		}
		if (walkTick < 5)
		{
			AnimTimer = 1;
		}
		else
		{
			AnimTimer = 2;
		}
	}

	/// <summary>
	/// offsetY is subtracted from PosY + 5, so the 25-pixel bar's top sits offsetY - 5 pixels above
	/// PosY; for example 50 gives PosY - 45.
	/// </summary>
	private void DrawHealthBar(UiDrawer g, int offsetY)
	{
		if (State != 5 && CurrentBattlefield > 0)
		{
			g.SetTintOpaque(16777215);
			g.DrawFilledRect(PosX - 15 + floatOffsetX, PosY + 5 - offsetY + floatOffsetY, 25, 4, false);
			// The tint is chosen before ChatLine is clamped, with thresholds at 16 and 8; the
			// clamp then keeps the fill inside the 25-pixel outline.
			if (ChatLine > 16)
			{
				g.SetTintOpaque(65280);
			}
			else if (ChatLine > 8)
			{
				g.SetTintOpaque(16744512);
			}
			else
			{
				g.SetTintOpaque(16711680);
			}
			if (ChatLine > 25)
			{
				ChatLine = 25;
			}
			g.DrawFilledRect(PosX - 15 + floatOffsetX, PosY + 5 - offsetY + floatOffsetY, ChatLine, 4, false);
			g.SetTintOpaque(0);
			g.DrawRectOutline(PosX - 15 + floatOffsetX, PosY + 5 - offsetY + floatOffsetY, 25, 4, false);
		}
	}

	public void DrawCapLayer(UiDrawer g)
	{
	}

	public void DrawAntennaFrame(UiDrawer g)
	{
		g.DrawSpriteWithFlags(BossBodySprite, PosX, PosY + pulseOffset, 33, false);
		// eyeFrame toggles between these two draws, so the lower and upper flicker strips always
		// show opposite frames.
		g.DrawSpriteScaledRotated(FlickerSprite, 0, eyeFrame * 23, 4, 23, 0, PosX - 8, PosY - 18 + pulseOffset, 33, false);
		if (eyeFrame == 0)
		{
			eyeFrame = 1;
		}
		else if (eyeFrame == 1)
		{
			eyeFrame = 0;
		}
		if (GameMain.FrameCounter % 2 == 0)
		{
			g.DrawSpriteWithFlags(BlinkSprite, PosX + 10, PosY - 35 + pulseOffset, 33, false);
			g.DrawSpriteWithFlags(BlinkSprite, PosX + 34, PosY - 35 + pulseOffset, 33, false);
		}
		g.DrawSpriteWithFlags(BossTopSprite, PosX - 5, PosY - 43 + pulseOffset, 33, false);
		g.DrawSpriteScaledRotated(FlickerSprite, 0, eyeFrame * 23, 4, 23, 0, PosX, PosY - 46 + pulseOffset, 33, false);
		int[] starX = new int[3]
		{
			PosX,
			PosX - 30,
			PosX + 20
		};
		int[] starY = new int[3]
		{
			PosY - 20,
			PosY - 35,
			PosY - 25
		};
		if (State != 5)
		{
			return;
		}
		// Three 14x12 star frames, one row each, appear only in State 5 at fixed points around the
		// body.
		for (int i = 0; i < 3; i++)
		{
			g.DrawSpriteScaledRotated(StarSprite, 0, i * 12, 14, 12, 0, starX[i], starY[i] + pulseOffset, 0, false);
		}
	}

	public override void Reset()
	{
		base.Reset();
	}

	public override void DrawBotEntity(UiDrawer g)
	{
		// An inactive enemy draws nothing, not even the base sprite.
		if (!IsActive)
		{
			return;
		}
		if (Action == 13)
		{
			DrawCapLayer(g);
			DrawHealthBar(g, 50);
			DrawHealthChange(g);
		}
		else if (Action == 16)
		{
			DrawFlagBody(g);
			DrawHealthBar(g, 55);
			DrawHealthChange(g);
		}
		else if (Action == 17)
		{
			DrawAntennaFrame(g);
		}
		else if (Action == 18)
		{
			DrawFrontLayer(g);
			DrawHealthBar(g, -7);
			DrawHealthChange(g);
		}
		else if (Action == 21)
		{
			DrawTeamLayer(g);
			DrawHealthBar(g, 15);
			DrawHealthChange(g);
		}
		else if (Action == 19)
		{
			DrawCoinSprite(g);
			DrawHealthBar(g, -7);
			DrawHealthChange(g);
		}
		else if (Action == 20)
		{
			DrawNameTag(g);
			DrawHealthBar(g, 30);
			DrawHealthChange(g);
		}
		else if (Action == 22)
		{
			DrawSlotRow(g);
			DrawHealthBar(g, 48);
			DrawHealthChange(g);
		}
		else if (Action == 14)
		{
			if (GAENAIOOONA || jumpActive)
			{
				sparkTick++;
				if (sparkTick == 10)
				{
					sparkTick = 0;
				}
				if (sparkTick <= 5)
				{
					sparkFrame = 0;
				}
				else
				{
					sparkFrame = 1;
				}
				// sparkFrame is 0 for ticks 0–5 and 1 for ticks 6–9, so the first frame shows
				// slightly longer; two sparks sit 5 pixels either side of PosX below the body.
				g.DrawSpriteScaledRotated(SparkSprite, 0, 10 * sparkFrame, 5, 10, 0, PosX - 5, PosY + 2, UiDrawer.FlagHalfWidth | UiDrawer.FlagSnapBottom, false);
				g.DrawSpriteScaledRotated(SparkSprite, 0, 10 * sparkFrame, 5, 10, 0, PosX + 5, PosY + 2, UiDrawer.FlagHalfWidth | UiDrawer.FlagSnapBottom, false);
			}
			base.DrawBotEntity(g);
		}
		else if (Action == 25)
		{
			DrawFlagSprite(g, 0);
			DrawHealthBar(g, 40);
			DrawHealthChange(g);
		}
		else if (Action == 26)
		{
			DrawFlagSprite(g, 1);
			DrawHealthBar(g, 40);
			DrawHealthChange(g);
		}
		else if (Action == 23)
		{
			// The box is drawn at dropY, not PosY, so the fall appears before the entity reaches
			// its position.
			if (State != 5 && CurrentBattlefield > 0)
			{
				g.DrawSpriteWithFlags(PrimaryLabel, PosX, dropY, 33, false);
			}
		}
		else if (Action == 24)
		{
			if (State != 5)
			{
				balloonTick++;
				if (balloonTick == 10)
				{
					balloonTick = 0;
				}
				if (balloonTick < 5)
				{
					balloonFrame = 0;
				}
				else
				{
					balloonFrame = 1;
				}
				// Both layers follow riseY, which includes the landing bob; the balloon's 35x35
				// frame alternates every 5 draws.
				g.DrawSpriteWithFlags(TertiaryLabel, PosX, riseY - 8, 33, false);
				g.DrawSpriteScaledRotated(SecondaryLabel, 0, balloonFrame * 35, 35, 35, 0, PosX, riseY, 33, false);
			}
		}
		else
		{
			base.DrawBotEntity(g);
		}
	}
}
