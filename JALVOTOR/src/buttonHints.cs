/*
 * Shows one hint group at a time. setCurrentButton sets every CanvasGroup's alpha to zero and
 * activates only the chosen one. Update then fades that group in, holds it and fades it out, using
 * unscaled time so the fade still runs at timescale zero.
 */
using UnityEngine;

public class buttonHints : MonoBehaviour {
	public CanvasGroup[] canvasGroups;
	public CanvasGroup curGroup;
	float fadeTimer;
	float fadeTime = 4f;

	void Update () {
		if (curGroup) {
			fadeTimer += Time.unscaledDeltaTime;
			// With the default 4 s, alpha reaches 1 at 0.5 s and holds until 4 s. It then falls to
			// 0 about 1 s later, and curGroup is cleared.
			if(fadeTimer > fadeTime) {
				curGroup.alpha -= Time.unscaledDeltaTime;
				if(curGroup.alpha <= 0f) {
					curGroup = null;
				}
			}
			else {
				curGroup.alpha += Time.unscaledDeltaTime * 2;
				curGroup.alpha = Mathf.Clamp(curGroup.alpha, 0, 1);
			}
		}
	}

	public void changeFadeTime(float a_Time) {
		fadeTime = a_Time;
	}

	public void setCurrentButton(int groupIndex) {
		if (groupIndex < canvasGroups.Length && groupIndex >= 0)
		{
			setActiveGroup(groupIndex);
			
			curGroup = canvasGroups[groupIndex];
			fadeTimer = 0;
		}
		else {
			Debug.LogError("out of range");
		}
	}
	void setActiveGroup(int groupIndex) {
		for(int i = 0; i < canvasGroups.Length; i++) {
			if(i == groupIndex) {
				canvasGroups[i].alpha = 0;
				canvasGroups[i].gameObject.SetActive(true);
			}
			else {
				canvasGroups[i].alpha = 0;
				canvasGroups[i].gameObject.SetActive(false);
			}
		}
	}
}
