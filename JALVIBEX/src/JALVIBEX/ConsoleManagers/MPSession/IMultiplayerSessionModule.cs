using JALVIBEX.ConsoleManagers.User;
using System;
using System.Collections.Generic;

namespace JALVIBEX.ConsoleManagers.MPSession
{
	/// <summary>
	/// There is no public setting, so Friends is the widest visibility.
	/// </summary>
	public enum MultiplayerSessionVisibility
	{
		/// <summary>
		/// Private is 0, so a default-initialised visibility field means Private.
		/// </summary>
		Private			= 0,
		Friends			= 1,
		Invisible		= 2,
	}

	/// <summary>
	/// Create and join callbacks pass one of these with the session; check for SUCCESS before using
	/// that session.
	/// </summary>
	public enum MultiplayerSessionErrorStatus
	{
		/// <summary>
		/// SUCCESS is 0, so a status left at its default reads as success; set it explicitly on
		/// failure paths.
		/// </summary>
		SUCCESS				= 0,
		/// <summary>
		/// Kept apart from UNKNOWN_ERROR so callers can tell a full session from other failures.
		/// </summary>
		SESSION_FULL		= 1,
		UNKNOWN_ERROR		= 2,
		NO_MODULE			= 3,
	}

	/// <summary>
	/// Results come only through callbacks. Create and join pass a status and a session, reserve
	/// passes success, reservation ID and gamertag, and leave passes success. Invite, round start
	/// and end, become-host and hiding return nothing, so their outcome cannot be checked here. The
	/// round's gameplay mode is a plain int, so the type does not limit its values.
	/// </summary>
	public interface IMultiplayerSessionModule : IModularModuleBase
	{
		/// <summary>
		/// Creates a new multiplayer session
		/// </summary>
		/// <param name="a_ConsoleUser">The user calling the create session</param>
		/// <param name="a_Visibility">The visibility (whether or not friends can find it)</param>
		/// <param name="a_SessionID">The session ID</param>
		/// <param name="a_NumPlayers">The number of players to create the session with</param>
		/// <param name="a_CustomProperties">Any custom properties you want the session to have (such as neededClass, host etc)</param>
		/// <param name="a_Callback">This is called when the session has been created, or failed (with type MultiplayerSessionErrorStatus)</param>
		void CreateNewMultiplayerSession(IConsoleUser a_ConsoleUser, MultiplayerSessionVisibility a_Visibility, string a_SessionID, int a_NumPlayers, List<KeyValuePair<string, string>> a_CustomProperties, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback);

		/// <summary>
		/// Attempts to join an existing multiplayer session
		/// </summary>
		/// <param name="a_ConsoleUser">The user starting an attempt to join the session</param>
		/// <param name="a_JoinSessionData">The console-specific join session data. Depending on whether this is a direct join or join via invite (see IsFromAGameInvite() )</param>
		/// <param name="a_Callback">This is called when the join session has failed or succeeded</param>
		void JoinExistingMultiplayerSession(IConsoleUser a_ConsoleUser, IJoinMultiplayerSessionData a_JoinSessionData, Action<MultiplayerSessionErrorStatus, IMultiplayerSession> a_Callback);

		/// <summary>
		/// Invites friends to an existing multiplayer session
		/// </summary>
		/// <param name="a_ConsoleUser">The user doing the inviting</param>
		/// <param name="a_MultiplayerSession">The current multiplayer session</param>
		/// <param name="a_InviteMessage">An optional (depending on platform) message to pass with the invite</param>
		void InviteFriendsToSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_InviteMessage);

		/// <summary>
		/// Attempts to reserve a spot in a multiplayer session. This ensures that the user can join without the possibility of someone else stealing their seat
		/// </summary>
		/// <param name="a_ConsoleUser">The user requesting the reservation</param>
		/// <param name="a_MultiplayerSession">The multiplayer session the user wishes to reserve a spot in</param>
		/// <param name="a_TargetUserUniqueID">The target user invited (by this user) to the session</param>
		/// <param name="a_SlotReservedCallback">This is called when the user has reserved a spot. bool: Success or not, string: ReservationID, string: Gamertag</param>
		void ReserveSlotForUser(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, string a_TargetUserUniqueID, Action<bool, string, string> a_SlotReservedCallback);

		/// <summary>
		/// Called when the user has accepted the reservation and has begun joining the reserved session
		/// </summary>
		/// <param name="a_ReservationId">The ID of the reservation</param>
		/// <param name="a_TargetUserUniqueID">The target user ID</param>
		void ReceivedSlotReservationData(string a_ReservationId, string a_TargetUserUniqueID);

		/// <summary>
		/// Called from the game engine when the multiplayer round has started
		/// </summary>
		/// <param name="a_ConsoleUser">The user calling this API</param>
		/// <param name="a_GameplayMode">The current game play mode (Survivor/Killer)</param>
		void MultiplayerRoundStarted(IConsoleUser a_ConsoleUser, int a_GameplayMode);

		/// <summary>
		/// Called from the game engine when the multiplayer round has ended
		/// </summary>
		/// <param name="a_ConsoleUser">The user calling this API</param>
		void MultiplayerRoundEnded(IConsoleUser a_ConsoleUser);

		/// <summary>
		/// Sets this user to be the new host in the multiplayer session. (If indeed the host had started the game.)
		/// </summary>
		/// <param name="a_ConsoleUser">The user to become the host</param>
		/// <param name="a_MultiplayerSession">The current multiplayer session</param>
		void BecomeHost(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession);

		/// <summary>
		/// Called when a user wants to leave a multiplayer session. Please do not call the ends the session method
		/// </summary>
		/// <param name="a_ConsoleUser">The user leaving the session</param>
		/// <param name="a_MultiplayerSession">The multiplayer session</param>
		/// <param name="a_Callback">Called when the player has successfully left the session - bool: Success</param>
		void LeaveSession(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession, Action<bool> a_Callback);

		/// <summary>
		/// This method allows the host to hide a session created with MultiplayerSessionVisibility.Friends (as friends can share games over consoles)
		/// </summary>
		/// <param name="a_ConsoleUser">The host user (returned as IMultiplayerSessionUser with IsHost())</param>
		/// <param name="a_MultiplayerSession">The multiplayer session created with MultiplayerSessionVisibility.Friends</param>
		void MakeSessionHiddenFromFriends(IConsoleUser a_ConsoleUser, IMultiplayerSession a_MultiplayerSession);
	}
}
