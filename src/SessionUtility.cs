/*
 * Static helpers and shared flags for a Unity client. The helpers look up a device id that never
 * comes back null, convert and copy byte, sbyte, int and char arrays, give Unix time in
 * milliseconds and free unused assets. A group of handlers reacts to a lost or ended server
 * connection. On the splash view they only set MainMenuScreen.PendingAction; on any other screen
 * they open a dialog whose MenuButton hands a numeric code to ServerMessageHandler. Many methods
 * exist as identical copies under different names, so a change to one body does not reach its
 * twins. Shared state lives in public static fields, including four icon textures that stay null
 * until LoadCircleIcons runs.
 */
using System;
using System.Text;
using UnityEngine;

public class SessionUtility
{
    /// <summary>
    /// Being const, the value is inlined into every referencing call site at compile time, so
    /// changing it takes effect only where the callers are recompiled.
    /// </summary>
    public const bool IsTestMode = false;
    public static int OptionOne = 1;
    public static int OptionTwo = 2;
    public static int OptionThree = 3;
    public static int OptionFour = 4;
    public static int OptionFive = 5;
    public static int OptionSix = 6;
    public static int OptionSeven = 7;
    /// <summary>
    /// Starts equal to OptionFour but is a separate mutable field, so assigning either one leaves
    /// the other unchanged.
    /// </summary>
    public static int DefaultOptionFour = 4;
    /// <summary>
    /// Equals 0xFFFFFF, the largest value that fits in 24 bits.
    /// </summary>
    public static int MaxRgbValue = 16777215;
    public static bool ShowTutorial = true;
    /// <summary>
    /// Field initializers run once when the class is first initialized, so later changes to
    /// PlatformInfo are not reflected here.
    /// </summary>
    public static bool IsPlatformPc = PlatformInfo.isPC;
    public static bool AutoReconnect = true;
    public static bool UseProxy = false;
    /// <summary>
    /// Evaluated once at type initialization, like IsPlatformPc; it is true only when clientType
    /// equals 5 at that moment.
    /// </summary>
    public static bool IsMobileClient = PlatformInfo.clientType == 5;
    public static int OptionNine = 9;

    /// <summary>
    /// Any exception thrown while reading the property becomes an empty string, so callers never
    /// receive null or an exception from this method.
    /// </summary>
    public static string GetDeviceId()
    {
        string IMEI;
        try
        {
            IMEI = PlatformInfo.IMEI;
        }
        catch (Exception)
        {
            IMEI = string.Empty;
        }

        // The null-coalescing operator covers a property that returns null without throwing.
        return IMEI ?? string.Empty;
    }

    /// <summary>
    /// Same body as GetDeviceId, and so are ReadDeviceIdAlt and FetchDeviceId, so all four return
    /// the same value.
    /// </summary>
    public static string ReadDeviceId()
    {
        string IMEI;
        try
        {
            IMEI = PlatformInfo.IMEI;
        }
        catch (Exception)
        {
            IMEI = string.Empty;
        }

        return IMEI ?? string.Empty;
    }

    public static string ReadDeviceIdAlt()
    {
        string IMEI;
        try
        {
            IMEI = PlatformInfo.IMEI;
        }
        catch (Exception)
        {
            IMEI = string.Empty;
        }

        return IMEI ?? string.Empty;
    }

    public static string FetchDeviceId()
    {
        string IMEI;
        try
        {
            IMEI = PlatformInfo.IMEI;
        }
        catch (Exception)
        {
            IMEI = string.Empty;
        }

        return IMEI ?? string.Empty;
    }

