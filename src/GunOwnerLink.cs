/// <summary>
/// Pairs an owner object with the id of a gun.
/// </summary>
public class GunOwnerLink
{
	public Texture2 Owner;

	public int GunId;

	public GunOwnerLink(Texture2 owner, int gunId)
	{
		Owner = owner;
		GunId = gunId;
	}
}
