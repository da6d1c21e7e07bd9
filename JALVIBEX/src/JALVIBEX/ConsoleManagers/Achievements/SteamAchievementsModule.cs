/*
 * Steam module that keeps progress in the same LocalPlayerPrefs keys as the editor module and
 * mirrors it to Steam. Each update sets a Steam stat named id plus "_ST", and on completion it
 * also sets the Steam achievement named by the id. StoreStats is batched by a 5 second timer that
 * restarts on every update, and a coroutine runs that timer on the manager. Initialise must run
 * before any update, because it fetches the manager used to start that coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using JALVIBEX.ConsoleManagers.Statistics;
using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.Achievements
{
	public class SteamAchievementsModule : IAchievementsModule
	{
		public AchievementsManager	m_AchievementsManager;
		public const string	ACHIEVEMENTS_PREFIX	= "Achievement_";
		public const string	STEAM_STATS_SUFFIX	= "_ST";
		/// <summary>
		/// Zero or less means no save coroutine is running; a positive value is the time left
		/// before StoreStats.
		/// </summary>
		private float	m_TimeUntilSavingStats = 0;
		
		public void Initialise ( MonoBehaviour a_AchievementManager )
		{
			// GetComponent returns null if the passed behaviour's GameObject has no
			// AchievementsManager, and StartCoroutine below would then fail.
			m_AchievementsManager = a_AchievementManager.GetComponent<AchievementsManager>();
		}
		
        public void Shutdown()
        {
        }

		public void UpdateAchievementProgress( IConsoleUser a_ConsoleUser, AchievementData a_Achievement, int a_ValueToAdd )
		{
			if ( !HasCompletedAchievement ( a_Achievement ) )
			{
				Debug.Log("Updated achievement progress. [Achievement ID: " + a_Achievement.id + " | Progress: " + a_ValueToAdd + "]");

				string playerPrefsKeyForAchievement = GetPlayerPrefsKeyForAchievement( a_Achievement );
                int currentAchievementProgress = GetAchievementProgress( a_Achievement );
                int	newAchievementProgress = Mathf.Min( currentAchievementProgress + a_ValueToAdd, a_Achievement.total );
				LocalPlayerPrefs.SetInt( playerPrefsKeyForAchievement, newAchievementProgress );

				//IMPORTANT: Always call SteamUserStats.StoreStats() to sync up... but we should buffer it and call it sparingly.
				SteamUserStats.SetStat( a_Achievement.id + STEAM_STATS_SUFFIX, newAchievementProgress );
				if ( newAchievementProgress >= a_Achievement.total )
				{
					MonoBehaviourSingletonPersistent<AchievementsManager>.Instance.FireAchievementCompletedNotification( a_Achievement );
					// Id 7 sets the achievement "7", while its stat above is "7_ST".
					SteamUserStats.SetAchievement( a_Achievement.id.ToString() );
				}
				else
                {
					MonoBehaviourSingletonPersistent<AchievementsManager>.Instance.FireAchievementUpdatedNotification( a_Achievement, newAchievementProgress );
				}

				// Only the first update of a burst starts a coroutine. Updates at 0 s and 3 s
				// share one coroutine, and stats are stored at about 8 s.
				if( m_TimeUntilSavingStats <= 0.0f )
				{
					m_TimeUntilSavingStats = 5.0f;
					m_AchievementsManager.StartCoroutine( SaveSteamStatsCoroutine() );
				}
				else
				{
					//Restart the timer.
					m_TimeUntilSavingStats = 5.0f;
				}
			}
		}

		private IEnumerator SaveSteamStatsCoroutine()
		{
			while( m_TimeUntilSavingStats > 0.0f )
			{
				// Unscaled time keeps the countdown running while Time.timeScale is 0.
				m_TimeUntilSavingStats -= Time.unscaledDeltaTime;
				yield return null;
			}
			SteamUserStats.StoreStats();
		}

		public bool HasCompletedAchievement( AchievementData a_Achievement )
		{
			int currentAchievementProgress = GetAchievementProgress( a_Achievement );
			return a_Achievement.IsCompleted( currentAchievementProgress );
		}

		public int GetAchievementProgress( AchievementData a_Achievement )
		{
			string playerPrefsKeyForAchievement = GetPlayerPrefsKeyForAchievement( a_Achievement );
			if( LocalPlayerPrefs.HasKey( playerPrefsKeyForAchievement ) )
			{
				return LocalPlayerPrefs.GetInt( playerPrefsKeyForAchievement );
			}
			else
			{
				return 0;
			}
		}

		private string GetPlayerPrefsKeyForAchievement( AchievementData a_Achievement )
		{
			return ACHIEVEMENTS_PREFIX + a_Achievement.id;
		}
	}
}
