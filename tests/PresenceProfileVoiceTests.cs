/*
 * Drives three console managers against the engine and Steam test hosts: presence updates routed
 * through modules a caller hands in, the Steam profile overlay and avatar cache, and Steam voice
 * chat bound to a multiplayer session. Each test boots the user manager, directly or through the
 * session tests' boot helper, creates the manager under test with Make, and runs frames through
 * EngineHost so start-up and callbacks happen. SteamHost.CurrentUser is switched to the friend
 * around calls that must act from the friend's machine and switched back at once, so later calls
 * act as the local user.
 */
using System.Collections.Generic;
using JALVIBEX.ConsoleManagers.GamePresence;
using JALVIBEX.ConsoleManagers.MPSession;
using JALVIBEX.ConsoleManagers.User;
using JALVIBEX.ConsoleManagers.UserProfileDisplay;
using JALVIBEX.ConsoleManagers.VoiceChat;
using Steamworks;
using UnityEngine;
using Xunit;

public class GamePresenceTests : EngineTest
{
	// No platform here has a presence module of its own; a caller hands one in.
	private class RecordingPresenceModule : IGamePresenceModule
	{
		public List<string> m_Pushed = new List<string>();
		public int m_Initialised;
		public void Initialise(MonoBehaviour a_ManagerMB) { m_Initialised++; }
		public void Shutdown() { }
		public void UpdatePresence(IConsoleUser a_User, GamePresenceManager.PresenceOption a_Option) { m_Pushed.Add(a_User.UserUniqueID + ":" + a_Option.m_PresenceStringID); }
	}

	/// <summary>
	/// A push needs options and a matching ID: the call before SetPresenceOptions and the call for
	/// ID 3 push nothing and only log. After IDs 1 and 2 are set, 'first' gets both for Dummy_1.
	/// 'late' is registered after that and still ends with the current "game" option for both
	/// users, while 'first' gets no repeat for Dummy_1, only the new push for Dummy_2.
	/// </summary>
	[Fact]
	public void PresenceGoesToEveryModuleForEverySignedInUserAndLaterSignIns()
	{
		ConsoleUserManager users = ConsoleUserTests.Boot(true);
		GamePresenceManager presence = Make<GamePresenceManager>();
		// The number passed here decides which dummy user signs in, seen below as Dummy_1 and
		// later Dummy_2; the frame run lets the sign-in finish before any module is registered.
		users.SignInPrimaryUser((ok, u) => { }, 1);
		EngineHost.RunFrames(1);
		RecordingPresenceModule first = new RecordingPresenceModule(), late = new RecordingPresenceModule();
		presence.RegisterNewModule(first);

		presence.UpdatePresence(1);
		presence.SetPresenceOptions(new[] { new GamePresenceManager.PresenceOption(1, "menu", "In menus"), new GamePresenceManager.PresenceOption(2, "game", "Playing") });
		presence.UpdatePresence(3);
		Assert.Empty(first.m_Pushed);
		Assert.Contains("No presence options exist! Cannot update presence.", EngineHost.Log);
		Assert.Contains("No presence option with ID [3] exists! Cannot update presence.", EngineHost.Log);

		presence.UpdatePresence(1);
		presence.UpdatePresence(2);
		presence.RegisterNewModule(late);
		users.SignInPrimaryUser((ok, u) => { }, 2);
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { "Dummy_1:menu", "Dummy_1:game", "Dummy_2:game" }, first.m_Pushed);
		Assert.Equal(new[] { "Dummy_1:game", "Dummy_2:game" }, late.m_Pushed);
	}

	/// <summary>
	/// The module is registered after the boot frame and Initialise is then called again, yet the
	/// count must be exactly 1.
	/// </summary>
	[Fact]
	public void AModuleRegisteredAfterTheBootIsInitialisedOnce()
	{
		ConsoleUserTests.Boot(true);
		GamePresenceManager presence = Make<GamePresenceManager>();
		EngineHost.RunFrames(1);
		RecordingPresenceModule late = new RecordingPresenceModule();
		presence.RegisterNewModule(late);
		presence.Initialise();
		Assert.Equal(1, late.m_Initialised);
	}
}

