// Stand-in of Unity (AudioClip, AudioSource, AudioListener): plain state, no sound; the clips played are noted.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played (Play or PlayOneShot) on any source, in order; a player program prints and clears it.</summary>
		public static readonly List<string> Played = new List<string>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Note(clip); }
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Note(clip);
		static void Note(AudioClip c)
		{
			if (c != null) lock (Played) Played.Add(c.name);
		}
	}
}
