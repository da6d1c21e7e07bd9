namespace JALVIBEX.ConsoleManagers.MPSession
{
	/// <summary>
	/// Read-only: exposes only an ID and a display name, with no setters.
	/// </summary>
	public interface IMultiplayerSessionUser
	{
		/// <summary>
		/// Gets the user ID of this multiplayer session user
		/// </summary>
		string UserUniqueID {
			get;
		}

		/// <summary>
		/// Returns the gamertag/displayname for this multiplayer session user
		/// </summary>
		string UserDisplayName {
			get;
		}
	}
}
