/*
 * Fronts multiplayer session work and forwards each call to one platform module, the first in its
 * module list. When no module exists, leave, create and join answer at once with a failure (false
 * or NO_MODULE), and the other calls do nothing. The manager also holds the current session, which
 * modules set and whose changes raise OnMultiplayerSessionChanged. An invite accepted before the
 * game calls ReadyForGameInviteEvents is held and replayed at that call.
 */
using System;
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.GamePresence;
using JALVIBEX.ConsoleManagers.User;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.MPSession
{
    /// <summary>
    /// A console manager that handles the various functions in the Multiplayer Session space
    /// across all supported platforms.
    /// </summary>
    public class MultiplayerSessionManager : ModularManagerBase<MultiplayerSessionManager, IMultiplayerSessionModule>
    {
        public event Action<IMultiplayerSession> OnMultiplayerSessionChanged;
        public event Action<IJoinMultiplayerSessionData> OnJoinMultiplayerFromInvite;

        public const int MULTIPLAYER_SESSION_RESERVATION_HIDDEN_CHAT_MESSAGE_ID = 99;

        private IMultiplayerSessionModule m_PrimaryMultiplayerSessionModule;
        /// <summary>
        /// Picks the first module in the list on first use and then keeps it; while the list is
        /// empty it returns null and tries again on the next access.
        /// </summary>
        private IMultiplayerSessionModule PrimaryMultiplayerSessionModule
        {
            get
            {
                if (m_PrimaryMultiplayerSessionModule == null
                    && m_ModulesList.Count > 0)
                {
                    m_PrimaryMultiplayerSessionModule = m_ModulesList[0];
                }
                return m_PrimaryMultiplayerSessionModule;
            }
        }

        /// <summary>
        /// False until ReadyForGameInviteEvents runs; while false, accepted invites are stored in
        /// the next field instead of raised.
        /// </summary>
        private bool m_ReadyToFireJoinMultiplayerFromInviteEvent;
        private IJoinMultiplayerSessionData m_CachedJoinMultiplayerSessionDataFromInvite;

        private IMultiplayerSession m_CurrentMultiplayerSession = null;
        public IMultiplayerSession CurrentMultiplayerSession
        {
            get
            {
                return m_CurrentMultiplayerSession;
            }
            // Every assignment logs and raises OnMultiplayerSessionChanged, even when the new
            // value equals the old one or is null.
            set
            {
                m_CurrentMultiplayerSession = value;

                Debug.LogError("Setting current multiplayer session: " + ((value != null) ? value.ToString() : "NULL"));

                if (OnMultiplayerSessionChanged != null)
                {
                    OnMultiplayerSessionChanged(m_CurrentMultiplayerSession);
                }
            }
        }

        private IJoinMultiplayerSessionData m_LastJoinedMultiplayerSessionData = null;
        /// <summary>
        /// Stores the last multiplayer session data we connected to.
        /// This is useful in the case where the game abruptly leaves the session (ie by having
        /// the persistent host disappear) and we need to rejoin it ourselves.
        /// </summary>
        public IJoinMultiplayerSessionData LastJoinedMultiplayerSessionData
        {
            get
            {
                return m_LastJoinedMultiplayerSessionData;
            }
            private set
            {
                m_LastJoinedMultiplayerSessionData = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            RootConsoleManager.Instance.RegisterModularManagerForAutoInitialisation(this);
        }

        /// <summary>
        /// Only Steam gets a real module; the editor, each console platform listed and any other
        /// value fall through to the no-op editor module.
        /// </summary>
        protected override IMultiplayerSessionModule GetModuleForPlatform(SupportedModulePlatforms a_Platform)
        {
            switch (a_Platform)
            {
                case SupportedModulePlatforms.Steam:
                    return new SteamMultiplayerSessionModule();

                case SupportedModulePlatforms.Editor:
                case SupportedModulePlatforms.XboxOne:
                case SupportedModulePlatforms.PS4:
                case SupportedModulePlatforms.WiiU:
                case SupportedModulePlatforms.GooglePlay:
                default:
                    return new EditorMultiplayerSessionModule();
            }
        }

        /// <summary>
        /// Does its work only on the first call. A cached invite is replayed through
        /// OnAcceptedJoinMultiplayerSessionInvite, which now raises the event if any listener is
        /// attached, because the flag is set before the replay; the cache is cleared afterwards.
        /// </summary>
        public void ReadyForGameInviteEvents()
        {
            if (m_ReadyToFireJoinMultiplayerFromInviteEvent == false)
            {
                m_ReadyToFireJoinMultiplayerFromInviteEvent = true;
                if (m_CachedJoinMultiplayerSessionDataFromInvite != null)
                {
                    OnAcceptedJoinMultiplayerSessionInvite(m_CachedJoinMultiplayerSessionDataFromInvite);
                    m_CachedJoinMultiplayerSessionDataFromInvite = null;
                }
            }
        }

        /// <summary>
        /// Before readiness only the latest invite is kept, since a second invite overwrites the
        /// first. A null descriptor is cached as null, so ReadyForGameInviteEvents later has
        /// nothing to replay.
        /// </summary>
        public void OnAcceptedJoinMultiplayerSessionInvite(IJoinMultiplayerSessionData a_JoinSessionData)
        {
            Debug.Log("Accepted join multiplayer session. Firing event. IJoinMultiplayerSessionData = " + ((a_JoinSessionData != null) ? a_JoinSessionData.GetType().ToString() : "NULL") );
            if (m_ReadyToFireJoinMultiplayerFromInviteEvent == true)
            {
                if (OnJoinMultiplayerFromInvite != null)
                {
                    OnJoinMultiplayerFromInvite(a_JoinSessionData);
                }
            }
            else
            {
                m_CachedJoinMultiplayerSessionDataFromInvite = a_JoinSessionData;
            }
        }

        /// <summary>
        /// Without a module the callback gets false at once; with one, the module decides when and
        /// with what value the callback runs.
        /// </summary>
        public void LeaveSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, Action<bool> a_Callback)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.LeaveSession(a_ConsoleUser, a_MultiplayerSession, a_Callback);
            }
            else if (a_Callback != null)
            {
                a_Callback(false);
            }
        }

        /// <summary>
        /// Round start and end notices are forwarded only; without a module they are dropped
        /// silently.
        /// </summary>
        public void MultiplayerRoundStarted(IConsoleUser a_ConsoleUser, int a_GameplayMode)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.MultiplayerRoundStarted(a_ConsoleUser, a_GameplayMode);
            }
        }

        public void MultiplayerRoundEnded(IConsoleUser a_ConsoleUser)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.MultiplayerRoundEnded(a_ConsoleUser);
            }
        }

        /// <summary>
        /// NO_MODULE with a null session is reported only when no module exists; otherwise the
        /// status comes from the module.
        /// </summary>
        public void CreateNewMultiplayerSession(IConsoleUser a_ConsoleUser, MultiplayerSessionVisibility a_Visibility, string a_SessionID, int a_NumPlayers, List<KeyValuePair<string, string>> a_CustomProperties, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.CreateNewMultiplayerSession(a_ConsoleUser, a_Visibility, a_SessionID, a_NumPlayers, a_CustomProperties, a_Callback);
            }
            else if (a_Callback != null)
            {
                a_Callback(MultiplayerSessionErrorStatus.NO_MODULE, null);
            }
        }

        public void BecomeHost(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.BecomeHost(a_ConsoleUser, a_MultiplayerSession);
            }
        }

        public void JoinExistingMultiplayerSession(IConsoleUser a_ConsoleUser, IJoinMultiplayerSessionData a_JoinSessionData, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            // Recorded before the module check, so the descriptor is stored even when the join
            // then fails or no module exists.
            LastJoinedMultiplayerSessionData = a_JoinSessionData;

            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.JoinExistingMultiplayerSession(a_ConsoleUser, a_JoinSessionData, a_Callback);
            }
            else if (a_Callback != null)
            {
                a_Callback(MultiplayerSessionErrorStatus.NO_MODULE, null);
            }
        }

        public void InviteFriendsToSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_InviteMessage)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.InviteFriendsToSession(a_ConsoleUser, a_MultiplayerSession, a_InviteMessage);
            }
        }

        /// <summary>
        /// With no module the slot callback is never invoked, unlike in LeaveSession,
        /// CreateNewMultiplayerSession and JoinExistingMultiplayerSession.
        /// </summary>
        public void ReserveSlotForUser(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_TargetUserUniqueID, Action<bool, string, string> a_SlotReservedCallback)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.ReserveSlotForUser(a_ConsoleUser, a_MultiplayerSession, a_TargetUserUniqueID, a_SlotReservedCallback);
            }
        }

        /// <summary>
        /// Forwards only when the target ID equals the UserUniqueID of ConsoleUserManager's last
        /// valid primary user; data for any other user, or when there is no such user, is dropped.
        /// </summary>
        public void ReceivedSlotReservationData(string a_ReservationId, string a_TargetUserUniqueID)
        {
            if (PrimaryMultiplayerSessionModule != null && ConsoleUserManager.Instance != null && ConsoleUserManager.Instance.LastValidPrimaryUser != null && ConsoleUserManager.Instance.LastValidPrimaryUser.UserUniqueID == a_TargetUserUniqueID)
            {
                PrimaryMultiplayerSessionModule.ReceivedSlotReservationData(a_ReservationId, a_TargetUserUniqueID);
            }
        }

        public void MakeSessionHiddenFromFriends(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession)
        {
            if (PrimaryMultiplayerSessionModule != null)
            {
                PrimaryMultiplayerSessionModule.MakeSessionHiddenFromFriends(a_ConsoleUser, a_MultiplayerSession);
            }
        }
    }
}
