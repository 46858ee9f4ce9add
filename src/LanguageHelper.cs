/// <summary>
/// The menu's texts in English and in Turkish, by Localization.language.
/// </summary>
public static class LanguageHelper
{
	/// <summary>
	/// Only an exact, case-sensitive "Turkish" picks the Turkish text; any other or unknown
	/// language gets English.
	/// </summary>
	private static string Text(string english, string turkish)
	{
		return Localization.language == "Turkish" ? turkish : english;
	}

	/// <summary>
	/// The language is read on every call, so a change shows the next time a text is fetched.
	/// </summary>
	public static string GetStarterKitText()
	{
		return Text("Starter Kit", "Başlangıç Paketi");
	}

	public static string GetBonus25Text()
	{
		// Turkish puts the percent sign before the number, hence %25.
		return Text("25% Bonus", "%25 Bonus");
	}

	public static string GetMessageBoxBuyText()
	{
		return Text("Buy", "Satın Al");
	}

	public static string GetMessageBoxOKText()
	{
		return Text("OK", "Tamam");
	}

	public static string GetPleaseWaitText()
	{
		return Text("Please wait...", "Lütfen bekleyin...");
	}

	public static string GetUpgradePurchaseSuccessText()
	{
		return Text("Purchase successful. Thank you!", "Satın alma başarılı. Teşekkürler!");
	}

	public static string GetUpgradeRestoreSuccessText()
	{
		return Text("Your purchase has been restored.", "Satın alımınız geri yüklendi.");
	}

	public static string GetQuitMessageText()
	{
		return Text("Do you want to quit the game?", "Oyundan çıkmak istiyor musunuz?");
	}

	public static string GetQuitText()
	{
		return Text("Quit", "Çık");
	}
}
