/*
 * Relays a hit to target's gotHit handlers, and does nothing if target has none.
 */
using UnityEngine;

public class sendDamage : MonoBehaviour {

	public Transform target;

	public void gotHit(float amount){
		target.SendMessage("gotHit", amount, SendMessageOptions.DontRequireReceiver);
	}
}
