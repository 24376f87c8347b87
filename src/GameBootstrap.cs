using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using String = System.String;

/// <summary>
/// Holds the client's shared static state, such as server address, versions, the current GameMain
/// and flags, and wires the networking singletons together.
/// </summary>
public class GameBootstrap
{
    public static sbyte ConfigCode;
    public static string AppVersion = "0.0.3";
    public static string ResourceVersion = "3.7.3";
    public static sbyte ClientStatus = 0;
    public static string ServerHost = "203.0.113.10";
    /// <summary>
    /// These defaults stay in place unless LoadServerConfig reads a saved link that parses.
    /// </summary>
    public static int ServerPort = 19150;
    public static GameMain CurrentState;
    public static GameBootstrap Instance;
    public static Character MainHandler;
    public static string LastMessage;
    public static sbyte Mode;
    public static bool[] FeatureFlags = new bool[10];
    public static bool IsPaused;
    public static bool IsOnline = true;
    private bool isStarted;

    /// <summary>
    /// Constructing an instance runs the full startup, so each new instance becomes Instance and
    /// builds a fresh GameMain.
    /// </summary>
    public GameBootstrap()
    {
        Instance = this;
        InitializeGame();
    }

    public void InitializeGame()
    {
        Instance = this;
        DisplayScaler.Instance = new DisplayScaler();
        // The session gets the GameClient3 instance, which is bound to the message handler, and
        // GameClient is then bound to that session; LoadServerConfig repeats the same three
        // bindings.
        GameClient2.GetCurrentSession().AttachSession(GameClient3.GetInstance4());
        GameClient3.GetInstance4().BindController(ServerMessageHandler.GetInstance());
        GameClient.GetInstance().BindConnection(GameClient2.GetCurrentSession());
        Instance = this;
        // A new GameMain is created on every call, so Restart replaces the previous state object
        // and runs OnLoad again.
        CurrentState = new GameMain();
        CurrentState.OnLoad();
        GameHelper.InitializeAssetsD();
    }

    public void LoadServerConfig()
    {
        String ipLink;
        try
        {
            StringReader reader = null;
            reader = new StringReader(((TextAsset)Resources.Load(PlatformInfo.ResourcePrefix + "/provider", typeof(TextAsset))).text);
            if (reader != null)
            {
                String line = reader.ReadLine();
                if (line != null)
                {
                    // Only the first line is read and trimmed, so " 5 " gives ConfigCode 5; the
                    // value must fit the sbyte range -128 to 127.
                    ConfigCode = Convert.ToSByte(line.ToString().Trim());
                }
            }
        }
        catch (IOException )
        {
        }
        ipLink = GameHelper.LoadArmyIpLink();
        if (ipLink != null)
        {
            try
            {
                // Expects "host:port", or "host:port:link" as MainMenuScreen.LinkSelectedServer saves it. With
                // no colon IndexOf gives -1 and Substring throws. A port that does not parse also throws, but
                // ServerHost is already set by then, so the old port stays with the new host.
                int separatorIndex = ipLink.IndexOf(":");
                String host = ipLink.Substring(0, separatorIndex);
                String port = ipLink.Substring(separatorIndex + 1).Split(':')[0];
                ServerHost = host;
                ServerPort = int.Parse(port);
            }
            catch (Exception )
            {
            }
        }
        GameClient3.GetInstance4().BindController(ServerMessageHandler.GetInstance());
        GameClient2.GetCurrentSession().AttachSession(GameClient3.GetInstance4());
        GameClient.GetInstance().BindConnection(GameClient2.GetCurrentSession());
    }

    public void Notify(int command, object data)
    {
        // Codes 1000 and 1001 show confirmation messages and 1002 exits; any other code does
        // nothing, and data is not read.
        if (command == 1000)
        {
            GameMain.ShowConfirmMessage(Strings.DEBDBHKHCAD());
        }
        if (command == 1001)
        {
            GameMain.ShowConfirmMessage(Strings.GEOKJFNBBLC());
        }
        if (command == 1002)
        {
            Exit();
        }
    }

    public void Exit()
    {
        // Client type 6 exits through the platform at once, without the top-menu reset and memory
        // release that other types run before NotifyDestroyed.
        if (PlatformInfo.clientType == 6)
        {
            PlatformInfo.exit();
            return;
        }
        GameMain.IsTopMenuVisible = false;
        SessionUtility.ReleaseMemory7();
        NotifyDestroyed();
    }

    public void Restart()
    {
        InitializeGame();
    }

    public void NotifyDestroyed()
    {
        PlatformInfo.exit();
    }

    public void PlatformRequest(String url)
    {
        // The URL is logged through the heartbeat hook before Unity opens it.
        LifecycleHooks.OnHeartbeat("PLATFORM REQUEST: " + url);
        Application.OpenURL(url);
    }

    protected void StartApp()
    {
        if (!isStarted)
        {
            isStarted = true;
        }
    }

    protected void DestroyApp(bool unconditional)
    {
        // Hides the top menu and clears the state reference before the platform exit.
        if (CurrentState != null)
        {
            CurrentState.HideTopMenuAndRefresh();
            CurrentState = null;
        }
        NotifyDestroyed();
    }
}
