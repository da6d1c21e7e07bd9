using UnityEngine;

/// <summary>
/// Tells whether the player is on a pad or on keyboard and mouse: a pad button switches to the
/// pad, moving or clicking the mouse or unplugging every pad switches back.
/// </summary>
public class controllerTypeManager : MonoBehaviour {

	public static bool usingKeyboard = true;

	public static bool usingController {
		get { return !usingKeyboard; }
	}

	void Update() {
		bool padConnected = false;
		string[] names = Input.GetJoystickNames();
		for (int i = 0; i < names.Length; i++) {
			if (!string.IsNullOrEmpty(names[i])) {
				padConnected = true;
			}
		}
		if (!padConnected || Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0 || Input.GetMouseButtonDown(0)) {
			usingKeyboard = true;
			return;
		}
		for (int b = 0; b < 20; b++) {
			if (Input.GetKeyDown(KeyCode.JoystickButton0 + b)) {
				usingKeyboard = false;
			}
		}
	}
}
