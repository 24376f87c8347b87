/// <summary>
/// Holds four index values and a packed color split into red, green and blue fractions; the
/// constructor stores the indices, then decodes the color.
/// </summary>
public class ColorUnpacker {
    public int FirstIndex;
    public int ThirdIndex;
    public int SecondIndex;
    public int FourthIndex;
    public float Blue;
    public float Red;
    public float Green;
    public float Maximum;
    public void DecodeRgbBytes(int packedColor) {
        // The lowest byte becomes red, the next green and the third blue, and the top byte is
        // ignored, so 0x00FF8000 gives 0, 128 and 255.
        int a = packedColor & 255;
        int b = packedColor >> 8 & 255;
        int f = packedColor >> 16 & 255;
        Red = a / 256f;
        Green = b / 256f;
        Blue = f / 256f;
        Maximum = 255f;
    }
    public ColorUnpacker(int FirstIndex, int SecondIndex, int ThirdIndex, int FourthIndex, int packedColor) {
        this.FirstIndex = FirstIndex;
        this.SecondIndex = SecondIndex;
        this.ThirdIndex = ThirdIndex;
        this.FourthIndex = FourthIndex;
        DecodeRgbBytes(packedColor);
    }
}
