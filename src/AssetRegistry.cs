/// <summary>
/// Holds five static DeviceModel values shared across the whole program.
/// </summary>
public class AssetRegistry
{
	public static DeviceModel Background;

	public static DeviceModel Foreground;

	public static DeviceModel Overlay;

	public static DeviceModel Cursor;

	public static DeviceModel Splash;
}
