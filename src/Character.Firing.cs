/*
 * Per-frame behaviour and drawing for a battle character. Falling steps the position down one
 * pixel at a time until the terrain collides. Firing turns a weapon id into BattleEffect objects
 * and resets the hold timers. The overlay, stamina bar and chat-icon routines draw from the same
 * position and state fields. The methods share PosX/PosY, State, Action, Direction and the
 * IsAdvancing/HasStarted/HasLanded flags, so a flag one method clears changes what the others do
 * on the next frame.
 */
using UnityEngine;

#nullable disable
public partial class Character
{
  /// <summary>
  /// Scans every threshold and keeps the name of the last index whose threshold is at or below
  /// Level. With thresholds {0, 10, 20} and Level 15, it returns LevelNames[1]. If none match, it
  /// returns LevelNames[0]. LevelThresholds must be at least as long as LevelNames.
  /// </summary>
  public string GetLevelName()
  {
    string str = Character.LevelNames[0];
    for (int index = 0; index < Character.LevelNames.Length; ++index)
    {
      if (this.Level >= Character.LevelThresholds[index])
        str = Character.LevelNames[index];
    }
    return str;
  }

  /// <summary>
  /// BehaviorMode 1 or 8 always allows action. Otherwise only an object whose exact runtime type is
  /// PlayerCharacter, not a subclass, can act, and only with ExplosionType 2.
  /// </summary>
  public bool CanAct()
  {
    if (this.BehaviorMode == 1 || this.BehaviorMode == 8)
      return true;
    return this.GetType() == typeof (PlayerCharacter) && (int) this.ExplosionType == 2;
  }

  /// <summary>
  /// Feeds element [2][3] of both mask tables and the position to the quadrant helper. Results 0 to
  /// 3 pick one of four power constants; any other result leaves PowerLevel unchanged.
  /// </summary>
  public void ApplyPowerFromTable()
  {
    int fromDir = (int) this.CollisionMaskA[2][3];
    int toDir = (int) this.CollisionMaskB[2][3];
    switch (BattleUnit.ComputeQuadrantDirectionFour(this.PosX, this.PosY, fromDir, toDir))
    {
      case 0:
        this.PowerLevel = Character.PowerLow;
        break;
      case 1:
        this.PowerLevel = Character.PowerMid;
        break;
      case 2:
        this.PowerLevel = Character.PowerHigh;
        break;
      case 3:
        this.PowerLevel = Character.PowerMax;
        break;
    }
  }

  public bool IsActive = true;
  public int InputCode = -1;
  private int jumpHeight = 30;
  private int dashDistance = 50;
  private int stepSize = 1;
  public int AnimTimer = 5;
  public int Direction = 2;
  public int Offset = -1;
  private int ComboLimit = 2;
  public int PowerLevel = 1;
  private int RenderLayer = 1;
  public int[] BumperSteps = new int[4] { 0, 1, 1, 0 };
  public int[] IdleFrames = new int[5] { 2, 3, 4, 5, 6 };
  public int[] AnimationFrames = new int[4] { 7, 8, 9, 10 };
  public int[] AnimFrames = new int[4] { 10, 9, 8, 7 };
  public int[] FallFrames = new int[7] { 11, 12, 13, 14, 15, 16, 17 };
  /// <summary>
  /// The landing sequence climbs to frame 22 and steps back down, so looping it rises and falls
  /// without a jump.
  /// </summary>
  public int[] LandFrames = new int[8] { 18, 19, 20, 21, 22, 21, 20, 19 };
  public int[] AirPoses = new int[7] { 23, 24, 25, 26, 27, 28, 29 };
  /// <summary>
  /// Read from BattleMap.mapHeight when the instance is created, so a later map size change does
  /// not update it.
  /// </summary>
  private int groundLine = BattleMap.mapHeight + 30;
  private int maxFallY = 100;
  private sbyte pendingDirection = -1;
  private bool canJump = true;
  private int jumpCount = 1;
  /// <summary>
  /// At 48 FPS or more the delay is halved, so the animation keeps roughly the same real-time
  /// speed.
  /// </summary>
  private float frameDelay = PlatformInfo.FPS >= 48 ? 0.25f : 0.5f;
  public int ChatSpacing = 10;
  public int ChatMaxWidth = 40;
  private ObjectList PositionTag = new ObjectList("pos");
  public bool CanMoveFreely = true;
  public int[] PatrolFrames = new int[5] { 2, 3, 4, 5, 6 };
  private int[] DirectionOffsets = new int[18] { -1, 0, 0, -1, 0, 0, -1, 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0 };
  private int ShakeOffset2 = GameHelper.NextRandomOffset(0, 5);
  private int GroundLimit = 250;
  public int ChatLine = 25;
  public int AngleStep = 10;
  public sbyte BaseSpeed = 1;
  private int ShotTimeout = 45;

