/*
 * lifeTime seconds after Start, calls setScaleState(false) on this object's velocityTrigger, if it
 * has one.
 */
using UnityEngine;
using System.Collections;

public class velocityTriggerDelay : MonoBehaviour {

	public float lifeTime = 1;

	void Start() {
		StartCoroutine (delay());
	}

	IEnumerator delay() {
		yield return new WaitForSeconds (lifeTime);

		velocityTrigger t = GetComponent<velocityTrigger>();
		if (t) {
			t.setScaleState(false);
		}
	}
}
