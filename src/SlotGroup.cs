/// <summary>
/// Picks a Slots array length from kind: 0 gives 4, 1 and 2 give 10, 3 gives 7, 4 gives 2, 5 gives
/// 1. Any other kind leaves Slots null.
/// </summary>
public class SlotGroup
{
	public SlotGroup(int kind)
	{
		this.Kind = kind;
		if (kind == 0)
		{
			this.Slots = new SensorReading[4];
		}
		if (kind == 1)
		{
			this.Slots = new SensorReading[10];
		}
		if (kind == 2)
		{
			this.Slots = new SensorReading[10];
		}
		if (kind == 3)
		{
			this.Slots = new SensorReading[7];
		}
		if (kind == 4)
		{
			this.Slots = new SensorReading[2];
		}
		if (kind == 5)
		{
			this.Slots = new SensorReading[1];
		}
	}

	public int Kind;

	public SensorReading[] Slots;
}
