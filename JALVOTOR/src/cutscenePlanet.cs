using UnityEngine;

/// <summary>
/// The planet shown in cutscenes; colorManager tints it with the planet's fog colour.
/// </summary>
public class cutscenePlanet : MonoBehaviour {
	public static cutscenePlanet planet;
	public Renderer[] planetRenderers = new Renderer[0];

	void Awake() {
		planet = this;
	}

	public void updatePlanetColors(Color fog) {
		for (int i = 0; i < planetRenderers.Length; i++) {
			planetRenderers[i].material.color = fog;
		}
	}
}
