/*
 * Start runs once: it registers this component as main, names the current thread, adds an
 * AudioSource and loads the server configuration. Each Update first turns mouse and key state into
 * GameMain calls, then steps the game and drains network, save, text and audio work in a fixed
 * order. OnGUI paints whatever state GameBootstrap currently holds, using that state's own
 * graphics context.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game's Unity entry: on "Main Camera"; starts GameBootstrap, pumps the main-thread queues each
/// frame, relays Unity input to GameMain in game units and paints in OnGUI.
/// </summary>
public class PlatformInfo : MonoBehaviour
{
    public static PlatformInfo main;
    public static string mainThreadName = "Main", ResourcePrefix = "res", IMEI = "";
    public static byte clientType = 5;
    public static bool isPC, isIpod, isWindowsPhone;
    public static int FPS = 30, numberQuit;
    /// <summary>
    /// keys and keyCodes are parallel arrays of 21 entries, so keys[i] maps to keyCodes[i] and both
    /// must change together; Escape and index 8 both give -7.
    /// </summary>
    static readonly KeyCode[] keys = { KeyCode.Return, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Backspace, KeyCode.Escape, (KeyCode)282, (KeyCode)283, (KeyCode)42, (KeyCode)35,
        KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9 };
    static readonly int[] keyCodes = { -5, -1, -2, -3, -4, -8, -7, -6, -7, 42, 35, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57 };
    readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

    public void Start()
    {
        main = this;
        Thread.CurrentThread.Name = mainThreadName;
        gameObject.AddComponent<AudioSource>();
        AudioManager.InitializeMusicMap(new int[] { AudioManager.SoundCode0, AudioManager.SoundCode1 }, new int[AudioManager.SoundCode68 - AudioManager.SoundCode50 + 1]);
        GuiScaler.DisableScalingInitLog();
        new GameBootstrap().LoadServerConfig();
    }

    public void Update()
    {
        GameMain game = GameBootstrap.CurrentState;
        // Unity counts mouse y from the bottom, and the flip plus integer divide give game units;
        // for example, height 960, mouse y 100 and ScaleFactor 2 give y 430.
        int x = (int)Input.mousePosition.x / UiDrawer.ScaleFactor, y = (Screen.height - (int)Input.mousePosition.y) / UiDrawer.ScaleFactor;
        if (Input.GetMouseButtonDown(0)) game.OnPointerPressedAlt(x, y);
        else if (Input.GetMouseButtonUp(0)) game.SetPressPosition(x, y);
        else if (Input.GetMouseButton(0)) game.OnPointerDragged(x, y);
        else GameMain.IsPointerReleased = false;
        for (int i = 0; i < keys.Length; i++)
        {
            // held makes each press report once; a key is reported released only after it was
            // recorded as pressed and is no longer down.
            if (Input.GetKeyDown(keys[i]) && held.Add(keys[i])) game.OnKeyPressed(keyCodes[i]);
            else if (!Input.GetKey(keys[i]) && held.Remove(keys[i])) game.HandleKeyHold(keyCodes[i]);
        }
        game.UpdateGame();
        GameClient2.DispatchAllPackets();
        RmsStorage.ProcessPendingSave();
        TextLoader.PollAndDeliverTenth();
        AudioManager.OnTick();
    }

    public void OnGUI()
    {
        GameBootstrap.CurrentState.PaintGame(GameBootstrap.CurrentState.GraphicsContext);
    }

    public void doClearRMS() => RmsStorage.ClearRmsFiles();
    /// <summary>
    /// The four scale variants all clear storage the same way.
    /// </summary>
    public void ClearRmsOnPcScale1() => doClearRMS();
    public void ClearRmsOnPcScale2() => doClearRMS();
    public void ClearRmsOnPcScale3() => doClearRMS();
    public void ClearRmsOnPcScale4() => doClearRMS();

    public static void exit() => System.Environment.Exit(0);
    public static void RequestQuit() => exit();

    public static void closeKeyBoard()
    {
        if (TextInput.ActiveKeyboard != null) TextInput.ActiveKeyboard.active = false;
    }
}
