/// <summary>
/// Shows a paged, scrollable popup list of ClanImage entries and sends picks and page changes to
/// the server through SendClanSlogan. LayoutPanels sizes the panel, reads the row count from
/// ClanImage.Images and builds a new ScrollController. UpdateListCursor and UpdateItemScroll handle
/// input and animation each frame, and RenderSummaryList draws the list. Page requests use code 1
/// when the current character has no Bubble and 3 when it has one; picks use 2 or 4. Button presses
/// arrive through Notify: action 1 sends the highlighted row, and action 2 calls ResetScrollTop,
/// which starts the slide-out and drops the Scroller.
/// </summary>
public class LevelSelectScreen : IStateNotifier {
	/// <summary>
	/// Tints for rows whose image Id is negative. Row i reads entry i + 1, so entry 0 is never
	/// drawn, and a negative-Id row at index 24 or beyond reads past the 25 entries.
	/// </summary>
	public static int[] RowColors = new int[] { 0, 16777215, 16580535, 16187136, 16765814, 16756224, 10447872, 16739693, 16715021, 11666950, 11141027, 5308227, 1167362, 10335999, 5078015, 70112, 11008767, 2618111, 53212, 14657791, 12603903, 9769952, 12500670, 6250335, 0 };
	public static string[] ColorNames = new string[] { string.Empty, "Trắng", "Vàng nhạt", "Vàng đậm", "Cam nhạt", "Cam", "Nâu", "Đỏ nhạt", "Đỏ", "Đỏ đậm", "Lá cây nhạt", "Lá cây", "Lác cây đậm", "Dương nhạt", "Dương", "Dương đậm", "Xanh dạ nhạt", "Xanh dạ", "Xanh dạ đậm", "Tím nhạt", "Tím", "Tím đậm", "Xám nhạt", "Xám đậm", "Đen" };
	private int itemHeight = 24;
	private int headerHeight = 20;
	private int x;
	private int y;
	private int width;
	private int height;
	private MenuButton leftButton;
	private MenuButton rightButton;
	private MenuButton centerButton;
	/// <summary>
	/// Static page state shared by every instance. Page requests wrap: going back from page 0 asks
	/// for PageCount - 1, and going forward from the last page asks for page 0.
	/// </summary>
	public static sbyte CurrentPage;
	public static sbyte PageCount;
	public int ItemCount;
	public ScrollController Scroller;
	/// <summary>
	/// These fields drive a horizontal slide of the whole panel. RenderSummaryList shifts drawing
	/// by -scrollOffset, and UpdateItemScroll eases scrollOffset toward targetScroll.
	/// </summary>
	public int targetScroll;
	public int scrollOffset;
	public int scrollForce;
	public int scrollMomentum;
	public bool NeedsRedraw;
	public bool IsDisabled;
	public string titleText;
	private bool isItemMode;
	private bool hasBubble;
	private int itemType;
	/// <summary>
	/// cursor follows keys or touch. selectedIndex keeps the last non-negative cursor, and Notify
	/// and the row highlight both use it.
	/// </summary>
	private int cursor;
	private int selectedIndex;

	public ObjectList inventory = new ObjectList("vItems");

	public LevelSelectScreen() {
		// Ids 1 and 2 match the actions that Notify handles.
		leftButton = new MenuButton(Strings.Select(), this, 1, null);
		rightButton = new MenuButton(Strings.Close(), this, 2, null);
	}

	public void OpenItemMenu(int itemType) {
		NeedsRedraw = true;
		isItemMode = true;
		this.itemType = itemType;
		LayoutPanels();
	}

	/// <summary>
	/// Setting both offsets to 0 after LayoutPanels shows the panel in place at once instead of
	/// sliding it in.
	/// </summary>
	public void SetCompactLayout(bool disabled) {
		if (Character.Current.Bubble != null) {
			hasBubble = true;
		}
		NeedsRedraw = true;
		this.IsDisabled = disabled;
		LayoutPanels();
		scrollOffset = (targetScroll = 0);
	}

