/*
 * Models one short-lived battle effect (smoke puffs, thrown debris, rising particle clusters, a
 * homing bat, a spinning sprite or a laser beam) whose behaviour is chosen by the sbyte kind set
 * in one of four constructors. Each live instance is advanced by UpdateSlidingByKind and drawn
 * through RenderDrawAlt and DrawAltByKind. It ends itself by calling
 * GameplayScreen.SceneTimer.RemoveTileObject(this) once a frame, tick, distance or map-height
 * limit is met; the laser does this from its draw call. Images and StridedSegmentEmitter sprites
 * are static caches filled lazily per kind by LoadKindImage and the constructors, and emptied by
 * ClearItemImagesThree. The static PrimaryItems and SecondaryItems lists of BoardCell supply the
 * random looks of thrown kinds 2 and 3, with LoadRockImages providing their fallbacks and the star
 * image.
 */
using System;

public class BattleUnit
{
	/// <summary>
	/// Board cells whose Index is searched by ContainsItemId and whose Source image is picked at
	/// random for kind-2 units.
	/// </summary>
	public static ObjectList PrimaryItems = new ObjectList();

	/// <summary>
	/// Board cells searched by ContainsSecondaryItemId; the Layout sprite of a random entry is used
	/// for kind-3 units.
	/// </summary>
	public static ObjectList SecondaryItems = new ObjectList();

	/// <summary>
	/// Effect kinds stored in kind; the switches below test the same numbers as literals, so a
	/// renumbering here must be copied into them.
	/// </summary>
	public const sbyte KindSmoke = 0, KindBlackSmoke = 1, KindFlyA = 2, KindFlyB = 3, KindSegmentA = 4, KindSegmentB = 5, KindGroundA = 6, KindBlueSmoke = 7, KindLongga = 8, KindChuotBay = 9, KindGatRuiLong = 10, KindWater = 11, KindLacay = 12, KindBlueSmokeTwo = 13, KindGroundB = 14, KindKhoi = 15, KindBurst = 16, KindBat = 17, KindSegmentC = 18, KindSmokeTwo = 19, KindStar = 20, KindSmokeFire = 21, KindRotating = 22;
	
	/// <summary>
	/// Used throughout simply as the numbers 0 and 1, for loop starts, increments, resets and frame
	/// indexes, not only for phases.
	/// </summary>
	public const int PhaseIdle = 0, PhaseActive = 1;
	
	/// <summary>
	/// Segment sheet drawn for most kinds; usually one of the shared static caches, not an emitter
	/// owned by this unit.
	/// </summary>
	private StridedSegmentEmitter sprite;
	
	public static int instanceCount;
	
	private float x;
	
	private float y;
	
	/// <summary>
	/// Per-update movement for most kinds; kind 17 derives it from speed and heading instead.
	/// </summary>
	private float velocityX, velocityY;
	
	/// <summary>
	/// Y limit for particle kinds 4, 5 and 18: set 60 to 80 above the spawn y, and the unit is
	/// removed once any particle rises past it.
	/// </summary>
	private int ceilingY;
	
	/// <summary>
	/// Segment index passed to sprite.DrawSegment; each kind keeps it within its own range in
	/// UpdateSlidingByKind.
	/// </summary>
	private int frame;

	/// <summary>
	/// Shared tick count: AdvanceFrame paces frames with it, kinds 2 and 3 reuse it as the
	/// post-landing countdown, and kind 17 uses it for its wing cycle.
	/// </summary>
	private int tickCounter;
	
	private bool emitsSmoke;
	
	/// <summary>
	/// Counts calls to FireLightShot between spawns.
	/// </summary>
	private int smokeCounter;
	
	/// <summary>
	/// Set once a kind 2 or 3 unit touches collision while falling; from then on it stops moving
	/// and only counts down.
	/// </summary>
	private bool hasLanded;
	
	public bool isTargetable;
	
	/// <summary>
	/// Image drawn for kind 2, picked from PrimaryItems at construction.
	/// </summary>
	public Texture2 bodyImage;
	
	public sbyte kind;
	
	/// <summary>
	/// Origin of the laser beam; x and y hold its end point.
	/// </summary>
	private int laserStartX, laserStartY;
	
	private int particleCount;
	/// <summary>
	/// Per-particle positions for kinds 4, 5 and 18; both arrays and particleSize hold
	/// particleCount entries.
	/// </summary>
	private int[] particleX, particleY;
	
	private int[] particleSize;
	
	/// <summary>
	/// laserColor 0 or 1 selects the beam's edge tint and its starting length.
	/// </summary>
	private int particleFade, laserColor;
	
