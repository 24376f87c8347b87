/*
 * These tests fix the wire format shared by `BinaryBufferWriter` and `BinaryDataReader`:
 * big-endian integers and UTF-8 strings with a two-byte byte count in front. Data written by the
 * writer and read back in the same order must come out unchanged.
 */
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
		// 0x01020304 is written as 1,2,3,4 and -2 as FF FE. "é" is one character but two UTF-8
		// bytes (C3 A9), so its length prefix is 0,2.
		Assert.Equal(new sbyte[] { 1, 2, 3, 4, -1, -2, 0, 2, -61, -87 }, w.GetWrittenSnapshot());
	}

	[Fact]
	public void WriterGrowsPastItsFirstBufferAndResets()
	{
		BinaryBufferWriter w = new BinaryBufferWriter();
		// 600 ints take 2400 bytes, more than the writer's first buffer.
		for (int i = 0; i < 600; i++)
		{
			w.WriteInt32(i);
		}
		Assert.Equal(2400, w.GetWrittenSnapshot().Length);
		w.ResetPosition();
		// After a reset the snapshot is null, not an empty array.
		Assert.Null(w.GetWrittenSnapshot());
	}

	[Fact]
	public void ReaderIsBigEndianWithTwoByteLengths()
	{
		BinaryDataReader r = new BinaryDataReader(new sbyte[] { 1, 2, 3, 4, -1, -2, -1, -2, 0, 2, -61, -87 });
		Assert.Equal(0x01020304, r.ReadInt32());
		Assert.Equal((short)-2, r.ReadShortTwo());
		// The same FF FE bytes read as a short give -2 and read as a ushort give 65534.
		Assert.Equal((ushort)0xFFFE, r.ReadUshortTwo());
		Assert.Equal("é", r.ReadStringHcnKpi());
		Assert.Equal(0, r.RemainingBytes());
		// Reading past the end throws.
		Assert.ThrowsAny<System.Exception>(() => r.ReadSByte());
	}

	[Fact]
	public void ReaderReadsBackWhatTheWriterWrote()
	{
		BinaryBufferWriter w = new BinaryBufferWriter();
		// 200 does not fit in a signed byte, so it is read back with `ReadUnsignedByte`.
		w.WriteByte(200);
		w.WriteBool(true);
		w.WriteTruncatedInt16(-300);
		w.WriteInt32(-70000);
		w.WriteInt64(1L << 40);
		w.WriteUtf8String("Hi é");
		w.WriteSByteArray(new sbyte[] { 7, -7 });
		BinaryDataReader r = new BinaryDataReader(w.GetWrittenSnapshot());
		Assert.Equal(200, r.ReadUnsignedByte());
		Assert.True(r.ReadBoolFlag());
		Assert.Equal((short)-300, r.ReadShortTwo());
		Assert.Equal(-70000, r.ReadInt32());
		Assert.Equal(1L << 40, r.ReadLongEight());
		Assert.Equal("Hi é", r.ReadStringHcnKpi());
		sbyte[] tail = new sbyte[2];
		// The array bytes follow the string directly with no length prefix, and `ReadSBytes`
		// returns how many bytes it filled.
		Assert.Equal(2, r.ReadSBytes(ref tail));
		Assert.Equal(new sbyte[] { 7, -7 }, tail);
	}
}
