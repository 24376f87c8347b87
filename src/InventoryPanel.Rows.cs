/*
 * Draws the rows of a scrollable list panel and builds the command menu for the selected row in
 * several views: lent items, confirm and return lists, inbox, friends and clan tabs. The drawing
 * methods share selectedIndex, RowCount, ScrollOffset and ExpandOffset. The selected row grows by
 * ExpandOffset and every later row is pushed down by the same amount. Drawing shifts the drawer up
 * by ScrollOffset and clips to the panel, and it sets these again after any selected-row panel is
 * drawn. The mode setters assign RowCount and selectedIndex before calling ResetScrollLimits, so
 * the limits are computed from the new row count.
 */
using System;
using UnityEngine;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Draws one row per lent item. The bar top is PanelY + i * RowHeight, plus ExpandOffset for
	/// rows after the selection. For example, with RowHeight 20, ExpandOffset 40 and selectedIndex
	/// 1, row 2 starts at PanelY + 80.
	/// </summary>
	private void DrawItemList5( UiDrawer g )
	{
		g.SetClipRect( PanelX, PanelY, PanelWidth, PanelHeight );
		// With no rows, a centred placeholder is drawn and the method returns before the scroll
		// shift is applied, so nothing has to be undone.
		if( RowCount == 0 )
		{
			TextStyle.PaletteStyle12.DrawText( g, "Chưa có item đội", PanelX + PanelWidth / 2, PanelY + PanelHeight / 2 - TextStyle.PaletteStyle10.GetLineHeight() / 2, 2 );
			return;
		}
		g.AccumulateOffsetScaled( 0, -ScrollOffset );
		g.SetTintOpaque( 0 );
		GameHelper.LogDebugMessage( "currList lent= " + RowCount.ToString() );
		// When LentItems is not null it must hold at least RowCount entries, because each row
		// indexes it directly.
		for(int i = 0; i < RowCount; i++ )
		{
			int iconX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int iconWidth = 32;
			int iconHeight = RowHeight - 1;
			int textX = PanelX + iconWidth;
			int rowY = PanelY + i * RowHeight;
			int barHeight = RowHeight - 1;
			TextStyle textStyle = TextStyle.PaletteStyle14;
			if( i == selectedIndex )
			{
				barHeight = BaseItemHeight;
				textStyle = TextStyle.PaletteStyle3;
				g.SetClipRect( 2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset );
			}
			// If selectedIndex is -1, every index is greater than it, so every row is shifted down
			// by ExpandOffset.
			if( i > selectedIndex )
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
			// The selected row gets one fixed tint and every other row gets another.
			g.SetTintOpaque( i != selectedIndex ? 11657202 : 24725 );
			g.DrawFilledRect( 2 + OffsetX, rowY, BarWidth, barHeight, true );
			if( LentItems != null )
			{
		
				// The icon moves 5 pixels left when the stack holds more than one item.
				SpriteCache.DrawTileDefault( g, LentItems[i].Owner.IconId,
					iconX + iconWidth / 2 - ( LentItems[i].Quantity > 1 ? 5 : 0 ), iconY + iconHeight / 2, 0,
					3, true );
				
				int nameShift = LentItems[i].Owner.Kind == 5 ? 7 : 0;
				// An UpgradeLevel above zero adds a suffix, so level 3 shows as "Name +3". Kind 5
				// names are shifted 7 pixels right.
				textStyle.DrawText( g, LentItems[i].Owner.Name + ( LentItems[i].UpgradeLevel <= 0 ? string.Empty :
					" +" + LentItems[i].UpgradeLevel.ToString() ), textX + nameShift, rowY, 0 );
				if( LentItems[i].Slots != null )
				{
					
					// Only the second slot (index 1) is shown, so Slots needs at least two entries
					// here.
					string slotText = LentItems[i].Slots[1].FormatHashSign();
					
					textStyle.DrawText( g, slotText, textX + nameShift, rowY + IconOffsetY, 0 );
				}
			}
			if( i == selectedIndex )
			{
				DrawStatePanel( g, 2 + OffsetX, rowY + RowHeight - 1 );
				// The next calls remove the drawer's current offsets and ClipInsetX, apply
				// OffsetX/OffsetY, and restore the panel clip and scroll shift, so the rows after
				// the state panel are placed the same way as those before it.
				g.AccumulateOffsetScaled( -g.GetHalfOffsetX(), -g.ComputeScaledOffsetY() );
				g.AccumulateOffsetScaled( -ClipInsetX, 0 );
				g.AccumulateOffsetScaled( OffsetX, OffsetY );
				g.SetClipRect( -1000, -1000, 2000, 2000 );
				g.SetClipRect( PanelX, PanelY, PanelWidth, PanelHeight );
				g.AccumulateOffsetScaled( 0, -ScrollOffset );
			}
		}
		
	}
	/// <summary>
	/// Resets the hover, focus and selection indices to -1 and places the panel by layout. Only the
	/// instance that is GameMain.MainPanel plays the sound.
	/// </summary>
	public void Initialize()
	{
		// The selected row's bar uses BaseItemHeight, while other bars use RowHeight - 1, so the
		// selected bar starts one pixel taller.
		BaseItemHeight = RowHeight;
		
		AnimationTick = 0;
		ScrollThreshold = 4;
		
		FocusIndex = -1;
		HoverSlot = -1;
		RepeatCount = (sbyte)1;
		HoveredIndex = -1;

		if( GameMain.IsCompactLayout )
		{
			// The compact layout uses a fixed position. Otherwise the panel is anchored
			// CoinIconOffset in from the bottom-right corner of the screen.
			Layout.PosX = 156;
			Layout.PosY = 3;
		}
		else
		{
			Layout.PosX = GameMain.ScreenWidth - CoinIconOffset;
			Layout.PosY = GameMain.ScreenHeight - CoinIconOffset;
		}
		IsExpanded = true;
		IsDirty = false;
		if( this == GameMain.MainPanel )
		{
			AudioManager.PlayFxByOffset( AudioManager.SoundCode62, 10.0f );
		}
	}

	public void ResetToDefault()
	{
		// ViewMode is set before ChangeMode runs, and the row count is cleared afterwards.
		ViewMode = ModeTradeConfirm;
		ChangeMode( 0 );
		RowCount = 0;
	}
	/// <summary>
	/// Builds the shop menu for the selected row. The buy button (action 8000) is added only if the
	/// item is not null, but ShowItemTooltip is called either way.
	/// </summary>
	private void FireShopItem()
	{
		if (selectedIndex != -1 && selectedIndex < RowCount)
		{
			ActiveMenu = new ObjectList("cmd do fire shop");
			PendingItem = LentItems[selectedIndex];
			if (PendingItem != null)
			{
				ActiveMenu.Attach(new MenuButton(Strings.BuyLabel(), this, 8000, PendingItem));
			}
			ShowItemTooltip(PendingItem);
			if (!GameMain.IsCompactLayout)
			{
				// The full layout puts hover on the first slot, and the compact layout clears it
				// to -1.
				HoverSlot = (sbyte)0;
			}
			else
			{
				HoverSlot = (sbyte)-1;
			}
		}
	}
	private void TakeFromInventory()
	{
		// The guard also needs a non-null BoxItems entry at the selected index, because that item
		// is passed to SendShopReply.
		if (selectedIndex != -1 && selectedIndex < RowCount && Character.BoxItems[selectedIndex] != null)
		{
			ActiveMenu = new ObjectList("cmd do fire inventory");
			ActiveMenu.Attach(new MenuButton("Lấy ra", this, 1053, null));
			SendShopReply(Character.BoxItems[selectedIndex]);
		}
	}
	/// <summary>
	/// Row 0 gets only a chat button (1035). Later rows get reply, delete and friend buttons
	/// (1030–1032), plus block (1033) unless the title is exactly "ADMIN". There is no RowCount
	/// check, so selectedIndex must be a valid index into ItemList.
	/// </summary>
	public void OpenMailMenu()
	{
		if (selectedIndex == -1)
		{
			return;
		}
		MenuEntry entry = (MenuEntry)ItemList.ReadAt(selectedIndex);
		ActiveMenu = new ObjectList("cmd do fire mail");
		if (selectedIndex > 0)
		{
			ActiveMenu.Attach(new MenuButton(Strings.MailReplyLabel(), this, 1030, null));
			ActiveMenu.Attach(new MenuButton(Strings.MailDeleteLabel(), this, 1031, null));
			ActiveMenu.Attach(new MenuButton(Strings.MailFriendLabel(), this, 1032, entry));
			if (!entry.Title.Equals("ADMIN"))
			{
				ActiveMenu.Attach(new MenuButton(Strings.MailBlockLabel(), this, 1033, entry));
			}
		}
		else
		{
			ActiveMenu.Attach(new MenuButton("Chat", this, 1035, null));
		}
		// The entry is marked visible before its description is shown.
		entry.IsVisible = true;
		ShowEntryDescription(entry);
	}
	public void ShowFriendsMode()
	{
		// ViewMode 4 is set before ChangeMode(1), and the friend rows are rebuilt after it.
		ViewMode = 4;
		ChangeMode( 1 );
		RebuildFriendList();
	}
	
	/// <summary>
	/// The last three rows are special. RowCount-1 is a toggle row, RowCount-2 is a status or
	/// button row, and RowCount-3 is a coin counter. The rows before them are items read from
	/// ConfirmMenu or ReturnMenu. With RowCount 10, rows 0–6 are items, 7 is the counter, 8 the
	/// status row and 9 the toggle.
	/// </summary>
	private void DrawRows( UiDrawer g, bool isReturnList )
	{
		g.SetTintOpaque( 0xFF0000 );
		g.SetClipRect( PanelX, PanelY, PanelWidth, PanelHeight );
		g.AccumulateOffsetScaled( 0, -ScrollOffset );
		ObjectList list = !isReturnList ? ConfirmMenu : ReturnMenu;
		for(int i = 0; i < RowCount; i++ )
		{
			int iconX = PanelX;
			int iconY = PanelY + i * RowHeight;
			int iconWidth = 32;
			int iconHeight = RowHeight - 1;
			int textX = PanelX + iconWidth;
			int rowY = PanelY + i * RowHeight;
			int barHeight = RowHeight - 1;
			// Only item rows can expand, because the condition excludes the three trailing rows.
			if( i == selectedIndex && i < RowCount - 3 )
			{
				barHeight = BaseItemHeight;
				g.SetClipRect( 2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset );
			}
			if( i > selectedIndex )
			{
				iconY += ExpandOffset;
				rowY += ExpandOffset;
			}
				
			// Rows are skipped when off screen. A row is drawn if its scrolled top lies between
			// one row above the panel and the panel's bottom. For example, with PanelY 50,
			// PanelHeight 200, RowHeight 30 and ScrollOffset 100, rowY values from 120 to 350 are
			// drawn.
			if (rowY - ScrollOffset <= PanelY + PanelHeight && rowY - ScrollOffset >= PanelY - RowHeight)
			{
				// The last row is drawn only for the return list. When not closing, it shows a
				// centred on/off label. When closing and open, it shows a button and an "on" label
				// on the left. Otherwise it shows a centred "off" label.
				if (i == RowCount - 1)
				{
					if (isReturnList)
					{
						g.SetTintOpaque(11657202);
						g.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
						if (!IsClosing)
						{
							if (IsOpen)
							{
								TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelA + Strings.OnSuffix, PanelX + PanelWidth / 2, rowY + barHeight / 2 - 4, TextStyle.StyleSlotTwo);
							}
							else
							{
								TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelA + Strings.OffSuffix, PanelX + PanelWidth / 2, rowY + barHeight / 2 - 4, TextStyle.StyleSlotTwo);
							}
						}
						else if (IsOpen)
						{
							g.SetTintOpaque(11657202);
							g.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
							g.DrawSpriteWithFlags((i != selectedIndex) ? GameplayScreen.ButtonNormalImage : GameplayScreen.ButtonFocusImage, PanelX + PanelWidth - 5, rowY + 2, GameHelper.LoadedSpriteFlagsC, false);
							((i != selectedIndex) ? TextStyle.PaletteStyle5 : TextStyle.PaletteStyle6).DrawText(g, Strings.ButtonTextA, PanelX + PanelWidth - ButtonInset, rowY + 7, 2);
							TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelA + Strings.OnSuffix, PanelX + 5, rowY + barHeight / 2 - 4, TextStyle.StyleSlotZero);
						}
						else
						{
							TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelA + Strings.OffSuffix, PanelX + PanelWidth / 2, rowY + barHeight / 2 - 4, TextStyle.StyleSlotTwo);
						}
					}
				}
				else if (i == RowCount - 2)
				{
					// In the return list, the button appears only while IsActive is false. It
					// pairs ButtonTextB with "off" when not closing and ButtonTextC with "on" when
					// closing. The confirm list shows only a centred status text chosen by IsOpen.
					if (isReturnList)
					{
						g.SetTintOpaque(11657202);
						g.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
						if (!IsActive)
						{
							if (!IsClosing)
							{
								g.DrawSpriteWithFlags((i != selectedIndex) ? GameplayScreen.ButtonNormalImage : GameplayScreen.ButtonFocusImage, PanelX + PanelWidth - 5, rowY + 2, GameHelper.LoadedSpriteFlagsC, false);
								((i != selectedIndex) ? TextStyle.PaletteStyle5 : TextStyle.PaletteStyle6).DrawText(g, Strings.ButtonTextB, PanelX + PanelWidth - ButtonInset, rowY + 7, 2);
								TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelB + Strings.OffSuffix, PanelX + 5, rowY + barHeight / 2 - 4, TextStyle.StyleSlotZero);
							}
							else
							{
								g.DrawSpriteWithFlags((i != selectedIndex) ? GameplayScreen.ButtonNormalImage : GameplayScreen.ButtonFocusImage, PanelX + PanelWidth - 5, rowY + 2, GameHelper.LoadedSpriteFlagsC, false);
								((i != selectedIndex) ? TextStyle.PaletteStyle5 : TextStyle.PaletteStyle6).DrawText(g, Strings.ButtonTextC(), PanelX + PanelWidth - ButtonInset, rowY + 7, 2);
								TextStyle.PaletteStyle14.DrawTextWithStyle(g, Strings.ToggleLabelB + Strings.OnSuffix, PanelX + 5, rowY + barHeight / 2 - 4, TextStyle.StyleSlotZero);
							}
						}
					}
					else if (!IsOpen)
					{
						TextStyle.PaletteStyle5.DrawTextWithStyle(g, Strings.StatusOffText, PanelX + PanelWidth / 2, rowY + barHeight / 2 - 4, TextStyle.StyleSlotTwo);
					}
					else
					{
						TextStyle.PaletteStyle5.DrawTextWithStyle(g, Strings.StatusOnText, PanelX + PanelWidth / 2, rowY + barHeight / 2 - 4, TextStyle.StyleSlotTwo);
					}
				}
				else if (i == RowCount - 3)
				{
					// While closing, the closing tint overrides the selection tint for both the
					// bar and the icon cell.
					if (IsClosing)
					{
						g.SetTintOpaque(8967679);
					}
					else
					{
						g.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
					}
					g.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
					if (IsClosing)
					{
						g.SetTintOpaque(8967679);
					}
					else
					{
						g.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
					}
					g.DrawFilledRect(iconX, iconY, iconWidth, iconHeight, true);
					g.DrawSpriteWithFlags(CoinIcon, iconX + iconWidth / 2, iconY + iconHeight / 2, 3, false);
					// The amount uses dotted number formatting and shows FadeTimer for the confirm
					// list or FadeStep for the return list.
					TextStyle.PaletteStyle12.DrawText(g, DataFormatUtils.FormatNumberWithDots(!isReturnList ? FadeTimer : FadeStep) + " " + Strings.UnitLabel(), textX + 5, rowY + IconOffsetY, 0);
					TextStyle.PaletteStyle13.DrawText(g, Strings.CounterTitle, textX + 5, rowY, 0);
				}
				else
				{
					// An empty list returns at once, which also skips DrawScrollIndicators.
					if ((int)list.LengthOrZero() == 0)
					{
						return;
					}
					if (IsClosing)
					{
						g.SetTintOpaque(8967679);
					}
					else
					{
						g.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
					}
					g.DrawFilledRect(2 + OffsetX, rowY, BarWidth, barHeight, true);
					if (IsClosing)
					{
						g.SetTintOpaque(8967679);
					}
					else
					{
						g.SetTintOpaque(i != selectedIndex ? 11657202 : 24725);
					}
					g.DrawFilledRect(iconX, iconY, iconWidth, iconHeight, true);
					TextStyle textStyle = TextStyle.PaletteStyle14;
					if (i == selectedIndex)
					{
						barHeight = BaseItemHeight;
						textStyle = TextStyle.PaletteStyle13;

						g.SetClipRect(2 + OffsetX, rowY, PanelWidth, iconHeight + ExpandOffset);
					}
					// Entries are read as ItemInfo2 by row index.
					ItemInfo2 item = (ItemInfo2)list.ReadAt(i);
					// The final bar colour is chosen in this order: selected row, then the first
					// seven rows, then a locked bag item, then a tradable bag item while the main
					// panel's ViewMode is CoinIconOffset or ChatPadding. This bar paints over the
					// one drawn above. Rows from 7 on map to BagItems[i - 7], so row 9 reads
					// BagItems[2].
					int barColor = 11657202;
					if (i == selectedIndex)
					{
						barColor = 24725;
					}
					else if (i < 7)
					{
						barColor = 14281983;
					}
					else if (Character.BagItems[i - 7] != null)
					{
						if (Character.BagItems[i - 7].IsLocked)
						{
							barColor = 16755251;
						}
						else if (GameMain.MainPanel != null 
							&& ( GameMain.MainPanel.ViewMode == CoinIconOffset ||
							   GameMain.MainPanel.ViewMode == ChatPadding )
							)
						{
							if (Character.BagItems[i - 7].IsTradable)
							{
								barColor = 8967679;
							}
						}
					}
					g.SetTintOpaque( barColor );
					g.DrawFilledRect( 2 + OffsetX, rowY, BarWidth, barHeight, true );
					if( item != null && item.Owner != null )
					{
						// The icon moves 5 pixels right for kind 5 and 5 pixels left for kind
						// CornerSize or ArmorItemType.
						int iconCenterX = iconX + iconWidth / 2 +
							( item.Owner.Kind == 5 ? 5 : 0 ) +
							( item.Owner.Kind == CornerSize ||
							  item.Owner.Kind == ArmorItemType ? -5 : 0
							);
						int iconCenterY = iconY + iconHeight / 2;
						SpriteCache.DrawTileDefault( g, item.Owner.IconId, iconCenterX, iconCenterY, 0, 3, true );
						
						DrawPlaceholder( iconCenterX, iconCenterY, ChatPadding, ChatPadding, item.UpgradeLevel, g );
		
						// The price text joins "<SecondaryValue>n" and "<PrimaryValue>g" and
						// leaves out any part that is zero or less. For example, values 2 and 150
						// give "2n150g".
						if( item.IsForSale )
						{
							DrawHole( g, OffsetX + PanelWidth - Mode13, iconY + 2 );
							if (i == selectedIndex)
							{
								TextStyle.PaletteStyle18.DrawText(g, (item.SecondaryValue <= 0 ? string.Empty :
							item.SecondaryValue.ToString() + "n") +
							(item.PrimaryValue <= 0 ? string.Empty :
								item.PrimaryValue.ToString() + "g"), OffsetX + PanelWidth - HitWidth, rowY + 5, 1);
							}
							else
							{
								TextStyle.PaletteStyle14.DrawText(g, (item.SecondaryValue <= 0 ? string.Empty :
							item.SecondaryValue.ToString() + "n") +
							(item.PrimaryValue <= 0 ? string.Empty :
								item.PrimaryValue.ToString() + "g"), OffsetX + PanelWidth - HitWidth, rowY + 5, 1);
							}
						}
					}
					
					if( item != null && item.Owner != null )
					{
						// Kind 5 names move 12 pixels in total: the 7-pixel shift plus a further
						// 5.
						int nameShift = item.Owner.Kind == 5 ? 7 : 0;
						textStyle.DrawText( g, item.Owner.Name + ( item.UpgradeLevel <= 0 ? string.Empty :
							" +" + item.UpgradeLevel.ToString() ), textX + 5 + nameShift + (
							item.Owner.Kind == 5 ? 5 : 0
							), rowY + 5, 0 );
						if (item.Quantity > 1)
						{
							TextStyle.PaletteStyle13.DrawTextWithStyle(g, item.Quantity.ToString() + string.Empty, iconX + BadgeOffsetX, iconY + CornerSize, 0, TextStyle.PaletteStyle14);
						}
					
						// The frame uses integer division. A Rarity below ChatPadding gives 5 - 0
						// = 5, which is clamped to 4. A Rarity of twice ChatPadding gives frame 3.
						int frame = 5 - item.Rarity / ChatPadding;
						if( frame == 5 )
						{
							frame = 4;
						}
						// The source cell is a square of side IconMarginLeft, taken at y = frame *
						// IconMarginLeft.
						g.DrawSpriteScaledRotated( CheckmarkSprite,
							0, frame * IconMarginLeft,
							IconMarginLeft, IconMarginLeft,
							0, PanelX + PanelWidth + 3, rowY + barHeight + 3,
							UiDrawer.FlagFullWidth | UiDrawer.FlagFullHeight, true );
					}
					if( i == selectedIndex )
					{
						DrawShopDetails( g, rowY, item );
					}
				}
			}
			
		}
		
		// Scroll indicators are drawn after all rows, still under the scroll shift and clip set
		// above.
		DrawScrollIndicators( g );
	}
	/// <summary>
	/// Builds a markup message: one "|0|0|" line per slot whose payload code is not one of three
	/// excluded codes and whose text is not empty, then a required-level line, a "--" separator and
	/// the description under "|3|". item.Owner must not be null. If slot 0 is skipped, the first
	/// slot line still begins with a newline.
	/// </summary>
	public void ShowItemDetails( ItemInfo2 item )
	{
		string slotText = string.Empty;
		string details = string.Empty;
		if (item.Slots != null)
		{
			for (int i = 0; i < item.Slots.Length; i++)
			{
				if (item.Slots[i].Payload.Code != IconMarginLeft &&
					item.Slots[i].Payload.Code != HiddenKindFirst &&
					item.Slots[i].Payload.Code != FilterKindA
					)
				{
					slotText = item.Slots[i].FormatHashSign();
					if (!slotText.Equals(string.Empty))
					{
						details += (i == 0) ? ("|0|0|" + slotText)
							: ("\n|0|0|" + slotText);
					}
				}
			}
		}
		details += "\n|0|0| Cấp độ yêu cầu: " + item.Owner.RequiredLevel.ToString();
		details += "\n--";
		
		details += ("\n|3|" + item.Owner.Description);
		SetMessage( details, item );
	}
	private void EnableEditing()
	{
		// Entering edit mode clears pressed and held key state, so input from before the switch is
		// not handled as an edit.
		isDragging = true;
		GameMain.ResetInputForIdle();
		GameMain.ClearKeyPressed();
		GameMain.ClearKeyDown();
	}
	private void DisableEditing()
	{
		// Leaving edit mode clears the input flags and key states again.
		isDragging = false;
		GameMain.ResetInputFlags();
		GameMain.ClearKeyStates();
		GameMain.ClearKeyDown();
	}
	
	/// <summary>
	/// RowCount becomes the Entries length, or 0 when Entries is null. The selection becomes 0 in
	/// the full layout and -1 in the compact one. ResetScrollLimits then runs against the new
	/// count.
	/// </summary>
	public void RefreshList()
	{
		RowCount = 0;
		if (Entries != null)
		{
			RowCount = Entries.Length;
			GameHelper.LogDebugMessage("currListLent= " + Entries.Length.ToString());
			selectedIndex = (sbyte)((!GameMain.IsCompactLayout) ? 0 : (-1));
		}
		selectedIndex = (sbyte)((!GameMain.IsCompactLayout) ? 0 : (-1));
		ResetScrollLimits();
	}
	
	public void InitClanTabs()
	{
		GameHelper.LogDebugMessage("init tab clans for home less");
		Footer = string.Empty;
		// Two rows are added to the sub-list length, so a null sub-list still gives two rows.
		RowCount = ((ActiveSubList == null) ? 2 : (ActiveSubList.LengthOrZero() + 2));
		ActiveLabel = Strings.ClanTitle();
		// Button groups are chosen by these checks in order: no Bubble gives one group, a Role
		// above zero gives two, more than one sub-list entry gives four, and otherwise there are
		// three.
		if (Character.Current.Bubble == null)
		{
			ButtonLabels = new string[1][]{
			Strings.NoClanOptions()
			};
		}
		else if (Character.Current.Role > 0)
		{
			ButtonLabels = new string[2][]{
			Strings.ClanInfoOptions(),
			Strings.ClanInviteOptions()
			};
		}
		else if ( ActiveSubList.LengthOrZero()>1)
		{
			ButtonLabels = new string[4][]{
			Strings.ClanInfoOptions(),
			Strings.ClanInviteOptions(),
			Strings.ClanMemberOptions(),
			Strings.ClanLeaveOptions()
			};
		}
		else
		{
			ButtonLabels = new string[3][]{
			Strings.ClanInfoOptions(),
			Strings.ClanMemberOptions(),
			Strings.ClanLeaveOptions()
			};
		}
		// Scroll position and index are reset to the top before the limits are recomputed.
		ScrollOffset = ScrollIndex = 0;
		selectedIndex = (sbyte)((!GameMain.IsCompactLayout) ? 0 : (-1));
		ResetScrollLimits();
	}
	/// <summary>
	/// Returns a new array one slot longer. Each existing entry is rebuilt as a new
	/// MessageFormatter with its four fields assigned, and extra is stored as given in the last
	/// slot. For example, three effects become four, with extra at index 3.
	/// </summary>
	private MessageFormatter[] AppendIngredient( MessageFormatter[] effects, MessageFormatter extra )
	{
		MessageFormatter[] result = new MessageFormatter[effects.Length + 1];
		for(int i = 0; i < effects.Length; i++ )
		{
			result[i] = new MessageFormatter();
			result[i].Payload = effects[i].Payload;
			result[i].Position = effects[i].Position;
			result[i].Extra = effects[i].Extra;
			result[i].IsReady = effects[i].IsReady;
		}
		result[result.Length - 1] = extra;
		return result;
	} 
	/// <summary>
	/// Returns null when nothing is selected. Otherwise it indexes the grid by TabIndex and
	/// selectedIndex without checking either bound.
	/// </summary>
	public ItemInfo2 GetSelectedSlot2()
	{
		if( selectedIndex == -1 )
		{
			return null;
		}
		return Character.pieceImageGrid[TabIndex][selectedIndex];
	}
	public void BeginRefresh()
	{
		LoadItemIcons();
		Potential = GameBootstrap.MainHandler.PotentialPoints;
		// A new array receives the first six slider values, so later changes to SlotValues do not
		// write into SliderSourceValues.
		SlotValues = new int[6];
		for(int i = 0; i < 6; i++ )
		{
			SlotValues[i] = SliderSourceValues[i];
		}
		bool modeChanged = false;
		// The check is made before ViewMode is overwritten. It is true only when the panel was in
		// a mode other than 7.
		if( ViewMode != 7 )
		{
			modeChanged = true;
		}
		ViewMode = 7;
		RowCount = DefaultRowNames.Length;
		// When not expanded, the view is rebuilt, every row state is zeroed, and the method
		// returns before the scroll reset.
		if( !IsExpanded )
		{
			ChangeMode( (sbyte)0 );
			RebuildView();
			for(int i = 0; i < RowStates.Length; i++ )
			{
				RowStates[i] = (sbyte)0;
			}
			return;
		}
		// The scroll limits are reset only on entering mode 7, so refreshing inside mode 7 keeps
		// the current scroll.
		if( modeChanged )
		{
			ResetScrollLimits();
		}
	}
	/// <summary>
	/// Both buttons carry the friend read at the selected index: chat (1073) and remove (1070). The
	/// message shows that friend's status text under "|1|".
	/// </summary>
	private void FireFriendAction()
	{
		if( selectedIndex != -1 )
		{
			ActiveMenu = new ObjectList( "cmd do fire friend" );
			Character friend = ( Character )FriendList.ReadAt( selectedIndex );
			ActiveMenu.Attach( new MenuButton( "Chat", this, 1073, friend ) );
			ActiveMenu.Attach( new MenuButton( Strings.RemoveFriendLabel(), this, 1070, friend ) );
			Character selectedFriend = ( Character )FriendList.ReadAt( selectedIndex );
			SetMessage( "|1|" + selectedFriend.StatusText2, null );
		}
	}
}
