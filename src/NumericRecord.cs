/// <summary>
/// Plain data holder with three 16-bit fields and one 8-bit signed field; every field starts at
/// zero.
/// </summary>
internal class NumericRecord
{
    public short FirstShort;
    public short SecondShort;
    public short ThirdShort;
    public sbyte SignedByteValue;
}
