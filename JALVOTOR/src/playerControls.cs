using UnityEngine;
using Rewired;

/// <summary>
/// The player's movement state. The player object, its CharacterController and the look and
/// strafe values are static so other scripts reach them without a reference.
/// </summary>
public class playerControls : MonoBehaviour {

	public static GameObject player;
	public static CharacterController controller;
	public static Vector2 lookLerp;
	public static float strafeVelocity;
	public static bool canMove = true;
	public static bool inTunnel;

	public float moveSpeed = 8f;
	public float lookSpeed = 3f;
	public float gravity = 20f;
	public float waterSinkSpeed = 1f;
	public float waterExitJump = 6f;
	public GameObject normalModel;
	public GameObject morphiteModel;
	public int debugChunks = 1000;

	internal bool inVehicle;
	internal bool morphiteForm;

	bool useGravity = true;
	bool inWater;
	float fallSpeed;
	float speedMultiplier = 1f;
	Vector3 pushVelocity;
	Player input;

	public bool usingController {
		get { return controllerTypeManager.usingController; }
	}

	void Awake() {
		player = gameObject;
		controller = GetComponent<CharacterController>();
		canMove = true;
		inTunnel = false;
	}

	void Start() {
		updateUpgrade();
	}

	void Update() {
		if (input == null && ReInput.isReady) {
			input = ReInput.players.GetPlayer(0);
		}
		Vector3 move = Vector3.zero;
		if (canMove) {
			// Look input eases in; autoTargeting tilts the gun by it.
			lookLerp = Vector2.Lerp(lookLerp, new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")), Time.deltaTime * 10);
			transform.Rotate(0, lookLerp.x * lookSpeed * optionsManager.aimXValue, 0);
			if (input != null) {
				float h = input.GetAxis("MoveHorizontal");
				float v = input.GetAxis("MoveVertical");
				strafeVelocity = h * moveSpeed * speedMultiplier;
				move = (transform.right * h + transform.forward * v) * moveSpeed * speedMultiplier;
			}
		}
		if (!useGravity) {
			fallSpeed = 0;
		} else if (inWater) {
			fallSpeed = waterSinkSpeed;
		} else if (controller && controller.isGrounded && fallSpeed > 0) {
			fallSpeed = 0;
		} else {
			fallSpeed += gravity * Time.deltaTime;
		}
		move += pushVelocity + Vector3.down * fallSpeed;
		if (controller) {
			controller.Move(move * Time.deltaTime);
		}
	}

	public void playerCanMove(bool state) {
		canMove = state;
		if (!state) {
			lookLerp = Vector2.zero;
			strafeVelocity = 0;
		}
	}

	public void setGravityState(bool state) {
		useGravity = state;
		fallSpeed = 0;
	}

	/// <summary>
	/// Ends a hold in the air (gravity off), so a hit drops the player.
	/// </summary>
	public void cancelFreeze() {
		useGravity = true;
	}

	public void setMorphiteFormState(bool state) {
		morphiteForm = state;
		// Tunnels are only entered in morphite form, so leaving the form leaves the tunnel.
		if (!state) {
			inTunnel = false;
		}
		if (normalModel) normalModel.SetActive(!state);
		if (morphiteModel) morphiteModel.SetActive(state);
	}

	/// <summary>
	/// A shark boss in the scene chases a swimming player.
	/// </summary>
	public void enteredWater() {
		inWater = true;
		fallSpeed = 0;
		sharkBoss shark = FindObjectOfType<sharkBoss>();
		if (shark) shark.playerEnteredWater();
	}

	/// <summary>
	/// jumpOut lifts the player out of the water.
	/// </summary>
	public void exitedWater(bool jumpOut) {
		inWater = false;
		fallSpeed = jumpOut ? -waterExitJump : 0;
		sharkBoss shark = FindObjectOfType<sharkBoss>();
		if (shark) shark.playerExitedWater();
	}

	void enteredVelocityTrigger(Vector3 velocity) {
		pushVelocity = velocity;
		fallSpeed = 0;
	}

	void exitedVelocityTrigger() {
		pushVelocity = Vector3.zero;
	}

	/// <summary>
	/// Sent by the shop when it closes.
	/// </summary>
	void updateUpgrade() {
		speedMultiplier = saveManager.GetInt("runSpeed") > 0 ? 1.5f : 1f;
	}

	/// <summary>
	/// The options menu's unlock cheat: chunks and every weapon.
	/// </summary>
	public void addDebugResources() {
		chunksManager.chunks += debugChunks;
		playerWeapons weapons = GetComponent<playerWeapons>();
		if (weapons) {
			for (int i = 0; i < weapons.weapons.Length; i++) {
				if (weapons.weapons[i].pref != string.Empty) {
					saveManager.SetInt(weapons.weapons[i].pref, 1);
				}
			}
		}
	}
}
