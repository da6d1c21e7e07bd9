/*
 * Tests the planet side of the game. This covers atmosphere values from a seed and how they colour
 * materials, fog, sky and lights; weather chosen by temperature and switched by triggers; terrain
 * generation from tile prefabs with nodes, walls, props and the drop pod; planet names; and prop
 * states saved per planet. The scenes are built by hand: Planet wires a colorManager with one
 * palette per climate, Weather makes two weather types, and Visit spawns a planet's props for a
 * seed. Randomness is fixed either by the saved planet seed or by UnityEngine.Random.InitState, so
 * expected values repeat.
 */
using System;
using JALVIBEX.ConsoleManagers.Achievements;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlanetAtmosphereTests : EngineTest
{
	/// <summary>
	/// Climate k runs from EDGES[k] to EDGES[k+1], so seven edges make six ranges; for example,
	/// cold runs from -200 to 0.
	/// </summary>
	static readonly string[] CLIMATES = { "extremeCold", "cold", "neutral", "warm", "hot", "extremeHot" };
	static readonly float[] EDGES = { -400, -200, 0, 200, 600, 1000, 1600 };

	/// <summary>
	/// Red rises with the climate index, from 0.1 for extremeCold to 0.6 for extremeHot, so each
	/// climate's colour is distinct.
	/// </summary>
	static Color Pal(int a_Climate) { return new Color(0.1f * (a_Climate + 1), 0.2f, 0.3f, 1f); }

	internal static colorManager Planet(int a_Seed)
	{
		saveManager.SetInt("currentPlanetSeed", a_Seed);
		Make<storyManager>();
		colorManager colors = Make<colorManager>();
		colors.cam = colors.gameObject.AddComponent<Camera>();
		// Every public Material field gets its own material, so colour writes can be read back
		// from it.
		foreach (var f in typeof(colorManager).GetFields())
			if (f.FieldType == typeof(Material)) f.SetValue(colors, new Material((Shader)null));
		for (int k = 0; k < 6; k++)
		{
			var palette = new colorManager.colorPalette();
			foreach (var f in palette.GetType().GetFields())
				if (f.FieldType == typeof(Color)) f.SetValue(palette, Pal(k));
			// Field names are built from the climate name plus Colors or Range.
			typeof(colorManager).GetField(CLIMATES[k] + "Colors").SetValue(colors, new[] { palette });
			typeof(colorManager).GetField(CLIMATES[k] + "Range").SetValue(colors, new colorManager.tempRange { min = EDGES[k], max = EDGES[k + 1] });
		}
		Make<atmosphereManager>().ColorManager = colors;
		return colors;
	}

	[Fact]
	public void TheSeedMakesTheSamePlanetItsClimatesPaletteColoursTheSceneOrSavedValuesAreRead()
	{
		colorManager colors = Planet(-4321);
		atmosphereManager.atmosphere.seedSetupAtmosphere();
		float temp = atmosphereManager.planetTemperature, density = atmosphereManager.atmosphereDensity, wind = atmosphereManager.windSpeed;
		// FindLastIndex picks the last edge not above the temperature, which is the climate index:
		// a temperature of 250 gives 3, warm.
		int time = atmosphereManager.timeOfDay, k = Array.FindLastIndex(EDGES, e => e <= temp);
		// The sky darkens with time of day: 2 gives two thirds, 3 gives one third, and any other
		// value gives full colour.
		Color sky = Pal(k) * (time == 2 ? .6667f : time == 3 ? .3334f : 1f);
		Assert.Equal((99, Pal(k), sky, sky), (atmosphereManager.livability, colors.rockMaterial.color, RenderSettings.fogColor, colors.cam.backgroundColor));

		Light sun = Make<Light>();
		sun.gameObject.AddComponent<atmosphereLight>();
		// Intensity falls with density: it is 1 at density 85, and at density 100 it is 1 - 0.15 *
		// 6.667, which clamps to 0.
		Assert.Equal(Mathf.Clamp01(1f - (density / 100f - 0.85f) * 6.667f), sun.intensity);
		GameObject windy = new GameObject();
		windy.SetActive(false);
		// The object is inactive while the particle system is attached, so windParticle applies
		// its values when the object is activated.
		ParticleSystem particles = windy.AddComponent<windParticle>().system = windy.AddComponent<ParticleSystem>();
		windy.SetActive(true);
		// Speed is wind / 10, and the colour is the palette scaled by density / 100.
		Assert.Equal((wind / 10, Pal(k) * (density / 100f)), (particles.startSpeed, particles.startColor));

		// Reseeding Unity's random state leaves the result unchanged, because the saved seed
		// drives generation.
		UnityEngine.Random.InitState(99);
		atmosphereManager.atmosphere.seedSetupAtmosphere();
		Assert.Equal((temp, density, wind, time), (atmosphereManager.planetTemperature, atmosphereManager.atmosphereDensity, atmosphereManager.windSpeed, atmosphereManager.timeOfDay));

		// The story's static planet supplies the fog colour. With generateInfo off, the saved
		// livability, temperature and density are read instead of generated.
		storyManager.story.planets = new[] { new storyManager.staticPlanet { planetSeed = 4321, fogColor = Color.green } };
		saveManager.SetInt("currentPlanetLivability", 40);
		saveManager.SetFloat("currentPlanetTemp", -300f);
		saveManager.SetFloat("currentPlanetDensity", 80f);
		atmosphereManager.atmosphere.generateInfo = false;
		atmosphereManager.atmosphere.seedSetupAtmosphere();
		// -300 falls in extremeCold (-400 to -200), so palette 0 is used.
		Assert.Equal((40, Pal(0), Color.green), (atmosphereManager.livability, colors.wallMaterial.color, RenderSettings.fogColor));
		// Fog end at density 80 is expected to be 148.
		Assert.Equal(148f, RenderSettings.fogEndDistance, 3);
	}

	[Fact]
	public void AStationAppliesAllItsColoursAndTheSunTakesTheStarsColour()
	{
		colorManager colors = Planet(1);
		staticStationColor station = Make<staticStationColor>();
		station.rockColor = new[] { Color.red };
		station.skyColor = new[] { Color.yellow };
		starmapManager.sunColor = Color.blue;
		sunManager sun = Make<sunManager>();
		sun.gameObject.AddComponent<Light>();
		sun.glow = sun.bigGlow = new GameObject().AddComponent<MeshRenderer>();
		EngineHost.RunFrames(10);
		// The station's own rock and sky colours apply, fog goes black, and the sun light takes
		// starmapManager.sunColor.
		Assert.Equal((Color.red, Color.yellow, Color.black, Color.blue), (colors.rockMaterial.color, colors.cam.backgroundColor, RenderSettings.fogColor, sun.GetComponent<Light>().color));
	}
}

