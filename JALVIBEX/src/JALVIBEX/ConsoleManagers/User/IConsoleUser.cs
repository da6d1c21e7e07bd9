using UnityEngine;

namespace JALVIBEX.ConsoleManagers.User
{
	/// <summary>
	/// Read-only view of a signed-in user; sign-in itself goes through IConsoleUserModule.
	/// </summary>
	public interface IConsoleUser
	{
		/// <summary>
		/// Returns the PlayerID of the user (what the console platforms associate with that user)
		/// </summary>
		string UserUniqueID {
			// Session and voice chat users expose a property of the same name and type, so users
			// can be matched across modules by this string.
			get;
		}

		/// <summary>
		/// Returns the users's 'Gamertag'/'PSN username'
		/// </summary>
		string UserDisplayName {
			get;
		}

		/// <summary>
		/// Returns the avatar (as a texture) of this user if any. This is the Gamerpic on Xbox/Avatar on PS4
		/// </summary>
		/// <param name="a_Size">What size of the avatar to return? LARGE, MEDIUM, SMALL. IMPORTANT: depending on platform sizes may differ. If you require an exact size, crop and scale the texture yourself</param>
		/// <param name="a_Callback">r: success, t: the populated avatar as a texture (or null)</param>
		void GetUserIconAsync(ConsoleUserManager.UserIconSize a_Size, System.Action<bool, Texture2D> a_Callback);
	}
}