	/// <summary>
	/// Destination of the kind-17 unit, which removes itself within 16 px of it on both axes.
	/// </summary>
	public int targetX, targetY;

	/// <summary>
	///  Heading angle in degrees
	/// </summary>
	public int heading;
	
	/// <summary>
	/// Lifetime ticks for kind 22, which is removed on its 50th update.
	/// </summary>
	public int idleCounter;
	
	/// <summary>
	///  Current speed
	/// </summary>
	private int speed;
	
	/// <summary>
	/// Per-kind image cache, loaded on demand by LoadKindImage; EmptyImage, WindImage and StarImage
	/// are loaded only by LoadRockImages.
	/// </summary>
	public static Texture2 SmokeImage, SmokeTwoImage, SmokeFireImage, BlueSmokeImage, BlueSmokeTwoImage, KhoiImage, WaterImage, BlackSmokeImage, RocketImage, BatImage, LonggaImage, LacayImage, ChuotBayImage, GatRuiLongImage, LacayTwoImage, EmptyImage, WindImage, StarImage;
	
	/// <summary>
	/// Sprite caches built from those images on first use; PrimarySprite and SecondarySprite come
	/// from LoadRockImages.
	/// </summary>
	public static StridedSegmentEmitter PrimarySprite, SecondarySprite, SmokeSprite, SmokeTwoSprite, SmokeFireSprite, BlueSmokeSprite, BlueSmokeTwoSprite, KhoiSprite, WaterSprite, BlackSmokeSprite, RocketSprite, LonggaSprite, LacaySprite, ChuotBaySprite, GatRuiLongSprite, LacayTwoSprite;
	
	/// <summary>
	/// Kind 19 state: phaseCounter counts 10 updates of looping, then isReturning makes it play on
	/// to frame 7 and end.
	/// </summary>
	public bool isReturning;
	
	public int phaseCounter;
	
	private bool laserActive;
	
	/// <summary>
	/// Number of beam strips still to draw; each draw call removes one.
	/// </summary>
	private int laserLength;

	/// <summary>
	/// Classifies the direction to (toX,toY) as 0 when x falls and the horizontal gap dominates, 1
	/// when x rises and it dominates, 2 when y falls and the vertical gap is at least as large, 3
	/// when y rises and it is. The quadrant tests overlap on the axes, so a later test overwrites
	/// an earlier one; equal points end as 3. Example: from (0,0) to (5,-2) gives 5 &gt; 2, so 1;
	/// to (2,-5) gives 2.
	/// </summary>
	public static int ComputeQuadrantDirectionFour (int fromX, int fromY, int toX, int toY)
	{
		int a = 0, b = 1, f = 2, g = 3;
		int r = -1;
		if (toX >= fromX && toY <= fromY)
		{
			int du = toX - fromX;
			int dy = fromY - toY;
			r = du <= dy ? f : b;
		}
		if (toX >= fromX && toY >= fromY)
		{
			int dt = toX - fromX;
			int dy = toY - fromY;
			r = dt <= dy ? g : b;
		}
		if (toX <= fromX && toY <= fromY)
		{
			int dv = fromX - toX;
			int dy = fromY - toY;
			r = dv <= dy ? f : a;
		}
		if (toX <= fromX && toY >= fromY)
		{
			int dx = fromX - toX;
			int dy = toY - fromY;
			r = dx <= dy ? g : a;
		}
		return r;
	}
	
