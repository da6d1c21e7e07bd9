// Stand-in for Steam's SteamMatchmaking: the lobbies of this process, kept in memory, and the
// callback data they answer with. Calls act as SteamHost.CurrentUser. Every user of the process
// counts as every other's friend, so friends-only lobbies are found by RequestLobbyList too;
// private and invisible ones are never listed (they are joined by id). A lobby leaves the list when it is
// made unjoinable, and goes when its last member leaves.
using System.Collections.Generic;

namespace Steamworks
{
	public enum ELobbyType
	{
		k_ELobbyTypePrivate,
		k_ELobbyTypeFriendsOnly,
		k_ELobbyTypeInvisible,
	}

	public enum ELobbyComparison
	{
		k_ELobbyComparisonEqual,
	}

	public enum EChatRoomEnterResponse
	{
		k_EChatRoomEnterResponseSuccess = 1,
		k_EChatRoomEnterResponseDoesntExist,
		k_EChatRoomEnterResponseNotAllowed,
		k_EChatRoomEnterResponseFull,
	}

	public struct LobbyCreated_t
	{
		public EResult m_eResult;
		public ulong m_ulSteamIDLobby;
	}

	public struct LobbyEnter_t
	{
		public ulong m_ulSteamIDLobby;
		public uint m_EChatRoomEnterResponse;	// an EChatRoomEnterResponse
	}

	public struct LobbyMatchList_t
	{
		public uint m_nLobbiesMatching;
	}

	public struct GameLobbyJoinRequested_t
	{
		public CSteamID m_steamIDLobby;
		public CSteamID m_steamIDFriend;
	}

	public static class SteamMatchmaking
	{
		private class Lobby
		{
			public ELobbyType m_Type;
			public int m_MaxMembers;
			public bool m_Joinable = true;
			public List<CSteamID> m_Members = new List<CSteamID>();	// the first is the owner
			public Dictionary<string, string> m_Data = new Dictionary<string, string>();
		}

		// Lobby ids are chat-type Steam ids: universe 1, account type 8, the lobby instance flag.
		private const ulong LOBBY_ID_BASE = 0x0184000000000000UL;
		private static SortedDictionary<ulong, Lobby> m_Lobbies = new SortedDictionary<ulong, Lobby>();	// in the order made
		private static ulong m_LastLobbyNumber = 0;
		private static List<KeyValuePair<string, string>> m_ListFilters = new List<KeyValuePair<string, string>>();
		private static List<CSteamID> m_LastLobbyList = new List<CSteamID>();

		// Answers k_EResultNoConnection and a Nil lobby while SteamHost.Online is false.
		public static SteamAPICall_t CreateLobby(ELobbyType a_LobbyType, int a_MaxMembers)
		{
			if (!SteamHost.Online)
			{
				LobbyCreated_t _Failed = new LobbyCreated_t();
				_Failed.m_eResult = EResult.k_EResultNoConnection;
				return SteamAPI.Answer(_Failed);
			}
			CSteamID _LobbyID = new CSteamID(LOBBY_ID_BASE + ++m_LastLobbyNumber);
			Lobby _Lobby = new Lobby();
			_Lobby.m_Type = a_LobbyType;
			_Lobby.m_MaxMembers = a_MaxMembers;
			_Lobby.m_Members.Add(SteamHost.CurrentUser);
			m_Lobbies[_LobbyID.m_SteamID] = _Lobby;

			LobbyCreated_t _Created = new LobbyCreated_t();
			_Created.m_eResult = EResult.k_EResultOK;
			_Created.m_ulSteamIDLobby = _LobbyID.m_SteamID;
			SteamAPICall_t _Call = SteamAPI.Answer(_Created);
			SteamAPI.Post(Entered(_LobbyID, EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess));
			return _Call;
		}

		// Answered by LobbyEnter_t, as a call result and as a callback, with the lobby asked for and
		// the response (anything but k_EChatRoomEnterResponseSuccess is a failure).
		public static SteamAPICall_t JoinLobby(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby = Find(a_SteamIDLobby);
			EChatRoomEnterResponse _Response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
			if (_Lobby == null)
			{
				_Response = EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
			}
			else if (!_Lobby.m_Members.Contains(SteamHost.CurrentUser))
			{
				if (!_Lobby.m_Joinable)
				{
					_Response = EChatRoomEnterResponse.k_EChatRoomEnterResponseNotAllowed;
				}
				else if (_Lobby.m_Members.Count >= _Lobby.m_MaxMembers)
				{
					_Response = EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
				}
				else
				{
					_Lobby.m_Members.Add(SteamHost.CurrentUser);
				}
			}
			SteamAPI.Post(Entered(a_SteamIDLobby, _Response));
			return SteamAPI.Answer(Entered(a_SteamIDLobby, _Response));
		}

		private static LobbyEnter_t Entered(CSteamID a_SteamIDLobby, EChatRoomEnterResponse a_Response)
		{
			LobbyEnter_t _Enter = new LobbyEnter_t();
			_Enter.m_ulSteamIDLobby = a_SteamIDLobby.m_SteamID;
			_Enter.m_EChatRoomEnterResponse = (uint)a_Response;
			return _Enter;
		}

