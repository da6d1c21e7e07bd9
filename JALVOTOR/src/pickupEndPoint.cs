/*
 * One-shot drop zone for a carried object. The first time targetObject enters the trigger, it
 * plays endSound and tells the object's carryObject to move at endLerpSpeed to a fixed pose. It
 * then optionally reparents the object and fires the configured events.
 */
using UnityEngine;
using UnityEngine.Events;

public class pickupEndPoint : MonoBehaviour {

	public GameObject targetObject;
	public Vector3 endPosition;
    public Transform endPositionObject;
	public Vector3 endRotation;
	public float endLerpSpeed = 8;

    public Transform endParent;
	public AudioClip endSound;

	public bool targetObjectEvent;

    public UnityEvent endPickupUseEvent;

    public Transform puzzleEvent;

    bool used = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (!used) {
			if (targetObject != null) {
				// targetObject must carry a carryObject component; it is used without a null
				// check.
				if (other.gameObject == targetObject) {
					if (endSound) {
						AudioSource src = GetComponent<AudioSource> ();

						if (src) {
							src.PlayOneShot (endSound);
						}
                    }

					carryObject carry = targetObject.GetComponent<carryObject> ();
					carry.changeLerpSpeed (endLerpSpeed);

					// endPositionObject, when set, overrides both endPosition and endRotation.
					if (!endPositionObject) {
						carry.endPickupUse (endPosition, Quaternion.Euler (endRotation));
					} else {
						carry.endPickupUse (endPositionObject.transform.position, endPositionObject.rotation);
					}

                    
                    if (endParent) {
                        targetObject.transform.parent = endParent;
						Debug.Log ("SHOULD HAVE PARENTED");
                    }
					

					if (targetObjectEvent) {
						targetObject.BroadcastMessage ("callEvent", SendMessageOptions.DontRequireReceiver);
					}

                    if (endPickupUseEvent != null)
                    {
                        endPickupUseEvent.Invoke();
                    }
					
					if (puzzleEvent) {
						puzzleEvent.BroadcastMessage ("callEvent", SendMessageOptions.DontRequireReceiver);
					}

					// Set last, so all effects above happen exactly once; later entries are
					// ignored.
					used = true;
				}
			}
		}


	}


}
