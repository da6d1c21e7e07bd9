/*
 * Every 0.1 seconds this sweeps a capsule out from the centre of the camera's view and picks the
 * nearest tagged, visible collider inside a forward cone. It hands that object to the player
 * scanner as the current check target. Every frame it also compares the scanner's scanning state
 * with its own flag and starts or stops the scan on the target's scannableObject to match. When no
 * target is found, or the scanner stops scanning, the target is cleared. The scan range is a
 * static value, rebuilt from the saved upgrade level whenever the component is enabled.
 */
using UnityEngine;

public class scanChecker : MonoBehaviour {
	public playerScanner scanner;
	public Camera cam;

	internal GameObject checkTarget;

	private const float baseScanDist = 8f;
	private const float scanCapsuleRadius = 1f;
	/// <summary>
	/// Static, so every instance shares it and each OnEnable rewrites it from the save data; the
	/// capsule length in Update depends on it.
	/// </summary>
	public static float currentScanDist;

	private int scannableLayerMask;

	private float timeSinceLastRaycast;
	private const float timeTweenEachRaycast = 0.1f;
	private bool bIsCurrentlyScanning;

	void OnEnable(){
		updateUpgrade();
	}

	void Start() {
		// The mask is the OR of one bit per named layer, so only colliders on these five layers
		// can come back from the overlap test.
		scannableLayerMask = 0;
		int layerBit = LayerMask.NameToLayer("Clip60");
		layerBit = 1 << layerBit;
		scannableLayerMask |= layerBit;
		
		layerBit = LayerMask.NameToLayer("Clip90");
		layerBit = 1 << layerBit;
		scannableLayerMask |= layerBit;
		
		layerBit = LayerMask.NameToLayer("Clip120");
		layerBit = 1 << layerBit;
		scannableLayerMask |= layerBit;
		
		layerBit = LayerMask.NameToLayer("Clip170");	
		layerBit = 1 << layerBit;
		scannableLayerMask |= layerBit;
		
		layerBit = LayerMask.NameToLayer("ShortClip");	
		layerBit = 1 << layerBit;
		scannableLayerMask |= layerBit;
		
		timeSinceLastRaycast = 0f;
		bIsCurrentlyScanning = false;
	}

	/// <summary>
	/// Switching to a different object mid-scan stops the old object's scan and reports the loss
	/// before the new one is acquired. A non-null object without a scannableObject leaves the
	/// current target unchanged. Passing null always clears the target and turns the check off.
	/// </summary>
	private void setScanTarget(GameObject scanGO) {
		if(scanGO) {
			if(bIsCurrentlyScanning && checkTarget && checkTarget != scanGO ) {
				checkTarget.GetComponent<scannableObject>().stopScan();
				checkTarget = null;
				scanner.targetScanLost();
				scanner.stopScan();
			}

			scannableObject thisScannableObject = scanGO.GetComponent<scannableObject>();
			if(thisScannableObject) {
				checkTarget = scanGO;
				scanner.turnOnCheck(thisScannableObject.species);
				scanner.targetScanAcquired(scanGO);
			}
			
		} else {
			if(checkTarget) {
				checkTarget.GetComponent<scannableObject>().stopScan();
			}

			checkTarget = null;
			scanner.turnOffCheck();
			scanner.targetScanLost();
		}
	}

	public GameObject getScanTarget() {
		return checkTarget;
	}

	public void forceStopScan() {
		setScanTarget(null);
	}

	private bool isVisible(GameObject objectInQuestion) {
		Renderer[] allRenderers = objectInQuestion.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in allRenderers) {
			if(r.isVisible) return true;
		}
		return false;
	}

	void Update() {
		timeSinceLastRaycast += Time.deltaTime;
		// The timer is reset to zero rather than reduced, so the sweep runs at most once per 0.1 s
		// and any leftover time is dropped.
		if(timeSinceLastRaycast > timeTweenEachRaycast) {
			timeSinceLastRaycast = 0f;
			
			bool disableScanForCutscene = false;
			if(!disableScanForCutscene) {
				bool bHasBestTarget = false;
				
				Ray directionCheck = cam.ScreenPointToRay(new Vector2(Screen.width/2f, Screen.height/2f));
				// With scanner range level 0, currentScanDist is 9, so the capsule runs from 1.5
				// to 7 units along the view ray, with a radius of 1.
				Vector3 capsuleBot = directionCheck.origin + directionCheck.direction*1.5f;
				Vector3 capsuleTop = directionCheck.origin + directionCheck.direction*(currentScanDist - 2);
				
				Debug.DrawLine(capsuleBot, capsuleTop, Color.red);
				
				Collider[] hit;
				hit = Physics.OverlapCapsule(capsuleBot, capsuleTop, scanCapsuleRadius, scannableLayerMask, QueryTriggerInteraction.Collide);
				
				if(hit.Length > 0) {
					// The starting bound is only a placeholder, because the bestTarget == null
					// test takes the first candidate anyway; later candidates need a strictly
					// smaller squared distance.
					float maxDist = (currentScanDist*10)*(currentScanDist*10);
					float nextDist;
					Vector3 dirToTarget;
					GameObject bestTarget = null;
					
					foreach(Collider c in hit) {
						if(c.transform.gameObject.tag == "Scan" || c.transform.gameObject.tag == "Enemy" || c.transform.gameObject.tag == "Creature") {
							dirToTarget = c.transform.position - directionCheck.origin;
							Vector3 normalizedDirToTarget = dirToTarget.normalized;
							// A dot product above 0.5 keeps targets within about 60 degrees of the
							// view direction.
							float vectorAlignment = Vector3.Dot(directionCheck.direction, normalizedDirToTarget);
							if(vectorAlignment > 0.5f && isVisible(c.gameObject)) {
								nextDist = dirToTarget.sqrMagnitude;
								if(bestTarget == null || nextDist < maxDist) {
									bestTarget = c.transform.gameObject;
									maxDist = nextDist;
								}
							}
						}
					}
					
					if(bestTarget != null) {
						setScanTarget(bestTarget);
						bHasBestTarget = true;
					}
				}
				
				// The flag is cleared here so that the next target to be acquired gets a fresh
				// startScan from the per-frame block below.
				if(!bHasBestTarget) {
					bIsCurrentlyScanning = false;
					setScanTarget(null);
				}
			}
		}
		
		// This check runs every frame, outside the throttle, so scan start and stop follow the
		// scanner without the 0.1 s delay.
		if(checkTarget) {
			if(scanner.isScanning()) {
				if(!bIsCurrentlyScanning){
					bIsCurrentlyScanning = true;
					checkTarget.GetComponent<scannableObject>().startScan();
				}
			} else if(bIsCurrentlyScanning) {
				bIsCurrentlyScanning = false;
				checkTarget.GetComponent<scannableObject>().stopScan();
				// Dropping the target means the next sweep has to find it again before a new scan
				// can start.
				setScanTarget(null);
			}
		}
	}

	public void updateUpgrade(){
		// Each level adds 4 units on top of 8 + 1; for example, level 2 gives 8 + 1 + 8 = 17.
		currentScanDist = baseScanDist + (1 + saveManager.GetInt("scannerRange")*4);
	}
}
