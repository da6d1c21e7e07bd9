/*
 * Button handler that asks the pause manager to pause the game.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour
{
	public void doPause()
	{
		pauseManager.manager.setPauseState(true);
	}
}