  public Character(
    int id,
    sbyte kind,
    int listOffsetX,
    int scrollOffsetY,
    bool isLocal,
    int direction,
    sbyte team,
    int level)
  {
  }

  /// <summary>
  /// Direction 2 keeps Angle between 91 and 180 minus the action's limit. Direction 0 keeps it
  /// between the limit and 89. Any other direction leaves it unchanged. The fixed bound is applied
  /// last, so it wins when the limit makes the range empty. For example, with a limit of 30 and
  /// Direction 0, an Angle of 10 becomes 30 and an Angle of 120 becomes 89.
  /// </summary>
  public void ClampAngle()
  {
    if (this.Direction == 2)
    {
      if (this.Angle > 180 - Character.AngleLimits[(int) this.Action])
        this.Angle = 180 - Character.AngleLimits[(int) this.Action];
      if (this.Angle < 91)
        this.Angle = 91;
    }
    if (this.Direction != 0)
      return;
    if (this.Angle < Character.AngleLimits[(int) this.Action])
      this.Angle = Character.AngleLimits[(int) this.Action];
    if (this.Angle <= 89)
      return;
    this.Angle = 89;
  }

  /// <summary>
  /// Only while IsChatOpen, CurrentBattlefield moves toward TargetBattlefield by AngleStep per
  /// call. It snaps to the target once it is within one step. From 100 toward 75 with a step of 10,
  /// it goes 100, 90, 80, 75. Equal values take the first branch and simply reassign the target.
  /// </summary>
  public void SmoothStamina()
  {
    if (!this.IsChatOpen)
      return;
    int num = this.TargetBattlefield - this.CurrentBattlefield;
    if (num < 1)
    {
      if (this.CurrentBattlefield - this.AngleStep > this.TargetBattlefield)
        this.CurrentBattlefield -= this.AngleStep;
      else
        this.CurrentBattlefield = this.TargetBattlefield;
    }
    else
    {
      if (num <= 0)
        return;
      if (this.CurrentBattlefield + this.AngleStep < this.TargetBattlefield)
        this.CurrentBattlefield += this.AngleStep;
      else
        this.CurrentBattlefield = this.TargetBattlefield;
    }
  }

  /// <summary>
  /// Fills the shared static sprites, so it has to run before any draw that uses them, such as
  /// DrawEntity2 reading ChatIcon.
  /// </summary>
  public static void LoadSprites()
  {
    Character.BongSprite = GameMain.LoadImageAsset("/gui2/lineBack1.png");
    Character.ArrowSprite = GameMain.LoadPromptImage("drawchat");
    Character.CircleSprite = GameMain.LoadPromptImage(" next x= ");
    Character.Circle60Sprite = GameMain.LoadPromptImage("lastZoomlevel");
    Character.Circle70Sprite = GameMain.LoadBannerImage(" height= ");
    Character.Circle90Sprite = GameMain.LoadImageAsset("\n");
    Character.BodyCountLabel = GameMain.LoadPromptImage("num body = ");
    Character.ChatIcon = GameMain.LoadPromptImage("Tán gẫu với ");
    Character.SmallSprite = GameMain.LoadImageAsset("0");
    Character.DanSprite = GameMain.LoadBannerImage("Top");
  }

