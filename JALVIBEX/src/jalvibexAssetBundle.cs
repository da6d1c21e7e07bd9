/*
 * Wraps an AssetBundle so callers can list names and load assets without checking for a missing
 * bundle. Each method forwards to the wrapped bundle when it is non-null, and otherwise returns
 * null, false or default. The manager creates one for each bundle it loads successfully.
 */
using UnityEngine;
using System;

public class jalvibexAssetBundle
{
	private AssetBundle m_AssetBundle;

	public jalvibexAssetBundle(AssetBundle a_AssetBundle)
	{
		m_AssetBundle = a_AssetBundle;
	}

	public string[] GetAllAssetNames()
	{
		if(m_AssetBundle != null)
			return m_AssetBundle.GetAllAssetNames();
		
		return null;
	}

	public bool Contains(string a_Name)
	{
		if (m_AssetBundle != null)
			return m_AssetBundle.Contains(a_Name);

		return false;
	}

	public T LoadAsset<T>(string a_Name) where T : UnityEngine.Object
	{
		if (m_AssetBundle != null)
			return m_AssetBundle.LoadAsset<T>(a_Name);

		return default(T);
	}

	public UnityEngine.Object LoadAsset(string a_Name)
	{
		if (m_AssetBundle != null)
			return m_AssetBundle.LoadAsset(a_Name);
		
		return null;
	}

	public UnityEngine.Object LoadAsset(string a_Name, Type a_Type)
	{
		if (m_AssetBundle != null)
			return m_AssetBundle.LoadAsset(a_Name, a_Type);
		
		return null;
	}
}
