/*
 * Persists across scene loads and listens for console sign-out events. When a sign-out leaves no
 * primary user, an active main-menu user UI handles it directly. Otherwise a flag is set on that
 * UI class, and a new object running destroyAndReload.selfDestruct is created.
 */
using UnityEngine;
using JALVIBEX.ConsoleManagers.User;

public class userSignOutHandler : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
		ConsoleUserManager.Instance.OnConsoleUserSignedOut += ConsoleUserManager_Instance_OnConsoleUserSignedOut;
	}

	private void OnDestroy()
	{
		if( null != ConsoleUserManager.Instance )
		{
			ConsoleUserManager.Instance.OnConsoleUserSignedOut -= ConsoleUserManager_Instance_OnConsoleUserSignedOut;
		}
	}

	private void ConsoleUserManager_Instance_OnConsoleUserSignedOut( IConsoleUser a_SignedOutUser )
	{
		if( null == ConsoleUserManager.Instance.PrimaryUser )
		{
			mainMenuUserUI l_UI = FindObjectOfType<mainMenuUserUI>();
			if ((  null != l_UI ) && ( l_UI.gameObject.activeSelf ) )
			{
				l_UI.HandleConsoleUserSignedOut();
			}
			else
			{
				mainMenuUserUI.m_MustShowUserSignedOut = true;
				GameObject l_SelfDestructGO = new GameObject();
				destroyAndReload l_SelfDestructScript = l_SelfDestructGO.AddComponent<destroyAndReload>();
				l_SelfDestructScript.selfDestruct();
			}
		}
	}
}