    /// <summary>
    /// Array.Copy throws on null arrays or out-of-range indices, and it copies overlapping regions
    /// of the same array correctly. The other int and sbyte copy helpers behave identically.
    /// </summary>
    public static void CopyIntArray(int[] source, int sourceIndex, int[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static byte[] ToUnsignedBytes(sbyte[] source)
    {
        byte[] array = new byte[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            // Zero and negative values both take the else branch. In the default unchecked
            // context, -1 + 256 = 255, -128 + 256 = 128, and 0 + 256 = 256 narrows to 0, so every
            // value keeps its bit pattern.
            if (source[i] > 0)
            {
                array[i] = (byte) source[i];
            }
            else
            {
                array[i] = (byte) (source[i] + 256);
            }
        }

        return array;
    }

    public static void DisconnectSocket()
    {
        // When there is no current input, nothing happens; the same holds for DisconnectSocketAlt.
        if (!(null == GameplayScreen.CurrentInput))
        {
            GameplayScreen.CurrentInput.UpdateUnits();
        }
    }

    /// <summary>
    /// On the splash view no dialog is shown and only PendingAction is set to 1. Elsewhere a
    /// confirm message is shown whose button passes code 52 to ServerMessageHandler.
    /// </summary>
    public static void SendProgressUpdate()
    {
        if (GameMain.CurrentScreen == GameMain.SplashView)
        {
            MainMenuScreen.PendingAction = 1;
        }
        else
        {
            GameMain.ShowConfirmMessage(Strings.GetDisconnectMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                52, null));
        }
    }

    /// <summary>
    /// Opens a fly menu with button code 127 unless the splash view is current, then clears any
    /// visible overlay and closes an expanded main panel.
    /// </summary>
    public static void ResetDialogs()
    {
        if (GameMain.CurrentScreen != GameMain.SplashView)
        {
            GameMain.OpenFlyMenu(Strings.GetConnectionLostMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                127, null));
        }

        // This step and the panel step run on every screen, including the splash view.
        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ResetHeldFrame();
        }

