/*
 * Holds a sprite whose pixel buffer can have shaped holes stamped into it, and rebuilds its
 * drawable texture from that buffer. Static tables hold ten primary and ten secondary hole images,
 * and MapToSlot turns a hole type into an index into them; the many size getters and
 * StampCoordTile all go through it. A rotated sprite built with a texture gets its pixel buffer
 * from LoadVerticalSprite. StampCoordTile edits pixels without setting isDirty, so a caller must
 * also call MarkDirty and then ApplyPendingChanges, CommitPendingImage or FlushPendingImage before
 * the edit reaches the drawn texture. The static mask cache and currentSlot are shared by every
 * instance.
 */
using System;
public class Sprite
{
	private Texture2 image;
	
	/// <summary>
	/// Row-major buffer of width * height values, read and written at y * width + x; it is only
	/// allocated by LoadVerticalSprite.
	/// </summary>
	public int[] pixels;
	
	/// <summary>
	/// Temporary upscaled copy used to build the texture; the dirty-rebuild paths set it back to
	/// null once the texture exists.
	/// </summary>
	private int[] scaledPixels;
	
	public static Texture2 effectImage;
	
	public static Texture2 blankImage;
	
	/// <summary>
	/// Static, so concurrent stamping on two sprites would overwrite each other's slot.
	/// </summary>
	private static sbyte currentSlot;
	
	/// <summary>
	/// Pixel size of the current slot's primary image, used to centre and clip the mask.
	/// </summary>
	private int maskWidth;
	
	private int maskHeight;
	
	public int width;
	
	public int height;
	
	public int positionX;
	
	public int positionY;
	
	public bool isRotated;
	
	public int spriteId;
	
	/// <summary>
	/// Static and overwritten from SessionUtility.ShowTutorial by every LoadVerticalSprite call, so
	/// the last loaded sprite decides it for all of them.
	/// </summary>
	public static bool isVisible = true;
	
	public static Texture2[] primaryImages = new Texture2[10];
	
	public static Texture2[] secondaryImages = new Texture2[10];
	
	/// <summary>
	/// Lazily filled cache of each primary image's pixels, indexed by slot; an entry stays null
	/// until StampCoordTile first uses that slot.
	/// </summary>
	public static int[][] slotMasks = new int[10][];
	
	public static bool useAlpha = true;
	
	/// <summary>
	/// Set once, together with useAlpha, the first time a sprite loads while isVisible is false;
	/// nothing in this class clears it.
	/// </summary>
	public static bool needsRefresh;
	
	public bool isDirty;
	
	public int extraValue;
	
