/*
 * Spins the object about its local Z axis at speed degrees per second and keeps its current X and
 * Y angles.
 */
using UnityEngine;

public class muzzleSpin : MonoBehaviour
{
	public float speed;

	private float angle;

	private void Update()
	{
		angle += Time.deltaTime * speed;
		transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
	}
}
