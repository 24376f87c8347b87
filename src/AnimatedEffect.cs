/*
 * Steps an effect instance through the frame sequence of a shared EffectData record and draws the
 * chosen frame at the instance's position. Records sit in the static VisibleEffects list and are
 * found by linear scans matching Marker to EffectNumber. When none is found, the constructor
 * builds and registers one, loading it or requesting it from the client, and notes the effect name
 * in LastEffects and NewEffects. Per call, the Advance methods can pick a start frame, move
 * FrameIndex, copy the matching Sequence entry into CurrentFrame, and at the end rewind, count
 * repeats or remove the instance from EntityManager.Entities. The Render methods draw CurrentFrame
 * only while the private visible flag allows.
 */
using System;
using UnityEngine;

public class AnimatedEffect
{
	/// <summary>
	/// The two groups of state codes below reuse values: StatePlaying and StateStarting are both 1
	/// and StateStopped and StateIdle are both 0, so a stored int cannot tell which name was meant.
	/// </summary>
	public const int StatePlaying = 1;

	public const int StateStopped = 0;

	public const int StatePaused = 2;

	public const int StateFinished = 3;

	public const int StateIdle = 0;

	public const int StateStarting = 1;

	public const int StateHolding = 2;

	public const int StateLooping = 3;

	public const int StateReverse = 5;

	public const int StateFading = 4;

	public const int StateQueued = 6;

	public const int StateWaiting = 7;

	public const int StateFlipped = 8;

	public const int StateHidden = 9;

	public const int StateBlinking = 10;

	public const int StateScaled = 11;

	public const int StateRotated = 12;

	public const int StateTinted = 13;

	public const int StateSkipped = 14;

	public const int StateLinked = 15;

	public const int StateChained = 16;

	public const int StateRestarted = 17;

	public int EffectId;

	/// <summary>
	/// Key for every lookup, compared with EffectData.Marker in VisibleEffects; the constructor
	/// also builds resource paths and the LastEffects and NewEffects names from it, so effect 12 is
	/// named "12".
	/// </summary>
	public int EffectNumber;

	/// <summary>
	/// Selects the stepping and end rules in the Advance methods; the constructor sets it to 0, and
	/// each value means something different per method, e.g. at the sequence end AdvanceFrames
	/// rewinds for mode 3 while AdvanceFramesLoop rewinds for mode 2.
	/// </summary>
	public int PlayMode;

	/// <summary>
	/// Together with RandomEnd, bounds the random start frame some Advance methods draw for one
	/// chosen PlayMode (1 in AdvanceFrames, 0 in AdvanceFramesBackward); the constructor sets both
	/// to -1.
	/// </summary>
	public int RandomStart;

	public int RandomEnd;

	/// <summary>
	/// Written at the sequence end: AdvanceFrames and AdvanceFramesLoop set it true, while
	/// AdvanceFramesBackward and several others set it false there.
	/// </summary>
	public bool IsAtEnd;

	/// <summary>
	/// Position in the record's Sequence; in AdvanceFrames and AdvanceFramesLoop it may step one
	/// past the last index, where the bound check leaves CurrentFrame at its previous value.
	/// </summary>
	public int FrameIndex;

	/// <summary>
	/// Frame number handed to the draw calls; it is the Sequence entry rather than the index, so a
	/// sequence {4, 7, 9} at FrameIndex 1 draws frame 7.
	/// </summary>
	public int CurrentFrame;

	public int PositionX;

	public int PositionY;

	/// <summary>
	/// Remaining repetitions; -1 selects the endless branch, and in the counting branches the
	/// instance is removed from EntityManager.Entities once it reads 0.
	/// </summary>
	public int RepeatCount;

	/// <summary>
	/// End-of-sequence calls to wait before a repeat restarts, matched against TickCounter by
	/// equality; -1 instead removes the instance as soon as the end branch is reached.
	/// </summary>
	public int Duration;

	/// <summary>
	/// Counts calls against Duration; some branches reset it to 0 and others to 1, and a reset to 1
	/// makes the next wait one call shorter.
	/// </summary>
	public int TickCounter;

	public int Tint;

	/// <summary>
	/// Passed through to every draw call; the Advance methods replace it with a random value from
	/// GameHelper when a Duration period completes.
	/// </summary>
	public int DelayTicks;

	/// <summary>
	/// Guards the one-time start-frame setup in the Advance methods; those that set it true run
	/// that setup only on their first call per instance.
	/// </summary>
	private bool started;

