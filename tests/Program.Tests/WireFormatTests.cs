using Xunit;

public class WireFormatTests
{
	[Fact]
	public void WriterIsBigEndianWithTwoByteLengths()
	{
		BinaryBufferWriter w = new BinaryBufferWriter();
		w.WriteInt32(0x01020304);
		w.WriteInt16(-2);
		w.WriteUtf8String("é");
		Assert.Equal(new sbyte[] { 1, 2, 3, 4, -1, -2, 0, 2, -61, -87 }, w.GetWrittenSnapshot());
	}

	[Fact]
	public void WriterGrowsPastItsFirstBufferAndResets()
	{
		BinaryBufferWriter w = new BinaryBufferWriter();
		for (int i = 0; i < 600; i++)
		{
			w.WriteInt32(i);
		}
		Assert.Equal(2400, w.GetWrittenSnapshot().Length);
		w.ResetPosition();
		Assert.Null(w.GetWrittenSnapshot());
	}
}
