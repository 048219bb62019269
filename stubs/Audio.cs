// Stand-in for the Unity engine: audio. No sound is made; a source plays for its clip's length
// divided by its pitch, in game time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip() { }

		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;

		public bool isPlaying => playing && clip is object && Time.time < startTime + clip.length / Math.Abs(pitch);

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() => playing = false;
	}
}
