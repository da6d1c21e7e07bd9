using UnityEngine;

/// <summary>
/// The sky's ambience; the cloud layer is shown with sunset weather.
/// </summary>
public class ambienceManager : MonoBehaviour {
	public GameObject clouds;

	public void setCloudState(bool state) {
		clouds.SetActive(state);
	}
}
