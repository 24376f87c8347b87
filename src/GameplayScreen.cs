/*
 * Declares the data half of a partial screen class that implements IStateNotifier, with no logic
 * of its own. It holds resource path constants, a large set of public static fields shared by
 * every instance and by any code that can see the type, and per-instance fields for position,
 * combat, inventory, rooms and input. Static reference fields start as null, numbers as zero and
 * flags as false until something assigns them.
 */
using UnityEngine;

public partial class GameplayScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// Every path constant begins and ends with a slash, and new ones should follow that form to
	/// stay consistent with the rest.
	/// </summary>
	public const string GuiPath = "/gui/";

	public const string Gui2Path = "/gui2/";

	public const string MapPath = "/map/";

	public const string ItemPath = "/item/";

	public const string PlayerPath = "/player/";

	public const string EffectPath = "/effect/";

	public const string FontPath = "/font/";

	/// <summary>
	/// Nothing here assigns this field, so it stays null until code elsewhere sets it, and a later
	/// assignment replaces it for all callers.
	/// </summary>
	public static GameplayScreen Instance;

	/// <summary>
	/// The field initializer creates a single FrameClock when the type is first used, and every
	/// instance shares that one clock.
	/// </summary>
	public static FrameClock Clock = new FrameClock();

	/// <summary>
	/// As a private const, this value is fixed at compile time and can only be read inside this
	/// class.
	/// </summary>
	private const int MaxSlots = 8;

	/// <summary>
	/// This static flag is separate from the instance field IsPaused2, so setting one leaves the
	/// other unchanged.
	/// </summary>
	public static bool IsPaused;

	public static bool IsMuted;

	public static bool IsFullscreen2;

	public static bool IsDebugOverlay;

	public static bool IsLoggedIn;

	public static bool IsConnected;

	public bool IsDirty;

	public static ItemInfo[] SpriteSheets;

	public int ScreenWidth2;

	public int ScreenHeight2;

	public int CameraX;

	public int CameraY;

	public int FrameCounter;

	public static int LoadProgress;

	public static int MaxLoadProgress;

	public static int SelectedSlot;

	public static int ItemCount;

	/// <summary>
	/// This static counter is separate from the instance field Gold; likewise ExperienceAmount,
	/// LevelValue and HealthValue are independent of Experience, Level and Health.
	/// </summary>
	public static int GoldAmount;

	public static int ExperienceAmount;

	public static int LevelValue;

	public static int HealthValue;

	public static int ManaValue;

	public static int StaminaValue;

	public static Texture2 ButtonTexture;

	public static Texture2 CursorSprite;

	public static Texture2 CellImage;

	public static Texture2 BorderTexture;

	public static Texture2 CursorTexture;

	public static Texture2 ActiveRequest;

	public static Texture2 PendingRequest;

	public static Texture2 LogoTexture;

	public static Texture2 BackgroundTexture;

	public static Texture2 BoardImage;

	public static Texture2 BorderImage;

	public static Texture2 PanelImage;

	public static Texture2 MarkerImage;

	public static Texture2 SlotTexture;

	public static Texture2 FrameTexture;

	public static Texture2 ProgressTexture;

	public static Texture2 HealthBarTexture;

	public static Texture2 LobbyList;

	public static Texture2 AltFrameImage;

	public static Texture2 DialogTexture;

	public static Texture2 FooterImage;

	public static Texture2 CursorImage;

	public static Texture2 ChatLog;

	public static Texture2 ArrowTexture;

	public static Texture2 IconFrameTexture;

	public static Texture2 ReplayBuffer;

	public static Texture2 ButtonPressedTexture;

	public static Texture2 ButtonHoverTexture;

	public static Texture2 CheckboxTexture;

	public static Texture2 RadioTexture;

	public static Texture2 FriendList;

	public static Texture2 QueueSlot;

	public static Texture2 NumberTexture;

	public static Texture2 GuildInfo;

	public static Texture2 CoinTexture;

	public static Texture2 GemTexture;

	public static Texture2 PlayerRoster;

	public static StridedSegmentEmitter ChannelHandle;

	public static Texture2[] TileTextures;

	/// <summary>
	/// Because this is a jagged array, each layer can have its own length. Both the outer array and
	/// each inner array are null until assigned, so a caller must check each level.
	/// </summary>
	public static int[][] TileLayers;

	public static bool IsTileLoaded;

	public static bool IsMapLoaded;

	public static bool IsSoundEnabled2;

	public int ActiveLayer;

	public static Room[] MapTiles;

	public static BattleMap CurrentInput;

	public static GameBoard BattleFieldRef;

	public static ActorController CurrentPlayer;

	public static StageController Connection;

	public static ObjectList MenuRef;

	public static Playfield SceneTimer;

	public static ShotController ActiveCamera;

	public static int TargetX;

	public static int TargetY;

	private int mouseX;

	private int mouseY;

	public static bool IsCursorVisible;

	private Texture2 currentTexture;

	public static Texture2 MenuBackdrop;

	public static Texture2 HudFrame;

	public static Texture2 MatchHistory;

	public static Texture2 DungeonBackdrop;

	public static Texture2 ForestBackdrop;

	public static Texture2 CaveBackdrop;

	public static Texture2 SnowBackdrop;

	public static Texture2 DesertBackdrop;

	public static Texture2 BossBackdrop;

	public static Texture2 CreditsBackdrop;

	public static Texture2 ShopBackdrop;

	public static Texture2 InventoryBackdrop;

	public static Texture2 SkillBackdrop;

	public static Texture2 QuestBackdrop;

	public static Texture2 MapBackdrop;

	public static Texture2 OptionsBackdrop;

	public static StridedSegmentEmitter SfxBank;

	/// <summary>
	/// As an sbyte, this value is limited to -128 through 127, so storing a larger volume needs an
	/// explicit cast that wraps; SfxVolume has the same limit.
	/// </summary>
	public static sbyte MusicVolume;

	public static sbyte SfxVolume;

	/// <summary>
	/// As shorts, these coordinates only cover -32768 through 32767, unlike the int fields CameraX
	/// and CameraY.
	/// </summary>
	private short posX;

	private short posY;

	private int ScrollOffset;

	private int DragStartX;

	private int DragStartY;

	private bool IsDragging2;

	private int HoverIndex;

	private bool IsHovered;

	public bool IsPaused2;

	public static int HighlightColumn;

	public static sbyte ClickCount;

	private static int NextEntityId;

	private MenuButton IdleAnimation;

	private MenuButton WalkAnimation;

	private int FacingDirection;

	public bool IsMoving;

	private int MoveSpeed;

	public int Health;

	private int MaxHealth;

	private bool IsAlive;

	private bool IsAttacking;

	private int AttackCooldown;

	private int AttackPower;

	private int Defense;

	private int Experience;

	private int Level;

	public int Gold;

	public bool IsInventoryOpen;

	public int InventoryPage;

	public int SelectedItemIndex;

	public int HotbarIndex;

	public static bool IsAutoMode;

	public static int DayCount;

	public static bool IsRaining;

	private int WeatherTimer;

	private int SpawnTimer;

	private int RespawnDelay;

	private int KillCount;

	private int ComboCount;

	private int ComboTimer;

	private int QuestProgress;

	public bool IsQuestComplete;

	private int TradeGold;

	/// <summary>
	/// Each shop rate is a short, so values beyond 32767 cannot be stored without an explicit cast
	/// that wraps.
	/// </summary>
	public static short ShopSellRate;

	public static short ShopBuyRate;

	public static short ShopRestockInterval;

	private int ShopStock;

	public static bool IsShopOpen;

	public sbyte TownLevel;

	public static int[] CollisionMap;

	public static int[] SpawnMap;

	public static Flock PrimaryLink;

	public static Flock DungeonData;

	/// <summary>
	/// Nothing in this declaration ties DamageTableSize to the array's length. Any code that
	/// indexes by the size has to keep the two in step itself.
	/// </summary>
	private static int[] DamageTable;

	private static int DamageTableSize;

	public static bool IsDungeonLoaded;

	public int RoomX;

	public int RoomY;

	public int RoomWidth;

	public int RoomHeight;

	public static int MinRoomSize;

	public static int MaxRoomSize;

	public int ExitX;

	public int ExitY;

	public int RoomCount;

	private bool IsBossRoomCleared;

	private int BossPhase;

	private int BossHealth;

	private int BossAttackTimer;

	private int BossMoveTimer;

	private int BossDamage;

	private int[] PathNodes;

	private short[] PathCosts;

	private TrainingTutorial PathSearch;

	public static int WindowWidth;

	public static int WindowHeight;

	public static int FpsLimit;

	public static int AudioBufferSize;

	public static int SaveSlotCount;

	public static int AutoSaveInterval;

	public static sbyte Difficulty;

	public static int RandomSeed;

	public static int PlaytimeSeconds;

	public static sbyte LanguageIndex;

	public static bool IsVsyncEnabled;

	/// <summary>
	/// This flag is a separate field from IsFullscreen2, and the two do not update each other.
	/// </summary>
	public static bool IsFullscreenMode;

	/// <summary>
	/// This per-instance sbyte is limited to -128 through 127.
	/// </summary>
	public sbyte ControllerIndex;

	public int MouseSensitivity;

	public int KeyRepeatDelay;

	/// <summary>
	/// This flag belongs to each instance, so every screen object tracks its own text-input state.
	/// </summary>
	private bool IsTextInputActive;
}
