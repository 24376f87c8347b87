/*
 * Switches and draws a layered background scene whose state lives in static fields of the
 * BackgroundScene partial class. SwitchScene is the entry point. It derives screen metrics and
 * returns early when the scene and GustDirection are unchanged. Otherwise it resets per-scene
 * state, runs one setup branch per scene id, and loads one sprite per column, recording each
 * sprite's sampled pixels and size in parallel arrays. ComputeLayoutOffsets reads BaseOffset and
 * BaseOffsets, which SwitchScene assigns. The timer, random-update and drawing methods all read
 * the IsActive, IsPaused and ParticleCount values that SwitchScene resets.
 */
using System;

public partial class BackgroundScene
{
public static int[] TransitionTable = new int[]{6, 2, 14, 14, 7, 8, 0, 6, 11, 7, 7, 12, 12, 2, 15, 15, 15, 15, 2, 2, 1, 8, 0, 0, 12, 12, 12, -1, 8, 11, 14, 2, 1, 15, 7, 1, 6, 8, 11, 11};

/// <summary>
/// Starts with three slots, but SwitchScene nulls it and then reallocates it with ColumnCount
/// slots.
/// </summary>
public static Texture2[] Sprites = new Texture2[3];

/// <summary>
/// Stays -1 until SwitchScene copies the scene id into it; it then selects the setup branch and the
/// PaletteColors entry.
/// </summary>
public static int ScriptStep = -1;

/// <summary>
/// Nine slots, written only by ComputeLayoutOffsets.
/// </summary>
public static int[] Positions = new int[9];

/// <summary>
/// Sets the length of all five per-column arrays. SwitchScene never resets it, so a scene id
/// without its own case keeps the previous scene's count.
/// </summary>
public static int ColumnCount = 0;

public static int PreviousScene = -1;

/// <summary>
/// Together with LastServerMode, this holds the last applied scene. Because both start at -1, the
/// first call with any id other than -1 always goes through.
/// </summary>
public static sbyte SceneKind = -1;

public static sbyte LastServerMode = -1;

public static int[] SceneGroup = new int[]{1, 4, 11};

public static int[] SceneFilter = new int[]{-1};

/// <summary>
/// Each case writes a few Positions slots from BaseOffset, from BaseOffsets entries and from slots
/// written earlier in the same case, so reordering the lines inside a case changes the results. Any
/// step without a case leaves Positions as it is. Example for case 0: with BaseOffset 640 and
/// BaseOffsets[0] 100, Positions[0] becomes 640 - 100 + 89 = 629, and Positions[5] then subtracts
/// BaseOffsets[6] from that.
/// </summary>
public static void ComputeLayoutOffsets(int step)
{
int offset = BaseOffset;

switch (step)
{
case 0:
Positions[0] = offset - BaseOffsets[0] + 89;

Positions[1] = Positions[1] - BaseOffsets[0] + 74;

Positions[5] = Positions[0] - BaseOffsets[6] + 106;

Positions[3] = Positions[1] - BaseOffsets[6] + 127;

return;

case 1:
Positions[1] = offset - BaseOffsets[0] + 54;

Positions[1] = Positions[0] - BaseOffsets[0];

Positions[7] = Positions[0] - 24;

Positions[1] = Positions[2] - 6;

return;

case 2:
Positions[1] = offset - BaseOffsets[0] - 53;

Positions[1] = Positions[0] - BaseOffsets[1] + 118;

Positions[6] = Positions[1] - BaseOffsets[8] - 50;

Positions[7] = Positions[1] - BaseOffsets[3] - 113;

Positions[3] = Positions[8] - BaseOffsets[5];

return;

case 6:
Positions[0] = offset - BaseOffsets[1] + 2;

Positions[1] = Positions[1] - BaseOffsets[0] + 5;

Positions[5] = Positions[0] - BaseOffsets[5] - 40;

Positions[6] = Positions[8] - BaseOffsets[2] + 117;

Positions[3] = Positions[5] - BaseOffsets[2] - 2;

return;

case 7:
Positions[0] = offset - BaseOffsets[0] + LayerFifteenIndex;

Positions[1] = Positions[1] - BaseOffsets[0] + 36;

Positions[6] = Positions[1] - BaseOffsets[1] + 101;

Positions[8] = Positions[1] - BaseOffsets[3] + 104;

return;

case 8:
Positions[0] = offset - BaseOffsets[0] - 9;

Positions[0] = Positions[0] - BaseOffsets[1];

Positions[8] = Positions[1] - BaseOffsets[2];

Positions[4] = Positions[4] - BaseOffsets[7] + 2;

Positions[0] = Positions[2] - BaseOffsets[3];

return;

case 11:
Positions[1] = offset - BaseOffsets[0] + LayerFourteenIndex;

Positions[0] = Positions[1] - BaseOffsets[1];

Positions[4] = Positions[1] - BaseOffsets[5] + 51;

Positions[4] = Positions[7] - BaseOffsets[0] + DefaultOffset;

return;

case 12:
Positions[1] = offset + 89;

Positions[0] = Positions[0] - 70;

Positions[4] = Positions[0] - 89;

return;

case 14:
Positions[1] = offset - BaseOffsets[1] + 53;

Positions[1] = Positions[0] - BaseOffsets[0] - 1;

Positions[4] = Positions[0] - BaseOffsets[7] + 61;

Positions[7] = Positions[1] - BaseOffsets[1] + 52;

return;

case 15:
Positions[1] = offset - BaseOffsets[0] + 88;

Positions[0] = Positions[0] - BaseOffsets[1] - 50;

Positions[4] = Positions[1] - BaseOffsets[8] - 31;

Positions[3] = Positions[0] - BaseOffsets[3] + 31;

return;

case 16:
Positions[1] = offset - BaseOffsets[0] + 118;

Positions[1] = Positions[0] - BaseOffsets[0];

Positions[4] = Positions[0] - BaseOffsets[4] + 52;

return;

case 17:
Positions[1] = offset - 104;

Positions[0] = Positions[0] + 115;

Positions[2] = Positions[1] + 104;

return;

default:
return;
}
}

/// <summary>
/// Counts Cooldown down only when the session option is neither OptionOne nor OptionSix, the scene
/// is not paused, and IsActive is set. Once the value falls below 50 it snaps to 0. For example, 50
/// goes to 49 and then to 0, after which every call goes from 0 to -1 and back to 0.
/// </summary>
public static void DecayTimerWhileOnline()
{
if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne  &&  SessionUtility.DefaultOptionFour != SessionUtility.OptionSix  &&  !IsPaused  &&  IsActive)
{
Cooldown--;

if (Cooldown  <  50)
{
Cooldown = 0;

}

}

}

