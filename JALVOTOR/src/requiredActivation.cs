using UnityEngine;

/// <summary>
/// One of a securitySystem's required activations: it answers the system's poll as not active
/// until a puzzle sends it callEvent.
/// </summary>
public class requiredActivation : MonoBehaviour {

	bool activated;

	public void callEvent() {
		activated = true;
	}

	void checkActivation(GameObject system) {
		if (!activated) {
			system.SendMessage("receiveActivations", false);
		}
	}
}
