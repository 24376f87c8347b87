/// <summary>
/// Groups a title, a width and height, and three signed-byte fields, with no behavior.
/// </summary>
public class ItemDetails
{
    public string Title;
    public sbyte Level;
    public int Width;
    public int Height;
    public sbyte Priority;
    public sbyte Category;
}
