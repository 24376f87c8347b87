using System;

        using System.Text;



public class BinaryBufferWriter {

    /// <summary>
    /// Backing store, public so callers can read it directly. Only indexes below position hold
    /// written data. EnsureCapacity swaps in a new array when it grows, so a reference held from
    /// before then points at the old array.
    /// </summary>
    public sbyte[] Bytes = new sbyte[2048];

    /// <summary>
    /// Next write index and also the count of bytes written so far. ResetPosition, ClearPosition
    /// and RewindPosition set it to zero without clearing Bytes.
    /// </summary>
    private int position;

    /// <summary>
    /// Length of Bytes, updated in step by EnsureCapacity; the growth check compares against this
    /// rather than Bytes.Length.
    /// </summary>
    private int capacity = 2048;



    public BinaryBufferWriter() {
}

    public void DropBytes() {
        Bytes = null;
    }


    /// <summary>
    /// Writes a big-endian Int16 char count, then one byte per char keeping only its low 8 bits, so
    /// U+00E9 becomes E9 and U+0100 becomes 00.
    /// </summary>
    public void WriteShortPrefixedChars(string value) {
        char[] chars = value.ToCharArray();
        WriteInt16((short)chars.Length);
        EnsureCapacity(chars.Length);
        for (int i = 0; i < chars.Length; i++) {
            PushSByte((sbyte)chars[i]);
        }
    }

    public void ResetPosition() {
        position = 0;
    }

    public void AppendSByte(sbyte value) {
        Bytes[position++] = value;
    }

    public void WriteByteArray(byte[] value) {
        EnsureCapacity(value.Length);
        for (int i = 0; i < value.Length; i++) {
            PushSByte((sbyte)value[i]);
        }
    }

    public void ClearPosition() {
        position = 0;
    }

    /// <summary>
    /// Maps a signed byte to its unsigned value: -1 becomes 255 via -1 + 256. Zero takes the same
    /// branch, and 256 wraps to 0 in the unchecked cast.
    /// </summary>
    public byte ToUnsignedByte(sbyte source) {
        if (source > 0) {
            return (byte)source;
        }
        return (byte)(source + 256);
    }

    public void WriteBool(bool value) {
        WriteSByte((sbyte)(value ? 1 : 0));
    }

    /// <summary>
    /// Returns a copy of the first position bytes, or null rather than an empty array when nothing
    /// has been written.
    /// </summary>
    public sbyte[] GetWrittenSnapshot() {
        if (position <= 0) {
            return null;
        }
        sbyte[] result = new sbyte[position];
        for (int i = 0; i < position; i++) {
            result[i] = Bytes[i];
        }
        return result;
    }

    public void WriteSByte(sbyte value) {
        EnsureCapacity(1);
        Bytes[position++] = value;
    }

    public void RewindPosition() {
        position = 0;
    }

    /// <summary>
    /// Re-encodes the UTF-16 bytes to code page 65001 (UTF-8), then writes the UTF-8 byte count as
    /// an Int16 before the bytes: "é" gives 00 02 C3 A9.
    /// </summary>
    public void WriteUtf8String(string value) {
        Encoding unicode = Encoding.Unicode;
        Encoding utf8 = Encoding.GetEncoding(65001);
        byte[] unicodeBytes = unicode.GetBytes(value);
        byte[] converted = Encoding.Convert(unicode, utf8, unicodeBytes);
        WriteInt16((short)converted.Length);
        EnsureCapacity(converted.Length);
        for (int i = 0; i < converted.Length; i++) {
            sbyte current = (sbyte)converted[i];
            PushSByte(current);
        }
    }

    /// <summary>
    /// Grows by 1024 plus the request rather than doubling. At capacity 2048 and position 2040, a
    /// request of 16 gives a 3088-byte array.
    /// </summary>
    public void EnsureCapacity(int size) {
        if (position + size > capacity) {
            sbyte[] grown = new sbyte[capacity + 1024 + size];
            for (int i = 0; i < capacity; i++) {
                grown[i] = Bytes[i];
            }
            Bytes = null;
            Bytes = grown;
            capacity += 1024 + size;
        }
    }

    /// <summary>
    /// Big-endian: shifts by 8 then 0 bits, so 0x1234 is written as 12 then 34.
    /// </summary>
    public void WriteUInt16(ushort value) {
        EnsureCapacity(2);
        for (int i = 1; i >= 0; i--) {
            PushSByte((sbyte)(value >> i * 8));
        }
    }

    public void WriteInt32(int value) {
        EnsureCapacity(4);
        for (int i = 3; i >= 0; i--) {
            PushSByte((sbyte)(value >> i * 8));
        }
    }

    public void WriteInt64(long value) {
        EnsureCapacity(8);
        for (int i = 7; i >= 0; i--) {
            PushSByte((sbyte)(value >> i * 8));
        }
    }

    /// <summary>
    /// Writes a zero byte then the char's low 8 bits, which matches a big-endian two-byte form only
    /// for chars below U+0100.
    /// </summary>
    public void WriteCharWide(char value) {
        AppendSByteWithGrow((sbyte)0);
        AppendSByteWithGrow((sbyte)value);
    }

    public void WriteRawSByte(sbyte value) {
        AppendSByteWithGrow(value);
    }

    public void WriteRawBytes(sbyte[] value) {
        WriteSByteArray(value);
    }

    public void WriteCharWithPad(char value) {
        AppendSByteWithGrow((sbyte)0);
        WriteSByte((sbyte)value);
    }

    public void WriteInt16(short value) {
        EnsureCapacity(2);
        for (int i = 1; i >= 0; i--) {
            PushSByte((sbyte)(value >> i * 8));
        }
    }

    public void ReleaseBytes() {
        Bytes = null;
    }

    /// <summary>
    /// Applies the ToUnsignedByte mapping to each element, filling a new array of the same length.
    /// </summary>
    public byte[] ToUnsignedBytes(sbyte[] source) {
        byte[] result = new byte[source.Length];
        for (int i = 0; i < source.Length; i++) {
            if (source[i] > 0) {
                result[i] = (byte)source[i];
            } else {
                result[i] = (byte)(source[i] + 256);
            }
        }
        return result;
    }

    public void WriteTruncatedSByte(int value) {
        AppendSByteWithGrow((sbyte)value);
    }

    /// <summary>
    /// Keeps only the low 16 bits of value: 70000 (0x11170) is written as 11 70.
    /// </summary>
    public void WriteTruncatedInt16(int value) {
        EnsureCapacity(2);
        short shortValue = (short)value;
        for (int i = 1; i >= 0; i--) {
            PushSByte((sbyte)(shortValue >> i * 8));
        }
    }

    public void WriteSByteValue(sbyte value) {
        AppendSByteWithGrow(value);
    }

    public void AppendSByteWithGrow(sbyte value) {
        EnsureCapacity(1);
        Bytes[position++] = value;
    }

    public void WriteFlag(bool value) {
        AppendSByteWithGrow((sbyte)(value ? 1 : 0));
    }

    public void WriteBoolValue(bool value) {
        AppendSByteWithGrow((sbyte)(value ? 1 : 0));
    }

    /// <summary>
    /// Does no capacity check; callers run EnsureCapacity for the whole run first, so one check
    /// covers many bytes.
    /// </summary>
    public void PushSByte(sbyte value) {
        Bytes[position++] = value;
    }

    public void WriteByte(int value) {
        AppendSByteWithGrow((sbyte)value);
    }

    public void WriteSByteArray(sbyte[] value) {
        EnsureCapacity(value.Length);
        for (int i = 0; i < value.Length; i++) {
            PushSByte(value[i]);
        }
    }

}
