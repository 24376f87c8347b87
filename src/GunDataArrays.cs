/// <summary>
/// Parallel arrays of gun ids, ammo counts and slot indices.
/// </summary>
public class GunDataArrays
{
	public short[] GunIds;

	public short[] GunAmmoCounts;

	public sbyte[] GunSlotIndices;
}
