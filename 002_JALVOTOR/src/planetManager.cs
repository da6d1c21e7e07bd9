using UnityEngine;

/// <summary>
/// The planets of the current system on the starmap: planetButton reports which one is selected,
/// and the planet action flies the ship down to the selected one.
/// </summary>
public class planetManager : MonoBehaviour {
	public starmapManager starmap;
	internal GameObject currentPlanet;

	public void selectedPlanet(GameObject planet) {
		currentPlanet = planet;
	}

	public void deselectedPlanet(GameObject planet) {
		if (currentPlanet == planet) {
			currentPlanet = null;
		}
	}

	public void setPlanetAction() {
		if (currentPlanet) {
			StartCoroutine(starmap.fadeToPlanetScene());
		}
	}
}