public class PlanetWeatherTests : EngineTest
{
	/// <summary>
	/// Two weather types: Rain for 0 to 100 degrees and Snow for -400 to -1.
	/// </summary>
	static weatherManager Weather()
	{
		weatherManager weather = Make<weatherManager>();
		weather.ambience = Make<ambienceManager>();
		weather.ambience.clouds = new GameObject();
		weather.weather = new[] { Type("Rain", 0, 100), Type("Snow", -400, -1) };
		return weather;
	}

	static weatherManager.weatherType Type(string a_Name, float a_Min, float a_Max)
	{
		// Each type owns an AudioSource with a short clip, a particle system on the same object,
		// and an object to activate.
		AudioSource audio = new GameObject().AddComponent<AudioSource>();
		audio.clip = AudioClip.Create(a_Name, 10, 1, 10, false);
		return new weatherManager.weatherType { name = a_Name, minTemp = a_Min, maxTemp = a_Max, particle = audio.gameObject.AddComponent<ParticleSystem>(), audioSrc = audio, activateObject = new GameObject() };
	}

	[Fact]
	public void WeatherInRangeStartsAndFadesInAndTriggersTurnItAndTheLightsOffAndOn()
	{
		weatherManager weather = Weather();
		Light outdoor = Make<Light>(), indoor = new GameObject().AddComponent<Light>();
		outdoor.gameObject.AddComponent<weatherLight>();
		indoor.gameObject.AddComponent<indoorLight>();
		optionsManager.sfxValue = 1;
		// 50 degrees is only in Rain's range, and InitState(2) fixes any random roll in
		// doPlanetWeather.
		atmosphereManager.planetTemperature = 50;
		EngineHost.RunFrames(1);
		UnityEngine.Random.InitState(2);
		weather.doPlanetWeather();
		weatherManager.weatherType rain = weather.weather[0];
		Assert.True(rain.particle.isPlaying && rain.activateObject.activeSelf);
		// The frame count is ten and a half seconds at 60 frames a second.
		EngineHost.RunFrames(60 * 10 + 30);
		// By then the outdoor light has dimmed to 0.6, and the rain sound is fading in with a
		// volume between 0.1 and 0.5.
		Assert.Equal((0.6f, true), (outdoor.intensity, rain.audioSrc.isPlaying));
		Assert.InRange(rain.audioSrc.volume, 0.1f, 0.5f);

		GameObject player = new GameObject { tag = "Player" };
		player.AddComponent<playerControls>();
		// An off trigger entered by the Player-tagged object stops the particles, the sound and
		// the activated object, and sets the outdoor light to 0 and the indoor light to 1.
		Make<weatherTrigger>().setWeather = weatherTrigger.trigger.off;
		// The trigger handler is called directly with the player's collider.
		GameObject.Find("weatherTrigger").SendMessage("OnTriggerEnter", player.AddComponent<BoxCollider>());
		EngineHost.RunFrames(60 * 4);
		Assert.False(rain.particle.isPlaying || rain.audioSrc.isPlaying || rain.activateObject.activeSelf);
		Assert.Equal((0f, 1f), (outdoor.intensity, indoor.intensity));
		Make<tunnelTrigger>().tunnelTriggerType = tunnelTrigger.tTriggerType.exit;
		// Leaving a tunnel restarts the rain.
		GameObject.Find("tunnelTrigger").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.True(rain.particle.isPlaying);
	}