public class UserProfileDisplayTests : EngineTest
{
	/// <summary>
	/// A numeric Steam ID makes ShowUserProfile open the overlay's "steamid" page for that user.
	/// The callbacks are read straight after each request with no frames run, so these avatars
	/// answer at once. The second Large request returns the very same texture, so the cache is
	/// keyed by user and size, and the sizes read back as 184 wide and 32 high.
	/// </summary>
	[Fact]
	public void SteamModuleShowsTheProfileAndCachesAvatarsByUserAndSize()
	{
		ConsoleUserTests.Boot(false);
		UserProfileDisplayManager profiles = Make<UserProfileDisplayManager>();
		EngineHost.RunFrames(1);
		string friend = MultiplayerSessionTests.FRIEND.m_SteamID.ToString();
		profiles.ShowUserProfile(null, friend);
		Assert.Equal(("steamid", MultiplayerSessionTests.FRIEND), SteamHost.LastOverlay);

		Texture2D large = null, again = null, small = null;
		profiles.GetUserIconAsync(null, friend, ConsoleUserManager.UserIconSize.Large, (ok, t) => large = t);
		profiles.GetUserIconAsync(null, friend, ConsoleUserManager.UserIconSize.Large, (ok, t) => again = t);
		profiles.GetUserIconAsync(null, friend, ConsoleUserManager.UserIconSize.Small, (ok, t) => small = t);
		Assert.Equal(184, large.width);
		Assert.Same(large, again);
		Assert.Equal(32, small.height);

		// Not an id: no module takes it. An id with no avatar: retried every 2 s, then given up.
		bool? dummy = null, noAvatar = null;
		// "Dummy_1" is not a numeric ID, so the failure arrives without running any frame.
		profiles.GetUserIconAsync(null, "Dummy_1", ConsoleUserManager.UserIconSize.Small, (ok, t) => dummy = ok);
		profiles.GetUserIconAsync(null, "5", ConsoleUserManager.UserIconSize.Small, (ok, t) => noAvatar = ok);
		Assert.False(dummy);
		// The request must still be open after 19 s of frames and must end within 2 s more, so it
		// gives up between 19 s and 21 s of engine time.
		Assert.False(EngineHost.RunUntil(() => noAvatar != null, (int)(19f / EngineHost.DeltaTime)));
		Assert.True(EngineHost.RunUntil(() => noAvatar != null, (int)(2f / EngineHost.DeltaTime)));
		Assert.False(noAvatar);
	}
}

