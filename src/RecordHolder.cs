/*
 * Mutable data holder; numeric fields start at zero and Label at null.
 */
using UnityEngine;
public class RecordHolder
{
    /// <summary>
    /// sbyte keeps both values within -128 to 127.
    /// </summary>
    public sbyte Priority,Severity;
    public int Count;
    public string Label;
}
