/*
 * A keypad puzzle that collects digits from phoneButton presses and compares them with password
 * once enough have been entered. The result is shown by recoloring one material, playing a sound
 * and, on success, broadcasting callEvent to eventObject. canUse locks input after each result. A
 * failure unlocks after two seconds. A success unlocks only if autoReset is set, after resetDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class phoneSystem : MonoBehaviour {

	public string password = "31213";
	public Color normalColor = Color.white;
	public Color failedColor = Color.white;
	public Color succeedColor = Color.white;

	public AudioClip succeedSound;
	public AudioClip failedSound;
	public AudioClip oneSound;
	public AudioClip twoSound;
	public AudioClip threeSound;

	public TextMesh text;
	public int targetMaterial;
	public GameObject eventObject;

	public float resetDelay = 3f;

	public Renderer targetRenderer;

	Renderer rend;
	AudioSource audioSrc;
	public bool autoReset;


	string currentSequence = string.Empty;
	bool canUse = true;

	float resetCounter;

	// Use this for initialization
	void Start () {
	
		if (targetRenderer) {
			rend = targetRenderer;
		} else {
            rend = GetComponent<Renderer>();
        }
			

		audioSrc = GetComponent<AudioSource> ();
		setColor (normalColor);
	}
	
	// Update is called once per frame
	void Update () {

		// The counter runs only while locked, so resetDelay is measured from when a result locks
		// input.
		if (autoReset) {
			if (!canUse) {
				resetCounter += Time.deltaTime;

				if (resetCounter >= resetDelay) {
					applyReset ();
				}

			}
		}
		
	}

	void applyReset() {
		setColor (normalColor);
		canUse = true;
		text.text = string.Empty;
		currentSequence = string.Empty;
		resetCounter = 0;
	}

	public void pressedNumber(int num) {
		// Digits beyond the password length are ignored.
		if (currentSequence.Length < password.Length) {
			updateSequence (num);
		}
	}

	void updateSequence(int num) {

		if (canUse) {
			if (num == 1) {
				doSound (oneSound);
			}

			if (num == 2) {
				doSound (twoSound);
			}

			if (num == 3) {
				doSound (threeSound);
			}

			currentSequence += num.ToString ();

			text.text = currentSequence;
			// With a five-digit password, the fifth press triggers the check.
			if (currentSequence.Length == password.Length) {
				checkResult ();
			}
		}
		
	}

	void checkResult() {

		if (currentSequence == password) {
			succeeded ();
		} else {
			failed ();
		}
	}

	void doSound(AudioClip s) {
		if (audioSrc && s != null) {
			audioSrc.PlayOneShot(s);
		}
	}

	void succeeded() {
		doSound (succeedSound);
		StartCoroutine (successAnimation());

		eventObject.BroadcastMessage ("callEvent", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator successAnimation() {
		setColor (succeedColor);
		canUse = false;
		// The wait does nothing further; after success the keypad stays locked unless autoReset is
		// on.
		yield return new WaitForSeconds (1f);
	}

	void failed() {
		doSound (failedSound);
		StartCoroutine (failAnimation ());
	}

	IEnumerator failAnimation() {
		canUse = false;
		setColor (failedColor);

		yield return new WaitForSeconds (2f);

		applyReset ();
	}

	void setColor(Color c) {
		if (rend) {
			// The material array is copied, edited and assigned back; targetMaterial must be a
			// valid index into it.
			var mats = new List<Material> (rend.materials);
			mats [targetMaterial].color = c;
			rend.materials = mats.ToArray ();
		}
	}
}
