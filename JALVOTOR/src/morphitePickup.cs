using UnityEngine;

/// <summary>
/// A morphite orb that glides to a target. A special target also wakes an object on arrival.
/// </summary>
public class morphitePickup : MonoBehaviour {

	public float moveSpeed = 2;

	Transform target;
	GameObject arrivalObject;

	void Update() {
		if (!target) {
			return;
		}
		transform.position = Vector3.Lerp(transform.position, target.position, moveSpeed * Time.deltaTime);
		if (arrivalObject && Vector3.Distance(transform.position, target.position) < 0.1f) {
			arrivalObject.SetActive(true);
			arrivalObject = null;
		}
	}

	public void setPositionTarget(Transform other) {
		target = other;
	}

	public void setSpecialTarget(Transform other, GameObject activateOnArrival) {
		target = other;
		arrivalObject = activateOnArrival;
	}
}
