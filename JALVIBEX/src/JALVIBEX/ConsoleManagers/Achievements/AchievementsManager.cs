/*
 * Keeps achievement progress in one place for the game, with one platform module doing the
 * storage. GetModuleForPlatform picks the Editor or Steam module, and any other platform falls
 * back to the base class. Progress updates go to every module in m_ModulesList, and completion
 * queries are answered by the first module only. The modules call back into the singleton instance
 * through the two Fire methods, which log the change and then invoke the static delegates.
 */
using UnityEngine;
using JALVIBEX.ConsoleManagers;
using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.Achievements
{
	public class AchievementsManager : ModularManagerBase<AchievementsManager, IAchievementsModule>
	{
		//Delegates
		public delegate void OnAchievementCompletedEvent ( AchievementData a_Achievement );
		public delegate void OnAchievementUpdatedEvent ( AchievementData a_Achievement, int a_Progress );
		
		//Events
		public static OnAchievementCompletedEvent	OnAchievementCompleted;
		public static OnAchievementUpdatedEvent		OnAchievementProgressed;

		//Initialisation
		protected override void	Awake()
		{
			base.Awake();
			// Registration happens after base.Awake, so the base setup has run before the root
			// console manager can initialise this manager's modules.
			MonoBehaviourSingletonPersistent<RootConsoleManager>.Instance.RegisterModularManagerForAutoInitialisation( this );
		}

		protected override IAchievementsModule GetModuleForPlatform( SupportedModulePlatforms a_Platform )
		{
			switch( a_Platform )
			{
				case SupportedModulePlatforms.Editor:		return new EditorAchievementsModule();
				case SupportedModulePlatforms.Steam:		return new SteamAchievementsModule();
				default:									return base.GetModuleForPlatform( a_Platform );
			}
		}
		
		public void	UpdateAchievementProgress( IConsoleUser a_ConsoleUser, AchievementData a_Achievement, int a_ValueToAdd )
		{
			if( a_Achievement == null )
			{
				return;
			}

			// Every module gets the same delta. Each module reads and writes its own progress
			// store, so no value is shared through this loop.
			for (int i = 0; i < m_ModulesList.Count ; ++i )
			{
				m_ModulesList[i].UpdateAchievementProgress( a_ConsoleUser, a_Achievement, a_ValueToAdd );
			}
		}

		public bool HasCompletedAchievement( AchievementData a_Achievement )
		{
			if( a_Achievement == null )
			{
				return false;
			}

			// With an empty module list, every achievement reports as not completed.
			if( m_ModulesList.Count > 0 )
			{
				return m_ModulesList[0].HasCompletedAchievement( a_Achievement );
			}

			return false;
		}

		public void FireAchievementCompletedNotification( AchievementData a_Achievement )
		{
			if( a_Achievement != null )
			{
				Debug.Log("ACHIEVEMENTS MANAGER: Just received Achievement Completed notification! [ Achievement ID: " + a_Achievement.id + ", Total Progress: " + a_Achievement.total + " ]");
				// The static delegate is null when nothing has subscribed, and invoking it then
				// would throw, so the call is guarded.
				if (OnAchievementCompleted != null)
				{
					OnAchievementCompleted( a_Achievement );
				}
			}
		}

		public void FireAchievementUpdatedNotification( AchievementData a_Achievement, int a_NewProgress )
		{
			if( a_Achievement != null )
			{
				Debug.Log("ACHIEVEMENTS MANAGER: Just received Achievement Updated notification! [ Achievement ID: " + a_Achievement.id + ", Total Progress: " + a_NewProgress + " / " + a_Achievement.total + " ]");
				if (OnAchievementProgressed != null)
				{
					OnAchievementProgressed( a_Achievement, a_NewProgress );
				}
			}
		}
	}
	
	/// <summary>
	/// Read-only description of one achievement, where total is the progress count needed to
	/// complete it.
	/// </summary>
	public class AchievementData
	{
		public readonly int id;
		public readonly string title;
		public readonly string description;
		public readonly string descriptionLocked;
		public readonly int total;
		public readonly string googlePlayGamesId;

		/// <summary>
		/// Being private, this stops anyone building an instance without the full set of values.
		/// </summary>
		private AchievementData ()
		{
		}

		public AchievementData( int a_Id, string a_Name, string a_DescriptionUnlocked, string a_DescriptionLocked, int a_Total, string a_GooglePlayGamesId )
		{
			id = a_Id;
			title = a_Name;
			description = a_DescriptionUnlocked;
			descriptionLocked = a_DescriptionLocked;
			total = a_Total;
			googlePlayGamesId = a_GooglePlayGamesId;
		}

		/// <summary>
		/// With total 10, a count of 10 or 12 is completed and 9 is not; with total 0, any count of
		/// zero or more is completed.
		/// </summary>
		public bool IsCompleted( int a_Count )
		{
			return (a_Count >= total);
		}
	}
}
