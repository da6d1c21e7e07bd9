using UnityEngine;
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.MPSession;

namespace JALVIBEX.ConsoleManagers.VoiceChat 
{
	public class VoiceChatManager : ModularManagerBase <VoiceChatManager, IVoiceChatModule> 
	{
		private IVoiceChatModule m_PrimaryVoiceChatModule = null;

		private IVoiceChatModule PrimaryVoiceChatModule
		{
			get 
			{
				if(m_PrimaryVoiceChatModule == null && m_ModulesList.Count > 0)
				{
					m_PrimaryVoiceChatModule = m_ModulesList[0];
				}

				return m_PrimaryVoiceChatModule;
			}
		}





		public float m_LastDBLevel {get;set;}
		public float m_OpenMicMinimumPercentage {get;set;}





		//_______________
		protected override void Awake ()
		{
			base.Awake();

			MonoBehaviourSingletonPersistent<RootConsoleManager>.Instance.RegisterModularManagerForAutoInitialisation(this);
		}

		//_____________________________________________________________________________________________________________________________
		protected override IVoiceChatModule GetModuleForPlatform (SupportedModulePlatforms a_Platform)
		{
			switch(a_Platform)
			{
			#if STEAMWORKS_NET || ENABLE_STEAMWORKS
			case SupportedModulePlatforms.Steam:
				{
					return new SteamVoiceChatModule();
				}
			#endif
			}

			return base.GetModuleForPlatform (a_Platform);
		}

		//_______________________________
		public override void Initialise ()
		{
			base.Initialise ();

			if(MonoBehaviourSingletonPersistent<MultiplayerSessionManager>.Instance != null)
			{
				MonoBehaviourSingletonPersistent<MultiplayerSessionManager>.Instance.OnMultiplayerSessionChanged -= MultiplayerSessionManager_OnMultiplayerSessionChanged;
				MonoBehaviourSingletonPersistent<MultiplayerSessionManager>.Instance.OnMultiplayerSessionChanged += MultiplayerSessionManager_OnMultiplayerSessionChanged;
			}
		}


		//_________
		private void Update ()
		{
			for (int i = 0; i < m_ModulesList.Count; i++)
			{
				m_ModulesList[i].UpdateLoop();
			}
		}

		//_____________________________________________________________________________________________________________________________
		public void RefreshMultiplayerSession (JALVIBEX.ConsoleManagers.MPSession.IMultiplayerSession a_MultiplayerSession)
		{
			MultiplayerSessionManager_OnMultiplayerSessionChanged (a_MultiplayerSession);
		}

		//____________________________________________________________________________________________________________________________________________
		private void MultiplayerSessionManager_OnMultiplayerSessionChanged (JALVIBEX.ConsoleManagers.MPSession.IMultiplayerSession a_MultiplayerSession)
		{
			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.MultiplayerSessionUpdated (a_MultiplayerSession);
			}
		}







		//______________________________
		public bool IsVoiceChatPossible ()
		{
			if(PrimaryVoiceChatModule != null)
				return true;

			return false;
		}

		//________________________________________________________
		public void StartVoiceChat (System.Action a_OnVoiceChatStarted = null)
		{
			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.StartVoiceChat (a_OnVoiceChatStarted);
			}
			else
			{
				if(a_OnVoiceChatStarted != null)
				{
					a_OnVoiceChatStarted();
				}
			}
		}

		//_____________________
		public void EndVoiceChat ()
		{
			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.EndVoiceChat();
			}
		}

		//___________________________________________________________________________________
		public List<IVoiceChatUser> GetVoiceChatUsers ()
		{
			if(PrimaryVoiceChatModule != null)
			{
				return PrimaryVoiceChatModule.GetVoiceChatUsers();
			}

			return null;
		}

		//_____________________________________________________________________________________________________________________________________________________________________
		public void AddUserToChatChannel (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, int a_ChatChannel, System.Action a_OnUserAddedCallback = null)
		{
			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.AddUserToChatChannel (a_ConsoleUser, a_ChatChannel, a_OnUserAddedCallback);
			}
			else
			{
				if(a_OnUserAddedCallback != null)
				{
					a_OnUserAddedCallback();
				}
			}
		}

		//_______________________________________________________________________________________________________
		public void RemoveUserFromChatChannel (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, int a_ChatChannel, System.Action a_OnUserRemovedCallback = null)
		{

			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.RemoveUserFromChatChannel (a_ConsoleUser, a_ChatChannel, a_OnUserRemovedCallback);
			}
			else
			{
				if(a_OnUserRemovedCallback != null)
				{
					a_OnUserRemovedCallback();
				}
			}
		}

		//_____________________________________________________________________________________________________________________________________________
		public void RemoveUserFromAllChatChannels (JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, System.Action<List<int>> a_OnUserRemovedCallback)
		{
			if(PrimaryVoiceChatModule != null)
			{
				PrimaryVoiceChatModule.RemoveUserFromAllChatChannels (a_ConsoleUser, a_OnUserRemovedCallback);
			}
		}

		//_______________________________________________________________
		public void AddAllLocallySignedInUsersToChatClient (int a_ChatChannel)
		{
			List<JALVIBEX.ConsoleManagers.User.IConsoleUser> l_AllSignedInUsers = MonoBehaviourSingletonPersistent<JALVIBEX.ConsoleManagers.User.ConsoleUserManager>.Instance.AllUsers;
			for (int i = 0; i < l_AllSignedInUsers.Count; i++)
			{
				AddUserToChatChannel (l_AllSignedInUsers[i], a_ChatChannel);
			}
		}
	}
}
