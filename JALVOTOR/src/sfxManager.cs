/*
 * A singleton that plays clips on one AudioSource, either as overlapping one-shots or as a single
 * clip that replaces whatever the source was playing; clips can be looked up by name in the sounds
 * table.
 */
using UnityEngine;

public class sfxManager : MonoBehaviourSingleton<sfxManager> {

	[System.Serializable]
	public class soundEffect {
		public string name;
		public AudioClip sound;
	}

	public soundEffect[] sounds;
	private AudioSource audioSrc;

	public static sfxManager sfx{
		get{
			return Instance;
		}
	}

	void Start(){
		// The source is fetched in Start, so calls made before then, or on an object without an
		// AudioSource, do nothing because of the null checks.
		audioSrc = GetComponent<AudioSource>();
	}

	public void PlayOneShotName(string  name){
		AudioClip sound = null;
		// The loop does not stop at the first match, so with duplicate names the last entry wins;
		// an entry whose clip is null also ends in the warning.
		for(int i=0;i<sounds.Length;i++){
			if(sounds[i].name == name){
				sound = sounds[i].sound;
			}else{
			}
		}

		if(sound != null){
			doSound(sound);
		}else{
			Debug.LogWarning("sfxManager does not contain a sound marked with the name " + name + ".");
		}
	}

	public void PlayOneShot(AudioClip sound){
		if(sound != null){
			doSound(sound);
		}else{
			Debug.LogWarning("sfxManager's PlayOneShot was called with no sound received.");
		}
	}

	/// <summary>
	/// Stops the source, turns looping off, then plays the given clip as the source's own clip.
	/// </summary>
	public void PlaySingleSound(AudioClip sound){
		if(audioSrc != null){
			audioSrc.Stop();
			audioSrc.loop = false;
			audioSrc.clip = sound;
			audioSrc.Play();
		}
	}

	public void PlaySingleSoundName(string name){
		AudioClip sound = null;
		for(int i=0;i<sounds.Length;i++){
			if(sounds[i].name == name){
				sound = sounds[i].sound;
			}else{
			}
		}
		
		if(sound != null){
			PlaySingleSound(sound);
		}else{
			Debug.LogWarning("sfxManager does not contain a sound marked with the name " + name + ".");
		}
	}

	void doSound( AudioClip sound){
		if(audioSrc != null){
			audioSrc.PlayOneShot(sound);
		}
	}
}
