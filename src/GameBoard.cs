/*
 * Keeps one shared, fixed-size table of player characters and one of monster characters in static
 * arrays, with helpers that look slots up, fill them, clear them and draw them. Per-frame tick
 * methods update every occupied player slot, collect the landed ones into the slot buffers and,
 * once a paused stage has no player still advancing, send the shot result and hole map.
 * BeginPlayerTurn hands the turn to a slot, resets that character's turn state and announces the
 * turn. Most local-player checks compare a slot index with GameplayScreen.ClickCount. The slot and
 * snapshot buffers stay null until one of the Allocate methods has run, so it must be called
 * before any tick or snapshot.
 */
using System;
using UnityEngine;

public class GameBoard
{
	/// <summary>
	/// Reads a player slot; any exception, such as an index outside 0..MaxSlots-1, is caught and
	/// gives null, the same result as an empty slot.
	/// </summary>
	public static Character SafeGetPlayer(int index)
	{
		try
		{
			return GameBoard.players[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Draws every monster's overlay and, in auto mode, its item 3 pixels right and 111 pixels
	/// below its position.
	/// </summary>
	public void RenderMonsters(UiDrawer g)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				GameBoard.monsters[i].DrawOverlay(g);
				if (GameplayScreen.IsAutoMode)
				{
					GameBoard.monsters[i].DrawItem(g, (int)(GameBoard.monsters[i].PosX + 3), (int)(GameBoard.monsters[i].PosY + 111));
				}
			}
		}
	}

