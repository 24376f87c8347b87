/// <summary>
/// GetTick returns the static Counter, so every instance reads one shared value.
/// </summary>
public class FrameClock {
	public static int Counter;

	public int GetTick() {
		return Counter;
	}
}
