/*
 * Mob is a sprite actor of one of three kinds, picked by mobType in the constructor, which sets
 * its size, speed and animation frame count. Each tick, AdvanceRunning first honours a wait
 * countdown, then moves X by Speed in the facing direction and steps the animation. Type 0 also
 * keeps a MoveRange whose strip shrinks while the server screen is still. WanderWhenOff sends a
 * mob that has left the screen back to a random edge after a random wait. DrawCenterFlag3 and
 * PaintTilesBase draw the same layered sprites, taken from static textures shared by every Mob.
 */
using System;

public class Mob
{
	public const sbyte ModeIdle = 0;

	public const sbyte ModeWalk = 1;

	public const sbyte ModeAttack = 2;

	public static Texture2 PrimaryImage;

	public static Texture2 FrameImageA;

	public static Texture2 FrameImageB;

	public static Texture2 ShadowImage;

	public static Texture2 CaptionImage;

	public static Texture2 BadgeImage;

	public static Texture2 PortraitImage;

	public int X;

	public int Y;

	public int Width;

	public int Height;

	public int HalfWidth;

	public int HalfHeight;

	public int Speed;

	public static StridedSegmentEmitter EffectPlayer;

	private int waitTicks;

	/// <summary>
	/// Built only by the (direction, bottomY) constructor, and read for type 0 by AdvanceRunning
	/// and PaintTilesBase.
	/// </summary>
	public Mob.MoveRange Range;

	private int mobType;

	public bool IsActive;

	private int frame;

	private int frameCount;

	/// <summary>
	/// A value of 2 moves right (X grows) and any other value moves left; it is also passed to the
	/// draw calls as the sprite transform.
	/// </summary>
	private int direction;

	/// <summary>
	/// Counts 0 to 8 and wraps; drawing halves it, so EffectPlayer segments run 0 to 4.
	/// </summary>
	private int effectFrame;

	public const sbyte ModeRest = 0;

	public const sbyte ModeHurt = 2;

	public void SetPosition(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}

	/// <summary>
	/// Unknown types keep Width and Height at 0 and frameCount at 1. PortraitImage is loaded once
	/// and then shared by all type 2 mobs.
	/// </summary>
	public Mob(sbyte mobType, sbyte direction)
	{
		this.mobType = mobType;
		this.direction = direction;
		frameCount = 1;
		switch (mobType)
		{
		case 0:
			frameCount = 2;
			Width = 64;
			Height = 48;
			Speed = 1;
			break;
		case 1:
			frameCount = 2;
			Width = 59;
			Height = 47;
			Speed = 10;
			break;
		case 2:
			if (PortraitImage == null)
			{
				PortraitImage = GameMain.LoadImageAsset("/mb/mb2.png");
			}
			Width = 64;
			Height = 48;
			Speed = 30;
			break;
		}
		// For example, type 1 gets 59 >> 1 = 29 and 47 >> 1 = 23.
		HalfWidth = Width >> 1;
		HalfHeight = Height >> 1;
	}

	public void AdvanceRunning()
	{
		// While the countdown runs, the mob neither moves nor animates.
		if (waitTicks > 0)
		{
			waitTicks--;
			return;
		}
		if (mobType == 0)
		{
			// The strip's column follows the mob, 30 units right of its X.
			Range.Baseline = X + 30;
			Range.Origin = Range.Baseline;
			if (!GameMain.ServerScreen.IsMoving)
			{
				// RightLimit drops 5 per tick and snaps to LeftLimit once within 5 of it. For
				// example, with LeftLimit 100 and RightLimit 108, it becomes 103, then 100.
				if (Range.RightLimit - 5 < Range.LeftLimit)
				{
					Range.RightLimit = Range.LeftLimit;
					Speed = 3;
					if (ActorController.CurrentState != 0 && ActorController.CurrentState != 9 && Speed == 0)
					{
						GameplayScreen.CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
					}
				}
				else
				{
					Range.RightLimit -= 5;
				}
			}
			if (direction == 2)
			{
				X += Speed;
			}
			else
			{
				X -= Speed;
			}
		}
		else if (direction == 2)
		{
			X += Speed;
		}
		else
		{
			X -= Speed;
		}
		if (mobType == 2)
		{
			effectFrame++;
			if (effectFrame > 8)
			{
				effectFrame = 0;
			}
		}
		// With frameCount 2, frame alternates 0, 1, 0, and so on; single-frame types stay at 0.
		if (frameCount != 1)
		{
			frame++;
			if (frame > frameCount - 1)
			{
				frame = 0;
			}
		}
	}

