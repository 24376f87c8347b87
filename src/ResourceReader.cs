/// <summary>
/// Wraps a BinaryDataReader around a byte array and forwards each typed read, bulk read and buffer
/// call to that one Reader. The array is either passed in or taken from a Unity TextAsset found
/// through Resources.Load. The static Open methods return a new reader or null, because every
/// private TryLoad helper turns any exception into null. The static Resolve methods share one state
/// machine: each runs only when loadState holds its own value, loads pendingPath into LoadedResult,
/// then moves loadState on. So the order of Resolve calls decides which of them actually runs.
/// </summary>
public class ResourceReader {
	/// <summary>
	/// Every instance method forwards to this reader, so any state it keeps is shared by all those
	/// calls and, since the field is public, by outside code too.
	/// </summary>
	public BinaryDataReader Reader;
	/// <summary>
	/// Written by whichever Resolve method fires; it is null when that load failed, and a later
	/// Resolve that fires replaces it.
	/// </summary>
	public static ResourceReader LoadedResult;
	/// <summary>
	/// Selects which Resolve method may run next. It starts at 0, so ResolvePending and ResolveFont
	/// are the only ones that can fire until some Resolve call changes it.
	/// </summary>
	static int loadState;
	/// <summary>
	/// Path that every Resolve method hands to its loader; one shared value feeds whichever Resolve
	/// call fires.
	/// </summary>
	static string pendingPath;

	public int ReadUnsignedByte() {
			// Casting through byte reinterprets the signed value, giving 0..255: a stored 0xFF
			// read as -1 comes back as 255.
			return (int)(byte)this.Reader.ReadSByte();
	}

