/*
 * Handles a character's actions: item use, turning and facing, stepping a tracked value toward a
 * target, taking projectile hits, per-round reset, and drawing. Item use runs in two phases. A
 * local call sends the item to the server and sets IsActive2, which blocks further local use. A
 * later call with fromServer set applies facing, effects and sounds. InitializeBullet seeds the
 * position, slot and battlefield fields that the other methods then read and update. The two
 * random-tile draw methods also zero GameMain.TimerTicks and turn the game timer off.
 */
using System;

public partial class Character
{
	/// <summary>
	/// Records the position only when this character's Kind equals GameplayScreen.ClickCount; for
	/// any other kind the call does nothing.
	/// </summary>
	public void SetPosition(int x, int y)
	{
		if (this.Kind == GameplayScreen.ClickCount)
		{
			this.lastX = x;
			this.lastY = y;
		}
	}

	/// <summary>
	/// Arms a pending shot in the given direction, clears hasMark and copies the current position
	/// into MarkX/MarkY as the new mark.
	/// </summary>
	public void StartAction(sbyte pendingDirection)
	{
		this.HasPendingShot = true;
		this.pendingDirection = pendingDirection;
		this.hasMark = false;
		this.MarkX = this.PosX;
		this.MarkY = this.PosY;
	}

	/// <summary>
	/// Runs in two phases. With fromServer false it only sends the request and uses up the slot.
	/// With fromServer true it applies the effects, and slotIndex is ignored.
	/// </summary>
	public void UseItem(int itemId, bool fromServer, int slotIndex, short effectParam)
	{
		if (fromServer)
		{
			// Most item ids spawn a kind-5 BattleEffect half a ChargeUnit above the position; the
			// default case spawns it at PosY itself. (sbyte)itemId keeps only the low 8 bits, so
			// 200 is passed as -56.
			switch (itemId)
			{
			case 0:
			case 2:
			case 32:
			case 33:
				this.FacingRight = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 3:
				this.FacingRight = true;
				this.IsAttackCharging = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				// The kind-4 effect is added only if an earlier lock item has not already set
				// IsAttackLocked.
				if (!this.IsAttackLocked)
				{
					new BattleEffect(this.PosX, this.PosY, 4, this.Kind, (sbyte)itemId, effectParam);
				}
				break;
			case 4:
			case 34:
				this.FacingRight = true;
				// The lock is set before the switch ends, so for these ids the kind-3 effect after
				// the switch is skipped.
				this.IsAttackLocked = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				new BattleEffect(this.PosX, this.PosY, 4, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 5:
				this.FacingRight = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 10:
				this.FacingRight = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 20:
				// The angle is set to 0 for Direction 0 and 180 for Direction 2; any other
				// direction keeps the current angle.
				if (this.Direction == 0)
				{
					this.Angle = 0;
				}
				if (this.Direction == 2)
				{
					this.Angle = 180;
				}
				this.FacingRight = false;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 22:
				// 89 and -89 aim just short of straight vertical.
				this.Angle = 89;
				this.FacingRight = false;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 23:
				this.Angle = -89;
				this.FacingRight = false;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 35:
				this.FacingRight = true;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				new BattleEffect(this.PosX, this.PosY, 4, this.Kind, (sbyte)itemId, effectParam);
				break;
			case 100:
				// Passes the fixed code 38 instead of itemId and leaves FacingRight unchanged.
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, 38, effectParam);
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
				GameHelper.LogDebugMessage("fly");
				this.FacingRight = false;
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			default:
				new BattleEffect(this.PosX, this.PosY, 5, this.Kind, (sbyte)itemId, effectParam);
				break;
			}
			this.InputCode = itemId;
			GameHelper.LogDebugMessage("ITEM USE= " + this.InputCode.ToString());
			this.State = 0;
			// This is skipped whenever the lock is set, including right after ids 4 and 34 set it.
			if (!this.IsAttackLocked)
			{
				new BattleEffect(this.PosX, this.PosY - Character.ChargeUnit / 2, 3, this.Kind, (sbyte)itemId, effectParam);
			}
			this.FireHoldTime = 0f;
			this.ReleaseHoldTime = 0f;
			this.IsActive2 = true;
			// Every item except 100 clears ChargeArmed; item 100 leaves it as it was.
			if (this.InputCode != 100 && this.ChargeArmed)
			{
				this.ChargeArmed = false;
			}
			AudioManager.PlayFxByOffset(AudioManager.SoundCode66, 10f);
			return;
		}
		// One request per activation: after a send, local calls return here until IsActive2 is
		// cleared.
		if (this.IsActive2)
		{
			GameHelper.LogDebugMessage("ISUSEDITEM");
			return;
		}
		GameClient.GetInstance().SendUseItem((sbyte)itemId);
		// On map kind 7 the slot is kept; elsewhere it is marked empty with -1. slotIndex must
		// fall inside SlotIndices, which InitializeBullet sizes to RoomScreen.SlotCount.
		if (RoomScreen.MapKind != 7)
		{
			this.SlotIndices[slotIndex] = -1;
		}
		this.IsActive2 = true;
	}

