/*
 * Declares a console module contract with a single parameterless UpdateLoop method.
 */
namespace JALVIBEX.ConsoleManagers
{
	public interface IRootConsoleModule : IModularModuleBase
	{
		void UpdateLoop();
	}
}
