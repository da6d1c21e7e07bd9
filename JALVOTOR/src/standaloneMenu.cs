using UnityEngine;
using System;

public class standaloneMenu : MonoBehaviour {

	public standalonePos[] buttons;

	void OnEnable() {
		bool standalone = false;
		#if UNITY_STANDALONE
		standalone = true;
		#endif

		for (int i = 0; i < buttons.Length; i++) {
			if((buttons[i].activateStandaloneOnly && standalone) || !buttons[i].activateStandaloneOnly) {
				buttons[i].button.gameObject.SetActive(true);
			}

			if (standalone) {
				buttons[i].button.localPosition = buttons[i].targetStandalonePos;
			}
		}
	}

	void Update() {

	}

	[Serializable]
	public class standalonePos {
		public RectTransform button;
		public Vector3 targetStandalonePos;
		public bool activateStandaloneOnly;
	}
}
