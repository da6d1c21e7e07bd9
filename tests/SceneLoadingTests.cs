/*
 * Tests cover loading a level through the blank scene, the asset bundle manager's answers, and
 * asset lookup through jalvibexResources. Zip archives written to disk act as bundle files that
 * AssetBundle.LoadFromFile reads here. The constructor registers a builder so that loading
 * "scBlankScene" creates a BlankSceneScript. Tests that list bundles swap
 * jalvibexAssetBundleInfo.ASSET_BUNDLES and delete the streaming AssetBundles folder in finally.
 * That way later tests see the original list and no leftover files.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoadingTests : EngineTest
{
	public SceneLoadingTests()
	{
		EngineHost.SetSceneBuilder( "scBlankScene", () => Make<BlankSceneScript>() );
	}

	[Fact]
	public void LoadLevelThroughBlankWaitsForTheBundlesAndCallsBackOnce()
	{
		Make<jalvibexAssetBundleManager>();
		int calls = 0;
		// While this is set, the active scene does not become "scBlankScene" within five frames.
		JALVIBEXApplication.BlockBlankSceneLoadActivation = true;
		JALVIBEXApplication.LoadLevelThroughBlank( "menu", () => calls++ );
		EngineHost.RunFrames( 5 );
		Assert.NotEqual( "scBlankScene", SceneManager.GetActiveScene().name );

		// Clearing it lets the load go on to "menu": the callback runs, loadedLevelName is "menu"
		// and the blank-scene flag is off.
		JALVIBEXApplication.BlockBlankSceneLoadActivation = false;
		Assert.True( EngineHost.RunUntil( () => calls > 0, 50 ) );
		Assert.Equal( "menu", SceneManager.GetActiveScene().name );
		Assert.Equal( "menu", JALVIBEXApplication.loadedLevelName );
		Assert.False( JALVIBEXApplication.isInBlankScene );

		// Without a bundle manager the blank scene moves on too; earlier callbacks do not run again.
		Object.Destroy( MonoBehaviourSingletonPersistent<jalvibexAssetBundleManager>.Instance.gameObject );
		// No callback is passed here; calls stays at 1 after "starmap" loads, so the menu callback
		// does not run again.
		JALVIBEXApplication.LoadLevelThroughBlank( "starmap" );
		Assert.True( EngineHost.RunUntil( () => SceneManager.GetActiveScene().name == "starmap", 50 ) );
		EngineHost.RunFrames( 3 );
		Assert.Equal( 1, calls );
	}

	[Fact]
	public void BundlesAnswerAtOnceAndResourcesFindAssetsInBundlesThenInTheBuild()
	{
		jalvibexAssetBundleManager bundles = Make<jalvibexAssetBundleManager>();
		var answers = new System.Collections.Generic.List<bool>();
		// Each call returns true, meaning it answered at once, and the callbacks receive true,
		// true, then false for the unknown bundle name.
		Assert.True( bundles.LoadAssetBundlesForScene( "menu", answers.Add ) );
		Assert.True( bundles.LoadAllAssetBundles( answers.Add ) );
		Assert.True( bundles.LoadAssetBundle( "noSuchBundle", answers.Add ) );
		Assert.Equal( new[] { true, true, false }, answers );

		// A bundle is found by the asset's file name, whatever folders the path names.
		string file = Path.Combine( m_DataPath, "ui" );
		using( ZipArchive zip = ZipFile.Open( file, ZipArchiveMode.Create ) )
		using( StreamWriter w = new StreamWriter( zip.CreateEntry( "assets/ui/mainmenu.txt" ).Open() ) )
			w.Write( "in the bundle" );
		jalvibexResources.AddResourceAssetBundle( new jalvibexAssetBundle( AssetBundle.LoadFromFile( file ) ), new jalvibexAssetBundleData( 1, "ui", "", true, new string[0] ) );
		Assert.Equal( "in the bundle", jalvibexResources.Load<TextAsset>( "UI/Menus\\mainmenu" ).text );

		// Not in a bundle: Resources.Load gets the whole path, folders and all.
		Assert.StartsWith( "The build's Resources folder", ( (TextAsset)jalvibexResources.Load( "JALVIBEX/README", typeof(TextAsset) ) ).text );
		// A path found neither in a bundle nor in the build gives null.
		Assert.Null( jalvibexResources.Load( "JALVIBEX/Missing" ) );
	}

	[Fact]
	public void AListedBundleWhoseHashMatchesLoadsFromTheShippedCopy()
	{
		string dir = Path.Combine( Application.streamingAssetsPath, "AssetBundles" );
		// The manifest bundle lists "planets" with a hash, and the "planets" bundle holds the
		// rings text.
		Bundle( Path.Combine( dir, "XboxOne" ), "AssetBundleManifest", "planets 0123456789abcdef0123456789abcdef" );
		Bundle( Path.Combine( dir, "planets" ), "assets/planets/rings.txt", "rings" );
		jalvibexAssetBundleData[] listed = jalvibexAssetBundleInfo.ASSET_BUNDLES;
		// The one listed bundle is tied to the scene "planet".
		jalvibexAssetBundleInfo.ASSET_BUNDLES = new[] { new jalvibexAssetBundleData( 2, "planets", "", true, new[] { "planet" } ) };
		try
		{
			bool? loaded = null;
			// False means the answer is not immediate; the callback then reports true within ten
			// frames.
			Assert.False( Make<jalvibexAssetBundleManager>().LoadAssetBundlesForScene( "planet", ok => loaded = ok ) );
			Assert.True( EngineHost.RunUntil( () => loaded == true, 10 ) );
			Assert.Equal( "rings", jalvibexResources.Load<TextAsset>( "Planets/rings" ).text );
		}
		finally
		{
			jalvibexAssetBundleInfo.ASSET_BUNDLES = listed;
			Directory.Delete( dir, true );
		}
	}

	[Fact]
	public void ABundleThatFailsToLoadAnswersFalseAndCanBeLoadedAgain()
	{
		string dir = Path.Combine( Application.streamingAssetsPath, "AssetBundles" );
		Bundle( Path.Combine( dir, "XboxOne" ), "AssetBundleManifest", "planets 0123456789abcdef0123456789abcdef" );
		// A plain text file is not a readable archive, so this load fails and the callback gets
		// false.
		File.WriteAllText( Path.Combine( dir, "planets" ), "not a bundle" );
		jalvibexAssetBundleData[] listed = jalvibexAssetBundleInfo.ASSET_BUNDLES;
		jalvibexAssetBundleInfo.ASSET_BUNDLES = new[] { new jalvibexAssetBundleData( 2, "planets", "", true, new[] { "planet" } ) };
		try
		{
			jalvibexAssetBundleManager bundles = Make<jalvibexAssetBundleManager>();
			var answers = new System.Collections.Generic.List<bool>();
			Assert.False( bundles.LoadAssetBundlesForScene( "planet", answers.Add ) );
			Assert.True( EngineHost.RunUntil( () => answers.Count > 0, 10 ) );
			Assert.Equal( new[] { false }, answers );

			File.Delete( Path.Combine( dir, "planets" ) );
			Bundle( Path.Combine( dir, "planets" ), "assets/planets/rings.txt", "rings" );
			// Asking again after the file is replaced loads it, so the earlier failure does not
			// block a later load.
			Assert.False( bundles.LoadAssetBundlesForScene( "planet", answers.Add ) );
			Assert.True( EngineHost.RunUntil( () => answers.Count > 1, 10 ) );
			Assert.Equal( new[] { false, true }, answers );
			Assert.Equal( "rings", jalvibexResources.Load<TextAsset>( "Planets/rings" ).text );
		}
		finally
		{
			jalvibexAssetBundleInfo.ASSET_BUNDLES = listed;
			Directory.Delete( dir, true );
		}
	}

	/// <summary>
	/// Writes a one-entry zip at the given path, creating its folder first.
	/// </summary>
	private static void Bundle( string a_File, string a_Entry, string a_Text )
	{
		Directory.CreateDirectory( Path.GetDirectoryName( a_File ) );
		using( ZipArchive zip = ZipFile.Open( a_File, ZipArchiveMode.Create ) )
		using( StreamWriter w = new StreamWriter( zip.CreateEntry( a_Entry ).Open() ) )
			w.Write( a_Text );
	}
}
