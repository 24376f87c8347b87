/*
 * Tears down the gameplay screen's loaded state, asks the player a yes/no question about a grid
 * cell, and starts the round timer. Reset clears the dispatcher list, drops references to textures
 * and data, purges the bullet and gun pools, and releases sprite caches held by other classes.
 */
using UnityEngine;

public partial class GameplayScreen : GameScreen2, IStateNotifier {
    public void Reset() {
        Dispatcher.ResetList();
        GemTexture=null;
        PlayerRoster=null;
        ChannelHandle=null;
        ActiveRequest=null;
        HealthBarTexture=null;
        LobbyList=null;
        PendingRequest=null;
        MenuBackdrop=null;
        HudFrame=null;
        MatchHistory=null;
        OptionsBackdrop=null;
        FrameTexture=null;
        AltFrameImage=null;
        DialogTexture=null;
        FooterImage=null;
        CursorImage=null;
        ChatLog=null;
        IconFrameTexture=null;
        ReplayBuffer=null;
        CheckboxTexture=null;
        RadioTexture=null;
        FriendList=null;
        GuildInfo=null;
        LogoTexture=null;
        BackgroundTexture=null;
        ArrowTexture=null;
        QueueSlot=null;
        ButtonHoverTexture=null;
        CoinTexture=null;
        PrimaryLink=null;
        DungeonData=null;
        // Connection may be null, so its bullet list is reset only when a connection exists.
        if (Connection!=null) {
            Connection.Bullets.ResetList();
        }
        if (Gun.GunPool!=null) {
            Gun.GunPool.PurgeAll();
        }
        Projectile.ClearSprites();
        BattleUnit.ClearItemImagesThree();
        BattleEffect.ReleaseSpriteCacheOne();
        SessionUtility.ReleaseMemory3();
    }
    public static void ApplyOptions(UiDrawer drawer, int x, int y, int options) {
    }
    /// <summary>
    /// Both buttons carry the same GridCell, so the handlers for ids 12002 (yes) and 12003 (no) can
    /// tell which row and column was asked about.
    /// </summary>
    public void SendMessage(string message, int column, int row) {
        GridCell cell=new GridCell();
        cell.Row=row;
        cell.Column=column;
        GameMain.ShowConfirmDialog(message, new MenuButton(Strings.Yes(), 12002, 
            (object) cell), new MenuButton(Strings.No(), 12003, (object) cell));
    }
    /// <summary>
    /// Adds two ammo to the active camera and starts the timer at tick 1 with a limit of 198. The
    /// extra hook runs only when the current screen is the server screen.
    /// </summary>
    public static void ApplyDefaults() {
        ActiveCamera.Ammo+=2;
        GameMain.TimerLimit=198;
        GameMain.TimerTicks=1;
        GameMain.IsTimerActive=true;
        if (GameMain.CurrentScreen==GameMain.ServerScreen) {
            GameHelper.ReservedHookA();
        }
    }
    void ValidatePacket(UiDrawer drawer) {
    }
}
