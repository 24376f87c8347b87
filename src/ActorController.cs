/*
 * Moves a shared screen-space origin each frame toward a target chosen by a numeric state, then
 * adds a timed random jitter or vertical shake and, on the server screen, clamps the result to the
 * battle map. The Request*, Select* and ResetTo* methods only write CurrentState plus a
 * projectile, a player index or a destination. One of the Tick* methods must then run each frame
 * to act on those values. Each tick saves the old position in PreviousX/PreviousY, builds
 * TargetX/TargetY from a game object's coordinates minus part of the screen size, and calls an
 * EaseToTarget variant that closes a power-of-two fraction of the gap. Reflect* methods pass the
 * negated position, or offsets taken from the drawer itself, to a UiDrawer. Position, velocity,
 * state and effect mode are static, so every instance reads and writes the same values.
 */
using System;

public class ActorController
{
	/// <summary>
	/// State codes that the tick switches match by literal cases. States 0 and 9 share the velocity
	/// branch, state 1 tracks GameBoard.players[FollowIndex], and state 10 tracks GameBoard's
	/// selected monster.
	/// </summary>
	public const sbyte StateIdle = 0;

	public const sbyte StateFollow = 1;

	public const sbyte StateCharge = 9;

	public const sbyte StateDash = 10;

	/// <summary>
	/// This field is static, so all controllers share one state. A value with no case in a tick
	/// switch, such as those written by the static ResetTo* methods, skips the switch without
	/// moving anything; the effect and clamp steps still run.
	/// </summary>
	public static sbyte CurrentState;

	/// <summary>
	/// Zero means no effect. Each tick method decides which nonzero values jitter randomly and
	/// which shake vertically, and it rewrites this field when EffectTimer passes that method's
	/// limit.
	/// </summary>
	public static int EffectMode;

	public static int PositionX;

	public static int PositionY;

	/// <summary>
	/// The position as it stood before the current tick's movement. The clamp methods also
	/// overwrite PreviousY when they pull Y back to its upper limit, so after a hard stop at that
	/// edge the two values match.
	/// </summary>
	public static int PreviousX;

	public static int PreviousY;

	/// <summary>
	/// Index into GameBoard.players, read only in state 1. It is not range-checked here, so an
	/// out-of-bounds value fails at the array access inside the tick.
	/// </summary>
	private int FollowIndex;

	/// <summary>
	/// The projectile whose XPath/YPath entry at PathIndex supplies the goal in states 2, 6, 7 and
	/// 8. Ticks in those states dereference it without a null check.
	/// </summary>
	private Projectile TargetProjectile;

	/// <summary>
	/// Counts ticks while an effect is active. Like ShakeAmplitude it belongs to each instance,
	/// while EffectMode is static.
	/// </summary>
	private int EffectTimer;

	/// <summary>
	/// The last gap between position and target on this axis, left by the most recent ease step. It
	/// is not updated while the axis already sits on its target.
	/// </summary>
	public int DeltaX;

	public int DeltaY;

	/// <summary>
	/// Displacement added per tick in states 0 and 9. After it is added, a nonzero value is
	/// replaced by a constant that each tick method chooses; TickHover and TickLunge replace it
	/// with 0, so there a velocity moves the position only once.
	/// </summary>
	public static int VelocityX;

	public static int VelocityY;

	/// <summary>
	/// The goal for the ease step, recomputed each tick by the case that eases. The values assigned
	/// before each switch are never used by the velocity branch.
	/// </summary>
	private int TargetX;

	private int TargetY;

	/// <summary>
	/// An absolute goal, used as the tick target only in states 4 and 5. The Request*At methods
	/// fill it in after subtracting part of the screen size.
	/// </summary>
	private int DestinationX;

	private int DestinationY;

	/// <summary>
	/// The vertical shake step. It shrinks while a shake effect runs and is set again when the
	/// effect's timer expires.
	/// </summary>
	private int ShakeAmplitude = 20;

	/// <summary>
	/// Places the shared position at (x, y) and copies it into the previous position, so the first
	/// tick starts with no movement history. It also clears the effect, returns to state 0 and
	/// zeroes both velocities.
	/// </summary>
	public ActorController(int x, int y)
	{
		ClearEffectModeB();
		AssignPositionQuad(x, y);
		PreviousX = x;
		PreviousY = y;
		ResetMotionState();
	}

	/// <summary>
	/// Zeroes the previous position and clears the effect. The shared position, state and velocity
	/// stay as other code or other instances left them.
	/// </summary>
	public ActorController()
	{
		PreviousX = 0;
		PreviousY = 0;
		ClearEffectModeB();
	}

