// Stand-in for the ad service: it prints what it is asked to do. An interstitial counts as cached
// once PopupAddManager.CacheAdmobInterstitial has run.
public static class TPAdmobManager
{
	internal static bool hasCachedInterstitial;

	public static void ShowTopBanner(bool show)
	{
		System.Console.WriteLine("[Ads] show top banner");
	}

	public static void HideBanner()
	{
		System.Console.WriteLine("[Ads] hide banner");
	}

	public static bool HasCachedInsterstitial()
	{
		return hasCachedInterstitial;
	}

	public static void ShowInterstitial()
	{
		System.Console.WriteLine("[Ads] show interstitial");
	}
}