        if (GameMain.MainPanel.IsExpanded)
        {
            GameMain.MainPanel.CloseMenu();
        }
    }

    public static void NoOpHandler1()
    {
    }

    public static long GetUnixTimestampMs()
    {
        DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0);
        // A tick is 100 ns, so dividing by 10,000 gives milliseconds with truncation. For example,
        // one second after the epoch is 10,000,000 ticks, which returns 1000.
        return (DateTime.UtcNow.Ticks - dateTime.Ticks)/10000L;
    }

    public static void LogMessage(object message)
    {
        Debug.Log(message);
    }

    public static void NoOpHandler2()
    {
    }

    public static void CopySbyteArray(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void NoOpHandler3()
    {
    }

    /// <summary>
    /// UnloadUnusedAssets only starts an asynchronous operation that is not awaited here, so
    /// GC.Collect can run before unloading finishes. The nine other ReleaseMemory methods are the
    /// same.
    /// </summary>
    public static void ReleaseMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Same shape as SendProgressUpdate, but it sets PendingAction to 0 on the splash view and uses
    /// button code 2000 elsewhere.
    /// </summary>
    public static void SendProgressReset()
    {
        if (GameMain.CurrentScreen == GameMain.SplashView)
        {
            MainMenuScreen.PendingAction = 0;
        }
        else
        {
            GameMain.ShowConfirmMessage(Strings.GetDisconnectMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                2000, null));
        }
    }

    public static void NoOpHandler4(bool isLoaded)
    {
    }

    public static void LogMessage2(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Fills the four static icon fields from image assets. Before this runs, reading any of them
    /// yields null.
    /// </summary>
    public static void LoadCircleIcons()
    {
        SessionUtility.PrimaryIcon = GameMain.LoadImageAsset("/circle_60.png");
        SessionUtility.SecondaryIcon = GameMain.LoadImageAsset("/circle_70.png");
        SessionUtility.TertiaryIcon = GameMain.LoadImageAsset("/circle_90.png");
        SessionUtility.DetailIcon = GameMain.LoadImageAsset("/circle_135.png");
    }

    public static void CopySbyteArray2(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void ReleaseMemory2()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Differs from ResetDialogs in using a confirm message with code -139 and calling
    /// ClearUnlocked on a visible overlay.
    /// </summary>
    public static void ReportOverlayStateAlt()
    {
        if (GameMain.CurrentScreen != GameMain.SplashView)
        {
            GameMain.ShowConfirmMessage(Strings.GetConnectionLostMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                -139, null));
        }

        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ClearUnlocked();
        }

        if (GameMain.MainPanel.IsExpanded)
        {
            GameMain.MainPanel.CloseMenu();
        }
    }

    /// <summary>
    /// Uses GetSharedInstance instead of GetInstance for the button target, code -112, and
    /// ClearHeldState on the overlay.
    /// </summary>
    public static void ReportCloseState()
    {
        if (GameMain.CurrentScreen != GameMain.SplashView)
        {
            GameMain.ShowConfirmMessage(Strings.GetConnectionLostMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetSharedInstance(),
                -112, null));
        }

        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ClearHeldState();
        }

        if (GameMain.MainPanel.IsExpanded)
        {
            GameMain.MainPanel.CloseMenu();
        }
    }

    /// <summary>
    /// Uses local time, so the result is 0 to 23 in the device's time zone. GetCurrentHour2,
    /// GetCurrentHourAlt and GetCurrentHour3 are identical.
    /// </summary>
    public static int GetCurrentHour()
    {
        return DateTime.Now.Hour;
    }

    public static void NoOpHandler5(bool isLoaded)
    {
    }

    public static void NoOpHandler6()
    {
    }

    public static void NoOpHandler7()
    {
    }

    /// <summary>
    /// ASCIIEncoding replaces each non-ASCII character with '?', so every byte is at most 127 and
    /// stays non-negative after the signed cast. A null string throws ArgumentNullException.
    /// </summary>
    public static sbyte[] EncodeStringToSbytes(string source)
    {
        return ToSignedBytes(new ASCIIEncoding().GetBytes(source));
    }

    /// <summary>
    /// The button carries the confirm label and code 189, and targets the GetInstance handler.
    /// </summary>
    public static void SendTextMessage(string text)
    {
        GameMain.ShowConfirmMessage(text, new MenuButton(Strings.GetConfirmLabel(),
            (IStateNotifier) ServerMessageHandler.GetInstance(), 189, null));
    }

    /// <summary>
    /// InvokeActionOne through InvokeActionSix all make this same single call.
    /// </summary>
    public static void InvokeActionOne()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void NoOpHandler8(bool isLoaded)
    {
    }

    public static void LogMessage3(object message)
    {
        Debug.Log(message);
    }

    public static void NoOpHandler9()
    {
    }

    /// <summary>
    /// Like SendProgressReset, but the dialog button targets GetSharedInstance with code 1.
    /// </summary>
    public static void UpdateProgressState2()
    {
        if (GameMain.CurrentScreen == GameMain.SplashView)
        {
            MainMenuScreen.PendingAction = 0;
        }
        else
        {
            GameMain.ShowConfirmMessage(Strings.GetDisconnectMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetSharedInstance(),
                1, null));
        }
    }

    public static sbyte[] EncodeAsciiToSbytesAlt(string source)
    {
        return ToSignedBytes(new ASCIIEncoding().GetBytes(source));
    }

    public static void CopyIntArray2(int[] source, int sourceIndex, int[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static int GetCurrentHour2()
    {
        return DateTime.Now.Hour;
    }

    public static void SendTextMessageAlt(string text)
    {
        GameMain.ShowConfirmMessage(text, new MenuButton(Strings.GetConfirmLabel(),
            (IStateNotifier) ServerMessageHandler.GetSharedInstance(), 180, null));
    }

    public static void NoOpHandler10()
    {
    }

    /// <summary>
    /// BattleMap.ClearEverything runs only while a current input exists, and ResetSocketSessionAlt
    /// does the same.
    /// </summary>
    public static void ResetSocketSession()
    {
        if (!(null == GameplayScreen.CurrentInput))
        {
            BattleMap.ClearEverything();
        }
    }

    public static void InvokeActionTwo()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void LogMessage4(object message)
    {
        Debug.Log(message);
    }

    public static int GetCurrentHourAlt()
    {
        return DateTime.Now.Hour;
    }

    public static void NoOpHandler11()
    {
    }

    public static void LogMessage5(object message)
    {
        Debug.Log(message);
    }

    public static void CopySbyteArray3(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    /// <summary>
    /// Each byte keeps its bit pattern under the unchecked cast, so values above 127 turn negative;
    /// for example, 200 becomes -56.
    /// </summary>
    public static sbyte[] ToSignedBytes(byte[] source)
    {
        sbyte[] array = new sbyte[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            array[i] = (sbyte) source[i];
        }

        return array;
    }

    public static void ReleaseMemory3()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void CopySbyteArray4(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    /// <summary>
    /// Same sequence as ReportOverlayStateAlt with code 2001 and ClearHiddenState on the overlay.
    /// </summary>
    public static void ReportOverlayState()
    {
        if (GameMain.CurrentScreen != GameMain.SplashView)
        {
            GameMain.ShowConfirmMessage(Strings.GetConnectionLostMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                2001, null));
        }

        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ClearHiddenState();
        }

        if (GameMain.MainPanel.IsExpanded)
        {
            GameMain.MainPanel.CloseMenu();
        }
    }

    public static void CopySbyteArray5(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void ReleaseMemory4()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void CopySbyteArray6(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void ResetSocketSessionAlt()
    {
        if (!(null == GameplayScreen.CurrentInput))
        {
            BattleMap.ClearEverything();
        }
    }

    /// <summary>
    /// Like SendProgressUpdate, but off the splash view it opens a fly menu with code 182 instead
    /// of a confirm message.
    /// </summary>
    public static void ReportStatusMessage()
    {
        if (GameMain.CurrentScreen == GameMain.SplashView)
        {
            MainMenuScreen.PendingAction = 1;
        }
        else
        {
            GameMain.OpenFlyMenu(Strings.GetDisconnectMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                182, null));
        }
    }

    public static void NoOpHandler12()
    {
    }

    public static void LogMessage6(object message)
    {
        Debug.Log(message);
    }

    public static void CopySbyteArray7(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void NoOpHandler13()
    {
    }

    public static void NoOpHandler14()
    {
    }

    public static sbyte[] EncodeAsciiToSbytesTwo(string source)
    {
        return ToSignedBytes(new ASCIIEncoding().GetBytes(source));
    }

    public static void NoOpHandler15(bool isLoaded)
    {
    }

    public static int GetCurrentHour3()
    {
        return DateTime.Now.Hour;
    }

    public static void NoOpHandler16(bool isLoaded)
    {
    }

    public static void NoOpHandler17(bool isLoaded)
    {
    }

    public static void NoOpHandler18()
    {
    }

    public static void ReleaseMemory5()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void ReleaseMemory6()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void NoOpHandler19()
    {
    }

    public static void ReleaseMemory7()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void LogMessage7(object message)
    {
        Debug.Log(message);
    }

    public static void CopySbyteArray8(sbyte[] source, int sourceIndex, sbyte[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void NoOpHandler20()
    {
    }

    public static char[] SbytesToCharsAlt(sbyte[] source)
    {
        char[] array = new char[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            // A negative sbyte is sign-extended in the unchecked cast, so -1 becomes U+FFFF and
            // -56 becomes U+FFC8, not a Latin-1 character.
            array[i] = (char) source[i];
        }

        return array;
    }

    public static void NoOpHandler21()
    {
    }

    public static void NoOpHandler22()
    {
    }

    public static void ReleaseMemory8()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void NoOpHandler23()
    {
    }

    public static void NoOpHandler24()
    {
    }

    public static void InvokeActionThree()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void SendTextMessageTwo(string text)
    {
        // Opens the update page with an update-labelled button that targets the shared handler
        // instance with code -56.
        GameMain.OpenUpdatePage(text,
            new MenuButton(Strings.GetUpdateLabel(), (IStateNotifier) ServerMessageHandler.GetSharedInstance(), -56, null));
    }

    public static void DisconnectSocketAlt()
    {
        if (!(null == GameplayScreen.CurrentInput))
        {
            GameplayScreen.CurrentInput.UpdateUnits();
        }
    }

    public static void ReleaseMemory9()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void CopyIntArray3(int[] source, int sourceIndex, int[] destination, int destinationIndex, int length)
    {
        Array.Copy(source, sourceIndex, destination, destinationIndex, length);
    }

    public static void InvokeActionFour()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void InvokeActionFive()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void SendTextMessageThree(string text)
    {
        // Same as SendTextMessage except the button code is 5000.
        GameMain.ShowConfirmMessage(text, new MenuButton(Strings.GetConfirmLabel(),
            (IStateNotifier) ServerMessageHandler.GetInstance(), 5000, null));
    }

    public static void NoOpHandler25()
    {
    }

    public static void InvokeActionSix()
    {
        GameMain.SplashView.LinkSelectedServer();
    }

    public static void ReleaseMemory10()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Uses a confirm message with code 4 and ResetLockedFrame on a visible overlay, unlike
    /// ResetDialogs' fly menu.
    /// </summary>
    public static void ResetDialogsAlt()
    {
        if (GameMain.CurrentScreen != GameMain.SplashView)
        {
            GameMain.ShowConfirmMessage(Strings.GetConnectionLostMessage(), new MenuButton(string.Empty, (IStateNotifier) ServerMessageHandler.GetInstance(),
                4, null));
        }

        if (MessageOverlay.IsVisible)
        {
            MessageOverlay.ResetLockedFrame();
        }

        if (GameMain.MainPanel.IsExpanded)
        {
            GameMain.MainPanel.CloseMenu();
        }
    }

    /// <summary>
    /// Inserts length elements of source, starting at sourceIndex, into a new array at
    /// destinationIndex and replaces the caller's array through the ref parameter. For example,
    /// destination {a,b,c}, source {x,y,z}, sourceIndex 1, destinationIndex 1 and length 2 give
    /// {a,y,z,b,c}.
    /// </summary>
    public static void SpliceSbyteArray8(sbyte[] source, int sourceIndex, ref sbyte[] destination, int destinationIndex, int length)
    {
        // When any check fails, the method returns silently and the caller's array is left
        // untouched. destinationIndex must also lie within 0 to destination.Length, or the loops
        // index out of range.
        if ((source != null) && (destination != null) && (sourceIndex + length <= source.Length))
        {
            // The new array grows by exactly length, because nothing from destination is
            // overwritten.
            sbyte[] array = new sbyte[destination.Length + length];
            for (int i = 0; i < destinationIndex; i++)
            {
                array[i] = destination[i];
            }

            // Source index sourceIndex + (j - destinationIndex) walks the source range in step
            // with the insertion slots.
            for (int j = destinationIndex; j < destinationIndex + length; j++)
            {
                array[j] = source[sourceIndex + j - destinationIndex];
            }

            for (int k = destinationIndex + length; k < array.Length; k++)
            {
                // Reading destination[k - length] gives the element displaced by the insertion.
                array[k] = destination[k - length];
            }

            // Only the caller's reference changes. Other references to the old array still see the
            // old contents.
            destination = array;
        }
    }

    public static bool IsMuted;

    public static string LastMessage;

    public static string StatusText;

    public static bool IsConnected;

    /// <summary>
    /// This field and the three icon fields below it stay null until LoadCircleIcons assigns them.
    /// </summary>
    public static Texture2 PrimaryIcon;

    public static Texture2 SecondaryIcon;

    public static Texture2 TertiaryIcon;

    public static Texture2 DetailIcon;

    public static bool IsPaused;
}
