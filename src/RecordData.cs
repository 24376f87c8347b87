/// <summary>
/// Holds two signed byte values and a text label.
/// </summary>
public class RecordData
{
	public sbyte FirstByte;
	public sbyte SecondByte;
	public string Label;
	public RecordData()
	{
	}
}
