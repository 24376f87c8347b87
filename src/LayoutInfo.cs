/*
 * Plain data record: status, title, dimensions, jagged string rows, offset.
 */
using UnityEngine;

public class LayoutInfo
{



    public int Status;
    public string Title;
    public int Width;
    public int Height;
    public int Depth;
    public string[][] Rows;
    public int Offset;
}
