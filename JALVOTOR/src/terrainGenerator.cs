using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UI = UnityEngine.UI;

using Rewired;

/// <summary>
/// Grows the planet by chaining terrain tiles from a start tile. Each new tile reports back through
/// checkForIntersection, and a tile that overlaps another is destroyed and its node is walled off.
/// </summary>
public class terrainGenerator : MonoBehaviour
{
	public int seed;
	public bool staticPlanet;
	public Transform staticDroppodStart;
	public GameObject[] startPoints;
	public GameObject[] intersections;
	public terrainLimit[] intersectionLimit;
	public GameObject[] caps;
	public GameObject[] walls;
	public atmosphereManager atmosphere;
	public nameGenerator nameGen;

	public bool approachScene;
	public bool useOnStart = true;
	public bool debugSeed;
	public bool useWeather = true;
	public int spawnLimit = 14;

	private int spawnCount;
	private Transform dropPoint;
	private GameObject dropPod;
	private float fadeCounter;
	private bool didFade;
	private int nId;

	[Serializable]
	public class terrainLimit
	{
		public int limit;
		internal int count;
	}

	//load in the game
	void Start()
	{
		// Clearing debugSeed here makes setupGame seed from the saved planet seed.
		debugSeed = false;

		if (!useOnStart) return;
		
		StartCoroutine(setupGame());
	}

	void Update()
	{
		if (!didFade)
		{
			fadeCounter += Time.deltaTime;

			// checkForIntersection resets fadeCounter, so the fade-in waits until 1.25 s pass with
			// no tile checks.
			if (fadeCounter >= 1.25f)
			{
				didFade = true;
				if (faderManager.fader) faderManager.fader.doFadeIn();
				if (loadingScreen.screen) loadingScreen.screen.turnOffLoading();
			}
		}
	}

	//set up the planet colors
	public void doColorSetup()
	{
		int seed = saveManager.GetInt("currentPlanetSeed");
		if (seed < 0) seed = -seed;

		UnityEngine.Random.InitState(seed);
		atmosphereManager.atmosphere.resetGameColors();
	}

	//set up the game
	IEnumerator setupGame()
	{
		//turn on the loading sprite
		if (!staticPlanet)
		{
			didFade = false;
			fadeCounter = 0;
			if (faderManager.fader) faderManager.fader.setToFaded();
			if (loadingScreen.screen) loadingScreen.screen.turnOnLoading();
		}

		// The fader and loading screen are set before this wait, so they are in place before
		// generation starts.
		yield return new WaitForEndOfFrame();

		//seed the random generator to make universal rng planets
		if (!debugSeed)
		{
			// Every random call below draws from this seeded sequence. The start tile, drop point,
			// tile chain, walls and props repeat for the same seed only while the order of those
			// calls stays the same.
			int seed = saveManager.GetInt("currentPlanetSeed");
			if (seed < 0) seed = -seed;
			UnityEngine.Random.InitState(seed);
		}
		else
		{
			UnityEngine.Random.InitState(seed);
		}
		
		//set the colors of the planet's atmosphere
		if (atmosphereManager.atmosphere)
		{
			atmosphereManager.atmosphere.resetGameColors();
		}

		// Props are drawn after the atmosphere colors, so moving this call changes every later
		// random result.
		if (!approachScene) if (scenePropsManager.props) scenePropsManager.props.createNewProps();

		if (!staticPlanet)
		{
			//turn off player damage
			if (playerControls.player) playerControls.player.GetComponent<playerHealth>().canGetHurt(false);

			gameObject.AddComponent<treeScanCreator>().createTreeScans();

			//Spawn a starting area
			int initialIndex = UnityEngine.Random.Range(0, startPoints.Length);
			GameObject firstSpawn =
				Instantiate(startPoints[initialIndex], Vector3.zero, Quaternion.Euler(0, 0, 0));
			// Marks the start tile as complete so terrainIntersect never flags it. It has no
			// parent tile to ignore.
			firstSpawn.GetComponent<terrainManager>().completeSpawn();
			
			//set the dropship location
			if (!staticDroppodStart)
			{
				dropPoint = firstSpawn.GetComponent<terrainManager>().getDropRandomPoint();
			}
			else
			{
				dropPoint = staticDroppodStart;
			}

			dropPod = GameObject.Find("dropPod");
			if (dropPod && dropPoint) dropPod.GetComponent<podManager>()
				.setDropPoint(dropPoint.position, new Vector3(0,dropPoint.eulerAngles.y,0),true);
			

			//Spawn some intersections
			int targetTerrain = UnityEngine.Random.Range(0, intersections.Length);
			StartCoroutine(spawnTerrainToNode(firstSpawn.transform, intersections[targetTerrain], targetTerrain));
			// The first intersection is counted here directly instead of through canSpawn, so this
			// pick skips the limit check.
			addLimitCount(targetTerrain);
		}
		else
		{
			dropPod = GameObject.Find("dropPod");
			if (dropPod) dropPod.GetComponent<podManager>()
				.setDropPoint(staticDroppodStart.position, new Vector3(0,staticDroppodStart.eulerAngles.y,0),true);
		}

		if (!approachScene)
		{
			if (weatherManager.weatherSys)
			{
				if (useWeather)
				{
					weatherManager.weatherSys.doPlanetWeather();
				}
				else
				{
					weatherManager.weatherSys.turnOffWeather();
				}
			}
		}

		yield return new WaitForSeconds(3.0f);
	}