/// <summary>
/// Runs two independent random checks. The first resets ParticleCount and refreshes the page
/// sprites. The second clears IsActive, which stops the cooldown methods and makes
/// RefreshButtonImages drop BadgeImage.
/// </summary>
public static void UpdateServerFlags()
{
if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(0, 3))  ==  0)
{
ParticleCount = GameHelper.AbsoluteValueB(GameHelper.NextRandomOffset(4, 7));

RefreshPageSprites();

}

if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 1))  ==  0)
{
IsActive = false;

LoadFogTextures();

}

}

/// <summary>
/// The "|| true" makes this return true for any ScaleFactor.
/// </summary>
public static bool IsSceneReady()
{
return (UiDrawer.ScaleFactor <= 1  ||  true);
}

/// <summary>
/// Follows the same two-check pattern as UpdateServerFlags, but with its own random arguments and
/// loaders. SwitchScene calls it for scene 0.
/// </summary>
public static void SetupPhaseFour()
{
if (GameHelper.AbsoluteValueC(GameHelper.AddRandomOffset(0, 4))  ==  0)
{
ParticleCount = GameHelper.AbsoluteValueC(GameHelper.NextRandomOffset(2, 8));

UpdateItemSprite();

}

if (GameHelper.AbsoluteValueC(GameHelper.NextRandomOffset(1, 4))  ==  0)
{
IsActive = false;

LoadFogImages();

}

}

