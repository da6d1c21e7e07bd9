using UnityEngine;

/// <summary>
/// The trading menu. The trader opens it; closing it from the menu itself hands back to the
/// trader, which gives the player movement back and then closes it.
/// </summary>
public class traderUI : MonoBehaviour {
	[System.Serializable]
	public class upgrade {
		public string saveKey;
		public int price;
	}

	public static traderUI ui;
	public GameObject shopPanel;
	public upgrade[] upgrades;
	internal GameObject trader;
	internal bool shopOpen;

	void Awake() {
		ui = this;
	}

	public void openShop(GameObject newTrader) {
		trader = newTrader;
		shopOpen = true;
		shopPanel.SetActive(true);
		if (controllerTypeManager.usingKeyboard && mouseManager.manager) {
			mouseManager.manager.setOverrideState(true);
		}
	}

	/// <summary>
	/// fromMenu is true for the menu's own close button.
	/// </summary>
	public void closeTradingMenu(bool fromMenu) {
		if (fromMenu && trader) {
			trader.GetComponent<resourceShopManager>().deactivateShop();
			return;
		}
		if (!shopOpen) {
			return;
		}
		shopOpen = false;
		shopPanel.SetActive(false);
		trader = null;
		if (mouseManager.manager) {
			mouseManager.manager.setOverrideState(false);
		}
	}

	/// <summary>
	/// A menu button: raises the upgrade's save key by one and takes its price in chunks.
	/// </summary>
	public void buyUpgrade(int index) {
		upgrade u = upgrades[index];
		if (chunksManager.chunks < u.price) {
			notificationManager.notify.showNotification("Not enough chunks.", 2.5f, null, false);
			return;
		}
		chunksManager.chunks -= u.price;
		saveManager.SetInt(u.saveKey, saveManager.GetInt(u.saveKey) + 1);
	}
}