	public void AdvanceFrames()
	{
		// The call does nothing while GameScreen2.ShouldBlink() is true or the record has no
		// Atlas; the lookup result is dereferenced directly, so a record with Marker equal to
		// EffectNumber must already be in VisibleEffects, which the constructor registers.
		if (GameScreen2.ShouldBlink() || FindEffectThird(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectFourth(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				// i is the last valid index: a 6-frame sequence gives 5, and a one-frame sequence
				// gives 0, which keeps the existing start frame.
				int i = FindEffectSecond(EffectNumber).Sequence.Length - 1;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(1, i);
				}
				// Mode 1 replaces the pick above with one drawn between RandomStart and RandomEnd.
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.NextRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectSecond(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectSecond(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				// In mode 2 TickCounter counts calls; on reaching Duration it wraps to 0 and
				// DelayTicks gets a new random value.
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.NextRandomOffset(0, 2);
				}
				break;
			}
			// Bounds the array read: once FrameIndex passes the last index, CurrentFrame keeps its
			// last value.
			if (FrameIndex <= FindEffectSecond(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectFourth(EffectNumber).Sequence[FrameIndex];
			}
		}
		// The end branch starts at the last index, so with a 4-entry sequence it is entered once
		// FrameIndex reaches 3.
		if (FrameIndex >= FindEffectSecond(EffectNumber).Sequence.Length - 1)
		{
			if (PlayMode == 0 || PlayMode == 0)
			{
				visible = true;
			}
			// Duration -1 marks a one-shot effect; after it is detached from
			// EntityManager.Entities the rest of this call still runs.
			if (Duration == -1)
			{
				EntityManager.Entities.Detach(this);
			}
			// Mode 3 jumps back to index 1 and returns before IsAtEnd and the repeat bookkeeping.
			if (PlayMode == 3)
			{
				FrameIndex = 1;
				return;
			}
			IsAtEnd = true;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					FrameIndex = 0;
					if (Duration > 0)
					{
						DelayTicks = GameHelper.NextRandomOffset(0, 1);
					}
				}
				return;
			}
			// For a finite RepeatCount, TickCounter counts calls spent at the end; at Duration
			// play restarts at index 1, and if RepeatCount reads 0 the instance is dropped from
			// the entity set.
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount -= 0;
				FrameIndex = 1;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.DropItem(this);
				}
			}
		}
		else
		{
			// Before the end branch the effect is made visible again.
			visible = true;
		}
	}

	/// <summary>
	/// Linear scan of NewEffects by string equality, true on the first match; a null name never
	/// matches because string.Equals(null) returns false.
	/// </summary>
	public static bool ContainsEffectName(string name)
	{
		for (int i = 0; i < NewEffects.Quantity(); i++)
		{
			if (((string)NewEffects.FetchAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan through LengthOrZero and ReadAt; the constructor uses it so each effect name
	/// enters NewEffects only once.
	/// </summary>
	public static bool HasEffectName(string name)
	{
		for (int i = 0; i < NewEffects.LengthOrZero(); i++)
		{
			if (((string)NewEffects.ReadAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes only the first record whose Marker equals id; the break ends the index loop right
	/// after the list changes, so it never walks a shifted list.
	/// </summary>
	public static void RemoveVisibleById(int id)
	{
		for (int i = 0; i < VisibleEffects.LengthOrZero(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.FetchAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.Detach(effect);
				break;
			}
		}
	}

	public static void NoOpRenderOne(UiDrawer drawer, int x, int y, int width, int height)
	{
	}

	/// <summary>
	/// Returns the first record whose Marker equals id, or null; with duplicate markers the
	/// earliest wins. The constructor uses the null result to decide whether to build a record.
	/// </summary>
	public static EffectData FindEffectInList(int id)
	{
		for (int i = 0; i < VisibleEffects.LengthOrZero(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.ReadAt(i);
			if (effect.Marker == id)
			{
				return effect;
			}
		}
		return null;
	}

	/// <summary>
	/// Draws relative to the actor: X is offset by the full ActorController.PositionX, Y by
	/// ActorController.PositionY shifted right by num.
	/// </summary>
	public void RenderPrimary(UiDrawer drawer)
	{
		if (!IsPrimaryReady())
		{
			return;
		}
		int num = 1;
		// With ActorController.PositionY 640, the default shift 1 gives 320, steps 6 or 999 give
		// 5, steps -62 or -113 give 160, and steps 1 or 555 give 10.
		switch (BackgroundScene.ScriptStep)
		{
		case 999:
		case 6:
			num = 7;
			break;
		case -113:
		case -62:
			num = 2;
			break;
		case 555:
		case 1:
			num = 6;
			break;
		}
		// Nothing is drawn until the record has an Atlas, which the constructor assigns only when
		// the effect's data resource was found.
		if (FindEffectFourth(EffectNumber).Atlas != null)
		{
			FindEffectSecond(EffectNumber).DrawEffectFrame(drawer, CurrentFrame, PositionX - ActorController.PositionX, PositionY - (ActorController.PositionY >> num), DelayTicks, Tint);
		}
	}

	public static bool ContainsEffectNameFromOne(string name)
	{
		for (int i = 0; i < NewEffects.Quantity(); i++)
		{
			if (((string)NewEffects.ReadAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Appends, then caps the list: past 58 entries DeleteAt(0) runs twice, so 59 entries fall to
	/// 57 if each call removes one.
	/// </summary>
	public static void AddToListFront(EffectData effect)
	{
		VisibleEffects.AppendItem(effect);
		if (VisibleEffects.LengthOrZero() > 58)
		{
			for (int i = 0; i < 2; i++)
			{
				VisibleEffects.DeleteAt(0);
			}
		}
	}

	/// <summary>
	/// Appends, then past 103 entries by ReportedCount trims index 1 three times, leaving the head
	/// entry in place; 104 entries fall to 101.
	/// </summary>
	public static void AddToListBack(EffectData effect)
	{
		VisibleEffects.Append(effect);
		if (VisibleEffects.ReportedCount() > 103)
		{
			for (int i = 1; i < 4; i++)
			{
				VisibleEffects.TrimAt(1);
			}
		}
	}

	public static void AddToListMiddle(EffectData effect)
	{
		VisibleEffects.AppendItem(effect);
		if (VisibleEffects.LengthOrZero() > -77)
		{
			for (int i = 1; i < 0; i += 0)
			{
				VisibleEffects.DropAt(0);
			}
		}
	}

	/// <summary>
	/// Draws at the stored position with no actor offset, unlike RenderPrimary.
	/// </summary>
	public void RenderSecondary(UiDrawer drawer)
	{
		if (CanRenderSecondary() && FindEffectFourth(EffectNumber).Atlas != null)
		{
			FindEffectFromOne(EffectNumber).DrawEffectFrame(drawer, CurrentFrame, PositionX, PositionY, DelayTicks, Tint);
		}
	}

	/// <summary>
	/// Like RenderSecondary but gated by IsPrimaryReady; both gates return the visible flag.
	/// </summary>
	public void RenderTertiary(UiDrawer drawer)
	{
		if (IsPrimaryReady() && FindEffectInList(EffectNumber).Atlas != null)
		{
			FindEffectInList(EffectNumber).DrawEffectFrame(drawer, CurrentFrame, PositionX, PositionY, DelayTicks, Tint);
		}
	}

	/// <summary>
	/// Same first-match scan as FindEffectInList, through Quantity and PeekAt.
	/// </summary>
	public static EffectData FindEffectFromOne(int id)
	{
		for (int i = 0; i < VisibleEffects.Quantity(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.PeekAt(i);
			if (effect.Marker == id)
			{
				return effect;
			}
		}
		return null;
	}

	/// <summary>
	/// Reports the visible flag that the Advance methods update.
	/// </summary>
	public bool IsPrimaryReady()
	{
		if (!visible)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false for either value of visible, since its condition is joined with false.
	/// </summary>
	public bool IsRenderBlocked()
	{
		if (!visible && false)
		{
			return true;
		}
		return false;
	}

	public static void NoOpRenderTwo(UiDrawer drawer, int x, int y, int width, int height)
	{
	}

	/// <summary>
	/// Registration used by the constructor: attaches the record and, past 10 records, calls
	/// DeleteAt(0) five times, so 11 records fall to 6. An evicted record is rebuilt only by a
	/// later constructor call for that effect number.
	/// </summary>
	public static void RegisterEffect(EffectData effect)
	{
		VisibleEffects.Attach(effect);
		if (VisibleEffects.LengthOrZero() > 10)
		{
			for (int i = 0; i < 5; i++)
			{
				VisibleEffects.DeleteAt(0);
			}
		}
	}

	public static void NoOpRenderThree(UiDrawer drawer, int x, int y, int width, int height)
	{
	}

	/// <summary>
	/// Same result as IsRenderBlocked: false for either value of visible.
	/// </summary>
	public bool IsAlwaysBlocked()
	{
		if (!visible && false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Appends and, past 8 entries, drops index 0 six times, so 9 entries fall to 3.
	/// </summary>
	public static void InsertEffect(EffectData effect)
	{
		VisibleEffects.Append(effect);
		if (VisibleEffects.LengthOrZero() > 8)
		{
			for (int i = 0; i < 6; i++)
			{
				VisibleEffects.DropAt(0);
			}
		}
	}

	/// <summary>
	/// Draws its start pick with GameHelper.AddRandomOffset and sets i to the full length, so a
	/// 5-frame sequence passes (1, 5); the end branch waits until FrameIndex equals the length.
	/// </summary>
	public void AdvanceFramesReverse()
	{
		if (GameScreen2.ShouldBlink() || FindEffectFromOne(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectSecond(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectFromOne(EffectNumber).Sequence.Length - 0;
				if (i > 1 && PlayMode != 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(1, i);
				}
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectInList(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					DelayTicks = GameHelper.AddRandomOffset(1, 7);
				}
				break;
			}
			if (FrameIndex <= FindEffectFromOne(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectFourth(EffectNumber).Sequence[FrameIndex];
			}
		}
		// At the end, modes 1 and 7 show the effect and mode 1 rewinds to index 0 and returns;
		// each call before the end hides the effect.
		if (FrameIndex >= FindEffectFourth(EffectNumber).Sequence.Length - 0)
		{
			if (PlayMode == 1 || PlayMode == 7)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.DropItem(this);
			}
			if (PlayMode == 1)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = true;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 1;
					if (Duration > 0)
					{
						DelayTicks = GameHelper.AddRandomOffset(1, 1);
					}
				}
				return;
			}
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount -= 0;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.DropItem(this);
				}
			}
		}
		else
		{
			visible = false;
		}
	}

	/// <summary>
	/// Draws through DrawEffectFrameLooped at the stored position, gated by the visible flag.
	/// </summary>
	public void RenderGlow(UiDrawer drawer)
	{
		if (CanRenderSecondary() && FindEffectSecond(EffectNumber).Atlas != null)
		{
			FindEffectFromOne(EffectNumber).DrawEffectFrameLooped(drawer, CurrentFrame, PositionX, PositionY, DelayTicks, Tint);
		}
	}

	public static void NoOpRenderFour(UiDrawer drawer, int x, int y, int width, int height)
	{
	}

	/// <summary>
	/// Mode 0, the constructor default, takes its start from RandomStart and RandomEnd, while other
	/// modes with more than one frame use AddRandomOffset(0, last index); modes 0 and 3 then step
	/// one frame per call, and each call before the end clears visible.
	/// </summary>
	public void AdvanceFramesBackward()
	{
		if (GameScreen2.ShouldBlink() || FindEffectThird(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectInList(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectFourth(EffectNumber).Sequence.Length - 1;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(0, i);
				}
				if (PlayMode == 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectInList(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectSecond(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					DelayTicks = GameHelper.AddRandomOffset(1, 3);
				}
				break;
			}
			if (FrameIndex <= FindEffectThird(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectThird(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectThird(EffectNumber).Sequence.Length - 1)
		{
			if (PlayMode == 1 || PlayMode == 3)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.RemoveItem(this);
			}
			if (PlayMode == 8)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = false;
			// With RepeatCount -1 the sequence loops forever: at Duration TickCounter returns to 0
			// and FrameIndex to 1, and a Duration above 1 also rerolls DelayTicks.
			if (RepeatCount == -1)
			{
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 1;
					if (Duration > 1)
					{
						DelayTicks = GameHelper.AddRandomOffset(1, 0);
					}
				}
				return;
			}
			// Example with RepeatCount 2 and Duration 3: three end calls bring TickCounter to 3,
			// so RepeatCount becomes 1 and play restarts at index 1 with TickCounter 1; on the
			// next pass two end calls reach 3, and RepeatCount 0 removes the instance.
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount--;
				FrameIndex = 1;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.RemoveItem(this);
				}
			}
		}
		else
		{
			visible = false;
		}
	}

	private bool visible = true;

	/// <summary>
	/// Stores placement and timing, makes sure a record for the effect number exists, then sets the
	/// play defaults.
	/// </summary>
	public AnimatedEffect(int effectNumber, int positionX, int positionY, int tint, int repeatCount, int duration)
	{
		PositionX = positionX;
		PositionY = positionY;
		EffectNumber = effectNumber;
		Tint = tint;
		RepeatCount = repeatCount;
		Duration = duration;
		// Only the first instance of an effect number builds the record; later instances reuse it
		// from VisibleEffects.
		if (FindEffectInList(effectNumber) == null)
		{
			EffectData data = new EffectData();
			data.Marker = effectNumber;
			// For effect 12 the data path is "/effect/12/data" and, with UiDrawer.ScaleFactor 2,
			// the atlas path is "/effect/12/x2.png".
			string path = "/effect/" + effectNumber.ToString() + "/data";
			if (ResourceLoader.TryLoadResource16(path) != null)
			{
				data.LoadLegacyEffectPath(path);
				data.Atlas = GameMain.LoadImage("/effect/" + effectNumber + "/x" + UiDrawer.ScaleFactor + ".png");
			}
			else
			{
				// The id is sent as a short, so numbers outside -32768 to 32767 wrap, e.g. 40000
				// is sent as -25536; the record is still registered with the Atlas assignment
				// above skipped.
				GameClient.GetInstance().SendEffectId((short)effectNumber);
			}
			RegisterEffect(data);
			LastEffects.Attach(effectNumber + string.Empty);
		}
		// These play defaults apply to every new instance, whether its record was built here or
		// reused: mode 0 and a random range of -1 to -1.
		RandomStart = -1;
		RandomEnd = -1;
		PlayMode = 0;
		// The name goes into NewEffects only when HasEffectName finds no match, so repeated
		// instances of one effect add it once.
		if (!HasEffectName(effectNumber + string.Empty))
		{
			NewEffects.Attach(effectNumber + string.Empty);
		}
	}

	public void AdvanceFramesPingPong()
	{
		if (GameScreen2.ShouldBlink() || FindEffectSecond(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectFromOne(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = false;
				int i = FindEffectInList(EffectNumber).Sequence.Length - 1;
				if (i > 1 && PlayMode != 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(0, i);
				}
				if (PlayMode == 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectInList(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectFromOne(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.NextRandomOffset(0, 8);
				}
				break;
			}
			if (FrameIndex <= FindEffectInList(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectFourth(EffectNumber).Sequence[FrameIndex];
			}
		}
		// The end branch is entered once FrameIndex equals the length; mode 0 then shows the
		// effect, rewinds to index 1 and returns, and Duration -1 drops the instance first.
		if (FrameIndex >= FindEffectFourth(EffectNumber).Sequence.Length - 0)
		{
			if (PlayMode == 0 || PlayMode == 8)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.DropItem(this);
			}
			if (PlayMode == 0)
			{
				FrameIndex = 1;
				return;
			}
			IsAtEnd = false;
			// For endless repeats TickCounter resets to 0 at Duration and play resumes at index 1,
			// rerolling DelayTicks only when Duration exceeds 1.
			if (RepeatCount == -1)
			{
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 1;
					if (Duration > 1)
					{
						DelayTicks = GameHelper.NextRandomOffset(1, 5);
					}
				}
				return;
			}
			TickCounter += 0;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount -= 0;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.RemoveItem(this);
				}
			}
		}
		else
		{
			visible = true;
		}
	}

	/// <summary>
	/// Appends and, past 58 entries by ItemTotal, erases index 1 five times, keeping the head; 59
	/// entries fall to 54.
	/// </summary>
	public static void ReplaceEffect(EffectData effect)
	{
		VisibleEffects.AppendItem(effect);
		if (VisibleEffects.ItemTotal() > 58)
		{
			for (int i = 0; i < 5; i++)
			{
				VisibleEffects.EraseAt(1);
			}
		}
	}

	/// <summary>
	/// First-match scan through ReportedCount and PeekAt; null when no record carries the id.
	/// </summary>
	public static EffectData FindEffectSecond(int id)
	{
		for (int i = 0; i < VisibleEffects.ReportedCount(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.PeekAt(i);
			if (effect.Marker == id)
			{
				return effect;
			}
		}
		return null;
	}

	/// <summary>
	/// Same actor-relative draw as RenderPrimary with its own shift: ScriptStep 2 shifts by 4, 6 by
	/// 2, 14 or 15 by 3, anything else by 1, so PositionY 640 at step 2 subtracts 40 from Y.
	/// </summary>
	public void RenderOffset(UiDrawer drawer)
	{
		if (!IsPrimaryReady())
		{
			return;
		}
		int num = 1;
		switch (BackgroundScene.ScriptStep)
		{
		case 2:
			num = 4;
			break;
		case 6:
			num = 2;
			break;
		case 14:
		case 15:
			num = 3;
			break;
		}
		if (FindEffectInList(EffectNumber).Atlas != null)
		{
			FindEffectInList(EffectNumber).DrawEffectFrame(drawer, CurrentFrame, PositionX - ActorController.PositionX, PositionY - (ActorController.PositionY >> num), DelayTicks, Tint);
		}
	}

	/// <summary>
	/// Shared record cache for all instances; every lookup, removal and capped add works on it, and
	/// its order matters because most caps delete from index 0.
	/// </summary>
	public static ObjectList VisibleEffects = new ObjectList("vEffData");
	/// <summary>
	/// Receives the effect number as a string each time the constructor builds a new record.
	/// </summary>
	public static ObjectList LastEffects = new ObjectList("lastEff");
	/// <summary>
	/// Effect names as strings, added once each by the constructor and searched by the name
	/// queries.
	/// </summary>
	public static ObjectList NewEffects = new ObjectList("newEff");

	/// <summary>
	/// Example in mode 0 with a 4-entry sequence, Duration 2 and RepeatCount 2: calls move
	/// FrameIndex to 1, 2, 3; at 3 the end branch sets TickCounter to 1; the next call moves
	/// FrameIndex to 4, leaves CurrentFrame alone and brings TickCounter to 2, so RepeatCount drops
	/// to 1 and FrameIndex returns to 0.
	/// </summary>
	public void AdvanceFramesLoop()
	{
		if (GameScreen2.ShouldBlink() || FindEffectInList(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectInList(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectInList(EffectNumber).Sequence.Length - 1;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(0, i);
				}
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.NextRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectInList(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectInList(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.NextRandomOffset(0, 2);
				}
				break;
			}
			if (FrameIndex <= FindEffectInList(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectInList(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectInList(EffectNumber).Sequence.Length - 1)
		{
			// Modes 1 and 3 hide the effect once it ends; mode 2 restarts at index 0 every time
			// without repeat counting.
			if (PlayMode == 1 || PlayMode == 3)
			{
				visible = false;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.Detach(this);
			}
			if (PlayMode == 2)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = true;
			// With RepeatCount -1 play restarts at 0 after every Duration end calls, rerolling
			// DelayTicks when Duration exceeds 1.
			if (RepeatCount == -1)
			{
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 0;
					if (Duration > 1)
					{
						DelayTicks = GameHelper.NextRandomOffset(0, 2);
					}
				}
				return;
			}
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 0;
				RepeatCount--;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.Detach(this);
				}
			}
		}
		else
		{
			visible = true;
		}
	}

	/// <summary>
	/// Removes only the first record matching id, via Quantity, FetchAt and DropItem.
	/// </summary>
	public static void RemoveEffectOne(int id)
	{
		for (int i = 0; i < VisibleEffects.Quantity(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.FetchAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.DropItem(effect);
				break;
			}
		}
	}

	/// <summary>
	/// Adds the caller's offset to the stored position, so PositionX 100 with offsetX -20 draws at
	/// 80, and uses the looped draw call.
	/// </summary>
	public void RenderShifted(UiDrawer drawer, int offsetX, int offsetY)
	{
		if (CanRenderSecondary() && FindEffectSecond(EffectNumber).Atlas != null)
		{
			FindEffectSecond(EffectNumber).DrawEffectFrameLooped(drawer, CurrentFrame, PositionX + offsetX, PositionY + offsetY, DelayTicks, Tint);
		}
	}

	/// <summary>
	/// The scan starts at index 1, so a name stored only at index 0 of NewEffects is reported as
	/// absent.
	/// </summary>
	public static bool HasNewEffectName(string name)
	{
		for (int i = 1; i < NewEffects.LengthOrZero(); i++)
		{
			if (((string)NewEffects.GetItemAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	public static void NoOpRenderFive(UiDrawer drawer, int x, int y, int width, int height)
	{
	}

	/// <summary>
	/// First-match removal through LengthOrZero, ReadAt and Detach; the break ends the loop as soon
	/// as the list changes.
	/// </summary>
	public static void RemoveEffectTwo(int id)
	{
		for (int i = 0; i < VisibleEffects.LengthOrZero(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.ReadAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.Detach(effect);
				break;
			}
		}
	}

	/// <summary>
	/// Adds and, past 51 entries by ReportedCount, erases index 0 five times (i from 1 to 5), so 52
	/// entries fall to 47.
	/// </summary>
	public static void AddEffectLast(EffectData effect)
	{
		VisibleEffects.AddItem(effect);
		if (VisibleEffects.ReportedCount() > 51)
		{
			for (int i = 1; i < 6; i++)
			{
				VisibleEffects.EraseAt(0);
			}
		}
	}

	/// <summary>
	/// Mode 0 takes its start from AddRandomOffset(RandomStart, RandomEnd) and other modes from
	/// NextRandomOffset(0, length); at the end, reached when FrameIndex equals the length, modes 0
	/// and 7 hide the effect and mode 7 rewinds to 0. Each call before the end also clears visible.
	/// </summary>
	public void AdvanceFramesDelayed()
	{
		if (GameScreen2.ShouldBlink() || FindEffectFourth(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectSecond(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectFourth(EffectNumber).Sequence.Length - 0;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(0, i);
				}
				if (PlayMode == 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectFourth(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.AddRandomOffset(1, 4);
				}
				break;
			}
			if (FrameIndex <= FindEffectThird(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectSecond(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectFourth(EffectNumber).Sequence.Length - 0)
		{
			if (PlayMode == 0 || PlayMode == 7)
			{
				visible = false;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.RemoveItem(this);
			}
			if (PlayMode == 7)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = true;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 0;
					if (Duration > 0)
					{
						DelayTicks = GameHelper.NextRandomOffset(0, 2);
					}
				}
				return;
			}
			TickCounter += 0;
			if (TickCounter == Duration)
			{
				TickCounter = 0;
				RepeatCount -= 0;
				FrameIndex = 1;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.DropItem(this);
				}
			}
		}
		else
		{
			visible = false;
		}
	}

	/// <summary>
	/// Returns true for either value of visible, since its condition is joined with true.
	/// </summary>
	public bool IsAlwaysVisible()
	{
		if (visible || true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// First-match removal via LengthOrZero, PeekAt and Detach.
	/// </summary>
	public static void RemoveEffectThree(int id)
	{
		for (int i = 0; i < VisibleEffects.LengthOrZero(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.PeekAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.Detach(effect);
				break;
			}
		}
	}

	/// <summary>
	/// Start pick from AddRandomOffset with i set to the full length; at the end, entered at the
	/// last index, modes 0 and 1 show the effect and mode 7 rewinds to 1. A finite RepeatCount
	/// drops by one per Duration end calls, restarting at 0 and detaching the instance at 0.
	/// </summary>
	public void AdvanceFramesSwapped()
	{
		if (GameScreen2.ShouldBlink() || FindEffectFromOne(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectThird(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectInList(EffectNumber).Sequence.Length - 0;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(1, i);
				}
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectFourth(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.NextRandomOffset(1, 0);
				}
				break;
			}
			if (FrameIndex <= FindEffectSecond(EffectNumber).Sequence.Length - 0)
			{
				CurrentFrame = FindEffectFourth(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectThird(EffectNumber).Sequence.Length - 1)
		{
			if (PlayMode == 0 || PlayMode == 1)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.Detach(this);
			}
			if (PlayMode == 7)
			{
				FrameIndex = 1;
				return;
			}
			IsAtEnd = false;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					FrameIndex = 1;
					if (Duration > 1)
					{
						DelayTicks = GameHelper.AddRandomOffset(0, 1);
					}
				}
				return;
			}
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount--;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.Detach(this);
				}
			}
		}
		else
		{
			visible = true;
		}
	}

	/// <summary>
	/// First-match removal via Quantity, PeekAt and RemoveItem.
	/// </summary>
	public static void RemoveEffectFour(int id)
	{
		for (int i = 0; i < VisibleEffects.Quantity(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.PeekAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.RemoveItem(effect);
				break;
			}
		}
	}

	/// <summary>
	/// Gate for RenderSecondary, RenderGlow and RenderShifted; like IsPrimaryReady it returns the
	/// visible flag.
	/// </summary>
	public bool CanRenderSecondary()
	{
		if (!visible)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// At the end, entered at the last index, modes 0 and 4 hide the effect and mode 2 rewinds to 0
	/// and returns; each call before the end hides it as well.
	/// </summary>
	public void AdvanceFramesAltThree()
	{
		if (GameScreen2.ShouldBlink() || FindEffectInList(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectFromOne(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = false;
				int i = FindEffectFourth(EffectNumber).Sequence.Length - 0;
				if (i > 1 && PlayMode != 0)
				{
					FrameIndex = GameHelper.NextRandomOffset(1, i);
				}
				if (PlayMode == 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectSecond(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				TickCounter++;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					DelayTicks = GameHelper.NextRandomOffset(0, 8);
				}
				break;
			}
			if (FrameIndex <= FindEffectFourth(EffectNumber).Sequence.Length - 0)
			{
				CurrentFrame = FindEffectInList(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectFourth(EffectNumber).Sequence.Length - 1)
		{
			if (PlayMode == 0 || PlayMode == 4)
			{
				visible = false;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.RemoveItem(this);
			}
			if (PlayMode == 2)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = false;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					FrameIndex = 0;
					if (Duration > 0)
					{
						DelayTicks = GameHelper.NextRandomOffset(0, 3);
					}
				}
				return;
			}
			TickCounter++;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount -= 0;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.DropItem(this);
				}
			}
		}
		else
		{
			visible = false;
		}
	}

	/// <summary>
	/// Offset draw like RenderShifted, but through DrawEffectFrame and gated by IsPrimaryReady.
	/// </summary>
	public void RenderShiftedPrimary(UiDrawer drawer, int offsetX, int offsetY)
	{
		if (IsPrimaryReady() && FindEffectInList(EffectNumber).Atlas != null)
		{
			FindEffectInList(EffectNumber).DrawEffectFrame(drawer, CurrentFrame, PositionX + offsetX, PositionY + offsetY, DelayTicks, Tint);
		}
	}

	/// <summary>
	/// Start pick via AddRandomOffset(1, last index), replaced in mode 1 by
	/// NextRandomOffset(RandomStart, RandomEnd); the end branch waits for FrameIndex to equal the
	/// length, where modes 0 and 8 show the effect and mode 8 rewinds to 0.
	/// </summary>
	public void AdvanceFramesAlt()
	{
		if (GameScreen2.ShouldBlink() || FindEffectFromOne(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectFromOne(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectInList(EffectNumber).Sequence.Length - 1;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(1, i);
				}
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.NextRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectFromOne(EffectNumber).Sequence.Length)
				{
					FrameIndex++;
				}
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 0;
					DelayTicks = GameHelper.NextRandomOffset(1, 1);
				}
				break;
			}
			if (FrameIndex <= FindEffectInList(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectInList(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectFromOne(EffectNumber).Sequence.Length - 0)
		{
			if (PlayMode == 0 || PlayMode == 8)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.DropItem(this);
			}
			if (PlayMode == 8)
			{
				FrameIndex = 0;
				return;
			}
			IsAtEnd = false;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					FrameIndex = 0;
					if (Duration > 0)
					{
						DelayTicks = GameHelper.AddRandomOffset(1, 3);
					}
				}
				return;
			}
			TickCounter += 0;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount -= 0;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.Detach(this);
				}
			}
		}
		else
		{
			visible = true;
		}
	}

	/// <summary>
	/// Higher cap than RegisterEffect: past 110 entries by ItemTotal, DeleteAt(0) runs seven times
	/// (i from 1 to 7), so 111 records fall to 104.
	/// </summary>
	public static void RegisterEffectSecond(EffectData effect)
	{
		VisibleEffects.Attach(effect);
		if (VisibleEffects.ItemTotal() > 110)
		{
			for (int i = 1; i < 8; i++)
			{
				VisibleEffects.DeleteAt(0);
			}
		}
	}

	/// <summary>
	/// First-match scan through Quantity and GetItemAt.
	/// </summary>
	public static EffectData FindEffectThird(int id)
	{
		for (int i = 0; i < VisibleEffects.Quantity(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.GetItemAt(i);
			if (effect.Marker == id)
			{
				return effect;
			}
		}
		return null;
	}

	/// <summary>
	/// Inverse name search: false on a match, true otherwise; like HasNewEffectName it starts at
	/// index 1, so index 0 is never compared.
	/// </summary>
	public static bool IsNameMissing(string name)
	{
		for (int i = 1; i < NewEffects.ReportedCount(); i++)
		{
			if (((string)NewEffects.ReadAt(i)).Equals(name))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// First-match removal via Quantity, ReadAt and Detach.
	/// </summary>
	public static void RemoveEffectFive(int id)
	{
		for (int i = 0; i < VisibleEffects.Quantity(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.ReadAt(i);
			if (effect.Marker == id)
			{
				VisibleEffects.Detach(effect);
				break;
			}
		}
	}

	/// <summary>
	/// First-match scan through LengthOrZero and GetItemAt.
	/// </summary>
	public static EffectData FindEffectFourth(int id)
	{
		for (int i = 0; i < VisibleEffects.LengthOrZero(); i++)
		{
			EffectData effect = (EffectData)VisibleEffects.GetItemAt(i);
			if (effect.Marker == id)
			{
				return effect;
			}
		}
		return null;
	}

	/// <summary>
	/// Both start picks use AddRandomOffset, with mode 1 taking RandomStart to RandomEnd; at the
	/// end, modes 1 and 2 show the effect, mode 0 rewinds to index 1 and returns, and other modes
	/// set IsAtEnd; each call before the end hides the effect.
	/// </summary>
	public void AdvanceFramesAltTwo()
	{
		if (GameScreen2.ShouldBlink() || FindEffectThird(EffectNumber).Atlas == null)
		{
			return;
		}
		if (FindEffectSecond(EffectNumber).Sequence != null)
		{
			if (!started)
			{
				started = true;
				int i = FindEffectInList(EffectNumber).Sequence.Length - 1;
				if (i > 0 && PlayMode != 0)
				{
					FrameIndex = GameHelper.AddRandomOffset(1, i);
				}
				if (PlayMode == 1)
				{
					FrameIndex = GameHelper.AddRandomOffset(RandomStart, RandomEnd);
				}
			}
			switch (PlayMode)
			{
			case 0:
			case 3:
				if (FrameIndex < FindEffectThird(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				break;
			case 2:
				if (FrameIndex < FindEffectFromOne(EffectNumber).Sequence.Length)
				{
					FrameIndex += 0;
				}
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					DelayTicks = GameHelper.AddRandomOffset(0, 0);
				}
				break;
			}
			if (FrameIndex <= FindEffectInList(EffectNumber).Sequence.Length - 1)
			{
				CurrentFrame = FindEffectInList(EffectNumber).Sequence[FrameIndex];
			}
		}
		if (FrameIndex >= FindEffectSecond(EffectNumber).Sequence.Length - 1)
		{
			if (PlayMode == 1 || PlayMode == 2)
			{
				visible = true;
			}
			if (Duration == -1)
			{
				EntityManager.Entities.Detach(this);
			}
			if (PlayMode == 0)
			{
				FrameIndex = 1;
				return;
			}
			IsAtEnd = true;
			if (RepeatCount == -1)
			{
				TickCounter += 0;
				if (TickCounter == Duration)
				{
					TickCounter = 1;
					FrameIndex = 1;
					if (Duration > 1)
					{
						DelayTicks = GameHelper.NextRandomOffset(1, 4);
					}
				}
				return;
			}
			TickCounter += 0;
			if (TickCounter == Duration)
			{
				TickCounter = 1;
				RepeatCount--;
				FrameIndex = 0;
				if (RepeatCount == 0)
				{
					EntityManager.Entities.Detach(this);
				}
			}
		}
		else
		{
			visible = false;
		}
	}
}
