/*
 * Keeps the game's settings in static fields that other scripts read. It loads them from
 * saveManager or writes first-run defaults, mirrors them into the menu's sliders and checkboxes,
 * and saves them back. The menu has tabs, each showing a page of rows. Update animates the tabs
 * and, while usingOptions is set, turns Rewired player 0 input into page changes, row moves,
 * submits and slider steps. Row moves follow Priority order: SetupPagePriorityAndActiveState ranks
 * the page's active rows by height, doSelectUp/Down step curIndex through that order, and
 * selectOption applies the chosen row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class optionsManager : MonoBehaviourSingleton<optionsManager>
{
    [Serializable]
    public class tab
    {
        public RectTransform rect;

        public Image image;

        public GameObject page;

        public optionControl[] optionControls;

        internal bool active;
    }

    [Serializable]
    public class optionControl
    {
        public Text[] texts;

        public Image[] images;

        public sliderManager slider;

        public checkboxManager checkbox;

        public Button button;

        /// <summary>
        /// The row's rank from top to bottom among the page's active rows, and whether navigation
        /// may land on it. SetupPagePriorityAndActiveState recomputes both each time a page is
        /// selected.
        /// </summary>
        internal int Priority;
        internal bool IsActive = true;

        /// <summary>
        /// True when at least one of the row's controls is active in the hierarchy.
        /// </summary>
        public bool IsValidOption()
        {
            return (slider != null && slider.gameObject.activeInHierarchy) || (checkbox != null && checkbox.gameObject.activeInHierarchy) || (button != null && button.gameObject.activeInHierarchy);
        }
    }

	/// <summary>
	/// Each control below is paired with the saveManager key its value is stored under.
	/// </summary>
	public sliderManager musicSlider;

	public string musicPref;

	public sliderManager sfxSlider;

	public string sfxPref;

	public checkboxManager shadowsCheckbox;

	public string shadowsPref;

	public checkboxManager bloomCheckbox;

	public string bloomPref;

	public checkboxManager cinematicCheckbox;

	public string cinematicPref;

	public checkboxManager aaCheckbox;

	public string aaPref;

	public checkboxManager autoTargetCheckbox;

	public string autoTargetPref;

	public checkboxManager invertCheckbox;

	public string invertPref;

	public checkboxManager fullscreenCheckbox;

	public string fullscreenPref;

	public sliderManager viewSlider;

	public string viewPref;

	public sliderManager aimSlider;

	public string aimPref;

	public sliderManager aimYSlider;

	public string aimYPref;

	public sliderManager moveSlider;

	public string movePref;

	public sliderManager opacitySlider;

	public string opacityPref;

	public AudioClip updateSound;

	public string vibrationPref;

	public checkboxManager vibrationCheckbox;

	public string invertShipPref;

	public checkboxManager invertShipCheckbox;

	public GameObject bg;

	public tab[] tabs;

	public GameObject optionsMenu;

	public Color activeTabColor;

	public Color inactiveTabColor;

	public Color idleColor = Color.white;

	public Color selectedColor = Color.blue;

	/// <summary>
	/// Blend rate for tab scale and colour. At 60 fps each frame covers 16/60, about a quarter, of
	/// the remaining distance.
	/// </summary>
	private float tabLerpSpeed = 16f;

    /// <summary>
    /// Scale between aim slider positions and aim values. Aim values are multiplied by it when read
    /// from a slider or save and divided by it when written back, so at 1 the two are the same.
    /// </summary>
    private float sMultiplier = 1f;

    /// <summary>
    /// Set when a vertical move is taken and cleared only once the stick is back near centre, so a
    /// held stick moves one row rather than one per frame.
    /// </summary>
    private bool moved;

	/// <summary>
	/// The selected row's controls that submit and horizontal input act on. Each is null when the
	/// row has no control of that kind.
	/// </summary>
	private sliderManager targetSlider;

	private checkboxManager targetCheckbox;

	private Button targetButton;

	/// <summary>
	/// Settings read by other scripts. The int values are flags: 1 for a ticked checkbox and 0 for
	/// an unticked one.
	/// </summary>
	public static float musicValue;

	public static float sfxValue;

	public static int shadowValue;

	public static int bloomValue;

	public static int cinematicValue;

	public static int aaValue;

	public static int targetValue;

	public static int invertValue;

	public static int fullscreenValue;

	public static float viewValue;

	public static float aimXValue;

	public static float aimYValue;

	public static float moveValue;

	public static float opacValue;

	public static int vibrationValue;

	public static int invertShipValue;

	/// <summary>
	/// curPage is the shown tab's index and curOption indexes optionControls. curIndex is the
	/// position in Priority order, and maxIndex is the count of active rows.
	/// </summary>
	private int curPage;

	private int curOption;

    private int curIndex;

    private int maxIndex;

	private Rewired.Player player;

	internal bool usingOptions;

	/// <summary>
	/// True while the stick is stepping a slider. Once the stick is back near centre, Update clears
	/// it and calls endUpdatingValue to apply and save.
	/// </summary>
	public bool updatingSlider;

	public static optionsManager options => Instance;

	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
        // When the first-run flag reads 0, the statics get defaults instead of saved values, and
        // the flag is set to 1 so later enables load from the save. The defaults reach the save
        // only through turnOffOptions below, which calls saveValues.
        if (saveManager.GetInt("firstTimeSettings") == 0)
		{
			targetValue = 0;
			musicValue = 1f;
			sfxValue = 1f;
			cinematicValue = 1;
			shadowValue = 1;
			invertValue = 0;
			invertShipValue = 0;
			fullscreenValue = 0;
			Resolution[] resolutions = Screen.resolutions;
			Screen.SetResolution(resolutions[resolutions.Length - 1].width, resolutions[resolutions.Length - 1].height, true);
			vibrationValue = 0;
			bloomValue = 1;
			opacValue = 0f;
			aaValue = 0;
			viewValue = 0.5f;
			aimXValue = 0.5f * sMultiplier;
            aimYValue = 0.5f * sMultiplier;
			moveValue = 0.5f;
			// viewValue ends at 1, because this assignment replaces the 0.5 set above.
			viewValue = 1f;
			saveManager.SetInt("firstTimeSettings", 1);
			// Pushes the defaults into the menu controls so the controls show them.
			updateOptionGraphics();
			// The anti-aliasing flag also picks the frame-rate cap: 60 when it is 0 and 30 when it
			// is 1. getUpdatedSettings and endUpdatingValue repeat the same rule.
			if (aaValue == 0)
			{
				Application.targetFrameRate = 60;
			}
			else
			{
				Application.targetFrameRate = 30;
			}
		}
		else
		{
			getUpdatedSettings();
		}
        // Closing the menu here also saves, and it tells the pause manager, when one exists, to
        // show its graphics.
        turnOffOptions();
		bg.SetActive(false);
		// Rewired may not be ready at enable. Update keeps trying to fetch player 0 until it is.
		if (Rewired.ReInput.isReady)
		{
			player = Rewired.ReInput.players.GetPlayer(0);
		}
	}

	/// <summary>
	/// Loads every setting from its key, applies the frame-rate cap and fullscreen mode, then
	/// refreshes the controls.
	/// </summary>
	private void getUpdatedSettings()
	{
		Debug.Log("Updating Settings called!");
		musicValue = saveManager.GetFloat(musicPref);
		sfxValue = saveManager.GetFloat(sfxPref);
		shadowValue = saveManager.GetInt(shadowsPref);
		bloomValue = saveManager.GetInt(bloomPref);
		aaValue = saveManager.GetInt(aaPref);
		targetValue = saveManager.GetInt(autoTargetPref);
		invertValue = saveManager.GetInt(invertPref);
		cinematicValue = saveManager.GetInt(cinematicPref);
		fullscreenValue = saveManager.GetInt(fullscreenPref);
		viewValue = saveManager.GetFloat(viewPref);
		// Aim values have a floor of 0.1. At sMultiplier 1, a stored 0.05 becomes 0.1 and a stored
		// 0.4 stays 0.4.
		aimXValue = Mathf.Max(.1f, saveManager.GetFloat(aimPref) * sMultiplier);
        aimYValue = Mathf.Max(.1f, saveManager.GetFloat(aimYPref) * sMultiplier);
        moveValue = saveManager.GetFloat(movePref);
		opacValue = saveManager.GetFloat(opacityPref);
		vibrationValue = saveManager.GetInt(vibrationPref);
		invertShipValue = saveManager.GetInt(invertShipPref);
		if (aaValue == 0)
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 30;
		}
		// A fullscreenValue of 0 means fullscreen and 1 means windowed, so a ticked fullscreen
		// checkbox gives windowed mode. Screen.fullScreen is written only when it would change.
		if (fullscreenValue == 0)
		{
			if (!Screen.fullScreen)
			{
				Screen.fullScreen = true;
			}
		}
		else if (Screen.fullScreen)
		{
			Screen.fullScreen = false;
		}
		updateOptionGraphics();
	}

	/// <summary>
	/// Copies the statics into the controls. The aim sliders get the value divided by sMultiplier,
	/// which undoes the scaling applied when the value was read.
	/// </summary>
	private void updateOptionGraphics()
	{
        musicSlider.setSliderValue(musicValue);
		sfxSlider.setSliderValue(sfxValue);
		shadowsCheckbox.setValue(shadowValue);
		bloomCheckbox.setValue(bloomValue);
		cinematicCheckbox.setValue(cinematicValue);
		aaCheckbox.setValue(aaValue);
		fullscreenCheckbox.setValue(fullscreenValue);
		autoTargetCheckbox.setValue(targetValue);
		invertCheckbox.setValue(invertValue);
		viewSlider.setSliderValue(viewValue);
		aimSlider.setSliderValue(aimXValue / sMultiplier);
        aimYSlider.setSliderValue(aimYValue / sMultiplier);
		moveSlider.setSliderValue(moveValue);
		opacitySlider.setSliderValue(opacValue);
		vibrationCheckbox.setValue(vibrationValue);
		invertShipCheckbox.setValue(invertShipValue);
	}

	private void Update()
	{
        // While the controller map is open, the whole update is skipped, tab animation and input
        // included.
        if (controllerMapUI.mapOpen)
		{
			return;
		}

		// The selected tab eases to full size and activeTabColor, and the others ease to 0.8 scale
		// and inactiveTabColor. Unscaled time keeps this moving when timeScale is 0.
		for (int a = 0; a < tabs.Length; a++)
		{
			if (tabs[a].active)
			{
				tabs[a].rect.localScale = Vector3.Lerp(tabs[a].rect.localScale, Vector3.one, tabLerpSpeed * Time.unscaledDeltaTime);
				tabs[a].image.color = Color.Lerp(tabs[a].image.color, activeTabColor, tabLerpSpeed * Time.unscaledDeltaTime);
			}
			else
			{
				tabs[a].rect.localScale = Vector3.Lerp(tabs[a].rect.localScale, Vector3.one * 0.8f, tabLerpSpeed * Time.unscaledDeltaTime);
				tabs[a].image.color = Color.Lerp(tabs[a].image.color, inactiveTabColor, tabLerpSpeed * Time.unscaledDeltaTime);
			}
		}
		if (player != null)
		{
			if (usingOptions)
			{
				// Page changes stop at the first and last tab and do not wrap around.
				if (player.GetButtonDown("TabRight") && curPage < tabs.Length - 1)
				{
					selectPage(curPage + 1);
				}
				if (player.GetButtonDown("TabLeft") && curPage > 0)
				{
					selectPage(curPage - 1);
				}
				// Pause, Cancel or UICancel closes the menu, which also saves.
				if (player.GetButtonDown("Pause") || player.GetButtonDown("Cancel") || player.GetButtonDown("UICancel"))
				{
					turnOffOptions();
				}
                if (!moved)
                {
                    // Up is a positive axis value. A push past 0.25 moves one row, and the stick
                    // must come back within 0.1 of centre before the next move.
                    if (player.GetAxis("UIVertical") > 0.25f)
                    {
                        doSelectUp();
                    }
                    if (player.GetAxis("UIVertical") < -0.25f)
                    {
                        doSelectDown();
                    }
                }
                else if (player.GetAxis("UIVertical") < 0.1f && player.GetAxis("UIVertical") > -0.1f)
                {
                    moved = false;
                }
                if (player.GetButtonDown("UISubmit"))
				{
					// Submit toggles the row's checkbox and submits its button. A row with both
					// gets both.
					if (targetCheckbox)
					{
						targetCheckbox.changeState();
					}
					if (targetButton)
					{
                        Debug.LogError("On submit called for button ["+ targetButton + "]", targetButton);
						targetButton.OnSubmit(null);
					}
				}
				// Unlike vertical moves, horizontal input steps the slider on every frame it is
				// held past 0.25.
				if (player.GetAxis("UIHorizontal") > 0.25f && targetSlider)
				{
					updatingSlider = true;
					targetSlider.increaseValue();
				}
				if (player.GetAxis("UIHorizontal") < -0.25f && targetSlider)
				{
					updatingSlider = true;
					targetSlider.decreaseValue();
				}
				// Releasing the stick ends the slider change. endUpdatingValue plays the select
				// sound, reapplies frame rate and fullscreen, and saves.
				if (updatingSlider && player.GetAxis("UIHorizontal") < 0.1f && player.GetAxis("UIHorizontal") > -0.1f)
				{
					updatingSlider = false;
					endUpdatingValue();
				}
			}
		}
		else if (Rewired.ReInput.isReady)
		{
			player = Rewired.ReInput.players.GetPlayer(0);
		}
	}

	/// <summary>
	/// Shows tab pageIndex, clears row selection and rebuilds row order for the page.
	/// </summary>
	public void selectPage(int pageIndex)
	{
		curOption = 0;
		curIndex = 0;

        curPage = pageIndex;
		for (int i = 0; i < tabs.Length; i++)
		{
			if (i == pageIndex)
			{
				tabs[i].active = true;
				tabs[i].page.SetActive(true);
				// The uiTab sound plays once per call, for the selected tab only.
				sfxManager.sfx.PlayOneShotName("uiTab");
			}
			else
			{
				tabs[i].active = false;
				tabs[i].page.SetActive(false);
			}
		}
		// A row is highlighted here only when the player object uses a controller or no player
		// object exists. selectOption runs before ranking and highlights optionControls[0], which
		// need not be the row ranked 0.
		if (playerControls.player)
		{
			if (playerControls.player.GetComponent<playerControls>().usingController)
			{
				selectOption(curOption);
			}
		}
		else
		{
			selectOption(curOption);
		}

        // Ranking must come after the page activation above, because it reads isActiveAndEnabled,
        // and that is false for controls on an inactive page.
        SetupPagePriorityAndActiveState();
    }

	public void turnOnOptions()
	{
		usingOptions = true;
		optionsMenu.SetActive(true);
		bg.SetActive(true);
		// If the pause menu is up, its graphics are hidden while the options are open.
		if (pauseManager.manager.paused)
		{
			pauseManager.manager.setPauseGraphicState(false);
		}
		// The menu always opens on the first tab.
		selectPage(0);
	}

	public void turnOffOptions()
	{
        usingOptions = false;
        optionsMenu.SetActive(false);
        bg.SetActive(false);        
        // Pause graphics are switched back on whenever a pause manager exists, whether or not the
        // game is paused.
        if (pauseManager.manager)
        {
            pauseManager.manager.setPauseGraphicState(true);
        }
        saveValues();
    }

	/// <summary>
	/// Reads every control back into the statics, with a ticked checkbox giving 1 and an unticked
	/// one 0. It does not save; that happens in endUpdatingValue or when the menu closes.
	/// </summary>
	public void updatingValues()
	{
		musicValue = musicSlider.value;
		sfxValue = sfxSlider.value;
		if (shadowsCheckbox.isChecked)
		{
			shadowValue = 1;
		}
		else
		{
			shadowValue = 0;
		}
		if (bloomCheckbox.isChecked)
		{
			bloomValue = 1;
		}
		else
		{
			bloomValue = 0;
		}
		if (cinematicCheckbox.isChecked)
		{
			cinematicValue = 1;
		}
		else
		{
			cinematicValue = 0;
		}
		if (aaCheckbox.isChecked)
		{
			aaValue = 1;
		}
		else
		{
			aaValue = 0;
		}
		if (autoTargetCheckbox.isChecked)
		{
			targetValue = 1;
		}
		else
		{
			targetValue = 0;
		}
		if (invertCheckbox.isChecked)
		{
			invertValue = 1;
		}
		else
		{
			invertValue = 0;
		}
		if (vibrationCheckbox.isChecked)
		{
			vibrationValue = 1;
		}
		else
		{
			vibrationValue = 0;
		}
		if (invertShipCheckbox.isChecked)
		{
			invertShipValue = 1;
		}
		else
		{
			invertShipValue = 0;
		}
		if (fullscreenCheckbox.isChecked)
		{
			fullscreenValue = 1;
		}
		else
		{
			fullscreenValue = 0;
		}
		viewValue = viewSlider.value;
		// The same 0.1 floor as on load. A slider at 0 gives 0.1, and the slider itself is not
		// moved to match.
		aimXValue = Mathf.Max(0.1f, aimSlider.value * sMultiplier);
        aimYValue = Mathf.Max(0.1f, aimYSlider.value * sMultiplier);
		moveValue = moveSlider.value;
		opacValue = opacitySlider.value;
	}

	/// <summary>
	/// Applies the settings that need an engine call, then saves. It reads the statics, so control
	/// changes are included only if updatingValues has already run.
	/// </summary>
	public void endUpdatingValue()
	{
		sfxManager.sfx.PlayOneShotName("uiSelect");
		if (aaValue == 0)
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 30;
		}
		if (fullscreenValue == 0)
		{
			if (!Screen.fullScreen)
			{
				Screen.fullScreen = true;
			}
		}
		else if (Screen.fullScreen)
		{
			Screen.fullScreen = false;
		}

		saveValues();
	}

	/// <summary>
	/// Writes every static to its key. Aim values are divided by sMultiplier so the save holds
	/// slider positions, which getUpdatedSettings multiplies back.
	/// </summary>
	private void saveValues()
	{
		saveManager.SetFloat(musicPref, musicValue);
		saveManager.SetFloat(sfxPref, sfxValue);
		saveManager.SetInt(shadowsPref, shadowValue);
		saveManager.SetInt(bloomPref, bloomValue);
		saveManager.SetInt(aaPref, aaValue);
		saveManager.SetInt(autoTargetPref, targetValue);
		saveManager.SetInt(invertPref, invertValue);
		saveManager.SetInt(cinematicPref, cinematicValue);
		saveManager.SetInt(fullscreenPref, fullscreenValue);
		saveManager.SetFloat(viewPref, viewValue);
		saveManager.SetFloat(aimPref, aimXValue / sMultiplier);
		saveManager.SetFloat(aimYPref, aimYValue / sMultiplier);
		saveManager.SetFloat(movePref, moveValue);
		saveManager.SetFloat(opacityPref, opacValue);
		saveManager.SetInt(vibrationPref, vibrationValue);
		saveManager.SetInt(invertShipPref, invertShipValue);
	}

	/// <summary>
	/// Gives the player debug resources through its playerControls, if a player object exists.
	/// </summary>
	public void doUnlockCheat()
	{
		if (playerControls.player)
		{
			playerControls.player.GetComponent<playerControls>().addDebugResources();
		}
	}

    /// <summary>
    /// Points navigation at row optionIndex of the current page and tints it; other rows get the idle
    /// colour.
    /// </summary>
    private void selectOption(int optionIndex)
    {
        // Targets are cleared first, so a row without a slider, checkbox or button leaves nothing
        // for input to act on.
        targetSlider = null;
        targetCheckbox = null;
        targetButton = null;

        curOption = optionIndex;
        // On a page with no rows, nothing is recoloured and the targets stay null. Otherwise
        // optionIndex must be below the row count, because it indexes optionControls directly.
        if (tabs[curPage].optionControls.Length > 0)
        {
            targetSlider = tabs[curPage].optionControls[curOption].slider;
            targetCheckbox = tabs[curPage].optionControls[curOption].checkbox;
            targetButton = tabs[curPage].optionControls[curOption].button;
        }
        else
        {
            return;
        }

        // Landing on an inactive control only logs an error; the row is still selected.
        if ((targetSlider != null && !targetSlider.isActiveAndEnabled)
            || (targetCheckbox != null && !targetCheckbox.isActiveAndEnabled)
            || (targetButton != null && !targetButton.isActiveAndEnabled))
        {
            Debug.LogError("Should Skip This");
        }

        // Every row of the page is recoloured. The chosen row gets selectedColor and, if it has a
        // button, EventSystem selection; all other rows get idleColor.
        for (int a = 0; a < tabs[curPage].optionControls.Length; a++)
        {
            if (a == curOption)
            {
                if (targetButton)
                {
                    targetButton.Select();
                }

                for (int b = 0; b < tabs[curPage].optionControls[a].texts.Length; b++)
                {
                    tabs[curPage].optionControls[a].texts[b].color = selectedColor;
                }
                for (int c = 0; c < tabs[curPage].optionControls[a].images.Length; c++)
                {
                    tabs[curPage].optionControls[a].images[c].color = selectedColor;
                }
            }
            else
            {
                for (int d = 0; d < tabs[curPage].optionControls[a].texts.Length; d++)
                {
                    tabs[curPage].optionControls[a].texts[d].color = idleColor;
                }
                for (int e = 0; e < tabs[curPage].optionControls[a].images.Length; e++)
                {
                    tabs[curPage].optionControls[a].images[e].color = idleColor;
                }
            }
        }
    }

    /// <summary>
    /// Moving up asks for the row ranked one higher. At rank 0 nothing changes except that the move
    /// is latched.
    /// </summary>
    private void doSelectUp()
    {
        moved = true;
        if (curIndex > 0)
        {
            selectOption(CheckForNextSelection(curIndex - 1, true));
        }
    }

    private void doSelectDown()
    {
        moved = true;
        // maxIndex counts the active rows, so the bottom rank is maxIndex - 1.
        if (curIndex < maxIndex - 1)
        {
            selectOption(CheckForNextSelection(curIndex + 1, false));
        }
    }

    /// <summary>
    /// Finds the active row whose Priority equals a_Value, moves curIndex one step in the given
    /// direction and returns that row's array index. If no row matches, curIndex stays the same and
    /// a_Value itself is returned as an array index. For example, rows 0, 1 and 2 ranked 2, 0 and 1
    /// with curIndex 0: moving down asks for rank 1, finds index 2, sets curIndex to 1 and selects
    /// optionControls[2].
    /// </summary>
    private int CheckForNextSelection(int a_Value, bool a_Up)
    {
        for (int i = 0; i < tabs[curPage].optionControls.Length; i++)
        {
            if (tabs[curPage].optionControls[i].IsActive && tabs[curPage].optionControls[i].Priority == a_Value)
            {
                curIndex += a_Up ? -1 : 1;
                return i;
            }
        }

        return a_Value;
    }

    private void SetupPagePriorityAndActiveState() //May be a little over kill but this assigns "priorities" to controls so we can have complex state control over the option menu
    {
        // A row is inactive if any control it has is not active and enabled. Active rows are
        // placed by their button, else their checkbox, else their slider.
        List<KeyValuePair<optionControl, Transform>> controls = new List<KeyValuePair<optionControl, Transform>>();

        for (int i = 0; i < tabs[curPage].optionControls.Length; i++)
        {
            if ((tabs[curPage].optionControls[i].slider != null && !tabs[curPage].optionControls[i].slider.isActiveAndEnabled)
                || (tabs[curPage].optionControls[i].checkbox != null && !tabs[curPage].optionControls[i].checkbox.isActiveAndEnabled)
                || (tabs[curPage].optionControls[i].button != null && !tabs[curPage].optionControls[i].button.isActiveAndEnabled))
            {
                tabs[curPage].optionControls[i].IsActive = false;
            }
            else
            {
                tabs[curPage].optionControls[i].IsActive = true;
                Transform t = null;
                if (tabs[curPage].optionControls[i].button != null)
                {
                    t = tabs[curPage].optionControls[i].button.transform;
                }
                else if (tabs[curPage].optionControls[i].checkbox != null)
                {
                    t = tabs[curPage].optionControls[i].checkbox.transform;
                }
                else if (tabs[curPage].optionControls[i].slider != null)
                {
                    t = tabs[curPage].optionControls[i].slider.transform;
                }
                controls.Add(new KeyValuePair<optionControl, Transform>(tabs[curPage].optionControls[i], t));
            }
        }

        // Sorts by local Y, highest first, so rank 0 is the top row. localPosition is relative to
        // each control's own parent, so the order matches screen order when the controls share a
        // parent.
        controls.Sort(delegate (KeyValuePair<optionControl, Transform> a, KeyValuePair<optionControl, Transform> b)
        {
            return b.Value.localPosition.y.CompareTo(a.Value.localPosition.y);
        });

        for (int i = 0; i < controls.Count; i++)
        {
            // Inactive rows are left out and keep their old Priority. Their IsActive flag stops
            // CheckForNextSelection from picking them.
            controls[i].Key.Priority = i;
        }

        maxIndex = controls.Count;
    }

	private void pressOption()
	{
		if (tabs[curPage].optionControls[curOption].checkbox != null)
		{
		}
	}
}
