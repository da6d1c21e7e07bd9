/*
 * Turns a left click on this object's collider into a keypad press on targetPhone. The press
 * counts only when the click is within 3 units of the camera.
 */
using UnityEngine;

public class phoneButton : MonoBehaviour {

	public int buttonNum;

	public phoneSystem targetPhone;

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			fingerRaycast (Input.mousePosition);
		}
	}
	void fingerRaycast(Vector2 pos) {
		bool didHit = false;
		
		Ray ray =  MonoBehaviourSingleton<cameraManager>.Instance.cam.ScreenPointToRay(pos);

		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			
			// Only the first collider hit counts, so a button hidden behind another object cannot
			// be pressed.
			if (hit.transform.gameObject == gameObject) {
				doRaycastEvent (hit.distance);
			}

		}
	}
	
	/// <summary>
	/// Public so other raycasters can pass their own hit distance; anything at 3 or more is
	/// ignored.
	/// </summary>
	public void doRaycastEvent(float dist) {
		
		if (dist < 3) {
			pressedButton ();
		}
	}
	
	void pressedButton() {
		targetPhone.pressedNumber (buttonNum);
	}
}
