using UnityEngine;

/// <summary>
/// The scene's cutscene: startCutscene, sent by cutsceneTrigger while it holds the player, shows
/// the cutscene's objects and plays its Animator state.
/// </summary>
public class cutsceneManager : MonoBehaviour {

	public GameObject[] cutsceneObjects = new GameObject[0];
	public Animator animator;
	public string cutsceneName = "cutscene";

	void startCutscene() {
		for (int i = 0; i < cutsceneObjects.Length; i++) {
			cutsceneObjects[i].SetActive(true);
		}
		animator.Play(cutsceneName);
	}
}
