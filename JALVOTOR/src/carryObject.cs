using UnityEngine;

/// <summary>
/// An object the player can pick up with the pick-up button and carry in front of them. Near the
/// player it offers itself to the button; a placement spot ends the carry at a fixed pose.
/// </summary>
public class carryObject : MonoBehaviour {

	public string buttonTitle = "Pick Up";
	public Vector3 carryOffset = new Vector3(0, 1, 2);
	public float lerpSpeed = 8;

	bool carrying;
	bool ended;
	Vector3 endPos;
	Quaternion endRot;

	void Update() {
		if (carrying && playerControls.player) {
			Transform p = playerControls.player.transform;
			transform.position = Vector3.Lerp(transform.position, p.position + p.rotation * carryOffset, lerpSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, p.rotation, lerpSpeed * Time.deltaTime);
		} else if (ended) {
			transform.position = Vector3.Lerp(transform.position, endPos, lerpSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, endRot, lerpSpeed * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (!ended && other.tag == "Player" && pickupButton.button) {
			pickupButton.button.setButtonState(true, buttonTitle, gameObject);
		}
	}

	void OnTriggerExit(Collider other) {
		if (!carrying && other.tag == "Player" && pickupButton.button) {
			pickupButton.button.setButtonState(false, string.Empty, null);
		}
	}

	/// <summary>
	/// Sent by the pick-up button: picks up, or drops what is carried.
	/// </summary>
	void pressedPickupButton() {
		if (!ended) {
			setCarryState(!carrying);
		}
	}

	public void changeLerpSpeed(float speed) {
		lerpSpeed = speed;
	}

	/// <summary>
	/// Drops the object and settles it at pos and rot for good.
	/// </summary>
	public void endPickupUse(Vector3 pos, Quaternion rot) {
		ended = true;
		setCarryState(false);
		endPos = pos;
		endRot = rot;
		if (pickupButton.button) {
			pickupButton.button.setButtonState(false, string.Empty, null);
		}
	}

	void setCarryState(bool state) {
		carrying = state;
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb) {
			// A placed object stays where it was put.
			rb.isKinematic = state || ended;
		}
		if (playerControls.player) {
			playerWeapons weapons = playerControls.player.GetComponent<playerWeapons>();
			if (weapons) {
				weapons.carriedObject = state ? this : null;
			}
		}
	}
}
