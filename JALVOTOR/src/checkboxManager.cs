using UnityEngine;

/// <summary>
/// An options checkbox. changeState (its button's click, or submit from the menu) flips it, copies
/// the menu into the settings and saves.
/// </summary>
public class checkboxManager : MonoBehaviour {

	public GameObject checkMark;

	internal bool isChecked;

	/// <summary>
	/// Shows a loaded value (1 is checked) without reporting it.
	/// </summary>
	public void setValue(int newValue) {
		isChecked = newValue == 1;
		checkMark.SetActive(isChecked);
	}

	public void changeState() {
		setValue(isChecked ? 0 : 1);
		optionsManager.options.updatingValues();
		optionsManager.options.endUpdatingValue();
	}
}
