using UnityEngine;

/// <summary>
/// The story: its progress step, the fixed story planets and the planet scene the approach loads.
/// A story planet is known by its seed; asking about one also makes its fog the current fog.
/// </summary>
public class storyManager : MonoBehaviour {
	public static storyManager story;
	public static int storyId;
	public static Color currentFogColor;
	public static string planetScene = "gen";

	private const string STORY_KEY = "storyId";

	[System.Serializable]
	public class staticPlanet {
		public string planetName;
		public int planetSeed;
		public float planetTemp;
		public float planetAtmosphere;
		public int planetLivability;
		public float planetWindspeed;
		public Color fogColor = Color.white;
	}

	public staticPlanet[] planets = new staticPlanet[0];

	void Awake() {
		story = this;
		storyId = saveManager.GetInt(STORY_KEY);
	}

	public bool isStaticPlanet(int seed) {
		for (int i = 0; i < planets.Length; i++) {
			if (planets[i].planetSeed == seed) {
				currentFogColor = planets[i].fogColor;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The story planet at index id, as staticPlanetLoad's storyId picks it.
	/// </summary>
	public staticPlanet getPlanetStory(int id) {
		return planets[id];
	}

	/// <summary>
	/// Deletes every saved value and starts the story over.
	/// </summary>
	public void eraseEverything() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		storyId = 0;
		planetScene = "gen";
	}
}
