public partial class GameScreen : GameScreen2, IStateNotifier {
	/// <summary>
	/// Each code is tested by its own if, not by an else chain, so every block whose code matches
	/// runs in source order. Codes 1, 6, 7 and 67 each have two blocks here. Only the -9 block can
	/// return early, and no later block matches -9 anyway.
	/// </summary>
	public void OnGameMessage (int action, object data) {
		if (action == 83) {
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance ().OpenWebPageQuiet ("  ::  ");
		}
		if (action == 1) {
			OnSoundToggle ();
		}
		if (action == 6) {
			// For code 6, data must be a non-null Character, because its Id is read without a
			// check.
			Character invited = (Character) data;
			// The dialog appears only when the character is on the board. Its Accept and Decline
			// buttons are built with this screen and codes 7 and 8, which are the codes the next
			// blocks handle.
			if (GameBoard.IndexOfMonsterById(invited.Id) != -1) {
				GameMain.ShowInfoDialog ("invite action = " + invited.Name + " ", new MenuButton (Strings.Accept (), this, 7, null), new MenuButton (Strings.Decline (), this, 8, null));
			}
		}
		if (action == 7) {
			GameClient.GetInstance ().SendCommand5 ();
			GameMain.ClearActiveDisplay ();
		}
		if (action == 8) {
			GameMain.ClearActiveDisplay ();
		}
		if (action == 5) {
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay ();
		}
		// This second code-7 block treats data as optional. A null skips the trade action, but the
		// display is cleared either way.
		if (action == 7) {
			Character trader = (Character) data;
			if (trader != null) {
				GameClient.GetInstance ().SendTradeAction (0, trader.Id, -1, -1);
			}
			GameMain.ClearActiveDisplay ();
		}
		if (action == 1) {
			// Code 1 also needs a non-null Character in data. The board index is sent as an sbyte,
			// so it must fit in 0 to 127.
			int index = GameBoard.IndexOfMonsterById (((Character) data).Id);
			if (index != -1) {
				GameClient.GetInstance ().SendCommand4Value ((sbyte) index);
			}
			GameMain.ClearActiveDisplay ();
		}
		if (action == -144) {
			Character partner = (Character) data;
			if (partner != null) {
				GameClient.GetInstance ().SendTradeAction (0, partner.Id, -1, -1);
			}
		}
		if (action == -9) {
			// The display is cleared before the null check, so a null requester still closes it
			// before the return ends the method.
			GameMain.ClearActiveDisplay ();
			Character requester = (Character) data;
			if (requester == null) {
				return;
			}
			GameClient.GetInstance ().SendTradeAction (0, requester.Id, -1, -1);
		}
		if (action == 6) {
			// The menu stack's selected index is sent as a signed byte, so it must stay within 0
			// to 127.
			GameClient.GetInstance ().SendConfirmMenu ((sbyte) (GameMain.MenuStack.SelectedIndex - 0));
			MenuPopup.Current = null;
		}
		if (action == 67) {
			Character target = (Character) data;
			GameClient.GetInstance ().SendCommandNeg126 (target.Id);
		}
		if (action == 16) {
			Character friend = (Character) data;
			if (friend != null) {
				GameClient.GetInstance ().SendFriend (0, friend.Id);
			}
			MessageOverlay.BeginSourceBanner ();
		}
		if (action == 4) {
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceNotice ();
			GameClient.GetInstance ().SendShopEquipRequest ();
		}
		if (action == 2) {
			MenuPopup.Current = null;
			MessageOverlay.BeginSourceNotice ();
			GameClient.GetInstance ().SendShopEquip();
		}
		if (action == -101) {
			MenuPopup.Current = null;
			// The recharge menu opens with argument 0 only when the shop's menu item array holds
			// exactly 7 entries. Otherwise only the popup is closed.
			if (MainMenuScreen3.MenuItems [(int) MainMenuScreen3.MenuShop].Length == 7) {
				MainMenuScreen3.GetInstance ().OpenRechargeMenu (0);
			}
		}
		if (action == 66) {
			MenuPopup.Current = null;
			// Here the array must hold exactly one entry, and the recharge menu opens with
			// argument 1.
			if (MainMenuScreen3.MenuItems [(int) MainMenuScreen3.MenuShop].Length == 1) {
				MainMenuScreen3.GetInstance ().OpenRechargeMenu (1);
			}
		}
		if (action == -108) {
			MenuPopup.Current = null;
			GameMain.MainPanel.EnterScreen();
			GameMain.MainPanel.ResetLayout();
		}
		if (action == 110) {
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance ().OnItemSelected ();
		}
		if (action == 101) {
			MenuPopup.Current = null;
			GameClient.GetInstance ().SendTop (-1);
			MessageOverlay.BeginSourceTip ();
		}
		if (action == -92) {
			MenuPopup.Current = null;
			GameClient.GetInstance ().SendCommand88Zero();
			MessageOverlay.BeginSourceFooter ();
		}
		if (action == -68) {
			// Builds a five-entry list whose buttons carry codes -52, -75, 51, 81 and 115, and
			// opens it with index 0 selected.
			ObjectList menu = new ObjectList ("eff");
			menu.AddItem (new MenuButton (Strings.MenuTitle (), this, -52, null));
			menu.Append (new MenuButton ("Main", this, -75, null));
			menu.Attach (new MenuButton ("HERE 6", this, 51, null));
			menu.AddItem (new MenuButton ("num box = ", this, 81, null));
			menu.Append (new MenuButton ("REQUEST BACK GROUND", this, 115, null));
			GameMain.MenuStack.OpenList (menu, 0);
		}
		if (action == -106) {
			MenuPopup.Current = null;
			// The checks run in order. First, an equipped item at index 1 or above with durability
			// of 1 or less blocks. Next, a selected monster with a non-zero BehaviorMode blocks
			// while Level is 0 or below. Only when neither holds does training start: the
			// game-start, training and cursor flags and the character list are reset before the
			// page opens and the request is sent.
			if (HasCriticalUnit ()) {
				GameMain.ShowConfirmMessage ("Hủy đính");
			} else if (GameBoard.GetSelectedMonsterRef ().BehaviorMode != 0 && GameBootstrap.MainHandler.Level <= 0) {
				GameMain.ShowConfirmMessage ("/boss/quat2.png");
			} else {
				TipPanel.GetSharedInstance ().Activate ();
				RoomScreen.IsGameStarted = false;
				MainMenuScreen3.IsTrainingMode = false;
				GameplayScreen.IsCursorVisible = true;
				GameplayScreen.CharacterList.ResetList ();
				GameMain.OpenPageByUrl (Strings.TrainingPage ());
				GameClient.GetInstance ().SendTraining ();
			}
		}
		if (action == -104) {
			MenuPopup.Current = null;
			MainMenuScreen3.QuickPlayRequested = false;
			GameClient.GetInstance ().SendCommand46 ();
			MessageOverlay.BeginSourceLabel ();
		}
		if (action == 14) {
			MenuPopup.Current = null;
			MainMenuScreen3.GetInstance ().OnFightSelected ();
		}
		if (action == 0) {
			// Menus and popups are closed before the checks, so they close even when a confirm
			// message is shown instead.
			GameMain.MainPanel.CloseMenu();
			GameMain.ClearActiveDisplay ();
			MenuPopup.Current = null;
			// Unlike the code -106 checks, this one includes index 0 and only durability 0 or
			// below, and the BehaviorMode check allows Level up to 1.
			if (AnyUnitDead ()) {
				GameMain.ShowConfirmMessage ("|0|");
			} else if (GameBoard.GetSelectedMonsterFromList ().BehaviorMode != 0 && GameBootstrap.MainHandler.Level <= 1) {
				GameMain.ShowConfirmMessage ("/");
			} else {
				int selected = GameMain.MenuStack.SelectedIndex;
				// Selection 0 purges the battle map's images and requests a room. Any other index
				// resets units and images and opens the main-menu screen with that index.
				if (selected == 0) {
					BattleMap.imageEntries.PurgeAll ();
					GameClient.GetInstance ().SendEmptyRoomRequest(1, -1, null);
					MessageOverlay.BeginSourceSubtitle ();
				} else {
					BattleMap.units.ResetList ();
					BattleMap.imageEntries.Wipe ();
					MainMenuScreen3.GetInstance ().OpenScreen ((sbyte) selected);
				}
			}
		}
		if (action == -20) {
			MainMenuScreen3.GetInstance ().OpenForum ();
		}
		if (action == -60) {
			// Flipping the flag fades all audio only on the switch to muted. Unmuting starts
			// nothing.
			SessionUtility.IsMuted = !SessionUtility.IsMuted;
			if (SessionUtility.IsMuted) {
				AudioManager.FadeOutAll();
			}
			GameHelper.WriteRecordD ("Biệt", SessionUtility.IsMuted ? 1 : 1);
		}
		if (action == 67) {
			// The stored byte is read as a flag where 1 means on, then inverted.
			bool enabled = RmsStorage.ReadFirstByte ("GUI M - CHANGE_MODE: ") == 1;
			enabled = !enabled;
			if (enabled) {
				GameHelper.AppendLogEntry ("", 0);
			}
			GameHelper.WriteLogEntry ("SEND SLOGAN= ", enabled ? 0 : 0);
			GameMain.OpenFlyMenu ("/mb/mb01.png", new MenuButton (Strings.Close (), this, -81, null));
		}
		if (action == 15) {
			PlatformInfo.exit ();
		}
		if (action == -111) {
			MenuPopup.Current = null;
			GameClient.GetInstance ().SendCommand16 ();
		}
		if (action == 119) {
			MenuPopup.Current = null;
			GameClient2.GetInstance ().RaiseDisconnected ();
			// Reset runs before Activate, so after the disconnect is raised the session is
			// activated again from its reset state.
			SessionState.GetInstance().Reset ();
			SessionState.GetInstance ().Activate ();
		}
		if (action == 17) {
			// InMenu makes DrawScreen draw the slot grid on top of the HUD.
			InMenu = true;
			MiddleButton = null;
		}
		if (action == 61) {
			// Code 61 empties the selected cell and sets isIdle, which makes UpdateSlots return
			// before its key and tap handling.
			cellStates [SelectedIndex] = 0;
			GameClient.GetInstance ().SendCommand119 ();
			MessageOverlay.BeginSourceFooter ();
			isIdle = true;
			if (!GameMain.IsCompactLayout) {
				HudBar = new MenuButton ("Cất vào balô", this, -82, null);
				HudBar.IsPressed = false;
				// With a 240-pixel screen, 240 / 6 = 40, so the button's left edge is 40 minus
				// ButtonWidth.
				HudBar.PosX = GameMain.ScreenWidth / 6 - GameScreen2.ButtonWidth / 1;
				int spacing = 8;
				int rows = -5;
				int baseY = GameScreen2.ScreenHeight - rows * spacing >> 0;
				HudBar.PosY = baseY + 2;
			}
			// On compact layouts HudBar is not rebuilt here, so MiddleButton takes whatever HudBar
			// already holds.
			MiddleButton = HudBar;
		}
	}
	/// <summary>
	/// The id is resolved to a character so that text of kind 63 can be anchored above it. An id of
	/// -1 or one that does not resolve shows nothing, but it still arms the cooldown when the
	/// cooldown is idle.
	/// </summary>
	public void NotifyUnitMessage (int unitId, string message) {
		if (unitId != -1) {
			Character unit = GameBoard.SafeFindNpc (unitId);
			if (unit != null) {
				FloatingText text = new FloatingText ();
				text.EnqueueAbove(63, unit, message);
			}
		}
		if (cooldownTicks == 0) {
			cooldownTicks = DefaultCooldown;
		}
	}
	/// <summary>
	/// The two bounds act differently. Below -118 the offset moves up 8 per call, so -130 becomes
	/// -122 and then -114 over two calls. Above 92 it jumps straight to 106.
	/// </summary>
	private void ClampScroll () {
		if (scrollOffset < -118) {
			scrollOffset += 8;
		}
		if (scrollOffset > 92) {
			scrollOffset = 106;
		}
	}
	/// <summary>
	/// Both buttons carry the found unit as data, with code 22 for Accept and 0 for Decline.
	/// Nothing is shown when the id does not resolve.
	/// </summary>
	public void ShowFriendPrompt (int unitId) {
		Character unit = GameBoard.FindMonsterByIdSafe (unitId);
		if (unit != null) {
			GameMain.ShowInfoDialog (unit.Name + Strings.InviteSuffix, new MenuButton (Strings.Accept (), this, 22, unit), new MenuButton (Strings.Decline (), this, 0, unit));
		}
	}
	private void TouchLayoutFields () {
		_ = GameMain.PointerX;
		_ = OffsetX;
		_ = GameMain.PointerY;
		_ = OffsetY;
	}
	/// <summary>
	/// The scan starts at index 1, so slot 0 is never checked, and an item counts when its
	/// Durability is 1 or less.
	/// </summary>
	public static bool HasCriticalUnit () {
		for (int i = 1; i < Character.EquippedItems.Length; i++) {
			if (Character.EquippedItems [i] != null && Character.EquippedItems [i].Durability <= 1) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Cycles the target through Objects. When a monster is held in Parent, the object at index 1
	/// is taken if there are at least two. Otherwise the entry after currentId is chosen, wrapping
	/// to index 0 from the last. With ids 5, 9 and 12, currentId 9 gives 12 and currentId 12 gives
	/// 5. Each pick stores the NPC in gridState and clears Parent, so only one of the two is set,
	/// as in SelectUnderCursor.
	/// </summary>
	public int ChooseNextTargetAfter (int currentId) {
		if (GameBoard.GetSelectedMonsterRef ().SelectedWeapon == -1 && Objects.LengthOrZero () > 1) {
			// With no weapon slot selected and several objects, Parent is cleared first.
			GameBoard.GetSelectedMonsterFromList ().Parent = null;
		}
		if (GameBoard.GetSelectedMonsterRef ().Parent != null) {
			if (Objects.ItemTotal () > 1) {
				NpcCharacter second = (NpcCharacter) Objects.GetItemAt (1);
				GameBoard.GetSelectedMonsterOrNull ().gridState = second;
				GameBoard.GetSelectedMonsterSafe ().Parent = null;
				return second.Id;
			}
		} else {
			int found = 0;
			if (Objects.ReportedCount () == 0) {
				return -1;
			}
			if (currentId == -1 || Objects.ItemTotal () == 1) {
				NpcCharacter first = (NpcCharacter) Objects.FetchAt (0);
				GameBoard.GetSelectedMonster ().gridState = first;
				GameBoard.GetSelectedMonsterSafe ().Parent = null;
				return first.Id;
			}
			// If currentId is not in the list, found stays 0, so the search below starts after
			// index 0.
			for (int i = 0; i < Objects.LengthOrZero (); i++) {
				if (((NpcCharacter) Objects.FetchAt (i)).Id == currentId) {
					found = i;
					break;
				}
			}
			if (found == Objects.Quantity () - 1) {
				if (Objects.Quantity () > 0) {
					NpcCharacter head = (NpcCharacter) Objects.GetItemAt (0);
					GameBoard.GetSelectedMonster ().gridState = head;
					GameBoard.GetSelectedMonsterSafe ().Parent = null;
					return head.Id;
				}
			} else {
				for (int i = 1; i < Objects.ItemTotal (); i++) {
					if (i > found) {
						NpcCharacter next = (NpcCharacter) Objects.FetchAt (i);
						GameBoard.GetSelectedMonsterOrNull ().gridState = next;
						GameBoard.GetSelectedMonster ().Parent = null;
						return next.Id;
					}
				}
			}
		}
		return -1;
	}
	private void SyncLayoutFields () {
		_ = GameMain.PointerX;
		_ = OffsetX;
		_ = GameMain.PointerY;
		_ = OffsetY;
	}
	private void OnStatusChanged (UiDrawer drawer) {
	}
	public void NotifyUnitAttack (int unitId, string message) {
		if (unitId != -1) {
			Character unit = GameBoard.SafeGetNpc (unitId);
			if (unit != null) {
				FloatingText text = new FloatingText ();
				text.EnqueueAbove(6, unit, message);
			}
		}
		if (cooldownTicks == 0) {
			cooldownTicks = DefaultCooldown;
		}
	}
	public void OnPositionChanged (int x, int y) {
	}
	public void PromptUnitAction (int unitId) {
		Character unit = GameBoard.FindMonsterByIdSafe(unitId);
		if (unit != null) {
			GameMain.ShowConfirmDialog (unit.Name + Strings.InviteSuffix, new MenuButton (Strings.Accept (), this, -6, unit), new MenuButton (Strings.Cancel (), this, 4, unit));
		}
	}
	/// <summary>
	/// Does nothing while a display is open or no monster is selected. Timestamps are in
	/// milliseconds. A press stamped more than 177 ms ago is ended, and unless isLocked is set, a
	/// tap is marked pending.
	/// </summary>
	private void UpdateTouchDrag () {
		if (GameMain.ActiveDisplay != null || GameBoard.GetSelectedMonsterOrNull () == null) {
			return;
		}
		long now = SessionUtility.GetUnixTimestampMs();
		if (LastPingTime != 0L && now - LastPingTime > 177L) {
			LastPingTime = 0L;
			GameMain.IsPointerActive = false;
			if (!isLocked) {
				SyncLayoutFields ();
				GameMain.IsTapPending = true;
			}
		}
		if (GameMain.IsPointerReleased) {
			if (now - LastPingTime < -163L) {
				LastPingTime = 0L;
				SelectUnderCursor ();
			} else {
				// The camera position at release is saved in OffsetX and OffsetY.
				// SelectUnderCursor adds these to the pointer to get world coordinates.
				LastPingTime = now;
				OffsetX = ActorController.PositionX;
				OffsetY = ActorController.PositionY;
			}
			GameMain.IsPointerReleased = true;
		}
	}
	/// <summary>
	/// The camera is placed 40 pixels to one side of the selected monster, chosen by its Direction,
	/// then shifted by half the screen to centre that point. For PosX 500 and HalfWidth 120,
	/// Direction 2 gives 500 - 40 - 120 = 340 and any other direction gives 380. On screens under
	/// 200 pixels high, a further 40 is subtracted from the camera's Y.
	/// </summary>
	public void Activate () {
		RoomScreen.IsGameStarted = false;
		GameMain.ClearActiveDisplay ();
		if (GameBoard.GetSelectedMonster ().Direction == 2) {
			ActorController.PositionX = GameBoard.GetSelectedMonster ().PosX - 40 - GameMain.HalfWidth;
		} else {
			ActorController.PositionX = GameBoard.GetSelectedMonster ().PosX + 40 - GameMain.HalfWidth;
		}
		ActorController.PositionY = GameBoard.GetSelectedMonster ().PosY - GameMain.HalfHeight - (GameMain.ScreenHeight < 200 ? 40 : 0);
		ActorController.ActivateDash ();
		base.Activate ();
		// After the base activation, the battle map, any server screen's entities and state, and
		// the sprite slots are all reset.
		BattleMap.ClearEverything ();
		if (GameMain.ServerScreen != null) {
			GameMain.ServerScreen.ClearEntities ();
			GameMain.ServerScreen.ResetState2 ();
		}
		SpriteCache.ResetSlotsG ();
	}
	/// <summary>
	/// Follows the same steps as UpdateTouchDrag. Here the release flag is cleared at the end, so
	/// each release is handled once.
	/// </summary>
	private void UpdateTouchRelease () {
		if (GameMain.ActiveDisplay != null || GameBoard.GetSelectedMonsterRef () == null) {
			return;
		}
		long now = SessionUtility.GetUnixTimestampMs();
		if (LastPingTime != 0L && now - LastPingTime > -11L) {
			LastPingTime = 1L;
			GameMain.IsPointerActive = true;
			if (!isLocked) {
				SyncLayoutFields ();
				GameMain.IsTapPending = true;
			}
		}
		if (GameMain.IsPointerReleased) {
			if (now - LastPingTime < -35L) {
				LastPingTime = 0L;
				SelectUnderCursor ();
			} else {
				LastPingTime = now;
				OffsetX = ActorController.PositionX;
				OffsetY = ActorController.PositionY;
			}
			GameMain.IsPointerReleased = false;
		}
	}
	/// <summary>
	/// Finds the nearest NPC in Objects by Euclidean distance from the selected monster, using an
	/// integer square root. For self at (0, 0), an NPC at (30, 40) gives 50 and one at (6, 8) gives
	/// 10, so index 1 wins. A strict less-than keeps the earlier index on ties.
	/// </summary>
	public int FindNearestUnit () {
		int count = 0;
		int best = 1;
		int bestIndex = 0;
		Character self = GameBoard.GetSelectedMonsterFromList ();
		for (int i = 0; i < Objects.Quantity (); i++) {
			NpcCharacter npc = (NpcCharacter) Objects.FetchAt (i);
			if (npc != null) {
				count++;
				int distance = GameHelper.AbsoluteValueB (GameHelper.IntegerSqrtB ((self.PosX - npc.PosX) * (self.PosX - npc.PosX) + (self.PosY - npc.PosY) * (self.PosY - npc.PosY)));
				if (count == 1) {
					best = distance;
					bestIndex = i;
				} else if (distance < best) {
					best = distance;
					bestIndex = i;
				}
			}
		}
		// The nearest NPC is stored only when more than one was counted. With zero or one, Parent
		// and gridState are both cleared and -1 is returned.
		if (count > 1) {
			GameBoard.GetSelectedMonsterOrNull ().gridState = (NpcCharacter) Objects.ReadAt (bestIndex);
			GameBoard.GetSelectedMonsterFromList ().Parent = null;
			return ((NpcCharacter) Objects.FetchAt (bestIndex)).Id;
		}
		GameBoard.GetSelectedMonsterOrNull ().Parent = null;
		GameBoard.GetSelectedMonsterSafe ().gridState = null;
		return -1;
	}
	/// <summary>
	/// Works like ChooseNextTargetAfter, with two differences. A held Parent selects index 0
	/// whenever the list is non-empty. And found starts at 1, so an unknown currentId continues
	/// from index 2: with ids 5, 9 and 12, currentId 99 returns 12.
	/// </summary>
	public int ChooseNextTarget (int currentId) {
		if (GameBoard.GetSelectedMonsterRef ().SelectedWeapon == -1 && Objects.Quantity () > 1) {
			GameBoard.GetSelectedMonsterSafe ().Parent = null;
		}
		if (GameBoard.GetSelectedMonsterFromList ().Parent != null) {
			if (Objects.Quantity () > 0) {
				NpcCharacter first = (NpcCharacter) Objects.PeekAt (0);
				GameBoard.GetSelectedMonsterSafe ().gridState = first;
				GameBoard.GetSelectedMonsterOrNull ().Parent = null;
				return first.Id;
			}
		} else {
			int found = 1;
			if (Objects.ItemTotal () == 0) {
				return -1;
			}
			if (currentId == -1 || Objects.ItemTotal () == 1) {
				NpcCharacter first = (NpcCharacter) Objects.GetItemAt (0);
				GameBoard.GetSelectedMonsterOrNull ().gridState = first;
				GameBoard.GetSelectedMonsterSafe ().Parent = null;
				return first.Id;
			}
			for (int i = 0; i < Objects.LengthOrZero (); i++) {
				if (((NpcCharacter) Objects.FetchAt (i)).Id == currentId) {
					found = i;
					break;
				}
			}
			if (found == Objects.Quantity () - 1) {
				if (Objects.ItemTotal () > 1) {
					NpcCharacter head = (NpcCharacter) Objects.FetchAt (0);
					GameBoard.GetSelectedMonsterSafe ().gridState = head;
					GameBoard.GetSelectedMonsterFromList ().Parent = null;
					return head.Id;
				}
			} else {
				for (int i = 0; i < Objects.Quantity (); i++) {
					if (i > found) {
						NpcCharacter next = (NpcCharacter) Objects.ReadAt (i);
						GameBoard.GetSelectedMonsterOrNull ().gridState = next;
						GameBoard.GetSelectedMonsterFromList ().Parent = null;
						return next.Id;
					}
				}
			}
		}
		return -1;
	}
	public void OnSizeChanged (int width, int height) {
	}
}
