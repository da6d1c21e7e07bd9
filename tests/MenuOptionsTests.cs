/*
 * Drives the main menu and options screen through scene builders and simulated keys. It covers
 * loader to menu, the menu buttons and reset, sign-out handling, the options manager's first run,
 * keyboard editing and reload after Restart, and the components that read option values. Options
 * builds an optionsManager by reflection and is shared with PauseUiTests, whose Press and Scene
 * helpers are used here in turn. Saved values go through saveManager and are checked again after
 * Restart reads them back.
 */
using JALVIBEX.ConsoleManagers.User;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static PauseUiTests;
using static Program;

public class MenuOptionsTests : EngineTest
{
	// Page 0: music, shadows; page 1: full screen.
	internal static optionsManager Options()
	{
		// Fields ending in Pref get their own name as the save key. Every slider or checkbox field
		// gets a fresh widget, stacked one unit lower each time, so screen order follows field
		// order.
		return Wired<optionsManager>(o =>
		{
			float y = 0;
			foreach (var f in typeof(optionsManager).GetFields())
			{
				Component w = null;
				if (f.Name.EndsWith("Pref")) f.SetValue(o, f.Name);
				else if (f.FieldType == typeof(sliderManager)) { var s = Make<sliderManager>(); s.fillBar = Make<RectTransform>(); w = s; }
				else if (f.FieldType == typeof(checkboxManager)) { var c = Make<checkboxManager>(); c.checkMark = new GameObject(); w = c; }
				if (w) { w.transform.localPosition = new Vector3(0, y--, 0); f.SetValue(o, w); }
			}
			o.optionsMenu = Off("optionsMenu");
			o.bg = Off("optionsBg");
			System.Func<Component[], optionsManager.tab> tab = rows => new optionsManager.tab { rect = Make<RectTransform>(), image = Make<Image>(), page = new GameObject(),
				optionControls = System.Array.ConvertAll(rows, r => new optionsManager.optionControl { slider = r as sliderManager, checkbox = r as checkboxManager, texts = new Text[0], images = new Image[0] }) };
			// Two tabs: the first holds the music slider and the shadows checkbox, the second the
			// full-screen checkbox. The key tests below move through them in this order.
			o.tabs = new[] { tab(new Component[] { o.musicSlider, o.shadowsCheckbox }), tab(new Component[] { o.fullscreenCheckbox }) };
		});
	}

