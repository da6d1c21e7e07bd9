using UnityEngine;

/// <summary>
/// The page where scans are sold. Paging away is turned off while its list has the selection.
/// </summary>
public class sellScans : MonoBehaviour {
	internal bool canPage = true;

	public void setCanPage(bool state) {
		canPage = state;
	}
}
