/*
 * Drives the game's puzzle and trigger components with collider messages and frame runs. It covers
 * the elevator, cutscene, keypad, saved pickups and flags, crate placement with the trinket box
 * and its achievements, water, wind and vehicle triggers, NPC work spots, hiding the player and
 * removing the mason. MakePlayer builds a tagged player with controls and weapons. Enter calls a
 * trigger handler by message with the other object's collider, so no physics step is needed.
 * Static values such as playerControls.canMove and saveManager entries are read between steps, and
 * Restart checks that saved flags outlive a reload.
 */
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.Achievements;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTriggerTests : EngineTest
{
	/// <summary>
	/// The CharacterController is the collider Enter hands to triggers, and the "Player" tag is the
	/// one the triggers below match.
	/// </summary>
	static GameObject MakePlayer()
	{
		GameObject player = new GameObject("Player", typeof(CharacterController), typeof(playerControls), typeof(playerWeapons));
		player.tag = "Player";
		return player;
	}

	/// <summary>
	/// SendMessage reaches every script on the trigger's object, so one call drives whichever
	/// handler named by a_Message is present, OnTriggerEnter by default or OnTriggerExit.
	/// </summary>
	static void Enter(Component a_Trigger, GameObject a_Other, string a_Message = "OnTriggerEnter")
	{
		a_Trigger.SendMessage(a_Message, a_Other.GetComponent<Collider>());
	}

	/// <summary>
	/// The locked lift ignores the player until callEvent runs. After that, entering freezes
	/// movement, hides the player under a full fade and shows the lift camera and model. Within 400
	/// frames the lift reaches the upper stop, the player stands at playerPos, and control, UI and
	/// camera come back. forceToState(0) then returns the lift to the lower stop, which sits at the
	/// origin.
	/// </summary>
	[Fact]
	public void ElevatorRidesToTheNextFloorAndCutsceneGivesMovementBack()
	{
		GameObject player = MakePlayer(), upper = new GameObject("upper");
		faderManager fader = Make<faderManager>();
		fader.fadeImage = fader.gameObject.AddComponent<Image>();
		Make<uiManager>().uiCanvas = new GameObject("canvas");
		upper.transform.position = new Vector3(0, 20, 0);
		elevatorPlatform lift = new GameObject("lift", typeof(AudioSource)).AddComponent<elevatorPlatform>();
		lift.destinations = new[] { new GameObject("lower").transform, upper.transform };
		lift.cam = new GameObject("liftCam");
		lift.cam.SetActive(false);
		lift.playerModel = new GameObject("model");
		lift.playerPos = upper.transform;
		lift.requiresUnlock = true;
		EngineHost.RunFrames(200);
		Enter(lift, player);
		Assert.True(playerControls.canMove);
		lift.callEvent();
		Enter(lift, player);
		Assert.False(playerControls.canMove);
		Assert.True(EngineHost.RunUntil(() => !player.activeSelf, 30));
		Assert.True(lift.cam.activeSelf && lift.playerModel.activeSelf && fader.fadeImage.color.a == 1);
		Assert.True(EngineHost.RunUntil(() => player.activeSelf, 400));
		Assert.True(Vector3.Distance(lift.transform.position, upper.transform.position) < 0.01f && player.transform.position == upper.transform.position);
		Assert.True(playerControls.canMove && uiManager.manager.uiCanvas.activeSelf && !lift.cam.activeSelf);
		lift.forceToState(0);
		EngineHost.RunFrames(1);
		Assert.Equal(Vector3.zero, lift.transform.position);

		// Entering starts the "cutscene" animator state, shows its shot and stops movement. A
		// second Enter after 62 frames, past the cutsceneDelay of 1, gives movement back.
		cutsceneTrigger trigger = Make<cutsceneTrigger>();
		trigger.cutsceneDelay = 1;
		cutsceneManager cutscene = Make<cutsceneManager>();
		cutscene.animator = cutscene.gameObject.AddComponent<Animator>();
		cutscene.cutsceneObjects = new[] { new GameObject("shot") };
		cutscene.cutsceneObjects[0].SetActive(false);
		trigger.cutsceneManager = cutscene.gameObject;
		Enter(trigger, player);
		Assert.True(!playerControls.canMove && cutscene.cutsceneObjects[0].activeSelf && cutscene.animator.LastPlayedStateForHost == "cutscene");
		EngineHost.RunFrames(62);
		Enter(trigger, player);
		Assert.True(playerControls.canMove);
	}

	/// <summary>
	/// One real click through the camera raycast types "1", and press types further digits through
	/// doRaycastEvent. After "9111112" the display reads "11111", and 121 frames later this wrong
	/// entry is cleared. "31213" opens the door: 70 frames later it sits at the open state's
	/// position with a 90 degree yaw.
	/// </summary>
	[Fact]
	public void KeypadResetsOnAWrongCodeAndOpensTheDoorOnTheRightOne()
	{
		objectPositionState door = Make<objectPositionState>();
		door.states = new[] { new objectPositionState.posState { stateName = "firstState" }, new objectPositionState.posState { stateName = "open", statePosition = Vector3.up, useRotation = true, stateRotation = new Vector3(0, 90, 0) } };
		phoneSystem phone = Make<phoneSystem>();
		phone.text = phone.gameObject.AddComponent<TextMesh>();
		phone.eventObject = door.gameObject;
		door.gameObject.AddComponent<positionStateTrigger>().setToState = "open";
		phoneButton key = Make<phoneButton>();
		key.targetPhone = phone;
		// d - '0' turns the digit character into buttonNum; '9' goes to doRaycastEvent as 3, every
		// other digit as 1.
		System.Action<string> press = a_Digits => { foreach (char d in a_Digits) { key.buttonNum = d - '0'; key.doRaycastEvent(d == '9' ? 3 : 1); } };
		Make<cameraManager>().cam = Make<Camera>();
		// The button's collider sits 2 units along forward from the new camera, where the click at
		// mouse position (960, 540) is expected to hit it.
		key.gameObject.AddComponent<BoxCollider>().transform.position = Vector3.forward * 2;
		key.buttonNum = 1;
		EngineHost.SetMousePosition(new Vector3(960, 540, 0));
		EngineHost.SetMouseButton(0, true);
		EngineHost.RunFrames(1);
		EngineHost.SetMouseButton(0, false);
		Assert.Equal("1", phone.text.text);
		press("9111112");
		Assert.Equal("11111", phone.text.text);
		EngineHost.RunFrames(121);
		Assert.Equal("", phone.text.text);
		press("31213");
		EngineHost.RunFrames(70);
		Assert.Equal(Vector3.up, door.transform.localPosition);
		Assert.Equal(90, door.transform.eulerAngles.y, 2);
	}

	/// <summary>
	/// Run 0 plays the puzzle. The gate keeps a value already saved, the crate is picked up through
	/// the "Pick Up" button, the crystal is collected, and placing the crate opens the trinket box.
	/// That spawns a trinket clone and records TRINKET_SCOUT, then MASTER_OF_TRINKETS. Run 1
	/// rebuilds the scene after Restart and only checks that the saved state takes hold on the
	/// first frame.
	/// </summary>
	[Fact]
	public void PlacedCrateOpensTheTrinketBoxOnceAndFlagsSurviveARestart()
	{
		pickupButton button = new GameObject("button", typeof(RectTransform)).AddComponent<pickupButton>();
		button.text = button.gameObject.AddComponent<Text>();
		ConsoleUserTests.Boot(false);
		Make<AchievementsManager>();
		List<int> stepped = new List<int>();
		AchievementsManager.OnAchievementProgressed = (a, p) => stepped.Add(a.id);
		AchievementsManager.OnAchievementCompleted = a => stepped.Add(a.id);
		Assert.True(pickupButton.button == button && button);
		GameObject player = MakePlayer();
		GameObject wall = new GameObject("wall");
		wall.SetActive(false);
		prefTrigger gate = wall.AddComponent<prefTrigger>();
		gate.playerPref = "gate";
		gate.triggerType = prefTrigger.trigger.colliderTrigger;
		gate.triggerTag = "Player";
		wall.SetActive(true);
		Enter(gate, player);
		saveManager.SetInt("gate", 5);
		// A second Enter after the flag was set to 5 must leave it at 5.
		Enter(gate, player);
		Assert.Equal(5, saveManager.GetInt("gate"));
		carryObject crate = new GameObject("crate", typeof(Rigidbody), typeof(BoxCollider)).AddComponent<carryObject>();
		Enter(crate, player);
		Assert.Equal("Pick Up", button.text.text);
		button.pressedButton();
		EngineHost.RunFrames(1);
		Assert.True(player.GetComponent<playerWeapons>().isCarryingObject());

		for (int run = 0; run < 2; run++)
		{
			GameObject chest = new GameObject("chest"), shown = new GameObject("shown");
			shown.SetActive(false);
			trinketBox box = Make<trinketBox>();
			box.transform.parent = chest.transform;
			box.trinkets = new[] { new trinketBox.trinket { trinketObject = new GameObject("trinket") } };
			prefPickup crystal = Make<prefPickup>();
			crystal.pref = "crystal";
			crystal.activateObject = shown;
			EngineHost.RunFrames(1);
			// In run 0 the whole condition must be false, since nothing is collected yet. In run 1
			// the saved state removes the crystal, shows its object and hides the chest within one
			// frame.
			Assert.Equal(run == 1, !crystal && shown.activeSelf && !chest.activeSelf);
			if (run == 1)
				break;
			Enter(crystal, player);
			pickupEndPoint spot = Make<pickupEndPoint>();
			spot.targetObject = crate.gameObject;
			spot.endPosition = new Vector3(5, 0, 5);
			spot.puzzleEvent = box.transform;
			// The end point is entered twice and the box's callEvent is also sent directly, yet
			// 'stepped' must hold exactly the two ids, once each and in order.
			Enter(spot, crate.gameObject);
			Enter(spot, crate.gameObject);
			box.SendMessage("callEvent");
			// Pressing pickup again releases the crate. Within 120 frames it is no longer carried
			// and rests exactly at endPosition.
			crate.SendMessage("pressedPickupButton");
			EngineHost.RunFrames(120);
			Assert.True(!player.GetComponent<playerWeapons>().isCarryingObject() && crate.transform.position == spot.endPosition);
			Assert.True(!crystal && shown.activeSelf && GameObject.Find("trinket(Clone)"));
			Assert.Equal(new[] { (int)achievements.AchievementID.TRINKET_SCOUT, (int)achievements.AchievementID.MASTER_OF_TRINKETS }, stepped);
			Restart();
		}
		// The achievement callbacks are static, so they are cleared here to keep them out of later
		// tests.
		AchievementsManager.OnAchievementProgressed = null;
		AchievementsManager.OnAchievementCompleted = null;
	}

	/// <summary>
	/// A saved crystal value of 3 counts as collected: on the first frame the pickup is gone and
	/// its object shown, and the saved value stays 3. The onDisable trigger with a 0.5 delay has
	/// not saved after 20 frames but has after 40, so its write lands between them.
	/// </summary>
	[Fact]
	public void ACollectedPickupKeepsAHigherSavedValueAndADelayedDisableTriggerSaves()
	{
		saveManager.SetInt("crystal", 3);
		GameObject shown = new GameObject("shown"), door = new GameObject("door");
		shown.SetActive(false);
		prefPickup crystal = Make<prefPickup>();
		crystal.pref = "crystal";
		crystal.activateObject = shown;
		door.SetActive(false);
		prefTrigger closed = door.AddComponent<prefTrigger>();
		closed.playerPref = "doorClosed";
		closed.triggerType = prefTrigger.trigger.onDisable;
		closed.delay = 0.5f;
		door.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.True(!crystal && shown.activeSelf);
		Assert.Equal(3, saveManager.GetInt("crystal"));
		door.SetActive(false);
		EngineHost.RunFrames(20);
		Assert.Equal(0, saveManager.GetInt("doorClosed"));
		EngineHost.RunFrames(20);
		Assert.Equal(1, saveManager.GetInt("doorClosed"));
	}

	[Fact]
	public void WaterWindAndVehicleTriggersReachThePlayer()
	{
		GameObject player = MakePlayer(), view = new GameObject("Main Camera", typeof(BoxCollider));
		view.transform.parent = player.transform;
		waterManager water = Make<waterManager>();
		// Runs one frame and returns how far the player moved in it.
		System.Func<Vector3> step = () => { Vector3 from = player.transform.position; EngineHost.RunFrames(1); return player.transform.position - from; };
		EngineHost.RunFrames(40);
		// The water trigger is entered with the player's "Main Camera" collider, and one frame
		// then moves the player down by 1/60; after exit the player rises.
		Enter(water, view);
		Assert.Equal(-1f / 60, step().y, 4);
		Enter(water, view, "OnTriggerExit");
		Assert.True(step().y > 0);
		// The wind moves the player 4/60 along x toward dir in one frame and stops on exit. By 60
		// frames later, velocityTriggerDelay has shrunk the wind collider to zero size.
		velocityTrigger wind = new GameObject("wind", typeof(BoxCollider)).AddComponent<velocityTrigger>();
		wind.dir = new GameObject("dir").transform;
		wind.dir.position = new Vector3(10, 0, 0);
		wind.gameObject.AddComponent<velocityTriggerDelay>();
		EngineHost.RunFrames(1);
		Enter(wind, player);
		Assert.Equal(4f / 60, step().x, 4);
		Enter(wind, player, "OnTriggerExit");
		Assert.Equal(0, step().x);
		EngineHost.RunFrames(60);
		Assert.Equal(Vector3.zero, wind.GetComponent<BoxCollider>().size);

		// Entering the vehicle hides and freezes the player. The float trigger meeting the
		// "Water"-tagged sea brings the buggy to y 1 within 30 frames. The destroy trigger puts
		// the player back at exitPoint with movement restored, and the buggy is gone a frame
		// later.
		basicVehicle buggy = Make<basicVehicle>();
		buggy.exitPoint = wind.dir;
		vehicleEnterTrigger door = Make<vehicleEnterTrigger>();
		door.vehicle = buggy;
		vehicleWaterTrigger floats = Make<vehicleWaterTrigger>(), wrecks = Make<vehicleWaterTrigger>();
		floats.transform.parent = wrecks.transform.parent = buggy.transform;
		wrecks.interactionType = vehicleWaterTrigger.interactionTypes.destroy;
		GameObject sea = new GameObject("sea", typeof(BoxCollider));
		sea.tag = "Water";
		EngineHost.RunFrames(1);
		Enter(door, player);
		Assert.False(player.activeSelf || playerControls.canMove);
		Enter(floats, sea);
		EngineHost.RunFrames(30);
		Assert.Equal(1f, buggy.transform.position.y, 1);
		Enter(wrecks, sea);
		Assert.True(player.activeSelf && playerControls.canMove && player.transform.position == wind.dir.position);
		EngineHost.RunFrames(1);
		Assert.True(!buggy);
	}

	/// <summary>
	/// Both NPCs enter the bench, but only the first takes the seat at (1, 0, 0) while the second
	/// stays at the origin. After 600 more frames the first has left, and the second, entering
	/// again, takes the seat.
	/// </summary>
	[Fact]
	public void NpcTakesAFreeSpotPlayerHidesAndMasonLeaves()
	{
		npcWorkObject bench = Make<npcWorkObject>();
		bench.workPosition = new GameObject("seat").transform;
		bench.workPosition.position = Vector3.right;
		interactiveNPC[] npcs = { Make<interactiveNPC>(), Make<interactiveNPC>() };
		foreach (interactiveNPC npc in npcs)
			npc.gameObject.AddComponent<BoxCollider>().tag = "NPC";
		EngineHost.RunFrames(1);
		Enter(bench, npcs[0].gameObject);
		Enter(bench, npcs[1].gameObject);
		EngineHost.RunFrames(40);
		Assert.True(npcs[0].transform.position == Vector3.right && npcs[1].transform.position == Vector3.zero);
		EngineHost.RunFrames(600);
		Enter(bench, npcs[1].gameObject);
		EngineHost.RunFrames(40);
		Assert.True(npcs[0].transform.position == Vector3.zero && npcs[1].transform.position == Vector3.right);

		GameObject player = MakePlayer();
		npcDialogue talk = Make<npcDialogue>();
		talk.dialogueBox = new GameObject("box");
		musicManager music = new GameObject("music", typeof(AudioSource)).AddComponent<musicManager>();
		optionsManager.musicValue = 1;
		// Hiding the player also freezes movement, and the music drops to 0.3 within 60 frames;
		// undoing both brings the player, movement and full volume back.
		playerDeactivate hide = Make<playerDeactivate>();
		hide.setPlayerState(false);
		hide.setMusicState(true);
		EngineHost.RunFrames(60);
		Assert.False(player.activeSelf || playerControls.canMove);
		Assert.Equal(0.3f, music.musicSource.volume, 3);
		hide.setPlayerState(true);
		hide.setMusicState(false);
		EngineHost.RunFrames(60);
		Assert.True(player.activeSelf && playerControls.canMove && music.musicSource.volume == 1);

		// With storyId saved as 14, removeMason turns its own object off on the first frame.
		saveManager.SetInt("storyId", 14);
		Make<storyManager>();
		removeMason mason = Make<removeMason>();
		EngineHost.RunFrames(1);
		Assert.False(mason.gameObject.activeSelf);
	}
}
