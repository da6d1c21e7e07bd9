using UnityEngine;

/// <summary>
/// The game's save store. Every value lives in the engine's PlayerPrefs and is written to disk at
/// once, so it survives a restart. A key never written reads 0 (or an empty string).
/// </summary>
public static class saveManager {

	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static float GetFloat(string key) {
		return PlayerPrefs.GetFloat(key, 0f);
	}

	public static void SetFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}

	public static string GetString(string key) {
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads an object stored by SetUnitySerializableObject; a key never written gives the default.
	/// </summary>
	public static T GetUnitySerializableObject<T>(string key) where T : IUnitySerializable, new() {
		if (!PlayerPrefs.HasKey(key)) {
			return default(T);
		}
		T obj = new T();
		obj.Deserialize(new UnitySerializer(PlayerPrefs.GetString(key)));
		return obj;
	}

	/// <summary>
	/// Stores the object's bytes as a base-64 string.
	/// </summary>
	public static void SetUnitySerializableObject(string key, IUnitySerializable obj) {
		UnitySerializer serializer = new UnitySerializer();
		obj.Serialize(serializer);
		PlayerPrefs.SetString(key, serializer.ByteArrayAsString);
		PlayerPrefs.Save();
	}
}
