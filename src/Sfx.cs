using UnityEngine;

public class Sfx : MonoBehaviour {
	/// <summary>
	/// One clip per SfxSample, in the enum's order.
	/// </summary>
	public AudioClip[] samples;
	
	AudioSource player;
	
	void Awake() {
		Data.SfxPlayer = this;
		
		player = gameObject.AddComponent<AudioSource>();
		player.playOnAwake = false;
	}
	
	/// <summary>
	/// With _replace the sample takes this player's own source, so Stop can end it; otherwise it
	/// plays over it as a one-shot.
	/// </summary>
	public void Play(SfxSample _sample, bool _replace = true) {
		if (!Data.sfxOn) {
			return;
		}
		
		if (_replace) {
			player.clip = samples[(int)_sample];
			player.Play();
		}
		else {
			player.PlayOneShot(samples[(int)_sample]);
		}
	}
	
	public void Stop() {
		player.Stop();
	}
}
