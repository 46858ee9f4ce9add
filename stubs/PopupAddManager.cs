// Stand-in for the popup ad service: it prints what it is asked to do.
public enum PopupAddType { MenuAd }

public static class PopupAddManager
{
	public static void ShowPopupAd(PopupAddType type)
	{
		System.Console.WriteLine("[Ads] show popup ad " + type);
	}

	public static void CacheAdmobInterstitial()
	{
		System.Console.WriteLine("[Ads] cache interstitial");
		TPAdmobManager.hasCachedInterstitial = true;
	}
}
