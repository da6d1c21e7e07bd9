using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player as its prefab holds it: controls, weapons and health on a CharacterController.
/// </summary>
static class Scene8
{
	public static GameObject Player(params playerWeapons.weapon[] weapons)
	{
		toolTipManager.showingButton = false;
		playerControls.lookLerp = Vector2.zero;
		playerControls.strafeVelocity = 0;
		var ground = new GameObject("ground").AddComponent<BoxCollider>();
		ground.size = new Vector3(100, 1, 100);
		ground.transform.position = new Vector3(0, -1.5f, 0);
		var p = new GameObject("Player") { tag = "Player" };
		p.SetActive(false);
		p.AddComponent<CharacterController>();
		p.AddComponent<AudioSource>();
		p.AddComponent<playerControls>();
		p.AddComponent<playerHealth>();
		p.AddComponent<playerWeapons>().weapons = weapons;
		return p;
	}

	public static T Ui<T>(string name) where T : Component
	{
		var g = new GameObject(name);
		g.AddComponent<RectTransform>();
		return g.AddComponent<T>();
	}
}

public class AimingTests : EngineTest
{
	[Fact]
	public void AimsAtAVisibleTargetInRangeHidesReticlesAndDropsTargetOutOfSight()
	{
		GameObject p = Scene8.Player(new playerWeapons.weapon { pref = "", distance = 30 });
		Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
		cam.transform.SetParent(p.transform, false);
		p.GetComponent<playerWeapons>().cam = cam.transform;
		p.GetComponent<playerWeapons>().idleHolsterTime = 1;
		var aim = p.AddComponent<autoTargeting>();
		aim.Cam = cam;
		aim.pWeapons = p.GetComponent<playerWeapons>();
		aim.targetSound = new AudioClip();
		aim.gunParent = new GameObject("gun").transform;
		aim.reticule = Scene8.Ui<Image>("reticule").transform as RectTransform;
		aim.targetRetImage = Scene8.Ui<Image>("targetReticule");
		aim.targetReticule = aim.targetRetImage.transform as RectTransform;
		var anim = aim.targetReticule.gameObject.AddComponent<Animator>();
		aim.targetImages = new[] { aim.targetRetImage };
		var trigger = new GameObject("targeting").AddComponent<targetingTrigger>();
		trigger.targeting = aim;
		p.SetActive(true);
		var enemy = new GameObject("enemy") { tag = "Enemy" }.AddComponent<BoxCollider>();
		enemy.transform.position = new Vector3(4, 0, 20);

		trigger.SendMessage("OnTriggerStay", enemy);
		EngineHost.RunFrames(90);
		Assert.True(anim.GetBool("targeting"));
		Assert.Same(aim.targetSound, p.GetComponent<AudioSource>().LastOneShotForHost);
		Assert.True(Vector3.Distance(aim.reticule.position, cam.WorldToScreenPoint(enemy.transform.position)) < 1);
		Assert.True(Vector3.Dot(aim.gunParent.forward, enemy.transform.position.normalized) > 0.999f);
		Assert.True(aim.targetRetImage.enabled);

		// A tooltip hides both reticles while it shows.
		var tip = new GameObject("tip").AddComponent<toolTipManager>();
		EngineHost.RunFrames(1);
		Assert.False(aim.reticule.GetComponent<Image>().enabled || aim.targetRetImage.enabled);
		tip.gameObject.SetActive(false);
		EngineHost.RunFrames(1);
		Assert.True(aim.reticule.GetComponent<Image>().enabled && aim.targetRetImage.enabled);

		// A wall between camera and target: the target goes, and the idle weapon holsters.
		var wall = new GameObject("wall").AddComponent<BoxCollider>();
		wall.transform.position = new Vector3(2, 0, 10);
		wall.size = new Vector3(4, 4, 1);
		EngineHost.RunFrames(1);
		Assert.Null(aim.isTargeting());
		EngineHost.RunFrames(70);
		Assert.False(anim.GetBool("targeting"));
		Assert.False(aim.targetRetImage.enabled);
		Assert.True(aim.reticule.GetComponent<Image>().enabled);
	}

	[Fact]
	public void AVisibleTargetOutOfRangeIsKeptAndTheUpgradeDoublesTheRange()
	{
		GameObject p = Scene8.Player(new playerWeapons.weapon { pref = "", distance = 15 });
		var aim = p.AddComponent<autoTargeting>();
		aim.Cam = new GameObject("cam").AddComponent<Camera>();
		aim.pWeapons = p.GetComponent<playerWeapons>();
		aim.gunParent = new GameObject("gun").transform;
		aim.reticule = Scene8.Ui<Image>("reticule").transform as RectTransform;
		aim.targetRetImage = Scene8.Ui<Image>("targetReticule");
		aim.targetReticule = aim.targetRetImage.transform as RectTransform;
		var anim = aim.targetReticule.gameObject.AddComponent<Animator>();
		p.SetActive(true);
		Transform enemy = new GameObject("enemy").transform;
		enemy.position = new Vector3(0, 0, 20);

		aim.setTarget(enemy);
		EngineHost.RunFrames(5);
		Assert.Same(enemy, aim.isTargeting());
		Assert.False(anim.GetBool("targeting"));

		saveManager.SetInt("longDistanceTargeting", 1);
		p.BroadcastMessage("updateUpgrade");
		aim.setTarget(enemy);
		EngineHost.RunFrames(5);
		Assert.True(anim.GetBool("targeting"));
	}
}

