/*
 * Shifts the object once by offset, in world space, when it starts.
 */
using UnityEngine;

public class offsetOnSpawn : MonoBehaviour
{
	public Vector3 offset = Vector3.up;

	private void Start()
	{
		transform.position += offset;
	}
}
