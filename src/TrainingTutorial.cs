/// <summary>
/// Runs a step-by-step tutorial in which each step either shows a confirm message or watches
/// player, input and camera state until a goal is met. `UpdateTutorial` advances the current step,
/// `Notify` receives button and step-completion action ids, and `DrawHintThree` draws a blinking
/// pointer at (`HintX`, `HintY`). Per-step progress lives in two `stepFlags`, which `NextStep`
/// clears. Id 1000 advances one step, 1004 and some step goals switch to a waiting phase, and 1003
/// ends the tutorial and stores 1 under "trainarm3" so later instances start disabled.
/// </summary>
public class TrainingTutorial : IStateNotifier
{
	/// <summary>
	/// Hint position for the current step; the pair (0,0) means no hint is drawn.
	/// </summary>
	public int HintX;

	public int HintY;

	public int StepIndex;

	public static Texture2 HintSprite;

	public bool IsDisabled;

	/// <summary>
	/// When true, `UpdateTutorial` checks only the current step's completion condition instead of
	/// its setup and input tracking.
	/// </summary>
	private bool awaitingCondition;

	/// <summary>
	/// Counts 1 to 5 and then wraps back to 0.
	/// </summary>
	private int tickCounter;

	/// <summary>
	/// Cleared when steps 4 and 7 begin waiting; the wait ends only after something sets it true
	/// again.
	/// </summary>
	public static bool WaitingForAction;

