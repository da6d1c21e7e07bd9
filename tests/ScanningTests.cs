/*
 * Tests drive the scan tool through the engine host. MakePlayer builds a player whose scanChecker
 * looks through a child camera and reports to a playerScanner. MakePlant places a tagged,
 * collidable plant with three hidden foliage variants. Saved reads back the catalogue list that
 * scans write under the "catalogScans" save key. Each test runs frames so the checker can settle
 * on a target before F is pressed or finishScan is called. The static MakePlant and Saved are also
 * used by the starmap trading tests to make a scan to sell.
 */
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.Achievements;
using UnityEngine;
using Xunit;

/// <summary>
/// The scan tool: scanChecker, playerScanner, scannableObject, the catalogue and its preview.
/// </summary>
public class ScanningTests : EngineTest
{
	/// <summary>
	/// Set by MakePlayer; the tests read the current target from it through getScanTarget.
	/// </summary>
	scanChecker m_Checker;
	playerScanner m_Scanner;

	/// <summary>The player with its camera, scan tool and checker; the catalogue; the scan camera.</summary>
	void MakePlayer()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<playerControls>();
		m_Scanner = player.AddComponent<playerScanner>();
		GameObject cam = new GameObject("Main Camera");
		cam.transform.parent = player.transform;
		m_Checker = player.AddComponent<scanChecker>();
		m_Checker.cam = cam.AddComponent<Camera>();
		m_Checker.scanner = m_Scanner;
		// The message text sits on the player itself; the restart check reads it to confirm that
		// no message was shown.
		m_Scanner.messageText = player.AddComponent<UnityEngine.UI.Text>();
		Make<catalogPage>();
		// The scan camera gets a disabled Camera; the preview check later reads
		// scanCamera.camTransform for its pose.
		Make<scanCamera>().gameObject.AddComponent<Camera>().enabled = false;
	}

	/// <summary>A plant ahead with three foliage variants and a pose for the scan camera.</summary>
	internal static scannableObject MakePlant(float a_Z, string a_Name = "")
	{
		// The "Scan" tag is what the checker test removes: a nearer plant set to Untagged is
		// passed over.
		GameObject go = new GameObject("plant") { tag = "Scan", layer = LayerMask.NameToLayer("Clip60") };
		go.transform.position = new Vector3(0, 0, a_Z);
		go.AddComponent<BoxCollider>();
		// The "leaf" material name is how the scan test tells the normal look from the "scan"
		// material that is on during a scan.
		go.AddComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("leaf")) };
		treeManager tree = go.AddComponent<treeManager>();
		tree.yOffset = 0;
		tree.foliage = new GameObject[3];
		// All three variants start inactive, so ActiveFoliage can compare which one the scan or
		// the preview switched on.
		for (int i = 0; i < 3; i++)
		{
			tree.foliage[i] = new GameObject("foliage" + i);
			tree.foliage[i].transform.parent = go.transform;
			tree.foliage[i].SetActive(false);
		}
		scannableObject scannable = go.AddComponent<scannableObject>();
		scannable.species = "Plant";
		// Empty by default; the restart check passes a stored entry name so the catalogue already
		// holds a plant of that name.
		scannable.staticName = a_Name;
		scannable.objectRenderers = new[] { go.GetComponent<Renderer>() };
		scannable.scanMaterial = new Material(Shader.Find("scan"));
		// The treeManager is listed here, and the preview's active variant is then checked against
		// the scanned plant's.
		scannable.visualSerializerComponents = new Component[] { tree };
		scannable.cameraSetup = go.AddComponent<scanModelSetup>();
		return scannable;
	}

	/// <summary>
	/// Null until anything is saved (the ?. on the lookup), which is what the tests poll on with
	/// RunUntil.
	/// </summary>
	internal static List<catalogPage.scanInfo> Saved()
	{
		return saveManager.GetUnitySerializableObject<catalogPage.catalogSaveData>("catalogScans")?.m_Scans;
	}

	static int ActiveFoliage(GameObject a_Plant)
	{
		treeManager tree = a_Plant.GetComponent<treeManager>();
		// FindIndex gives -1 when no variant is active.
		return System.Array.FindIndex(tree.foliage, f => f.activeSelf);
	}

	[Fact]
	public void HoldingScanOnTheTargetRecordsItOnceAndThePreviewRebuildsIt()
	{
		ConsoleUserTests.Boot(false);
		Make<AchievementsManager>();
		List<string> progressed = new List<string>();
		// Each progress event is recorded as title plus progress, so "Botanist1" means the
		// Botanist achievement at progress 1.
		AchievementsManager.OnAchievementProgressed = (a, p) => progressed.Add(a.title + p);
		MakePlayer();
		scannableObject plant = MakePlant(5);
		// Ambient intensity at scan time is stored in the entry's lighting, checked as 0.7 below.
		RenderSettings.ambientIntensity = 0.7f;
		EngineHost.RunFrames(100);
		Assert.Same(plant.gameObject, m_Checker.getScanTarget());

		EngineHost.SetKey(KeyCode.F, true);
		EngineHost.RunFrames(1);
		// One frame after F the scan material is on; once the save appears the leaf material is
		// back.
		Assert.StartsWith("scan", plant.GetComponent<Renderer>().materials[0].name);
		Assert.True(EngineHost.RunUntil(() => Saved() != null, 200));
		Assert.StartsWith("leaf", plant.GetComponent<Renderer>().materials[0].name);
		catalogPage.scanInfo entry = Assert.Single(Saved());
		Assert.Equal(plant.getScanName(), entry.name);
		// The object's species "Plant" is stored as "Flora", and prefabName is the GameObject name
		// "plant".
		Assert.Equal("Flora", entry.species);
		Assert.Equal("plant", entry.prefabName);
		Assert.Equal(0.7f, entry.lighting.ambientIntensity);
		Assert.Equal(new[] { "Botanist1" }, progressed);
		AchievementsManager.OnAchievementProgressed = null;

		// After a restart the catalogue still owns it: a plant of that name stops the scan at once.
		string name = entry.name;
		int variant = ActiveFoliage(plant.gameObject);
		Restart();
		MakePlayer();
		plant = MakePlant(5, name);
		EngineHost.RunFrames(100);
		EngineHost.SetKey(KeyCode.F, true);
		EngineHost.RunFrames(1);
		// With a plant of the stored name, the scan material never goes on, no message appears,
		// and the catalogue keeps one entry.
		Assert.StartsWith("leaf", plant.GetComponent<Renderer>().materials[0].name);
		EngineHost.RunFrames(200);
		Assert.Equal(string.Empty, m_Scanner.messageText.text);
		Assert.Single(Saved());

		catalogPage.catalog.previewPrefabs = new[] { MakePlant(50).gameObject };
		catalogPage.catalog.previewPoint = new GameObject("previewPoint").transform;
		// showPreview(0) instantiates the preview prefab as "plant(Clone)", with the scanned
		// variant still set a frame later and moved to the scanCamera layer.
		catalogPage.catalog.showPreview(0);
		GameObject preview = GameObject.Find("plant(Clone)");
		Assert.Equal(variant, ActiveFoliage(preview));
		EngineHost.RunFrames(1);
		Assert.Equal(variant, ActiveFoliage(preview));
		Assert.Equal(LayerMask.NameToLayer("scanCamera"), preview.layer);
		// The scan camera sits 10 units out along normalized (-1, 1, 1), at about (-5.77, 5.77,
		// 5.77).
		Assert.True(Vector3.Distance(new Vector3(-1, 1, 1).normalized * 10, scanCamera.camTransform.position) < 1e-4f);
	}

	[Fact]
	public void TheCataloguePageListsTheScansAndPreviewsTheChosenOneInItsLighting()
	{
		MakePlayer();
		scannableObject[] plants = { MakePlant(4), MakePlant(5), MakePlant(6) };
		EngineHost.RunFrames(100);
		for (int i = 0; i < 3; i++)
		{
			// Scans happen under ambient 0.1, 0.2 and 0.3, so plants[1]'s entry carries 0.2.
			RenderSettings.ambientIntensity = 0.1f * (i + 1);
			plants[i].finishScan();
		}
		RenderSettings.ambientIntensity = 1;
		catalogPage page = catalogPage.catalog;
		page.previewPrefabs = new[] { MakePlant(50).gameObject };
		page.previewPoint = new GameObject("previewPoint").transform;
		page.lines = new scanLines[5];
		for (int i = 0; i < 5; i++)
		{
			page.lines[i] = Make<scanLines>();
			page.lines[i].button = page.lines[i].gameObject.AddComponent<UnityEngine.UI.Button>();
			page.lines[i].lines = new[] { page.lines[i].gameObject.AddComponent<UnityEngine.UI.Image>() };
		}
		page.gameObject.SetActive(false);
		// Toggling the page fills its five lines: three scans enable three buttons and leave the
		// last two disabled.
		page.gameObject.SetActive(true);
		Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(page.lines, l => l.button.enabled));

		Make<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(page.lines[1].gameObject);
		EngineHost.RunFrames(1);
		Assert.Equal(new Color(0, 0.5f, 1), page.lines[1].lines[0].color);
		Assert.Equal(Color.white, page.lines[0].lines[0].color);
		GameObject preview = GameObject.Find("plant(Clone)");
		Assert.Equal(ActiveFoliage(plants[1].gameObject), ActiveFoliage(preview));
		Assert.Equal(LayerMask.NameToLayer("scanCamera"), preview.layer);
		Assert.Equal(0.2f, RenderSettings.ambientIntensity);

		page.gameObject.SetActive(false);
		// Hiding the page puts back the ambient of 1 that was set before it opened.
		Assert.Equal(1f, RenderSettings.ambientIntensity);
	}

	[Fact]
	public void TheCheckerTakesTheNearestTaggedTargetInTheConeWithinTheRange()
	{
		MakePlayer();
		scannableObject near = MakePlant(4), far = MakePlant(7);
		MakePlant(3).gameObject.tag = "Untagged";
		// A plant at x 5, z 3 lies off to the side and is passed over as outside the cone.
		MakePlant(3).transform.position = new Vector3(5, 0, 3);
		EngineHost.RunFrames(10);
		Assert.Same(near.gameObject, m_Checker.getScanTarget());

		near.gameObject.SetActive(false);
		EngineHost.RunFrames(10);
		Assert.Same(far.gameObject, m_Checker.getScanTarget());

		far.transform.position = new Vector3(0, 0, 10);
		EngineHost.RunFrames(10);
		// At z 10 the remaining plant is beyond the scan range, so there is no target.
		Assert.Null(m_Checker.getScanTarget());
	}

	[Fact]
	public void TheTenthScanIsMadeRareWhenNoneWasFound()
	{
		MakePlayer();
		scannableObject plant = MakePlant(5);
		EngineHost.RunFrames(100);
		plant.rare = false;
		plant.setupScanInfo(false);
		// With the counter at 9 this finish is the tenth scan, and no rare scan has been found
		// yet.
		saveManager.SetInt("scanCounter", 9);

		plant.finishScan();

		catalogPage.scanInfo entry = Assert.Single(Saved());
		Assert.True(entry.rare);
		Assert.Equal("Upgrade Suit", entry.use);
		Assert.InRange(entry.value, 200, 299);
		Assert.Equal(1, saveManager.GetInt("foundRareScan"));
	}
}
