using UnityEngine;

/// <summary>
/// An NPC that takes a free work spot: it walks there, faces the work, plays the work animation
/// for workTime seconds, then frees the spot and walks back to where it stood.
/// </summary>
public class interactiveNPC : MonoBehaviour {

	public Animator animator;
	public float walkSpeed = 2;
	public float workTime = 10;

	npcWorkObject workSpot;
	Transform workPos;
	Transform workTarget;
	string workAnim;
	float workTimer;
	Vector3 idlePos;
	bool returning;

	void Start() {
		idlePos = transform.position;
	}

	void Update() {
		if (workSpot) {
			if (walkTo(workPos.position)) {
				if (workTarget) {
					transform.LookAt(new Vector3(workTarget.position.x, transform.position.y, workTarget.position.z));
				}
				if (workTimer == 0 && animator && workAnim != string.Empty) {
					animator.Play(workAnim);
				}
				workTimer += Time.deltaTime;
				if (workTimer > workTime) {
					workSpot.setWorkingState(false);
					workSpot = null;
					returning = true;
				}
			}
		} else if (returning && walkTo(idlePos)) {
			returning = false;
		}
	}

	/// <summary>
	/// Refused (false) while it is already working.
	/// </summary>
	public bool setToWork(string anim, Transform pos, Transform target, npcWorkObject spot) {
		if (workSpot) {
			return false;
		}
		workAnim = anim;
		workPos = pos;
		workTarget = target;
		workSpot = spot;
		workTimer = 0;
		return true;
	}

	/// <summary>
	/// Steps toward pos; true once there.
	/// </summary>
	bool walkTo(Vector3 pos) {
		Vector3 toPos = pos - transform.position;
		float step = walkSpeed * Time.deltaTime;
		transform.position = toPos.magnitude <= step ? pos : transform.position + toPos.normalized * step;
		return transform.position == pos;
	}
}
