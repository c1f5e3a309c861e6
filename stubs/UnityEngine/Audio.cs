// Stand-in for UnityEngine (the engine): sound. The speaker is the console: each play, pause and stop
// prints one line with the clip's name; a clip plays for its length in game time.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string _name, int _samples, int _channels, int _frequency, bool _stream) =>
			new AudioClip { name = _name, length = (float)_samples / _frequency };
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake = true;
		bool playing;
		float start, pausedAt;

		public bool isPlaying => playing && PlayerLoop.time - start < clip.length;

		static void Speaker(string _what, AudioClip _clip) => Console.WriteLine("[speaker] " + _what + " " + _clip?.name);

		/// <summary>Plays the clip from its start, or from where Pause left it.</summary>
		public void Play() {
			start = PlayerLoop.time - pausedAt;
			pausedAt = 0;
			playing = true;
			Speaker("play", clip);
		}

		public void PlayOneShot(AudioClip _clip) => Speaker("play one-shot", _clip);

		public void Pause() {
			pausedAt = isPlaying ? PlayerLoop.time - start : 0;
			playing = false;
			Speaker("pause", clip);
		}

		public void Stop() {
			pausedAt = 0;
			playing = false;
			Speaker("stop", clip);
		}
	}
}
