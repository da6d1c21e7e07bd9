using UnityEngine;

/// <summary>
/// The loading overlay shown while a planet is built.
/// </summary>
public class loadingScreen : MonoBehaviour {

	public static loadingScreen screen;

	public GameObject loadingObject;

	public bool IsLoading {
		get { return loadingObject.activeSelf; }
	}

	void Awake() {
		screen = this;
	}

	public void turnOnLoading() {
		loadingObject.SetActive(true);
	}

	public void turnOffLoading() {
		loadingObject.SetActive(false);
	}
}