	static ResourceReader TryLoadLegacy(string path) {
			// Any exception from the constructor, such as one caused by a missing asset, becomes a
			// null return, so callers learn of failure only by checking for null.
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public short ReadShortValue() {
			return this.Reader.ReadShortTwo();
	}

	public int ReadIntValue() {
			return this.Reader.ReadInt32();
	}

	/// <summary>
	/// The ref lets ReadSBytes fill or replace the caller's array; every method here taking ref
	/// sbyte[] forwards to this same call, so they behave identically.
	/// </summary>
	public void ReadBytesInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public int ReadLength() {
			// Uses the reader's own ReadUnsignedByte instead of casting ReadSByte as
			// ReadUnsignedByte above does.
			return this.Reader.ReadUnsignedByte();
	}

	public void FillBufferFrom(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	/// <summary>
	/// Returns null instead of throwing when loading fails; OpenPrimary and OpenBackup call the
	/// same helper.
	/// </summary>
	public static ResourceReader OpenFromResources(string path) {
			return ResourceReader.TryLoadResource(path);
	}

	public static ResourceReader OpenAsPath(string path) {
			return ResourceReader.TryLoadPath(path);
	}

	/// <summary>
	/// Wraps the given array directly; unlike the path constructor, no conversion happens here.
	/// </summary>
	public ResourceReader(sbyte[] data) {
			this.Reader = new BinaryDataReader(data);
	}

	public long ReadLongValue() {
			// Every long-returning method in the class forwards to ReadLongEight, so they differ
			// only in name.
			return this.Reader.ReadLongEight();
	}

	static ResourceReader TryLoadFont(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public int ReadCounter() {
			return this.Reader.ReadUnsignedByte();
	}

	public long ReadTimestamp() {
			return this.Reader.ReadLongEight();
	}

	public int ReadSizeValue() {
			// Returns ReadUshortTwo widened to int, whereas ReadShortValue returns ReadShortTwo as
			// a short.
			return this.Reader.ReadUshortTwo();
	}

	public static void ResolvePending() {
			// Fires only in state 0 and leaves state 1, so a repeat call or a later ResolveFont
			// does nothing until ResolveMenu, ResolveModel or ResolveIcon sets the state back to
			// 0.
			if (ResourceReader.loadState == 0) {
				ResourceReader.loadState = 0;
				ResourceReader.LoadedResult = ResourceReader.TryLoadPath(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	static ResourceReader TryLoadSprite(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public void ResetStream() {
			this.Reader.ResetBuffer();
	}

	static ResourceReader TryLoadTexture(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public void ReadBlockInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public int ReadChecksum() {
			return this.Reader.ReadUshortTwo();
	}

	public int ReadFlags() {
			return this.Reader.ReadUshortTwo();
	}

	public static void ResolveMenu() {
			// Fires only in state 5 and leaves state 0, which lets ResolvePending and ResolveFont
			// fire again.
			if (ResourceReader.loadState == 5) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadWithRetry(ResourceReader.pendingPath);
				ResourceReader.loadState = 0;
			}
	}

	public int ReadPosition() {
			// Returns whatever RemainingCount gives; no typed Read call is made, whatever the name
			// says.
			return this.Reader.RemainingCount();
	}

	public void ReadSegmentInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public void ReadSequenceInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public int ReadByteValue() {
			// The byte cast maps PeekCdo's signed result to 0..255, while ReadSignedByte returns
			// the same call uncast: 0xF0 gives 240 here and -16 there.
			return (int)(byte)this.Reader.PeekCdo();
	}

	public int ReadCountValue() {
			return this.Reader.ReadUshortTwo();
	}

	public string ReadStringValue() {
			return this.Reader.ReadStringDefaultAlt();
	}

	public void ReadRecordInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public static ResourceReader OpenOrFallback(string path) {
			return ResourceReader.TryLoadFallback(path);
	}

	public int ReadOffset() {
			return this.Reader.ReadUshortTwo();
	}

	public static void ResolveImage() {
			// ResolveImage and ResolveModel both wait on state 2. ResolveImage leaves 1 and
			// ResolveModel leaves 0, so whichever is called first is the only one that loads.
			if (ResourceReader.loadState == 2) {
				ResourceReader.loadState = 0;
				ResourceReader.LoadedResult = ResourceReader.TryLoadLegacy(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public int ReadHeaderSize() {
			return this.Reader.ReadUnsignedByte();
	}

	/// <summary>
	/// Despite the name, this calls DisposeBuffer, as do SeekToStart, RewindAll, RewindForward,
	/// ReleaseStream, CloseStream, ResetCursor, RewindPrimary and RewindNext.
	/// </summary>
	public void Rewind() {
			this.Reader.DisposeBuffer();
	}

	public void SeekToStart() {
			this.Reader.DisposeBuffer();
	}

	public bool HasMoreData() {
			// HasMoreData, ReadFlagBool and HasPendingData all forward to ReadBoolFlag.
			return this.Reader.ReadBoolFlag();
	}

	public void SkipPadding() {
			// SkipPadding, AlignStream, SkipBlock, SkipBytesMark and SkipTrailing all make this
			// same EmptyBuffer call.
			this.Reader.EmptyBuffer();
	}

	public long ReadLongPosition() {
			return this.Reader.ReadLongEight();
	}

	public static ResourceReader OpenWithRetry(string path) {
			return ResourceReader.TryLoadWithRetry(path);
	}

	public static void ResolveSound() {
			// ResolveSound and ResolveLabel both wait on state 3 and both leave state 1, so only
			// the first of them called will load.
			if (ResourceReader.loadState == 3) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadFallback(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public void AlignStream() {
			this.Reader.EmptyBuffer();
	}

	public static ResourceReader OpenPrimary(string path) {
			return ResourceReader.TryLoadResource(path);
	}

	public static ResourceReader OpenBackup(string path) {
			return ResourceReader.TryLoadResource(path);
	}

	public long ReadTotalSize() {
			return this.Reader.ReadLongEight();
	}

	public int ReadHeaderCount() {
			return this.Reader.RemainingCount();
	}

	public void ClearBuffer() {
			// ClearBuffer, ClearCache, ReleaseBuffer, ClearState, FlushPending and ReleaseAll all
			// forward to ClearData; FlushStream and FlushAll call the reader's ReleaseBuffer
			// instead.
			this.Reader.ClearData();
	}

	public string ReadTextValue() {
			return this.Reader.ReadStringFromDdk2();
	}

	public sbyte ReadSignedByte() {
			// Returns PeekCdo's signed value, -128..127, with no cast.
			return this.Reader.PeekCdo();
	}

	public void SkipBlock() {
			this.Reader.EmptyBuffer();
	}

	public sbyte ReadSignedMark() {
			// PeekCdo4 also backs ReadSignedSlot and ReadSignedTail; ReadSlotMark casts the same
			// call to 0..255.
			return this.Reader.PeekCdo4();
	}

	public int ReadPacketCount() {
			// ReadIntValue, ReadPacketCount, ReadPacketSize, ReadIndex, ReadBlockCount and
			// ReadBlockOffset all forward to ReadInt32.
			return this.Reader.ReadInt32();
	}

	public void ReadChunkInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public static ResourceReader OpenWithFallback(string path) {
			return ResourceReader.TryLoadFallback(path);
	}

	public static void ResolveTexture() {
			// ResolveTexture and ResolveIcon both wait on state 4. Only the first of them called
			// loads, and that one decides whether the state ends at 1 or at 0.
			if (ResourceReader.loadState == 4) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadTexture(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public void FlushStream() {
			this.Reader.ReleaseBuffer();
	}

	public int ReadPacketSize() {
			return this.Reader.ReadInt32();
	}

	public long ReadMarker() {
			return this.Reader.ReadLongEight();
	}

	public void ReadSpanInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public void RewindAll() {
			this.Reader.DisposeBuffer();
	}

	public sbyte ReadSignedValue() {
			return this.Reader.ReadSByte();
	}

	public string ReadNameValue() {
			return this.Reader.ReadStringFromDdk();
	}

	public static void ResolveSprite() {
			// ResolveSprite and ResolveAudio both wait on state 6 and leave state 1, so only the
			// first of them called loads.
			if (ResourceReader.loadState == 6) {
				ResourceReader.loadState = 0;
				ResourceReader.LoadedResult = ResourceReader.TryLoadSprite(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public int ReadRemaining() {
			return this.Reader.ReadUshortTwo();
	}

	public void ClearCache() {
			this.Reader.ClearData();
	}

	public short ReadShortMark() {
			return this.Reader.ReadShortTwo();
	}

	public void SkipBytesMark() {
			this.Reader.EmptyBuffer();
	}

	public sbyte ReadSignedSlot() {
			return this.Reader.PeekCdo4();
	}

	public bool IsAtEnd() {
			// IsAtEnd and CanRead both return ReadBoolFromCdo, so for the same reader state they
			// give the same answer, despite their names.
			return this.Reader.ReadBoolFromCdo();
	}

	public long ReadCurrentLong() {
			return this.Reader.ReadLongEight();
	}

	public int ReadByteFlag() {
			// ReadSByteDirect's signed byte is mapped to 0..255 by the byte cast, as in
			// ReadUnsignedByte.
			return (int)(byte)this.Reader.ReadSByteDirect();
	}

	public void SkipTrailing() {
			this.Reader.EmptyBuffer();
	}

	public sbyte ReadSignedTail() {
			return this.Reader.PeekCdo4();
	}

	public int ReadIndex() {
			return this.Reader.ReadInt32();
	}

	public long ReadLongIndex() {
			return this.Reader.ReadLongEight();
	}

	public void ReadFrameInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public void ReadPacketInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public static void ResolveFont() {
			// Same trigger and end state as ResolvePending, but loads through TryLoadFont. Once
			// either has run the state is 1, so the other is skipped.
			if (ResourceReader.loadState == 0) {
				ResourceReader.loadState = 0;
				ResourceReader.LoadedResult = ResourceReader.TryLoadFont(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public static ResourceReader OpenFallbackPath(string path) {
			return ResourceReader.TryLoadFallback(path);
	}

	public void RewindForward() {
			this.Reader.DisposeBuffer();
	}

	public int ReadEntryCount() {
			return this.Reader.ReadUshortTwo();
	}

	public bool CanRead() {
			return this.Reader.ReadBoolFromCdo();
	}

	public int ReadSizeField() {
			return this.Reader.ReadUshortTwo();
	}

	public void FlushAll() {
			this.Reader.ReleaseBuffer();
	}

	public void ReadRowInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public short ReadShortField() {
			return this.Reader.ReadShortTwo();
	}

	public long ReadOffsetField() {
			return this.Reader.ReadLongEight();
	}

	public ResourceReader(string path) {
			// Resources.Load returns null for a missing asset, so asset.bytes on the next line
			// then throws; the TryLoad helpers catch that and return null.
			UnityEngine.TextAsset asset = (UnityEngine.TextAsset)(object)UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset));
			// The asset's byte[] goes through SessionUtility.ToSignedBytes because
			// BinaryDataReader is built from sbyte[], the same type the other constructor takes.
			this.Reader = new BinaryDataReader(SessionUtility.ToSignedBytes(asset.bytes));
	}

	static ResourceReader TryLoadWithRetry(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public static void ResolveAudio() {
			// Shares state 6 with ResolveSprite; whichever runs first leaves state 1 and blocks
			// the other.
			if (ResourceReader.loadState == 6) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadWithRetry(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public int ReadBlockCount() {
			return this.Reader.ReadInt32();
	}

	public int ReadBlockSize() {
			return this.Reader.ReadUshortTwo();
	}

	public int ReadBlockOffset() {
			return this.Reader.ReadInt32();
	}

	public static void ResolveModel() {
			// Loads through TryLoadFallback like ResolveSound, but waits on state 2 and returns
			// the machine to state 0 afterward.
			if (ResourceReader.loadState == 2) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadFallback(ResourceReader.pendingPath);
				ResourceReader.loadState = 0;
			}
	}

	public sbyte ReadSignedHeader() {
			// PeekCdo3 is used only here among the byte reads.
			return this.Reader.PeekCdo3();
	}

	static ResourceReader TryLoadPath(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public bool ReadFlagBool() {
			return this.Reader.ReadBoolFlag();
	}

	public static ResourceReader OpenLegacy(string path) {
			return ResourceReader.TryLoadLegacy(path);
	}

	public void ReadGroupInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public int ReadUnsignedMark() {
			return (int)(byte)this.Reader.ReadSByte();
	}

	public void ReadStreamInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public long ReadCounter64() {
			return this.Reader.ReadLongEight();
	}

	public int ReadBufferSize() {
			return this.Reader.ReadUnsignedByte();
	}

	public void ReleaseBuffer() {
			this.Reader.ClearData();
	}

	public bool HasPendingData() {
			return this.Reader.ReadBoolFlag();
	}

	public int ReadValueCount() {
			return this.Reader.ReadUnsignedByte();
	}

	public void ReadSlotInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public sbyte ReadSignedPrefix() {
			return this.Reader.PeekCdo();
	}

	public void ReadTailInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public int ReadFieldCount() {
			return this.Reader.ReadUshortTwo();
	}

	public int ReadPartCount() {
			return this.Reader.ReadUnsignedByte();
	}

	public long ReadPartOffset() {
			return this.Reader.ReadLongEight();
	}

	public int ReadPartIndex() {
			return this.Reader.ReadUnsignedByte();
	}

	public int ReadUnsignedFlag() {
			// PeekKhn's signed byte is cast to 0..255.
			return (int)(byte)this.Reader.PeekKhn();
	}

	public static void ResolveLabel() {
			if (ResourceReader.loadState == 3) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadTexture(ResourceReader.pendingPath);
				ResourceReader.loadState = 1;
			}
	}

	public int ReadMetaCount() {
			return this.Reader.ReadUshortTwo();
	}

	public int ReadMetaSize() {
			return this.Reader.ReadUshortTwo();
	}

	public void ReadMetaInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public void ReleaseStream() {
			this.Reader.DisposeBuffer();
	}

	public void ReadPageInto(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	static ResourceReader TryLoadResource(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public void CloseStream() {
			this.Reader.DisposeBuffer();
	}

	public void ResetCursor() {
			this.Reader.DisposeBuffer();
	}

	public int ReadCursor() {
			return this.Reader.ReadUshortTwo();
	}

	public void RewindPrimary() {
			this.Reader.DisposeBuffer();
	}

	static ResourceReader TryLoadFallback(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public string ReadLabel() {
			// Each string method maps to a fixed reader call: ReadStringDefaultAlt for
			// ReadStringValue, ReadStringFromDdk2 for ReadTextValue, ReadStringFromDdk for
			// ReadNameValue and ReadDescription, and ReadStringHcnKpi here.
			return this.Reader.ReadStringHcnKpi();
	}

	public long ReadTickCount() {
			return this.Reader.ReadLongEight();
	}

	public void ClearState() {
			this.Reader.ClearData();
	}

	public void ReadChunkTail(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	static ResourceReader TryLoadIcon(string path) {
			try {
				return new ResourceReader(path);
			} catch (System.Exception ) {
				return null;
			}
	}

	public string ReadDescription() {
			return this.Reader.ReadStringFromDdk();
	}

	public int ReadVersion() {
			// Returns BytesRemaining, and ReadEntryOffset returns BytesLeft; neither makes a typed
			// read despite the Read name.
			return this.Reader.BytesRemaining();
	}

	public int ReadRevision() {
			return this.Reader.ReadUnsignedByte();
	}

	public void FillBuffer(ref sbyte[] data) {
			this.Reader.ReadSBytes(ref data);
	}

	public short ReadShortTail() {
			return this.Reader.ReadShortTwo();
	}

	public int ReadEntryOffset() {
			return this.Reader.BytesLeft();
	}

	public int ReadSlotMark() {
			return (int)(byte)this.Reader.PeekCdo4();
	}

	public void FlushPending() {
			this.Reader.ClearData();
	}

	public int ReadNextCount() {
			return this.Reader.ReadUnsignedByte();
	}

	public void RewindNext() {
			this.Reader.DisposeBuffer();
	}

	public int ReadLimit() {
			return this.Reader.ReadUnsignedByte();
	}

	public static void ResolveIcon() {
			// Unlike ResolveTexture, this leaves state 0, so ResolvePending or ResolveFont can
			// fire afterward.
			if (ResourceReader.loadState == 4) {
				ResourceReader.loadState = 1;
				ResourceReader.LoadedResult = ResourceReader.TryLoadIcon(ResourceReader.pendingPath);
				ResourceReader.loadState = 0;
			}
	}

	public void ReleaseAll() {
			this.Reader.ClearData();
	}
}
