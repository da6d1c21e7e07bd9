/*
 * Editor module that stores each achievement's progress in LocalPlayerPrefs under "Achievement_"
 * plus its id, reading 0 while the key is missing. An update is skipped once the stored progress
 * reaches total. Otherwise the delta is added, clamped to total and written back, and the manager
 * singleton is told about either completion or new progress. Initialise and Shutdown do nothing.
 */
using System;
using UnityEngine;
using JALVIBEX.ConsoleManagers.Statistics;
using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.Achievements
{
	public class EditorAchievementsModule : IAchievementsModule
	{
		public const string ACHIEVEMENTS_PREFIX = "Achievement_";
		
		public void Initialise ( MonoBehaviour a_AchievementManager )
		{
		}
		
        public void Shutdown()
        {
        }

		public void UpdateAchievementProgress( IConsoleUser a_ConsoleUser, AchievementData a_Achievement, int a_ValueToAdd )
		{
			if ( !HasCompletedAchievement ( a_Achievement ) )
			{
				// The logged value is the delta added, not the new stored progress.
				Debug.Log("Updated achievement progress. [Achievement ID: " + a_Achievement.id + " | Progress: " + a_ValueToAdd + "]");

				string playerPrefsKeyForAchievement = GetPlayerPrefsKeyForAchievement( a_Achievement );
				int currentAchievementProgress = GetAchievementProgress( a_Achievement );
				// With total 10, current 8 and a delta of 5, the result is 10, so the completed
				// notification fires below.
				int newAchievementProgress = Mathf.Min( (currentAchievementProgress + a_ValueToAdd), a_Achievement.total );
				LocalPlayerPrefs.SetInt( playerPrefsKeyForAchievement, newAchievementProgress );

				// Plain equality is enough for normal positive updates, because the clamp above
				// stops progress from going past total.
				if ( newAchievementProgress == a_Achievement.total )
				{
					MonoBehaviourSingletonPersistent<AchievementsManager>.Instance.FireAchievementCompletedNotification( a_Achievement );
				}
				else
				{
					MonoBehaviourSingletonPersistent<AchievementsManager>.Instance.FireAchievementUpdatedNotification( a_Achievement, newAchievementProgress );
				}
			}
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
			// Id 3 gives "Achievement_3". The Steam module builds the same keys, so both modules
			// read the same local progress.
			return ACHIEVEMENTS_PREFIX + a_Achievement.id;
		}
	}
}
