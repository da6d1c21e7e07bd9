/*
 * Places the shared scan camera on a diagonal, aims it at this object, and moves the object's
 * hierarchy onto the scanCamera layer and back again.
 */
using UnityEngine;

public class scanModelSetup : MonoBehaviour {

	public float yOffset;
	public bool invertDirection;
	public float orthograpicSize = 5;
	string specialLayer = "scanCamera";
	string origLayer = string.Empty;

	// Use this for initialization
	void Start () {
	
	}

	public void moveCameraForPose(){
		Transform scanCam = scanCamera.camTransform;
		if(!invertDirection){
			// The camera sits 10 units out along the normalised forward, left and up diagonal, or
			// the back, right and up diagonal when inverted.
			scanCam.transform.position = transform.position + (transform.forward + -transform.right + transform.up).normalized * 10;
		}else{
			scanCam.transform.position = transform.position + (-transform.forward + transform.right + transform.up).normalized * 10;
		}
		scanCam.LookAt(transform);
		scanCam.GetComponent<Camera>().orthographicSize = orthograpicSize;
		// The height offset is added after LookAt, so it shifts the view up or down without
		// changing the camera's aim.
		scanCam.transform.position += new Vector3(0,yOffset,0);
	}

	public void setToSpecialLayer(){
		// Only the root's layer is saved, and setToOriginalLayer puts every affected child onto
		// that one layer. This method must run first so there is a layer name to restore. Children
		// whose names contain mapIcon are skipped both ways.
		origLayer = LayerMask.LayerToName(gameObject.layer);

		foreach(Transform t in gameObject.GetComponentsInChildren<Transform>(true)){
			if(!t.name.Contains("mapIcon")){
				t.gameObject.layer = LayerMask.NameToLayer(specialLayer);
			}
		}
	}

	public void setToOriginalLayer(){
		foreach(Transform t in gameObject.GetComponentsInChildren<Transform>(true)){
			if(!t.name.Contains("mapIcon")){
				t.gameObject.layer = LayerMask.NameToLayer(origLayer);
			}
		}
	}
}
