/// <summary>
/// Contract for receiving a single string message through Notify.
/// </summary>
public interface IMessageListener
{
    void Notify(string message);
}