	[Fact]
	public void ChangingTheWeatherFadesOutThePreviousSoundAndTurningItOffKeepsItSilent()
	{
		weatherManager weather = Weather();
		optionsManager.sfxValue = 1;
		weather.setSpecificWeather("Rain");
		// Thirteen seconds of frames let the rain sound start fully.
		EngineHost.RunFrames(60 * 13);
		AudioSource rain = weather.weather[0].audioSrc;
		Assert.True(rain.isPlaying);
		weather.setSpecificWeather("Snow");
		EngineHost.RunFrames(30);
		Assert.True(rain.isPlaying);
		// Half a second after the change, the old sound is still fading with a volume between 0.5
		// and 0.9; two seconds later it has stopped.
		Assert.InRange(rain.volume, 0.5f, 0.9f);
		EngineHost.RunFrames(60 * 2);
		Assert.False(rain.isPlaying);
		weather.turnOffWeather();
		EngineHost.RunFrames(60 * 10);
		// Turning the weather off also keeps the new Snow sound from starting.
		Assert.False(weather.weather[1].audioSrc.isPlaying);
	}
}

public class PlanetGenerationTests : EngineTest
{
	/// <summary>
	/// Makes a child at local offset a_Z along forward, with a yaw in degrees.
	/// </summary>
	static GameObject Child(GameObject a_Parent, string a_Name, float a_Z = 0, float a_Yaw = 0)
	{
		GameObject go = new GameObject(a_Name);
		go.transform.SetParent(a_Parent.transform, false);
		go.transform.localPosition = new Vector3(0, 0, a_Z);
		go.transform.localRotation = Quaternion.Euler(0, a_Yaw, 0);
		return go;
	}

	/// <summary>
	/// Returns all objects with the given name, including clones named like wall(Clone).
	/// </summary>
	static GameObject[] Find(string a_Name) { return Array.FindAll(Object.FindObjectsOfType<GameObject>(), g => g.name == a_Name); }

	/// <summary>
	/// World yaw is rounded to whole degrees so that small float errors do not break equality
	/// checks.
	/// </summary>
	static float Yaw(Component a_Object) { return (float)Math.Round(a_Object.transform.eulerAngles.y); }