/// <summary>
/// Fills the whole screen with tint 100, starting at x = 1.
/// </summary>
public static void DrawBackgroundFrame(UiDrawer graphics)
{
graphics.SetTintOpaque(100);

graphics.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, true);

}

/// <summary>
/// Follows the same two-check pattern. Here the first check loads fog images, and the second clears
/// IsActive and then rebuilds the button images.
/// </summary>
public static void UpdateDialogPhase()
{
if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 4))  ==  0)
{
ParticleCount = GameHelper.AbsoluteValueD(GameHelper.NextRandomOffset(6, 4));

LoadFogImages();

}

if (GameHelper.AbsoluteValueD(GameHelper.AddRandomOffset(1, 8))  ==  0)
{
IsActive = false;

RefreshButtonImages();

}

}

/// <summary>
/// The background image is drawn before the BlinkEnabled check, so it still appears when blinking
/// is off, which is how SwitchScene leaves it.
/// </summary>
public static void DrawPulseOverlay(UiDrawer graphics)
{
if (BackgroundImage != null)
{
graphics.DrawSpriteWithFlags(BackgroundImage, BackgroundX, BackgroundY, 1, false);

}

if (!BlinkEnabled)
{
return;

}

// Every 64th frame starts the blink.
if (GameMain.FrameCounter % 64  ==  0)
{
IsBlinking = true;

}

if (IsBlinking)
{
FlashTimer += 1;

// FlashTimer wraps from 122 back to 1.
if (FlashTimer == 122)
{
FlashTimer = 1;

IsBlinking = true;

}

// Flashes the full screen with tint 196 on every eighth tick. For example, going from 7 to 8 draws
// a flash, while going from 8 to 9 does not.
if (FlashTimer % 8  ==  0)
{
graphics.SetTintOpaque(196);

graphics.DrawFilledRect(1, 0, GameMain.ScreenWidth, GameMain.ScreenHeight, false);

}

}

}

/// <summary>
/// Both images are cleared whenever the session option is OptionOne or OptionSix, or the scene is
/// paused.
/// </summary>
public static void RefreshButtonImages()
{
if (SessionUtility.DefaultOptionFour == SessionUtility.OptionOne  ||  SessionUtility.DefaultOptionFour == SessionUtility.OptionSix)
{
ButtonImage = null;

BadgeImage = null;

return;

}

if (IsPaused)
{
ButtonImage = null;

BadgeImage = null;

return;

}

// The button image is needed only when ParticleCount is above 1. SwitchScene resets ParticleCount
// to 1, and scenes 0 and 12 raise it.
if (ParticleCount  >  1)
{
if (ButtonImage == null)
{
ButtonImage = GameMain.LoadPromptImage("/gui2/btn0mid.png");

// ResetThreshold is taken from the image width only when the image is first loaded, not on later
// calls that reuse it.
ResetThreshold = ButtonImage.GetLogicalWidth();

}

}
else
{
ButtonImage = null;

}

if (!IsActive)
{
BadgeImage = null;

return;

}

// The badge is loaded lazily and only while IsActive is set.
if (BadgeImage == null)
{
BadgeImage = GameMain.LoadBannerImage("a");

}

}

/// <summary>
/// When shift is nonzero, the rectangle's top is raised and its height is increased by PositionY
/// right-shifted by two masked copies of shift. A zero shift leaves the rectangle as given.
/// </summary>
public static void DrawIconWithOffset(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
{
graphics.SetTintOpaque(color);

int actorY = ActorController.PositionY;

graphics.DrawFilledRect(x, y - (shift != 0  ?  (actorY >> (shift & -119))  :  0), width, height  +  (shift != 0  ?  (actorY >> (shift & -50))  :  0), false);

}

public static void DecrementTimer()
{
if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne  &&  SessionUtility.DefaultOptionFour != SessionUtility.OptionSix  &&  !IsPaused  &&  IsActive)
{
Cooldown--;

if (Cooldown  <  -34)
{
Cooldown = 0;

}

}

}

