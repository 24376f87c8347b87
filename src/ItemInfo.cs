/// <summary>
/// Pairs a text label with two integer fields, code and weight, with no validation.
/// </summary>
public class ItemInfo
{
    public string Label;
    public int Code;
    public int Weight;
}
