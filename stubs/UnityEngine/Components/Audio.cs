// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Holds its clip and settings; playing is only a flag, no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		[NonSerialized] private bool paused;
		[field: NonSerialized] public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; paused = false; }
		public void Stop() { isPlaying = false; paused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
	}
}
