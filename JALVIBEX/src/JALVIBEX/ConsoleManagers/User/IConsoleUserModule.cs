using System.Collections.Generic;
using System;

namespace JALVIBEX.ConsoleManagers.User
{
	/// <summary>
	/// SignInPrimaryUser is overloaded on int and string, so the argument type picks the path: an
	/// int names a joystick and a string names an account. A null literal binds to the string
	/// overload, because null cannot convert to int. Sign-in results arrive only through the
	/// callback, as a success flag plus the user. GetAllUsersKnownToConsole returns its list at
	/// once.
	/// </summary>
	public interface IConsoleUserModule : IModularModuleBase
	{
		/// <summary>
		/// Is the developer able to change the user? I.e, primary avatars
		/// </summary>
		bool CanChangePrimaryUser();

		/// <summary>
		/// Changes user if allowed
		/// </summary>
		void DoChangePrimaryUser();

		/// <summary>
		/// Sign in the primary user
		/// </summary>
		/// <param name="a_Callback">This the callback with successful status and user.</param> 
		/// <param name="a_RequestingJoystickID">What is the joystick number that's requesting the user login? If JoystickID provided, the user that's logged in will be that user</param> 
		void SignInPrimaryUser(Action<bool,IConsoleUser> a_Callback, int a_RequestingJoystickID);
		
		/// <summary>
		/// Will sign in the primary user with the specified account credentials if passed in
		/// </summary>
		/// <param name="a_Callback">This the callback with successful status and user.</param> 
		/// <param name="a_UserUniqueID">OPTIONAL</param>
		void SignInPrimaryUser(Action<bool,IConsoleUser> a_Callback, string a_UserUniqueID);

		/// <summary>
		/// Will sign in secondary user with the specified account credentials if passed in
		/// </summary>
		/// <param name="a_Callback">This the callback with successful status and user.</param>
		/// <param name="a_RequestingJoystickID">What is the joystick number that's requesting the user login? If JoystickID provided, the user that's logged in will be that user</param> 
		void SignInSecondaryUser(Action<bool,IConsoleUser> a_Callback, int a_RequestingJoystickID);

		/// <summary>
		/// Checks to see if the game can automatically restore the user's session. I.e, auto sign in as an example
		/// </summary>
		bool CanAutoSignIn();

		/// <summary>
		/// Get all users known to the console. I.e: all profiles on XBOX One and all users on PS4 
		/// </summary>
		/// <returns>List of IConsoleUser</returns>
		List<IConsoleUser> GetAllUsersKnownToConsole();
	}
}
