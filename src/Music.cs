/*
 * Plays background music by alternating clips. Whenever music is on and nothing is playing, Update
 * flips song between 0 and 1 and plays that clip, so the music array needs at least two entries.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public AudioClip[] music;
	
	AudioSource player;
	int song = 0;
	
	void Awake() {
		Data.MusicPlayer = this;
		
		player = gameObject.AddComponent<AudioSource>();
		player.playOnAwake = false;
		player.clip = music[song];
		player.volume = Data.musicVol;
	}
	
	void Start() {
		if (Data.musicOn) {
			player.Play();
		}
	}

	void Update() {
		if (Data.musicOn && !player.isPlaying) {
			song = 1 - song;
			player.clip = music[song];
			player.volume = Data.musicVol;
			player.Play();
		}
	}

	public void Pause() {
		player.Pause();
	}
	
	public void Continue() {
		player.Play();
	}
}