	public void UpdateTutorial()
	{
		// A `StepIndex` of -1 marks a finished tutorial (set by action 1003).
		if (IsDisabled || StepIndex == -1)
		{
			return;
		}
		tickCounter++;
		if (tickCounter > 5)
		{
			tickCounter = 0;
		}
		if (awaitingCondition)
		{
			switch (StepIndex)
			{
			// Steps 4 and 7 enter this phase themselves, then advance once `WaitingForAction`
			// becomes true.
			case 4:
			case 7:
				if (WaitingForAction)
				{
					awaitingCondition = false;
					Notify(1000, null);
				}
				break;
			// Entered after the step 5 message is confirmed (1004); advances once the active
			// player has used some of their steps.
			case 5:
				if (GameBoard.GetActivePlayer().StepCount < GameBoard.GetActivePlayer().MaxStepCount)
				{
					awaitingCondition = false;
					Notify(1000, null);
				}
				break;
			case 6:
				break;
			}
		}
		else
		{
			switch (StepIndex)
			{
			case 1:
				// In compact layout the hint base is (0, ScreenHeight-34). With a height of 320 it
				// moves to (17, 303) before flag 0 is set and to (49, 303) before flag 1.
				if (GameMain.IsCompactLayout)
				{
					HintX = 0;
					HintY = GameMain.ScreenHeight + -34;
					if (!stepFlags[0])
					{
						HintX += 17;
						HintY += 17;
					}
					else if (!stepFlags[1])
					{
						HintX += 49;
						HintY += 17;
					}
				}
				// While walking (state 1): flag 0 once facing left (direction 2), then flag 1 once
				// facing right (direction 0).
				if (GameBoard.GetActivePlayer().State == 1)
				{
					if (GameBoard.GetActivePlayer().Direction == 2)
					{
						stepFlags[0] = true;
					}
					if (stepFlags[0] && GameBoard.GetActivePlayer().Direction == 0)
					{
						stepFlags[1] = true;
					}
				}
				// Also waits for pointer release, so a held touch does not carry into the next
				// step.
				if (stepFlags[0] && stepFlags[1] && !GameMain.IsPointerDown)
				{
					Notify(1000, null);
				}
				break;
			case 3:
				if (GameMain.IsCompactLayout)
				{
					// Places the hint relative to the player's screen position, offset by the
					// camera position in `ActorController`.
					HintX = GameBoard.GetActivePlayer().PosX - ActorController.PositionX + GameBoard.GetActivePlayer().AnchorX2;
					HintY = GameBoard.GetActivePlayer().PosY - ActorController.PositionY - GameBoard.GetActivePlayer().AnchorY + -11;
				}
				if (GameBoard.GetActivePlayer().DOECCCFNHGJ)
				{
					stepFlags[1] = true;
				}
				if (GameMain.KeyHeld[2] || GameMain.KeyHeld[8])
				{
					stepFlags[0] = true;
				}
				// Flag 1 is set once flag 0 exists and either direction key is up, and completion
				// then also requires pointer release.
				if (stepFlags[0] && (!GameMain.KeyHeld[2] || !GameMain.KeyHeld[8]))
				{
					stepFlags[1] = true;
				}
				if (stepFlags[1] && !GameMain.IsPointerDown)
				{
					Notify(1000, null);
				}
				break;
			case 4:
				if (GameMain.IsCompactLayout)
				{
					HintX = GameMain.ScreenWidth + -20;
					HintY = GameMain.ScreenHeight + -17;
				}
				if (GameBoard.GetActivePlayer().FireHeld || GameMain.KeyHeld[5])
				{
					stepFlags[0] = true;
				}
				if (stepFlags[0] && (!GameBoard.GetActivePlayer().FireHeld || !GameMain.KeyHeld[5]))
				{
					stepFlags[1] = true;
				}
				// Instead of advancing, the step starts waiting for `WaitingForAction`.
				if (stepFlags[0] && stepFlags[1])
				{
					awaitingCondition = true;
					WaitingForAction = false;
				}
				break;
			case 5:
				if (GameMain.ActiveDisplay == null)
				{
					// The 1004 button switches to the waiting phase rather than advancing, so the
					// step-count check above decides when this step ends.
					GameMain.ShowConfirmMessage(TouchHints[StepIndex], new MenuButton(string.Empty, this, 1004, null));
				}
				break;
			case 6:
				if (GameMain.IsCompactLayout)
				{
					HintX = 13;
					HintY = 9;
				}
				else
				{
					HintX = 13;
					HintY = GameMain.ScreenHeight + -9;
				}
				if (GameMain.MainPanel.IsExpanded)
				{
					stepFlags[0] = true;
				}
				// Completes on the transition from expanded back to not expanded.
				if (stepFlags[0] && !GameMain.MainPanel.IsExpanded)
				{
					Notify(1000, null);
				}
				break;
			case 7:
				if (GameMain.IsCompactLayout)
				{
					HintX = 0;
					HintY = 0;
				}
				else if (GameMain.MenuStack.IsActive)
				{
					HintX = 0;
					HintY = 0;
				}
				else
				{
					HintX = GameMain.ScreenWidth + -12;
					HintY = GameMain.ScreenHeight + -12;
				}
				// On these controller states the hint is hidden at (0,0) and the step starts
				// waiting.
				if (ActorController.CurrentState == 0 || ActorController.CurrentState == 9)
				{
					HintX = 0;
					HintY = 0;
					awaitingCondition = true;
					WaitingForAction = false;
					GameBoard.GetActivePlayer().DNHGJNFFCBD = false;
				}
				break;
			case 8:
				if (GameMain.IsCompactLayout)
				{
					HintX = GameMain.ScreenWidth + -10;
					HintY = 60;
				}
				else
				{
					HintX = GameMain.ScreenWidth + -10;
					HintY = 25;
				}
				// Advances as soon as no display is open, so confirming step 8's message leads
				// straight into step 9.
				if (GameMain.ActiveDisplay == null)
				{
					Notify(1000, null);
				}
				break;
			case 9:
				if (GameMain.IsCompactLayout)
				{
					HintX = GameMain.ScreenWidth + -10;
					HintY = 60;
				}
				else
				{
					HintX = GameMain.ScreenWidth + -10;
					HintY = 25;
				}
				if (GameMain.ActiveDisplay == null)
				{
					// Its button sends 1003, which ends the tutorial instead of advancing.
					GameMain.ShowConfirmMessage("Hãy tiêu diệt kẻ thù để vượt qua nhiệm vụ đầu tiên nhé...", new MenuButton(Strings.ECNHHMKNMGP(), this, 1003, null));
				}
				break;
			default:
				// Steps without their own case (0 and 2) show their text with a 1000 button, so
				// confirming it advances.
				if (GameMain.ActiveDisplay == null)
				{
					GameMain.ShowConfirmMessage((!GameMain.IsCompactLayout) ? KeyboardHints[StepIndex] : TouchHints[StepIndex], new MenuButton(string.Empty, this, 1000, null));
				}
				break;
			}
		}
	}

	public void NextStep()
	{
		// Both flags are reset so the next step's tracking starts fresh.
		stepFlags[0] = (stepFlags[1] = false);
		StepIndex++;
	}

	public void DrawHintThree(UiDrawer g)
	{
		// Steps 8 and 9 draw even when it is not the local turn, and a set flag 1 hides the
		// pointer as soon as the current goal is reached.
		if (IsDisabled || StepIndex == -1 || StepShowsHint[StepIndex] == 0 || stepFlags[1] || (!GameplayScreen.BattleFieldRef.IsLocalTurn() && StepIndex != 8 && StepIndex != 9) || (HintX == 0 && HintY == 0))
		{
			return;
		}
		int drawX = HintX + g.GetHalfOffsetX();
		int drawY = HintY + g.ComputeScaledOffsetY();
		// The pattern repeats every 6 frames: on 4 frames (remainder 0 to 3) the cursor and hint
		// are drawn, and on the other 2 only the hint, shifted 2 pixels left and up.
		if (GameMain.FrameCounter % 6 < 4)
		{
			g.DrawSpriteWithFlags(GameplayScreen.CursorTexture, drawX, drawY, 3, false);
			g.DrawSpriteWithFlags(HintSprite, -12 + drawX, drawY, 0, false);
		}
		else
		{
			g.DrawSpriteWithFlags(HintSprite, -14 + drawX, drawY - 2, 0, false);
		}
	}

