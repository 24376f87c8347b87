/// <summary>
/// Plain mutable holder of integer position, edge and motion values; each constructor fills only a
/// point, a point plus the private kind, or the four edges, leaving every other field zero or null.
/// </summary>
public class Bounds {
    public int X;
    public int Y;
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Speed;
    public int Gravity;
    public int Offset;
    public int Scale;
    private int kind;
    public EventRelay Source;

    public Bounds(int X, int Y) {
        this.X = X;
        this.Y = Y;
    }

    public Bounds(int X, int Y, int kind) {
        this.X = X;
        this.Y = Y;
        this.kind = kind;
    }

    public Bounds(int Left, int Top, int Right, int Bottom) {
        this.Left = Left;
        this.Top = Top;
        this.Right = Right;
        this.Bottom = Bottom;
    }
}
