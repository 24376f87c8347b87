/*
 * Runs the pre-match room screen, where up to eight players sit, get ready and configure the
 * match. Seats live in the shared GameBoard.players array; seat parity decides the side, with even
 * seats on the left and counted as team one. GameplayScreen.ClickCount holds the local player's
 * own seat. Every frame, OnUpdate picks the soft buttons based on whether the local player is host
 * (hostId) and whether they are ready. The character's HasTag flag marks both readiness and the
 * host. Button presses come back through Notify as numeric action codes, which open menus or send
 * commands through GameClient. Drawing reads the seat coordinates that ComputeSeatPositions fills.
 */
using System;

public class RoomScreen : GameScreen2, IStateNotifier
{
	public RoomScreen()
	{
		// Must run before the loop below that reads seatY[7]; until then seatY is null and that
		// read would throw.
		this.ComputeSeatPositions();
		this.ResetSlotValues();
		// Centres a 181-pixel bar, since the shift halves the spare width. For a 240-wide screen:
		// (240 - 181) >> 1 = 29. OnUpdate later replaces this with a value based on the item
		// count.
		this.itemBarX = GameMain.ScreenWidth - 181 >> 1;
		// The check reads GameScreen2.ScreenHeight, but both branches compute from
		// GameMain.ScreenHeight. Short screens get a smaller bottom margin.
		if (GameScreen2.ScreenHeight < 200)
		{
			this.itemBarY = GameMain.ScreenHeight - (GameScreen2.ButtonHeight + 18);
		}
		else
		{
			this.itemBarY = GameMain.ScreenHeight - (GameScreen2.ButtonHeight + 42) + 5;
		}
		this.popupX = GameMain.ScreenWidth / 2 - 80 + 12;
		this.popupY = GameMain.ScreenHeight / 2 - 40;
		// Pushes the bar at least 55 pixels below the lower seat row, since seat 7 sits on that
		// row. With HalfHeight 120 the lower row is at 170, so the bar moves down to at least 225.
		while (this.itemBarY < this.seatY[7] + 55)
		{
			this.itemBarY++;
		}
		// This clamp runs after the push, so it wins when the two conflict. On a 240-high screen
		// the 225 from above drops to 210.
		bool flag = this.itemBarY > GameMain.ScreenHeight - 30;
		if (flag)
		{
			this.itemBarY = GameMain.ScreenHeight - 30;
		}
		// Only widths 240, 320 and 176 get tuned metrics. Any other width keeps the field
		// initialisers, and spacingX, spacingY and extraOffset stay at 0.
		switch (GameMain.ScreenWidth)
		{
		case 240:
			this.paddingX = 30;
			this.columnWidth = 60;
			this.rowHeight = 45;
			this.spacingX = 20;
			this.spacingY = 10;
			this.extraOffset = 8;
			break;
		case 320:
			this.paddingX = 30;
			this.columnWidth = 40;
			this.rowHeight = 33;
			this.spacingX = 20;
			this.spacingY = 10;
			this.extraOffset = 2;
			break;
		case 176:
			this.paddingX = 10;
			this.columnWidth = 40;
			this.rowHeight = 30;
			this.spacingX = 15;
			this.spacingY = 3;
			this.extraOffset = 2;
			break;
		}
		// Each button carries its action code and this screen as notifier. Notify switches on
		// these codes, which run from 1001 to 1015.
		this.menuButton = new MenuButton("Menu", this, 1001, null);
		this.ChatButton = new MenuButton("Chat", this, 1002, null);
		this.leaveButton = new MenuButton(Strings.Leave(), this, 1003, null);
		this.addFriendButton = new MenuButton(Strings.AddFriend(), this, 1004, null);
		this.mapListButton = new MenuButton(Strings.MapList(), this, 1005, null);
		this.inviteButton = new MenuButton(Strings.InviteAll(), this, 1006, null);
		this.readyButton = new MenuButton(Strings.Ready(), this, 1007, null);
		this.startButton = new MenuButton(Strings.Start(), this, 1008, null);
		this.SettingsButton = new MenuButton(Strings.ExitRoom(), this, 1009, null);
		this.closeButton = new MenuButton(Strings.Back(), this, 1010, null);
		this.friendListButton = new MenuButton(Strings.FriendList(), this, 1011, null);
		this.messagesButton = new MenuButton(Strings.Messages(), this, 1012, null);
		this.bagButton = new MenuButton("Balô", this, 1013, null);
		this.prevPageButton = new MenuButton("Left", this, 1014, null);
		this.nextPageButton = new MenuButton(Strings.Back(), this, 1015, null);
		// These are only the starting soft keys; OnUpdate reassigns them every frame.
		this.LeftButton = this.menuButton;
		this.RightButton = this.SettingsButton;
		// In compact layout the settings button turns into an icon placed 44 pixels from the right
		// edge, near the top of the screen.
		bool isCompactLayout = GameMain.IsCompactLayout;
		if (isCompactLayout)
		{
			this.SettingsButton.Icon = MenuButton.BackIcon;
			this.SettingsButton.PosX = GameScreen2.ScreenWidth - 44;
			this.SettingsButton.PosY = 0 + 10;
		}
	}

	public void ResetBoard()
	{
	}

	public static string[] CharacterNames = new string[]
	{
		"GUNNER",
		"MISS 6",
		"ELECTICIAN",
		"KING KONG",
		"ROCKETER",
		"GRANOS",
		"CHICKY",
		"TARZAN",
		"APACHE",
		"MAGENTA",
		"LASER GIRL",
		"COW GIRL"
	};

