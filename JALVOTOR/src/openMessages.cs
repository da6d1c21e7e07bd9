/*
 * Button handler that opens the inventory UI at index 0, if the UI manager exists. doDelay does
 * the same after delay seconds.
 */
using System.Collections;
using UnityEngine;

public class openMessages : MonoBehaviour
{
	public float delay = 0.5f;

    public void clickedButton()
	{
		if (uiManager.manager)
		{
            uiManager.manager.turnOnInventory(0);
		}
	}

	private IEnumerator doDelay()
	{
		yield return new WaitForSeconds(delay);
		if (uiManager.manager)
		{
			uiManager.manager.turnOnInventory(0);
		}
	}
}
