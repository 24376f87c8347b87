/// <summary>
/// Mutable holder of sbyte bounds, flags, a retry count and a label, with no logic.
/// </summary>
public class SettingsBlock {

  public sbyte MinLevel;
  public sbyte MaxLevel;
  public bool IsEnabled;
  public int RetryCount;
  public bool IsHidden;
  public string Label;
  public sbyte Priority;
  public sbyte Weight;
}
