using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using UI = UnityEngine.UI;

using Rewired;

/// <summary>
/// Acts as a trigger on a new tile. It reports overlaps with other tiles' "intersectionCheck"
/// colliders, then tells the manager whether to keep the tile or drop it.
/// </summary>
public class wallCheck : MonoBehaviour
{
	public terrainManager tManager;

	//setup the collider
	void Start()
	{
		//get terrain manager in parent
		if (!tManager) tManager = transform.parent.GetComponent<terrainManager>();

		GetComponent<Collider>().enabled = true;
		StartCoroutine(returnStatus());
	}

	//return information about this future tile back to the terrain generator manager
	IEnumerator returnStatus()
	{
		//wait for a collider to pop up
		yield return new WaitForEndOfFrame();
		// The two end-of-frame waits give physics time to report trigger contacts before the
		// result is sent.
		yield return new WaitForEndOfFrame();

		if (tManager)
		{
			tManager.finishedCheckingTerrain();
		}
		else
		{
			Debug.LogWarning("terrainManager is not attached to this intersection check!", gameObject);
		}
	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		//check to see if something intersected this future tile
		if (other.name.Contains("intersectionCheck"))
		{
			//return back to destroy or make a new piece
			if (tManager)
			{
				tManager.terrainIntersect(other.transform);
			}
			else
			{
				Debug.LogWarning("terrainManager is not attached to this intersection check!", gameObject);
			}
		}
	}
}
