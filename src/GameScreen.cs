/*
 * Runs one game screen: picking and cycling targets, spawning homing effects, turning menu action
 * ids into client commands or screen changes, and hit-testing the pointer against monsters and
 * NPCs. The selected monster on GameBoard is the shared state: its Parent holds a monster target
 * and its gridState holds an NPC target, and each path that sets one clears the other.
 * GameScreen.Objects supplies the NPC list, GameBoard.monsters supplies the monster slots, and the
 * constructor must run first because it allocates that array and the effects array.
 */
using System;

public partial class GameScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// Moves the selected monster's target to the next candidate and returns an NPC Id, or a
	/// monster array index when it switches to a monster, or -1. Example with three NPCs: if
	/// currentId sits at index 0 the NPC at index 1 is chosen; if it sits at index 2 (the last) the
	/// first other live monster is chosen instead.
	/// </summary>
	public int FindNextTarget(int currentId)
	{
		// A SelectedWeapon of -1 drops any monster target while NPCs exist, so the NPC branch
		// below is taken.
		if (GameBoard.GetSelectedMonsterFromList().SelectedWeapon == -1 && GameScreen.Objects.ItemTotal() > 0)
		{
			GameBoard.GetSelectedMonsterRef().Parent = null;
		}
		if (GameBoard.GetSelectedMonsterSafe().Parent != null)
		{
			// With a monster targeted and more than one NPC, targeting goes back to the first NPC;
			// otherwise the method ends at the final return -1.
			if (GameScreen.Objects.ItemTotal() > 1)
			{
				NpcCharacter npc = (NpcCharacter)GameScreen.Objects.GetItemAt(0);
				GameBoard.GetSelectedMonsterFromList().gridState = npc;
				GameBoard.GetSelectedMonsterFromList().Parent = null;
				return npc.Id;
			}
		}
		else
		{
			// Stays 1 when currentId is not found in the list, so the search then continues after
			// index 1.
			int num = 1;
			if (GameScreen.Objects.LengthOrZero() == 0)
			{
				return -1;
			}
			if (currentId == -1 || GameScreen.Objects.ItemTotal() == 0)
			{
				NpcCharacter npc = (NpcCharacter)GameScreen.Objects.GetItemAt(0);
				GameBoard.GetSelectedMonsterRef().gridState = npc;
				GameBoard.GetSelectedMonsterFromList().Parent = null;
				return npc.Id;
			}
			for (int j = 0; j < GameScreen.Objects.ReportedCount(); j++)
			{
				if (((NpcCharacter)GameScreen.Objects.GetItemAt(j)).Id == currentId)
				{
					num = j;
					break;
				}
			}
			if (num == GameScreen.Objects.LengthOrZero() - 1)
			{
				// Only slots 0 to 28 are scanned, skipping the selected monster and any monster
				// whose State is 4; the index k is returned, not an Id.
				for (int k = 0; k < 29; k++)
				{
					if (GameBoard.monsters[k] != null && GameBoard.monsters[k] != GameBoard.GetSelectedMonsterRef() && GameBoard.monsters[k].State != 4)
					{
						GameBoard.GetSelectedMonsterOrNull().Parent = GameBoard.monsters[k];
						GameBoard.GetSelectedMonsterFromList().gridState = null;
						return k;
					}
				}
				// No monster qualified, so the second NPC is used when there is one.
				if (GameScreen.Objects.Quantity() > 1)
				{
					NpcCharacter npc = (NpcCharacter)GameScreen.Objects.PeekAt(1);
					GameBoard.GetSelectedMonsterSafe().gridState = npc;
					GameBoard.GetSelectedMonsterRef().Parent = null;
					return npc.Id;
				}
			}
			else
			{
				for (int l = 0; l < GameScreen.Objects.Quantity(); l++)
				{
					// Picks the first index after num, which is num + 1.
					if (l > num)
					{
						NpcCharacter npc = (NpcCharacter)GameScreen.Objects.PeekAt(l);
						GameBoard.GetSelectedMonsterOrNull().gridState = npc;
						GameBoard.GetSelectedMonsterSafe().Parent = null;
						return npc.Id;
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Builds the screen's shared state: the static sprite and renderer are loaded only when still
	/// null and so are kept across instances, while Entities, the monster array and the tile layout
	/// table are replaced on every construction.
	/// </summary>
	public GameScreen()
	{
		GameScreen.TileSpriteIds = new int[]
		{
			0,
			0,
			1,
			1,
			2,
			2
		};
		if (GameScreen.ChestSprite == null)
		{
			GameScreen.ChestSprite = GameMain.LoadImageAsset("/gui2/chest.png");
		}
		if (GameScreen.Renderer == null)
		{
			GameScreen.Renderer = new StridedSegmentEmitter(GameScreen.ChestSprite, 32, 32);
		}
		GameScreen.Entities = new GameBoard();
		// Runs before the monster array is allocated with GameBoard.MaxSlots entries;
		// FindNextTarget and the pointer tests index into that array.
		GameScreen.Entities.AllocateSlotArrays();
		GameBoard.monsters = new Character[GameBoard.MaxSlots];
		// Holds 100 effect slots; the spawn methods never fill slot 0.
		this.effects = new HomingProjectile[100];
		this.stage = 0;
		ActorController.CurrentState = 1;
		this.Player = new ActorController();
		ActorController.ActivateDash();
		// The vertical base depends on the layout: compact places it from BoardWidth alone, the
		// normal layout places it from the screen height plus BoardWidth.
		if (GameMain.IsCompactLayout)
		{
			this.baseX = 0;
			this.baseY = -GameplayScreen.BoardWidth + 22;
		}
		else
		{
			this.baseX = 0;
			this.baseY = GameScreen2.ScreenHeight - 26 + GameplayScreen.BoardWidth + 4;
		}
		// Sixteen layer entries, each an x,y pair measured from the screen edges; the last four
		// are empty arrays.
		GameplayScreen.TileLayers = new int[][]
		{
			new int[]
			{
				GameScreen2.ScreenWidth - 58,
				12
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 14,
				10
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 16,
				12
			},
			new int[]
			{
				13,
				9
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 19,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				17,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				49,
				GameScreen2.ScreenHeight - 17
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 58,
				12
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 20,
				GameScreen2.ScreenHeight - 53
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 50,
				GameScreen2.ScreenHeight - 40
			},
			new int[]
			{
				GameScreen2.ScreenWidth - 17,
				12
			},
			new int[]
			{
				29,
				130
			},
			new int[0],
			new int[0],
			new int[0],
			new int[0]
		};
	}

	/// <summary>
	/// Fires a projectile from the selected monster's position toward monsters[targetIndex], with 1
	/// as its fourth argument; -1 means no target and nothing is created.
	/// </summary>
	public void SpawnAttackEffect(sbyte kind, int x, int y, int targetIndex)
	{
		if (targetIndex == -1)
		{
			return;
		}
		// Starts at 1 so that, if every slot from 1 up is taken, slot 1 is overwritten rather than
		// a spawn being lost.
		int num = 1;
		for (int i = 1; i < this.effects.Length; i++)
		{
			if (this.effects[i] == null)
			{
				num = i;
				break;
			}
		}
		this.effects[num] = new HomingProjectile();
		this.effects[num].InitStatic(kind, GameBoard.GetSelectedMonsterSafe().PosX, GameBoard.GetSelectedMonsterOrNull().PosY, 1, GameBoard.monsters[targetIndex]);
	}

	/// <summary>
	/// Sends any non-empty text typed in the input dialog to the server, shuts the secondary client
	/// down when the text equals one fixed string, then closes the dialog.
	/// </summary>
	public void HandleNotice()
	{
		string text = GameMain.InputDialogBox.MainItem.GetText();
		if (!text.Equals(string.Empty))
		{
			GameClient.GetInstance().SendStringCommand3Alt(text);
		}
		if (text.Equals(" ??? isAvenger "))
		{
			GameClient2.GetInstance3().Shutdown();
		}
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Resets stage and reloads the scene: background 15, a new Playfield, then tile sprites before
	/// either grid is read from its image.
	/// </summary>
	public void InitializeMaps()
	{
		BackgroundScene.LoadBackground(15);
		GameplayScreen.SceneTimer = new Playfield();
		this.stage = 0;
		TileMap.EnsureSetMapTileSprites();
		GameScreen.ChatMessage = new TileMap();
		GameScreen.ChatMessage.LoadGridFromRpgImage("map0");
		// When paused, ItemMap keeps whatever map it held before.
		if (!BackgroundScene.IsPaused)
		{
			GameScreen.ItemMap = new TileMap();
			GameScreen.ItemMap.LoadGridFromRpgImage("itemmap0");
		}
	}

	/// <summary>
	/// Copies indices 1 to 43 only; index 0 is left unchanged, and both itemSlots and items must
	/// hold at least 44 entries or an IndexOutOfRangeException is thrown.
	/// </summary>
	public void SetInventory(ItemInfo2[] items)
	{
		for (int i = 1; i < 44; i++)
		{
			this.itemSlots[i] = items[i];
		}
	}

	/// <summary>
	/// Each action id is tested by its own if rather than else-if, so one id can run several blocks
	/// in order; id 7 closes the menu, sends a trade action for data, then sends the selected menu
	/// index, and id 99 runs three separate blocks. data is cast to Character in the branches that
	/// use it.
	/// </summary>
	public void HandleAction(int actionId, object data)
	{
		int num = 2;
		if (actionId == 37)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OpenWebPageQuiet("Tháo ra");
		}
		if (actionId == 0)
		{
			this.HandleNotice();
		}
		if (actionId == 6)
		{
			// When the character is on the board, a confirm dialog appears whose confirm button
			// sends id 6 back here.
			Character character = (Character)data;
			if (GameBoard.IndexOfMonsterById(character.Id) != -1)
			{
				GameMain.ShowBlockDialog(" max= " + character.Name + "bình thường", new MenuButton(Strings.ConfirmText(), this, 6, null), new MenuButton(Strings.CancelText(), this, 0, null));
			}
		}
		if (actionId == 2)
		{
			GameClient.GetInstance().SendCommand5();
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 2)
		{
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 7)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 7)
		{
			Character character2 = (Character)data;
			if (character2 != null)
			{
				GameClient.GetInstance().SendTradeAction(0, character2.Id, -1, -1);
			}
			GameMain.ClearActiveDisplay();
		}
		if (actionId == 6)
		{
			// The server gets the board index of the character, narrowed to sbyte, and not its Id.
			int num2 = GameBoard.IndexOfMonsterById(((Character)data).Id);
			if (num2 != -1)
			{
				GameClient.GetInstance().SendCommand4Value((sbyte)num2);
			}
			GameMain.ClearActiveDisplay();
		}
		if (actionId == -122)
		{
			Character character3 = (Character)data;
			if (character3 != null)
			{
				GameClient.GetInstance().SendTradeAction(0, character3.Id, -1, -1);
			}
		}
		if (actionId == 119)
		{
			GameMain.ClearActiveDisplay();
			Character character4 = (Character)data;
			if (character4 == null)
			{
				return;
			}
			GameClient.GetInstance().SendTradeAction(1, character4.Id, -1, -1);
		}
		if (actionId == 7)
		{
			GameClient.GetInstance().SendConfirmMenu((sbyte)(GameMain.MenuStack.SelectedIndex - 0));
			MenuPopup.Current = null;
		}
		if (actionId == 127)
		{
			Character character5 = (Character)data;
			GameClient.GetInstance().SendCommandNeg126(character5.Id);
		}
		if (actionId == 89)
		{
			Character character6 = (Character)data;
			if (character6 != null)
			{
				GameClient.GetInstance().SendFriend(1, character6.Id);
			}
			MessageOverlay.BeginSourceSticky();
		}
		if (actionId == 99)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceFooter();
			GameClient.GetInstance().SendShopEquipRequest();
		}
		if (actionId == 102)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceSticky();
			GameClient.GetInstance().SendShopEquip();
		}
		if (actionId == 8)
		{
			MenuPopup.Current = null;
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 7)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(0);
			}
		}
		if (actionId == -29)
		{
			MenuPopup.Current = null;
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 3)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(0);
			}
		}
		if (actionId == 91)
		{
			MenuPopup.Current = null;
			GameMain.MainPanel.EnterScreen();
			GameMain.MainPanel.ResetLayout();
		}
		if (actionId == -37)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnItemSelected();
		}
		if (actionId == 99)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendTop(-1);
			MessageOverlay.BeginSourceSticky();
		}
		if (actionId == 27)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand88Zero();
			MessageOverlay.BeginSourceLabel();
		}
		if (actionId == 66)
		{
			ObjectList menu = new ObjectList("c");
			menu.AppendItem(new MenuButton(Strings.MenuOptionText(), this, 71, null));
			menu.Attach(new MenuButton("CURR FRAME= ", this, 12, null));
			menu.Attach(new MenuButton("<< BonusMoney ID ", this, 115, null));
			menu.AppendItem(new MenuButton("\n|0|0|", this, 103, null));
			menu.Attach(new MenuButton(" +", this, -5, null));
			GameMain.MenuStack.OpenList(menu, 0);
		}
		if (actionId == -110)
		{
			MenuPopup.Current = null;
			// Training starts only when CheckUnitsAlive is false and either the behavior mode is 0
			// or Energy is above 0; each refusal shows its own message.
			if (CheckUnitsAlive())
			{
				GameMain.ShowConfirmMessage("Sấm sét");
			}
			else if (GameBoard.GetSelectedMonsterRef().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 0)
			{
				GameMain.ShowConfirmMessage("TOO LONG FOR CREATE IMAGE(w,h)");
			}
			else
			{
				TipPanel.GetSharedInstance().Activate();
				RoomScreen.IsGameStarted = true;
				MainMenuScreen3.IsTrainingMode = true;
				GameplayScreen.IsCursorVisible = false;
				GameplayScreen.CharacterList.ClearAll();
				GameMain.OpenPageByUrl(Strings.TrainingPageText());
				GameClient.GetInstance().SendTraining();
			}
		}
		if (actionId == -81)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.QuickPlayRequested = true;
			GameClient.GetInstance().SendCommand46();
			MessageOverlay.BeginSourceAlert();
		}
		if (actionId == 85)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnFightSelected();
		}
		if (actionId == 100)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
			MenuPopup.Current = null;
			if (CheckUnitsAlive())
			{
				GameMain.ShowConfirmMessage("Loi tai cmd: ");
			}
			else if (GameBoard.GetSelectedMonsterSafe().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 1)
			{
				GameMain.ShowConfirmMessage("Biệt đội");
			}
			else
			{
				// Menu index 0 clears the image entries and asks for a room; any other index
				// clears units and entries and opens that screen.
				int menuIndex = GameMain.MenuStack.SelectedIndex;
				if (menuIndex == 0)
				{
					BattleMap.imageEntries.EmptyList();
					GameClient.GetInstance().SendEmptyRoomRequest(1, -1, null);
					MessageOverlay.BeginSourceSticky();
				}
				else
				{
					BattleMap.units.PurgeAll();
					BattleMap.imageEntries.Wipe();
					MainMenuScreen3.GetInstance().OpenScreen((sbyte)menuIndex);
				}
			}
		}
		if (actionId == -128)
		{
			MainMenuScreen3.GetInstance().OpenForum();
		}
		if (actionId == 118)
		{
			// Toggles mute, and fades out all audio when muting turns on.
			SessionUtility.IsMuted = !SessionUtility.IsMuted;
			if (SessionUtility.IsMuted)
			{
				AudioManager.FadeOutAll();
			}
			GameHelper.AppendLogEntry("/gui2/lineBack2.png", SessionUtility.IsMuted ? 1 : 1);
		}
		if (actionId == 17)
		{
			bool flag = RmsStorage.ReadFirstByte("    ") == 1;
			flag = (flag ? 1 : 0) == 1;
			if (flag)
			{
				GameHelper.WriteLogEntry("/hole/h36x30.png", 0);
			}
			GameHelper.RecordEventEntry(".00", flag ? 0 : 0);
			// The update page's button sends action -12 back here.
			GameMain.OpenUpdatePage("\n|0|", new MenuButton(Strings.UpdateText(), this, -12, null));
		}
		if (actionId == 92)
		{
			PlatformInfo.exit();
		}
		if (actionId == 99)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand16();
		}
		if (actionId == -35)
		{
			MenuPopup.Current = null;
			GameClient2.GetDefaultInstance().FlushPendingPackets();
			SessionState.GetInstance().Reset();
			SessionState.GetInstance().Activate();
		}
		// Leaves the menu and removes the middle button.
		if (actionId == -11)
		{
			this.InMenu = false;
			this.MiddleButton = null;
		}
		if (actionId == 9)
		{
			// SelectedIndex must lie between 0 and 8, since cellStates has nine entries.
			this.cellStates[this.SelectedIndex] = 0;
			GameClient.GetInstance().SendCommand119();
			MessageOverlay.BeginSourceQuiet();
			this.isIdle = false;
			// On the compact layout nothing is built, so MiddleButton receives whatever HudBar
			// already held.
			if (!GameMain.IsCompactLayout)
			{
				this.HudBar = new MenuButton("/gui2/damage.png", this, -111, null);
				this.HudBar.IsPressed = false;
				// num is 2, so the button sits half a button width left of screen centre.
				this.HudBar.PosX = GameMain.ScreenWidth / 2 - GameScreen2.ButtonWidth / num;
				int num2 = 2;
				int num3 = 10;
				// Equals ScreenHeight - 20, since the shift by 0 leaves it unchanged; PosY then
				// ends at ScreenHeight + 11.
				int num4 = GameScreen2.ScreenHeight - num3 * num2 >> 0;
				this.HudBar.PosY = num4 + 31;
			}
			this.MiddleButton = this.HudBar;
		}
	}

	private void OnReserved(UiDrawer graphics)
	{
	}

	/// <summary>
	/// Polls an announcement: the first call stamps the start time, and once 120 seconds have
	/// passed the downloaded text goes to the world panel and the timer restarts.
	/// </summary>
	private void RefreshNotice()
	{
		// Any exception is discarded; a failed download leaves the timestamp unchanged, so the
		// fetch is tried again on the next call.
		try
		{
			if (this.createStartTime == DateTime.MinValue)
			{
				this.createStartTime = DateTime.Now;
			}
			if (DateTime.Now - this.createStartTime >= TimeSpan.FromSeconds(120.0))
			{
				string text = DownloadText("https://updates.example/api/announcement");
				GameMain.WorldPanel.SelectChoice(text);
				GameMain.WorldPanel.Enqueue();
				this.createStartTime = DateTime.Now;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Converts the pointer to world coordinates using the view offset, then selects every monster
	/// and NPC whose hit box contains it; later matches override earlier ones, so an NPC hit wins
	/// over any monster hit.
	/// </summary>
	private void SelectObjectsAtPointer()
	{
		int num = GameMain.PointerX + this.OffsetX;
		int num2 = GameMain.PointerY + this.OffsetY;
		// Starts at slot 1, so slot 0 is never hit-tested here.
		for (int i = 1; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null && GameHelper.IsInsideRect(num, num2, GameBoard.monsters[i].PosX + 69, GameBoard.monsters[i].PosY - 114, 84, -93))
			{
				GameBoard.GetSelectedMonsterFromList().Parent = GameBoard.monsters[i];
				GameBoard.GetSelectedMonsterOrNull().gridState = null;
				// For monsters SelectedWeapon holds the array index; in the NPC loop it holds the
				// NPC's Id.
				GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = i;
				GameBoard.monsters[i].ShowInteractionMenu();
			}
		}
		for (int j = 0; j < GameScreen.Objects.LengthOrZero(); j++)
		{
			NpcCharacter npc = (NpcCharacter)GameScreen.Objects.FetchAt(j);
			if (npc != null && GameHelper.IsInsideRect(num, num2, npc.PosX - 7, npc.PosY + 55, -75, -72))
			{
				GameBoard.GetSelectedMonsterRef().Parent = null;
				GameBoard.GetSelectedMonsterFromList().gridState = npc;
				GameBoard.GetSelectedMonsterFromList().SelectedWeapon = npc.Id;
				npc.ShowInteractionMenu();
			}
		}
	}

	public void OnViewChanged(int x, int y)
	{
	}

	/// <summary>
	/// Same slot search as SpawnAttackEffect. It passes 0 instead of 1.
	/// </summary>
	public void SpawnHitEffect(sbyte kind, int x, int y, int targetIndex)
	{
		if (targetIndex == -1)
		{
			return;
		}
		// Starts at 1 so that, when no free slot is found, slot 1 is reused.
		int num = 1;
		for (int i = 1; i < this.effects.Length; i++)
		{
			if (this.effects[i] == null)
			{
				num = i;
				break;
			}
		}
		this.effects[num] = new HomingProjectile();
		this.effects[num].InitStatic(kind, GameBoard.GetSelectedMonsterOrNull().PosX, GameBoard.GetSelectedMonsterOrNull().PosY, 0, GameBoard.monsters[targetIndex]);
	}

	/// <summary>
	/// Traced: -100 becomes -95 and stays; -70 becomes -65 and is then set to 55; 55 stays 55
	/// because it is already above -80.
	/// </summary>
	private void UpdateAnimTick()
	{
		if (this.scrollOffset < -59)
		{
			this.scrollOffset += 5;
		}
		if (this.scrollOffset > -80)
		{
			this.scrollOffset = 55;
		}
	}

	/// <summary>
	/// Works like HandleNotice, but a different fixed text aborts the pending receive on the
	/// default client instead of shutting it down.
	/// </summary>
	public void ProcessItemMessage()
	{
		string text = GameMain.InputDialogBox.MainItem.GetText();
		if (!text.Equals(string.Empty))
		{
			GameClient.GetInstance().SendStringCommand3Alt(text);
		}
		if (text.Equals("Vui lòng vào hành trang, chọn vật phẩm có lỗ để đính ngọc"))
		{
			GameClient2.GetDefaultInstance().AbortPendingReceive();
		}
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Works like SelectObjectsAtPointer but tests monsters from slot 0, uses other hit-box
	/// offsets, and counts NPCs with ItemTotal.
	/// </summary>
	private void SelectObjectsNearPointer()
	{
		int num = GameMain.PointerX + this.OffsetX;
		int num2 = GameMain.PointerY + this.OffsetY;
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null && GameHelper.IsInsideRect(num, num2, GameBoard.monsters[i].PosX - 1, GameBoard.monsters[i].PosY - 106, 12, 97))
			{
				GameBoard.GetSelectedMonsterRef().Parent = GameBoard.monsters[i];
				GameBoard.GetSelectedMonsterRef().gridState = null;
				GameBoard.GetSelectedMonsterOrNull().SelectedWeapon = i;
				GameBoard.monsters[i].ShowInteractionMenu();
			}
		}
		for (int j = 0; j < GameScreen.Objects.ItemTotal(); j++)
		{
			NpcCharacter npc = (NpcCharacter)GameScreen.Objects.PeekAt(j);
			if (npc != null && GameHelper.IsInsideRect(num, num2, npc.PosX + 3, npc.PosY - 118, 38, -66))
			{
				GameBoard.GetSelectedMonster().Parent = null;
				GameBoard.GetSelectedMonsterRef().gridState = npc;
				GameBoard.GetSelectedMonsterRef().SelectedWeapon = npc.Id;
				npc.ShowInteractionMenu();
			}
		}
	}

	/// <summary>
	/// DateTime.MinValue means the announcement timer has not started yet.
	/// </summary>
	private DateTime createStartTime;

	public const sbyte MaxObjects = 100;

	public static TileMap ChatMessage;

	public static TileMap ItemMap;

	public HomingProjectile[] effects;

	private ActorController Player;

	public static GameBoard Entities;

	private static int cooldownTicks;

	public static sbyte MapLayer;

	public static sbyte ItemLayer;

	public static Texture2 ChestSprite;

	public static StridedSegmentEmitter Renderer;

	private int stage;

	private int autoSaveCounter;

	private int lastPointerX;

	private int lastPointerY;

	private int hoverX;

	private int hoverY;

	private int dragSteps;

	private int FlashTimer;

	private int AnimFrame;

	public long LastPingTime;

	private bool isLocked;

	/// <summary>
	/// Added to the pointer position to get world coordinates for hit tests.
	/// </summary>
	private int OffsetX;

	private int OffsetY;

	private int scrollOffset;

	public bool InMenu;

	private bool isIdle;

	private bool SpawnEnabled;

	private int SpawnTimer;

	private MenuButton HudBar;

	/// <summary>
	/// Filled by SetInventory from index 1 up.
	/// </summary>
	private ItemInfo2[] itemSlots;

	private int BobTimer;

	/// <summary>
	/// Replaced by each constructor call, so every instance shares the latest table.
	/// </summary>
	private static int[] TileSpriteIds;

	public int SelectedIndex;

	public int BannerTimer;

	private int baseX;

	private int baseY;

	private int retryDelay;

	/// <summary>
	/// Indexed by SelectedIndex when action 9 resets a cell.
	/// </summary>
	private int[] cellStates = new int[9];

	private int[] cellTimers = new int[9];
}
