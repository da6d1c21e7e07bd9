/*
 * On each physics step, computes a velocity of length strength pointing from this trigger toward
 * dir, and broadcasts it to objects that enter. Objects that exit get a matching message with no
 * value. setScaleState switches the box collider between the size cached in Start and zero,
 * turning the trigger off without disabling the component.
 */
using UnityEngine;

public class velocityTrigger : MonoBehaviour
{
    public bool update;
    public bool fixedUpdate;
    public Transform dir;
    public float strength = 4;
    public bool activeOnStart = true;
    Vector3 vel = Vector3.zero;
    Vector3 origScale;

    void Start()
    {
        //Cache the original collider settings.
        BoxCollider box = GetComponent<BoxCollider>();
        // Without a BoxCollider, origScale stays zero and setScaleState does nothing.
        if (box)
        {
            origScale = box.size;
        }

        //if we're not supposed to be active on start, then do that.
        setScaleState(activeOnStart);
    }

    void FixedUpdate()
    {
        // Entry uses the value from the latest FixedUpdate; for example, dir 10 units away with
        // strength 4 gives a vector of length 4.
        vel = (dir.position - transform.position).normalized * strength;
    }

    void OnTriggerEnter(Collider other)
    {
        other.transform.BroadcastMessage("enteredVelocityTrigger", vel, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerExit(Collider other)
    {
        other.transform.BroadcastMessage("exitedVelocityTrigger", SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {
    }

    public void setScaleState(bool state)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box)
        {
            if (state)
            {
                box.size = origScale;
            }
            else
            {
                box.size = Vector3.zero;
            }
        }
    }
}
