// Stand-in for the billing service. It lists the three products and answers unpaid: a purchase
// never succeeds by itself. Only a test's own call to RaiseStoreEventForTest answers it.
using System;

public static class TPIAPManager
{
	public static string starterkitStr = "starterkit";
	public static string starterkitPrice = "$2.99";
	public static bool starterkitIsAvailable = true;
	public static bool gem3xIsAvailable = true;
	public static bool coin3xIsAvailable = true;

	public static event Action<string> iapPurchaseNonconsumableSuccessEvent;
	public static event Action<string> iapPurchaseRestoreEvent;

	public static void PurchaseNonconsumableProduct(string productId)
	{
		Console.WriteLine("[Store] purchase of " + productId + " asked; no payment is taken here");
	}

	// For tests only: neither the game nor the example calls it.
	public static void RaiseStoreEventForTest(bool restore, string productId)
	{
		(restore ? iapPurchaseRestoreEvent : iapPurchaseNonconsumableSuccessEvent)?.Invoke(productId);
	}
}
