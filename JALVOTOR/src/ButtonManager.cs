using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Selects its button for pad users: when it is enabled, when the pad is used with nothing
/// selected, or when the game is unpaused, as its flags say.
/// </summary>
public class ButtonManager : MonoBehaviour {

	public bool selectOnEnable;
	public bool selectOnControllerMove;
	public bool selectOnUnpause;

	bool wasPaused;

	void OnEnable() {
		if (selectOnEnable) {
			select();
		}
	}

	void Update() {
		bool paused = pauseManager.manager && pauseManager.manager.paused;
		if (selectOnUnpause && wasPaused && !paused) {
			select();
		}
		wasPaused = paused;
		if (selectOnControllerMove && controllerTypeManager.usingController && EventSystem.current && !EventSystem.current.currentSelectedGameObject) {
			select();
		}
	}

	void select() {
		if (EventSystem.current && controllerTypeManager.usingController) {
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}
}
