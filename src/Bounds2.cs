/// <summary>
/// Mutable holder of five integer fields and a Texture2 reference.
/// </summary>
public class Bounds2 {
  public int Width;
  public int Height;
  public int Left;
  public int Top;
  public int Depth;
  public Texture2 Layout;
}
