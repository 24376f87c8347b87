/*
 * Handles the gameplay screen's per-frame input and draws its overlays. HandleButtonInput is the
 * central path. It checks the chat key first, then resolves touch aiming, fire and item taps, and
 * the corner hotspots. After that it either pans the camera controller (state 0) or runs
 * pause-grid navigation, drag-scrolling and tap-to-move. Many branches set BoardStyle and clear
 * shared GameMain input flags so that later checks do not handle the same key or touch again.
 * DrawScene draws the caption and a result overlay chosen by InputBuffer, and DrawStatusBars draws
 * two gauges with an optional marker line.
 */
using System;
										
public partial class GameplayScreen:GameScreen2,IStateNotifier
{
	/// <summary>
	/// Drops this screen's references to the battlefield, player, connection, menu and camera;
	/// HandleButtonInput dereferences BattleFieldRef, CurrentPlayer and Connection, so it must not
	/// run after this.
	/// </summary>
	public void ReleaseResources()
	{
		if(BattleFieldRef!=null)
		BattleFieldRef=null;

		if(CurrentPlayer!=null)
		CurrentPlayer=null;

		if(Connection!=null)
		Connection=null;

		if(MenuRef!=null)
		MenuRef=null;

		if(ActiveCamera!=null)
		ActiveCamera=null;
	}

	public static void DrawFrameHook(UiDrawer drawer,int x,int y,int frame)
	{
	}

	/// <summary>
	/// Advances FrameClock.Counter by 2 and restarts the game timer at zero ticks with a limit of
	/// 1000; the reserved hook fires only when the server screen is current.
	/// </summary>
	public static void ResetRound()
	{
		FrameClock.Counter+=2;
		GameMain.TimerLimit=1000;
		GameMain.TimerTicks=0;
		GameMain.IsTimerActive=true;
		if(GameMain.CurrentScreen==GameMain.ServerScreen)
			GameHelper.ReservedHookA();
	}

	/// <summary>
	/// True only when the tile, map and sound flags are all set.
	/// </summary>
	public static bool AreAllReady()
	{
		
		if(IsTileLoaded && IsMapLoaded && IsSoundEnabled2)
			return true;
		return false;
		
	}

	/// <summary>
	/// BossPhase is a frame countdown for the caption: each draw that shows it decrements it, so a
	/// value of 3 shows the caption on three draws.
	/// </summary>
	public void DrawScene(UiDrawer drawer)
	{
		if(BossPhase>0 && Caption!=null && Caption!=string.Empty)
		{
			BossPhase--;
			TextStyle.PaletteStyle3.DrawText(drawer,Caption,5,30,0);
		}
		// The overlay is drawn only while InputBuffer holds non-empty text.
		if(InputBuffer!=null && !InputBuffer.Equals(string.Empty))
		{
			if(BackgroundScene.IsPaused)
			{
				// When paused, draws 1-pixel full-width rows with tint 0 on every other line (rows
				// 0, 2, 4 and so on).
				for(int i=0;i<GameMain.ScreenHeight;i+=2)
				{
					drawer.SetTintOpaque(0);
					drawer.DrawFilledRect(0,i,GameMain.ScreenWidth,1,false);
				}
			}
			else
			{
				// Otherwise, tiles NumberTexture across the screen on a 24-pixel grid.
				for(int i=0;i<GameMain.ScreenWidth;i+=24)
				{
					for(int j=0;j<GameMain.ScreenHeight;j+=24)
					{
						drawer.DrawSpriteWithFlags(NumberTexture,i,j,0,false);
					}
				}
				// AutoReconnect selects the rotated draw of QueueSlot; otherwise it is drawn with
				// flag 3 at the same centre point.
				if(SessionUtility.AutoReconnect)
				    UiDrawer.PaintRotatedSprite(QueueSlot,BossHealth,drawer,GameMain.HalfWidth,BossAttackTimer,true);
				else
					drawer.DrawSpriteWithFlags(QueueSlot,GameMain.HalfWidth,BossAttackTimer,3,false);
			}

			// The result sprite is chosen by comparing InputBuffer with the win text, then the
			// lose text; any other text gets FriendList.
			if(InputBuffer.Equals(Strings.GetWinText()))
				drawer.DrawSpriteWithFlags(CheckboxTexture,GameMain.HalfWidth,BossAttackTimer,3,false);
			else if(InputBuffer.Equals(Strings.GetLoseText()))
				drawer.DrawSpriteWithFlags(RadioTexture,GameMain.HalfWidth,BossAttackTimer,3,false);
			else
				drawer.DrawSpriteWithFlags(FriendList,GameMain.HalfWidth,BossAttackTimer,3,false);


			// The info panel appears only once BossAttackTimer has reached BossMoveTimer or less.
			if(BossAttackTimer<=BossMoveTimer)
				DrawInfoPanel(drawer);
		}

	}

