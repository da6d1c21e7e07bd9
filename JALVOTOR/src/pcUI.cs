/*
 * Adapts a UI element to the input method and screen width. Start may deactivate it for PC or
 * shrink its scale once. Update then hides or shows its Image and Text whenever
 * controllerTypeManager reports a switch to or from a controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class pcUI : MonoBehaviour {

	public bool offForController;
	public bool offForPc;

	public bool resolutionScaling;
	public float scaleOffset = 1080;
	[Range(0, 1)]
	public float scaleStrength = 1f;

	playerControls controls;
	Image img;
	Text txt;

	int counter;

	/// <summary>
	/// Tracks only the Image and Text visibility, not the component itself.
	/// </summary>
	bool shown = true;


	bool rescaled;

	// Use this for initialization
	void Start () {

		if (offForPc) {
			gameObject.SetActive (false);
			return;
		}

		if (resolutionScaling) {
			if (!rescaled) {
				rescaled = true;
				doRescale ();
			}
		}
		
		getControls ();
		getUIComponents ();
	}
	
	// Update is called once per frame
	void Update () {
		if (offForController) {
			// shown prevents re-enabling the components every frame; they are toggled only on an
			// actual change.
			if (controllerTypeManager.usingController) {
				if (shown)
					setEnableState (false);
			} else {
				if (!shown) {
					setEnableState (true);
				}
			}
		}
	}

	void setEnableState(bool state) {
		if (offForController) {
			shown = state;
			
			if (txt)
				txt.enabled = state;
			
			if (img)
				img.enabled = state;
		}
	}

	void getControls() {
		GameObject player = playerControls.player;
		if (player) {
			controls = player.GetComponent<playerControls>();
		}
	}

	void getUIComponents() {
		img = GetComponent<Image>();
		txt = GetComponent<Text>();
	}

	/// <summary>
	/// With scaleOffset 1080 and width 1920, percent is 0.5625. At scaleStrength 0.5 it becomes
	/// Lerp(1, 0.5625, 0.5) = 0.78125. Screens narrower than scaleOffset clamp to 1, so the element
	/// is never enlarged.
	/// </summary>
	void doRescale() {
		RectTransform rt = GetComponent<RectTransform> ();
		if (rt) {
			float maxSize = Screen.width;
			float percent = scaleOffset / maxSize;

			percent = Mathf.Lerp (1f, percent, scaleStrength);
			percent = Mathf.Clamp (percent, 0, 1);

			Vector3 change = rt.localScale * percent;
			rt.localScale = change;
		}
	}

	/// <summary>
	/// Same ratio as doRescale, but scaleStrength is ignored.
	/// </summary>
	public float getNewScale() {
		float maxSize = Screen.width;
		float percent = scaleOffset / maxSize;
		percent = Mathf.Clamp (percent, 0, 1);
		return percent;
	}
	
}
