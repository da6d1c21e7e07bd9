using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.Achievements
{
	/// <summary>
	/// The interface for achievement modules
	/// </summary>
	public interface IAchievementsModule : IModularModuleBase
	{
		/// <summary>
		/// Called to update the progress of a progress-based achievement
		/// </summary>
		/// <param name="a_ConsoleUser">The user in question</param>
		/// <param name="a_Achievement">The achievement to check</param>
		/// <param name="a_ValueToAdd">The value to add to the achievement</param>
		void UpdateAchievementProgress(JALVIBEX.ConsoleManagers.User.IConsoleUser a_ConsoleUser, AchievementData a_Achievement, int a_ValueToAdd);

		/// <summary>
		/// Check to see if the current achievement has been completed
		/// </summary>
		/// <param name="a_Achievement">The achievement to check</param>
		/// <returns>True if the achievement is completed</returns>
		bool HasCompletedAchievement(AchievementData a_Achievement);

		/// <summary>
		/// Get the current progress for the specified progress-based achievement
		/// </summary>
		/// <param name="a_Achievement">The achievement to check</param>
		/// <returns>The current achievement progress</returns>
		int GetAchievementProgress(AchievementData a_Achievement);
	}
}
