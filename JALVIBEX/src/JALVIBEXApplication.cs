/*
 * Static facade over UnityEngine.Application, with most members passing straight to the Unity
 * property or method of the same name. It also runs a two-step scene change. LoadLevelThroughBlank
 * stores the target in levelToLoadAfterBlank, queues an optional callback in
 * OnLevelWasLoadedEvent, and loads "scBlankScene" in a coroutine on the StaticMonoBehaviourEvents
 * instance. BlankSceneScript then reads levelToLoadAfterBlank, loads that scene, clears
 * isInBlankScene and calls OnLevelWasLoaded(-1), which fires the queued callbacks once.
 * BlockBlankSceneLoadActivation lets other code hold the blank scene back before it activates.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

public class JALVIBEXApplication
{
	// --------------------------------------------------------------------------
	public static int	loadedLevel				{ get{ return Application.loadedLevel; } }
	/// <summary>
	/// Last level name seen. LoadLevel(string) sets it before the load starts, and the getter
	/// refreshes it whenever Unity reports a name; it stays null until either happens.
	/// </summary>
	private static string m_LoadedLevelName		= null;
	public static string loadedLevelName		
	{ 
		get
		{ 
			// When Unity reports null or empty, the cached name is returned unchanged rather than
			// overwritten.
			if( !string.IsNullOrEmpty(Application.loadedLevelName) )
				m_LoadedLevelName = Application.loadedLevelName;
			
			return m_LoadedLevelName;
		}
	}
	public static bool	isLoadingLevel			{ get{ return Application.isLoadingLevel;} }
	public static int	levelCount				{ get{ return Application.levelCount; } }
	public static int streamedBytes				{ get{ return Application.streamedBytes; } }

	public static bool	isPlaying				{ get{ return Application.isPlaying; } }
	public static bool	isEditor				{ get{ return Application.isEditor; } }
	public static bool	isWebPlayer				{ get{ return Application.isWebPlayer; } }
	public static RuntimePlatform
						platform				{ get{ return Application.platform; } }
	public static bool	runInBackground
	{ 
		get{ return Application.runInBackground; }
		set
		{ 
			Application.runInBackground = value; 
		}
	}
	
	public static string dataPath				{ get{ return Application.dataPath; } }
	public static string streamingAssetsPath	{ get{ return Application.streamingAssetsPath; } }
	public static string persistentDataPath		{ get{ return Application.persistentDataPath; } }
	public static string temporaryCachePath		{ get{ return Application.temporaryCachePath; } }
	
	public static string srcValue				{ get{ return Application.srcValue; } }
	public static string absoluteURL			{ get{ return Application.absoluteURL; } }

	public static string unityVersion			{ get{ return Application.unityVersion; } }
	public static bool	webSecurityEnabled		{ get{ return Application.webSecurityEnabled; } }
	public static int	targetFrameRate
	{ 
		get{ return Application.targetFrameRate; } 
		set
		{ 
			Application.targetFrameRate = value; 
		}
	}

	public static SystemLanguage	systemLanguage	{ get{ return Application.systemLanguage; } }
	public static ThreadPriority	backgroundLoadingPriority
	{ 
		get
		{
			return Application.backgroundLoadingPriority;
		} 
		set
		{
			Application.backgroundLoadingPriority = value;
		}
	}
	
	public static NetworkReachability	internetReachability	{ get{ return Application.internetReachability; } }
	public static bool		genuine					{ get{ return Application.genuine; } }
	public static bool		genuineCheckAvailable	{ get{ return Application.genuineCheckAvailable; } }

	/// <summary>
	/// While true, the blank-scene coroutine keeps that scene from activating; setting it back to
	/// false lets the load finish at the next frame's check.
	/// </summary>
	public static bool		BlockBlankSceneLoadActivation	{ get; set; }


	// --------------------------------------------------------------------------
	public static void Quit()
	{
		Application.Quit();
	}
	public static void CancelQuit()
	{
		Application.CancelQuit();
	}
	
	/// <summary>
	/// Only this overload records the name, so after LoadLevel(int) loadedLevelName depends
	/// entirely on what Unity reports.
	/// </summary>
	public static void LoadLevel( string name )
	{
		m_LoadedLevelName = name;
		Application.LoadLevel(name);
	}
	public static void LoadLevel( int index )
	{
		Application.LoadLevel(index);
	}
	public static void LoadLevelAsync( string levelName )
	{
		Application.LoadLevelAsync( levelName);
	}
	public static void LoadLevelAsync( int index )
	{
		Application.LoadLevelAsync( index );
	}

	public static void LoadLevelAdditiveAsync( string levelName )
	{
		Application.LoadLevelAdditiveAsync(levelName);
	}
	public static void LoadLevelAdditiveAsync( int index )
	{
		Application.LoadLevelAdditiveAsync(index);
	}
	
	public static void LoadLevelAdditive( string name )
	{
		Application.LoadLevelAdditive( name );
	}
	public static void LoadLevelAdditive( int index )
	{
		Application.LoadLevelAdditive(index);
	}
	
	public static float GetStreamProgressForLevel( string levelName )
	{
		return Application.GetStreamProgressForLevel(levelName);
	}
	public static float GetStreamProgressForLevel( int levelIndex )
	{
		return Application.GetStreamProgressForLevel(levelIndex);
	}
	
	public static bool CanStreamedLevelBeLoaded( string levelName )
	{
		return Application.CanStreamedLevelBeLoaded(levelName);
	}
	public static bool CanStreamedLevelBeLoaded( int levelIndex )
	{
		return Application.CanStreamedLevelBeLoaded(levelIndex);
	}
	
	
	public static void CaptureScreenshot(string filename, int superSize = 0)
	{
		Application.CaptureScreenshot( filename, superSize );
	}
	
	
	public static void ExternalCall( string functionName, params object[] args )
	{
		Application.ExternalCall(functionName, args);
	}
	public static void ExternalEval( string script )
	{
	}
	
	public static void OpenURL( string url )
	{
		Application.OpenURL(url);
	}

	public static void RegisterLogCallback( Application.LogCallback handler)
	{
		Application.RegisterLogCallback( handler);
	}
	public static void RegisterLogCallbackThreaded( Application.LogCallback handler)
	{
		Application.RegisterLogCallbackThreaded( handler);
	}

	public static AsyncOperation RequestUserAuthorization( UserAuthorization mode )
	{
		return Application.RequestUserAuthorization( mode );
	}
	public static bool HasUserAuthorization( UserAuthorization mode )
	{
		return Application.HasUserAuthorization(mode);
	}
	
#region Blank scene loading. We dont want to not show the splashscreen..As such a blank scene is loaded in between,
//		which can force you to see the splashscreen for a short amount of time.
//
	/// <summary>
	/// Gets a value indicating whether this <see cref="JALVIBEXApplication"/> is in blank scene.
	/// </summary>
	public static bool isInBlankScene
	{
		get;
		set;
	}
	
	/// <summary>
	/// Gets or sets the name of the level to load after blank.
	/// </summary>
	public static string levelToLoadAfterBlank
	{
		get;
		set;
	}
	
	/// <summary>
	/// Callbacks queued by LoadLevelThroughBlank; OnLevelWasLoaded raises and then empties it, so
	/// each callback runs at most once.
	/// </summary>
	private static event Action OnLevelWasLoadedEvent;
	/// <summary>
	/// Loads the level through blank.
	/// </summary>
	/// <param name="a_Name">A name.</param>
	/// <param name="a_Callback">A callback.</param>
	public static void LoadLevelThroughBlank( string a_Name, Action a_Callback = null )
	{
		// A null callback adds nothing, but callbacks queued earlier stay and fire with this load.
		if( a_Callback != null )
		{
			OnLevelWasLoadedEvent += a_Callback;
		}
		// Must be set before the blank scene runs, because BlankSceneScript reads it on its first
		// Update to choose the next scene.
		levelToLoadAfterBlank = a_Name;
		// A static class cannot start coroutines, so the coroutine is hosted on the
		// StaticMonoBehaviourEvents instance.
		MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>.Instance.StartCoroutine(LoadSceneAsync("scBlankScene"));
		// Cleared by BlankSceneScript when it hands over to the target scene.
		isInBlankScene = true;
	}
	
	/// <summary>
	/// Loads the scene async.
	/// </summary>
	/// <returns>The scene async.</returns>
	/// <param name="a_SceneToLoad">A scene to load.</param>
	private static IEnumerator LoadSceneAsync( string a_SceneToLoad )
	{
		AsyncOperation _SceneLoadAsyncOperation = SceneManager.LoadSceneAsync(a_SceneToLoad);
		// With activation held, Unity loads the scene in the background but keeps isDone false
		// until activation is allowed.
		if( BlockBlankSceneLoadActivation )
		{
			_SceneLoadAsyncOperation.allowSceneActivation = false;
		}

		// Polled once per frame and read live, so clearing the flag from any other code ends the
		// wait.
		while( BlockBlankSceneLoadActivation )
		{
			yield return null;
		}
		
		// Set unconditionally, which changes nothing when activation was never held.
		_SceneLoadAsyncOperation.allowSceneActivation = true;
		// Nothing follows the wait; the callbacks fire from BlankSceneScript, not from here.
		while( !_SceneLoadAsyncOperation.isDone )
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Raises the level was loaded event.
	/// called from UnityEngine.MonoBehaviour when a scene is loaded
	/// </summary>
	/// <param name="a_LevelID">A level I.</param>
	public static void OnLevelWasLoaded( int a_LevelID )
	{
		// Raises every queued callback, then empties the event; a callback added during the raise
		// is cleared too.
		if( OnLevelWasLoadedEvent != null )
		{
			OnLevelWasLoadedEvent();
			OnLevelWasLoadedEvent	 = null;
		}
	}

	/// <summary>
	/// Touches the multiplier.
	/// </summary>
	/// <returns>The multiplier.</returns>
	public static float TouchMultiplier()
	{
		// Fixed at 1, so any value scaled by it is unchanged: a 12-pixel drag stays 12.
		return 1.0f;
	}

	/// <summary>
	/// Checks the shader level.
	/// </summary>
	/// <returns><c>true</c>, if the shader level is at least 30, <c>false</c> otherwise.</returns>
	public static bool ShaderLevelOK()
	{
		// Unity reports shader capability as model times ten, so 30 means Shader Model 3.0; a
		// device at 25 fails, while one at 35 or 50 passes.
		return SystemInfo.graphicsShaderLevel >= 30;
	}

#endregion
}
