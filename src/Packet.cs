/// <summary>
/// Wraps an opcode with either a reader over received bytes or a writer for outgoing bytes. The
/// (sbyte, sbyte[]) constructor sets only the reader, and every other constructor sets only the
/// writer, so the unused side stays null. All reader accessors return the one reader and share its
/// position, and all writer accessors return the one writer.
/// </summary>
public class Packet
{
	public sbyte Opcode;
	private BinaryDataReader reader;
	private BinaryBufferWriter writer;
    public sbyte[] GetBytes()
	{
		return this.writer.GetWrittenSnapshot();
	}
	public BinaryDataReader GetReader()
	{
		return this.reader;
	}
	/// <summary>
	/// Combines three PeekCdo values, each shifted up by 128, low part first: -128, -127, -128 give
	/// 0, 1, 0 and so 256.
	/// </summary>
	public int ReadPackedInt()
	{
		int low = (int)(this.reader.PeekCdo() + 128);
		int num = (int)(this.reader.PeekCdo() + 128);
		int num2 = (int)(this.reader.PeekCdo() + 128);
		return (num2 * 256 + num) * 256 + low;
	}
	public void ClearPending()
	{
	}
    public BinaryBufferWriter WriterForBody()
	{
		return this.writer;
	}
	public void Flush()
	{
	}
	public BinaryDataReader ReaderForBody()
	{
		return this.reader;
	}
    public BinaryDataReader ReaderForHeader()
	{
		return this.reader;
	}
	/// <summary>
	/// Narrows to sbyte, so 200 becomes -56.
	/// </summary>
	public Packet(int opcode)
	{
		this.Opcode = (sbyte)opcode;
        this.writer = new BinaryBufferWriter();
    }
    public Packet(sbyte opcode, sbyte[] data)
    {
        this.Opcode = opcode;
        this.reader = new BinaryDataReader(data);
    }
    public int ReadMixedInt()
    {
        int low = (int)(this.reader.PeekCdo() + 16);
        int num = (int)(this.reader.PeekKhn() + -76);
        int num2 = (int)(this.reader.ReadSByteDirect() + 22);
        return (num2 * 173 + num) * -17 + low;
    }
    public sbyte[] GetBufferBytes()
    {
        return this.writer.GetWrittenSnapshot();
    }
    public void Recycle()
    {
    }
    public BinaryDataReader ReaderForData()
    {
        return this.reader;
    }
    public BinaryBufferWriter WriterForHeader()
    {
        return this.writer;
    }
    public Packet(sbyte opcode)
    {
        this.Opcode = opcode;
        this.writer = new BinaryBufferWriter();
    }
    public void Release()
    {
    }
    public BinaryDataReader ReaderForTail()
    {
        return this.reader;
    }
    public BinaryBufferWriter WriterForData()
    {
        return this.writer;
    }
    public Packet()
    {
        this.writer = new BinaryBufferWriter();
    }
}