	[Fact]
	public void LoaderOpensTheMenuWhoseButtonsWork()
	{
		GameObject quit = null;
		// Scene builders run when their scene loads, so the menu's objects exist only after the
		// loader has switched scenes.
		EngineHost.SetSceneBuilder("loader", () => Make<loaderManager>());
		EngineHost.SetSceneBuilder("menu", () =>
		{
			quit = Off("quit");
			// A standalone-only button is expected to be switched on in this build.
			Wired<standaloneMenu>(m => m.buttons = new[] { new standaloneMenu.standalonePos { button = quit.AddComponent<RectTransform>(), activateStandaloneOnly = true } });
			Wired<resetUI>(r => { r.description = Make<Text>(); r.resetButton = Off("reset"); r.cancelButton = new GameObject(); r.confirmButton = new GameObject(); });
			Wired<uiManager>(u => { u.inventory = Off("inventory"); u.inventoryPages = new[] { Off("messages"), new GameObject("map") }; });
			Make<storyManager>();
		});
		saveManager.SetInt("storyId", 3);
		SceneManager.LoadScene("loader");
		// RunUntil returns false if the menu is not active within its limit of 3.
		Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 3));
		Assert.Contains("Loaded build v1.0.1.1 revision [b5c968d].", EngineHost.Log);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(quit.activeSelf);

		Make<openMessages>().clickedButton();
		GameObject[] pages = uiManager.manager.inventoryPages;
		// Opening messages shows the inventory with the first page on and the map page off.
		Assert.True(uiManager.manager.inventory.activeSelf && pages[0].activeSelf && !pages[1].activeSelf);

		resetUI reset = Object.FindObjectOfType<resetUI>();
		Assert.True(reset.resetButton.activeSelf && !reset.confirmButton.activeSelf);
		reset.setConfirmState(true);
		Assert.True(!reset.resetButton.activeSelf && reset.confirmButton.activeSelf && reset.cancelButton.activeSelf);
		// confirmErase deletes the saved data, and Restart then reads saved data back, so storyId
		// is checked in storage and not just in memory.
		reset.confirmErase();
		Restart();
		Assert.False(saveManager.HasKey("storyId"));
	}

	[Fact]
	public void SignOutShowsTheMessageOnTheMenuOrGoesBackToIt()
	{
		EngineHost.SetSceneBuilder("menu", () => Wired<mainMenuUserUI>(m => m.m_SignedOutMessage = Off("signedOut")));
		ConsoleUserManager users = ConsoleUserTests.Boot(true);
		Make<userSignOutHandler>();
		// Each call signs in the primary user, lets a frame pass, then presses Z with Ctrl and Alt
		// held. It returns whether the menu's signed-out message shows.
		System.Func<bool> signOut = () =>
		{
			users.SignInPrimaryUser((ok, u) => { }, 0);
			EngineHost.RunFrames(1);
			EngineHost.SetKey(KeyCode.LeftControl, true);
			EngineHost.SetKey(KeyCode.LeftAlt, true);
			Press(KeyCode.Z);
			return Object.FindObjectOfType<mainMenuUserUI>().m_SignedOutMessage.activeSelf;
		};
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		// On the menu, signing out only shows the message.
		Assert.True(signOut());

		SceneManager.LoadScene("level1");
		EngineHost.RunFrames(1);
		GameObject player = Make<playerControls>().gameObject;
		Object.DontDestroyOnLoad(player);
		// In a level, signing out loads the menu and destroys the player that DontDestroyOnLoad
		// had kept.
		Assert.True(signOut());
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.True(player == null);
	}

	[Fact]
	public void FirstRunWritesDefaultsKeysChangeAndSaveAndARestartReadsThem()
	{
		EngineHost.SetSceneBuilder("menu", () => { Scene(); Options(); });
		// Starting windowed at 800x600 shows that the first run sets its own resolution: 1920 wide
		// and full screen.
		Screen.SetResolution(800, 600, false);
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		optionsManager o = optionsManager.options;
		// The first run stores the flag and default values of 1 for view, music and shadows.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new[] { saveManager.GetInt("firstTimeSettings"), saveManager.GetFloat("viewPref"), saveManager.GetFloat("musicPref"), saveManager.GetInt("shadowsPref") });
		Assert.True(Screen.width == 1920 && Screen.fullScreen);

		o.turnOnOptions();
		EngineHost.SetKey(KeyCode.LeftArrow, true);
		// Holding Left for ten frames lowers music by 0.01 a frame, from 1 to 0.9, but nothing is
		// saved while the key is down.
		EngineHost.RunFrames(10);
		Assert.Equal(0.9f, optionsManager.musicValue, 3);
		Assert.Equal(1f, saveManager.GetFloat("musicPref"));
		Press(KeyCode.LeftArrow);
		// Press adds one more held frame, giving 0.89, and the release stores that value.
		Assert.Equal(0.89f, saveManager.GetFloat("musicPref"), 3);
		Press(KeyCode.DownArrow);
		// Down selects the shadows checkbox and Return toggles it to 0.
		Press(KeyCode.Return);
		Assert.Equal(0, optionsManager.shadowValue);
		// E switches to the second tab.
		Press(KeyCode.E);
		Assert.True(o.tabs[1].page.activeSelf && !o.tabs[0].page.activeSelf);
		Press(KeyCode.Return);
		Assert.False(Screen.fullScreen);
		Press(KeyCode.Escape);
		Assert.False(o.optionsMenu.activeSelf);

		Restart();
		// Both statics are overwritten with 7, so the checks below can pass only if the menu reads
		// the saved values.
		optionsManager.shadowValue = optionsManager.fullscreenValue = 7;
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { 0, 1 }, new[] { optionsManager.shadowValue, optionsManager.fullscreenValue });
		Assert.False(Screen.fullScreen || optionsManager.options.shadowsCheckbox.checkMark.activeSelf);
	}

	[Fact]
	public void ReadersApplyTheSettings()
	{
		// Static option values are set before any reader component starts.
		optionsManager.sfxValue = 0.4f; optionsManager.shadowValue = 0; optionsManager.opacValue = 0.5f; optionsManager.viewValue = 0.5f;
		AudioSource source = Make<sfxSetting>().gameObject.AddComponent<AudioSource>();
		Light sun = Make<shadowSetting>().gameObject.AddComponent<Light>();
		sun.shadows = LightShadows.Hard;
		Image image = Make<opacitySetting>().gameObject.AddComponent<Image>();
		Camera cam = Wired<cullDistances>(c => { c.gameObject.AddComponent<Camera>(); c.cullLayers = new[] { new cullDistances.cullLayer { layerName = "Clip60", clipDistance = 60 } }; }).GetComponent<Camera>();
		Make<playerControls>();
		clipActivate clip = Make<clipActivate>();
		clip.transform.position = new Vector3(0, 0, 80);
		clip.scripts = new MonoBehaviour[] { clip.gameObject.AddComponent<sfxSetting>() };
		// The clip's renderer is made visible to the host's visibility check.
		clip.gameObject.AddComponent<MeshRenderer>().SetVisibleForHost(true);
		Dropdown dropdown = Make<Dropdown>();
		Make<resolutionDropdown>().dropdown = dropdown;
		EngineHost.RunFrames(2);

		Assert.Equal(0.4f, source.volume);
		Assert.Equal(LightShadows.None, sun.shadows);
		Assert.Equal(0.5f, image.color.a);
		// Layer 8 takes the configured layer's cull distance, expected to be 150 at viewValue 0.5
		// and 30 at 0.
		Assert.Equal(150f, cam.layerCullDistances[8]);
		Assert.True(clip.scripts[0].enabled);
		optionsManager.viewValue = 0;
		EngineHost.RunFrames(1);
		// At the shorter view distance, the clip at z=80 turns its scripts off.
		Assert.False(clip.scripts[0].enabled);
		Assert.Equal(30f, cam.layerCullDistances[8]);
		Assert.Equal("1920x1080", dropdown.options[dropdown.value].text);
		dropdown.value = 1;
		// Choosing the second entry applies a width of 1280.
		Assert.Equal(1280, Screen.width);
	}
}