	//add to the spawn count of intersections
	void addLimitCount(int i)
	{
		//check limit
		if (intersectionLimit != null && intersectionLimit.Length > i)
		{
			intersectionLimit[i].count += 1;
		}
	}

	//remove from limit count
	void removeCount(int i)
	{
		//check limit
		if (intersectionLimit != null && intersectionLimit.Length > i)
		{
			intersectionLimit[i].count -= 1;
			// The clamp keeps the count between 0 and 100 when a remove has no matching add.
			intersectionLimit[i].count = Mathf.FloorToInt(Mathf.Clamp(intersectionLimit[i].count, 0, 100));
		}
	}

	//remove count by name
	void removeCountName(string name)
	{
		//check limit
		if (intersectionLimit != null)
		{
			for (int i = 0; i < intersections.Length; i++)
			{
				// Contains lets an instantiated name such as "X(Clone)" match its prefab "X". The
				// first match wins, so a prefab whose name contains another prefab's name may be
				// matched to the earlier index.
				if (name.Contains(intersections[i].name) && intersectionLimit.Length > i)
				{
					intersectionLimit[i].count -= 1;
					intersectionLimit[i].count = Mathf.FloorToInt(Mathf.Clamp(intersectionLimit[i].count, 0, 100));
					return;
				}
			}
		}
	}

	//check to see if this object can spawn
	bool canSpawn(int i)
	{
		//check limit
		if (intersectionLimit != null)
		{
			if(intersectionLimit.Length > i)
			{
				// A limit of 0 means unlimited. canSpawn adds to the count itself, so callers must
				// not add again.
				if (intersectionLimit[i].count < intersectionLimit[i].limit || intersectionLimit[i].limit == 0)
				{
					intersectionLimit[i].count += 1;
                    if (intersections[i].name.Contains("Cantina")) Debug.Log(intersections[i].name + " should have spawned with count: " + intersectionLimit[i].count);
					return true;
				}
				//no spawn
				return false;
			}

			// Indices past the end of intersectionLimit have no limit.
			return true;
		}

		return true;
	}

