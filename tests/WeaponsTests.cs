/*
 * Tests cover weapons on a player built by Scene8: auto-targeting and its reticles, pickups and
 * notices, altars, the weapons popup, shooting a drone, and the platform gun. Scene8.Player
 * returns an inactive player standing over a 100 by 100 floor, with one weapon per pref string at
 * distance 15, so each test can wire fields before activating it. Scene8.Ui gives UI components a
 * RectTransform. Trigger contacts are simulated by sending OnTriggerEnter or OnTriggerStay
 * messages directly, and time passes through RunFrames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue 8's scene pieces: the player prefab (controls, weapons, health) on a floor, and UI parts.
/// </summary>
static class Scene8
{
	public static GameObject Player(params string[] prefs)
	{
		// The static tooltip flag is cleared each time a player is built here.
		toolTipManager.showingButton = false;
		var floor = new GameObject().AddComponent<BoxCollider>();
		floor.size = new Vector3(100, 1, 100);
		// The floor box is 1 unit high, centred at y -1.5, so its top is at y -1.
		floor.transform.position = Vector3.down * 1.5f;
		var p = new GameObject("Player") { tag = "Player" };
		// Inactive until the test calls SetActive, so the components wake only after their fields
		// are wired.
		p.SetActive(false);
		p.AddComponent<CharacterController>();
		p.AddComponent<AudioSource>();
		p.AddComponent<playerControls>();
		p.AddComponent<playerHealth>();
		p.AddComponent<playerWeapons>().weapons = System.Array.ConvertAll(prefs, s => new playerWeapons.weapon { pref = s, distance = 15 });
		return p;
	}

	public static T Ui<T>() where T : Component
	{
		var g = new GameObject();
		// The RectTransform comes first so the later casts to RectTransform succeed.
		g.AddComponent<RectTransform>();
		return g.AddComponent<T>();
	}
}

public class AimingTests : EngineTest
{
	[Fact]
	public void AimsAtAVisibleTargetInRangeHidesReticlesAndDropsItOutOfSight()
	{
		GameObject p = Scene8.Player("");
		var w = p.GetComponent<playerWeapons>();
		var aim = p.AddComponent<autoTargeting>();
		w.cam = (aim.Cam = Make<Camera>()).transform;
		// A one-second idle holster time lets the end of the test see the weapon put away after 70
		// frames.
		w.idleHolsterTime = 1;
		aim.pWeapons = w; aim.targetSound = new AudioClip();
		aim.gunParent = new GameObject().transform;
		Image ret = Scene8.Ui<Image>(), tgt = aim.targetRetImage = Scene8.Ui<Image>();
		aim.reticule = (RectTransform)ret.transform;
		aim.targetReticule = (RectTransform)tgt.transform;
		aim.targetImages = new[] { tgt };
		var anim = tgt.gameObject.AddComponent<Animator>();
		Make<targetingTrigger>().targeting = aim;
		p.SetActive(true);
		var enemy = new GameObject { tag = "Enemy" }.AddComponent<BoxCollider>();
		// At (2, 0, 12) the enemy is about 12.2 units away, inside the distance of 15.
		enemy.transform.position = new Vector3(2, 0, 12);

		// After 90 frames the enemy is targeted: the flag is set, the target sound played, the
		// reticle sits within a pixel of the enemy and the gun faces it.
		targetingTrigger.trigger.SendMessage("OnTriggerStay", enemy);
		EngineHost.RunFrames(90);
		Assert.True(anim.GetBool("targeting"));
		Assert.Same(aim.targetSound, p.GetComponent<AudioSource>().LastOneShotForHost);
		Assert.True(Vector3.Distance(ret.transform.position, aim.Cam.WorldToScreenPoint(enemy.transform.position)) < 1);
		Assert.True(Vector3.Dot(aim.gunParent.forward, enemy.transform.position.normalized) > 0.999f);
		// A tooltip manager hides both reticles; disabling it shows them again.
		var tip = Make<toolTipManager>();
		EngineHost.RunFrames(1);
		Assert.False(ret.enabled || tgt.enabled);
		tip.enabled = false;
		EngineHost.RunFrames(1);
		Assert.True(ret.enabled && tgt.enabled);

		// Out of range but in sight it stays the target; the long distance upgrade doubles the range.
		enemy.transform.position = new Vector3(2, 0, 25);
		EngineHost.RunFrames(2);
		Assert.False(anim.GetBool("targeting"));
		saveManager.SetInt("longDistanceTargeting", 1);
		p.BroadcastMessage("updateUpgrade");
		aim.setTarget(aim.isTargeting());
		EngineHost.RunFrames(2);
		Assert.True(anim.GetBool("targeting"));

		// Behind a wall the target goes, and the idle weapon holsters.
		var wall = Make<BoxCollider>();
		// The wall spans x 0.5 to 1.5 at z 10, where the sight line to (2, 0, 25) crosses at x
		// 0.8, so it blocks the view.
		wall.transform.position = new Vector3(1, 0, 10);
		EngineHost.RunFrames(1);
		Assert.Null(aim.isTargeting());
		EngineHost.RunFrames(70);
		Assert.False(anim.GetBool("targeting") || tgt.enabled || !ret.enabled);
	}
}

public class WeaponsTests : EngineTest
{
	[Fact]
	public void PickupGivesItsWeaponNoticesShowOnceAndTheAltarGivesMovementBack()
	{
		GameObject p = Scene8.Player("", "laserWeapon");
		p.SetActive(true);
		var note = new GameObject();
		note.SetActive(false);
		var n = note.AddComponent<fadingNotification>();
		n.topText = n.bottomText = note.AddComponent<Text>(); n.group = note.AddComponent<CanvasGroup>();
		note.SetActive(true);
		var pickup = Make<weaponPickup>();
		pickup.playerPref = "laserWeapon";
		pickup.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		EngineHost.RunFrames(10);
		// The pickup is destroyed once used, and the player's current weapon becomes laserWeapon.
		Assert.True(pickup == null && p.GetComponent<playerWeapons>().getCurrentWeaponPref() == "laserWeapon");
		Make<weaponAcquireText>().bottomLine = "Laser";
		EngineHost.RunFrames(2);
		Assert.Equal("Laser", n.bottomText.text);
		var trig = Make<weaponAcquireTrigger>();
		// Creating the trigger shows "Charged Laser" at once; re-enabling it leaves the cleared
		// text alone, so the notice shows once.
		Assert.Equal("Charged Laser", n.bottomText.text);
		n.bottomText.text = "";
		trig.enabled = false; trig.enabled = true;
		Assert.Equal("", n.bottomText.text);

		var orb = Make<morphitePickup>();
		var altar = Make<morphiteAltar>();
		altar.animator = altar.gameObject.AddComponent<Animator>();
		var t = Make<weaponAltarTrigger>();
		t.morphite = orb; t.altar = altar;
		t.morphiteTarget = new GameObject().transform;
		t.morphiteTarget.position = Vector3.up * 2;
		t.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		EngineHost.RunFrames(240);
		Assert.False(playerControls.canMove);
		// After 240 frames the player is held, the altar is activated and the orb has risen to
		// near the target at y 2; 61 frames later movement returns.
		Assert.True(altar.animator.GetBool("activated") && orb.transform.position.y > 1.9f);
		EngineHost.RunFrames(61);
		Assert.True(playerControls.canMove);

		var box = Make<npcDialogue>();
		box.dialogueBox = new GameObject(); box.nameText = box.dialogueText = box.gameObject.AddComponent<Text>();
		var talk = Make<altarDialogue>();
		talk.lines = new[] { "Take it.", "Go." };
		talk.gameObject.SetActive(false);
		var t2 = Make<weaponAltarTrigger>();
		t2.morphite = orb; t2.altar = altar; t2.dialogueObject = talk.gameObject;
		talk.altar = t2;
		t2.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		EngineHost.RunFrames(7 * 60);
		// With dialogue attached, after 420 frames the last line "Go." is showing and the player
		// is still held; 90 frames later movement returns.
		Assert.True(!playerControls.canMove && box.dialogueText.text == "Go.");
		EngineHost.RunFrames(90);
		Assert.True(playerControls.canMove);
	}

	[Fact]
	public void PopupListsOwnedWeaponsMovesWithKeysAndEquipsTheChoice()
	{
		GameObject p = Scene8.Player("", "laserWeapon");
		p.SetActive(true);
		Make<mouseManager>(); Make<podManager>();
		// Laser is owned but Rifle is not, so the slots read Blaster, Laser and a blank third
		// slot.
		saveManager.SetInt("laserWeapon", 1);
		var go = new GameObject();
		go.SetActive(false);
		go.AddComponent<RectTransform>();
		var pop = go.AddComponent<weaponsPopup>();
		pop.parent = new GameObject();
		pop.weapons = new[] { new weaponsPopup.weapon { name = "Blaster", pref = "" },
			new weaponsPopup.weapon { name = "Rifle", pref = "rifle" }, new weaponsPopup.weapon { name = "Laser", pref = "laserWeapon" } };
		pop.slots = new weaponsPopup.slot[3];
		for (int i = 0; i < 3; i++)
			pop.slots[i] = new weaponsPopup.slot { name = Scene8.Ui<Text>(), bg = Scene8.Ui<Image>(), lines = new Image[0] };
		go.SetActive(true);
		EngineHost.RunFrames(1);
		playerControls.canMove = false;
		pop.openPopup();
		// The popup does not open while the player cannot move.
		Assert.False(pop.parent.activeSelf);
		playerControls.canMove = true;
		pop.openPopup();
		Assert.Equal(new[] { "Blaster", "Laser", "" }, System.Array.ConvertAll(pop.slots, s => s.name.text));
		// W then Space, each held for two frames and released for two, equip Laser and close the
		// popup.
		foreach (KeyCode k in new[] { KeyCode.W, KeyCode.Space })
		{
			EngineHost.SetKey(k, true);
			EngineHost.RunFrames(2);
			EngineHost.SetKey(k, false);
			EngineHost.RunFrames(2);
		}
		Assert.Equal("laserWeapon", p.GetComponent<playerWeapons>().getCurrentWeaponPref());
		Assert.False(pop.parent.activeSelf);
	}

	[Fact]
	public void FireHurtsTheAutoTargetedDroneUntilItDiesAndThePlatformWeaponSpawnsItsPlatform()
	{
		GameObject p = Scene8.Player("", "platform");
		var w = p.GetComponent<playerWeapons>();
		var aim = p.AddComponent<autoTargeting>();
		w.cam = (aim.Cam = Make<Camera>()).transform;
		aim.pWeapons = w; aim.gunParent = new GameObject().transform;
		Image ret = Scene8.Ui<Image>(), tgt = aim.targetRetImage = Scene8.Ui<Image>();
		aim.reticule = (RectTransform)ret.transform; aim.targetReticule = (RectTransform)tgt.transform;
		aim.targetImages = new[] { tgt };
		tgt.gameObject.AddComponent<Animator>();
		Make<targetingTrigger>().targeting = aim;
		// The bullet here is a template; each fired shot is a copy, found as any bulletManager
		// other than it.
		var bullet = Make<bulletManager>(); bullet.speed = 100;
		w.weapons[0] = new playerWeapons.weapon { distance = 100, damage = 2, bullet = bullet.gameObject, muzzle = new GameObject().transform };
		var gun = Make<platformGun>();
		gun.cam = gun.spawnPos = gun.transform; gun.cubeModel = new GameObject().transform;
		gun.platform = Make<holoPlatform>().gameObject;
		w.weapons[1].platform = gun;
		p.SetActive(true);
		Make<AudioSource>().gameObject.AddComponent<musicManager>();
		var d = Make<droneBoss>();
		var box = d.gameObject.AddComponent<BoxCollider>();
		box.size = Vector3.one * 4; d.tag = "Enemy";
		// The drone is about 59.6 units out, within the weapon distance of 100.
		d.transform.position = new Vector3(0, 32.5f, 50); d.gameObject.AddComponent<AudioSource>();
		d.leftGun = d.rightGun = new GameObject().transform;
		d.animator = d.gameObject.AddComponent<Animator>();
		d.health = 2;
		var totem = Make<totemSpinner>(); totem.startDelay = 0;
		d.gameObject.AddComponent<enemyDeathEvent>().targetEvent = totem.gameObject;
		targetingTrigger.trigger.SendMessage("OnTriggerStay", box);
		System.Action fire = () => { EngineHost.SetMouseButton(0, true); EngineHost.RunFrames(1); EngineHost.SetMouseButton(0, false); EngineHost.RunFrames(1); };

		for (float health = 2; health >= 0; health -= 2)
		{
			fire();
			bulletManager shot = System.Array.Find(Object.FindObjectsOfType<bulletManager>(), b => b != bullet);
			// Each pass fires, waits until the new shot is inside the drone's box, delivers the
			// hit by message, then checks health against the loop value.
			Assert.True(EngineHost.RunUntil(() => box.bounds.Contains(shot.transform.position), 60));
			shot.SendMessage("OnTriggerEnter", box);
			Assert.Equal(health, d.health);
		}
		EngineHost.RunFrames(80);
		// The drone's death event sets off the totem, which rises above y 0 within 80 frames.
		Assert.True(totem.transform.position.y > 0);

		p.SendMessage("gotNewWeapon", "platform");
		playerControls.canMove = false;
		fire();
		// Firing the platform weapon while the player cannot move leaves the cube model showing;
		// with movement the shot spawns a platform and hides it.
		Assert.True(gun.cubeModel.gameObject.activeSelf);
		playerControls.canMove = true;
		fire();
		Assert.False(gun.cubeModel.gameObject.activeSelf);
	}

	// A platform gun whose platform prefab holds the holoPlatform top.
	static platformGun PlatformGun(out holoPlatform top)
	{
		// The platform prefab is the parent of this top, so each spawned copy holds a holoPlatform
		// other than top.
		top = Make<holoPlatform>();
		top.gameObject.AddComponent<Animator>();
		top.transform.SetParent(new GameObject().transform, false);
		var gun = Make<platformGun>();
		gun.gameObject.AddComponent<AudioSource>();
		gun.cam = gun.spawnPos = gun.transform;
		gun.platform = top.transform.parent.gameObject;
		gun.cubeModel = new GameObject().transform;
		return gun;
	}

	[Fact]
	public void PlatformFollowsTheUpgradesAndIsNotReplacedWhileStoodOn()
	{
		saveManager.SetInt("platformSize", 2); saveManager.SetInt("platformTime", 1); saveManager.SetInt("bombs", 7);
		var gun = PlatformGun(out holoPlatform top);
		gun.gameObject.AddComponent<muzzleSpin>().speed = 90;
		var bomb = Make<bombWeapon>(); bomb.playerPref = "bombs";
		bomb.quantityText = bomb.gameObject.AddComponent<TextMesh>();

		Assert.True(gun.spawnPlatform());
		holoPlatform holo = System.Array.Find(Object.FindObjectsOfType<holoPlatform>(), h => h != top);
		// platformSize 2 gives the spawned platform's parent a scale of 0.65.
		Assert.Equal(0.65f, holo.transform.parent.localScale.x, 3);
		EngineHost.RunFrames(60);
		Assert.Equal("7", bomb.quantityText.text);
		// After 60 frames the platform sits at z 10, the bomb count reads 7 and the muzzle has
		// turned 90 degrees.
		Assert.Equal(10f, holo.transform.position.z, 3);
		Assert.Equal(90f, gun.transform.localEulerAngles.z, 0);
		holo.SendMessage("OnTriggerEnter", Scene8.Player().GetComponent<Collider>());
		// While the player stands on it, the platform is not replaced.
		Assert.False(gun.spawnPlatform());
		EngineHost.RunFrames(60 * 7 - 5);
		Assert.False(holo.GetComponent<Animator>().GetBool("scaleDown"));
		EngineHost.RunFrames(42);
		// With platformTime 1 it has not started scaling down 415 frames in; 42 frames later it is
		// gone and the cube shows again.
		Assert.True(holo == null && gun.cubeModel.gameObject.activeSelf);
	}

	[Fact]
	public void APlatformShotWhileTheOldOneScalesDownStays()
	{
		var gun = PlatformGun(out holoPlatform top);

		Assert.True(gun.spawnPlatform());
		EngineHost.RunFrames(60 * 6 + 5);
		// At 365 frames the first platform is scaling down, and a new shot is still accepted.
		Assert.True(gun.spawnPlatform());
		EngineHost.RunFrames(40);
		// Forty frames later a single platform besides the template remains, and the cube model
		// stays hidden.
		Assert.Single(Object.FindObjectsOfType<holoPlatform>(), h => h != top);
		Assert.False(gun.cubeModel.gameObject.activeSelf);
	}
}
