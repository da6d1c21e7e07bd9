/*
 * Runs the random events of ship travel. A warp or planet arrival picks an encounter, starts its
 * visual, and after 3 seconds shows its text in a dialogue. Automatic encounters resolve at once;
 * the others show yes and no buttons whose handlers turn the answer into a positive or negative
 * result according to choiceType. Each result shows its text, applies its reward or punishment
 * after a short delay, then finishEncounter hands control back to the starmap. chosenEncounter and
 * the warpActive and planetActive flags carry the state between these steps.
 */
using UnityEngine;
using System.Collections;

public class encounterManager : MonoBehaviourSingleton<encounterManager> {
	[System.Serializable]
	public class encounter {
		public string name;
		public string encounterText;
		public string positiveText, negativeText;
		public choice choiceType;
		public outcome outcomeType;
		public reward positiveReward;
		public punish negativeReward;
		public int visualObjectNumber = -1; // Set this to -1 to not show a visual!
	}

	[System.Serializable]
	public class resource {
		public string resourceName;
	}

	[System.Serializable]
	public enum choice {
		automatic, // Used for random positive/negative
		yesPositiveNoNegative,
		yesNegativeNoPositive
	}

	[System.Serializable]
	public enum outcome {
		positive,
		negative,
		random
	}

	[System.Serializable]
	public enum reward {
		none,
		addChunks,
		addResources,
		addHealth,
		addFuel,
		refillAllAmmo
	}

	[System.Serializable]
	public enum punish {
		none,
		loseChunks,
		loseResources,
		loseHealth,
		loseFuel
	}

	public encounter[] warpEncounters, planetEncounters;
	public encounter rateEncounter;
	public AudioClip rateSound;
	public resource[] resources;
	public GameObject yesButton, noButton;
	public starmapManager starmap;
	public RenderTexture catFace;
	public AudioClip catSound;
	/// <summary>
	/// Index overrides that force a specific encounter when above -1; Start resets both, so they
	/// only apply when set after Start.
	/// </summary>
	public int debugWarp = -1;
	public int debugPlanet = -1;
	public encounterVisuals visualManager;
	private encounter chosenEncounter;

	public static encounterManager manager
	{
		get{ return MonoBehaviourSingleton<encounterManager>.Instance; }
	}

	internal bool warpActive;
	internal bool planetActive;

	void Start () {
		debugWarp = -1;
		debugPlanet = -1;
	}

	public void doRandomWarpEncounter() {
		StartCoroutine(delayWarpEncounter());
	}
	
	IEnumerator delayWarpEncounter()
	{
		// Integer Random.Range excludes its maximum, so any index of the array can be picked.
		int chosenNum = Random.Range(0, warpEncounters.Length);
		chosenEncounter = warpEncounters[chosenNum];
		if (debugWarp > -1) {
			chosenNum = debugWarp;
			chosenEncounter = warpEncounters[debugWarp];
		}
		// The warp visual starts at once while the dialogue waits 3 seconds; the planet visual
		// waits 2 of those seconds.
		visualManager.doWarpAnimation(0, warpEncounters[chosenNum].visualObjectNumber);
		yield return new WaitForSeconds(3.0f);
		// The current kind's flag is set and the other cleared, so finishEncounter returns to the
		// matching starmap step.
		warpActive = true;
		planetActive = false;
		startEncounter();
	}

	public void doRandomPlanetEncounter() {
		StartCoroutine(delayPlanetEncounter());
	}
	
	IEnumerator delayPlanetEncounter()
	{
		int chosenNum = Random.Range(0, planetEncounters.Length);
		chosenEncounter = planetEncounters[chosenNum];
		if (debugPlanet > -1) {
			chosenNum = debugPlanet;
			chosenEncounter = planetEncounters[debugPlanet];
		}
		bool doingRating = false;
		if (doingRating == false) {
			visualManager.doPlanetEntrance(2, planetEncounters[chosenNum].visualObjectNumber);
		}
		yield return new WaitForSeconds(3.0f);
		planetActive = true;
		warpActive = false;
		startEncounter();
	}

