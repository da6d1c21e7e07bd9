using UnityEngine;
using System.Collections;

public class weaponPickup : MonoBehaviour {
	public string playerPref;
    public GameObject particle;
	public float pickupDelay = 0.1f;
	bool pickedUp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The first trigger entry by a Player-tagged collider starts the pickup coroutine, and the
	/// particle spawns at once.
	/// </summary>
	void OnTriggerEnter (Collider other){
		if (other.tag == "Player" && !pickedUp) {
			pickedUp = true;
			StartCoroutine(delayWeaponPickup(other.gameObject));
            if (particle)
                Instantiate(particle, transform.position, Quaternion.Euler(0f,0f,0f));
		}
	}

	IEnumerator delayWeaponPickup(GameObject other)
	{
		yield return new WaitForSeconds (pickupDelay);
		// Sends playerPref as the weapon key to the player's whole hierarchy; no receiver is
		// required.
		other.BroadcastMessage ("gotNewWeapon", playerPref, SendMessageOptions.DontRequireReceiver);
		Destroy (this.gameObject);
	}
}
