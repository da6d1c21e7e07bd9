/*
 * Loads asset bundles on request and tells each requester when every bundle it asked for has
 * succeeded or failed. Awake reads a local manifest from streaming assets. The first bundle
 * coroutine starts a single download of the server manifest, and every bundle coroutine polls
 * until a server manifest is set. For each bundle, differing manifest hashes mean a server
 * download, which is also cached to local storage; equal hashes mean a load from the local cache
 * or from streaming assets. Each outcome updates the shared jalvibexAssetBundleData and calls
 * CheckForAssetBundleCallbackCompletion, which fires and removes the finished requests. The
 * progress methods sum the progress of in-flight web requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class jalvibexAssetBundleManager : MonoBehaviourSingletonPersistent<jalvibexAssetBundleManager>
{
	/// <summary>
	/// One pending request. IsComplete is true once every required bundle IsDownloaded, and that
	/// includes bundles that failed. An empty list counts as complete.
	/// </summary>
	public class AssetBundleLoadingCallback
	{
	    public List<jalvibexAssetBundleData> m_AssetBundlesRequired;
	    public Action<bool> m_Callback;

	    public AssetBundleLoadingCallback(List<jalvibexAssetBundleData> a_AssetBundlesRequired, Action<bool> a_Callback)
	    {
	        m_AssetBundlesRequired = a_AssetBundlesRequired;
	        m_Callback = a_Callback;
	    }

	    public bool IsComplete
	    {
	        get
	        {
	            for (int i = 0; i < m_AssetBundlesRequired.Count; i++)
	            {
	                if (!m_AssetBundlesRequired[i].IsDownloaded)
	                    return false;
	            }

	            return true;
	        }
	    }
	}

	/// <summary>
	/// When this is set and the game runs in the editor, each bundle load ends as an error after
	/// the manifest wait instead of loading anything.
	/// </summary>
	public bool m_FakeAssetBundlesInEditor = false;

	/// <summary>
	/// Scene filter for the "ForCurrentLoadingScene" progress methods. When it is null or empty,
	/// those methods report on all requests.
	/// </summary>
	string m_CurrentSceneToCheckForActiveWWWCalls;

	List<AssetBundleLoadingCallback> m_AssetBundleLoadingCallbacks = new List<AssetBundleLoadingCallback>();
	/// <summary>
	/// Every in-flight web request, including the manifest download. The list below pairs only the
	/// bundle downloads with their data, so progress can be filtered by scene.
	/// </summary>
	List<WWW> m_ActiveWWWCalls = new List<WWW>();
	List<KeyValuePair<jalvibexAssetBundleData, WWW>> m_ActiveWWWCallsWithAssetBundle = new List<KeyValuePair<jalvibexAssetBundleData, WWW>>();
	
	/// <summary>
	/// Set when the manifest coroutine starts and never cleared, so the server manifest is
	/// requested at most once per instance.
	/// </summary>
	bool m_LoadingAssetBundleManifest = false;
	bool m_FinishedLoadingAssetBundleManifest = false;
	/// <summary>
	/// Bundle coroutines wait until this is non-null. After a failed manifest download it is set to
	/// the local manifest.
	/// </summary>
	AssetBundleManifest m_ServerAssetBundleManifest;
	AssetBundleManifest m_LocalAssetBundleManifest;
	const string ASSET_BUNDLE_SAVED_VERSION_FILENAME = "AssetBundleSavedVersion";
	const string ASSET_BUNDLE_LOCAL_CACHING_FOLDER = "AssetBundles";
	const string ASSET_BUNDLE_MANIFEST_FILENAME = "AssetBundleManifest";
	const string ASSET_BUNDLE_STREAMING_ASSETS_DIRECTORY = "AssetBundles";
	const string ASSET_BUNDLE_STREAMING_ASSETS_MANIFEST_FILENAME = "XboxOne";

	public string CurrentSceneToCheckForActiveWWWCalls
	{
		get { return m_CurrentSceneToCheckForActiveWWWCalls; }
	}

	#region Events

	public static event Action OnAssetBundleManifestError;
	public static event Action<jalvibexAssetBundleData> OnAssetBundleDownloadError;

	static void OnAssetBundleManifestErrorEvent()
	{
		if (OnAssetBundleManifestError != null)
			OnAssetBundleManifestError();
	}

	static void OnAssetBundleDownloadErrorEvent(jalvibexAssetBundleData a_AssetBundleData)
	{
		if (OnAssetBundleDownloadError != null)
			OnAssetBundleDownloadError(a_AssetBundleData);
	}

	#endregion

	#region Properties And Getters

	public bool IsLoadingAssetBundleManifest
	{
		get { return m_LoadingAssetBundleManifest; }
	}

	public bool HasFinishedLoadingAssetBundleManifest
	{
		get { return m_FinishedLoadingAssetBundleManifest; }
	}

	public AssetBundleManifest ServerAssetBundleManifest
	{
		get { return m_ServerAssetBundleManifest; }
	}

	public AssetBundleManifest LocalAssetBundleManifest
	{
		get { return m_LocalAssetBundleManifest; }
	}

	/// <summary>
	/// True only once the manifest load has finished and the server manifest is still null. Because
	/// a failure falls back to the local manifest, this happens only when the local manifest is
	/// null as well.
	/// </summary>
	public bool GotErrorLoadingAssetBundleManifest
	{
		get { return IsLoadingAssetBundleManifest && HasFinishedLoadingAssetBundleManifest && ServerAssetBundleManifest == null; }
	}

	#endregion

	protected override void Awake()
	{
		base.Awake();

		// Unload(false) frees the container bundle but keeps the loaded manifest object. If the
		// file is absent, the local manifest stays null, and the hash comparison in each bundle
		// load relies on it being present.
		AssetBundle _ManifestBundle = AssetBundle.LoadFromFile(JALVIBEXApplication.streamingAssetsPath + "/" + ASSET_BUNDLE_STREAMING_ASSETS_DIRECTORY + "/" + ASSET_BUNDLE_STREAMING_ASSETS_MANIFEST_FILENAME);

		if (_ManifestBundle != null)
		{
			m_LocalAssetBundleManifest = _ManifestBundle.LoadAsset<AssetBundleManifest>(ASSET_BUNDLE_MANIFEST_FILENAME);
			_ManifestBundle.Unload(false);
		}
	}

	public bool AreAllAssetBundlesLoadedForScene(string a_SceneName)
	{
		// Checks m_DownloadedAssetBundle rather than IsDownloaded, so a failed bundle counts as
		// not loaded. A scene that needs no bundles returns true.
		List<jalvibexAssetBundleData> ABs = AssetBundlesRequiredForScene(a_SceneName);

		for (int ab = 0; ab < ABs.Count; ab++)
		{
			if (ABs[ab].m_DownloadedAssetBundle == null)
				return false;
		}

		return true;
	}

	public List<jalvibexAssetBundleData> AssetBundlesRequiredForScene(string a_SceneName)
	{
		List<jalvibexAssetBundleData> ABs = new List<jalvibexAssetBundleData>();

		for (int i = 0; i < jalvibexAssetBundleInfo.ASSET_BUNDLES.Length; i++)
		{
			jalvibexAssetBundleData ABD = jalvibexAssetBundleInfo.ASSET_BUNDLES[i];
			
			if (ABD.IsNeededForScene(a_SceneName))
			{
				ABs.Add(ABD);
			}
		}

		return ABs;
	}

	void CheckForAssetBundleCallbackCompletion()
	{
		// Walks backwards so that RemoveAt does not shift an entry that has not been checked yet.
		// A callback gets true only if none of its bundles errored.
		for (int i = m_AssetBundleLoadingCallbacks.Count - 1; i >= 0; i--)
		{
			AssetBundleLoadingCallback ABLC = m_AssetBundleLoadingCallbacks[i];
			
			if (ABLC.IsComplete)
			{
				Debug.Log("!!! Just finished loading all the asset bundles required! Hitting the callback now...");
				ABLC.m_Callback(ABLC.m_AssetBundlesRequired.TrueForAll(a_Bundle => !a_Bundle.m_BundleDownloadedWithError));
				m_AssetBundleLoadingCallbacks.RemoveAt(i);
			}
		}
	}

	public bool LoadAllAssetBundles(Action<bool> a_Callback)
	{
	    // Copies the table, so the request list and the static array are separate collections.
	    List<jalvibexAssetBundleData> assetBundles = new List<jalvibexAssetBundleData>(jalvibexAssetBundleInfo.ASSET_BUNDLES);
		
		return LoadAssetBundles(assetBundles, a_Callback);
	}

	public bool LoadAssetBundlesForScene(string a_SceneName, Action<bool> a_Callback)
	{
		List<jalvibexAssetBundleData> bundlesRequired = AssetBundlesRequiredForScene(a_SceneName);
		
		return LoadAssetBundles(bundlesRequired, a_Callback);
	}
	
	public bool LoadAssetBundle(string a_BundleName, Action<bool> a_CompleteCallback)
	{
		string[] bundleNames = { a_BundleName };

		return LoadAssetBundles(bundleNames, a_CompleteCallback);
	}

	/// <summary>
	/// Names are matched exactly and the first table match for each name is used. Names that are
	/// not in the table are dropped. If no name matches, the callback gets false right away and the
	/// method returns true to signal that the callback has already run.
	/// </summary>
	public bool LoadAssetBundles(string[] a_BundleNames, Action<bool> a_CompleteCallback)
	{
		List<jalvibexAssetBundleData> bundles = new List<jalvibexAssetBundleData>();

		for (int i = 0; i < a_BundleNames.Length; i++)
		{
			for (int j = 0; j < jalvibexAssetBundleInfo.ASSET_BUNDLES.Length; j++)
			{
				if (jalvibexAssetBundleInfo.ASSET_BUNDLES[j].m_BundleName == a_BundleNames[i])
				{
					bundles.Add(jalvibexAssetBundleInfo.ASSET_BUNDLES[j]);
					break;
				}
			}
		}

		if (bundles.Count == 0)
		{
			string bundleNames = string.Empty;

			for (int i = 0; i < a_BundleNames.Length; i++)
			{
				bundleNames += a_BundleNames[i];

				if (i < a_BundleNames.Length - 1)
				{
					bundleNames += ", ";
				}
			}

			a_CompleteCallback(false);
			return true;
		}

		return LoadAssetBundles(bundles, a_CompleteCallback);
	}

	/// <summary>
	/// Returns true when the callback has already been called, and false when it will be called
	/// later.
	/// </summary>
	public bool LoadAssetBundles(List<jalvibexAssetBundleData> a_AssetBundles, Action<bool> a_CompleteCallback)
	{
		bool areAllBundlesDownloaded = true;

		for (int i = 0; i < a_AssetBundles.Count; i++)
		{
			jalvibexAssetBundleData bundleDetails = a_AssetBundles[i];

			// A bundle that failed earlier forces a new attempt, even though IsDownloaded counts
			// it as done.
			if (!bundleDetails.IsDownloaded || bundleDetails.m_BundleDownloadedWithError)
			{
				areAllBundlesDownloaded = false;
				break;
			}
		}

		if (areAllBundlesDownloaded)
		{
			Debug.Log("All bundles are already downloaded - hitting callback!");
			a_CompleteCallback(true);
			return true;
		}

		// The callback is registered before any coroutine starts. A coroutine runs until its first
		// yield, so the fake-editor path can call CheckForAssetBundleCallbackCompletion
		// immediately, and that call needs to find this entry.
		m_AssetBundleLoadingCallbacks.Add(new AssetBundleLoadingCallback(a_AssetBundles, a_CompleteCallback));

		for (int i = 0; i < a_AssetBundles.Count; i++)
		{
			jalvibexAssetBundleData bundleDetails = a_AssetBundles[i];

			// A bundle that is already in flight is not started again; this request waits on the
			// same shared data.
			if (!bundleDetails.m_BundleIsBeingDownloaded)
			{
				bundleDetails.m_BundleIsBeingDownloaded = true;
				// Clears a failure left by an earlier attempt, so IsDownloaded is false until this
				// attempt ends.
				bundleDetails.m_BundleDownloadedWithError = false;
				StartLoadingAssetBundle(bundleDetails);
			}
			else
			{
				Debug.Log("Request included asset bundle that is currently being downloaded - will wait for it to finish...");
			}
		}

		return false;
	}

	void StartLoadingAssetBundle(jalvibexAssetBundleData a_AssetBundleDetails)
	{
		StartCoroutine(LoadAssetBundle(a_AssetBundleDetails));
	}

	System.Collections.IEnumerator LoadAssetBundleManifest()
	{
		m_LoadingAssetBundleManifest = true;
		m_FinishedLoadingAssetBundleManifest = false;

		string _URL = jalvibexBuildHelper.ReplaceStringWithVersionAndPlatform(jalvibexAssetBundleInfo.ASSET_BUNDLE_MANIFEST_URL);

		Debug.Log("Downloading Asset Bundle Manifest from [" + _URL + "]...");
		
		WWW _ManifestWWW = new WWW(_URL);
		// Added to the active list, so the overall progress also counts the manifest request.
		m_ActiveWWWCalls.Add(_ManifestWWW);
		yield return _ManifestWWW;
		m_ActiveWWWCalls.Remove(_ManifestWWW);

		// Set before the result is parsed, so it is true on both the success path and the failure
		// path.
		m_FinishedLoadingAssetBundleManifest = true;

		if (string.IsNullOrEmpty(_ManifestWWW.error))
		{
			AssetBundle _Bundle = _ManifestWWW.assetBundle;

			if(_Bundle != null)
			{
				m_ServerAssetBundleManifest = _Bundle.LoadAsset<AssetBundleManifest>(ASSET_BUNDLE_MANIFEST_FILENAME);
				_Bundle.Unload(false);
				Debug.Log("Got Asset Bundle Manifest!");
			}
			else
			{
				Debug.LogError("Manifest Asset Bundle is null for URL [" + _URL + "].");
				OnAssetBundleManifestErrorEvent();
				// With the local manifest in its place, each bundle's local and server hashes
				// match, so bundles load from the cache or from streaming assets.
				m_ServerAssetBundleManifest = m_LocalAssetBundleManifest;
			}
		}
		else
		{
			Debug.LogError("Got error downloading manifest from [" + _URL + "]. Error was [" + _ManifestWWW.error + "].");
			OnAssetBundleManifestErrorEvent();
			m_ServerAssetBundleManifest = m_LocalAssetBundleManifest;
		}

		_ManifestWWW.Dispose();
	}

	System.Collections.IEnumerator LoadAssetBundle(jalvibexAssetBundleData a_AssetBundleDetails)
	{
		Debug.Log("!!! Going to get asset bundle [" + a_AssetBundleDetails.m_BundleID + "] - [" + a_AssetBundleDetails.m_BundleName + "]...");

		// Only the first bundle coroutine starts the manifest download; the others just wait in
		// the loop below.
		if (!m_LoadingAssetBundleManifest)
		{
			StartCoroutine(LoadAssetBundleManifest());
		}

		while (m_ServerAssetBundleManifest == null)
		{
			yield return null;
		}

		// The hashes decide the source. Differing hashes trigger a download from
		// RemoteServerFileURL. Equal hashes trigger a load from the local cache, or from streaming
		// assets when nothing is cached.
		Hash128 _LocalHash = m_LocalAssetBundleManifest.GetAssetBundleHash(a_AssetBundleDetails.m_BundleName);
		Hash128 _ServerHash = m_ServerAssetBundleManifest.GetAssetBundleHash(a_AssetBundleDetails.m_BundleName);
		Debug.LogError("For AB [" + a_AssetBundleDetails.m_BundleName + "], got hash match [" + (_LocalHash == _ServerHash) + "].\nLocal: " + _LocalHash + ", Server: " + _ServerHash);

		jalvibexAssetBundle _JALVIBEXAssetBundle = null;
		
		if (Application.isEditor && m_FakeAssetBundlesInEditor)
		{
			Debug.LogError("Error: Not yet implemented fake asset bundle loading in editor!");
			a_AssetBundleDetails.m_BundleDownloadedWithError = true;
			OnAssetBundleDownloadErrorEvent(a_AssetBundleDetails);
			a_AssetBundleDetails.m_BundleIsBeingDownloaded = false;
			CheckForAssetBundleCallbackCompletion();
			yield break;
		}
		else if(_LocalHash != _ServerHash)
		{
			string _URL = a_AssetBundleDetails.RemoteServerFileURL;

			Debug.Log("Server has is different from local hash, going to download the asset bundle from the server now...");

			// Start a download of the given URL
			WWW _WWW = new WWW(_URL);
			m_ActiveWWWCalls.Add(_WWW);

			KeyValuePair<jalvibexAssetBundleData, WWW> _KVP = new KeyValuePair<jalvibexAssetBundleData, WWW>(a_AssetBundleDetails, _WWW);
			// This pairing lets the scene-filtered progress methods tell which download belongs to
			// which bundle.
			m_ActiveWWWCallsWithAssetBundle.Add(_KVP);

			// Wait for download to complete
			yield return _WWW;
			// Both lists drop the request before its result is checked, so finished downloads stop
			// counting toward progress whether they succeeded or not.
			m_ActiveWWWCallsWithAssetBundle.Remove(_KVP);
			m_ActiveWWWCalls.Remove(_WWW);

			if(!string.IsNullOrEmpty(_WWW.error))
			{
				Debug.LogError("!!! Error downloading asset bundle [" + a_AssetBundleDetails.m_BundleID + "] - [" + a_AssetBundleDetails.m_BundleName + "] from url [" + _URL + "]! Error was:\n" + _WWW.error);
				a_AssetBundleDetails.m_BundleDownloadedWithError = true;
				
				// Ignore if the error is we're loading the same asset bundle multiple times
				if(!_WWW.error.Contains("Cannot load cached AssetBundle. A file of the same name is already loaded from another AssetBundle."))
					OnAssetBundleDownloadErrorEvent(a_AssetBundleDetails);

				a_AssetBundleDetails.m_BundleIsBeingDownloaded = false;
				CheckForAssetBundleCallbackCompletion();
				_WWW.Dispose();
				yield break;
			}
			else
			{
				AssetBundle _Bundle = _WWW.assetBundle;
				
				if(_Bundle != null)
				{
					Debug.Log("!!! SUCCESS! Finished download asset bundle [" + a_AssetBundleDetails.m_BundleID + "] - [" + a_AssetBundleDetails.m_BundleName + "] from url [" + _URL + "]!");
					_JALVIBEXAssetBundle = new jalvibexAssetBundle(_Bundle);

					// Save it!
					LocalStorage.SaveBytes(LocalStorage.GetFullPath(ASSET_BUNDLE_LOCAL_CACHING_FOLDER + "/" + a_AssetBundleDetails.m_BundleName), _WWW.bytes, false);
					_WWW.Dispose();
				}
				else
				{
					Debug.LogError("!!! Failure! Finished downloading asset bundle [" + a_AssetBundleDetails.m_BundleID + "] - [" + a_AssetBundleDetails.m_BundleName + "] from url [" + _URL + "], but there was no asset bundle!");
					a_AssetBundleDetails.m_BundleDownloadedWithError = true;
					
					OnAssetBundleDownloadErrorEvent(a_AssetBundleDetails);
					a_AssetBundleDetails.m_BundleIsBeingDownloaded = false;
					CheckForAssetBundleCallbackCompletion();
					_WWW.Dispose();
					yield break;
				}
			}
		}
		else
		{
			Debug.Log("Server hash is the same as local hash, just loading bundle from local disk caching");
			AssetBundleCreateRequest _ABCR;
			AssetBundle _LocalAssetBundle;

		    string filePath = LocalStorage.GetFullPath(ASSET_BUNDLE_LOCAL_CACHING_FOLDER + "/" + a_AssetBundleDetails.m_BundleName);

		    // Falls back to the copy shipped in streaming assets when no cached copy exists.
		    if (!LocalStorage.HasFileAtPath(filePath, false))
		    {
                filePath = JALVIBEXApplication.streamingAssetsPath + "/" + ASSET_BUNDLE_STREAMING_ASSETS_DIRECTORY + "/" + a_AssetBundleDetails.m_BundleName;
		    }
            
			_ABCR = AssetBundle.LoadFromFileAsync(filePath);
			yield return _ABCR;

			_LocalAssetBundle = _ABCR.assetBundle;

			if (_LocalAssetBundle != null)
			{
				_JALVIBEXAssetBundle = new jalvibexAssetBundle(_LocalAssetBundle);
			}
			else
			{
				Debug.LogError("!!! Failure! Grabbed file from [" + filePath + "], but the asset bundle is null!");
				a_AssetBundleDetails.m_BundleDownloadedWithError = true;

				OnAssetBundleDownloadErrorEvent(a_AssetBundleDetails);
				a_AssetBundleDetails.m_BundleIsBeingDownloaded = false;
				CheckForAssetBundleCallbackCompletion();

				yield break;
			}
		}

		// Reached only from the two success paths, so the wrapper is non-null here.
		AssetBundleLoaded(a_AssetBundleDetails, _JALVIBEXAssetBundle);

		System.GC.Collect();
	}

	/// <summary>
	/// Stores the wrapper on the data before the completion check, so IsDownloaded turns true. A
	/// bundle whose asset list is null or empty is stored but not passed to jalvibexResources.
	/// </summary>
	void AssetBundleLoaded(jalvibexAssetBundleData a_AssetBundleDetails, jalvibexAssetBundle a_AssetBundle)
	{
		Debug.Log("!!! Finished loading asset bundle [" + a_AssetBundleDetails.m_BundleName + "].");

		string[] assetNames = a_AssetBundle.GetAllAssetNames();
		a_AssetBundleDetails.m_DownloadedAssetBundle = a_AssetBundle;

		if (assetNames != null && assetNames.Length > 0)
		{
			jalvibexResources.AddResourceAssetBundle(a_AssetBundle, a_AssetBundleDetails);
		}

		CheckForAssetBundleCallbackCompletion();
	}

	#region Loading Progress

	/// <summary>
	/// Each request's progress runs from 0 to 1. For example, two requests at 0.5 and 0.25 return
	/// 0.75, against a total of 2 from GetTotalAssetBundlesToLoad, which is 37.5 percent.
	/// </summary>
	public float GetCurrentAssetBundleProgress()
	{
		float percentLoaded = 0.0f;

		for (int i = 0; i < m_ActiveWWWCalls.Count; i++)
		{
			WWW wwwCall = m_ActiveWWWCalls[i];
			percentLoaded += wwwCall.progress;
		}

		return percentLoaded;
	}

	public float GetTotalAssetBundlesToLoad()
	{
		return m_ActiveWWWCalls.Count;
	}

	/// <summary>
	/// Adds to the caller's running totals rather than overwriting them, so several loading sources
	/// can be combined into one progress bar.
	/// </summary>
	public void AssetBundleLoadingProgress(ref float a_ProgressComplete, ref float a_TotalAmount)
	{
		a_ProgressComplete += GetCurrentAssetBundleProgress();
		a_TotalAmount += GetTotalAssetBundlesToLoad();
	}

	/// <summary>
	/// With a scene set, only bundle downloads that the scene needs are counted. The manifest
	/// request and loads from local disk are excluded.
	/// </summary>
	public float GetCurrentAssetBundleProgressForCurrentLoadingScene()
	{
		if (string.IsNullOrEmpty(m_CurrentSceneToCheckForActiveWWWCalls))
			return GetCurrentAssetBundleProgress();

		float percentLoaded = 0.0f;

		for (int i = 0; i < m_ActiveWWWCallsWithAssetBundle.Count; i++)
		{
			if (m_ActiveWWWCallsWithAssetBundle[i].Key.IsNeededForScene(m_CurrentSceneToCheckForActiveWWWCalls))
			{
				percentLoaded += m_ActiveWWWCallsWithAssetBundle[i].Value.progress;
			}
		}

		return percentLoaded;
	}

	/// <summary>
	/// This count uses the same filter as the progress sum above, so the two can be divided to give
	/// a fraction.
	/// </summary>
	public float GetTotalAssetBundlesToLoadForCurrentLoadingScene()
	{
		if (string.IsNullOrEmpty(m_CurrentSceneToCheckForActiveWWWCalls))
			return GetTotalAssetBundlesToLoad();

		float numBundles = 0.0f;

		for (int i = 0; i < m_ActiveWWWCallsWithAssetBundle.Count; i++)
		{
			if (m_ActiveWWWCallsWithAssetBundle[i].Key.IsNeededForScene(m_CurrentSceneToCheckForActiveWWWCalls))
			{
				numBundles++;
			}
		}

		return numBundles;
	}

	public void AssetBundleLoadingProgressForCurrentLoadingScene(ref float a_ProgressComplete, ref float a_TotalAmount)
	{
		a_ProgressComplete += GetCurrentAssetBundleProgressForCurrentLoadingScene();
		a_TotalAmount += GetTotalAssetBundlesToLoadForCurrentLoadingScene();
	}

	public void SetCurrentSceneLoadingForLoadingProgress(string a_SceneName)
	{
		m_CurrentSceneToCheckForActiveWWWCalls = a_SceneName;
	}
	#endregion
}