	/// <summary>
	/// Like every size getter here, this maps the type to a slot first, so InitializeHoleImages
	/// must have run or the null slot throws NullReferenceException.
	/// </summary>
	public static int PrimaryHeightOf(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int PrimaryHeightFor(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// On Windows Phone the texture was never upscaled, so it is drawn stretched to width and
	/// height instead.
	/// </summary>
	public void DrawNormal(UiDrawer g)
	{
		if (image != null)
		{
			if (!PlatformInfo.isWindowsPhone)
			{
				g.DrawSpriteWithFlags(image, positionX, positionY, 0, false);
			}
			else
			{
				g.DrawSpriteFlippedScaled(image, positionX, positionY, width, height, 0, false);
			}
		}
	}
	
	public static int SecondaryWidthOf(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	/// <summary>
	/// No bounds check: an x past the row end reads the next row, and only indices past the buffer
	/// end throw.
	/// </summary>
	public int GetPixel(int x, int y)
	{
		return pixels[y * width + x];
	}
	
	public void DrawMirrored(UiDrawer g)
	{
		if (image != null)
		{
			if (!PlatformInfo.isWindowsPhone)
			{
				g.DrawSpriteInBox(image, positionX, positionY, 1, true);
			}
			else
			{
				g.DrawSpriteFlippedScaled(image, positionX, positionY, width, height, 0, false);
			}
		}
	}
	
	public static int PrimaryAltWidthOf(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public int GetPixelAt(int x, int y)
	{
		return pixels[y * width + x];
	}
	
	public static int PrimaryHeightAt(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// The hole arguments are ignored; only the flag is set, and the texture is rebuilt later by
	/// one of the rebuild methods.
	/// </summary>
	public void MarkDirty(int holeX, int holeY, int holeType)
	{
		isDirty = true;
	}
	
	public static int PrimaryWidthOf(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int PrimaryHeightIn(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int SecondaryWidthIn(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int SecondaryAltWidthOf(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int SecondaryHeightOf(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int SecondaryWidthFor(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	/// <summary>
	/// Rebuilds only when dirty; when ScaleFactor is 0 it uses the raw pixels. Otherwise, off
	/// Windows Phone, a 40x30 sprite with factor 2 yields an 80x60 texture. isDirty is cleared
	/// either way.
	/// </summary>
	public void ApplyPendingChanges()
	{
		if (isDirty)
		{
			if (UiDrawer.ScaleFactor == 0)
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			else if (!PlatformInfo.isWindowsPhone)
			{
				scaledPixels = ImageMath.ScaleBuffer(UiDrawer.ScaleFactor, pixels, width, height);
				image = Texture2.CreateRGBImage(scaledPixels, width * UiDrawer.ScaleFactor, height * UiDrawer.ScaleFactor, true);
			}
			else
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			scaledPixels = null;
		}
		isDirty = false;
	}
	
	public static int SecondaryHeightFor(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// Same rebuild as FlushPendingImage: factor 1 keeps the native size, so no scaling pass is
	/// made.
	/// </summary>
	public void CommitPendingImage()
	{
		if (isDirty)
		{
			if (UiDrawer.ScaleFactor == 1)
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			else if (!PlatformInfo.isWindowsPhone)
			{
				scaledPixels = ImageMath.ScaleBuffer(UiDrawer.ScaleFactor, pixels, width, height);
				image = Texture2.CreateRGBImage(scaledPixels, width * UiDrawer.ScaleFactor, height * UiDrawer.ScaleFactor, true);
			}
			else
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			scaledPixels = null;
		}
		isDirty = false;
	}
	
	/// <summary>
	/// Only a rotated sprite with a texture fills width, height and pixels; otherwise they stay 0
	/// and null, which the pixel readers, StampCoordTile and the Windows Phone draw paths rely on.
	/// </summary>
	public Sprite(int spriteId, int positionX, int positionY, Texture2 texture, bool isRotated)
	{
		this.positionX = positionX;
		this.positionY = positionY;
		this.spriteId = spriteId;
		this.isRotated = isRotated;
		if (texture != null)
		{
			if (isRotated)
			{
				LoadVerticalSprite(texture);
				return;
			}
			image = texture;
		}
	}
	
	public void MarkDirtyOnce(int holeX, int holeY, int holeType)
	{
		isDirty = true;
	}
	
	/// <summary>
	/// Must run before any size getter or StampCoordTile. Slots 1 and 2 load the same file.
	/// </summary>
	public static void InitializeHoleImages()
	{
		blankImage = GameMain.LoadImage("/hole/bullrua.png");
		effectImage = GameMain.LoadImage("/hole/mangnhen.png");
		primaryImages[0] = GameMain.LoadImage("/hole/h32x26.png");
		primaryImages[1] = GameMain.LoadImage("/hole/smallhole.png");
		primaryImages[2] = GameMain.LoadImage("/hole/smallhole.png");
		primaryImages[3] = GameMain.LoadImage("/hole/h36x30.png");
		primaryImages[4] = GameMain.LoadImage("/hole/rocket.png");
		primaryImages[5] = GameMain.LoadImage("/hole/rangehole.png");
		primaryImages[6] = GameMain.LoadImage("/hole/hrangcua.png");
		primaryImages[7] = GameMain.LoadImage("/hole/hgrenade.png");
		primaryImages[8] = GameMain.LoadImage("/hole/h14x12.png");
		primaryImages[9] = GameMain.LoadImage("/hole/h55x50.png");
		secondaryImages[0] = GameMain.LoadImage("/hole2/h32x26.png");
		secondaryImages[1] = GameMain.LoadImage("/hole2/smallhole.png");
		secondaryImages[2] = GameMain.LoadImage("/hole2/smallhole.png");
		secondaryImages[3] = GameMain.LoadImage("/hole2/h36x30.png");
		secondaryImages[4] = GameMain.LoadImage("/hole2/rocket.png");
		secondaryImages[5] = GameMain.LoadImage("/hole2/rangehole.png");
		secondaryImages[6] = GameMain.LoadImage("/hole2/hrangcua.png");
		secondaryImages[7] = GameMain.LoadImage("/hole2/hgrenade.png");
		secondaryImages[8] = GameMain.LoadImage("/hole2/h14x12.png");
		secondaryImages[9] = GameMain.LoadImage("/hole2/h55x50.png");
	}
	
	public static int PrimaryHeightTo(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// Drops pending edits from the next rebuild, but the pixels keep them.
	/// </summary>
	public void ClearDirty(int holeX, int holeY, int holeType)
	{
		isDirty = false;
	}
	
	public int ReadPixel(int x, int y)
	{
		return pixels[y * width + x];
	}
	
	public void ResetDirty(int holeX, int holeY, int holeType)
	{
		isDirty = false;
	}
	
	/// <summary>
	/// Pixels come from the map's stored links for spriteId when it has any, so holes made earlier
	/// persist; otherwise they are read from the texture. Both copies take exactly width * height
	/// values. At factor 1 scaledPixels aliases pixels; off Windows Phone the image is replaced by
	/// an upscaled texture; on Windows Phone the original texture is kept.
	/// </summary>
	public void LoadVerticalSprite(Texture2 texture)
	{
		isVisible = SessionUtility.ShowTutorial;
		image = texture;
		width = texture.GetPixelWidth();
		height = texture.GetPixelHeight();
		if (!BattleMap.HasUnitWithLinks(spriteId))
		{
			pixels = new int[width * height];
			texture.GetRGB(ref pixels, 0, width, 0, 0, width, height);
		}
		else
		{
			pixels = new int[width * height];
			SessionUtility.CopyIntArray2(BattleMap.GetUnitLinksById(spriteId), 0, pixels, 0, width * height);
		}
		if (UiDrawer.ScaleFactor == 1)
		{
			scaledPixels = pixels;
		}
		else if (!PlatformInfo.isWindowsPhone)
		{
			scaledPixels = ImageMath.ScaleBuffer(UiDrawer.ScaleFactor, pixels, width, height);
			image = Texture2.CreateRGBImage(scaledPixels, width * UiDrawer.ScaleFactor, height * UiDrawer.ScaleFactor, true);
		}
		if (!isVisible)
		{
			if (!needsRefresh)
			{
				useAlpha = true;
				needsRefresh = true;
			}
			scaledPixels = null;
		}
	}
	
	public static int SecondaryHeightWith(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// Several types share a slot, and any unlisted type falls back to slot 0; for example, type 32
	/// gives 3 and type 5 gives 0.
	/// </summary>
	public static sbyte MapToSlot(int type)
	{
		switch (type)
		{
		case 0:
		case 32:
			return 3;
		case 1:
			return 1;
		case 2:
			return 0;
		case 6:
			return 6;
		case 7:
		case 31:
		case 37:
			return 8;
		case 3:
			return 9;
		case 9:
			return 5;
		case 10:
			return 4;
		case 11:
		case 58:
			return 2;
		case 12:
			return 6;
		case 15:
			return 7;
		case 22:
			return 7;
		case 24:
			return 3;
		case 25:
			return 8;
		case 19:
			return 2;
		case 20:
			return 0;
		case 27:
			return 1;
		case 17:
		case 18:
			return 2;
		case 30:
			return 0;
		case 21:
			return 2;
		case 42:
		case 43:
			return 7;
		case 44:
			return 2;
		case 45:
			return 7;
		case 47:
			return 8;
		case 48:
			return 3;
		case 52:
			return 3;
		case 57:
			return 7;
		default:
			return 0;
		}
	}
	
	public Sprite()
	{
	}
	
	public void DrawScaled(UiDrawer g)
	{
		if (image != null)
		{
			if (!PlatformInfo.isWindowsPhone)
			{
				g.DrawSpriteRotatedAlt(image, positionX, positionY, 1, false);
			}
			else
			{
				g.DrawTextureMirrored(image, positionX, positionY, width, height, 1, false);
			}
		}
	}
	
	public static int SecondaryHeightIn(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int PrimaryHeightBy(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int SecondaryHeightBy(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int SecondaryHeightAt(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public void FlushPendingImage()
	{
		if (isDirty)
		{
			if (UiDrawer.ScaleFactor == 1)
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			else if (!PlatformInfo.isWindowsPhone)
			{
				scaledPixels = ImageMath.ScaleBuffer(UiDrawer.ScaleFactor, pixels, width, height);
				image = Texture2.CreateRGBImage(scaledPixels, width * UiDrawer.ScaleFactor, height * UiDrawer.ScaleFactor, true);
			}
			else
			{
				image = Texture2.CreateRGBImage(pixels, width, height, true);
			}
			scaledPixels = null;
		}
		isDirty = false;
	}
	
	public static int SecondaryAltWidthFor(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int PrimaryWidthFor(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int SecondaryHeightTo(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	/// <summary>
	/// holeX and holeY are in the same coordinates as positionX and positionY, and the mask is
	/// centred on them.
	/// </summary>
	public void StampCoordTile(int holeX, int holeY, int holeType)
	{
		GameHelper.LogDebugMessage("bx= " + holeX.ToString() + " by=" + holeY.ToString());
		currentSlot = MapToSlot(holeType);
		maskWidth = primaryImages[currentSlot].GetPixelWidth();
		maskHeight = primaryImages[currentSlot].GetPixelHeight();
		// The mask is read once per slot and then reused by every sprite.
		if (slotMasks[currentSlot] == null)
		{
			slotMasks[currentSlot] = new int[maskWidth * maskHeight];
			primaryImages[currentSlot].GetRGB(ref slotMasks[currentSlot], 0, maskWidth, 0, 0, maskWidth, maskHeight);
		}
		int left = positionX;
		int top = positionY;
		int holeLeft = holeX - maskWidth / 2;
		int holeTop = holeY - maskHeight / 2;
		int startX = 0;
		int endX = 0;
		int startY = 0;
		int endY = 0;
		// Clips the mask columns to the sprite. With positionX 100, width 200, maskWidth 32 and
		// holeX 110, holeLeft is 94, so startX is 6 and endX is 32, and mask column 6 lands on
		// sprite x 0.
		if (holeLeft < left)
		{
			startX = left - holeLeft;
			endX = maskWidth;
			if (endX - startX > width)
			{
				endX = startX + width;
			}
		}
		else
		{
			startX = 0;
			// With holeX 290, holeLeft is 274 and endX is 200 - 274 + 100 = 26, so columns 0 to 25
			// reach sprite x 174 to 199. A hole wholly to the right gives a negative endX, and the
			// loop does not run.
			endX = startX + (width - holeLeft + left);
			if (endX > maskWidth)
			{
				endX = maskWidth;
			}
		}
		if (holeTop < top)
		{
			startY = top - holeTop;
			endY = maskHeight;
			if (endY - startY > height)
			{
				endY = startY + height;
			}
		}
		else
		{
			startY = 0;
			endY = startY + (height - holeTop + top);
			if (endY > maskHeight)
			{
				endY = maskHeight;
			}
		}
		int offsetX = 0;
		int offsetY = 0;
		// Turns a mask column or row into a sprite column or row; in the first example above
		// offsetX is 110 - 100 - 16 = -6.
		offsetX = holeX - positionX - maskWidth / 2;
		offsetY = holeY - positionY - maskHeight / 2;
		try
		{
			for (int row = startY; row < endY; row++)
			{
				for (int col = startX; col < endX; col++)
				{
					// Per-pixel guard, so every write stays inside pixels even where the range
					// clipping allows more.
					if (!GameHelper.IsInsideRect(offsetX + col, offsetY + row, 0, 0, width, height))
					{
						continue;
					}
					// A mask pixel of this value clears non-white sprite pixels to 0. A mask pixel
					// of 0 sets the sprite pixel to MaxRgbValue, and any other mask value leaves
					// it unchanged.
					if (slotMasks[currentSlot][row * maskWidth + col] == 16711680 && GameHelper.IsNotWhiteColor(ReadPixel(offsetX + col, offsetY + row)))
					{
						pixels[(offsetY + row) * width + offsetX + col] = 0;
					}
					else if (slotMasks[currentSlot][row * maskWidth + col] == 0)
					{
						pixels[(offsetY + row) * width + offsetX + col] = SessionUtility.MaxRgbValue;
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			// An exception only logs its stack trace, and rows stamped before it stay changed.
			LifecycleHooks.OnLoad("try:  " + ex.StackTrace);
		}
	}
	
	public static int PrimaryHeightFrom(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelHeight();
	}
	
	public static int SecondaryAltWidthAt(int type)
	{
		return secondaryImages[MapToSlot(type)].GetPixelWidth();
	}
	
	public static int PrimaryAltWidthAt(int type)
	{
		return primaryImages[MapToSlot(type)].GetPixelWidth();
	}
}
