/// <summary>
/// Shares a signed byte array and a string as static fields, both null until assigned.
/// </summary>
public class ConfigValues {
    public static sbyte[] SignedByteBuffer;
    public static string LabelText;
}
