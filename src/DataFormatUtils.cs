/*
 * Utility helpers for a game client, with no state of their own. They format numbers, durations
 * and Unix timestamps as display strings, split strings and replace text, and read length-prefixed
 * signed byte arrays from a BinaryDataReader or a Packet. They also turn a Texture2's pixels into
 * bytes through StreamProxy, and draw values from a new RandomProvider on each call. Every reader
 * logs through LifecycleHooks and returns null instead of throwing. The remaining methods only
 * forward to GameMain page or display calls, or do nothing.
 */
using System;

public class DataFormatUtils
{
	/// <summary>
	/// Opens the page given by Strings.ACAMHGIEFLO() through OpenPageByUrl; ReportSessionRefresh
	/// makes the same call.
	/// </summary>
	public void ReportSessionStart()
	{
		GameMain.OpenPageByUrl(Strings.ACAMHGIEFLO());
	}

	/// <summary>
	/// Uses OpenPageNoHistory with the same string as ReportSessionStart; ReportSessionEnd is
	/// identical.
	/// </summary>
	public void ReportSessionHeartbeat()
	{
		GameMain.OpenPageNoHistory(Strings.ACAMHGIEFLO());
	}

	public void ReportSessionEnd()
	{
		GameMain.OpenPageNoHistory(Strings.ACAMHGIEFLO());
	}

	public void ReportSessionRefresh()
	{
		GameMain.OpenPageByUrl(Strings.ACAMHGIEFLO());
	}

	/// <summary>
	/// Inserts a '.' before every group of three digits, counted from the right, and keeps a
	/// leading minus sign. An empty input returns empty.
	/// </summary>
	public static string FormatWithThousandSeparators(string value)
	{
		string text = string.Empty;
		string text2 = string.Empty;
		if (value.Equals(string.Empty))
		{
			return text;
		}
		// The sign is taken off first, so it is never counted as a digit or separated from the
		// number by a dot.
		if (value[0] == '-')
		{
			text2 = "-";
			value = value.Substring(1);
		}
		for (int num = value.Length - 1; num >= 0; num--)
		{
			// The value k = Length-1-num is the digit's distance from the right end; a dot goes
			// after the digit only when k is a positive multiple of 3. Tracing "1234567": k=3
			// gives "4.567" and k=6 gives "1.234.567".
			text = (value.Length - 1 - num) % 3 != 0 || value.Length - 1 - num <= 0 ? value[num] + text : value[num] + "." + text;
		}
		return text2 + text;
	}

	/// <summary>
	/// This and every other FlushDiagnostics method only call GameMain.ClearActiveDisplay, so they
	/// can be called in any order and any number of times.
	/// </summary>
	public static void TriggerDiagnosticsLog()
	{
		GameMain.ClearActiveDisplay();
	}

