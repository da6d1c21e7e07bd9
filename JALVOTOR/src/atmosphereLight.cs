/*
 * Sets the attached Light's intensity from the shared atmosphere density and its color from the
 * shared time of day, each time the component is enabled.
 */
using UnityEngine;

public class atmosphereLight : MonoBehaviour {
	public Color dayColor = Color.white;
	public Color sunsetLight = new Vector4 (1f, 0.25f, 0f, 1f);
	public Color nightLight = new Vector4 (0.058f, 0.141f, 0.435f, 1.0f);
	
	void OnEnable(){
		Light sunLight = GetComponent<Light> ();
		// Density 85 or below clamps to 1, density 92.5 gives about 0.5 and density 100 gives
		// about 0.
		float atmospheric = (1f - (((atmosphereManager.atmosphereDensity / 100f) - 0.85f) * 6.667f));
		atmospheric = Mathf.Clamp (atmospheric, 0f, 1f);
		sunLight.intensity = atmospheric;
		if (atmosphereManager.timeOfDay < 2) {
			Debug.Log("Directional Light set to day.");
			sunLight.color = dayColor;
		}
		if (atmosphereManager.timeOfDay == 2) {
			Debug.Log("Directional Light set to sunset.");
			sunLight.color = sunsetLight;
		}
		if (atmosphereManager.timeOfDay == 3) {
			Debug.Log("Directional Light set to night.");
			sunLight.color = nightLight;
			sunLight.flare = null;
		}
	}
}
