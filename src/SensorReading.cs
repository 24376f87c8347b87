/*
 * Plain data holder pairing a sprite id with small X/Y offsets.
 */
using UnityEngine;

public class SensorReading
{
    public System.Int16 SpriteId = (System.Int16)0;
    /// <summary>
    /// Each offset ranges from -128 to 127.
    /// </summary>
    public System.SByte OffsetX = (System.SByte)0;
    public System.SByte OffsetY = (System.SByte)0;
}
