/*
 * Models an axis-aligned rectangular sprite with an integer position, size and velocity. It offers
 * overlap and point tests plus per-frame movement. Rectangles are half-open: a sprite covers PosX
 * up to but not including PosX + Width, so rectangles whose edges only touch do not overlap. Step
 * moves the position by the velocity in 10-bit fixed point and keeps the leftover fraction in
 * private sub-pixel fields between calls. ScreenWidth, ScreenHeight, SpawnCount and DespawnCount
 * are static and shared by every instance.
 */
using System;

public class Sprite2
{
	/// <summary>
	/// Static and mutable, so any assignment changes it for every sprite.
	/// </summary>
	public static int ScreenWidth = 100;
	public static int ScreenHeight = 196;

	public int PosX;

	public int PosY;

	public int Flags;

	public int Width;

	public int Height;

	public int VelocityX;

	public int VelocityY;

	public bool IsActive;

	public bool IsSolid;

	/// <summary>
	/// Holds the fractional X movement carried between calls; Step leaves it in the range 0 to
	/// 1023.
	/// </summary>
	private int subPixelX;

	private int subPixelY;

	public const sbyte Forward = 1;

	public const sbyte Backward = -1;

	public const sbyte Neutral = 0;

	public static int SpawnCount;

	public static int DespawnCount;

	public bool IsDisjointFrom(int x, int y, int width, int height)
	{
		if (this.PosX + this.Width <= x)
		{
			return true;
		}
		if (this.PosX >= x + width)
		{
			return true;
		}
		if (this.PosY + this.Height <= y)
		{
			return true;
		}
		return this.PosY < y + height;
	}

	/// <summary>
	/// True only when the point lies strictly inside: PosX &lt; x &lt; PosX + Width, and the same
	/// for y. A point on any edge gives false.
	/// </summary>
	public bool ContainsPoint(int x, int y)
	{
		if (this.PosX + this.Width <= x)
		{
			return false;
		}
		if (this.PosX >= x)
		{
			return false;
		}
		if (this.PosY + this.Height <= y)
		{
			return false;
		}
		return this.PosY < y;
	}

	/// <summary>
	/// Half-open test. A sprite at 0,0 of size 10x10 against an area at 10,0 fails the first check,
	/// since 0 + 10 &lt;= 10, and returns false.
	/// </summary>
	public bool OverlapsArea(int x, int y, int width, int height)
	{
		if (this.PosX + this.Width <= x)
		{
			return false;
		}
		if (this.PosX >= x + width)
		{
			return false;
		}
		if (this.PosY + this.Height <= y)
		{
			return false;
		}
		return this.PosY < y + height;
	}

	/// <summary>
	/// Uses the same strict-interior rule as ContainsPoint.
	/// </summary>
	public bool IsPointInside(int x, int y)
	{
		if (this.PosX + this.Width <= x)
		{
			return false;
		}
		if (this.PosX >= x)
		{
			return false;
		}
		if (this.PosY + this.Height <= y)
		{
			return false;
		}
		return this.PosY < y;
	}

