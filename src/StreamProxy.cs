/// <summary>
/// Serializes values into one shared BinaryBufferWriter. Each public setter, adder or write method
/// passes its argument straight to a writer call, and the call is chosen by the parameter type, so
/// the method name records nothing and only the order of calls fixes the layout. The Read methods
/// return writer.GetWrittenSnapshot(), while Reset, Flush, Start, Stop, Close, Open and Commit each
/// call writer.DropBytes(). No method reads or checks earlier state, so callers must issue writes
/// in the order the consumer expects.
/// </summary>
public class StreamProxy {
    public void WriteBuffer(sbyte[] data) {
        // WriteChunk, WriteSegment, PushBuffer and every other sbyte[] method make this same call,
        // so any of them can stand in for another without changing the output.
        writer.WriteSByteArray(data);
    }
    public void SetOffset(int value) {
        // Calling SetOffset(5) then SetRetries(7) appends two Int32 values in that order, and
        // reversing the calls reverses them, since neither method labels its value.
        writer.WriteInt32(value);
    }
    public void SetRetries(int value) {
        writer.WriteInt32(value);
    }
    public void SetName(string text) {
        // SetName, AddTag, SetKey and the other text methods all use WriteUtf8String, so Set and
        // Add do not differ here.
        writer.WriteUtf8String(text);
    }
    public void AddTag(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetStatus(short value) {
        // Only SetStatus, SetCode and SetMode take a short and reach WriteInt16, so changing one
        // of them to take an int would change which writer call its value goes through.
        writer.WriteInt16(value);
    }
    public void SetMarker(sbyte value) {
        // SetMarker, SetTag, SetKind and SetStage share WriteSByteValue, one call per argument.
        writer.WriteSByteValue(value);
    }
    public void AddAlias(string text) {
        writer.WriteUtf8String(text);
    }
    /// <summary>
    /// Every method uses this field, which is created once per instance and never reassigned, so
    /// all writes and drops on one StreamProxy act on the same writer.
    /// </summary>
    BinaryBufferWriter writer = new BinaryBufferWriter();
    public void Reset() {
        // Reset, Flush, Start, Stop, Close, Open and Commit all make this identical call, and none
        // of them returns the written bytes, so call a Read method first if they are needed.
        writer.DropBytes();
    }
    public void SetEnabled(bool value) {
        // Every bool setter funnels into WriteFlag with its argument unchanged.
        writer.WriteFlag(value);
    }
    public void WriteChunk(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetActive(bool value) {
        writer.WriteFlag(value);
    }
    public sbyte[] ReadBuffer() {
        // ReadBuffer, ReadChunk, ReadSegment and ReadAll make this same call, and none of them
        // calls DropBytes itself.
        return writer.GetWrittenSnapshot();
    }
    public void SetVisible(bool value) {
        writer.WriteFlag(value);
    }
    public void SetPriority(int value) {
        writer.WriteInt32(value);
    }
    public void WriteSegment(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetDepth(int value) {
        writer.WriteInt32(value);
    }
    public void SetWindow(int value) {
        writer.WriteInt32(value);
    }
    public void PushBuffer(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetLength(int value) {
        writer.WriteInt32(value);
    }
    public void SetLocked(bool value) {
        writer.WriteFlag(value);
    }
    public void SetLabel(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetCode(short value) {
        writer.WriteInt16(value);
    }
    public void SetHidden(bool value) {
        writer.WriteFlag(value);
    }
    public void SetTag(sbyte value) {
        writer.WriteSByteValue(value);
    }
    public sbyte[] ReadChunk() {
        return writer.GetWrittenSnapshot();
    }
    public void SetCapacity(int value) {
        writer.WriteInt32(value);
    }
    public void PushChunk(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public sbyte[] ReadSegment() {
        return writer.GetWrittenSnapshot();
    }
    public void SetPaused(bool value) {
        writer.WriteFlag(value);
    }
    public void SetReady(bool value) {
        writer.WriteFlag(value);
    }
    public void PushSegment(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void Flush() {
        writer.DropBytes();
    }
    public void AddHeader(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetTitle(string text) {
        writer.WriteUtf8String(text);
    }
    public void SendBuffer(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void AddFooter(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetKind(sbyte value) {
        writer.WriteSByteValue(value);
    }
    public void SetKey(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetStrict(bool value) {
        writer.WriteFlag(value);
    }
    public void AddNote(string text) {
        writer.WriteUtf8String(text);
    }
    public void SetQuiet(bool value) {
        writer.WriteFlag(value);
    }
    public void SetSpacing(int value) {
        writer.WriteInt32(value);
    }
    public void SetPosition(int value) {
        writer.WriteInt32(value);
    }
    public void SendChunk(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetTimeout(int value) {
        writer.WriteInt32(value);
    }
    public void SetOwned(bool value) {
        writer.WriteFlag(value);
    }
    public void SendSegment(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void EmitBuffer(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetAsync(bool value) {
        writer.WriteFlag(value);
    }
    public void Start() {
        writer.DropBytes();
    }
    public void Stop() {
        writer.DropBytes();
    }
    public void SetBuffered(bool value) {
        writer.WriteFlag(value);
    }
    public void EmitChunk(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void EmitSegment(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void SetStage(sbyte value) {
        writer.WriteSByteValue(value);
    }
    public void QueueBuffer(sbyte[] data) {
        writer.WriteSByteArray(data);
    }
    public void Close() {
        writer.DropBytes();
    }
    public void SetMode(short value) {
        writer.WriteInt16(value);
    }
    public void SetValue(string text) {
        writer.WriteUtf8String(text);
    }
    public sbyte[] ReadAll() {
        return writer.GetWrittenSnapshot();
    }
    public void Open() {
        writer.DropBytes();
    }
    public void Commit() {
        // Commit does exactly what Flush and Close do, and nothing in this class sends the bytes
        // anywhere before the drop.
        writer.DropBytes();
    }
}