	[Fact]
	public void TilesChainToTheLimitOpenNodesAreCappedOverlapsDroppedThePodPlaced()
	{
		saveManager.SetInt("currentPlanetSeed", -5);
		// The prefabs sit under an inactive parent, so their components stay dormant until
		// instances are made.
		GameObject prefabs = new GameObject(), tile = Child(prefabs, "tile"), rock = Child(prefabs, "rock");
		prefabs.SetActive(false);
		terrainManager tiles = tile.AddComponent<terrainManager>();
		tiles.localIntersect = Child(tile, "intersectionCheck").transform;
		tiles.localIntersect.gameObject.AddComponent<BoxCollider>();
		// The drop point is 3 units ahead and turned 90 degrees, which is where the pod is
		// expected.
		tiles.dropPoints = new[] { Child(tile, "drop", 3, 90).transform };
		// Each tile has two open nodes: one ahead at z=10 and one behind at z=-10, facing back.
		Child(tile, "node", 10).AddComponent<nodeManager>();
		Child(tile, "node", -10, 180).AddComponent<nodeManager>();
		treeManager tree = Child(tile, "tree").AddComponent<treeManager>();
		tree.foliage = new[] { Child(tree.gameObject, "leaf"), Child(tree.gameObject, "leaf") };
		Array.ForEach(tree.foliage, f => f.SetActive(false));
		propManager propNode = Child(tile, "propNode").AddComponent<propManager>();
		// Chances of 100 make the prop and rock spawns certain.
		propNode.spawnPropChance = 100;
		propNode.propTypes = new[] { new propManager.prop { type = "enemy" } };
		rock.AddComponent<offsetOnSpawn>();
		rock.AddComponent<meshManager>().parts = new[] { new meshManager.meshes { meshFilter = rock.AddComponent<MeshFilter>(), mesh = new[] { new Mesh() }, forceScale = new Vector3[0] } };
		customSpawn rockNode = Child(tile, "rockNode").AddComponent<customSpawn>();
		rockNode.spawnChance = 100;
		rockNode.spawns = new[] { new customSpawn.cSpawn { Object = rock } };
		// The start tile is copied before wallCheck is added, so only generated tiles carry the
		// overlap check.
		GameObject start = Object.Instantiate(tile, prefabs.transform);
		tiles.localIntersect.gameObject.AddComponent<wallCheck>();

		Make<scenePropsManager>().propTypes = new[] { new scenePropsManager.propType { type = "enemy", prefabs = new[] { Child(prefabs, "enemy") } } };
		Make<faderManager>().fadeImage = faderManager.fader.gameObject.AddComponent<Image>();
		Make<loadingScreen>().loadingObject = new GameObject();
		new GameObject("dropPod").AddComponent<podManager>();
		GameObject player = new GameObject { tag = "Player" };
		player.AddComponent<playerHealth>();
		player.AddComponent<playerControls>();
		terrainGenerator generator = Make<terrainGenerator>();
		generator.startPoints = new[] { start };
		generator.intersections = new[] { tile };
		generator.walls = new[] { Child(prefabs, "wall") };
		generator.spawnLimit = 3;
		// Runs until a generated tile with wallCheck exists, then runs one more frame.
		EngineHost.RunUntil(() => Object.FindObjectOfType<wallCheck>());
		EngineHost.RunFrames(1);
		// A simulated overlap with another intersectionCheck collider makes that tile count as an
		// overlap to be dropped.
		Object.FindObjectOfType<wallCheck>().SendMessage("OnTriggerEnter", new GameObject("intersectionCheck").AddComponent<BoxCollider>());
		EngineHost.RunFrames(60 * 5);

		// With spawnLimit 3, the expected result is five tiles, with one enemy per tile from the
		// certain prop node.
		Assert.Equal((5, 5), (Object.FindObjectsOfType<terrainManager>().Length, Find("enemy(Clone)").Length));
		// Walls cap the remaining open nodes, at z=10 and z=-90.
		Assert.Equal(new[] { 10f, -90f }, Array.ConvertAll(Find("wall(Clone)"), w => w.transform.position.z));
		// Each tree keeps exactly one of its two foliage objects.
		Assert.All(Object.FindObjectsOfType<treeManager>(), t => Assert.Single(t.foliage, f => f.activeSelf));
		// Rocks are raised to y=1 and get a mesh.
		Assert.All(Find("rock(Clone)"), r => Assert.Equal((1f, true), (r.transform.position.y, r.GetComponent<MeshFilter>().mesh != null)));
		Assert.Equal("Flora", treeScanCreator.creator.getTreeDataById(0).species);
		// The pod takes the start tile's drop point: position (0,0,3) and yaw 90.
		Assert.Equal((new Vector3(0, 0, 3), 90f), (podManager.pod.transform.position, Yaw(podManager.pod)));
		Assert.False(loadingScreen.screen.IsLoading || faderManager.fader.fadeImage.enabled);
		player.GetComponent<playerHealth>().gotHit(100);
		// A hit while the player is still in the pod does not stop movement; after the player
		// leaves the pod trigger, the same hit does.
		Assert.True(playerControls.canMove);
		podManager.pod.SendMessage("OnTriggerExit", player.AddComponent<BoxCollider>());
		player.GetComponent<playerHealth>().gotHit(100);
		Assert.False(playerControls.canMove);
	}