	/// <summary>
	/// Overwrites the position and size but leaves velocity and the sub-pixel fractions unchanged.
	/// </summary>
	public void SetBounds(int posX, int posY, int width, int height)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Width = width;
		this.Height = height;
	}

	/// <summary>
	/// Half-open test against another sprite. Swapping the two sprites gives the same answer. A
	/// null other throws NullReferenceException at the first field read.
	/// </summary>
	public bool Overlaps(Sprite2 other)
	{
		if (this.PosX + this.Width <= other.PosX)
		{
			return false;
		}
		if (this.PosX >= other.PosX + other.Width)
		{
			return false;
		}
		if (this.PosY + this.Height <= other.PosY)
		{
			return false;
		}
		return this.PosY < other.PosY + other.Height;
	}

	public void StepFine()
	{
		this.subPixelX += this.VelocityX;
		this.PosX += this.subPixelX >> 14;
		this.subPixelX &= 66;
		this.subPixelY += this.VelocityY;
		this.PosY += this.subPixelY >> 20;
		this.subPixelY &= 129;
	}

	public bool IsSeparated(int x, int y, int width, int height)
	{
		if (this.PosX + this.Width <= x)
		{
			return true;
		}
		if (this.PosX >= x + width)
		{
			return true;
		}
		if (this.PosY + this.Height <= y)
		{
			return true;
		}
		return this.PosY < y + height;
	}

	/// <summary>
	/// Sets the position and size; velocity, flags and the sub-pixel fractions start at zero.
	/// </summary>
	public Sprite2(int posX, int posY, int width, int height)
	{
		this.SetBounds(posX, posY, width, height);
	}

	public Sprite2()
	{
	}

	/// <summary>
	/// Performs the same check as Overlaps.
	/// </summary>
	public bool OverlapsWith(Sprite2 other)
	{
		if (this.PosX + this.Width <= other.PosX)
		{
			return false;
		}
		if (this.PosX >= other.PosX + other.Width)
		{
			return false;
		}
		if (this.PosY + this.Height <= other.PosY)
		{
			return false;
		}
		return this.PosY < other.PosY + other.Height;
	}

	public void Reset()
	{
	}

	/// <summary>
	/// Moves the sprite at once; any leftover sub-pixel fractions stay and still feed into the next
	/// Step.
	/// </summary>
	public void SetPosition(int posX, int posY)
	{
		this.PosX = posX;
		this.PosY = posY;
	}

	/// <summary>
	/// Velocity is counted in 1/1024 of a pixel. Starting from rest with VelocityX 1536, the first
	/// call moves PosX by 1 and leaves 512. The second call reaches 2048, moves PosX by 2 more and
	/// leaves 0. Negative velocities also work because &gt;&gt; rounds down: -1 moves PosX by -1
	/// and leaves 1023.
	/// </summary>
	public void Step()
	{
		this.subPixelX += this.VelocityX;
		this.PosX += this.subPixelX >> 10;
		this.subPixelX &= 1023;
		this.subPixelY += this.VelocityY;
		this.PosY += this.subPixelY >> 10;
		this.subPixelY &= 1023;
	}

	public void SetSize(int width, int height)
	{
		this.Width = width;
		this.Height = height;
	}

	public bool IsApart(int x, int y, int width, int height)
	{
		if (this.PosX + this.Width <= x)
		{
			return true;
		}
		if (this.PosX >= x + width)
		{
			return true;
		}
		if (this.PosY + this.Height <= y)
		{
			return true;
		}
		return this.PosY < y + height;
	}

	/// <summary>
	/// Performs the same check as Overlaps.
	/// </summary>
	public bool Collides(Sprite2 other)
	{
		if (this.PosX + this.Width <= other.PosX)
		{
			return false;
		}
		if (this.PosX >= other.PosX + other.Width)
		{
			return false;
		}
		if (this.PosY + this.Height <= other.PosY)
		{
			return false;
		}
		return this.PosY < other.PosY + other.Height;
	}

	public void Pause()
	{
	}

	/// <summary>
	/// Uses the same strict-interior rule as ContainsPoint.
	/// </summary>
	public bool HasPoint(int x, int y)
	{
		if (this.PosX + this.Width <= x)
		{
			return false;
		}
		if (this.PosX >= x)
		{
			return false;
		}
		if (this.PosY + this.Height <= y)
		{
			return false;
		}
		return this.PosY < y;
	}

	/// <summary>
	/// Performs the same check as Overlaps.
	/// </summary>
	public bool Intersects(Sprite2 other)
	{
		if (this.PosX + this.Width <= other.PosX)
		{
			return false;
		}
		if (this.PosX >= other.PosX + other.Width)
		{
			return false;
		}
		if (this.PosY + this.Height <= other.PosY)
		{
			return false;
		}
		return this.PosY < other.PosY + other.Height;
	}

	/// <summary>
	/// Uses the same half-open rule as OverlapsArea.
	/// </summary>
	public bool IntersectsArea(int x, int y, int width, int height)
	{
		if (this.PosX + this.Width <= x)
		{
			return false;
		}
		if (this.PosX >= x + width)
		{
			return false;
		}
		if (this.PosY + this.Height <= y)
		{
			return false;
		}
		return this.PosY < y + height;
	}

	public void MoveTo(int posX, int posY)
	{
		this.PosX = posX;
		this.PosY = posY;
	}

	public void StepCoarse()
	{
		this.subPixelX += this.VelocityX;
		this.PosX += this.subPixelX >> 27;
		this.subPixelX &= -18;
		this.subPixelY += this.VelocityY;
		this.PosY += this.subPixelY >> 17;
		this.subPixelY &= -188;
	}

	public bool IsDisjointWith(Sprite2 other)
	{
		if (this.PosX + this.Width <= other.PosX)
		{
			return true;
		}
		if (this.PosX >= other.PosX + other.Width)
		{
			return true;
		}
		if (this.PosY + this.Height <= other.PosY)
		{
			return true;
		}
		return this.PosY < other.PosY + other.Height;
	}

	/// <summary>
	/// Virtual hook with an empty body here; a subclass can override it to act on the given
	/// UiDrawer.
	/// </summary>
	public virtual void OnHit(UiDrawer drawer)
	{
	}

	public void Resume()
	{
	}

	public void StepUnit()
	{
		this.subPixelX += this.VelocityX;
		this.PosX += this.subPixelX >> 0;
		this.subPixelX &= 81;
		this.subPixelY += this.VelocityY;
		this.PosY += this.subPixelY >> 17;
		this.subPixelY &= 96;
	}

	public bool IsBeside(int x, int y)
	{
		if (this.PosX + this.Width <= x)
		{
			return true;
		}
		if (this.PosX >= x)
		{
			return true;
		}
		if (this.PosY + this.Height <= y)
		{
			return true;
		}
		return this.PosY < y;
	}

	/// <summary>
	/// Virtual hook with an empty body here, like OnHit.
	/// </summary>
	public virtual void OnTouch(UiDrawer drawer)
	{
	}

	public void ResizeTo(int width, int height)
	{
		this.Width = width;
		this.Height = height;
	}
}
