using JALVIBEX.ConsoleManagers.User;

namespace JALVIBEX.ConsoleManagers.Permissions
{
	/// <summary>
	/// The interface for permission
	/// </summary>
	public interface IPermissionsModule : IModularModuleBase
	{
		/// <summary>
		/// Called to check if the following permission is allowed for this player
		/// </summary>
		/// <param name="a_PermissionCheckData">The data regarding the permission check to perform</param>
		bool CheckForPermission(PermissionsManager.PermissionCheckData a_PermissionCheckData);
	}
}
