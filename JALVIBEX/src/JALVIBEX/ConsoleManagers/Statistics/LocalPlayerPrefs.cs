using UnityEngine;

namespace JALVIBEX.ConsoleManagers.Statistics
{
	/// <summary>
	/// Statistics kept on this machine, in the engine's PlayerPrefs; written at once, so they
	/// survive a restart.
	/// </summary>
	public static class LocalPlayerPrefs
	{
		public static void SetInt( string a_Key, int a_Value )
		{
			PlayerPrefs.SetInt( a_Key, a_Value );
			PlayerPrefs.Save();
		}

		public static int GetInt( string a_Key )
		{
			return PlayerPrefs.GetInt( a_Key );
		}

		public static bool HasKey( string a_Key )
		{
			return PlayerPrefs.HasKey( a_Key );
		}
	}
}
