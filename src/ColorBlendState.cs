/// <summary>
/// Holds two boolean flags and a SourceIndex that starts at -1.
/// </summary>
public class ColorBlendState 
{
    public bool Inverted;
    public bool Premultiplied;
    public int SourceIndex = -1;
}
