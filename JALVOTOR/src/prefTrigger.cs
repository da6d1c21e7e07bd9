/*
 * Writes setTo into a saved integer once, on enable, on disable, on a tagged collider entering, or
 * on a puzzle callEvent, depending on triggerType. An optional delay postpones the write.
 */
using UnityEngine;
using System.Collections;

public class prefTrigger : MonoBehaviour {

	[System.Serializable]
	public enum trigger {onEnable, onDisable, colliderTrigger, puzzleTrigger};

	public string playerPref;
	public trigger triggerType;
	public int setTo = 1;

	public string triggerTag = string.Empty;

	public float delay;
	bool used;



	void OnEnable() {
		if (triggerType == trigger.onEnable) {
			doEvent ();
		}
	}

	void OnDisable() {
		if (triggerType == trigger.onDisable) {
			doEvent ();
		}
	}

	public void callEvent() {
		if (triggerType == trigger.puzzleTrigger) {
			doEvent ();
		}
	}

	void OnTriggerEnter(Collider other) {
		if (triggerType == trigger.colliderTrigger) {
			if (other.tag == triggerTag) {
				doEvent ();
			}
		} 
	}

	void doEvent() {
		// used limits it to one write per component instance, even if several triggers fire.
		if (!used) {
			used = true;
			if (delay > 0) {
				// An inactive object, as on disable, cannot run a coroutine; an Invoke still runs.
				if (gameObject.activeInHierarchy) {
					StartCoroutine (doDelay ());
				} else {
					Invoke ("completeEvent", delay);
				}
			} else {
				completeEvent ();
			}
		}
	}

	IEnumerator doDelay() {
		yield return new WaitForSeconds (delay);
		completeEvent ();
	}

	void completeEvent() {
		// Overwrites whatever is saved, so a saved 3 with setTo 1 becomes 1.
		saveManager.SetInt (playerPref, setTo);
	}


}
