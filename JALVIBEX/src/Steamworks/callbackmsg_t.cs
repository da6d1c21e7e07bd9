/*
 * Sequential layout with 8-byte packing fixes the field offsets for marshalling to and from native
 * memory.
 */
namespace Steamworks
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 8)]
	public struct CallbackMsg_t
	{
		public int m_hSteamUser;
		public int m_iCallback;
		public System.IntPtr m_pubParam;
		public int m_cubParam;
	}
}
