using UnityEngine;

/// <summary>
/// The planets of the current system on the starmap: planetButton reports which one is selected,
/// and the planet action flies the ship down to the selected one.
/// </summary>
public class planetManager : MonoBehaviour {
	public starmapManager starmap;
	public planetButton[] buttons;
	public GameObject[] planets;
	internal GameObject currentPlanet;

	/// <summary>
	/// Hands each button its planet and this manager; pads start on the first button.
	/// </summary>
	void Start() {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].getTargetManager(this);
			buttons[i].setPlanetTarget(planets[i]);
		}
		if (buttons.Length > 0) {
			buttons[0].setInitial();
		}
	}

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
