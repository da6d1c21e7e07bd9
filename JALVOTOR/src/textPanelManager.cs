using UnityEngine;

/// <summary>
/// The readable text panel; it is in use while its panel object is shown, and the game cannot be
/// paused then.
/// </summary>
public class textPanelManager : MonoBehaviour {

	public static textPanelManager panel;

	public GameObject panelObject;

	public bool inUse {
		get { return panelObject.activeSelf; }
	}

	void Awake() {
		panel = this;
	}
}
