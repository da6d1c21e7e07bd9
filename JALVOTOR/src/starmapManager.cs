using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The starmap's scene moves: shaking the ship when it is hit, fading to the death or planet
/// scene, and finishing a system jump with the sun's warp.
/// </summary>
public class starmapManager : MonoBehaviour {
	public static Color sunColor = Color.white;

	public Transform shipVisual;
	public float shakeAmount = 0.25f;
	public sunManager sun;
	public string deathScene = "death";
	public string planetScene = "planetApproach";

	public void doVisualMove(float time) {
		StartCoroutine(visualMove(time));
	}

	IEnumerator visualMove(float time) {
		Vector3 startPos = shipVisual.localPosition;
		float t = 0;
		while (t < time) {
			t += Time.deltaTime;
			shipVisual.localPosition = startPos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			yield return null;
		}
		shipVisual.localPosition = startPos;
	}

	public IEnumerator fadeToDeathScene() {
		yield return StartCoroutine(fadeOut());
		SceneManager.LoadScene(deathScene);
	}

	public IEnumerator fadeToPlanetScene() {
		yield return StartCoroutine(fadeOut());
		SceneManager.LoadScene(planetScene);
	}

	public IEnumerator finishSystemTravel(float delay) {
		yield return new WaitForSeconds(delay);
		if (sun) {
			sun.fullWarpAnimation();
		}
	}

	IEnumerator fadeOut() {
		if (faderManager.fader) {
			faderManager.fader.doFadeOut();
			yield return new WaitForSeconds(1f / faderManager.fader.fadeSpeed);
		}
	}
}