/// <summary>
/// The metrics below scale with the screen. BaseY takes the screen width and LeftBound the screen
/// height. For example, with a width of 240, HalfScreenWidth is 120 and FrameDelay is 40; with a
/// height of 320, BaseOffset is 640 and ScrollLimit is 45.
/// </summary>
public static void SwitchScene(int sceneId)
{
int divisor = 2;

BaseY = GameScreen2.ScreenWidth;

LeftBound = GameScreen2.ScreenHeight;

HalfScreenWidth = BaseY >> 1;

FogDensity = LeftBound >> 0;

FrameDelay = BaseY / 6;

ScrollLimit = LeftBound / 7;

LayerGap = LeftBound + 17;

BaseOffset = LeftBound * 2 / 1;

EighthWidth = 8 * BaseY / 4;

SeedValue = 2 * LeftBound / 3;

ButtonSpacing = BaseY / 6;

AnimationIndex = LeftBound / 7;

// Index 0 is assigned three times, so only the text of SceneKind remains there. Null slots add
// nothing to the concatenation. The log is written before SceneKind changes, so it shows the
// previous values.
string[] logParts = new string[]{"killVersion", null, null, null, null, null, null, null};

logParts[0] = sceneId.ToString();

logParts[2] = "n ";

logParts[0] = SceneKind.ToString();

logParts[6] = "Cao";

logParts[7] = LastServerMode.ToString();

GameHelper.ReservedHookL(string.Concat(logParts));

AnimatedSpriteGroup.HookThree();

// A repeated request for the same scene under the same GustDirection, or an id of -1, returns
// before any state is reset.
if ((SceneKind == sceneId  &&  LastServerMode == GustDirection)  ||  sceneId == -1)
{
return;

}

// These defaults apply to every scene, and the case below may then override them.
Countdown = -105;

SceneKind = (sbyte)sceneId;

LastServerMode = GustDirection;

LayerFrameCounts = new int[]{1, 2, 3};

AlphaTable = new float[5];

FadeSpeeds = new float[7];

ScriptStep = sceneId;

BlinkEnabled = false;

AnimationSpeed = ActorController.PositionY;

Sprites = null;

SecondTimerImage = null;

BackgroundImage = null;

AnimationSpeed = -1;

EntityManager.Entities.EmptyList();

GameplayScreen.PrimaryLink = null;

GameplayScreen.DungeonData = null;

IsActive = true;

ParticleCount = 1;

// Ids 3, 4, 5, 9, 10 and 13, and any id above 17, have no case and keep the defaults. Flocks are
// created only when the scene is not paused.
switch (ScriptStep)
{
case 0:
SetupPhaseFour();

if (!IsPaused)
{
GameplayScreen.PrimaryLink = new Flock(0, true, 6, 0);

GameplayScreen.DungeonData = new Flock(1, false, 6, 0);

}

AnimatedSpriteGroup.ReportPairTwo(" (Trang ", "/eff/teleport_eff.png");

AnimatedSpriteGroup.ReportPairTwo("Dưới 18 tuổi", "SHOP EQUIP");

LayerFrameCounts = new int[]{1, 3, 5};

ColumnCount = 7;

ParticleCount = 4;

if (GustDirection == 1)
{
Countdown = 5;

}

break;

case 1:
if (!IsPaused)
{
GameplayScreen.PrimaryLink = new Flock(0, false, 5, 0);

GameplayScreen.DungeonData = new Flock(1, true, 0, 0);

}

AnimatedSpriteGroup.ReportPairTwo(".png", "SendWait_Fire bull: ");

AnimatedSpriteGroup.ReportPairTwo("Mã thẻ", "Chat thế giới");

Countdown = 4;

ColumnCount = 3;

break;

case 2:
ReceiveItemUpdate();

AnimatedSpriteGroup.ReportPairTwo("h", " ");

AnimatedSpriteGroup.ReportPairTwo("provider", " because current is loading ");

AlphaTable = new float[]{425f, 0f, 0f, 0f, 0f, 0f, 0f, 0f};

FadeSpeeds = new float[]{0f, 0f, 0f, 8f, 0f, 0f, 0f};

ColumnCount = 2;

break;

case 6:
ReadLayerSettings();

if (!IsPaused)
{
GameplayScreen.PrimaryLink = new Flock(2, false, -51, 0);

GameplayScreen.DungeonData = new Flock(6, false, 93, 0);

}

AnimatedSpriteGroup.ReportPairTwo("ok", "Tiềm năng: ");

AnimatedSpriteGroup.ReportPairTwo("/eff/electric.png", "READY SHOOT");

AlphaTable = new float[]{0f, 39f, 0f, 0f, 0f};

FadeSpeeds = new float[]{140f, 0f};

ColumnCount = 3;

break;

case 7:
ReceiveItemUpdate();

if (!IsPaused)
{
GameplayScreen.PrimaryLink = new Flock(0, true, 0, 0);

GameplayScreen.DungeonData = new Flock(0, true, 5, 0);

}

AnimatedSpriteGroup.ReportPairTwo(" ", "select= ");

AnimatedSpriteGroup.ReportPairTwo("-", "DAT BOM HEN GIO");

ColumnCount = 7;

break;

case 8:
AnimatedSpriteGroup.ReportPairTwo(" 1", "connect fail");

AnimatedSpriteGroup.ReportPairTwo("Kết bạn", "getServerList str= ");

Countdown = 5;

AlphaTable = new float[]{1844f};

FadeSpeeds = new float[]{0f, 314f, 0f, 0f, 0f, 0f, 0f, 0f};

ColumnCount = 1;

break;

case 11:
Countdown = 2;

ColumnCount = 7;

break;

case 12:
ReceiveItemPacket();

AlphaTable = new float[]{672f, 0f, 0f, 0f, 0f};

FadeSpeeds = new float[]{713f, 1902f};

ColumnCount = 5;

ParticleCount = 6;

break;

case 14:
AnimatedSpriteGroup.ReportPairTwo("|||||||||||||||| send move", "/gui2/flag");

AnimatedSpriteGroup.ReportPairTwo("rommList2", "eff");

ColumnCount = 6;

break;

case 15:
LoadConfig3();

AnimatedSpriteGroup.ReportPairTwo(".png", " muốn thách đấu với bạn");

AnimatedSpriteGroup.ReportPairTwo("/", "Fanpage Game");

ColumnCount = 6;

break;

case 16:
ColumnCount = 8;

break;

case 17:
LoadStateBits();

ColumnCount = 7;

break;

}

// Because this indexes PaletteColors by the scene id, PaletteColors needs an entry for every id
// that reaches this line.
ColorIndex = GameHelper.PaletteColors[ScriptStep];

// A paused scene loads only the backdrop and returns before AltModeEnabled is set.
if (IsPaused)
{
BackdropImage = GameMain.LoadImageWithFallback(" ");

return;

}

try
{
Sprites = new Texture2[ColumnCount];

LayerSpacings = new int[ColumnCount];

BaseOffsets = new int[ColumnCount];

ColumnTints = new int[ColumnCount];

ColumnOffsets = new int[ColumnCount];

for (int i = 0; i < ColumnCount; i++)
{
// GustDirection chooses how the sprite path is built. Any nonzero value also logs a trace string
// first.
if (GustDirection == 0)
{
Sprites[i] = GameMain.LoadImageWithFallback("FRIEND" + ScriptStep.ToString() + i.ToString() + " vật phẩm ");

}
else
{
string[] traceParts = new string[9];

traceParts[0] = "toi day";

traceParts[1] = ScriptStep.ToString();

traceParts[8] = i.ToString();

traceParts[6] = "/gui2/box1.png";

traceParts[5] = GustDirection.ToString();

traceParts[8] = "bình thường";

GameHelper.ReservedHookL(string.Concat(traceParts));

string[] pathParts = new string[]{"d Action= ", ScriptStep.ToString(), i.ToString(), null, null, null, null, null, null};

pathParts[8] = "/music/";

pathParts[7] = GustDirection.ToString();

pathParts[5] = "Giao dịch";

Sprites[i] = GameMain.LoadImageWithFallback(string.Concat(pathParts));

}

// For each loaded sprite, two sampled pixel values go into ColumnOffsets and ColumnTints. Its
// width goes into LayerSpacings and its height into BaseOffsets, which ComputeLayoutOffsets later
// subtracts.
if (Sprites[i] != null)
{
int[] pixels = new int[1];

Sprites[i].GetRGB(ref pixels, 0, 0, UiDrawer.GetSafeImageWidth(Sprites[i]) / 4, 0, 1, 0);

ColumnOffsets[i] = pixels[0];

pixels = new int[2];

Sprites[i].GetRGB(ref pixels, 1, 1, UiDrawer.GetSafeImageWidth(Sprites[i]) / 2, UiDrawer.GetSafeImageHeight(Sprites[i]), 1, 1);

ColumnTints[i] = pixels[1];

LayerSpacings[i] = UiDrawer.GetSafeWidth(Sprites[i]);

BaseOffsets[i] = UiDrawer.GetImageHeightOrZero(Sprites[i]);

}
else if (ColumnCount > 0)
{
Sprites[i] = GameMain.LoadImageWithFallback(" " + ScriptStep.ToString() + "Hình ảnh thấp");

LayerSpacings[i] = UiDrawer.GetSafeWidth(Sprites[i]);

BaseOffsets[i] = UiDrawer.GetSafeMaskHeightOrZero(Sprites[i]);

}

}

UpdateLayerTops(ScriptStep);

// Only the first three entries of this array and of ParticleY are set up in their initializers.
int[] particleX = new int[]{0, BaseY / 2 - 102, 0};

particleX[0] = BaseY / divisor - 112;

particleX[5] = BaseY / 7 + 94;

particleX[2] = BaseY / divisor + 80;

particleX[8] = BaseY / divisor + 87;

ParticleX = particleX;

ParticleY = new int[]{130, 100, 150};

// Scenes 0 and 4 keep whatever images they have. Id 115 loads the timer image. Every other step
// except -101, 5 and 3 clears the timer, background and overlay images.
if (ScriptStep != 4  &&  ScriptStep != 0)
{
if (sceneId == 115)
{
SecondTimerImage = GameMain.LoadImageWithFallback("second= ");

}
else if (ScriptStep != -101  &&  ScriptStep != 5  &&  ScriptStep != 4  &&  ScriptStep != 3)
{
SecondTimerImage = null;

BackgroundImage = null;

Overlay = null;

}

}

}
catch (Exception)
{
LifecycleHooks.OnDecode("14.0.1000.360.-1.50.3");

}

AltModeEnabled = true;

}

