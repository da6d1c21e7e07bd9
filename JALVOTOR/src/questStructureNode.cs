using UnityEngine;

/// <summary>
/// A tree node that may hold the planet's quest structure instead of the tree. Like customSpawn,
/// it rolls once and spawns at most once; only one node of a planet gets the structure.
/// </summary>
public class questStructureNode : MonoBehaviour {
	public GameObject structure;
	public float spawnChance = 10f;
	public float yOffset;

	private bool canSpawn = true;

	public bool spawnItem() {
		if (!canSpawn || !sideMissionManager.manager || sideMissionManager.manager.structureSpawned) {
			return false;
		}
		canSpawn = false;
		if (Random.Range(0f, 100f) > spawnChance) {
			return false;
		}
		GameObject newObj = Instantiate(structure, transform.position + Vector3.up * yOffset, transform.rotation);
		newObj.transform.parent = transform;
		sideMissionManager.manager.structureSpawned = true;
		return true;
	}
}
