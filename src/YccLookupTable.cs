/*
 * Converts packed 24-bit RGB colors to packed luma and two chroma bytes (Y<<16 | U<<8 | V).
 * FillYccFromRgb fills the shared static table for every color, many methods set it back to null,
 * and RgbToYcc computes a single color directly.
 */
using UnityEngine;

public class YccLookupTable {
    /// <summary>
    /// Largest 24-bit color, so the table holds 16,777,216 entries.
    /// </summary>
    private const int MaxColor = 0xffffff;
    private static int[] lookupTable;

    /// <summary>
    /// Each such method drops the reference; the next FillYccFromRgb allocates a new array.
    /// </summary>
    public static void ClearLookupTable() {
        lookupTable = null;
    }

    public static void ResetLookupTable() {
        lookupTable = null;
    }

    public static void ReleaseLookupTable() {
        lookupTable = null;
    }

    public static void DiscardLookupTable() {
        lookupTable = null;
    }

    public static void EraseLookupTable() {
        lookupTable = null;
    }

    public static void UnloadLookupTable() {
        lookupTable = null;
    }

    public static void FreeLookupTable() {
        lookupTable = null;
    }

    public static void NullifyLookupTable() {
        lookupTable = null;
    }

    public static void FillYccFromRgb() {
        // Allocates only when null; otherwise each entry of the existing array is overwritten.
        if (lookupTable == null) {
            lookupTable = new int[MaxColor + 1];
        }
        // 24-bit RGB to YUV
        for (int i = MaxColor; i >= 0; i--) {
            int r = ((i & 0xff0000) >> 16);
            int g = ((i & 0xff00) >> 8);
            int b = (i & 0xff);
            // Casts truncate toward zero: red 0xFF0000 gives y 76, u (int)-43.095+128 = 85, v 255.
            int y = (int)(0.299 * r + 0.587 * g + 0.114 * b);
            int u = (int)(-0.169 * r - 0.331 * g + 0.5 * b) + 0x80;
            int v = (int)(0.5 * r - 0.419 * g - 0.081 * b) + 0x80;
            lookupTable[i] = y << 16 | u << 8 | v;
        }
    }

    public static void DropLookupTable() {
        lookupTable = null;
    }

    public static int RgbToYcc(int rgb) {
        byte red = (byte)((rgb & 0xff0000) >> 16);
        byte green = (byte)((rgb & 0xff00) >> 8);
        byte blue = (byte)(rgb & 0xff);
        byte luma = (byte)(0.299 * red + 0.587 * green + 0.114 * blue);
        // Here 0x80 is added before truncation, so pure red gives 84.905 → 84, one below the
        // table's 85.
        byte chromaBlue = (byte)(-0.169 * red - 0.331 * green + 0.5 * blue + 0x80);
        byte chromaRed = (byte)(0.5 * red - 0.419 * green - 0.081 * blue + 0x80);
        return luma << 16 | chromaBlue << 8 | chromaRed;
    }

    public static void InvalidateLookupTable() {
        lookupTable = null;
    }

    public static void WipeLookupTable() {
        lookupTable = null;
    }

    public static void PurgeLookupTable() {
        lookupTable = null;
    }

    public static void BlankLookupTable() {
        lookupTable = null;
    }

    public static void ClearLookupCache() {
        lookupTable = null;
    }

    /// <summary>
    /// Passes the color to RgbToYcc unchanged.
    /// </summary>
    public static int RouteToRgbToYcc(int color) {
        return RgbToYcc(color);
    }

    public static void TrimLookupTable() {
        lookupTable = null;
    }
}
