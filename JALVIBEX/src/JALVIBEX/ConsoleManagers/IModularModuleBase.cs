using UnityEngine;

namespace JALVIBEX.ConsoleManagers
{
	/// <summary>
	/// A platform module of a console manager: started with the manager that owns it, shut down
	/// when that manager goes.
	/// </summary>
	public interface IModularModuleBase
	{
		void Initialise( MonoBehaviour a_ManagerMB );
		void Shutdown();
	}

	public enum SupportedModulePlatforms
	{
		Editor,
		Steam,
		XboxOne,
		PS4,
		WiiU,
		GooglePlay,
	}
}
