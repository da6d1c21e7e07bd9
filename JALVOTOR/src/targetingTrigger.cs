using UnityEngine;

/// <summary>
/// The player's targeting volume: the first visible collider with a target tag inside it becomes
/// the primary target and is handed to autoTargeting.
/// </summary>
public class targetingTrigger : MonoBehaviour {

	public static targetingTrigger trigger;

	public autoTargeting targeting;
	public string[] targetTags = { "Enemy" };

	internal Transform primaryTarget;

	void Awake() {
		trigger = this;
	}

	void OnTriggerStay(Collider other) {
		if (primaryTarget || System.Array.IndexOf(targetTags, other.tag) < 0) {
			return;
		}
		playerWeapons weapons = targeting.GetComponent<playerWeapons>();
		if (weapons && weapons.checkObjectVisibility(other.transform)) {
			primaryTarget = other.transform;
			targeting.setTarget(primaryTarget);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.transform == primaryTarget) {
			primaryTarget = null;
			targeting.setTarget(null);
		}
	}
}
