using UnityEngine;

public class disableRigidBody : MonoBehaviour {

    public float time;
    private Rigidbody rb;

	// Use this for initialization
	void Start () {
        rb = gameObject.GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
        // Once time reaches 0 the body is set kinematic every frame. time is held at 0 so it stops
        // counting down.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            rb.isKinematic = true;
            time = 0;
        }
	}
}