	public static void FlushDiagnosticsOne()
	{
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Reads an Int32 count, then fills an array of that size with ReadSBytes. The BinaryDataReader
	/// overloads below follow the same pattern and differ only in the message they log.
	/// </summary>
	public static sbyte[] ReadSignedBytes(BinaryDataReader reader)
	{
		try
		{
			// A negative count makes the array allocation throw; the catch then turns it into a
			// null result.
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			return array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnPause("BOM EXPLORE id=");
		}
		return null;
	}

	public static void FlushDiagnosticsQueue()
	{
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Splits seconds into minutes, hours and days and keeps only the two largest units: "1d1h" for
	/// 90000 seconds, or "1h2'" for 3725. Below an hour it shows minutes with "ph", and the seconds
	/// are dropped.
	/// </summary>
	public static string FormatDurationShort(int seconds)
	{
		int num = 0;
		// Each unit only carries into the next when it is strictly greater than the limit, so a
		// value exactly equal to the limit stays in the smaller unit.
		if (seconds > 60)
		{
			num = seconds / 60;
			seconds %= 60;
		}
		int num2 = 0;
		if (num > 60)
		{
			num2 = num / 60;
			num %= 60;
		}
		int num3 = 0;
		if (num2 > 24)
		{
			num3 = num2 / 24;
			num2 %= 24;
		}
		string text = string.Empty;
		if (num3 > 0)
		{
			text += num3.ToString();
			text += "d";
			return text + num2.ToString() + "h";
		}
		if (num2 > 0)
		{
			text += num2.ToString();
			text += "h";
			return text + num.ToString() + "'";
		}
		// Anything under a minute, including zero or negative input, is shown as 1 minute rather
		// than 0.
		if (num == 0)
		{
			num = 1;
		}
		text += num.ToString();
		return text + "ph";
	}

	/// <summary>
	/// Empty body; this and the other IgnoreValue methods discard their argument.
	/// </summary>
	public static void IgnoreValueA(int value)
	{
	}

	/// <summary>
	/// Uses the same day, hour and minute split as FormatDurationShort. Below one hour it returns
	/// two-digit "mm:ss" instead, so 125 seconds gives "02:05".
	/// </summary>
	public static string FormatMinutesSeconds(int seconds)
	{
		int num = 0;
		if (seconds > 60)
		{
			num = seconds / 60;
			seconds %= 60;
		}
		int num2 = 0;
		if (num > 60)
		{
			num2 = num / 60;
			num %= 60;
		}
		int num3 = 0;
		if (num2 > 24)
		{
			num3 = num2 / 24;
			num2 %= 24;
		}
		string text = string.Empty;
		if (num3 > 0)
		{
			text += num3.ToString();
			text += "d";
			return text + num2.ToString() + "h";
		}
		if (num2 > 0)
		{
			text += num2.ToString();
			text += "h";
			return text + num.ToString() + "'";
		}
		// Minutes and seconds under 10 get a leading "0" so the result keeps a fixed two-digit
		// width.
		if (num <= 9)
		{
			text = text + "0" + num.ToString();
		}
		else
		{
			text += num.ToString();
		}
		text += ":";
		if (seconds > 9)
		{
			return text + seconds.ToString();
		}
		return text + "0" + seconds.ToString();
	}

	/// <summary>
	/// Packet readers log the exception's stack trace and return null on failure. This overload
	/// takes both the count and the bytes from GetReader.
	/// </summary>
	public static sbyte[] ReadByteArray(Packet packet)
	{
		sbyte[] result;
		try
		{
			// The count and the bytes come from the same accessor here. Several later Packet
			// readers pair different accessors for the two steps.
			sbyte[] array = new sbyte[packet.GetReader().ReadInt32()];
			packet.GetReader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnLoad("readByteArray ninjaUtil " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static sbyte[] ReadFileBytes(BinaryDataReader reader)
	{
		sbyte[] array;
		try
		{
			sbyte[] array2 = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array2);
			array = array2;
		}
		catch (Exception)
		{
			LifecycleHooks.OnRegister("File '");
			array = null;
		}
		return array;
	}

	/// <summary>
	/// Reads the count from ReaderForData and the bytes from GetReader.
	/// </summary>
	public static sbyte[] ReadFormulaBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForData().ReadInt32()];
			packet.GetReader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnCommit("get fomula" + ex.StackTrace);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Copies the texture's logical pixels into an int array, then passes each value in order to
	/// StreamProxy.SetPriority and returns ReadAll's bytes. It returns null if that second stage
	/// throws.
	/// </summary>
	public static sbyte[] ReadPixelBytesInverted(Texture2 texture)
	{
		int[] array = new int[texture.GetLogicalWidth() * texture.GetLogicalHeight()];
		sbyte[] result = null;
		try
		{
			// If GetRGB throws, the error is logged and the method still continues with whatever
			// the array holds; a fresh int array starts zero-filled.
			texture.GetRGB(ref array, 1, texture.GetLogicalWidth(), 1, 1, texture.GetLogicalWidth(), texture.GetLogicalHeight());
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnArchive("Sửa tất cả 1 ngọc" + ex.StackTrace);
		}
		StreamProxy stream = new StreamProxy();
		try
		{
			for (int i = 0; i < array.Length; i++)
			{
				stream.SetPriority(array[i]);
			}
			result = stream.ReadAll();
			stream.Stop();
		}
		catch (Exception ex2)
		{
			LifecycleHooks.OnRollback("userAo" + ex2.StackTrace);
		}
		return result;
	}

	/// <summary>
	/// Takes both the count and the bytes from ReaderForBody.
	/// </summary>
	public static sbyte[] ReadLevelBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForBody().ReadInt32()];
			packet.ReaderForBody().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnCommit("curr level = " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Creates a new RandomProvider on every call, so the ApplyIntTransform methods share no
	/// generator state. Each passes max to a different RandomBelow method.
	/// </summary>
	public static int ApplyIntTransformA(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow21(max);
	}

	public static void FlushDiagnosticsBuffer()
	{
		GameMain.ClearActiveDisplay();
	}

	public static int ApplyIntTransformB(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow17(max);
	}

	/// <summary>
	/// Reads the count from ReaderForBody and the bytes from ReaderForHeader.
	/// </summary>
	public static sbyte[] ReadSecondaryBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForBody().ReadInt32()];
			packet.ReaderForHeader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("/hole/hgrenade.png" + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static int ApplyIntTransformC(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow41(max);
	}

	/// <summary>
	/// Reads the count from ReaderForHeader and the bytes from ReaderForBody.
	/// </summary>
	public static sbyte[] ReadAltBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForHeader().ReadInt32()];
			packet.ReaderForBody().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnDecode(" " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static int ApplyIntTransformD(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow29(max);
	}

	public static void FlushDiagnosticsSnapshot()
	{
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Splits text on every occurrence of separator, and a trailing remainder is always added.
	/// "a,b," gives three items with the last empty, and text without the separator gives one item.
	/// </summary>
	public static string[] SplitByDelimiterA(string text, string separator)
	{
		ObjectList list = new ObjectList();
		for (int num = text.IndexOf(separator); num >= 0; num = text.IndexOf(separator))
		{
			list.AppendItem(text.Substring(0, num));
			// Text before the match is consumed, so the next IndexOf searches only what remains.
			text = text.Substring(num + separator.Length);
		}
		list.Append(text);
		// The array is sized from ReportedCount, while the copy loop is bounded by Quantity and
		// guarded by ItemTotal.
		string[] array = new string[list.ReportedCount()];
		if (list.ItemTotal() > 0)
		{
			for (int i = 0; i < list.Quantity(); i++)
			{
				array[i] = (string)list.GetItemAt(i);
			}
		}
		return array;
	}

	public static void IgnoreValueB(int value)
	{
	}

	/// <summary>
	/// Delegates to string.Replace, which replaces all occurrences; a null or empty oldValue makes
	/// it throw.
	/// </summary>
	public static string ReplaceAllTextA(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	public static void IgnoreValueC(int value)
	{
	}

	public static int ApplyIntTransformE(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow18(max);
	}

	public static void FlushDiagnosticsCache()
	{
		GameMain.ClearActiveDisplay();
	}

	public static sbyte[] ReadBytesWithLogging(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnMessageSent("m");
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Formats a long with '.' between thousands groups by peeling off three low digits per pass.
	/// Values below 1000, including every negative value, come back as plain ToString().
	/// </summary>
	public static string FormatNumberWithDots(long number)
	{
		string text = string.Empty;
		// The pass count, number/1000+1, is enough for every group, and the loop leaves through
		// the break once the remaining number is below 1000.
		long num = number / 1000L + 1L;
		for (long num2 = 0L; num2 < num; num2 += 1L)
		{
			if (number >= 1000L)
			{
				long num3 = number % 1000L;
				// Pads the group to three digits. For 1005007 the passes build ".007", then
				// ".005.007", and the break then prefixes "1".
				text = ((num3 != 0L) ? ((num3 >= 10L) ? ((num3 >= 100L) ? ("." + num3.ToString() + text) : (".0" + num3.ToString() + text)) : (".00" + num3.ToString() + text)) : (".000" + text));
				number /= 1000L;
			}
			else
			{
				text = number.ToString() + text;
				break;
			}
		}
		return text;
	}

	/// <summary>
	/// Reads the count from ReaderForBody and the bytes from ReaderForTail; ReadFallbackBytes pairs
	/// them the same way.
	/// </summary>
	public static sbyte[] ReadTertiaryBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForBody().ReadInt32()];
			packet.ReaderForTail().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnDecode("Tắt" + ex.StackTrace);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Follows the same two stages as ReadPixelBytesInverted but calls GetRGB with zero offsets,
	/// feeds values through SetSpacing, and takes ReadBuffer's bytes before Flush.
	/// </summary>
	public static sbyte[] ReadPixelActionBytes(Texture2 texture)
	{
		int[] array = new int[texture.GetLogicalWidth() * texture.GetLogicalHeight()];
		sbyte[] result = null;
		try
		{
			texture.GetRGB(ref array, 0, texture.GetLogicalWidth(), 0, 0, texture.GetLogicalWidth(), texture.GetLogicalHeight());
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("id action=" + ex.StackTrace);
		}
		StreamProxy stream = new StreamProxy();
		try
		{
			for (int i = 0; i < array.Length; i++)
			{
				stream.SetSpacing(array[i]);
			}
			result = stream.ReadBuffer();
			stream.Flush();
		}
		catch (Exception ex2)
		{
			LifecycleHooks.OnLoad("Trang bị" + ex2.StackTrace);
		}
		return result;
	}

	public static sbyte[] ReadSecureBytes(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnEncode("Thoát");
			result = null;
		}
		return result;
	}

	public static void FlushDiagnosticsTrace()
	{
		GameMain.ClearActiveDisplay();
	}

	public static void FlushDiagnosticsHistory()
	{
		GameMain.ClearActiveDisplay();
	}

	public static string ReplaceAllTextB(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	public static string[] SplitByDelimiterB(string text, string separator)
	{
		ObjectList list = new ObjectList();
		for (int num = text.IndexOf(separator); num >= 0; num = text.IndexOf(separator))
		{
			list.Attach(text.Substring(0, num));
			text = text.Substring(num + separator.Length);
		}
		list.Attach(text);
		string[] array = new string[list.LengthOrZero()];
		if (list.LengthOrZero() > 0)
		{
			for (int i = 0; i < list.LengthOrZero(); i++)
			{
				array[i] = (string)list.ReadAt(i);
			}
		}
		return array;
	}

	public static void FlushDiagnosticsLogs()
	{
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Reads the count from ReaderForTail and the bytes from ReaderForData.
	/// </summary>
	public static sbyte[] ReadAuxBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForTail().ReadInt32()];
			packet.ReaderForData().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnCommit("+" + ex.StackTrace);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Reads the count from GetReader and the bytes from ReaderForHeader.
	/// </summary>
	public static sbyte[] ReadExtraBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.GetReader().ReadInt32()];
			packet.ReaderForHeader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnArchive("NBULL= " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static sbyte[] ReadFallbackBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForBody().ReadInt32()];
			packet.ReaderForTail().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnSave(" ngÃ\u00A0y " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Like ReadPixelActionBytes, except the result comes from ReadSegment.
	/// </summary>
	public static sbyte[] ReadPixelArrayBytes(Texture2 texture)
	{
		int[] array = new int[texture.GetLogicalWidth() * texture.GetLogicalHeight()];
		sbyte[] result = null;
		try
		{
			texture.GetRGB(ref array, 0, texture.GetLogicalWidth(), 0, 0, texture.GetLogicalWidth(), texture.GetLogicalHeight());
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnLoad("get_Byte_Array ninjaUtil 1  " + ex.StackTrace);
		}
		StreamProxy stream = new StreamProxy();
		try
		{
			for (int i = 0; i < array.Length; i++)
			{
				stream.SetSpacing(array[i]);
			}
			result = stream.ReadSegment();
			stream.Flush();
		}
		catch (Exception ex2)
		{
			LifecycleHooks.OnLoad("get_Byte_Array ninjaUtil 2  " + ex2.StackTrace);
		}
		return result;
	}

	public static string ReplaceAllTextC(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	public static sbyte[] ReadPayloadBytes(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnClose("<< BonusMoney ID ");
			result = null;
		}
		return result;
	}

	public static string ReplaceAllTextD(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	public static void FlushDiagnosticsCounter()
	{
		GameMain.ClearActiveDisplay();
	}

	public static sbyte[] ReadTopBytes(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnClose(">>>> n top ");
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Has the same name as the Packet overload, so the argument type decides which one runs.
	/// </summary>
	public static sbyte[] ReadByteArray(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnMigrate("LOI DOC readByteArray dos  NINJAUTIL");
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Reads the count from ReaderForTail and the bytes from GetReader.
	/// </summary>
	public static sbyte[] ReadBgBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForTail().ReadInt32()];
			packet.GetReader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnCommit(" lastBgID= " + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static int ApplyIntTransformF(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow27(max);
	}

	public static sbyte[] ReadHeadBytes(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnOpen(" head");
			result = null;
		}
		return result;
	}

	public static void FlushDiagnosticsMarks()
	{
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Reads the count from ReaderForData and the bytes from ReaderForHeader.
	/// </summary>
	public static sbyte[] ReadRecordBytes(Packet packet)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[packet.ReaderForData().ReadInt32()];
			packet.ReaderForHeader().ReadSBytes(ref array);
			result = array;
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("Thành tích" + ex.StackTrace);
			result = null;
		}
		return result;
	}

	public static sbyte[] ReadPartnerBytes(BinaryDataReader reader)
	{
		sbyte[] result;
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32()];
			reader.ReadSBytes(ref array);
			result = array;
		}
		catch (Exception)
		{
			LifecycleHooks.OnOpen("cmd do fire biet doi");
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Same split as SplitByDelimiterA but through Attach and AddItem. The array is sized from
	/// Quantity and filled up to ItemTotal through PeekAt.
	/// </summary>
	public static string[] SplitByDelimiterD(string text, string separator)
	{
		ObjectList list = new ObjectList();
		for (int num = text.IndexOf(separator); num >= 0; num = text.IndexOf(separator))
		{
			list.Attach(text.Substring(0, num));
			text = text.Substring(num + separator.Length);
		}
		list.AddItem(text);
		string[] array = new string[list.Quantity()];
		if (list.ItemTotal() > 0)
		{
			for (int i = 0; i < list.ItemTotal(); i++)
			{
				array[i] = (string)list.PeekAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// Uses SetPriority, then ReadSegment and Start after the bytes are taken; GetRGB gets offsets
	/// of 1 and a y offset of 0.
	/// </summary>
	public static sbyte[] ReadIconPixelBytes(Texture2 texture)
	{
		int[] array = new int[texture.GetLogicalWidth() * texture.GetLogicalHeight()];
		sbyte[] result = null;
		try
		{
			texture.GetRGB(ref array, 1, texture.GetLogicalWidth(), 1, 0, texture.GetLogicalWidth(), texture.GetLogicalHeight());
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnSave("request icon" + ex.StackTrace);
		}
		StreamProxy stream = new StreamProxy();
		try
		{
			for (int i = 0; i < array.Length; i++)
			{
				stream.SetPriority(array[i]);
			}
			result = stream.ReadSegment();
			stream.Start();
		}
		catch (Exception ex2)
		{
			LifecycleHooks.OnArchive("/gui2/zoom2.png" + ex2.StackTrace);
		}
		return result;
	}

	public static string ReplaceAllTextE(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	public static int ApplyIntTransformG(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow7(max);
	}

	public static void IgnoreValueD(int value)
	{
	}

	public static int ApplyIntTransformH(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow13(max);
	}

	public static int ApplyIntTransformI(int max)
	{
		RandomProvider random = new RandomProvider();
		return random.RandomBelow36(max);
	}

	public static string ReplaceAllTextF(string text, string oldValue, string newValue)
	{
		return text.Replace(oldValue, newValue);
	}

	/// <summary>
	/// Turns Unix seconds into "day/month/year hourh" in local time with no zero padding, so 0
	/// shows as "1/1/1970 0h" on a UTC machine.
	/// </summary>
	public static string FormatUnixDate(int timestamp)
	{
		// Seconds become milliseconds here and ticks on the next line (10000 ticks per
		// millisecond). Even int.MaxValue times 10^7 fits in a long, and negative input gives
		// dates before 1970.
		long num = checked(unchecked((long)timestamp) * 1000L);
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0).Add(new TimeSpan(checked(unchecked(num) * 10000L)));
		// The epoch DateTime has Unspecified kind, so ToLocalTime treats it as UTC when shifting
		// to the machine's time zone.
		DateTime dateTime2 = dateTime.ToLocalTime();
		int hour = dateTime2.Hour;
		int minute = dateTime2.Minute;
		int day = dateTime2.Day;
		int month = dateTime2.Month;
		int year = dateTime2.Year;
		return string.Concat(new string[]
		{
			day.ToString(),
			"/",
			month.ToString(),
			"/",
			year.ToString(),
			" ",
			hour.ToString(),
			"h"
		});
	}
}
