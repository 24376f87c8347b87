/*
 * Runs a firing sequence. LoadPattern stores a pattern kind, its coordinate paths and a shot
 * count. TickLevel, called once per tick, starts each shot through StartShot, advances live
 * projectiles and spawns repeat volleys on a countdown. SpawnBullets turns a kind into Projectile
 * objects built from the stored paths. ProcessBulletRemoval counts each bullet off, records where
 * it landed and, after the last shot's last bullet, calls ResetStage and sends the records through
 * GameClient. The Start* methods only set static flags and coordinates, which TickLevel later
 * consumes by spawning a matching kind; since much state is static, all instances share it.
 */
using UnityEngine;

public class StageController
{
	/// <summary>
	/// TickLevel spawns the beam's bullet once BeamX reaches posX minus this value; for example,
	/// with posX 1000 it fires when BeamX reaches 835.
	/// </summary>
	public const int BeamHitRange = 165;

	/// <summary>
	/// StartBeam offsets BeamX by this from the given x, and StartShot's kind-4 case resets BeamX
	/// to it.
	/// </summary>
	public const int BeamStartX = 400;

	public const int BeamStartY = 320;

	/// <summary>
	/// Reference point of the controller: ProcessBulletRemoval moves it to a special shot's hit
	/// point or restores it for pattern 19, and StartAimedShot and the beam trigger measure from
	/// it.
	/// </summary>
	private int posX;

	private int posY;

	public static bool IsFiring = false;

	/// <summary>
	/// Despite the name, this counts bullet removals still expected in the current shot. StartShot
	/// sets it to the volley size, each kind-20 spawn adds one, and ProcessBulletRemoval subtracts
	/// one. StartShot also copies it into shotsLeftInBurst.
	/// </summary>
	public int ShotDelay;

	/// <summary>
	/// Shots not yet started. TickLevel subtracts one per StartShot, and the sequence ends only
	/// when both this and ShotDelay are at or below zero.
	/// </summary>
	public sbyte ShotsRemaining;

	/// <summary>
	/// Read by StartAimedSpiral to pick the spiral direction; no code in this class assigns it.
	/// </summary>
	public static int TargetAngle;

	public static sbyte ShotSpeed;

	private sbyte patternKind;

	private sbyte playerIndex;

	/// <summary>
	/// Ticks left until the next repeat volley. It is decremented only while isIdle is false and
	/// the pattern is not special.
	/// </summary>
	private sbyte shotCountdown = -1;

	/// <summary>
	/// Value the countdown is reloaded with. Only the repeating kinds 1, 10 (levels 0 and 1), 11,
	/// 33, 37, 43, 44 and 47 set it.
	/// </summary>
	private sbyte shotInterval = -1;

	/// <summary>
	/// Volleys still owed in the current shot, counting the one StartShot already spawned; repeats
	/// stop once it drops to 1.
	/// </summary>
	private int shotsLeftInBurst = 1;

	/// <summary>
	/// When true, no repeat volleys are pending and TickLevel may start the next shot instead.
	/// </summary>
	private bool isIdle = true;

	private int burstTimer;

	private int waveTimer;

	/// <summary>
	/// Beam state: isBeamActive moves and draws the beam, and beamHasFired limits it to one bullet
	/// until StartShot's kind-4 case clears it.
	/// </summary>
	private static bool isBeamActive;

	private static bool beamHasFired;

	private static bool isBurstActive;

	public static bool HasEffects;

	/// <summary>
	/// Pending requests set by the Start* methods; TickLevel clears each on the next tick and
	/// spawns the matching kind.
	/// </summary>
	private static bool isAimedShotPending;

	private static bool isShockPending;

	private static bool isWaveActive;

	private static bool isSpiralPending;

	private static bool isRingPending;

	/// <summary>
	/// Capacity of the four record arrays. ProcessBulletRemoval writes at BulletCount-1 without a
	/// bound check, so a shot must record at most 20 removals.
	/// </summary>
	private static int maxBullets = 20;

	public static int BulletCount = 0;

	/// <summary>
	/// Parallel arrays indexed by removal order. A value of -1 in all four marks a miss or an
	/// unused slot.
	/// </summary>
	public static int[] BulletXs = new int[StageController.maxBullets];

	public static int[] BulletYs = new int[StageController.maxBullets];

	public static int[] BulletAngles = new int[StageController.maxBullets];

	public static int[] BulletSpeeds = new int[StageController.maxBullets];

	public static Texture2 TimeWarningText;

	public int BulletId;

	private bool isDoubleShot;

	/// <summary>
	/// Pixels the beam advances per tick, halved when GameScreen2.IsHighFps is true.
	/// </summary>
	public static int BeamStep = 20;

	public static int BeamX;

	public static int BeamY;

	/// <summary>
	/// Holds RainColumn entries; TickLevel ticks them, Draw paints them and DecayEffects lowers
	/// their Depth.
	/// </summary>
	public static ObjectList EffectList = new ObjectList();

	/// <summary>
	/// While true, TickLevel will not start another shot. ProcessBulletRemoval sets it at sequence
	/// end for the owner matching ClickCount, and LoadPattern clears it.
	/// </summary>
	public static bool IsPaused = false;

