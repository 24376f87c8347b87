/// <summary>
/// Declares two abstract operations, Execute and Dispatch taking a UiDrawer, plus four static lists
/// that every subclass shares.
/// </summary>
public abstract class CommandHandlerBase
{
    public static ObjectList Primary = new ObjectList();
    public static ObjectList Secondary = new ObjectList();
    public static ObjectList Tertiary = new ObjectList();
    public static ObjectList Fallback = new ObjectList();
    public abstract void Execute();
    public abstract void Dispatch(UiDrawer drawer);
}
