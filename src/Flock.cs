/// <summary>
/// Simulates and draws a set of ambient particles, either birds or snow, picked by the state given
/// to the constructor. Positions live in Bounds objects kept in an ObjectList and are stored in
/// tenths of a pixel. Execute advances the particles and Dispatch draws them relative to the
/// actor's position. A particle that leaves the visible band is moved to a random on-screen spot,
/// or removed once motion is stopped. The sprite emitters are static and built from the static
/// textures the first time a particle type is constructed, so one of the Load...Textures methods
/// must run before that.
/// </summary>
public class Flock : CommandHandlerBase {
	private const sbyte TypeNone = 0;

	private const sbyte TypeBird = 1;

	private const sbyte TypeSnow = 3;

	private sbyte CurrentState;

	private int particleCount;

	private bool stopped;

	private ObjectList particles = new ObjectList();

	private static StridedSegmentEmitter birdSprite;

	private static StridedSegmentEmitter snowSprite;

	private static Texture2 snowImage;

	private static Texture2 birdImage;

	public void Freeze() {
		stopped = true;
	}

	private void UpdateSnow() {
		// Wind blows left by 15 tenths per update when MinRoomSize is strictly between 90 and 270,
		// and right otherwise.
		bool towardLeft = GameplayScreen.MinRoomSize > 90 && GameplayScreen.MinRoomSize < 270;
		int drift = GameplayScreen.MaxRoomSize >> 3;
		// The PrimaryLink instance gets no vertical drift.
		if (this == GameplayScreen.PrimaryLink) {
			drift = 0;
		}
		for (int i = 0; i < particleCount; i++) {
			Bounds particle = (Bounds)particles.ReadAt(i);
			// Higher layers fall faster: Offset 0 moves 5 tenths per update, and Offset 2 moves
			// 15, plus drift.
			particle.Y += (particle.Offset + 1) * 5 + drift;
			particle.X += (particle.Offset + 1) * 2 + (towardLeft ? (-15) : 15);
			// The lower cutoff depends on the layer: Offset 0 respawns 90 pixels above the screen
			// bottom, and Offset 2 respawns 30 pixels above it.
			if (particle.Y / 10 > ActorController.PositionY + GameMain.ScreenHeight - (3 - particle.Offset) * 30) {
				Respawn(particle);
			}
			if (particle.Y / 10 < ActorController.PositionY - 200) {
				Respawn(particle);
			}
			WrapHorizontally(particle);
		}
	}

	private void WrapHorizontally(Bounds particle) {
		// With PositionX 600, Offset 0 gives 600*40/120 = 200 and Offset 2 gives 0, so deeper
		// layers scroll more slowly. A particle that goes past either edge jumps by the screen
		// width plus 20 pixels, in tenths.
		int parallax = ActorController.PositionX * ((2 - particle.Offset) * 20) / 120;
		if (particle.X / 10 + parallax < ActorController.PositionX - 10) {
			particle.X += (GameMain.ScreenWidth + 20) * 10;
		}
		if (particle.X / 10 + parallax > ActorController.PositionX + GameMain.ScreenWidth + 10) {
			particle.X -= (GameMain.ScreenWidth + 20) * 10;
		}
	}

	public static void LoadLowDetailTextures() {
		snowImage = GameMain.LoadImageAsset("Đồ họa thấp");
		birdImage = GameMain.LoadBannerImage(" !");
	}

	public static void LoadDefaultTextures() {
		snowImage = GameMain.LoadImageAsset("/tuyet.png");
		birdImage = GameMain.LoadImageAsset("/cobay.png");
	}

	public void HaltMotion() {
		stopped = true;
	}

	public void Thaw() {
		stopped = false;
	}

	public void SuspendMotion() {
		stopped = true;
	}

	public void ResumeMotion() {
		stopped = false;
	}

	private void DrawBirds(UiDrawer g) {
		for (int i = 0; i < particleCount; i++) {
			Bounds particle = (Bounds)particles.ReadAt(i);
			// Width counts up toward Gravity, so dividing it by Gravity/4 selects one of four
			// animation frames.
			birdSprite.DrawSegment(particle.Width / (particle.Gravity / 4), particle.X / 10 - ActorController.PositionX, particle.Y / 10 - ActorController.PositionY, 0, 3, g, false);
		}
	}

	public override void Dispatch(UiDrawer g) {
		// The clip reaches 200 pixels above the screen, so particles that are still above the top
		// edge are drawn.
		g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
		g.SetClipRect(0, -200, GameMain.ScreenWidth, 200 + GameMain.ScreenHeight);
		switch (CurrentState) {
		case 1:
			DrawBirds(g);
			break;
		case 3: {
			for (int i = 0; i < particleCount; i++) {
				Bounds particle = (Bounds)particles.ReadAt(i);
				// Particles with Offset 0 are not drawn. The DungeonData instance creates all of
				// its snow particles with Offset 0.
				if (particle.Offset > 0) {
					int parallax = ActorController.PositionX * ((2 - particle.Offset) * 20) / 120 - ActorController.PositionX;
					snowSprite.DrawSegment(particle.Offset, parallax + particle.X / 10, particle.Y / 10 - ActorController.PositionY, 2, 0, g, false);
				}
			}
			break;
		}
		}
	}

