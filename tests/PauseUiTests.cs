/*
 * Covers the in-game pause menu, UI feedback components, screen-scaling helpers, the controller
 * map and vibration. Scene builds the pause side of a game scene from singletons, and
 * MenuOptionsTests reuses it along with Press, the shared keyboard helper. Input is driven through
 * EngineHost key and axis settings, and results are read after frames have run.
 */
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MenuOptionsTests;
using static Program;

public class PauseUiTests : EngineTest
{
	/// <summary>
	/// A press takes two frames, one with the key down and one with it up, so code reacting on
	/// either edge sees it.
	/// </summary>
	internal static void Press(KeyCode a_Key)
	{
		EngineHost.SetKey(a_Key, true);
		EngineHost.RunFrames(1);
		EngineHost.SetKey(a_Key, false);
		EngineHost.RunFrames(1);
	}

	static string LastSound()
	{
		// The name of the clip last passed to PlayOneShot on the sfx manager's AudioSource.
		return sfxManager.sfx.GetComponent<AudioSource>().LastOneShotForHost.name;
	}

	// A game scene's pause side, as the scene holds it.
	internal static pauseManager Scene()
	{
		// The sound names match the ones the UI components play: uiTab and uiSelect.
		sfxManager sfx = Make<sfxManager>();
		sfx.gameObject.AddComponent<AudioSource>();
		sfx.sounds = System.Array.ConvertAll(new[] { "uiTab", "uiSelect" }, n => new sfxManager.soundEffect { name = n, sound = AudioClip.Create(n, 1, 1, 1000, false) });
		Make<faderManager>().fadeImage = Make<Image>();
		Make<loadingScreen>().loadingObject = Off("loading");
		Make<textPanelManager>().panelObject = Off("textPanel");
		uiManager ui = Make<uiManager>();
		ui.bottomBar = new GameObject();
		Make<mouseManager>();
		pauseManager pause = Make<pauseManager>();
		pause.pauseMenu = Off("pauseMenu");
		pause.bg = Off("pauseBg");
		pause.pauseButton = new GameObject();
		// Pause is disabled in the scenes listed here, and the menu-scene check below relies on
		// that.
		pause.inactiveScenes = new[] { "menu" };
		return pause;
	}

