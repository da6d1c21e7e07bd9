using JALVIBEX.ConsoleManagers.User;
using System;

namespace JALVIBEX.ConsoleManagers.UserProfileDisplay
{
	/// <summary>
	/// The interface for User Profile Display modules
	/// </summary>
	public interface IUserProfileDisplayModule : IModularModuleBase
	{
		/// <summary>
		/// Shows the user profile modal UI for the selected user
		/// </summary>
		/// <param name="a_RequestingUser">Requesting user profile to display.</param>
		/// <param name="a_TargetUserID">Target user profile to display.</param>
		/// <returns>Success or not</returns>
		bool ShowUserProfile(IConsoleUser a_RequestingUser, string a_TargetUserID);

		/// <summary>
		/// Gets the specified user's icon as a Texture2D
		/// </summary>
		/// <param name="a_RequestingUser">Requesting user profile to display.</param>
		/// <param name="a_TargetUserID">Target user profile to display.</param>
		/// <param name="a_IconSize">Profile picture size</param>
		/// <param name="a_Callback">r: success, t: the populated avatar as a texture (or null)</param>
		bool GetUserIconAsync(IConsoleUser a_RequestingUser, string a_TargetUserID, ConsoleUserManager.UserIconSize a_IconSize, Action<bool, UnityEngine.Texture2D> a_Callback);
	}
}
