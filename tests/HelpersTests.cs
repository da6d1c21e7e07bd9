/*
 * Checks small helper extensions and components, each on the fresh engine and save folder that
 * EngineTest sets up. Dictionary, colour, remap, transform and build helpers are called directly
 * and their results compared. The movie recorder, DisableGameObject and the protocol helper are
 * driven through EngineHost frames or through their static hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIBEX.ConsoleManagers.Windows10;
using JALVIBEX.ConsoleManagers.XboxOne;
using UnityEngine;
using Xunit;

public class HelpersTests : EngineTest
{
	[Fact]
	public void DictHelperConvertsTolerantlyAndFallsBackToTheDefault()
	{
		// One entry per stored kind: a boxed int, a numeric string, a double, a float, a list
		// mixing a null and an int, a list holding a non-dictionary, and a null value.
		Dictionary<string, object> d = new Dictionary<string, object>
		{
			{ "int", 5 }, { "text", "42" }, { "double", 3.7 }, { "float", 1.5f },
			{ "list", new List<object> { "a", null, 3 } }, { "dicts", new List<object> { new Dictionary<string, object>(), 4 } },
			{ "none", null }
		};
		Assert.Equal( 5, d.GetIntValue( "int", -1 ) );
		// Conversion is tolerant: the string "42" parses to 42, and the double 3.7 gives 3, so the
		// test expects truncation rather than rounding.
		Assert.Equal( 42, d.GetIntValue( "text", -1 ) );
		Assert.Equal( 3, d.GetIntValue( "double", -1 ) );
		Assert.Equal( 1L, d.GetLongValue( "float", -1 ) );
		Assert.Equal( 42f, d.GetFloatValue( "text", -1 ) );
		Assert.Equal( 5f, d.GetFloatValue( "int", -1 ) );
		Assert.Equal( "42", d.GetValue( "text", "none" ) );
		Assert.Equal( -1, d.GetIntValue( "missing", -1 ) );
		// The generic GetValue follows the default's type: with an int default the string "42"
		// comes back as 42, and with a string default it stays "42".
		Assert.Equal( 42, d.GetValue( "text", -1 ) );
		// A null dictionary answers with the default instead of throwing.
		Assert.Equal( 7, ( (Dictionary<string, object>)null ).GetIntValue( "int", 7 ) );
		// List items are turned into strings one by one; the null item stays null and 3 becomes
		// "3".
		Assert.Equal( new[] { "a", null, "3" }, d.GetStringArrayValue( "list", null ) );
		// An item that is not a dictionary becomes a null slot, so the array keeps the list's
		// length.
		Assert.Null( d.GetDictArrayValue( "dicts", null )[1] );
		string[] noStrings = new string[0];
		Dictionary<string, object>[] noDicts = new Dictionary<string, object>[0];
		// Assert.Same shows that a null entry hands back the very default instance that was passed
		// in.
		Assert.Same( noStrings, d.GetStringArrayValue( "none", noStrings ) );
		Assert.Same( noDicts, d.GetDictArrayValue( "none", noDicts ) );
		// Direct conversion keeps only items already of the target type: of "a", null and 3, only
		// "a" is left.
		Assert.Equal( new[] { "a" }, DictHelper.ConvertListOfObjectsToType<string>( (List<object>)d["list"] ) );
		// Pairs are written as key=value, comma-separated, inside braces and with no spaces.
		Assert.Equal( "{a=1,b=2}", new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }.ToDebugString() );
	}

	[Fact]
	public void SmallHelpersGiveTheirResults()
	{
		// ToHex packs only RGB, so alpha 9 is dropped and 255,128,0 gives 0xFF8000; FromHex
		// returns alpha 255.
		Assert.Equal( 0xFF8000, new Color32( 255, 128, 0, 9 ).ToHex() );
		Assert.Equal( new Color32( 255, 128, 0, 255 ), ColorExtensions.FromHex( 0xFF8000 ) );
		// Remap is linear and not clamped: 15 on the range 0..10 maps to 150 on the range 0..100.
		Assert.Equal( 150f, 15f.Remap( 0, 10, 0, 100 ) );
		SystemLanguage language;
		Assert.True( default(SystemLanguage).TryParse( "French", out language ) );
		Assert.Equal( SystemLanguage.French, language );
		// Parsing is case-sensitive, so "french" fails.
		Assert.False( default(SystemLanguage).TryParse( "french", out language ) );
		Assert.Equal( 512f, AudioMeasure.GetDBValue( new[] { 0.5f, -0.5f } ) );

		Transform root = new GameObject( "root" ).transform, leaf = new GameObject( "leaf" ).transform;
		new GameObject( "branch" ).transform.parent = root;
		leaf.parent = root.GetChild( 0 );
		// The search reaches grandchildren: leaf sits under branch, not directly under root.
		Assert.Same( leaf, root.FindChildRecursively( "leaf" ) );
		Assert.Null( root.FindChildRecursively( "none" ) );
		root.SetLayerRecursively( 5 );
		Assert.Equal( 5, leaf.gameObject.layer );
		leaf.localPosition = Vector3.one; leaf.localScale = Vector3.zero; leaf.localRotation = Quaternion.Euler( 0, 90, 0 );
		// Position goes to zero, scale to one and rotation to identity, whatever the earlier
		// values were.
		leaf.ResetLocalPositionScaleRotation();
		Assert.Equal( new[] { Vector3.zero, Vector3.one }, new[] { leaf.localPosition, leaf.localScale } );
		Assert.Equal( Quaternion.identity, leaf.localRotation );

		Camera camera = Make<Camera>();
		Renderer box = Make<MeshRenderer>();
		box.transform.position = new Vector3( 0, 0, 10 );
		// A default camera at the origin looks along +Z, so the renderer at z=10 is in view and
		// the one at z=-10 is behind it.
		Assert.True( box.IsVisibleFrom( camera ) );
		box.transform.position = new Vector3( 0, 0, -10 );
		Assert.False( box.IsVisibleFrom( camera ) );

		// Each $ token is replaced by a build or platform value; the expected string fixes their
		// order and format.
		Assert.Equal( "http://x/v1.0.1/1.0.1.1/Standalone/10000011/b5c968d/", jalvibexBuildHelper.ReplaceStringWithVersionAndPlatform( "http://x/$v/$fv/$p/$abvc/$r/" ) );
		Assert.True( jalvibexBuildHelper.HasDefine( "STEAM" ) );
		Assert.False( jalvibexBuildHelper.HasDefine( "" ) );
		// menu is in the build list set from Program.SCENES, and scBlankScene is expected not to
		// be.
		Assert.True( jalvibexBuildHelper.HasSceneInBuild( "menu" ) );
		Assert.False( jalvibexBuildHelper.HasSceneInBuild( "scBlankScene" ) );
	}

	[Fact]
	public void EditorMovieCreatorWritesNumberedPngFramesAtItsRate()
	{
		// The recorder is expected to take the next free numbered folder: movie_1 already exists,
		// so the shots land in movie_2.
		string folder = Path.Combine( m_DataPath, "movie_" );
		Directory.CreateDirectory( folder + "1" );
		EditorMovieCreator movie = Make<EditorMovieCreator>();
		movie.m_DoRecording = true;
		movie.m_OutputFolder = folder;
		movie.m_StartCaptureFileAtZero = true;
		movie.m_LastRecordFrame = 3;
		EngineHost.RunFrames( 2 );
		movie.m_CaptureFromTexture = true;
		movie.m_CameraTexture = new RenderTexture( 8, 4, 24 );
		EngineHost.RunFrames( 3 );

		// While recording, game time advances at a fixed 1/25 s per frame rather than at the
		// host's step.
		Assert.Equal( 1f / 25f, Time.deltaTime, 5 );
		string[] shots = Directory.GetFiles( folder + "2" ).Select( Path.GetFileName ).OrderBy( n => n ).ToArray();
		// Numbering starts at zero, and the test expects exactly three shots for m_LastRecordFrame
		// 3, although five frames ran.
		Assert.Equal( new[] { "shot_0000.png", "shot_0001.png", "shot_0002.png" }, shots );
		byte[] fromTexture = File.ReadAllBytes( Path.Combine( folder + "2", "shot_0002.png" ) );
		// These are the first four bytes of the PNG signature; byte 19 is the low byte of the IHDR
		// width, which is 8 for the 8-pixel-wide texture.
		Assert.Equal( new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, fromTexture.Take( 4 ) );
		Assert.Equal( 8, fromTexture[19] );

		// Paused, game time runs at the host's own step again.
		movie.m_RecordingPaused = true;
		EngineHost.RunFrames( 2 );
		Assert.Equal( EngineHost.DeltaTime, Time.deltaTime, 5 );
	}

	[Fact]
	public void DisableGameObjectHidesOnPcAndInSplitScreen()
	{
		GameObject alternate = null;
		// Each object is built inactive so that the flags are set before it first becomes active;
		// alternate always holds the most recent companion object.
		Func<Action<DisableGameObject>, GameObject> made = set =>
		{
			GameObject go = new GameObject( "hide" );
			go.SetActive( false );
			alternate = new GameObject( "alternate" );
			alternate.SetActive( false );
			DisableGameObject disable = go.AddComponent<DisableGameObject>();
			disable.m_AlternateObject = alternate;
			set( disable );
			go.SetActive( true );
			return go;
		};

		Assert.False( made( d => d.m_HideOnPC = true ).activeSelf );
		// Hiding on PC also switches the alternate object on.
		Assert.True( alternate.activeSelf );
		// With no split-screen check set, the object stays visible.
		Assert.True( made( d => d.m_HideOnSplitScreen = true ).activeSelf );
		DisableGameObject.m_IsInSplitScreenMode = () => true;
		Assert.False( made( d => d.m_HideOnSplitScreen = true ).activeSelf );
		DisableGameObject.m_IsInSplitScreenMode = () => { throw new InvalidOperationException(); };
		// A check that throws is treated as not being in split screen.
		Assert.True( made( d => d.m_HideOnSplitScreen = true ).activeSelf );
		// The hook is static, so it is cleared before the remaining cases.
		DisableGameObject.m_IsInSplitScreenMode = null;

		// Nothing hidden: with m_Destroy the alternate goes instead.
		Assert.True( made( d => d.m_Destroy = true ).activeSelf );
		EngineHost.RunFrames( 1 );
		// Unity's overloaded == reports a destroyed object as null; the destroy shows only after a
		// frame has run.
		Assert.True( alternate == null );
	}

	[Fact]
	public void ProtocolActivationReachesItsListenersOnceAndXboxHelpersAnswerAsWritten()
	{
		List<string> got = new List<string>();
		// A URI set before any listener exists is kept and handed only to the first listener that
		// registers. Later URIs go to every listener, which gives the order checked below.
		Windows10OnProtocolActivatedEventHelper.SetCurrentProtocolActivatedUri( new Uri( "game://early" ) );
		Windows10OnProtocolActivatedEventHelper.AddOnProtocolActivatedEventListener( u => got.Add( "a " + u.Host ) );
		Windows10OnProtocolActivatedEventHelper.AddOnProtocolActivatedEventListener( u => got.Add( "b " + u.Host ) );
		Windows10OnProtocolActivatedEventHelper.SetCurrentProtocolActivatedUri( new Uri( "game://late" ) );
		Assert.Equal( new[] { "a early", "a late", "b late" }, got );

		XboxOneConsoleManagersHelper xbox = Make<XboxOneConsoleManagersHelper>();
		Assert.Equal( "MultiplayerGame", xbox.SessionTemplateName_PrivateGame );
		Assert.Equal( string.Empty, xbox.EventsManifestString );
		// The manifest asset is private, so reflection sets it; with no asset the string is empty.
		typeof(XboxOneConsoleManagersHelper).GetField( "m_XboxOneEventsManifest", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).SetValue( xbox, new TextAsset( "<manifest/>" ) );
		Assert.Equal( "<manifest/>", xbox.EventsManifestString );
		// Here these report a plain launch and no active gamepad.
		Assert.Equal( XboxOneActivationKind.Launch, XboxOnePLM.GetActivationKind() );
		Assert.False( XboxOneInput.IsGamepadActive( 0 ) );
	}
}
