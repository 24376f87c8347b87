/// <summary>
/// Plain mutable data holder of eight public fields, with no validation; unset strings stay null.
/// </summary>
public class DataRecord2 {
    public int Capacity;
    public string Label;
    public string Description;
    public int Rank;
    public int Weight;
    public int Quantity;
    public bool IsEnabled;
    public bool IsHidden;
}