	public override void HandleButtonInput()
	{
		// Runs before any early return, so selection updates on every frame.
		UpdateSelection();
		// Key 10 opens the chat dialog only if nothing else is displayed; the key is cleared and
		// the method returns either way, ending input handling for this frame.
		if(GameMain.KeyPressed[10])
		{
			if(GameMain.ActiveDisplay==null)
			{
				GameMain.InputDialogBox=new ActionMenu();
				// Button codes 1 (send) and 2 (cancel) call back into this screen.
				GameMain.InputDialogBox.ShowConfirmMenu("Chat",new MenuButton(Strings.GetSendText(),this,1,null),new MenuButton(Strings.GetCancelText(),this,2,null),TextInput.FieldTypeDefault);
			
				GameMain.InputDialogBox.Update();

				if(GameMain.IsCompactLayout && UiDrawer.ScaleFactor>1)
					GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
				// BoardStyle 1 marks the chat dialog as the current board mode.
				BoardStyle=1;
			}
			GameMain.KeyPressed[10]=false;
			return;
		}
		else
		{
        	//Act from key,mouse
        	if(GameMain.IsCompactLayout)
        	{
        		//common menu
        		if(InputBuffer!=null && !(InputBuffer.Equals(string.Empty)))
        		{
        			// While the result overlay shows, compact input stops here; only
        			// WalkAnimation's latch can fire its action.
        			if(GameBootstrap.IsPaused && WalkAnimation!=null && WalkAnimation.UpdatePressedLatch())
        				WalkAnimation.CommitOrderedJ();

					return;
				}

             	//kiem tra nhan chat
				if(GameMain.InputDialogBox.MainItem.IsDisabled)
				{
					// IsDisabled is cleared before HandleCommand, so a single disabled state
					// triggers the command once.
					GameMain.InputDialogBox.MainItem.IsDisabled=false;
					HandleCommand();				
				}//End kiem tra nhan chat

				//neu khong o che do doi tuong va co chuot o ngoai de dieu khien thi moi so sanh tiep de doi tuoong
        		if(!GameMain.IsPointerDown && Character.IsAimMode)
        		{
          			// Parks the aim target 30 pixels ahead of the host: +30 for a nonzero
          			// Direction, -30 for zero. For example, PosX 200 facing nonzero gives 230.
          			Character.AimTargetX=GameBoard.GetHostPlayer().PosX+(GameBoard.GetHostPlayer().Direction!=0?30:-30);
          			Character.AimTargetY=GameBoard.GetHostPlayer().PosY;
         		}

         		//neu nhan phim doi tuong
				if(GameMain.IsPointerReleased)
				{
					// Any pointer release unlocks the active player's handle.
					GameBoard.GetActivePlayer().IsLocked2=false;

         			if(Character.IsAimMode)
         		 	{
          				// In aim mode a release fires: reloading is cleared, the fire release
          				// runs, the target is re-parked, dragging ends and BoardStyle becomes -1.
          				GameBoard.GetActivePlayer().IsReloading=false;
						GameBoard.GetActivePlayer().HandleFireRelease();
						Character.AimTargetX=GameBoard.GetHostPlayer().PosX+(GameBoard.GetHostPlayer().Direction!=0?30:-30);
          				Character.AimTargetY=GameBoard.GetHostPlayer().PosY;
          				Character.IsAimDragging=false;
						BoardStyle=-1;
					}
				}

        		//neu co chot menu doi tuong
				if(GameMain.IsPointerDown && ActorController.CurrentState!=0 && BattleFieldRef.IsLocalTurn() && GameBoard.GetActivePlayer()!=null)
				{
					if(Character.IsAimMode)
					{
						if(Character.IsAimDragging)
						{
							// Converts the screen pointer to world coordinates by adding the
							// camera position.
							Character.AimTargetX=GameMain.PointerX+ActorController.PositionX;
							Character.AimTargetY=GameMain.PointerY+ActorController.PositionY;

							GameBoard.GetActivePlayer().UpdateTargetTracking();
						
						}
						else
						{
						
							// When no drag is active, the target is re-parked and the host is
							// unlocked and put in state 2.
							Character.AimTargetX=GameBoard.GetHostPlayer().PosX+(GameBoard.GetHostPlayer().Direction!=0?30:-30);
							Character.AimTargetY=GameBoard.GetHostPlayer().PosY;
							Character.IsAimDragging=false;
							GameBoard.GetHostPlayer().IsLocked2=false;
							GameBoard.GetHostPlayer().State=2;
						
						}

						// Dragging starts only from a 25x25 box beside the host. It sits 18 pixels
						// right of PosX (or 42 left) and 15 above PosY, then shifted to screen
						// space. PosX 300, camera X 100 and a nonzero direction give box x 218.
						if(GameMain.IsTouchInsideArea(GameBoard.GetHostPlayer().PosX-ActorController.PositionX+(GameBoard.GetHostPlayer().Direction!=0?18:-42),
						GameBoard.GetHostPlayer().PosY-15-ActorController.PositionY,25,25))
						{
							Character.IsAimDragging=true;
							GameBoard.GetHostPlayer().IsLocked2=true;
							IsAttacking=true;
							BoardStyle=16;
						}

					}
					else
					{
						// Two 15x15 handles sit around the player's anchor offsets. The first sets
						// style 14 and attacking, the second style 15 and not attacking; if both
						// are hit, the later check wins.
						if(GameMain.IsTouchInsideArea(GameBoard.GetActivePlayer().PosX+GameBoard.GetActivePlayer().AnchorX2-7-ActorController.PositionX,
						GameBoard.GetActivePlayer().PosY-GameBoard.GetActivePlayer().AnchorY-18-ActorController.PositionY,15,15))
						{
							BoardStyle=14;
						 	GameBoard.GetActivePlayer().IsLocked2=true;
							IsAttacking=true;
						}

						if(GameMain.IsTouchInsideArea(GameBoard.GetActivePlayer().PosX+GameBoard.GetActivePlayer().oppositeOffsetX-7-ActorController.PositionX,
						GameBoard.GetActivePlayer().PosY-GameBoard.GetActivePlayer().oppositeOffsetY-18-ActorController.PositionY,15,15))
						{
							BoardStyle=15;
						 	GameBoard.GetActivePlayer().IsLocked2=true;
							IsAttacking=false;	
						}
					}

					// While locked, BoardStyle is re-derived from IsAttacking every frame, and the
					// return skips all other handling.
					if(GameBoard.GetActivePlayer().IsLocked2)
					{
						if(IsAttacking)
						{
							BoardStyle=14;
						}
						else
						{
							BoardStyle=15;
						}

						GameBoard.GetActivePlayer().UpdateAiming();
                  		return;
					}
				}
        	}

        	//neu nhan chuot ben ngoai
			if(GameMain.IsTapPending && BattleFieldRef.IsLocalTurn())
			{
				// A pending tap during the local turn first feeds horizontal movement.
				GameBoard.GetHostPlayer().HandleHorizontalMove();
				int i,j;
				// The action button's 21x21 box moves with aim mode: (width-25, height-42) in aim
				// mode, otherwise (width-30, height-63).
				if(Character.IsAimMode)
				{
				    i=GameScreen2.ScreenWidth-25;
				 	j=GameScreen2.ScreenHeight-42;
				}
				else
				{
				    i=GameScreen2.ScreenWidth-30;
				 	j=GameScreen2.ScreenHeight-63;
				}
				if(GameMain.IsTouchInsideArea(i,j,21,21))
				{
					// The tap is consumed on a hit even if the action is refused, so the later
					// tap-to-move check sees no pending tap.
					GameMain.IsTapPending=false;
					// Confirm action (code 1004) needs the local turn, no cursor, no firing in
					// progress, the host's invisibility flag, and zero fire and release hold
					// times.
					if(BattleFieldRef.IsLocalTurn() && ! IsCursorVisible && !StageController.IsFiring && GameBoard.GetHostPlayer().IsInvisible &&
						GameBoard.GetActivePlayer().FireHoldTime==0f && GameBoard.GetActivePlayer().ReleaseHoldTime==0f)
					{
						new MenuButton(Strings.GetConfirmActionText(),this,1004,null).CommitOrderedJ();
						BoardStyle=8;
						GameMain.IsTapPending=false;
						GameMain.IsPointerDown=false;
						return;
					}
				}

				// The item button is another 21x21 box: (width-50, height-40) in aim mode,
				// otherwise (width-60, height-50).
				if(BattleFieldRef.IsLocalTurn() && ! IsCursorVisible)
				{
					if(Character.IsAimMode)
					{
					    i=GameScreen2.ScreenWidth-50;
					 	j=GameScreen2.ScreenHeight-40;
					}
					else
					{
					    i=GameScreen2.ScreenWidth-60;
					 	j=GameScreen2.ScreenHeight-50;
					}
					
					if(GameMain.IsTouchInsideArea(i,j,21,21))
					{
						GameMain.IsTapPending=false;
						GameHelper.LogDebugMessage("trong khu vuc nay isUseItme="+GameBoard.GetActivePlayer().IsActive2.ToString());
						// Use item (code 1002) needs the player visible, no item in use, and both
						// hold times zero.
						if(GameBoard.GetActivePlayer().IsVisible && !GameBoard.GetActivePlayer().IsActive2 &&
							GameBoard.GetActivePlayer().FireHoldTime==0f && GameBoard.GetActivePlayer().ReleaseHoldTime==0f)
						{
							new MenuButton(Strings.GetUseItemText(),this,1002,null).CommitOrderedJ();
							BoardStyle=9;
							GameMain.IsTapPending=false;
							GameMain.IsPointerDown=false;
							return;
						}
					}
				}
			}
		}//End process key

		// Release hotspots: the 26x66 top-left strip resets battle handlers (style 3) unless the
		// main panel is expanded; the 35x20 top-right box opens chat.
		if(GameMain.IsPointerReleased)
		{
			if(GameMain.IsTouchInsideArea(0,0,26,66)&& ! GameMain.MainPanel.IsExpanded)
			{
				ResetBattleHandlers();
				BoardStyle=3;
				GameMain.IsTapPending=false;
				GameMain.IsPointerDown=false;
				return;
			}
			else if(GameMain.IsTouchInsideArea(GameScreen2.ScreenWidth-35,0,35,20))
			{
				if(GameMain.ActiveDisplay==null)
				{
					GameMain.InputDialogBox=new ActionMenu();
					GameMain.InputDialogBox.ShowConfirmMenu("Chat",new MenuButton(Strings.GetSendText(),this,1,null),new MenuButton(Strings.GetCancelText(),this,2,null),TextInput.FieldTypeDefault);
					GameMain.InputDialogBox.Update();
					// Here the field is always unfocused; on Windows Phone the keyboard is shown
					// and the send button becomes its context action.
					GameMain.InputDialogBox.MainItem.SetFocusedFlag(false);
					if(PlatformInfo.isWindowsPhone)
					{
						GameMain.InputDialogBox.MainItem.ShowKeyboard(true);
						GameMain.InputDialogBox.MainItem.ContextMenu=new MenuButton(Strings.GetSendText(),this,1,null);
					}
					BoardStyle=1;
				}
				GameMain.IsPointerReleased=false;
				return;
			}
		}		

		// State 0 is free camera panning: held keys 2/8/4/6 set a velocity of ±20, and in debug
		// view the four one-shot flags set ±40 and are cleared.
		if(ActorController.CurrentState==0)
		{
			if(!GameScreen2.IsDebugView)
			{
				if(GameMain.KeyHeld[2])
					ActorController.VelocityY=-20;
				if(GameMain.KeyHeld[8])
					ActorController.VelocityY=20;//down
				if( GameMain.KeyHeld[4])
					ActorController.VelocityX=-20;
				if(GameMain.KeyHeld[6])
					ActorController.VelocityX=20;
			}
			else
			{
				if(GameScreen2.IsRedrawPending)
				{
					ActorController.VelocityY=-40;
					GameScreen2.IsRedrawPending=false;
				}
				if(GameScreen2.IsSelectionChanged)
				{
					ActorController.VelocityY=40;
					GameScreen2.IsSelectionChanged=false;
				}
				if( GameScreen2.IsDragging)
				{
					ActorController.VelocityX=-40;
					GameScreen2.IsDragging=false;
				}
				if(GameScreen2.IsClickHandled)
				{
					ActorController.VelocityX=40;
					GameScreen2.IsClickHandled=false;
				}
			}
			// Keys 5, 12 and 13 recentre the camera: on the first bullet while firing with bullets
			// present, otherwise on the active player.
			if(GameMain.KeyPressed[5] || GameMain.KeyPressed[12] || GameMain.KeyPressed[13])
			{
				if(StageController.IsFiring==true && Connection.Bullets.LengthOrZero()>0)
					CurrentPlayer.RequestSlideTargetB((Projectile)Connection.Bullets.ReadAt(0));
				else
					CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);

				GameScreen2.ResetInputState();
			}
				
			// Key 13 or the right soft button commits RightButton after clearing the key, the
			// hover index and the release flag.
			if(GameMain.KeyPressed[13] || GameScreen2.IsButtonActivated(GameMain.CurrentScreen.RightButton))
			{
				GameMain.KeyPressed[13]=false;
				GameScreen2.HoveredButtonIndex=-1;
				GameMain.IsPointerReleased=false;
				if(RightButton!=null)
					RightButton.CommitOrderedJ();
			}
			
		}
		else
		{
			// While paused with overlay text, keys 5, 12 and 13 restore state and end handling.
			if(GameBootstrap.IsPaused && !InputBuffer.Equals(string.Empty))
			{
				if(GameMain.KeyPressed[5] || GameMain.KeyPressed[12] || GameMain.KeyPressed[13])
				{
                	RestoreState();
					GameScreen2.ResetInputState();
					return;
				}
			}
			// Item grid navigation uses two columns: up and down move by 2, left and right by 1
			// with wraparound. With 5 items, moving down from 3 gives 5, which is clamped to 4.
			// Moving up from 1 gives -1, which compact layout clamps to 0.
			if(IsPaused2)
			{
				int itemCount=Character.EmptyItems.Length;
				if(GameMain.KeyPressed[2] || GameScreen2.IsRedrawPending)
				{
					HighlightColumn-=2;
                    if(GameMain.IsCompactLayout)
					{
						if(HighlightColumn<0)
							HighlightColumn=0;
					}
					else
					{
						if(HighlightColumn<-1)
						HighlightColumn=-1;
					}
						GameScreen2.ResetInputState();
				}
				if(GameMain.KeyPressed[8] || GameScreen2.IsSelectionChanged)
				{
					if(HighlightColumn==-1)
					{
						HighlightColumn=0;
					}
					else
					{
						HighlightColumn+=2;
	            		if(HighlightColumn>itemCount-1)
							HighlightColumn=itemCount-1;
					}
					GameScreen2.ResetInputState();
				}
				if(GameMain.KeyPressed[4] || GameScreen2.IsDragging)
				{
					HighlightColumn--;
					if(HighlightColumn<0)
						HighlightColumn=itemCount-1;
					GameScreen2.ResetInputState();
				}
				if(GameMain.KeyPressed[6] || GameScreen2.IsClickHandled)
				{
					HighlightColumn++;
					if(HighlightColumn>itemCount-1)
						HighlightColumn=0;
					GameScreen2.ResetInputState();
				}
				if(GameMain.KeyPressed[13])
				{
					IsPaused2=false;
					HighlightColumn=0;
					GameScreen2.ResetInputState();
				}
				// Returns on every frame the grid is open, so nothing below runs.
				return;
			}

			else if(GameMain.KeyPressed[12])
			{
				// Key 12 resets battle handlers and returns; key 13 opens the main menu but
				// continues.
				ResetBattleHandlers();
				GameScreen2.ResetInputState();
				return;
			}
			else if(GameMain.KeyPressed[13])
			{
				ShowMainMenu();
				GameScreen2.ResetInputState();
			}
				
			// Refreshes local battle state on every frame that reaches here.
			BattleFieldRef.RefreshLocalState();

			// Drag-scrolling and tap-to-move apply only on compact layout, outside styles 4, 5 and
			// 6, with the host neither locked nor reloading.
			if(BoardStyle!=5 && BoardStyle!=6 && BoardStyle!=4 && GameMain.IsCompactLayout && !GameBoard.GetHostPlayer().IsLocked2 && !GameBoard.GetHostPlayer().IsReloading)
			{
				if(GameMain.IsPointerActive)
				{
					// A new press records its start point and resets the Level counter.
					GameMain.IsPointerActive=false;
					Level=0;
					AttackCooldown=Defense=GameMain.PointerX;
					AttackPower=Experience=GameMain.PointerY;
				}
				if(GameMain.IsPointerDown && GameBoard.GetHostPlayer()!=null && !GameBoard.GetHostPlayer().IsReloading)
				{
					// The finger's movement since the last sample is subtracted from velocity, so
					// the view follows the finger inversely; a 10-pixel move right changes
					// VelocityX by -10. State 9 marks dragging.
					int dx=GameMain.PointerX-AttackCooldown;
					int dy=GameMain.PointerY-AttackPower;
					Gold=0;
					ActorController.CurrentState=9;
					AttackCooldown=GameMain.PointerX;
					AttackPower=GameMain.PointerY;
					Level++;
					ActorController.VelocityX-=dx;
					ActorController.VelocityY-=dy;
				}
            	if(ActorController.CurrentState==9 && !GameMain.IsPointerDown)
				{
					// After release in state 9, Gold counts frames; on the 26th the camera
					// re-follows the active player.
					Gold++;
					if(Gold>25)//slow down
					{
						Gold=0;
						CurrentPlayer.SelectFollowIndex(GameBoard.activePlayerIndex);
					}
				}
				if(GameMain.IsPointerReleased && GameMain.IsTapPending)
				{

					// Tap-to-move needs the local turn, steps remaining and no freeze. The world
					// target is clamped to [10, mapWidth-10] in X and [0, mapHeight-50] in Y, so x
					// 5 becomes 10.
					if(BattleFieldRef.IsLocalTurn() && GameBoard.GetHostPlayer().StepCount <GameBoard.GetHostPlayer().MaxStepCount && !GameBoard.GetHostPlayer().IsFrozen)
					{
						GameBoard.GetHostPlayer().MoveTargetX=GameMain.PointerX+ActorController.PositionX;
					 	GameBoard.GetHostPlayer().MoveTargetY=GameMain.PointerY+ActorController.PositionY;
		        		GameBoard.GetHostPlayer().IsMovingToTarget=true;
		          		GameBoard.GetHostPlayer().State=1;
						GameBoard.GetHostPlayer().IsFlipped=true;	

						if(GameBoard.GetHostPlayer().MoveTargetX<10)
							GameBoard.GetHostPlayer().MoveTargetX=10;
						if(GameBoard.GetHostPlayer().MoveTargetX>BattleMap.mapWidth-10)
							GameBoard.GetHostPlayer().MoveTargetX=BattleMap.mapWidth-10;

						if(GameBoard.GetHostPlayer().MoveTargetY<0)
							GameBoard.GetHostPlayer().MoveTargetY=0;
						if(GameBoard.GetHostPlayer().MoveTargetY>BattleMap.mapHeight-50)
							GameBoard.GetHostPlayer().MoveTargetY=BattleMap.mapHeight-50;
						
					}	
					// The release is consumed whether or not the move was accepted.
					GameMain.IsPointerReleased=false;
				}
			}

		}//End process key from user
	}

	/// <summary>
	/// NextEntityId counts down; at zero with entries left, the first entry is removed and the
	/// count restarts from PanelTop. An empty list leaves it at zero.
	/// </summary>
	public static void TickCooldown()
	{		
		if(NextEntityId>0)
		{
			NextEntityId--;
			if(NextEntityId==0 && CharacterList.LengthOrZero()>0)
			{
				NextEntityId=PanelTop;
				CharacterList.DeleteAt(0);
			}
			
		}
	}

	private void SendKeyCode(int code)
	{
		// The code is narrowed to sbyte before sending.
		GameClient.GetInstance().SendUseItem((sbyte)code);
	}

	private void ResetLayout()
	{
		IsPaused2=false;
		// 25 per row of a two-column grid plus 30: 5 items give 3 rows, which is 105.
		RespawnDelay=25*(Character.EmptyItems.Length/2+Character.EmptyItems.Length%2)+30;
		if(GameMain.IsCompactLayout)
		{
			WeatherTimer=0;
			SpawnTimer=-BoardWidth+22;
		}
		else
		{
			HighlightColumn=0;
			WeatherTimer=0;
			SpawnTimer=GameScreen2.ScreenHeight-26+BoardWidth+4;
		}
	}

	/// <summary>
	/// Draws two bordered bars barWidth wide, one ending 15 pixels left of x and one starting 15
	/// right, both 8 below y.
	/// </summary>
	public static void DrawStatusBars(UiDrawer drawer,float x,float y,float power,int marker,float steps,int  barWidth)
	{
		DrawBorderedRow(SkillBackdrop,QuestBackdrop,MapBackdrop,x-15-barWidth,y+8,barWidth,drawer);
		DrawBorderedRow(SkillBackdrop,QuestBackdrop,MapBackdrop,x+15,y+8,barWidth,drawer);
		// The left fill shows remaining steps: max 100, steps 25 and width 40 give 30. The power
		// fill scales against 30, so power 15 at width 40 gives 20.
		int stepFill=(int)((GameBoard.GetHostPlayer().MaxStepCount-steps)*barWidth/GameBoard.GetHostPlayer().MaxStepCount);
		DrawHorizontalBar(SnowBackdrop,DesertBackdrop,BossBackdrop,x-15-barWidth,y+8,barWidth,stepFill,drawer);
		int powerFill=(int)(power*barWidth/30);
		DrawHorizontalBar(CreditsBackdrop,ShopBackdrop,InventoryBackdrop,x+15,y+8,barWidth,powerFill,drawer);

		ObjectList lines=new ObjectList();
		int lineColor=0;
		// A positive marker draws a 7-pixel vertical line on the power bar at marker/30 of its
		// width. Windows Phone draws it directly; other platforms submit it as a one-line batch.
		if(marker>0)
		{
			if(PlatformInfo.isWindowsPhone)
			{
				drawer.SetTintOpaque(0xFB7F7F);
				drawer.SkipLayoutPass(x+marker*barWidth/30+15,y+8,x+marker*barWidth/30+15,y+7+8,false);
			}
			else
			{

				lineColor=0xFB7F7F;
				ColorUnpacker line=new ColorUnpacker((int)(x+marker*barWidth/30+15),(int)(y+8),(int)(x+marker*barWidth/30+15),(int)(y+7+8),lineColor);
        		lines.Attach(line);
				drawer.FlushLineBatchDefault(lines);
			}
		}
	}
}
