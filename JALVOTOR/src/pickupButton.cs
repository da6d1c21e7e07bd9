/*
 * Single on-screen pickup prompt, reachable through the static button. setButtonState slides it
 * between inactivePos and activePos and records the object to notify. A press broadcasts
 * pressedPickupButton to that object at the end of the frame. A hide request while the player
 * carries an object or uses a temporary weapon, or a show request for a different object while a
 * target is set, only relabels it Drop and keeps its position and target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class pickupButton : MonoBehaviour {

	public Vector3 inactivePos;
	public Vector3 activePos;

	RectTransform rect;

	Vector3 targetPos;

    public Text text;
    GameObject target;

    public static pickupButton button;

	void OnEnable() {
		// A second button is removed; the first one stays the button.
		if (button && button != this) {
			Destroy (gameObject);
			return;
		}
		button = this;
		rect = GetComponent<RectTransform> ();
	}

	void Start() {
		targetPos = inactivePos;
	}

	void Update() {
		// Covers Time.deltaTime * 4 of the remaining distance each frame, about 7% at 60 fps, so
		// the motion slows near the target.
		rect.localPosition = Vector3.Lerp(rect.localPosition,targetPos, Time.deltaTime * 4);
	}

	public void pressedButton() {
		StartCoroutine (delayPressed ());
	}

	IEnumerator delayPressed() {
		yield return new WaitForEndOfFrame ();
		if (target) {
			target.BroadcastMessage ("pressedPickupButton", SendMessageOptions.DontRequireReceiver);
		}
	}

    public void setButtonState(bool active, string buttonTitle, GameObject targetObject)
    {
        if (!active)
        {
            playerWeapons weapons = playerControls.player.GetComponent<playerWeapons>();
            if (weapons)
            {
                if (weapons.isCarryingObject() || weapons.usingTempWeapon)
                {
                    text.text = "Drop";
                    return;
                }
            }
        }
        else {
            if (target)
            {
                if (targetObject != target)
                {
                    text.text = "Drop";
                    return;
                }
            }
        }

        if (active) {
			targetPos = activePos;
		}
		else {
			targetPos = inactivePos;
		}
		// An empty title keeps the previous label.
		if (buttonTitle != string.Empty) {
			text.text = buttonTitle;
		}
        target = targetObject;
	}
    
}
