/*
 * showNotification sets the texts and the time on screen; Update raises the group's alpha while
 * that time runs down, then lowers it back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A two-line banner that fades in, stays for its time on screen and fades out.
/// </summary>
public class fadingNotification : MonoBehaviour {

	public static fadingNotification notify;

	public Text topText;
	public Text bottomText;
	public CanvasGroup group;

	float timeLeft;
	float speed = 1;

	void Awake() {
		notify = this;
		group.alpha = 0;
	}

	void Update() {
		if (timeLeft > 0) {
			// speed is alpha per second: a fadeSpeed of 2 fully shows the banner in 0.5 s, and
			// that time counts toward timeOnScreen.
			group.alpha = Mathf.Clamp(group.alpha + speed * Time.deltaTime, 0, 1);
			timeLeft -= Time.deltaTime;
		} else {
			group.alpha = Mathf.Clamp(group.alpha - speed * Time.deltaTime, 0, 1);
		}
	}

	public void showNotification(string top, string bottom, float timeOnScreen, float fadeSpeed, AudioClip sound) {
		topText.text = top;
		bottomText.text = bottom;
		// A new call restarts the fade-in from the current alpha.
		timeLeft = timeOnScreen;
		speed = fadeSpeed;
		AudioSource src = GetComponent<AudioSource>();
		if (src && sound) {
			src.PlayOneShot(sound);
		}
	}
}
