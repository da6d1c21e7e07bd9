// Stand-in for Steam's CSteamID: a 64-bit Steam id (users and lobbies), compared by value.
// IsValid checks the id's layout (universe, account type and account number are set); it
// does not ask whether such an account exists.
namespace Steamworks
{
	public struct CSteamID : System.IEquatable<CSteamID>
	{
		public static readonly CSteamID Nil = new CSteamID(0);

		public ulong m_SteamID;

		public CSteamID(ulong a_SteamID)
		{
			m_SteamID = a_SteamID;
		}

		public bool IsValid()
		{
			// Bits 56-63 hold the universe, 52-55 the account type, 0-31 the account number.
			return (m_SteamID >> 56) != 0 && ((m_SteamID >> 52) & 0xF) != 0 && (uint)m_SteamID != 0;
		}

		public static explicit operator CSteamID(ulong a_SteamID) { return new CSteamID(a_SteamID); }
		public static bool operator ==(CSteamID a_Left, CSteamID a_Right) { return a_Left.m_SteamID == a_Right.m_SteamID; }
		public static bool operator !=(CSteamID a_Left, CSteamID a_Right) { return a_Left.m_SteamID != a_Right.m_SteamID; }
		public bool Equals(CSteamID a_Other) { return m_SteamID == a_Other.m_SteamID; }
		public override bool Equals(object a_Other) { return a_Other is CSteamID && Equals((CSteamID)a_Other); }
		public override int GetHashCode() { return m_SteamID.GetHashCode(); }
		public override string ToString() { return m_SteamID.ToString(); }
	}
}
