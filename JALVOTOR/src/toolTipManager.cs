using UnityEngine;

/// <summary>
/// Sits on the tooltip (button prompt) panel: while the panel is shown, showingButton is true and
/// the aiming reticles hide.
/// </summary>
public class toolTipManager : MonoBehaviour {

	public static bool showingButton;

	void OnEnable() {
		showingButton = true;
	}

	void OnDisable() {
		showingButton = false;
	}
}