	public static bool CanShoot = true;

	/// <summary>
	/// Holds Bounds entries, which TickLevel consumes one every third frame while IsHomingActive is
	/// set.
	/// </summary>
	public static ObjectList HomingBullets = new ObjectList();

	private static int burstX;

	private static int burstY;

	private static int lastEffectX;

	private static int lastEffectY;

	private static int aimedTargetX;

	private static int aimedTargetY;

	private static sbyte aimedSpeed;

	private static int aimedAngle;

	private static int aimedOffsetX;

	private static int aimedOffsetY;

	private static int shockX;

	private static int shockY;

	private static int waveX;

	private static int waveMode;

	private static int waveStartX;

	private static int waveStartY;

	private static int spiralFromX;

	private static int spiralFromY;

	private static int spiralToX;

	private static int spiralToY;

	private static int spiralDirection;

	private static int spiralAngle;

	private static int ringX;

	private static int ringY;

	private int shotCycle;

	/// <summary>
	/// Copy of posX/posY taken in LoadPattern, restored after each removal when the pattern kind is
	/// 19.
	/// </summary>
	private static int savedX;

	private static int savedY;

	/// <summary>
	/// One coordinate array per bullet, paired by index with yPaths. pathIndex marks the next
	/// unused pair for the kinds that consume them in order.
	/// </summary>
	private short[][] xPaths;

	private short[][] yPaths;

	public static int BonusPoints;

	/// <summary>
	/// Read only by kind 48, at the same index as the main paths.
	/// </summary>
	private short[][] extraXPaths;

	private short[][] extraYPaths;

	private int pathIndex;

	public static bool IsHomingActive;

	public sbyte Level;

	public static sbyte ShotMode;

	/// <summary>
	/// Set by LoadPattern only for kind 43. It switches repeat volleys from a countdown to a
	/// proximity check against the player.
	/// </summary>
	public static bool IsSpecialPattern;

	public ObjectList Bullets = new ObjectList();

	public sbyte ChatState;

	public static bool IsGameOver;

	private int gameOverTimer;

	/// <summary>
	/// Set by ResetStage and cleared by LoadPattern. While set, kind 18 spawns nothing.
	/// </summary>
	private bool isFinished;

	/// <summary>
	/// IsFiring is static, so constructing any instance clears it for every instance.
	/// </summary>
	public StageController()
	{
		StageController.IsFiring = false;
		this.ShotDelay = 0;
		this.ShotsRemaining = 0;
	}

	/// <summary>
	/// Ends the sequence: it clears the firing counters, marks the pattern finished, decays effects
	/// and restarts the GameMain timer at zero.
	/// </summary>
	public void ResetStage()
	{
		StageController.IsFiring = false;
		this.ShotDelay = 0;
		this.ShotsRemaining = 0;
		this.isFinished = true;
		Character.IsDead = false;
		this.DecayEffects();
		GameHelper.LogDebugMessage("END SHOOT");
		GameMain.IsTimerActive = true;
		GameMain.TimerTicks = 0;
		Character.IsBannerActive = true;
	}

	/// <summary>
	/// Adds a style-3 RainColumn, whereas AddExplosion uses style 4; both remember the last effect
	/// position.
	/// </summary>
	public void SpawnFlashEffect(int x, int y)
	{
		StageController.EffectList.Attach(new RainColumn(x, y, (sbyte)3));
		StageController.lastEffectX = x;
		StageController.lastEffectY = y;
	}

	/// <summary>
	/// Must run before TickLevel can start shots, because it arms IsFiring and ShotsRemaining and
	/// clears IsPaused. pathIndex restarts at 0, so each load replays its paths from the first.
	/// </summary>
	public void LoadPattern(sbyte level, sbyte playerIndex, sbyte kind, short[][] xPaths, short[][] yPaths, sbyte shots, sbyte shotMode, short[][] extraXPaths, short[][] extraYPaths, int bulletId)
	{
		this.patternKind = kind;
		this.xPaths = xPaths;
		this.yPaths = yPaths;
		this.extraXPaths = extraXPaths;
		this.extraYPaths = extraYPaths;
		this.Level = level;
		this.BulletId = bulletId;
		StageController.savedX = this.posX;
		StageController.savedY = this.posY;
		this.playerIndex = playerIndex;
		StageController.ShotMode = shotMode;
		StageController.IsFiring = true;
		this.ShotsRemaining = shots;
		if (this.ShotsRemaining == 2)
		{
			this.isDoubleShot = true;
		}
		this.shotCycle = 1;
		this.pathIndex = 0;
		StageController.IsPaused = false;
		StageController.CanShoot = true;
		this.isFinished = false;
		StageController.IsSpecialPattern = false;
		if (kind == 43)
		{
			StageController.IsSpecialPattern = true;
		}
	}

