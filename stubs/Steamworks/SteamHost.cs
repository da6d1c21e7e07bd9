// Not part of Steam: the host-facing side of the Steam stand-in, for the start and the tests
// to play the part of Steam's client, servers and other players.
//
//   Reset()                    forgets lobbies, stats and achievements, registered callbacks and
//                              call results with their pending answers, the last overlay, P2P
//                              packets and sessions, voice recording, avatars and persona names;
//                              the current user becomes LocalUser again.
//   LocalUser, LocalPersonaName  the settings: environment variables STEAM_USER_ID (default
//                              76561197960287930) and STEAM_PERSONA_NAME (default "Player"),
//                              read at the first use and at each Reset.
//   CurrentUser { get; set; }  the user whom Steam calls act as (GetSteamID, lobbies, P2P).
//                              Set another valid id to play a second user in this process.
//   PersonaName { get; set; }  the persona name of CurrentUser (remembered per user; read by
//                              GetPersonaName and GetFriendPersonaName; "[unknown]" if never set).
//   RaiseGameLobbyJoinRequested(lobby, friend)  the user accepted an invite to that lobby in
//                              Steam: queues GameLobbyJoinRequested_t for the next RunCallbacks.
//   LastOverlay                the last overlay asked for, (dialog, user or Nil); null if none.
//   Stats, Achievements        the stats and achievements as set; StoredStats and
//                              StoredAchievements as the last SteamUserStats.StoreStats sent them.
//   IsRecordingVoice           between StartVoiceRecording and StopVoiceRecording.
//   Speak(pcm)                 the microphone hears 16-bit PCM at 11025 Hz: while recording, it
//                              waits for the next GetVoice.
//   Online { get; set; }       true after Reset; false: Steam's servers are out of reach, and
//                              CreateLobby answers k_EResultNoConnection.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamHost
	{
		private static Dictionary<ulong, string> m_PersonaNames = new Dictionary<ulong, string>();

		public static CSteamID LocalUser { get; private set; }
		public static string LocalPersonaName { get; private set; }
		public static CSteamID CurrentUser { get; set; }
		public static (string Dialog, CSteamID User)? LastOverlay { get; internal set; }
		public static bool Online { get; set; }

		static SteamHost()
		{
			Reset();
		}

		public static void Reset()
		{
			ulong _ID;
			LocalUser = new CSteamID(ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_USER_ID"), out _ID) ? _ID : 76561197960287930UL);
			LocalPersonaName = Environment.GetEnvironmentVariable("STEAM_PERSONA_NAME") ?? "Player";
			CurrentUser = LocalUser;
			m_PersonaNames.Clear();
			m_PersonaNames[LocalUser.m_SteamID] = LocalPersonaName;
			LastOverlay = null;
			Online = true;
			SteamUser.m_IsRecording = false;
			SteamUser.m_Heard = new byte[0];
			SteamAPI.Reset();
			SteamFriends.Reset();
			SteamUserStats.Reset();
			SteamMatchmaking.Reset();
			SteamNetworking.Reset();
		}

		public static string PersonaName
		{
			get { return GetPersonaName(CurrentUser); }
			set { m_PersonaNames[CurrentUser.m_SteamID] = value; }
		}

		internal static string GetPersonaName(CSteamID a_SteamID)
		{
			string _Name;
			return m_PersonaNames.TryGetValue(a_SteamID.m_SteamID, out _Name) ? _Name : "[unknown]";
		}

		public static void RaiseGameLobbyJoinRequested(CSteamID a_SteamIDLobby, CSteamID a_SteamIDFriend)
		{
			GameLobbyJoinRequested_t _Request = new GameLobbyJoinRequested_t();
			_Request.m_steamIDLobby = a_SteamIDLobby;
			_Request.m_steamIDFriend = a_SteamIDFriend;
			SteamAPI.Post(_Request);
		}

		public static IReadOnlyDictionary<string, int> Stats { get { return SteamUserStats.m_Stats; } }
		public static IReadOnlyCollection<string> Achievements { get { return SteamUserStats.m_Achievements; } }
		public static IReadOnlyDictionary<string, int> StoredStats { get { return SteamUserStats.m_StoredStats; } }
		public static IReadOnlyCollection<string> StoredAchievements { get { return SteamUserStats.m_StoredAchievements; } }
		public static bool IsRecordingVoice { get { return SteamUser.m_IsRecording; } }

		public static void Speak(byte[] a_Pcm)
		{
			if (SteamUser.m_IsRecording)
			{
				byte[] _Heard = new byte[SteamUser.m_Heard.Length + a_Pcm.Length];
				SteamUser.m_Heard.CopyTo(_Heard, 0);
				a_Pcm.CopyTo(_Heard, SteamUser.m_Heard.Length);
				SteamUser.m_Heard = _Heard;
			}
		}
	}
}