	/// <summary>
	/// Loads a kind's image only while its cache is null, so repeated calls cost nothing; kinds
	/// with no case here (2 to 6, 16, 18, 20) load nothing.
	/// </summary>
	public static void LoadKindImage (sbyte effectKind)
	{
		switch (effectKind)
		{
		case 0:
		if (SmokeImage == null)
		SmokeImage = GameMain.LoadImageAsset ("/eff/smoke.png");
			break;
		case 19:
		if (SmokeTwoImage == null)
		SmokeTwoImage = GameMain.LoadImageAsset ("/eff/smoke2.png");
			break;
		case 21:
		if (SmokeFireImage == null)
		SmokeFireImage = GameMain.LoadImageAsset ("/eff/smokeFire.png");
			break;
		case 7:
		if (BlueSmokeImage == null)
		BlueSmokeImage = GameMain.LoadImageAsset ("/eff/blueSmoke.png");
			break;
		case 13:
		if (BlueSmokeTwoImage == null)
		BlueSmokeTwoImage = GameMain.LoadImageAsset ("/eff/blueSmoke2.png");
			break;
		case 15:
		if (KhoiImage == null)
		KhoiImage = GameMain.LoadImageAsset ("/eff/khoi.png");
			break;
		case 11:
		if (WaterImage == null)
		WaterImage = GameMain.LoadImageAsset ("/eff/water.png");
			break;
		case 1:
		if (BlackSmokeImage == null)
		BlackSmokeImage = GameMain.LoadImageAsset ("/eff/blacksmoke.png");
			break;
		case 22:
		if (RocketImage == null)
		RocketImage = GameMain.LoadImageAsset ("/eff/locxoay2.png");
			break;
		case 17:
		if (BatImage == null)
		BatImage = GameMain.LoadImageAsset ("/eff/bat.png");
			break;
		case 8:
		if (LonggaImage == null)
		LonggaImage = GameMain.LoadImageAsset ("/eff/longga.png");
			break;
		case 12:
		if (LacayImage == null)
		LacayImage = GameMain.LoadImageAsset ("/eff/lacay.png");
			break;
		case 9:
		if (ChuotBayImage == null)
		ChuotBayImage = GameMain.LoadImageAsset ("/eff/chuotbay.png");
			break;
		case 10:
		if (GatRuiLongImage == null)
		GatRuiLongImage = GameMain.LoadImageAsset ("/eff/gatruilong.png");
			break;
		case 14:
		if (LacayTwoImage == null)
		LacayTwoImage = GameMain.LoadImageAsset ("/eff/lacay2.png");
			break;
		}
	}

	/// <summary>
	/// Steers toward the target and moves.
	/// </summary>
	public void SteerTowardTarget ()
	{
		float a = targetX - x;
		float b = targetY - y;
		// Within 16 px of the target on both axes the unit removes itself and does not move this
		// call.
		if (GameHelper.AbsoluteValueB ((int)a) < 16
		    && GameHelper.AbsoluteValueB ((int)b) < 16)
		{
			GameplayScreen.SceneTimer.RemoveTileObject (this);
			return;
		}
		int f = GameHelper.ComputeAngleDegrees ((int)a, (int)b);
		// Turning happens only when the target bearing is within 90 degrees of heading or farther
		// than 64 px (64 squared is 4096). Example: heading 90, bearing 100 gives a gap of 10 <
		// 15, so heading snaps to 100; bearing 200 at distance 100 gives a gap of 110, so it turns
		// +15 to 105.
		if (GameHelper.AbsoluteValueB (f - heading) < 90 || a * a + b * b > 4096)
		{
			if (GameHelper.AbsoluteValueB (f - heading) < 15)
			{
				heading = f;
			}
			else if (f - heading >= 0 && f - heading < 180 || f - heading < -180)
			{
				heading = GameHelper.WrapDegrees360 (heading + 15); // increase angle degree
			}
			else
			{
				heading = GameHelper.WrapDegrees360 (heading - 15); // decrease angle degree
			}
		}
		// Speed starts at 256 from the bat constructor and gains 1024 per call while below 8192,
		// so it settles at 8448 after eight calls.
		if (speed < 8192)
		{
			speed += 1024;
		}
		// Speed times the looked-up cosine or sine, shifted right 10 bits, gives the velocity.
		velocityX = speed * GameHelper.LookupCosineValueC (heading) >> 10;
		velocityY = speed * GameHelper.LookupSineValueC (heading) >> 10;
		// The step added to x and y is the remaining offset to the target plus the velocity,
		// shifted right 10 bits.
		a += velocityX;
		int g = (int)a >> 10;
		x += g;
		a = (int)a & 1023;
		b += velocityY;
		int r = (int)b >> 10;
		y += r;
		b = (int)b & 1023;
	}
	