	void startEncounter() {
		if (chosenEncounter.choiceType == choice.automatic) {
			npcDialogue.dialogue.showDialogue(catFace, "Meow.2",chosenEncounter.encounterText,3.5f, catSound);
			// Stays -1 unless the outcome is random, where it becomes 0 or 1; outcome random with
			// result 1 runs only resultNegative, so exactly one result runs for each outcome type.
			int result = -1;
			if (chosenEncounter.outcomeType == outcome.random) {
				result = Random.Range(0,2);
			}
			if (chosenEncounter.outcomeType == outcome.positive || result == 0) {
				resultPositive();
			}
			if (chosenEncounter.outcomeType == outcome.negative || result == 1) {
				resultNegative();
			}
		} else {
			// The encounter named "Rate me!" plays rateSound in place of the cat sound.
			if (chosenEncounter.name != "Rate me!") {
				npcDialogue.dialogue.showClosableDialogue(catFace, "Meow.2",chosenEncounter.encounterText,catSound,false);
			} else {
				npcDialogue.dialogue.showClosableDialogue(catFace, "Meow.2",chosenEncounter.encounterText,rateSound,false);
			}
			// The buttons appear 1 second after the dialogue opens.
			StartCoroutine(setChoiceState(true, 1.0f));
		}
	}

	IEnumerator setChoiceState(bool state, float delay) {
		yield return new WaitForSeconds(delay);
		yesButton.SetActive(state);
		noButton.SetActive(state);
	}

	public void choseYes() {
		npcDialogue.dialogue.closeDialogue();
		// Yes maps to the negative result for yesNegativeNoPositive and to the positive one for
		// yesPositiveNoNegative; an automatic encounter gets neither.
		if (chosenEncounter.choiceType == choice.yesNegativeNoPositive) {
			resultNegative();
		}
		if (chosenEncounter.choiceType == choice.yesPositiveNoNegative) {
			resultPositive();
		}
		StartCoroutine(setChoiceState(false, 0));
	}

	public void choseNo() {
		npcDialogue.dialogue.closeDialogue();
		if (chosenEncounter.choiceType == choice.yesNegativeNoPositive) {
			resultPositive();
		}
		if (chosenEncounter.choiceType == choice.yesPositiveNoNegative) {
			resultNegative();
		}
		StartCoroutine(setChoiceState(false, 0));
	}

	void resultPositive() {
		float delay = 0.5f;
		// Automatic encounters wait 1.5 seconds before the reward, answered ones 0.5.
		if (chosenEncounter.choiceType == choice.automatic) {
			delay = 1.5f;
		}
		npcDialogue.dialogue.showDialogue(catFace, "Meow.2",chosenEncounter.positiveText,3.5f, catSound);
		StartCoroutine(doPositiveReward(delay));
	}

	void resultNegative() {
		float delay = 0.5f;
		if (chosenEncounter.choiceType == choice.automatic) {
			delay = 1.5f;
		}
		npcDialogue.dialogue.showDialogue(catFace, "Meow.2",chosenEncounter.negativeText,3.5f, catSound);
		StartCoroutine(doNegativeReward(delay));
	}

	IEnumerator doPositiveReward(float delay) {
		yield return new WaitForSeconds(delay);
		if (chosenEncounter.positiveReward == reward.addChunks) {
			// Gives 10 to 80 chunks, since the integer maximum is excluded.
			int chunkAmount = Random.Range(10,81);
			chunksManager.chunks += chunkAmount;
			notificationManager.notify.showNotification("+"+chunkAmount+" Chunks",2.5f, null,false);
		}
		if (chosenEncounter.positiveReward == reward.addFuel) {
			shipManager.fuel = shipManager.fuelMax;
			notificationManager.notify.showNotification("Max Fuel",2.5f, null,false);
		}
		if (chosenEncounter.positiveReward == reward.addHealth) {
			shipManager.hullHealth = shipManager.hullMax;
			notificationManager.notify.showNotification("+Hull Health",2.5f, null,false);
		}
		if (chosenEncounter.positiveReward == reward.addResources) {
			// Picks one resource type at random and adds 5 to 25 of it.
			int resourceType = Random.Range(0, resources.Length);
			int resourceAmount = Random.Range(5, 26);
			resourcesPage.resource.addResource(resources[resourceType].resourceName, resourceAmount);
			notificationManager.notify.showNotification("+"+resourceAmount+" "+resources[resourceType].resourceName,2.5f, null,false);
		}
		if (chosenEncounter.positiveReward == reward.refillAllAmmo) {
			// Each ammo save value is set to 1000 whatever it held before.
			saveManager.SetInt("laserWeapon", 1000);
			saveManager.SetInt("bombQuantity", 1000);
			saveManager.SetInt("chargeQuantity", 1000);
			saveManager.SetInt("missileQuantity", 1000);
			saveManager.SetInt("rifleQuantity", 1000);
			notificationManager.notify.showNotification("All weapon ammo refilled.",2.5f, null,false);
		}

		StartCoroutine(finishEncounter());
	}

