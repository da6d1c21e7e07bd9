using UnityEngine;

/// <summary>
/// The planets of the current system on the starmap: planetButton reports which one is selected,
/// and the planet action saves the selected one's seed, name and atmosphere, then flies the ship
/// down to it. Each planet's seed is rolled when the starmap starts.
/// </summary>
public class planetManager : MonoBehaviour {
	public starmapManager starmap;
	public planetButton[] buttons;
	public GameObject[] planets;
	public nameGenerator nameGen;
	internal GameObject currentPlanet;
	internal int[] seeds;

	/// <summary>
	/// Hands each button its planet and this manager; pads start on the first button.
	/// </summary>
	void Start() {
		seeds = new int[planets.Length];
		for (int i = 0; i < seeds.Length; i++) {
			seeds[i] = Random.Range(int.MinValue, int.MaxValue);
		}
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
			int seed = seeds[System.Array.IndexOf(planets, currentPlanet)];
			saveManager.SetInt("currentPlanetSeed", seed);
			Random.InitState(seed);
			saveManager.SetString("currentPlanetName", nameGen.getPlanetName());
			atmosphereManager.atmosphere.seedSetupAtmosphere();
			saveManager.SetFloat("currentPlanetTemp", atmosphereManager.planetTemperature);
			saveManager.SetFloat("currentPlanetDensity", atmosphereManager.atmosphereDensity);
			saveManager.SetFloat("currentPlanetWindspeed", atmosphereManager.windSpeed);
			saveManager.SetInt("currentPlanetLivability", atmosphereManager.livability);
			StartCoroutine(starmap.fadeToPlanetScene());
		}
	}
}
