using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using System.Collections.Generic;

/// <summary>
/// The catalogue of finished scans. A scan is owned once an entry with its name and species is
/// recorded; the records are saved, so the catalogue lasts between runs.
/// </summary>
public class catalogPage : MonoBehaviour {
	public static catalogPage catalog;

	private const string SAVE_KEY = "catalogScans";
	private const int SAVE_VERSION = 1;

	internal List<scanInfo> scans = new List<scanInfo>();

	public GameObject[] previewPrefabs;
	public Transform previewPoint;
	internal GameObject previewObject;
	public scanLines[] lines = new scanLines[0];
	int selected;
	scanInfo.EnvironmentLighting sceneLighting;

	void Awake() {
		catalog = this;
		if (saveManager.HasKey(SAVE_KEY)) {
			scans = saveManager.GetUnitySerializableObject<catalogSaveData>(SAVE_KEY).m_Scans;
		}
	}

	void OnEnable() {
		updateLines();
	}

	/// <summary>
	/// Closing the page takes the preview away and gives the scene its own lighting back.
	/// </summary>
	void OnDisable() {
		if (sceneLighting != null) {
			Destroy(previewObject);
			applyLighting(sceneLighting);
			sceneLighting = null;
		}
	}

	/// <summary>
	/// Moving the UI selection onto another line's button chooses that entry.
	/// </summary>
	void Update() {
		for (int i = 0; i < lines.Length; i++) {
			if (i != selected && EventSystem.current && EventSystem.current.currentSelectedGameObject == lines[i].button.gameObject) {
				selectScan(i);
			}
		}
	}

	/// <summary>
	/// A line's button: selects its entry and shows its preview.
	/// </summary>
	public void selectScan(int index) {
		selected = index;
		updateLines();
		showPreview(index);
	}

	void updateLines() {
		for (int i = 0; i < lines.Length; i++) {
			lines[i].updateSelected(i == selected, i < scans.Count);
		}
	}

	/// <summary>
	/// Records the scan unless it is owned already; returns true when it was.
	/// </summary>
	public bool createNewScan(scanInfo newScan) {
		if (checkForExist(newScan)) {
			return true;
		}
		scans.Add(newScan);
		saveScans();
		return false;
	}

	internal void saveScans() {
		catalogSaveData data = new catalogSaveData();
		data.m_Scans = scans;
		saveManager.SetUnitySerializableObject(SAVE_KEY, data);
	}

