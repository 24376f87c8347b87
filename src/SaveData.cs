/// <summary>
/// Holds a level, name, owner, width, height and kind.
/// </summary>
public class SaveData
{
	public int Level;

	public string Name;

	public Texture2 Owner;

	public int Width;

	public int Kind;

	public int Height;
}
