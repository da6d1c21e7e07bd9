using UnityEngine;

/// <summary>
/// The page where scans are sold. Paging away is turned off while its list has the selection.
/// A sold scan pays its value in chunks and leaves the saved catalogue.
/// </summary>
public class sellScans : MonoBehaviour {
	internal bool canPage = true;

	public void setCanPage(bool state) {
		canPage = state;
	}

	public void sellScan(int index) {
		catalogPage.scanInfo scan = catalogPage.catalog.scans[index];
		chunksManager.chunks += scan.value;
		catalogPage.catalog.scans.RemoveAt(index);
		catalogPage.catalog.saveScans();
	}
}
