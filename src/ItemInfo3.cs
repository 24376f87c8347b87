/// <summary>
/// Field-only record of an item's figures and text, with no methods or checks.
/// </summary>
public class ItemInfo3 {
	public sbyte Level;
	public int Status;
	public int StarCount;
	public string Name;
	public int Durability;
	public int Current;
	public int Maximum;
	public int Price;
	public string[] Descriptions;
}
