/// <summary>
/// Holds the static bundle table that the manager searches by name and by scene, plus the download
/// URLs; the table starts empty.
/// </summary>
public class jalvibexAssetBundleInfo
{
	public static jalvibexAssetBundleData[] ASSET_BUNDLES = new jalvibexAssetBundleData[] { };
	public const bool ANDROID_REQUIRES_MAIN_EXTENSION_FILE = false;
	public const bool ANDROID_REQUIRES_PATCH_EXTENSION_FILE = false;
	public const string ASSET_BUNDLE_URL = "http://downloads.example/files/";
	public const string ASSET_BUNDLE_MANIFEST_URL = "http://downloads.example/files/";
}
