/*
 * Reads signed bytes, big-endian integers and length-prefixed UTF-8 strings in order from a
 * signed-byte array, which is either passed in or loaded from a Unity text asset. Every read
 * advances one cursor, position, and markPosition holds a saved cursor that the rewind methods
 * restore. Many members are aliases: several single-byte reads differ only in the message they
 * throw at the end, and many methods just set Data to null, after which anything that touches Data
 * fails on the null array.
 */
using System;
using UnityEngine;
using System.Text;

public class BinaryDataReader
{
	public sbyte[] Data;

	/// <summary>
	/// Index of the next byte; the bounds-checked reads keep it at most Data.Length.
	/// </summary>
	private int position;

	/// <summary>
	/// Starts at 0, so rewinding with no earlier mark call returns to the start of the data.
	/// </summary>
	private int markPosition;

	public void ClearData()
	{
		this.Data = null;
	}

	public int RemainingBytes()
	{
		return this.Data.Length - this.position;
	}

	/// <summary>
	/// Fills the whole buffer one byte at a time and returns its length; a null buffer returns 0.
	/// Running out of data throws from ReadSByte partway, with the earlier bytes already consumed.
	/// </summary>
	public int ReadSBytes(ref sbyte[] buffer)
	{
		if (buffer == null)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < buffer.Length; i++)
		{
			buffer[i] = this.ReadSByte();
			if (this.position > this.Data.Length)
			{
				return -1;
			}
			num++;
		}
		return num;
	}

	/// <summary>
	/// Only the cursor is saved; the argument is not stored.
	/// </summary>
	public void SavePosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	public void ResetBuffer()
	{
		this.Data = null;
	}

	public void ReleaseBuffer()
	{
		this.Data = null;
	}

	public void DropBuffer()
	{
		this.Data = null;
	}

	public BinaryDataReader()
	{
	}

	public byte ReadUnsignedByte()
	{
		return BinaryDataReader.ToByteShift256(this.ReadSByte());
	}

	public int BytesLeft()
	{
		return this.Data.Length - this.position;
	}

	public sbyte ReadSByteDirect()
	{
		return this.ReadSByte();
	}

	public void UnloadBuffer()
	{
		this.Data = null;
	}

	public bool ReadBoolFlag()
	{
		return this.ReadSByte() > 0;
	}

	public void DetachBuffer()
	{
		this.Data = null;
	}

	/// <summary>
	/// Example: -1 becomes 255, -128 becomes 128, 5 stays 5; 0 takes the else branch, and 256
	/// truncates back to 0.
	/// </summary>
	public static byte[] ConvertSBytesPlus256(sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] + 256);
			}
		}
		return array;
	}

	public void EmptyBuffer()
	{
		this.Data = null;
	}

	public void ReleaseData()
	{
		this.Data = null;
	}

	/// <summary>
	/// Consumes the byte like ReadSByte, but returns -1 at the end instead of throwing, so a stored
	/// byte of -1 looks the same as the end.
	/// </summary>
	public int PeekSByteOrMinus()
	{
		if (this.position < this.Data.Length)
		{
			return (int)this.ReadSByte();
		}
		return -1;
	}

	/// <summary>
	/// Pins position to Data.Length before throwing, so the remaining-count methods report 0
	/// afterwards.
	/// </summary>
	public sbyte ReadSByte()
	{
		if (this.position < this.Data.Length)
		{
			return this.Data[this.position++];
		}
		this.position = this.Data.Length;
		throw new Exception(" loi doc sbyte eof ");
	}

	public string ReadStringFromHcn()
	{
		return this.ReadStringHcnKpi();
	}

	public void MarkAt(int readLimit)
	{
		this.markPosition = this.position;
	}

	public void WipeBuffer()
	{
		this.Data = null;
	}

	public sbyte PeekPbf()
	{
		return this.ReadSByteRequired();
	}

	/// <summary>
	/// Moves the cursor back to the last mark, or to 0 if none was set.
	/// </summary>
	public void RestorePosition()
	{
		this.position = this.markPosition;
	}

	public void DiscardBuffer()
	{
		this.Data = null;
	}

	public sbyte ReadSByteKhn()
	{
		if (this.position < this.Data.Length)
		{
			return this.Data[this.position++];
		}
		this.position = this.Data.Length;
		throw new Exception(" mapHeight=");
	}

	public sbyte ReadSByteRequired()
	{
		if (this.position < this.Data.Length)
		{
			return this.Data[this.position++];
		}
		this.position = this.Data.Length;
		throw new Exception("menu rpg");
	}

	/// <summary>
	/// Reads only if the whole buffer fits in the remaining bytes; otherwise it returns with buffer
	/// and position unchanged. For example, with 3 bytes left a 4-byte buffer gets nothing.
	/// </summary>
	public void FillSBytesFromStart(ref sbyte[] buffer)
	{
		if (buffer == ( null) || buffer.Length + this.position > this.Data.Length)
		{
			return;
		}
		for (int i = 0; i < buffer.Length; i++)
		{
			buffer[i] = this.ReadSByte();
		}
	}

	public void KeepPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	public void RecordPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	/// <summary>
	/// Big-endian: 0x01 0x02 0x03 0x04 gives 0x01020304. Masking with 255 stops negative bytes from
	/// sign-extending. There is no bounds check of its own, so reading past the end throws
	/// IndexOutOfRangeException from the array.
	/// </summary>
	public int ReadInt32()
	{
		int num = 0;
		for (int i = 0; i < 4; i++)
		{
			num <<= 8;
			num |= 255 & (int)this.Data[this.position++];
		}
		return num;
	}

	public void TrackPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	public int BytesRemaining()
	{
		return this.Data.Length - this.position;
	}

	public int RemainingCount()
	{
		return this.Data.Length - this.position;
	}

	/// <summary>
	/// Example: 0x12 0x34 gives 0x1234, which is 4660.
	/// </summary>
	public ushort ReadUshortTwo()
	{
		ushort num = 0;
		for (int i = 0; i < 2; i++)
		{
			num <<= 8;
			num |= (ushort)(255 & (int)this.Data[this.position++]);
		}
		return num;
	}

	public string ReadStringDefaultAlt()
	{
		return this.ReadStringHcnKpi();
	}

	/// <summary>
	/// Reads a two-byte big-endian length, then that many bytes decoded as UTF-8. A length of 0
	/// gives an empty string, and a negative length makes the array allocation throw.
	/// </summary>
	public string ReadStringHcnKpi()
	{
		short num = this.ReadShortTwo();
		byte[] array = new byte[(int)num];
		for (int i = 0; i < (int)num; i++)
		{
			array[i] = BinaryDataReader.ToByteShift256(this.ReadSByte());
		}
		return new UTF8Encoding().GetString(array);
	}

	public void MarkPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	public BinaryDataReader(sbyte[] buffer)
	{
		this.Data = buffer;
	}

	public sbyte PeekSByteHeo()
	{
		return this.ReadSByteHeo();
	}

	public int BytesLeftAlt()
	{
		return this.Data.Length - this.position;
	}

	/// <summary>
	/// Same all-or-nothing check as FillSBytesFromStart, but it reads through ReadSByteRequired.
	/// </summary>
	public void FillFromPbf(ref sbyte[] buffer)
	{
		if (buffer == ( null) || buffer.Length + this.position > this.Data.Length)
		{
			return;
		}
		for (int i = 0; i < buffer.Length; i++)
		{
			buffer[i] = this.ReadSByteRequired();
		}
	}

	public void ReleaseSource()
	{
		this.Data = null;
	}

	public bool ReadBoolFromCdo()
	{
		return this.ReadSByte() > 0;
	}

	public void DisposeBuffer()
	{
		this.Data = null;
	}

	public void ForgetBuffer()
	{
		this.Data = null;
	}

	public int BytesAvailable()
	{
		return this.Data.Length - this.position;
	}

	public string ReadStringFromDdk()
	{
		return this.ReadStringHcnKpi();
	}

	public void NullifyBuffer()
	{
		this.Data = null;
	}

	/// <summary>
	/// Loads the asset with Resources.Load and stores its bytes as converted by
	/// SessionUtility.ToSignedBytes; the cursor starts at 0.
	/// </summary>
	public BinaryDataReader(string path)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		this.Data = SessionUtility.ToSignedBytes(textAsset.bytes);
	}

	public void RewindToMark()
	{
		this.position = this.markPosition;
	}

	public void ClearSource()
	{
		this.Data = null;
	}

	public sbyte PeekCdo()
	{
		return this.ReadSByte();
	}

	public sbyte PeekSByteCdo()
	{
		return this.ReadSByte();
	}

	public int BytesRemainingAlt()
	{
		return this.Data.Length - this.position;
	}

	public string ReadStringFromHcnKpi2()
	{
		short num = this.ReadShortTwo();
		byte[] array = new byte[(int)num];
		for (int i = 0; i < (int)num; i++)
		{
			array[i] = BinaryDataReader.ToByteShift256(this.ReadSByte());
		}
		return new UTF8Encoding().GetString(array);
	}

	public sbyte PeekKhn()
	{
		return this.ReadSByteKhn();
	}

	public sbyte PeekCdo3()
	{
		return this.ReadSByte();
	}

	public sbyte ReadSByteHeo()
	{
		if (this.position < this.Data.Length)
		{
			return this.Data[this.position++];
		}
		this.position = this.Data.Length;
		throw new Exception("2 VS 2");
	}

	public void SetMarkPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	public byte ReadByteFromHeo2()
	{
		return BinaryDataReader.ToByteShift256(this.ReadSByteHeo());
	}

	/// <summary>
	/// Example: -1 gives 255 and 100 stays 100; 0 becomes 256, which truncates back to 0.
	/// </summary>
	public static byte ToByteShift256(sbyte value)
	{
		if (value > 0)
		{
			return (byte)value;
		}
		return (byte)(value + 256);
	}

	/// <summary>
	/// Eight bytes, big-endian, with the first byte most significant.
	/// </summary>
	public long ReadLongEight()
	{
		long num = 0L;
		for (int i = 0; i < 8; i++)
		{
			num <<= 8;
			num |= (long)(255 & (int)this.Data[this.position++]);
		}
		return num;
	}

	/// <summary>
	/// Shifts wrap within short, so 0xFF 0xFE gives -2.
	/// </summary>
	public short ReadShortTwo()
	{
		short num = 0;
		for (int i = 0; i < 2; i++)
		{
			num <<= 8;
			num |= (short)(255 & (int)this.Data[this.position++]);
		}
		return num;
	}

	public sbyte PeekCdo4()
	{
		return this.ReadSByte();
	}

	public void BookmarkPosition(int readLimit)
	{
		this.markPosition = this.position;
	}

	/// <summary>
	/// Writes count bytes starting at buffer[offset], so offset plus count must not exceed
	/// buffer.Length. The end of data throws from ReadSByte.
	/// </summary>
	public void FillSBytesFromZero(ref sbyte[] buffer, int offset, int count)
	{
		if (buffer == null)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			buffer[i + offset] = this.ReadSByte();
			if (this.position > this.Data.Length)
			{
				break;
			}
		}
	}

	public string ReadStringFromDdk2()
	{
		return this.ReadStringHcnKpi();
	}

	public string ReadStringFromDdk3()
	{
		return this.ReadStringHcnKpi();
	}
}
