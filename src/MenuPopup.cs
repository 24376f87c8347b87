/*
 * Shows a framed, word-wrapped text popup centred on screen, with optional command buttons. Show
 * builds the popup, wraps the text to the popup width, sizes its height from the line count and
 * adds it to CommandHandlerBase.Primary. Each tick, Execute places the popup and counts down its
 * timers, Dispatch draws the frame and text, DrawCommandBar draws the buttons, and UpdateInput
 * turns keys and taps into scrolling or button commits. Current, ActiveState, PendingCommand and
 * ClickCooldown are static, so they are shared by every popup, and each Show call resets
 * ActiveState and PendingCommand.
 */
using System;
using UnityEngine;

public class MenuPopup : CommandHandlerBase, IStateNotifier
{
	public int ShowTimer;

	public int TextOffset;

	public string[] Lines;

	public int ContentX;

	public int ContentY;

	public int PopupHeight;

	public int Margin;

	public int ShadowOffset;

	public int PopupWidth = 100;

	public MenuButton FirstButton = null;

	public MenuButton SecondButton = null;

	public MenuButton ThirdButton = null;

	public static MenuPopup Current = null;

	public static MenuPopup Pending = null;

	public static string LastMessage = null;

	public bool IsOpen = false;

	public static ScrollController ActiveState = null;

	public static bool IsPaused = false;

	public int Selection = 0;

	public static int ClickCooldown = 0;

	public static int PendingCommand;

	public int MinWidth = 0;

	public int MaxWidth;

	public int ScrollY;

	public ItemInfo2 Icon = null;

	/// <summary>
	/// When ActiveState is set, only its scroll momentum moves and the position is left as it was.
	/// Otherwise the popup is centred horizontally: with ScreenWidth 240 and PopupWidth 100,
	/// ContentX is 120 - 50 - 1 = 69. It then sits just above the menu stack's ScrollTarget, or 20
	/// px above the screen bottom when any button exists, or 5 px above when none does.
	/// </summary>
	public override void Execute()
	{
		if (ActiveState != null)
		{
			ActiveState.ApplyMomentumSlow();
		}
		else if (GameMain.MenuStack.IsActive)
		{
			ScrollY = 0;
			ContentX = (GameMain.ScreenWidth / 2) - (PopupWidth / 2) - 1;
			ContentY = GameMain.MenuStack.ScrollTarget - PopupHeight;
		}
		else
		{
			ScrollY = 0;
			if (GameMain.CurrentScreen.RightButton != null ||
			GameMain.CurrentScreen.LeftButton != null ||
			GameMain.CurrentScreen.MiddleButton != null ||
			FirstButton != null ||
			SecondButton != null)
			{
				ScrollY = 5;
				ContentX = (GameMain.ScreenWidth / 2) - (PopupWidth / 2) - 1;
				ContentY = GameMain.ScreenHeight - 20 - PopupHeight;
			}
			else
			{
				ContentX = (GameMain.ScreenWidth / 2) - (PopupWidth / 2) - 1;
				ContentY = GameMain.ScreenHeight - 5 - PopupHeight;
			}
		}
		// The counters stop at zero, while TextOffset stops at 1.
		if (ShowTimer > 0)
		{
			ShowTimer--;
		}
		if (ClickCooldown > 0)
		{
			ClickCooldown--;
		}
		if (TextOffset > 1)
		{
			TextOffset--;
		}
	}

