/*
 * Maps the game's multiplayer sessions onto Steam lobbies through Steamworks.NET. Initialise must
 * run first: it finds the MultiplayerSessionManager on the given object, registers the Steam
 * callback and call results, and scans the command line for a lobby to join. Creating stores the
 * request, asks Steam for a lobby whose type follows the visibility, and on the result writes the
 * session ID and custom properties as lobby data, sets the manager's current session and answers
 * the caller. Joining either enters an invited lobby directly or searches lobbies by session ID
 * and enters the first match, both paths ending in OnLobbyEnter. One pending create and one
 * pending join are tracked at a time.
 */
using System.Collections.Generic;
using System.Linq;
using JALVIBEX.ConsoleManagers.User;
using Steamworks;
using System;
using UnityEngine;


namespace JALVIBEX.ConsoleManagers.MPSession
{
    /// <summary>
    /// A module that handles Multiplayer Session stuff on Steam.
    /// </summary>
    public class SteamMultiplayerSessionModule : IMultiplayerSessionModule
    {
        private MultiplayerSessionManager m_MultiplayerSessionManager;

        /// <summary>
        /// Held in a field so the Steam registration made in Initialise lasts as long as the
        /// module.
        /// </summary>
        protected Callback<GameLobbyJoinRequested_t> m_GameLobbyJoinRequested;

        /// <summary>
        /// Each call result routes a Steam asynchronous result back to its handler once Set is
        /// given the call handle.
        /// </summary>
        private CallResult<LobbyEnter_t> OnLobbyEnterCallResult;
        private CallResult<LobbyMatchList_t> OnLobbyMatchListCallResult;
        private CallResult<LobbyCreated_t> OnLobbyCreatedCallResult;

        private struct JoinExistingMultiplayerSessionData
        {
            public Action<MultiplayerSessionErrorStatus, IMultiplayerSession> m_Callback;

            public JoinExistingMultiplayerSessionData(Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
            {
                m_Callback = a_Callback;
            }
        }
        /// <summary>
        /// Holds the callback of the latest join request; a new join before the lobby result
        /// arrives replaces the callback that OnLobbyEnter will invoke.
        /// </summary>
        private JoinExistingMultiplayerSessionData m_JoinExistingMultiplayerSessionData;

        private struct CreateNewMultiplayerSessionData
        {
            /// <summary>
            /// Lobby data key for the session ID, used by OnLobbyCreated and the lobby search.
            /// SteamMultiplayerSession skips the same literal, so the two must stay the same.
            /// </summary>
            public const string STEAM_SESSION_ID_KEY = "!Steam_SessionID";

            public string m_SessionID;
            public List<KeyValuePair<string, string>> m_CustomProperties;
            public Action<MultiplayerSessionErrorStatus, IMultiplayerSession> m_Callback;

            public CreateNewMultiplayerSessionData(string a_SessionID, List<KeyValuePair<string, string>> a_CustomProperties, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
            {
                m_SessionID = a_SessionID;
                m_CustomProperties = a_CustomProperties;
                m_Callback = a_Callback;
            }
        }
        /// <summary>
        /// Holds the latest create request for OnLobbyCreated; a second create before the first
        /// result arrives replaces it.
        /// </summary>
        private CreateNewMultiplayerSessionData m_CreateNewMultiplayerSessionData;

