/*
 * Draws and drives an inventory-style panel: DrawStateLabel paints a header band and picks its
 * label from ViewMode and TabIndex, handing some cases to DrawRocketMenu and other draw helpers,
 * while DrawTextLines and DrawShopHeader render text blocks and the coin and gem strip.
 * HandleSelectionInput moves HighlightIndex across the MenuButton entries of ActiveMenu by key or
 * touch, commits the chosen button, or collapses the panel on a tap elsewhere. ResetScreen
 * rebuilds row count and mode flags from whether Character.Current.Bubble exists, then clears the
 * selection. selectedIndex, ActiveMenu, OffsetX, Width and the scroll fields are shared by all of
 * these.
 */
using System;

public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Tab indices 0 through 7; MaxTabIndex below equals the last of them.
	/// </summary>
	private const sbyte Tab0 = 0;

	private const sbyte Tab1 = 1;

	private const sbyte Tab2 = 2;

	private const sbyte Tab3 = 3;

	private const sbyte Tab4 = 4;

	private const sbyte Tab5 = 5;

	private const sbyte Tab6 = 6;

	private const sbyte Tab7 = 7;

	public const int Mode0 = 0;

	public const int Mode1 = 1;

	public const int Mode2 = 2;

	public const int Mode4 = 4;

	public const int Mode5 = 5;

	public const int Mode6 = 6;

	public const int Mode7 = 7;

	public const int Mode8 = 8;

	public const int Mode9 = 9;

	public const int CornerSize = 10;

	public const int IconOffsetY = 11;

	/// <summary>
	/// ArmorItemType (12) doubles as a plain number: the blink period in DrawHole, the line spacing
	/// in DrawTextLines and a key index in HandleSelectionInput.
	/// </summary>
	public const int ArmorItemType = 12;

	public const int Mode13 = 13;

	public const int BadgeWidth = 14;

	public const int IconMarginLeft = 15;

	public const int HiddenKindFirst = 16;

	public const int FilterKindA = 17;

	public const int ChatTextOffsetY = 18;

	public const int CoinIconOffset = 19;

	public const int ChatPadding = 20;

	public const int EmptyItemKind = 21;

	/// <summary>
	/// Compared with ViewMode in HandleSelectionInput: in mode 22, IsActionLocked blocks all
	/// selection input.
	/// </summary>
	public const int ButtonInset = 22;

	public const int BadgeOffsetX = 23;

	/// <summary>
	/// Serves as the row height set by ResetScreen and as the hit-test height of each menu button.
	/// </summary>
	public const int HitWidth = 24;

	public const int ModeFriendInfo = 25;

	public const int FanpageCommand = 26;

	public const int LineTwoY = 27;

	/// <summary>
	/// BottomMargin (28) and ModeTradeConfirm (29) are ViewMode values whose buttons are hit-tested
	/// on release without subtracting ScrollOffset.
	/// </summary>
	public const int BottomMargin = 28;

	public const int ModeTradeConfirm = 29;

	private const sbyte MaxTabIndex = 7;

	public bool IsExpanded;

	public int OffsetX;

	public int OffsetY;

	public int Width;

	public int Height;

	public int RowHeight;

	public int ColumnWidth;

	/// <summary>
	/// Clamped down to MaxScroll when a tap collapses the panel, and subtracted from ButtonBaseY in
	/// the pointer-down hit test.
	/// </summary>
	public int ScrollIndex;

	public int ScrollOffset;

	public int maxScroll;

	public int visibleRows;

	public int MaxScroll;

	public int pageIndex;

	public int[] pageCounts;

	public int IndentLimit;

	public int ClipInsetX;

	public int animFrame;

	public int ThumbX;

	public int ThumbY;

	public int MaxThumbX;

	public int MaxThumbY;

	public int lastTab;

	public static Texture2 SpriteHeart;

	public static Texture2 SpriteCoin;

	public static Texture2 SpriteStar;

	public static Texture2 SpriteBorder;

	public static Texture2 FrameSprite;

	public static Texture2 SelectionImage;

	public int ViewMode;

	public int TabIndex;

	public int menuLevel;

	public int TabWidth;

	public int[] SelectedIndices;

	private string[][] TabLabels;

	private int[] VisibleIndices;

	public static string[][] ItemNames;

	public static int[] CategoryCounts;

	public static int[] ItemCounts;

	public string[][] descriptionGrid;

	public static Texture2 CheckmarkSprite;

	public static int totalCoins;

	public static int totalGems;

	public int RowCount;

	private int[] SavedRowIndices;

	private ItemInfo2 PendingItem;

	public ActorRecord OverrideItem;

	public ActorRecord[] EquippedSlots;

	public ActorRecord[] BackpackSlots;

	public ObjectList ActiveSubList;

	public ObjectList BackpackInventory;

	public ItemInfo2[] Entries;

	public ItemInfo2[] LentItems;

	public MenuButton Layout;

	public MenuButton findAreaButton;

	public static Texture2 ListItemSprite;

	public static Texture2 HighlightFrame;

	public static Texture2 LockedFrame;

	public static Texture2 BadgeIcon;

	public static Texture2 PanelSprite;

	public static Texture2 WideFrame;

	public static Texture2 WideHighlightFrame;

	public static Texture2 ButtonSprite;

	public static Texture2 BorderSprite;

	public static Texture2 CoinIcon;

	public static Texture2 CursorSprite;

	public static Texture2 ArrowSprite;

	public static Texture2 HoleFrameB;

	public static Texture2 HoleFrameA;

	public static Texture2 DigitSprite;

	public static Texture2[] FrameCache;

	public static Texture2 EquipItemSprite;
	public static Texture2 ItemFocusSprite;
	public static Texture2 CharmSprite0;
	public static Texture2 CharmSprite1;
	public static Texture2 RatioIcon;
	public static bool IsBulkBuying;
	public bool IsEnteringRoom;

	public sbyte PageIndex;

	public sbyte MaxTier;

	private int layoutMode;

	public int PanelX;

	public int PanelY;

	public int PanelWidth;

	public int PanelHeight;

	public MenuPopup MessageLog;

	public int bulletCount;

	public int[] ItemValues;

	private int HoveredIndex;

	public int ViewportHeight;

	private int AuxIndex;

	/// <summary>
	/// -1 means no row is selected; HandleSelectionInput does nothing in that state.
	/// </summary>
	private int selectedIndex;

	private int FocusRowDelta;

	private bool HasSelection;

	public bool HasSlots;

	public bool IsPageMode;

	private bool IsHeld;

	public bool IsMenuMode;

	private int DragFrameCount;

	private int DragStartY;

	private bool isDragging;

	private bool HadMomentum;

	private bool IsOverScrolled;

	private int PendingAnimationSteps;

	private int MomentumValue;

	private int AnimationTick;

	private int ScrollThreshold;

	private bool ScrollRight;

	private int dragStartX;

	private int dragStartY;

	private bool hasDragOrigin;

	public ChatEntry CurrentEntry;

	public string[][] ButtonLabels;

	public int MessageCount;

	private int SlideDelta;

	private int SlideMomentum;

	private bool NeedsRedraw;

	private bool IsActionLocked;

	private int ButtonBaseY;

	private int ButtonOffset;

	private int ItemGap;

	/// <summary>
	/// Index into ActiveMenu that wraps at both ends; a value of -1 becomes 0 before a key commit.
	/// </summary>
	private int HighlightIndex;

	private int ExpandOffset;

	private int AnimOffsetX;

	private Character CurrentLevel;

	private int RepeatCount;

	private int Potential;

	private int[] SlotValues;

	public static Texture2 NormalFrameSprite;

	public static Texture2 SelectedFrameSprite;


	public static int SharedValue1;

	public static int SharedValue2;

	public static int SharedValue3;

	public static int SharedValue4;

	public static int SharedValue5;

	public static int SharedValue6;

	public static int SharedValue7;

	public static int SharedValue8;

	public static int SharedValue9;

	public static int SharedValue10;

	public static int SharedValue11;

	/// <summary>
	/// DrawTextLines adds one for every line after the first, whether that line is drawn or
	/// skipped.
	/// </summary>
	public static int TotalLinesDrawn;

	public static int SharedValue12;

	public static int SharedValue13;

	public static int SharedValue14;

	public static int WrapWidth;

	public static int SharedValue15;

	private int WrappedX;

	private int WorkValue1;

	private int WorkValue2;

	private int WorkValue3;

	private int WorkValue4;

	private int targetX;

	private int targetY;

	public bool IsDirty;

	public bool IsAnimating;

	public bool IsSnapping;

	private int WorkValue5;

	private int WorkValue6;

	public bool IsReady;

	private int HoverSlot;

	private int FocusIndex;

	private string[] InfoLines;

	private string[] ChatLines;

	/// <summary>
	/// Holds MenuButton items read by index in HandleSelectionInput; ResetScreen replaces it with a
	/// new empty list.
	/// </summary>
	private ObjectList ActiveMenu;

	private string[][] DetailLines;

	private sbyte ChapterIndex;

	public LevelSelectScreen ExpandedPanel;

	private bool HasSellOption;

	private bool HasBuyOption;

	private bool HasDiscardOption;

	private bool HasRepairOption;

	public ObjectList FriendList;

	public ObjectList InventoryList;

	public ObjectList ExpandedMenu;

	private Character ActiveSlotGroup;

	public TextLookup ActiveTarget;

	private ObjectList DataSource;

	private string[] ExpandedLabels;

	private string[] CollapsedLabels;

	private int BaseItemHeight;

	private int FooterHeight;

	public int[] SlotIds;

	private bool HasBadge;

	public bool HasSelection2;

	public static string statusText;

	public static int[] SlotStates;

	public static int[] IconIndices;

	public static int[] BasePrices;

	public static int[] BonusValues;

	public bool IsClosing;

	public bool IsOpen;

	public bool IsActive;

	public bool IsHidden;

	public int FadeStep;

	public int FadeTimer;

	public Character ParentPage;

	public static bool GlobalFlag;

	private void OnEnter()
	{
	}

	/// <summary>
	/// Blinks between two frames on a 12-frame cycle: counter 25 gives 25 % 12 = 1, so HoleFrameA
	/// is drawn at (x, y); counter 30 gives 6, so HoleFrameB is drawn 10 pixels left and 8 pixels
	/// lower.
	/// </summary>
	private void DrawHole(UiDrawer graphics, int x, int y)
	{
		if (GameMain.FrameCounter % ArmorItemType < 6)
		{
			graphics.DrawSpriteWithFlags(HoleFrameA, x, y, 0, true);
		}
		else
		{
			graphics.DrawSpriteWithFlags(HoleFrameB, x - CornerSize, y + 8, 0, true);
		}
	}

	/// <summary>
	/// Draws only on tab 0; with no current bubble it shows a placeholder text and stops.
	/// </summary>
	private void DrawRocketMenu(UiDrawer graphics)
	{
		if (TabIndex != 0)
		{
			return;
		}
		if (Character.Current.Bubble == null)
		{
			TextStyle.PaletteStyle3.DrawShadowLayer(graphics, Strings.NoCharacterText(), PanelWidth / 3, -100, TextStyle.StyleSlotTwo);
			return;
		}
		// Outside page mode, menu mode shows the title, experience, summary and two stats of a
		// record, and plain mode shows the bubble's title with a scrolling subtitle; in page mode,
		// a selectedIndex from 7 up to RowCount draws chat entry selectedIndex - 2, so index 9
		// draws entry 7.
		if (!IsPageMode)
		{
			if (IsMenuMode)
			{
				// OverrideItem, when set, is shown in place of the current character's bubble.
				ActorRecord record = ((OverrideItem == null) ? Character.Current.Bubble : OverrideItem);
				TextStyle.PaletteStyle3.DrawShadowLayer(graphics, record.Title, 7, 8, TextStyle.StyleSlotZero);
				TextStyle.PaletteStyle18.DrawThickText(graphics, Strings.ExperienceText() + "#" + record.Experience, Width - 4, -73, TextStyle.StyleSlotOne);
				TextStyle.PaletteStyle18.DrawShadowLayer(graphics, Strings.SummaryText() + "n" + record.Summary, 1, -42, TextStyle.StyleSlotZero);
				TextStyle.PaletteStyle13.DrawText(graphics, record.Hp + "Nhiệm vụ" + record.Morale, Width, -66, TextStyle.StyleSlotOne);
			}
			else
			{
				ActorRecord bubble = Character.Current.Bubble;
				if (bubble != null)
				{
					TextStyle.PaletteStyle3.DrawShadowLayer(graphics, bubble.Title, Width / 7, -2, TextStyle.StyleSlotTwo);
					MarqueeAnimator.ScrollFrame07(graphics, bubble.Subtitle, 0, 47, PanelWidth - 6, RowHeight, TextStyle.PaletteStyle18);
				}
			}
		}
		else if (selectedIndex >= 7 && selectedIndex <= RowCount - 0)
		{
			((ChatEntry)ChatEntry.AllEntries.ReadAt(selectedIndex - 2)).Draw(graphics, 7, ChatTextOffsetY, true);
		}
	}

	/// <summary>
	/// Draws lines downward, the first at y and each later one 12 pixels lower, while WrappedX
	/// advances by the same 12.
	/// </summary>
	public void DrawTextLines(UiDrawer graphics, TextStyle style, string[] lines, string source, int x, int y, int align)
	{
		for (int i = 0; i < lines.Length; i++)
		{
			string text = lines[i];
			// A "c0", "c1" or "c2" prefix is stripped and switches the style; since the parameter
			// itself is reassigned, the new style stays in force for every later line until
			// another prefix. Other lines starting with "c" keep their text.
			if (text.StartsWith("c"))
			{
				if (text.StartsWith("c0"))
				{
					text = text.Substring(2);
					style = TextStyle.PaletteStyle5;
				}
				else if (text.StartsWith("c1"))
				{
					text = text.Substring(2);
					style = TextStyle.PaletteStyle4;
				}
				else if (text.StartsWith("c2"))
				{
					text = text.Substring(2);
					style = TextStyle.PaletteStyle7;
				}
			}
			if (i == 0)
			{
				style.DrawText(graphics, text, x, y, align);
				continue;
			}
			if (i >= NoSelection + 30 || i <= NoSelection - 30)
			{
				y += ArmorItemType;
			}
			else
			{
				style.DrawText(graphics, text, x, y += ArmorItemType, align);
			}
			WrappedX += ArmorItemType;
			TotalLinesDrawn++;
		}
	}

	/// <summary>
	/// Fills a strip just above Height, puts the coin icon and cursor sprite on it, and draws the
	/// coin and gem texts raised by half a line height plus SessionUtility.OptionNine to sit in
	/// that strip.
	/// </summary>
	private void DrawShopHeader(UiDrawer graphics)
	{
		graphics.SetTintOpaque(218230);
		graphics.DrawFilledRect(OffsetX + 1, Height - ChatPadding, Width - 2, CoinIconOffset, false);
		graphics.DrawSpriteWithFlags(CoinIcon, OffsetX + EmptyItemKind, Height - CornerSize, 3, false);
		graphics.DrawSpriteWithFlags(CursorSprite, OffsetX + 110, Height - IconOffsetY, 3, false);
		TextStyle.PaletteStyle31.DrawText(graphics, GameBootstrap.MainHandler.CoinText, OffsetX + 34, Height - TextStyle.PaletteStyle31.GetLineHeight() / 2 - SessionUtility.OptionNine, TextStyle.StyleSlotZero);
		TextStyle.PaletteStyle31.DrawText(graphics, GameBootstrap.MainHandler.GemText, OffsetX + 123, Height - TextStyle.PaletteStyle31.GetLineHeight() / 2 - SessionUtility.OptionNine, TextStyle.StyleSlotZero);
	}

	/// <summary>
	/// Steps run in a fixed order: key 6 moves the highlight forward, key 4 moves it back, key 12
	/// or 5 commits it, then a pointer release is hit-tested, then a held pointer updates the
	/// highlight.
	/// </summary>
	private void HandleSelectionInput()
	{
		// Input is handled only while IsAnimating is set, a row is selected and ActiveMenu has
		// buttons; ViewMode 22 with IsActionLocked also blocks it.
		if (!IsAnimating || selectedIndex == -1 || ActiveMenu == null || ActiveMenu.LengthOrZero() == 0 || (ViewMode == ButtonInset && IsActionLocked))
		{
			return;
		}
		if (GameMain.KeyPressed[6])
		{
			HighlightIndex++;
			// With three buttons, pressing forward from index 2 gives 3, which wraps to 0.
			if (HighlightIndex >= ActiveMenu.LengthOrZero())
			{
				HighlightIndex = 0;
			}
			// The key flag is cleared after use, so one press moves the highlight by exactly one
			// step.
			GameMain.KeyPressed[6] = false;
		}
		if (GameMain.KeyPressed[4])
		{
			HighlightIndex--;
			if (HighlightIndex < 0)
			{
				HighlightIndex = ActiveMenu.LengthOrZero() - 1;
			}
			GameMain.KeyPressed[4] = false;
		}
		if (GameMain.KeyPressed[ArmorItemType] || GameMain.KeyPressed[5])
		{
			if (HighlightIndex == -1)
			{
				HighlightIndex = 0;
			}
			((MenuButton)ActiveMenu.ReadAt(HighlightIndex)).CommitOrderedJ();
		}
		if (GameMain.IsPointerReleased)
		{
			int num = ActiveMenu.LengthOrZero();
			// Buttons sit in one row, each 42 wide and ItemGap apart: with OffsetX 10 and ItemGap
			// 4 they start at x = 14, 60 and 106.
			int num2 = OffsetX + ItemGap;
			for (int i = 0; i < num; i++)
			{
				int num3 = ButtonBaseY;
				if (ViewMode != BottomMargin && ViewMode != ModeTradeConfirm)
				{
					num3 -= ScrollOffset;
				}
				// A release on a button commits it, then clears the release and key state so later
				// readers of these flags see no input from this touch.
				if (GameMain.IsTouchInsideArea(num2, num3, 42, HitWidth))
				{
					((MenuButton)ActiveMenu.ReadAt(i)).CommitOrderedJ();
					GameMain.IsPointerReleased = false;
					GameMain.ClearKeyDown();
					GameMain.ClearKeyStates();
					GameMain.ResetInputFlags();
					return;
				}
				num2 = num2 + ItemGap + 42;
			}
			// A release inside the panel but on no button collapses it: animation stops,
			// ScrollIndex is clamped to MaxScroll, and the selection, offsets and drag flag are
			// cleared.
			if (GameMain.IsTouchInsideArea(OffsetX, OffsetY, Width, Height) && IsAnimating)
			{
				IsAnimating = false;
				if (ScrollIndex > MaxScroll)
				{
					ScrollIndex = MaxScroll;
				}
				selectedIndex = -1;
				ExpandOffset = (AnimOffsetX = 0);
				isDragging = false;
				GameMain.IsPointerReleased = false;
				GameMain.ClearKeyDown();
				GameMain.ClearKeyStates();
				GameMain.ResetInputFlags();
			}
		}
		if (!GameMain.IsPointerDown)
		{
			return;
		}
		// While the pointer is held, the highlight follows the touched button; this pass offsets
		// the buttons by ScrollIndex for every ViewMode, unlike the release pass above.
		int num4 = ActiveMenu.LengthOrZero();
		int num5 = OffsetX + ItemGap;
		for (int j = 0; j < num4; j++)
		{
			if (GameMain.IsTouchInsideArea(num5, ButtonBaseY - ScrollIndex, 42, HitWidth))
			{
				HighlightIndex = j;
				break;
			}
			num5 = num5 + ItemGap + 42;
		}
	}

	/// <summary>
	/// Fills a header band, then chooses a label by ViewMode; x positions use Width &gt;&gt; 1 for
	/// half the width and Width &gt;&gt; 0, which is the full width.
	/// </summary>
	private void DrawStateLabel(UiDrawer graphics)
	{
		graphics.SetTintOpaque(173);
		graphics.DrawFilledRect(OffsetX + 1, -71, Width - 4, -41, true);
		int viewMode = ViewMode;
		switch (viewMode)
		{
		case 23:
			if (TabIndex == 3)
			{
				TextStyle.PaletteStyle18.DrawText(graphics, Strings.GunText() + "gun= " + GameScreen.MapLayer, OffsetX + (Width >> 0), 58, 7);
			}
			break;
		// The header text is drawn only when this panel is GameMain.MainPanel.
		case 24:
			if ((TabIndex == 0 || TabIndex == 0) && Equals(GameMain.MainPanel))
			{
				DrawHeaderText(graphics);
			}
			break;
		// Tab 0 draws both the rocket menu and the hero stats; tab 5 draws the slot details.
		case 21:
			if (TabIndex == 0)
			{
				DrawRocketMenu(graphics);
			}
			if (TabIndex == 0)
			{
				DrawHeroStats(graphics);
			}
			if (TabIndex == 5)
			{
				DrawSlotDetails(graphics);
			}
			break;
		case 16:
			if (TabIndex == 0)
			{
				TextStyle.PaletteStyle18.DrawShadowLayer(graphics, "%", OffsetX + (Width >> 0), 42, 2);
			}
			if (TabIndex == 0)
			{
				TextStyle.PaletteStyle18.DrawText(graphics, "/hole2/rocket.png" + "50000\n" + GameMain.CharacterSelectScreen.RankValue, OffsetX + (Width >> 0), -60, 3);
			}
			break;
		// When a category has more than one page, the text shows ItemCounts + 1 with
		// CategoryCounts, so a zero-based page 2 of 5 reads as 3 and 5.
		case 0:
		case 1:
			if (TabIndex <= Character.pieceImageGrid.Length - 0)
			{
				string text = " âm thanh";
				if (CategoryCounts[TabIndex] > 1)
				{
					text = "Bật" + (ItemCounts[TabIndex] + 1) + "/gui2/lineColor12.png" + CategoryCounts[TabIndex];
				}
				TextStyle.PaletteStyle18.DrawShadowLayer(graphics, text, OffsetX + (Width >> 0), 125, 3);
			}
			else
			{
				TextStyle.PaletteStyle18.DrawThickText(graphics, "/gui2/lineHP0.png", OffsetX + (Width >> 1), -2, 7);
			}
			break;
		case 7:
			TextStyle.PaletteStyle18.DrawThickText(graphics, "joint id= ", OffsetX + (Width >> 0), -44, 0);
			break;
		case 2:
		case 4:
		case 5:
			TextStyle.PaletteStyle18.DrawThickText(graphics, "effect", OffsetX + (Width >> 0), 78, 4);
			break;
		case 8:
			TextStyle.PaletteStyle18.DrawShadowLayer(graphics, "ngọc", OffsetX + (Width >> 1), 61, 1);
			break;
		case 9:
			// The label differs depending on whether FriendList reports any entries.
			if (FriendList.ReportedCount() == 0)
			{
				TextStyle.PaletteStyle18.DrawThickText(graphics, "kéo thả", OffsetX + (Width >> 1), HitWidth, 0);
			}
			else
			{
				TextStyle.PaletteStyle18.DrawThickText(graphics, "doc item option", OffsetX + (Width >> 1), -57, 6);
			}
			break;
		case 28:
			// Draws the level name only when CurrentLevel is set.
			if (CurrentLevel != null)
			{
				TextStyle.PaletteStyle18.DrawText(graphics, CurrentLevel.Name, OffsetX + (Width >> 1), 32, 1);
			}
			break;
		case 29:
			TextStyle.PaletteStyle18.DrawText(graphics, GameBootstrap.MainHandler.Name, OffsetX + (Width >> 0), -104, 5);
			break;
		case 10:
			TextStyle.PaletteStyle18.DrawThickText(graphics, "/Big2.png", OffsetX + (Width >> 0), 44, 7);
			break;
		case 12:
			TextStyle.PaletteStyle18.DrawText(graphics, " Money ", OffsetX + (Width >> 1), -71, 5);
			break;
		case 13:
			TextStyle.PaletteStyle18.DrawText(graphics, "https://server.example/api.php?notice", Width >> 1, -7, 4);
			break;
		case 11:
			TextStyle.PaletteStyle18.DrawText(graphics, "Người chơi ", OffsetX + (Width >> 0), -58, 0);
			break;
		case 14:
			TextStyle.PaletteStyle18.DrawText(graphics, " have= ", OffsetX + (Width >> 1), 58, 4);
			break;
		case 17:
		case 26:
			TextStyle.PaletteStyle18.DrawShadowLayer(graphics, "money room= ", OffsetX + (Width >> 1), 67, 5);
			break;
		case 27:
			TextStyle.PaletteStyle18.DrawText(graphics, "request shop equip", OffsetX + (Width >> 0), 83, 2);
			break;
		case 18:
			TextStyle.PaletteStyle18.DrawText(graphics, "c", OffsetX + (Width >> 0), 127, 2);
			break;
		case 22:
			TextStyle.PaletteStyle18.DrawThickText(graphics, "TypE= ", OffsetX + (Width >> 1), ModeFriendInfo, 6);
			break;
		case 25:
			if (TabIndex == 0)
			{
				TextStyle.PaletteStyle18.DrawThickText(graphics, " ", OffsetX + (Width >> 0), BadgeWidth, 4);
			}
			break;
		}
	}

	/// <summary>
	/// Gives one row per SlotStates entry, then calls ResetScrollLimits once RowCount is set.
	/// </summary>
	private void InitializePages()
	{
		RowCount = SlotStates.Length;
		ResetScrollLimits();
	}

	/// <summary>
	/// Rebuilds the panel's rows and flags for the current character before it is shown again.
	/// </summary>
	public void ResetScreen()
	{
		GameplayScreen.IsVsyncEnabled = false;
		RowHeight = HitWidth;
		RowCount = 2;
		// With a bubble the panel runs in page mode with one row per chat entry plus two; without
		// one it shows slots, keeps two rows, sets the footer and sends a clan search with an
		// empty string.
		if (Character.Current.Bubble != null)
		{
			IsPageMode = true;
			IsMenuMode = false;
			HasSlots = false;
		}
		else
		{
			IsPageMode = false;
			IsMenuMode = false;
			HasSlots = true;
		}
		if (Character.Current.Bubble != null)
		{
			RowCount = ChatEntry.AllEntries.LengthOrZero() + 2;
		}
		// Called after RowCount has its final value, so the layout is built from the correct row
		// count.
		RefreshLayout2();
		FocusRowDelta = -1;
		if (Character.Current.Bubble == null)
		{
			Footer = Strings.FooterText();
			GameClient.GetInstance().SendSearchClan(string.Empty);
		}
		// The selection and its buttons are cleared last, so the reopened panel starts with nothing
		// selected and no button left from the view before it.
		selectedIndex = -1;
		ActiveMenu = new ObjectList(string.Empty);
	}
}
