public class ItemInfo3 {
	public sbyte Level;
	public int Status;
}
