using UnityEngine;

/// <summary>
/// The inventory's resources page. Each resource's count is saved under its name and never
/// drops below zero.
/// </summary>
public class resourcesPage : MonoBehaviour {
	public static resourcesPage resource;

	void Awake() {
		resource = this;
	}

	int getResource(string resourceName) {
		return saveManager.GetInt(resourceName);
	}

	public void addResource(string resourceName, int amount) {
		saveManager.SetInt(resourceName, getResource(resourceName) + amount);
	}

	public void removeResource(string resourceName, int amount) {
		saveManager.SetInt(resourceName, Mathf.Max(0, getResource(resourceName) - amount));
	}
}
