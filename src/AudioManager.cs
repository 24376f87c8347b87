/*
 * Plays, stops, pauses and loads Unity audio clips kept in two parallel slot arrays, Clips and
 * SourceObjects, plus three shared AudioSource fields for music, effects and a player source.
 * InitializeMusicMap sizes the arrays once, music slots first and sound slots after them, and
 * loads each slot from a resource path. Unity objects are touched from the main thread, so the
 * load, one-shot and stop calls compare the current thread's name with
 * PlatformInfo.mainThreadName: on the main thread they act at once. On any other thread they post
 * a command through CommandState and the pending fields, then sleep-poll until OnTick runs it on
 * the main thread and resets the state to 0. Most play methods also check
 * GameScreen2.IsSoundEnabled and SessionUtility flags before making sound.
 */
using System.Threading;
using UnityEngine;

public class AudioManager
{
    public static bool IsLoaded = true;

    public static int SoundCode0 = 0, SoundCode1 = 1, SoundCode50 = 50, SoundCode51 = 51, SoundCode52 = 52, SoundCode53 = 53, SoundCode54 = 54, SoundCode55 = 55, SoundCode56 = 56, SoundCode57 = 57, SoundCode58 = 58, SoundCode59 = 59, SoundCode60 = 60, SoundCode61 = 61, SoundCode62 = 62, SoundCode63 = 63, SoundCode64 = 64, SoundCode65 = 65, SoundCode66 = 66, SoundCode67 = 67, SoundCode68 = 68;

    public static string[] ClipNames = new string[]{
		"0",
		"1",
		"2",
		"3",
		"4",
		"5",
		"6",
		"7",
		"8",
		"9",
		"10",
		"11",
		"12",
		"13",
		"14",
		"15",
		"16",
		"17",
		"18",
		"19",
		"29",
		"21",
		"22",
		"23",
		"24",
		"25",
		"26",
		"27",
		"28",
		"29",
		"30",
		"31",
		"32",
		"33"
	};

    public static sbyte ClipSlot0 = 0, ClipSlot1 = 1, ClipSlot2 = 2, ClipSlot3 = 3, ClipSlot4 = 4, ClipSlot5 = 5, ClipSlot6 = 6, ClipSlot7 = 7, ClipSlot8 = 8, ClipSlot9 = 9, ClipSlot10 = 10, ClipSlot11 = 11, ClipSlot12 = 12, ClipSlot13 = 13, ClipSlot14 = 14, ClipSlot15 = 15, ClipSlot16 = 16, ClipSlot17 = 17, ClipSlot18 = 18, ClipSlot19 = 19, ClipSlot20 = 20, ClipSlot21 = 21, ClipSlot22 = 22, ClipSlot23 = 23, ClipSlot24 = 24, ClipSlot25 = 25, ClipSlot26 = 26, ClipSlot27 = 27, ClipSlot28 = 28, ClipSlot29 = 29, ClipSlot30 = 30, ClipSlot31 = 31, ClipSlot32 = 32, ClipSlot33 = 33;

    /// <summary>
    /// Cross-thread waits sleep PollDelayMs between checks and give up after MaxPollCount checks,
    /// so a worker sleeps for at most about 5 × 100 = 500 ms per command.
    /// </summary>
    private const int PollDelayMs = 5, MaxPollCount = 100;

    /// <summary>
    /// CommandState is the handoff flag between a worker thread and OnTick: 0 means idle, 2 load, 3
    /// one-shot play, 4 stop. A worker may post only when it is 0, and OnTick puts it back to 0.
    /// CommandIndex is the slot the posted command targets.
    /// </summary>
    public static int CommandState, CommandIndex, PlaybackCount;
    /// <summary>
    /// Path for a posted load; it is written before CommandState is set to 2, so OnTick sees the
    /// new value.
    /// </summary>
    private static string pendingPath;
    /// <summary>
    /// Volume for a posted one-shot; it is written before CommandState is set to 3.
    /// </summary>
    private static float pendingVolume;

    public static bool IsMuted = false, IsSuspended = false;

    /// <summary>
    /// PlayerSource is assigned by CreateAudioPlayerObject; the query methods treat a null source
    /// as a case of its own, while the Stop methods call through the field directly.
    /// </summary>
    public static AudioSource MusicSource, EffectSource, PlayerSource;

