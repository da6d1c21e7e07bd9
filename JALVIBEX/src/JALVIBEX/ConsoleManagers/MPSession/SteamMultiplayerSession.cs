using System.Collections.Generic;
using Steamworks;

namespace JALVIBEX.ConsoleManagers.MPSession
{
    /// <summary>
    /// A multiplayer session on Steam is a lobby: its users are the lobby's members, and its custom
    /// properties are the lobby data that SteamMultiplayerSessionModule stored with a '!' before
    /// both key and value (the session ID's entry is not one of them).
    /// </summary>
    public class SteamMultiplayerSession : IMultiplayerSession
    {
        private CSteamID m_SteamIDLobby;

        public SteamMultiplayerSession(CSteamID a_SteamIDLobby)
        {
            m_SteamIDLobby = a_SteamIDLobby;
        }

        public CSteamID SteamIDLobby
        {
            get
            {
                return m_SteamIDLobby;
            }
        }

        /// <summary>
        /// Read from Steam on each call, so it follows members joining and leaving.
        /// </summary>
        public List<IMultiplayerSessionUser> MultiplayerSessionUsers
        {
            get
            {
                List<IMultiplayerSessionUser> _Users = new List<IMultiplayerSessionUser>();
                int _NumMembers = SteamMatchmaking.GetNumLobbyMembers(m_SteamIDLobby);
                for (int i = 0; i < _NumMembers; i++)
                {
                    _Users.Add(new SteamMultiplayerSessionUser(SteamMatchmaking.GetLobbyMemberByIndex(m_SteamIDLobby, i)));
                }
                return _Users;
            }
        }

        public List<KeyValuePair<string, string>> GetCustomProperties()
        {
            List<KeyValuePair<string, string>> _CustomProperties = new List<KeyValuePair<string, string>>();
            int _NumLobbyData = SteamMatchmaking.GetLobbyDataCount(m_SteamIDLobby);
            for (int i = 0; i < _NumLobbyData; i++)
            {
                string _Key;
                string _Value;
                // Steam's limits for a lobby data key (255) and value (8192).
                if (SteamMatchmaking.GetLobbyDataByIndex(m_SteamIDLobby, i, out _Key, 256, out _Value, 8192) && _Key != "!Steam_SessionID")
                {
                    _CustomProperties.Add(new KeyValuePair<string, string>(_Key.Substring(1), _Value.Substring(1)));
                }
            }
            return _CustomProperties;
        }
    }

    /// <summary>
    /// A member of a Steam lobby.
    /// </summary>
    public class SteamMultiplayerSessionUser : IMultiplayerSessionUser
    {
        private CSteamID m_SteamIDPlayer;

        public SteamMultiplayerSessionUser(CSteamID a_SteamIDPlayer)
        {
            m_SteamIDPlayer = a_SteamIDPlayer;
        }

        public CSteamID SteamIDPlayer
        {
            get
            {
                return m_SteamIDPlayer;
            }
        }

        /// <summary>
        /// The decimal SteamID, as IConsoleUser.UserUniqueID gives it for a Steam user.
        /// </summary>
        public string UserUniqueID
        {
            get
            {
                return m_SteamIDPlayer.m_SteamID.ToString();
            }
        }

        public string UserDisplayName
        {
            get
            {
                return SteamFriends.GetFriendPersonaName(m_SteamIDPlayer);
            }
        }
    }
}
