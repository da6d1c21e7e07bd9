/*
 * Runs a shop encounter. When a Player-tagged collider enters the trigger, activateShop does
 * nothing if the player is in a vehicle. Otherwise it freezes the player's movement and gravity,
 * sets the animParameter bool for 2 s and opens the trader UI after 1 s. Escape or deactivateShop
 * restores movement and gravity, broadcasts updateUpgrade to the player and closes the UI. A
 * non-null playerTarget marks the shop as open.
 */
using UnityEngine;
using System.Collections;

public class resourceShopManager : MonoBehaviour {

	public Transform lookTarget;
	public Animator animator;
	public float lookSpeed = 4;
	Transform playerTarget;
	public string animParameter = "talk";

	void Start () {
	
	}

	void Update () {
        if(playerTarget) {
            // Looks at a point lerped from just ahead of the player toward lookTarget at the
            // player's own height. The turn eases in and never tilts.
            playerTarget.LookAt(Vector3.Lerp(playerTarget.position + playerTarget.forward, new Vector3(lookTarget.position.x, playerTarget.position.y,lookTarget.position.z) ,Time.deltaTime * lookSpeed));
        }
		if (playerTarget && Input.GetKeyDown (KeyCode.Escape)) {
			deactivateShop();
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player")
        {
            activateShop();
        }
	}


	public void activateShop() {
        if (playerControls.player.GetComponent<playerControls>().inVehicle) {
            return;
        }
		if (animator) {
			StartCoroutine (doAnimation ());
		}
        playerControls.player.GetComponent<playerControls>().playerCanMove(false);
        playerControls.player.GetComponent<playerControls>().setGravityState(false);
        playerTarget = playerControls.player.transform;
		StartCoroutine (delayOpenUI(1));
	}

	public void deactivateShop() {
		StartCoroutine (delayCloseUI (0));
        playerControls.player.GetComponent<playerControls>().playerCanMove(true);
        playerControls.player.GetComponent<playerControls>().setGravityState(true);
        playerControls.player.BroadcastMessage("updateUpgrade", SendMessageOptions.DontRequireReceiver);
        playerTarget = null;
	}

	IEnumerator delayOpenUI(float delay) {
		yield return new WaitForSeconds (delay);
		// The shop may have been closed during the delay.
		if (playerTarget) {
			traderUI.ui.openShop (gameObject);
		}
	}

	IEnumerator delayCloseUI(float delay) {
		yield return new WaitForSeconds (delay);
		traderUI.ui.closeTradingMenu (false);
	}

	IEnumerator doAnimation() {
		animator.SetBool (animParameter, true);
		yield return new WaitForSeconds (2);
		animator.SetBool (animParameter, false);
	}
}