		public static void LeaveLobby(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby = Find(a_SteamIDLobby);
			if (_Lobby != null && _Lobby.m_Members.Remove(SteamHost.CurrentUser) && _Lobby.m_Members.Count == 0)
			{
				m_Lobbies.Remove(a_SteamIDLobby.m_SteamID);
			}
		}

		// Only the owner may change the lobby.
		public static bool SetLobbyData(CSteamID a_SteamIDLobby, string a_Key, string a_Value)
		{
			Lobby _Lobby = FindOwned(a_SteamIDLobby);
			if (_Lobby == null || a_Key == null || a_Value == null)
			{
				return false;
			}
			_Lobby.m_Data[a_Key] = a_Value;
			return true;
		}

		public static bool SetLobbyJoinable(CSteamID a_SteamIDLobby, bool a_LobbyJoinable)
		{
			Lobby _Lobby = FindOwned(a_SteamIDLobby);
			if (_Lobby == null)
			{
				return false;
			}
			_Lobby.m_Joinable = a_LobbyJoinable;
			return true;
		}

		public static int GetLobbyDataCount(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby = Find(a_SteamIDLobby);
			return _Lobby == null ? 0 : _Lobby.m_Data.Count;
		}

		// Key and value are cut to fit their buffer sizes, which count a closing zero as in C.
		public static bool GetLobbyDataByIndex(CSteamID a_SteamIDLobby, int a_LobbyData, out string a_Key, int a_KeyBufferSize, out string a_Value, int a_ValueBufferSize)
		{
			a_Key = a_Value = "";
			Lobby _Lobby = Find(a_SteamIDLobby);
			if (_Lobby == null || a_LobbyData < 0 || a_LobbyData >= _Lobby.m_Data.Count)
			{
				return false;
			}
			int _Index = 0;
			foreach (KeyValuePair<string, string> _Entry in _Lobby.m_Data)
			{
				if (_Index++ == a_LobbyData)
				{
					a_Key = Cut(_Entry.Key, a_KeyBufferSize);
					a_Value = Cut(_Entry.Value, a_ValueBufferSize);
				}
			}
			return true;
		}

		private static string Cut(string a_Text, int a_BufferSize)
		{
			return a_Text.Length < a_BufferSize ? a_Text : a_Text.Substring(0, System.Math.Max(0, a_BufferSize - 1));
		}

		// Members are known only to those in the lobby.
		public static int GetNumLobbyMembers(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby = Find(a_SteamIDLobby);
			return _Lobby != null && _Lobby.m_Members.Contains(SteamHost.CurrentUser) ? _Lobby.m_Members.Count : 0;
		}

		public static CSteamID GetLobbyMemberByIndex(CSteamID a_SteamIDLobby, int a_Member)
		{
			return a_Member >= 0 && a_Member < GetNumLobbyMembers(a_SteamIDLobby) ? Find(a_SteamIDLobby).m_Members[a_Member] : CSteamID.Nil;
		}

		// The filters hold for the next RequestLobbyList only.
		public static void AddRequestLobbyListStringFilter(string a_KeyToMatch, string a_ValueToMatch, ELobbyComparison a_ComparisonType)
		{
			m_ListFilters.Add(new KeyValuePair<string, string>(a_KeyToMatch, a_ValueToMatch));
		}

		// Lists the joinable friends-only lobbies whose data equal every filter (Equal
		// is the only comparison); GetLobbyByIndex reads this list.
		public static SteamAPICall_t RequestLobbyList()
		{
			m_LastLobbyList = new List<CSteamID>();
			foreach (KeyValuePair<ulong, Lobby> _Lobby in m_Lobbies)
			{
				bool _Matches = _Lobby.Value.m_Joinable && _Lobby.Value.m_Type == ELobbyType.k_ELobbyTypeFriendsOnly;
				foreach (KeyValuePair<string, string> _Filter in m_ListFilters)
				{
					string _Value;
					_Matches &= _Lobby.Value.m_Data.TryGetValue(_Filter.Key, out _Value) && _Value == _Filter.Value;
				}
				if (_Matches)
				{
					m_LastLobbyList.Add(new CSteamID(_Lobby.Key));
				}
			}
			m_ListFilters.Clear();

			LobbyMatchList_t _List = new LobbyMatchList_t();
			_List.m_nLobbiesMatching = (uint)m_LastLobbyList.Count;
			return SteamAPI.Answer(_List);
		}

		public static CSteamID GetLobbyByIndex(int a_Lobby)
		{
			return a_Lobby >= 0 && a_Lobby < m_LastLobbyList.Count ? m_LastLobbyList[a_Lobby] : CSteamID.Nil;
		}

		private static Lobby Find(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby;
			return m_Lobbies.TryGetValue(a_SteamIDLobby.m_SteamID, out _Lobby) ? _Lobby : null;
		}

		private static Lobby FindOwned(CSteamID a_SteamIDLobby)
		{
			Lobby _Lobby = Find(a_SteamIDLobby);
			return _Lobby != null && _Lobby.m_Members[0] == SteamHost.CurrentUser ? _Lobby : null;
		}

		internal static void Reset()
		{
			m_Lobbies.Clear();
			m_LastLobbyNumber = 0;
			m_ListFilters.Clear();
			m_LastLobbyList.Clear();
		}
	}
}