	/// <summary>
	/// Always builds type 0. Baseline and Origin start at the host player's PosX, and the strip
	/// spans bottomY - 108 to bottomY.
	/// </summary>
	public Mob(sbyte direction, int bottomY)
	{
		mobType = 0;
		this.direction = direction;
		frameCount = 1;
		if (mobType == 0)
		{
			frameCount = 2;
			Width = 64;
			Height = 48;
			Speed = 1;
		}
		Range = new Mob.MoveRange(GameBoard.GetHostPlayer().PosX, bottomY - 108, GameBoard.GetHostPlayer().PosX, bottomY);
		HalfWidth = Width >> 1;
		HalfHeight = Height >> 1;
	}

	/// <summary>
	/// A right-moving mob respawns once past ScreenWidth, and any other mob once past -100. Either
	/// way it waits 100 to 200 ticks, gets a random side and direction, and a new Y.
	/// </summary>
	public void WanderWhenOff()
	{
		if (direction == 2)
		{
			if (X > GameMain.ScreenWidth)
			{
				int b = GameHelper.NextRandomOffset(100, 200);
				SetWaitTicks(b);
				if (GameHelper.NextRandomOffset(0, 2) == 0)
				{
					direction = 0;
					X = GameMain.ScreenWidth + 100;
				}
				else
				{
					direction = 2;
					X = -100;
				}
				Y = GameHelper.NextRandomOffset(20, 100);
			}
		}
		else if (X < -100)
		{
			int b = GameHelper.NextRandomOffset(100, 200);
			SetWaitTicks(b);
			if (GameHelper.NextRandomOffset(0, 2) == 0)
			{
				direction = 0;
				X = GameMain.ScreenWidth + 100;
			}
			else
			{
				direction = 2;
				X = -100;
			}
			Y = GameHelper.NextRandomOffset(20, 100);
		}
	}

	/// <summary>
	/// When anchor is 3, (x, y) is the centre and the half sizes move it to the top-left corner;
	/// otherwise it is used as the top-left corner.
	/// </summary>
	public void DrawCenterFlag3(UiDrawer g, int x, int y, int anchor)
	{
		if (anchor == 3)
		{
			x -= HalfWidth;
			y -= HalfHeight;
		}
		switch (mobType)
		{
		default:
			return;
		case 0:
			g.DrawSpriteScaledRotated(PrimaryImage, 0, 0, 43, 48, direction, (direction != 0) ? (x + Width - 43) : x, y, 0, false);
			g.DrawSpriteScaledRotated((frame != 0) ? FrameImageB : FrameImageA, 0, 0, 32, 31, direction, (direction != 0) ? x : (x + 32), y + 1, 0, false);
			g.DrawSpriteScaledRotated(ShadowImage, 0, 0, 64, 15, (frame != 0) ? 2 : 0, (direction != 0) ? (x + Width - 59) : (x - 5), y - 4, 0, false);
			break;
		case 1:
			g.DrawSpriteScaledRotated(CaptionImage, 0, 0, 59, 47, direction, x, y, 0, false);
			g.DrawSpriteScaledRotated(BadgeImage, 0, 0, 15, 32, (frame != 0) ? 2 : 0, (direction != 0) ? (x + Width + 3 - 15) : (x - 3), y + 11, 0, false);
			break;
		case 2:
			g.DrawSpriteScaledRotated(PortraitImage, 0, 0, 64, 48, direction, (direction != 0) ? (x + Width - 64) : x, y, 0, false);
			// The effect is placed 63 units from the sprite's leading side, mirrored by direction.
			EffectPlayer.DrawSegment(effectFrame >> 1, (direction != 0) ? (x + Width - 63) : (x + 63), y + 23, direction, (direction != 0) ? 10 : 6, g, false);
			break;
		}
	}

