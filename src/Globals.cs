using UnityEngine;

// The names are the graphics popup list's values.
public enum GraphicsQuality { Low, Medium, High }

public enum DiscountCampaignType { DiscountSet3, DiscountSet4, DiscountSet5 }

public static class Globals
{
	// A safe area that starts right of the screen's edge means a notch on the left.
	public static bool hasNotch = Screen.safeArea.x > 0f;

	public static ScreenManager screenManager = new ScreenManager();
	public static PlayerStats playerStats = new PlayerStats();
	public static PlayerActions playerActions = new PlayerActions();
	public static int selectedPlaneIndex;

	//--------------------------------------
	// offers, rebuilt by the menu every tick
	public static bool hasDiscountCampaign;
	public static bool hasStarterKitCampaign;
	public static bool hasAnyCampaign;
	public static DiscountCampaignType discountCampaignType;

	public static GraphicsQuality graphicsQuality = (GraphicsQuality)PlayerPrefs.GetInt("GraphicsQuality", (int)GraphicsQuality.High);

	static Globals()
	{
		// The saved quality is applied as soon as it is read back.
		AdjustGraphicsQuality();
	}

	public static void AdjustGraphicsQuality()
	{
		QualitySettings.SetQualityLevel((int)graphicsQuality);
	}
}
