using UnityEngine;

/// <summary>
/// A vehicle the player gets into. Its water triggers make it rise while its float point is under
/// water, or wreck it: the player is put back out and the wreck replaces the vehicle.
/// </summary>
public class basicVehicle : MonoBehaviour {

	public GameObject vehicleCamera;
	public Transform exitPoint;
	public float floatSpeed = 2;
	public GameObject wreckPrefab;

	bool hasPlayer;
	bool inWater;

	void Update() {
		if (inWater) {
			transform.position += Vector3.up * floatSpeed * Time.deltaTime;
		}
	}

	public void playerEnter() {
		if (hasPlayer) {
			return;
		}
		hasPlayer = true;
		playerControls controls = playerControls.player.GetComponent<playerControls>();
		controls.inVehicle = true;
		controls.playerCanMove(false);
		playerControls.player.SetActive(false);
		if (vehicleCamera) vehicleCamera.SetActive(true);
		if (uiManager.manager) {
			uiManager.manager.setBottomBarState(false);
			uiManager.manager.setBottomBarVehicleState(true);
		}
	}

	public void enteredWater() {
		inWater = true;
	}

	public void exitedWater() {
		inWater = false;
	}

	public void vehicleDestroyed() {
		if (hasPlayer) {
			hasPlayer = false;
			playerControls.player.transform.position = exitPoint ? exitPoint.position : transform.position;
			playerControls.player.SetActive(true);
			playerControls controls = playerControls.player.GetComponent<playerControls>();
			controls.inVehicle = false;
			controls.playerCanMove(true);
			if (vehicleCamera) vehicleCamera.SetActive(false);
			if (uiManager.manager) {
				uiManager.manager.setBottomBarVehicleState(false);
				uiManager.manager.setBottomBarState(true);
			}
		}
		if (wreckPrefab) {
			Instantiate(wreckPrefab, transform.position, transform.rotation);
		}
		Destroy(gameObject);
	}
}
