/*
 * Boss behaviour built from flags and chained coroutines. The boss swims a loop of waypoints, and
 * while the player is out of the water it launches an attack after a counted number of waypoints:
 * a jump toward the nearest land point, a spinning laser, then a jet dash that ends when
 * enteredWater is called. It then resumes from the nearest waypoint. While the player is in the
 * water, it chases and bites instead. Every branch only sets velocity, and Update eases the
 * controller toward it once per frame.
 */
using UnityEngine;
using System.Collections;

public class sharkBoss : MonoBehaviour {

	public Transform[] waypoints;
	public Transform[] landpoints;
	private CharacterController controller;
	private Transform target;
	private bool usingWaypoints;
	private bool attacking;
	private bool jumping;
	private bool shooting;
	private bool jetting;
	private bool landed;
	private bool playerInWater;
	private bool died;
	public float health = 30f;
	public float turnSpeed = 4f;
	private Quaternion lookRot;
	private int curWaypoint;
	public float swimSpeed = 10f;
	private Vector3 velocity;
	/// <summary>
	/// Scales both swim speed and turn rate. It is set to 3 when the player enters the water and 4
	/// when the boss is hit, and it decays back to 1 only while the player is out of the water.
	/// </summary>
	private float swimMultiplier = 1;
	public float requiredDistance = 1f;
	private Vector3 targetPos = Vector3.zero;
	public Transform beamPos;
	public GameObject beam;
	public Transform yChild;
	public Animator animator;
	public ParticleSystem jetParticle;
	public GameObject bossBarPrefab;
	private GameObject bossBar;
	public AudioClip hurtSound;
	public AudioClip dieSound;
	public AudioClip dissolveSound;
	public AudioClip sharkJump;
	public AudioClip sharkLaser;
	public AudioClip sharkSplash;
	public AudioClip sharkJet;
	private Vector3 targetLandPos;
	public GameObject[] activateOnDeath;
	public GameObject activateDialogue;
	public GameObject splashParticle;
	private bool canHurt = true;
	private bool canGetHurt = true;
	private int swimCount;
	/// <summary>
	/// Vertical speed used during attacks and death: 15 at jump-off, then falling 16 per second.
	/// </summary>
	private float gravity;
	private float beamAngle;
	private float jetSpeed;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		curWaypoint = -1;
		swimCount = 8;
		setNextWaypoint();
		StartCoroutine(turnOnBar());
		// Health is scaled before the bar exists, so the default 30 becomes 45, and that is the
		// total the bar receives 3 s later.
		health *=1.5f;
	}

	IEnumerator turnOnBar(){
		yield return new WaitForSeconds(3);
		musicManager.manager.setBossMusicState(true);
		createBossBar();
	}
	
	// Update is called once per frame
	void Update () {

		if(!playerInWater){
			if(swimMultiplier > 1){
				// Decays at 3 per second, so a hit's multiplier of 4 returns to 1 in about one
				// second.
				swimMultiplier -= Time.deltaTime * 3;
				
			}else{
				swimMultiplier = 1;
				
			}
		}

		if(!died){
			if(!attacking){
				if(target){
					float playerDist = Vector3.Distance(transform.position, playerControls.player.transform.position);
					// The boss swims on when the player is out of the water or more than 18 units
					// away. Otherwise it locks onto the player, closes to 5 units and holds there,
					// facing them.
					if(!playerInWater || (playerInWater && playerDist > 18)){
						// rotateToTarget points yChild's forward away from the target, so the
						// negative forward moves the boss toward it.
						velocity = -yChild.transform.forward * swimSpeed * swimMultiplier;
						if(usingWaypoints){
							float distance = Vector3.Distance(transform.position, target.position);
							if(distance < requiredDistance){
								setNextWaypoint();
							}
						}
						rotateToTarget();
						animator.SetBool("attacking", false);
					}else{
						animator.SetBool("attacking", true);
						animator.SetFloat("speed", 0);
						target = playerControls.player.transform;
						if(playerDist > 5){
							velocity = -yChild.transform.forward * swimSpeed * swimMultiplier;
						}else{
							velocity = Vector3.zero;
						}
						rotateToTarget();
					}
				}

				// This overwrites the 0 set in the chase branch with the controller's real speed.
				float speed = controller.velocity.magnitude;
				animator.SetFloat("speed", speed);
			}else{
				animator.SetFloat("speed", 0);
				if(jumping){
					// While jumping, the boss drifts horizontally toward the chosen land point and
					// keeps its own height; the camera shakes once, on the first grounded frame.
					transform.position = Vector3.Lerp(transform.position, new Vector3(targetLandPos.x, transform.position.y, targetLandPos.z), Time.deltaTime * 2);
					if(controller.velocity.y <= 0 && controller.isGrounded && !landed){
						cameraManager.Instance.doCameraShake(0.3f);
						landed = true;
					}
				}
				// Clamped to ±50 while attacking; the death branch below has no clamp.
				gravity -= Time.deltaTime * 16;
				gravity = Mathf.Clamp(gravity, -50, 50);
				velocity = new Vector3(0,gravity,0);
				if(target && !jetting){
					rotateToTarget();
				}
				if(shooting){
					RaycastHit hitInfo;
					// Runs only while the ray hits something: the beam sits at the midpoint of the
					// muzzle and the hit point, its length scales with the hit distance, and it
					// spins at 360 degrees per second.
					if(Physics.Raycast(beamPos.position, beamPos.forward, out hitInfo)){
						beam.transform.position = ((hitInfo.point + beamPos.position)/2);
						beam.transform.localScale = new Vector3(0.003f, 0.003f, hitInfo.distance/70);

						beamAngle += Time.deltaTime * 360;
						beam.transform.localRotation = Quaternion.Euler(0,0,beamAngle);
					}
				}
				if(jetting){
					jetSpeed = Mathf.Lerp(jetSpeed, 40, Time.deltaTime * 6);
					// jetSpeed eases toward 40, and the still-falling gravity term is multiplied
					// by it as well, so the dash tilts more steeply downward over time.
					velocity = (-yChild.transform.forward + new Vector3(0,gravity,0)) * jetSpeed;
				}
			}
		}else{
			animator.SetFloat("speed", 0);
			animator.SetBool("attacking", false);
			animator.SetBool("shooting", false);

			gravity -= Time.deltaTime * 16;
			velocity = new Vector3(0,gravity,0);
		}

		// Blends from the controller's current velocity toward the desired one at 8 × deltaTime,
		// then converts that to this frame's displacement.
		controller.Move(Vector3.Lerp(controller.velocity, velocity, Time.deltaTime * 8) * Time.deltaTime);
	}

	void rotateToTarget(){
		float yLock = 0;
		Vector3 dir = Vector3.zero;
		if(target.name == "Player" && attacking){
			yLock = -1;
		}
		Vector3 thisPos = transform.position;
		// When attacking the player in mid-air, the facing direction is flattened to the
		// horizontal so the body turns without pitching.
		if(target.name == "Player" && attacking && !controller.isGrounded){
			dir = new Vector3(thisPos.x - target.position.x, 0, thisPos.z - target.position.z).normalized;
		}else{
			dir = (thisPos - target.position).normalized;
		}

		lookRot = Quaternion.Euler(0,0,0);
		// If the boss and the target are at the same spot, the zero direction would make
		// LookRotation meaningless, so the identity rotation is kept.
		if(dir != Vector3.zero){
			lookRot = Quaternion.LookRotation(dir);
		}
		
		yChild.localRotation = Quaternion.Slerp(yChild.localRotation, Quaternion.Euler(lookRot.eulerAngles), Time.deltaTime * turnSpeed * swimMultiplier);
	}
	
	void OnTriggerStay(Collider other) {
		// Contact damage is 2, or 6 when the player is in the water, and can land at most once per
		// second through resetCanHurt.
		if(canHurt && other.tag == "Player"){
			canHurt = false;
			float dmg = 2;
			if(playerInWater){
				dmg = 6;
			}
			other.GetComponent<playerHealth>().gotHit(dmg);
			other.GetComponent<playerControls>().cancelFreeze();
			StartCoroutine(resetCanHurt());
		}
	}

	IEnumerator resetCanHurt(){
		yield return new WaitForSeconds(1);
		canHurt = true;
	}

	void setNextWaypoint(){

		// swimCount starts at 8 and drops by one per waypoint. Once it reaches 0 with the player
		// out of the water, an attack starts, and the next call redraws it from 4 to 10. For
		// example, a draw of 4 drops to 3 here, and the attack comes three waypoints later.
		if(!playerInWater && swimCount <= 0){
			swimCount = Random.Range(4,11);
		}
		usingWaypoints = true;
		curWaypoint ++;
		if(curWaypoint >= waypoints.Length){
			curWaypoint = 0;
		}
		// Requires at least one waypoint; the index wraps round to loop the path.
		target = waypoints[curWaypoint];
		swimCount --;
		if(!playerInWater && swimCount <= 0){
			startAttack();
		}
	}

	void startAttack(){
		attacking = true;
		StartCoroutine(doJump());
	}

	/// <summary>
	/// Timeline: lift-off with a splash, a 0.1 s jump animation pulse, 2.5 s drifting toward the
	/// land point, then the laser. The land point is chosen from where the boss is 0.1 s after
	/// lift-off.
	/// </summary>
	IEnumerator doJump(){ 
		if(!died){
			target = playerControls.player.transform;
			gravity = 15;
			doWaterSplash();
			GetComponent<AudioSource>().PlayOneShot(sharkJump);
			controller.Move(new Vector3(0,gravity,0) * Time.deltaTime);
			animator.SetBool("jumping", true);
			yield return new WaitForSeconds(0.1f);
			animator.SetBool("jumping", false);
			jumping = true;
			landed = false;
			targetLandPos = getNearestLandPoint();
			yield return new WaitForSeconds(2.5f);
			jumping = false;
			StartCoroutine(doLaserAttack());
		}
	}

	IEnumerator doLaserAttack(){
		if(!died){
			animator.SetBool("shooting", true);
			yield return new WaitForSeconds(0.1f);
			animator.SetBool("shooting", false);
			GetComponent<AudioSource>().PlayOneShot(sharkLaser);
			shooting = true;
			// The beam fires for 1.4 s, is reset, pauses 0.5 s, and then doJet runs; doJet checks
			// died itself in case death came during the beam.
			yield return new WaitForSeconds(1.4f);
			if(!died){
				beam.transform.localScale = Vector3.one * 0.003f;
				beam.transform.localPosition = Vector3.zero;
				beamAngle = 0;
				shooting = false;
				yield return new WaitForSeconds(0.5f);
			}
			doJet();
		}
	}

	void doJet(){
		if(!died){
			GetComponent<AudioSource>().PlayOneShot(sharkJet);
			animator.SetBool("attacking", true);
			jetting = true;
			jetSpeed = 0;
			jetParticle.Play();
		}
	}

	void stopJet(){
		animator.SetBool("attacking", false);
		jetting = false;
		jetParticle.Stop();
	}

	/// <summary>
	/// Only a jetting boss ends its attack on entering the water, so entering the water during the
	/// jump or the laser has no effect.
	/// </summary>
	public void enteredWater(){
		if(jetting){
			doWaterSplash();
			stopJet();
			endAttack();
		}
	}

	void doWaterSplash(){
		GetComponent<AudioSource>().PlayOneShot(sharkSplash);
		// The splash spawns at the boss's x and z on a fixed height.
		Instantiate(splashParticle, new Vector3(transform.position.x, -75.7f, transform.position.z), Quaternion.Euler(0,0,0));
	}

	void endAttack(){

		attacking = false;
		setToNearestWaypoint();
	}

	/// <summary>
	/// Expects at least one land point closer than 10000 units; the smallest distance wins.
	/// </summary>
	Vector3 getNearestLandPoint(){
		int index=-1;
		float dist =10000;
		for(int i=0;i<landpoints.Length;i++){
			float thisDist = Vector3.Distance(transform.position, landpoints[i].transform.position);
			if(thisDist < dist){
				index = i;
				dist = thisDist;
			}
		}
		return landpoints[index].position;
	}

	void setToNearestWaypoint(){
		
		int index=-1;
		float dist =10000;
		for(int i=0;i<waypoints.Length;i++){
			float thisDist = Vector3.Distance(transform.position, waypoints[i].transform.position);
			if(thisDist < dist){
				index = i;
				dist = thisDist;
			}
		}

		// setNextWaypoint moves the index on by one, so the boss heads for the waypoint after the
		// nearest one.
		curWaypoint = index;
		setNextWaypoint();
	}

	public void playerEnteredWater(){
		playerInWater = true;
		swimMultiplier = 3;
	}

	public void playerExitedWater(){
		playerInWater = false;
		swimMultiplier = 1;
		// The boss only re-routes if it was chasing the player, which puts it back on the waypoint
		// loop and redraws swimCount.
		if(target == playerControls.player.transform){
			setToNearestWaypoint();
		}
	}

	public void explosionHit(float amount){
		// Explosion damage is limited to once per 0.4 s, while direct gotHit calls are not
		// limited.
		if(canGetHurt){
			canGetHurt = false;
			StartCoroutine(resetGetHurt());
			gotHit(amount);
		}
	}

	IEnumerator resetGetHurt(){
		yield return new WaitForSeconds(0.4f);
		canGetHurt = true;
	}

	public void gotHit(float amount){
		swimMultiplier = 4;
		if(!died){
			health -= amount;
			// Health is floored at zero, the bar gets the new value, and death triggers the first
			// time it reaches zero; later hits are ignored because of died.
			health = Mathf.Clamp(health, 0, float.PositiveInfinity);
			GetComponent<AudioSource>().PlayOneShot(hurtSound);
			if(bossBar){
				bossBar.BroadcastMessage("updateHealth", health, SendMessageOptions.DontRequireReceiver);
			}
			BroadcastMessage("enemyHurt", SendMessageOptions.DontRequireReceiver);
			if(health <= 0){
				doDeath();
			}
		}
	}

	void doDeath(){
		// Gravity is zeroed so the body falls from rest in Update's died branch.
		gravity = 0;
		GetComponent<AudioSource>().PlayOneShot(dieSound);
		musicManager.manager.setBossMusicState(false);
		died = true;
		StartCoroutine(deathAnimation());
		animator.SetBool("died", true);
	}

	public void createBossBar(){
		bossBar = Instantiate(bossBarPrefab, Vector3.zero, Quaternion.Euler(0,0,0));
		bossBar.BroadcastMessage("getTotalHealth", health,SendMessageOptions.DontRequireReceiver);
		bossBar.BroadcastMessage("getBossName", "Cryoshark",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Six hurt pulses 0.2 s apart, then the bar is removed, enemyDied is broadcast and the
	/// dissolve sound plays. One second later the dialogue is activated and callEvent is sent to
	/// each object in the list, and the boss object is destroyed 2 s after that.
	/// </summary>
	IEnumerator deathAnimation(){
		int counter=0;
		while(counter<2){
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
		yield return new WaitForSeconds(1f);
		activateDialogue.SetActive(true);
		for(int i=0;i<activateOnDeath.Length;i++){
			activateOnDeath[i].SendMessage("callEvent", SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
