using UnityEngine;
using Xunit;

public class BossesTests : EngineTest
{
	AudioSource m_Music;
	/// <summary>
	/// Template handed to each boss as bossBarPrefab; the live bar is a separate copy, found by
	/// Bar.
	/// </summary>
	bossBar m_Prefab;

	GameObject Arena(float health)
	{
		m_Music = Make<AudioSource>();
		m_Music.gameObject.AddComponent<musicManager>().bossMusic = new AudioClip();
		m_Prefab = Make<bossBar>();
		m_Prefab.nameText = m_Prefab.gameObject.AddComponent<UnityEngine.UI.Text>();
		m_Prefab.healthFill = At(0, 0, m_Prefab.transform);
		GameObject p = Scene8.Player();
		p.GetComponent<playerHealth>().maxHealth = health;
		p.SetActive(true);
		return p;
	}

	bossBar Bar() => Other(m_Prefab);
	float Fill() => Bar().healthFill.localScale.x;
	/// <summary>
	/// Array.Find returns the first live T other than the prefab, or null when there is none, so a
	/// destroyed bar reads as null.
	/// </summary>
	static T Other<T>(T prefab) where T : Component => System.Array.Find(Object.FindObjectsOfType<T>(), c => c != prefab);

	/// <summary>
	/// With worldPositionStays false the position is local to parent, or world when parent is null,
	/// so At(10, 10) sits at (10, 0, 10).
	/// </summary>
	static Transform At(float x, float z, Transform parent = null)
	{
		var t = new GameObject().transform;
		t.SetParent(parent, false);
		t.localPosition = new Vector3(x, 0, z);
		return t;
	}

	[Fact]
	public void DroneShootsFiresHomingMissilesTakesHitsAndDies()
	{
		Collider player = Arena(2).GetComponent<Collider>();
		var d = Make<droneBoss>();
		d.transform.position = new Vector3(0, 40, 50); d.gameObject.AddComponent<AudioSource>();
		d.leftGun = d.rightGun = d.leftBulletPos = d.rightBulletPos = At(0, 0, d.transform);
		d.bullet = Make<Rigidbody>().gameObject;
		var missile = Make<bulletManager>(); missile.lifeTime = 1000;
		d.missile = missile.gameObject;
		d.leftParticle = d.rightParticle = d.gameObject.AddComponent<ParticleSystem>();
		d.leftFlash = d.rightFlash = new GameObject(); d.bossBarPrefab = m_Prefab.gameObject;
		d.animator = d.gameObject.AddComponent<Animator>();
		var totem = Make<totemSpinner>();
		totem.speed = 90;
		d.activateOnDeath = new[] { totem.gameObject };
		// Hits reach the boss through this relay; its enemyDeathEvent names the totem, which
		// activateOnDeath also lists.
		var relay = At(0, 0, d.transform).gameObject.AddComponent<sendDamage>();
		relay.target = d.transform;
		relay.gameObject.AddComponent<enemyDeathEvent>().targetEvent = totem.gameObject;

		EngineHost.RunFrames(4 * 60 + 5);
		Assert.True(m_Music.clip != null && Fill() == 1 && Bar().nameText.text == "Drone Sentry");
		Assert.True(d.transform.position.z == 50 && d.transform.position.y >= 32.5f && d.transform.forward.z < -0.99f);
		EngineHost.RunFrames(6 * 60 + 5);
		// The spawned bullet, not the template, must fly toward the world origin: a dot product
		// above 0.99 puts it within about 8 degrees.
		Vector3 shot = Other(d.bullet.GetComponent<Rigidbody>()).velocity.normalized;
		Assert.True(Vector3.Dot(shot, -d.transform.position.normalized) > 0.99f);
		// RunUntil's result is asserted, so a missile copy must appear within 16 * 60 frames.
		Assert.True(EngineHost.RunUntil(() => Other(missile) != null, 16 * 60));
		Other(missile).SendMessage("OnTriggerEnter", player);
		Assert.False(playerControls.canMove);

		// Two hits of 20 in one frame are expected to leave the bar at 40/60 (about 0.6667,
		// checked to four places); ten frames on, a single hit of 40 must end the fight.
		relay.gotHit(20); relay.gotHit(20);
		Assert.Equal(40f / 60, Fill(), 4);
		EngineHost.RunFrames(10);
		relay.gotHit(40);
		Assert.True(m_Music.clip == null && d.animator.GetBool("died"));
		EngineHost.RunFrames(60 * 5);
		// Engine objects compare equal to null once destroyed, so both the bar copy and the boss
		// must be gone.
		Assert.True(Bar() == null && d == null);
		Assert.True(totem.transform.position.y > 0.5f && totem.transform.eulerAngles.y > 1);
	}

