/// <summary>
/// Plain holder of seven integer fields that callers read and write directly.
/// </summary>
public class CounterSet {
  public int FirstCount;
  public int SecondCount;
  public int ThirdCount;
  public int ImageIndex;
  public int AnchorX2;
  public int AnchorY;
  public int LEFHNLOJIGP;
}
