/*
 * Parses a packed archive from a file path or a byte array: a count byte, then per entry a
 * length-prefixed name and a size field, then every entry body back to back. Names and the body
 * block are XOR-decoded with a repeating key. Lookups compare names linearly and slice the entry
 * out of the shared data array, either as a fresh copy or as a Texture2. Each constructor rewinds
 * the reader after parsing, and an IOException during parsing leaves the arrays partly filled.
 */
using System;
using System.IO;
using System.Text;

public class ResourcePack {
    private string[] entryNames;
    private int[] entryOffsets;
    private int[] entrySizes;
    private sbyte[] data;
    private int entryCount;
    private int headerSize;
    private string path;
    private ResourceReader reader;
    // Placeholder key; replace with the pack key.
    private static sbyte[] Key = new sbyte[] { 0x4B, 0x45, 0x59 };
    /// <summary>
    /// Byte i is XORed with key byte i % keyLength, so with a three-byte key byte 4 uses key byte
    /// 1.
    /// </summary>
    private void Decrypt(sbyte[] buffer) {
        for (int length = buffer.Length, i = 0; i < length; i++) {
            buffer[i] ^= Key[i % keyLength];
        }
    }
    public sbyte[] ReadEntryBytesShifted(string name) {
        // The scan starts at index 1, so the first entry is never matched here.
        for (int i = 1; i < entryCount; i++) {
            if (entryNames[i].CompareTo(name) == 0x0) {
                sbyte[] result = new sbyte[entrySizes[i]];
                SessionUtility.CopySbyteArray(data, entryOffsets[i], result, 0x0, entrySizes[i]);
                return result;
            }
        }
        throw new Exception(" body=" + name + " type= ");
    }
    private void OpenReader() {
        GameHelper.LogDebugMessage("open filepack");
        reader = ResourceLoader.TryLoadResource16(path);
    }

    /// <summary>
    /// Field initializers run before constructor bodies, so keyLength is set before any Decrypt
    /// call.
    /// </summary>
    private int keyLength = Key.Length;
    public ResourcePack(string path) {
        int index = 0;
        int totalSize = 0;
        this.path = path;
        headerSize = 0;
        OpenReader();
        try {
            entryCount = AsInt(reader.ReadByteValue());
            // headerSize counts the count byte plus nameLength + 3 per entry; names of 4 and 6
            // bytes give 1 + 7 + 9 = 17.
            headerSize++;
            entryNames = new string[entryCount];
            entryOffsets = new int[entryCount];
            entrySizes = new int[entryCount];
            for (int i = 0x0; i < entryCount; i++) {
                int nameLength = AsInt((int)reader.ReadSignedByte());
                sbyte[] value = new sbyte[nameLength];
                // The name is read raw and decoded before UTF-8 conversion; the cast lets the
                // sbyte buffer be passed as bytes.
                reader.FillBuffer(ref value);
                Decrypt(value);
                entryNames[i] = Encoding.UTF8.GetString((byte[])(Array)value);
                // Offsets are running sums of earlier sizes: sizes 10 and 20 give offsets 0 and 10
                // and a 30-byte data block.
                entryOffsets[i] = index;
                entrySizes[i] = AsInt(reader.ReadSizeField()); ;
                index += entrySizes[i];
                totalSize += entrySizes[i];
                headerSize += nameLength + 0x3;
            }
            // All bodies are read in one block of the summed size and decoded as a whole, so key
            // position follows offset in the block, not in the entry.
            data = new sbyte[totalSize];
            reader.ReadRowInto(ref data);
            Decrypt(data);
        } catch (IOException) { }
        Rewind();
    }
    
    private void Rewind() {
        try {
            if (reader != null) {
                reader.RewindForward();
            }
        }
        catch (IOException) { }
    }
    /// <summary>
    /// Same parsing as the path constructor, but over an in-memory reader with no path or log call.
    /// </summary>
    public ResourcePack(sbyte[] bytes) {
        reader = new ResourceReader(bytes);
        int index = 0x0;
        int totalSize = 0x0;
        headerSize = 0x0;
        try {
            entryCount = AsInt(reader.ReadByteValue());
            headerSize++;
            entryNames = new string[entryCount];
            entryOffsets = new int[entryCount];
            entrySizes = new int[entryCount];
            for (int i = 0x0; i < entryCount; i++) {
                int nameLength = AsInt((int)reader.ReadSignedByte());
                sbyte[] value = new sbyte[nameLength];
                reader.FillBuffer(ref value);
                Decrypt(value);
                entryNames[i] = Encoding.UTF8.GetString((byte[])(Array)value);
                entryOffsets[i] = index;
                entrySizes[i] = AsInt(reader.ReadSizeField()); ;
                index += entrySizes[i];
                totalSize += entrySizes[i];
                headerSize += nameLength + 0x3;
            }
            data = new sbyte[totalSize];
            reader.ReadRowInto(ref data);
            Decrypt(data);
        } catch (IOException) { }
        Rewind();
    }
    public sbyte[] ReadEntryBytes(string name) {
        for (int i = 0x0; i < entryCount; i++) {
            if (entryNames[i].CompareTo(name) == 0x0) {
                sbyte[] result = new sbyte[entrySizes[i]];
                SessionUtility.CopySbyteArray2(data, entryOffsets[i], result, 0x0, entrySizes[i]);
                return result;
            }
        }
        // A missing name throws here, while the Texture2 lookups below return null.
        throw new Exception("File '" + name + "' not found!");
    }
    /// <summary>
    /// Logs an error and returns null when no name matches.
    /// </summary>
    public Texture2 OpenEntry(string name) {
        for (int i = 0x0; i < entryCount; i++) {
            if (entryNames[i].CompareTo(name) == 0) {
                return Texture2.CreateImage(data, entryOffsets[i], entrySizes[i]);
            }
        }
        GameHelper.LogErrorMessage("m" + name + "Bật");
        return null;
    }
    private int AsInt(int value) { return value; }
    /// <summary>
    /// Same lookup as OpenEntry, but a miss is logged at debug level.
    /// </summary>
    public Texture2 OpenEntryOrLog(string name) {
        for (int i = 0x0; i < entryCount; i++) {
            if (entryNames[i].CompareTo(name) == 0x0) {
                return Texture2.CreateImage(data, 
                entryOffsets[i], 
                entrySizes[i]);
            }
        }
        GameHelper.LogDebugMessage("File '" + name + "' not found!");
        return null;
    }
}