	public void RenderTopLayer(UiDrawer g) {
	}

	public void UpdateListCursor() {
		// Key codes 12, 13 and 5 are shortcuts for the left, right and center buttons.
		if (leftButton != null && (GameMain.KeyPressed[12] || GameScreen2.IsButtonActivated(leftButton))) {
			leftButton.CommitOrderedJ();
		}
		if (rightButton != null && (GameMain.KeyPressed[13] || GameScreen2.IsButtonActivated(rightButton))) {
			rightButton.CommitOrderedJ();
		}
		if (centerButton != null && (GameMain.KeyPressed[5] || GameScreen2.IsButtonActivated(centerButton))) {
			centerButton.CommitOrderedJ();
		}
		if (!IsDisabled) {
			if (Scroller == null) {
				return;
			}
			// In compact layout the touch result replaces the cursor before keys are handled.
			if (GameMain.IsCompactLayout) {
				Scroller.ResolveTouch();
				cursor = Scroller.SelectedIndex;
			}
			// The key flag is cleared so one press moves one row. Moving up past row 0 with
			// several pages requests the previous page and returns before the cursor is stored.
			// With one page it wraps: ItemCount 5, cursor 0 becomes 4, and DragClampedB(4 *
			// ItemSize) scrolls that row into view.
			if (GameMain.KeyPressed[2]) {
				GameMain.KeyPressed[2] = false;
				cursor--;
				if (cursor < 0) {
					if (PageCount > 1) {
						if (CurrentPage <= 0) {
							GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(PageCount - 1));
						} else {
							GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(CurrentPage - 1));
						}
						return;
					}
					cursor = ItemCount - 1;
				}
				Scroller.DragClampedB(cursor * Scroller.ItemSize);
			}
			if (GameMain.KeyPressed[8]) {
				GameMain.KeyPressed[8] = false;
				cursor++;
				if (cursor > ItemCount - 1) {
					if (PageCount > 1) {
						if (CurrentPage >= PageCount - 1) {
							GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, 0);
						} else {
							GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(CurrentPage + 1));
						}
						return;
					}
					cursor = 0;
				}
				Scroller.DragClampedB(cursor * Scroller.ItemSize);
			}
			// A cursor of -1 leaves the previous selection in place.
			if (cursor != -1) {
				selectedIndex = cursor;
			}
		}
		// When enabled with no Scroller, the early return skips this clearing of key states.
		GameMain.ClearKeyDown();
		GameMain.ClearKeyStates();
	}

	public void RenderBody(UiDrawer g) {
		if (!isItemMode) {
			RenderSummaryList(g);
		} else {
			RenderTopLayer(g);
		}
	}

	public void Notify(int action, object data) {
		if (action == 2) {
			ResetScrollTop();
		}
		if (action == 1 && !IsDisabled) {
			if (!isItemMode) {
				if (selectedIndex >= 0) {
					ResetScrollTop();
					if (Character.Current.Bubble == null) {
						// Without a Bubble, the chosen image Id goes with titleText under code 2.
						// With a Bubble, it goes under code 4 with an empty string.
						GameClient.GetInstance().SendClanSlogan(2, ((ClanImage)ClanImage.Images.ReadAt(selectedIndex)).Id, titleText, -1);
					} else {
						GameClient.GetInstance().SendClanSlogan(4, ((ClanImage)ClanImage.Images.ReadAt(selectedIndex)).Id, string.Empty, -1);
					}
				}
			} else if (selectedIndex >= 0) {
				_ = (ItemInfo2)inventory.ReadAt(cursor);
			}
		}
	}

	public void UpdateItemScroll() {
		if (Scroller != null) {
			// With several pages, dragging more than 50 past either end flips the page. Clearing
			// IsOverscrolling stops the same drag from sending repeat requests.
			if (PageCount > 1 && Scroller.IsOverscrolling) {
				if (Scroller.HorizontalPosition < -50) {
					Scroller.IsOverscrolling = false;
					if (CurrentPage <= 0) {
						GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(PageCount - 1));
					} else {
						GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(CurrentPage - 1));
					}
				} else if (Scroller.HorizontalPosition > Scroller.HorizontalExtent + 50) {
					Scroller.IsOverscrolling = false;
					if (CurrentPage >= PageCount - 1) {
						GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, 0);
					} else {
						GameClient.GetInstance().SendClanSlogan((sbyte)((Character.Current.Bubble == null) ? 1 : 3), -1, null, (sbyte)(CurrentPage + 1));
					}
				}
			}
			Scroller.ApplyMomentumSlow();
		}
		if (scrollOffset != targetScroll) {
			// This is a spring step. The force is four times the gap, momentum adds it up, the
			// offset moves by momentum / 8, and only momentum's low 4 bits carry over. Offset 0,
			// target 100: force 400, offset 50, momentum 0. Next step: force 200, offset 75,
			// momentum 8.
			scrollForce = (targetScroll - scrollOffset) << 2;
			scrollMomentum += scrollForce;
			scrollOffset += scrollMomentum >> 3;
			scrollMomentum &= 15;
		}
		// Snapping within 10 pixels ends the easing.
		if (GameHelper.AbsoluteValueB(targetScroll - scrollOffset) < 10) {
			scrollOffset = targetScroll;
		}
		// Once the panel has slid fully right (target x + width, set by ResetScrollTop),
		// NeedsRedraw drops, so the next LayoutPanels restarts the slide-in.
		if (scrollOffset >= x + width - 10 && targetScroll >= x + width - 10) {
			NeedsRedraw = false;
		}
	}

	public void LayoutPanels() {
		// Disabled mode uses a shorter panel of 118 pixels. The full panel moves up 10 on screens
		// under 240 high.
		if (IsDisabled) {
			width = 170;
			height = 118;
			x = GameMain.ScreenWidth / 2 - width / 2;
			y = GameMain.ScreenHeight / 2 - height / 2;
		} else {
			width = 170;
			height = 170;
			x = GameMain.ScreenWidth / 2 - width / 2;
			y = GameMain.ScreenHeight / 2 - height / 2;
			if (GameMain.ScreenHeight < 240) {
				y -= 10;
			}
		}
		// A panel not yet showing starts shifted left by x and eases to 0.
		if (!NeedsRedraw) {
			scrollOffset = x;
			targetScroll = 0;
		}
		ItemCount = ClanImage.Images.LengthOrZero();
		Scroller = new ScrollController();
		Scroller.ConfigureItemLogged(ItemCount, itemHeight, x, y + headerHeight, width, height - headerHeight, true, 1);
		Scroller.HorizontalPosition = (Scroller.HorizontalTarget = 0);
		cursor = 0;
		// Compact layout starts with no row under the cursor. It places the buttons 5 pixels below
		// the panel, the right one 68 pixels in from the right edge.
		if (GameMain.IsCompactLayout) {
			cursor = -1;
			leftButton.PosX = x;
			leftButton.PosY = y + height + 5;
			rightButton.PosX = x + width - 68;
			rightButton.PosY = y + height + 5;
		}
	}

	public void ResetScrollTop() {
		// A null Scroller halts list input in UpdateListCursor and removes the vertical shift when
		// rendering.
		targetScroll = x + width;
		Scroller = null;
	}

	public void RenderSummaryList(UiDrawer g) {
		g.AccumulateOffsetScaled(-scrollOffset, 0);
		GameScreen2.DrawPopupFrame(g, x, y - 17, width, height + 17);
		TextStyle.PaletteStyle3.DrawText(g, Strings.ListTitle() + " (" + (CurrentPage + 1) + "/" + PageCount + ")", x + width / 2, y - 7, 2);
		g.SetClipRect(x, y + headerHeight - 5, width, height - headerHeight - 5);
		// Hints for a page change: text once dragged past an end, and a spinner once more than 50
		// past.
		if (PageCount > 1 && GameMain.IsCompactLayout && Scroller != null) {
			if (Scroller.HorizontalPosition < -50) {
				GameMain.PaintRotatingFrame(x + width / 2, y + 30, g);
			} else if (Scroller.HorizontalPosition < 0) {
				TextStyle.PaletteStyle14.DrawText(g, Strings.PreviousPage(), x + width / 2, y + 15, 2);
			} else if (Scroller.HorizontalExtent >= 0 && Scroller.HorizontalPosition > Scroller.HorizontalExtent + 50) {
				GameMain.PaintRotatingFrame(x + width / 2, y + height - 30, g);
			} else if (Scroller.HorizontalExtent >= 0 && Scroller.HorizontalPosition > Scroller.HorizontalExtent) {
				TextStyle.PaletteStyle14.DrawText(g, Strings.NextPage(), x + width / 2, y + height - 25, 2);
			}
		}
		if (Scroller != null) {
			g.AccumulateOffsetScaled(0, -Scroller.HorizontalPosition);
		}
		for (int i = 0; i < ItemCount; i++) {
			int num = x + 10;
			int num2 = y + i * itemHeight + headerHeight;
			// Rows wholly outside the clip area are skipped after the scroll position is
			// subtracted. With position 48, row 0 ends at y + 20 + 24 - 48 = y - 4, which is above
			// y + 20, so it is skipped.
			if (num2 + itemHeight - ((Scroller != null) ? Scroller.HorizontalPosition : 0) < y + headerHeight || num2 - ((Scroller != null) ? Scroller.HorizontalPosition : 0) > y + headerHeight + height) {
				continue;
			}
			ClanImage clanImage = (ClanImage)ClanImage.Images.ReadAt(i);
			// A non-negative Id draws its tile. Otherwise the row gets a 12x6 swatch with a
			// 1-pixel border, black unless the swatch colour is 0, in which case the border is
			// white so it shows.
			if (clanImage.Id >= 0) {
				SpriteCache.DrawTileDefault(g, clanImage.Id, num, num2 + 3, 0, 0, true);
			} else {
				g.SetTintOpaque(0);
				if (RowColors[i + 1] == 0) {
					g.SetTintOpaque(16777215);
				}
				g.DrawFilledRect(num - 1, num2 - 1 + 3, 14, 8, true);
				g.SetTintOpaque(RowColors[i + 1]);
				g.DrawFilledRect(num, num2 + 3, 12, 6, true);
			}
			TextStyle textStyle = TextStyle.PaletteStyle18;
			if (i == selectedIndex) {
				textStyle = TextStyle.PaletteStyle3;
			}
			if (clanImage.FileName != null) {
				textStyle.DrawText(g, clanImage.FileName, num + 20, num2, 0);
			}
			// The price column shows Width as coins first, then Height as gold, otherwise free.
			if (clanImage.Width > 0) {
				textStyle.DrawText(g, clanImage.Width + " " + Strings.Coin(), num + width - 20, num2, TextStyle.StyleSlotOne);
			} else if (clanImage.Height > 0) {
				textStyle.DrawText(g, clanImage.Height + " " + Strings.Gold(), num + width - 20, num2, TextStyle.StyleSlotOne);
			} else {
				textStyle.DrawText(g, Strings.Free(), num + width - 20, num2, TextStyle.StyleSlotOne);
			}
		}
		// Offsets and clip are reset so the buttons draw unshifted.
		g.AccumulateOffsetScaled(-g.GetHalfOffsetX(), -g.ComputeScaledOffsetY());
		g.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		GameMain.InventoryView.EmitLinksQuaternary(g, leftButton, centerButton, rightButton);
	}
}
