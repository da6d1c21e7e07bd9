/*
 * Moves a platform between destination points, taking the player along as a short cutscene.
 * Entering the trigger starts a ride once the 3 second start-up delay has passed and any lock has
 * been lifted by callEvent. The ride advances current to the next destination and runs startMove,
 * which fades out, swaps the live player for a model and camera, lets Update slide the platform
 * while movingElevator is set, then restores the player at playerPos. When idle with
 * checkPlayerHeight set, the platform snaps to the destination nearest the player every 0.25
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class elevatorPlatform : MonoBehaviour {
	public GameObject playerModel, cam;
	public Transform[] destinations;
	public faderManager targetFader;
	public float elevatorSpeed = 0.25f, fadeSpeed = 3;
	public Transform playerPos;
	public float playerRotation;
	public AudioClip elevatorSound;
	public bool requiresUnlock;
	public bool checkPlayerHeight;

	private bool canUse;
	private int current;
	private bool usingElevator;
	private bool movingElevator;
	private Vector3 oldPos, newPos;
	private float goTime;
	private bool locked;
	private float counter;

	// Use this for initialization
	void Start () {
		StartCoroutine(allowUse());
		if (requiresUnlock) {
			locked = true;
		}
	}

	IEnumerator allowUse() {
		yield return new WaitForSeconds(3.0f);
		canUse = true;
	}
	// Update is called once per frame
	void Update () {
		if (movingElevator) {
			// With elevatorSpeed 0.25, goTime reaches 1 after 4 seconds; Lerp clamps past 1, so
			// the platform rests on newPos and the camera at 25 degrees yaw.
			goTime += Time.deltaTime * elevatorSpeed;
			transform.position = Vector3.Lerp(oldPos, newPos, goTime);
			cam.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0,-25,0),Quaternion.Euler(0,25,0), goTime);
			// A ride ends in startMove; a forced move ends once it has snapped.
			if (!usingElevator) movingElevator = false;
		}
		if (checkPlayerHeight==true) {
			if (movingElevator == false) {
				counter += Time.deltaTime;
				if (counter > 0.25f) {
					counter = 0;
					checkElevatorStatus();
				}
			}
		}
	}

	void checkElevatorStatus() {
		// Get player position & find which floor is closest to player's head height
		Vector3 playerPos = playerControls.player.transform.position;
		int closest = 0;
		float closestDist = 1000;
		// Uses full 3D distance; if every destination is 1000 or more units away, index 0 is kept.
		for (int i = 0; i < destinations.Length; i++) {
			float floorDistance = Vector3.Distance(playerPos, destinations[i].position);
			if (floorDistance < closestDist) {
				closestDist = floorDistance;
				closest = i;
			}
		}

		current = closest;
		transform.position = destinations[closest].position;
	}

	void OnTriggerEnter(Collider other) {
		if (canUse) {
			if (other.tag == "Player") {
				if (usingElevator == false) {
					if (locked == false) {
						startElevator();
					}
				}
			}
		}
	}

	void startElevator() {
		playerControls.player.GetComponent<playerControls>().playerCanMove(false);
		usingElevator = true;
		oldPos = destinations[current].position;
		current += 1;
		// Wraps to the first destination, so with three destinations a ride from index 2 goes to
		// 0.
		if (current >= destinations.Length) {
			current = 0;
		}
		newPos = destinations[current].position;
		goTime = 0;
		StartCoroutine(startMove());
	}

	IEnumerator startMove() {
		if (!targetFader) {
			targetFader = faderManager.fader;
		}
		targetFader.doFadeOut();
		yield return new WaitForSeconds(1.0f/fadeSpeed);
		playerControls.player.SetActive(false);
		uiManager.manager.setUICanvasState(false);
		cam.SetActive(true);
		playerModel.SetActive(true);
		targetFader.doFadeIn();

		movingElevator = true;
		GetComponent<AudioSource>().PlayOneShot(elevatorSound);
		// Moves for 1/elevatorSpeed minus one fade, and the following fade covers the rest, so the
		// platform reaches newPos as the screen goes dark: with speeds 0.25 and 3, that is 3.67
		// plus 0.33 seconds.
		yield return new WaitForSeconds(1.0f/elevatorSpeed-(1.0f/fadeSpeed));
		targetFader.doFadeOut();
		yield return new WaitForSeconds(1.0f/fadeSpeed);
		movingElevator = false;

		// Reset Player
		setPlayerState(true);
		uiManager.manager.setUICanvasState(true);
		playerControls.player.transform.position = playerPos.position;
		playerControls.player.transform.rotation = Quaternion.Euler(0,playerRotation, 0);
		cam.SetActive(false);
		playerModel.SetActive(false);
		targetFader.doFadeIn();
		yield return new WaitForSeconds(2.0f);
		// OnTriggerEnter cannot start another ride during the 2 seconds before this is cleared.
		usingElevator = false;
	}

	void setPlayerState(bool state) {
		playerControls.player.SetActive(state);
		playerControls.player.GetComponent<playerControls>().playerCanMove(state);
		if (state) {
			playerControls.player.GetComponent<playerWeapons>().unholsterWeapon();
		}
	}

	public void forceToState(int destinationIndex) {
		oldPos = destinations[current].position;
		current = destinationIndex;
		newPos = destinations[current].position;
		// A goTime of 1 makes the next Update place the platform on the destination at once, and
		// as no ride is active that Update also ends the move.
		goTime = 1;
		movingElevator = true;
	}

	// Unity Events
	public void callEvent() {
		if (requiresUnlock) {
			locked = false;
		}
	}
}
