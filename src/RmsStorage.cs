/*
 * Keeps keyed byte arrays as files under Unity's persistent data directory, with helpers for
 * single-byte and string values, PlayerPrefs key deletion and hex/byte conversion. A caller on the
 * thread named PlatformInfo.mainThreadName reads or writes the file directly. Any other thread
 * places its request in the static PendingKey, PendingBytes and RmsState fields, then polls until
 * ProcessPendingSave carries it out and sets RmsState back to 0. Only one such request can be
 * pending at a time, and ProcessPendingSave must be called repeatedly for a queued request to
 * finish.
 */
using System.IO;

using UnityEngine;

public class RmsStorage
{
    private const int WaitInterval = 5;
    /// <summary>
    /// A waiting thread sleeps 5 ms per attempt, so it gives up after about 500 × 5 ms = 2.5
    /// seconds.
    /// </summary>
    private const int MaxWaitCount = 500;
    /// <summary>
    /// 0 means idle, 2 means a save is queued, 3 means a load is queued, and 1 means
    /// ProcessPendingSave is running the request.
    /// </summary>
    public static int RmsState;
    /// <summary>
    /// Holds the data to write for a queued save, or the result of a queued load.
    /// </summary>
    public static sbyte[] PendingBytes;
    public static string PendingKey;
    /// <summary>
    /// Returns the first stored byte as a value from -128 to 127, or -1 when the key cannot be
    /// loaded, so a stored byte of -1 gives the same result as a missing key.
    /// </summary>
    public static int PeekFirstByte(string key)
    {
        sbyte[] data = LoadRmsBytes(key);
        if (data == null)
        {
            return -1;
        }
        return data[0];
    }
    /// <summary>
    /// Writes directly on the main thread; other threads queue the write and block until it is done
    /// or times out.
    /// </summary>
    public static void SaveRmsData(string key, sbyte[] data)
    {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            WriteRmsFile(key, data);
            return;
        }
        WaitForSave(key, data);
    }
    /// <summary>
    /// Deletes every file in the save directory and swallows any exception, so a failure can leave
    /// some files deleted and others not.
    /// </summary>
    public static void ClearRmsFiles()
    {
        try
        {
            LifecycleHooks.OnDeserialize("Clear rms");
            foreach (FileInfo file in new DirectoryInfo(GetSavePath() + "/").GetFiles())
            {
                file.Delete();
            }
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Returns null on any exception, such as a missing file. It also stores the full path in
    /// MainMenuScreen.LastAccountName before reading the whole file with a single Read call.
    /// </summary>
    private static sbyte[] ReadRmsFile(string key)
    {
        try
        {
            FileStream stream = new FileStream(GetSavePath() + "/" + key, FileMode.Open);
            MainMenuScreen.LastAccountName = GetSavePath() + "/" + key;
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            SessionUtility.ToSignedBytes(buffer);
            return SessionUtility.ToSignedBytes(buffer);
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    public static int ReadFirstByte(string key)
    {
        sbyte[] data = LoadRmsBytes(key);
        if (data == null)
        {
            return -1;
        }
        return data[0];
    }
    public static string GetDataPath()
    {
        return Application.persistentDataPath;
    }
    /// <summary>
    /// Removes the PlayerPrefs entries for these keys, and each deletion logs its own failures.
    /// </summary>
    public static void ClearGameDataKeys()
    {
        DeletePlayerPrefChecked("data");
        DeletePlayerPrefChecked("dataVersion");
        DeletePlayerPrefChecked("map");
        DeletePlayerPrefChecked("mapVersion");
        DeletePlayerPrefChecked("skill");
        DeletePlayerPrefChecked("killVersion");
        DeletePlayerPrefChecked("item");
        DeletePlayerPrefChecked("itemVersion");
    }
    /// <summary>
    /// Only the low 8 bits are kept. For example, 300 (0x12C) is stored as 0x2C = 44, and 200 is
    /// stored as -56.
    /// </summary>
    public static void SaveRmsInt(string key, int value)
    {
        try
        {
            SaveRmsData(key, new sbyte[]
            {
                (sbyte)value
            });
        }
        catch (System.Exception ex)
        {
            LifecycleHooks.OnLoad("saveRMSInt: " + key + "  " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Refuses to queue while another request is pending. It returns null if it times out or if the
    /// read fails.
    /// </summary>
    private static sbyte[] WaitForLoad(string key)
    {
        if (RmsState != 0)
        {
            Debug.LogError("Cannot load RMS " + key + " because current is loading " + PendingKey);
            return null;
        }
        PendingKey = key;
        PendingBytes = null;
        RmsState = 3;
        int attempt;
        for (attempt = 0; attempt < MaxWaitCount; attempt++)
        {
            System.Threading.Thread.Sleep(5);
            if (RmsState == 0)
            {
                break;
            }
        }
        // The counter reaches 500 only when the loop ends without ever seeing RmsState return to
        // 0.
        if (attempt == MaxWaitCount)
        {
            Debug.LogError("TOO LONG TO LOAD RMS " + key);
        }
        return PendingBytes;
    }
    public static void UnusedHookOne()
    {
    }
    public static string ReadNriLink()
    {
        string link = ReadRmsStringByKey("NRIPlink");
        if (link == null)
        {
            return null;
        }
        return link;
    }
    public static void DeleteNamedFile(string fileName)
    {
        try
        {
            File.Delete(GetSavePath() + "/" + fileName);
        }
        catch (System.Exception)
        {
        }
    }
    public static void UnusedHookTwo()
    {
    }
    /// <summary>
    /// FileMode.Create overwrites any existing file. Exceptions are not caught here and reach the
    /// caller.
    /// </summary>
    private static void WriteRmsFile(string key, sbyte[] data)
    {
        FileStream stream = new FileStream(GetSavePath() + "/" + key, FileMode.Create);
        stream.Write(SessionUtility.ToUnsignedBytes(data), 0, data.Length);
        stream.Flush();
        stream.Close();
    }
    /// <summary>
    /// After a timeout RmsState is left at 2, so a later ProcessPendingSave can still perform the
    /// write, and new requests are refused until it does.
    /// </summary>
    private static void WaitForSave(string key, sbyte[] data)
    {
        if (RmsState != 0)
        {
            Debug.LogError("Cannot save RMS " + key + " because current is saving " + PendingKey);
            return;
        }
        PendingKey = key;
        PendingBytes = data;
        RmsState = 2;
        int attempt;
        for (attempt = 0; attempt < MaxWaitCount; attempt++)
        {
            System.Threading.Thread.Sleep(5);
            if (RmsState == 0)
            {
                break;
            }
        }
        if (attempt == MaxWaitCount)
        {
            Debug.LogError("TOO LONG TO SAVE RMS " + key);
        }
    }
    /// <summary>
    /// For example, {0x0A, 0xFF} gives "0AFF".
    /// </summary>
    public static string ToHexString(byte[] bytes)
    {
        return System.BitConverter.ToString(bytes).Replace("-", string.Empty);
    }
    public static sbyte[] LoadRmsBytes(string key)
    {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            return ReadRmsFile(key);
        }
        return WaitForLoad(key);
    }
    /// <summary>
    /// RmsState is set to 1 during the file operation so that waiting threads keep polling, and it
    /// is reset to 0 only afterwards so they read a finished PendingBytes.
    /// </summary>
    public static void ProcessPendingSave()
    {
        if (RmsState == 2)
        {
            RmsState = 1;
            WriteRmsFile(PendingKey, PendingBytes);
            RmsState = 0;
            return;
        }
        if (RmsState == 3)
        {
            RmsState = 1;
            PendingBytes = ReadRmsFile(PendingKey);
            RmsState = 0;
        }
    }
    public static void SaveRmsLinkString(string value)
    {
        SaveRmsString("NRIPlink", value);
    }
    /// <summary>
    /// Decodes the stored bytes with ResourceReader.ReadDescription. It returns null if the key is
    /// missing or if decoding throws.
    /// </summary>
    public static string ReadRmsStringByKey(string key)
    {
        sbyte[] data = LoadRmsBytes(key);
        if (data == null)
        {
            return null;
        }
        ResourceReader reader = new ResourceReader(data);
        try
        {
            string text = reader.ReadDescription();
            reader.RewindForward();
            return text;
        }
        catch (System.Exception ex)
        {
            LifecycleHooks.OnLoad("loadRMSString: " + key + "   " + ex.StackTrace);
        }
        return null;
    }
    public static void UnusedHookThree()
    {
    }
    public static string GetSavePath()
    {
        return Application.persistentDataPath;
    }
    public static void DeletePlayerPrefChecked(string key)
    {
        try
        {
            PlayerPrefs.DeleteKey(key);
        }
        catch (System.Exception ex)
        {
            LifecycleHooks.OnLoad("loi xoa RMS -----------  " + key + "  ---------------" + ex.StackTrace);
        }
    }
    /// <summary>
    /// Encodes the string with StreamProxy before saving it. Failures are logged and not thrown.
    /// </summary>
    public static void SaveRmsString(string key, string value)
    {
        StreamProxy writer = new StreamProxy();
        try
        {
            writer.SetValue(value);
            SaveRmsData(key, writer.ReadSegment());
            writer.Flush();
        }
        catch (System.Exception ex)
        {
            LifecycleHooks.OnLoad("saveRMSString: " + key + "   " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Positive values are cast directly, and zero or negative values have 256 added. For example,
    /// -1 becomes 255 and -128 becomes 128.
    /// </summary>
    public static byte[] ToUnsignedBytesWrap256(sbyte[] data)
    {
        byte[] result = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] > 0)
            {
                result[i] = (byte)data[i];
            }
            else
            {
                result[i] = (byte)(data[i] + 256);
            }
        }
        return result;
    }
    public static string GetRootPath()
    {
        return Application.persistentDataPath;
    }
    /// <summary>
    /// Parses each pair of characters as base 16, so "0AFF" gives {10, 255}. An odd-length string
    /// makes the final Substring call throw.
    /// </summary>
    public static byte[] ParseHexBytes(string hex)
    {
        int length = hex.Length;
        byte[] result = new byte[length / 2];
        for (int i = 0; i < length; i += 2)
        {
            result[i / 2] = System.Convert.ToByte(hex.Substring(i, 2), 16);
        }
        return result;
    }
}
