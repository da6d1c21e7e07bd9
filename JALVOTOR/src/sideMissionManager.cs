using UnityEngine;

/// <summary>
/// The side missions of a planet. Its presence lets quest and custom spawns take tree nodes; a
/// planet holds at most one quest structure.
/// </summary>
public class sideMissionManager : MonoBehaviour {
	public static sideMissionManager manager;
	internal bool structureSpawned;

	void Awake() {
		manager = this;
	}
}
