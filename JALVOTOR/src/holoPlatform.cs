using UnityEngine;

/// <summary>
/// A holo platform's top: it knows whether the player stands on it.
/// </summary>
public class holoPlatform : MonoBehaviour {

	bool playerHere;

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			playerHere = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			playerHere = false;
		}
	}

	public bool isPlayerHere() {
		return playerHere;
	}
}
