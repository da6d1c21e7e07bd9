/*
 * Runs a boss that hovers above the player, turns toward them and alternates two attacks while the
 * player is within 250 units. Update counts shootCounter down and starts shootGuns. When that
 * volley ends it starts the missile charge, after which Update counts down again and starts
 * fireMissiles, which clears the charge flag so the cycle returns to guns. gotHit lowers health
 * and reports it to a boss bar. Reaching zero runs a timed death sequence that ends by destroying
 * the object.
 */
using UnityEngine;
using System.Collections;

public class droneBoss : MonoBehaviour {
	public float health = 30;
	public float bulletSpeed = 60;
	public Transform leftGun, rightGun;
	public GameObject bullet, missile;
	public Transform leftBulletPos, rightBulletPos;
	public ParticleSystem leftParticle, rightParticle;
	public GameObject leftFlash, rightFlash;
	public GameObject bossBarPrefab;
	public AudioClip shootSound, hurtSound, deathSound;
	public AudioClip dissolveSound;
	public GameObject[] activateOnDeath;
	public Animator animator;
	public Vector3 startPosition;

	private GameObject bossBar;
	private Transform target;
	private Vector3 targetPos;
	private Quaternion lookRot;
	private CharacterController controller;
	private AudioSource audioSrc;
	private bool died;
	private bool shooting;
	private bool charging;
	private bool chargingMissiles;
	private bool firingMissiles;
	/// <summary>
	/// Seconds until the next attack; it only counts down while the player is in range, so the
	/// first volley comes after 10 in-range seconds.
	/// </summary>
	private float shootCounter = 10;
	private bool canHurt = true;

	public float turnSpeed = 4;

	void Start() {
		controller = GetComponent<CharacterController>();
		audioSrc = GetComponent<AudioSource>();
		StartCoroutine(startBoss());
		StartCoroutine(turnOnBar());
		// Doubles the inspector value, so 30 becomes 60; the boss bar is created about 4 seconds
		// later and receives this doubled total.
		health *= 2.0f;
	}

	IEnumerator turnOnBar()
	{
		yield return new WaitForSeconds(1.0f);
		musicManager.manager.setBossMusicState(true);
		yield return new WaitForSeconds(3.0f);
		createBossBar();
	}

