using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The planet's props: keeps the landing nodes that tiles register, spawns a prop of a named type
/// at a node, and starts the planet's prop saving for the current seed.
/// </summary>
public class scenePropsManager : MonoBehaviour {
	public static scenePropsManager props;

	[System.Serializable]
	public class propType {
		public string type;
		public GameObject[] prefabs;
	}

	public propType[] propTypes = new propType[0];
	internal List<Transform> landingNodes = new List<Transform>();

	void Awake() {
		props = this;
	}

	public void createNewProps() {
		clearLandingNodes();
		if (propSaveSystem.sys) {
			int seed = saveManager.GetInt("currentPlanetSeed");
			if (seed < 0) seed = -seed;
			propSaveSystem.sys.newPlanetSetup(seed);
		}
	}

	public void clearLandingNodes() {
		landingNodes.Clear();
	}

	public void addLandingNode(Transform node) {
		landingNodes.Add(node);
	}

	public void spawnNewProp(string type, Transform at, Transform parent) {
		for (int i = 0; i < propTypes.Length; i++) {
			if (propTypes[i].type == type && propTypes[i].prefabs.Length > 0) {
				GameObject prefab = propTypes[i].prefabs[Random.Range(0, propTypes[i].prefabs.Length)];
				GameObject newProp = Instantiate(prefab, at.position, at.rotation);
				if (parent) {
					newProp.transform.parent = parent;
				}
				return;
			}
		}
		Debug.LogWarning("No prop of type " + type + " to spawn.");
	}
}
