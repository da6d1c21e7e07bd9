/*
 * Trigger volume that, when a collider tagged triggerTag enters, turns weather on or off through
 * the weatherManager singleton. It can also fade the weather light in or out and call the matching
 * indoorLight method in the opposite sense. checkWeather is public and can be called directly.
 */
using UnityEngine;

public class weatherTrigger : MonoBehaviour {

	[System.Serializable]
	public enum trigger {on,off}
	public trigger setWeather;
	
	public string triggerTag = "Player";
	
	public bool affectLight = true;
	public bool affectIndoorLight = true;

    void OnTriggerEnter (Collider other) {
        if (other.tag == triggerTag) {
            checkWeather();
        }
    }

    public void checkWeather () {
        if (setWeather == trigger.on) {
            weatherManager.weatherSys.turnOnWeather();
            // A light is skipped when its static reference is not set.
            if (affectLight && weatherLight.light) {
                weatherLight.light.fadeInLight();
            }
            if (affectIndoorLight && indoorLight.light) {
                indoorLight.light.turnOffIndoorLight();
            }
        }

        if (setWeather == trigger.off) {
            weatherManager.weatherSys.turnOffWeather();
            if (affectLight && weatherLight.light) {
                weatherLight.light.fadeOutLight();
            }
            if (affectIndoorLight && indoorLight.light) {
                indoorLight.light.turnOnIndoorLight();
            }
        }
    }
}
