/// <summary>
/// Pairs a Texture2 payload with a 64-bit timestamp and contains no logic.
/// </summary>
public class Snapshot
{
    public Texture2 Payload;
    public long Timestamp;
}
