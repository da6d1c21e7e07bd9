using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using JALVIBEX.ConsoleManagers;
using JALVIBEX.ConsoleManagers.User;
using JALVIBEX.ConsoleManagers.Achievements;

/// <summary>
/// The start: does the Unity player's part and no more. It gives the build's scene list, creates
/// the boot scene's objects as the scene file would hold them, opens the build's first scene and
/// runs frames until the console managers have initialised and the boot has moved on.
/// </summary>
public static class Program
{
	public const string SCENE_PRE_MAIN_MENU = "scPreMainMenu";

	/// <summary>
	/// The framework's own scenes come first: the player opens the build's first scene.
	/// </summary>
	public static readonly string[] SCENES = new string[] { ConsoleManagerLoadNextScene.SCENE_CONSOLE_MANAGERS, SCENE_PRE_MAIN_MENU, "scBlankScene" }
		.Concat( jalvibexBuildInfo.SCENES_IN_BUILD ).ToArray();

	public static int Main( string[] a_Args )
	{
		EngineHost.SetBuildScenes( SCENES );
		EngineHost.SetSceneBuilder( ConsoleManagerLoadNextScene.SCENE_CONSOLE_MANAGERS, BuildBootScene );
		SceneManager.LoadScene( 0 );

		bool booted = EngineHost.RunUntil( () => SceneManager.GetActiveScene().name == SCENE_PRE_MAIN_MENU, 600 );
		EngineHost.RunFrames( 2 );

		Console.WriteLine( booted
			? "Booted on " + ConsoleUserManager.CurrentPlatform + " into " + SceneManager.GetActiveScene().name + " after " + Time.frameCount + " frames."
			: "The boot did not reach " + SCENE_PRE_MAIN_MENU + "." );
		return booted ? 0 : 1;
	}

	/// <summary>
	/// The objects of scConsoleManagersInit, in the scene's order: the root manager first, since
	/// every console manager registers with it as it wakes, and the scene switch last.
	/// </summary>
	public static void BuildBootScene()
	{
		new GameObject( "SteamManager" ).AddComponent<SteamManager>();
		new GameObject( "StaticMonoBehaviourEvents" ).AddComponent<StaticMonoBehaviourEvents>();
		new GameObject( "RootConsoleManager" ).AddComponent<RootConsoleManager>();
		new GameObject( "ConsoleUserManager" ).AddComponent<ConsoleUserManager>();
		new GameObject( "AchievementsManager" ).AddComponent<AchievementsManager>();
		new GameObject( "MultiplayerSessionManager" ).AddComponent<JALVIBEX.ConsoleManagers.MPSession.MultiplayerSessionManager>();
		new GameObject( "GamePresenceManager" ).AddComponent<JALVIBEX.ConsoleManagers.GamePresence.GamePresenceManager>();
		new GameObject( "UserProfileDisplayManager" ).AddComponent<JALVIBEX.ConsoleManagers.UserProfileDisplay.UserProfileDisplayManager>();
		new GameObject( "VoiceChatManager" ).AddComponent<JALVIBEX.ConsoleManagers.VoiceChat.VoiceChatManager>();
		new GameObject( "ConsoleManagerLoadNextScene" ).AddComponent<ConsoleManagerLoadNextScene>();
	}
}
