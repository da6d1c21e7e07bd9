using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// The scan tool on the player. scanChecker hands it the target in view; while the Scan action is
/// held on it the scan fills over scanTime, and a full scan asks the target's scannableObject for
/// its result and shows the message. A complete stop holds the tool until the button is released.
/// </summary>
public class playerScanner : MonoBehaviour {
	public float scanTime = 2f;
	public float messageTime = 3f;
	public GameObject checkIcon;
	public Text speciesText;
	public Text messageText;

	internal float scanProgress;
	internal string lastMessage = string.Empty;
	private GameObject target;
	private bool checking;
	private bool scanning;
	private bool waitForRelease;
	private float messageTimer;
	private Player player;

	void Start() {
		if (ReInput.isReady) {
			player = ReInput.players.GetPlayer(0);
		}
	}

	void Update() {
		bool held = player != null && player.GetButton("Scan");
		if (!held) {
			waitForRelease = false;
		}
		scanning = held && !waitForRelease && checking && target;
		if (scanning) {
			scannableObject scannable = target.GetComponent<scannableObject>();
			// An object scanned before has nothing more to give.
			if (scannable.isScanned()) {
				doCompleteStop();
			} else {
				scanProgress += Time.deltaTime / scanTime;
				if (scanProgress >= 1f) {
					completeScan(scannable);
				}
			}
		} else {
			scanProgress = 0;
		}

		if (messageTimer > 0) {
			messageTimer -= Time.deltaTime;
			if (messageTimer <= 0 && messageText) {
				messageText.text = string.Empty;
			}
		}
	}

	void completeScan(scannableObject scannable) {
		string message = scannable.finishScan();
		if (string.IsNullOrEmpty(message)) {
			message = scannable.getScanName();
		}
		lastMessage = message;
		messageTimer = messageTime;
		if (messageText) {
			messageText.text = message;
		}
		doCompleteStop();
	}

	public bool isScanning() {
		return scanning;
	}

	public void targetScanAcquired(GameObject newTarget) {
		if (newTarget != target) {
			scanProgress = 0;
		}
		target = newTarget;
	}

	public void targetScanLost() {
		target = null;
		scanProgress = 0;
	}

	public void turnOnCheck(string species) {
		checking = true;
		if (checkIcon) {
			checkIcon.SetActive(true);
		}
		if (speciesText) {
			speciesText.text = species;
		}
	}

	public void turnOffCheck() {
		checking = false;
		if (checkIcon) {
			checkIcon.SetActive(false);
		}
	}

	public void stopScan() {
		scanning = false;
		scanProgress = 0;
	}

	/// <summary>
	/// Ends the scan and keeps the tool off until the Scan button is let go.
	/// </summary>
	public void doCompleteStop() {
		stopScan();
		waitForRelease = true;
	}
}
