/*
 * Decides which child in foliage is active. A hand-crafted tree records its first active child. A
 * generated tree picks one at random, either in Start or on every enable when refreshOnEnable is
 * set, unless a quest or custom spawn item replaces it. Scan data restores the index through
 * deserializeVisualState, which sets loadedFromData so that no random setup follows.
 * chosenFoliageIndex is the value serializeVisualState writes out.
 */
using UnityEngine;

using System;

using UI = UnityEngine.UI;

using Rewired;

public class treeManager : MonoBehaviour, IScanVisualSerializer
{
	public GameObject[] foliage;
	public int debugFoliage = -1;
	public float yOffset = -0.5f;
	public bool refreshOnEnable;
	public bool forceDisable;
	public bool isHandCraftedSetup;
	
	public questStructureNode checkForQuest;
	public customSpawn checkForCustomSpawn;
	
	private GameObject targetFoliage;
	
	/// <summary>
	/// -1 means nothing has been chosen.
	/// </summary>
	private int chosenFoliageIndex = -1;
	
	private Color foliageColor;
	private Color trunkColor;
	private int livability;

	private bool loadedFromData;

	/// <summary>
	/// Set once a quest or custom spawn item has replaced the tree; after that, randomFoliage and
	/// setFoliage change no foliage.
	/// </summary>
	private bool didSetup;
	private bool didOffset;
	
	private const byte VERSION = 1;

	void Start()
	{
		if (isHandCraftedSetup)
		{
			for (int i = 0; i < foliage.Length; i++)
			{
				if (foliage[i] != null)
				{
					if (foliage[i].activeSelf)
					{
						// The first active child wins.
						chosenFoliageIndex = i;
						break;
					}
				}
			}
		}
		else
		{
			if (!loadedFromData)
			{
				if (!refreshOnEnable)
				{
					setup();	
				}
			}	
		}
	}

	void OnEnable()
	{
		if (!isHandCraftedSetup)
		{
			if (!loadedFromData)
			{
				if (forceDisable)
				{
					disableAll();
				}

				// Each enable rolls a new variant; setup adds yOffset only the first time.
				if (refreshOnEnable)
				{
					setup();	
				}	
			}
		}
	}

	void disableAll()
	{
		for (int i = 0; i < foliage.Length; i++)
		{
			foliage[i].SetActive(false);
		}
	}

	//setup the tree
	void setup()
	{
		if (!isHandCraftedSetup && !loadedFromData)
		{
			//get livability
			getPlanetConditions();
			
			//choose what foliage
			randomFoliage();
		}
		
		if (!didOffset)
		{
			// The offset is applied once per object, guarded by didOffset.
			transform.position = new Vector3(transform.position.x, transform.position.y + yOffset, transform.position.z);
			didOffset = true;
		}
	}
	
	void getPlanetConditions()
	{
		// Raised by 20 and capped at 99; 85 gives 99.
		livability = atmosphereManager.livability + 20;
		livability = Mathf.Clamp(livability, 0, 99);
	}
	
	//Make some random foliage from the foliage group
	void randomFoliage()
	{
		// Quest and custom spawns are checked only while a side mission manager exists.
		if (sideMissionManager.manager)
		{
			if (checkForQuest)
			{
				bool foundQuest = checkForQuest.spawnItem();
				if (foundQuest)
				{
					didSetup = true;
					return;
				}
			}

			if (checkForCustomSpawn)
			{
				bool foundSpawn = checkForCustomSpawn.spawnItem();
				if (foundSpawn)
				{
					didSetup = true;
					return;
				}
			}
		}

		chosenFoliageIndex = UnityEngine.Random.Range(0, foliage.Length);

		// After a quest spawn, only the index is updated and no foliage is shown.
		if (didSetup) return;
		
		// A refresh turns off the variant shown before.
		if (targetFoliage) targetFoliage.SetActive(false);
		targetFoliage = foliage[chosenFoliageIndex];
		if (targetFoliage)
		{
			//activate only the first branch
			targetFoliage.SetActive(true);
		}
	}

	void setFoliage(int index)
	{
		if (didSetup) return;

		disableAll();
		
		targetFoliage = null;
		
		if (foliage != null)
		{
			if (index >= 0 && index < foliage.Length)
			{
				targetFoliage = foliage[index];
				if (targetFoliage)
				{
					//activate only the first branch
					targetFoliage.SetActive(true);
				}
			}
		}

		chosenFoliageIndex = index;

		// yOffset is added here on every call, independent of didOffset.
		transform.position = new Vector3(transform.position.x, transform.position.y + yOffset, transform.position.z);
	}
	
	void setFoliageColor()
	{
		if (targetFoliage)
		{
			// Each channel is jittered by ±0.1 and alpha is fixed at 1; a red of 0.5 becomes 0.4
			// to 0.6.
			targetFoliage.GetComponent<Renderer>().material.color = new Vector4(foliageColor.r + UnityEngine.Random.Range(-0.1f, 0.1f),
				foliageColor.g + UnityEngine.Random.Range(-0.1f, 0.1f),
				foliageColor.b + UnityEngine.Random.Range(-0.1f, 0.1f), 1.0f);
		}
	}
	
	void setTrunkColor()
	{
		GetComponent<Renderer>().material.color =
			new Vector4(trunkColor.r + UnityEngine.Random.Range(-0.1f, 0.1f),
				trunkColor.g + UnityEngine.Random.Range(-0.1f, 0.1f),
				trunkColor.b + UnityEngine.Random.Range(-0.1f, 0.1f), 1.0f);
	}

	#region ISERIALIZABLESCAN IMPLEMENTATION

	public void serializeVisualState(UnitySerializer a_US)
	{
		// The version comes first and the index second as one byte; deserializeVisualState reads
		// them in the same order.
		a_US.Serialize(VERSION);
		a_US.SerializeIntAsSingleByte(chosenFoliageIndex);
	}
	
	public void deserializeVisualState(UnitySerializer a_US)
	{
		// The version is read to advance the stream and is not otherwise used.
		byte version = a_US.DeserializeByte();
		int index = a_US.DeserializeIntAsSingleByte();
		setFoliage(index);
		// Set after setFoliage, so Start and OnEnable skip random setup from then on.
		loadedFromData = true;
	}

	#endregion
}