	/// <summary>
	/// Type 0 first tiles its strip in 20-unit pieces and then draws the remainder as a 1-wide
	/// crop. For example, a length of 47 gives two pieces from LeftLimit and then 7 more at
	/// LeftLimit + 40.
	/// </summary>
	public void PaintTilesBase(UiDrawer g)
	{
		switch (mobType)
		{
		default:
			return;
		case 0:
			if (Range.LeftLimit != Range.RightLimit)
			{
				int num = Range.RightLimit - Range.LeftLimit;
				int num2 = Range.LeftLimit;
				if (num >= 20)
				{
					for (int i = 0; i < num / 20; i++)
					{
						g.DrawSpriteWithFlags(GameplayScreen.ReplayBuffer, Range.Baseline, num2, 0, false);
						num2 += 20;
					}
				}
				int num3 = num % 20;
				g.DrawSpriteScaledRotated(GameplayScreen.ReplayBuffer, 0, 0, 1, num3, 0, Range.Baseline, num2, 0, false);
			}
			g.DrawSpriteScaledRotated(PrimaryImage, 0, 0, 43, 48, direction, (direction != 0) ? (X + Width - 43) : X, Y, 0, false);
			g.DrawSpriteScaledRotated((frame != 0) ? FrameImageB : FrameImageA, 0, 0, 32, 31, direction, (direction != 0) ? X : (X + 32), Y + 1, 0, false);
			g.DrawSpriteScaledRotated(ShadowImage, 0, 0, 64, 15, (frame != 0) ? 2 : 0, (direction != 0) ? (X + Width - 59) : (X - 5), Y - 4, 0, false);
			break;
		case 1:
			g.DrawSpriteScaledRotated(CaptionImage, 0, 0, 59, 47, direction, X, Y, 0, false);
			g.DrawSpriteScaledRotated(BadgeImage, 0, 0, 15, 32, (frame != 0) ? 2 : 0, (direction != 0) ? (X + Width + 3 - 15) : (X - 3), Y + 11, 0, false);
			break;
		case 2:
			g.DrawSpriteScaledRotated(PortraitImage, 0, 0, 64, 48, direction, (direction != 0) ? (X + Width - 64) : X, Y, 0, false);
			EffectPlayer.DrawSegment(effectFrame >> 1, (direction != 0) ? (X + Width - 63) : (X + 63), Y + 23, direction, (direction != 0) ? 10 : 6, g, false);
			break;
		}
	}

	/// <summary>
	/// Loads the textures for types 0 and 1. Exceptions are swallowed, so a failed load leaves that
	/// image and the ones after it unassigned.
	/// </summary>
	public static void LoadMbImages()
	{
		try
		{
			PrimaryImage = GameMain.LoadImageAsset("/mb/mb00.png");
			FrameImageA = GameMain.LoadImageAsset("/mb/mb01.png");
			FrameImageB = GameMain.LoadImageAsset("/mb/mb02.png");
			ShadowImage = GameMain.LoadImageAsset("/mb/mb03.png");
			CaptionImage = GameMain.LoadImageAsset("/mb/mb10.png");
			BadgeImage = GameMain.LoadImageAsset("/mb/mb11.png");
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Read by AdvanceRunning as the number of ticks to skip.
	/// </summary>
	public void SetWaitTicks(int ticks)
	{
		waitTicks = ticks;
	}

	/// <summary>
	/// Describes a vertical strip: the column Baseline and the span from LeftLimit to RightLimit.
	/// </summary>
	public class MoveRange
	{
		public int Baseline;

		public int LeftLimit;

		public int Origin;

		public int RightLimit;

		public MoveRange(int Baseline, int LeftLimit, int Origin, int RightLimit)
		{
			this.Baseline = Baseline;
			this.Origin = Origin;
			this.LeftLimit = LeftLimit;
			this.RightLimit = RightLimit;
		}
	}
}
