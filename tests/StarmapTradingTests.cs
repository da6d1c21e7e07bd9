/*
 * Tests drive starmap encounters, planet choice and loading, per-planet generation, and the
 * trader's shop. MakeStarmap builds the dialogue, notification, fader, resource page and encounter
 * objects. It gives both the warp and the planet encounters the same single encounter, then runs
 * one frame so the new components start. Visit reloads a blank scene and seeds Random with 7
 * before building a starmap, so choosing the same planet twice draws the same values. The
 * generation test's planet scene builder stores its nameGenerator in m_Names for Visit to read.
 * The shop tests borrow ScanningTests.MakePlant and Saved to make a scan to sell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starmap encounters, planet selection and loading, and the trader's shop.
/// </summary>
public class StarmapTradingTests : EngineTest
{
	encounterManager m_Encounters;

	/// <summary>The starmap scene's objects, with one encounter for warps and planets.</summary>
	void MakeStarmap(encounterManager.encounter a_Encounter)
	{
		npcDialogue dialogue = Make<npcDialogue>();
		dialogue.dialogueBox = new GameObject("dialogueBox");
		dialogue.nameText = Make<Text>();
		dialogue.dialogueText = Make<Text>();
		Make<notificationManager>().notificationText = Make<Text>();
		Make<resourcesPage>();
		Make<faderManager>().fadeImage = Make<Image>();
		GameObject go = new GameObject("encounters");
		m_Encounters = go.AddComponent<encounterManager>();
		go.AddComponent<hostileManager>();
		m_Encounters.starmap = go.AddComponent<starmapManager>();
		m_Encounters.starmap.shipVisual = new GameObject("ship").transform;
		m_Encounters.visualManager = go.AddComponent<encounterVisuals>();
		m_Encounters.visualManager.encounterParent = new GameObject("encounterParent").transform;
		m_Encounters.visualManager.visualObjects = new[] { new GameObject("visual") };
		m_Encounters.yesButton = new GameObject("yes");
		m_Encounters.noButton = new GameObject("no");
		m_Encounters.yesButton.SetActive(false);
		m_Encounters.noButton.SetActive(false);
		// "Iron" is the only resource, so the planet test's addResources reward is read back under
		// that save key.
		m_Encounters.resources = new[] { new encounterManager.resource { resourceName = "Iron" } };
		// One shared one-element array, so every random warp or planet encounter is the given one.
		m_Encounters.warpEncounters = m_Encounters.planetEncounters = new[] { a_Encounter };
		EngineHost.RunFrames(1);
	}

	/// <summary>
	/// Reads the latest text shown by the notification manager.
	/// </summary>
	static string Notification() { return notificationManager.notify.notificationText.text; }

	[Fact]
	public void AWarpEncounterAsksAndAYesRewardsChunksThenTheTravelGoesOn()
	{
		MakeStarmap(new encounterManager.encounter { encounterText = "Trade?", choiceType = encounterManager.choice.yesPositiveNoNegative,
			positiveReward = encounterManager.reward.addChunks, visualObjectNumber = 0 });
		// The sun is given to the starmap so the test can see travel resume: after the encounter
		// it passes z -5.
		sunManager sun = Make<Light>().gameObject.AddComponent<sunManager>();
		sun.glow = Make<MeshRenderer>();
		sun.bigGlow = Make<MeshRenderer>();
		m_Encounters.starmap.sun = sun;

		m_Encounters.doRandomWarpEncounter();
		EngineHost.RunFrames(1);
		Assert.True(m_Encounters.visualManager.visualObjects[0].activeSelf);
		// The yes button appears within 300 frames with the encounter text in the dialogue box.
		Assert.True(EngineHost.RunUntil(() => m_Encounters.yesButton.activeSelf, 300));
		Assert.Equal("Trade?", npcDialogue.dialogue.dialogueText.text);
		m_Encounters.choseYes();
		EngineHost.RunFrames(40);
		Assert.False(m_Encounters.yesButton.activeSelf);
		// The chunk reward lands between 10 and 80 and is announced as "+N Chunks".
		Assert.InRange(chunksManager.chunks, 10, 80);
		Assert.Equal("+" + chunksManager.chunks + " Chunks", Notification());
		EngineHost.RunFrames(480);
		Assert.True(sun.transform.position.z < -5);
	}

	[Fact]
	public void HullDefenceCutsTheDamageAndAHullAtZeroLeadsToTheDeathScene()
	{
		MakeStarmap(new encounterManager.encounter { choiceType = encounterManager.choice.automatic,
			outcomeType = encounterManager.outcome.negative, negativeReward = encounterManager.punish.loseHealth });
		shipManager.hullHealth = 10;
		// With hull 10 and defence 10, one hit leaves hull between 9.25 and 9.75, a loss of 0.25
		// to 0.75.
		saveManager.SetInt("hullDefense", 10);

		m_Encounters.doRandomWarpEncounter();
		EngineHost.RunFrames(400);
		Assert.InRange(shipManager.hullHealth, 9.25f, 9.75f);
		Assert.Equal("Took hull damage.", Notification());

		// At 0.2 the next hit takes the hull to 0, where it stops, and the death scene loads.
		shipManager.hullHealth = 0.2f;
		m_Encounters.doRandomWarpEncounter();
		Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "death", 800));
		Assert.Equal(0f, shipManager.hullHealth);
		// hullHealth is static, so it is reset to hullMax for later tests.
		shipManager.hullHealth = shipManager.hullMax;
	}

	[Fact]
	public void AFinishedPlanetEncounterRewardsAndLeadsToThePlanet()
	{
		MakeStarmap(new encounterManager.encounter { choiceType = encounterManager.choice.automatic,
			outcomeType = encounterManager.outcome.positive, positiveReward = encounterManager.reward.addResources });

		m_Encounters.doRandomPlanetEncounter();
		Assert.True(EngineHost.RunUntil(() => saveManager.GetInt("Iron") > 0, 400));
		// The Iron reward lands between 5 and 25, then the planet approach scene loads.
		Assert.InRange(saveManager.GetInt("Iron"), 5, 25);
		Assert.Equal("+" + saveManager.GetInt("Iron") + " Iron", Notification());
		Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "planetApproach", 400));
	}

	[Fact]
	public void APadSelectsThePlanetAndItsPressLoadsTheApproachThenThePlanet()
	{
		// The pad path is tested here; this static flag is set back to true at the end.
		controllerTypeManager.usingKeyboard = false;
		Make<starmapController>();
		Make<EventSystem>();
		planetManager planets = Make<planetManager>();
		planets.starmap = Make<starmapManager>();
		planets.nameGen = Make<nameGenerator>();
		Make<atmosphereManager>();
		planets.planets = new[] { new GameObject("planet") };
		planetButton button = Make<ButtonManager>().gameObject.AddComponent<planetButton>();
		planets.buttons = new[] { button };
		// With delay 1 the approach scene is still active 52 frames after the press and gives way
		// to the planet scene by 72.
		EngineHost.SetSceneBuilder("planetApproach", () => Make<loadPlanet>().delay = 1);

		EngineHost.RunFrames(2);
		button.pressedButton();
		EngineHost.RunFrames(2);
		Assert.Equal("planetApproach", SceneManager.GetActiveScene().name);
		EngineHost.RunFrames(50);
		Assert.Equal("planetApproach", SceneManager.GetActiveScene().name);
		EngineHost.RunFrames(20);
		Assert.Equal(storyManager.planetScene, SceneManager.GetActiveScene().name);
		controllerTypeManager.usingKeyboard = true;
	}

	nameGenerator m_Names;

	/// <summary>Chooses a planet on a new starmap, then reads the planet scene: ground, typed name and climate, palette, props.</summary>
	(string, string, string, Color, int) Visit(int a_Planet)
	{
		// Loading the blank scene first clears the previous visit's objects before the new starmap
		// is built.
		SceneManager.LoadScene("scBlankScene");
		EngineHost.RunFrames(1);
		// The seed is set before any planet setup, so both visits to the same planet draw
		// identical values.
		UnityEngine.Random.InitState(7);
		PlanetAtmosphereTests.Planet(0);
		Make<starmapController>();
		Make<EventSystem>();
		planetManager planets = Make<planetManager>();
		planets.starmap = Make<starmapManager>();
		planets.nameGen = Make<nameGenerator>();
		planets.planets = new[] { new GameObject("A"), new GameObject("B") };
		planets.buttons = new[] { Make<ButtonManager>().gameObject.AddComponent<planetButton>(), Make<planetButton>() };
		EngineHost.RunFrames(2);
		EventSystem.current.SetSelectedGameObject(planets.buttons[a_Planet].gameObject);
		planets.buttons[a_Planet].pressedButton();
		EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == storyManager.planetScene);
		// The 420 frames give the planet scene time to build its ground, name and props before
		// they are read.
		EngineHost.RunFrames(60 * 7);
		// Returns the ground tile's name, the planet name text, the climate text, the rock colour
		// and the count of props.
		return (Object.FindObjectOfType<terrainManager>().name, m_Names.nameText.text, m_Names.tempText.text, colorManager.rockColor, Object.FindObjectsOfType<propId>().Length);
	}

	[Fact]
	public void EachChosenPlanetGetsItsOwnGroundNameClimatePaletteAndProps()
	{
		controllerTypeManager.usingKeyboard = false;
		EngineHost.SetSceneBuilder("planetApproach", () => Make<loadPlanet>().delay = 1);
		// Four tile templates kept under an inactive parent; tile i carries i + 1 prop nodes, each
		// with spawn chance 100.
		EngineHost.SetSceneBuilder(storyManager.planetScene, () =>
		{
			Make<propSaveSystem>();
			GameObject prefabs = new GameObject(), enemy = new GameObject("enemy");
			prefabs.SetActive(false);
			enemy.transform.parent = prefabs.transform;
			enemy.AddComponent<propId>();
			Make<scenePropsManager>().propTypes = new[] { new scenePropsManager.propType { type = "enemy", prefabs = new[] { enemy } } };
			terrainGenerator ground = Make<terrainGenerator>();
			// Start points and intersections share one array.
			ground.startPoints = ground.intersections = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				ground.startPoints[i] = new GameObject("tile" + i);
				ground.startPoints[i].transform.parent = prefabs.transform;
				ground.startPoints[i].AddComponent<terrainManager>().dropPoints = new Transform[0];
				for (int j = 0; j <= i; j++)
				{
					propManager node = new GameObject().AddComponent<propManager>();
					node.transform.parent = ground.startPoints[i].transform;
					(node.spawnPropChance, node.propTypes) = (100, new[] { new propManager.prop() });
				}
			}
			m_Names = Make<nameGenerator>();
			m_Names.nameText = m_Names.gameObject.AddComponent<Text>();
			m_Names.tempText = new GameObject().AddComponent<Text>();
			m_Names.setupPlanetInfo();
		});

		var a = Visit(0);
		// An enemy prop is reported dead before leaving, so the next visit to planet 0 has one
		// prop fewer.
		Object.FindObjectOfType<propId>().SendMessage("enemyDied");
		var b = Visit(1);
		Assert.True(a.Item1 != b.Item1 && a.Item2 != b.Item2 && a.Item3 != b.Item3 && a.Item4 != b.Item4);
		// A planet name is one capitalised word followed by a single space.
		Assert.Matches("^[A-Z][a-z]+ $", a.Item2);
		// Revisiting planet 0 gives the same ground, name, climate and palette, with one prop
		// fewer.
		Assert.Equal(a with { Item5 = a.Item5 - 1 }, Visit(0));
		controllerTypeManager.usingKeyboard = true;
	}

	[Fact]
	public void TheTraderOpensTheShopAndEscapeGivesMovementBackWithTheBoughtUpgrades()
	{
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<playerControls>();
		scanChecker checker = player.AddComponent<scanChecker>();
		checker.cam = Make<Camera>();
		checker.scanner = player.AddComponent<playerScanner>();
		traderUI ui = Make<traderUI>();
		ui.shopPanel = new GameObject("shop");
		ui.shopPanel.SetActive(false);
		GameObject trader = new GameObject("trader");
		trader.transform.position = new Vector3(10, 0, 0);
		trader.AddComponent<resourceShopManager>().lookTarget = trader.transform;
		Make<catalogPage>();
		Make<notificationManager>().notificationText = Make<Text>();
		ScanningTests.MakePlant(5);
		EngineHost.RunFrames(100);
		EngineHost.SetKey(KeyCode.F, true);
		Assert.True(EngineHost.RunUntil(() => ScanningTests.Saved() != null, 200));
		EngineHost.SetKey(KeyCode.F, false);
		// The player is moved back to the origin after scanning, 10 units from the trader.
		player.transform.position = Vector3.zero;
		int value = ScanningTests.Saved()[0].value;

		// After entering the trader's trigger the shop opens and movement stops, with the player
		// kept at y 0 and turned toward the trader along +x.
		trader.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		EngineHost.RunFrames(70);
		Assert.True(ui.shopPanel.activeSelf);
		Assert.False(playerControls.canMove);
		Assert.Equal(0, player.transform.position.y);
		Assert.True(player.transform.forward.x > 0.9f);

		// Selling scan 0 pays its stored value in chunks and removes it from the catalogue.
		Make<sellScans>().sellScan(0);
		Assert.Equal(value, chunksManager.chunks);
		Assert.Empty(ScanningTests.Saved());
		ui.upgrades = new[] { new traderUI.upgrade { saveKey = "scannerRange", price = 10 } };
		ui.buyUpgrade(0);
		Assert.Equal(value - 10, chunksManager.chunks);
		chunksManager.chunks = 9;
		// With 9 chunks the price of 10 is refused, the balance stays 9 and a notice is shown.
		ui.buyUpgrade(0);
		Assert.Equal(9, chunksManager.chunks);
		Assert.Equal("Not enough chunks.", Notification());
		// Escape closes the shop and gives movement back; the bought scannerRange upgrade sets the
		// scan distance to 13.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(2);
		Assert.False(ui.shopPanel.activeSelf);
		Assert.True(playerControls.canMove);
		Assert.Equal(13f, scanChecker.currentScanDist);
		// With no floor here the player drops below y 0 once it can move again.
		Assert.True(player.transform.position.y < 0);
	}

	[Fact]
	public void EscapeWithNoShopOpenLeavesThePlayerAsItWas()
	{
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<playerControls>();
		Make<traderUI>().shopPanel = new GameObject("shop");
		new GameObject("trader").AddComponent<resourceShopManager>();
		EngineHost.RunFrames(2);
		// With movement turned off and no shop open, Escape does not turn it back on.
		player.GetComponent<playerControls>().playerCanMove(false);
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(2);
		Assert.False(playerControls.canMove);
	}
}
