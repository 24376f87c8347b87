/// <summary>
/// Internal contract for a type that accepts one name string.
/// </summary>
internal interface INameReceiver
{
    void ReceiveName(string name);
}