	/// <summary>
	/// Sets HasTag on the host's character and clears it on every other occupied seat. Empty (null)
	/// seats are skipped.
	/// </summary>
	public void MarkCurrentSeats()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null;
			if (flag)
			{
				bool flag2 = character.Id == this.hostId;
				if (flag2)
				{
					character.HasTag = true;
				}
				else
				{
					character.HasTag = false;
				}
			}
		}
	}

	public override void OnUpdate()
	{
		// Nothing in this frame runs until the local player's own seat holds a character.
		bool flag = GameBoard.players[(int)GameplayScreen.ClickCount] == null;
		if (!flag)
		{
			GameplayScreen.TickCooldown();
			for (int j = 0; j < 8; j++)
			{
				Character character = GameBoard.players[j];
				bool flag2 = character != null && character.Id != -1;
				if (flag2)
				{
					character.UpdateFireState();
				}
			}
			bool flag3 = this.ReadyCooldown > 0;
			if (flag3)
			{
				// The cooldowns drop by one each frame, so the 30 set by ToggleReady or
				// SendChatMessage lasts 30 updates.
				this.ReadyCooldown--;
			}
			bool flag4 = this.ActionCooldown > 0;
			if (flag4)
			{
				this.ActionCooldown--;
			}
			// Makes itemBarX the centre of the first of the 30-pixel cells, so the whole row is
			// centred. With width 240 and 4 items: 120 - 60 + 15 = 75. The centres are then 75,
			// 105, 135 and 165, and the row spans 60 to 180.
			this.itemBarX = GameMain.ScreenWidth / 2 - Character.EmptyItems.Length * 30 / 2 + 15;
			bool isCompactLayout = GameMain.IsCompactLayout;
			if (isCompactLayout)
			{
				this.MiddleButton = this.SettingsButton;
			}
			else
			{
				this.MiddleButton = null;
			}
			this.LeftButton = this.menuButton;
			// The host gets Start. A guest gets Ready, except when MapKind is 7, where the guest
			// also sees Start.
			bool flag5 = this.hostId == GameBootstrap.MainHandler.Id;
			if (flag5)
			{
				this.RightButton = this.startButton;
				this.startButton.Text = Strings.Start();
			}
			else
			{
				bool flag6 = RoomScreen.MapKind != 7;
				if (flag6)
				{
					this.RightButton = this.readyButton;
				}
				else
				{
					this.RightButton = this.startButton;
				}
				this.readyButton.Text = Strings.Ready();
				for (int i = 0; i < GameBoard.players.Length; i++)
				{
					Character character2 = GameBoard.players[i];
					// A ready guest sees the label switch to Unready. The middle button is offered
					// only after the ready cooldown has run out.
					bool flag7 = character2 != null && character2.Id == GameBootstrap.MainHandler.Id && character2.HasTag;
					if (flag7)
					{
						this.readyButton.Text = Strings.Unready();
						bool flag8 = this.ReadyCooldown == 0;
						if (flag8)
						{
							this.MiddleButton = this.readyButton;
						}
						else
						{
							this.MiddleButton = null;
						}
					}
				}
			}
			// This block runs after the guest block above, so its choice of middle button is the
			// one left at the end of the frame.
			bool flag9 = this.hostId == GameBootstrap.MainHandler.Id;
			if (flag9)
			{
				bool flag10 = !GameMain.IsCompactLayout;
				if (flag10)
				{
					this.MiddleButton = this.bagButton;
				}
			}
			else
			{
				bool hasTag = GameBoard.players[(int)GameplayScreen.ClickCount].HasTag;
				if (hasTag)
				{
					this.MiddleButton = null;
				}
				else
				{
					bool flag11 = !GameMain.IsCompactLayout;
					if (flag11)
					{
						this.MiddleButton = this.bagButton;
					}
				}
			}
			bool pickingItem = this.isPickingItem;
			if (pickingItem)
			{
				// While an item is being picked, both side soft keys are removed.
				this.LeftButton = (this.RightButton = null);
			}
		}
	}

	private void DrawRoomHeader(UiDrawer g)
	{
		// num is the vertical base for all header text. It grows by the map preview height so the
		// text sits below the preview.
		int num = 10;
		// Screens shorter than 210 skip the map preview. num then stays at 10, which puts the room
		// label at y = 35.
		bool flag = GameMain.ScreenHeight >= 210;
		if (flag)
		{
			// SelectedPage is used here as a map id. The map's SpawnCode picks the sprite slot
			// used for the preview image.
			bool flag2 = SpriteCache.Slots[(int)BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).SpawnCode] != null && SpriteCache.Slots[(int)BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).SpawnCode].Sheet != null;
			if (flag2)
			{
				num = 10 + SpriteCache.Slots[(int)BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).SpawnCode].Sheet.GetLogicalHeight();
			}
			try
			{
				SpriteCache.DrawTileDefault(g, BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).SpawnCode, GameMain.HalfWidth, 10f, 0, UiDrawer.FlagHalfWidth | UiDrawer.FlagSnapBottom, false);
				TextStyle.PaletteStyle3.DrawTextWithStyle(g, BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).MapName, GameMain.HalfWidth, num + 10, 2, TextStyle.PaletteStyle5);
			}
			catch (Exception)
			{
				// Any failure in the lookup or drawing above falls back to the generic map image
				// and the label "Unknown".
				g.DrawSpriteWithFlags(RoomScreen.RandomMapImage, GameMain.HalfWidth, 36, UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth, false);
				TextStyle.PaletteStyle3.DrawTextWithStyle(g, "Unknown", GameMain.HalfWidth, num + 10, 2, TextStyle.PaletteStyle5);
			}
		}
		// Shows the room as "<Room> Level-Rank", built from LevelValue and RankValue.
		TextStyle.PaletteStyle3.DrawTextWithStyle(g, Strings.Room() + " " + this.LevelValue.ToString() + "-" + this.RankValue.ToString(), GameMain.HalfWidth, num + 25, 2, TextStyle.PaletteStyle5);
		// The coin line is drawn only when a bet is set.
		bool flag3 = this.betMoney != 0;
		if (flag3)
		{
			g.DrawSpriteWithFlags(InventoryPanel.CoinIcon, GameMain.HalfWidth - 26, num + 37, 0, false);
			TextStyle.PaletteStyle4.DrawTextWithStyle(g, this.betMoney.ToString() + string.Empty, GameMain.HalfWidth - 8, num + 40, 0, TextStyle.PaletteStyle5);
		}
		GameplayScreen.DrawBorderedRow(GameplayScreen.SnowBackdrop, GameplayScreen.DesertBackdrop, GameplayScreen.BossBackdrop, (float)(GameMain.HalfWidth - 25), (float)(num + 55), 50, g);
		// The bar is 50 pixels wide, so the fill length is the team-one percent halved. At 60% the
		// fill is 30 pixels.
		GameplayScreen.DrawHorizontalBar(GameplayScreen.DungeonBackdrop, GameplayScreen.ForestBackdrop, GameplayScreen.CaveBackdrop, GameMain.HalfWidth - 25, num + 55, 50, RoomScreen.teamOnePercent >> 1, g);
		// The team-one percent is drawn at the bar's left end and the team-two percent at its
		// right end.
		TextStyle.PaletteStyle13.DrawTextWithStyle(g, RoomScreen.teamOnePercent.ToString() + string.Empty, GameMain.HalfWidth - 27, num + 52, 1, TextStyle.PaletteStyle10);
		TextStyle.PaletteStyle18.DrawTextWithStyle(g, RoomScreen.teamTwoPercent.ToString() + string.Empty, GameMain.HalfWidth + 27, num + 52, 0, TextStyle.PaletteStyle10);
	}

	protected void SendChatMessage()
	{
		// An empty entry sends nothing. The cooldown and dialog closing below still happen in that
		// case.
		string text = GameMain.InputDialogBox.MainItem.GetTextValue();
		bool flag = !text.Equals(string.Empty);
		if (flag)
		{
			GameClient.GetInstance().SendStringCommand9(text);
			// Echoes the player's own text over their seat for 90 ticks. It does not wait for the
			// server.
			this.ShowSeatMessage(GameBootstrap.MainHandler.Id, GameMain.InputDialogBox.MainItem.GetTextValue(), 90);
		}
		this.ActionCooldown = 30;
		GameMain.ClearActiveDisplay();
	}

	/// <summary>
	/// Key codes -1 through -7 count as navigation. OnKeyUp uses this check so that those keys do
	/// not open chat.
	/// </summary>
	public static bool IsNavigationKey(int keyCode)
	{
		return keyCode == -1 || keyCode == -2 || keyCode == -3 || keyCode == -4 || keyCode == -5 || keyCode == -6 || keyCode == -7;
	}

	/// <summary>
	/// Draws the item bar, not the player seats: one cell per EmptyItems slot, with centres 30
	/// pixels apart starting at x.
	/// </summary>
	public void DrawSeats(UiDrawer g, int x, int y)
	{
		int i = 0;
		while (i < Character.EmptyItems.Length)
		{
			g.DrawSpriteWithFlags(GameplayScreen.CellImage, x + i * 30, y, 3, false);
			bool flag2 = Character.EmptyItems[i] != null;
			if (flag2)
			{
				// Clips each icon to a 22x22 box around its cell, so large sprites cannot spill
				// onto neighbouring cells. The clip is reset to the full screen after each icon.
				g.SetClipRect(x + i * 30 - 11, y - 11, 22, 22);
				// Items whose owner has Kind 5 are drawn 11 pixels further right, with different
				// anchor flags.
				bool flag3 = Character.EmptyItems[i].Owner.Kind == 5;
				if (flag3)
				{
					SpriteCache.DrawTileDefault(g, Character.ItemIds[i], x + i * 30 + 11, y, 0, UiDrawer.FlagHalfHeight | UiDrawer.FlagFullWidth, true);
				}
				else
				{
					SpriteCache.DrawTileDefault(g, Character.ItemIds[i], x + i * 30, y, 0, 3, true);
				}
				g.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
			}
			i++;
		}
		bool flag4 = this.focusArea == 1 && !this.isPickingItem;
		if (flag4)
		{
			// The highlight flips between two colours: frame counts 0 to 5 of each 10 use the
			// first, 6 to 9 the second.
			g.SetTintOpaque(((int)GameMain.FrameCounter % 10 <= 5) ? 16711680 : 16776960);
			g.DrawFilledRect(x + ItemInfo2.SelectedIndex * 18 - 1, y + 9, 26, 18, false);
		}
	}

	public GameObjectListPlaceholder_Unused_Guard __unusedGuard;

	public ObjectList BossInfoMenu = new ObjectList("boss info");

	private int paddingX = 30;

	private int columnWidth = 60;

	private int rowHeight = 30;

	/// <summary>
	/// SelectedPage cycles through 0 to pageCount - 1 in Notify actions 1014 and 1015, so with 3 it
	/// visits 0, 1 and 2.
	/// </summary>
	private sbyte pageCount = 3;

	public FloatingText FloatText = new FloatingText();

	/// <summary>
	/// Sets the size of seatX and seatY. The seat code indexes 0 to 7 directly, so this must stay
	/// at least 8.
	/// </summary>
	public static sbyte MaxPlayers = 8;

	public static sbyte SelectedPage = 0;

	public static sbyte SlotCount = 8;

	/// <summary>
	/// Sized once, when the class is first initialised, from SlotCount. Changing SlotCount later
	/// does not resize this array.
	/// </summary>
	public static int[] SlotValues = new int[(int)RoomScreen.SlotCount];

	public static sbyte VisibleRows = 4;

	public static sbyte ReserveCode;

	public static sbyte MapKind;

	public int CursorRow;

	public static short PendingRewardCode = 0;

	public static bool IsPrivateRoom = false;

	public static sbyte[] EffectFrames;

	public static sbyte[] EffectIds;

	private int[] seatX;

	private int[] seatY;

	private int extraOffset;

	public int ActionCooldown;

	public int ReadyCooldown;

	public bool IsSelectionPending = false;

	public int RankValue = 0;

	public int LevelValue = 0;

	private int betMoney;

	/// <summary>
	/// Compared against GameBootstrap.MainHandler.Id throughout the class to decide whether the
	/// local player gets host controls.
	/// </summary>
	private int hostId = 0;

	private int spacingX;

	private int spacingY;

	public static CursorNavigator SharedFont;

	public bool IsTeamSwitching;

	public bool isPickingItem;

	private int selectedSeat = 0;

	private int selectedItem = 0;

	/// <summary>
	/// Tells which row the cursor keys move through: 0 for the seats, 1 for the item bar.
	/// </summary>
	private int focusArea = 0;

	private int itemBarX;

	private int itemBarY;

	private int popupY;

	private int popupX;

	public sbyte TeamOneScore;

	public sbyte TeamTwoScore;

	private bool isClosing = false;

	public MenuButton ChatButton;

	public MenuButton SettingsButton;

	private MenuButton startButton;

	private MenuButton readyButton;

	private MenuButton menuButton;

	private MenuButton leaveButton;

	private MenuButton addFriendButton;

	private MenuButton bagButton;

	private MenuButton prevPageButton;

	private MenuButton nextPageButton;

	private MenuButton closeButton;

	private MenuButton friendListButton;

	private MenuButton messagesButton;

	private MenuButton mapListButton;

	private MenuButton inviteButton;

	public static Texture2 RandomMapImage;

	public static sbyte[] ScoreTable;

	private static int totalStrength = 0;

	/// <summary>
	/// Both percents are filled by UpdateTeamPercents and read by DrawRoomHeader.
	/// </summary>
	private static int teamOnePercent = 0;

	private static int teamTwoPercent = 0;

	public static bool IsGameStarted = false;

	public static Texture2 ChatIcon;

	public static void DrawNumber(int value, int x, int y, UiDrawer g)
	{
		TextStyle.PaletteStyle31.DrawText(g, value.ToString() + string.Empty, x, y, 2);
	}

	public static bool IsBlockedKey(int keyCode)
	{
		return keyCode != -1 && keyCode != 18 && keyCode != -109 && keyCode != 38 && keyCode != 86 && keyCode != 69 && keyCode == -67;
	}

	private void ShowPasswordInput()
	{
		GameMain.InputDialogBox = new ActionMenu();
		// The confirm button sends action 1020, which submits the password. The cancel button
		// sends 1019, which only closes the dialog.
		GameMain.InputDialogBox.ShowConfirmMenu(Strings.SetPassword(), new MenuButton(string.Empty, this, 1020, null), new MenuButton(string.Empty, this, 1019, null), TextInput.FieldTypeDefault);
		GameMain.InputDialogBox.Update();
	}

	private void ScrollToItem(int x, int y)
	{
	}

	public static void LogMapNumber()
	{
		GameHelper.LogDebugMessage("MM.NUMBMAP= " + BattleMap.recordCount.ToString());
	}

	/// <summary>
	/// Shows the waiting overlay and asks the server to start the match. No team counting happens
	/// here.
	/// </summary>
	protected void CountTeams()
	{
		MessageOverlay.BeginSourceTip();
		GameClient.GetInstance().SendStartGame();
	}

	public void ComputeSeatPositions()
	{
		this.seatX = new int[(int)RoomScreen.MaxPlayers];
		this.seatY = new int[(int)RoomScreen.MaxPlayers];
		// Splits the width into fifths and tenths. For width 240: num = 48 and num4 = 24. Seats 0
		// and 6 then sit at x 24, seats 2 and 4 at 72, seats 3 and 5 at 168, and seats 1 and 7 at
		// 216.
		int num = GameScreen2.ScreenWidth / 5;
		// The upper row sits 20 pixels above mid-screen, or 45 on short screens. The lower row is
		// 70 pixels below it. With HalfHeight 120 the rows fall at 100 and 170.
		int num2 = GameMain.HalfHeight - 20;
		int num3 = 70;
		bool flag = GameScreen2.ScreenHeight < 200;
		if (flag)
		{
			num2 = GameMain.HalfHeight - 45;
		}
		int num4 = GameScreen2.ScreenWidth / 10;
		// Even seats go on the left half and odd seats mirror them on the right. This matches the
		// parity team split used in MoveSeat and the team sums.
		this.seatX[0] = num - num4;
		this.seatY[0] = num2;
		this.seatX[1] = GameMain.ScreenWidth - num + num4;
		this.seatY[1] = num2;
		this.seatX[2] = (num << 1) - num4;
		this.seatY[2] = num2 + num3;
		this.seatX[3] = GameMain.ScreenWidth - (num << 1) + num4;
		this.seatY[3] = num2 + num3;
		this.seatX[4] = (num << 1) - num4;
		this.seatY[4] = num2;
		this.seatX[5] = GameMain.ScreenWidth - (num << 1) + num4;
		this.seatY[5] = num2;
		this.seatX[6] = num - num4;
		this.seatY[6] = num2 + num3;
		this.seatX[7] = GameMain.ScreenWidth - num + num4;
		this.seatY[7] = num2 + num3;
	}

	/// <summary>
	/// Fills every slot with -2, then sets the first four to 0, 0, 1, 1. CopyScores hands out
	/// copies of these values.
	/// </summary>
	public void ResetSlotValues()
	{
		for (int i = 0; i < RoomScreen.SlotValues.Length; i++)
		{
			RoomScreen.SlotValues[i] = -2;
		}
		RoomScreen.SlotValues[0] = 0;
		RoomScreen.SlotValues[1] = 0;
		RoomScreen.SlotValues[2] = 1;
		RoomScreen.SlotValues[3] = 1;
	}

	/// <summary>
	/// Each action is an independent if, not an else-if chain. Action 1009 can return early when
	/// the check fails, and action 1018 can do the same.
	/// </summary>
	public void Notify(int action, object data)
	{
		bool flag = action == 1;
		if (flag)
		{
			this.SendChatMessage();
		}
		bool flag2 = action == 2;
		if (flag2)
		{
			GameMain.ClearActiveDisplay();
		}
		bool flag3 = action == 1001;
		if (flag3)
		{
			this.ShowRoomMenu();
		}
		bool flag4 = action == 1002;
		if (flag4)
		{
			this.SendChatMessage();
		}
		bool flag5 = action == 1003;
		if (flag5)
		{
			this.ExitToLobby();
		}
		bool flag6 = action == 1004;
		if (flag6)
		{
			this.ShowFriendMenu();
		}
		bool flag7 = action == 1005;
		if (flag7)
		{
			this.ReopenChat();
		}
		bool flag8 = action == 1006;
		if (flag8)
		{
			this.InviteAll();
		}
		bool flag9 = action == 1007;
		if (flag9)
		{
			this.ToggleReady();
		}
		bool flag10 = action == 1008;
		if (flag10)
		{
			this.CountTeams();
		}
		bool flag11 = action == 1009;
		if (flag11)
		{
			// A guest who is ready is refused with a message. Everyone else goes through
			// StartGame, which sends a leave-board request.
			Character character = GameBoard.players[(int)GameplayScreen.ClickCount];
			bool flag12 = character.HasTag && character.Id != this.hostId;
			if (flag12)
			{
				GameMain.ShowConfirmMessage(Strings.CannotLeaveWhenReady());
				return;
			}
			this.StartGame();
		}
		bool flag13 = action == 1010;
		if (flag13)
		{
			this.IsSelectionPending = false;
		}
		bool flag14 = action == 1011;
		if (flag14)
		{
			this.OpenFriendList();
		}
		bool flag15 = action == 1012;
		if (flag15)
		{
			GameMain.MainPanel.EnterConfirmState();
			GameMain.MainPanel.Initialize();
		}
		bool flag16 = action == 1013;
		if (flag16)
		{
			bool flag17 = GameMain.ScreenWidth > 2 * InventoryPanel.BarWidth;
			if (flag17)
			{
				GameMain.MainPanel.EnterPurchaseState();
				GameMain.MainPanel.Initialize();
				GameMain.SubPanel = new InventoryPanel();
				GameMain.SubPanel.ShowFriendsMode();
				GameMain.SubPanel.Initialize();
			}
			else
			{
				GameMain.MainPanel.OpenShopMode();
				GameMain.MainPanel.Initialize();
			}
		}
		bool flag18 = action == 1014;
		if (flag18)
		{
			// Steps back a page, wrapping from 0 to the last page.
			bool flag19 = (int)RoomScreen.SelectedPage > 0;
			if (flag19)
			{
				RoomScreen.SelectedPage -= 1;
			}
			else
			{
				RoomScreen.SelectedPage = (sbyte)(this.pageCount - 1);
			}
		}
		bool flag20 = action == 1015;
		if (flag20)
		{
			// Priority order: first end team switching, then end item picking, and only then move
			// forward a page, wrapping from the last page back to 0.
			bool isTeamSwitching = this.IsTeamSwitching;
			if (isTeamSwitching)
			{
				this.IsTeamSwitching = false;
			}
			else
			{
				bool pickingItem = this.isPickingItem;
				if (pickingItem)
				{
					this.isPickingItem = false;
				}
				else
				{
					bool flag21 = (int)RoomScreen.SelectedPage < this.pageCount - 1;
					if (flag21)
					{
						RoomScreen.SelectedPage += 1;
					}
					else
					{
						RoomScreen.SelectedPage = 0;
					}
				}
			}
		}
		bool flag22 = action == 1016;
		if (flag22)
		{
			// For 1016 and 1017, data must be the Character that was attached to the menu entry
			// built in ShowFriendMenu or ShowKickMenu.
			Character character2 = (Character)data;
			GameClient.GetInstance().SendFriend(1, character2.Id);
			MessageOverlay.BeginSourceTip();
		}
		bool flag23 = action == 1017;
		if (flag23)
		{
			Character character3 = (Character)data;
			GameClient.GetInstance().SendKick(character3.Id);
		}
		bool flag24 = action == 1018;
		if (flag24)
		{
			try
			{
				// Non-numeric input throws and is swallowed by the empty catch. ClearActiveDisplay
				// has not run at that point, so the dialog stays open.
				int num = int.Parse(GameMain.InputDialogBox.MainItem.GetTextValue());
				// A negative amount is ignored and the dialog is left open.
				bool flag25 = num < 0;
				if (flag25)
				{
					return;
				}
				GameMain.ClearActiveDisplay();
				// An amount above the player's coins is refused, and the message shows the current
				// balance.
				bool flag26 = num > GameBootstrap.MainHandler.Coins;
				if (flag26)
				{
					GameMain.ShowConfirmMessage(Strings.MaxBet() + GameBootstrap.MainHandler.Coins.ToString());
					return;
				}
				GameClient.GetInstance().SendSetMoney(num);
				// After a new bet is sent, every occupied seat is marked not ready locally.
				for (int i = 0; i < GameBoard.players.Length; i++)
				{
					if (GameBoard.players[i] != null)
					{
						GameBoard.players[i].HasTag = false;
					}
				}
			}
			catch (Exception)
			{
			}
		}
		bool flag27 = action == 1019;
		if (flag27)
		{
			GameMain.ClearActiveDisplay();
		}
		bool flag28 = action == 1020;
		if (flag28)
		{
			GameClient.GetInstance().SendStringCommand18(GameMain.InputDialogBox.MainItem.GetTextValue());
			GameMain.ShowConfirmMessage(Strings.PasswordSet());
		}
		bool flag29 = action == 1021;
		if (flag29)
		{
			// An empty name is ignored. Otherwise the name is sent and also kept in
			// InventoryPanel.statusText.
			bool flag30 = GameMain.InputDialogBox.MainItem.GetTextValue().Equals(string.Empty);
			if (flag30)
			{
				return;
			}
			string text = GameMain.InputDialogBox.MainItem.GetTextValue();
			GameClient.GetInstance().SendStringCommand54(text);
			InventoryPanel.statusText = text;
			GameMain.ShowConfirmMessage(Strings.RoomNameSet());
		}
		bool flag31 = action == 1022;
		if (flag31)
		{
			// Actions 1022 to 1025 send the total player count matching the menu labels: "4 vs 4"
			// sends 8, down to "1 vs 1", which sends 2.
			GameClient.GetInstance().SendIntCommand56(8);
		}
		bool flag32 = action == 1023;
		if (flag32)
		{
			GameClient.GetInstance().SendIntCommand56(6);
		}
		bool flag33 = action == 1024;
		if (flag33)
		{
			GameClient.GetInstance().SendIntCommand56(4);
		}
		bool flag34 = action == 1025;
		if (flag34)
		{
			GameClient.GetInstance().SendIntCommand56(2);
		}
		bool flag35 = action == 1026;
		if (flag35)
		{
			this.ShowBetMenu();
		}
		bool flag36 = action == 1028;
		if (flag36)
		{
			this.ShowPasswordInput();
		}
		bool flag37 = action == 1029;
		if (flag37)
		{
			this.ShowPlayerCountMenu();
		}
		bool flag38 = action == 1030;
		if (flag38)
		{
			this.ShowRoomNameInput();
		}
		bool flag39 = action == 1027;
		if (flag39)
		{
			// Builds the host settings submenu. Its entries come back here as actions 1026, 1028,
			// 1029 and 1030.
			ObjectList list = new ObjectList("action 1027");
			list.Attach(new MenuButton(Strings.SetBet(), this, 1026, null));
			list.Attach(new MenuButton(Strings.SetPassword(), this, 1028, null));
			list.Attach(new MenuButton(Strings.SetPlayerCount(), this, 1029, null));
			list.Attach(new MenuButton(Strings.RoomName(), this, 1030, null));
			GameMain.MenuStack.OpenList(list, 0);
		}
		bool flag40 = action == 1031;
		if (flag40)
		{
			this.ShowKickMenu();
		}
		bool flag41 = action == 1032;
		if (flag41)
		{
			this.ShowMessageMenu();
		}
		bool flag42 = action == 1033;
		if (flag42)
		{
			GameClient.GetInstance().SendCommand46();
		}
		bool flag43 = action == 2000;
		if (flag43)
		{
			GameMain.MainPanel.EnterConfirmState();
			GameMain.MainPanel.Initialize();
		}
		bool flag44 = action == 2001;
		if (flag44)
		{
			// Actions 2001 to 2011 send the fixed bet amounts that ShowBetMenu offers.
			GameClient.GetInstance().SendSetMoney(100);
		}
		bool flag45 = action == 2002;
		if (flag45)
		{
			GameClient.GetInstance().SendSetMoney(200);
		}
		bool flag46 = action == 2003;
		if (flag46)
		{
			GameClient.GetInstance().SendSetMoney(500);
		}
		bool flag47 = action == 2004;
		if (flag47)
		{
			GameClient.GetInstance().SendSetMoney(1000);
		}
		bool flag48 = action == 2005;
		if (flag48)
		{
			GameClient.GetInstance().SendSetMoney(1000);
		}
		bool flag49 = action == 2006;
		if (flag49)
		{
			GameClient.GetInstance().SendSetMoney(2000);
		}
		bool flag50 = action == 2007;
		if (flag50)
		{
			GameClient.GetInstance().SendSetMoney(5000);
		}
		bool flag51 = action == 2008;
		if (flag51)
		{
			GameClient.GetInstance().SendSetMoney(10000);
		}
		bool flag52 = action == 2009;
		if (flag52)
		{
			GameClient.GetInstance().SendSetMoney(10000);
		}
		bool flag53 = action == 2010;
		if (flag53)
		{
			GameClient.GetInstance().SendSetMoney(20000);
		}
		bool flag54 = action == 2011;
		if (flag54)
		{
			GameClient.GetInstance().SendSetMoney(50000);
		}
	}

	private void ShowRoomMenu()
	{
		ObjectList list = new ObjectList();
		// Only the host sees the map list, room settings and kick entries. Kick also requires at
		// least one other occupied seat.
		bool flag = this.hostId == GameBootstrap.MainHandler.Id;
		if (flag)
		{
			list.Attach(this.mapListButton);
		}
		MenuButton settingsItem = new MenuButton(Strings.RoomSettings(), this, 1027, null);
		MenuButton kickItem = new MenuButton("Kick..", this, 1031, null);
		// The host can always leave. A guest can leave only while not ready.
		bool flag2 = !GameBoard.players[(int)GameplayScreen.ClickCount].HasTag || this.hostId == GameBootstrap.MainHandler.Id;
		if (flag2)
		{
			list.Attach(this.leaveButton);
		}
		list.Attach(this.inviteButton);
		bool flag3 = this.hostId == GameBootstrap.MainHandler.Id;
		if (flag3)
		{
			list.Attach(settingsItem);
		}
		// Becomes true at the first seat held by someone other than the local player. An Id of -1
		// counts as an empty seat.
		bool flag4 = false;
		int i = 0;
		while (i < GameBoard.players.Length)
		{
			Character character = GameBoard.players[i];
			bool flag5 = character != null && character.Id != GameBootstrap.MainHandler.Id && character.Id != -1;
			if (!flag5)
			{
				i++;
				continue;
			}
			flag4 = true;
			break;
		}
		bool flag6 = flag4;
		if (flag6)
		{
			list.Attach(this.addFriendButton);
		}
		bool flag7 = !GameMain.IsCompactLayout;
		if (flag7)
		{
			list.Attach(new MenuButton(Strings.Messages(), this, 2000, null));
		}
		bool flag8 = flag4 && this.hostId == GameBootstrap.MainHandler.Id;
		if (flag8)
		{
			list.Attach(kickItem);
		}
		bool flag9 = !GameMain.IsCompactLayout;
		if (flag9)
		{
			list.Attach(this.SettingsButton);
		}
		// Creates a fresh menu stack each time. The submenus opened from it later reuse
		// GameMain.MenuStack as it stands.
		GameMain.MenuStack = new MenuScreen();
		GameMain.MenuStack.OpenList(list, 0);
	}

	public void RefreshLayout()
	{
	}

	private void DrawSeatBases(UiDrawer g)
	{
		// Draws a stone under each of the eight seats. The stones snap to their bottom edge, so
		// characters drawn at the same point stand on them.
		for (int i = 0; i < 8; i++)
		{
			g.DrawSpriteWithFlags(MainMenuScreen3.StoneImage, this.seatX[i], this.seatY[i], UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth, false);
		}
	}

	public void DrawMapButton(int x, int y, UiDrawer g)
	{
		int screenHeight = GameMain.ScreenHeight;
		// The x and y arguments are ignored; the popup offset comes only from the screen height
		// and the button height.
		int num = (screenHeight - GameScreen2.ButtonHeight) / 2 - 80;
		GameScreen2.DrawLabeledPopup(g, num, (!GameMain.IsCompactLayout) ? 3 : 4, (!GameMain.IsCompactLayout) ? 118 : 138, Strings.Map());
	}

	private void OpenFriendList()
	{
		GameClient.GetInstance().SendFriend(0, -1);
		MessageOverlay.BeginSourceTip();
	}

	/// <summary>
	/// Returns the name of the first seat whose player id matches, or an empty string when none
	/// does.
	/// </summary>
	public string GetSeatName(int playerId)
	{
		int i = 0;
		while (i < GameBoard.players.Length)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == playerId;
			if (flag)
			{
				return character.Name;
			}
			i++;
		}
		return string.Empty;
	}

	public void SetStatusText(string text)
	{
	}

	public void DrawChatButton(int x, int y, UiDrawer g)
	{
		int screenHeight = GameMain.ScreenHeight;
		// As with DrawMapButton, x and y are unused. The chat popup is placed a third of the way
		// down the free height, less 38 pixels.
		int num = (screenHeight - GameScreen2.ButtonHeight) / 3 - 38;
		GameScreen2.DrawLabeledPopup(g, num, (!GameMain.IsCompactLayout) ? 1 : 6, (!GameMain.IsCompactLayout) ? (-106) : 11, Strings.Chat());
	}

	/// <summary>
	/// The local seat becomes the local player's position in the members list. If the player is not
	/// in the list, ClickCount stays unchanged.
	/// </summary>
	public void SelectOwnSeat(int hostId, int betMoney, ObjectList members)
	{
		this.betMoney = betMoney;
		// SetOwnTeam only tags the host. Ready flags already set on other seats are left as they
		// are.
		this.SetOwnTeam(hostId);
		for (int i = 0; i < members.LengthOrZero(); i++)
		{
			bool flag = ((ContextModel)members.ReadAt(i)).InvalidIndex == GameBootstrap.MainHandler.Id;
			if (flag)
			{
				GameplayScreen.ClickCount = (sbyte)i;
				break;
			}
		}
	}

	public override void Activate()
	{
		// Order matters: audio and actor positions are reset first, then screens and overlays are
		// cleared, and the map background is loaded. Seats are reset next, then base.Activate
		// runs, and the leftover gameplay state is purged last.
		AudioManager.PlayLoopedFx(AudioManager.SoundCode0);
		ActorController.PositionY = 0;
		ActorController.PositionX = 0;
		MainMenuScreen3.Instance = null;
		GameplayScreen.IsCursorVisible = false;
		bool flag = (object)GameMain.CurrentScreen == (object)MainMenuScreen3.GetInstance();
		if (flag)
		{
			GameplayScreen.CharacterList.PurgeAll();
		}
		GameMain.ClearActiveDisplay();
		MessageOverlay.ClearHiddenState();
		this.ResetBoard();
		Character.IsScrolling = false;
		bool flag2 = GameMain.ServerScreen != null;
		if (flag2)
		{
			GameMain.ServerScreen.ReleaseResources();
		}
		// The background comes from the map whose id equals SelectedPage.
		BackgroundScene.LoadBackground(BattleMap.FindMapDataByMapId((int)RoomScreen.SelectedPage).BackgroundId);
		GameHelper.LogDebugMessage("show ok");
		GameMain.MainPanel.CloseMenu();
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			bool flag3 = GameBoard.players[i] != null;
			if (flag3)
			{
				GameBoard.players[i].State = 0;
			}
		}
		// Every map kind except 7 hides the seated characters when the room opens.
		bool flag4 = RoomScreen.MapKind != 7;
		if (flag4)
		{
			for (int j = 0; j < 8; j++)
			{
				Character character = GameBoard.players[j];
				bool flag5 = character != null && character.Id != -1;
				if (flag5)
				{
					character.IsVisible = false;
				}
			}
		}
		this.ComputeSeatPositions();
		for (int k = 0; k < 8; k++)
		{
			Character character2 = GameBoard.players[k];
			bool flag6 = character2 != null && character2.Id != -1;
			if (flag6)
			{
				// Clears the turret rotation, aim offset and bob offset so each character is drawn
				// in a neutral pose in the room.
				character2.TurretRotation = (character2.AimOffset = (character2.BobOffset = 0));
			}
		}
		base.Activate();
		for (int l = 0; l < GameBoard.monsters.Length; l++)
		{
			bool flag7 = GameBoard.monsters[l] != null;
			if (flag7)
			{
				// Drops any monsters left from a previous match.
				GameBoard.monsters[l] = null;
			}
		}
		bool flag8 = GameScreen.ChatMessage != null;
		if (flag8)
		{
			GameScreen.ChatMessage.ClearMapBuffers();
		}
		bool flag9 = GameScreen.ItemMap != null;
		if (flag9)
		{
			GameScreen.ItemMap.ClearMapBuffers();
		}
		GameScreen.Objects.PurgeAll();
		SpriteCache.ResetSlotsG();
		MainMenuScreen3.GetInstance().Clear();
	}

	public static void DrawPlaceholder(UiDrawer g, int imageId, int x, int y)
	{
	}

	public void ReleaseScreenResources()
	{
		BattleMap.imageEntries.PurgeAll();
		BattleMap.units.PurgeAll();
		// Purges the cached map images and units, then starts a local game on the selected page's
		// map.
		GameplayScreen.CurrentInput.StartLocalGame((int)RoomScreen.SelectedPage);
	}

	protected void ShowKickMenu()
	{
		ObjectList list = new ObjectList("do kick");
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			// Offers every other seated player; this check uses Id >= 0 to exclude empty seats.
			bool flag = character != null && character.Id != GameBootstrap.MainHandler.Id && character.Id >= 0;
			if (flag)
			{
				list.Attach(new MenuButton(character.Name, this, 1017, character));
			}
		}
		GameMain.MenuStack.OpenList(list, 0);
	}

	public void SetOwnTeam(int hostId)
	{
		// Stores the host id and tags the host's character. Unlike MarkCurrentSeats, it never
		// clears tags on other seats.
		this.hostId = hostId;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == this.hostId;
			if (flag)
			{
				character.HasTag = true;
			}
		}
	}

	protected void ReopenChat()
	{
		GameMain.MainPanel.OpenBossList();
		GameMain.MainPanel.Initialize();
	}

	/// <summary>
	/// Stores the new bet and marks every occupied seat not ready. ReadyAllSeats is the opposite.
	/// </summary>
	public void UnreadyAllSeats(int betMoney)
	{
		this.betMoney = betMoney;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			bool flag = GameBoard.players[i] != null;
			if (flag)
			{
				GameBoard.players[i].HasTag = false;
			}
		}
	}

	public void ReadyAllSeats(int betMoney)
	{
		this.betMoney = betMoney;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			bool flag = GameBoard.players[i] != null;
			if (flag)
			{
				GameBoard.players[i].HasTag = true;
			}
		}
	}

	public int GetSeatTeam(int seatIndex)
	{
		// Returns the player id in that seat, not a team. An empty seat makes the member access
		// throw.
		return GameBoard.players[seatIndex].Id;
	}

	public static bool IsSpecialKey(int keyCode)
	{
		// Returns true for the key codes -1, 51, -12, 8, 7, 113 and -36, and false for all others.
		bool flag = keyCode != -1;
		if (flag)
		{
			bool flag2 = keyCode != 51;
			if (flag2)
			{
				bool flag3 = keyCode != -12;
				if (flag3)
				{
					bool flag4 = keyCode != 8;
					if (flag4)
					{
						bool flag5 = keyCode != 7;
						if (flag5)
						{
							bool flag6 = keyCode != 113;
							if (flag6)
							{
								bool flag7 = keyCode != -36;
								if (flag7)
								{
									return false;
								}
							}
						}
					}
				}
			}
		}
		return true;
	}

	public void ShowMessageMenu()
	{
		// Lists every other seated player; each entry carries its Character as data with action
		// 1000.
		ObjectList list = new ObjectList("do view mess");
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id != GameBootstrap.MainHandler.Id && character.Id != -1;
			if (flag)
			{
				list.Attach(new MenuButton(character.Name, this, 1000, character));
			}
		}
		GameMain.MenuStack.OpenList(list, 0);
	}

	public override void HandleButtonInput()
	{
		// The whole handler is skipped while the main panel is expanded.
		bool isExpanded = GameMain.MainPanel.IsExpanded;
		if (!isExpanded)
		{
			bool isPointerReleased = GameMain.IsPointerReleased;
			if (isPointerReleased)
			{
				// A tap anywhere over the item bar acts as pressing the bag button. The area
				// starts 15 pixels left of the first cell centre.
				bool num = GameMain.IsTouchInsideArea(this.itemBarX - 15, this.itemBarY - 15, Character.EmptyItems.Length * 30, 30);
				if (num)
				{
					this.bagButton.CommitOrderedJ();
				}
				// In compact layout, a host tapping the top-centre 100x90 area, where the map
				// preview sits, opens the map list.
				bool flag = this.hostId == GameBootstrap.MainHandler.Id && GameMain.IsCompactLayout && GameMain.IsTouchInsideArea(GameMain.HalfWidth - 50, 10, 100, 90) && GameMain.IsCompactLayout;
				if (flag)
				{
					this.mapListButton.CommitOrderedJ();
				}
			}
			// KeyPressed[4] or a drag moves the cursor left; KeyPressed[6] or a handled click in
			// the branch below moves it right.
			bool flag2 = GameMain.KeyPressed[4] || GameScreen2.IsDragging;
			if (flag2)
			{
				bool flag3 = this.focusArea == 0;
				if (flag3)
				{
					bool flag4 = !this.IsTeamSwitching;
					if (flag4)
					{
						// Seat selection wraps from 0 to SlotCount - 1 and is frozen while team
						// switching.
						this.selectedSeat--;
						bool flag5 = this.selectedSeat < 0;
						if (flag5)
						{
							this.selectedSeat = RoomScreen.SlotCount - 1;
						}
					}
				}
				else
				{
					bool flag6 = this.focusArea == 1;
					if (flag6)
					{
						bool pickingItem = this.isPickingItem;
						if (pickingItem)
						{
							this.selectedItem--;
							bool flag7 = this.selectedItem < 0;
							if (flag7)
							{
								// Item selection wraps over 0 to 9. Without an active pick, the
								// cursor returns to the seat row, at the last seat when moving
								// left and at the first when moving right.
								this.selectedItem = 9;
							}
							this.ScrollToItem(this.itemBarX - 45, this.itemBarY - 22);
						}
						else
						{
							this.focusArea = 0;
							this.selectedSeat = RoomScreen.SlotCount - 1;
						}
					}
				}
			}
			else
			{
				bool flag8 = GameMain.KeyPressed[6] || GameScreen2.IsClickHandled;
				if (flag8)
				{
					bool flag9 = this.focusArea == 0;
					if (flag9)
					{
						bool flag10 = !this.IsTeamSwitching;
						if (flag10)
						{
							this.selectedSeat++;
							bool flag11 = this.selectedSeat > RoomScreen.SlotCount - 1;
							if (flag11)
							{
								this.selectedSeat = 0;
							}
						}
					}
					else
					{
						bool flag12 = this.focusArea == 1;
						if (flag12)
						{
							bool pickingItem2 = this.isPickingItem;
							if (pickingItem2)
							{
								this.selectedItem++;
								bool flag13 = this.selectedItem > 9;
								if (flag13)
								{
									this.selectedItem = 0;
								}
								this.ScrollToItem(this.itemBarX - 45, this.itemBarY - 22);
							}
							else
							{
								this.focusArea = 0;
								this.selectedSeat = 0;
							}
						}
					}
				}
			}
			// A tap in the top-left 50x50 corner opens the chat dialog when no other display is
			// shown. The release is consumed so later checks in this frame do not also react to
			// it.
			bool flag14 = GameMain.IsPointerReleased && GameMain.IsTouchInsideArea(0, 0, 50, 50);
			if (flag14)
			{
				GameMain.IsPointerReleased = false;
				bool flag15 = GameMain.ActiveDisplay == null;
				if (flag15)
				{
					GameMain.InputDialogBox = new ActionMenu();
					GameMain.InputDialogBox.ShowConfirmMenu("Chat", new MenuButton(Strings.Send(), this, 1, null), new MenuButton(Strings.Cancel(), this, 2, null), TextInput.FieldTypeDefault);
					GameMain.InputDialogBox.Update();
					bool flag16 = GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 1;
					if (flag16)
					{
						GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
					}
				}
			}
			// A disabled input field with the panel closed is treated as a pending submit. The
			// flag is cleared first so the message is sent only once.
			bool isDisabled = GameMain.InputDialogBox.MainItem.IsDisabled && !GameMain.MainPanel.IsExpanded;
			if (isDisabled)
			{
				GameMain.InputDialogBox.MainItem.IsDisabled = false;
				this.SendChatMessage();
			}
			bool isCompactLayout = GameMain.IsCompactLayout;
			if (isCompactLayout)
			{
				// In compact layout, a tap at the right edge opens the message panel, but only
				// when it holds at least two items.
				bool flag17 = GameMain.MainPanel.ItemList.LengthOrZero() >= 2 && !GameMain.MainPanel.IsExpanded && GameMain.IsTouchInsideArea(GameMain.ScreenWidth - 30, 40, 30, 30) && GameMain.IsPointerReleased;
				if (flag17)
				{
					GameMain.IsPointerReleased = false;
					GameMain.MainPanel.EnterConfirmState();
					GameMain.MainPanel.Initialize();
				}
			}
			base.HandleButtonInput();
			// Input state is reset after the base handler, so the base still sees this frame's
			// keys.
			GameScreen2.ResetInputState();
		}
	}

	private void ToggleReady()
	{
		// Nothing happens while the ready cooldown is still running.
		bool flag = this.ReadyCooldown != 0;
		if (!flag)
		{
			// True when the player is not ready yet, so the request is to become ready. This value
			// is sent to the server as the desired state.
			bool flag2 = !GameBoard.players[(int)GameplayScreen.ClickCount].HasTag;
			if (flag2)
			{
				// Becoming ready needs at least the bet in coins. Only that direction starts the
				// 30-frame cooldown; un-readying has none.
				bool flag3 = GameBootstrap.MainHandler.Coins < this.betMoney;
				if (flag3)
				{
					GameMain.ShowConfirmMessage(Strings.NotEnoughMoney());
					return;
				}
				this.ReadyCooldown = 30;
			}
			MessageOverlay.BeginSourceTip();
			// HasTag is not changed here; the new ready state is left to the server's reply.
			GameClient.GetInstance().SendBoolCommand16(flag2);
		}
	}

	protected void ShowFriendMenu()
	{
		ObjectList list = new ObjectList("do fire friend");
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id != GameBootstrap.MainHandler.Id && character.Id != -1;
			if (flag)
			{
				list.Attach(new MenuButton(character.Name, this, 1016, character));
			}
		}
		GameMain.MenuStack.OpenList(list, 0);
	}

	public void DrawSeatsAndNames(UiDrawer g)
	{
		// Team scores are rebuilt on every draw by seat parity. The sums are kept in sbyte, so
		// totals above 127 wrap.
		this.TeamOneScore = (this.TeamTwoScore = 0);
		for (int i = 0; i < 8; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id != -1;
			if (flag)
			{
				bool flag2 = i % 2 == 0;
				if (flag2)
				{
					this.TeamOneScore += (sbyte)character.Score;
				}
				else
				{
					this.TeamTwoScore += (sbyte)character.Score;
				}
				// Even seats face direction 0 and odd seats face direction 2. The icon and label
				// offsets are mirrored to match.
				int num = character.Direction = ((i % 2 != 0) ? 2 : 0);
				character.Offset = -1;
				character.DrawShadow(g, this.seatX[i], this.seatY[i]);
				character.DrawIcon(g, this.seatX[i] + ((num != 2) ? (-5) : 25), this.seatY[i] - 53);
				// A ready guest is labelled "ok", and the host gets the host label in the same
				// spot instead.
				bool flag3 = character.HasTag && character.Id != this.hostId;
				if (flag3)
				{
					TextStyle.PaletteStyle3.DrawTextWithStyle(g, "ok", this.seatX[i] + ((num != 2) ? 5 : (-5)), this.seatY[i] - 48, 2, TextStyle.PaletteStyle5);
				}
				bool flag4 = character.Id == this.hostId;
				if (flag4)
				{
					TextStyle.PaletteStyle3.DrawTextWithStyle(g, Strings.Host(), this.seatX[i] + ((num != 2) ? 5 : (-5)), this.seatY[i] - 48, 2, TextStyle.PaletteStyle5);
				}
				TextStyle nameStyle = (i % 2 != 0) ? TextStyle.PaletteStyle13 : TextStyle.PaletteStyle11;
				TextStyle borderStyle = (i % 2 != 0) ? TextStyle.PaletteStyle14 : TextStyle.PaletteStyle14;
				// The text under each seat alternates every 30 frames. Frames 31 to 59 of each 60
				// show the name, the rest show the strength, and nothing is shown when the
				// strength is 0.
				bool flag5 = (int)GameMain.FrameCounter % 60 > 30;
				if (flag5)
				{
					nameStyle.DrawTextWithStyle(g, character.Name, (i % 2 != 0) ? (this.seatX[i] + 16) : (this.seatX[i] - 16), this.seatY[i] + 5, (i % 2 != 0) ? 1 : 0, borderStyle);
				}
				else
				{
					bool flag6 = character.Strength != 0;
					if (flag6)
					{
						nameStyle.DrawTextWithStyle(g, "SM: " + character.Strength.ToString(), (i % 2 != 0) ? (this.seatX[i] + 16) : (this.seatX[i] - 16), this.seatY[i] + 5, (i % 2 != 0) ? 1 : 0, borderStyle);
					}
				}
			}
		}
		bool flag7 = GameMain.ScreenHeight > 220;
		if (flag7)
		{
			try
			{
				bool flag8 = RoomScreen.MapKind == 5;
				if (flag8)
				{
					// The effect index counts back from the array end by the pages left. With 10
					// entries, recordCount 10 and page 3, it gives 10 - 7 = 3. An index out of
					// range is swallowed by the catch.
					int num2 = RoomScreen.EffectFrames.Length - ((int)BattleMap.recordCount - (int)RoomScreen.SelectedPage);
					Character.DispatchWeaponEffect(RoomScreen.EffectIds[num2], GameMain.ScreenWidth / 2, GameMain.ScreenHeight - 95 - (GameMain.IsCompactLayout ? 4 : 0), g);
				}
			}
			catch (Exception)
			{
			}
		}
		// Cancels the vertical offset that was built up while drawing the characters.
		g.AccumulateOffsetScaled(0, -g.ComputeScaledOffsetY());
	}

	public void ShowSeatMessage(int playerId, string message, int duration)
	{
		// Messages for a player who is not seated are dropped silently.
		int num = this.FindSeatIndex(playerId);
		bool flag = num != -1;
		if (flag)
		{
			FloatingText floatingText = new FloatingText();
			floatingText.Enqueue(duration, this.seatX[num], this.seatY[num] - 40, message);
		}
	}

	public override void OnKeyUp(int keyCode)
	{
		// Any other key released while no menu, panel or display is open starts the chat dialog.
		// Code 10 is excluded. The key itself becomes the first typed character.
		bool flag = !GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != 10 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode);
		if (flag)
		{
			GameMain.InputDialogBox.ShowConfirmMenu("Chat", new MenuButton(Strings.Send(), this, 1, null), new MenuButton(Strings.Cancel(), this, 2, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			GameMain.InputDialogBox.MainItem.ProcessCharKey(keyCode);
			GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
		}
		base.OnKeyUp(keyCode);
	}

	public void MoveSeat(int playerId, sbyte newSeat)
	{
		// The player must be seated: a -1 from FindSeatIndex makes the array read below throw.
		int num = this.FindSeatIndex(playerId);
		Character value = GameBoard.players[num];
		GameBoard.players[(int)newSeat] = value;
		Character character = GameBoard.players[(int)newSeat];
		int team;
		// Odd seats are team 1 and even seats are team 0, the same split that the drawing and
		// strength sums use.
		if ((int)newSeat % 2 != 0)
		{
			team = 1;
		}
		else
		{
			team = 0;
		}
		character.Team = (sbyte)team;
		GameBoard.players[num] = null;
		bool flag = playerId == GameBootstrap.MainHandler.Id;
		if (flag)
		{
			// When the local player moves, their own seat index and ShiftAmount follow the new
			// seat.
			GameplayScreen.ClickCount = newSeat;
			GameBootstrap.MainHandler.ShiftAmount = (int)newSeat;
		}
		GameHelper.LogDebugMessage("indexOfme= " + GameplayScreen.ClickCount.ToString());
	}

	public void SetSeat(int seatIndex, Character character)
	{
		GameBoard.players[seatIndex] = character;
	}

	public static int[] CreateDefaultSeatFlags()
	{
		int[] array = new int[(int)RoomScreen.SlotCount];
		array[1] = 1;
		array[1] = 0;
		array[0] = 1;
		array[6] = 0;
		array[7] = 0;
		array[6] = 0;
		return array;
	}

	public void SetSeatCharacter(int playerId, sbyte characterIndex)
	{
		// characterIndex must be between 0 and 11, matching CharacterNames. The player must also
		// be seated, or GetSeatById returns null and the assignment throws.
		this.GetSeatById(playerId).Action = characterIndex;
		this.ShowSeatMessage(playerId, "\n--" + RoomScreen.CharacterNames[(int)characterIndex] + "-", 24);
	}

	public void SetSeatEmote(int playerId, sbyte characterIndex)
	{
		this.GetSeatById(playerId).Action = characterIndex;
		// Same as SetSeatCharacter, with different fixed text around the name and a duration of 5.
		this.ShowSeatMessage(playerId, "/gui2/lineColor01.png" + RoomScreen.CharacterNames[(int)characterIndex] + "Bật", 5);
	}

	protected void ReleaseAssets()
	{
		// Sends the same command as ExitToLobby, but shows the title overlay instead of the tip
		// overlay.
		GameClient.GetInstance().SendCommand71();
		MessageOverlay.BeginSourceTitle();
	}

	public static int[] CreateEmptyScoreArray()
	{
		// A new int array already holds zeros, so every slot in the returned array is 0.
		int[] array = new int[(int)RoomScreen.SlotCount];
		array[0] = 0;
		array[1] = 0;
		array[2] = 0;
		array[3] = 0;
		array[4] = 0;
		array[5] = 0;
		return array;
	}

	public override void DrawScreen(UiDrawer g)
	{
		// The draw order sets the stacking: background, stones, characters, header, item bar and
		// name list. base.DrawScreen comes last so its buttons sit on top.
		BackgroundScene.DrawFrame(g);
		this.DrawSeatBases(g);
		this.DrawSeatsAndNames(g);
		bool flag = !GameMain.MainPanel.IsExpanded;
		if (flag)
		{
			GameMain.PaintFirstSprite(g);
		}
		try
		{
			// A failure while drawing the header is swallowed so the rest of the screen still
			// draws.
			this.DrawRoomHeader(g);
		}
		catch (Exception)
		{
		}
		this.DrawSeats(g, this.itemBarX, this.itemBarY);
		g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
		g.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		GameplayScreen.DrawNameList(g);
		bool flag2 = GameMain.IsCompactLayout;
		if (flag2)
		{
			g.DrawSpriteWithFlags(RoomScreen.ChatIcon, 10, 10, 0, false);
		}
		// A badge with the unread count is shown at the top right while the message panel is
		// closed.
		bool flag3 = GameMain.MainPanel.MessageCount > 0 && !GameMain.MainPanel.IsExpanded;
		if (flag3)
		{
			g.DrawSpriteWithFlags(RoomScreen.ChatIcon, GameMain.ScreenWidth - 5, 45, UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth, false);
			TextStyle.PaletteStyle3.DrawTextWithStyle(g, GameMain.MainPanel.MessageCount.ToString() + string.Empty, GameMain.ScreenWidth - 28, 47, 1, TextStyle.PaletteStyle5);
		}
		base.DrawScreen(g);
	}

	private void InviteAll()
	{
		// Sends the invite-all request with target -1 and confirms to the user at once.
		GameClient.GetInstance().SendBoolInt(true, -1);
		GameMain.ShowConfirmMessage(Strings.InviteSent());
	}

	public void SyncSeatLocks()
	{
		// Asks the server for an icon for each occupied seat, using that character's dropDelay as
		// a short id. SyncAllSeatLocks does the same.
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			if (character != null)
			{
				GameClient.GetInstance().RequestIcon((short)character.dropDelay);
			}
		}
	}

	public static void LoadImages()
	{
		// A failed load leaves the image null. DrawRoomHeader's fallback draws RandomMapImage.
		try
		{
			RoomScreen.RandomMapImage = GameMain.LoadImageAsset("/randomMap.png");
			RoomScreen.ChatIcon = GameMain.LoadImageAsset("/iconChat.png");
		}
		catch (Exception)
		{
		}
	}

	public void SetMenuPage(sbyte page)
	{
		GameMain.ClearActiveDisplay();
		RoomScreen.SelectedPage = page;
	}

	/// <summary>
	/// The Character object stays in its seat. Setting Id to -1 makes the other loops here treat
	/// the seat as empty.
	/// </summary>
	public void ClearSeatsById(int playerId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == playerId;
			if (flag)
			{
				character.Id = -1;
				character.Name = string.Empty;
				character.HasTag = false;
			}
		}
	}

	/// <summary>
	/// Returns the first seat index holding that player id, or -1.
	/// </summary>
	public int FindSeatIndex(int playerId)
	{
		int i = 0;
		while (i < GameBoard.players.Length)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == playerId;
			if (flag)
			{
				return i;
			}
			i++;
		}
		return -1;
	}

	/// <summary>
	/// Shows the tip panel, sends a leave-board request and switches to the main menu screen. It
	/// then purges the map images and units.
	/// </summary>
	protected void StartGame()
	{
		TipPanel.GetSharedInstance().Activate();
		RoomScreen.IsGameStarted = true;
		GameClient.GetInstance().SendLeaveBoard();
		MainMenuScreen3.GetInstance().Activate();
		BattleMap.imageEntries.PurgeAll();
		BattleMap.units.PurgeAll();
	}

	public void OnRemoteImage(short imageId, Texture2 image)
	{
	}

	public static void UpdateTeamPercents()
	{
		bool flag = GameBoard.players == null;
		if (!flag)
		{
			// Only occupied seats with an id other than -1 count toward the strength totals.
			RoomScreen.totalStrength = 0;
			RoomScreen.teamOnePercent = 0;
			RoomScreen.teamTwoPercent = 0;
			for (int i = 0; i < 8; i++)
			{
				Character character = GameBoard.players[i];
				bool flag2 = character != null;
				if (flag2)
				{
					bool flag3 = character == null || character.Id != -1;
					if (flag3)
					{
						RoomScreen.totalStrength += character.Strength;
					}
				}
			}
			// A total of zero leaves both percents at 0, which avoids a division by zero.
			bool flag4 = RoomScreen.totalStrength == 0;
			if (!flag4)
			{
				for (int j = 0; j < 8; j++)
				{
					Character character2 = GameBoard.players[j];
					bool flag5 = character2 != null;
					if (flag5)
					{
						bool flag6 = character2 == null || character2.Id != -1;
						if (flag6)
						{
							bool flag7 = j % 2 == 0;
							if (flag7)
							{
								RoomScreen.teamOnePercent += character2.Strength;
							}
							else
							{
								RoomScreen.teamTwoPercent += character2.Strength;
							}
						}
					}
				}
				// Integer division truncates. Strengths of 1 and 1 on even seats and 1 on an odd
				// seat give 66 and 33, which together make 99.
				RoomScreen.teamOnePercent = RoomScreen.teamOnePercent * 100 / RoomScreen.totalStrength;
				RoomScreen.teamTwoPercent = RoomScreen.teamTwoPercent * 100 / RoomScreen.totalStrength;
			}
		}
	}

	/// <summary>
	/// Returns the first seated Character with that id, or null when none matches.
	/// </summary>
	public Character GetSeatById(int playerId)
	{
		int i = 0;
		while (i < GameBoard.players.Length)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == playerId;
			if (flag)
			{
				return character;
			}
			i++;
		}
		return null;
	}

	protected void ShowPlayerCountMenu()
	{
		ObjectList list = new ObjectList(" do set max player");
		list.Attach(new MenuButton("4 vs 4", this, 1022, null));
		list.Attach(new MenuButton("3 vs 3", this, 1023, null));
		list.Attach(new MenuButton("2 vs 2", this, 1024, null));
		list.Attach(new MenuButton("1 vs 1", this, 1025, null));
		GameMain.MenuStack.OpenList(list, 0);
	}

	public void SetSeatReady(int playerId, bool isReady)
	{
		// Every seat matching the id gets the given ready flag.
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			bool flag = character != null && character.Id == playerId;
			if (flag)
			{
				character.HasTag = isReady;
			}
		}
	}

	protected void ExitToLobby()
	{
		// Sends the leave request and shows the waiting overlay; the screen change itself is not
		// made here.
		GameClient.GetInstance().SendCommand71();
		MessageOverlay.BeginSourceTip();
	}

	public void ShowSeatTitle(int playerId, sbyte characterIndex)
	{
		this.GetSeatById(playerId).Action = characterIndex;
		// Same pattern as SetSeatCharacter, with its own fixed text and a duration of 40.
		this.ShowSeatMessage(playerId, "Doi sung\n" + RoomScreen.CharacterNames[(int)characterIndex] + " !", 40);
	}

	public void OnImageLoaded(short imageId, Texture2 image)
	{
	}

	public int[] CopyScores()
	{
		// Returns a fresh copy, so callers can change it without touching SlotValues.
		int[] array = new int[RoomScreen.SlotValues.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = RoomScreen.SlotValues[i];
		}
		return array;
	}

	public void MarkClosing()
	{
		this.isClosing = true;
	}

	protected void ShowBetMenu()
	{
		ObjectList list = new ObjectList("menu");
		// The bet choices depend on MapKind, and kinds 2 and 3 offer the same three. Any other
		// kind opens an empty list.
		bool flag = RoomScreen.MapKind == 0;
		if (flag)
		{
			list.Attach(new MenuButton("100\n" + Strings.Currency(), this, 2001, null));
			list.Attach(new MenuButton("200\n" + Strings.Currency(), this, 2002, null));
			list.Attach(new MenuButton("500\n" + Strings.Currency(), this, 2003, null));
			list.Attach(new MenuButton("1000\n" + Strings.Currency(), this, 2004, null));
		}
		bool flag2 = RoomScreen.MapKind == 1;
		if (flag2)
		{
			list.Attach(new MenuButton("1000\n" + Strings.Currency(), this, 2005, null));
			list.Attach(new MenuButton("2000\n" + Strings.Currency(), this, 2006, null));
			list.Attach(new MenuButton("5000\n" + Strings.Currency(), this, 2007, null));
			list.Attach(new MenuButton("10000\n" + Strings.Currency(), this, 2008, null));
		}
		bool flag3 = RoomScreen.MapKind == 2;
		if (flag3)
		{
			list.Attach(new MenuButton("10000\n" + Strings.Currency(), this, 2009, null));
			list.Attach(new MenuButton("20000\n" + Strings.Currency(), this, 2010, null));
			list.Attach(new MenuButton("50000\n" + Strings.Currency(), this, 2011, null));
		}
		bool flag4 = RoomScreen.MapKind == 3;
		if (flag4)
		{
			list.Attach(new MenuButton("10000\n" + Strings.Currency(), this, 2009, null));
			list.Attach(new MenuButton("20000\n" + Strings.Currency(), this, 2010, null));
			list.Attach(new MenuButton("50000\n" + Strings.Currency(), this, 2011, null));
		}
		GameMain.MenuStack.OpenList(list, 0);
	}

	private void ShowRoomNameInput()
	{
		// Reuses the existing dialog object. Confirm sends 1021 to set the name, and cancel sends
		// 1019 to close.
		GameMain.InputDialogBox.ShowConfirmMenu(Strings.RoomName(), new MenuButton(string.Empty, this, 1021, null), new MenuButton(string.Empty, this, 1019, null), TextInput.FieldTypeDefault);
		GameMain.InputDialogBox.Update();
		GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
	}

	public static void DrawRoomNumber(int value, int x, int y, UiDrawer g)
	{
		TextStyle.PaletteStyle31.DrawShadowLayer(g, value.ToString() + string.Empty, x, y, 8);
	}

	public void SyncAllSeatLocks()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			if (character != null)
			{
				GameClient.GetInstance().RequestIcon((short)character.dropDelay);
			}
		}
	}
}
