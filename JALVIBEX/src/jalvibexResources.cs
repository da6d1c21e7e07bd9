using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static registry that lets Load look up assets in registered bundles by file name before falling
/// back to Resources.Load.
/// </summary>
public class jalvibexResources
{
	public class AssetBundleWrapper
	{
		public jalvibexAssetBundle					m_AssetBundle;
		public jalvibexAssetBundleData				m_JALVIBEXAssetBundleDetails;
	}

	/// <summary>
	/// Searched in insertion order, so the first registered bundle holding a name wins. Nothing
	/// ever removes an entry.
	/// </summary>
	private static List<AssetBundleWrapper>		m_ResourceAssetBundles = new List<AssetBundleWrapper>();
	public static Action<AssetBundleWrapper>	OnResourcesAssetBundleAdded;

	/// <summary>
	/// Fires the public hook after a bundle is registered; listeners get the same wrapper that was
	/// stored.
	/// </summary>
	private static void OnResourcesAssetBundleAddedEvent( AssetBundleWrapper a_AssetBundleWrapper )
	{
		if( OnResourcesAssetBundleAdded != null )
		{
			OnResourcesAssetBundleAdded(a_AssetBundleWrapper);
		}
	}

	// --------------------------------------------------------------------------
	/// <summary>
	/// We have to add these AssetBundles to the resources ability to add ".asset" and ".prefab" files. 
	/// You know ".asset"..the file that apparently cant be loaded through resources.. .asset..needed in most cases with ScriptedObjects or ScriptableScene.
	/// </summary>
	/// <param name="a_JALVIBEXAssetBundle">The JALVIBEXAssetBundle to add.</param>
	/// <param name="a_AssetBundleDetails">Details for that asset bundle.</param>
	public static void AddResourceAssetBundle( jalvibexAssetBundle a_JALVIBEXAssetBundle, jalvibexAssetBundleData a_AssetBundleDetails )
	{
		AssetBundleWrapper abw = new AssetBundleWrapper
		{
			m_AssetBundle 				= a_JALVIBEXAssetBundle,
			m_JALVIBEXAssetBundleDetails 	= a_AssetBundleDetails
		};

		AddResourceAssetBundle(abw);
	}

	/// <summary>
	/// Duplicates are not checked; registering the same bundle twice stores it twice and notifies
	/// twice.
	/// </summary>
	public static void AddResourceAssetBundle( AssetBundleWrapper a_AssetBundleWrapper )
	{
		m_ResourceAssetBundles.Add(a_AssetBundleWrapper);

		OnResourcesAssetBundleAddedEvent(a_AssetBundleWrapper);
	}

	// --------------------------------------------------------------------------
	public static AssetBundleWrapper GetAssetBundleWrapper( string a_AssetBundleName )
	{
		for(int i=0; i<m_ResourceAssetBundles.Count; i++)
		{
			if(m_ResourceAssetBundles[i].m_JALVIBEXAssetBundleDetails.m_BundleName == a_AssetBundleName)
				return m_ResourceAssetBundles[i];
		}

		return null;
	}

