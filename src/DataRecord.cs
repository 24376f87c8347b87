/// <summary>
/// A trade offer, sent by GameClient.SendTradeOffer as Label, Offset, Priority, Comment, Caption.
/// </summary>
public class DataRecord {
    public string Label;
    public byte Offset;
    public int Priority;
    public string Comment;
    public string Caption;
}