	public void Notify(int actionId, object tag)
	{
		// Advances one step and, if that step has hint text, shows it with a 1001 button that only
		// closes the message.
		if (actionId == 1000)
		{
			GameMain.ActiveDisplay = null;
			NextStep();
			if (StepShowsHint[StepIndex] != 0)
			{
				GameMain.ShowConfirmMessage((!GameMain.IsCompactLayout) ? KeyboardHints[StepIndex] : TouchHints[StepIndex], new MenuButton(string.Empty, this, 1001, null));
			}
		}
		if (actionId == 1001)
		{
			GameMain.ActiveDisplay = null;
		}
		if (actionId == 1002)
		{
			GameplayScreen.IsCursorVisible = false;
		}
		// Also hides the cursor and saves 1, so the constructor disables later instances.
		if (actionId == 1003)
		{
			GameMain.ActiveDisplay = null;
			StepIndex = -1;
			GameplayScreen.IsCursorVisible = false;
			RmsStorage.SaveRmsInt("trainarm3", 1);
		}
		if (actionId == 1004)
		{
			GameMain.ActiveDisplay = null;
			awaitingCondition = true;
		}
	}

	/// <summary>
	/// Two progress flags for the current step; their meaning differs per step.
	/// </summary>
	private bool[] stepFlags = new bool[2];

	public TrainingTutorial()
	{
		StepIndex = 0;
		// While the game is paused the tutorial is disabled without reading storage.
		if (GameBootstrap.IsPaused)
		{
			IsDisabled = true;
			return;
		}
		// A stored -1 enables the tutorial and a stored 1 disables it; any other value leaves
		// `IsDisabled` at false.
		int savedState = RmsStorage.PeekFirstByte("trainarm3");
		if (savedState == -1)
		{
			IsDisabled = false;
		}
		if (savedState == 1)
		{
			IsDisabled = true;
		}
	}

	public static void LoadGuardSprite()
	{
		HintSprite = GameMain.LoadImageAsset("/gui2/bantay.png");
	}

	/// <summary>
	/// Indexed by `StepIndex` and used in compact layout; `KeyboardHints` is used otherwise.
	/// </summary>
	public static string[] TouchHints = new string[10]
	{
		"Chào mừng bạn đến với trại huấn luyện Elranex Army 3", "Bạn hãy bấm phím mũi tên trái phải để di chuyển nhân vật.", "Thanh lực màu vàng bên dưới cho biết quãng đường bạn có thể đi.", "Kéo nòng nhắm để chỉnh hướng bắn. ", "Nhấn và giữ cò súng để canh lực bắn. Thanh lực phía trên hiển thị góc gió và lực của gió", "Hãy cố gắng bắn trúng đối thủ của bạn.", "Dùng vật phẩm bơm máu để chữa trị các vết thương và tiếp tục cuộc chiến.", "Nắm kéo màn hình để quan sát trận địa.", "Vũ khí của bạn sẽ có tốc độ nạp đạn, chỉ số này được hiển thị bên góc phải màn hình", "chỉ số này sẽ tăng lên sau khi bắn và giảm xuống sau khi chuyển lượt, lượt tiếp theo sẽ thuộc về người có chỉ số tốc độ nạp đạn thấp nhất"
	};

	public static string[] KeyboardHints = new string[10]
	{
		"Chào mừng bạn đến với trại huấn luyện Elranex Army 3", "Bạn hãy bấm phím mũi tên trái phải để di chuyển nhân vật.", "Thanh lực màu vàng bên dưới cho biết quãng đường bạn có thể đi.", "Dùng các phím mũi tên lên xuống để nhắm.", "Nhấn và giữ phím giữa để canh lực và bắn.", "Hãy cố gắng bắn trúng đối thủ của bạn.", "Dùng vật phẩm bơm máu để chữa trị các vết thương và tiếp tục cuộc chiến.", "Hãy dùng camera để quan sát địa hình.", "Vũ khí của bạn sẽ có tốc độ nạp đạn, chỉ số này được hiển thị bên góc phải màn hình", "chỉ số này sẽ tăng lên sau khi bắn và giảm xuống sau khi chuyển lượt, lượt tiếp theo sẽ thuộc về người có chỉ số tốc độ nạp đạn thấp nhất"
	};

	/// <summary>
	/// A nonzero entry means the step shows its text when reached through `Notify` and may draw the
	/// hint pointer; steps 0, 2 and 5 are zero.
	/// </summary>
	public static int[] StepShowsHint = new int[11]
	{
		0, 1, 0, 1, 1, 0, 1, 1, 1, 1,
		1
	};
}
