/*
 * In Start, or after setDelay seconds, tells the music manager about the dialogue state with a
 * fixed volume of 0.3; if no manager exists at that moment, nothing is sent.
 */
using UnityEngine;
using System.Collections;

public class setMusicVolume : MonoBehaviour {

	public float setDelay;
	public bool dialogueActive = true;
	private float musicVolume = 0.3f;

	// Use this for initialization
	void Start () {
	
		if(setDelay > 0){
			StartCoroutine(delay());
		}else{
			doActivation();
		}
	}

	IEnumerator delay(){
		yield return new WaitForSeconds(setDelay);
		doActivation();
	}

	void doActivation(){
		if(musicManager.manager){
			musicManager.manager.dialoguePlaying(dialogueActive, musicVolume);
		}
	}
}