	[Fact]
	public void SharkSwimsJumpsLasersDivesChasesASwimmerBitesAndDies()
	{
		GameObject player = Arena(4);
		Camera cam = Make<cameraManager>().cam = Make<Camera>();
		var bank = At(80, 0).gameObject.AddComponent<BoxCollider>();
		bank.size = new Vector3(20, 4, 20);
		var s = Make<sharkBoss>();
		s.transform.position = new Vector3(100, 0, 0); s.gameObject.AddComponent<CharacterController>(); s.gameObject.AddComponent<AudioSource>();
		s.requiredDistance = 3;
		s.waypoints = new[] { At(100, 0), At(120, 0), At(120, 20) };
		s.landpoints = new[] { bank.transform };
		s.yChild = At(0, 0, s.transform);
		s.beamPos = At(0, 0, s.yChild);
		s.beamPos.localRotation = Quaternion.Euler(0, 180, 0);
		s.beam = s.splashParticle = new GameObject();
		s.animator = s.gameObject.AddComponent<Animator>();
		s.jetParticle = s.gameObject.AddComponent<ParticleSystem>();
		s.bossBarPrefab = m_Prefab.gameObject;
		s.activateDialogue = new GameObject(); s.activateDialogue.SetActive(false);
		var water = Make<waterManager>();
		Collider fin = s.GetComponent<Collider>();

		EngineHost.RunFrames(3 * 60 + 5);
		Assert.True(m_Music.clip != null && Fill() == 1 && Bar().nameText.text == "Cryoshark");
		// Eight legs round the waypoints, then a jump onto the bank, the laser and a dive back into the water.
		Assert.True(EngineHost.RunUntil(() => s.transform.position.y > 1, 60 * 60));
		// The landing is detected by the camera moving off its local origin within three seconds.
		Assert.True(EngineHost.RunUntil(() => cam.transform.localPosition != Vector3.zero, 3 * 60));
		Assert.True(Vector3.Distance(s.transform.position, new Vector3(80, 3, 0)) < 2);
		Assert.True(EngineHost.RunUntil(() => s.beam.transform.localScale.z > 0.5f, 2 * 60));
		Assert.True(EngineHost.RunUntil(() => s.jetParticle.isPlaying, 3 * 60));
		// The fin entering the water during the attack must stop both the attacking flag and the
		// jet.
		water.SendMessage("OnTriggerEnter", fin);
		Assert.False(s.animator.GetBool("attacking") || s.jetParticle.isPlaying);
		Assert.True(EngineHost.RunUntil(() => s.jetParticle.isPlaying, 60 * 60));

		// Bites hurt 2 at most once a second, 6 in the water; a swimmer nearby is chased up to 5 units.
		s.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
		// Two stays in one frame: with bites limited to once a second, only one bite of 2 lands on
		// health 4, so the player can still move.
		s.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
		Assert.True(playerControls.canMove);
		// The player is put 15 units off; after five seconds the shark must be 4 to 6 units away
		// and attacking, around its 5-unit stop.
		player.transform.position = s.transform.position + new Vector3(15, 0, 0);
		water.SendMessage("OnTriggerEnter", new GameObject("Main Camera").AddComponent<BoxCollider>());
		water.SendMessage("OnTriggerEnter", fin);
		EngineHost.RunFrames(5 * 60);
		float gap = Vector3.Distance(s.transform.position, player.transform.position);
		Assert.True(gap < 6 && gap > 4 && s.animator.GetBool("attacking"));
		s.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
		Assert.False(playerControls.canMove);

		// Two explosion hits of 10 in one frame are expected to leave 35/45 (about 0.7778);
		// gotHit(35) then equals what remains and must stop the music.
		s.explosionHit(10); s.explosionHit(10);
		Assert.Equal(35f / 45, Fill(), 4);
		s.gotHit(35);
		Assert.Null(m_Music.clip);
		EngineHost.RunFrames(60 * 3);
		Assert.True(s.activateDialogue.activeSelf && Bar() == null);
		EngineHost.RunFrames(90);
		Assert.True(s == null);
	}

