/*
 * On selection, sets whether the sell page may turn pages; if both flags are true, the disable
 * runs last and wins.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class scanSellPageDisable : MonoBehaviour, ISelectHandler {
	public bool enableOnSelect;
	public bool disableOnSelect;
	public sellScans sellScansPage;

	public void OnSelect(BaseEventData data){
		if(enableOnSelect){
			sellScansPage.setCanPage(true);
		}
		if(disableOnSelect){
			sellScansPage.setCanPage(false);
		}
	}
}
