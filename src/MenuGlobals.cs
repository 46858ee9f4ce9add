// Menu states. MainMenu comes first: MenuManager's oldMenuState starts at the default and must
// equal the state Start sets, or the planes move at start.
public enum MenuState { MainMenu, GarageMenu, DifficultyMenu }

public enum MenuButtonMode { Ready, Animating }

public enum GaragePanel { None }

public static class MenuGlobals
{
	public static MenuState menuState = MenuState.MainMenu;
	public static MenuButtonMode menuButtonMode = MenuButtonMode.Animating;
	public static GaragePanel activeGaragePanel = GaragePanel.None;

	//--------------------------------------
	// menu animation
	public static float menuAnimationTimer;
	public static float menuButtonGlobalDelay;
	public static float menuButtonMoveOutTime = 0.4f;
	public static float menuGarbageCollectorTimer;

	//--------------------------------------
	// open panels, hidden by MenuManager's clean-up once their flag is off
	public static bool isPanelStoreActive;
	public static bool isPanelCalibrationsActive;
	public static bool isPanelControlsActive;
	public static bool isPanelInitialControlsActive;
	public static bool isPanelGooglePlayPopupActive;
	public static bool isPanelRateUsPopupActive;
	public static bool isPanelLevelAwardActive;
	public static bool isPanelRankAwardActive;
	public static bool isPanelSettingsActive;
	public static bool isPanelStarterKitActive;
	public static bool isPanelInfoActive;
	public static bool isPanelPopupMenuActive;

	public static bool hasRateUsPopupShown;

	//--------------------------------------
	// planes: plane i stands at x = i * planeDistance, the camera cameraXOffset to its right
	public static int iap_StarterKitPlane_Index = 3;
	public static float cameraXOffset = 2f;
	public static float planeDistance = 6f;
	public static int planeCount;

	/// <summary>
	/// Statics outlive a scene, so a new menu starts with the timer at zero and no panel open.
	/// </summary>
	public static void ResetMenuGarbageCollector()
	{
		menuGarbageCollectorTimer = 0f;
		isPanelStoreActive = false;
		isPanelCalibrationsActive = false;
		isPanelControlsActive = false;
		isPanelInitialControlsActive = false;
		isPanelGooglePlayPopupActive = false;
		isPanelRateUsPopupActive = false;
		isPanelLevelAwardActive = false;
		isPanelRankAwardActive = false;
		isPanelSettingsActive = false;
		isPanelStarterKitActive = false;
		isPanelInfoActive = false;
		isPanelPopupMenuActive = false;
	}
}
