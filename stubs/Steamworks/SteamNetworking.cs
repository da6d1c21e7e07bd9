// Stand-in for Steam's SteamNetworking: P2P packets between the users of this process, queued
// in memory. Calls act as SteamHost.CurrentUser. As on Steam, a user gets another's packets
// once it has accepted a session with that user or sent to it; until then they wait, and the
// first of them raises P2PSessionRequest_t (to the handlers of whichever user is current when
// SteamAPI.RunCallbacks runs).
using System.Collections.Generic;

namespace Steamworks
{
	public enum EP2PSend
	{
		k_EP2PSendUnreliableNoDelay,
	}

	public struct P2PSessionRequest_t
	{
		public CSteamID m_steamIDRemote;
	}

	public static class SteamNetworking
	{
		private class Packet
		{
			public CSteamID m_From;
			public CSteamID m_To;
			public int m_Channel;
			public byte[] m_Data;
		}

		private static List<Packet> m_Packets = new List<Packet>();
		private static HashSet<KeyValuePair<ulong, ulong>> m_OpenSessions = new HashSet<KeyValuePair<ulong, ulong>>();	// (user, remote it takes packets from)
		private static HashSet<KeyValuePair<ulong, ulong>> m_Requested = new HashSet<KeyValuePair<ulong, ulong>>();

		public static bool SendP2PPacket(CSteamID a_SteamIDRemote, byte[] a_Data, uint a_DataSize, EP2PSend a_P2PSendType, int a_Channel)
		{
			if (!a_SteamIDRemote.IsValid() || a_Data == null || a_DataSize > a_Data.Length)
			{
				return false;
			}
			CSteamID _From = SteamHost.CurrentUser;
			m_OpenSessions.Add(Session(_From, a_SteamIDRemote));
			if (!m_OpenSessions.Contains(Session(a_SteamIDRemote, _From)) && m_Requested.Add(Session(a_SteamIDRemote, _From)))
			{
				P2PSessionRequest_t _Request = new P2PSessionRequest_t();
				_Request.m_steamIDRemote = _From;
				SteamAPI.Post(_Request);
			}
			Packet _Packet = new Packet();
			_Packet.m_From = _From;
			_Packet.m_To = a_SteamIDRemote;
			_Packet.m_Channel = a_Channel;
			_Packet.m_Data = new byte[a_DataSize];
			System.Array.Copy(a_Data, _Packet.m_Data, a_DataSize);
			m_Packets.Add(_Packet);
			return true;
		}

		public static bool IsP2PPacketAvailable(out uint a_MsgSize, int a_Channel)
		{
			Packet _Packet = Next(a_Channel);
			a_MsgSize = _Packet == null ? 0 : (uint)_Packet.m_Data.Length;
			return _Packet != null;
		}

		// A packet larger than the buffer is cut to fit.
		public static bool ReadP2PPacket(byte[] a_Dest, uint a_DestSize, out uint a_MsgSize, out CSteamID a_SteamIDRemote, int a_Channel)
		{
			Packet _Packet = Next(a_Channel);
			a_MsgSize = 0;
			a_SteamIDRemote = CSteamID.Nil;
			if (_Packet == null)
			{
				return false;
			}
			m_Packets.Remove(_Packet);
			a_MsgSize = (uint)System.Math.Min(System.Math.Min(a_DestSize, a_Dest.Length), _Packet.m_Data.Length);
			System.Array.Copy(_Packet.m_Data, a_Dest, a_MsgSize);
			a_SteamIDRemote = _Packet.m_From;
			return true;
		}

		public static bool AcceptP2PSessionWithUser(CSteamID a_SteamIDRemote)
		{
			m_OpenSessions.Add(Session(SteamHost.CurrentUser, a_SteamIDRemote));
			return true;
		}

		private static Packet Next(int a_Channel)
		{
			CSteamID _User = SteamHost.CurrentUser;
			return m_Packets.Find(p => p.m_To == _User && p.m_Channel == a_Channel && m_OpenSessions.Contains(Session(_User, p.m_From)));
		}

		private static KeyValuePair<ulong, ulong> Session(CSteamID a_User, CSteamID a_Remote)
		{
			return new KeyValuePair<ulong, ulong>(a_User.m_SteamID, a_Remote.m_SteamID);
		}

		internal static void Reset()
		{
			m_Packets.Clear();
			m_OpenSessions.Clear();
			m_Requested.Clear();
		}
	}
}