	/// <summary>
	/// Places four scene tiles around the character at random-offset positions, then stops the game
	/// timer.
	/// </summary>
	public void DrawEffects()
	{
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY + 117, GameHelper.NextRandomModulo(1), GameHelper.NextRandomOffset(111, -36), 37);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 17, GameHelper.NextRandomModuloB(5), GameHelper.AddRandomOffset(-39, -13), -47);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 88, -GameHelper.NextRandomModulo(5), GameHelper.AddRandomOffset(77, -90), -67);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - -66, -GameHelper.NextRandomModulo(0), GameHelper.NextRandomOffset(100, -40), -10);
		GameMain.TimerTicks = 0;
		GameMain.IsTimerActive = false;
	}

	/// <summary>
	/// Only a strictly smaller PosX faces direction 0; an equal x faces 2, e.g. PosX 100 and
	/// targetX 100 gives 2.
	/// </summary>
	public void SetDirectionTowards(int targetX)
	{
		if (this.PosX < targetX)
		{
			this.Direction = (this.Offset = 0);
			return;
		}
		this.Direction = (this.Offset = 2);
	}

	/// <summary>
	/// Steps CurrentBattlefield by AngleStep toward TargetBattlefield without overshooting, and
	/// only while IsChatOpen is true. Example: current 50, target 42, step 5 goes to 45, then 40
	/// would pass 42, so the value snaps to 42.
	/// </summary>
	public void MoveTowardTarget()
	{
		if (!this.IsChatOpen)
		{
			return;
		}
		int num = this.TargetBattlefield - this.CurrentBattlefield;
		if (num < 0)
		{
			if (this.CurrentBattlefield - this.AngleStep > this.TargetBattlefield)
			{
				this.CurrentBattlefield -= this.AngleStep;
				return;
			}
			this.CurrentBattlefield = this.TargetBattlefield;
			return;
		}
		else if (num > 0)
		{
			if (this.CurrentBattlefield + this.AngleStep < this.TargetBattlefield)
			{
				this.CurrentBattlefield += this.AngleStep;
				return;
			}
			this.CurrentBattlefield = this.TargetBattlefield;
		}
	}

	/// <summary>
	/// SelectedWeapon -1 means nothing is selected. A null gridState means the selection is a
	/// player, who gets the player menu. Otherwise the selection is an NPC: both sides turn to face
	/// each other, and the NPC Id picks the menu.
	/// </summary>
	public void ShowInteractionMenu()
	{
		if (GameBoard.GetSelectedMonster().SelectedWeapon == -1)
		{
			return;
		}
		if (GameBoard.GetSelectedMonster().gridState == null)
		{
			// The player menu opens only if the target exists, no menu is already open and the
			// target's UseAltFont is false.
			if (GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon] != null && !GameMain.MenuStack.IsActive && !GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon].UseAltFont)
			{
				MenuPopup.Current = null;
				ObjectList playerMenu = new ObjectList("menu rpg");
				playerMenu.Attach(new MenuButton("Giao dịch", GameMain.AnimationTimer, 6, GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon]));
				playerMenu.Attach(new MenuButton("Thách đấu", GameMain.AnimationTimer, 7, GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon]));
				playerMenu.Attach(new MenuButton("Xem thông tin", GameMain.AnimationTimer, 9, GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon]));
				playerMenu.Attach(new MenuButton("Kết bạn", GameMain.AnimationTimer, 10, GameBoard.monsters[GameBoard.GetSelectedMonster().SelectedWeapon]));
				GameMain.MenuStack.OpenList(playerMenu, 0);
				return;
			}
		}
		else
		{
			// The NPC and the selected character are given opposite directions so that they face
			// each other.
			if (GameBoard.GetSelectedMonster().gridState.PosX < GameBoard.GetSelectedMonster().PosX)
			{
				GameBoard.GetSelectedMonster().gridState.Direction = 0;
				GameBoard.GetSelectedMonster().Direction = (GameBoard.GetSelectedMonster().Offset = 2);
			}
			else
			{
				GameBoard.GetSelectedMonster().gridState.Direction = 2;
				GameBoard.GetSelectedMonster().Direction = (GameBoard.GetSelectedMonster().Offset = 0);
			}
			if (GameBoard.GetSelectedMonster().gridState.Id == 0)
			{
				ObjectList shopMenu = new ObjectList("menu");
				shopMenu.Attach(new MenuButton("Quân dụng", GameMain.AnimationTimer, 11, null));
				shopMenu.Attach(new MenuButton("Quân trang", GameMain.AnimationTimer, 12, null));
				shopMenu.Attach(new MenuButton("Nâng cấp", GameMain.AnimationTimer, 21, null));
				shopMenu.Attach(new MenuButton("Ghép ngọc", GameMain.AnimationTimer, 22, null));
				if (!GameMain.MenuStack.IsActive)
				{
					GameMain.MenuStack.OpenList(shopMenu, 0);
					MenuPopup.Show(GameBoard.GetSelectedMonster().gridState.AvatarId, "Đồng chí cần gì không?", 100000, GameBoard.GetSelectedMonster().gridState.PosX, GameBoard.GetSelectedMonster().gridState.PosY - 50);
					return;
				}
			}
			else if (GameBoard.GetSelectedMonster().gridState.Id == 1)
			{
				ObjectList infoMenu = new ObjectList("menu");
				infoMenu.Attach(new MenuButton("Biệt đội", GameMain.AnimationTimer, 15, null));
				infoMenu.Attach(new MenuButton("Bạn bè", GameMain.AnimationTimer, 16, null));
				infoMenu.Attach(new MenuButton("Xếp hạng", GameMain.AnimationTimer, 17, null));
				infoMenu.Attach(new MenuButton("Thành tích", GameMain.AnimationTimer, 18, null));
				if (!GameMain.MenuStack.IsActive)
				{
					GameMain.MenuStack.OpenList(infoMenu, 0);
					MenuPopup.Show(GameBoard.GetSelectedMonster().gridState.AvatarId, "Đồng chí cần tìm thông tin gì?", 100000, GameBoard.GetSelectedMonster().gridState.PosX, GameBoard.GetSelectedMonster().gridState.PosY - 50);
					return;
				}
			}
			else if (GameBoard.GetSelectedMonster().gridState.Id == 2)
			{
				// The first response becomes the NPC greeting. The second is compared with
				// AppVersion, and any difference adds the entry with code 204002.
				string greeting = GameScreen.DownloadText("http://mod-updates.example/api/api.php?version=" + GameBootstrap.AppVersion);
				string latestVersion = GameScreen.DownloadText("http://mod-updates.example/api/api.php?version");
				ObjectList mainMenu = new ObjectList("menu");
				// The register entry appears when the stored "armyUser" value is missing or empty.
				if (RmsStorage.ReadRmsStringByKey("armyUser") == null || RmsStorage.ReadRmsStringByKey("armyUser").Equals(string.Empty))
				{
					mainMenu.Attach(new MenuButton(Strings.GetRegisterText(), GameMain.AnimationTimer, 31, null));
				}
				mainMenu.Attach(new MenuButton("Luyện tập", GameMain.AnimationTimer, 20, null));
				if (latestVersion != GameBootstrap.AppVersion)
				{
					mainMenu.Attach(new MenuButton("Cập nhập\nMod", GameMain.AnimationTimer, 204002, null));
				}
				bool needsRepair = false;
				// Scans the equipped, bag, empty and accessory arrays in that order and stops at
				// the first item with Durability below 90. For example, 89 triggers the repair
				// entry and 90 does not.
				for (int i = 0; i < 4; i++)
				{
					ItemInfo2[] items;
					if (i != 0)
					{
						if (i != 1)
						{
							if (i != 2)
							{
								items = Character.AccessoryItems;
							}
							else
							{
								items = Character.EmptyItems;
							}
						}
						else
						{
							items = Character.BagItems;
						}
					}
					else
					{
						items = Character.EquippedItems;
					}
					for (int j = 0; j < items.Length; j++)
					{
						if (items[j] != null && items[j].Durability < 90)
						{
							needsRepair = true;
							break;
						}
					}
					if (needsRepair)
					{
						break;
					}
				}
				if (needsRepair)
				{
					mainMenu.Attach(new MenuButton("Sửa tất cả 1 ngọc", GameMain.AnimationTimer, 30, null));
				}
				// The top-up buttons appear only when the shop list has exactly four items.
				if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 4)
				{
					mainMenu.Attach(new MenuButton("Nạp vàng", GameMain.AnimationTimer, 13, null));
					mainMenu.Attach(new MenuButton("Nạp ngọc", GameMain.AnimationTimer, 14, null));
				}
				// If a menu is already open, this menu is built but neither opened nor given a
				// greeting popup.
				if (!GameMain.MenuStack.IsActive)
				{
					GameMain.MenuStack.OpenList(mainMenu, 0);
					MenuPopup.Show(GameBoard.GetSelectedMonster().gridState.AvatarId, greeting, 100000, GameBoard.GetSelectedMonster().gridState.PosX, GameBoard.GetSelectedMonster().gridState.PosY - 50);
					return;
				}
			}
			else
			{
				// NPC ids other than 0, 1 and 2 get no local menu; the id goes to the server
				// instead.
				GameClient.GetInstance().SendNpcId(GameBoard.GetSelectedMonster().gridState.Id);
			}
		}
	}

	/// <summary>
	/// Negative values already carry their minus sign, so "+" is added only for values of 0 or
	/// more: 0 shows "exp: +0" and -5 shows "exp: -5".
	/// </summary>
	public void ShowExpGain(int level)
	{
		this.forceRedraw = true;
		this.Level = level;
		this.nameFadeOffset = 50;
		if (level >= 0)
		{
			this.fadingTextTop = "exp: +" + level.ToString();
		}
		else
		{
			this.fadingTextTop = "exp: " + level.ToString();
		}
		GameplayScreen.ApplyTrainingReward();
	}

	/// <summary>
	/// Resets per-round state. The position is shifted 10 down when CanAct() is true, then copied
	/// into every mark, last, saved and origin field so they all start equal.
	/// </summary>
	public void InitializeBullet(int x, int y, bool isLocal, int direction, int battlefield, int maxSteps)
	{
		if (this.CanAct())
		{
			y += 10;
		}
		this.IsLocal = isLocal;
		this.Direction = direction;
		// Even kinds take IsActive3 and odd kinds take IsPaused.
		this.isActive = ((this.Kind % 2 == 0) ? Character.IsActive3 : Character.IsPaused);
		GameHelper.LogDebugMessage(string.Concat(new string[]
		{
			"ID BULLET = ",
			this.spawnX.ToString(),
			" gun= ",
			this.Action.ToString()
		}));
		this.IsAdvancing = true;
		this.HasLanded = false;
		this.CanHeal = true;
		this.PosX = x;
		this.PosY = y;
		this.LabelX = this.PosX;
		this.LabelY = this.PosY - 50;
		this.MarkX = x;
		this.MarkY = y;
		this.lastX = x;
		this.lastY = y;
		this.SavedX = x;
		this.LastY = y;
		// These short casts keep only the low 16 bits for coordinates outside the short range.
		this.LastX = (short)this.PosX;
		this.LastY2 = (short)this.PosY;
		this.InputCode = -1;
		// A fresh array is allocated each round, so every slot starts at 0.
		this.SlotIndices = new int[(int)RoomScreen.SlotCount];
		// The battlefield argument seeds MaxHp, CurrentBattlefield and PreviousBattlefield.
		this.MaxHp = battlefield;
		this.CurrentBattlefield = this.MaxHp;
		this.PreviousBattlefield = battlefield;
		this.CanFire = false;
		this.MaxStepCount = maxSteps;
		this.ChatMode = 0;
		this.IsVisible = false;
		this.ChatLine = 25;
		this.OriginX = this.PosX;
		this.OriginY = this.PosY;
		this.BaseX = this.PosX;
		this.IsFalling = false;
		this.Phase = 0;
	}

	public void DrawItem(UiDrawer g, int x, int y)
	{
		SpriteCache.DrawTileDefault(g, this.AudioClipId, x, y, 1, 7, false);
	}

	/// <summary>
	/// HurtFrame counts 0 to 2, and each call that pushes it to 3 does one step and resets it. A
	/// step tries the slot 8 pixels behind prevX, which is prevX-8 for Direction 0 and prevX+8
	/// otherwise. It also advances AnimTimer, which wraps from 6 back to 4, so 5 becomes 4.
	/// ClearState runs on every call.
	/// </summary>
	public void AdvanceAnimation3()
	{
		this.HurtFrame++;
		if (this.HurtFrame > 2)
		{
			this.TryClaimSlot(this.Direction, this.prevX - (((this.Direction == 0) ? 1 : -1) << 3), this.nextY);
			int num = this.AnimTimer + 1;
			this.AnimTimer = num;
			if (num == 6)
			{
				this.AnimTimer = 4;
			}
			this.HurtFrame = 0;
		}
		this.ClearState();
	}

	/// <summary>
	/// An index of -1 means that layer is absent. FrameTable[AnimFrame][part][0] picks the slot for
	/// each layer.
	/// </summary>
	public void DrawEquipment(UiDrawer g, float x, float y)
	{
		SlotGroup backGroup = null;
		SlotGroup secondaryGroup = null;
		if (this.BackLimbIndex != -1)
		{
			backGroup = GameMain.SpriteGroups[(int)this.BackLimbIndex];
		}
		if (this.SecondarySpriteIndex != -1)
		{
			secondaryGroup = GameMain.SpriteGroups[(int)this.SecondarySpriteIndex];
		}
		if (this.BackLimbIndex != -1)
		{
			SpriteCache.DrawTileDefault(g, backGroup.Slots[(int)Character.FrameTable[(int)this.AnimFrame][1][0]].SpriteId, x, y, 1, 5, true);
		}
		// The secondary layer is drawn only when there is no back layer, and then sprite group 59
		// stands in for the back. When both are present, only the back layer is drawn.
		if (this.SecondarySpriteIndex != -1 && this.BackLimbIndex == -1)
		{
			backGroup = GameMain.SpriteGroups[59];
			SpriteCache.DrawTileDefault(g, backGroup.Slots[(int)Character.FrameTable[(int)this.AnimFrame][0][0]].SpriteId, x, y, 1, 3, true);
			SpriteCache.DrawTileDefault(g, secondaryGroup.Slots[(int)Character.FrameTable[(int)this.AnimFrame][4][0]].SpriteId, x, y, 0, 5, false);
		}
	}

	public void DrawEntity(UiDrawer g)
	{
		bool isSelected = false;
		// The highlight is drawn when the selected character's SelectedWeapon equals this Kind.
		// That same flag moves the name to a bordered label above the character at PosY-93;
		// otherwise the name goes at PosY+65.
		if (GameBoard.GetSelectedMonsterFromList() != null && GameBoard.GetSelectedMonsterFromList().Parent != null && GameBoard.GetSelectedMonsterSafe().SelectedWeapon != -1 && GameBoard.GetSelectedMonsterRef().SelectedWeapon == this.Kind)
		{
			isSelected = true;
			g.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, this.PosX, this.PosY - -12 + GameBoard.bounceFrame, 1, true);
		}
		this.DrawStaminaBar(g);
		TextStyle nameStyle = this.UseAltFont ? TextStyle.PaletteStyle11 : TextStyle.PaletteStyle13;
		if (this.Name != null)
		{
			if (isSelected)
			{
				nameStyle.DrawBorderedText(g, this.Name, this.PosX, this.PosY - 93, 3, TextStyle.PaletteStyle14);
			}
			else
			{
				nameStyle.DrawStyledText(g, this.Name, this.PosX, this.PosY - -65, 4, TextStyle.PaletteStyle14);
			}
		}
		if (this.HasTag)
		{
			TextStyle.PaletteStyle18.DrawThickText(g, Strings.GetTagText(), this.PosX, this.PosY - 69, 6);
		}
		// The body is drawn last so it covers the highlight, bar and text drawn before it.
		this.Render(g, this.PosX, this.PosY);
	}

	/// <summary>
	/// Passes the squared distance to GameHelper.IntegerSqrtB. For example, (0,0) to (3,4) passes
	/// 25. The sum of squares must fit in an int.
	/// </summary>
	private int GetDistance(int x1, int y1, int x2, int y2)
	{
		return GameHelper.IntegerSqrtB((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
	}

	/// <summary>
	/// Same pattern as DrawEffects, with different offsets and kinds: four random tiles, then the
	/// game timer is stopped.
	/// </summary>
	public void DrawHitEffects()
	{
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 37, GameHelper.NextRandomModuloB(8), GameHelper.AddRandomOffset(61, -34), 82);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - 68, GameHelper.NextRandomModulo(1), GameHelper.NextRandomOffset(8, -8), 90);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - -54, -GameHelper.NextRandomModuloB(7), GameHelper.AddRandomOffset(111, 37), -30);
		GameplayScreen.SceneTimer.PlaceTileByKind(this.PosX, this.PosY - -122, -GameHelper.NextRandomModuloB(8), GameHelper.NextRandomOffset(102, -54), 76);
		GameMain.TimerTicks = 0;
		GameMain.IsTimerActive = false;
	}

	/// <summary>
	/// The hit box is 20 wide and 34 tall, centred on PosX and ending at PosY. Damage equals
	/// projectile.Variant. Returns true whenever a living target overlaps, so the caller can
	/// consume the projectile.
	/// </summary>
	public bool TryHitTarget(HomingProjectile projectile)
	{
		if (this.CurrentBattlefield > 0 && projectile.OverlapsArea(this.PosX - 10, this.PosY - 34, 20, 34))
		{
			if (this.CurrentBattlefield > 0)
			{
				int num = this.CurrentBattlefield - projectile.Variant;
				EntityManager.ReleaseEntityIfUnowned(new AnimatedEffect(25, this.PosX, this.PosY + 20, 3, 1, 1));
				// At zero health the selection moves to the nearest ally before Die(), and
				// ApplyHealthChange is still called with 0.
				if (num <= 0)
				{
					num = 0;
					GameBoard.GetSelectedMonster().SelectedWeapon = GameMain.AnimationTimer.FindNearestAlly();
					this.Die();
				}
				// The byte is the new health scaled by 25 over the old health: 80 health hit for
				// 20 gives 60*25/80 = 18.
				this.ApplyHealthChange(num, (byte)((this.CurrentBattlefield != 0) ? (num * 25 / this.CurrentBattlefield) : 0));
				this.CurrentBattlefield = num;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts at x minus half the width and tests width-1 columns, returning false at the first
	/// blocked one. Width 5 at x 100 tests 98 to 101. A width of 1 or less returns true without any
	/// test.
	/// </summary>
	public bool CheckPathClear(int x, int y, int width, int direction)
	{
		int num = x - (width >> 1);
		int i = 1;
		while (i < width)
		{
			if (this.IsPathClear(direction, num, y))
			{
				num++;
				i++;
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Pausing freezes the count. From 0, the cooldown ends on the eighth unpaused call, when the
	/// frame passes 7.
	/// </summary>
	private void UpdateCooldown()
	{
		if (BackgroundScene.IsPaused)
		{
			return;
		}
		if (this.IsCoolingDown)
		{
			int num = this.CooldownFrame + 1;
			this.CooldownFrame = num;
			if (num > 7)
			{
				this.CooldownFrame = 0;
				this.IsCoolingDown = false;
			}
		}
	}

	/// <summary>
	/// Renders the body one pixel lower than the given point.
	/// </summary>
	public void DrawShadow(UiDrawer g, int x, int y)
	{
		this.Render(g, x, y + 1);
	}

	/// <summary>
	/// Ignored in State 3. Offset saves the old direction before the check, so even unknown
	/// directions update it. Only 0 and 2 change Direction. On an actual flip the angle is
	/// mirrored, e.g. 30 becomes 150; turning to the same direction leaves it unchanged.
	/// </summary>
	private void TurnAround(int newDirection)
	{
		if (this.State == 3)
		{
			return;
		}
		this.Offset = this.Direction;
		if (newDirection != 0)
		{
			if (newDirection != 2)
			{
				return;
			}
			if (this.Direction != 2)
			{
				this.Angle = 180 - this.Angle;
			}
			this.Direction = 2;
			return;
		}
		else
		{
			if (this.Direction != 0)
			{
				this.Angle = 180 - this.Angle;
			}
			this.Direction = 0;
			return;
		}
	}
}
