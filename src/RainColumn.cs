/*
 * Draws a vertical column of image segments stacked up from the screen bottom, each cycling
 * through frames 0 to 2. All instances share one loaded image and emitter, which are created on
 * first construction. The update method advances the frames and the paint method draws them.
 */
using UnityEngine;

public class RainColumn
{
	public int X;

	public int Y;

	public int Depth;

	public sbyte Level;

	private static StridedSegmentEmitter segmentEmitter;

	private static Texture2 columnImage;

	private int segmentCount;

	private int[] segmentFrames;

	private int segmentHeight = 20;

	private RandomProvider random = new RandomProvider();

	public RainColumn(int x, int y, int depth)
	{
		if (columnImage == null)
		{
			columnImage = GameMain.LoadImageAsset("/eff/locxoay.png");
		}
		X = x - 10;
		Y = y;
		Depth = depth;
		// Covers the screen height with two spare segments, so a height of 480 gives 26.
		segmentCount = GameMain.ScreenHeight / segmentHeight + 2;
		segmentFrames = new int[segmentCount];
		if (segmentEmitter == null)
		{
			segmentEmitter = new StridedSegmentEmitter(columnImage, 40, 32);
		}
		for (int num = 0; num < segmentCount; num++)
		{
			// Staggers start frames 0, 1, 2 so neighbouring segments differ.
			segmentFrames[num] = num % 3;
		}
	}

	public void CountEvery2Max2From0Reset0()
	{
		if (Depth < 0)
		{
			// Removal does not return, so this call still advances the frames.
			StageController.EffectList.RemoveItem(this);
		}
		if (GameMain.FrameCounter % 2 != 0)
		{
			return;
		}
		for (int i = 0; i < segmentCount; i++)
		{
			segmentFrames[i]++;
			if (segmentFrames[i] > 2)
			{
				segmentFrames[i] = 0;
			}
		}
	}

	public void PaintTintedFrom0BaseDirect(UiDrawer drawer)
	{
		if (segmentEmitter == null)
		{
			return;
		}
		for (int i = 0; i < segmentCount; i++)
		{
			// Segment i sits i times 20 pixels above the bottom, shifted by
			// ActorController.PositionY.
			segmentEmitter.DrawSegment(segmentFrames[i], X, GameMain.ScreenHeight + ActorController.PositionY - i * segmentHeight, 0, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, drawer, false);
		}
	}
}
