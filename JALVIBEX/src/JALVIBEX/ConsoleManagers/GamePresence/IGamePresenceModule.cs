/*
 * Declares the module contract that pushes a user's presence option to the platform.
 */
using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.GamePresence
{
	public interface IGamePresenceModule : IModularModuleBase
	{
		void UpdatePresence(IConsoleUser a_User, GamePresenceManager.PresenceOption a_PresenceOption);
	}
}