	void createBossBar()
	{
		bossBar = Instantiate(bossBarPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		bossBar.BroadcastMessage("getTotalHealth",health, SendMessageOptions.DontRequireReceiver);
		bossBar.BroadcastMessage("getBossName","Drone Sentry", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator startBoss() {
		// Caches the player transform that Update, aimGuns and both shoot methods read.
		target = playerControls.player.transform;
		yield return new WaitForSeconds(8.0f);
	}

	void Update() {
		if (!died) {
			if (target) {
				// Set starting Y position
					transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, target.position.y + 8,transform.position.z), Time.deltaTime/4.0f);
					// After easing toward 8 units above the player by deltaTime/4 of the gap each
					// frame, the height is clamped between 32.5 and 1000 whatever the player's
					// height.
					transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, 32.5f, 1000), transform.position.z);
				// Look for player
				float distanceFromTarget = Vector3.Distance(transform.position, target.position);
				// Beyond 250 units only the height changes; turning, aiming and both attack timers
				// pause.
				if (distanceFromTarget < 250) {
					// Rotate to target
					targetPos = new Vector3(target.transform.position.x, 0, target.transform.position.z);
					rotateToTarget();
					aimGuns();
					// Check if charging missiles
					if (chargingMissiles == false) {
						// If not, do shooting attacks
						if (shooting == false) {
							shootCounter -= Time.deltaTime;
							if (shootCounter < 0) {
								doShootingAttack();
							}
						}
					} else if (firingMissiles == false) {
						// During the charge the same counter, set to 4 by startChargingMissiles,
						// times the wait before missiles fire.
						shootCounter -= Time.deltaTime;
						if (shootCounter < 0) {
							doFireMissiles();
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// Turns only around the vertical axis, covering a turnSpeed*deltaTime fraction of the
	/// remaining angle each frame, so it eases in rather than snapping.
	/// </summary>
	void rotateToTarget() {
		Vector3 myPos = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 relativePos = (targetPos - myPos).normalized;
		// If boss and player share the same XZ position the direction is zero, and the boss turns
		// toward yaw 0 instead.
		lookRot = Quaternion.Euler(0,0,0);
		if (relativePos != Vector3.zero) {
			lookRot = Quaternion.LookRotation(relativePos);
		}
		// set turn speed
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, lookRot.eulerAngles.y, 0), Time.deltaTime * turnSpeed);
	}

	void aimGuns() {
		leftGun.LookAt(target.transform.position);
		rightGun.LookAt(target.transform.position);
	}
		
	void doFireMissiles() {
		if (firingMissiles == false) {
			firingMissiles = true;
			StartCoroutine(fireMissiles());
		}
	}

	void doShootingAttack() {
		if (shooting == false) {
			shooting = true;
			StartCoroutine(shootGuns());
		}
	}

	/// <summary>
	/// Sets a 4 second countdown that matches the 4 seconds the charge particles play.
	/// </summary>
	void startChargingMissiles() {
		float delay = 4;
		chargingMissiles = true;
		shootCounter = delay;
		StartCoroutine(resetChargeParticles(delay));
	}

	IEnumerator resetChargeParticles(float delay) {
		leftParticle.Play();
		rightParticle.Play();
		yield return new WaitForSeconds(delay);
		leftParticle.Stop();
		rightParticle.Stop();
	}
		
	IEnumerator shootGuns() {
		int count = 0;
		// Ten left-right pairs with shots 0.5 seconds apart, so a volley lasts about 10 seconds.
		while (count < 10) {
			audioSrc.PlayOneShot(shootSound);
			shootBullet(leftBulletPos);
			StartCoroutine(doFlash(leftFlash));
			animator.SetBool("shootingLeft", true);
			yield return new WaitForSeconds(0.01f);
			animator.SetBool("shootingLeft", false);
			yield return new WaitForSeconds(0.49f);
			audioSrc.PlayOneShot(shootSound);
			shootBullet(rightBulletPos);
			StartCoroutine(doFlash(rightFlash));
			animator.SetBool("shootingRight", true);
			yield return new WaitForSeconds(0.01f);
			animator.SetBool("shootingRight", false);
			yield return new WaitForSeconds(0.49f);
			count++;
			// Dying ends the volley after the current pair; shooting is still cleared and the
			// charge still starts.
			if (died) {
				count = 10;
			}
		}
		shooting = false;
		shootCounter = 4;
		startChargingMissiles();
	}

	IEnumerator fireMissiles() {
		int count = 0;
		while (count < 4) {
			audioSrc.PlayOneShot(shootSound);
			shootMissile(leftBulletPos);
			StartCoroutine(doFlash(leftFlash));
			animator.SetBool("shootingLeft", true);
			yield return new WaitForSeconds(0.01f);
			animator.SetBool("shootingLeft", false);
			yield return new WaitForSeconds(0.49f);
			audioSrc.PlayOneShot(shootSound);
			shootMissile(rightBulletPos);
			StartCoroutine(doFlash(rightFlash));
			animator.SetBool("shootingRight", true);
			yield return new WaitForSeconds(0.01f);
			animator.SetBool("shootingRight", false);
			yield return new WaitForSeconds(0.49f);
			count++;
			if (died) {
				// Ten also exceeds this loop's limit of 4, so death ends it after the current
				// pair.
				count = 10;
			}
		}
		firingMissiles = false;
		shootCounter = 4;
		// Clearing the charge flag sends Update back to the gun branch, which fires again 4
		// seconds later.
		chargingMissiles = false;
	}

	void shootMissile(Transform pos) {
		GameObject newBullet = Instantiate(missile, pos.position, pos.rotation);
		Vector3 targetPos = pos.position + (pos.position - target.position).normalized * 100;
		Vector3 fireDirection = (pos.position - targetPos).normalized;
		bulletManager bulletMgr = newBullet.GetComponent<bulletManager>();
		// Missiles get no velocity here; bulletManager receives the player's current position, 2
		// damage and the player as homing target.
		bulletMgr.setDestination(target.position, target.gameObject);
		bulletMgr.setDamage(2.0f);
		bulletMgr.setHomingTarget(playerControls.player.transform);
	}

	void shootBullet(Transform pos) {
		GameObject newBullet = Instantiate(bullet, pos.position, pos.rotation);
		// The point lies 100 units past the gun on the side away from the player, jittered up to 3
		// units per axis. The direction from it back through the gun therefore aims at the player
		// with a small random spread.
		Vector3 targetPos = pos.position + (pos.position - target.position).normalized * 100 + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), Random.Range(-3f, 3f));
		Vector3 fireDirection = (pos.position - targetPos).normalized;
		newBullet.GetComponent<Rigidbody>().velocity = fireDirection * bulletSpeed;
	}

	IEnumerator doFlash(GameObject other) {
		other.SetActive(true);
		yield return new WaitForSeconds(0.125f);
		other.SetActive(false);
	}

	public void gotHit(float amount) {
		Debug.Log("DRONE BOSS GOT HIT");
		if (!died) {
			if (canHurt) {
				health -= amount;
				health = Mathf.Clamp(health, 0, float.PositiveInfinity);
				audioSrc.PlayOneShot(hurtSound);
				if (bossBar) {
					bossBar.BroadcastMessage("updateHealth",health, SendMessageOptions.DontRequireReceiver);
				}
				BroadcastMessage("enemyHurt", SendMessageOptions.DontRequireReceiver);
				if (health <= 0) {
					// Set before doDeath so any later hit is ignored and Update stops acting.
					died = true;
					doDeath();
				}
				StartCoroutine(resetHurt());
			}
		}
	}

	public void explosionHit(float amount) {
		// The amount passed in is not used; every explosion hit counts as 2 damage, still subject
		// to the 0.1 second hit window.
		gotHit(2.0f);
	}

	IEnumerator resetHurt() {
		canHurt = false;
		yield return new WaitForSeconds(0.1f);
		canHurt = true;	
	}

	void doDeath() {
		GetComponent<AudioSource>().PlayOneShot(deathSound);
		musicManager.manager.setBossMusicState(false);
		died = true;
		StartCoroutine(deathAnimation());
		animator.SetBool("died", true);
	}

	/// <summary>
	/// Broadcasts enemyHurt six times, 0.2 seconds apart, then removes the bar and signals
	/// enemyDied. One second later it sends callEvent to each activateOnDeath object, and the boss
	/// is destroyed 2 seconds after that, about 4.2 seconds after death.
	/// </summary>
	private IEnumerator deathAnimation()
	{
		int counter = 0;
		while (counter < 2) {
			yield return new WaitForSeconds(0.2f);
			BroadcastMessage("enemyHurt", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.2f);
			BroadcastMessage("enemyHurt", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.2f);
			BroadcastMessage("enemyHurt", SendMessageOptions.DontRequireReceiver);
			counter++;
		}
		Destroy(bossBar);
		BroadcastMessage("enemyDied", SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot(dissolveSound);
		yield return new WaitForSeconds(1.0f);
		for (int i = 0; i < activateOnDeath.Length; i++) {
			activateOnDeath[i].SendMessage("callEvent", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(2.0f);
		Destroy(gameObject);
	}
}
