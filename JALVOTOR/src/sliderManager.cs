using UnityEngine;

/// <summary>
/// An options slider from 0 to 1, shown by a bar scaled along x. A change copies the menu into the
/// settings; a change not made with the stick saves at once (the menu saves stick changes on
/// release).
/// </summary>
public class sliderManager : MonoBehaviour {

	public RectTransform fillBar;
	public float step = 0.01f;

	internal float value;

	/// <summary>
	/// Shows a loaded value without reporting it.
	/// </summary>
	public void setSliderValue(float newValue) {
		value = Mathf.Clamp(newValue, 0, 1);
		fillBar.localScale = new Vector3(value, 1, 1);
	}

	public void increaseValue() {
		changeValue(step);
	}

	public void decreaseValue() {
		changeValue(-step);
	}

	void changeValue(float amount) {
		setSliderValue(value + amount);
		optionsManager.options.updatingValues();
		if (!optionsManager.options.updatingSlider) {
			optionsManager.options.endUpdatingValue();
		}
	}
}
