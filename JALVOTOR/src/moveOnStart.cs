/*
 * On each enable, sets target to the stored position and Euler rotation in local or world space.
 * If no target is assigned, this object's transform is used.
 */
using UnityEngine;
public class moveOnStart : MonoBehaviour {
	public Transform target;
	public Vector3 position;
	public Vector3 rotation;
    public bool useLocal = true;

	void OnEnable() {
		if(!target) {
			target = transform;
		}
        if (useLocal)
        {
            target.localPosition = position;
            target.localEulerAngles = rotation;
        }
        else
        {
            target.position = position;
            target.eulerAngles = rotation;
        }
	}
}
