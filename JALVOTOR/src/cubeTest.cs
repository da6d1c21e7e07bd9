using UnityEngine;

public class cubeTest : MonoBehaviour {

    public float x;
    public float y;
    public float z;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Built from the current right vector, so each frame depends on the previous frame's
        // rotation.
        transform.rotation = Quaternion.Euler(x * transform.right.x, y, z + x *-transform.right.z);

        // y turns 90 degrees per second.
        y += Time.deltaTime * 90;
        Debug.Log(transform.right);
    }
}
