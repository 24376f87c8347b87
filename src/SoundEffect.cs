/*
 * Loads one audio clip from Unity Resources by path when constructed, then plays it as a one-shot
 * on the AudioSource found on PlatformInfo.main and records the play time. The play methods share
 * Clip and LastPlayedTime as their only state. Each Allows query returns a fixed boolean and reads
 * nothing, and no play method checks any of them. The constructor fills Clip, so it has to run
 * before any play call.
 */
using UnityEngine;

public class SoundEffect
{
	/// <summary>
	/// The path passed to the constructor, stored unchanged after loading; nothing here reloads
	/// from it.
	/// </summary>
	public string ResourcePath;

	/// <summary>
	/// Set once in the constructor. It is null if nothing exists at the path, because
	/// Resources.Load then returns null and casting null succeeds; a non-audio asset at the path
	/// makes the cast throw instead.
	/// </summary>
	public AudioClip Clip;

	/// <summary>
	/// Unix time in milliseconds of the latest play, or 0 until a play method first runs. It is
	/// written after PlayOneShot, so a play that throws leaves the previous value.
	/// </summary>
	public long LastPlayedTime;

	/// <summary>
	/// Every PlayClip method plays the same clip the same way and stamps LastPlayedTime in ms.
	/// </summary>
	public void PlayClipStart()
	{
		// The AudioSource is looked up on every call rather than cached; if PlatformInfo.main has
		// none, GetComponent returns null and this line throws. PlayOneShot adds the sound without
		// stopping sounds already playing on that source.
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		// Callers can derive spacing from this stamp: a stamp of 5000 followed by a play at 5250
		// gives a 250 ms gap.
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// A constant answer that ignores Clip and LastPlayedTime, so the result never depends on what
	/// has played.
	/// </summary>
	public bool AllowsRepeat()
	{
		return false;
	}

	public void PlayClipBegin()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipTrigger()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipFire()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipSound()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsOverlap()
	{
		return false;
	}

	public void PlayClipRing()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsMute()
	{
		return false;
	}

	public void PlayClipChime()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsLoop()
	{
		return false;
	}

	public bool AllowsStart()
	{
		// One of the queries that answer true; like the rest it is fixed, not computed from state.
		return true;
	}

	public bool AllowsPause()
	{
		return false;
	}

	public bool AllowsResume()
	{
		return false;
	}

	public void PlayClipBlip()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipTap()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipThump()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsStop()
	{
		return false;
	}

	public void PlayClipClick()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipPing()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// Returns true unconditionally; nothing in this class reads it, so changing it does not alter
	/// playback.
	/// </summary>
	public bool AllowsFade()
	{
		return true;
	}

	public bool AllowsPitch()
	{
		return false;
	}

	public void PlayClipStrike()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipKnock()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipBeep()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipHum()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsVolume()
	{
		return false;
	}

	public bool AllowsPan()
	{
		return false;
	}

	public void PlayClipPop()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsSkip()
	{
		return false;
	}

	public void PlayClipBuzz()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipClang()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsQueue()
	{
		return false;
	}

	public void PlayClipThud()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipWhoosh()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// Same one-shot and stamp as the others; which play method a caller picks has no effect on the
	/// sound or the stored time.
	/// </summary>
	public void PlayClipZap()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// Fixed true; play methods start the sound at once and never consult this.
	/// </summary>
	public bool AllowsDelay()
	{
		return true;
	}

	public void PlayClipBoom()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsEcho()
	{
		return false;
	}

	public void PlayClipTick()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsReverb()
	{
		return true;
	}

	public bool AllowsDucking()
	{
		return false;
	}

	public bool AllowsMixing()
	{
		return false;
	}

	public bool AllowsPreload()
	{
		return true;
	}

	public bool AllowsUnload()
	{
		return true;
	}

	public void PlayClipSnap()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// Loads before storing the path, so a cast failure aborts construction with neither field set.
	/// </summary>
	public SoundEffect(string resourcePath)
	{
		// Resources.Load takes a path relative to a Resources folder, without the file extension.
		Clip = (AudioClip)Resources.Load(resourcePath);
		ResourcePath = resourcePath;
	}

	public void PlayClipTwang()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsBurst()
	{
		return false;
	}

	public void PlayClipChirp()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsLayering()
	{
		return true;
	}

	public bool AllowsSpatial()
	{
		return true;
	}

	public bool AllowsShuffle()
	{
		return false;
	}

	public bool AllowsCrossfade()
	{
		return false;
	}

	public bool AllowsStreaming()
	{
		return true;
	}

	public void PlayClipClink()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipHonk()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsTrim()
	{
		return false;
	}

	public void PlayClipPlink()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsCooldown()
	{
		// No method here compares LastPlayedTime with the current time; any minimum gap between
		// plays has to be enforced by callers.
		return true;
	}

	public void PlayClipRattle()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsSilence()
	{
		return false;
	}

	public bool AllowsNesting()
	{
		return true;
	}

	public void PlayClipRumble()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipSwish()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipTinkle()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	/// <summary>
	/// Fixed true; this class holds no alternate clip or path to fall back to.
	/// </summary>
	public bool AllowsFallback()
	{
		return true;
	}

	public void PlayClipToll()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipWham()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipWhir()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsChaining()
	{
		return false;
	}

	public bool AllowsBlend()
	{
		return false;
	}

	public void PlayClipYelp()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsTagging()
	{
		return true;
	}

	public void PlayClipZing()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public void PlayClipFade()
	{
		PlatformInfo.main.GetComponent<AudioSource>().PlayOneShot(Clip);
		// Plays the clip at once like every other play method; no volume ramp happens here.
		LastPlayedTime = SessionUtility.GetUnixTimestampMs();
	}

	public bool AllowsDrop()
	{
		return false;
	}

	/// <summary>
	/// Fixed true; a failed play is not retried here, since each play method makes a single
	/// PlayOneShot call.
	/// </summary>
	public bool AllowsRetry()
	{
		return true;
	}
}
