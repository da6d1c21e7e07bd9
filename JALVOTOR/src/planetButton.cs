/*
 * A starmap UI button that forwards presses, selection and deselection for its planet to
 * planetManager. It does so only while the starmap is driven by a controller. getTargetManager and
 * setPlanetTarget must be called before these events fire.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class planetButton : MonoBehaviour, ISelectHandler, IDeselectHandler {

	GameObject target;
	planetManager targetManager;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Marks this as the button ButtonManager should select when enabled, on controller movement
	/// and on unpause.
	/// </summary>
	public void setInitial() {
		ButtonManager bm = GetComponent<ButtonManager> ();
		
		if (bm) {
			bm.selectOnEnable = true;
			bm.selectOnControllerMove = true;
			bm.selectOnUnpause = true;
		}
	}

	public void getTargetManager(planetManager other) {
		targetManager = other;
	}

	public void setPlanetTarget(GameObject other) {
		target = other;
	}
	
	public void pressedButton() {
		if (starmapController.controller.usingController) {
			targetManager.setPlanetAction();
		}
	}

	public void OnSelect(BaseEventData eventData) {
		if (starmapController.controller.usingController) {
			targetManager.selectedPlanet (target);
		}
	}

	public void OnDeselect(BaseEventData eventData) {
		if (starmapController.controller.usingController) {
			targetManager.deselectedPlanet (target);
		}
	}

	public void destroyButton() {

	}
}
