/// <summary>
/// Contract with a single argument-free Refresh call.
/// </summary>
public interface IRefreshable
{
    void Refresh();
}
