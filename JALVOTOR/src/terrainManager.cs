/*
 * Tracks one terrain tile's overlap state and spawns its props. terrainGenerator calls setTargets
 * on each spawned tile and completeSpawn on the first one. terrainIntersect raises a flag on
 * overlap, and finishedCheckingTerrain reports that flag to the object named "terrainGenerator".
 * The spawn methods pick a prop from a list whose temperature range fits the planet and parent it
 * to this tile.
 */
using UnityEngine;
using System;

using UI = UnityEngine.UI;

using Rewired;

public class terrainManager : MonoBehaviour
{
	public Transform localIntersect;
	public Renderer[] floors;
	public Renderer[] walls;
	public Transform[] dropPoints;
	public terrainProp[] trees;
	public terrainProp[] plants;
	public terrainProp[] rocksOrOther;
	public terrainProp[] underwater;
	public terrainProp[] caveCeiling;

	private Transform targetIntersect;
	private Transform targetNode;
	private bool completed;
	private bool intersected;
	/// <summary>
	/// Read once in Start; until then it holds 0.
	/// </summary>
	private float planetTemp;

	[Serializable]
	public class terrainProp
	{
		public GameObject prop;
		public float minTemp;
		public float maxTemp;
	}

	void Start()
	{
		planetTemp = atmosphereManager.planetTemperature;
	}

	public Transform getLocalIntersect()
	{
		return localIntersect;
	}

	public void setTargets(Transform intersect, Transform node)
	{
		targetIntersect = intersect;
		targetNode = node;
	}

	public void completeSpawn()
	{
		completed = true;
	}

	public void finishedCheckingTerrain()
	{
		GameObject tg = GameObject.Find("terrainGenerator");
		if (tg) tg.GetComponent<terrainGenerator>().checkForIntersection(gameObject, targetNode, intersected);
	}

	public void terrainIntersect(Transform other)
	{
		//check for intersection (make sure the terrain isn't hitting its target)
		if (!completed && other != targetIntersect)
		{
			// Completed tiles ignore contacts, as does contact with the intersect this tile was
			// attached to; once set, the flag is never cleared here.
			intersected = true;
		}
	}

	public Transform getDropRandomPoint()
	{
		//set the dropship spawn point from local itinerary
		if(dropPoints.Length > 0)
		{
			return dropPoints[UnityEngine.Random.Range(0, dropPoints.Length)];
		}

		// Returned when the tile has no drop points.
		return null;
	}

	public void spawnTree(Transform other)
	{
		spawnFromObjectGroup(trees, other);
	}

	public void spawnPlant(Transform other)
	{
		spawnFromObjectGroup(plants, other);
	}

	public void spawnRock(Transform other)
	{
		spawnFromObjectGroup(rocksOrOther, other);
	}
	public void spawnCeiling(Transform other)
	{
		spawnFromObjectGroup(caveCeiling, other);
	}

	public void spawnUnderwater(Transform other)
	{
		spawnFromObjectGroup(underwater, other);
	}

	private void spawnFromObjectGroup(terrainProp[] propGroup, Transform other)
	{
		// An empty group spawns nothing.
		if (propGroup.Length > 0)
		{
			int target = 0;
			bool found = false;
			int tries = 0;

			// The temperature bounds are strict, so a planet at exactly 30 rejects a prop whose
			// maxTemp is 30. After 50 failed tries the last pick is used anyway.
			while (!found)
			{
				target = UnityEngine.Random.Range(0, propGroup.Length);

				//try to spawn the prop in the correct temp zone
				if (propGroup[target].minTemp < planetTemp &&
				    propGroup[target].maxTemp > planetTemp)
				{
					found = true;
				}
				else
				{
					tries++;
				}

				if (tries > 50) found = true;
			}
			
			//spawn rndm prop
			GameObject newProp = Instantiate(propGroup[target].prop, other.transform.position,
				Quaternion.Euler(propGroup[target].prop.transform.eulerAngles.x, UnityEngine.Random.Range(-180f, 180f), propGroup[target].prop.transform.eulerAngles.z));
			// Parenting to the tile makes the prop go away when the tile is destroyed.
			newProp.transform.parent = transform;
		}
	}
}