	IEnumerator spawnTerrainToNode(Transform target, GameObject newTerrain,int ip)
	{
		bool spawned = false;

		// Once past spawnLimit, every open node on this tile gets a wall instead of a tile, which
		// ends this branch. With 14, capping starts at the 15th spawn.
		if (spawnCount > spawnLimit)
		{
			Debug.Log("SPAWN LIMIT REACHED: "+ spawnLimit);

			foreach (Transform node in target.transform)
			{
				if (node.name == "node")
				{
					if (node.gameObject.activeInHierarchy)
					{
						spawnWall(node);
					}
				}
			}

			yield return false;

		}
		else
		{
			foreach (Transform node in target)
			{
				//check for a node attachment point
				if (node.name == "node")
				{
					//check if active
					if (node.gameObject.activeInHierarchy)
					{
						nId++;
						// The new name stops this node from matching "node" again on later passes
						// over the same tile.
						node.name = "n"+ nId;
						//pause for procedural name gen
						yield return new WaitForEndOfFrame();

						// Each further tile on this tile counts toward the limit too; past the
						// limit its node is walled off.
						if (spawned && !canSpawn(ip))
						{
							spawnWall(node);
							continue;
						}

						// The parent's localIntersect is the one contact the new tile is allowed
						// to have.
						Transform targetIntersect = target.GetComponent<terrainManager>().getLocalIntersect();

						//spawn new terrain tile
						GameObject nt = Instantiate(newTerrain, target.position, Quaternion.Euler(0, 0, 0));
                        spawned = true;
                        if (nt.name.Contains("Cantina")) Debug.Log("SPAWNED " + nt.name);
                        spawnCount++;
						nt.transform.parent = transform;
						nt.GetComponent<terrainManager>().setTargets(targetIntersect, node);

						//find a node to align to
						foreach (Transform n in nt.transform)
						{
							//check for a node attachment point
							if (n.name == "node")
							{
								//check if active
								if (n.gameObject.activeInHierarchy)
								{
									// The new tile's node becomes the pivot. Rotating and moving
									// it carries the tile along, and then the hierarchy is
									// restored.
									n.parent = null;
									n.localScale = new Vector3(1, 1, 1);

									nt.transform.parent = n;

									//set rotation to match target node
									n.rotation = node.rotation;

									//normalize the rotation 
									Vector3 r = n.eulerAngles;
									// Adding 180 degrees of yaw turns the node to face the
									// parent's node, so the two tiles meet face to face.
									r = new Vector3(r.x, r.y + 180, r.z);
									n.rotation = Quaternion.Euler(r);

									//move the pivot to the target node
									n.transform.position = node.position;

									//move the terrain to match
									nt.transform.parent = null;
									nt.transform.position = nt.transform.position;
									n.parent = nt.transform;

									//disable both nodes
									n.gameObject.SetActive(false);
									node.parent = target;
									node.gameObject.SetActive(false);

									// Only one node of the new tile is used as the joint. Its
									// other nodes stay open for the next round.
									break;
								}
							}
						}
					}
				}
			}
		}
		

		// No tile was placed, so this undoes the count that canSpawn added.
		if (!spawned)
		{
			removeCount(ip);
		}
	}

	public void checkForIntersection(GameObject nt, Transform n, bool intersected)
	{
		// Every tile report delays the fade-in again.
		fadeCounter = 0;

		//check if the terrain intersected
		if (intersected)
		{
			removeCountName(nt.name);

			//terrain intersected, remove it
			Destroy(nt);
			// A destroyed tile no longer counts toward spawnLimit.
			spawnCount -= 1;

			// The wall closes the parent's node that the dropped tile was attached to.
			spawnWall(n);
		}else
		{
			//no intersection found, keep going
			//find a new tile to spawn
			bool willContinue = false;
			int newTargetAttempt = 0;
			int newTargetTerrain = 0;

			// This allows up to 31 picks. If none passes canSpawn, the last pick is still spawned,
			// without being counted.
			while (!willContinue && newTargetAttempt <= 30)
			{
				newTargetTerrain = UnityEngine.Random.Range(0, intersections.Length);

				//check limit
				if (canSpawn(newTargetTerrain))
				{
					willContinue = true;
				}

				newTargetAttempt++;
			}
			
			//spawn a new terrain to current terrain
			StartCoroutine(spawnTerrainToNode(nt.transform, intersections[newTargetTerrain], newTargetTerrain));
		}
	}

	void spawnWall(Transform node)
	{
		if (node)
		{
			//cap the node and turn it off for optimization
			node.GetComponent<nodeManager>().nodeCapped();

			//spawn a wall to close off the node
			int targetWall = UnityEngine.Random.Range(0, walls.Length);
			// The wall takes the node's position and rotation so it seals the opening.
			GameObject nw = Instantiate(walls[targetWall], node.position, node.rotation);
		}
	}
}