	IEnumerator doNegativeReward(float delay) {
		bool isDead = false;
		yield return new WaitForSeconds(delay);
		if (chosenEncounter.negativeReward == punish.loseChunks) {
			// Lose chunks
			int lostAmount = Random.Range(10,51);
			// Loses 10 to 50 chunks but at most the current amount, so the total never goes
			// negative; with 20 chunks and a roll of 35, 20 are lost.
			if (lostAmount > chunksManager.chunks) {
				lostAmount = chunksManager.chunks;
			}
			chunksManager.chunks -= lostAmount;
			notificationManager.notify.showNotification("-"+lostAmount+" Chunks",2.5f, null,false);
		}
		if (chosenEncounter.negativeReward == punish.loseFuel) {
			shipManager.fuel = 0;
			notificationManager.notify.showNotification("Lost all fuel.",2.5f, null, false);
		}
		if (chosenEncounter.negativeReward == punish.loseHealth) {
			starmap.doVisualMove(2.0f);
			yield return new WaitForSeconds(2.0f);
			float damage = Random.Range(1.0f,3.0f);
			// Damage of 1 to 3 is cut by 7.5% per hullDefense level; damage 2 with hullDefense 4
			// takes 2 - 0.6 = 1.4 from the hull.
			float resultingHealth = shipManager.hullHealth - (damage - (saveManager.GetInt("hullDefense") * .075f * damage));
			if(resultingHealth > 0) {
				shipManager.hullHealth = resultingHealth;
				notificationManager.notify.showNotification("Took hull damage.",2.5f, null, false);
				isDead = false;
				StartCoroutine(GetComponent<hostileManager>().doExplosions(5));
			} else {
				// Damage that would leave 0 or less sets the hull to 0 and marks the ship
				// destroyed.
				shipManager.hullHealth = 0;
				notificationManager.notify.showNotification("Took critical hull damage.",2.5f,null,false);
				isDead = true;
				StartCoroutine(GetComponent<hostileManager>().doExplosions(10));
			}
		}
		if (chosenEncounter.negativeReward == punish.loseResources) {
			// Lose resources
			int resourceType = Random.Range(0,resources.Length);
			// Removes 2 to 10 of one random resource.
			int lostAmount = Random.Range(2,11);
			resourcesPage.resource.removeResource(resources[resourceType].resourceName, lostAmount);
			notificationManager.notify.showNotification("-"+lostAmount+" "+resources[resourceType].resourceName, 2.5f, null,false);
		}

		if (isDead == false) {
			StartCoroutine(finishEncounter());
		} else {
			yield return new WaitForSeconds(2.0f);
			StartCoroutine(starmap.fadeToDeathScene());
		}
	}

	IEnumerator finishEncounter() {
		if (planetActive) {
			// The planet visual leaves first; after 3 seconds the matching starmap transition
			// starts and both flags are cleared.
			visualManager.doPlanetExit(0.0f);
		}
		yield return new WaitForSeconds(3.0f);
		if (planetActive) {
			StartCoroutine(starmap.fadeToPlanetScene());
		}
		if (warpActive) {
			StartCoroutine(starmap.finishSystemTravel(2.0f));
		}
		planetActive = false;
		warpActive = false;
	}
}
