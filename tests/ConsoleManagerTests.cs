using System.Collections.Generic;
using JALVIBEX.ConsoleManagers;
using JALVIBEX.ConsoleManagers.Achievements;
using JALVIBEX.ConsoleManagers.User;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void TheBootInitialisesTheManagersWithSteamModulesAndOpensTheMenu()
	{
		Assert.Equal(0, Program.Main(new string[0]));

		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.Contains("Loaded build v1.0.1.1 revision [b5c968d].", EngineHost.Log);
		Assert.True(Object.FindObjectOfType<standaloneMenu>().buttons[3].button.gameObject.activeSelf);
		Assert.Equal(1, saveManager.GetInt("firstTimeSettings"));
		Assert.True(ConsoleManagerLoadNextScene.m_ConsoleManagerSceneHasLoaded);
		Assert.Equal("scConsoleManagersInit", ConsoleManagerLoadNextScene.m_LoadedFromScene);
		Assert.True(SteamManager.Initialized);
		Assert.Contains("ConsoleUserManager initialised for Steam with SteamConsoleUserModule.", EngineHost.Log);
		Assert.Contains("AchievementsManager initialised for Steam with SteamAchievementsModule.", EngineHost.Log);
		Assert.Contains("MultiplayerSessionManager initialised for Steam with SteamMultiplayerSessionModule.", EngineHost.Log);
		Assert.Contains("GamePresenceManager initialised for Steam with no module.", EngineHost.Log);
		Assert.Contains("UserProfileDisplayManager initialised for Steam with SteamUserProfileDisplayModule.", EngineHost.Log);
		Assert.Contains("VoiceChatManager initialised for Steam with SteamVoiceChatModule.", EngineHost.Log);
	}
}

public class ConsoleUserTests : EngineTest
{
	/// <summary>
	/// The managers as the boot scene holds them, initialised by the root manager's first frame.
	/// </summary>
	internal static ConsoleUserManager Boot(bool a_Editor)
	{
		EngineHost.IsEditor = a_Editor;
		Make<SteamManager>();
		Make<RootConsoleManager>();
		ConsoleUserManager users = Make<ConsoleUserManager>();
		// Without this frame no module is set yet, and sign-in answers false at once, as the last
		// user test checks.
		EngineHost.RunFrames(1);
		return users;
	}

	[Fact]
	public void EditorModuleSignsInByJoystickAndIdAndSignsOutWithCtrlAltZ()
	{
		ConsoleUserManager users = Boot(true);
		IConsoleUser answered = null, signedIn = null, signedOut = null;
		users.OnConsoleUserSignedIn += u => signedIn = u;
		users.OnConsoleUserSignedOut += u => signedOut = u;

		// Sign-in answers a frame later, not inside the call; the dummy's id is Dummy_ plus the
		// given index.
		users.SignInPrimaryUser((ok, u) => answered = ok ? u : null, 2);
		Assert.Null(answered);
		EngineHost.RunFrames(1);
		Assert.Equal("Dummy_2", answered.UserUniqueID);
		Assert.Same(answered, users.PrimaryUser);
		Assert.Same(answered, signedIn);

		// Signing in by string id adds a second user rather than replacing the first.
		users.SignInPrimaryUser((ok, u) => answered = u, "abc");
		EngineHost.RunFrames(1);
		Assert.Equal("Dummy_abc", users.PrimaryUser.UserUniqueID);
		Assert.Equal(2, users.AllUsers.Count);

		EngineHost.SetKey(KeyCode.LeftControl, true);
		EngineHost.SetKey(KeyCode.LeftAlt, true);
		EngineHost.SetKey(KeyCode.Z, true);
		EngineHost.RunFrames(3);
		Assert.Same(answered, signedOut);
		Assert.Null(users.PrimaryUser);
		Assert.Same(answered, users.LastValidPrimaryUser);
		Assert.Single(users.AllUsers);

		bool? iconLoaded = null;
		// The dummy user has no icon: the callback runs within the call with false.
		answered.GetUserIconAsync(ConsoleUserManager.UserIconSize.Small, (ok, icon) => iconLoaded = ok);
		Assert.False(iconLoaded);
		Assert.Equal("DummyDummy", users.GetAllUsersKnownToConsole()[0].UserUniqueID);
		Assert.True(users.CanChangePrimaryUser());
		users.DoChangePrimaryUser();
		Assert.Empty(users.AllUsers);
	}

	[Fact]
	public void SteamModuleSignsInTheLocalSteamUserWithABlankAvatar()
	{
		ConsoleUserManager users = Boot(false);
		IConsoleUser answered = null;
		users.SignInPrimaryUser((ok, u) => answered = u, 0);
		Assert.Null(answered);
		EngineHost.RunFrames(1);

		Assert.IsType<JALVIBEX.ConsoleManagers.User.SteamUser>(answered);
		// The Steam user's id is the local SteamID written in decimal.
		Assert.Equal(SteamHost.LocalUser.m_SteamID.ToString(), answered.UserUniqueID);
		Assert.Equal(SteamHost.LocalPersonaName, answered.UserDisplayName);
		Assert.Same(answered, users.PrimaryUser);
		// Changing the primary user is allowed with the editor module but not with Steam.
		Assert.False(users.CanChangePrimaryUser());

		Texture2D avatar = null;
		answered.GetUserIconAsync(ConsoleUserManager.UserIconSize.Large, (ok, icon) => avatar = icon);
		// The avatar is read without running a frame, so it arrives within the call.
		Assert.Equal(184, avatar.width);
	}

