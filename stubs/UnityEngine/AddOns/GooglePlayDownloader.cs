// Stand-in for the Google Play OBB Downloader plug-in (Android expansion files). This is a device
// plug-in and this is not Android: RunningOnAndroid() answers false, there is no expansion file
// path nor main or patch OBB file, and FetchOBB has nothing to fetch.
public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return false; }

	public static string GetExpansionFilePath() { return null; }

	public static string GetMainOBBPath(string expansionFilePath) { return null; }

	public static string GetPatchOBBPath(string expansionFilePath) { return null; }

	public static void FetchOBB() { }
}
