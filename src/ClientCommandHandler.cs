using System.Collections;

/// <summary>
/// The icon cache (GameMain.DataStore): GameClient asks the server only for ids it does not hold.
/// </summary>
public class ClientCommandHandler {
	public Hashtable Icons = new Hashtable();

	public bool HasIcon(short id) {
		return Icons.ContainsKey(id);
	}

	public Texture2 GetIcon(short id) {
		return (Texture2)Icons[id];
	}
}
