/*
 * Follows the global shadow option: 0 turns this light's shadows off, and any other value gives
 * hard shadows; the -1 start forces the first update.
 */
using UnityEngine;

public class shadowSetting : MonoBehaviour {

	int curSetting = -1;

	// Update is called once per frame
	void Update () {
		if(curSetting != optionsManager.shadowValue){
			curSetting = optionsManager.shadowValue;
			updateSetting();
		}
	}

	void updateSetting(){
		Light thisLight = GetComponent<Light>();
		if(thisLight){
			if(curSetting == 0){
				thisLight.shadows = LightShadows.None;
			}else{
				thisLight.shadows = LightShadows.Hard;
			}
		}
	}
}
