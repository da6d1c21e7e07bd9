using UnityEngine;

/// <summary>
/// The altar a morphite orb is brought to: activation plays its animation and sound and shows its
/// objects.
/// </summary>
public class morphiteAltar : MonoBehaviour {

	public Animator animator;
	public string animParameter = "activated";
	public AudioClip activateSound;
	public GameObject[] activateObjects;

	public void doActivation() {
		if (animator) {
			animator.SetBool(animParameter, true);
		}
		AudioSource src = GetComponent<AudioSource>();
		if (src && activateSound) {
			src.PlayOneShot(activateSound);
		}
		for (int i = 0; i < activateObjects.Length; i++) {
			activateObjects[i].SetActive(true);
		}
	}
}