  /// <summary>
  /// Only in compact layout. Facing 0, the label goes 127 px left of the character and flips to 85
  /// px right if that would start left of the camera. Otherwise it goes 15 px right and flips to 11
  /// px left past the right edge plus 84.
  /// </summary>
  private void PositionLabel(UiDrawer drawer)
  {
    if (!GameMain.IsCompactLayout)
      return;
    if (this.Direction == 0)
    {
      this.LabelX = this.PosX - 127 /*0x7F*/;
      if (this.LabelX >= ActorController.PositionX)
        return;
      this.LabelX = this.PosX + 85;
    }
    else
    {
      this.LabelX = this.PosX + 15;
      if (this.LabelX <= ActorController.PositionX + GameMain.ScreenWidth - -84)
        return;
      this.LabelX = this.PosX - 11;
    }
  }

  /// <summary>
  /// Characters that can act skip gravity unless State is 5.
  /// </summary>
  public void UpdateMovement()
  {
    if (this.CanAct() && (int) this.State != 5)
      return;
    // While holding or with a shot pending, Action 25 or 26, or any State other than 5, stops
    // advancing for this frame. With Action 25/26 and State 5, it also spawns an effect and
    // deactivates the character.
    if (this.IsHolding || this.HasPendingShot)
    {
      if ((int) this.Action == 25 || (int) this.Action == 26)
      {
        this.IsAdvancing = false;
        this.HasStarted = false;
        if ((int) this.State == 5)
        {
          new BattleEffect(this.PosX, this.PosY, (sbyte) 1);
          this.IsActive = false;
        }
        return;
      }
      if ((int) this.State != 5)
      {
        this.IsAdvancing = false;
        this.HasStarted = false;
        return;
      }
    }
    // Below the map by more than 200 px, the fall ends. The position is reported once, guarded by
    // hasSentPacket, and only for the locally selected Kind when State is not 5.
    if (this.PosY > BattleMap.mapHeight + 200)
    {
      Character.IsScrolling = false;
      if (this.HasStarted)
      {
        this.HasLanded = true;
        this.HasStarted = false;
        if ((int) this.State != 5 && (int) GameplayScreen.ClickCount == (int) this.Kind && !this.hasSentPacket)
        {
          GameClient.GetInstance().SendPositionGui((short) this.PosX, (short) this.PosY);
          this.hasSentPacket = true;
        }
        this.IsAdvancing = false;
      }
      this.LastY = this.PosY;
      if ((int) this.State != 1)
        this.RememberPosition(this.PosX, this.PosY);
    }
    else
    {
      // Fall speed grows by RenderLayer each frame. On high-FPS screens it grows only on blink
      // frames, to keep the same pace.
      if (GameScreen2.IsHighFps() && GameScreen2.ShouldBlink() || !GameScreen2.IsHighFps())
        this.idleTicks += this.RenderLayer;
      // The step count reduces to the absolute value of idleTicks. Collision is tested before each
      // one-pixel step, so idleTicks = 3 checks up to four positions and moves at most four
      // pixels.
      for (int steps = GameHelper.AbsoluteValueB(this.PosY + this.idleTicks - this.PosY), index = 0; index <= steps; ++index)
      {
        // On contact, fall speed resets and any started move is marked as landed.
        if (GameplayScreen.CurrentInput.IsCollidingWith(this.PosX, this.PosY))
        {
          this.idleTicks = 0;
          this.IsAdvancing = false;
          if (this.HasStarted)
          {
            this.HasLanded = true;
            this.HasStarted = false;
          }
          this.LastY = this.PosY;
          if (GameScreen2.IsDebugView)
            GameHelper.LogDebugMessage(this.Name + " " + this.PosX.ToString() + " " + (object) this.PosY);
          if ((int) this.State != 1)
            this.RememberPosition(this.PosX, this.PosY);
          // The spawn point is stored only for the local Kind, when not firing, when CanHeal is
          // set and when the last input was weapon 23.
          if ((int) this.Kind == (int) GameplayScreen.ClickCount && (int) this.State != 1 && !StageController.IsFiring && this.CanHeal && this.InputCode == 23)
            GameplayScreen.BattleFieldRef.SetPlayerSpawn(this.Kind, (short) this.PosX, (short) this.PosY);
          // Returning here also skips the online boundary check below for this frame.
          return;
        }
        ++this.PosY;
      }
    }
    // In online mode, boundaryChecked latches true the first time CanMoveTo succeeds and is never
    // cleared here.
    if (!BattleMap.isOnlineMode || this.boundaryChecked || !BattleMap.CanMoveTo(this.PosX, this.PosY, 2))
      return;
    this.boundaryChecked = true;
  }