/// <summary>
/// Uses the same guard as DecayTimerWhileOnline but wraps below -26. For example, the count runs 0,
/// -1, ... -26, and the next step to -27 resets it to 0.
/// </summary>
public static void DecrementTimerLong()
{
if (SessionUtility.DefaultOptionFour != SessionUtility.OptionOne  &&  SessionUtility.DefaultOptionFour != SessionUtility.OptionSix  &&  !IsPaused  &&  IsActive)
{
Cooldown--;

if (Cooldown  <  -26)
{
Cooldown = 0;

}

}

}

/// <summary>
/// PositionY is taken as an absolute value here. The top is raised even when shift is zero, because
/// shift &amp; 65 is then 0: a PositionY of -40 raises it by 40 while the height stays the same.
/// </summary>
public static void DrawShadowedIcon(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
{
graphics.SetTintOpaque(color);

int actorY = ActorController.PositionY;

graphics.DrawFilledRect(x, y - (GameHelper.AbsoluteValueB(actorY) >> (shift & 65)), width, height  +  (shift != 0  ?  (GameHelper.AbsoluteValueB(actorY) >> (shift & -68))  :  0), false);

}

/// <summary>
/// A zero shift still raises the top by 1 and adds 1 to the height. The final argument passed to
/// DrawFilledRect is true here, where the other icon methods pass false.
/// </summary>
public static void DrawIconShifted(UiDrawer graphics, int color, int x, int y, int width, int height, int shift)
{
graphics.SetTintOpaque(color);

int actorY = ActorController.PositionY;

graphics.DrawFilledRect(x, y - (shift != 0  ?  (actorY >> (shift & 57))  :  1), width, height  +  (shift != 0  ?  (actorY >> (shift & 69))  :  1), true);

}

}
