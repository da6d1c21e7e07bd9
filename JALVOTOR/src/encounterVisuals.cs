/*
 * Animates encounter visuals by activating one of visualObjects and moving encounterParent along a
 * fixed path. Each start call first hides every visual, and an index of -1 then leaves nothing
 * shown. The planet entrance coroutine is kept so the exit can stop it before moving the parent
 * out.
 */
using UnityEngine;
using System.Collections;


public class encounterVisuals : MonoBehaviour {
	public Transform encounterParent;
	public GameObject[] visualObjects;

	private Coroutine entrance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void doWarpAnimation(float delay, int objectNum) {
		clearAll();
		if (objectNum == -1) {
			return;
		}
		StartCoroutine(warpAnimation(delay, objectNum));
	}

	public void doPlanetEntrance(float delay, int objectNum) {
		clearAll();
		if (objectNum == -1) {
			return;
		}
		entrance = StartCoroutine(planetAnimationEntrance(delay, objectNum));
	}

	public void doPlanetExit(float delay) {
		if (entrance != null) StopCoroutine(entrance);
		StartCoroutine(planetAnimationExit(delay));
	}

	IEnumerator warpAnimation(float delay, int objectNum) {
		yield return new WaitForSeconds(delay); // Give enemy the time to jump in
		visualObjects[objectNum].SetActive(true);

		// Moves linearly from z 300 to z -100 over 3 seconds, then hides the visual after 2 more
		// seconds.
		Vector3 startPos = new Vector3(0,2.5f,300);
		Vector3 endPos = new Vector3(0,2.5f,-100);
		encounterParent.transform.position = startPos;
		float goTime = 0;
		while (goTime <= 1f) {
			goTime += Time.deltaTime/3.0f;
			encounterParent.transform.position = Vector3.Lerp(startPos, endPos, goTime);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(2.0f);
		visualObjects[objectNum].SetActive(false);
	}

	IEnumerator planetAnimationEntrance(float delay, int objectNum) {
		yield return new WaitForSeconds(delay); // Give enemy the time to jump in
		visualObjects[objectNum].SetActive(true);

		Vector3 startPos = new Vector3(0,-5f,15f);
		Vector3 endPos = new Vector3(0,0.6f,10);
		encounterParent.transform.position = startPos;
		float goTime = 0;
		// Lerping from the current position by a growing goTime eases in: each frame covers goTime
		// of the remaining gap, and goTime reaches 1 after 24 seconds, landing exactly on endPos;
		// the visual stays shown afterwards.
		while (goTime <= 1f) {
			goTime += Time.deltaTime/24.0f;
			encounterParent.transform.position = Vector3.Lerp(encounterParent.transform.position, endPos, goTime);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(2.0f);
	}

	IEnumerator planetAnimationExit(float delay) {
		yield return new WaitForSeconds(delay);
		Vector3 startPos = new Vector3(0,0.6f,10);
		Vector3 endPos = new Vector3(0,-10f,-10);
		// Snaps to the entrance end point first, so the exit starts from the same place even if
		// the entrance was stopped partway.
		encounterParent.transform.position = startPos;
		float goTime = 0;
		while (goTime <= 1f) {
			goTime += Time.deltaTime/24.0f;
			encounterParent.transform.position = Vector3.Lerp(encounterParent.transform.position, endPos, goTime);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(2.0f);
	}

	void clearAll() {
		for (int a = 0; a < visualObjects.Length; a++) {
			visualObjects[a].SetActive(false);
		}
	}
}