  /// <summary>
  /// Works in two phases. An unconfirmed call asks the server to use the item, at most once while
  /// IsActive2 is set. A confirmed call spawns the effects and resets the timers.
  /// </summary>
  public void FireWeapon(int weaponId, bool confirmed, int slot, short power)
  {
    if (!confirmed)
    {
      if (this.IsActive2)
      {
        GameHelper.LogDebugMessage("Lấy ra");
      }
      else
      {
        GameClient.GetInstance().SendUseItem((sbyte) weaponId);
        // Map kind 6 keeps the slot filled after use; other maps clear it to -1.
        if (RoomScreen.MapKind != 6)
          this.SlotIndices[slot] = -1;
        this.IsActive2 = true;
      }
    }
    else
    {
      // Each weapon id sets the facing and spawns effects at a height of ChargeUnit / n above the
      // character. A larger divisor places the effect lower. Unlisted ids spawn one kind-0 effect
      // at the feet.
      switch (weaponId)
      {
        case 0:
        case 2:
        case 32 /*0x20*/:
        case 33:
          this.FacingRight = true;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 5, (sbyte) 7, this.Kind, (sbyte) weaponId, power);
          break;
        case 3:
          this.FacingRight = false;
          this.IsAttackCharging = true;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, (sbyte) 1, this.Kind, (sbyte) weaponId, power);
          // With no lock, this weapon adds a kind-2 effect here, plus the shared one after the
          // switch.
          if (!this.IsAttackLocked)
          {
            new BattleEffect(this.PosX, this.PosY, (sbyte) 2, this.Kind, (sbyte) weaponId, power);
            break;
          }
          break;
        case 4:
        case 34:
          this.FacingRight = true;
          // Clearing the lock guarantees the extra effect after the switch for this weapon.
          this.IsAttackLocked = false;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 4, (sbyte) 8, this.Kind, (sbyte) weaponId, power);
          new BattleEffect(this.PosX, this.PosY, (sbyte) 2, this.Kind, (sbyte) weaponId, power);
          break;
        case 5:
          this.FacingRight = false;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 7, (sbyte) 8, this.Kind, (sbyte) weaponId, power);
          break;
        case 10:
          this.FacingRight = false;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 3, (sbyte) 0, this.Kind, (sbyte) weaponId, power);
          break;
        case 20:
          if (this.Direction == 0)
            this.Angle = 0;
          if (this.Direction == 2)
            this.Angle = 5;
          this.FacingRight = true;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 1, (sbyte) 7, this.Kind, (sbyte) weaponId, power);
          break;
        case 22:
          this.Angle = 91;
          this.FacingRight = false;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 7, (sbyte) 0, this.Kind, (sbyte) weaponId, power);
          break;
        case 23:
          this.Angle = 37;
          this.FacingRight = true;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 8, (sbyte) 8, this.Kind, (sbyte) weaponId, power);
          break;
        case 35:
          this.FacingRight = false;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 4, (sbyte) 7, this.Kind, (sbyte) weaponId, power);
          new BattleEffect(this.PosX, this.PosY, (sbyte) 7, this.Kind, (sbyte) weaponId, power);
          break;
        case 61:
          // This weapon spawns its effect under id 64, not the id that was passed in.
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 3, (sbyte) 2, this.Kind, (sbyte) 64 /*0x40*/, power);
          break;
        case 1:
        case 6:
        case 7:
        case 8:
        case 9:
        case 11:
        case 16:
        case 17:
        case 18:
        case 19:
        case 21:
        case 24:
        case 25:
        case 26:
        case 27:
        case 28:
        case 29:
        case 30:
        case 42:
          GameHelper.LogDebugMessage("expAdd= ");
          this.FacingRight = true;
          new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 8, (sbyte) 2, this.Kind, (sbyte) weaponId, power);
          break;
        default:
          new BattleEffect(this.PosX, this.PosY, (sbyte) 0, this.Kind, (sbyte) weaponId, power);
          break;
      }
      // Recording the weapon id matters later: UpdateMovement stores the spawn point only when
      // this value is 23.
      this.InputCode = weaponId;
      GameHelper.LogDebugMessage("Xếp hạng" + this.InputCode.ToString());
      this.State = (sbyte) 0;
      // Unlocked attacks get one more kind-8 effect, low above the character.
      if (!this.IsAttackLocked)
        new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 8, (sbyte) 8, this.Kind, (sbyte) weaponId, power);
      this.FireHoldTime = 34f;
      this.ReleaseHoldTime = 195f;
      this.IsActive2 = true;
      if (this.InputCode != 61 && this.ChargeArmed)
        this.ChargeArmed = true;
      AudioManager.PlayFxByOffset(AudioManager.SoundCode66, 1190f);
    }
  }

  /// <summary>
  /// While forceRedraw is set, the text rises one pixel per frame. The text is cleared once the
  /// offset passes 200.
  /// </summary>
  private void DrawNameFade(UiDrawer drawer)
  {
    if (!this.forceRedraw)
      return;
    drawer.SetTintOpaque(-91);
    TextStyle.PaletteStyle3.DrawStyledText(drawer, this.fadingTextTop, this.PosX, this.PosY - this.nameFadeOffset, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, TextStyle.PaletteStyle5);
    this.nameFadeOffset++;
    if (this.nameFadeOffset <= 200)
      return;
    this.forceRedraw = true;
    this.fadingTextTop = string.Empty;
  }

  private void DrawBubbleFade(UiDrawer drawer)
  {
    if (!this.IsTextShowing)
      return;
    // The cup sprite is drawn 41 px left of and 34 px below the text, so it moves with the scroll
    // offset.
    TextStyle.PaletteStyle3.DrawText(drawer, this.TextBuffer, this.PosX, this.PosY - this.TextScrollOffset, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth);
    drawer.DrawSpriteWithFlags(GameScreen2.CupSprite, this.PosX + -41, this.PosY - this.TextScrollOffset + 34, 0, false);
    this.TextScrollOffset += 0;
    // At -6 or lower the bubble stays up. Above that, its visibility follows IsAdvancing and the
    // buffer empties.
    if (this.TextScrollOffset <= -6)
      return;
    this.IsTextShowing = this.IsAdvancing;
    this.TextBuffer = string.Empty;
  }

  private void DrawStaminaBar(UiDrawer drawer)
  {
    // Hidden in modes 5 and 6, while the input buffer has text, in State 5, or when the value is
    // zero or below.
    if ((int) this.Mode == 5 || (int) this.Mode == 6 || !(GameplayScreen.InputBuffer == string.Empty) || (int) this.State == 5 || this.CurrentBattlefield <= 0)
      return;
    int num1 = 60;
    int x = this.PosX - 16;
    int num2 = this.PosY - num1;
    drawer.DrawSpriteWithFlags(GameplayScreen.HudFrame, x, num2, 0, true);
    // Integer width scaled by 27/25. The default ChatLine of 25 gives 27 px. Results of 1 or less
    // become 2, so the bar never vanishes.
    int w = this.ChatLine * 27 / 25;
    if (w <= 1)
      w = 2;
    // The fill sprite shows whether the character can fire.
    drawer.DrawSpriteScaledRotated(!this.CanFire ? GameplayScreen.MatchHistory : GameplayScreen.OptionsBackdrop, 0, 0, w, 10, 0, x, num2, 0, false);
    TextStyle.PaletteStyle31.DrawText(drawer, this.CurrentBattlefield.ToString() + (object) string.Empty, x + 13, num2 - 1, 2);
  }

  /// <summary>
  /// Only mode 100 makes the character visible. The result is mirrored into the connection's
  /// ChatState as 1 or 0, which DrawEntity2 reads for its blink counter.
  /// </summary>
  public void SetChatMode(sbyte mode)
  {
    this.ChatMode = mode;
    if ((int) this.ChatMode == 100)
      this.IsVisible = true;
    if ((int) this.ChatMode != 100)
      this.IsVisible = false;
    GameplayScreen.Connection.ChatState = this.IsVisible ? (sbyte) 1 : (sbyte) 0;
  }

  public void ReleaseShot(bool withBullet)
  {
    // Mode 5 is set on every path; the branches only decide how the launch is anchored.
    this.Mode = (sbyte) 5;
    if (!withBullet)
    {
      // Without a bullet, the launch anchors at the current height and firing is allowed.
      this.hasPendingLaunch = true;
      this.anchorX = this.PosY;
      this.canFire = true;
    }
    else if (GameMain.ServerScreen.Health < 100)
    {
      this.anchorX = this.PosY;
      this.hasPendingLaunch = true;
    }
    else
    {
      // The bullet starts 50 px right of half the screen width from the character and 140 px
      // above. Its anchor sits 40 px below it, 100 px above the character.
      this.spawnedBullet = new Mob((sbyte) 1, (sbyte) 0);
      this.spawnedBullet.X = this.PosX + GameMain.HalfWidth + 50;
      this.spawnedBullet.Y = this.PosY - 140;
      this.spawnedBullet.Speed = (sbyte) 10;
      if (GameMain.ServerScreen == null)
        GameMain.ServerScreen = new GameplayScreen();
      GameMain.ServerScreen.Dispatcher.Attach(this.spawnedBullet);
      this.anchorX = this.spawnedBullet.Y + 40;
      // The push request is sent only when a current player exists.
      if (GameplayScreen.CurrentPlayer == null)
        return;
      GameplayScreen.CurrentPlayer.RequestPushAt(this.PosX, this.PosY);
    }
  }

  public void SpawnSparks()
  {
    // Four sparks leave from 12 px above the feet. The second pair negates the horizontal value of
    // the first, spreading sparks both ways with an upward random velocity.
    GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 12, GameHelper.NextRandomModulo(4), GameHelper.NextRandomOffset(-8, -5), 20);
    GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 12, GameHelper.NextRandomModulo(3), GameHelper.NextRandomOffset(-8, -4), 20);
    GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 12, -GameHelper.NextRandomModulo(4), GameHelper.NextRandomOffset(-8, -5), 20);
    GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 12, -GameHelper.NextRandomModulo(3), GameHelper.NextRandomOffset(-8, -4), 20);
    // Restarts the shared timer so the sparks play from tick zero.
    GameMain.TimerTicks = 0;
    GameMain.IsTimerActive = true;
  }

  public void DrawOverlay(UiDrawer drawer)
  {
    bool flag = false;
    // The marker appears when the selected monster has a parent and its selected weapon equals
    // this character's Kind.
    if (GameBoard.GetSelectedMonster() != null && GameBoard.GetSelectedMonster().Parent != null && GameBoard.GetSelectedMonster().SelectedWeapon != -1 && GameBoard.GetSelectedMonster().SelectedWeapon == (int) this.Kind)
    {
      flag = true;
      // bounceFrame bobs the marker vertically.
      drawer.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, this.PosX, this.PosY - 60 + GameBoard.bounceFrame, 3, false);
    }
    this.DrawStaminaBar(drawer);
    TextStyle textStyle = !this.UseAltFont ? TextStyle.PaletteStyle13 : TextStyle.PaletteStyle11;
    if (this.Name != null)
    {
      // With the marker shown, the name is raised to 77 px so it clears the marker instead of the
      // usual 50.
      if (flag)
        textStyle.DrawTextWithStyle(drawer, this.Name, this.PosX, this.PosY - 77, 2, TextStyle.PaletteStyle14);
      else
        textStyle.DrawTextWithStyle(drawer, this.Name, this.PosX, this.PosY - 50, 2, TextStyle.PaletteStyle14);
    }
    if (this.HasTag)
      TextStyle.PaletteStyle18.DrawText(drawer, Strings.GetTagLabel(), this.PosX, this.PosY - 60, 2);
    // The body is drawn last, so it sits over the bar and labels.
    this.Render(drawer, this.PosX, this.PosY);
  }

  public void AdvanceWalkFrame()
  {
    // High-FPS screens hold each frame for 7 ticks instead of 3.
    int num = !GameScreen2.IsHighFps() ? 3 : 7;
    // The step sound plays only on tick 0. The wrap below resets to 1, so it sounds once per walk
    // start.
    if (this.FrameTick == 0)
      AudioManager.PlayFxByOffset(AudioManager.SoundCode57, 612f);
    ++this.FrameTick;
    if (this.FrameTick > (this.IdleFrames.Length - 1) * num)
      this.FrameTick = 1;
    // The tick wraps after (IdleFrames.Length - 1) * num, so the tick divided by the rate stays
    // below IdleFrames.Length.
    this.AnimFrame = this.IdleFrames[this.FrameTick / num];
    this.DisplayFrame = this.AnimFrame;
  }

  private void DrawEntity2(UiDrawer drawer)
  {
    if ((int) this.State != 5 && (int) this.Action <= 18 && this.IsVisible)
    {
      ++this.AnimFrame2;
      if (this.AnimFrame2 == 2)
      {
        this.AnimFrame2 = 0;
        ++this.FrameIndex;
        if (this.FrameIndex > 3)
        {
          this.FrameIndex = 0;
          this.AnimOffset = 0;
        }
      }
      // Each 41x47 cell of the icon strip sits 47 px below the last, so FrameIndex 3 reads from y
      // = 141. The index advances every second frame through four cells.
      drawer.DrawSpriteScaledRotated(Character.ChatIcon, 0, this.FrameIndex * 47, 41, 47, 0, this.PosX, this.PosY, 33, false);
    }
    // Actions 16, 17, 19 and 21 to 24 skip the badge, banner, spark and blink updates.
    switch ((int) this.Action)
    {
      case 16 /*0x10*/:
      case 17:
      case 19:
      case 21:
      case 22:
      case 23:
      case 24:
        break;
      default:
        // On map kind 7 the badge is hidden once State is 5 or the value reaches zero. On other
        // maps it shows whenever auto mode is on.
        if ((int) RoomScreen.MapKind != 7 || (int) RoomScreen.MapKind == 7 && (int) this.State != 5 && this.CurrentBattlefield != 0)
        {
          if (this.Badge != null && GameplayScreen.IsAutoMode)
            drawer.DrawSpriteWithFlags(this.Badge, this.PosX, this.PosY - 47, 33, false);
        }
        // The banner and shake flags clear together after 10 ticks.
        if (Character.IsBannerActive)
        {
          ++Character.BannerTick;
          if (Character.BannerTick == 10)
          {
            Character.BannerTick = 0;
            Character.IsShaking = false;
            Character.IsBannerActive = false;
          }
        }
        // Every fifth frame a firing-ready character spawns a particle within 10 px either side
        // and from 20 px above to 2 px below its feet.
        if (this.CanFire && GameMain.FrameCounter % 5 == 0)
          new BattleEffect(GameHelper.NextRandomOffset(this.PosX - 10, this.PosX + 10), GameHelper.NextRandomOffset(this.PosY - 20, this.PosY + 2), (sbyte) 10);
        // Only the local Kind, with chat state 0, counts every second frame. The counter cycles
        // between 0 and 1.
        if ((int) GameplayScreen.Connection.ChatState == 0 && (int) this.Kind == (int) GameplayScreen.ClickCount && GameMain.FrameCounter % 2 == 0)
        {
          ++BlinkCounter;
          if (BlinkCounter != 2)
            break;
          BlinkCounter = 0;
          break;
        }
        break;
    }
  }
}
