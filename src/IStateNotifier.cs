/// <summary>
/// Contract for notifying an integer id together with an untyped data object.
/// </summary>
public interface IStateNotifier
{
    void Notify(int id, object data);
}
