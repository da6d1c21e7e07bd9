using UnityEngine;
using System.Collections;

/// <summary>
/// Marks a planet prop whose state is saved. Once propSaveSystem has loaded the planet, the prop
/// takes its number and saved state from it, and tells it when it is scanned or dies.
/// </summary>
public class propId : MonoBehaviour {
	internal propStats stats;

	[System.Serializable]
	public class propStats : IUnitySerializable {
		public int id;
		public bool destroyed;
		public bool scanned;
		public bool activated;

		public void Serialize(UnitySerializer a_US) {
			a_US.Serialize(id);
			a_US.Serialize(destroyed);
			a_US.Serialize(scanned);
			a_US.Serialize(activated);
		}

		public void Deserialize(UnitySerializer a_US) {
			id = a_US.DeserializeInt();
			destroyed = a_US.DeserializeBool();
			scanned = a_US.DeserializeBool();
			activated = a_US.DeserializeBool();
		}
	}

	void Start() {
		StartCoroutine(registerProp());
	}

	IEnumerator registerProp() {
		while (!propSaveSystem.sys || !propSaveSystem.sys.inited) {
			yield return null;
		}
		// A prop that propSaveSystem set up itself already has its stats.
		if (stats == null) {
			propSaveSystem.sys.setupProp(gameObject);
		}
	}

	/// <summary>
	/// Applies a saved state: a destroyed prop goes, a scanned one cannot be scanned again.
	/// </summary>
	public void setPropStatus(propStats newStats) {
		stats = newStats;
		if (stats.scanned) {
			scannableObject scannable = GetComponent<scannableObject>();
			if (scannable) {
				scannable.setAsScanned();
			}
		}
		if (stats.destroyed) {
			Destroy(gameObject);
		}
	}

	public void propScanned() {
		if (stats == null) {
			return;
		}
		stats.scanned = true;
		propSaveSystem.sys.updateProp(stats);
	}

	/// <summary>
	/// Sent to a dying enemy's hierarchy.
	/// </summary>
	void enemyDied() {
		if (stats == null) {
			return;
		}
		stats.destroyed = true;
		propSaveSystem.sys.updateProp(stats);
	}
}
