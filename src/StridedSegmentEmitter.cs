/*
 * Cuts a texture into equal bands of ElementStride rows and draws one band at a time through a
 * UiDrawer. The constructor counts the bands and fills the offsets that both DrawSegment overloads
 * read. ReleaseBuffers drops the texture and offsets, so drawing must happen before it is called.
 * When useRotation is set, the index instead selects an angle, and the angle decides which draw
 * call and transform code is used.
 */
using UnityEngine;

public class StridedSegmentEmitter
{
    public int BaseIndex;
    public int ElementStride;
    public int SegmentCount;
    private Texture2 texture;
    private int[] segmentOffsets;
    private int textureHeight;
    private bool useRotation;
    public void ReleaseBuffers()
    {
        texture = null;
        // SegmentCount is left as it was, so the index checks still pass after release while
        // segmentOffsets is null.
        segmentOffsets = null;
    }
    public void DrawSegment(int index, float x, float y, int transform, int anchor, UiDrawer drawer, bool flag)
    {
        if (!useRotation)
        {
            // An index outside 0..SegmentCount-1 draws nothing and returns silently.
            if ((index >= 0) && (index < SegmentCount))
            {
                drawer.DrawSpriteScaledRotated(texture, 0, segmentOffsets[index], BaseIndex, ElementStride, transform, x, y, anchor, flag);
                return;
            }
        }
        else
        {
            if ((index >= 0) && (index < SegmentCount))
            {
                // The index becomes an angle in steps of 360 / SegmentCount, using integer
                // division. With 4 segments, index 2 gives 180. With 3 segments, index 1 gives
                // 120, which matches no case and draws nothing.
                switch (index * (360 / SegmentCount))
                {
                    case 0:
                        drawer.DrawSpriteWithFlags(texture, x, y, 3, flag);
                        break;
                    case 90:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 5, x, y, anchor, flag);
                        break;
                    case 270:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 6, x, y, anchor, flag);
                        break;
                    case 180:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 3, x, y, anchor, flag);
                        break;
                }
                return;
            }
        }
    }
    public void EmitStridedSegmentFalse(int index, int x, int y, int transform, int anchor, UiDrawer drawer, int row, int columns)
    {
        // The cell number counts row-major across columns, and the safe width serves as offset
        // unit, width and height. For example, row 1, columns 4, index 2 and width 16 give cell 6
        // at offset 96.
        drawer.DrawSpriteScaledRotated(texture, 0, (((row * columns) + index)) * UiDrawer.GetSafeWidth(texture), UiDrawer.GetSafeWidth(texture), UiDrawer.GetSafeWidth(texture), transform, x, y, anchor, false);
    }
    public StridedSegmentEmitter(
        Texture2 sourceTexture,
        int baseIndex,
        int stride
    )
    {
        texture = sourceTexture;
        BaseIndex = baseIndex;
        ElementStride = stride;
        textureHeight = UiDrawer.GetSafeMaskHeight(sourceTexture);
        // Integer division drops any partial band, and stride must be nonzero. A height of 70 with
        // stride 16 gives 4 segments at offsets 0, 16, 32 and 48.
        SegmentCount = ((textureHeight) / (stride));
        segmentOffsets = new int[SegmentCount];
        for (int i = 0; i < SegmentCount; i++)
        {
            segmentOffsets[i] = i * (stride);
        }
    }
    /// <summary>
    /// Same logic as the float overload, but with integer coordinates.
    /// </summary>
    public void DrawSegment(int index, int x, int y, int transform, int anchor, UiDrawer drawer, bool flag)
    {
        if (!useRotation)
        {
            if ((index >= 0) && (index < SegmentCount))
            {
                drawer.DrawSpriteScaledRotated(texture, 0, segmentOffsets[index], BaseIndex, ElementStride, transform, x, y, anchor, flag);
                return;
            }
        }
        else
        {
            if ((index >= 0) && (index < SegmentCount))
            {
                switch (index * (360 / SegmentCount))
                {
                    case 0:
                        drawer.DrawSpriteWithFlags(texture, x, y, 3, flag);
                        break;
                    case 90:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 5, x, y, anchor, flag);
                        break;
                    case 270:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 6, x, y, anchor, flag);
                        break;
                    case 180:
                        drawer.DrawSpriteScaledRotated(texture, 0, 0, BaseIndex, ElementStride, 3, x, y, anchor, flag);
                        break;
                }
                return;
            }
        }
    }
}