	public override void Dispatch(UiDrawer graphics)
	{
		GameMain.PaintBackground(graphics);
		int left = ContentX;
		int top = ContentY;
		int width = PopupWidth + 2;
		int height = PopupHeight;
		// Nothing is drawn when the frame starts left of -1 or its top is at or above row 0, for
		// example when the popup is taller than the space above its anchor.
		if (left >= -1 && top > 0)
		{
			InventoryPanel.DrawFramedPanel(graphics, left, top, width, height, 16777215, false);
			if (PendingCommand != -1)
			{
				SpriteCache.DrawTileDefault(graphics, PendingCommand, ContentX + 14, ContentY, 0, GameHelper.OverlaySpriteFlagsB, false);
			}
			if (Icon != null)
			{
				ItemInfo2.DrawLabelBox(graphics, Icon.Kind, ContentX + 18, ContentY);
			}
			if (ActiveState != null)
			{
				// The bottom 16 px are left out of the clip, and the text is shifted up by the
				// scroll position.
				graphics.SetClipRect(left, top, width, height - 16);
				graphics.AccumulateOffsetScaled(0, -ActiveState.HorizontalPosition);
			}
			// A style set by a "|" line carries over to the plain lines that follow it, until the
			// next "|" line.
			int lastStyle = -1;
			if (Lines != null)
			{
				for (int i = 0; i < Lines.Length; i++)
				{
					// Lines starting with "--" become a 1 px rule placed 6 px into that line's 12
					// px row, not text.
					if (Lines[i].StartsWith("--"))
					{
						graphics.SetTintOpaque(0);
						graphics.DrawFilledRect(left + 10, ContentY + TextOffset + (i * 12) + 6, width - 20, 1, false);
					}
					else
					{
						TextStyle style = TextStyle.PaletteStyle10;
						int align = 2;
						string text = Lines[i];
						int styleIndex = 0;
						// With three parts, the last part is the text. With four, the third part
						// is the alignment. The second part is always the style index, and
						// int.Parse throws on non-numeric parts.
						if (Lines[i].StartsWith("|"))
						{
							string[] parts = GameHelper.SplitStringFromEnd(Lines[i], "|", 0);
							if (parts.Length == 3)
							{
								text = parts[2];
							}
							if (parts.Length == 4)
							{
								text = parts[3];
								align = int.Parse(parts[2]);
							}
							styleIndex = int.Parse(parts[1]);
							lastStyle = styleIndex;
						}
						else
						{
							styleIndex = lastStyle;
						}
						// Index 6, or any index above 7, keeps the PaletteStyle10 default.
						switch (styleIndex)
						{
							case -1:
								style = TextStyle.PaletteStyle10;
								break;
							case 0:
								style = TextStyle.PaletteStyle5;
								break;
							case 1:
								style = TextStyle.PaletteStyle7;
								break;
							case 2:
								style = TextStyle.PaletteStyle2;
								break;
							case 3:
								style = TextStyle.PaletteStyle15;
								break;
							case 4:
								style = TextStyle.PaletteStyle17;
								break;
							case 5:
								style = TextStyle.PaletteStyle16;
								break;
							case 7:
								style = TextStyle.PaletteStyle1;
								break;
						}
						// Alignment 2 centres the text on the popup's middle, and 1 right-aligns
						// it 5 px inside the right edge. Any other value draws nothing. For
						// example, ContentY 100, TextOffset 0, i = 2 and ScrollY 5 give a baseline
						// of 100 + 24 - 5 + 12 = 131.
						if (align == 2)
						{
							style.DrawText(graphics, text, ContentX + (PopupWidth / 2), (((ContentY + TextOffset) + (i * 12)) - ScrollY) + 12, align);
						}
						if (align == 1)
						{
							style.DrawText(graphics, text, (ContentX + PopupWidth) - 5, (((ContentY + TextOffset) + (i * 12)) - ScrollY) + 12, align);
						}
					}
				}
			}
		}
	}

