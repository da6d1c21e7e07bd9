/*
 * Describes one asset bundle and tracks its load state. The manager sets
 * m_BundleIsBeingDownloaded, m_BundleDownloadedWithError and m_DownloadedAssetBundle as a load
 * goes on. IsDownloaded counts a failed attempt as finished, so callbacks that wait on the bundle
 * can still fire.
 */
using UnityEngine;

public class jalvibexAssetBundleData
{
	public int m_BundleID = -1;
	public string m_BundleName = string.Empty;
	public string m_BundlePath = string.Empty;
	public bool m_BundleIsIncludedInPackage = false;
	public bool m_BundleIsBeingDownloaded = false;
	public string[] m_RequiredForScenes = new string[] { };

	public jalvibexAssetBundle m_DownloadedAssetBundle = null;
	public bool m_BundleDownloadedWithError = false;

	public jalvibexAssetBundleData(int a_BundleID, string a_BundleName, string a_BundlePath, bool a_BundleIsIncludedInPackage, string[] a_RequiredForScenes)
	{
		m_BundleID = a_BundleID;
		m_BundleName = a_BundleName;
		m_BundlePath = a_BundlePath;
		m_BundleIsIncludedInPackage = a_BundleIsIncludedInPackage;
		m_RequiredForScenes = a_RequiredForScenes;
	}

	public string LocalDiskFileLocation
	{
		get { return Application.streamingAssetsPath + "/AssetBundles/" + m_BundleName; }
	}

	public string RemoteServerFileURL
	{
		get
		{
			string result = jalvibexBuildHelper.ReplaceStringWithVersionAndPlatform(m_BundlePath);
			
			// The expanded path is joined straight to the name, so the path needs its own trailing
			// separator: path "files/$p/" and name "ui" give "files/Standalone/ui".
			return result + m_BundleName;
		}
	}

	public bool IsDownloaded
	{
		get
		{
			return m_BundleDownloadedWithError || m_DownloadedAssetBundle != null;
		}
	}

	public bool IsNeededForScene(string a_SceneName)
	{
		for (int i = 0; i < m_RequiredForScenes.Length; i++)
		{
			if (a_SceneName == m_RequiredForScenes[i])
				return true;
		}
			
		return false;
	}
}