        public void Initialise(MonoBehaviour a_MultiplayerSessionManagerMB)
        {
            // The MonoBehaviour passed in must carry a MultiplayerSessionManager component; all
            // later session updates and invite hand-offs go through this reference.
            m_MultiplayerSessionManager = a_MultiplayerSessionManagerMB.GetComponent<MultiplayerSessionManager>();

            m_GameLobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(OnGameLobbyJoinRequested);

            OnLobbyEnterCallResult = CallResult<LobbyEnter_t>.Create(OnLobbyEnter);
            OnLobbyMatchListCallResult = CallResult<LobbyMatchList_t>.Create(OnLobbyMatchList);
            OnLobbyCreatedCallResult = CallResult<LobbyCreated_t>.Create(OnLobbyCreated);

            //Check for the command line argument of "+connect_lobby lobbyID"	
            //which is added when someone clicks "Join Game" in Steam
            string[] args = Environment.GetCommandLineArgs();
            // Each "+connect_lobby" followed by a number becomes an invite for that lobby, handed
            // to the manager, which holds it until the game is ready for invite events. For
            // example, the arguments "+connect_lobby 12345" give a lobby ID of 12345; a
            // non-numeric next argument, or the flag as the last argument, only logs an error.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "+connect_lobby")
                {
                    if (args.Length > i + 1)
                    {
                        string joinToLobby = args[i + 1];
                        ulong secondArgument = 0;
                        if (ulong.TryParse(joinToLobby, out secondArgument))
                        {
                            SteamInviteJoinMultiplayerSessionData inviteJoinData = new SteamInviteJoinMultiplayerSessionData((CSteamID)secondArgument);
                            m_MultiplayerSessionManager.OnAcceptedJoinMultiplayerSessionInvite(inviteJoinData);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Failed to parse a long value from the lobby ID string of [" + joinToLobby + "]...");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Got command line arg of [" + args[i] + "], but its at the end of the list!");
                    }
                }
            }
        }

        public void Shutdown()
        {
        }

