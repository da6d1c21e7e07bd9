/*
 * Drives a Light from the static intensity target that weather code writes. While idle it copies
 * the target every frame, and the fade methods lerp toward the target or toward zero over about
 * three seconds.
 */
using UnityEngine;

public class weatherLight : MonoBehaviour {

	public static float intensity = 1.4f;
	public static weatherLight light;
	Light lght;

	bool fadingIn;
	bool fadingOut;
	float fadeCounter;
	bool isOff;


	void Start () {
		light = this;
		lght = GetComponent<Light>();
	}

	void Update () {
		if (!fadingIn && !fadingOut && !isOff) {
			if (lght) {
				lght.intensity = intensity;
			}
		}
		else {
			fadeCounter+= Time.deltaTime/3;
			if (fadingIn) {
				lght.intensity = Mathf.Lerp(lght.intensity, intensity, fadeCounter);
			}
			if (fadingOut) {
				lght.intensity = Mathf.Lerp(lght.intensity, 0, fadeCounter);
			}
			
			// After a fade-out, isOff keeps Update in this branch, so the light stays dimmed until
			// fadeInLight.
			if (fadeCounter >= 1) {
				fadingIn = false;
				fadingOut = false;
			}
			
		}
	}

	public void fadeOutLight() {
		isOff = true;
		fadingIn = false;
		fadingOut = true;
		fadeCounter = 0;
	}

	public void fadeInLight() {
		isOff = false;
		fadingIn = true;
		fadingOut = false;
		fadeCounter = 0;
	}


}
