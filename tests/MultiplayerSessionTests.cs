/*
 * Exercises MultiplayerSessionManager against the Steam host. It creates lobbies with each
 * visibility, finds and joins them as a second user, leaves, hides, handles invites, and checks
 * the answers when no module is present. The friend's side runs in the same process by switching
 * SteamHost.CurrentUser to FRIEND, so a test must switch back to LocalUser before acting as the
 * owner again. Calls answer through callbacks, so helpers run frames before reading what the
 * callbacks stored.
 */
using System.Collections.Generic;
using System.Linq;
using JALVIBEX.ConsoleManagers;
using JALVIBEX.ConsoleManagers.MPSession;
using Steamworks;
using UnityEngine;
using Xunit;

public class MultiplayerSessionTests : EngineTest
{
	internal static readonly CSteamID FRIEND = new CSteamID(76561197960287931UL);
	private static readonly List<KeyValuePair<string, string>> PROPERTIES = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("mode", "duel") };

	/// <summary>
	/// Boots the console user layer first, then the session manager, and runs one frame so the
	/// manager's start-up is done before use.
	/// </summary>
	internal static MultiplayerSessionManager Boot(bool a_Editor)
	{
		ConsoleUserTests.Boot(a_Editor);
		MultiplayerSessionManager sessions = Make<MultiplayerSessionManager>();
		EngineHost.RunFrames(1);
		return sessions;
	}

	private static IMultiplayerSession Create(MultiplayerSessionManager a_Sessions, MultiplayerSessionVisibility a_Visibility)
	{
		IMultiplayerSession created = null;
		// The callback keeps the session only on SUCCESS, so a null result means creation failed.
		a_Sessions.CreateNewMultiplayerSession(null, a_Visibility, "s1", 4, PROPERTIES, (status, s) => created = status == MultiplayerSessionErrorStatus.SUCCESS ? s : null);
		EngineHost.RunFrames(1);
		return created;
	}

	// Plays the friend's part: its search for "s1", as the same manager and module would run it on its machine.
	private static MultiplayerSessionErrorStatus? FriendJoins(MultiplayerSessionManager a_Sessions, IJoinMultiplayerSessionData a_Data, out IMultiplayerSession a_Joined)
	{
		MultiplayerSessionErrorStatus? status = null;
		IMultiplayerSession joined = null;
		SteamHost.CurrentUser = FRIEND;
		a_Sessions.JoinExistingMultiplayerSession(null, a_Data, (st, s) => { status = st; joined = s; });
		// Two frames let the search and then the join answer; status stays null if no callback
		// came.
		EngineHost.RunFrames(2);
		a_Joined = joined;
		return status;
	}

	[Fact]
	public void SteamSessionIsCreatedFoundByIdJoinedLeftAndHidden()
	{
		MultiplayerSessionManager sessions = Boot(false);
		List<IMultiplayerSession> changes = new List<IMultiplayerSession>();
		// Every change of the current session is recorded, including the change to null.
		sessions.OnMultiplayerSessionChanged += s => changes.Add(s);

		SteamMultiplayerSession created = (SteamMultiplayerSession)Create(sessions, MultiplayerSessionVisibility.Friends);
		Assert.Same(created, sessions.CurrentMultiplayerSession);
		Assert.Equal(PROPERTIES, created.GetCustomProperties());

		SteamHost.CurrentUser = FRIEND;
		SteamHost.PersonaName = "Friend";
		IMultiplayerSession joined;
		// A join by name with the generic data finds the Friends lobby.
		Assert.Equal(MultiplayerSessionErrorStatus.SUCCESS, FriendJoins(sessions, new GenericJoinMultiplayerSessionData("s1"), out joined));
		Assert.Equal(created.SteamIDLobby, ((SteamMultiplayerSession)joined).SteamIDLobby);
		Assert.Equal(PROPERTIES, joined.GetCustomProperties());
		// The lobby owner is listed first under the local persona name, then the friend.
		Assert.Equal(new[] { SteamHost.LocalPersonaName, "Friend" }, joined.MultiplayerSessionUsers.Select(u => u.UserDisplayName));
		Assert.Equal(FRIEND.m_SteamID.ToString(), joined.MultiplayerSessionUsers[1].UserUniqueID);

		bool? reserved = null;
		sessions.ReserveSlotForUser(null, joined, "9", (ok, id, tag) => reserved = ok);
		sessions.MultiplayerRoundStarted(null, 1);
		sessions.MultiplayerRoundEnded(null);
		sessions.BecomeHost(null, joined);
		bool? left = null;
		sessions.LeaveSession(null, joined, ok => left = ok);
		// Slot reservation answers false and leaving answers true. Both are read with no frame
		// run, so their callbacks must already have fired.
		Assert.False(reserved);
		Assert.True(left);
		// Leaving adds null as the third change.
		Assert.Equal(new[] { created, joined, null }, changes);

		SteamHost.CurrentUser = SteamHost.LocalUser;
		// Hiding is done as the lobby owner, hence the switch back to LocalUser.
		sessions.MakeSessionHiddenFromFriends(null, created);
		Assert.Equal(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, FriendJoins(sessions, new GenericJoinMultiplayerSessionData("s1"), out joined));
		// A failed join leaves the change count at three.
		Assert.Equal(3, changes.Count);

		// The hidden lobby refuses an invite join too: a failure, with no session.
		Assert.Equal(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, FriendJoins(sessions, new SteamInviteJoinMultiplayerSessionData(created.SteamIDLobby), out joined));
		Assert.Null(joined);
		Assert.Null(sessions.CurrentMultiplayerSession);
	}

	[Fact]
	public void APrivateSessionIsALobbyJoinedOnlyByInviteAndAFailedCreationSetsNoSession()
	{
		MultiplayerSessionManager sessions = Boot(false);
		SteamMultiplayerSession created = (SteamMultiplayerSession)Create(sessions, MultiplayerSessionVisibility.Private);
		// A private session is still a valid lobby, but it cannot be found by name.
		Assert.True(created != null && created.SteamIDLobby.IsValid());
		Assert.Same(created, sessions.CurrentMultiplayerSession);
		Assert.Equal(PROPERTIES, created.GetCustomProperties());
		IMultiplayerSession joined;
		Assert.Equal(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, FriendJoins(sessions, new GenericJoinMultiplayerSessionData("s1"), out joined));

		SteamHost.CurrentUser = SteamHost.LocalUser;
		sessions.LeaveSession(null, created, null);
		// While offline, creation fails and no current session is set.
		SteamHost.Online = false;
		Assert.Null(Create(sessions, MultiplayerSessionVisibility.Friends));
		Assert.Null(sessions.CurrentMultiplayerSession);
	}

	[Fact]
	public void InvisibleSessionIsNotFoundButAnInviteReachesTheGameWhenReadyAndJoinsIt()
	{
		MultiplayerSessionManager sessions = Boot(false);
		List<IJoinMultiplayerSessionData> invites = new List<IJoinMultiplayerSessionData>();
		sessions.OnJoinMultiplayerFromInvite += d => invites.Add(d);
		SteamMultiplayerSession created = (SteamMultiplayerSession)Create(sessions, MultiplayerSessionVisibility.Invisible);
		IMultiplayerSession joined;
		Assert.Equal(MultiplayerSessionErrorStatus.UNKNOWN_ERROR, FriendJoins(sessions, new GenericJoinMultiplayerSessionData("s1"), out joined));

		// An invite raised before the game says it is ready is held back.
		SteamHost.RaiseGameLobbyJoinRequested(created.SteamIDLobby, SteamHost.LocalUser);
		EngineHost.RunFrames(1);
		Assert.Empty(invites);
		sessions.ReadyForGameInviteEvents();
		// Calling ReadyForGameInviteEvents twice still delivers the held invite only once.
		sessions.ReadyForGameInviteEvents();
		SteamInviteJoinMultiplayerSessionData invite = (SteamInviteJoinMultiplayerSessionData)Assert.Single(invites);
		Assert.True(invite.IsFromAGameInvite);

		Assert.Equal(MultiplayerSessionErrorStatus.SUCCESS, FriendJoins(sessions, invite, out joined));
		Assert.Equal(created.SteamIDLobby, ((SteamMultiplayerSession)joined).SteamIDLobby);
		// The manager keeps the data of the last successful join.
		Assert.Same(invite, sessions.LastJoinedMultiplayerSessionData);
	}

	[Fact]
	public void NoModuleAnswersNoModuleAndTheEditorModuleSucceedsWithoutASession()
	{
		EngineHost.IsEditor = true;
		Make<RootConsoleManager>();
		MultiplayerSessionManager sessions = Make<MultiplayerSessionManager>();
		List<object> answers = new List<object>();
		// Each round queues a create, a join and a leave, then runs a frame. Before the first
		// frame no module answers; after it, the editor module does.
		for (int frame = 0; frame < 2; frame++)
		{
			sessions.CreateNewMultiplayerSession(null, MultiplayerSessionVisibility.Friends, "s1", 2, PROPERTIES, (status, s) => answers.Add(status));
			sessions.JoinExistingMultiplayerSession(null, new GenericJoinMultiplayerSessionData("s1"), (status, s) => answers.Add(status));
			sessions.LeaveSession(null, null, ok => answers.Add(ok));
			EngineHost.RunFrames(1);
		}
		// Expected: NO_MODULE twice and false, then SUCCESS twice and true. The editor module
		// reports success yet sets no session.
		Assert.Equal(new object[] { MultiplayerSessionErrorStatus.NO_MODULE, MultiplayerSessionErrorStatus.NO_MODULE, false,
			MultiplayerSessionErrorStatus.SUCCESS, MultiplayerSessionErrorStatus.SUCCESS, true }, answers);
		Assert.Null(sessions.CurrentMultiplayerSession);
	}
}
