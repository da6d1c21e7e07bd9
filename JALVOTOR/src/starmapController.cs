using UnityEngine;

/// <summary>
/// Tells the starmap's buttons whether a pad is in use.
/// </summary>
public class starmapController : MonoBehaviour {
	public static starmapController controller;
	internal bool usingController;

	void Awake() {
		controller = this;
	}

	void Update() {
		usingController = controllerTypeManager.usingController;
	}
}
