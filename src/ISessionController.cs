/// <summary>
/// Contract to connect, handle packets, and pause or resume a session.
/// </summary>
public interface ISessionController
{
    void Connect();
    void HandlePacket(Packet packet);
    void Pause();
    void Resume();
}
