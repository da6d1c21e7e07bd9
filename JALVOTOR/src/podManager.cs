using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The drop pod (the object named dropPod). It is set down at the planet's drop point, knows
/// whether the player is inside, and its display shows the planet's name, temperature and
/// pressure.
/// </summary>
public class podManager : MonoBehaviour {
	public static podManager pod;
	public Text nameText;
	public Text tempText;
	public Text pressureText;
	internal bool playerHere;

	void Awake() {
		pod = this;
	}

	/// <summary>
	/// Places the pod; playerInside says whether the player starts in it.
	/// </summary>
	public void setDropPoint(Vector3 position, Vector3 rotation, bool playerInside) {
		transform.position = position;
		transform.rotation = Quaternion.Euler(rotation);
		playerHere = playerInside;
	}

	public void resetDisplay() {
		if (nameText) nameText.text = nameGenerator.planetName;
		if (tempText) tempText.text = "Temperature: " + Mathf.FloorToInt(atmosphereManager.planetTemperature) + " Degrees";
		if (pressureText) pressureText.text = "Pressure: " + Mathf.FloorToInt(atmosphereManager.atmosphereDensity) + "%";
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			playerHere = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			playerHere = false;
			// terrainGenerator turns damage off while the player waits in the pod.
			playerHealth health = other.GetComponent<playerHealth>();
			if (health) health.canGetHurt(true);
		}
	}
}
