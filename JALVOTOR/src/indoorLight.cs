using UnityEngine;

/// <summary>
/// The light inside buildings, the counterpart of weatherLight: it fades out when the player goes
/// outside into weather and back in when the weather stops. A fade lasts about 3 s.
/// </summary>
public class indoorLight : MonoBehaviour {
	public static indoorLight light;

	Light lght;
	float onIntensity;
	float targetIntensity;

	void Awake() {
		light = this;
		lght = GetComponent<Light>();
		onIntensity = lght.intensity;
		targetIntensity = onIntensity;
	}

	void Update() {
		float step = onIntensity * Time.deltaTime / 3f;
		lght.intensity = Mathf.Clamp(targetIntensity, lght.intensity - step, lght.intensity + step);
	}

	public void turnOffIndoorLight() {
		targetIntensity = 0;
	}

	public void turnOnIndoorLight() {
		targetIntensity = onIntensity;
	}
}
