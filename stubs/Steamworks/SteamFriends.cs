// Stand-in for Steam's SteamFriends and SteamUtils: persona names as SteamHost knows them,
// avatars that are blank images (32, 64 and 184 pixels square) under image handles, and
// overlay requests recorded in SteamHost.LastOverlay, since no overlay is drawn.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamFriends
	{
		// One handle per user and size, as Steam keeps; an image's number is its index + 1.
		private static Dictionary<KeyValuePair<ulong, int>, int> m_AvatarHandles = new Dictionary<KeyValuePair<ulong, int>, int>();
		internal static List<int> m_ImageSizes = new List<int>();

		public static string GetPersonaName()
		{
			return SteamHost.PersonaName;
		}

		public static string GetFriendPersonaName(CSteamID a_SteamIDFriend)
		{
			return SteamHost.GetPersonaName(a_SteamIDFriend);
		}

		public static int GetSmallFriendAvatar(CSteamID a_SteamIDFriend) { return GetAvatar(a_SteamIDFriend, 32); }
		public static int GetMediumFriendAvatar(CSteamID a_SteamIDFriend) { return GetAvatar(a_SteamIDFriend, 64); }
		public static int GetLargeFriendAvatar(CSteamID a_SteamIDFriend) { return GetAvatar(a_SteamIDFriend, 184); }

		private static int GetAvatar(CSteamID a_SteamID, int a_Size)
		{
			// 0: no avatar, for an id that cannot be a user.
			if (!a_SteamID.IsValid())
			{
				return 0;
			}
			KeyValuePair<ulong, int> _Key = new KeyValuePair<ulong, int>(a_SteamID.m_SteamID, a_Size);
			int _Handle;
			if (!m_AvatarHandles.TryGetValue(_Key, out _Handle))
			{
				m_ImageSizes.Add(a_Size);
				_Handle = m_ImageSizes.Count;
				m_AvatarHandles[_Key] = _Handle;
			}
			return _Handle;
		}

		public static void ActivateGameOverlay(string a_Dialog)
		{
			SteamHost.LastOverlay = (a_Dialog, CSteamID.Nil);
		}

		public static void ActivateGameOverlayToUser(string a_Dialog, CSteamID a_SteamID)
		{
			SteamHost.LastOverlay = (a_Dialog, a_SteamID);
		}

		internal static void Reset()
		{
			m_AvatarHandles.Clear();
			m_ImageSizes.Clear();
		}
	}

	public static class SteamUtils
	{
		public static bool GetImageSize(int a_Image, out uint a_Width, out uint a_Height)
		{
			bool _Known = a_Image > 0 && a_Image <= SteamFriends.m_ImageSizes.Count;
			a_Width = a_Height = _Known ? (uint)SteamFriends.m_ImageSizes[a_Image - 1] : 0;
			return _Known;
		}

		// Fills the buffer with the blank image: four zero bytes (RGBA) per pixel, rows from the top.
		public static bool GetImageRGBA(int a_Image, byte[] a_Dest, int a_DestBufferSize)
		{
			uint _Width, _Height;
			if (!GetImageSize(a_Image, out _Width, out _Height) || a_DestBufferSize < _Width * _Height * 4 || a_Dest.Length < a_DestBufferSize)
			{
				return false;
			}
			System.Array.Clear(a_Dest, 0, (int)(_Width * _Height * 4));
			return true;
		}
	}
}
