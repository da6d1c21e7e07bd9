using UnityEngine;

/// <summary>
/// Plays the level music at the music volume from the options, ducked while dialogue plays, and
/// swaps to the boss track during a boss fight.
/// </summary>
public class musicManager : MonoBehaviour {

	public static musicManager manager;

	public AudioSource musicSource;
	public AudioClip bossMusic;
	public float fadeSpeed = 2;

	AudioClip levelMusic;
	float dialogueVolume = 1;

	void Awake() {
		manager = this;
		if (!musicSource) {
			musicSource = GetComponent<AudioSource>();
		}
	}

	void Update() {
		// Unscaled so the volume still follows the options while the game is paused.
		float target = optionsManager.musicValue * dialogueVolume;
		float step = fadeSpeed * Time.unscaledDeltaTime;
		musicSource.volume = Mathf.Clamp(target, musicSource.volume - step, musicSource.volume + step);
	}

	/// <summary>
	/// While active the music drops to volume (a fraction of the music setting); otherwise full.
	/// </summary>
	public void dialoguePlaying(bool active, float volume) {
		dialogueVolume = active ? volume : 1f;
	}

	public void setBossMusicState(bool state) {
		if (state) {
			if (musicSource.clip != bossMusic) {
				levelMusic = musicSource.clip;
			}
			playClip(bossMusic);
		} else {
			playClip(levelMusic);
		}
	}

	void playClip(AudioClip clip) {
		if (musicSource.clip == clip) {
			return;
		}
		musicSource.Stop();
		musicSource.clip = clip;
		musicSource.loop = true;
		if (clip) {
			musicSource.Play();
		}
	}
}
