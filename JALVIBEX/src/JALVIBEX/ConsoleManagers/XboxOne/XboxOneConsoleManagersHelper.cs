/*
 * Persistent singleton that exposes inspector-set Xbox One settings: two session template names,
 * defaulting to the strings shown, and the text of an events manifest asset.
 */
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.XboxOne
{
	public class XboxOneConsoleManagersHelper : MonoBehaviourSingletonPersistent<XboxOneConsoleManagersHelper> 
	{
		[SerializeField] private TextAsset m_XboxOneEventsManifest = null;

		[SerializeField] private string m_SessionTemplateName_PrivateGame = "MultiplayerGame";		// This is the name of the Match Template that has the 'PrivateSession' attribute.
		public string SessionTemplateName_PrivateGame {get{return m_SessionTemplateName_PrivateGame;}}


		[SerializeField] private string m_SessionTemplateName_InviteOnlyGame = "MultiplayerGameInviteOnly";
		public string SessionTemplateName_InviteOnlyGame {get{return m_SessionTemplateName_InviteOnlyGame;}}




		//___________________________________
		public string EventsManifestString
		{
			get
			{
				if(m_XboxOneEventsManifest != null)
				{
					return m_XboxOneEventsManifest.text;
				}
				Debug.LogError("Xbox One Events Manifest not hooked up in the inspector! This should point to the <b>*.man</b> file in the project.\n<i>e.g. Events-BLFS.0-66A71346.man</i>");

				// Returns an empty string rather than null when no asset is assigned, after
				// logging an error.
				return string.Empty;
			}
		}
	}
}
