public class FrameClock {
	public static int Counter;
}
