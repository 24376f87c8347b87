/// <summary>
/// Contract to route a Packet and attach a session controller; GameClient2 implements it.
/// </summary>
public interface IPacketRouter
{
    void RoutePacket(Packet packet);
    void AttachSession(ISessionController handler);
}