	public override void Execute() {
		switch (CurrentState) {
		case 1:
			UpdateBirds();
			break;
		case 3:
			UpdateSnow();
			break;
		}
	}

	private void UpdateBirds() {
		bool towardLeft = GameplayScreen.MinRoomSize > 90 && GameplayScreen.MinRoomSize < 270;
		int drift = GameplayScreen.MaxRoomSize >> 3;
		for (int i = 0; i < particleCount; i++) {
			Bounds particle = (Bounds)particles.ReadAt(i);
			particle.Y += 10 + drift;
			particle.X += particle.Speed * 10 + (towardLeft ? (-15) : 15);
			// Width is the flap animation counter and wraps back to 0 when it reaches Gravity.
			particle.Width++;
			if (particle.Width >= particle.Gravity) {
				particle.Width = 0;
			}
			// A bird respawns when it leaves the vertical band or moves more than HalfWidth past
			// either side of the screen.
			if (particle.Y / 10 > ActorController.PositionY + GameMain.ScreenHeight - (3 - particle.Offset) * 40 || particle.Y / 10 < ActorController.PositionY - 200 || particle.X / 10 < ActorController.PositionX - GameMain.HalfWidth || particle.X / 10 > ActorController.PositionX + GameMain.ScreenWidth + GameMain.HalfWidth) {
				// A burst is spawned only when the bird's Y is more than 24 pixels.
				if (particle.Y / 10 > 24) {
					SpawnBurst(particle.X / 10 + ActorController.PositionX, particle.Y / 10 + ActorController.PositionY);
				}
				Respawn(particle);
			}
		}
	}

	private void Respawn(Bounds particle) {
		// While motion is stopped, particles are removed instead of recycled, and particleCount
		// shrinks to match.
		if (stopped) {
			particles.Detach(particle);
			particleCount = particles.LengthOrZero();
		} else {
			// X is picked on a 5-pixel grid from 20 pixels left of the actor across the screen
			// width plus 40, then converted to tenths.
			particle.X = (ActorController.PositionX - 20 + GameHelper.NextRandomModulo((GameMain.ScreenWidth + 40) / 5) * 5) * 10;
			particle.Y = (ActorController.PositionY - GameMain.HalfHeight + GameHelper.NextRandomModulo(GameMain.ScreenHeight / 5) * 5) * 10;
			if (CurrentState == 3) {
				particle.Offset = GameHelper.NextRandomModulo(3);
			} else {
				particle.Offset = GameHelper.NextRandomModulo(4);
			}
		}
	}

	public void FreezeMotion() {
		stopped = true;
	}

	public Flock(sbyte state, bool isStopped, int count, int variant) {
		CurrentState = state;
		particleCount = count;
		// For birds the count is forced to 10 particles and particleCount is capped at that count,
		// so the loops cover only the first particleCount particles.
		switch (state) {
		case TypeBird:
			count = 10;
			if (particleCount > count) {
				particleCount = count;
			}
			if (birdSprite == null) {
				birdSprite = new StridedSegmentEmitter(birdImage, 16, 10);
			}
			break;
		case TypeSnow:
			if (snowSprite == null) {
				snowSprite = new StridedSegmentEmitter(snowImage, 5, 5);
			}
			break;
		}
		// The loop uses count, which for birds has been set to 10.
		for (int i = 0; i < count; i++) {
			Bounds particle = new Bounds((ActorController.PositionX - 20 + GameHelper.NextRandomModulo((GameMain.ScreenWidth + 40) / 5) * 5) * 10, (ActorController.PositionY - 20 + GameHelper.NextRandomModulo(GameMain.ScreenHeight / 5) * 5) * 10);
			if (state == TypeSnow) {
				if (this == GameplayScreen.DungeonData) {
					particle.Offset = 0;
				} else {
					particle.Offset = GameHelper.NextRandomModulo(2) + 1;
				}
			} else {
				particle.Offset = GameHelper.NextRandomModulo(4);
			}
			// Gravity also sets the length of the animation cycle.
			particle.Gravity = 16 + GameHelper.NextRandomModulo(3) * 4;
			particle.Speed = GameHelper.NextRandomOffset(-1, 1);
			particle.Width = GameHelper.NextRandomModulo(particle.Gravity);
			particles.Attach(particle);
		}
	}

	/// <summary>
	/// The relay draws a bird frame at the start point and decrements Gravity each time it
	/// completes.
	/// </summary>
	private void SpawnBurst(int startX, int startY) {
		Bounds body = new Bounds(startX, startY);
		body.Gravity = 200;
		body.Scale = GameHelper.NextRandomModulo(4);
		body.Source = new EventRelay();
		body.Source.DataReceived = delegate(UiDrawer g, int x, int y)
		{
			birdSprite.DrawSegment(body.Scale, startX, startY, 0, 3, g, false);
		};
		body.Source.Completed = delegate
		{
			body.Gravity--;
		};
	}
}
