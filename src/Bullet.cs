/*
 * Bullet objects play a tile animation taken from GameplayScreen.MapTiles and are registered with
 * CommandHandlerBase.Primary by the static spawn methods. Each spawn either fixes a position or
 * follows a Character. It also either repeats a set number of loops or runs until a deadline.
 * Execute advances the frame and removes the object once its loops or time run out, while Dispatch
 * draws the current frame.
 */
using UnityEngine;

public class Bullet : CommandHandlerBase
{
	public Room Sprite;

	private int frameIndex;

	private int offsetX;

	private int offsetY;

	private int PosX;

	private int PosY;

	private Character target;

	private short loops;

	/// <summary>
	/// A nonzero value selects time-limited mode in Execute, and zero selects loop-count mode.
	/// </summary>
	private long endTime;

	private int transform;

	public static void SpawnLooped(int spriteId, Character target, int loops)
	{
		Bullet battleBgBeam = new Bullet();
		// spriteId is one-based, so spriteId 1 reads MapTiles[0].
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.target = target;
		battleBgBeam.loops = (short)loops;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}

	public override void Execute()
	{
		// In timed mode frames wrap around endlessly, and removal happens only once the current
		// millisecond time passes endTime.
		if (this.endTime != 0L)
		{
			this.frameIndex++;
			if (this.frameIndex >= this.Sprite.Tiles.Length)
			{
				this.frameIndex = 0;
			}
			if (SessionUtility.GetUnixTimestampMs() - this.endTime > 0L)
			{
				CommandHandlerBase.Primary.RemoveItem(this);
			}
		}
		else
		{
			this.frameIndex++;
			if (this.frameIndex >= this.Sprite.Tiles.Length)
			{
				// Each completed pass costs one loop, so loops 2 plays the sequence twice before
				// removal, while 0 or 1 removes after the first pass.
				this.loops -= 1;
				if (this.loops <= 0)
				{
					CommandHandlerBase.Primary.RemoveItem(this);
				}
				else
				{
					this.frameIndex = 0;
				}
			}
		}
		if (GameMain.FrameCounter % 11 == 0 && this.target != null)
		{
			GameBoard.GetActivePlayer();
		}
	}

	public static void SpawnLooped(int spriteId, Character target, int loops, int transform)
	{
		Bullet battleBgBeam = new Bullet();
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.target = target;
		battleBgBeam.loops = (short)loops;
		battleBgBeam.transform = transform;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}

	public static void SpawnLooped(int spriteId, int x, int y, int loops, int transform)
	{
		Bullet battleBgBeam = new Bullet();
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.PosX = x;
		battleBgBeam.PosY = y;
		battleBgBeam.loops = (short)loops;
		battleBgBeam.transform = transform;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}

	public override void Dispatch(UiDrawer graphics)
	{
		// Following a target overwrites PosX and PosY on every draw, so the target's position
		// takes priority over any fixed coordinates.
		if (this.target != null)
		{
			this.PosX = this.target.PosX;
			this.PosY = this.target.PosY;
		}
		// The draw point is position plus offset plus the current frame's anchor, and the frame is
		// drawn only inside screen bounds.
		int id = this.PosX + this.offsetX + this.Sprite.Tiles[this.frameIndex].AnchorX2;
		int id2 = this.PosY + this.offsetY + this.Sprite.Tiles[this.frameIndex].AnchorY;
		if (GameMain.IsPointInScreenBounds(id, id2))
		{
			SpriteCache.DrawTileDefault(graphics, this.Sprite.Tiles[this.frameIndex].ImageIndex, id, id2, this.transform, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, false);
		}
	}

	public static void SpawnLooped(int spriteId, int x, int y, int loops)
	{
		Bullet battleBgBeam = new Bullet();
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.PosX = x;
		battleBgBeam.PosY = y;
		battleBgBeam.loops = (short)loops;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}

	public static void SpawnTimed(int spriteId, Character target, int seconds)
	{
		Bullet battleBgBeam = new Bullet();
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.target = target;
		// Seconds become milliseconds, so seconds 3 sets the deadline to now plus 3000.
		battleBgBeam.endTime = SessionUtility.GetUnixTimestampMs() + (long)seconds * 1000L;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}

	public Bullet()
	{
	}

	public static void SpawnTimed(int spriteId, int x, int y, int seconds)
	{
		Bullet battleBgBeam = new Bullet();
		battleBgBeam.Sprite = GameplayScreen.MapTiles[spriteId - 1];
		battleBgBeam.PosX = x;
		battleBgBeam.PosY = y;
		battleBgBeam.endTime = SessionUtility.GetUnixTimestampMs() + (long)seconds * 1000L;
		CommandHandlerBase.Primary.AddItem(battleBgBeam);
	}
}