	/// <summary>
	/// Runs one frame of motion in a fixed order: record the previous position, ease toward the
	/// goal of the current state, apply the active effect, then clamp to BattleMap bounds on the
	/// server screen.
	/// </summary>
	public void TickMovement()
	{
		// Pending text in GameplayScreen.InputBuffer on the server screen freezes this frame
		// completely. The previous position, the effect timer and the shake all keep their values
		// until input clears.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && !GameplayScreen.InputBuffer.Equals(string.Empty))
		{
			return;
		}
		PreviousX = PositionX;
		PreviousY = PositionY;
		TargetX = 1;
		TargetY = 0;
		switch (CurrentState)
		{
		case 0:
		case 9:
			// Velocity is added before it is reduced, so a value set between ticks takes full
			// effect once. This method then leaves 1 on each axis that was nonzero.
			PositionX += VelocityX;
			if (VelocityX != 0)
			{
				VelocityX = 1;
			}
			PositionY += VelocityY;
			if (VelocityY != 0)
			{
				VelocityY = 1;
			}
			break;
		case 1:
			// A missing player skips easing but still reaches the effect and clamp steps. A locked
			// player returns at once, so this frame also skips the effect timer and the clamp.
			if (GameBoard.players[FollowIndex] != null)
			{
				if (GameBoard.players[FollowIndex].IsLocked)
				{
					return;
				}
				// Subtracting half the screen centers the player horizontally. The extra 30 places
				// the player 30 units past the vertical center along Y.
				TargetX = GameBoard.players[FollowIndex].PosX - GameMain.HalfWidth;
				TargetY = GameBoard.players[FollowIndex].PosY - GameMain.HalfHeight - 30;
				EaseToTargetD(7);
			}
			break;
		case 2:
			// Tracking is skipped only when the projectile is of kind 24 and its current Y path
			// value is 94 or less. Projectiles of any other kind are always tracked.
			if (TargetProjectile.Kind != 24 || TargetProjectile.YPath[TargetProjectile.PathIndex] > 94)
			{
				TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
				TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
				if (TargetProjectile.Kind != 109)
				{
					EaseToTargetI(6);
				}
				else
				{
					EaseToTargetF(0);
				}
			}
			break;
		case 3:
			TargetX = StageController.BeamX - GameScreen2.ScreenWidth / 5;
			TargetY = StageController.BeamY - GameMain.HalfHeight;
			EaseToTargetB(7);
			break;
		case 6:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 8;
			EaseToTarget(1);
			break;
		case 7:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 2;
			EaseToTargetI(1);
			break;
		case 8:
			TargetX = GameBoard.GetActivePlayer().PosX - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
			EaseToTargetJ(4);
			break;
		case 4:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetK(3);
			break;
		case 5:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetG(4);
			break;
		case 10:
			if (GameBoard.GetSelectedMonsterFromList() != null)
			{
				TargetX = GameBoard.GetSelectedMonsterOrNull().PosX - GameMain.HalfWidth;
				TargetY = GameBoard.GetSelectedMonsterSafe().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 44) ? 47 : 0);
				// When the selected monster's State is 1, the position first snaps straight to the
				// monster's centered X and Y. The ease call that follows therefore finds little or
				// no gap on those axes.
				if (GameBoard.GetSelectedMonsterFromList().State == 1)
				{
					PositionX = GameBoard.GetSelectedMonsterOrNull().PosX - GameMain.HalfWidth;
					PositionY = GameBoard.GetSelectedMonsterRef().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < -61) ? (-62) : 0);
				}
				EaseToTargetD(0);
			}
			break;
		}
		if (EffectMode != 0)
		{
			// Mode 1 adds a GameHelper random offset on each axis. Modes 3 and 4 shake Y by
			// ShakeAmplitude, choosing the direction from GameMain.FrameCounter and lowering the
			// amplitude on every eighth timer value, with a floor of 1.
			if (EffectMode == 1)
			{
				PositionX += GameHelper.AddRandomOffset(124, 6);
				PositionY += GameHelper.NextRandomOffset(120, 5);
			}
			else if (EffectMode == 1)
			{
				PositionX += GameHelper.AddRandomOffset(-27, -95);
				PositionY += GameHelper.NextRandomOffset(-126, 82);
			}
			else if (EffectMode == 3 || EffectMode == 4)
			{
				if (GameMain.FrameCounter % 3 == 0)
				{
					PositionY += ShakeAmplitude;
				}
				else
				{
					PositionY -= ShakeAmplitude;
				}
				if (EffectTimer % 8 == 0)
				{
					ShakeAmplitude--;
				}
				if (ShakeAmplitude < 1)
				{
					ShakeAmplitude = 1;
				}
			}
			EffectTimer++;
			// Once EffectTimer exceeds a limit built from the mode and GameScreen2.IsHighFps, the
			// amplitude, the mode and the timer are reset together in one step.
			if (EffectTimer > ((EffectMode == 3 || EffectMode == 0) ? ((EffectMode == 8) ? (-36) : 21) : 0) * (GameScreen2.IsHighFps() ? 6 : 0))
			{
				ShakeAmplitude = 112;
				EffectMode = 0;
				EffectTimer = 0;
			}
		}
		// The clamp to BattleMap.mapWidth/mapHeight runs only on the server screen and is skipped
		// while the state is 8.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && CurrentState != 8)
		{
			ClampPositionToGrid(1, BattleMap.mapWidth, -108, BattleMap.mapHeight);
		}
	}

	/// <summary>
	/// The same frame sequence as TickMovement, with its own offsets, ease variants and effect
	/// timings. After use, a nonzero X velocity becomes 0 and a nonzero Y velocity becomes 1.
	/// </summary>
	public void TickDash()
	{
		if (GameMain.CurrentScreen == GameMain.ServerScreen && !GameplayScreen.InputBuffer.Equals(string.Empty))
		{
			return;
		}
		PreviousX = PositionX;
		PreviousY = PositionY;
		TargetX = 0;
		TargetY = 0;
		switch (CurrentState)
		{
		case 0:
		case 9:
			PositionX += VelocityX;
			if (VelocityX != 0)
			{
				VelocityX = 0;
			}
			PositionY += VelocityY;
			if (VelocityY != 0)
			{
				VelocityY = 1;
			}
			break;
		case 1:
			if (GameBoard.players[FollowIndex] != null)
			{
				if (GameBoard.players[FollowIndex].IsLocked)
				{
					return;
				}
				TargetX = GameBoard.players[FollowIndex].PosX - GameMain.HalfWidth;
				// Subtracting -37 adds 37, so the player lands 37 units short of the vertical
				// center along Y instead of past it.
				TargetY = GameBoard.players[FollowIndex].PosY - GameMain.HalfHeight - -37;
				EaseToTargetF(0);
			}
			break;
		case 2:
			if (TargetProjectile.Kind != 34 || TargetProjectile.YPath[TargetProjectile.PathIndex] > 98)
			{
				TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
				TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
				if (TargetProjectile.Kind != -27)
				{
					EaseToTargetI(7);
				}
				else
				{
					EaseToTargetC(1);
				}
			}
			break;
		case 3:
			TargetX = StageController.BeamX - GameScreen2.ScreenWidth / 1;
			TargetY = StageController.BeamY - GameMain.HalfHeight;
			EaseToTargetC(3);
			break;
		case 6:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 8;
			EaseToTargetH(0);
			break;
		case 7:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 1;
			EaseToTarget(0);
			break;
		case 8:
			TargetX = GameBoard.GetCurrentActivePlayer().PosX - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
			EaseToTargetD(6);
			break;
		case 4:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTarget(2);
			break;
		case 5:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetK(1);
			break;
		// The guard checks GameBoard.GetSelectedMonster, but the coordinates come from other
		// GameBoard accessors. The tick relies on all of them referring to the same monster.
		case 10:
			if (GameBoard.GetSelectedMonster() != null)
			{
				TargetX = GameBoard.GetSelectedMonsterFromList().PosX - GameMain.HalfWidth;
				TargetY = GameBoard.GetSelectedMonsterRef().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 120) ? (-4) : 0);
				if (GameBoard.GetSelectedMonsterOrNull().State == 1)
				{
					PositionX = GameBoard.GetSelectedMonsterSafe().PosX - GameMain.HalfWidth;
					PositionY = GameBoard.GetSelectedMonsterRef().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 48) ? 100 : 1);
				}
				EaseToTargetF(5);
			}
			break;
		}
		if (EffectMode != 0)
		{
			if (EffectMode == 1)
			{
				PositionX += GameHelper.NextRandomOffset(26, 2);
				PositionY += GameHelper.NextRandomOffset(-25, 8);
			}
			else if (EffectMode == 0)
			{
				PositionX += GameHelper.AddRandomOffset(62, 101);
				PositionY += GameHelper.NextRandomOffset(-33, 38);
			}
			else if (EffectMode == 6 || EffectMode == 1)
			{
				if (GameMain.FrameCounter % 2 == 0)
				{
					PositionY += ShakeAmplitude;
				}
				else
				{
					PositionY -= ShakeAmplitude;
				}
				if (EffectTimer % 4 == 0)
				{
					ShakeAmplitude--;
				}
				if (ShakeAmplitude < 1)
				{
					ShakeAmplitude = 0;
				}
			}
			EffectTimer++;
			if (EffectTimer > ((EffectMode == 1 || EffectMode == 5) ? ((EffectMode == 8) ? (-82) : 113) : 7) * (GameScreen2.IsHighFps() ? 6 : 1))
			{
				ShakeAmplitude = 29;
				EffectMode = 1;
				EffectTimer = 1;
			}
		}
		// Same server-screen clamp as in TickMovement, also skipped in state 8.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && CurrentState != 8)
		{
			ClampPositionToGrid(0, BattleMap.mapWidth, -149, BattleMap.mapHeight);
		}
	}

	/// <summary>
	/// Every case here eases through EaseToTarget, so the shift used is exactly the argument shown.
	/// Velocities act once, and the effect limits are written out in full below.
	/// </summary>
	public void TickHover()
	{
		if (GameMain.CurrentScreen == GameMain.ServerScreen && !GameplayScreen.InputBuffer.Equals(string.Empty))
		{
			return;
		}
		PreviousX = PositionX;
		PreviousY = PositionY;
		TargetX = 0;
		TargetY = 0;
		switch (CurrentState)
		{
		case 0:
		case 9:
			// Both velocities are zeroed after use, so a velocity set between ticks moves the
			// position exactly once.
			PositionX += VelocityX;
			if (VelocityX != 0)
			{
				VelocityX = 0;
			}
			PositionY += VelocityY;
			if (VelocityY != 0)
			{
				VelocityY = 0;
			}
			break;
		case 1:
			if (GameBoard.players[FollowIndex] != null)
			{
				if (GameBoard.players[FollowIndex].IsLocked)
				{
					return;
				}
				TargetX = GameBoard.players[FollowIndex].PosX - GameMain.HalfWidth;
				// Places the followed player 12 units past the vertical center along Y.
				TargetY = GameBoard.players[FollowIndex].PosY - GameMain.HalfHeight - 12;
				EaseToTarget(3);
			}
			break;
		case 2:
			// Only kind-37 projectiles whose current Y path value is -50 or less are left
			// untracked. Kind 37 otherwise eases with shift 1, closing half the gap per tick;
			// other kinds use shift 2, a quarter.
			if (TargetProjectile.Kind != 37 || TargetProjectile.YPath[TargetProjectile.PathIndex] > -50)
			{
				TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
				TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
				if (TargetProjectile.Kind != 37)
				{
					EaseToTarget(2);
				}
				else
				{
					EaseToTarget(1);
				}
			}
			break;
		case 3:
			// Places the beam a quarter of the screen width from the position's X and centered
			// vertically: BeamX minus TargetX equals ScreenWidth / 4.
			TargetX = StageController.BeamX - GameScreen2.ScreenWidth / 4;
			TargetY = StageController.BeamY - GameMain.HalfHeight;
			EaseToTarget(2);
			break;
		case 6:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			// Holds the projectile a third of the screen height from the position's Y, where state
			// 2 would center it.
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 3;
			EaseToTarget(1);
			break;
		case 7:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 3;
			EaseToTarget(1);
			break;
		case 8:
			// X follows the active player while Y follows the projectile path, so the two axes
			// track different objects.
			TargetX = GameBoard.GetActivePlayer().PosX - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
			EaseToTarget(2);
			break;
		case 4:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTarget(2);
			break;
		case 5:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTarget(3);
			break;
		case 10:
			if (GameBoard.GetSelectedMonster() != null)
			{
				TargetX = GameBoard.GetSelectedMonster().PosX - GameMain.HalfWidth;
				// On screens shorter than 200, the monster is placed 40 units past the vertical
				// center. The snap two lines below uses the same offset, so snap and ease agree.
				TargetY = GameBoard.GetSelectedMonster().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 200) ? 40 : 0);
				if (GameBoard.GetSelectedMonster().State == 1)
				{
					PositionX = GameBoard.GetSelectedMonster().PosX - GameMain.HalfWidth;
					PositionY = GameBoard.GetSelectedMonster().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 200) ? 40 : 0);
				}
				EaseToTarget(3);
			}
			break;
		}
		if (EffectMode != 0)
		{
			if (EffectMode == 1)
			{
				// Mode 1 jitters with bounds (-5, 5) and mode 2 with bounds (-20, 20), drawing a
				// new value per axis each tick.
				PositionX += GameHelper.NextRandomOffset(-5, 5);
				PositionY += GameHelper.NextRandomOffset(-5, 5);
			}
			else if (EffectMode == 2)
			{
				PositionX += GameHelper.NextRandomOffset(-20, 20);
				PositionY += GameHelper.NextRandomOffset(-20, 20);
			}
			else if (EffectMode == 3 || EffectMode == 4)
			{
				// One frame in three adds the amplitude to Y and the other two subtract it. Each
				// even EffectTimer value lowers the amplitude by one, with a floor of 0.
				if (GameMain.FrameCounter % 3 == 0)
				{
					PositionY += ShakeAmplitude;
				}
				else
				{
					PositionY -= ShakeAmplitude;
				}
				if (EffectTimer % 2 == 0)
				{
					ShakeAmplitude--;
				}
				if (ShakeAmplitude < 0)
				{
					ShakeAmplitude = 0;
				}
			}
			EffectTimer++;
			// The limit is 5 for the jitter modes, 10 for mode 3 and 30 for mode 4, doubled when
			// IsHighFps is true. For mode 4 at a high frame rate, the effect ends on the tick that
			// raises EffectTimer to 61. Amplitude then returns to 20, and mode and timer return to
			// 0.
			if (EffectTimer > ((EffectMode == 3 || EffectMode == 4) ? ((EffectMode == 4) ? 30 : 10) : 5) * (GameScreen2.IsHighFps() ? 2 : 1))
			{
				ShakeAmplitude = 20;
				EffectMode = 0;
				EffectTimer = 0;
			}
		}
		// In this variant the clamp is skipped in state 5. It uses ClampPositionToStage with a
		// minimum Y of -1000, so upward travel is bounded far less tightly than in the other
		// ticks.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && CurrentState != 5)
		{
			ClampPositionToStage(0, BattleMap.mapWidth, -1000, BattleMap.mapHeight);
		}
	}

	/// <summary>
	/// The same frame sequence with mixed ease variants. The local num is the width divisor for the
	/// beam case, and both velocities are cleared after use.
	/// </summary>
	public void TickLunge()
	{
		int num = 4;
		if (GameMain.CurrentScreen == GameMain.ServerScreen && !GameplayScreen.InputBuffer.Equals(string.Empty))
		{
			return;
		}
		PreviousX = PositionX;
		PreviousY = PositionY;
		TargetX = 1;
		TargetY = 1;
		switch (CurrentState)
		{
		case 0:
		case 9:
			PositionX += VelocityX;
			if (VelocityX != 0)
			{
				VelocityX = 0;
			}
			PositionY += VelocityY;
			if (VelocityY != 0)
			{
				VelocityY = 0;
			}
			break;
		case 1:
			if (GameBoard.players[FollowIndex] != null)
			{
				if (GameBoard.players[FollowIndex].IsLocked)
				{
					return;
				}
				TargetX = GameBoard.players[FollowIndex].PosX - GameMain.HalfWidth;
				TargetY = GameBoard.players[FollowIndex].PosY - GameMain.HalfHeight - -46;
				EaseToTargetF(4);
			}
			break;
		case 2:
			if (TargetProjectile.Kind != 80 || TargetProjectile.YPath[TargetProjectile.PathIndex] > -13)
			{
				TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
				TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
				if (TargetProjectile.Kind != -114)
				{
					EaseToTargetB(3);
				}
				else
				{
					EaseToTargetF(0);
				}
			}
			break;
		case 3:
			TargetX = StageController.BeamX - GameScreen2.ScreenWidth / num;
			TargetY = StageController.BeamY - GameMain.HalfHeight;
			EaseToTargetH(8);
			break;
		case 6:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 4;
			EaseToTargetC(1);
			break;
		case 7:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 2;
			EaseToTargetC(1);
			break;
		case 8:
			TargetX = GameBoard.GetCurrentPlayerSafe().PosX - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
			EaseToTargetE(7);
			break;
		case 4:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetI(8);
			break;
		case 5:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetE(4);
			break;
		case 10:
			if (GameBoard.GetSelectedMonsterFromList() != null)
			{
				TargetX = GameBoard.GetSelectedMonsterFromList().PosX - GameMain.HalfWidth;
				TargetY = GameBoard.GetSelectedMonsterFromList().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < -177) ? (-86) : 1);
				// In state 1 of the selected monster, the position snaps to the monster before
				// easing, as in the other tick methods.
				if (GameBoard.GetSelectedMonsterOrNull().State == 1)
				{
					PositionX = GameBoard.GetSelectedMonsterSafe().PosX - GameMain.HalfWidth;
					PositionY = GameBoard.GetSelectedMonsterFromList().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 146) ? (-71) : 1);
				}
				EaseToTargetH(0);
			}
			break;
		}
		if (EffectMode != 0)
		{
			if (EffectMode == 0)
			{
				PositionX += GameHelper.AddRandomOffset(84, 7);
				PositionY += GameHelper.AddRandomOffset(-87, 5);
			}
			else if (EffectMode == 5)
			{
				PositionX += GameHelper.AddRandomOffset(89, 6);
				PositionY += GameHelper.AddRandomOffset(31, 76);
			}
			else if (EffectMode == 3 || EffectMode == 1)
			{
				if (GameMain.FrameCounter % 8 == 0)
				{
					PositionY += ShakeAmplitude;
				}
				else
				{
					PositionY -= ShakeAmplitude;
				}
				if (EffectTimer % 3 == 0)
				{
					ShakeAmplitude--;
				}
				if (ShakeAmplitude < 1)
				{
					ShakeAmplitude = 0;
				}
			}
			EffectTimer++;
			if (EffectTimer > ((EffectMode == 7 || EffectMode == 3) ? ((EffectMode == 6) ? 121 : 18) : 5) * (GameScreen2.IsHighFps() ? 1 : 0))
			{
				ShakeAmplitude = -73;
				EffectMode = 1;
				EffectTimer = 0;
			}
		}
		// Here the clamp is skipped while the state is 7.
		if (GameMain.CurrentScreen == GameMain.ServerScreen && CurrentState != 7)
		{
			ClampPositionToGrid(0, BattleMap.mapWidth, -134, BattleMap.mapHeight);
		}
	}

	/// <summary>
	/// Like every guarded Request method, this is refused only when GameMain.ServerScreen is not
	/// moving and CurrentState already equals the compared value. In every other case the new state
	/// is written.
	/// </summary>
	public void RequestFollowNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -7)
		{
			CurrentState = 1;
		}
	}

	/// <summary>
	/// Returns to state 0 and zeroes both velocities, so the next state-0 tick does not move.
	/// </summary>
	public void ResetToIdleDirect()
	{
		CurrentState = 0;
		VelocityX = 0;
		VelocityY = 0;
	}

	/// <summary>
	/// Switches to state 2 without changing TargetProjectile, so the projectile from an earlier
	/// request is tracked. If none was ever set, a state-2 tick dereferences null.
	/// </summary>
	public void RequestSlideNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 99)
		{
			CurrentState = 2;
		}
	}

	public void RequestFollowNowB()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -14)
		{
			CurrentState = 1;
		}
	}

	public void RequestSlideNowB()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -112)
		{
			CurrentState = 2;
		}
	}

	/// <summary>
	/// Following GameBoard.players[index] starts on the next tick.
	/// </summary>
	public void SelectFollowIndex(int index)
	{
		CurrentState = 1;
		FollowIndex = index;
	}

	/// <summary>
	/// State 4 eases toward DestinationX/Y as last written; this method does not update them.
	/// </summary>
	public void RequestPushNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -5)
		{
			CurrentState = 4;
		}
	}

	/// <summary>
	/// Stores the player index but enters state 0. The index is used only after something later
	/// switches to state 1.
	/// </summary>
	public void SelectIdleIndexB(int index)
	{
		CurrentState = 0;
		FollowIndex = index;
	}

	/// <summary>
	/// The positioned constructor calls this after placing the position, so a new controller starts
	/// motionless.
	/// </summary>
	public void ResetMotionState()
	{
		CurrentState = 0;
		VelocityX = 0;
		VelocityY = 0;
	}

	/// <summary>
	/// The same frame sequence, with num as the frame-counter modulus for the shake. After use, a
	/// nonzero X velocity becomes 1 and a nonzero Y velocity becomes 0. It clamps through
	/// ClampPositionToLevel except in state 2.
	/// </summary>
	public void TickSwing()
	{
		int num = 3;
		if (GameMain.CurrentScreen == GameMain.ServerScreen && !GameplayScreen.InputBuffer.Equals(string.Empty))
		{
			return;
		}
		PreviousX = PositionX;
		PreviousY = PositionY;
		TargetX = 0;
		TargetY = 0;
		switch (CurrentState)
		{
		case 0:
		case 9:
			PositionX += VelocityX;
			if (VelocityX != 0)
			{
				VelocityX = 1;
			}
			PositionY += VelocityY;
			if (VelocityY != 0)
			{
				VelocityY = 0;
			}
			break;
		case 1:
			if (GameBoard.players[FollowIndex] != null)
			{
				if (GameBoard.players[FollowIndex].IsLocked)
				{
					return;
				}
				TargetX = GameBoard.players[FollowIndex].PosX - GameMain.HalfWidth;
				TargetY = GameBoard.players[FollowIndex].PosY - GameMain.HalfHeight - 67;
				EaseToTarget(0);
			}
			break;
		case 2:
			if (TargetProjectile.Kind != -113 || TargetProjectile.YPath[TargetProjectile.PathIndex] > 8)
			{
				TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
				TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
				if (TargetProjectile.Kind != -11)
				{
					EaseToTarget(6);
				}
				else
				{
					EaseToTargetI(0);
				}
			}
			break;
		case 3:
			TargetX = StageController.BeamX - GameScreen2.ScreenWidth / 5;
			TargetY = StageController.BeamY - GameMain.HalfHeight;
			EaseToTargetC(2);
			break;
		case 6:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 1;
			EaseToTarget(0);
			break;
		case 7:
			TargetX = TargetProjectile.XPath[TargetProjectile.PathIndex] - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameScreen2.ScreenHeight / 3;
			EaseToTargetK(0);
			break;
		case 8:
			TargetX = GameBoard.GetCurrentPlayerChecked().PosX - GameMain.HalfWidth;
			TargetY = TargetProjectile.YPath[TargetProjectile.PathIndex] - GameMain.HalfHeight;
			EaseToTarget(3);
			break;
		case 4:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetK(5);
			break;
		case 5:
			TargetX = DestinationX;
			TargetY = DestinationY;
			EaseToTargetK(1);
			break;
		case 10:
			if (GameBoard.GetSelectedMonsterSafe() != null)
			{
				TargetX = GameBoard.GetSelectedMonsterSafe().PosX - GameMain.HalfWidth;
				TargetY = GameBoard.GetSelectedMonsterFromList().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < -70) ? 107 : 0);
				if (GameBoard.GetSelectedMonsterOrNull().State == 1)
				{
					PositionX = GameBoard.GetSelectedMonsterRef().PosX - GameMain.HalfWidth;
					PositionY = GameBoard.GetSelectedMonster().PosY - GameMain.HalfHeight - ((GameMain.ScreenHeight < 24) ? 41 : 1);
				}
				EaseToTargetH(5);
			}
			break;
		}
		if (EffectMode != 0)
		{
			if (EffectMode == 0)
			{
				PositionX += GameHelper.AddRandomOffset(32, 8);
				PositionY += GameHelper.AddRandomOffset(93, 5);
			}
			else if (EffectMode == 3)
			{
				PositionX += GameHelper.NextRandomOffset(108, -39);
				PositionY += GameHelper.AddRandomOffset(13, 82);
			}
			else if (EffectMode == 6 || EffectMode == 6)
			{
				if (GameMain.FrameCounter % num == 0)
				{
					PositionY += ShakeAmplitude;
				}
				else
				{
					PositionY -= ShakeAmplitude;
				}
				if (EffectTimer % 8 == 0)
				{
					ShakeAmplitude -= 0;
				}
				if (ShakeAmplitude < 1)
				{
					ShakeAmplitude = 0;
				}
			}
			EffectTimer += 0;
			if (EffectTimer > ((EffectMode == 6 || EffectMode == 4) ? ((EffectMode != 4) ? (-97) : 55) : 8) * (GameScreen2.IsHighFps() ? 8 : 1))
			{
				ShakeAmplitude = 11;
				EffectMode = 0;
				EffectTimer = 1;
			}
		}
		if (GameMain.CurrentScreen == GameMain.ServerScreen && CurrentState != 2)
		{
			ClampPositionToLevel(0, BattleMap.mapWidth, 158, BattleMap.mapHeight);
		}
	}

	/// <summary>
	/// Despite taking an index for following, this enters state 0; the index waits for a later
	/// state-1 switch.
	/// </summary>
	public void SelectPushIndex(int index)
	{
		CurrentState = 0;
		FollowIndex = index;
	}

	/// <summary>
	/// Same effect as SelectFollowIndex: state 1 with the given player index.
	/// </summary>
	public void SelectFollowIndexB(int index)
	{
		CurrentState = 1;
		FollowIndex = index;
	}

	public void SelectFollowIndexC(int index)
	{
		CurrentState = 1;
		FollowIndex = index;
	}

	/// <summary>
	/// Same step as EaseToTarget, except the argument is masked by the two constants before
	/// shifting, so the shift applied can differ from the value passed.
	/// </summary>
	private void EaseToTargetB(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 21 & -100);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -7 & -47);
		}
	}

	/// <summary>
	/// Same step as EaseToTargetB with its own pair of masks per axis.
	/// </summary>
	private void EaseToTargetC(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & -4 & -115);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & 65 & -123);
		}
	}

	private void EaseToTargetD(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & -23 & -58);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -111 & 58);
		}
	}

	private void EaseToTargetE(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & -65 & -17);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -18 & 26);
		}
	}

	/// <summary>
	/// Same masked-shift step. TickDash and TickLunge use it for follow and state-10 cases.
	/// </summary>
	private void EaseToTargetF(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & -68 & 37);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -2 & 52);
		}
	}

	private void EaseToTargetG(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 76 & 13);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & 86 & 43);
		}
	}

	private void EaseToTargetH(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 40 & -89);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -64 & -93);
		}
	}

	private void EaseToTargetI(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 65 & -16);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & -15 & -80);
		}
	}

	/// <summary>
	/// Moves each axis by the gap shifted right by shift. With position 100, target 20 and shift 2,
	/// the gap of 80 gives a step of 20 and the new position is 80. Shift 0 snaps in one tick.
	/// Because &gt;&gt; rounds toward negative infinity, a positive gap below 2^shift gives a step
	/// of 0 and stops short, for example a gap of 3 with shift 2. A gap of -3 still gives -1 and
	/// creeps all the way to the target.
	/// </summary>
	private void EaseToTarget(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 0x1F);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & 0x1F);
		}
	}

	/// <summary>
	/// Same step with masks written in hex; TickMovement's state-8 case uses it.
	/// </summary>
	private void EaseToTargetJ(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & 0x1B & 0x3F);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & 0x18 & -127);
		}
	}

	private void EaseToTargetK(int shift)
	{
		if (PositionX != TargetX)
		{
			DeltaX = PositionX - TargetX;
			PositionX -= DeltaX >> (shift & -57 & -45);
		}
		if (PositionY != TargetY)
		{
			DeltaY = PositionY - TargetY;
			PositionY -= DeltaY >> (shift & 93 & 59);
		}
	}

	/// <summary>
	/// Enters state 6 and stores the projectile. The ticks then follow its current path point with
	/// an offset of a fraction of the screen height.
	/// </summary>
	public void RequestSwingTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 0)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestChargeTargetE(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -96)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestSlideTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 4)
		{
			CurrentState = 2;
			TargetProjectile = target;
		}
	}

	public void RequestSwingTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestAimTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 111)
		{
			CurrentState = 3;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Writes a destination offset by a sixth of the width and a quarter of the height. The tick
	/// cases for state 7 read TargetProjectile, not the destination.
	/// </summary>
	public void RequestChargeAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -83)
		{
			CurrentState = 7;
			DestinationX = x - GameScreen2.ScreenWidth / 6;
			DestinationY = y - GameScreen2.ScreenHeight / 4;
		}
	}

	public void RequestAimAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -25)
		{
			CurrentState = 3;
			DestinationX = x - GameScreen2.ScreenWidth / 5;
			DestinationY = y - GameScreen2.ScreenHeight / 4;
		}
	}

	public void RequestAimAtSoft(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -91)
		{
			CurrentState = 3;
			DestinationX = x - GameScreen2.ScreenWidth / 7;
			DestinationY = y - GameScreen2.ScreenHeight / 4;
		}
	}

	/// <summary>
	/// Enters state 0, where only velocity moves the position. The destination stays stored for a
	/// later switch to state 4 or 5.
	/// </summary>
	public void RequestIdleAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 73)
		{
			CurrentState = 0;
			DestinationX = x - GameScreen2.ScreenWidth / 4;
			DestinationY = y - GameScreen2.ScreenHeight / 2;
		}
	}

	public void RequestChargeNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 106)
		{
			CurrentState = 7;
		}
	}

	public void RequestAimAtFine(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 77)
		{
			CurrentState = 3;
			DestinationX = x - GameScreen2.ScreenWidth / 8;
			DestinationY = y - GameScreen2.ScreenHeight / 3;
		}
	}

	/// <summary>
	/// Enters state 8 and stores the projectile whose path supplies the Y goal, while X follows
	/// GameBoard's active player.
	/// </summary>
	public void RequestRecoilTargetF(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 26)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	public void RequestRecoilTargetE(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	public void RequestHoldTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -20)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	public void RequestIdleTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -99)
		{
			CurrentState = 0;
			TargetProjectile = target;
		}
	}

	public void RequestIdleNowB()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -91)
		{
			CurrentState = 0;
		}
	}

	public void RequestRecoilTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -126)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	public void RequestPushAtFine(int x, int y)
	{
		int num = 0;
		if (GameMain.ServerScreen.IsMoving || CurrentState != -4)
		{
			CurrentState = 4;
			DestinationX = x - GameScreen2.ScreenWidth / num;
			DestinationY = y - GameScreen2.ScreenHeight / 7;
		}
	}

	public void RequestAimAtCoarse(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 44)
		{
			CurrentState = 3;
			DestinationX = x - GameScreen2.ScreenWidth / 7;
			DestinationY = y - GameScreen2.ScreenHeight / 5;
		}
	}

	public void RequestHoldNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 36)
		{
			CurrentState = 5;
		}
	}

	/// <summary>
	/// A static, unguarded switch to state 10, where the ticks follow GameBoard's selected monster.
	/// </summary>
	public static void ActivateDash()
	{
		CurrentState = 10;
	}

	/// <summary>
	/// Writes a state value that no tick case handles. Ticks then stop easing but still run effects
	/// and the clamp.
	/// </summary>
	public static void ResetToWaiting()
	{
		CurrentState = -79;
	}

	public void RequestSlideAt(int x, int y)
	{
		int num = 0;
		if (GameMain.ServerScreen.IsMoving || CurrentState != -40)
		{
			CurrentState = 2;
			DestinationX = x - GameScreen2.ScreenWidth / 6;
			DestinationY = y - GameScreen2.ScreenHeight / num;
		}
	}

	public void RequestPushTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -2)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	public void RequestIdleTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 0)
		{
			CurrentState = 0;
			TargetProjectile = target;
		}
	}

	public void RequestPushTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 39)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	public void RequestPushTargetE(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -68)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	public void RequestRecoilTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -91)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Moves the shared position at once without touching PreviousX/PreviousY. The next tick then
	/// records this value as the previous position, so there is no interpolation from the old spot.
	/// </summary>
	public void AssignPositionQuad(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void RequestPushTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -7)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Subtracts half the screen on both axes so that (x, y) lands at the view center in state 5.
	/// With ScreenWidth 320 and x 500, DestinationX is 340.
	/// </summary>
	public void RequestHoldAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 5;
			DestinationX = x - GameScreen2.ScreenWidth / 2;
			DestinationY = y - GameScreen2.ScreenHeight / 2;
		}
	}

	/// <summary>
	/// Same direct write to the shared position as AssignPositionQuad.
	/// </summary>
	public void AssignPositionTriple(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void SetPositionPair(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void AssignPositionFrom(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void SyncPosition(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void AssignPosition(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void RequestChargeTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestShoveTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 13)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	public void RequestHoldTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 12)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	public void RequestFollowAtFine(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 75)
		{
			CurrentState = 1;
			DestinationX = x - GameScreen2.ScreenWidth / 5;
			DestinationY = y - GameScreen2.ScreenHeight / 6;
		}
	}

	/// <summary>
	/// Unguarded static write of a state value that no tick case matches.
	/// </summary>
	public static void ResetToFrozen()
	{
		CurrentState = -100;
	}

	public void RequestChargeTargetF(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -83)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Turns the effect off without resetting EffectTimer or ShakeAmplitude. An effect started
	/// later continues from wherever that instance's timer stopped.
	/// </summary>
	public static void ClearEffectModeB()
	{
		EffectMode = 0;
	}

	/// <summary>
	/// Unlike ResetToIdleDirect, this leaves VelocityX at 1, so the next state-0 tick moves X by
	/// one before that tick's velocity rule applies.
	/// </summary>
	public void ResetToIdle()
	{
		CurrentState = 0;
		VelocityX = 1;
		VelocityY = 0;
	}

	public void RequestChargeTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -82)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestFollowAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 105)
		{
			CurrentState = 1;
			DestinationX = x - GameScreen2.ScreenWidth / 4;
			DestinationY = y - GameScreen2.ScreenHeight / 5;
		}
	}

	/// <summary>
	/// Passes the drawer the negation of its own GetHalfOffsetX and ComputeScaledOffsetY values
	/// through AccumulateOffset. No state of this class is used.
	/// </summary>
	public static void ReflectExtentOntoTarget(UiDrawer graphics)
	{
		graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
	}

	/// <summary>
	/// Starts mode 1, which TickMovement, TickDash and TickHover treat as random jitter.
	/// </summary>
	public static void SetEffectModeOneC()
	{
		EffectMode = 1;
	}

	public static void SetEffectModeOne()
	{
		EffectMode = 1;
	}

	public static void ClearEffectMode()
	{
		EffectMode = 0;
	}

	/// <summary>
	/// Clears EffectMode only; EffectTimer keeps its count.
	/// </summary>
	public static void ClearEffectTimer()
	{
		EffectMode = 0;
	}

	public static void ClearEffectModeC()
	{
		EffectMode = 0;
	}

	public static void ClearEffectModeD()
	{
		EffectMode = 0;
	}

	public static void ClearEffectModeE()
	{
		EffectMode = 0;
	}

	public static void SetEffectModeOneB()
	{
		EffectMode = 1;
	}

	/// <summary>
	/// Unguarded static write of a state value that no tick case matches, so only effects and the
	/// clamp act on the next tick.
	/// </summary>
	public static void ResetToBurrow()
	{
		CurrentState = -107;
	}

	public static void ResetToKnockback()
	{
		CurrentState = -49;
	}

	public static void ResetToRecoil()
	{
		CurrentState = 118;
	}

	public static void ResetToDormant()
	{
		CurrentState = -23;
	}

	public static void ReflectExtentOntoGuard(UiDrawer graphics)
	{
		graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
	}

	public void AssignPositionPair(int x, int y)
	{
		ActorController.PositionX = x;
		ActorController.PositionY = y;
	}

	public void RequestIdleTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 97)
		{
			CurrentState = 0;
			TargetProjectile = target;
		}
	}

	public void RequestSwingTargetE(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -49)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestSwingTargetF(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 126)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestSwingTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 100)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestRecoilTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 31)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Passes the negated shared position to the drawer's AccumulateOffsetScaled. The value used is
	/// whatever the last tick, clamp or position setter left.
	/// </summary>
	public static void ReflectPositionOntoPad(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectPositionOntoHost(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectPositionOntoWall(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectPositionOntoGuard(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectPositionOntoTarget(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectPositionOntoBody(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	/// <summary>
	/// Clamps Y to the range minY to maxY - ScreenHeight and X to the range minX to maxX -
	/// ScreenWidth, treating the position as the view's minimum corner.
	/// </summary>
	public static void ClampPositionToRect(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		// With mapHeight 800 and ScreenHeight 320, a Y of 600 becomes 480. Lower limits are
		// applied first, so when the map is smaller than the screen the upper limit wins.
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			// PreviousY is synced only at this limit; the other three limits leave the previous
			// position alone.
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	/// <summary>
	/// Same clamp rules as ClampPositionToRect, including the PreviousY sync at the upper Y limit.
	/// </summary>
	public static void ClampPositionToBox(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	public static void ClampPositionToArea(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	public static void ClampPositionToScreen(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	/// <summary>
	/// The variant that TickMovement, TickDash and TickLunge call; its rules are the same as
	/// ClampPositionToRect.
	/// </summary>
	public static void ClampPositionToGrid(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	/// <summary>
	/// Uses the drawer's GetScaledHalfOffsetX rather than GetHalfOffsetX, unlike
	/// ReflectExtentOntoTarget and ReflectExtentOntoGuard.
	/// </summary>
	public static void ReflectExtentOntoWall(UiDrawer graphics)
	{
		graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), -graphics.ComputeScaledOffsetY());
	}

	public static void ReflectExtentOntoBody(UiDrawer graphics)
	{
		graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), -graphics.ComputeScaledOffsetY());
	}

	public static void ReflectPositionOnto(UiDrawer graphics)
	{
		graphics.AccumulateOffsetScaled(-PositionX, -PositionY);
	}

	public static void ReflectExtentOnto(UiDrawer graphics)
	{
		graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), -graphics.ComputeScaledOffsetY());
	}

	/// <summary>
	/// The clamp that TickHover calls, with the same rules as ClampPositionToRect.
	/// </summary>
	public static void ClampPositionToStage(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	/// <summary>
	/// The clamp that TickSwing calls, with the same rules as ClampPositionToRect.
	/// </summary>
	public static void ClampPositionToLevel(int minX, int maxX, int minY, int maxY)
	{
		if (PositionY < minY)
		{
			PositionY = minY;
		}
		if (PositionY > maxY - GameScreen2.ScreenHeight)
		{
			PositionY = maxY - GameScreen2.ScreenHeight;
			PreviousY = PositionY;
		}
		if (PositionX < minX)
		{
			PositionX = minX;
		}
		if (PositionX > maxX - GameScreen2.ScreenWidth)
		{
			PositionX = maxX - GameScreen2.ScreenWidth;
		}
	}

	/// <summary>
	/// Dividing by 1 subtracts the full screen width from x, so the stored destination sits one
	/// screen to the left of the point.
	/// </summary>
	public void RequestLungeAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 90)
		{
			CurrentState = 7;
			DestinationX = x - GameScreen2.ScreenWidth / 1;
			DestinationY = y - GameScreen2.ScreenHeight / 6;
		}
	}

	public void RequestHoldTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -31)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	public void RequestAimTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -122)
		{
			CurrentState = 3;
			TargetProjectile = target;
		}
	}

	public void RequestLungeTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -109)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestAimNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 3;
		}
	}

	/// <summary>
	/// Enters state 1, which follows GameBoard.players[FollowIndex]. The stored projectile is read
	/// only after a later switch to a projectile state.
	/// </summary>
	public void RequestFollowTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -82)
		{
			CurrentState = 1;
			TargetProjectile = target;
		}
	}

	public void RequestSwingTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -122)
		{
			CurrentState = 6;
			TargetProjectile = target;
		}
	}

	public void RequestSwingAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -65)
		{
			CurrentState = 6;
			DestinationX = x - GameScreen2.ScreenWidth / 7;
			DestinationY = y - GameScreen2.ScreenHeight / 8;
		}
	}

	public void RequestGuardTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 49)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	public void RequestSlideOnTarget(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 66)
		{
			CurrentState = 2;
			TargetProjectile = target;
		}
	}

	public void SelectIdleIndex(int index)
	{
		CurrentState = 0;
		FollowIndex = index;
	}

	/// <summary>
	/// Sets VelocityY to 1, but state-1 ticks do not read velocity. It moves the position only
	/// after a later switch to state 0 or 9.
	/// </summary>
	public void ResetToFollow()
	{
		CurrentState = 1;
		VelocityX = 0;
		VelocityY = 1;
	}

	/// <summary>
	/// Same half-screen centering as RequestHoldAt, but it enters state 4, whose ease variant
	/// differs per tick method.
	/// </summary>
	public void RequestPushAt(int x, int y)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 4;
			DestinationX = x - GameScreen2.ScreenWidth / 2;
			DestinationY = y - GameScreen2.ScreenHeight / 2;
		}
	}

	public void RequestChargeTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -26)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestRecoilTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 109)
		{
			CurrentState = 8;
			TargetProjectile = target;
		}
	}

	public void RequestSlideTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 9)
		{
			CurrentState = 2;
			TargetProjectile = target;
		}
	}

	public void RequestHoldTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -41)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	/// <summary>
	/// Enters state 0 without touching velocity, so any velocity still set keeps moving the
	/// position on the next tick.
	/// </summary>
	public void RequestIdleNow()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 115)
		{
			CurrentState = 0;
		}
	}

	public void RequestChargeTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 71)
		{
			CurrentState = 7;
			TargetProjectile = target;
		}
	}

	public void RequestFollowTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -41)
		{
			CurrentState = 1;
			TargetProjectile = target;
		}
	}

	public void RequestSlideTargetC(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -34)
		{
			CurrentState = 2;
			TargetProjectile = target;
		}
	}

	public void RequestHoldTargetE(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 43)
		{
			CurrentState = 5;
			TargetProjectile = target;
		}
	}

	public void RequestIdleTargetB(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != 0)
		{
			CurrentState = 0;
			TargetProjectile = target;
		}
	}

	public void RequestPushTargetD(Projectile target)
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -127)
		{
			CurrentState = 4;
			TargetProjectile = target;
		}
	}

	public void RequestHoldNowB()
	{
		if (GameMain.ServerScreen.IsMoving || CurrentState != -22)
		{
			CurrentState = 5;
		}
	}

	/// <summary>
	/// Stores the index while entering state 0, like SelectIdleIndex.
	/// </summary>
	public void SelectIdleIndexC(int index)
	{
		CurrentState = 0;
		FollowIndex = index;
	}
}
