using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The player's health. At zero the player stops, the screen fades and the scene starts again.
/// </summary>
public class playerHealth : MonoBehaviour {

	public float maxHealth = 10;
	public AudioClip hurtSound;
	public float respawnDelay = 2;

	internal float health;

	bool canHurt = true;
	bool dead;

	void Start() {
		health = maxHealth;
	}

	public void gotHit(float amount) {
		if (!canHurt || dead) {
			return;
		}
		health -= amount;
		AudioSource src = GetComponent<AudioSource>();
		if (src && hurtSound) {
			src.PlayOneShot(hurtSound);
		}
		if (health <= 0) {
			health = 0;
			dead = true;
			StartCoroutine(died());
		}
	}

	/// <summary>
	/// False makes the player immune, e.g. while a planet is generated.
	/// </summary>
	public void canGetHurt(bool state) {
		canHurt = state;
	}

	IEnumerator died() {
		GetComponent<playerControls>().playerCanMove(false);
		if (faderManager.fader) {
			faderManager.fader.doFadeOut();
		}
		yield return new WaitForSeconds(respawnDelay);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