	/// <summary>
	/// Linear scan of PrimaryItems by BoardCell.Index; returns false on an empty list.
	/// </summary>
	public static bool ContainsItemId (int index)
	{
		for (int a = PhaseIdle; a < PrimaryItems.LengthOrZero (); a++)
		{
			if (((BoardCell)PrimaryItems.ReadAt (a)).Index == index)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Builds a kind-17 unit homing from (startX,startY) to (destX,destY), starting at heading 90
	/// and speed 256; it gets a new emitter over BatImage rather than a cached one.
	/// </summary>
	public BattleUnit (int startX, int startY, int destX, int destY)
	{
		x = startX;
		y = startY;
		targetX = destX;
		targetY = destY;
		heading = 90;
		speed = 256;
		kind = 17;
		
		LoadKindImage (kind);
		sprite = new StridedSegmentEmitter (BatImage, 19, 19);
	}
	
	/// <summary>
	/// Advances frame by one on every second call while GameScreen2.ShouldBlink is false; blinking
	/// calls change nothing, so animation pauses rather than skips.
	/// </summary>
	private void AdvanceFrame ()
	{
		if (!GameScreen2.ShouldBlink())
		{
			tickCounter = PhaseActive + tickCounter;
			
			if (tickCounter > 1)
			{
				frame = PhaseActive + frame;
				tickCounter = PhaseIdle;
			}
		}
	}
	
	/// <summary>
	/// True for the two thrown kinds, 2 and 3.
	/// </summary>
	public bool IsLaunchKind ()
	{
		if (kind == 2 || kind == 3)
		return true;
		return false;
	}
	
	/// <summary>
	/// Same scan as ContainsItemId, over SecondaryItems.
	/// </summary>
	public static bool ContainsSecondaryItemId (int index)
	{
		for (int a = PhaseIdle; a < SecondaryItems.LengthOrZero (); a++)
		{
			if (((BoardCell)SecondaryItems.ReadAt (a)).Index == index)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Builds effects placed at a point: smoke-type sprites, the random laser (16), particle
	/// clusters (4, 5, 18) and the spinning kind 22. LoadKindImage must run before the switch,
	/// because each sprite cache is built from the image it loads.
	/// </summary>
	public BattleUnit (float x, float y, sbyte effectKind)
	{
		
		LoadKindImage (effectKind);
		
		this.x = x;
		
		this.y = y;
		
		ceilingY = (int)y - GameHelper.NextRandomOffset (60, 80);
		
		tickCounter = PhaseIdle;
		
		kind = effectKind;
		switch (effectKind)
		{
			case 0:
				if (SmokeSprite == null)
				{
					SmokeSprite = new StridedSegmentEmitter (SmokeImage, 14, 15);
				}
				sprite = SmokeSprite;
				break;
				
			case 19:
				
				frame = GameHelper.NextRandomOffset (0, 4);
				
				if (SmokeTwoSprite == null)
				{
					SmokeTwoSprite = new StridedSegmentEmitter (SmokeTwoImage, 14, 15);
				}
				sprite = SmokeTwoSprite;
				break;
			case 21:
				
				frame = GameHelper.NextRandomOffset (1, 2);
				
				if (SmokeFireSprite == null)
				{
					SmokeFireSprite = new StridedSegmentEmitter (SmokeFireImage, 14, 15);
				}
				sprite = SmokeFireSprite;
				break;
			case 7:
				
				if (BlueSmokeSprite == null)
				{
					BlueSmokeSprite = new StridedSegmentEmitter (BlueSmokeImage, 10, 10);
				}
				sprite = BlueSmokeSprite;
				break;
			case 13:
				
				if (BlueSmokeTwoSprite == null)
				{
					BlueSmokeTwoSprite = new StridedSegmentEmitter (BlueSmokeTwoImage, 10, 10);
				}
				sprite = BlueSmokeTwoSprite;
				break;
			case 15:
				
				if (KhoiSprite == null)
				{
					KhoiSprite = new StridedSegmentEmitter (KhoiImage, 27, 27);
				}
				sprite = KhoiSprite;
				break;
			case 11:
				
				if (WaterSprite == null)
				{
					WaterSprite = new StridedSegmentEmitter (WaterImage, 3, 3);
				}
				sprite = WaterSprite;
				break;
			case 1:
				
				if (BlackSmokeSprite == null)
				{
					BlackSmokeSprite = new StridedSegmentEmitter (BlackSmokeImage, 12, 13);
				}
				sprite = BlackSmokeSprite;
				break;
			case 16:
				
				// This laser starts at a random x across the screen span beginning at
				// ActorController.PositionX, at that actor's y, and ends at this unit's point.
				laserStartX = GameHelper.NextRandomOffset (ActorController.PositionX, ActorController.PositionX + GameMain.ScreenWidth);
				laserStartY = ActorController.PositionY;
				laserActive = true;
				break;
			case 4:
			case 5:
			case 18:
				// Particle budget: 10 (6 for kind 5), minus 4 normally or 6 while
				// BackgroundScene.IsPaused, floored at 3; the count is drawn between half of it
				// and it. Example: kind 4 unpaused gives 6, so a count from 3 to 6; kind 5 paused
				// gives 0, floored to 3.
				byte a = 10;
				if (effectKind == 5)
				{
					a = 6;
				}
				a = !BackgroundScene.IsPaused ? (byte)(a - 4) : (byte)(a - 6);
				if (a < 3)
				{
					a = 3;
				}
				particleCount = GameHelper.NextRandomOffset (a / 2, (int)a);
				// All particles share one drift: x follows GameplayScreen.TargetX / 12 and y gets
				// a negative step, so they rise toward ceilingY.
				velocityX = GameplayScreen.TargetX / 12;
				velocityY = GameHelper.NextRandomOffset (-3, -1);
				particleFade = 25;
				particleX = new int[particleCount];
				particleY = new int[particleCount];
				particleSize = new int[particleCount];
				// Particles scatter within b px in x and b/2 in y of the spawn point, with sizes
				// from 6 up to u; kind 5 uses a tighter 4 px and smaller sizes.
				int b = 20;
				int u = 16;
				if (effectKind == 5)
				{
					b = 4;
					u = 8;
				}
				for (int g = PhaseIdle; g < particleCount; g = PhaseActive + g)
				{
					particleX[g] = GameHelper.NextRandomOffset ((int)x - b, (int)x + b);
					particleY[g] = GameHelper.NextRandomOffset ((int)y - b / 2, (int)y + b / 2);
					particleSize[g] = GameHelper.NextRandomOffset (6, u);
				}
				break;
			case 22:
				
				if (RocketSprite == null)
				{
					RocketSprite = new StridedSegmentEmitter (RocketImage, 32, 32);
				}
				sprite = RocketSprite;
				break;
		}
	}
	
	/// <summary>
	/// Per-update step for each kind; a branch that ends the unit calls RemoveTileObject(this), and
	/// most return at once so the removed unit moves no further. Kinds with no case, such as the
	/// laser, do nothing here.
	/// </summary>
	public void UpdateSlidingByKind ()
	{
		sbyte a = kind;
		switch (a)
		{
			default:
				return;
			case 0:
			case 7:
			case 11:
			case 13:
			// Smoke kinds show frames 0 to 2, each for two unblinked updates, and are removed on
			// reaching frame 3.
			if (frame == 3)
			{
				GameplayScreen.SceneTimer.RemoveTileObject (this);
				return;
			}
			
			AdvanceFrame ();
			break;
			case 19:
			// Kind 19 loops frames 0 to 5 for 10 updates, then plays on once to frame 7 and is
			// removed.
			if (!isReturning)
			{
				phaseCounter = PhaseActive + phaseCounter;
				if (phaseCounter == 10)
				{
					phaseCounter = PhaseIdle;
					isReturning = true;
				}
				if (frame > 4)
				{
					frame = PhaseIdle;
				}
				// Frames advance on every 4th game frame when IsHighFps is true and every 2nd
				// otherwise.
				if (GameMain.FrameCounter % (GameScreen2.IsHighFps () ? 4 : 2) == PhaseIdle)
				{
					frame = PhaseActive + frame;
				}
			}
			else
			{
				if (GameMain.FrameCounter % (GameScreen2.IsHighFps () ? 4 : 2) == PhaseIdle)
				{
					if (frame == 7)
					{
						GameplayScreen.SceneTimer.RemoveTileObject (this);
						return;
					}
					frame = PhaseActive + frame;
				}
			}
			break;
			case 21:
			// Kind 21 advances every update from its random start frame and is removed at frame 7.
			if (frame == 7)
			{
				GameplayScreen.SceneTimer.RemoveTileObject (this);
				return;
			}
			frame = PhaseActive + frame;
			break;
			case 15:
			if (frame == 3)
			{
				GameplayScreen.SceneTimer.RemoveTileObject (this);
				return;
			}
			
			AdvanceFrame ();
			break;
			case 1:
			if (frame == 3)
			{
				GameplayScreen.SceneTimer.RemoveTileObject (this);
				return;
			}
			
			AdvanceFrame ();
			break;
			case 2:
			case 3:
			// In flight, kind 3 loops frames 0 to 3; the unit leaves once below
			// BattleMap.mapHeight, and with IsHighFps its movement and gravity (1 to 3 per update)
			// are halved.
			if (!hasLanded)
			{
				if (kind == 3)
				{
					AdvanceFrame ();
					if (frame > 3)
					{
						frame = PhaseIdle;
					}
				}
				if (y > BattleMap.mapHeight)
				{
					GameplayScreen.SceneTimer.RemoveTileObject (this);
					return;
				}
				x += velocityX * (GameScreen2.IsHighFps () ? 0.5f : PhaseActive);
				y += velocityY * (GameScreen2.IsHighFps () ? 0.5f : PhaseActive);
				velocityY += (GameScreen2.IsHighFps () ? 0.5f : PhaseActive) * GameHelper.NextRandomOffset (1, 3);
				StepPhysicsC ();
				if (emitsSmoke)
				{
					FireLightShot (PhaseActive);
				}
				// It lands only while falling faster than 1, so a unit moving upward through
				// collision keeps flying.
				if (GameplayScreen.CurrentInput.IsCollidingWith ((int)x, (int)y) && velocityY > 1)
					hasLanded = true;
			}
			else
			{
				// Landed units stay 100 updates, or go at once while the scene holds more than 50
				// tiles.
				tickCounter = PhaseActive + tickCounter;
				if (tickCounter == 100 || GameplayScreen.SceneTimer.Tiles.LengthOrZero () > 50)
					GameplayScreen.SceneTimer.RemoveTileObject (this);
			}
			break;
			case 20:
			// Star: plain fall with gravity 1 per update, removed below the map.
			if (y > BattleMap.mapHeight)
			{
				GameplayScreen.SceneTimer.RemoveTileObject (this);
				return;
			}
			x += velocityX;
			y += velocityY;
			velocityY++;
			break;
			case 4:
			case 5:
			case 18:
				// All particles move together; the first one found above ceilingY removes the
				// whole cluster. particleFade climbs 5 per update from 25 and stops at 255.
				for (int b = PhaseIdle; b < particleCount; b++)
				{
					particleX[b] += (int)velocityX;
					particleY[b] += (int)velocityY;
					if (particleY[b] < ceilingY)
					{
						GameplayScreen.SceneTimer.RemoveTileObject (this);
						return;
					}
				}
				particleFade += 5;
				if (particleFade > 255)
				{
					particleFade = 255;
				}
				break;
			case 6:
			case 8:
			case 12:
			case 14:
			// These kinds move only on unblinked updates; while falling they loop frames 0 to 3
			// and drift with GameplayScreen.TargetX / 20, while rising they hold frame 0. Downward
			// speed grows by 1 only while below 2.
			if (!GameScreen2.ShouldBlink())
			{
				AdvanceFrame ();
				if (velocityY > 0)
				{
					velocityX = GameplayScreen.TargetX / 20;
					if (frame > 3)
					{
						frame = PhaseIdle;
					}
				}
				else
				{
					frame = PhaseIdle;
				}
				if (y > BattleMap.mapHeight)
				{
					GameplayScreen.SceneTimer.RemoveTileObject (this);
					return;
				}
				x += velocityX;
				y += velocityY;
				if (velocityY < 2)
				{
					velocityY = PhaseActive + velocityY;
				}
			}
			break;
			case 9:
			case 10:
			// Kinds 9 and 10 fall with gravity 1 per unblinked update and no speed cap.
			if (!GameScreen2.ShouldBlink())
			{
				if (y > BattleMap.mapHeight)
				{
					GameplayScreen.SceneTimer.RemoveTileObject (this);
					return;
				}
				x += velocityX;
				y += velocityY;
				velocityY = PhaseActive + velocityY;
				StepPhysicsC ();
			}
			break;
			case 17:
				// Wing cycle: tickCounter runs 1 to 9 then 0, giving five updates on frame 0 and
				// five on frame 1.
				tickCounter = PhaseActive + tickCounter;
				if (tickCounter == 10)
				{
					tickCounter = PhaseIdle;
				}
				if (tickCounter < 5)
				{
					frame = PhaseIdle;
				}
				else
				{
					frame = PhaseActive;
				}
				SteerTowardTarget ();
				break;
			case 22:
			// Kind 22 loops frames 0 to 2, with frame 3 wrapped back at the start of the next
			// update.
			if (frame == 3)
			{
				frame = PhaseIdle;
			}
			idleCounter = PhaseActive + idleCounter;
			if (idleCounter == 50)
			{
				idleCounter = PhaseIdle;
				GameplayScreen.SceneTimer.RemoveTileObject (this);
			}
			
			AdvanceFrame ();
			break;
		}
	}
	
	/// <summary>
	/// Spawns one effect of the given kind at the unit's position through
	/// SceneTimer.SpawnTileFloatsB on every third call; the thrown kinds pass 1, the black smoke
	/// kind.
	/// </summary>
	public void FireLightShot (sbyte effectKind)
	{
		smokeCounter = PhaseActive + smokeCounter;
		if (smokeCounter > 2)
		{
			GameplayScreen.SceneTimer.SpawnTileFloatsB (x, y, effectKind);
			smokeCounter = PhaseIdle;
		}
	}
	
	/// <summary>
	/// Kinds 4, 5 and 18 have no case and draw nothing here. Sprite kinds draw segment frame at
	/// (x,y) with the half-width and half-height flags, while kind 22 passes the flag value 33.
	/// </summary>
	public void DrawAltByKind (UiDrawer graphics)
	{
		sbyte a = kind;
		switch (a)
		{
			default:
				return;
			case 0:
			case 1:
			case 7:
			case 13:
			case 15:
			case 19:
			case 21:
				sprite.DrawSegment (frame, x, y, PhaseIdle, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, graphics, false);
				break;
			case 2:
				graphics.DrawSpriteWithFlags (bodyImage, x, y, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, false);
				break;
			case 20:
				graphics.DrawSpriteWithFlags (StarImage, x, y, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, false);
				break;
			case 3:
				sprite.DrawSegment (frame, x, y, PhaseIdle, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, graphics, false);
				break;
			case 6:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 14:
				sprite.DrawSegment (frame, x, y, PhaseIdle, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, graphics, false);
				break;
			case 16:
			// Draws laserLength strips, each a line from the beam origin to (x,y) shifted in x by
			// its index minus half the length. Strips strictly between L/2 - L/4 and L/2 + L/4 get
			// tint 0xffffff, the rest the colour tint. Example: L = 25 gives 0xffffff on strips 7
			// to 17.
			if (laserActive)
			{
				for (int b = PhaseIdle; b < laserLength; b = PhaseActive + b)
				{
					if (b < laserLength / 2 + laserLength / 4 && b > laserLength / 2 - laserLength / 4)
					{
						graphics.SetTintOpaque (0xffffff);
					}
					else
					{
						if (laserColor == 1)
							graphics.SetTintOpaque (0x0af552);
						if (laserColor == PhaseIdle)
							graphics.SetTintOpaque (0xff4646);
					}
					graphics.SkipLayoutPass (laserStartX - laserLength / 2 + b, laserStartY, (int)x - laserLength / 2 + b, (int)y, false);
				}
				// The beam's lifetime is counted here, one strip per draw call, so a colour-0 beam
				// ends after 25 draws and is removed from the draw rather than from an update.
				laserLength--;
				if (laserLength <= PhaseIdle)
				{
					laserActive = false;
					GameplayScreen.SceneTimer.RemoveTileObject (this);
				}
			}
			break;
			case 17:
				sprite.DrawSegment (frame, x, y, PhaseIdle, UiDrawer.FlagHalfWidth | UiDrawer.FlagHalfHeight, graphics, false);
				break;
			case 22:
				sprite.DrawSegment (frame, x, y, PhaseIdle, 33, graphics, false);
				break;
		}
	}
	
	/// <summary>
	/// Builds a kind-16 beam from (fromX,fromY) to (toX,toY); the start is kept as integers and the
	/// end as floats.
	/// </summary>
	public BattleUnit (float fromX, float fromY, float toX, float toY, int laserColor)
	{
		laserStartX = (int)fromX;
		laserStartY = (int)fromY;
		
		x = toX;
		y = toY;
		
		this.laserColor = laserColor;
		
		tickCounter = PhaseIdle;
		
		kind = 16;
		laserActive = true;
		
		// Colour 0 starts 25 strips wide and colour 1 starts 15. Any other colour leaves the
		// length at 0, so the beam draws nothing and is removed on its first draw in
		// DrawAltByKind.
		if (laserColor == PhaseIdle)
		{
			laserLength = 25;
		}
		if (laserColor == PhaseActive)
		{
			laserLength = 15;
		}
	}
	
	/// <summary>
	///  Picks a random image from the primary items.
	/// </summary>
	public Texture2 PickRandomPrimaryItemImage ()
	{
		// With no primary items the rock image EmptyImage is returned, so LoadRockImages must have
		// run first; otherwise a random entry's Source is returned, or null for a null entry.
		if (PrimaryItems.LengthOrZero () == PhaseIdle)
		{
			return EmptyImage;
		}
		int i = GameHelper.NextRandomOffset (PhaseIdle, PrimaryItems.LengthOrZero ());
		GameHelper.LogDebugMessage ("random= " + i.ToString () + " vSize= " + PrimaryItems.LengthOrZero ().ToString ());
		if ((BoardCell)PrimaryItems.ReadAt (i) != null)
		return ((BoardCell)PrimaryItems.ReadAt (i)).Source;
		return null;
	}

	public void RenderDrawAlt (UiDrawer graphics)
	{
		DrawAltByKind (graphics);
	}

	/// <summary>
	///  Stone
	/// </summary>
	public static void LoadRockImages ()
	{
		// Unlike LoadKindImage, this reloads on every call without a null check and rebuilds both
		// sprites.
		EmptyImage = GameMain.LoadImageAsset ("/eff/rock1.png");
		WindImage = GameMain.LoadImageAsset ("/eff/rock2.png");
		StarImage = GameMain.LoadImageAsset ("/eff/star.png");
		PrimarySprite = new StridedSegmentEmitter (EmptyImage, 7, 6);
		SecondarySprite = new StridedSegmentEmitter (WindImage, 7, 7);
	}

	/// <summary>
	///  Picks a random sprite from the secondary items.
	/// </summary>
	public StridedSegmentEmitter PickSecondarySpriteOrDefault ()
	{
		// Returns SecondarySprite when the list is empty, else the Layout sprite of a random
		// entry, or null for a null entry.
		if (SecondaryItems.LengthOrZero () == PhaseIdle)
		{
			return SecondarySprite;
		}
		int i = GameHelper.NextRandomOffset (PhaseIdle, SecondaryItems.LengthOrZero ());
		if ((BoardCell)SecondaryItems.ReadAt (i) != null)
		return ((BoardCell)SecondaryItems.ReadAt (i)).Layout;
		return null;
	}
	
	/// <summary>
	/// Builds a moving unit with a per-update velocity: thrown kinds 2 and 3 take their look from
	/// the item lists, and kinds 8, 9, 10, 12 and 14 use cached sprites; other kinds get no sprite
	/// here.
	/// </summary>
	public BattleUnit (int x, int y, int velocityX, int velocityY, sbyte effectKind)
	{
		this.x = x;
		
		this.y = y;
		
		this.velocityX = velocityX;
		this.velocityY = velocityY;
		
		kind = effectKind;
		LoadKindImage (kind);
		
		if (effectKind == 3) {
			sprite = PickSecondarySpriteOrDefault ();
		} else if (effectKind == 2) {
			bodyImage = PickRandomPrimaryItemImage ();
		} else if (effectKind == 8) {
			if (LonggaSprite == null) {
				LonggaSprite = new StridedSegmentEmitter (LonggaImage, 16, 10);
			}
			sprite = LonggaSprite;
		} else if (effectKind == 12) {
			
			if (LacaySprite == null) {
				LacaySprite = new StridedSegmentEmitter (LacayImage, 8, 5);
			}
			sprite = LacaySprite;
		} else if (effectKind == 9) {
			
			if (ChuotBaySprite == null) {
				ChuotBaySprite = new StridedSegmentEmitter (ChuotBayImage, 22, 18);
			}
			sprite = ChuotBaySprite;
		} else if (effectKind == 10) {
			
			if (GatRuiLongSprite == null) {
				GatRuiLongSprite = new StridedSegmentEmitter (GatRuiLongImage, 19, 17);
			}
			sprite = GatRuiLongSprite;
		} else if (effectKind == 14) {
			
			if (LacayTwoSprite == null) {
				LacayTwoSprite = new StridedSegmentEmitter (LacayTwoImage, 16, 10);
			}
			sprite = LacayTwoSprite;
		}
		emitsSmoke = false;
	}
	
	public void StepPhysicsC ()
	{
	}
	
	/// <summary>
	/// Drops the per-kind images and sprites together so the next constructor reloads the image and
	/// rebuilds the sprite from it; clearing images alone would leave sprites built on the old
	/// ones. The rock images, StarImage, PrimarySprite and SecondarySprite are kept.
	/// </summary>
	public static void ClearItemImagesThree ()
	{
		SmokeImage = null;
		SmokeTwoImage = null;
		SmokeFireImage = null;
		BlueSmokeImage = null;
		BlueSmokeTwoImage = null;
		KhoiImage = null;
		WaterImage = null;
		BlackSmokeImage = null;
		RocketImage = null;
		BatImage = null;
		LonggaImage = null;
		LacayImage = null;
		ChuotBayImage = null;
		GatRuiLongImage = null;
		LacayTwoImage = null;
		SmokeSprite = null;
		SmokeTwoSprite = null;
		SmokeFireSprite = null;
		BlueSmokeSprite = null;
		BlueSmokeTwoSprite = null;
		KhoiSprite = null;
		WaterSprite = null;
		BlackSmokeSprite = null;
		RocketSprite = null;
		LonggaSprite = null;
		LacaySprite = null;
		ChuotBaySprite = null;
		GatRuiLongSprite = null;
		LacayTwoSprite = null;
	}
}
