using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives in the blank scene: waits for the target scene's bundles, then loads the scene stored in
/// levelToLoadAfterBlank.
/// </summary>
public class BlankSceneScript : MonoBehaviour 
{
	private readonly static bool LOAD_ASYNC			= true;
	
	// GetClientData Vars, class specific variable data should go under here
	private bool 											m_GettingAssetBundles;
	private bool 											m_AssetBundlesLoaded;
	private bool											m_SceneLoaded;

	private AsyncOperation 									m_SceneLoadAsyncOperation 			= null;
	
	private int												m_FramesToWait						= 1;

	void Awake()
	{
	}
	
	void Update()
	{
		string levelToLoadAfterBlank = JALVIBEXApplication.levelToLoadAfterBlank;

		// Bundle loading is started only once; AssetBundlesLoaded sets the flag whether it
		// succeeded or not.
		if( !m_GettingAssetBundles )
		{
			m_GettingAssetBundles = true;
			if( MonoBehaviourSingletonPersistent<jalvibexAssetBundleManager>.Instance != null )
			{
				MonoBehaviourSingletonPersistent<jalvibexAssetBundleManager>.Instance.LoadAssetBundlesForScene( levelToLoadAfterBlank, AssetBundlesLoaded );
			}
			else
			{
				// Without a bundle manager there is nothing to wait for, so the bundles are
				// treated as loaded right away.
				AssetBundlesLoaded(true);
			}
		}

		{
			if( !m_SceneLoaded && m_AssetBundlesLoaded && JALVIBEXApplication.CanStreamedLevelBeLoaded(levelToLoadAfterBlank) )
			{
				// Starting at 1, this returns on two frames before loading, giving the blank scene
				// time to render.
				if( m_FramesToWait >= 0 )
				{
					m_FramesToWait--;
					return;
				}

				// Frees assets from the previous scene before the next one loads, while only the
				// blank scene is in memory.
				Resources.UnloadUnusedAssets();
				
				if( LOAD_ASYNC )
				{
					MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>.Instance.StartCoroutine( LoadSceneAsync(levelToLoadAfterBlank) );
				}
				else
				{
					JALVIBEXApplication.LoadLevel(levelToLoadAfterBlank);
					JALVIBEXApplication.isInBlankScene 	= false;
					// we need to call this cos we arent calling LoadLevel() on this application to get to our blank scene, so we need to call done to signify
					// any listening classes that now is the time to be active. This is what has happend in the past, hence this code!
					JALVIBEXApplication.OnLevelWasLoaded(-1);
				}
				// Set as soon as the load starts, so a later Update never starts a second load.
				m_SceneLoaded = true;
			}
		}
	}
	
	private IEnumerator LoadSceneAsync( string a_SceneToLoad )
	{
		m_SceneLoadAsyncOperation = SceneManager.LoadSceneAsync(a_SceneToLoad);
		while( !m_SceneLoadAsyncOperation.isDone )
		{
			yield return null;
		}
		// Cleared only after the scene has loaded, so isInBlankScene stays true for the whole
		// transition.
		JALVIBEXApplication.isInBlankScene 	= false;
		// we need to call this cos we arent calling LoadLevel() on this application to get to our blank scene, so we need to call done to signify
		// any listening classes that now is the time to be active. This is what has happend in the past, hence this code!
		JALVIBEXApplication.OnLevelWasLoaded(-1);
	}
	
	private void GetStreamingLevelProgress( ref float progressComplete, ref float totalAmount )
	{
		string levelToLoadAfterBlank = JALVIBEXApplication.levelToLoadAfterBlank;

		// Adds one unit to the total only for scenes in the build, so progressComplete /
		// totalAmount stays within 0..1.
		if( jalvibexBuildHelper.HasSceneInBuild(levelToLoadAfterBlank) )
		{
			progressComplete += JALVIBEXApplication.GetStreamProgressForLevel( levelToLoadAfterBlank );
			totalAmount ++;
		}
	}
	
	private void AssetBundlesLoaded( bool success )
	{
		m_AssetBundlesLoaded = true;
	}
}
