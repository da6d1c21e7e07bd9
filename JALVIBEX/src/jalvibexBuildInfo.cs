/// <summary>
/// Holds the build constants that jalvibexBuildHelper reads. The bundle version, with a "v" prefix,
/// fills "$v"; the full version, target group, Android version code and revision fill the other
/// tokens. OTHER_DEFINES backs HasDefine and SCENES_IN_BUILD backs HasSceneInBuild. Those two
/// arrays are static fields, so they can change at run time, while the rest are constants that the
/// compiler inlines into callers.
/// </summary>
public class jalvibexBuildInfo
{
	public const string BUNDLE_VERSION = "1.0.1";
	public const string FULL_BUILD_VERSION = "1.0.1.1";
	public const string BUNDLE_IDENTIFIER = "unity.DefaultCompany.Morphite";
	public const string BUILD_TARGET_GROUP_STRING = "Standalone";
	public const string NETWORK_VERSION = "0.1";
	public const string VERSION_CONTROL_REVISION = "b5c968d";
	public const string ANDROID_BUNDLE_VERSION_CODE = "10000011";
	public static string[] OTHER_DEFINES = new string[] { "STEAM", "USE_STEAM_DRM" };
	public static string[] SCENES_IN_BUILD = new string[] { "loader", "menu", "starmap", "gen", "genLava", "genHill", "genQuarry", "planetApproach", "debugGenReload", "death", "planetLeave", "combat", "combatMorphite", "stationApproach", "level1", "level2", "level3", "chapter2-1", "chapter2-1a", "chapter2-2", "chapter2-3", "chapter3-1", "chapter3-2", "chapter3-3", "chapter4-1", "chapter4-2", "chapter5-1", "chapter5-2", "chapter6-1", "chapter6-2", "chapter6-3", "training", "stationMason", "stationMason2", "stationMason3", "stationMason4", "stationMason5", "stationMasonAttack", "stationMasonHospital", "test-ai", "flashback1", "cockpitMyrah", "cockpitMyrah2", "cockpitMyrah3", "cockpitMyrahLab", "genStation", "flashback2", "flashback-lab", "shipEnd", "asteroidField", "asteroidFieldStory", "masonStation", "masonStationEnd" };
}
