using UnityEngine;
using Rewired;

/// <summary>
/// The player's weapons, keyed by the save pref that unlocks each. The weapon holsters itself after
/// idleHolsterTime seconds without a target.
/// </summary>
public class playerWeapons : MonoBehaviour {

	[System.Serializable]
	public class weapon {
		public string name;
		public string pref;
		public GameObject model;
		public float distance = 30;
		public Transform muzzle;
		public GameObject bullet;
		public float damage = 1;
		public platformGun platform;
	}

	public weapon[] weapons;
	public Transform cam;
	public float idleHolsterTime = 10f;

	internal bool holstered;
	internal bool canEquip;
	internal bool usingTempWeapon;
	internal carryObject carriedObject;

	int current;
	float idleTimer;
	Transform autoTarget;
	Player input;

	void Start() {
		showWeapon();
	}

	void Update() {
		if (input == null && ReInput.isReady) {
			input = ReInput.players.GetPlayer(0);
		}
		if (input != null && playerControls.canMove && weapons.Length > 0 && input.GetButtonDown("Fire")) {
			fire(weapons[current]);
		}
		if (!holstered) {
			idleTimer += Time.deltaTime;
			if (idleTimer > idleHolsterTime) {
				holstered = true;
				showWeapon();
			}
		}
		if (autoTarget && !holstered && weapons.Length > 0 && weapons[current].model) {
			weapons[current].model.transform.LookAt(autoTarget.position);
		}
	}

	/// <summary>
	/// True when the target is in front of the camera and nothing else blocks the line to it.
	/// </summary>
	public bool checkObjectVisibility(Transform target) {
		Transform from = cam ? cam : transform;
		Vector3 dir = target.position - from.position;
		if (Vector3.Dot(from.forward, dir) <= 0) {
			return false;
		}
		RaycastHit hit;
		if (Physics.Raycast(from.position, dir.normalized, out hit, dir.magnitude)) {
			return hit.transform == target || hit.transform.IsChildOf(target);
		}
		return true;
	}

	public void resetIdleHolster() {
		idleTimer = 0;
	}

	public void unholsterWeapon() {
		idleTimer = 0;
		holstered = false;
		showWeapon();
	}

	public void setAutoTarget(Transform target) {
		autoTarget = target;
	}

	public float getWeaponDistance() {
		return weapons.Length > 0 ? weapons[current].distance : 0;
	}

	public string getCurrentWeaponPref() {
		return weapons.Length > 0 ? weapons[current].pref : string.Empty;
	}

	/// <summary>
	/// Equips the weapon with this pref; only once per canEquip, which the weapon list sets.
	/// </summary>
	public void setPopupWeapon(string pref) {
		if (!canEquip) {
			return;
		}
		canEquip = false;
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons[i].pref == pref) {
				current = i;
				unholsterWeapon();
			}
		}
	}

	public bool isCarryingObject() {
		return carriedObject != null;
	}

	/// <summary>
	/// Sent by a weapon pickup: the weapon is unlocked and equipped.
	/// </summary>
	void gotNewWeapon(string pref) {
		saveManager.SetInt(pref, 1);
		canEquip = true;
		setPopupWeapon(pref);
	}

	/// <summary>
	/// The platform weapon shoots its platform; any other sends a shot from its muzzle, at the
	/// auto-target when there is one.
	/// </summary>
	void fire(weapon w) {
		if (w.platform) {
			w.platform.spawnPlatform();
			return;
		}
		bulletManager shot = Instantiate(w.bullet, w.muzzle.position, w.muzzle.rotation).GetComponent<bulletManager>();
		if (autoTarget) {
			shot.setDestination(autoTarget.position, autoTarget.gameObject);
		}
		shot.setDamage(w.damage);
	}

	void showWeapon() {
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons[i].model) {
				weapons[i].model.SetActive(i == current && !holstered);
			}
		}
	}
}