	public bool checkForExist(scanInfo scan) {
		if (scan == null) {
			return false;
		}
		for (int i = 0; i < scans.Count; i++) {
			if (scans[i].name == scan.name && scans[i].species == scan.species) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The scan preview: rebuilds the scanned object from its prefab and saved visual state, on the
	/// scan camera's layer, poses the scan camera on it, and lights the scene as it was scanned.
	/// </summary>
	public void showPreview(int index) {
		if (previewObject) {
			Destroy(previewObject);
		}
		scanInfo scan = scans[index];
		for (int i = 0; i < previewPrefabs.Length; i++) {
			if (previewPrefabs[i].name == scan.prefabName) {
				previewObject = Instantiate(previewPrefabs[i], previewPoint.position, previewPoint.rotation);
				scannableObject scannable = previewObject.GetComponent<scannableObject>();
				scannable.deserializeVisualState(scan.visualData);
				if (scannable.cameraSetup) {
					scannable.cameraSetup.setToSpecialLayer();
					scannable.cameraSetup.moveCameraForPose();
				}
				if (sceneLighting == null) {
					sceneLighting = new scanInfo.EnvironmentLighting(RenderSettings.ambientMode, RenderSettings.ambientIntensity, RenderSettings.ambientLight, RenderSettings.ambientGroundColor,
						RenderSettings.ambientEquatorColor, RenderSettings.ambientSkyColor);
				}
				applyLighting(scan.lighting);
				return;
			}
		}
	}

	static void applyLighting(scanInfo.EnvironmentLighting lighting) {
		RenderSettings.ambientMode = lighting.ambientMode;
		RenderSettings.ambientIntensity = lighting.ambientIntensity;
		RenderSettings.ambientLight = lighting.ambientLight;
		RenderSettings.ambientGroundColor = lighting.ambientGroundColor;
		RenderSettings.ambientEquatorColor = lighting.ambientEquatorColor;
		RenderSettings.ambientSkyColor = lighting.ambientSkyColor;
	}

	[System.Serializable]
	public class scanInfo : IUnitySerializable {
		public string name;
		public string species;
		public string dataType;
		public string use;
		public int value;
		public bool rare;
		public string prefabName = string.Empty;
		public byte[] visualData;
		public EnvironmentLighting lighting;

		[System.Serializable]
		public class EnvironmentLighting {
			public AmbientMode ambientMode;
			public float ambientIntensity;
			public Color ambientLight;
			public Color ambientGroundColor;
			public Color ambientEquatorColor;
			public Color ambientSkyColor;

			public EnvironmentLighting(AmbientMode mode, float intensity, Color light, Color ground, Color equator, Color sky) {
				ambientMode = mode;
				ambientIntensity = intensity;
				ambientLight = light;
				ambientGroundColor = ground;
				ambientEquatorColor = equator;
				ambientSkyColor = sky;
			}
		}

		/// <summary>
		/// Keeps the name of the prefab the scanned object was made from, without "(Clone)".
		/// </summary>
		public void populatePrefabNameFromGameobject(GameObject go) {
			prefabName = go.name.Replace("(Clone)", string.Empty).Trim();
		}

		public void Serialize(UnitySerializer a_US) {
			a_US.Serialize(name);
			a_US.Serialize(species);
			a_US.Serialize(dataType);
			a_US.Serialize(use);
			a_US.Serialize(value);
			a_US.Serialize(rare);
			a_US.Serialize(prefabName);
			a_US.Serialize(visualData);
			a_US.Serialize(lighting != null);
			if (lighting != null) {
				a_US.Serialize((int)lighting.ambientMode);
				a_US.Serialize(lighting.ambientIntensity);
				serializeColor(a_US, lighting.ambientLight);
				serializeColor(a_US, lighting.ambientGroundColor);
				serializeColor(a_US, lighting.ambientEquatorColor);
				serializeColor(a_US, lighting.ambientSkyColor);
			}
		}

		public void Deserialize(UnitySerializer a_US) {
			name = a_US.DeserializeString();
			species = a_US.DeserializeString();
			dataType = a_US.DeserializeString();
			use = a_US.DeserializeString();
			value = a_US.DeserializeInt();
			rare = a_US.DeserializeBool();
			prefabName = a_US.DeserializeString();
			visualData = a_US.DeserializeByteArray();
			if (a_US.DeserializeBool()) {
				AmbientMode mode = (AmbientMode)a_US.DeserializeInt();
				float intensity = a_US.DeserializeFloat();
				lighting = new EnvironmentLighting(mode, intensity, deserializeColor(a_US), deserializeColor(a_US), deserializeColor(a_US), deserializeColor(a_US));
			}
		}

		static void serializeColor(UnitySerializer a_US, Color c) {
			a_US.Serialize(c.r);
			a_US.Serialize(c.g);
			a_US.Serialize(c.b);
			a_US.Serialize(c.a);
		}

		static Color deserializeColor(UnitySerializer a_US) {
			return new Color(a_US.DeserializeFloat(), a_US.DeserializeFloat(), a_US.DeserializeFloat(), a_US.DeserializeFloat());
		}
	}

	/// <summary>
	/// Format: int version, int count, then each scanInfo in order.
	/// </summary>
	public class catalogSaveData : IUnitySerializable {
		public List<scanInfo> m_Scans = new List<scanInfo>();

		public void Serialize(UnitySerializer a_US) {
			a_US.Serialize(SAVE_VERSION);
			a_US.Serialize(m_Scans.Count);
			for (int i = 0; i < m_Scans.Count; i++) {
				m_Scans[i].Serialize(a_US);
			}
		}

		public void Deserialize(UnitySerializer a_US) {
			a_US.DeserializeInt();
			int count = a_US.DeserializeInt();
			m_Scans = new List<scanInfo>();
			for (int i = 0; i < count; i++) {
				scanInfo s = new scanInfo();
				s.Deserialize(a_US);
				m_Scans.Add(s);
			}
		}
	}
}
