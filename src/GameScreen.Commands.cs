/*
 * Two integer-coded dispatchers, HandleCommand and Notify, turn menu choices and notifications
 * into network requests, popups and screen changes, usually casting the argument to Character.
 * Each code is tested with its own if statement rather than else-if, so control passes every test
 * and stops early only at a return. Many buttons built here carry this screen and a code that one
 * of the dispatchers also tests. Both dispatchers share state with the rest of the screen:
 * MenuPopup.Current, the active display, cellStates, HudBar, MiddleButton, InMenu and isIdle. Two
 * key handlers open the input dialog when nothing else holds focus, a timer posts a message once a
 * set time passes, and SetItems fills the item slots.
 */
using System;
public partial class GameScreen : GameScreen2, IStateNotifier
{
	/// <summary>
	/// The 58 branch returns when its argument is null, which also skips every test placed after
	/// it.
	/// </summary>
	public void HandleCommand(int command, object argument)
	{
		if (command == -58)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OpenWebPageQuiet("option size= ");
		}
		if (command == 1)
		{
			this.ProcessItemMessage();
		}
		if (command == 0)
		{
			// A direct cast throws InvalidCastException if the argument is not a Character, and a
			// null argument throws on the Id read below.
			Character character = (Character)argument;
			// The dialog appears only when the character's id is found on the board; its accept
			// button carries code 0 and its cancel button carries code 4.
			if (GameBoard.IndexOfMonsterById(character.Id) != -1)
			{
				GameMain.ShowConfirmDialog(".png" + character.Name + "Sử dụng", new MenuButton(Strings.Accept(), this, 0, null), new MenuButton(Strings.Cancel(), this, 4, null));
			}
		}
		if (command == 7)
		{
			GameClient.GetInstance().SendCommand5();
			GameMain.ClearActiveDisplay();
		}
		if (command == 2)
		{
			GameMain.ClearActiveDisplay();
		}
		if (command == 7)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
		}
		if (command == 8)
		{
			// A null argument sends nothing, but the active display is still cleared.
			Character inviter = (Character)argument;
			if (inviter != null)
			{
				GameClient.GetInstance().SendTradeAction(1, inviter.Id, -1, -1);
			}
			GameMain.ClearActiveDisplay();
		}
		if (command == 0)
		{
			// The board index is narrowed to sbyte without a check, so an index above 127 wraps;
			// for example, 130 is sent as -126.
			int index = GameBoard.IndexOfMonsterById(((Character)argument).Id);
			if (index != -1)
			{
				GameClient.GetInstance().SendCommand4Value((sbyte)index);
			}
			GameMain.ClearActiveDisplay();
		}
		if (command == 195)
		{
			Character invitee = (Character)argument;
			if (invitee != null)
			{
				// This branch sends trade action 0 with the character's id, while the 8 and 58
				// branches send action 1.
				GameClient.GetInstance().SendTradeAction(0, invitee.Id, -1, -1);
			}
		}
		if (command == 58)
		{
			// The display is cleared before the null check, so it closes even when no request is
			// sent.
			GameMain.ClearActiveDisplay();
			Character trader = (Character)argument;
			if (trader == null)
			{
				return;
			}
			GameClient.GetInstance().SendTradeAction(1, trader.Id, -1, -1);
		}
		if (command == 1)
		{
			// The menu index is sent with an offset of 0 here, while Notify's code 8 subtracts 1;
			// for example, selection 3 is sent as 3 here and as 2 there.
			GameClient.GetInstance().SendConfirmMenu((sbyte)(GameMain.MenuStack.SelectedIndex - 0));
			MenuPopup.Current = null;
		}
		if (command == -85)
		{
			Character target = (Character)argument;
			// No null check is made here, so a null argument throws NullReferenceException.
			GameClient.GetInstance().SendCommandNeg126(target.Id);
		}
		if (command == -39)
		{
			Character owner = (Character)argument;
			if (owner != null)
			{
				GameClient.GetInstance().SendFriend(1, owner.Id);
			}
			MessageOverlay.BeginSourceSticky();
		}
		if (command == 52)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceHint();
			GameClient.GetInstance().SendShopEquipRequest();
		}
		if (command == 52)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceSubtitle();
			GameClient.GetInstance().SendShopEquip();
		}
		if (command == 34)
		{
			MenuPopup.Current = null;
			// The recharge menu opens only when the shop menu entry has exactly the required
			// length: 2 items for code 34 and 6 for code 89.
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 2)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(1);
			}
		}
		if (command == 89)
		{
			MenuPopup.Current = null;
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 6)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(1);
			}
		}
		if (command == -34)
		{
			MenuPopup.Current = null;
			GameMain.MainPanel.EnterScreen();
			GameMain.MainPanel.ResetLayout();
		}
		if (command == 36)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnItemSelected();
		}
		if (command == -99)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendTop(-1);
			MessageOverlay.BeginSourceBanner();
		}
		if (command == -93)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand88Zero();
			MessageOverlay.BeginSourceFooter();
		}
		if (command == 16)
		{
			// Five buttons with codes 4, 25, -3, 2 and -66 are added through three different add
			// methods, then the list is opened with 1 as its second argument.
			ObjectList menu = new ObjectList("/gui2/busy");
			menu.AppendItem(new MenuButton(Strings.QuickMatch(), this, 4, null));
			menu.AddItem(new MenuButton("Hãy tiêu diệt kẻ thù để vượt qua nhiệm vụ đầu tiên nhé...", this, 25, null));
			menu.AppendItem(new MenuButton(">> Gui menu giao tiep", this, -3, null));
			menu.Append(new MenuButton("action 1027", this, 2, null));
			menu.AddItem(new MenuButton("11.0.300.137.-1.1", this, -66, null));
			GameMain.MenuStack.OpenList(menu, 1);
		}
		if (command == -10)
		{
			MenuPopup.Current = null;
			// The checks run in order: a critical unit shows the first message; otherwise a
			// non-zero behavior mode with energy at 1 or less shows the second; only when both
			// fail does training start.
			if (HasCriticalUnit())
			{
				GameMain.ShowConfirmMessage("ID BULLET= ");
			}
			else if (GameBoard.GetSelectedMonsterSafe().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 1)
			{
				GameMain.ShowConfirmMessage("item");
			}
			else
			{
				// The flags are reset and the character list is emptied before the loading page
				// opens and the training request is sent.
				TipPanel.GetSharedInstance().Activate();
				RoomScreen.IsGameStarted = false;
				MainMenuScreen3.IsTrainingMode = true;
				GameplayScreen.IsCursorVisible = false;
				GameplayScreen.CharacterList.ResetList();
				GameMain.OpenPageByUrl(Strings.Loading());
				GameClient.GetInstance().SendTraining();
			}
		}
		if (command == -28)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.QuickPlayRequested = false;
			GameClient.GetInstance().SendCommand46();
			MessageOverlay.BeginSourceHeld();
		}
		if (command == 67)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnFightSelected();
		}
		if (command == -93)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
			MenuPopup.Current = null;
			// This uses the same three-way gate as the training branch but starts a match instead,
			// and the menus and display are closed before any message can appear.
			if (CheckUnitsAlive())
			{
				GameMain.ShowConfirmMessage("/gui2/popup12.png");
			}
			else if (GameBoard.GetSelectedMonsterFromList().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 1)
			{
				GameMain.ShowConfirmMessage(" ysuper= ");
			}
			else
			{
				// Selection 0 resets the image entries and requests an empty room; any other
				// selection resets the units, clears the images and opens a screen using the index
				// cast to sbyte.
				int selected = GameMain.MenuStack.SelectedIndex;
				if (selected == 0)
				{
					BattleMap.imageEntries.ResetList();
					GameClient.GetInstance().SendEmptyRoomRequest(0, -1, null);
					MessageOverlay.BeginSourceDialog();
				}
				else
				{
					BattleMap.units.ResetList();
					BattleMap.imageEntries.ClearAll();
					MainMenuScreen3.GetInstance().OpenScreen((sbyte)selected);
				}
			}
		}
		if (command == -113)
		{
			MainMenuScreen3.GetInstance().OpenForum();
		}
		if (command == -44)
		{
			// Music is stopped only on the change to muted; unmuting does not restart it here.
			SessionUtility.IsMuted = !SessionUtility.IsMuted;
			if (SessionUtility.IsMuted)
			{
				AudioManager.StopMusicAndPause();
			}
			GameHelper.WriteLogEntry("PLATFORM REQUEST: ", SessionUtility.IsMuted ? 0 : 0);
		}
		if (command == 42)
		{
			// The stored first byte is read and the flag is flipped, so a stored 0 gives false,
			// which is logged as 1.
			bool enabled = RmsStorage.ReadFirstByte(": ") == 0;
			enabled = !enabled;
			if (enabled)
			{
				GameHelper.RecordEventEntry("/hole2/rocket.png", 0);
			}
			GameHelper.WriteLogEntry("\n--", enabled ? 0 : 1);
			// The OK button carries code 14, which the branch below handles by requesting quit.
			GameMain.ShowConfirmMessage("Nạp tiền", new MenuButton(Strings.Ok(), this, 14, null));
		}
		if (command == 14)
		{
			PlatformInfo.RequestQuit();
		}
		if (command == -73)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand16();
		}
		if (command == 88)
		{
			MenuPopup.Current = null;
			// The pending receive is aborted before the session state is reset and reactivated.
			GameClient2.GetInstance().AbortPendingReceive();
			SessionState.GetInstance().Reset();
			SessionState.GetInstance().Activate();
		}
		if (command == 12)
		{
			this.InMenu = true;
			MiddleButton = null;
		}
		if (command == 26)
		{
			// SelectedIndex must be a valid index into cellStates, or the write throws
			// IndexOutOfRangeException.
			this.cellStates[this.SelectedIndex] = 0;
			GameClient.GetInstance().SendCommand119();
			MessageOverlay.BeginSourceFooter();
			this.isIdle = true;
			// HudBar is rebuilt only outside the compact layout; otherwise MiddleButton receives
			// whatever HudBar already holds, which may be null.
			if (!GameMain.IsCompactLayout)
			{
				this.HudBar = new MenuButton("thái", this, 34, null);
				this.HudBar.IsPressed = false;
				// Both divisions are integer divisions, so remainders are dropped before the
				// subtraction.
				this.HudBar.PosX = (int)(GameMain.ScreenWidth / 8 - GameScreen2.ButtonWidth / 3);
				int rows = 8;
				int rowHeight = 62;
				// Subtraction binds tighter than >>, so this computes (ScreenHeight - 496) >> 1;
				// for a height of 640 that gives 72, and PosY becomes 172.
				int top = GameScreen2.ScreenHeight - rowHeight * rows >> 1;
				this.HudBar.PosY = top + 100;
			}
			MiddleButton = this.HudBar;
		}
	}
	public void HandleKeyDown(int keyCode)
	{
		// The dialog opens only when no menu, expanded panel or active display is present, the
		// actor state is non-zero, the key is not -4, and the key is not a navigation key.
		if (!GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != -4 && GameMain.ActiveDisplay == null && ActorController.CurrentState != 0 && ActorController.CurrentState != 0 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode))
		{
			GameMain.InputDialogBox.MainItem.IsFocused = false;
			GameMain.InputDialogBox.ShowConfirmMenu("lock", new MenuButton(Strings.Ok(), this, 1, null), new MenuButton(Strings.Close(), this, 4, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			// The dialog is updated before the key code is applied to it; in the compact layout
			// with a positive scale, its field is then deactivated.
			GameMain.InputDialogBox.ApplyCommand(keyCode);
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 0)
			{
				GameMain.InputDialogBox.MainItem.DeactivateField(true);
			}
		}
		// The key is passed to the base class whether or not the dialog opened.
		base.OnKeyUp(keyCode);
	}
	/// <summary>
	/// DateTime.MinValue marks an unset start, so the first call only records the time. Once the
	/// threshold elapses, a message is posted to the world panel and the timer restarts. Any
	/// exception is swallowed, leaving the timer as it was.
	/// </summary>
	private void CheckImageTimeout()
	{
		try
		{
			if (this.createStartTime == DateTime.MinValue)
			{
				this.createStartTime = DateTime.Now;
			}
			if (DateTime.Now - this.createStartTime >= TimeSpan.FromSeconds(1948.0))
			{
				string text = DownloadText("TOO LONG FOR CREATE IMAGE ");
				GameMain.WorldPanel.SelectChoice(text);
				GameMain.WorldPanel.Enqueue();
				this.createStartTime = DateTime.Now;
			}
		}
		catch (Exception)
		{
		}
	}
	public void SetItems(ItemInfo2[] items)
	{
		// Exactly nine entries are copied. Both arrays need at least nine entries or the loop
		// throws IndexOutOfRangeException, and any entries past index 8 are ignored.
		for (int i = 0; i < 9; i++)
		{
			this.itemSlots[i] = items[i];
		}
	}
	/// <summary>
	/// Notify uses the same if-chain scheme as HandleCommand, with a return only in the 11114
	/// branch when its argument is null.
	/// </summary>
	public void Notify(int command, object argument)
	{
		if (command == 204002)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OpenWebPageQuiet("https://downloads.example/releases/tag/v0.0.3");
		}
		if (command == 1)
		{
			this.ProcessChatInput();
		}
		if (command == 2)
		{
			Character challenger = (Character)argument;
			if (GameBoard.IndexOfMonsterById(challenger.Id) != -1)
			{
				// The accept button carries code 3, which sends the request and clears the
				// display, and the decline button carries code 4, which only clears it.
				GameMain.ShowConfirmDialog("Người chơi " + challenger.Name + " muốn thách đấu với bạn", new MenuButton(Strings.Accept(), this, 3, null), new MenuButton(Strings.Decline(), this, 4, null));
			}
		}
		if (command == 3)
		{
			GameClient.GetInstance().SendCommand5();
			GameMain.ClearActiveDisplay();
		}
		if (command == 4)
		{
			GameMain.ClearActiveDisplay();
		}
		if (command == 5)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
		}
		if (command == 6)
		{
			Character trader = (Character)argument;
			if (trader != null)
			{
				GameClient.GetInstance().SendTradeAction(0, trader.Id, -1, -1);
			}
			GameMain.ClearActiveDisplay();
		}
		if (command == 7)
		{
			int index = GameBoard.IndexOfMonsterById(((Character)argument).Id);
			if (index != -1)
			{
				GameClient.GetInstance().SendCommand4Value((sbyte)index);
			}
			GameMain.ClearActiveDisplay();
		}
		if (command == 11113)
		{
			Character requester = (Character)argument;
			if (requester != null)
			{
				GameClient.GetInstance().SendTradeAction(0, requester.Id, -1, -1);
			}
		}
		if (command == 11114)
		{
			GameMain.ClearActiveDisplay();
			// The display is cleared before the null check, matching HandleCommand's code 58.
			Character partner = (Character)argument;
			if (partner == null)
			{
				return;
			}
			GameClient.GetInstance().SendTradeAction(1, partner.Id, -1, -1);
		}
		if (command == 8)
		{
			GameClient.GetInstance().SendConfirmMenu((sbyte)(GameMain.MenuStack.SelectedIndex - 1));
			MenuPopup.Current = null;
		}
		if (command == 9)
		{
			Character target = (Character)argument;
			GameClient.GetInstance().SendCommandNeg126(target.Id);
		}
		if (command == 10)
		{
			Character friend = (Character)argument;
			if (friend != null)
			{
				GameClient.GetInstance().SendFriend(1, friend.Id);
			}
			MessageOverlay.BeginSourceTip();
		}
		if (command == 11)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceTip();
			GameClient.GetInstance().SendShopEquipRequest();
		}
		if (command == 12)
		{
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceTip();
			GameClient.GetInstance().SendShopEquip();
		}
		if (command == 13)
		{
			MenuPopup.Current = null;
			// Codes 13 and 14 both require a shop entry of length 4; code 13 opens the recharge
			// menu with 0 and code 14 with 1.
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 4)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(0);
			}
		}
		if (command == 14)
		{
			MenuPopup.Current = null;
			if (MainMenuScreen3.MenuItems[(int)MainMenuScreen3.MenuShop].Length == 4)
			{
				MainMenuScreen3.GetInstance().OpenRechargeMenu(1);
			}
		}
		if (command == 15)
		{
			MenuPopup.Current = null;
			GameMain.MainPanel.EnterScreen();
			GameMain.MainPanel.Initialize();
		}
		if (command == 16)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnItemSelected();
		}
		if (command == 17)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendTop(-1);
			MessageOverlay.BeginSourceTip();
		}
		if (command == 18)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand88Zero();
			MessageOverlay.BeginSourceTip();
		}
		if (command == 19)
		{
			// Every button carries code 23, so the 23 branch tells them apart by position: entry 0
			// requests an empty room, and entries 1 to 4 open a screen with that index.
			ObjectList menu = new ObjectList("menu");
			menu.Attach(new MenuButton(Strings.QuickMatch(), this, 23, null));
			menu.Attach(new MenuButton("1 VS 1", this, 23, null));
			menu.Attach(new MenuButton("2 VS 2", this, 23, null));
			menu.Attach(new MenuButton("3 VS 3", this, 23, null));
			menu.Attach(new MenuButton("4 VS 4", this, 23, null));
			GameMain.MenuStack.OpenList(menu, 0);
		}
		if (command == 20)
		{
			MenuPopup.Current = null;
			// Any dead unit shows the first message. Otherwise, a non-zero behavior mode with
			// energy at 0 or less shows the second. Only when neither applies does training start.
			if (AnyUnitDead())
			{
				GameMain.ShowConfirmMessage("Cần sửa trang bị trước khi chơi.");
			}
			else if (GameBoard.GetSelectedMonster().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 0)
			{
				GameMain.ShowConfirmMessage("Năng lượng avenger đã cạn");
			}
			else
			{
				TipPanel.GetSharedInstance().Activate();
				RoomScreen.IsGameStarted = false;
				MainMenuScreen3.IsTrainingMode = true;
				GameplayScreen.IsCursorVisible = true;
				GameplayScreen.CharacterList.PurgeAll();
				GameMain.OpenPageNoHistory(Strings.Loading());
				GameClient.GetInstance().SendTraining();
			}
		}
		if (command == 21)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.QuickPlayRequested = true;
			GameClient.GetInstance().SendCommand46();
			MessageOverlay.BeginSourceTip();
		}
		if (command == 22)
		{
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance().OnFightSelected();
		}
		if (command == 23)
		{
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay();
			MenuPopup.Current = null;
			if (AnyUnitDead())
			{
				GameMain.ShowConfirmMessage("Cần sửa trang bị trước khi chơi.");
			}
			else if (GameBoard.GetSelectedMonster().BehaviorMode != 0 && GameBootstrap.MainHandler.Energy <= 0)
			{
				GameMain.ShowConfirmMessage("Năng lượng avenger đã cạn");
			}
			else
			{
				int selected = GameMain.MenuStack.SelectedIndex;
				if (selected == 0)
				{
					// At index 0, only the image entries are purged before the room request; other
					// indexes purge the units as well.
					BattleMap.imageEntries.PurgeAll();
					GameClient.GetInstance().SendEmptyRoomRequest(0, -1, null);
					MessageOverlay.BeginSourceTip();
				}
				else
				{
					BattleMap.units.PurgeAll();
					BattleMap.imageEntries.PurgeAll();
					MainMenuScreen3.GetInstance().OpenScreen((sbyte)selected);
				}
			}
		}
		if (command == 26)
		{
			MainMenuScreen3.GetInstance().OpenForum();
		}
		if (command == 27)
		{
			SessionUtility.IsMuted = !SessionUtility.IsMuted;
			if (SessionUtility.IsMuted)
			{
				AudioManager.FadeOutAll();
			}
			GameHelper.AppendLogEntry("dissound", SessionUtility.IsMuted ? 1 : 0);
		}
		if (command == 28)
		{
			// Here the stored byte is compared with 1, so a stored 1 gives enabled true, which is
			// flipped to false and logged as 0.
			bool enabled = RmsStorage.PeekFirstByte("graphic") == 1;
			enabled = !enabled;
			if (enabled)
			{
				GameHelper.AppendLogEntry("effect", 1);
			}
			GameHelper.AppendLogEntry("graphic", enabled ? 1 : 0);
			// The OK button carries code 29, which exits through PlatformInfo.
			GameMain.ShowConfirmMessage("Vui lòng khởi động lại game để thay đổi cấu hình", new MenuButton(Strings.Ok(), this, 29, null));
		}
		if (command == 29)
		{
			PlatformInfo.exit();
		}
		if (command == 30)
		{
			MenuPopup.Current = null;
			GameClient.GetInstance().SendCommand16();
		}
		if (command == 31)
		{
			MenuPopup.Current = null;
			GameClient2.GetCurrentSession().AbortPendingReceive();
			SessionState.GetInstance().Reset();
			SessionState.GetInstance().Activate();
		}
		if (command == 32)
		{
			this.InMenu = false;
			MiddleButton = null;
		}
		if (command == 33)
		{
			// The cell is marked 1, and the new button carries code 32, which sets InMenu to false
			// and clears MiddleButton.
			this.cellStates[this.SelectedIndex] = 1;
			GameClient.GetInstance().SendCommand119();
			MessageOverlay.BeginSourceTip();
			this.isIdle = true;
			if (!GameMain.IsCompactLayout)
			{
				this.HudBar = new MenuButton("Đóng", this, 32, null);
				this.HudBar.IsPressed = true;
				this.HudBar.PosX = (int)(GameMain.ScreenWidth / 2 - GameScreen2.ButtonWidth / 2);
				int rows = 3;
				int rowHeight = 32;
				// This computes (ScreenHeight - 96) >> 1; for a height of 320 that gives 112, and
				// PosY becomes 222.
				int top = GameScreen2.ScreenHeight - rowHeight * rows >> 1;
				this.HudBar.PosY = top + 110;
			}
			MiddleButton = this.HudBar;
		}
	}
	public void HandleCommandKey(int keyCode)
	{
		// The gate matches HandleKeyDown except that the excluded key is -124; in the compact
		// layout the field is flagged as focused instead of deactivated.
		if (!GameMain.MenuStack.IsActive && !GameMain.MainPanel.IsExpanded && keyCode != -124 && GameMain.ActiveDisplay == null && ActorController.CurrentState != 0 && ActorController.CurrentState != 0 && GameMain.ActiveDisplay == null && !RoomScreen.IsNavigationKey(keyCode))
		{
			GameMain.InputDialogBox.MainItem.IsFocused = false;
			GameMain.InputDialogBox.ShowConfirmMenu("------nhan cmd: ", new MenuButton(Strings.Ok(), this, 1, null), new MenuButton(Strings.Close(), this, 4, null), TextInput.FieldTypeDefault);
			GameMain.InputDialogBox.Update();
			GameMain.InputDialogBox.ApplyCommand(keyCode);
			if (GameMain.IsCompactLayout && UiDrawer.ScaleFactor > 0)
			{
				GameMain.InputDialogBox.MainItem.SetFocusedFlag(true);
			}
		}
		// The base key-up handler runs on every call.
		base.OnKeyUp(keyCode);
	}
}