public class WeaponsTests : EngineTest
{
	[Fact]
	public void PickupGivesTheWeaponNoticesShowOnceAndBombShowsItsCount()
	{
		GameObject p = Scene8.Player(new playerWeapons.weapon { pref = "" }, new playerWeapons.weapon { pref = "laserWeapon" });
		p.SetActive(true);
		var note = new GameObject("notify");
		note.SetActive(false);
		var n = note.AddComponent<fadingNotification>();
		n.topText = note.AddComponent<Text>();
		n.bottomText = new GameObject("b").AddComponent<Text>();
		n.group = note.AddComponent<CanvasGroup>();
		note.SetActive(true);
		var pickup = new GameObject("pickup").AddComponent<weaponPickup>();
		pickup.playerPref = "laserWeapon";

		pickup.SendMessage("OnTriggerEnter", p.GetComponent<CharacterController>());
		EngineHost.RunFrames(10);
		Assert.True(pickup == null);
		Assert.Equal(1, saveManager.GetInt("laserWeapon"));
		Assert.Equal("laserWeapon", p.GetComponent<playerWeapons>().getCurrentWeaponPref());

		var text = new GameObject("text").AddComponent<weaponAcquireText>();
		text.delay = 0.5f;
		text.bottomLine = "Laser";
		EngineHost.RunFrames(40);
		Assert.Equal("Laser", n.bottomText.text);

		var trig = new GameObject("trigger").AddComponent<weaponAcquireTrigger>();
		Assert.Equal("Charged Laser", n.bottomText.text);
		n.bottomText.text = "";
		trig.gameObject.SetActive(false);
		trig.gameObject.SetActive(true);
		Assert.Equal("", n.bottomText.text);

		saveManager.SetInt("bombQuantity", 7);
		var bomb = new GameObject("bomb");
		bomb.SetActive(false);
		var b = bomb.AddComponent<bombWeapon>();
		b.playerPref = "bombQuantity";
		b.quantityText = bomb.AddComponent<TextMesh>();
		bomb.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.Equal("7", b.quantityText.text);
	}

	[Fact]
	public void AltarStopsThePlayerMovesTheMorphiteAndGivesMovementBack()
	{
		Scene8.Player().SetActive(true);
		var orb = new GameObject("orb").AddComponent<morphitePickup>();
		var altar = new GameObject("altar").AddComponent<morphiteAltar>();
		altar.animator = altar.gameObject.AddComponent<Animator>();
		var t = new GameObject("altarTrigger").AddComponent<weaponAltarTrigger>();
		t.morphite = orb;
		t.altar = altar;
		t.morphiteTarget = new GameObject("slot").transform;
		t.morphiteTarget.position = new Vector3(0, 2, 0);

		t.SendMessage("OnTriggerEnter", playerControls.player.GetComponent<Collider>());
		EngineHost.RunFrames(240);
		Assert.False(playerControls.canMove);
		Assert.True(altar.animator.GetBool("activated"));
		Assert.True(Vector3.Distance(orb.transform.position, t.morphiteTarget.position) < 0.1f);
		EngineHost.RunFrames(61);
		Assert.True(playerControls.canMove);

		// With a dialogue, movement waits for its end; moveMorphite hands the orb a place once it shows.
		var t2 = new GameObject("altarTrigger2").AddComponent<weaponAltarTrigger>();
		t2.morphite = orb;
		t2.altar = altar;
		t2.dialogueObject = new GameObject("dialogue");
		t2.dialogueObject.SetActive(false);
		t2.dialogueDelay = 1;
		var mover = new GameObject("mover").AddComponent<moveMorphite>();
		mover.transform.position = new Vector3(5, 0, 0);
		mover.targetMorphite = t2.dialogueObject;
		t2.dialogueObject.AddComponent<morphitePickup>();
		t2.SendMessage("OnTriggerEnter", playerControls.player.GetComponent<Collider>());
		EngineHost.RunFrames(400);
		Assert.True(t2.dialogueObject.activeSelf);
		Assert.False(playerControls.canMove);
		Assert.True(Vector3.Distance(t2.dialogueObject.transform.position, mover.transform.position) < 0.1f);
		t2.finishedDialogue();
		Assert.True(playerControls.canMove);
	}