	[Fact]
	public void PauseOpensAndClosesAndItsButtonsWorkExceptWhereItMayNot()
	{
		pauseManager pause = Scene();
		optionsManager options = Options();
		GameObject player = Make<playerControls>().gameObject;
		EngineHost.RunFrames(2);
		Press(KeyCode.Escape);
		Assert.True(pause.pauseMenu.activeSelf && pause.bg.activeSelf);
		// Opening pause hides the bottom bar and keeps the cursor hidden until the mouse moves.
		Assert.False(uiManager.manager.bottomBar.activeSelf || Cursor.visible);
		EngineHost.SetAxis("Mouse X", 1);
		EngineHost.RunFrames(1);
		EngineHost.SetAxis("Mouse X", 0);
		Assert.True(Cursor.visible);
		pause.doOptions();
		// Options replace the pause menu, and closing options brings the pause menu back.
		Assert.True(options.optionsMenu.activeSelf && !pause.pauseMenu.activeSelf);
		options.turnOffOptions();
		Assert.True(pause.pauseMenu.activeSelf);
		Press(KeyCode.Escape);
		Assert.False(pause.pauseMenu.activeSelf || Cursor.visible);
		Assert.True(uiManager.manager.bottomBar.activeSelf);

		// Pause is refused while a fade-in runs; the 20 frames below let the fade finish.
		faderManager.fader.setToFaded();
		faderManager.fader.doFadeIn();
		Press(KeyCode.Escape);
		Assert.False(pause.pauseMenu.activeSelf);
		EngineHost.RunFrames(20);
		loadingScreen.screen.turnOnLoading();
		Press(KeyCode.Escape);
		Assert.False(pause.pauseMenu.activeSelf);
		loadingScreen.screen.turnOffLoading();
		// An open text panel also blocks pausing.
		textPanelManager.panel.panelObject.SetActive(true);
		pause.togglePause();
		Assert.False(pause.pauseMenu.activeSelf);
		textPanelManager.panel.panelObject.SetActive(false);
		pause.togglePause();
		// The togglePause before doResume opens pause so that resume has something to close; the
		// last sound is then uiSelect.
		pause.doResume();
		Assert.False(pause.pauseMenu.activeSelf);
		Assert.Equal("uiSelect", LastSound());

		EngineHost.SetSceneBuilder("menu", () => Scene());
		pause.togglePause();
		// doMenu loads the menu scene, whose builder makes Scene again; the player from the level
		// is destroyed.
		pause.doMenu();
		EngineHost.RunFrames(1);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.True(player == null);
		Press(KeyCode.Escape);
		// In the menu, which is listed in inactiveScenes, Escape opens nothing and the pause
		// button stays hidden.
		Assert.False(pauseManager.manager.pauseMenu.activeSelf || pauseManager.manager.pauseButton.activeSelf);
		pauseManager.manager.doQuit();
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void SoundsSelectionAndPointerHandlersPlayAnimateAndHandOn()
	{
		Scene();
		Make<EventSystem>();
		Button a = Make<Button>(), b = Make<Button>(), c = Make<Button>();
		// b is inactive, so the hand-off must skip it and go to the fallback c.
		b.gameObject.SetActive(false);
		onSelectSound sound = a.gameObject.AddComponent<onSelectSound>();
		sound.sfxSoundName = "uiTab";
		selectOnDisable hand = a.gameObject.AddComponent<selectOnDisable>();
		hand.selectButton = b;
		hand.fallbackButton = c;
		uiSelectAnimation anim = a.gameObject.AddComponent<uiSelectAnimation>();
		anim.image = Make<Image>();
		anim.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		EngineHost.RunFrames(1);

		// Hovering plays uiTab.
		sound.OnPointerEnter(null);
		Assert.Equal("uiTab", LastSound());
		sfxManager.sfx.PlayOneShot(sfxManager.sfx.sounds[1].sound);
		a.Select();
		// Selecting right after hovering plays no second uiTab, so the uiSelect played just before
		// is still the last sound.
		Assert.Equal("uiSelect", LastSound());
		EngineHost.RunFrames(20);
		// Twenty frames run the selection animation to its last sprite; after the pointer exits,
		// it runs back to the first.
		Assert.Same(anim.sprites[2], anim.image.sprite);
		anim.OnPointerExit(null);
		EngineHost.RunFrames(20);
		Assert.Same(anim.sprites[0], anim.image.sprite);
		sound.OnPointerExit(null);
		EventSystem.current.SetSelectedGameObject(null);
		a.Select();
		// With the pointer gone and the selection cleared, selecting plays uiTab again.
		Assert.Equal("uiTab", LastSound());
		a.gameObject.SetActive(false);
		Assert.Same(c.gameObject, EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void ScreenHelpersScaleCursorHintsMapVibrationAndMusicFollow()
	{
		// An ultra-wide 2560x1080 screen makes the scaling results differ from 1.
		Screen.SetResolution(2560, 1080, true);
		controllerTypeManager.usingKeyboard = false;
		pcUI hint = Make<RectTransform>().gameObject.AddComponent<pcUI>();
		hint.resolutionScaling = hint.offForController = true;
		Image icon = hint.gameObject.AddComponent<Image>();
		panelScaler panel = Wired<panelScaler>(p => { p.gameObject.AddComponent<RectTransform>(); p.rescale = hint; });
		RectTransform moved = Make<RectTransform>(), water = Make<RectTransform>();
		moved.localPosition = new Vector3(90, 30, 0);
		moved.gameObject.AddComponent<uiMover>();
		water.gameObject.AddComponent<waterOverlay>();
		Scene();
		GraphicRaycaster raycaster = Make<uiMouseRaycast>().gameObject.AddComponent<GraphicRaycaster>();
		buttonHints hints = Make<buttonHints>();
		hints.canvasGroups = new[] { Make<CanvasGroup>(), Make<CanvasGroup>() };
		ControlMapper mapper = Make<ControlMapper>();
		controllerMapUI map = Wired<controllerMapUI>(m => m.openText = Off("openText"));
		Make<ControllerVibrationHelper>();
		musicManager music = Make<musicManager>();
		music.musicSource = music.gameObject.AddComponent<AudioSource>();
		Make<setMusicVolume>();
		optionsManager.musicValue = 1;
		EngineHost.RunFrames(2);
		// The components started in controller mode, which hid the hint icon and disabled the
		// raycaster. Keyboard mode applies only to what follows.
		controllerTypeManager.usingKeyboard = true;

		// The hint is scaled by 0.421875, which equals 1080/2560.
		Assert.Equal(0.421875f, hint.transform.localScale.x, 4);
		Assert.False(icon.enabled);
		Assert.Equal(120f, moved.localPosition.x, 3);
		Assert.Equal(337.5f, water.sizeDelta.y, 3);
		Assert.False(raycaster.enabled);
		mouseManager.manager.setOverrideState(true);
		hints.changeFadeTime(1);
		hints.setCurrentButton(1);
		EngineHost.RunFrames(40);
		Assert.True(raycaster.enabled);
		Assert.Equal(0.421875f, panel.rect.localScale.x, 3);
		// setCurrentButton(1) hides the other group and fades group 1 in, using the one-second
		// fade time set above.
		Assert.False(hints.canvasGroups[0].gameObject.activeSelf);
		Assert.Equal(1f, hints.canvasGroups[1].alpha);
		EngineHost.RunFrames(100);
		// After 100 more frames, no group is current.
		Assert.Null(hints.curGroup);
		// Music volume is expected to be 0.3 with musicValue 1.
		Assert.Equal(0.3f, music.musicSource.volume, 3);

		Assert.True(map.openText.activeSelf);
		Press(KeyCode.R);
		// R opens the control mapper. Closing the mapper clears mapOpen after a frame, and two
		// more presses open and close it again.
		Assert.True(controllerMapUI.mapOpen && mapper.isOpen);
		mapper.Close(false);
		EngineHost.RunFrames(1);
		Assert.False(controllerMapUI.mapOpen);
		Press(KeyCode.R);
		Press(KeyCode.R);
		Assert.False(controllerMapUI.mapOpen || mapper.isOpen);

		optionsManager.vibrationValue = 1;
		ControllerVibrationHelper.Instance.DoVibration(0.7f, 1);
		optionsManager.vibrationValue = 0;
		ControllerVibrationHelper.Instance.DoVibration(0.2f, 1);
		// The second call, made with vibration off, leaves the 0.7 from the first call in place.
		Assert.Equal(0.7f, ReInput.players.GetPlayer(0).GetVibration(0));
	}

	[Fact]
	public void VibrationWorksWhenInputWasNotReadyAtStart()
	{
		// Input is not ready when the helper starts, and the test shows that vibration still
		// reaches player 0 once input is ready.
		ReInput.ReadyForHost = false;
		Make<ControllerVibrationHelper>();
		EngineHost.RunFrames(1);
		ReInput.ReadyForHost = true;
		optionsManager.vibrationValue = 1;
		ControllerVibrationHelper.Instance.DoVibration(0.4f, 1);
		optionsManager.vibrationValue = 0;
		Assert.Equal(0.4f, ReInput.players.GetPlayer(0).GetVibration(0));
	}
}
