/*
 * Holds two public integers as a mutable pair, both starting at zero.
 */
using UnityEngine;
using UnityEngine.Audio;


public class IntPair2 {
    
    /// <summary>
    /// Callers read and write these fields directly.
    /// </summary>
    public int FirstValue;
    public int SecondValue;

    /// <summary>
    /// Class constructor
    /// </summary>
    public IntPair2() {
        FirstValue = 0;
        SecondValue = 0;
    }
}