    /// <summary>
    /// Clips[i] and SourceObjects[i] form one slot: the loaded clip and the GameObject whose
    /// AudioSource plays it. Both arrays stay null until InitializeMusicMap allocates them.
    /// </summary>
    public static AudioClip[] Clips;

    public static GameObject[] SourceObjects;

    /// <summary>
    /// Number of music slots; sound slots start at this index, so sound number n (counting from 50)
    /// lives at slot FirstGroupCount + n - 50.
    /// </summary>
    public static int FirstGroupCount;

    /// <summary>
    /// Pauses the AudioSource of every filled slot and skips null entries.
    /// </summary>
    public static void PauseAll()
    {
        for (int i = 0; i < SourceObjects.Length; i++)
        {
            if (SourceObjects[i] != null)
            {
                SourceObjects[i].GetComponent<AudioSource>().Pause();
            }
        }
    }

    public static void OnStartup()
    {
    }

    /// <summary>
    /// Returns true when there is no effect source, where IsEffectPlaying returns false for the
    /// same case.
    /// </summary>
    public static bool IsEffectDone()
    {
        if (EffectSource == null)
        {
            return true;
        }
        return !EffectSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Stops the slot directly on the main thread; from any other thread it posts a stop command
    /// (state 4) and blocks until OnTick runs it or the wait times out.
    /// </summary>
    public static void StopSound(int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            StopHolderClip(index);
        }
        else
        {
            StopAudioCommand(index);
        }
    }