	// --------------------------------------------------------------------------
	/// <summary>
	/// Loads the asset at the given path that we want to be found by resources. We obviously cant have a path in this asset bundle.
	/// To clean the path up we remove everything but the filename. Check every asset bundle to see if it has it..else we default to "Resources.Load".
	/// </summary>
	public static T Load<T>( string a_Path ) where T : UnityEngine.Object
	{
		if( string.IsNullOrEmpty(a_Path ) )
		{
			return null;
		}

		// With no bundles registered the full path goes straight to Resources, so no name
		// stripping or warning happens.
		if( m_ResourceAssetBundles == null || m_ResourceAssetBundles.Count == 0 )
		{
			return Resources.Load<T>(a_Path);
		}

		// Bundle lookups use only the file name: "UI/Menus\\Main" becomes "Main". Two assets with
		// the same file name in different folders therefore collide.
		string[] split 		= a_Path.Split( new char[]{'/'} );
		string clean_path 	= split[split.Length-1];
		split 				= clean_path.Split( new char[] {'\\'} );
		clean_path 			= split[split.Length-1];

		for( int i=0; i<m_ResourceAssetBundles.Count; i++ )
		{
			AssetBundleWrapper abw = m_ResourceAssetBundles[i];

			// A bundle that holds the name but yields null for type T does not stop the search;
			// later bundles and then Resources are still tried.
			if( abw.m_AssetBundle != null && abw.m_AssetBundle.Contains(clean_path) )
			{
				T result = abw.m_AssetBundle.LoadAsset<T>( clean_path );
				if( result != null )
				{
					return result;
				}
			}
		}

		// The fallback uses the original full path, not the stripped name, because Resources paths
		// keep their folders.
		T r_result = Resources.Load<T>( a_Path );

		if( r_result == null )
		{
			Debug.LogWarning("!!! Couldnt find the asset [" + a_Path + "] aka (" + clean_path + ") in any of the [" + m_ResourceAssetBundles.Count + "] asset bundles, or in resources.");
		}

		return r_result;
	}

	// --------------------------------------------------------------------------
	/// <summary>
	/// Please watch it at this point.. follow the code to check which of the loads is called
	/// This version returns a UnityEngine.Object
	/// </summary>
	public static UnityEngine.Object Load( string a_Path )
	{
		if( string.IsNullOrEmpty(a_Path ) )
		{
			return null;
		}

		if( m_ResourceAssetBundles == null || m_ResourceAssetBundles.Count == 0 )
		{
			return Resources.Load(a_Path);
		}

		string[] split 		= a_Path.Split( new char[]{'/'} );
		string clean_path 	= split[split.Length-1];
		split 				= clean_path.Split( new char[] {'\\'} );
		clean_path 			= split[split.Length-1];

		for( int i=0; i<m_ResourceAssetBundles.Count; i++ )
		{
			AssetBundleWrapper abw = m_ResourceAssetBundles[i];

			if( abw.m_AssetBundle != null && abw.m_AssetBundle.Contains(clean_path) )
			{
				UnityEngine.Object result = abw.m_AssetBundle.LoadAsset( clean_path );
				if( result != null )
				{
					return result;
				}
			}
		}

		UnityEngine.Object r_result = Resources.Load( a_Path );

		if( r_result == null )
		{
			Debug.LogWarning("!!! Couldnt find the asset [" + a_Path + "] aka (" + clean_path + ") in any of the [" + m_ResourceAssetBundles.Count + "] asset bundles, or in resources.");
		}

		return r_result;
	}

	// --------------------------------------------------------------------------
	/// <summary>
	/// Load the specified resource at a_Path of type a_Type
	/// </summary>
	public static UnityEngine.Object Load( string a_Path, System.Type a_Type )
	{
		if( string.IsNullOrEmpty(a_Path ) )
		{
			return null;
		}

		if( m_ResourceAssetBundles == null || m_ResourceAssetBundles.Count == 0 )
		{
			return Resources.Load( a_Path, a_Type);
		}

		string[] split 		= a_Path.Split( new char[]{'/'} );
		string clean_path 	= split[split.Length-1];
		split 				= clean_path.Split( new char[] {'\\'} );
		clean_path 			= split[split.Length-1];


		for( int i=0; i<m_ResourceAssetBundles.Count; i++ )
		{
			AssetBundleWrapper abw = m_ResourceAssetBundles[i];

			if( abw.m_AssetBundle != null && abw.m_AssetBundle.Contains(clean_path) )
			{
				UnityEngine.Object result = abw.m_AssetBundle.LoadAsset( clean_path, a_Type );
				if( result != null )
				{
					return result;
				}
			}
		}

		UnityEngine.Object r_result = Resources.Load( a_Path, a_Type );

		if( r_result == null )
		{
			Debug.LogWarning("!!! Couldnt find the asset [" + a_Path + "] aka (" + clean_path + ") of type [" + a_Type + "] in any of the [" + m_ResourceAssetBundles.Count + "] asset bundles, or in resources." );
		}

		return r_result;
	}
}