	/// <summary>
	/// Draws players in three passes, so all held items lie under all bodies and every aim guide
	/// lies on top. A player is drawn only within 75 pixels of the camera's horizontal view. With
	/// camera X 1000 and screen width 800, a player is drawn when 925 &lt; PosX &lt; 1875. While
	/// the shop is open, only the local slot is drawn.
	/// </summary>
	public void DrawPlayers(UiDrawer g)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].PosX + 75 > ActorController.PositionX)
				{
					if (GameBoard.players[i].PosX - 75 < ActorController.PositionX + GameScreen2.ScreenWidth)
					{
						if (GameplayScreen.IsShopOpen)
						{
							// ClickCount is used as the local player's slot index throughout this
							// class.
							if (i == (int)GameplayScreen.ClickCount)
							{
								GameBoard.players[i].DrawHeldItem(g);
							}
						}
						else
						{
							GameBoard.players[i].DrawHeldItem(g);
						}
					}
				}
			}
		}
		for (int j = 0; j < GameBoard.players.Length; j++)
		{
			if (GameBoard.players[j] != null)
			{
				if (GameBoard.players[j].PosX + 75 > ActorController.PositionX && GameBoard.players[j].PosX - 75 < ActorController.PositionX + GameScreen2.ScreenWidth)
				{
					if (GameplayScreen.IsShopOpen)
					{
						if (j == (int)GameplayScreen.ClickCount)
						{
							GameBoard.players[j].DrawBotEntity(g);
							if (GameplayScreen.IsAutoMode)
							{
								GameBoard.players[j].DrawIcon(g, GameBoard.players[j].PosX - 17, GameBoard.players[j].PosY - 67);
							}
						}
					}
					else
					{
						GameBoard.players[j].DrawBotEntity(g);
						if (GameplayScreen.IsAutoMode)
						{
							GameBoard.players[j].DrawIcon(g, GameBoard.players[j].PosX - 17, GameBoard.players[j].PosY - 67);
						}
					}
				}
				// The turn marker matches Kind, not the slot index, against activePlayerIndex.
				// SetupInitialPlayers sets Kind equal to the slot, so both agree for players
				// placed there. The marker shows only while turn time is left and the server
				// screen is not moving, and bounceFrame bobs it up and down.
				if (GameBoard.players[j].Kind == GameBoard.activePlayerIndex && !GameMain.ServerScreen.IsMoving && this.turnTimeLeft > 0)
				{
					g.DrawSpriteWithFlags(GameplayScreen.ButtonPressedTexture, GameBoard.players[j].PosX, GameBoard.players[j].PosY - 71 + GameBoard.bounceFrame, 3, false);
				}
			}
		}
		for (int k = 0; k < GameBoard.players.Length; k++)
		{
			if (GameBoard.players[k] != null)
			{
				// Aim guides are drawn only on the local turn, for the local player, and not while
				// it is in state 8.
				if (GameplayScreen.BattleFieldRef.IsLocalTurn())
				{
					if (GameplayScreen.ClickCount == GameBoard.players[k].Kind)
					{
						if (GameBoard.players[k].State != 8)
						{
							GameBoard.players[k].DrawAim(g);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts at slot 1, so a player in slot 0 is never matched. LookupPlayerName and
	/// GetPlayerNameLoop scan from slot 0. An Id that is not found gives an empty string.
	/// </summary>
	public string GetPlayerName(int userId)
	{
		int i = 1;
		while (i < GameBoard.players.Length)
		{
			if (GameBoard.players[i] != null && GameBoard.players[i].Id == userId)
			{
				return GameBoard.players[i].Name;
			}
			i++;
		}
		return string.Empty;
	}

	public static Character GetLocalPlayer()
	{
		return GameBoard.players[(int)GameplayScreen.ClickCount];
	}

	/// <summary>
	/// Reads the monster at GameScreen.ItemLayer. An index at or past the array length gives null.
	/// </summary>
	public static Character GetSelectedMonster()
	{
		if (GameScreen.ItemLayer >= GameBoard.monsters.Length)
		{
			return null;
		}
		return GameBoard.monsters[(int)GameScreen.ItemLayer];
	}

	/// <summary>
	/// Gives the turn to playerIndex and places that character at (x, y). The turn timer and the
	/// dead flag are reset before the early return, so they change even when the rest is skipped.
	/// </summary>
	public void BeginPlayerTurn(sbyte playerIndex, int x, int y)
	{
		Character.IsDead = false;
		this.turnTimeLeft = 100;
		GameHelper.LogDebugMessage(string.Concat(new object[]
		{
			"SET NEXT PLAYER ",
			playerIndex,
			"X= ",
			x,
			" Y= ",
			y,
			"------------------------------------"
		}));
		// Nothing further happens while text input is pending or when the slot is empty.
		if (GameplayScreen.InputBuffer != string.Empty || GameBoard.players[(int)playerIndex] == null)
		{
			return;
		}
		GameBoard.players[(int)playerIndex].IsInvisible = true;
		if (GameBoard.players[(int)playerIndex].State != 8)
		{
			GameBoard.players[(int)playerIndex].State = 0;
			// The sprite is refreshed only for a character that is not in state 8.
			GameBoard.players[(int)playerIndex].UpdateSprite();
		}
		GameBoard.players[(int)playerIndex].StepCount = 0f;
		GameBoard.players[(int)playerIndex].InputCode = -1;
		GameBoard.players[(int)playerIndex].ChargeArmed = false;
		GameBoard.players[(int)playerIndex].IsReloading = false;
		GameBoard.players[(int)playerIndex].State = 0;
		GameBoard.players[(int)playerIndex].FireHoldTime = 0f;
		GameBoard.players[(int)playerIndex].ReleaseHoldTime = 0f;
		GameBoard.players[(int)playerIndex].ChargeArmed = false;
		GameBoard.players[(int)playerIndex].PosX = x;
		GameBoard.players[(int)playerIndex].PosY = y;
		GameBoard.players[(int)playerIndex].SetChatMode(GameBoard.players[(int)playerIndex].ChatMode);
		if (GameMain.IsCompactLayout)
		{
			GameBoard.players[(int)playerIndex].IsFlipped = false;
		}
		else
		{
			GameBoard.players[(int)playerIndex].IsFlipped = true;
		}
		if (GameBoard.players[(int)GameplayScreen.ClickCount] != null)
		{
			GameBoard.players[(int)GameplayScreen.ClickCount].IsActive2 = false;
		}
		if (GameBoard.players[(int)playerIndex].IsActive2)
		{
			GameBoard.players[(int)playerIndex].IsActive2 = false;
		}
		// Clears rotation on every player and clears HasLanded unless the player is in state 5.
		// This leaves the landed collection in the tick methods fresh for the new turn.
		int num = 0;
		while (num < GameBoard.players.Length)
		{
			if (GameBoard.players[num] != null)
			{
				GameBoard.players[num].isRotating = false;
				if (GameBoard.players[num].State != 5)
				{
					GameBoard.players[num].HasLanded = false;
				}
				StageController.BulletCount = 0;
				if (num == (int)GameplayScreen.ClickCount)
				{
					// CanHeal acts as a once-only guard. The local position is sent to the server
					// the first time it is false, then the guard is set, and this method never
					// clears it again.
					if (!GameBoard.players[num].CanHeal)
					{
						GameClient.GetInstance().SendPositionGui((short)GameBoard.players[num].PosX, (short)GameBoard.players[num].PosY);
						GameBoard.players[num].CanHeal = true;
					}
				}
			}
			num++;
		}
		GameplayScreen.ActiveCamera.ResetAfterShoot();
		// When the same local player gets the turn again, the first announcement says it is your
		// turn and later ones use the turn-again text. turnAnnounced is cleared only by
		// SetupInitialPlayers.
		if (GameBoard.activePlayerIndex == playerIndex && GameBoard.activePlayerIndex == (int)GameplayScreen.ClickCount)
		{
			if (this.turnAnnounced)
			{
				GameMain.ServerScreen.PlayerName = Strings.TurnAgainText();
			}
			else
			{
				GameMain.ServerScreen.PlayerName = Strings.YourTurnText();
				this.turnAnnounced = true;
			}
			GameMain.ServerScreen.IsQuestComplete = true;
			GameBoard.activePlayerIndex = playerIndex;
		}
		else
		{
			GameBoard.activePlayerIndex = playerIndex;
			// IsLocalTurn reads activePlayerIndex, so the index must be assigned first, as the
			// line above does.
			if (GameplayScreen.BattleFieldRef.IsLocalTurn())
			{
				GameMain.ServerScreen.PlayerName = Strings.YourTurnText();
				GameMain.ServerScreen.IsQuestComplete = true;
			}
		}
		GameplayScreen.CurrentPlayer.SelectFollowIndex(playerIndex);
		// On the local turn the four turn flags of the new active character are cleared, and
		// IsDungeonLoaded follows whose turn it is.
		if (GameplayScreen.BattleFieldRef.IsLocalTurn())
		{
			GameplayScreen.IsDungeonLoaded = true;
			GameBoard.players[(int)playerIndex].TurnFlagA = false;
			GameBoard.players[(int)playerIndex].TurnFlagB = false;
			GameBoard.players[(int)playerIndex].TurnFlagC = false;
			GameBoard.players[(int)playerIndex].TurnFlagD = false;
		}
		else
		{
			GameplayScreen.IsDungeonLoaded = false;
		}
		GameHelper.LogDebugMessage("Next Player");
		if (GameMain.MenuStack.IsActive)
		{
			GameMain.MenuStack.IsActive = false;
		}
	}

	public void SetPlayerPosition(int index, short dirX, short dirY)
	{
		GameBoard.players[index].SetDirection(dirX, dirY);
	}

	/// <summary>
	/// currentUnitIndex is set by the update loops before each character's update, so this tells
	/// whether the unit being updated right now is the local one.
	/// </summary>
	public bool IsCurrentPlayerLocal()
	{
		return GameBoard.currentUnitIndex == (int)GameplayScreen.ClickCount;
	}

	/// <summary>
	/// Compares the slot whose turn it is with the local slot.
	/// </summary>
	public bool IsLocalTurn()
	{
		return GameBoard.activePlayerIndex == (int)GameplayScreen.ClickCount;
	}

	/// <summary>
	/// Returns the first player, from slot 1 up, whose Kind matches. Slot 0 is never checked here,
	/// unlike FindFirstPlayerOfTeam.
	/// </summary>
	public static Character FindPlayerByTeam(int kind)
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public void RefreshLocalCombatant()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	/// <summary>
	/// Empties every player slot and sets RoomScreen.MapKind back to 0.
	/// </summary>
	public static void ClearPlayers()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			GameBoard.players[i] = null;
		}
		RoomScreen.MapKind = 0;
	}

	public static Character FirstPlayerWithTeam(int kind)
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Initializes only the first 8 slots from the parallel arrays, which must each hold at least 8
	/// entries. Even slots get team 0 and the direction argument 2; odd slots get team 1 and 0. A
	/// character is flagged as a computer when its Id differs from the main handler's Id.
	/// </summary>
	public void SetupInitialPlayers(short[] xs, short[] ys, short[] types, short[] hps, short[] extras)
	{
		this.turnAnnounced = false;
		this.playerCount = 0;
		this.activeCount = 0;
		int num = 8;
		for (int i = 0; i < num; i++)
		{
			if (GameBoard.players[i] != null)
			{
				// A slot whose type is 0 keeps its old state but still counts toward playerCount.
				if (types[i] != 0)
				{
					bool iscom = GameBootstrap.MainHandler.Id != GameBoard.players[i].Id;
					GameBoard.players[i].InitializeBullet(xs[i], ys[i], iscom, (i % 2 == 0) ? 2 : 0, types[i], extras[i]);
					GameBoard.players[i].CurrentBattlefield = (int)hps[i];
					// Maps hit points onto a 0..25 bar using integer division. With 600 hp and
					// MaxHp 1000: 600*100/1000 = 60, then 60*25/100 = 15.
					GameBoard.players[i].ChatLine = GameBoard.players[i].CurrentBattlefield * 100 / GameBoard.players[i].MaxHp * 25 / 100;
					GameHelper.LogDebugMessage("o day gan hp = " + GameBoard.players[i].CurrentBattlefield.ToString() + "---------------------------------------------------------------");
					// Kind is set equal to the slot index, which the turn marker in DrawPlayers
					// and FindPlayerByTeam rely on.
					GameBoard.players[i].Kind = (sbyte)i;
					GameBoard.players[i].Team = (sbyte)((i % 2 != 0) ? 1 : 0);
					GameBoard.players[i].IsAttackCharging = false;
					GameHelper.LogDebugMessage(string.Concat(new object[]
					{
						"px thu ",
						i,
						" = ",
						GameBoard.players[i].PosX,
						" px next= ",
						GameBoard.players[i].SavedX,
						" iscom= ",
						iscom,
						"-----------------------------------------------------------------------------------"
					}));
				}
				this.playerCount++;
			}
		}
		GameHelper.LogDebugMessage("PLAYER COUNT= " + this.playerCount.ToString());
		this.activeCount = this.playerCount;
		// Marks the first 8 landing slots empty with -1 and gives each its own index. The slot
		// buffers must already be allocated here.
		for (int j = 0; j < num; j++)
		{
			GameBoard.slotX[j] = -1;
			GameBoard.slotY[j] = -1;
			GameBoard.slotIndex[j] = j;
		}
	}

	public bool IsUnitActive()
	{
		return GameBoard.currentUnitIndex == (int)GameplayScreen.ClickCount;
	}

	/// <summary>
	/// Gives the monster slot whose Id matches, or -1. IndexOfMonsterByIdFrom1 does the same but
	/// skips slot 0.
	/// </summary>
	public static int IndexOfMonsterById(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			Character character = GameBoard.monsters[i];
			if (character != null)
			{
				if (character.Id == userId)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public static Character SafeGetNpc(int index)
	{
		try
		{
			return GameBoard.monsters[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Every 5th frame, advances a 90-step cycle in which pulseOffset rises for steps 1..6 and
	/// falls afterwards. From 0, steps 1..6 raise the offset to 6, and step 90 has brought it down
	/// to -78. Step 91 restarts at step 1 with offset 1, and the same pass raises it to 2.
	/// </summary>
	public void UpdateBlinkPhase()
	{
		if (GameMain.FrameCounter % 5 == 0)
		{
			GameBoard.pulseStep++;
			if (GameBoard.pulseStep == 91)
			{
				GameBoard.pulseOffset = 1;
				GameBoard.pulseStep = 1;
			}
			if (GameBoard.pulseStep <= 6)
			{
				GameBoard.pulseOffset++;
			}
			else
			{
				GameBoard.pulseOffset--;
			}
		}
	}

	public static int IndexOfMonsterByIdFrom1(int userId)
	{
		for (int i = 1; i < GameBoard.monsters.Length; i++)
		{
			Character character = GameBoard.monsters[i];
			if (character != null)
			{
				if (character.Id == userId)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Fills the first free slot from 1 upward, leaving slot 0 alone, and does not count the
	/// player. When every slot is taken the player is dropped without notice.
	/// </summary>
	public void AddPlayer(Character player)
	{
		for (int i = 1; i < GameBoard.MaxSlots; i++)
		{
			if (GameBoard.players[i] == null)
			{
				GameBoard.players[i] = player;
				return;
			}
		}
	}

	/// <summary>
	/// Gives the character whose turn it is, or null when that slot is empty.
	/// </summary>
	public static Character GetCurrentPlayer()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	/// <summary>
	/// Static initializers run in textual order, so this must stay above the players and monsters
	/// arrays that are sized from it, or they would be created with length 0.
	/// </summary>
	public static int MaxSlots = 100;

	/// <summary>
	/// The target sheet is loaded when the type is first used and holds 9x9 frames stacked
	/// vertically, which DrawHoverMarkers reads.
	/// </summary>
	public static Texture2 targetTexture = GameMain.LoadImageAsset("/gui2/target.png");

	public static Character GetActivePlayer()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	public static Character FindFirstPlayerOfTeam(int kind)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Clears IsInvisible on every occupied slot.
	/// </summary>
	public void ClearPlayerHighlights()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = false;
				if (i == (int)GameplayScreen.ClickCount)
				{
					GameHelper.LogDebugMessage("After Draw");
				}
			}
		}
	}

	public void RefreshLocalView()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	/// <summary>
	/// Queues a move of a monster toward (x, y) with move mode 0. The local position is remembered
	/// only when the monster index equals the local player slot.
	/// </summary>
	public void SetMonsterPosition(int index, short x, short y)
	{
		GameBoard.monsters[index].SavedX = x;
		GameBoard.monsters[index].LastY = y;
		GameBoard.monsters[index].IsMovingToTarget = true;
		GameBoard.monsters[index].MoveMode = 0;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.monsters[index].RememberPosition(x, y);
		}
	}

	/// <summary>
	/// Gives the player slot whose Id matches, or -1 when no slot matches.
	/// </summary>
	public static int IndexOfPlayerById(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			Character character = GameBoard.players[i];
			if (character != null)
			{
				if (character.Id == userId)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public static Character FindAnyPlayerById(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Id == userId)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public static Character GetLocalPlayerRef()
	{
		return GameBoard.players[(int)GameplayScreen.ClickCount];
	}

	public static Character GetMonsterById(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				if (GameBoard.monsters[i].Id == userId)
				{
					return GameBoard.monsters[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same as RenderMonsters, except that auto mode draws an icon 52 pixels left of and 18 pixels
	/// above the monster.
	/// </summary>
	public void DrawMonsterOverlays(UiDrawer g)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				GameBoard.monsters[i].DrawOverlay(g);
				if (GameplayScreen.IsAutoMode)
				{
					GameBoard.monsters[i].DrawIcon(g, (int)(GameBoard.monsters[i].PosX - 52), (int)(GameBoard.monsters[i].PosY - 18));
				}
			}
		}
	}

	public static Character GetPlayerOrNull(int index)
	{
		try
		{
			return GameBoard.players[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Flags each occupied player invisible. A player above 1 hit point is put in hit stun when its
	/// isActive equals flag and flag equals either Character.IsActive3 or Character.IsPaused.
	/// </summary>
	public void ApplyEffectsToAll(bool flag)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = true;
				if (GameBoard.players[i].CurrentBattlefield > 1)
				{
					if (GameBoard.players[i].isActive == Character.IsActive3 && flag == Character.IsActive3)
					{
						GameBoard.players[i].StartHitStun();
					}
					else if (GameBoard.players[i].isActive == Character.IsPaused && flag == Character.IsPaused)
					{
						GameBoard.players[i].StartHitStun();
					}
					if (i == (int)GameplayScreen.ClickCount)
					{
						GameHelper.LogErrorMessage("/gui2/function.png");
					}
				}
			}
		}
	}

	/// <summary>
	/// Creates the landing-slot and snapshot buffers with MaxSlots entries, so their indices line
	/// up with the player slots. AllocateSlotArrays, AllocateSlotBuffers and AllocateFrameBuffers
	/// do the same, and each call discards the buffers already held.
	/// </summary>
	public void AllocateBuffers()
	{
		GameBoard.slotX = new int[GameBoard.MaxSlots];
		GameBoard.slotY = new int[GameBoard.MaxSlots];
		GameBoard.slotIndex = new int[GameBoard.MaxSlots];
		GameBoard.snapshotX = new short[GameBoard.MaxSlots];
		GameBoard.snapshotY = new short[GameBoard.MaxSlots];
	}

	public void MovePlayer(int index, short dirX, short dirY)
	{
		GameBoard.players[index].SetDirection(dirX, dirY);
	}

	public bool IsTurnPending()
	{
		return GameBoard.activePlayerIndex != (int)GameplayScreen.ClickCount || true;
	}

	/// <summary>
	/// Unlike AddPlayer, starts at slot 0 and increments playerCount.
	/// </summary>
	public void AppendPlayer(Character player)
	{
		for (int i = 0; i < GameBoard.MaxSlots; i++)
		{
			if (GameBoard.players[i] == null)
			{
				GameBoard.players[i] = player;
				this.playerCount++;
				return;
			}
		}
	}

	public void RedrawLocalPlayer()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	public void RefreshLocalState()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	/// <summary>
	/// Every 2nd frame, steps a 10-step cycle. After the first reset, pulseOffset climbs from 1 to
	/// 6 over steps 0..5 and falls back to 2 by step 9, then restarts at 1.
	/// </summary>
	public void UpdatePulseSlow()
	{
		if (GameMain.FrameCounter % 2 == 0)
		{
			GameBoard.pulseStep++;
			if (GameBoard.pulseStep == 10)
			{
				GameBoard.pulseOffset = 0;
				GameBoard.pulseStep = 0;
			}
			if (GameBoard.pulseStep <= 5)
			{
				GameBoard.pulseOffset++;
			}
			else
			{
				GameBoard.pulseOffset--;
			}
		}
	}

	public bool IsSceneActive()
	{
		return GameBoard.activePlayerIndex != (int)GameplayScreen.ClickCount || true;
	}

	/// <summary>
	/// Every 2nd frame, advances bounceFrame through 0..5, then advances the idle animation of each
	/// occupied monster. Each monster's index is published in currentUnitIndex before its own call.
	/// </summary>
	public void AdvanceMonsterFrames()
	{
		if (GameMain.FrameCounter % 2 == 0)
		{
			GameBoard.bounceFrame++;
			if (GameBoard.bounceFrame > 5)
			{
				GameBoard.bounceFrame = 0;
			}
		}
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.monsters[i].AdvanceIdleAnimation();
			}
		}
	}

	public static Character GetHostPlayer()
	{
		return GameBoard.players[(int)GameplayScreen.ClickCount];
	}

	/// <summary>
	/// Runs the per-frame player update and collects landed players. The post-shot block runs only
	/// when the stage is paused and no advancing player is outside state 2.
	/// </summary>
	public void TickPlayersAndTurn()
	{
		if (this.turnTimeLeft > 1 && !GameMain.ServerScreen.IsMoving)
		{
			if (GameMain.FrameCounter % 3 == 0)
			{
				if (GameBoard.bounceFrame > 2)
				{
					GameBoard.bounceFrame = 0;
				}
			}
		}
		sbyte b = 0;
		bool flag = false;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				// currentUnitIndex is set first so code running inside Update can ask whether it
				// is handling the local unit.
				GameBoard.players[i].Update();
				if (GameBoard.players[i].HasLanded)
				{
					// Landed players are packed at the front of the slot buffers, so entries
					// 0..b-1 hold the slot and position of each landed player in slot order.
					GameBoard.slotIndex[(int)b] = i;
					GameBoard.slotX[(int)b] = GameBoard.players[i].PosX;
					GameBoard.slotY[(int)b] = GameBoard.players[i].PosY;
					b += 1;
				}
				if (GameBoard.players[i].IsAdvancing)
				{
					if (GameBoard.players[i].State != 2)
					{
						flag = true;
					}
				}
			}
		}
		this.UpdateBlinkPhase();
		if (StageController.IsPaused && !flag)
		{
			GameClient.GetInstance().SendShootResult();
			Character.IsScrolling = true;
			GameBoard.GetCurrentActivePlayer().isRotating = false;
			StageController.IsPaused = true;
			GameClient.GetInstance().SendHoleMap(BattleMap.effects);
		}
	}

	public void ResetLocalPlayer()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	/// <summary>
	/// Fills the first free slot from 0 upward without counting it, and drops the player when every
	/// slot is taken.
	/// </summary>
	public void EnqueuePlayer(Character player)
	{
		for (int i = 0; i < GameBoard.MaxSlots; i++)
		{
			if (GameBoard.players[i] == null)
			{
				GameBoard.players[i] = player;
				return;
			}
		}
	}

	/// <summary>
	/// Same as SetMonsterPosition, but with move mode 1.
	/// </summary>
	public void SetMonsterMoving(int index, short x, short y)
	{
		GameBoard.monsters[index].SavedX = x;
		GameBoard.monsters[index].LastY = y;
		GameBoard.monsters[index].IsMovingToTarget = true;
		GameBoard.monsters[index].MoveMode = 1;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.monsters[index].RememberPosition(x, y);
		}
	}

	/// <summary>
	/// Same as ApplyEffectsToAll, but clears IsInvisible and puts players above 0 hit points,
	/// rather than above 1, in hit stun.
	/// </summary>
	public void ApplyWinEffects(bool flag)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = false;
				if (GameBoard.players[i].CurrentBattlefield > 0)
				{
					if (GameBoard.players[i].isActive == Character.IsActive3 && flag == Character.IsActive3)
					{
						GameBoard.players[i].StartHitStun();
					}
					else if (GameBoard.players[i].isActive == Character.IsPaused && flag == Character.IsPaused)
					{
						GameBoard.players[i].StartHitStun();
					}
					if (i == (int)GameplayScreen.ClickCount)
					{
						GameHelper.LogDebugMessage("After Set Win");
					}
				}
			}
		}
	}

	public void UpdateLocalPlayer()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	public static Character SafeFindNpc(int index)
	{
		try
		{
			return GameBoard.monsters[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Advances idle animations for every occupied player slot, starting at slot 0.
	/// </summary>
	public void UpdatePlayersState()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].AdvanceIdleAnimation();
			}
		}
	}

	/// <summary>
	/// Copies each player's position into the snapshot arrays, which share the player slot indices,
	/// and writes -1 for each empty slot. Positions are narrowed to short. SnapshotPlayerArrays is
	/// the same.
	/// </summary>
	public static void SnapshotAllPlayers()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.snapshotX[i] = (short)GameBoard.players[i].PosX;
				GameBoard.snapshotY[i] = (short)GameBoard.players[i].PosY;
			}
			else
			{
				GameBoard.snapshotX[i] = -1;
				GameBoard.snapshotY[i] = -1;
			}
		}
	}

	/// <summary>
	/// Same as SetMonsterPosition: move mode 0, with a move toward the target.
	/// </summary>
	public void SetMonsterIdle(int index, short x, short y)
	{
		GameBoard.monsters[index].SavedX = x;
		GameBoard.monsters[index].LastY = y;
		GameBoard.monsters[index].IsMovingToTarget = true;
		GameBoard.monsters[index].MoveMode = 0;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.monsters[index].RememberPosition(x, y);
		}
	}

	public void RelocatePlayer(int index, short dirX, short dirY)
	{
		GameBoard.players[index].SetDirection(dirX, dirY);
	}

	public static Character GetCurrentPlayerRef()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	public bool IsSelectionPending()
	{
		return GameBoard.currentUnitIndex != (int)GameplayScreen.ClickCount || true;
	}

	public static Character GetSelectedMonsterRef()
	{
		if (GameScreen.ItemLayer >= GameBoard.monsters.Length)
		{
			return null;
		}
		return GameBoard.monsters[(int)GameScreen.ItemLayer];
	}

	public static Character FindMonsterByIdSafe(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				if (GameBoard.monsters[i].Id == userId)
				{
					return GameBoard.monsters[i];
				}
			}
		}
		return null;
	}

	public static Character FindPlayerByTeamSafe(int kind)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Adds the boss-info menu's length to activeCount and then empties that list, so calling it
	/// twice adds nothing the second time. ConfirmHostMenu does the same.
	/// </summary>
	public void ConfirmGemMenu(short[] values, short[] ids)
	{
		GameHelper.LogErrorMessage("Thấp");
		this.activeCount += GameMain.CharacterSelectScreen.BossInfoMenu.LengthOrZero();
		GameHelper.LogErrorMessage("Nạp ngọc");
		GameMain.CharacterSelectScreen.BossInfoMenu.EmptyList();
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameHelper.ReservedHookL(": " + i.ToString());
			}
		}
	}

	/// <summary>
	/// Every 3rd frame, advances an 88-step cycle. pulseOffset is raised only at step 1, so after
	/// the first pass it holds at 1. At step 89 it drops to 0 and is raised again to 1 in the same
	/// pass.
	/// </summary>
	public void TickTurnCounter()
	{
		if (GameMain.FrameCounter % 3 == 0)
		{
			GameBoard.pulseStep++;
			if (GameBoard.pulseStep == 89)
			{
				GameBoard.pulseOffset = 0;
				GameBoard.pulseStep = 1;
			}
			if (GameBoard.pulseStep <= 1)
			{
				GameBoard.pulseOffset++;
			}
		}
	}

	/// <summary>
	/// Despite walking the player array, this advances idle animations for occupied player slots
	/// from 1 upward, skipping slot 0. UpdatePlayersAll and UpdateMonstersRound are the same.
	/// </summary>
	public void UpdateMonstersState()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].AdvanceIdleAnimation();
			}
		}
	}

	/// <summary>
	/// True only for an occupied slot whose position collides with the current input. An empty slot
	/// or one out of range gives false.
	/// </summary>
	public static bool IsPlayerBlocked(sbyte index)
	{
		Character character = GameBoard.FindPlayerOrNull(index);
		return character != null && GameplayScreen.CurrentInput.IsCollidingWith(character.PosX, character.PosY);
	}

	public static void ResetPlayerSlots()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			GameBoard.players[i] = null;
		}
		RoomScreen.MapKind = 0;
	}

	/// <summary>
	/// Sets the current, saved and last coordinates all at once, so no move toward an earlier
	/// target remains. The local player also goes through SetPosition.
	/// </summary>
	public void PlacePlayer(int index, short x, short y)
	{
		GameBoard.players[index].PosX = (int)((short)x);
		GameBoard.players[index].PosY = (int)((short)y);
		GameBoard.players[index].SavedX = (int)((short)x);
		GameBoard.players[index].LastX = x;
		GameBoard.players[index].LastY = (int)((short)y);
		GameBoard.players[index].LastY2 = y;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.players[index].SetPosition(x, y);
		}
	}

	public void UpdatePlayersAll()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].AdvanceIdleAnimation();
			}
		}
	}

	/// <summary>
	/// Like ApplyWinEffects, but starts at slot 1 and sets IsInvisible.
	/// </summary>
	public void ApplyStopEffects(bool flag)
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = true;
				if (GameBoard.players[i].CurrentBattlefield > 0)
				{
					if (GameBoard.players[i].isActive == Character.IsActive3 && flag == Character.IsActive3)
					{
						GameBoard.players[i].StartHitStun();
					}
					else if (GameBoard.players[i].isActive == Character.IsPaused && flag == Character.IsPaused)
					{
						GameBoard.players[i].StartHitStun();
					}
					if (i == (int)GameplayScreen.ClickCount)
					{
						GameHelper.ReservedHookL("CANNOT STOP AUDIO WHEN STOPPING");
					}
				}
			}
		}
	}

	public static Character FindPlayerByKindAlt(int kind)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public static Character SafeGetNpcSlot(int index)
	{
		try
		{
			return GameBoard.monsters[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	public static Character FindMonsterBySpecies(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				if (GameBoard.monsters[i].Id == userId)
				{
					return GameBoard.monsters[i];
				}
			}
		}
		return null;
	}

	public void TeleportPlayer(int index, short dirX, short dirY)
	{
		GameBoard.players[index].SetDirection(dirX, dirY);
	}

	/// <summary>
	/// Same catch-all read as SafeGetPlayer: out of range gives null.
	/// </summary>
	public static Character FindPlayerOrNull(int index)
	{
		try
		{
			return GameBoard.players[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	public string GetPlayerNameSafe(int userId)
	{
		int i = 0;
		while (i < GameBoard.players.Length)
		{
			if (GameBoard.players[i] != null && GameBoard.players[i].Id == userId)
			{
				return GameBoard.players[i].Name;
			}
			i++;
		}
		return string.Empty;
	}

	/// <summary>
	/// True whenever the turn belongs to a slot other than the local one.
	/// </summary>
	public bool IsOpponentTurn()
	{
		return GameBoard.activePlayerIndex != (int)GameplayScreen.ClickCount;
	}

	public void AllocateSlotArrays()
	{
		GameBoard.slotX = new int[GameBoard.MaxSlots];
		GameBoard.slotY = new int[GameBoard.MaxSlots];
		GameBoard.slotIndex = new int[GameBoard.MaxSlots];
		GameBoard.snapshotX = new short[GameBoard.MaxSlots];
		GameBoard.snapshotY = new short[GameBoard.MaxSlots];
	}

	public static Character GetActivePlayerRef()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	public static void SnapshotPlayerArrays()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.snapshotX[i] = (short)GameBoard.players[i].PosX;
				GameBoard.snapshotY[i] = (short)GameBoard.players[i].PosY;
			}
			else
			{
				GameBoard.snapshotX[i] = -1;
				GameBoard.snapshotY[i] = -1;
			}
		}
	}

	public static Character GetSelectedMonsterOrNull()
	{
		if (GameScreen.ItemLayer >= GameBoard.monsters.Length)
		{
			return null;
		}
		return GameBoard.monsters[(int)GameScreen.ItemLayer];
	}

	/// <summary>
	/// Stores the target with move mode 1 but leaves IsMovingToTarget false, so no move is started
	/// here.
	/// </summary>
	public void SetMonsterHidden(int index, short x, short y)
	{
		GameBoard.monsters[index].SavedX = x;
		GameBoard.monsters[index].LastY = y;
		GameBoard.monsters[index].IsMovingToTarget = false;
		GameBoard.monsters[index].MoveMode = 1;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.monsters[index].RememberPosition(x, y);
		}
	}

	public bool IsSelectionLocked()
	{
		return GameBoard.currentUnitIndex == (int)GameplayScreen.ClickCount && false;
	}

	public static Character GetActivePlayerOrNull()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	public void AllocateSlotBuffers()
	{
		GameBoard.slotX = new int[GameBoard.MaxSlots];
		GameBoard.slotY = new int[GameBoard.MaxSlots];
		GameBoard.slotIndex = new int[GameBoard.MaxSlots];
		GameBoard.snapshotX = new short[GameBoard.MaxSlots];
		GameBoard.snapshotY = new short[GameBoard.MaxSlots];
	}

	public static bool IsPlayerFree(sbyte index)
	{
		Character character = GameBoard.GetPlayerOrNull((int)index);
		return character == null || (GameplayScreen.CurrentInput.IsCollidingWith(character.PosX, character.PosY) && false);
	}

	public static Character GetCurrentActivePlayer()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	/// <summary>
	/// Flags players from slot 1 upward invisible and logs a hint only for the local slot.
	/// </summary>
	public void ShowInventoryHint()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = true;
				if (i == (int)GameplayScreen.ClickCount)
				{
					GameHelper.LogErrorMessage("Vui lòng vào hành trang, chọn ngọc để đính vào vật phẩm");
				}
			}
		}
	}

	public static Character GetSelectedMonsterSafe()
	{
		if (GameScreen.ItemLayer >= GameBoard.monsters.Length)
		{
			return null;
		}
		return GameBoard.monsters[(int)GameScreen.ItemLayer];
	}

	public static Character GetCurrentPlayerSafe()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	/// <summary>
	/// Counts the turn timer down once per call while the server screen is not moving, and advances
	/// bounceFrame through 0..5 every 2nd frame. It then updates players the same way
	/// TickPlayersAndTurn does.
	/// </summary>
	public void TickBattle()
	{
		if (this.turnTimeLeft > 0 && !GameMain.ServerScreen.IsMoving)
		{
			this.turnTimeLeft--;
			if (GameMain.FrameCounter % 2 == 0)
			{
				GameBoard.bounceFrame++;
				if (GameBoard.bounceFrame > 5)
				{
					GameBoard.bounceFrame = 0;
				}
			}
		}
		sbyte b = 0;
		bool flag = false;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].Update();
				if (GameBoard.players[i].HasLanded)
				{
					GameBoard.slotIndex[(int)b] = i;
					GameBoard.slotX[(int)b] = GameBoard.players[i].PosX;
					GameBoard.slotY[(int)b] = GameBoard.players[i].PosY;
					b += 1;
				}
				if (GameBoard.players[i].IsAdvancing)
				{
					// Any advancing player outside state 5 keeps the shot open. When none remain
					// while the stage is paused, the result and hole map are sent, and the pause
					// is cleared so they go out only once.
					if (GameBoard.players[i].State != 5)
					{
						flag = true;
					}
				}
			}
		}
		this.UpdatePulseSlow();
		if (StageController.IsPaused && !flag)
		{
			GameClient.GetInstance().SendShootResult();
			Character.IsScrolling = false;
			GameBoard.GetActivePlayer().isRotating = false;
			StageController.IsPaused = false;
			GameClient.GetInstance().SendHoleMap(BattleMap.effects);
		}
	}

	public void ResetPlayerPosition(int index, short x, short y)
	{
		GameBoard.players[index].PosX = (int)((short)x);
		GameBoard.players[index].PosY = (int)((short)y);
		GameBoard.players[index].SavedX = (int)((short)x);
		GameBoard.players[index].LastX = x;
		GameBoard.players[index].LastY = (int)((short)y);
		GameBoard.players[index].LastY2 = y;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.players[index].SetPosition(x, y);
		}
	}

	/// <summary>
	/// Same as DrawMonsterOverlays, but places the icon at the offset DrawPlayers uses for player
	/// icons (-17, -67).
	/// </summary>
	public void RenderMonsterAll(UiDrawer g)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				GameBoard.monsters[i].DrawOverlay(g);
				if (GameplayScreen.IsAutoMode)
				{
					GameBoard.monsters[i].DrawIcon(g, (int)(GameBoard.monsters[i].PosX - 17), (int)(GameBoard.monsters[i].PosY - 67));
				}
			}
		}
	}

	/// <summary>
	/// Same as ApplyEffectsToAll, but clears IsInvisible.
	/// </summary>
	public void ApplyDataEffects(bool flag)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = false;
				if (GameBoard.players[i].CurrentBattlefield > 1)
				{
					if (GameBoard.players[i].isActive == Character.IsActive3 && flag == Character.IsActive3)
					{
						GameBoard.players[i].StartHitStun();
					}
					else if (GameBoard.players[i].isActive == Character.IsPaused && flag == Character.IsPaused)
					{
						GameBoard.players[i].StartHitStun();
					}
					if (i == (int)GameplayScreen.ClickCount)
					{
						GameHelper.LogErrorMessage("dataImage");
					}
				}
			}
		}
	}

	public void AllocateFrameBuffers()
	{
		GameBoard.slotX = new int[GameBoard.MaxSlots];
		GameBoard.slotY = new int[GameBoard.MaxSlots];
		GameBoard.slotIndex = new int[GameBoard.MaxSlots];
		GameBoard.snapshotX = new short[GameBoard.MaxSlots];
		GameBoard.snapshotY = new short[GameBoard.MaxSlots];
	}

	/// <summary>
	/// Runs the same player update as TickBattle without decrementing turnTimeLeft, and advances
	/// bounceFrame every 3rd frame. After a shot it leaves the active player rotating and scrolling
	/// on.
	/// </summary>
	public void TickPlayersAlt()
	{
		if (this.turnTimeLeft > 0 && !GameMain.ServerScreen.IsMoving)
		{
			if (GameMain.FrameCounter % 3 == 0)
			{
				GameBoard.bounceFrame++;
				if (GameBoard.bounceFrame > 5)
				{
					GameBoard.bounceFrame = 0;
				}
			}
		}
		sbyte b = 0;
		bool flag = false;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].Update();
				if (GameBoard.players[i].HasLanded)
				{
					GameBoard.slotIndex[(int)b] = i;
					GameBoard.slotX[(int)b] = GameBoard.players[i].PosX;
					GameBoard.slotY[(int)b] = GameBoard.players[i].PosY;
					b += 1;
				}
				if (GameBoard.players[i].IsAdvancing)
				{
					if (GameBoard.players[i].State != 5)
					{
						flag = true;
					}
				}
			}
		}
		this.TickTurnCounter();
		if (StageController.IsPaused && !flag)
		{
			GameClient.GetInstance().SendShootResult();
			Character.IsScrolling = true;
			GameBoard.GetActivePlayerRef().isRotating = true;
			StageController.IsPaused = false;
			GameClient.GetInstance().SendHoleMap(BattleMap.effects);
		}
	}

	public static Character FindMonsterByIdLoose(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				if (GameBoard.monsters[i].Id == userId)
				{
					return GameBoard.monsters[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Draws an edge marker for each player that is off-screen, not in state 5 and not
	/// attack-locked. Each call steps the animation through targetFrames 0, 1, 2, 1.
	/// </summary>
	public void DrawHoverMarkers(UiDrawer g)
	{
		this.targetFrameIndex++;
		if (this.targetFrameIndex > this.targetFrames.Length - 1)
		{
			this.targetFrameIndex = 0;
		}
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].State != 5)
				{
					if (!GameBoard.players[i].IsAttackLocked)
					{
						bool flag = true;
						int num = GameBoard.players[i].PosX;
						// The marker aims at the character's middle height, half a ChargeUnit
						// above PosY.
						int num2 = GameBoard.players[i].PosY - Character.ChargeUnit / 2;
						// X is clamped to [camera + 5, camera + width - 10]. The marker is
						// cancelled only when x needed no clamping and y is already inside its
						// band. With camera X 0 and width 800, a player at x 900 is drawn at x
						// 790.
						if (num < ActorController.PositionX + 5)
						{
							num = ActorController.PositionX + 5;
						}
						else if (num > ActorController.PositionX + GameScreen2.ScreenWidth - 10)
						{
							num = ActorController.PositionX + GameScreen2.ScreenWidth - 10;
						}
						else if (num2 > ActorController.PositionY + 20 && num2 < ActorController.PositionY + GameScreen2.ScreenHeight - 30)
						{
							flag = false;
						}
						// Y is clamped to [camera + 20, camera + height - 30]. An x that was
						// clamped above sits exactly on a bound, so the strict comparison keeps
						// the marker.
						if (num2 < ActorController.PositionY + 20)
						{
							num2 = ActorController.PositionY + 20;
						}
						else if (num2 > ActorController.PositionY + GameScreen2.ScreenHeight - 30)
						{
							num2 = ActorController.PositionY + GameScreen2.ScreenHeight - 30;
						}
						else if (num > ActorController.PositionX + 5 && num < ActorController.PositionX + GameScreen2.ScreenWidth - 10)
						{
							flag = false;
						}
						if (flag)
						{
							// The source rectangle is the 9x9 frame at y = 9 * frame, taken from
							// the vertically stacked target sheet.
							g.DrawSpriteScaledRotated(GameBoard.targetTexture, 0, 9 * this.targetFrames[this.targetFrameIndex], 9, 9, 0, num, num2, 3, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Empties slots 1 and up, keeping slot 0, and resets MapKind to 0. ClearOpponents does the
	/// same but sets MapKind to 1.
	/// </summary>
	public static void ClearPlayersExceptLocal()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			GameBoard.players[i] = null;
		}
		RoomScreen.MapKind = 0;
	}

	public string LookupPlayerName(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null && GameBoard.players[i].Id == userId)
			{
				return GameBoard.players[i].Name;
			}
		}
		return string.Empty;
	}

	public void FinishLocalPlayer()
	{
		GameBoard.players[(int)GameplayScreen.ClickCount].Reset();
	}

	public static Character FindPlayerByTeamOrNull(int kind)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Kind == kind)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public static bool CanPlayerAct(sbyte index)
	{
		Character character = GameBoard.FindPlayerOrNull((int)index);
		return character != null && (!GameplayScreen.CurrentInput.IsCollidingWith(character.PosX, character.PosY) || true);
	}

	/// <summary>
	/// Same as PlacePlayer, except that the local player goes through RememberPosition instead of
	/// SetPosition.
	/// </summary>
	public void SetPlayerSpawn(int index, short x, short y)
	{
		GameBoard.players[index].PosX = (int)((short)x);
		GameBoard.players[index].PosY = (int)((short)y);
		GameBoard.players[index].SavedX = (int)((short)x);
		GameBoard.players[index].LastX = x;
		GameBoard.players[index].LastY = (int)((short)y);
		GameBoard.players[index].LastY2 = y;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.players[index].RememberPosition(x, y);
		}
	}

	public void ConfirmHostMenu(short[] values, short[] ids)
	{
		GameHelper.LogDebugMessage("HERE 6");
		this.activeCount += GameMain.CharacterSelectScreen.BossInfoMenu.LengthOrZero();
		GameHelper.LogDebugMessage("HERE 7");
		GameMain.CharacterSelectScreen.BossInfoMenu.EmptyList();
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameHelper.LogDebugMessage("i player= " + i.ToString());
			}
		}
	}

	public string GetPlayerNameLoop(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null && GameBoard.players[i].Id == userId)
			{
				return GameBoard.players[i].Name;
			}
		}
		return string.Empty;
	}

	public static Character GetSelectedMonsterFromList()
	{
		if (GameScreen.ItemLayer >= GameBoard.monsters.Length)
		{
			return null;
		}
		return GameBoard.monsters[(int)GameScreen.ItemLayer];
	}

	public static Character GetLocalPlayerSlot()
	{
		return GameBoard.players[(int)GameplayScreen.ClickCount];
	}

	public void MarkPlayersVisible()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.players[i].IsInvisible = true;
				if (i == (int)GameplayScreen.ClickCount)
				{
					GameHelper.LogErrorMessage(" ??? isAvenger ");
				}
			}
		}
	}

	public bool IsLocalPlayerTurn()
	{
		return GameBoard.currentUnitIndex == (int)GameplayScreen.ClickCount;
	}

	public static Character GetLocalPlayerSlotRef()
	{
		return GameBoard.players[(int)GameplayScreen.ClickCount];
	}

	public static Character FindPlayerByIdExact(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Id == userId)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public void UpdateMonstersRound()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].AdvanceIdleAnimation();
			}
		}
	}

	public bool IsLocalTurnActive()
	{
		return GameBoard.activePlayerIndex == (int)GameplayScreen.ClickCount;
	}

	/// <summary>
	/// flag starts true and is cleared when any advancing player is outside state 1. So here the
	/// post-shot block runs when the stage is paused and such a player exists. bounceFrame runs
	/// only through 0..3.
	/// </summary>
	public void TickBattleWithFade()
	{
		if (this.turnTimeLeft > 0 && !GameMain.ServerScreen.IsMoving)
		{
			this.turnTimeLeft--;
			if (GameMain.FrameCounter % 3 == 0)
			{
				GameBoard.bounceFrame++;
				if (GameBoard.bounceFrame > 3)
				{
					GameBoard.bounceFrame = 0;
				}
			}
		}
		sbyte b = 0;
		bool flag = true;
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				GameBoard.currentUnitIndex = i;
				GameBoard.players[i].Update();
				if (GameBoard.players[i].HasLanded)
				{
					GameBoard.slotIndex[(int)b] = i;
					GameBoard.slotX[(int)b] = GameBoard.players[i].PosX;
					GameBoard.slotY[(int)b] = GameBoard.players[i].PosY;
					b += 1;
				}
				if (GameBoard.players[i].IsAdvancing)
				{
					if (GameBoard.players[i].State != 1)
					{
						flag = false;
					}
				}
			}
		}
		this.TickTurnCounter();
		if (StageController.IsPaused && !flag)
		{
			GameClient.GetInstance().SendShootResult();
			Character.IsScrolling = false;
			GameBoard.GetActivePlayerRef().isRotating = true;
			StageController.IsPaused = false;
			GameClient.GetInstance().SendHoleMap(BattleMap.effects);
		}
	}

	public static void ClearAllPlayersSafe()
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			GameBoard.players[i] = null;
		}
		RoomScreen.MapKind = 0;
	}

	public static Character PlayerAtOrNull(int index)
	{
		try
		{
			return GameBoard.players[index];
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	public static Character FindPlayerByIdLoose(int userId)
	{
		for (int i = 0; i < GameBoard.players.Length; i++)
		{
			if (GameBoard.players[i] != null)
			{
				if (GameBoard.players[i].Id == userId)
				{
					return GameBoard.players[i];
				}
			}
		}
		return null;
	}

	public static Character GetCurrentPlayerChecked()
	{
		if (GameBoard.players[(int)GameBoard.activePlayerIndex] != null)
		{
			return GameBoard.players[(int)GameBoard.activePlayerIndex];
		}
		return null;
	}

	/// <summary>
	/// Logs the old and new coordinates, then queues a move toward (x, y) with move mode 0. For the
	/// local player the target is also remembered.
	/// </summary>
	public void SetPlayerLastPosition(int index, short x, short y)
	{
		GameHelper.LogDebugMessage(string.Concat(new object[]
		{
			"LAST X= ",
			GameBoard.players[index].PosX,
			"nexx=  ",
			x,
			" Last y= ",
			GameBoard.players[index].PosY,
			"next y= ",
			y
		}));
		GameBoard.players[index].SavedX = x;
		GameBoard.players[index].LastY = y;
		GameBoard.players[index].IsMovingToTarget = true;
		GameBoard.players[index].MoveMode = 0;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.players[index].RememberPosition(x, y);
		}
	}

	/// <summary>
	/// Same as PlacePlayer.
	/// </summary>
	public void PlacePlayerInitial(int index, short x, short y)
	{
		GameBoard.players[index].PosX = (int)((short)x);
		GameBoard.players[index].PosY = (int)((short)y);
		GameBoard.players[index].SavedX = (int)((short)x);
		GameBoard.players[index].LastX = x;
		GameBoard.players[index].LastY = (int)((short)y);
		GameBoard.players[index].LastY2 = y;
		if (index == (int)GameplayScreen.ClickCount)
		{
			GameBoard.players[index].SetPosition(x, y);
		}
	}

	public static void ClearOpponents()
	{
		for (int i = 1; i < GameBoard.players.Length; i++)
		{
			GameBoard.players[i] = null;
		}
		RoomScreen.MapKind = 1;
	}

	public static Character FindMonsterByIdAny(int userId)
	{
		for (int i = 0; i < GameBoard.monsters.Length; i++)
		{
			if (GameBoard.monsters[i] != null)
			{
				if (GameBoard.monsters[i].Id == userId)
				{
					return GameBoard.monsters[i];
				}
			}
		}
		return null;
	}

	public bool IsAnimationLocked()
	{
		return GameBoard.currentUnitIndex == (int)GameplayScreen.ClickCount && false;
	}

	/// <summary>
	/// Not read or written by any method in this class.
	/// </summary>
	public static int pendingSpawnId;

	/// <summary>
	/// Player slots, indexed 0..MaxSlots-1. Null means empty.
	/// </summary>
	public static Character[] players = new Character[GameBoard.MaxSlots];

	public static Character[] monsters = new Character[GameBoard.MaxSlots];

	/// <summary>
	/// Landed-player buffers filled by the tick methods. Only the leading entries written in the
	/// current tick are meaningful.
	/// </summary>
	public static int[] slotX;

	public static int[] slotY;

	public static int[] slotIndex;

	/// <summary>
	/// Slot index of the player whose turn it is. It is set by BeginPlayerTurn.
	/// </summary>
	public static sbyte activePlayerIndex = 0;

	/// <summary>
	/// Slot of the unit currently being updated, published by the update loops.
	/// </summary>
	public static int currentUnitIndex = 0;

	public static short[] snapshotX;

	public static short[] snapshotY;

	/// <summary>
	/// Counts occupied slots from SetupInitialPlayers and AppendPlayer. activeCount starts from it
	/// and grows with the menu confirmations.
	/// </summary>
	public int playerCount = 0;

	public int activeCount = 0;

	/// <summary>
	/// Frame sequence for the target marker, played forward then back.
	/// </summary>
	private int[] targetFrames = new int[]
	{
		0,
		1,
		2,
		1
	};

	/// <summary>
	/// The pulse methods share pulseStep and pulseOffset, so running more than one of them in a
	/// frame mixes their cycles.
	/// </summary>
	public static int pulseStep = 0;

	public static int pulseOffset = 0;

	private int targetFrameIndex = 0;

	/// <summary>
	/// Set to 100 by BeginPlayerTurn and counted down by TickBattle and TickBattleWithFade. While
	/// it is above 0, DrawPlayers shows the turn marker.
	/// </summary>
	public int turnTimeLeft = 0;

	/// <summary>
	/// Bob offset in pixels for the turn marker, cycled by the tick methods and
	/// AdvanceMonsterFrames.
	/// </summary>
	public static int bounceFrame = 0;

	private bool turnAnnounced = false;
}
