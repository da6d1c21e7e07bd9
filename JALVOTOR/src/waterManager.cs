/*
 * Trigger volume that, 0.5 s after Start, reports when an object named "Main Camera" enters or
 * leaves, and when a sharkBoss enters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Rewired;

public class waterManager : MonoBehaviour
{
	bool canUse;

	void Start()
	{
		StartCoroutine(delayUseWater());
	}

	IEnumerator delayUseWater()
	{
		yield return new WaitForSeconds(0.5f);
		canUse = true;
	}

	void OnTriggerEnter(Collider other)
	{
		// Contacts during the first half second are dropped, not queued.
		if (canUse)
		{
			if (other.name == "Main Camera")
			{
				playerControls.player.GetComponent<playerControls>().enteredWater();
			}
			sharkBoss shark = other.GetComponent<sharkBoss>();
			if (shark)
			{
				shark.enteredWater();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (canUse)
		{
			if (other.name == "Main Camera")
			{
				playerControls.player.GetComponent<playerControls>().exitedWater(true);
			}	
		}
	}
}
