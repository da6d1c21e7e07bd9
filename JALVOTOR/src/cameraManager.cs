using UnityEngine;

/// <summary>
/// The scene's main camera, with a shake that decays over time.
/// </summary>
public class cameraManager : MonoBehaviourSingleton<cameraManager> {

	public Camera cam;
	public float shakeDecay = 1;

	float shake;
	Vector3 restPosition;

	void LateUpdate() {
		if (shake > 0) {
			shake = Mathf.Max(0, shake - shakeDecay * Time.deltaTime);
			cam.transform.localPosition = restPosition + new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
		}
	}

	public void doCameraShake(float amount) {
		if (shake <= 0) {
			restPosition = cam.transform.localPosition;
		}
		shake = amount;
	}
}
