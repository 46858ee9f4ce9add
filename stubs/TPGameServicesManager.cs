// Stand-in for the sign-in services: it prints what it is asked to do. Game Center is not on this
// platform; Google Play signs the player in at once.
public static class TPGameServicesManager
{
	private static bool signedIn;

	public static void AuthenticateGameCenter()
	{
		System.Console.WriteLine("[Game services] Game Center is not on this platform");
	}

	public static void AuthenticateGooglePlay()
	{
		System.Console.WriteLine("[Game services] signed in to Google Play");
		signedIn = true;
	}

	public static void SignOutGooglePlay()
	{
		System.Console.WriteLine("[Game services] signed out of Google Play");
		signedIn = false;
	}

	public static bool IsGameServiceAvailable()
	{
		return signedIn;
	}

	public static void ShowLeaderboards()
	{
		System.Console.WriteLine("[Game services] show leaderboards");
	}

	public static void ShowAchievements()
	{
		System.Console.WriteLine("[Game services] show achievements");
	}
}