	[Fact]
	public void PopupListsOwnedWeaponsMovesWithKeysAndEquipsTheChoice()
	{
		GameObject p = Scene8.Player(new playerWeapons.weapon { pref = "" }, new playerWeapons.weapon { pref = "laserWeapon" });
		p.SetActive(true);
		new GameObject("mouse").AddComponent<mouseManager>();
		new GameObject("dropPod").AddComponent<podManager>();
		saveManager.SetInt("laserWeapon", 1);
		var go = new GameObject("popup");
		go.SetActive(false);
		go.AddComponent<RectTransform>();
		var pop = go.AddComponent<weaponsPopup>();
		pop.parent = new GameObject("list");
		pop.weapons = new[] { new weaponsPopup.weapon { name = "Blaster", pref = "" },
			new weaponsPopup.weapon { name = "Rifle", pref = "rifleWeapon" }, new weaponsPopup.weapon { name = "Laser", pref = "laserWeapon" } };
		pop.slots = new weaponsPopup.slot[3];
		for (int i = 0; i < 3; i++)
			pop.slots[i] = new weaponsPopup.slot { name = Scene8.Ui<Text>("name"), bg = Scene8.Ui<Image>("bg"), lines = new[] { Scene8.Ui<Image>("line") } };
		go.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.False(pop.parent.activeSelf);

		playerControls.canMove = false;
		pop.openPopup();
		Assert.False(pop.parent.activeSelf);
		playerControls.canMove = true;
		pop.openPopup();
		Assert.True(pop.parent.activeSelf);
		Assert.Equal(new[] { "Blaster", "Laser", "" }, System.Array.ConvertAll(pop.slots, s => s.name.text));
		Assert.Equal(pop.activeColor, pop.slots[0].name.color);

		EngineHost.SetKey(KeyCode.W, true);
		EngineHost.RunFrames(2);
		EngineHost.SetKey(KeyCode.W, false);
		EngineHost.RunFrames(2);
		Assert.Equal(pop.selectColor, pop.slots[1].name.color);
		Assert.False(pop.slots[2].lines[0].enabled);
		EngineHost.SetKey(KeyCode.Space, true);
		EngineHost.RunFrames(2);
		EngineHost.SetKey(KeyCode.Space, false);
		Assert.Equal("laserWeapon", p.GetComponent<playerWeapons>().getCurrentWeaponPref());
		Assert.False(pop.parent.activeSelf);

		// A mouse click off the list closes it without a change.
		pop.openPopup();
		EngineHost.RunFrames(20);
		EngineHost.SetMousePosition(new Vector3(Screen.width / 2, 10, 0));
		EngineHost.SetMouseButton(0, true);
		EngineHost.RunFrames(1);
		EngineHost.SetMouseButton(0, false);
		EngineHost.RunFrames(3);
		Assert.False(pop.parent.activeSelf);
		Assert.Equal("laserWeapon", p.GetComponent<playerWeapons>().getCurrentWeaponPref());
	}

	[Fact]
	public void PlatformGunSizeAndLifeFollowUpgradesAndItRefusesWhileStoodOn()
	{
		saveManager.SetInt("platformSize", 2);
		saveManager.SetInt("platformTime", 1);
		var prefab = new GameObject("holo");
		var top = new GameObject("top");
		top.transform.SetParent(prefab.transform, false);
		top.AddComponent<holoPlatform>();
		top.AddComponent<Animator>();
		var go = new GameObject("gun");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		var gun = go.AddComponent<platformGun>();
		gun.cam = go.transform;
		gun.spawnPos = go.transform;
		gun.platform = prefab;
		gun.endSound = new AudioClip();
		gun.cubeModel = new GameObject("cube").transform;
		var spin = go.AddComponent<muzzleSpin>();
		spin.speed = 90;
		go.SetActive(true);

		Assert.True(gun.spawnPlatform());
		holoPlatform holo = System.Array.Find(Object.FindObjectsOfType<holoPlatform>(), h => h.gameObject != top);
		Assert.Equal(0.65f, holo.transform.parent.localScale.x, 3);
		Assert.False(gun.cubeModel.gameObject.activeSelf);
		EngineHost.RunFrames(60);
		Assert.Equal(10f, holo.transform.position.z, 3);
		Assert.Equal(90f, go.transform.localEulerAngles.z, 0);

		holo.SendMessage("OnTriggerEnter", Scene8.Player().GetComponent<Collider>());
		Assert.False(gun.spawnPlatform());
		EngineHost.RunFrames(60 * 7 - 5);
		Assert.False(holo.GetComponent<Animator>().GetBool("scaleDown"));
		EngineHost.RunFrames(10);
		Assert.True(holo.GetComponent<Animator>().GetBool("scaleDown"));
		EngineHost.RunFrames(32);
		Assert.True(holo == null);
		Assert.True(gun.cubeModel.gameObject.activeSelf);
	}
}
