/*
 * Copies the global sfx value to this AudioSource whenever it changes; the -1 start forces an
 * update on the first frame, and disabled freezes the volume.
 */
using UnityEngine;

public class sfxSetting : MonoBehaviour {

	internal bool disabled;
	float curSetting = -1;
	
	void Update () {
		if(!disabled && curSetting != optionsManager.sfxValue){
			curSetting = optionsManager.sfxValue;
			updateVolume();
		}
	}

	void updateVolume(){
		AudioSource thisAudioSource = GetComponent<AudioSource>();
		if(thisAudioSource){
			thisAudioSource.volume = curSetting;
		}
	}
}
