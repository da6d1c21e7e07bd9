using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JALVIBEX.ConsoleManagers;
using JALVIBEX.ConsoleManagers.User;
using JALVIBEX.ConsoleManagers.Achievements;

/// <summary>
/// The start: does the Unity player's part and no more. It gives the build's scene list, creates
/// each scene's objects as the scene file would hold them, opens the build's first scene and runs
/// frames until the console managers have initialised and the game's loader has opened the menu.
/// </summary>
public static class Program
{
	public const string SCENE_PRE_MAIN_MENU = "scPreMainMenu";
	public const string SCENE_MENU = "menu";

	/// <summary>
	/// The framework's own scenes come first: the player opens the build's first scene.
	/// </summary>
	public static readonly string[] SCENES = new string[] { ConsoleManagerLoadNextScene.SCENE_CONSOLE_MANAGERS, SCENE_PRE_MAIN_MENU, "scBlankScene" }
		.Concat( jalvibexBuildInfo.SCENES_IN_BUILD ).ToArray();

	public static int Main( string[] a_Args )
	{
		List<string> l_Passed = new List<string>();
		SceneManager.sceneLoaded += ( a_Scene, a_Mode ) => l_Passed.Add( a_Scene.name );
		EngineHost.SetBuildScenes( SCENES );
		EngineHost.SetSceneBuilder( ConsoleManagerLoadNextScene.SCENE_CONSOLE_MANAGERS, BuildBootScene );
		EngineHost.SetSceneBuilder( SCENE_PRE_MAIN_MENU, () => new GameObject( "loaderManager" ).AddComponent<loaderManager>() );
		EngineHost.SetSceneBuilder( SCENE_MENU, BuildMenuScene );
		SceneManager.LoadScene( 0 );

		bool l_InMenu = EngineHost.RunUntil( () => SceneManager.GetActiveScene().name == SCENE_MENU, 600 );
		EngineHost.RunFrames( 2 );

		Console.WriteLine( "Booted on " + ConsoleUserManager.CurrentPlatform + " through " + string.Join( ", ", l_Passed ) + " after " + Time.frameCount + " frames." );
		if( !l_InMenu )
		{
			Console.WriteLine( "The start did not reach " + SCENE_MENU + "." );
			return 1;
		}
		Console.WriteLine( "The menu shows: " + string.Join( ", ", UnityEngine.Object.FindObjectOfType<standaloneMenu>().buttons.Where( b => b.button.gameObject.activeSelf ).Select( b => b.button.name ) ) + "." );
		Console.WriteLine( "Options applied: music " + optionsManager.musicValue + ", sfx " + optionsManager.sfxValue + ", shadows " + optionsManager.shadowValue + ", bloom " + optionsManager.bloomValue
			+ ", view " + optionsManager.viewValue + ", aim " + optionsManager.aimXValue + "/" + optionsManager.aimYValue + ", move " + optionsManager.moveValue
			+ ", " + Screen.width + "x" + Screen.height + ( Screen.fullScreen ? " full screen" : " windowed" ) + " at " + Application.targetFrameRate + " fps." );
		return 0;
	}

	/// <summary>
	/// The objects of the menu that its own code looks up: the buttons, the options with a control
	/// for each setting (saved under the setting's name), the reset screen and the user panel.
	/// </summary>
	public static void BuildMenuScene()
	{
		standaloneMenu l_Menu = Wired<standaloneMenu>( m => m.buttons = new[] { "play", "options", "reset", "quit" }
			.Select( n => new standaloneMenu.standalonePos { button = Off( n ).AddComponent<RectTransform>(), activateStandaloneOnly = n == "quit" } ).ToArray() );
		Wired<optionsManager>( o =>
		{
			foreach( FieldInfo l_Field in typeof( optionsManager ).GetFields() )
			{
				if( l_Field.Name.EndsWith( "Pref" ) ) l_Field.SetValue( o, l_Field.Name.Replace( "Pref", "" ) );
				else if( l_Field.FieldType == typeof( sliderManager ) ) l_Field.SetValue( o, Wired<sliderManager>( s => s.fillBar = s.gameObject.AddComponent<RectTransform>() ) );
				else if( l_Field.FieldType == typeof( checkboxManager ) ) l_Field.SetValue( o, Wired<checkboxManager>( c => c.checkMark = new GameObject( "checkMark" ) ) );
			}
			o.tabs = new optionsManager.tab[0];
			o.optionsMenu = Off( "optionsMenu" );
			o.bg = Off( "optionsBg" );
		} );
		Wired<resetUI>( r => { r.description = Off( "description" ).AddComponent<Text>(); r.resetButton = Off( "resetButton" ); r.cancelButton = Off( "cancelButton" ); r.confirmButton = Off( "confirmButton" ); } );
		Wired<mainMenuUserUI>( u => u.m_SignedOutMessage = Off( "signedOutMessage" ) );
		new GameObject( "userSignOutHandler" ).AddComponent<userSignOutHandler>();
	}

	/// <summary>
	/// A component whose fields are set before it wakes, as the scene file sets them.
	/// </summary>
	public static T Wired<T>( Action<T> a_Wire ) where T : Component
	{
		GameObject l_Object = Off( typeof( T ).Name );
		T l_Component = l_Object.AddComponent<T>();
		a_Wire( l_Component );
		l_Object.SetActive( true );
		return l_Component;
	}

	public static GameObject Off( string a_Name )
	{
		GameObject l_Object = new GameObject( a_Name );
		l_Object.SetActive( false );
		return l_Object;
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
