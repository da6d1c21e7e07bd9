using JALVIBEX.ConsoleManagers.User;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuOptionsTests : EngineTest
{
	/// <summary>A component whose fields are wired before it wakes, as a scene holds it.</summary>
	internal static T Wired<T>(System.Action<T> a_Wire) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		a_Wire(c);
		go.SetActive(true);
		return c;
	}

	internal static GameObject Off(string a_Name)
	{
		GameObject go = new GameObject(a_Name);
		go.SetActive(false);
		return go;
	}

	/// <summary>The options menu: every widget and pref name wired, page 0 holding music and shadows, page 1 full screen.</summary>
	internal static optionsManager Options()
	{
		return Wired<optionsManager>(o =>
		{
			float y = 0;
			foreach (var f in typeof(optionsManager).GetFields())
			{
				Transform t = null;
				if (f.Name.EndsWith("Pref")) f.SetValue(o, f.Name);
				else if (f.FieldType == typeof(sliderManager)) { sliderManager s = Make<sliderManager>(); s.fillBar = s.gameObject.AddComponent<RectTransform>(); f.SetValue(o, s); t = s.transform; }
				else if (f.FieldType == typeof(checkboxManager)) { checkboxManager c = Make<checkboxManager>(); c.checkMark = new GameObject("mark"); f.SetValue(o, c); t = c.transform; }
				if (t) t.localPosition = new Vector3(0, y--, 0);
			}
			o.optionsMenu = Off("optionsMenu");
			o.bg = Off("optionsBg");
			o.tabs = new[] { Tab(Row(o.musicSlider, null), Row(null, o.shadowsCheckbox)), Tab(Row(null, o.fullscreenCheckbox)) };
		});
	}

	static optionsManager.optionControl Row(sliderManager a_Slider, checkboxManager a_Checkbox)
	{
		return new optionsManager.optionControl { slider = a_Slider, checkbox = a_Checkbox, texts = new Text[0], images = new Image[0] };
	}

	static optionsManager.tab Tab(params optionsManager.optionControl[] a_Rows)
	{
		return new optionsManager.tab { rect = Make<RectTransform>(), image = Make<Image>(), page = new GameObject("page"), optionControls = a_Rows };
	}

	[Fact]
	public void LoaderOpensTheMenuWhoseButtonsWork()
	{
		RectTransform quit = null;
		EngineHost.SetSceneBuilder("loader", () => Make<loaderManager>());
		EngineHost.SetSceneBuilder("menu", () =>
		{
			quit = Off("quit").AddComponent<RectTransform>();
			Wired<standaloneMenu>(m => m.buttons = new[] { new standaloneMenu.standalonePos { button = quit, targetStandalonePos = new Vector3(5, 6, 0), activateStandaloneOnly = true } });
			Wired<resetUI>(r => { r.description = Make<Text>(); r.resetButton = Off("reset"); r.cancelButton = new GameObject("cancel"); r.confirmButton = new GameObject("confirm"); });
			Wired<uiManager>(u => { u.inventory = Off("inventory"); u.inventoryPages = new[] { Off("messages"), new GameObject("map") }; });
			Make<storyManager>();
		});
		saveManager.SetInt("storyId", 3);
		SceneManager.LoadScene("loader");
		Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 3));
		Assert.Contains("Loaded build v1.0.1.1 revision [b5c968d].", EngineHost.Log);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(quit.gameObject.activeSelf);
		Assert.Equal(new Vector3(5, 6, 0), quit.localPosition);

		Make<openMessages>().clickedButton();
		Assert.True(uiManager.manager.inventory.activeSelf);
		Assert.True(uiManager.manager.inventoryPages[0].activeSelf && !uiManager.manager.inventoryPages[1].activeSelf);

		resetUI reset = Object.FindObjectOfType<resetUI>();
		Assert.True(reset.resetButton.activeSelf && !reset.confirmButton.activeSelf && !reset.cancelButton.activeSelf);
		reset.setConfirmState(true);
		Assert.True(!reset.resetButton.activeSelf && reset.confirmButton.activeSelf && reset.description.text.StartsWith("Are you sure"));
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
		System.Func<bool> signOut = () =>
		{
			users.SignInPrimaryUser((ok, u) => { }, 0);
			EngineHost.RunFrames(1);
			EngineHost.SetKey(KeyCode.LeftControl, true); EngineHost.SetKey(KeyCode.LeftAlt, true);
			PauseUiTests.Press(KeyCode.Z);
			return Object.FindObjectOfType<mainMenuUserUI>().m_SignedOutMessage.activeSelf;
		};
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		Assert.True(signOut());

		SceneManager.LoadScene("level1");
		EngineHost.RunFrames(1);
		GameObject player = Make<playerControls>().gameObject;
		Object.DontDestroyOnLoad(player);
		Assert.True(signOut());
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.True(player == null);
		Assert.False(mainMenuUserUI.m_MustShowUserSignedOut);
	}

	[Fact]
	public void FirstRunWritesDefaultsKeysChangeAndSaveAndARestartReadsThem()
	{
		EngineHost.SetSceneBuilder("menu", () => { PauseUiTests.Scene(); Options(); });
		Screen.SetResolution(800, 600, false);
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		optionsManager o = optionsManager.options;
		Assert.Equal(1, saveManager.GetInt("firstTimeSettings"));
		Assert.Equal(new[] { 1f, 1f }, new[] { saveManager.GetFloat("viewPref"), saveManager.GetFloat("musicPref") });
		Assert.Equal(1, saveManager.GetInt("shadowsPref"));
		Assert.True(Screen.width == 1920 && Screen.fullScreen);

		o.turnOnOptions();
		Assert.True(o.optionsMenu.activeSelf && o.tabs[0].page.activeSelf && !o.tabs[1].page.activeSelf);
		EngineHost.SetKey(KeyCode.LeftArrow, true);
		EngineHost.RunFrames(10);
		Assert.Equal(0.9f, optionsManager.musicValue, 3);
		Assert.Equal(1f, saveManager.GetFloat("musicPref"));
		PauseUiTests.Press(KeyCode.LeftArrow);
		Assert.Equal(0.89f, saveManager.GetFloat("musicPref"), 3);
		PauseUiTests.Press(KeyCode.DownArrow);
		PauseUiTests.Press(KeyCode.Return);
		Assert.Equal(0, optionsManager.shadowValue);
		PauseUiTests.Press(KeyCode.E);
		Assert.True(o.tabs[1].page.activeSelf && !o.tabs[0].page.activeSelf);
		PauseUiTests.Press(KeyCode.Return);
		Assert.False(Screen.fullScreen);
		PauseUiTests.Press(KeyCode.Escape);
		Assert.False(o.optionsMenu.activeSelf);

		Restart();
		optionsManager.shadowValue = optionsManager.fullscreenValue = 7;
		SceneManager.LoadScene("menu");
		EngineHost.RunFrames(1);
		Assert.Equal(0.89f, optionsManager.musicValue, 3);
		Assert.Equal(new[] { 0, 1 }, new[] { optionsManager.shadowValue, optionsManager.fullscreenValue });
		Assert.False(Screen.fullScreen);
		Assert.False(optionsManager.options.shadowsCheckbox.checkMark.activeSelf);
	}

	[Fact]
	public void ReadersApplyTheSettings()
	{
		optionsManager.sfxValue = 0.4f; optionsManager.shadowValue = 0; optionsManager.opacValue = 0.5f; optionsManager.viewValue = 0.5f;
		AudioSource source = Make<sfxSetting>().gameObject.AddComponent<AudioSource>();
		Light sun = Make<shadowSetting>().gameObject.AddComponent<Light>();
		sun.shadows = LightShadows.Hard;
		opacitySetting opacity = Make<opacitySetting>();
		opacity.strength = 0.6f;
		Image image = opacity.gameObject.AddComponent<Image>();
		cullDistances cull = Wired<cullDistances>(c => { c.gameObject.AddComponent<Camera>(); c.cullLayers = new[] { new cullDistances.cullLayer { layerName = "Clip60", clipDistance = 60 } }; });
		Make<playerControls>();
		clipActivate clip = Make<clipActivate>();
		clip.transform.position = new Vector3(0, 0, 80);
		clip.scripts = new MonoBehaviour[] { clip.gameObject.AddComponent<sfxSetting>() };
		clip.gameObject.AddComponent<MeshRenderer>().SetVisibleForHost(true);
		Dropdown dropdown = Make<Dropdown>();
		Make<resolutionDropdown>().dropdown = dropdown;
		EngineHost.RunFrames(2);

		Assert.Equal(0.4f, source.volume);
		Assert.Equal(LightShadows.None, sun.shadows);
		Assert.Equal(0.3f, image.color.a, 4);
		Assert.Equal(150f, cull.GetComponent<Camera>().layerCullDistances[8]);
		Assert.True(clip.scripts[0].enabled);
		optionsManager.viewValue = 0;
		EngineHost.RunFrames(1);
		Assert.False(clip.scripts[0].enabled);
		Assert.Equal(30f, cull.GetComponent<Camera>().layerCullDistances[8]);
		Assert.Equal(new[] { "1024x768", "1920x1080" }, new[] { dropdown.options[0].text, dropdown.options[4].text });
		Assert.Equal(4, dropdown.value);
		dropdown.value = 1;
		Assert.Equal(1280, Screen.width);
	}
}
