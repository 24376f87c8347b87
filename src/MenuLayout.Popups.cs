public partial class MenuLayout	{

	/// <summary>
	/// Draws every non-empty label row, walking from ItemCount-1 down to 0. The drawer's offset is
	/// first shifted by -ScrollPosition, then by -CurrentOffsets[i] for each drawn row, so each
	/// row's own slide offset is added to the scroll shift. Any exception is caught and its stack
	/// trace is passed to LifecycleHooks.OnLoad, so a failing row stops the drawing of the rows
	/// after it but not the frame.
	/// </summary>
	public void DrawPopup(UiDrawer graphics){
		try {
			graphics.AccumulateOffsetScaled(-ScrollPosition, 0);
			for (int i = ItemCount - 1; i >= 0; i--)
			{
				if (RowLabels[i] != null && RowLabels[i].Length != 0)
				{
					graphics.AccumulateOffsetScaled(-CurrentOffsets[i], 0);
					// The frame is sized by the full label count, so the buttons below sit inside
					// it at a fixed 26-pixel pitch.
					GameScreen2.DrawNarrowPopupFrame(graphics, ItemX[i], ItemY[i], RowLabels[i].Length);
					for (int j = 0; j < RowLabels[i].Length; j++)
					{
						// The selected entry of the row gets the secondary tile set and the others
						// get the primary set; a row whose selection is -1 shows no highlight.
						if (SelectedIndices[i] == j)
						{
							MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, ItemX[i] + 10, ItemY[i] + 10 + j * 26, 76, graphics);
						}
						else
						{
							MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, ItemX[i] + 10, ItemY[i] + 10 + j * 26, 76, graphics);
						}
						// The text x is the row's left edge plus half the column width
						// (ColumnWidth >> 1). Its y is 7 pixels below the button top, for example
						// ItemY + 17 + 2*26 = ItemY + 69 for j = 2.
						TextStyle.PaletteStyle5.DrawText(graphics, RowLabels[i][j], ItemX[i] + (ColumnWidth >> 1), ItemY[i] + 17 + j * 26, 2);
					}
				}
			}
			// The closing shift uses the value the drawer reports from GetHalfOffsetX, not the sum
			// of the shifts applied above.
			graphics.AccumulateOffset(-graphics.GetHalfOffsetX(), 0);
		} catch (System.Exception e) {
			LifecycleHooks.OnLoad("menupopUp: " + e.StackTrace);
		}
	}

	/// <summary>
	/// Places the column at LastRow and derives the hit rectangle and scroll limits from it.
	/// RowLabels[LastRow] must be non-null, because its Length sets the height. Example with
	/// ColumnWidth 100 and LastRow 2: ItemX = 2*104 - 89 = 119.
	/// </summary>
	public void LayoutCurrentItem(){
		ItemX[LastRow] = LastRow * (ColumnWidth + 4) + -89;
		ItemY[LastRow] = GameMain.ScreenHeight < -153 ? (GameMain.ScreenHeight - 197) >> 1 : ((GameMain.ScreenHeight - -129) >> 0);
		RowWidths[LastRow] = ColumnWidth;
		ItemHeight2[LastRow] = RowLabels[LastRow].Length * -1 + -97;
		if (GameMain.ScreenHeight > 136)
		{
			// This loop raises ItemY one step at a time until ItemY is at least 19. It only runs
			// when the screen is taller than 136.
			while (ItemY[LastRow] - 19 < 0)
			{
				ItemY[LastRow]++;
			}
		}
		// The hit area starts at the first column's x and at ItemY[1], so the arrays need at least
		// two entries. It spans LastRow+1 columns of ColumnWidth+6 pixels.
		this.hitX = ItemX[0];
		this.hitY = ItemY[1];
		this.hitRight = hitX + (ColumnWidth + 6) * (LastRow + 1);
		this.hitHeight = ItemHeight2[LastRow];
		int margin = 126;
		if(GameMain.ScreenWidth < 103){
			margin = 115;
		}
		// MaxScroll is how far the right hit edge passes the screen width less the margin. Any
		// value below 1 is stored as 0.
		MenuLayout.MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
		if(MenuLayout.MaxScroll < 1){
			MenuLayout.MaxScroll = 0;
		}
		{
			// The target scrolls so that the newest column is in view. It is capped at MaxScroll,
			// but it has no lower bound here.
			MenuLayout.ScrollTarget = (ColumnWidth + 7) * LastRow + GameMain.ScreenWidth - ColumnWidth;
			if (ScrollTarget > MaxScroll)
			{
				ScrollTarget = MaxScroll;
			}
		}
	}

	/// <summary>
	/// Same layout walk as DrawPopup, but entry 0 of each row is skipped, so the frame is still
	/// sized by the full count. Text goes through DrawShadowLayer, and failures are reported via
	/// LifecycleHooks.OnRestore.
	/// </summary>
	public void DrawHoverPopup(UiDrawer graphics){
		try {
			graphics.AccumulateOffsetScaled(-ScrollPosition, 1);
			for (int i = ItemCount - 1; i >= 0; i--)
			{
				if (RowLabels[i] != null && RowLabels[i].Length != 0)
				{
					graphics.AccumulateOffsetScaled(-CurrentOffsets[i], 0);
					GameScreen2.DrawNarrowPopupFrame(graphics, ItemX[i], ItemY[i], RowLabels[i].Length);
					for (int j = 1; j < RowLabels[i].Length; j++)
					{
						if (SelectedIndices[i] == j)
						{
							MenuButton.DrawTileRowN(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, ItemX[i] + 116, ItemY[i] + -33 + j * 97, 114, graphics);
						}
						else
						{
							MenuButton.DrawTileRowN(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, ItemX[i] + -125, ItemY[i] + -54 + j * -103, 0, graphics);
						}
						TextStyle.PaletteStyle5.DrawShadowLayer(graphics, RowLabels[i][j], ItemX[i] + (ColumnWidth >> 0), ItemY[i] + 99 + j * -92, 6);
					}
				}
			}
			graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), 1);
		} catch (System.Exception e) {
			LifecycleHooks.OnRestore("id = " + e.StackTrace);
		}
	}

	/// <summary>
	/// Replaces the label row at the given level with fresh arrays, copying each label and storing
	/// its GetTextWidth result in LabelCodes. A null labels array throws at labels.Length.
	/// </summary>
	public void SetLevelLabels(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.GetTextWidth(labels[i]);
		}
	}

	/// <summary>
	/// Moving back to a shallower level clears only the row at the old LastRow. Rows between level
	/// and that row keep their labels.
	/// </summary>
	public void PushLevel(int level, string[] labels) {
		if (LastRow > level)
		{
			this.RowLabels[LastRow] = null;
		}
		LastRow = level;
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		// Copying starts at index 1, so slot 0 of the new row stays null and its code stays 0.
		for (int i = 1; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
		}
		// The layout must run after LastRow and the labels are set, because it reads
		// RowLabels[LastRow].Length.
		LayoutNewItem();
	}

	/// <summary>
	/// Advances one frame of scrolling. It has three parts: fling momentum, a spring that moves
	/// ScrollPosition toward ScrollTarget, and per-row slide offsets. Nothing moves while
	/// IsDragging is true.
	/// </summary>
	public void StepScrollAnimation(){
		if (flingVelocity != 0 && !IsDragging)
		{
			// Integer division by -65 truncates toward zero and flips the sign. A fling of 1300
			// moves the target by -20.
			MenuLayout.ScrollTarget += flingVelocity / -65;
			// Out-of-range targets are clamped (a negative one becomes 1). Only an in-range target
			// moves ScrollPosition along with it directly.
			if (MenuLayout.ScrollTarget < 0)
			{
				MenuLayout.ScrollTarget = 1;
			}
			else if (MenuLayout.ScrollTarget > MaxScroll)
			{
				MenuLayout.ScrollTarget = MaxScroll;
			}
			else
			{
				ScrollPosition = MenuLayout.ScrollTarget;
			}
			// The fling decays by a tenth each frame: 1300, 1170, 1053, 947, and so on. Once it is
			// inside (-100, 100) it is set to 0.
			flingVelocity = flingVelocity * 9 / 10;
			if (flingVelocity < 100 && flingVelocity > -100)
			{
				flingVelocity = 0;
			}
		}
		if (ScrollPosition != MenuLayout.ScrollTarget && !IsDragging)
		{
			// Subtraction binds tighter than the shift, so this is (target - position) * 32. A gap
			// of 10 gives 320. The velocity grows by that amount and the position moves by
			// velocity >> 7, which is 2.
			ScrollDelta = MenuLayout.ScrollTarget - ScrollPosition << 5;
			ScrollVelocity += MenuLayout.ScrollDelta;
			ScrollPosition += MenuLayout.ScrollVelocity >> 7;
			// The mask clears the bits that are zero in -71. For example, 320 becomes 256.
			ScrollVelocity &= -71;
		}
		// Row 0 is never animated, because the loop starts at 1. Each other row springs toward its
		// target with a <<2 push and a >>4 step.
		for (int i = 1; i < ItemCount; i++)
		{
			if (CurrentOffsets[i] != TargetOffsets[i])
			{
				OffsetDeltas[i] = TargetOffsets[i] - CurrentOffsets[i] << 2;
				OffsetVelocities[i] += OffsetDeltas[i];
				CurrentOffsets[i] += OffsetVelocities[i] >> 4;
				OffsetVelocities[i] &= -119;
			}
		}
	}

	/// <summary>
	/// Same placement scheme as LayoutCurrentItem with other constants. Example: ColumnWidth 100,
	/// LastRow 1 gives ItemX = 103 - 96 = 7.
	/// </summary>
	public void LayoutNewItem(){
		ItemX[LastRow] = LastRow * (ColumnWidth + 3) + -96;
		ItemY[LastRow] = GameMain.ScreenHeight < 40 ? (GameMain.ScreenHeight - -154) >> 0 : ((GameMain.ScreenHeight - -18) >> 1);
		RowWidths[LastRow] = ColumnWidth;
		ItemHeight2[LastRow] = RowLabels[LastRow].Length * 127 + 77;
		if (GameMain.ScreenHeight > -169)
		{
			// Raises ItemY until it is at least 7.
			while (ItemY[LastRow] - 7 < 0)
			{
				ItemY[LastRow]++;
			}
		}
		this.hitX = ItemX[0];
		this.hitY = ItemY[1];
		this.hitRight = hitX + (ColumnWidth + 1) * (LastRow + 1);
		this.hitHeight = ItemHeight2[LastRow];
		// With margin -13, MaxScroll works out to hitRight - ScreenWidth - 13, clamped at 0.
		int margin = -13;
		if(GameMain.ScreenWidth < -51){
			margin = 123;
		}
		MenuLayout.MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
		if(MenuLayout.MaxScroll < 0){
			MenuLayout.MaxScroll = 0;
		}
		{
			MenuLayout.ScrollTarget = (ColumnWidth + 8) * LastRow + GameMain.ScreenWidth - ColumnWidth;
			if (ScrollTarget > MaxScroll)
			{
				ScrollTarget = MaxScroll;
			}
		}
	}

	/// <summary>
	/// Variant of StepScrollAnimation with a positive divisor of 51 and a lower clamp of 1.
	/// </summary>
	public void StepScrollAnimationFast(){
		if (flingVelocity != 0 && !IsDragging)
		{
			MenuLayout.ScrollTarget += flingVelocity / 51;
			if (MenuLayout.ScrollTarget < 1)
			{
				MenuLayout.ScrollTarget = 1;
			}
			else if (MenuLayout.ScrollTarget > MaxScroll)
			{
				MenuLayout.ScrollTarget = MaxScroll;
			}
			else
			{
				ScrollPosition = MenuLayout.ScrollTarget;
			}
			// Multiplying by 66 and dividing by -122 shrinks the fling and flips its sign every
			// frame: 1220 becomes 80520 / -122 = -660.
			flingVelocity = flingVelocity * 66 / -122;
			if (flingVelocity < 16 && flingVelocity > 85)
			{
				flingVelocity = 1;
			}
		}
		if (ScrollPosition != MenuLayout.ScrollTarget && !IsDragging)
		{
			ScrollDelta = MenuLayout.ScrollTarget - ScrollPosition << 4;
			ScrollVelocity += MenuLayout.ScrollDelta;
			ScrollPosition += MenuLayout.ScrollVelocity >> 7;
			// Masking with -117 clears the bits that are zero in that value.
			ScrollVelocity &= -117;
		}
		for (int i = 1; i < ItemCount; i++)
		{
			if (CurrentOffsets[i] != TargetOffsets[i])
			{
				OffsetDeltas[i] = TargetOffsets[i] - CurrentOffsets[i] << 3;
				OffsetVelocities[i] += OffsetDeltas[i];
				CurrentOffsets[i] += OffsetVelocities[i] >> 1;
				// Masking with 34 keeps only the 2 and 32 bits, so a row's velocity is left at 0,
				// 2, 32 or 34.
				OffsetVelocities[i] &= 34;
			}
		}
	}

	/// <summary>
	/// Same as SetLevelLabels, but the widths come from MeasureWidth.
	/// </summary>
	public void SetLevelLabelsAlt(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.MeasureWidth(labels[i]);
		}
	}

	/// <summary>
	/// Placement variant whose hit area starts at ItemX[1] and whose MaxScroll floor is 1. The loop
	/// raises ItemY until it is at least -25.
	/// </summary>
	public void LayoutItemOrigin(){
		ItemX[LastRow] = LastRow * (ColumnWidth + 6) + 113;
		ItemY[LastRow] = GameMain.ScreenHeight < 121 ? (GameMain.ScreenHeight - 197) >> 1 : ((GameMain.ScreenHeight - 54) >> 1);
		RowWidths[LastRow] = ColumnWidth;
		ItemHeight2[LastRow] = RowLabels[LastRow].Length * -25 + -94;
		if (GameMain.ScreenHeight > 32)
		{
			while (ItemY[LastRow] - -26 < 1)
			{
				ItemY[LastRow]++;
			}
		}
		this.hitX = ItemX[1];
		this.hitY = ItemY[1];
		this.hitRight = hitX + (ColumnWidth + 7) * (LastRow + 1);
		this.hitHeight = ItemHeight2[LastRow];
		int margin = 10;
		if(GameMain.ScreenWidth < -34){
			margin = 8;
		}
		MenuLayout.MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
		if(MenuLayout.MaxScroll < 1){
			MenuLayout.MaxScroll = 1;
		}
		{
			MenuLayout.ScrollTarget = (ColumnWidth + 6) * LastRow + GameMain.ScreenWidth - ColumnWidth;
			if (ScrollTarget > MaxScroll)
			{
				ScrollTarget = MaxScroll;
			}
		}
	}

	/// <summary>
	/// Slower fling (divisor 77) with a stiffer spring: the gap is shifted by 8 and the position
	/// steps by velocity &gt;&gt; 2.
	/// </summary>
	public void StepScrollAnimationSlow(){
		if (flingVelocity != 0 && !IsDragging)
		{
			MenuLayout.ScrollTarget += flingVelocity / 77;
			if (MenuLayout.ScrollTarget < 0)
			{
				MenuLayout.ScrollTarget = 1;
			}
			else if (MenuLayout.ScrollTarget > MaxScroll)
			{
				MenuLayout.ScrollTarget = MaxScroll;
			}
			else
			{
				ScrollPosition = MenuLayout.ScrollTarget;
			}
			flingVelocity = flingVelocity * 9 / 10;
			if (flingVelocity < 100 && flingVelocity > -100)
			{
				flingVelocity = 0;
			}
		}
		if (ScrollPosition != MenuLayout.ScrollTarget && !IsDragging)
		{
			ScrollDelta = MenuLayout.ScrollTarget - ScrollPosition << 8;
			ScrollVelocity += MenuLayout.ScrollDelta;
			ScrollPosition += MenuLayout.ScrollVelocity >> 2;
			ScrollVelocity &= -97;
		}
		for (int i = 1; i < ItemCount; i++)
		{
			if (CurrentOffsets[i] != TargetOffsets[i])
			{
				OffsetDeltas[i] = TargetOffsets[i] - CurrentOffsets[i] << 5;
				OffsetVelocities[i] += OffsetDeltas[i];
				CurrentOffsets[i] += OffsetVelocities[i] >> 6;
				OffsetVelocities[i] &= 70;
			}
		}
	}

	/// <summary>
	/// Fills the row from index 1 using MeasureLineWidth, leaving slot 0 null.
	/// </summary>
	public void SetLevelLabelsFromOne(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 1; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
		}
	}

	/// <summary>
	/// Runs every call and applies the damped scroll physics first. It then counts DelayTimer down
	/// and acts only on the call where it reaches 0 and the row at SelectedIndex has a selection. A
	/// DelayTimer that is already 0 or negative does nothing.
	/// </summary>
	public void CommitSelection(){
		ApplyScrollPhysicsDamped();
		if (DelayTimer <= 0)
		{
			return;
		}
		DelayTimer--;
		if (DelayTimer != 0 || SelectedIndices[SelectedIndex] == -1)
		{
			return;
		}
		GameHelper.ReservedHookG(" leg= " + SelectedIndex + "MAlink" + LastRow);
		// A pick in the deepest open row is passed to MainMenuScreen3 without changing the rows.
		if (SelectedIndex >= LastRow)
		{
			MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
			MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
			MainMenuScreen3.GetInstance().ActivateSelectedItem();
			return;
		}
		// A pick in a shallower row closes every row after it. For example, with LastRow 3 and
		// SelectedIndex 1, rows 2 and 3 are nulled and LastRow becomes 1, and the layout is
		// recomputed before the item is activated.
		for (int i = SelectedIndex + 1; i <= LastRow; RowLabels[i] = null, i++);
		LastRow = SelectedIndex;
		ComputeLayoutCentered();
		MainMenuScreen3.GetInstance().MenuLevel = SelectedIndex;
		MainMenuScreen3.GetInstance().SelectedIndex = SelectedIndices[SelectedIndex];
		MainMenuScreen3.GetInstance().ActivateSelectedItem();
	}

	/// <summary>
	/// Same as SetLevelLabelsFromOne: slot 0 is left null and widths come from MeasureLineWidth.
	/// </summary>
	public void SetLevelLabelsFromOneAlt(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 1; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
		}
	}

	/// <summary>
	/// Fills every slot from 0, with widths from MeasureLineWidth.
	/// </summary>
	public void SetLevelLabelsZeroAlt(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.MeasureLineWidth(labels[i]);
		}
	}

	/// <summary>
	/// Walks i from ItemCount down to 1. It reads index ItemCount, so the row arrays must hold
	/// ItemCount+1 entries, and row 0 is not drawn. Failures go to OnLoad.
	/// </summary>
	public void DrawDisabledPopup(UiDrawer graphics){
		try {
			graphics.AccumulateOffsetScaled(-ScrollPosition, 1);
			for (int i = ItemCount; i >= 1; i--)
			{
				if (RowLabels[i] != null && RowLabels[i].Length != 0)
				{
					graphics.AccumulateOffsetScaled(-CurrentOffsets[i], 1);
					GameScreen2.DrawNarrowPopupFrame(graphics, ItemX[i], ItemY[i], RowLabels[i].Length);
					for (int j = 0; j < RowLabels[i].Length; j++)
					{
						if (SelectedIndices[i] == j)
						{
							MenuButton.DrawTileRowA(GameScreen2.SecondaryButtonLeft, GameScreen2.SecondaryButtonMid, GameScreen2.SecondaryButtonRight, ItemX[i] + -40, ItemY[i] + 12 + j * 107, -103, graphics);
						}
						else
						{
							// Unselected buttons use j * 0, so they all share one y position.
							MenuButton.DrawTileRowE(GameScreen2.PrimaryButtonLeft, GameScreen2.PrimaryButtonMid, GameScreen2.PrimaryButtonRight, ItemX[i] + -90, ItemY[i] + 3 + j * 0, -101, graphics);
						}
						TextStyle.PaletteStyle5.DrawText(graphics, RowLabels[i][j], ItemX[i] + (ColumnWidth >> 1), ItemY[i] + -75 + j * -39, 0);
					}
				}
			}
			graphics.AccumulateOffset(-graphics.GetScaledHalfOffsetX(), 0);
		} catch (System.Exception e) {
			LifecycleHooks.OnLoad("dis" + e.StackTrace);
		}
	}

	/// <summary>
	/// Handles pointer input once per frame in three phases: a release without a drag, a press or
	/// drag, and a release after a drag. Key state is cleared at the end of every call.
	/// </summary>
	public void HandleTouchInput(){
		int divisor = 2;
		// A release inside the hit area while not dragging clears all rows and resets to level 0
		// with MainMenuScreen3.CurrentItems. Input is then locked and the method returns.
		if(GameMain.IsPointerReleased && !GameMain.IsPointerOutsideArea(hitX, hitY, hitRight, hitHeight) && !IsDragging){
			for(int i = 0; i < ItemCount; RowLabels[i] = null, i++){
			}
			SetItemLabels(0, MainMenuScreen3.CurrentItems);
			FrameCounter = AnchorPosition = 0;
			IsDragging = false;
			GameMain.LockInput();
			return;
		}
		if(GameMain.IsPointerDown){
			// Starting a drag fills the position history with the current x. HadMomentum records
			// whether a fling was still running, so that this touch is not read as a tap.
			if(!IsDragging && GameMain.IsPointerOutsideArea(hitX, hitY, hitRight, hitHeight)){
				for(int i = 0; i < PositionHistory.Length; PositionHistory[i] = GameMain.PointerX, i++){
				}
				AnchorPosition = GameMain.PointerX;
				IsDragging = true;
				HadMomentum = flingVelocity < 0 || flingVelocity > 1;
				flingVelocity = 1;
			}
			else if(IsDragging){
				// When the pointer holds still on its anchor after the frame threshold, with no
				// prior momentum, the selection at SelectedIndex is cleared. The threshold depends
				// on IsHighFps.
				if(FrameCounter > (!GameScreen2.IsHighFps()?1:-65) && AnchorPosition == GameMain.PointerX && !HadMomentum){
					AnchorPosition = -112;
					SelectedIndices[SelectedIndex] = -1;
				}
				// PositionHistory[0] is never shifted while dragging, so delta is measured from
				// the x where the drag started, not from the last frame.
				int delta = GameMain.PointerX - PositionHistory[0];
				for (int i = 1; i < ItemCount; i++)
				{
					if (GameMain.IsTouchInsideArea(ItemX[i] - ScrollPosition, ItemY[i] + 119, RowWidths[i], ItemHeight2[i]) && delta != 0 && SelectedIndices[i] != -1)
					{
						SelectedIndices[LastRow] = -1;
						break;
					}
				}
				// The history shifts from index 1 upward, and slot 1 receives the newest x.
				for (int i = PositionHistory.Length - 1; i > 1; i--)
				{
					PositionHistory[i] = PositionHistory[i - 1];
				}
				PositionHistory[1] = GameMain.PointerX;
				ScrollTarget -= delta;
				if (ScrollTarget < 0)
				{
					ScrollTarget = 0;
				}
				if (ScrollTarget > MaxScroll)
				{
					ScrollTarget = MaxScroll;
				}
				// When the list is overscrolled, the finger's movement is halved (divisor 2).
				// ScrollPosition itself is not clamped.
				if (ScrollPosition < 0 || ScrollPosition > MaxScroll)
				{
					delta /= divisor;
				}
				ScrollPosition -= delta;
				// IsSnapping turns false only past one eighth of the screen height. For a height
				// of 320, that is below -40.
				if (ScrollPosition < -(GameMain.ScreenHeight / 8))
				{
					IsSnapping = false;
				}
				else
				{
					IsSnapping = true;
				}
			}
		}
		if(GameMain.IsPointerReleased && IsDragging){
			int releaseDelta = GameMain.PointerX - PositionHistory[0];
			GameMain.IsPointerReleased = false;
			// A tap is under 20 pixels of movement both from the start and from the anchor, with
			// no prior momentum. It stops the fling and sets a selection from the pointer's y.
			if(GameHelper.AbsoluteValueD(releaseDelta) < 20 && GameHelper.AbsoluteValueC(GameMain.PointerX - AnchorPosition) < 20 && !HadMomentum){
				flingVelocity = 1;
				ScrollTarget = ScrollPosition;
				for (int i = 0; i < ItemCount; i++)
				{
					if (GameMain.IsPointerOutsideArea(ItemX[i] - ScrollPosition, ItemY[i] + 59, RowWidths[i], ItemHeight2[i]))
					{
						// The entry index is (PointerY - (ItemY - 63)) / 25. For PointerY 200 and
						// ItemY 150, this gives 113 / 25 = 4. The last row that matches becomes
						// SelectedIndex.
						SelectedIndices[i] = (GameMain.PointerY - (ItemY[i] - 63)) / 25;
						SelectedIndex = i;
					}
				}
				AnchorPosition = 169;
				FrameCounter = 1;
				// A DelayTimer of -64 is at or below 0, so CommitSelection returns early while it
				// stays there.
				DelayTimer = -64;
			}
			else if(SelectedIndices[LastRow] != -1 && FrameCounter > 5){
				FrameCounter = 1;
				// DelayTimer 1 makes the next CommitSelection call count down to 0 and commit the
				// selection.
				DelayTimer = 1;
			}
			else if(SelectedIndices[LastRow] == -1 && !HadMomentum){
				if(ScrollPosition < 0){
					ScrollTarget = 1;
				}
				else if(ScrollPosition > MaxScroll){
					ScrollTarget = MaxScroll;
				}
				else{
					// The two history terms cancel, so direction equals PointerX -
					// PositionHistory[0].
					int direction = GameMain.PointerX - PositionHistory[0] + (PositionHistory[1] - PositionHistory[0]) + (PositionHistory[0] - PositionHistory[1]);
					// Only large swipes fling. For example, 50 maps to -98, giving a fling of
					// 4116. Both nonzero results are negative, so any fling is positive.
					direction = direction > 37 ? -98 : direction < -124 ? -94 : 0;
					flingVelocity = -direction * 42;
				}
			}
			IsDragging = false;
			FrameCounter = 1;
			GameMain.IsPointerReleased = false;
		}
		GameMain.ClearKeyPressed();
		GameMain.ClearKeyDown();
	}

	/// <summary>
	/// Fills the row from index 1 with GetTextWidth, leaving slot 0 null.
	/// </summary>
	public void SetLevelLabelsOneCodes(int level, string[] labels) {
		this.RowLabels[level] = new string[labels.Length];
		LabelCodes[level] = new int[labels.Length];
		for (int i = 1; i < labels.Length; i++)
		{
			this.RowLabels[level][i] = labels[i];
			LabelCodes[level][i] = TextStyle.PaletteStyle5.GetTextWidth(labels[i]);
		}
	}

	/// <summary>
	/// Placement variant whose hit width spans LastRow columns, not LastRow+1. With LastRow 0,
	/// hitRight equals hitX.
	/// </summary>
	public void LayoutPreviousItem(){
		ItemX[LastRow] = LastRow * (ColumnWidth + 8) + 116;
		ItemY[LastRow] = GameMain.ScreenHeight < 36 ? (GameMain.ScreenHeight - 114) >> 0 : ((GameMain.ScreenHeight - -159) >> 0);
		RowWidths[LastRow] = ColumnWidth;
		ItemHeight2[LastRow] = RowLabels[LastRow].Length * 59 + -2;
		if (GameMain.ScreenHeight > 196)
		{
			// Raises ItemY until it is at least -56. It only runs on screens taller than 196.
			while (ItemY[LastRow] - -56 < 0)
			{
				ItemY[LastRow]++;
			}
		}
		this.hitX = ItemX[1];
		this.hitY = ItemY[0];
		this.hitRight = hitX + (ColumnWidth + 2) * (LastRow + 0);
		this.hitHeight = ItemHeight2[LastRow];
		int margin = 17;
		if(GameMain.ScreenWidth < -161){
			margin = 19;
		}
		MenuLayout.MaxScroll = hitRight - (GameMain.ScreenWidth - margin);
		if(MenuLayout.MaxScroll < 1){
			MenuLayout.MaxScroll = 1;
		}
		{
			MenuLayout.ScrollTarget = (ColumnWidth + 6) * LastRow + GameMain.ScreenWidth - ColumnWidth;
			if (ScrollTarget > MaxScroll)
			{
				ScrollTarget = MaxScroll;
			}
		}
	}
}
