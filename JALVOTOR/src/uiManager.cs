using UnityEngine;

/// <summary>
/// The in-game UI: the whole canvas, the bottom bars (on foot or in a vehicle) and the inventory
/// with its pages. The player stands still while the inventory is open.
/// </summary>
public class uiManager : MonoBehaviour {

	public static uiManager manager;

	public GameObject uiCanvas;
	public GameObject bottomBar;
	public GameObject bottomBarVehicle;
	public GameObject inventory;
	public GameObject[] inventoryPages;

	internal bool usingInventory;

	void Awake() {
		manager = this;
	}

	public void turnOnInventory(int page) {
		usingInventory = true;
		inventory.SetActive(true);
		for (int i = 0; i < inventoryPages.Length; i++) {
			inventoryPages[i].SetActive(i == page);
		}
		if (sfxManager.sfx) {
			sfxManager.sfx.PlayOneShotName("uiTab");
		}
		setPlayerState(false);
	}

	/// <summary>
	/// playSound is false when the caller plays its own sound.
	/// </summary>
	public void turnOffInventory(bool playSound) {
		usingInventory = false;
		inventory.SetActive(false);
		if (playSound && sfxManager.sfx) {
			sfxManager.sfx.PlayOneShotName("uiSelect");
		}
		setPlayerState(true);
	}

	public void setBottomBarState(bool state) {
		bottomBar.SetActive(state);
	}

	public void setBottomBarVehicleState(bool state) {
		bottomBarVehicle.SetActive(state);
	}

	public void setUICanvasState(bool state) {
		uiCanvas.SetActive(state);
	}

	void setPlayerState(bool state) {
		if (playerControls.player) {
			playerControls.player.GetComponent<playerControls>().playerCanMove(state);
		}
		if (mouseManager.manager && controllerTypeManager.usingKeyboard) {
			mouseManager.manager.setOverrideState(!state);
		}
	}
}
