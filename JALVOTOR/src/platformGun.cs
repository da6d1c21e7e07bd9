/*
 * A gun that launches a single temporary platform. spawnPlatform replaces any existing platform
 * unless the player is standing on it. Update slides the platform to its end point and starts a
 * scale-down after its lifetime. While no platform exists, Update regrows the cube model shown on
 * the gun. Platform size and lifetime come from saved upgrade levels.
 */
using UnityEngine;
using System.Collections;

public class platformGun : MonoBehaviour {

	public Transform cam;
	public Transform spawnPos;
	public GameObject platform;
	public Transform cubeModel;

	public AudioClip endSound;

	Vector3 startPos;
	Vector3 endPos;
	GameObject targetPlatform;

	float goTime;

	float platformLife = 6;
	float lifeTime;
	bool canDestroy;
	holoPlatform targetScript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (targetPlatform) {
			// goTime rises by 3 per second, so the platform reaches endPos in about a third of a
			// second; Lerp clamps past 1.
			targetPlatform.transform.position = Vector3.Lerp (startPos, endPos, goTime);
			goTime += Time.deltaTime * 3;

			lifeTime += Time.deltaTime;
			// canDestroy makes sure the destroy coroutine starts only once per platform.
			if (lifeTime > platformLife && canDestroy) {
				canDestroy = false;
				StartCoroutine (platformDestroy ());
			}
		} else {
			goTime += Time.deltaTime * 2;

			// goTime restarts at 0 after a destroy, so the cube grows back to full size over half
			// a second.
			cubeModel.transform.localScale = Vector3.Lerp (Vector3.zero, new Vector3 (0.02f, 0.01f, 0.02f), goTime);

		}
	}

	public bool spawnPlatform() {
		if (targetPlatform) {
			// Returning false tells the caller no platform was fired because the player is on the
			// current one.
			if (targetScript.isPlayerHere ()) {
				return false;
			} else {
				Destroy (targetPlatform);
				targetScript = null;
				lifeTime = 0;
			}

		}

		cubeModel.gameObject.SetActive (false);

		GameObject newPlatform = Instantiate (platform, spawnPos.position, Quaternion.Euler (0, 0, 0));
		// With platformSize 2, the scale is 0.4 + 0.25 = 0.65.
		newPlatform.transform.localScale = (Vector3.one * (0.4f + (saveManager.GetInt("platformSize") * 0.125f)));
		targetPlatform = newPlatform;
		targetScript = targetPlatform.GetComponentInChildren<holoPlatform> ();

		startPos = newPlatform.transform.position;
		endPos = startPos + (cam.transform.forward * 10);

		float distance = Vector3.Distance (startPos, endPos);


		RaycastHit hit;
		// The ray starts at the gun rather than spawnPos; any hit closer than 10 units shortens
		// the path to that point.
		if (Physics.Raycast (transform.position, cam.transform.forward, out hit)) {
			if (hit.distance < distance) {
				endPos = hit.point;
			}
		}

		goTime = 0;
		lifeTime = 0;
		// With platformTime 3, a platform lasts 12 seconds.
		platformLife = 6 + (saveManager.GetInt("platformTime") * 2);

		canDestroy = true;
		return true;
	}

	IEnumerator platformDestroy() {
		GameObject endingPlatform = targetPlatform;
		targetPlatform.GetComponentInChildren<Animator> ().SetBool ("scaleDown", true);
		GetComponent<AudioSource> ().PlayOneShot (endSound);
		// The 0.51 second wait lets the scale-down animation finish before the platform is
		// destroyed. A platform shot meanwhile has replaced it and stays.
		yield return new WaitForSeconds (0.51f);
		if (targetPlatform != endingPlatform) {
			yield break;
		}
		Destroy (targetPlatform);
		goTime = 0;

		cubeModel.transform.localScale = Vector3.zero;
		cubeModel.gameObject.SetActive (true);
	}

	IEnumerator forceDestroy(GameObject other) {
		other.GetComponentInChildren<Animator> ().SetBool ("scaleDown", true);
		GetComponent<AudioSource> ().PlayOneShot (endSound);
		yield return new WaitForSeconds (0.51f);
		Destroy (targetPlatform);
		goTime = 0;

		cubeModel.transform.localScale = Vector3.zero;
		cubeModel.gameObject.SetActive (true);
	}
}
