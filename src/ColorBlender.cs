/// <summary>
/// Blends packed 24-bit colors as weighted averages without unpacking channels. Each method
/// multiplies masked fields by integer weights that sum to a power of two, shifts right to divide,
/// then re-masks to drop bits the shift moves in from a neighboring field. The methods are
/// independent and share only the three mask constants. Results keep bits 0-23 only.
/// </summary>
public static class ColorBlender
{
    #region Bitwise
    /// <summary>
    /// Bits 16-23; terms using this mask shift each operand right before weighting it.
    /// </summary>
    private const int Mask32 = 0xFF0000;
    /// <summary>
    /// Bits 8-15, the middle byte.
    /// </summary>
    private const int Mask24 = 0x00FF00;
    /// <summary>
    /// Bits 0-7 and 16-23 together; the zero byte between them gives each field room for its
    /// weighted sum before the shift brings it back.
    /// </summary>
    private const int Mask16 = 0xFF00FF;

    /// <summary>
    /// Computes (3*color + other)/4 per field, rounded down; middle bytes 0x80 and 0x00 give
    /// 384&gt;&gt;2 = 0x60. Equal inputs are returned as is.
    /// </summary>
    public static int MixThreeToOne(int color, int other) {
        if (color == other) return color; return  (color&Mask24)*3 + (other&Mask24)  >>2 & Mask24 |
                                                   (color&Mask16)*3 + (other&Mask16)  >>2 & Mask16 |
                                                   ((color&Mask32)>>2)*3 + ((other&Mask32)>>2) & Mask32;
    }
    
    /// <summary>
    /// Computes (7*color + other)/8 per field; middle bytes 0x80 and 0x00 give 896&gt;&gt;3 = 0x70.
    /// </summary>
    public static int MixSevenToOne(int color, int other) {
        if (color == other) return color; return  (color&Mask24)*7 + (other&Mask24) >>3 & Mask24 |
                                                   (color&Mask16)*7 + (other&Mask16) >>3 & Mask16 |
                                                   ((color&Mask32)>>3)*7 + ((other&Mask32)>>3) & Mask32;
    }

    /// <summary>
    /// Rounds down: middle bytes 0x01 and 0x02 give 3&gt;&gt;1 = 1.
    /// </summary>
    public static int MixAverage(int color, int other) { // 0.5
        if (color == other) return color; return  (color&Mask24) + (other&Mask24)  >>1 & Mask24 |
                                                   (color&Mask16) + (other&Mask16)  >>1 & Mask16 |
                                                   ((color&Mask32)>>1) + ((other&Mask32)>>1) & Mask32;
    }

    /// <summary>
    /// Computes (5*color + 3*other)/8; middle bytes 0x80 and 0x00 give 640&gt;&gt;3 = 0x50.
    /// </summary>
    public static int MixFiveToThree(int color, int other)
    {
        if (color == other) return color; return  (color&Mask24)*5 + (other&Mask24)*3  >>3 & Mask24 |
                                                   (color&Mask16)*5 + (other&Mask16)*3  >>3 & Mask16 |
                                                   ((color&Mask32)>>3)*5 + ((other&Mask32)>>3)*3 & Mask32;
    }

    /// <summary>
    /// Uses weights 6:1:1 over 8 and has no equal-input shortcut; 0x80, 0x00, 0x00 give
    /// 768&gt;&gt;3 = 0x60.
    /// </summary>
    public static int MixSixOneOne(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*6 + (fallback&Mask24) + (otherFallback&Mask24)  >>3 & Mask24 |
                (color&Mask16)*6 + (fallback&Mask16) + (otherFallback&Mask16)  >>3 & Mask16 |
                ((color&Mask32)>>3)*6 + ((fallback&Mask32)>>3) + ((otherFallback&Mask32)>>3) & Mask32;
    }

    /// <summary>
    /// Computes (2*color + fallback + otherFallback)/4; three inputs of 0x40 give 256&gt;&gt;2 =
    /// 0x40.
    /// </summary>
    public static int MixTwoOneOne(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*2 + (fallback&Mask24) + (otherFallback&Mask24)  >>2 & Mask24 |
                (color&Mask16)*2 + (fallback&Mask16) + (otherFallback&Mask16)  >>2 & Mask16 |
                ((color&Mask32)>>2)*2 + ((fallback&Mask32)>>2) + ((otherFallback&Mask32)>>2) & Mask32;
    }

    /// <summary>
    /// Uses weights 14:1:1 over 16, so the divide is a shift by 4.
    /// </summary>
    public static int MixFourteenOneOne(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*14 + (fallback&Mask24) + (otherFallback&Mask24)  >>4 & Mask24 |
                (color&Mask16)*14 + (fallback&Mask16) + (otherFallback&Mask16)  >>4 & Mask16 |
                ((color&Mask32)>>4)*14 + ((fallback&Mask32)>>4) + ((otherFallback&Mask32)>>4) & Mask32;
    }

    /// <summary>
    /// Computes (2*color + 3*fallback + 3*otherFallback)/8, so color carries a quarter of the
    /// result.
    /// </summary>
    public static int MixTwoThreeThree(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*2 + (fallback&Mask24)*3 + (otherFallback&Mask24)*3  >>3 & Mask24 |
                (color&Mask16)*2 + (fallback&Mask16)*3 + (otherFallback&Mask16)*3  >>3 & Mask16 |
                ((color&Mask32)>>3)*2 + ((fallback&Mask32)>>3)*3 + ((otherFallback&Mask32)>>3)*3 & Mask32;
    }

    /// <summary>
    /// Uses weights 5:2:1 over 8; 0x80, 0x40, 0x00 give (640+128)&gt;&gt;3 = 0x60.
    /// </summary>
    public static int MixFiveTwoOne(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*5 + (fallback&Mask24)*2 + (otherFallback&Mask24) >>3 & Mask24 |
                (color&Mask16)*5 + (fallback&Mask16)*2 + (otherFallback&Mask16) >>3 & Mask16 |
                ((color&Mask32)>>3)*5 + ((fallback&Mask32)>>3)*2 + ((otherFallback&Mask32)>>3) & Mask32;
    }

    /// <summary>
    /// Computes (2*color + 7*fallback + 7*otherFallback)/16, which leaves color an eighth of the
    /// weight.
    /// </summary>
    public static int MixTwoSevenSeven(int color, int fallback, int otherFallback)
    {
        return  (color&Mask24)*2 + (fallback&Mask24)*7 + (otherFallback&Mask24)*7 >>4 & Mask24 |
                (color&Mask16)*2 + (fallback&Mask16)*7 + (otherFallback&Mask16)*7 >>4 & Mask16 |
                ((color&Mask32)>>4)*2 + ((fallback&Mask32)>>4)*7 + ((otherFallback&Mask32)>>4)*7 & Mask32;
    }
    #endregion
}
