/// <summary>
/// GetShared creates one instance on its first call, then returns that same instance.
/// </summary>
public class Controller {
	private static Controller shared;

	public class EventMessage {
	}

	public static Controller GetShared() {
		if (shared == null) {
			shared = new Controller();
		}
		return shared;
	}

	public void RefreshState() {
	}
}
