using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss health bar a boss instantiates: it shows the boss's name, and the share of health left
/// as the x scale of healthFill.
/// </summary>
public class bossBar : MonoBehaviour {

	public Text nameText;
	public Transform healthFill;

	float totalHealth;

	void getBossName(string bossName) {
		nameText.text = bossName;
	}

	void getTotalHealth(float health) {
		totalHealth = health;
		updateHealth(health);
	}

	void updateHealth(float health) {
		healthFill.localScale = new Vector3(health / totalHealth, 1, 1);
	}
}