public class VoiceChatTests : EngineTest
{
	/// <summary>
	/// Voice chat starts before any session exists. A four-player friends lobby is then created and
	/// the friend joins it as the other Steam user, so the talker list reads local user first, then
	/// the friend.
	/// </summary>
	[Fact]
	public void SteamVoiceFollowsTheSessionMutesHearsOthersAndSendsWhatTheMicrophoneHears()
	{
		MultiplayerSessionManager sessions = MultiplayerSessionTests.Boot(false);
		Object.FindObjectOfType<ConsoleUserManager>().SignInPrimaryUser((ok, u) => { }, 0);
		VoiceChatManager voice = Make<VoiceChatManager>();
		EngineHost.RunFrames(2);
		bool started = false;
		voice.StartVoiceChat(() => started = true);
		Assert.True(started && SteamHost.IsRecordingVoice);
		sessions.CreateNewMultiplayerSession(null, MultiplayerSessionVisibility.Friends, "v", 4, new List<KeyValuePair<string, string>>(), null);
		EngineHost.RunFrames(1);

		// The friend's machine joins the lobby and sends voice.
		SteamHost.CurrentUser = MultiplayerSessionTests.FRIEND;
		// The join runs as the friend. CurrentUser is reset right after, so the following calls
		// act for the local machine.
		SteamMatchmaking.JoinLobby(((SteamMultiplayerSession)sessions.CurrentMultiplayerSession).SteamIDLobby);
		SteamHost.CurrentUser = SteamHost.LocalUser;
		// Sends raw bytes from the friend to the local user on P2P channel 0, then runs two frames
		// so the manager can read and play them.
		System.Action<byte[]> friendSpeaks = pcm =>
		{
			SteamHost.CurrentUser = MultiplayerSessionTests.FRIEND;
			SteamNetworking.SendP2PPacket(SteamHost.LocalUser, pcm, (uint)pcm.Length, EP2PSend.k_EP2PSendUnreliableNoDelay, 0);
			SteamHost.CurrentUser = SteamHost.LocalUser;
			EngineHost.RunFrames(2);
		};
		List<IVoiceChatUser> talkers = voice.GetVoiceChatUsers();
		Assert.Equal(new[] { SteamHost.LocalUser.m_SteamID.ToString(), MultiplayerSessionTests.FRIEND.m_SteamID.ToString() }, talkers.ConvertAll(u => u.UserUniqueID));
		// The local user holds push-to-talk and the friend is muted, so a quiet packet from the
		// muted friend must not mark them as talking.
		talkers[0].HasPlayerPushedToTalk = true;
		talkers[1].ToggleMutePlayer();
		friendSpeaks(new byte[640]);
		Assert.False(talkers[1].IsPlayerTalking);
		// Once unmuted, a loud packet and then a short all-zero packet arrive. The friend counts
		// as talking, the local user does not, and the AudioSource is playing.
		talkers[1].ToggleMutePlayer();
		byte[] loud = new byte[2000];
		System.Array.Fill(loud, (byte)0x40);
		friendSpeaks(loud);
		friendSpeaks(new byte[640]);
		Assert.True(talkers[1].IsPlayerTalking);
		Assert.False(talkers[0].IsPlayerTalking);
		Assert.True(voice.GetComponent<AudioSource>().isPlaying);
		// The short quiet packet plays alone: nothing of the loud one before it is left in the clip.
		float[] played = new float[1000];
		voice.GetComponent<AudioSource>().clip.GetData(played, 0);
		Assert.All(played, sample => Assert.Equal(0f, sample));
		talkers[1].ToggleMutePlayer();

		// Seen from the friend, no packet is waiting yet on channel 0.
		SteamHost.CurrentUser = MultiplayerSessionTests.FRIEND;
		uint size;
		Assert.False(SteamNetworking.IsP2PPacketAvailable(out size, 0));
		SteamHost.CurrentUser = SteamHost.LocalUser;

		// The microphone hears more than the first buffer holds: the buffer grows and all is sent.
		SteamHost.Speak(new byte[10000]);
		EngineHost.RunFrames(1);
		SteamHost.CurrentUser = MultiplayerSessionTests.FRIEND;
		// The first packet the friend sees is 10000 bytes, so the whole capture went out in one
		// send.
		Assert.True(SteamNetworking.IsP2PPacketAvailable(out size, 0));
		Assert.Equal(10000u, size);
		SteamHost.CurrentUser = SteamHost.LocalUser;

		// On Steam, both channel calls still answer: adding calls back once, and removing calls
		// back with null channels, so the count reaches 2.
		int answered = 0;
		voice.AddUserToChatChannel(null, 1, () => answered++);
		voice.RemoveUserFromAllChatChannels(null, channels => answered += channels == null ? 1 : 0);
		Assert.Equal(2, answered);

		// Ending voice stops recording, removes the AudioSource after a frame and clears the
		// friend's mute, which was set again before the P2P check. Leaving the session then
		// empties the talker list.
		voice.EndVoiceChat();
		EngineHost.RunFrames(1);
		Assert.False(SteamHost.IsRecordingVoice);
		Assert.Null(voice.GetComponent<AudioSource>());
		Assert.False(talkers[1].IsPlayerMuted);
		sessions.LeaveSession(null, sessions.CurrentMultiplayerSession, null);
		Assert.Empty(voice.GetVoiceChatUsers());
	}
}
