using UnityEngine;

/// <summary>
/// The main menu's user panel: it shows the signed-out message when the primary user signs out,
/// at once or when the menu opens after the game was sent back to it.
/// </summary>
public class mainMenuUserUI : MonoBehaviour
{
	public static bool m_MustShowUserSignedOut;

	public GameObject m_SignedOutMessage;

	private void OnEnable()
	{
		if( m_MustShowUserSignedOut )
		{
			m_MustShowUserSignedOut = false;
			HandleConsoleUserSignedOut();
		}
	}

	public void HandleConsoleUserSignedOut()
	{
		m_SignedOutMessage.SetActive( true );
	}
}
