/*
 * Implements every multiplayer session operation as a no-op that answers at once: callbacks fire
 * synchronously before the method returns, creating or joining reports SUCCESS with a null
 * session, slot reservation reports failure, and leaving reports success.
 * MultiplayerSessionManager picks this module for the editor and every platform other than Steam.
 */
using System;
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.User;
using UnityEngine;

namespace JALVIBEX.ConsoleManagers.MPSession
{
    /// <summary>
    /// A MP session module useful for editor testing, and one that just does dummy calls for platforms
    /// that don't support them.
    /// </summary>
    public class EditorMultiplayerSessionModule : IMultiplayerSessionModule
    {
        public void Initialise(MonoBehaviour a_MultiplayerSessionManagerMB)
        {
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Callers must accept a SUCCESS status paired with a null session, since no session object
        /// is ever made here.
        /// </summary>
        public void CreateNewMultiplayerSession(IConsoleUser a_ConsoleUser, MultiplayerSessionVisibility a_Visibility, string a_SessionID, int a_NumPlayers, List<KeyValuePair<string, string>> a_CustomProperties, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            if (a_Callback != null)
            {
                a_Callback(MultiplayerSessionErrorStatus.SUCCESS, null);
            }
        }

        public void JoinExistingMultiplayerSession(IConsoleUser a_ConsoleUser, IJoinMultiplayerSessionData a_JoinSessionData, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback)
        {
            if (a_Callback != null)
            {
                a_Callback(MultiplayerSessionErrorStatus.SUCCESS, null);
            }
        }

        public void InviteFriendsToSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_InviteMessage)
        {
        }

        /// <summary>
        /// Refuses every reservation, passing no reservation ID and echoing the target user ID back
        /// as the third argument.
        /// </summary>
        public void ReserveSlotForUser(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_TargetUserUniqueID, Action<bool, string, string> a_SlotReservedCallback)
        {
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

        /// <summary>
        /// Reports true although there is nothing to leave, and does not clear the manager's
        /// current session.
        /// </summary>
        public void LeaveSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, Action<bool> a_Callback)
        {
            if (a_Callback != null)
            {
                a_Callback(true);
            }
        }

        public void MakeSessionHiddenFromFriends(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession)
        {
        }
    }
}
