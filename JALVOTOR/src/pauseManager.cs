/*
 * Runs the in-game pause menu as a single shared instance. Update reads the Pause and Cancel
 * buttons of the first Rewired player and calls setPauseState, which does the real work. That
 * method refuses to act in some scenes and while a text panel is open. It shows or hides the menu
 * and its backdrop, swaps the bottom bar, and hands control to or from mouseManager. The pause
 * button is hidden in the scenes listed in inactiveScenes, checked at start and after each level
 * load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Rewired;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class pauseManager : MonoBehaviourSingleton<pauseManager> {

	public GameObject pauseMenu;
	public GameObject pauseButton;
	public GameObject gameCenterButton;

	public Button menuButton;
	public Button gcUIButton;

	public string[] inactiveScenes;
	public GameObject bg;

	internal bool paused;

	Player player;

	bool usingMouse;



	public static pauseManager manager {
		get { return Instance; }
	}

	/// <summary>
	/// Derived from Time.timeScale alone, so it is separate from the paused field that
	/// setPauseState maintains.
	/// </summary>
	public static bool IsPaused {
		get { return Time.timeScale == 0; }
	}

	void Start () {

		setPauseState(false);
		checkForInactive();
		bg.SetActive(false);

		// ReInput may not be ready yet here; Update keeps retrying until a player is obtained.
		if (ReInput.isReady)
			player = ReInput.players.GetPlayer(0);
		
	}


	protected override void Awake () {
		base.Awake ();
	}

	void OnDestroy () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (player != null) {
			if (player.GetButtonDown("Pause")) {
				// Toggling is ignored while a fade or loading screen is running, so the menu
				// cannot open over a transition.
				if (!faderManager.fader.IsDoingFade && !loadingScreen.screen.IsLoading)
				    setPauseState (!paused);
			}
			
			else if (paused) {
				if (player.GetButtonDown ("Cancel") || player.GetButtonDown ("UICancel")) {
					StartCoroutine (ClosePauseDelayed ());
				}
			}
		}
		else {
			if (ReInput.isReady)
				player = ReInput.players.GetPlayer (0);
		}



		// Once the mouse moves while paused, control passes to the mouse override until the next
		// unpause clears usingMouse.
		if (paused && !usingMouse) {
			float mouseX = Input.GetAxis ("Mouse X");
			float mouseY = Input.GetAxis ("Mouse Y");

			if (mouseX != 0 || mouseY != 0) {
				usingMouse = true;
				mouseManager.manager.setOverrideState (true);
			}
		}
	}


	IEnumerator ClosePauseDelayed() {
		yield return new WaitForEndOfFrame ();
		setPauseState (false);
	}
	

	public void setPauseState(bool state) {

		// An open text panel blocks pausing, but the menu can still be closed because the guard
		// only applies when not already paused.
		if (textPanelManager.panel && textPanelManager.panel.inUse && !paused)
			return;
		
		
		// In these three scenes every call returns early, for pausing and unpausing alike.
		string[] level = {"menu", "stationApproach", "planetApproach"};
		for (int i = 0; i < level.Length; i++) {
			if (SceneManager.GetActiveScene().name == level[i]) {
				return;
			}
		}
		
		if (state == true) {
			sfxManager.sfx.PlayOneShotName ("uiTab");
			if (uiManager.manager.usingInventory) {
				// The inventory is closed before the pause menu shows, so both are never open
				// together.
				uiManager.manager.turnOffInventory (false);
			}
		} else {
			usingMouse = false;

			if (mouseManager.manager)
				mouseManager.manager.setOverrideState (false);
		}

		paused = state;

		pauseMenu.SetActive(state);
		bg.SetActive (state);

		// The bottom bar is hidden while paused and restored on resume, using the vehicle variant
		// when the player is in a vehicle.
		if (playerControls.player) {
			if (!playerControls.player.GetComponent<playerControls> ().inVehicle) {
				uiManager.manager.setBottomBarState (!state);
			}
			
			else {
				uiManager.manager.setBottomBarVehicleState (!state);
			}
		}


	}

	public void togglePause() {
		if (paused) {
			setPauseState (false);
		} else {
			setPauseState (true);
		}
	}
	
	public void doResume() {
		setPauseState (false);
		sfxManager.sfx.PlayOneShotName ("uiSelect");
	}
	
	public void doOptions() {
		optionsManager.options.turnOnOptions ();
	}
	
	public void doMenu() {
		// The game is unpaused first, then a fresh object with destroyAndReload is created to
		// carry out the return.
		setPauseState (false);

		GameObject manager = new GameObject ();
		destroyAndReload mg = manager.AddComponent<destroyAndReload> ();
		mg.selfDestruct ();

	}
	
	public void doQuit() {
		Application.Quit ();
	}


	void OnLevelWasLoaded(int level) {
		checkForInactive ();
	}
	
	public void setButtonState(bool state) {
		this.pauseButton.SetActive (state);
	}

	/// <summary>
	/// The pause button shows unless the active scene name matches an entry in inactiveScenes.
	/// </summary>
	void checkForInactive() {
		
		bool inactive = false;
		for (int i = 0; i < inactiveScenes.Length; i++) {
			if (inactiveScenes [i] == SceneManager.GetActiveScene().name) {
				inactive = true;
				continue;
			}
		}

		if (inactive) {
			this.pauseButton.SetActive (false);
		} else {
			this.pauseButton.SetActive (true);
		}
	}

	/// <summary>
	/// Only the visuals change; paused is left as it is. False always hides them, even when not
	/// paused.
	/// </summary>
	public void setPauseGraphicState(bool state) {
		if (paused) {
			pauseMenu.SetActive (state);
			bg.SetActive (state);
		}
		
		if (state == false) {
			pauseMenu.SetActive (false);
			bg.SetActive (false);
		}
	}

	public void openGameCenter() {
		
	}
}
