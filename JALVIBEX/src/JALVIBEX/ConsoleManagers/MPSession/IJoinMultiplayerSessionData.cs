/*
 * Two join descriptors: one that finds a session by its ID string, and one that only marks the
 * join as coming from a game invite.
 */
namespace JALVIBEX.ConsoleManagers.MPSession
{
    #region IJoinMultiplayerSessionData and associated classes ...
    /// <summary>
    /// The Steam module uses SessionID as the value of its lobby-list search filter.
    /// </summary>
    public class GenericJoinMultiplayerSessionData : IJoinMultiplayerSessionData
    {
        public readonly string SessionID;

        public GenericJoinMultiplayerSessionData(string a_SessionID)
        {
            SessionID = a_SessionID;
        }

        public bool IsFromAGameInvite
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Carries no session data; the Steam module has no branch for it and reports SUCCESS with a
    /// null session.
    /// </summary>
    public class EditorCheatInviteMultiplayerSessionData : IJoinMultiplayerSessionData
    {
        public bool IsFromAGameInvite
        {
            get
            {
                return true;
            }
        }
    }
    #endregion
}
