using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Takes the game back to the menu: the objects the game keeps across scenes (the player and the
/// persistent data) are destroyed so the menu starts fresh, time runs again and the menu scene
/// loads.
/// </summary>
public class destroyAndReload : MonoBehaviour {

	public string menuScene = "menu";

	public void selfDestruct() {
		if (playerControls.player) {
			Destroy(playerControls.player.transform.root.gameObject);
		}
		if (persistentDataParent.Instance) {
			Destroy(persistentDataParent.Instance.gameObject);
		}
		Time.timeScale = 1;
		SceneManager.LoadScene(menuScene);
	}
}
