using UnityEngine;

/// <summary>
/// The camera that films scanned models for the catalogue preview.
/// </summary>
[RequireComponent(typeof(Camera))]
public class scanCamera : MonoBehaviour {
	public static Transform camTransform;

	void Awake() {
		camTransform = transform;
	}
}