	[Fact]
	public void SigningTheSameSteamUserInTwiceListsOneUser()
	{
		ConsoleUserManager users = Boot(false);
		int signedIn = 0;
		users.OnConsoleUserSignedIn += u => signedIn++;
		// Two sign-ins of the same user before any frame must list one user and raise the sign-in
		// event once.
		users.SignInPrimaryUser((ok, u) => { }, 0);
		users.SignInPrimaryUser((ok, u) => { }, 0);
		EngineHost.RunFrames(2);
		Assert.Single(users.AllUsers);
		Assert.Equal(1, signedIn);
	}

	[Fact]
	public void WithoutSteamTheSteamModuleFallsBackToADummyUser()
	{
		// No SteamManager is made, so the Steam module falls back to a dummy named from the given
		// id.
		EngineHost.IsEditor = false;
		Make<RootConsoleManager>();
		ConsoleUserManager users = Make<ConsoleUserManager>();
		EngineHost.RunFrames(1);
		IConsoleUser answered = null;
		users.SignInPrimaryUser((ok, u) => answered = u, "7");
		EngineHost.RunFrames(1);
		Assert.Equal("Dummy_7", answered.UserUniqueID);
	}

	[Fact]
	public void NoModuleAnswersFalseAndANullCallbackSignsNobodyIn()
	{
		Make<RootConsoleManager>();
		ConsoleUserManager users = Make<ConsoleUserManager>();
		bool? success = null;
		// Before the first frame there is no module: the callback gets false at once and the
		// console's user list is null, not empty.
		users.SignInPrimaryUser((ok, u) => success = ok, 1);
		Assert.False(success);
		Assert.Null(users.GetAllUsersKnownToConsole());

		EngineHost.RunFrames(1);
		users.SignInPrimaryUser(null, 1);
		EngineHost.RunFrames(2);
		Assert.Null(users.PrimaryUser);
		Assert.Empty(users.AllUsers);
	}
}

public class AchievementsTests : EngineTest
{
	/// <summary>
	/// Id 7 with a total of 3; the Steam stat key 7_ST and the PlayerPrefs key Achievement_7 are
	/// built from the id.
	/// </summary>
	private static readonly AchievementData SCOUT = new AchievementData(7, "Scout", "Found them all", "Find them all", 3, "gp_scout");

	private static AchievementsManager Boot(bool a_Editor)
	{
		ConsoleUserTests.Boot(a_Editor);
		AchievementsManager achievements = Make<AchievementsManager>();
		EngineHost.RunFrames(1);
		return achievements;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ProgressAddsUpStopsAtTheTotalAndSurvivesARestart(bool a_Editor)
	{
		AchievementsManager achievements = Boot(a_Editor);
		List<int> progressed = new List<int>();
		int completed = 0;
		AchievementsManager.OnAchievementProgressed = (a, p) => progressed.Add(p);
		AchievementsManager.OnAchievementCompleted = a => completed++;

		// A null achievement is ignored, so only the 2 is reported.
		achievements.UpdateAchievementProgress(null, SCOUT, 2);
		achievements.UpdateAchievementProgress(null, null, 1);
		Assert.Equal(new[] { 2 }, progressed);
		Assert.False(achievements.HasCompletedAchievement(SCOUT));

		// Progress of 2 survives the restart; adding 5 passes the total and is stored as 3, and
		// completion is reported once though another 1 follows.
		Restart();
		achievements = Boot(a_Editor);
		achievements.UpdateAchievementProgress(null, SCOUT, 5);
		achievements.UpdateAchievementProgress(null, SCOUT, 1);
		Assert.Equal(1, completed);
		Assert.True(achievements.HasCompletedAchievement(SCOUT));
		Assert.Equal(3, PlayerPrefs.GetInt("Achievement_7"));
		// The callbacks are static, so they are cleared to keep them out of other tests.
		AchievementsManager.OnAchievementProgressed = null;
		AchievementsManager.OnAchievementCompleted = null;
	}

	[Fact]
	public void SteamModuleSetsTheStatAndAchievementAndStoresAfterFiveQuietSeconds()
	{
		AchievementsManager achievements = Boot(false);
		achievements.UpdateAchievementProgress(null, SCOUT, 1);
		Assert.Equal(1, SteamHost.Stats["7_ST"]);

		// Stats are stored after five seconds with no update: the update at 4 seconds restarts the
		// wait, so nothing is stored 4 seconds later, but 1.5 seconds more (5.5 since that update)
		// stores 3.
		EngineHost.RunFrames((int)(4f / EngineHost.DeltaTime));
		achievements.UpdateAchievementProgress(null, SCOUT, 2);
		Assert.Contains("7", SteamHost.Achievements);
		EngineHost.RunFrames((int)(4f / EngineHost.DeltaTime));
		Assert.False(SteamHost.StoredStats.ContainsKey("7_ST"));

		EngineHost.RunFrames((int)(1.5f / EngineHost.DeltaTime));
		Assert.Equal(3, SteamHost.StoredStats["7_ST"]);
	}
}
