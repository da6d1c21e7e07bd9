/*
 * Expands build tokens in URL and path strings with values from jalvibexBuildInfo, and answers
 * whether a define or a scene is part of the build. The static Skip flags replace selected values
 * with fixed placeholder words before substitution. The revision token has no skip flag.
 */
using System;

public static class jalvibexBuildHelper
{
	public const string BUILD_LOCATION_VERSION_REPLACE = "$v";
	public const string BUILD_LOCATION_FULL_VERSION_REPLACE = "$fv";
	public const string BUILD_LOCATION_PLATFORM_REPLACE = "$p";
	public const string BUILD_LOCATION_ANDROID_BUNDLE_VERSION_CODE_REPLACE = "$abvc";
	public const string BUILD_LOCATION_REVISION_REPLACE = "$r";

	public static bool SkipPlatformReplaceString = false;
	public static bool SkipVersionReplaceString = false;
	public static bool SkipAndroidBundleVersionCodeReplaceString = false;
    public static bool IgnoreBuildErrors = false;

	public static string ReplaceStringWithVersionAndPlatform(string a_SourceString)
	{
		// Supplies the current build's values; the bundle version gets a "v" prefix.
		return ReplaceStringWithVersionAndPlatform(a_SourceString, "v" + jalvibexBuildInfo.BUNDLE_VERSION, jalvibexBuildInfo.FULL_BUILD_VERSION, jalvibexBuildInfo.BUILD_TARGET_GROUP_STRING, jalvibexBuildInfo.ANDROID_BUNDLE_VERSION_CODE, jalvibexBuildInfo.VERSION_CONTROL_REVISION);
	}

	public static string ReplaceStringWithVersionAndPlatform(string a_SourceString, string a_VersionString, string a_FullVersionString, string a_PlatformString, string a_AndroidBundleVersionCodeString, string a_RevisionString)
	{
		if (SkipVersionReplaceString)
		{
			a_VersionString = "version";
			a_FullVersionString = "fullversion";
		}

		if (SkipPlatformReplaceString)
		{
			a_PlatformString = "platform";
		}

		if (SkipAndroidBundleVersionCodeReplaceString)
		{
			a_AndroidBundleVersionCodeString = "AndroidBundleVersionCode";
		}

		// For example, "files/$p/$v/" becomes "files/Standalone/v1.0.1/" with the current build
		// info. When SkipVersionReplaceString is set, "$v" becomes "version" instead. None of the
		// tokens contains another, so the order of replacement does not change the result.
		return a_SourceString
			.Replace(BUILD_LOCATION_VERSION_REPLACE, a_VersionString)
			.Replace(BUILD_LOCATION_FULL_VERSION_REPLACE, a_FullVersionString)
			.Replace(BUILD_LOCATION_PLATFORM_REPLACE, a_PlatformString)
			.Replace(BUILD_LOCATION_ANDROID_BUNDLE_VERSION_CODE_REPLACE, a_AndroidBundleVersionCodeString)
			.Replace(BUILD_LOCATION_REVISION_REPLACE, a_RevisionString);
	}

	/// <summary>
	/// Uses an exact, case-sensitive comparison; null or empty input returns false.
	/// </summary>
	public static bool HasDefine(string a_Define)
	{
		if (string.IsNullOrEmpty(a_Define))
			return false;

		for (int i = 0; i < jalvibexBuildInfo.OTHER_DEFINES.Length; i++)
		{
			if (a_Define == jalvibexBuildInfo.OTHER_DEFINES[i])
				return true;
		}

		return false;
	}

	public static bool HasSceneInBuild(string a_SceneName)
	{
		if (string.IsNullOrEmpty(a_SceneName))
			return false;

		for (int i = 0; i < jalvibexBuildInfo.SCENES_IN_BUILD.Length; i++)
		{
			if (a_SceneName == jalvibexBuildInfo.SCENES_IN_BUILD[i])
				return true;
		}

		return false;
	}
}
