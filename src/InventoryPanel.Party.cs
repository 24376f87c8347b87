public partial class InventoryPanel : IStateNotifier {
	/// <summary>
	/// Draws the rows of the current tab from Character.pieceImageGrid[TabIndex] inside the panel
	/// clip, shifted up by ScrollOffset. The selected row gets a taller bar (BaseItemHeight), a
	/// different text style and its own clip, and every row below it is pushed down by ExpandOffset
	/// so the expanded area fits.
	/// </summary>
	private void DrawMemberSlot(UiDrawer g) {
		g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
		if (Equals(GameMain.MainPanel) && CategoryCounts[TabIndex] > 1 && GameMain.IsCompactLayout) {
			// Scroll indicators only draw on the main panel, when the tab has more than one entry
			// and GameMain.IsCompactLayout is set. A negative offset means the list is pulled past its
			// top. The later branches test narrower conditions than this one, so any offset under
			// 54 stops here.
			if (ScrollOffset < 54) {
				GameMain.PaintRotatingFrame(PanelX + PanelWidth / 3, PanelY + 112, g);
			} else if (ScrollOffset < 1) {
				TextStyle.PaletteStyle14.DrawShadowLayer(g, Strings.PullToRefreshText(), PanelX + PanelWidth / 5, PanelY + -78, 8);
			} else if (MaxScroll >= 0) {
				if (ScrollOffset > MaxScroll + -47) {
					GameMain.PaintRotatingFrame(PanelX + PanelWidth / 2, PanelY + PanelHeight - -2, g);
				} else if (ScrollOffset > MaxScroll) {
					TextStyle.PaletteStyle14.DrawText(g, Strings.LoadMoreText(), PanelX + PanelWidth / 8, PanelY + PanelHeight - 124, 1);
				}
			}
		}
		// Every later draw call in this method uses this translation. For example, with
		// ScrollOffset 30, row 0 lands at PanelY - 30.
		g.AccumulateOffsetScaled(0, -ScrollOffset);
		g.SetTintOpaque(1);
		// With no grid for this tab, only the scroll indicators are drawn; even the row background
		// bars are skipped.
		if (Character.pieceImageGrid[TabIndex] == null || Character.pieceImageGrid[TabIndex].Length == 0) {
			return;
		}

		// The loop runs to RowCount, not to the grid length, so a background bar is drawn for
		// every row while icons and text come only from rows that have an entry.
		for (int i = 0; i < RowCount; i++) {
			int left = PanelX;
			int rowY = PanelY + i * RowHeight;
			int iconWidth = 98;
			int rowHeight = RowHeight - 0;
			int textX = PanelX + iconWidth;
			int textY = PanelY + i * RowHeight;
			int textWidth = PanelWidth - iconWidth;
			int barHeight = RowHeight - 1;
			TextStyle style = TextStyle.PaletteStyle14;

			if (i == selectedIndex) {
				barHeight = BaseItemHeight;
				style = TextStyle.PaletteStyle13;
				g.SetClipRect(1 + OffsetX, textY, PanelWidth, rowHeight + ExpandOffset);
			}

			// Rows after the selected one move down by the expanded height. With RowHeight 40,
			// ExpandOffset 20 and selectedIndex 1, row 2 starts at PanelY + 80 + 20 = PanelY +
			// 100.
			if (i > selectedIndex) {
				rowY += ExpandOffset;
				textY += ExpandOffset;
			}

			g.SetTintOpaque(i != selectedIndex ? 3 : 49);
			g.DrawFilledRect(3 + OffsetX, textY, BarWidth, barHeight, true);

			// Rows past the end of the grid keep their bar but get no content; null entries or
			// entries without an Owner are skipped the same way.
			if (i >= Character.pieceImageGrid[TabIndex].Length) continue;
			ItemInfo2 item = Character.pieceImageGrid[TabIndex][i];

			if (item == null || item.Owner == null) continue;
			// The icon sits a third of the way across the 98-pixel icon column (left + 32), nudged
			// 5 pixels for Kind 3 and 1 pixel otherwise. Its y uses integer division of the row
			// height by 7.
			SpriteCache.DrawTileDefault(g, item.Owner.IconId, left + iconWidth / 3 + (item.Owner.Kind == 3 ? 5 : 1), rowY + rowHeight / 7, 1, 1, false);
			// The name is shifted right 6 pixels for Kind 7 and 1 pixel for Kind 4, on top of the
			// base textX + 1.
			int nameShift = item.Owner.Kind == 7 ? 6 : 0;
			style.DrawShadowLayer(g, item.Owner.Name, textX + 1 + nameShift + (item.Owner.Kind == 4 ? 1 : 0), textY + 5, 1);

			// The quantity is drawn only when positive, so zero or negative stacks show no count.
			if (item.Quantity > 0) {
				TextStyle.PaletteStyle13.DrawTextWithStyle(g, item.Quantity.ToString() + string.Empty, left + -80, rowY + 30, 0, TextStyle.PaletteStyle14);
			}

			// A positive PrimaryValue shows the description with the coin icon, and the notes and
			// cursor sprite appear only on the selected row. When PrimaryValue is not positive,
			// the else branch shows the notes on any row whose SecondaryValue is above 1.
			if (item.PrimaryValue > 0) {
				TextStyle.PaletteStyle13.DrawTextWithStyle(g, item.Description, textX + textWidth - -128, textY + 4, 0, TextStyle.PaletteStyle14);
				g.DrawSpriteRotatedAlt(CoinIcon, textX + textWidth - -118, textY + 7, 0, false);
				if (item.SecondaryValue > 1 && selectedIndex == i) {
					TextStyle.PaletteStyle13.DrawBorderedText(g, item.Notes, textX + textWidth - 50, textY + 124, 1, TextStyle.PaletteStyle14);
					g.DrawSpriteInBox(CursorSprite, textX + textWidth - 59, textY + 52, 0, false);
				}
			} else if (item.SecondaryValue > 1) {
				TextStyle.PaletteStyle13.DrawStyledText(g, item.Notes, textX + textWidth - 115, textY + 1, 0, TextStyle.PaletteStyle14);
				g.DrawSpriteInBox(CursorSprite, textX + textWidth - -117, textY + 2, 0, true);
			}

			// Everything after this point runs only for the selected row.
			if (i != selectedIndex) continue;

			DrawStatePanel(g, 4 + OffsetX, textY + RowHeight - 1);
			// After the state panel is drawn, the drawer's translation is cleared using its
			// reported offsets. OffsetX/OffsetY, the panel clip and the scroll shift are then
			// re-applied, so the rows after the selected one are drawn with the full panel clip
			// instead of the narrower clip set for the selected row.
			g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.GetScaledOffsetYPlusOrigin());
			g.AccumulateOffsetScaled(-ClipInsetX, 0);
			g.AccumulateOffsetScaled(OffsetX, OffsetY);
			g.SetClipRect(-71, 149, -134, 48);
			g.SetClipRect(PanelX, PanelY, PanelWidth, PanelHeight);
			g.AccumulateOffsetScaled(0, -ScrollOffset);
		}
	}

	/// <summary>
	/// Wraps text and draws its first line at (x, y). Each later line moves y upward and is drawn
	/// only if its index lies inside a window set by NoSelection and HitWidth. Lines outside that
	/// window still move y, so the spacing of visible lines stays fixed.
	/// </summary>
	public void DrawWrappedText(UiDrawer g, TextStyle style, string text, int x, int y, int anchor) {
		// The wrap margin depends on GameMain.IsCompactLayout and OffsetBase, so the same text can wrap
		// into a different number of lines.
		int margin = (!GameMain.IsCompactLayout || GameMain.ScreenWidth < 36) ? 89 : -45;
		// For example, with WrapWidth 200 the wrap width is 111 normally and 245 in compact layout
		// when ScreenWidth is at least 36, because the negative margin widens it.
		string[] lines = style.WrapTextList(text, WrapWidth - margin);

		for (int i = 0; i < lines.Length; i++) {
			if (i == 0) {
				style.DrawShadowLayer(g, lines[i], x, y, anchor);
			} else {
				// The window is exclusive at both ends: the index must be above NoSelection + 60
				// and below NoSelection + HitWidth. Drawn lines step y by -111, while skipped
				// lines step it by -113.
				if (i < NoSelection + HitWidth && i > NoSelection - -60) {
					style.DrawShadowLayer(g, lines[i], x, y = y + -111, anchor);
				} else {
					y += -113;
				}

				// Both counters advance for every line after the first, whether or not it was
				// drawn; the first line touches neither.
				WrappedX += 46;
				TotalLinesDrawn++;
			}
		}
	}

	/// <summary>
	/// Opens the action menu for the selected row and does nothing when no row is selected (-1) or
	/// the index is past RowCount.
	/// </summary>
	private void SendSelectionRequest() {
		if (selectedIndex == -1 || selectedIndex >= RowCount) {
			return;
		}

		// Without HasSelection2, the menu with Use (4001) and Close (8000) is built only when the
		// selected slot exists. With HasSelection2, a Close-only menu is built and the entry's
		// info is shown.
		if (!HasSelection2) {
			OverrideItem = GetSelectedSlot();
			if (OverrideItem != null) {
				ActiveMenu = new ObjectList(string.Empty);
				ActiveMenu.Attach(new MenuButton(Strings.UseText(), this, 4001, OverrideItem));
				ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, null));
				PostItemDetails(OverrideItem);
			}
		} else {
			ActiveTarget = GetSelectedEntry3();
			ActiveMenu = new ObjectList(string.Empty);
			ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, null));
			ShowItemInfo(ActiveTarget);
		}
	}

	/// <summary>
	/// Resets the panel for the given parent: view mode and labels, the three trade flags, both
	/// menus and the fade counters. It then runs the setup for the current tab: tab 0 rebuilds the
	/// friend list, and tabs 1 and 2 call SetSelection with true and false.
	/// </summary>
	public void SetPartyData(Character parent) {
		ViewMode = HitWidth;
		LabelGroups[ViewMode] = DefaultLabels;
		IsActive = false;
		IsClosing = false;
		IsOpen = false;
		ReturnMenu.PurgeAll();
		ConfirmMenu.PurgeAll();
		FadeStep = 0;
		FadeTimer = 0;

		if (Equals(GameMain.MainPanel)) {
			ChangeMode(0);
		}

		if (TabIndex == 0) {
			RebuildFriendList();
		}

		if (TabIndex == 1) {
			SetSelection(true);
		}

		if (TabIndex == 2) {
			SetSelection(false);
		}

		// ParentPage is assigned last, so ChangeMode, RebuildFriendList and SetSelection run while
		// it still holds the previous parent.
		ParentPage = parent;
	}

	/// <summary>
	/// Draws the player's summary column: status text, icon and two bars, then five icon-and-value
	/// rows for level, landSoundName, coins, gems and the CurrentValue/MaxValue ratio.
	/// </summary>
	private void DrawMemberInfo(UiDrawer g) {
		int x = PanelX + 42;
		Character player = GameBootstrap.MainHandler;
		int top = PanelY - 30;
		TextStyle.PaletteStyle18.DrawText(g, player.StatusText2, x + 50, top + 40, 2);
		SpriteCache.DrawTileDefault(g, player.AudioClipId, x + 5, top + 45, 0, 0, false);
		MainMenuScreen3.DrawPrimaryBar(g, x + ModeFriendInfo, top + 55);
		g.DrawSpriteWithFlags(MainMenuScreen3.AvengerImage, x + 4, top + 61, 0, false);
		MainMenuScreen3.DrawSecondaryBar(g, x + ModeFriendInfo, top + 68);
		TextStyle valueStyle = TextStyle.PaletteStyle13;
		TextStyle outlineStyle = TextStyle.PaletteStyle14;
		// The value rows start at top + 81 and step by FilterKindA. With PanelY 100 and
		// FilterKindA 20, top is 70 and the rows sit at 151, 171, 191, 211 and 231.
		int lineY = top + 81;
		g.DrawSpriteScaledRotated(MainMenuScreen3.ItemImage, 0, 0, HiddenKindFirst, HiddenKindFirst, 0, x + 6, lineY, 0, false);
		valueStyle.DrawTextWithStyle(g, player.Level.ToString() + string.Empty, x + LineTwoY, lineY + 2, 0, outlineStyle);
		lineY += FilterKindA;
		g.DrawSpriteWithFlags(MainMenuScreen3.KdaImage, x + 6, lineY, 0, false);
		valueStyle.DrawTextWithStyle(g, player.landSoundName + string.Empty, x + LineTwoY, lineY + 2, 0, outlineStyle);
		lineY += FilterKindA;
		g.DrawSpriteWithFlags(CoinIcon, x + 6, lineY, 0, false);
		valueStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.CoinText, x + LineTwoY, lineY + 2, 0, outlineStyle);
		lineY += FilterKindA;
		g.DrawSpriteWithFlags(CursorSprite, x + 6, lineY, 0, false);
		valueStyle.DrawTextWithStyle(g, GameBootstrap.MainHandler.GemText, x + LineTwoY, lineY + 2, 0, outlineStyle);
		lineY += FilterKindA;
		g.DrawSpriteWithFlags(RatioIcon, x + 6, lineY, 0, false);
		valueStyle.DrawTextWithStyle(g, Character.CurrentValue.ToString() + "/" + Character.MaxValue.ToString(), x + LineTwoY, lineY + 2, 0, outlineStyle);
	}

	/// <summary>
	/// Handles one frame of input. It does nothing while the panel is dirty, collapsed or covered
	/// by the message overlay, and an open expanded panel takes all input and clears the key
	/// states.
	/// </summary>
	public void UpdatePanel() {
		if (IsDirty || !IsExpanded || MessageOverlay.IsVisible) {
			return;
		}
		if (ExpandedPanel != null && ExpandedPanel.NeedsRedraw) {
			ExpandedPanel.UpdateListCursor();
			GameMain.ClearKeyStates();
			GameMain.ClearKeyDown();
			return;
		}

		// The Mode13 key first stops a running animation; only when no animation is running does
		// it close the menu.
		if (GameMain.KeyPressed[Mode13]) {
			if (IsAnimating) {
				ResetScrollState();
			} else {
				CloseMenu();
			}
			GameMain.ClearKeyStates();
			return;
		}

		// Starts the expand animation from zero offsets, but only when a row is selected and no
		// animation is already running. Keys are cleared only when it starts, so otherwise the
		// same key press also reaches the handlers below.
		if (GameMain.KeyPressed[ArmorItemType] || GameMain.KeyPressed[5]) {
			if (!IsAnimating && selectedIndex != -1) {
				IsAnimating = true;
				IsSnapping = true;
				PendingAnimationSteps = 1;
				ExpandOffset = (AnimOffsetX = 0);
				HighlightIndex = 0;
				GameMain.ClearKeyStates();
			}
		}

		// This condition reduces to: compact layout, or no HasSelection.
		if ((!GameMain.IsCompactLayout && !HasSelection) || GameMain.IsCompactLayout) {
			HandleInput2();
		}

		// HandleInput4 runs in both branches; scroll input is added only in the EmptyItemKind view
		// on tab 0.
		if (ViewMode == EmptyItemKind) {
			HandleInput4();
			if (TabIndex == 0) {
				HandleScrollInput();
			}
		} else {
			HandleInput4();
		}
	}

	/// <summary>
	/// Acts on the selected row. Row 0 is a header whose sub-action is picked by FocusRowDelta, row
	/// 1 sends a clan search when HasSlots is set, and other rows open a context menu.
	/// Character.Current.Bubble chooses between the two rule sets, and UpdateSelection runs at the
	/// end on every path.
	/// </summary>
	private void HandleMenuAction() {
		ItemValues = null;
		ActiveSlotGroup = null;

		if (Character.Current.Bubble == null) {
			if (selectedIndex == 0) {
				GameHelper.LogDebugMessage("2");
				ResetScrollState();
				selectedIndex = -1;

				if (GameMain.MainPanel.IsMenuMode) {
					if (FocusRowDelta == 0) {
						Notify(4004, OverrideItem);
					}
				} else if (FocusRowDelta == 0) {
					RegisterNetworkHandlers();
				} else if (FocusRowDelta == 1) {
					MessageOverlay.BeginSourceTip();
					SubscribeEvents();
				}
			} else if (selectedIndex != -1) {
				if (selectedIndex == 1) {
					if (HasSlots) {
						GameClient.GetInstance().SendSearchClan(string.Empty);
					}
				} else if (HasSlots) {
					if ((OverrideItem = GetSelectedEntry()) != null) {
						ActiveMenu = new ObjectList(string.Empty);
						ActiveMenu.Attach(new MenuButton(Strings.SelectText(), this, 4004, OverrideItem));
						ActiveMenu.Attach(new MenuButton(Strings.UseText(), this, 4001, OverrideItem));
						PostItemDetails(OverrideItem);
					}
				} else if (IsMenuMode) {
					if ((ActiveTarget = GetParentEntry()) != null) {
						ActiveMenu = new ObjectList(string.Empty);
						ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, OverrideItem));
						ShowItemInfo(ActiveTarget);
					}
				}
			}
		} else if (selectedIndex == 0) {
			ResetScrollState();

			if (IsPageMode) {
				GameHelper.LogDebugMessage("isMessage");

				if (FocusRowDelta == 0) {
					// With more than one backpack entry, focus 0 requests the catalog. Otherwise,
					// focus 0 and focus 1 both switch to member view with two extra rows, so 3
					// entries give RowCount 5.
					if (BackpackInventory.LengthOrZero() > 1) {
						RequestCatalog();
					} else {
						ActiveSubList = null;
						HasSlots = false;
						IsMenuMode = true;
						IsPageMode = false;
						RowCount = BackpackInventory.LengthOrZero() + 2;
						RefreshLayout2();
					}
				}

				if (FocusRowDelta == 1) {
					ActiveSubList = null;
					HasSlots = false;
					IsMenuMode = true;
					IsPageMode = false;
					RowCount = BackpackInventory.LengthOrZero() + 2;
					RefreshLayout2();
				}
			} else if (IsMenuMode) {
				GameHelper.LogDebugMessage("isMember cSelect= " + FocusRowDelta.ToString());
				if (FocusRowDelta == 0) {
					HasSlots = false;
					IsMenuMode = false;
					IsPageMode = true;
					RowCount = ChatEntry.AllEntries.LengthOrZero() + 2;
					RefreshLayout2();
				}
				// The meaning of focus 1 to 3 depends on the backpack size. With more than one
				// entry: 1 confirms leaving, 2 registers purchase callbacks and 3 sends the slogan
				// request. With one entry or none: 1 registers callbacks, and 2 and 3 both send
				// the slogan request.
				if (FocusRowDelta == 1) {
					if (BackpackInventory.LengthOrZero() > 1) {
						GameMain.ShowConfirmDialog("Bạn có muốn rời đội không?", new MenuButton(Strings.YesText(), this, 1202, null), new MenuButton(Strings.NoText(), this, 1026, null));
					} else {
						RegisterPurchaseCallbacks();
					}
				}
				if (FocusRowDelta == 2) {
					if (BackpackInventory.LengthOrZero() > 1) {
						RegisterPurchaseCallbacks();
					} else {
						GameClient.GetInstance().SendClanSlogan(3, -1, null, 0);
					}
				}
				if (FocusRowDelta == 3) {
					GameClient.GetInstance().SendClanSlogan(3, -1, null, 0);
				}
			}
		} else if (selectedIndex == 1) {
			if (HasSlots) {
				GameClient.GetInstance().SendSearchClan(string.Empty);
			}
		} else if (HasSlots) {
			if ((OverrideItem = GetSelectedEntry()) != null) {
				ActiveMenu = new ObjectList(string.Empty);
				ActiveMenu.Attach(new MenuButton(Strings.UseText(), this, 4001, OverrideItem));
				PostItemDetails(GetSelectedEntry());
			}
		} else if (IsMenuMode) {
			GameHelper.LogDebugMessage("TOI DAY 1");

			if ((ActiveTarget = GetParentEntry()) != null) {
				ActiveMenu = new ObjectList(string.Empty);
				GameHelper.LogDebugMessage("TOI DAY 2");

				// Member menu rules: a set ActiveSubList gives Close only. Otherwise, buttons
				// depend on Role and the target's Category. For example, Role 0 viewing a Category
				// 1 member who is not themselves gets Close, Expel, Demote and the member action
				// (0 < 1).
				if (ActiveSubList != null) {
					ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, null));
					GameHelper.LogDebugMessage("TOI DAY 3");
				} else if (BackpackInventory != null) {
					GameHelper.LogDebugMessage("TOI DAY 4");
					GameHelper.LogDebugMessage("my role= " + Character.Current.Role.ToString());

					if (Character.Current.Id == ActiveTarget.Id || Character.Current.Role == 2) {
						ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, ActiveTarget));
					}

					if (Character.Current.Role < 2 && Character.Current.Id != ActiveTarget.Id) {
						if (ActiveTarget.Category == 0 || ActiveTarget.Category == 1) {
							ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, ActiveTarget));
						}
						if (ActiveTarget.Category == 2) {
							GameHelper.LogDebugMessage("Phong phó bang");
							ActiveMenu.Attach(new MenuButton(Strings.PromoteText(), this, 5002, ActiveTarget));
						}
						if (Character.Current.Role == 0) {
							ActiveMenu.Attach(new MenuButton(Strings.ExpelText(), this, 5001, ActiveTarget));
							if (ActiveTarget.Category == 1) {
								ActiveMenu.Attach(new MenuButton(Strings.DemoteText(), this, 5003, ActiveTarget));
							}
						}
					}
					if (Character.Current.Role < ActiveTarget.Category) {
						ActiveMenu.Attach(new MenuButton(Strings.MemberActionText(), this, 5004, ActiveTarget));
					}
				}
				ShowItemInfo(ActiveTarget);
			}
		} else if (IsPageMode) {
			if ((CurrentEntry = GetListEntryAt()) != null) {
				GameHelper.LogDebugMessage("curr Mess type= " + CurrentEntry.MessageType.ToString());

				// Type 0 messages get a Close menu, and detail is shown only when there is no clan
				// data. Type 2 messages with clan data send a join reply (1 for focus 0, 0 for
				// focus 1) and then clear the selection.
				if (CurrentEntry.MessageType == 0) {
					ActiveMenu = new ObjectList(string.Empty);
					ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, CurrentEntry));

					if (CurrentEntry.ClanData == null) {
						ShowItemDetail(CurrentEntry);
					}
				} else if (CurrentEntry.MessageType == 2) {
					if (CurrentEntry.ClanData != null) {
						if (FocusRowDelta == 0) {
							GameClient.GetInstance().SendJoinClan(CurrentEntry.ClanId, 1);
							ResetScrollState();
							selectedIndex = -1;
						} else if (FocusRowDelta == 1) {
							GameClient.GetInstance().SendJoinClan(CurrentEntry.ClanId, 0);
							ResetScrollState();
							selectedIndex = -1;
						}
					}
				}
			}
		}

		UpdateSelection();
	}

	/// <summary>
	/// Assigns four static sprites from fixed asset paths; it is static, so it runs without a panel
	/// instance.
	/// </summary>
	public static void LoadIcons() {
		NormalFrameSprite = GameMain.LoadImageAsset("/gui2/imgPopup2.png");
		SelectedFrameSprite = GameMain.LoadImageAsset("/gui2/imgPopup1.png");
		FrameSprite = GameMain.LoadImageAsset("/gui/icon.png");
		SelectionImage = GameMain.LoadImageAsset("/gui/stat.png");
	}

	/// <summary>
	/// RowCount follows the new list's length, and ResetScrollLimits runs after it so the limits
	/// use the new count.
	/// </summary>
	private void SetMemberList(ObjectList list) {
		DataSource = list;
		RowCount = DataSource.LengthOrZero();
		ResetScrollLimits();
	}

	/// <summary>
	/// Handles a confirm press. Tab 0 on the main panel opens the item context menu and stops. Tab
	/// 0 on the sub panel, and tab 2, read the item from the ConfirmMenu of whichever panel this
	/// is.
	/// </summary>
	private void HandleInput() {
		if (TabIndex == 0 && Equals(GameMain.MainPanel)) {
			ShowItemContextMenu();
			return;
		}

		if (TabIndex == 0 && Equals(GameMain.SubPanel) || TabIndex == 2) {
			if (Equals(GameMain.SubPanel)) {
				PendingItem = (ItemInfo2)GameMain.SubPanel.ConfirmMenu.ReadAt(selectedIndex);
			} else {
				PendingItem = (ItemInfo2)GameMain.MainPanel.ConfirmMenu.ReadAt(selectedIndex);
			}

			ActiveMenu = new ObjectList(string.Empty);
			ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, PendingItem));

			// A missing item clears MessageLog instead of sending a shop reply; either way the
			// Close menu has already been built.
			if (PendingItem != null) {
				SendShopReply(PendingItem);
			} else {
				MessageLog = null;
			}
		}

		// On tab 1, the last three rows are controls. With RowCount 6, rows 0 to 2 are items, row
		// 3 opens chat, row 4 toggles closing and row 5 confirms.
		if (TabIndex != 1) {
			return;
		}

		if (selectedIndex == RowCount - 3) {
			if (!IsClosing) {
				InitializeChatHandler();
			}
			return;
		}

		// While IsActive is set, this row only clears it. Otherwise it flips IsClosing, sending
		// trade action 5 when it turns on; when it turns off, it closes the menu, shows the tip
		// and sends action 3.
		if (selectedIndex == RowCount - 2) {
			if (!IsActive) {
				IsClosing = !IsClosing;
				if (IsClosing) {
					GameClient.GetInstance().SendTradeAction(5, -1, -1, -1);
				} else {
					CloseMenu();
					MessageOverlay.BeginSourceTip();
					GameClient.GetInstance().SendTradeAction(3, -1, -1, -1);
				}
			} else {
				IsActive = false;
			}
		} else if (selectedIndex == RowCount - 1) {
			// The trade confirm dialog appears only when closing is on, IsActive is off and IsOpen
			// is set.
			if (IsClosing && !IsActive && IsOpen) {
				GameMain.ShowConfirmDialog(Strings.ConfirmTradeText, new MenuButton(Strings.YesText(), this, 7002, null), new MenuButton(Strings.NoText(), this, 4005, null));
			}
		} else if (!IsClosing) {
			PendingItem = (ItemInfo2)GameMain.MainPanel.ReturnMenu.ReadAt(selectedIndex);

			ActiveMenu = new ObjectList(string.Empty);
			ActiveMenu.Attach(new MenuButton(Strings.CloseText(), this, 8000, PendingItem));

			if (PendingItem != null) {
				SendShopReply(PendingItem);
			} else {
				MessageLog = null;
			}
		}
	}
}
