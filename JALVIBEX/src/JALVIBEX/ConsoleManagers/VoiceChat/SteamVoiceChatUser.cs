/*
 * Wraps one Steam ID for the voice chat interface. It holds no state of its own and answers
 * talking and mute queries by asking the module with the ID's decimal string, the key under which
 * the module stores received packets and mutes.
 */
using UnityEngine;
using Steamworks;

namespace JALVIBEX.ConsoleManagers.VoiceChat
{
	public class SteamVoiceChatUser : JALVIBEX.ConsoleManagers.VoiceChat.IVoiceChatUser 
	{
		private CSteamID m_SteamIDPlayer;
		private SteamVoiceChatModule m_SteamVoiceChatModule = null;

		public SteamVoiceChatUser (CSteamID a_SteamIDPlayer, SteamVoiceChatModule a_SteamVoiceChatModule)
		{
			m_SteamIDPlayer = a_SteamIDPlayer;
			m_SteamVoiceChatModule = a_SteamVoiceChatModule;
		}

		public CSteamID SteamIDPlayer
		{
			get {return m_SteamIDPlayer;}
		}
		public string UserUniqueID
		{
			get 
			{
				return SteamIDPlayer.m_SteamID.ToString();
			}
		}

		public bool IsPlayerTalking
		{
			get
			{
				float l_LastReceivedTime = m_SteamVoiceChatModule.GetLastTimeTalkingForPlayer (UserUniqueID);

				if(l_LastReceivedTime >= 0.0f)	// Ensures that at least one packet has been received.
				{
					// Talking means a packet arrived within the last second. For example, a last
					// packet at 10.2 seen at 11.0 gives 0.8, so true; seen at 11.5 it gives false.
					if((Time.realtimeSinceStartup - l_LastReceivedTime) <= 1.0f)	// Checks to see if the time of last received packet is < maxTimeTillPlayerIsConsideredNotTalking
					{
						return true;
					}
				}

				return false;
			}
		}

		public bool IsPlayerMuted
		{
			get{return m_SteamVoiceChatModule.GetIsPlayerMuted (UserUniqueID);}
		}

		public void ToggleMutePlayer ()
		{
			m_SteamVoiceChatModule.SetIsPlayerMuted (UserUniqueID, !IsPlayerMuted);
		}

		public bool HasPlayerPushedToTalk
		{
			// Setting this on any user sets the module's single push-to-talk flag.
			set{m_SteamVoiceChatModule.SetHasPushedToTalk (value);}
		}
	}
}
