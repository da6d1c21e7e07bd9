/*
 * Keeps an object turned on the ground plane relative to a drop pod, and hides its arrow sprite
 * within 32 units of the pod.
 */
using UnityEngine;

public class dropPodArrow : MonoBehaviour {
	public Transform dropPod;
	public SpriteRenderer arrow;

	Quaternion lookRot;
	private bool arrowShown = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 myPos = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 targetPos = new Vector3(dropPod.position.x, 0, dropPod.position.z);
		float dist = Vector3.Distance(myPos, targetPos);
		if (arrowShown) {
			// At exactly 32 units neither branch changes the state, so the arrow keeps what it
			// last had.
			if (dist < 32) {
				arrowShown = false;
				setArrowState(false);
			}
		} else {
			if (dist > 32) {
				arrowShown = true;
				setArrowState(true);
			}
		}
		rotateToTarget();
	}

	void rotateToTarget() {
		Vector3 myPos = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 targetPos = new Vector3(dropPod.position.x, 0, dropPod.position.z);
		// The vector runs from the pod to this object, so the forward axis points away from the
		// pod; if both share a spot the last rotation is kept.
		Vector3 relativePos = (myPos - targetPos).normalized;
		if (relativePos != Vector3.zero) {
			lookRot = Quaternion.LookRotation(new Vector3(relativePos.x,0,relativePos.z));
		}
		transform.eulerAngles = lookRot.eulerAngles;
	}

	void setArrowState(bool state) {
		arrow.enabled = state;
	}
}