	[Fact]
	public void AnIntersectionLimitHoldsWhenTheTileHasMoreOpenNodes()
	{
		GameObject prefabs = new GameObject(), start = Child(prefabs, "start"), tile = Child(prefabs, "tile");
		prefabs.SetActive(false);
		start.AddComponent<terrainManager>().dropPoints = new Transform[0];
		Child(start, "node", 10).AddComponent<nodeManager>();
		Child(start, "node", -10, 180).AddComponent<nodeManager>();
		tile.AddComponent<terrainManager>();
		Child(tile, "node").AddComponent<nodeManager>();
		terrainGenerator generator = Make<terrainGenerator>();
		generator.startPoints = new[] { start };
		generator.intersections = new[] { tile };
		// A limit of 1 allows one tile although the start has two open nodes, and the other node
		// is capped with a wall.
		generator.intersectionLimit = new[] { new terrainGenerator.terrainLimit { limit = 1 } };
		generator.walls = new[] { Child(prefabs, "wall") };
		EngineHost.RunFrames(30);
		Assert.Equal((1, 1), (Find("tile(Clone)").Length, Find("wall(Clone)").Length));
	}

	[Fact]
	public void ATreeRefreshedOnEachEnableIsLoweredOnlyOnce()
	{
		GameObject go = new GameObject("tree");
		go.SetActive(false);
		treeManager tree = go.AddComponent<treeManager>();
		// refreshOnEnable runs the setup on each of the three enables, yet the tree must be
		// lowered only once, to -0.5.
		tree.refreshOnEnable = true;
		tree.foliage = new[] { Child(go, "leaf"), Child(go, "leaf") };
		for (int i = 0; i < 3; i++)
		{
			go.SetActive(true);
			EngineHost.RunFrames(1);
			go.SetActive(false);
		}
		Assert.Equal(-0.5f, go.transform.position.y);
	}

	[Fact]
	public void ANodeSpawnsAnAllowedEntryWhenTheRolledOneIsBarred()
	{
		GameObject rock = new GameObject("rock"), crystal = new GameObject("crystal");
		for (int seed = 0; seed < 20; seed++)
		{
			UnityEngine.Random.InitState(seed);
			customSpawn node = new GameObject("node").AddComponent<customSpawn>();
			node.spawnChance = 100;
			// The crystal needs crystalsFound set to 1, which is unset here, so whatever the seed
			// rolls, only rock may spawn.
			node.spawns = new[] { new customSpawn.cSpawn { Object = rock, chance = 50 }, new customSpawn.cSpawn { Object = crystal, chance = 50, requiredPref = "crystalsFound", requiredPrefState = 1 } };
			Assert.True(node.spawnItem());
		}
		// 20 seeds give 20 rocks and no crystal.
		Assert.Equal((20, 0), (Find("rock(Clone)").Length, Find("crystal(Clone)").Length));
	}

	[Fact]
	public void AStaticPlanetTakesTheStorysValuesAndItsStartPointsPlaceThePod()
	{
		Make<atmosphereManager>();
		Make<storyManager>().planets = new[] { new storyManager.staticPlanet { planetName = "Home", planetTemp = 20, planetAtmosphere = 40, planetLivability = 80, planetWindspeed = 5 } };
		Make<staticPlanetLoad>();
		podManager pod = new GameObject("dropPod").AddComponent<podManager>();
		pod.nameText = pod.gameObject.AddComponent<Text>();
		terrainGenerator generator = Make<terrainGenerator>();
		// A static planet places the pod at staticDroppodStart instead of at generated drop
		// points.
		generator.staticPlanet = true;
		generator.staticDroppodStart = Child(new GameObject(), "start", 0, 45).transform;
		dropPodArrow arrow = Make<dropPodArrow>();
		arrow.dropPod = pod.transform;
		arrow.arrow = arrow.gameObject.AddComponent<SpriteRenderer>();
		// The arrow stands 40 units to one side of the pod and is expected to face yaw 270 and be
		// shown.
		arrow.transform.position = new Vector3(-40, 0, 0);
		EngineHost.RunFrames(60);
		// The story's entry sets temperature, density, livability and wind, and the pod shows the
		// planet's name.
		Assert.Equal((20f, 40f, 80, 5f, "Home"), (atmosphereManager.planetTemperature, atmosphereManager.atmosphereDensity, atmosphereManager.livability, atmosphereManager.windSpeed, pod.nameText.text));
		Assert.Equal((45f, 270f, true), (Yaw(pod), Yaw(arrow), arrow.arrow.enabled));
		Make<staticLandingPoint>().transform.position = new Vector3(1, 2, 3);
		EngineHost.RunFrames(2);
		// A staticLandingPoint moves the pod to its position, and the pod is expected at yaw 90.
		Assert.Equal((new Vector3(1, 2, 3), 90f), (pod.transform.position, Yaw(pod)));
	}
}

