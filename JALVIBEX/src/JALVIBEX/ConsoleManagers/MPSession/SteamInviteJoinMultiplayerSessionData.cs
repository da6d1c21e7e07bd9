using Steamworks;

namespace JALVIBEX.ConsoleManagers.MPSession
{
    /// <summary>
    /// Joins the Steam lobby of a game invite, accepted in Steam or given on the command line.
    /// </summary>
    public class SteamInviteJoinMultiplayerSessionData : IJoinMultiplayerSessionData
    {
        public CSteamID m_SteamIDLobby;

        public SteamInviteJoinMultiplayerSessionData(CSteamID a_SteamIDLobby)
        {
            m_SteamIDLobby = a_SteamIDLobby;
        }

        public bool IsFromAGameInvite
        {
            get
            {
                return true;
            }
        }
    }
}