	public void DrawCommandBar(UiDrawer graphics)
	{
		// The current offsets are subtracted, so the buttons are placed in plain screen
		// coordinates over the whole screen.
		graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), -graphics.ComputeScaledOffsetY());
		graphics.SetClipRect(0, 0, GameMain.ScreenWidth, GameMain.ScreenHeight);
		if (FirstButton != null)
		{
			GameMain.InventoryView.DrawCommandButtons(graphics, null, FirstButton, null);
		}
		if (SecondButton != null)
		{
			GameMain.InventoryView.DrawCommandButtons(graphics, SecondButton, null, ThirdButton);
		}
	}

	/// <summary>
	/// Key 2 moves the scroll target back by 12, stopping at 0. Key 8 moves it forward by 12,
	/// stopping at HorizontalExtent, and only key 8 has its pressed flag cleared.
	/// </summary>
	public void UpdateInput()
	{
		if (ActiveState != null)
		{
			if (GameMain.IsCompactLayout)
			{
				ActiveState.ResolveTouch();
			}
			if (GameMain.KeyHeld[2])
			{
				ActiveState.HorizontalTarget -= 12;
				if (ActiveState.HorizontalTarget < 0)
				{
					ActiveState.HorizontalTarget = 0;
				}
			}
			if (GameMain.KeyHeld[8])
			{
				GameMain.KeyPressed[8] = false;
				ActiveState.HorizontalTarget += 12;
				if (ActiveState.HorizontalTarget > ActiveState.HorizontalExtent)
				{
					ActiveState.HorizontalTarget = ActiveState.HorizontalExtent;
				}
			}
		}
		// The confirm key or the middle screen button commits the first button that is set,
		// checked in the order First, Second, Third.
		if (GameMain.KeyPressed[5] || GameScreen2.IsButtonActivated(GameMain.CurrentScreen.MiddleButton))
		{
			GameMain.KeyPressed[5] = false;
			GameScreen2.HoveredButtonIndex = -1;
			if (FirstButton != null)
			{
				FirstButton.CommitOrderedJ();
			}
			else if (SecondButton != null)
			{
				SecondButton.CommitOrderedJ();
			}
			else if (ThirdButton != null)
			{
				ThirdButton.CommitOrderedJ();
			}
		}
		// Second and third button presses are ignored while the scroll view is being dragged.
		if (ActiveState == null || !ActiveState.IsDragging)
		{
			if (SecondButton != null && (GameMain.KeyPressed[12] || GameMain.KeyPressed[5] || GameScreen2.IsButtonActivated(SecondButton)))
			{
				GameMain.KeyPressed[12] = false;
				GameMain.KeyPressed[5] = false;
				GameMain.IsTapPending = false;
				GameMain.IsPointerReleased = false;
				SecondButton.CommitOrderedJ();
				GameScreen2.HoveredButtonIndex = -1;
			}
			if (ThirdButton != null && (GameMain.KeyPressed[13] || GameScreen2.IsButtonActivated(ThirdButton)))
			{
				GameMain.KeyPressed[13] = false;
				GameMain.IsTapPending = false;
				GameMain.IsPointerReleased = false;
				ThirdButton.CommitOrderedJ();
				GameScreen2.HoveredButtonIndex = -1;
			}
		}
	}

	/// <summary>
	/// The width is the screen width minus 30, minus the menu's ScrollLimit when the menu is
	/// active, capped at 320. Text shorter than 10 characters sets the width to 60, and a 128-wide
	/// screen sets it to 128 over both. The height for 3 lines with TextOffset 0 is 15 + 36 + 10 =
	/// 61.
	/// </summary>
	public static void Show(string text, int duration, int x, int y)
	{
		MenuPopup popup = Current = new MenuPopup();
		ActiveState = null;
		popup.PopupWidth = ((GameMain.ScreenWidth - 30) - (GameMain.MenuStack.IsActive ? GameMain.MenuStack.ScrollLimit : 0));
		if (popup.PopupWidth > 320)
		{
			popup.PopupWidth = 320;
		}
		if (text.Length < 10)
		{
			popup.PopupWidth = 60;
		}
		if (GameMain.ScreenWidth == 128)
		{
			popup.PopupWidth = 128;
		}
		popup.Lines = TextStyle.PaletteStyle1.WrapTextList(text, (popup.PopupWidth - 10));
		popup.ShowTimer = duration;
		popup.PopupHeight = (15 - popup.TextOffset) + (popup.Lines.Length * 12) + 10;
		CommandHandlerBase.Primary.AddItem(popup);
		// -1 means no command tile is drawn. The overload below sets a command only after this
		// reset.
		PendingCommand = -1;
	}

	public static void Show(int command, string text, int duration, int x, int y)
	{
		Show(text, duration, x, y);
		PendingCommand = command;
	}

	/// <summary>
	/// For command 1000, the data string goes to PlatformRequest. Any exception is logged with its
	/// stack trace, and the exit and display clearing happen either way. Command 1001 clears
	/// Current and ActiveState.
	/// </summary>
	public void Notify(int command, object data)
	{
		if (command == 1000)
		{
			try
			{
				GameBootstrap.Instance.PlatformRequest((string)data);
			}
			catch (Exception e)
			{
				LifecycleHooks.OnLoad("ChatpopupNR " + e.StackTrace.ToString());
			}
			GameBootstrap.Instance.Exit();
			GameMain.ClearActiveDisplay();
		}
		if (command == 1001)
		{
			ActiveState = null;
			Current = null;
		}
	}
}