public class PlanetNameTests : EngineTest
{
	[Fact]
	public void NamesAreMadeAndThePlanetsInfoIsTypedOut()
	{
		nameGenerator names = Make<nameGenerator>();
		// A planet name is one capitalised word followed by spaces; a system name adds System
		// after the spaces.
		Assert.Matches("^[A-Z][a-z]+ *$", names.getPlanetName());
		Assert.Matches("^[A-Z][a-z]+ +System$", names.getSystemName());
		// Blocked words are replaced at the capitalised start too.
		UnityEngine.Random.InitState(463);
		// Fixed seeds give fixed names.
		Assert.Equal("Lipy ", names.getPlanetName());
		UnityEngine.Random.InitState(144);
		Assert.Equal("Fitheps  System", names.getSystemName());
		// The name is stored in PlayerPrefs, and temperature and density through saveManager.
		PlayerPrefs.SetString("currentPlanetName", "Kor II");
		saveManager.SetFloat("currentPlanetTemp", 12.4f);
		saveManager.SetFloat("currentPlanetDensity", 55.6f);
		names.nameText = names.gameObject.AddComponent<Text>();
		names.tempText = new GameObject().AddComponent<Text>();
		names.pressureText = new GameObject().AddComponent<Text>();
		names.setupPlanetInfo();
		// After seven and a half seconds of frames the text is fully typed out, with values
		// rounded: 12.4 to 12 and 55.6 to 56.
		EngineHost.RunFrames(60 * 7 + 30);
		Assert.Equal(("Kor II", "Temperature: 12 Degrees", "Pressure: 56%"), (names.nameText.text, names.tempText.text, names.pressureText.text));
		EngineHost.RunFrames(60 * 5);
		// Five seconds later, the info is cleared.
		Assert.Equal("", names.tempText.text);
	}
}

public class PropSavingTests : EngineTest
{
	/// <summary>
	/// Runs one visit: clears existing props, sets the seed, makes two enemies through
	/// scenePropsManager, and returns how many remain after two frames, so props saved as gone have
	/// been removed.
	/// </summary>
	static int Visit(int a_Seed)
	{
		// Object.Destroy takes effect at the end of the frame, so the two frames below let these
		// props go before counting.
		foreach (propId p in Object.FindObjectsOfType<propId>()) Object.Destroy(p.gameObject);
		saveManager.SetInt("currentPlanetSeed", a_Seed);
		GameObject prefabs = new GameObject(), enemy = new GameObject();
		prefabs.SetActive(false);
		enemy.transform.parent = prefabs.transform;
		enemy.AddComponent<propId>();
		scenePropsManager props = Make<scenePropsManager>();
		props.propTypes = new[] { new scenePropsManager.propType { type = "enemy", prefabs = new[] { enemy } } };
		props.createNewProps();
		props.spawnNewProp("enemy", props.transform, null);
		props.spawnNewProp("enemy", props.transform, null);
		EngineHost.RunFrames(2);
		return Object.FindObjectsOfType<propId>().Length;
	}

	static void Boot()
	{
		ConsoleUserTests.Boot(false);
		Make<AchievementsManager>();
		Make<propSaveSystem>();
		EngineHost.RunFrames(1);
	}

	[Fact]
	public void PropStatesAreKeptPerPlanetAndNewPlanetsCountForExploring()
	{
		Boot();
		Assert.Equal(2, Visit(11));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Achievement_0"), PlayerPrefs.GetInt("Achievement_1")));
		// The second prop is told it died, which the save should record for planet 11.
		Object.FindObjectsOfType<propId>()[1].SendMessage("enemyDied");
		// Planet 12 has both props, while back on planet 11 only one is left.
		Assert.Equal((2, 1), (Visit(12), Visit(11)));
		Restart();
		Boot();
		// After Restart the dead prop is still gone, and Achievement_1 reads 2 once two planets
		// have been explored.
		Assert.Equal((1, 2), (Visit(11), PlayerPrefs.GetInt("Achievement_1")));
	}
}