	private void SpawnBullets(sbyte kind)
	{
		GameHelper.LogDebugMessage(string.Concat(new string[]
		{
			this.ShotDelay.ToString(),
			" ************** ",
			this.pathIndex.ToString()
		}));
		// Once every path is used, the call ends the stage instead of spawning. The check runs
		// only on entry, so multi-bullet kinds need enough paths beyond pathIndex for the whole
		// volley.
		if (this.pathIndex == this.xPaths.Length)
		{
			this.ResetStage();
		}
		else
		{
			// The type check is exact, so subclasses of PlayerCharacter are not matched. For a
			// PlayerCharacter with ExplosionType 2 or 1, kind 59 or 60 replaces the requested kind
			// and uses one path.
			if (GameBoard.players[this.playerIndex] != null && GameBoard.players[this.playerIndex].GetType() == typeof(PlayerCharacter))
			{
				if (GameBoard.players[this.playerIndex].ExplosionType == 2)
				{
					this.Bullets.Attach(new Projectile(59, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
					this.pathIndex += 1;
					return;
				}
				if (GameBoard.players[this.playerIndex].ExplosionType == 1)
				{
					this.Bullets.Attach(new Projectile(60, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
					this.pathIndex += 1;
					return;
				}
			}
			switch (kind)
			{
			case 0:
			case 49:
			{
				// Sequential kinds use the path at pathIndex and advance by one, so successive
				// calls walk through the arrays.
				Projectile item = new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId);
				this.Bullets.Attach(item);
				this.pathIndex += 1;
				return;
			}
			case 1:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 2:
			{
				// Kind 2 fires 3 bullets at level 0 and 7 otherwise from consecutive paths. For
				// example, at pathIndex 0 and level 1 it uses paths 0 to 6 and leaves pathIndex at
				// 7.
				int num = (this.Level == 0) ? 3 : 7;
				for (int i = 0; i < num; i++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[i + this.pathIndex], this.yPaths[i + this.pathIndex], this.playerIndex, this.BulletId));
				}
				this.pathIndex += num;
				return;
			}
			case 56:
			{
				for (int r = 0; r < 3; r++)
				{
					// Kind 56 is like kind 2 but always fires three bullets and omits BulletId.
					this.Bullets.Attach(new Projectile(kind, this.xPaths[r + this.pathIndex], this.yPaths[r + this.pathIndex], this.playerIndex));
				}
				this.pathIndex += 3;
				return;
			}
			case 3:
				// Fixed-index kinds such as this one always reuse the same path and leave
				// pathIndex unchanged. This kind also clears GameplayScreen.IsLocked.
				this.Bullets.Attach(new Projectile(kind, this.xPaths[1], this.yPaths[1], this.playerIndex));
				GameplayScreen.IsLocked = false;
				return;
			case 4:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 5:
			case 36:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 6:
			{
				// Kind 6 always uses paths 0 to 2, regardless of pathIndex.
				for (int j = 0; j < 3; j++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[j], this.yPaths[j], this.playerIndex, this.BulletId));
				}
				return;
			}
			case 7:
			case 31:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 8:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 9:
			{
				for (int num2 = 0; num2 < 4; num2++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[num2 + this.pathIndex], this.yPaths[num2 + this.pathIndex], this.playerIndex, this.BulletId));
				}
				this.pathIndex += 4;
				return;
			}
			case 10:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 11:
				GameHelper.LogDebugMessage(string.Concat(new string[]
				{
					"ID BULLET= ",
					this.BulletId.ToString(),
					" @@@@@ bIndex=",
					this.pathIndex.ToString(),
					" //// xP len=",
					this.xPaths.Length.ToString(),
					" , ",
					this.yPaths.Length.ToString()
				}));
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 12:
			{
				// Kinds 12, 24, 27 and 29 fire paths 1 to 6, 1 to 7, 1 to 4 and 1 to 13, skipping
				// path 0.
				for (int k = 1; k <= 6; k++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[k], this.yPaths[k], this.playerIndex));
				}
				return;
			}
			case 13:
			case 17:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 14:
			case 40:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 15:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[1], this.yPaths[1], this.playerIndex));
				return;
			case 16:
				this.Bullets.Attach(new Projectile(16, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 18:
				// Fires three consecutive paths and advances by three, but only while the pattern
				// is not finished.
				if (!this.isFinished)
				{
					for (int l = 0; l < 3; l++)
					{
						this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
						this.pathIndex += 1;
					}
				}
				return;
			case 19:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 20:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex));
				// Adding one to ShotDelay makes ProcessBulletRemoval wait for this extra bullet
				// before the shot can end.
				this.ShotDelay++;
				this.pathIndex += 1;
				return;
			case 21:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.BulletId));
				this.pathIndex += 1;
				return;
			case 22:
				// Uses the current path but does not advance, so repeated calls reuse the same
				// path.
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex));
				return;
			case 23:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 24:
			{
				for (int m = 1; m <= 7; m++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[m], this.yPaths[m], this.playerIndex));
				}
				return;
			}
			case 25:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 26:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 27:
			{
				for (int n = 1; n <= 4; n++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[n], this.yPaths[n], this.playerIndex));
				}
				return;
			}
			case 28:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 29:
			{
				for (int num3 = 1; num3 <= 13; num3++)
				{
					this.Bullets.Attach(new Projectile(kind, this.xPaths[num3], this.yPaths[num3], this.playerIndex));
				}
				return;
			}
			case 30:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[0], this.yPaths[0], this.playerIndex));
				return;
			case 32:
			case 34:
			case 35:
			case 37:
			case 41:
			case 42:
			case 45:
			case 50:
			case 51:
			case 52:
			case 54:
			case 55:
			case 57:
			case 58:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex));
				this.pathIndex += 1;
				return;
			case 33:
			case 44:
			case 47:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex));
				this.pathIndex += 1;
				return;
			case 43:
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex));
				this.pathIndex += 1;
				return;
			case 48:
				// The only kind that also passes the extra path arrays to its Projectile.
				this.Bullets.Attach(new Projectile(kind, this.xPaths[this.pathIndex], this.yPaths[this.pathIndex], this.playerIndex, this.extraXPaths[this.pathIndex], this.extraYPaths[this.pathIndex]));
				this.pathIndex += 1;
				return;
			default:
				return;
			}
		}
	}

	/// <summary>
	/// Places the beam 400 left of and 320 above the point and holds the player 180 left of it.
	/// TickLevel then moves the beam right until it passes posX - BeamHitRange.
	/// </summary>
	public void StartBeam(int x, int y)
	{
		StageController.isBeamActive = true;
		StageController.BeamX = x - StageController.BeamStartX;
		StageController.BeamY = y - StageController.BeamStartY;
		GameplayScreen.CurrentPlayer.RequestHoldAt(x - 180, y - StageController.BeamStartY);
		GameplayScreen.IsLocked = false;
	}

	/// <summary>
	/// Lowers every effect's Depth by one. HasEffects is refreshed only in TickLevel, so this
	/// reflects the list as it was on the last tick.
	/// </summary>
	public void DecayEffects()
	{
		if (StageController.HasEffects)
		{
			for (int i = 0; i < StageController.EffectList.LengthOrZero(); i++)
			{
				((RainColumn)StageController.EffectList.ReadAt(i)).Depth--;
			}
		}
	}

	/// <summary>
	/// Stores the target and queues kind 18 for the next TickLevel. The angle is measured from
	/// posX/posY toward the target.
	/// </summary>
	public void StartAimedShot(int startX, int startY, int x, int y, int width, int height, int speed, int angle)
	{
		StageController.isAimedShotPending = true;
		StageController.aimedTargetX = x;
		StageController.aimedTargetY = y;
		StageController.aimedOffsetX = 0;
		StageController.aimedOffsetY = 0;
		StageController.aimedSpeed = (sbyte)speed;
		int dx = this.posX - x;
		int dy = this.posY - y;
		int num = GameHelper.ComputeAngleDegrees(dx, dy);
		// This overwrites the speed stored above, so half the given speed is what is kept.
		StageController.aimedSpeed = (sbyte)(speed / 2);
		// For example, if ComputeAngleDegrees returns 30 and angle is 10, aimedAngle becomes 180 -
		// 40 = 140.
		StageController.aimedAngle = 180 - (angle + num);
	}

	/// <summary>
	/// Called once per finished bullet. It moves the player's target to the next bullet, records
	/// the landing, counts down ShotDelay and, after the last shot's final removal, resets the
	/// stage and sends the records.
	/// </summary>
	public void ProcessBulletRemoval(Projectile bullet, bool hit, int x, int y, int angle, int speed, sbyte ownerIndex)
	{
		this.Bullets.Detach(bullet);
		// The front remaining bullet is passed on, except kinds 19 and 43; kind 29 goes to
		// RequestRecoilTargetE and the rest to RequestSlideTargetB.
		if (this.Bullets.LengthOrZero() > 0)
		{
			Projectile next = (Projectile)this.Bullets.ReadAt(0);
			if (next.Kind != 19 && next.Kind != 43)
			{
				if (next.Kind == 29)
				{
					GameplayScreen.CurrentPlayer.RequestRecoilTargetE(next);
				}
				else
				{
					GameplayScreen.CurrentPlayer.RequestSlideTargetB(next);
				}
			}
		}
		// Special shots are recorded only under pattern 14. A miss stores -1 in all four arrays.
		if (!Projectile.IsSpecialShot(bullet.Kind) || this.patternKind == 14)
		{
			StageController.BulletCount++;
			int num = StageController.BulletCount - 1;
			if (hit)
			{
				StageController.BulletXs[num] = x;
				StageController.BulletYs[num] = y;
				StageController.BulletAngles[num] = angle;
				StageController.BulletSpeeds[num] = speed;
			}
			else
			{
				StageController.BulletXs[num] = -1;
				StageController.BulletYs[num] = -1;
				StageController.BulletAngles[num] = -1;
				StageController.BulletSpeeds[num] = -1;
			}
		}
		// A special shot's hit moves posX/posY there. A miss forces ShotDelay to 1, so the
		// decrement below takes it to 0 and this removal ends the shot.
		if (Projectile.IsSpecialShot(bullet.Kind))
		{
			if (hit)
			{
				this.posX = x;
				this.posY = y;
			}
			else
			{
				this.ShotDelay = 1;
			}
		}
		// Pattern 19 puts the position back to where it was at LoadPattern, undoing any move made
		// above.
		if (this.patternKind == 19)
		{
			this.posX = StageController.savedX;
			this.posY = StageController.savedY;
		}
		// The sequence ends only here, once this removal brings ShotDelay to zero and no shots
		// remain. If shots remain, TickLevel starts the next one once the list is empty.
		this.ShotDelay--;
		if (this.ShotDelay <= 0 && this.ShotsRemaining <= 0)
		{
			this.ShotDelay = 0;
			this.ShotsRemaining = 0;
			// Only the owner whose index equals ClickCount gets IsPaused, which stops further
			// shots until LoadPattern.
			if (ownerIndex == GameplayScreen.ClickCount)
			{
				StageController.IsPaused = true;
				StageController.CanShoot = true;
			}
			// ShotsRemaining was zeroed just above, so this branch always runs. It returns a
			// PlayerCharacter owner to State 0.
			if (this.ShotsRemaining == 0)
			{
				this.ResetStage();
				if (GameBoard.players[ownerIndex] != null && GameBoard.players[ownerIndex].GetType() == typeof(PlayerCharacter))
				{
					GameBoard.players[ownerIndex].State = 0;
				}
			}
			GameHelper.ReservedHookA();
			// Sends only the count, angles and speeds. Because StartShot resets BulletCount, these
			// hold records from the latest shot only.
			GameClient.GetInstance().SendCoordinateArrays((sbyte)StageController.BulletCount, StageController.BulletAngles, StageController.BulletSpeeds);
		}
		GameHelper.LogDebugMessage(string.Concat(new string[]
		{
			"REMOVE ",
			this.Bullets.LengthOrZero().ToString(),
			" nBull= ",
			this.ShotDelay.ToString(),
			" nBoom= ",
			StageController.BulletCount.ToString()
		}));
	}

	/// <summary>
	/// Linear scan that returns true if any live bullet has Kind 20, the kind spawned for a pending
	/// shock.
	/// </summary>
	public bool HasHomingBullet()
	{
		for (int i = 0; i < this.Bullets.LengthOrZero(); i++)
		{
			if (((Projectile)this.Bullets.ReadAt(i)).Kind == 20)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Moves the reference point 500 above the given y and fires kind 12, which needs at least
	/// seven paths.
	/// </summary>
	public void ResetToPosition(int x, int y)
	{
		this.posX = x;
		this.posY = y - 500;
		this.SpawnBullets(12);
	}

	/// <summary>
	/// ProcessBulletRemoval detaches from the same list, so the front bullet is taken each time
	/// until the list is empty.
	/// </summary>
	public void ApplyToAllBullets(int x, int y, int angle, int speed, sbyte ownerIndex)
	{
		while (this.Bullets.LengthOrZero() > 0)
		{
			Projectile bullet = (Projectile)this.Bullets.ReadAt(0);
			// Every bullet is recorded as a hit at the same point, angle and speed. If ShotDelay
			// reaches zero partway, ResetStage runs, yet the loop still empties the list.
			this.ProcessBulletRemoval(bullet, true, x, y, angle, speed, ownerIndex);
		}
	}

	/// <summary>
	/// The three wave starters differ only in the waveMode value stored, and the angle argument is
	/// not kept. Each spawns kind 24 twenty ticks later.
	/// </summary>
	public void StartWaveSequence(int x, int y, int angle)
	{
		StageController.isWaveActive = true;
		StageController.waveX = x;
		StageController.waveMode = -32;
		StageController.waveStartX = x;
		StageController.waveStartY = y;
	}

	/// <summary>
	/// Empties the effect list; HasEffects turns false on the next TickLevel.
	/// </summary>
	public static void ClearEffects()
	{
		StageController.EffectList.PurgeAll();
	}

	public void StartAltWave(int x, int y, int angle)
	{
		StageController.isWaveActive = true;
		StageController.waveX = x;
		StageController.waveMode = -94;
		StageController.waveStartX = x;
		StageController.waveStartY = y;
	}

	/// <summary>
	/// Paints bullets first, then the beam sprite, the burst column and the effects, so later items
	/// draw on top.
	/// </summary>
	public void Draw(UiDrawer drawer)
	{
		for (int i = 0; i < this.Bullets.LengthOrZero(); i++)
		{
			((Projectile)this.Bullets.ReadAt(i)).Draw(drawer);
		}
		if (StageController.isBeamActive)
		{
			// Adding FrameCounter % 3 shifts the sprite down by 0 to 2 pixels, cycling each frame.
			drawer.DrawSpriteWithFlags(StageController.TimeWarningText, StageController.BeamX, StageController.BeamY + GameMain.FrameCounter % 3, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, false);
		}
		// The column is drawn only while burstTimer is between 6 and 19. It is 4 wide and runs
		// from y = -100 down to burstY.
		if (StageController.isBurstActive && this.burstTimer > 5 && this.burstTimer < 20)
		{
			drawer.SetTintOpaque(16771821);
			drawer.DrawFilledRect(StageController.burstX - 2, -100, 4, StageController.burstY + 100, false);
		}
		if (StageController.HasEffects)
		{
			for (int j = 0; j < StageController.EffectList.LengthOrZero(); j++)
			{
				((RainColumn)StageController.EffectList.ReadAt(j)).PaintTintedFrom0BaseDirect(drawer);
			}
		}
	}

	/// <summary>
	/// Queues a burst: TickLevel counts 20 unblinking ticks, re-holds the player at y 100 on tick
	/// 10, then spawns kind 15 from path 1.
	/// </summary>
	public void StartBurst(int x, int y)
	{
		StageController.isBurstActive = true;
		StageController.burstX = x;
		StageController.burstY = y;
		GameplayScreen.CurrentPlayer.RequestHoldAt(x, y);
	}

	/// <summary>
	/// Queues kind 20 for the next tick. If either coordinate is -500 or lower, the player is not
	/// sent to the new bullet.
	/// </summary>
	public void StartShock(int x, int y)
	{
		StageController.isShockPending = true;
		StageController.shockX = x;
		StageController.shockY = y;
	}

	public void StartWaveVariant(int x, int y, int angle)
	{
		StageController.isWaveActive = true;
		StageController.waveX = x;
		StageController.waveMode = -30;
		StageController.waveStartX = x;
		StageController.waveStartY = y;
	}

	/// <summary>
	/// Starts one shot and is reached only from TickLevel when the bullet list is empty. It clears
	/// the records, spawns the first volley, sets ShotDelay to the volley's expected removals and
	/// arms the repeat countdown.
	/// </summary>
	private void StartShot()
	{
		GameHelper.LogDebugMessage("CReateBullet nShoot: " + this.ShotsRemaining.ToString());
		this.isIdle = true;
		// Clearing all 20 slots means each shot's records start fresh.
		StageController.BulletCount = 0;
		for (int i = 0; i < StageController.maxBullets; i++)
		{
			StageController.BulletXs[i] = -1;
			StageController.BulletYs[i] = -1;
			StageController.BulletAngles[i] = -1;
			StageController.BulletSpeeds[i] = -1;
		}
		GameHelper.LogDebugMessage("CReateBullet after nShoot: " + this.ShotsRemaining.ToString());
		// The volley must exist before the switch below, because the final step reads a bullet
		// from the list.
		this.SpawnBullets(this.patternKind);
		GameHelper.LogDebugMessage("CReateBullet xong");
		bool flag = true;
		int num = 0;
		// For example, kind 11 at level 0 sets ShotDelay 5 with interval 10: one bullet now and
		// four more, one every 10 ticks.
		switch (this.patternKind)
		{
		case 0:
		case 32:
		case 40:
		case 41:
		case 48:
		case 49:
			this.ShotDelay = 1;
			break;
		case 1:
			this.shotInterval = 10;
			this.isIdle = false;
			this.ShotDelay = ((this.Level != 0) ? 6 : 2);
			break;
		case 2:
			// For kinds 2 and 6, num selects the second bullet of the volley; for kind 6's three
			// bullets that is the middle one.
			num = 1;
			if (this.Level == 0)
			{
				this.ShotDelay = 3;
			}
			if (this.Level == 1)
			{
				this.ShotDelay = 7;
			}
			break;
		case 4:
			StageController.isBeamActive = false;
			StageController.beamHasFired = false;
			StageController.BeamX = StageController.BeamStartX;
			StageController.BeamY = StageController.BeamStep;
			this.ShotDelay = 2;
			break;
		case 5:
		case 36:
			this.ShotDelay = 1;
			break;
		case 6:
			num = 1;
			this.ShotDelay = 3;
			break;
		case 7:
		case 31:
			this.ShotDelay = 1;
			break;
		case 8:
			this.ShotDelay = 1;
			break;
		case 9:
			this.ShotDelay = 4;
			break;
		case 10:
			if (this.Level == 0 || this.Level == 1)
			{
				this.shotInterval = 10;
				this.isIdle = false;
				this.ShotDelay = 3;
			}
			break;
		case 11:
			this.shotInterval = 10;
			this.isIdle = false;
			this.ShotDelay = ((this.Level != 0) ? 10 : 5);
			break;
		case 16:
			this.ShotDelay = 7;
			break;
		case 14:
			this.ShotDelay = 2;
			break;
		case 13:
			this.ShotDelay = 1;
			break;
		case 19:
			this.ShotDelay = 1;
			break;
		case 23:
			this.ShotDelay = 8;
			break;
		case 26:
			this.ShotDelay = 5;
			break;
		case 17:
			this.ShotDelay = 1;
			break;
		case 28:
			this.ShotDelay = 14;
			break;
		case 30:
			this.ShotDelay = 1;
			break;
		case 21:
			this.ShotDelay = 1;
			break;
		case 25:
			this.ShotDelay = 1;
			break;
		case 22:
			this.ShotDelay = 1;
			break;
		case 33:
			this.shotInterval = 5;
			this.isIdle = false;
			this.ShotDelay = 5;
			break;
		case 34:
			this.ShotDelay = 1;
			break;
		case 35:
			this.ShotDelay = 1;
			break;
		case 37:
			this.shotInterval = 5;
			this.isIdle = false;
			this.ShotDelay = 4;
			break;
		case 42:
			this.ShotDelay = 1;
			break;
		case 43:
			this.shotInterval = 11;
			this.isIdle = false;
			this.ShotDelay = 10;
			break;
		case 44:
			this.shotInterval = 3;
			this.isIdle = false;
			this.ShotDelay = 15;
			break;
		case 45:
			this.ShotDelay = 1;
			break;
		case 47:
			this.shotInterval = 2;
			this.isIdle = false;
			this.ShotDelay = 5;
			break;
		case 51:
			this.ShotDelay = 1;
			break;
		case 50:
			this.ShotDelay = 1;
			break;
		case 52:
			this.ShotDelay = 1;
			break;
		case 58:
			this.ShotDelay = 1;
			break;
		case 54:
			this.ShotDelay = 1;
			break;
		case 55:
			this.ShotDelay = 1;
			break;
		case 56:
			this.ShotDelay = 3;
			break;
		case 57:
			this.ShotDelay = 1;
			break;
		case 59:
			this.ShotDelay = 2;
			break;
		}
		// flag is always true here, so every kind except 43 passes a bullet to
		// RequestSlideTargetB.
		if (flag && this.patternKind != 43)
		{
			GameplayScreen.CurrentPlayer.RequestSlideTargetB((Projectile)this.Bullets.ReadAt(num));
		}
		// The burst counter starts at ShotDelay. TickLevel counts it down to 1 and does not spawn
		// for the final unit, which matches the volley StartShot already fired.
		this.shotsLeftInBurst = this.ShotDelay;
		this.shotCountdown = this.shotInterval;
	}

	/// <summary>
	/// Draw uses this sprite for the beam, so it must be loaded before a beam is shown.
	/// </summary>
	public static void LoadFighterSprite()
	{
		StageController.TimeWarningText = GameMain.LoadImageAsset("/gui/fighter.png");
	}

	public void AddExplosion(int x, int y)
	{
		StageController.EffectList.Attach(new RainColumn(x, y, (sbyte)4));
		StageController.lastEffectX = x;
		StageController.lastEffectY = y;
	}

	/// <summary>
	/// Queues kind 29 for the next tick, which fires paths 1 to 13.
	/// </summary>
	public void StartRing(int x, int y)
	{
		StageController.isRingPending = true;
		StageController.ringX = x;
		StageController.ringY = y;
	}

	/// <summary>
	/// Per-tick driver. While IsGameOver is set, it only runs the countdown; otherwise it advances
	/// bullets, handles repeat volleys or a new shot, steps the beam, burst and effects, consumes
	/// pending flags and drains homing effects.
	/// </summary>
	public void TickLevel()
	{
		// The game-over pause lasts 36 ticks, during which bullets are not advanced.
		if (StageController.IsGameOver)
		{
			this.gameOverTimer++;
			if (this.gameOverTimer > 35)
			{
				StageController.IsGameOver = false;
				this.gameOverTimer = 0;
				if (!BackgroundScene.IsPaused)
				{
					GameBoard.GetActivePlayer().MFDMPPHILHO = true;
				}
			}
		}
		else
		{
			for (int i = 0; i < this.Bullets.LengthOrZero(); i++)
			{
				((Projectile)this.Bullets.ReadAt(i)).Advance();
			}
			if (!this.isIdle)
			{
				if (!StageController.IsSpecialPattern)
				{
					this.shotCountdown = (sbyte)(this.shotCountdown - 1);
					// Example: kind 1 at level 0 has shotsLeftInBurst 2. After 10 ticks it spawns
					// a second bullet and drops to 1, which makes it idle.
					if (this.shotCountdown == 0 && this.shotsLeftInBurst > 0)
					{
						this.SpawnBullets(this.patternKind);
						this.shotCountdown = this.shotInterval;
						this.shotsLeftInBurst--;
						if (this.shotsLeftInBurst <= 1)
						{
							this.isIdle = true;
							this.shotsLeftInBurst = 1;
						}
					}
				}
				else
				{
					// Special pattern 43 has no timer: it fires whenever the next path's first x
					// lies within 50 of the player's PosX.
					Character character = GameBoard.players[this.playerIndex];
					if (this.xPaths[this.pathIndex][0] <= character.PosX + 50 && this.xPaths[this.pathIndex][0] >= character.PosX - 50)
					{
						this.SpawnBullets(this.patternKind);
						this.shotsLeftInBurst--;
						if (this.shotsLeftInBurst <= 1)
						{
							this.isIdle = true;
							this.shotsLeftInBurst = 1;
						}
					}
				}
			}
			else if (this.Bullets.LengthOrZero() == 0 && this.ShotDelay <= 0 && this.ShotsRemaining > 0 && !StageController.IsPaused)
			{
				// A new shot starts only when no bullets are alive, the previous shot's removals
				// are all counted, shots remain and the controller is not paused.
				this.StartShot();
				this.ShotsRemaining = (sbyte)(this.ShotsRemaining - 1);
				// shotCycle wraps to 0 whenever it equals the shots still remaining.
				this.shotCycle++;
				if (this.shotCycle == this.ShotsRemaining)
				{
					this.shotCycle = 0;
				}
			}
			if (StageController.isBeamActive)
			{
				StageController.BeamX += ((!GameScreen2.IsHighFps()) ? StageController.BeamStep : (StageController.BeamStep / 2));
				// The beam spawns kind 3 once. It keeps moving until BeamX reaches the map width,
				// then stops.
				if (!StageController.beamHasFired && StageController.BeamX >= this.posX - StageController.BeamHitRange)
				{
					this.SpawnBullets(3);
					GameplayScreen.CurrentPlayer.RequestSlideTargetB((Projectile)this.Bullets.ReadAt(0));
					StageController.beamHasFired = true;
				}
				if (StageController.BeamX >= BattleMap.mapWidth)
				{
					StageController.isBeamActive = false;
				}
			}
			// The burst timer does not advance on ticks where ShouldBlink is true.
			if (StageController.isBurstActive && !GameScreen2.ShouldBlink())
			{
				this.burstTimer++;
				if (this.burstTimer == 10)
				{
					GameplayScreen.CurrentPlayer.RequestHoldAt(StageController.burstX, 100);
				}
				if (this.burstTimer == 20)
				{
					this.burstTimer = 0;
					StageController.isBurstActive = false;
					this.SpawnBullets(15);
					GameplayScreen.CurrentPlayer.RequestChargeTarget((Projectile)this.Bullets.ReadAt(0));
				}
			}
			// HasEffects is recomputed here each tick, and Draw and DecayEffects rely on it.
			if (StageController.EffectList.LengthOrZero() != 0)
			{
				StageController.HasEffects = true;
				for (int j = 0; j < StageController.EffectList.LengthOrZero(); j++)
				{
					((RainColumn)StageController.EffectList.ReadAt(j)).CountEvery2Max2From0Reset0();
				}
			}
			else
			{
				StageController.HasEffects = false;
			}
			if (StageController.isAimedShotPending)
			{
				StageController.isAimedShotPending = false;
				this.SpawnBullets(18);
				GameplayScreen.CurrentPlayer.RequestSlideTargetB((Projectile)this.Bullets.ReadAt(0));
			}
			if (StageController.isShockPending)
			{
				StageController.isShockPending = false;
				this.SpawnBullets(20);
				// The shock's x and y are checked before the last bullet, the kind-20 one just
				// added, is followed.
				if (StageController.shockX > -500 && StageController.shockY > -500)
				{
					GameplayScreen.CurrentPlayer.RequestSlideTargetB((Projectile)this.Bullets.ReadAt(this.Bullets.LengthOrZero() - 1));
				}
			}
			if (StageController.isWaveActive)
			{
				this.waveTimer++;
				if (this.waveTimer == 20)
				{
					this.waveTimer = 0;
					StageController.isWaveActive = false;
					this.SpawnBullets(24);
					GameplayScreen.CurrentPlayer.RequestSwingTargetD((Projectile)this.Bullets.ReadAt(0));
				}
			}
			if (StageController.isSpiralPending)
			{
				StageController.isSpiralPending = false;
				this.SpawnBullets(27);
				GameplayScreen.CurrentPlayer.RequestSlideTargetB((Projectile)this.Bullets.ReadAt(0));
			}
			if (StageController.isRingPending)
			{
				StageController.isRingPending = false;
				this.SpawnBullets(29);
				GameplayScreen.CurrentPlayer.RequestRecoilTargetE((Projectile)this.Bullets.ReadAt(0));
			}
			// Runs every third frame. Each run takes one Bounds entry, adds tile floats for it and
			// creates three type-9 BattleEffects near its bottom-right corner, the latter two at
			// random offsets. The flag clears once the list is empty.
			if (StageController.IsHomingActive && GameMain.FrameCounter % 3 == 0)
			{
				if (StageController.HomingBullets.LengthOrZero() != 0)
				{
					Bounds bounds = (Bounds)StageController.HomingBullets.ReadAt(0);
					GameplayScreen.SceneTimer.AddTileFloatsA(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom, 1);
					int effectX = bounds.Right + GameHelper.NextRandomOffset(-35, 35);
					int effectY = bounds.Bottom + GameHelper.NextRandomOffset(-10, 10);
					new BattleEffect(bounds.Right, bounds.Bottom, 9);
					new BattleEffect(effectX, effectY, 9);
					new BattleEffect(effectX + GameHelper.NextRandomOffset(-30, 30), effectY + GameHelper.NextRandomOffset(-10, 10), 9);
					StageController.HomingBullets.Detach(bounds);
				}
				else
				{
					StageController.IsHomingActive = false;
				}
			}
		}
	}

	/// <summary>
	/// Queues kind 27 for the next tick and derives a direction from TargetAngle. For example, 45
	/// gives direction 1 and angle 45, while 120 gives direction -1 and angle 60.
	/// </summary>
	public void StartAimedSpiral(int fromX, int fromY, int toX, int toY)
	{
		StageController.isSpiralPending = true;
		StageController.spiralFromX = fromX;
		StageController.spiralFromY = fromY;
		StageController.spiralToX = toX;
		StageController.spiralToY = toY;
		StageController.spiralDirection = ((TargetAngle < 90 && TargetAngle > -90) ? 1 : -1);
		StageController.spiralAngle = ((StageController.spiralDirection <= 0) ? (180 - TargetAngle) : TargetAngle);
	}
}