    /// <summary>
    /// Main-thread half of a posted stop, called from OnTick; a null slot is skipped.
    /// </summary>
    public static void StopClipNow(int index)
    {
        if (SourceObjects[index] != null)
        {
            SourceObjects[index].GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Worker-thread path for a one-shot: it stores the volume and slot, sets state 3, then
    /// sleep-polls until OnTick clears the state. If another command is still pending, it logs an
    /// error and returns without playing, so only one command is in flight at a time.
    /// </summary>
    public static void StartAudioCommand(float volume, int index)
    {
        if (CommandState != 0)
        {
            Debug.LogError("CANNOT START AUDIO WHEN STARTING");
            return;
        }
        pendingVolume = volume;
        CommandIndex = index;
        CommandState = 3;
        int num;
        // num counts polls before the break, and the log reports num × PollDelayMs: a break at num
        // = 2 reports 10ms.
        for (num = 0; num < MaxPollCount; num++)
        {
            Thread.Sleep(PollDelayMs);
            if (CommandState == 0)
            {
                break;
            }
        }
        // On timeout CommandState stays 3, so a later OnTick can still play the sound, and new
        // posts are refused until then.
        if (num == MaxPollCount)
        {
            Debug.LogError("TOO LONG FOR START AUDIO");
            return;
        }
        Debug.Log("Start Audio done in " + (num * PollDelayMs).ToString() + "ms");
    }

    /// <summary>
    /// Stops the slot only while sound is enabled; otherwise it does nothing.
    /// </summary>
    public static void StopSoundIfEnabled(int id)
    {
        if (GameScreen2.IsSoundEnabled)
        {
            StopSound(id);
        }
    }

    public static bool IsDisabled()
    {
        return false;
    }

    public static void HandleSoundStart(Controller.EventMessage message)
    {
    }

    public static void HandleSoundEnd(Controller.EventMessage message)
    {
    }

    /// <summary>
    /// Skipped entirely while the session is paused. The player is stopped first because
    /// PlayPlayerLoop refuses to start while the player source is playing; without the stop, the
    /// new clip would not replace the current one.
    /// </summary>
    public static void StartMusicFade(int id, float volume, bool loop)
    {
        if (!SessionUtility.IsPaused)
        {
            StopPlayer(0);
            FadeMusicVolume(id, volume, loop);
        }
    }

    /// <summary>
    /// Stops each clip slot through StopSound, which can block once per slot when called off the
    /// main thread. StopPlayer ignores its argument, so every pass of the second loop stops the
    /// same PlayerSource.
    /// </summary>
    public static void StopAll()
    {
        for (int i = 0; i < Clips.Length; i++)
        {
            StopSound(i);
        }
        for (int j = 0; j < FirstGroupCount; j++)
        {
            StopPlayer(j);
        }
    }

    /// <summary>
    /// The id is not used; this reports whether the single music source is playing, and false when
    /// there is none.
    /// </summary>
    public static bool IsMusicPlaying(int id)
    {
        if (MusicSource == null)
        {
            return false;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void HandleSoundPause(Controller.EventMessage message)
    {
    }

    public static void HandleSoundResume(Controller.EventMessage message)
    {
    }

    /// <summary>
    /// Same thread split as StopSound: an immediate load on the main thread, otherwise a posted
    /// load command (state 2).
    /// </summary>
    public static void LoadClip(string path, int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            LoadClipImmediate(path, index);
        }
        else
        {
            LoadAudioCommand(path, index);
        }
    }

    /// <summary>
    /// Starts a looping clip on the player source unless sound is off, the source is missing or it
    /// is already playing. In that last case the current clip keeps going and the request is
    /// dropped.
    /// </summary>
    public static void PlayPlayerLoop(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerBusy(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = true;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Main-thread stop used by StopSound, with the same null-slot skip as StopClipNow.
    /// </summary>
    public static void StopHolderClip(int index)
    {
        if (SourceObjects[index] != null)
        {
            SourceObjects[index].GetComponent<AudioSource>().Stop();
        }
    }

    public static void StopMusic(int id)
    {
        // Has no null check, so it needs MusicSource to be set.
        MusicSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Example: volume 0.5 passes through FadeMusicVolume and plays at 0.2, looping, on the player
    /// source.
    /// </summary>
    public static void PlayLoopedFx(int id)
    {
        StartMusicFade(id, 0.5f, true);
    }

    /// <summary>
    /// Lowers the requested volume by 0.3 with a floor of 0.01, so 0.5 plays at 0.2 and 0.25
    /// (giving -0.05) plays at 0.01. The loop flag is not passed on, since PlayPlayerLoop always
    /// loops. Nothing plays while the session is muted.
    /// </summary>
    public static void FadeMusicVolume(int id, float volume, bool loop)
    {
        if (!SessionUtility.IsMuted)
        {
            volume -= 0.3f;
            if (volume <= 0f)
            {
                volume = 0.01f;
            }
            PlayPlayerLoop(id, volume);
        }
    }

    public static void OnShutdown()
    {
    }

    /// <summary>
    /// PlayOneShot plays the slot's own clip over whatever that source is already playing and
    /// leaves the source's clip unchanged; null slots are skipped.
    /// </summary>
    public static void PlayOneShotNow(float volume, int index)
    {
        if (!(SourceObjects[index] == null))
        {
            SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
        }
    }

    public static void StopMusicNow(int id)
    {
        MusicSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsPlayerRunning(int id)
    {
        if (PlayerSource == null)
        {
            return false;
        }
        return PlayerSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Returns true both when the player source is missing and when it is playing; it is false only
    /// for a source that exists and is silent.
    /// </summary>
    public static bool IsPlayerFinished(int id)
    {
        if (PlayerSource == null)
        {
            return true;
        }
        return PlayerSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void StopPlayerSource(int id)
    {
        PlayerSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsEnabled()
    {
        return true;
    }

    /// <summary>
    /// Non-looping counterpart of PlayPlayerLoop, with the same three guards.
    /// </summary>
    public static void PlayPlayerOnce(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerSourceActive(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = false;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    public static void StopEffectSource()
    {
        EffectSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsMusicActive(int id)
    {
        if (MusicSource == null)
        {
            return false;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void OnReady()
    {
    }

    public static bool IsPlayerSourceActive(int id)
    {
        if (PlayerSource == null)
        {
            return false;
        }
        return PlayerSource.GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// Worker-thread load: it stores the path and slot, sets state 2 and waits the same way
    /// StartAudioCommand does. Errors and the timing message go through LifecycleHooks, and a
    /// refused request names both the new path and the one still pending.
    /// </summary>
    private static void LoadAudioCommand(string path, int index)
    {
        if (CommandState != 0)
        {
            LifecycleHooks.OnMigrate("CANNOT LOAD AUDIO " + path + " WHEN LOADING " + pendingPath);
            return;
        }
        pendingPath = path;
        CommandIndex = index;
        CommandState = 2;
        int num;
        for (num = 0; num < MaxPollCount; num++)
        {
            Thread.Sleep(PollDelayMs);
            if (CommandState == 0)
            {
                break;
            }
        }
        if (num == MaxPollCount)
        {
            LifecycleHooks.OnMigrate("TOO LONG FOR LOAD AUDIO " + path);
            return;
        }
        LifecycleHooks.OnShutdown("Load Audio " + path + " done in " + (num * PollDelayMs).ToString() + "ms");
    }

    /// <summary>
    /// Maps a sound number to its slot: with FirstGroupCount 3, id 52 gives 52 + 3 - 50 = 5, the
    /// slot InitializeMusicMap loaded from /sound/52. The clip plays at volume 1, and only when the
    /// session is not paused, not muted and sound is enabled.
    /// </summary>
    public static void PlayFxByOffset(int id, float volume)
    {
        if (!SessionUtility.IsPaused)
        {
            int num = id + FirstGroupCount - 50;
            float num2 = 1;
            if (!SessionUtility.IsMuted && GameScreen2.IsSoundEnabled)
            {
                PlayOneShotDispatch(num2, num);
            }
        }
    }

    /// <summary>
    /// Replaces the effect source's clip and restarts it without looping; it does not check whether
    /// the source is already playing.
    /// </summary>
    public static void PlayEffectOnce(int id, float volume)
    {
        if (GameScreen2.IsSoundEnabled && !(EffectSource == null))
        {
            EffectSource.GetComponent<AudioSource>().loop = false;
            EffectSource.GetComponent<AudioSource>().clip = Clips[id];
            EffectSource.GetComponent<AudioSource>().volume = volume;
            EffectSource.GetComponent<AudioSource>().Play();
        }
    }

    public static void PlayOneShotOnMain(float volume, int index)
    {
        if (!(SourceObjects[index] == null))
        {
            SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
        }
    }

    /// <summary>
    /// On the main thread it plays at once; elsewhere it posts state 3 and waits for OnTick.
    /// </summary>
    public static void PlayOneShotAsync(float volume, int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            PlayOneShotOnMain(volume, index);
        }
        else
        {
            StartAudioCommand(volume, index);
        }
    }

    /// <summary>
    /// Stops the slot before replacing its clip, then loads from PlatformInfo.ResourcePrefix plus
    /// the file name. StopSound indexes SourceObjects, so the arrays must already exist.
    /// </summary>
    public static void LoadClipFromPath(string fileName, int index)
    {
        StopSound(index);
        LoadClipOnThread(PlatformInfo.ResourcePrefix + fileName, index);
    }

    public static void PlayEffectLoop(int id, float volume)
    {
        if (GameScreen2.IsSoundEnabled && !(EffectSource == null))
        {
            EffectSource.GetComponent<AudioSource>().loop = true;
            EffectSource.GetComponent<AudioSource>().clip = Clips[id];
            EffectSource.GetComponent<AudioSource>().volume = volume;
            EffectSource.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// The body runs only while both arrays are null, so later calls do nothing. Slots below
    /// musicIds.Length load /music/i and the rest load /sound/ from 50 up: with 2 music and 3 sound
    /// ids, slots 2, 3 and 4 load /sound/50, 51 and 52. Only the array lengths are used, not the
    /// ids themselves.
    /// </summary>
    public static void InitializeMusicMap(int[] musicIds, int[] soundIds)
    {
        if (SourceObjects == null && Clips == null)
        {
            CreateAudioPlayerObject();
            FirstGroupCount = musicIds.Length;
            // Both arrays are allocated before the load loop because the loads write into them by
            // index.
            SourceObjects = new GameObject[musicIds.Length + soundIds.Length];
            Clips = new AudioClip[musicIds.Length + soundIds.Length];
            for (int i = 0; i < SourceObjects.Length; i++)
            {
                LoadClipFromPath((i >= FirstGroupCount) ? ("/sound/" + (i - FirstGroupCount + 50)) : ("/music/" + i), i);
            }
        }
    }

    /// <summary>
    /// Resources.Load yields null when no AudioClip is found at the path. Each call adds another
    /// AudioSource to the object named Main Camera and stores that object in the slot, so all slots
    /// share one object.
    /// </summary>
    private static void LoadClipImmediate(string path, int index)
    {
        Clips[index] = (Resources.Load(path, typeof(AudioClip)) as AudioClip);
        GameObject.Find("Main Camera").AddComponent<AudioSource>();
        SourceObjects[index] = GameObject.Find("Main Camera");
    }

    public static void PlayPlayerFxOnce(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerSourceActive(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = false;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same thread split as LoadClip.
    /// </summary>
    public static void LoadClipOnThread(string path, int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            LoadClipImmediate(path, index);
        }
        else
        {
            LoadAudioCommand(path, index);
        }
    }

    /// <summary>
    /// Stops the player source, then pauses every slot, including slot 0.
    /// </summary>
    public static void StopMusicAndPause()
    {
        StopPlayer(0);
        PauseAllFromZero();
    }

    /// <summary>
    /// Builds a new object at the origin with an AudioListener and the AudioSource that becomes
    /// PlayerSource; each call creates another object and replaces PlayerSource.
    /// </summary>
    public static void CreateAudioPlayerObject()
    {
        GameObject gameObject = new GameObject();
        gameObject.name = "Audio Player";
        gameObject.transform.position = Vector3.zero;
        gameObject.AddComponent<AudioListener>();
        PlayerSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// IsPlayerFinished is true while the player plays, so this starts a loop only on a player
    /// source that exists and is silent.
    /// </summary>
    public static void PlayPlayerLoopIfIdle(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerFinished(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = true;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    public static void StopEffect()
    {
        EffectSource.GetComponent<AudioSource>().Stop();
    }

    public static bool IsEffectPlaying()
    {
        if (EffectSource == null)
        {
            return false;
        }
        return EffectSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void StopPlayer(int id)
    {
        PlayerSource.GetComponent<AudioSource>().Stop();
    }

    public static void PlayOneShotDirect(float volume, int index)
    {
        if (!(SourceObjects[index] == null))
        {
            SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
        }
    }

    public static bool IsMusicBusy(int id)
    {
        if (MusicSource == null)
        {
            return true;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void StopEffectNow()
    {
        EffectSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Stops every clip slot, then the player, effect and music sources in that order; the effect
    /// and music stops have no null check.
    /// </summary>
    public static void StopAllAndStopEffects()
    {
        for (int i = 0; i < Clips.Length; i++)
        {
            StopSound(i);
        }
        StopPlayer(0);
        StopEffect();
        StopMusicNow(0);
    }

    /// <summary>
    /// Stops the player and pauses all slots except slot 0, with no volume ramp.
    /// </summary>
    public static void FadeOutAll()
    {
        StopPlayer(0);
        PauseAll();
    }

    public static void StopMusicSourceNow(int id)
    {
        MusicSource.GetComponent<AudioSource>().Stop();
    }

    public static void LoadClipAsync(string path, int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            LoadClipImmediate(path, index);
        }
        else
        {
            LoadAudioCommand(path, index);
        }
    }

    public static void PlayEffectLoopVolume(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || EffectSource == null)
        {
            return;
        }
        EffectSource.GetComponent<AudioSource>().loop = true;
        EffectSource.GetComponent<AudioSource>().clip = Clips[id];
        EffectSource.GetComponent<AudioSource>().volume = volume;
        EffectSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays on the music source with the caller's loop flag, once sound is enabled and a player
    /// source exists.
    /// </summary>
    public static void PlayMusicClip(int id, float volume, bool loop)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null)
        {
            return;
        }
        MusicSource.GetComponent<AudioSource>().loop = loop;
        MusicSource.GetComponent<AudioSource>().clip = Clips[id];
        MusicSource.GetComponent<AudioSource>().volume = volume;
        MusicSource.GetComponent<AudioSource>().Play();
    }

    public static void PlayPlayerLoopIfNotPlaying(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerRunning(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = true;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Starts at slot 1, so slot 0 keeps playing; PauseAllFromZero includes it.
    /// </summary>
    public static void PauseAllClips()
    {
        int num = 1;
        while (num >= 0 && num < SourceObjects.Length)
        {
            if (SourceObjects[num] != null)
            {
                SourceObjects[num].GetComponent<AudioSource>().Pause();
            }
            num++;
        }
    }

    public static void PlayOneShotFromIndex(float volume, int index)
    {
        if (!(SourceObjects[index] == null))
        {
            SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
        }
    }

    public static void PlayMusicClipChecked(int id, float volume, bool loop)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null)
        {
            return;
        }
        MusicSource.GetComponent<AudioSource>().loop = loop;
        MusicSource.GetComponent<AudioSource>().clip = Clips[id];
        MusicSource.GetComponent<AudioSource>().volume = volume;
        MusicSource.GetComponent<AudioSource>().Play();
    }

    public static void HandleSoundLoad(Controller.EventMessage message)
    {
    }

    /// <summary>
    /// Same flow as StartMusicFade, with the player stopped through StopPlayerSource.
    /// </summary>
    public static void PlayPlayerFade(int id, float volume, bool loop)
    {
        if (!SessionUtility.IsPaused)
        {
            StopPlayerSource(0);
            FadeMusicVolume(id, volume, loop);
        }
    }

    /// <summary>
    /// Thread split for one-shots: PlayOneShotNow on the main thread, otherwise a posted state 3.
    /// </summary>
    public static void PlayOneShotDispatch(float volume, int index)
    {
        if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            PlayOneShotNow(volume, index);
        }
        else
        {
            StartAudioCommand(volume, index);
        }
    }

    /// <summary>
    /// Posts state 4 for OnTick. On timeout the state stays 4, so the stop can still happen on a
    /// later tick.
    /// </summary>
    public static void StopAudioCommand(int index)
    {
        if (CommandState != 0)

        {
            Debug.LogError("CANNOT STOP AUDIO WHEN STOPPING");
            return;
        }
        CommandIndex = index;
        CommandState = 4;
        int num;
        for (num = 0; num < MaxPollCount; num++)
        {
            Thread.Sleep(PollDelayMs);
            if (CommandState == 0)
            {
                break;
            }
        }
        if (num == MaxPollCount)
        {
            Debug.LogError("TOO LONG FOR STOP AUDIO");
            return;
        }
        Debug.Log("Stop Audio done in " + (num * PollDelayMs).ToString() + "ms");
    }

    public static bool IsPlayerBusy(int id)
    {
        if (PlayerSource == null)
        {
            return false;
        }
        return PlayerSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void PauseAllFromZero()
    {
        int num = 0;
        while (num >= 0 && num < SourceObjects.Length)
        {
            if (SourceObjects[num] != null)
            {
                SourceObjects[num].GetComponent<AudioSource>().Pause();
            }
            num++;
        }
    }

    public static void OnTick()
    {
        // Runs on the main thread each frame: carries out the command another thread handed over.
        if (CommandState == 2)
        {
            // The posting thread is still blocked polling, so pendingPath and CommandIndex are the
            // values it stored.
            LoadClipImmediate(pendingPath, CommandIndex);
        }
        else if (CommandState == 3)
        {
            PlayOneShotOnMain(pendingVolume, CommandIndex);
        }
        else if (CommandState == 4)
        {
            StopClipNow(CommandIndex);
        }
        // Cleared in every case, which releases the polling thread; when nothing is posted, this
        // just writes 0 again.
        CommandState = 0;
    }

    /// <summary>
    /// Calls StopSound, so the slot is stopped rather than paused, and only while sound is enabled.
    /// </summary>
    public static void PauseSoundIfEnabled(int id)
    {
        if (GameScreen2.IsSoundEnabled)
        {
            StopSound(id);
        }
    }

    public static void PlayEffectLoopDefault(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || EffectSource == null)
        {
            return;
        }
        EffectSource.GetComponent<AudioSource>().loop = true;
        EffectSource.GetComponent<AudioSource>().clip = Clips[id];
        EffectSource.GetComponent<AudioSource>().volume = volume;
        EffectSource.GetComponent<AudioSource>().Play();
    }

    public static bool IsMusicSourcePlaying(int id)
    {
        if (MusicSource == null)
        {
            return false;
        }
        return MusicSource.GetComponent<AudioSource>().isPlaying;
    }

    public static void StopPlayerNow(int id)
    {
        PlayerSource.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Works on the player source, not the music source: it loops the clip when the player exists
    /// and is not playing.
    /// </summary>
    public static void PlayMusicLoopIfIdle(int id, float volume)
    {
        if (!GameScreen2.IsSoundEnabled || PlayerSource == null || IsPlayerSourceActive(id))
        {
            return;
        }
        PlayerSource.GetComponent<AudioSource>().loop = true;
        PlayerSource.GetComponent<AudioSource>().clip = Clips[id];
        PlayerSource.GetComponent<AudioSource>().volume = volume;
        PlayerSource.GetComponent<AudioSource>().Play();
    }

    public static bool IsReady()
    {
        return true;
    }
}
