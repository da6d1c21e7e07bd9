/*
 * Sets per-layer cull distances on this camera, scaled by the view-distance option, and recomputes
 * them on enable and whenever that option changes.
 */
using UnityEngine;

public class cullDistances : MonoBehaviour {

	[System.Serializable]
	public class cullLayer {
		public string layerName;
		public float clipDistance;
	}

	/// <summary>
	/// Starting at -1 makes the first Update differ from a non-negative option value, so it
	/// recomputes.
	/// </summary>
	private float value = -1;

	public cullLayer[] cullLayers;
	public  static cullDistances cull;

	// Use this for initialization
	void Start () {
		cull = this;
	}

	void OnEnable() {
		doCullUpdate();
	}
	
	// Update is called once per frame
	void Update () {
		if (value != optionsManager.viewValue) {
			value = optionsManager.viewValue;
			doCullUpdate();
		}
	}

	void doCullUpdate() {
		float multiplier = 1;
		multiplier = 4.0f;
		
		Camera cam = GetComponent<Camera>();
		float[] distances = new float[32];
		for (int i = 0; i < distances.Length; i++)
		{
			distances[i] = 0;
			for (int j=0; j < cullLayers.Length; j++) {
				if (cullLayers[j].layerName == LayerMask.LayerToName(i)) {
					if (cullLayers[j].layerName == "Clip60") {
					}
					// Example: clipDistance 60 with view 0.5 gives 30 + 0.5*60*4 = 150; unlisted
					// layers stay 0, which the camera treats as its far plane.
					distances[i] = ((cullLayers[j].clipDistance) / 2) + (optionsManager.viewValue * cullLayers[j].clipDistance * multiplier);
				}
			}
		}
		cam.layerCullDistances = distances;
	}
}
