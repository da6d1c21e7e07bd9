namespace JALVIBEX.ConsoleManagers.Permissions
{
	/// <summary>
	/// Permission checks have no manager here: only the data type that IPermissionsModule takes.
	/// </summary>
	public class PermissionsManager
	{
		public class PermissionCheckData
		{
		}
	}
}