	[Fact]
	public void SharkRollsItsLegsAgainAfterThePlayerSwamThroughSeveral()
	{
		Arena(4);
		var s = Make<sharkBoss>();
		s.gameObject.AddComponent<CharacterController>(); s.gameObject.AddComponent<AudioSource>();
		s.waypoints = new[] { At(100, 0), At(120, 0) };
		s.yChild = At(0, 0, s.transform);
		s.splashParticle = new GameObject();
		s.animator = s.gameObject.AddComponent<Animator>();
		EngineHost.RunFrames(1);
		// An attack ends while the player swims; the boss circles ten legs before the player climbs out.
		s.playerEnteredWater();
		s.SendMessage("endAttack");
		for (int leg = 0; leg < 10; leg++)
			s.SendMessage("setNextWaypoint");
		s.playerExitedWater();
		// Up to eleven more legs may pass before a jump is chosen; the loop stops as soon as
		// jumping is set.
		for (int leg = 0; leg < 11 && !s.animator.GetBool("jumping"); leg++)
			s.SendMessage("setNextWaypoint");
		Assert.True(s.animator.GetBool("jumping"));
		s.animator.SetBool("jumping", false);
		s.SendMessage("endAttack");
		Assert.False(s.animator.GetBool("jumping"));
	}

	[Fact]
	public void WalkerWalksToItsTargetAndStops()
	{
		Scene8.Player();
		var w = Make<CharacterController>().gameObject.AddComponent<walkToPoint>();
		w.target = At(10, 10);
		w.yChild = At(0, 0, w.transform);
		// Ten seconds should bring it within 1.5 of (10, 0, 10); one more second may move it by
		// less than 0.01.
		EngineHost.RunFrames(10 * 60);
		Vector3 stop = w.transform.position;
		Assert.True(Vector3.Distance(stop, w.target.position) < 1.5f);
		EngineHost.RunFrames(60);
		Assert.True(Vector3.Distance(stop, w.transform.position) < 0.01f);
	}

	[Fact]
	public void WalkerWithNoTargetStandsAndFalls()
	{
		var w = Make<CharacterController>().gameObject.AddComponent<walkToPoint>();
		w.yChild = At(0, 0, w.transform);
		// With no target and no floor, x and z stay at zero while y drops below it.
		EngineHost.RunFrames(30);
		Assert.Equal((0f, 0f), (w.transform.position.x, w.transform.position.z));
		Assert.True(w.transform.position.y < 0);
	}
}

public class SecurityCountdownTests : EngineTest
{
	static securitySystem Security(params GameObject[] required)
	{
		var s = Make<securitySystem>();
		s.timerText = s.gameObject.AddComponent<TextMesh>();
		s.requiredActivations = required;
		s.warningSoundObj = new GameObject(); s.finalActivation = new GameObject();
		s.warningSoundObj.SetActive(false); s.finalActivation.SetActive(false);
		// Explosions are counted later as clones named boom(Clone).
		s.explosionParticle = new GameObject("boom");
		return s;
	}

	[Fact]
	public void CountdownRunsUntilAllActivationsAreOnAndHitsThePlayerAtZero()
	{
		Scene8.Player().SetActive(true);
		GameObject a = Make<requiredActivation>().gameObject, b = Make<requiredActivation>().gameObject;
		securitySystem s = Security(a, b);
		// The second callEvent must not restart the count: 120 frames after the first call the
		// timer text begins 58.0.
		s.SendMessage("callEvent");
		EngineHost.RunFrames(60);
		s.SendMessage("callEvent");
		a.SendMessage("callEvent");
		EngineHost.RunFrames(60);
		Assert.True(s.timerText.text.StartsWith("58.0") && s.warningSoundObj.activeSelf);
		b.SendMessage("callEvent");
		EngineHost.RunFrames(60);
		Assert.True(s.finalActivation.activeSelf && !s.warningSoundObj.activeSelf);

		// A requirement that is never activated lets the timer run out: 0.00, the player stopped,
		// the final object still off, then ten boom clones four seconds later.
		s = Security(Make<requiredActivation>().gameObject);
		s.SendMessage("callEvent");
		EngineHost.RunFrames(60 * 60 + 5);
		Assert.Equal("0.00", s.timerText.text);
		Assert.False(playerControls.canMove || s.finalActivation.activeSelf);
		EngineHost.RunFrames(60 * 4);
		Assert.Equal(10, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "boom(Clone)").Length);
	}
}