        public void CreateNewMultiplayerSession(IConsoleUser a_ConsoleUser, MultiplayerSessionVisibility a_Visibility, string a_SessionID, int a_NumPlayers, List<KeyValuePair<string, string>> a_CustomProperties, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            try
            {
                m_CreateNewMultiplayerSessionData = new CreateNewMultiplayerSessionData(a_SessionID, a_CustomProperties, a_Callback);

                // Friends maps to a friends-only lobby, Invisible to an invisible one, and any
                // other visibility to a private lobby; a_NumPlayers is passed as the lobby's
                // member limit.
                if (a_Visibility == MultiplayerSessionVisibility.Friends)
                {
                    SteamAPICall_t call = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypeFriendsOnly, a_NumPlayers);
                    OnLobbyCreatedCallResult.Set(call);
                }
                else if (a_Visibility == MultiplayerSessionVisibility.Invisible)
                {
                    SteamAPICall_t call = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypeInvisible, a_NumPlayers);
                    OnLobbyCreatedCallResult.Set(call);
                }
                else
                {
                    SteamAPICall_t call = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePrivate, a_NumPlayers);
                    OnLobbyCreatedCallResult.Set(call);
                }
            }
            catch (Exception)
            {
                // Any exception thrown while starting the request becomes UNKNOWN_ERROR with a
                // null session, delivered synchronously.
                if (a_Callback != null)
                {
                    a_Callback(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, null);
                }
            }
        }

        /// <summary>
        /// A failed creation sets no session and reports UNKNOWN_ERROR.
        /// </summary>
        private void OnLobbyCreated(LobbyCreated_t a_Callback, bool a_IOFailure)
        {
            if (a_IOFailure || a_Callback.m_eResult != EResult.k_EResultOK)
            {
                if (m_CreateNewMultiplayerSessionData.m_Callback != null)
                {
                    m_CreateNewMultiplayerSessionData.m_Callback(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, null);
                }
                return;
            }

            CSteamID lobbyID = new CSteamID(a_Callback.m_ulSteamIDLobby);
            // The session ID is stored under STEAM_SESSION_ID_KEY, which is the key
            // JoinExistingMultiplayerSession filters on when searching by session ID.
            SteamMatchmaking.SetLobbyData(lobbyID, CreateNewMultiplayerSessionData.STEAM_SESSION_ID_KEY, m_CreateNewMultiplayerSessionData.m_SessionID);

            // The stored custom properties list must be non-null here. Each key and value gets a
            // leading '!', so a pair (mode, ctf) is stored as key "!mode" with value "!ctf".
            for (int i = 0; i < m_CreateNewMultiplayerSessionData.m_CustomProperties.Count; i++)
            {
                var lobbyDataKey = '!' + m_CreateNewMultiplayerSessionData.m_CustomProperties[i].Key;
                var lobbyDataValue = '!' + m_CreateNewMultiplayerSessionData.m_CustomProperties[i].Value;

                SteamMatchmaking.SetLobbyData(lobbyID, lobbyDataKey, lobbyDataValue);
            }

            SteamMultiplayerSession newMPSession = new SteamMultiplayerSession(lobbyID);
            // The manager's session is set before the caller's callback runs, so
            // OnMultiplayerSessionChanged listeners see the new session first.
            m_MultiplayerSessionManager.CurrentMultiplayerSession = newMPSession;

            if (m_CreateNewMultiplayerSessionData.m_Callback != null)
            {
                m_CreateNewMultiplayerSessionData.m_Callback(MultiplayerSessionErrorStatus.SUCCESS, newMPSession);
            }
        }

        public void JoinExistingMultiplayerSession(IConsoleUser a_ConsoleUser, IJoinMultiplayerSessionData a_JoinSessionData, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            try
            {
                // The callback is stored before branching so both the direct join and the search
                // path can reach it from OnLobbyEnter or OnLobbyMatchList.
                m_JoinExistingMultiplayerSessionData = new JoinExistingMultiplayerSessionData(a_Callback);

                //Joining a session via an invite...
                if (a_JoinSessionData is SteamInviteJoinMultiplayerSessionData)
                {
                    SteamInviteJoinMultiplayerSessionData inviteJoinData = a_JoinSessionData as SteamInviteJoinMultiplayerSessionData;
                    SteamAPICall_t call = SteamMatchmaking.JoinLobby(inviteJoinData.m_SteamIDLobby);
                    OnLobbyEnterCallResult.Set(call);
                }
                //Finding the first session that matches the parts of our advanced search (ie session ID)
                else if (a_JoinSessionData is GenericJoinMultiplayerSessionData)
                {
                    GenericJoinMultiplayerSessionData genericData = a_JoinSessionData as GenericJoinMultiplayerSessionData;
                    // The filter keeps only lobbies whose session ID data equals the requested ID
                    // exactly, and applies to the RequestLobbyList call that follows.
                    SteamMatchmaking.AddRequestLobbyListStringFilter(CreateNewMultiplayerSessionData.STEAM_SESSION_ID_KEY, genericData.SessionID, ELobbyComparison.k_ELobbyComparisonEqual);
                    SteamAPICall_t call = SteamMatchmaking.RequestLobbyList();
                    OnLobbyMatchListCallResult.Set(call);
                }
                else
                {
                    // Any other descriptor type, such as EditorCheatInviteMultiplayerSessionData,
                    // makes no Steam call and reports SUCCESS with a null session.
                    if (a_Callback != null)
                    {
                        a_Callback(MultiplayerSessionErrorStatus.SUCCESS, null);
                    }
                }
            }
            catch (Exception)
            {
                if (a_Callback != null)
                {
                    a_Callback(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, null);
                }
            }
        }

        /// <summary>
        /// Final step of both join paths. Success needs no I/O failure, a Success enter response
        /// (compared as a uint because the callback stores it that way) and a valid lobby ID; any
        /// other outcome clears the manager's current session and reports UNKNOWN_ERROR with a null
        /// session.
        /// </summary>
        private void OnLobbyEnter(LobbyEnter_t a_Callback, bool a_IOFailure)
        {
            // lobby ID
            CSteamID lobbyID = new CSteamID(a_Callback.m_ulSteamIDLobby);

            //If we cant enter the lobby, it might not exist anymore, be full or be locked...
            if (!a_IOFailure && a_Callback.m_EChatRoomEnterResponse == (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess && lobbyID.IsValid() == true)
            {
                SteamMultiplayerSession newMPSession = new SteamMultiplayerSession(lobbyID);
                m_MultiplayerSessionManager.CurrentMultiplayerSession = newMPSession;

                if (m_JoinExistingMultiplayerSessionData.m_Callback != null)
                {
                    m_JoinExistingMultiplayerSessionData.m_Callback(MultiplayerSessionErrorStatus.SUCCESS, newMPSession);
                }
            }
            else
            {
                m_MultiplayerSessionManager.CurrentMultiplayerSession = null;
                
                if (m_JoinExistingMultiplayerSessionData.m_Callback != null)
                {
                    m_JoinExistingMultiplayerSessionData.m_Callback(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, null);
                }
            }
        }

        private void OnLobbyMatchList(LobbyMatchList_t a_Callback, bool a_IOFailure)
        {
            // Zero matches report UNKNOWN_ERROR; otherwise the first lobby in Steam's result list
            // is joined, and its outcome arrives through OnLobbyEnter with the same stored
            // callback.
            if (a_Callback.m_nLobbiesMatching == 0)
            {
                if (m_JoinExistingMultiplayerSessionData.m_Callback != null)
                {
                    m_JoinExistingMultiplayerSessionData.m_Callback(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, null);
                }
            }
            else
            {
                CSteamID lobbyID = SteamMatchmaking.GetLobbyByIndex(0);
                SteamAPICall_t call = SteamMatchmaking.JoinLobby(lobbyID);
                OnLobbyEnterCallResult.Set(call);
            }
        }

        public void InviteFriendsToSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_InviteMessage)
        {
            // Opens the Steam overlay's lobby invite dialog; the session and message arguments are
            // not passed to Steam.
            SteamFriends.ActivateGameOverlay("LobbyInvite");
        }

        public void ReserveSlotForUser(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_TargetUserUniqueID, Action<bool, string, string> a_SlotReservedCallback)
        {
            // Reports failure on every call, with no reservation ID, echoing the target user ID
            // back.
            if (a_SlotReservedCallback != null)
            {
                a_SlotReservedCallback(false, null, a_TargetUserUniqueID);
            }
        }

        public void ReceivedSlotReservationData(string a_ReservationID, string a_UserUniqueID)
        {
        }

        public void MultiplayerRoundStarted(IConsoleUser a_ConsoleUser, int a_GameplayMode)
        {
        }

        public void MultiplayerRoundEnded(IConsoleUser a_ConsoleUser)
        {
        }

        public void BecomeHost(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession)
        {
        }

        public void LeaveSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, System.Action<bool> a_Callback)
        {
            try
            {
                // Only a SteamMultiplayerSession leads to LeaveLobby, but the manager's current
                // session is cleared and true is reported for any session, including null.
                SteamMultiplayerSession steamSession = a_MultiplayerSession as SteamMultiplayerSession;
                if (steamSession != null)
                {
                    SteamMatchmaking.LeaveLobby(steamSession.SteamIDLobby);
                }

                m_MultiplayerSessionManager.CurrentMultiplayerSession = null;

                if (a_Callback != null)
                {
                    a_Callback(true);
                }
            }
            catch (System.Exception)
            {
                // Any exception in the block above reports false.
                if (a_Callback != null)
                {
                    a_Callback(false);
                }
            }
        }

        public void MakeSessionHiddenFromFriends(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession)
        {
            try
            {
                SteamMultiplayerSession steamSession = a_MultiplayerSession as SteamMultiplayerSession;
                if (steamSession != null)
                {
                    // Marks the lobby as not joinable; exceptions are swallowed, so the caller
                    // gets no sign of failure.
                    SteamMatchmaking.SetLobbyJoinable(steamSession.SteamIDLobby, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raised by Steam when the user accepts a lobby invite or joins a friend's lobby while the
        /// game runs; as with the command-line path, the invite goes through the manager's
        /// buffering.
        /// </summary>
        private void OnGameLobbyJoinRequested(GameLobbyJoinRequested_t a_Callback)
        {
            SteamInviteJoinMultiplayerSessionData inviteJoinData = new SteamInviteJoinMultiplayerSessionData(a_Callback.m_steamIDLobby);
            m_MultiplayerSessionManager.OnAcceptedJoinMultiplayerSessionInvite(inviteJoinData);
        }
    }
}
