/*
 * Fills the dropdown with every screen resolution and selects the entry matching the current
 * screen size. On change, it applies the chosen resolution and keeps the current fullscreen
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class resolutionDropdown : MonoBehaviour {
	public Dropdown dropdown;

	Resolution[] resolutions;

	void Start() {
		resolutions = Screen.resolutions;

		Debug.Log ("Resolution Length: "+resolutions.Length);

		for(int i = 0; i < resolutions.Length; i++) {
			dropdown.options.Add(new Dropdown.OptionData(ResToString(resolutions[i])));
			
			if(resolutions[i].width == Screen.width && resolutions[i].height == Screen.height) {
				dropdown.value = i;
			}
			dropdown.onValueChanged.AddListener( delegate {
				Screen.SetResolution(resolutions[dropdown.value].width,resolutions[dropdown.value].height, Screen.fullScreen); 
			});
		}
	}
	string ResToString(Resolution res) {
		// For example, width 1920 and height 1080 give 1920x1080.
		return res.width+"x"+res.height;
	}
}
