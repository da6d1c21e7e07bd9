// Stand-in for Steam's SteamUserStats: the user's stats and achievements kept in memory.
// Set* change the local values; StoreStats sends them to "Steam", i.e. copies them into the
// stored set. SteamHost gives read-only views of both.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		internal static Dictionary<string, int> m_Stats = new Dictionary<string, int>();
		internal static HashSet<string> m_Achievements = new HashSet<string>();
		internal static Dictionary<string, int> m_StoredStats = new Dictionary<string, int>();
		internal static HashSet<string> m_StoredAchievements = new HashSet<string>();

		public static bool SetStat(string a_Name, int a_Data)
		{
			m_Stats[a_Name] = a_Data;
			return true;
		}

		public static bool SetAchievement(string a_Name)
		{
			m_Achievements.Add(a_Name);
			return true;
		}

		public static bool StoreStats()
		{
			m_StoredStats = new Dictionary<string, int>(m_Stats);
			m_StoredAchievements = new HashSet<string>(m_Achievements);
			return true;
		}

		internal static void Reset()
		{
			m_Stats.Clear();
			m_Achievements.Clear();
			m_StoredStats.Clear();
			m_StoredAchievements.Clear();
		}
	}
}
