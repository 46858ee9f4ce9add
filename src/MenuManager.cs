/*
 * Runs the main menu scene. Awake caches scene objects and spawns a row of display airplanes. Each
 * Update then advances a real-time clock that gates button input, fades overlay backdrops,
 * disables hidden panels, routes the Escape key and polls game-service sign-in. Button handlers
 * move panels through Activate/Deactivate pairs, and each pair zeroes
 * MenuGlobals.menuAnimationTimer so clicks are ignored until the animation settles. Sibling menu
 * components share MenuGlobals flags such as menuState and the isPanel...Active set, and these
 * drive the Escape routing and the panel cleanup. FixedUpdate derives store campaigns from the
 * date, and purchase events grant rewards and close the starter kit panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour 
{
	/// <summary>
	/// CalculateShaders resets this to false every frame and sets it true only while the camera
	/// sits within 0.2 units of some plane's slot, so it is true only when a plane is centred on
	/// screen.
	/// </summary>
	public bool planeSelectionAvailable = true;

	//--------------------------------------
	// Transform.Find is slow operation to find children
	private GameObject panelTransparency;
	private UISprite transparentBackgroundScript;
	/// <summary>
	/// Target of the backdrop fade in Update: true raises the alpha toward 0.8, false lowers it
	/// toward zero and then deactivates panelTransparency.
	/// </summary>
	private bool isTransparentBackgroundActive;
	private GameObject panelTransparency2;
	private UISprite transparentBackgroundScript2;
	/// <summary>
	/// The second backdrop starts visible and fades out once; Update clears this flag when the
	/// alpha reaches zero, and nothing in this class sets it again.
	/// </summary>
	private bool isTransparentBackground2FadingOut = true;
	
	private UIButton btnMainMoreGames;
	private MenuItemTweener panelMainBottom;
	private MenuItemTweener panelMainBottomLeft;
	private MenuItemTweener panelMainBottomRight;
	private MenuItemTweener panelMainLeft;
	private MenuPopupTweener imgMainLogo;

	public Transform panelHighScoreInnerTrans;
	private MenuItemTweener panelHighScore;
	private UILabel lblHighScoreValue;

	private UIButton btnMainLeaderboard;
	private UIButton btnMainAchievements;
	private GameObject btnMainGPSignIn;
	private GameObject btnMainGPSignOut;
	private bool oldGPSignIn = false;
	private float gpSignInCheckTimer = 0f;

	/// <summary>
	/// Last menuState seen by UpdateAirplanes; the airplanes are tweened only on the frame this
	/// differs from MenuGlobals.menuState.
	/// </summary>
	private MenuState oldMenuState;
	
	private GameObject sldSettingsMusic;
	private GameObject sldSettingsSound;
	private UISlider sldSettingsMusicScript;
	private UISlider sldSettingsSoundScript;
	private GameObject btnSettingsMusicOn;
	private GameObject btnSettingsMusicOff;
	private GameObject btnSettingsSoundOn;
	private GameObject btnSettingsSoundOff;
	private GameObject imgSettingsGraphicsHigh;
	private GameObject imgSettingsGraphicsMedium;
	private GameObject imgSettingsGraphicsLow;
	private UISprite imgSettingsGraphicsHighScript;
	private UISprite imgSettingsGraphicsMediumScript;
	private UISprite imgSettingsGraphicsLowScript;
	private UIButton cbSettingsGraphics;
	private UILabel cbSettingsGraphicsLabel;
	private UIPopupList cbSettingsGraphicsPopupList;
	private UILabel lblSettingsGraphics;
	/// <summary>
	/// Set by the popup list's click handler so that OnSettingsGraphicsValueChanged ignores value
	/// changes made from code, such as the assignment in AwakeButtons.
	/// </summary>
	private bool graphicsClickedByUser = false;
	private GameObject btnSettingsEnglish;
	private GameObject btnSettingsTurkish;
	
	public Transform panelMainLeftInnerTrans;
	private MenuPopupTweener panelSettings;
	private MenuPopupTweener panelStarterKit;
	private MenuPopupTweener panelInfo;

	public Transform lblPlaneNameTrans;

	private GameObject panelIAPObj;
	private GameObject panelCalibrationObj;
	private GameObject panelControlsObj;
	private GameObject panelInitialControlsObj;
	private GameObject panelGooglePlayPopupObj;
	private GameObject panelRateUsPopupObj;
	private GameObject panelLevelAwardObj;
	private GameObject panelRankAwardObj;
	private GameObject panelSettingsObj;
	private GameObject panelStarterKitObj;
	private GameObject panelInfoObj;
	private GameObject panelPopupMenuObj;
	//--------------------------------------

	private AirplaneManager airplaneManager;
	/// <summary>
	/// The same list AirplaneManager holds, indexed like the spawned planes;
	/// MenuGlobals.iap_StarterKitPlane_Index selects the starter kit plane in it.
	/// </summary>
	private List<AirplanePrefs> airplanePrefs;
	/// <summary>
	/// airplanes and airplaneMaterials are parallel lists: entry i is the plane spawned at x = i *
	/// planeDistance, and CalculateShaders relies on that index-to-position match.
	/// </summary>
	private List<Transform> airplanes = new List<Transform>();
	private List<Material> airplaneMaterials = new List<Material>();
	private Shader alphaShader;
	private Shader diffuseShader;

	//--------------------------------------
	// GetComponent is slow operation, so cache them
	private AudioManager audioManager;
	private MenuGarageManager menuGarageManager;
	private MenuControlsManager menuControlsManager;
	private MenuSocialManager menuSocialManager;
	private MissionGUIManager missionGUIManager;
	private MenuDifficultyManager menuDifficultyManager;
	private MessageBoxManager messageBoxManager;
	//--------------------------------------
	
	private float lastRealTime;

	void Awake()
	{
		// On notched screens, shifts the high score panel, the left panel and the plane name label
		// right so they clear the cutout.
		if (Globals.hasNotch)
		{
			panelHighScoreInnerTrans.localPosition += new Vector3(60f, 0f, 0f);
			panelMainLeftInnerTrans.localPosition += new Vector3(50f, 0f, 0f);
			lblPlaneNameTrans.localPosition += new Vector3(50f, 0f, 0f);
		}

		Globals.screenManager.InitializeScreen();
		
		// Seeds the real-time clock so the first Update's dt measures only the time since Awake.
		lastRealTime = Time.realtimeSinceStartup;

		audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		menuGarageManager = GetComponent<MenuGarageManager>();
		menuControlsManager = GetComponent<MenuControlsManager>();
		menuSocialManager = GetComponent<MenuSocialManager>();
		missionGUIManager = GetComponent<MissionGUIManager>();
		menuDifficultyManager = GetComponent<MenuDifficultyManager>();
		messageBoxManager = GetComponent<MessageBoxManager>();

		airplaneManager = GameObject.Find("Main Manager").GetComponent<AirplaneManager>();
		airplanePrefs = airplaneManager.airplanePrefs;
		// Two shaders are swapped per plane by CalculateShaders: the alpha one for faded planes
		// and the vertex-lit one for the centred plane.
		alphaShader = Shader.Find("Custom/CustomVertexlitAlpha");    
		diffuseShader = Shader.Find("Mobile/VertexLit");

		// GameObject.Find returns only active objects, so every panel looked up here must be
		// active in the scene at load; Start then hides settings, starter kit and info, and the
		// Update cleanup hides the rest.
		panelTransparency = GameObject.Find("panelTransparency");
		transparentBackgroundScript = GameObject.Find("transparentBackground").GetComponent<UISprite>();

		panelTransparency2 = GameObject.Find("panelTransparency2");
		transparentBackgroundScript2 = GameObject.Find("transparentBackground2").GetComponent<UISprite>();
		isTransparentBackground2FadingOut = true;

		panelIAPObj = GameObject.Find("panelIAP");
		panelCalibrationObj = GameObject.Find("panelCalibration");
		panelControlsObj = GameObject.Find("panelControls");
		panelInitialControlsObj = GameObject.Find("panelInitialControls");
		panelGooglePlayPopupObj = GameObject.Find("panelGooglePlayPopup");
		panelRateUsPopupObj = GameObject.Find("panelRateUsPopup");
		panelLevelAwardObj = GameObject.Find("panelLevelAward");
		panelRankAwardObj = GameObject.Find("panelRankAward");
		panelSettingsObj = GameObject.Find("panelSettings");
		panelStarterKitObj = GameObject.Find("panelStarterKit");
		panelInfoObj = GameObject.Find("panelInfo");
		panelPopupMenuObj = GameObject.Find("panelPopupMenu");

		btnMainMoreGamesObj = GameObject.Find("btnMainMoreGames");
		btnMainCampaignObj = GameObject.Find("btnMainCampaign");
		panelMainCampaignDailyOfferObj = GameObject.Find("panelMainCampaignDailyOffer");
		lblMainCampaignHeaderObj = GameObject.Find("lblMainCampaignHeader");
		lblMainCampaignHeader = lblMainCampaignHeaderObj.GetComponent<UILabel>();
		lblMainCampaignTimerObj = GameObject.Find("lblMainCampaignTimer");
		lblMainCampaignTimer = lblMainCampaignTimerObj.GetComponent<UILabel>();
		lblStarterKitBuy = GameObject.Find("lblStarterKitBuy").GetComponent<UILabel>();

		// Order matters: AwakeAirplanes fills the plane lists that CalculateShaders reads in
		// Start, and AwakeButtons reads volumes from the audioManager cached above.
		AwakeAirplanes();
		AwakeButtons();
		AwakePanels();

		MenuGlobals.menuAnimationTimer = 0f;
		audioManager.InGameMusicStop();
		audioManager.InGameMusic2Stop();
		// Unity takes this timeout in seconds, so the screen may dim after two minutes without
		// input.
		Screen.sleepTimeout = 120;

		MenuGlobals.ResetMenuGarbageCollector();

		btnMainMoreGames = GameObject.Find("btnMainMoreGames").GetComponent<UIButton>();
	}

	void OnDestroy()
	{
		// These are static events, so the handlers must be removed here; otherwise a later
		// purchase would call into this destroyed component.
		TPIAPManager.iapPurchaseNonconsumableSuccessEvent -= OnPurchaseNonconsumableSuccess;
		TPIAPManager.iapPurchaseRestoreEvent -= OnPurchaseRestore;
	}

	void Start()
	{
		// Runs once before the first frame so each plane already has the right shader and trail
		// state when the scene first renders.
		CalculateShaders();
		
		// ActivateMainMenu also loads the localized campaign strings that UpdateCampaigns writes
		// into the header label.
		ActivateMainMenu(0f);
		MenuGlobals.activeGaragePanel = GaragePanel.None;
		panelSettingsObj.SetActive(false);
		panelStarterKitObj.SetActive(false);
		panelInfoObj.SetActive(false);

		TPGameServicesManager.AuthenticateGameCenter();

		//--------------------------------------
		// campaign
		btnMainCampaignObj.SetActive(false);
		// All campaign controls start hidden with isCampaignButtonActive false, so the first
		// FixedUpdate that finds a campaign shows them and hides the more-games button.
		panelMainCampaignDailyOfferObj.SetActive(false);
		lblMainCampaignHeaderObj.SetActive(false);
		lblMainCampaignTimerObj.SetActive(false);
		isCampaignButtonActive = false;
		//--------------------------------------

		StartCoroutine("PopupAdShower");

		TPIAPManager.iapPurchaseNonconsumableSuccessEvent += OnPurchaseNonconsumableSuccess;
		TPIAPManager.iapPurchaseRestoreEvent += OnPurchaseRestore;
	}

	IEnumerator PopupAdShower()
	{
		// Short waits let the scene finish its first frames before the ad calls run.
		yield return new WaitForSeconds(0.05f);
		// Players with fewer than three lifetime plays get no banner; HideBannerLater hides it
		// again after 3 seconds if the menu has left MainMenu by then.
		if (Globals.playerStats.lifetimePlayCount > 2)
		{
			TPAdmobManager.ShowTopBanner(true);
		}
		else
		{
			TPAdmobManager.HideBanner();
			StartCoroutine(HideBannerLater());
		}
		yield return new WaitForSeconds(0.05f);
		// The menu popup ad is skipped when the rate-us popup has been shown; otherwise an
		// interstitial is cached 4 seconds after the popup.
		if (!MenuGlobals.hasRateUsPopupShown)
		{
			PopupAddManager.ShowPopupAd(PopupAddType.MenuAd);
			yield return new WaitForSeconds(4.0f);
			PopupAddManager.CacheAdmobInterstitial();
		}
	}

	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the campaign blink
		// timer advances by that step each call.
		UpdateCampaigns();
	}

	//--------------------------------------
	// campaign
	private GameObject btnMainMoreGamesObj;
	private GameObject btnMainCampaignObj;
	private GameObject panelMainCampaignDailyOfferObj;
	private GameObject lblMainCampaignHeaderObj;
	private UILabel lblMainCampaignHeader;
	private GameObject lblMainCampaignTimerObj;
	private UILabel lblMainCampaignTimer;

	/// <summary>
	/// Once the campaign button is clicked, campaignBlink stays true, which keeps the daily offer
	/// badge hidden from then on.
	/// </summary>
	private bool isCampaignButtonClicked;
	private bool isCampaignButtonActive;

	private UILabel lblStarterKitBuy;

	private string campaignStarterKitStr;
	private string campaignBonus25Str;

	private float campaignBlinkTimer;
	private bool campaignBlink;

	/// <summary>
	/// Called from ActivateMainMenu, so a language change in settings shows up in the campaign
	/// header the next time the main menu opens.
	/// </summary>
	private void UpdateCampaignStrings()
	{
		campaignStarterKitStr = LanguageHelper.GetStarterKitText();
		campaignBonus25Str = LanguageHelper.GetBonus25Text();
	}

	/// <summary>
	/// Recomputes the campaign flags from scratch on every call, then brings the main menu's
	/// campaign controls in line with them. The starter kit campaign takes priority over the
	/// date-based discount, and the two never run together.
	/// </summary>
	private void UpdateCampaigns()
	{
		// Cleared first so a campaign that no longer applies, such as a discount after midnight,
		// ends on the next call.
		Globals.hasDiscountCampaign = false;
		Globals.hasStarterKitCampaign = false;

		System.DateTime dateTime = System.DateTime.Now;
		int day = dateTime.Day;

		// Starter kit is offered only while ads are not removed, the starter plane is still
		// locked, the store reports the product and the player has fewer than 30 lifetime plays.
		if (!Globals.playerStats.hasPermanentRemoveAds && airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index].isLocked 
			&& TPIAPManager.starterkitIsAvailable && (Globals.playerStats.lifetimePlayCount < 30))
		{
			Globals.hasStarterKitCampaign = true;
		}
		else if (TPIAPManager.gem3xIsAvailable && TPIAPManager.coin3xIsAvailable)
		{
			// Discounts run only on the 5th, 15th and 25th of the local month, and only when both
			// 3x store products are available; each of those days picks its own discount set.
			if (day == 5 || day == 15 || day == 25)
			{
				Globals.hasDiscountCampaign = true;
				if (day == 5)
				{
					Globals.discountCampaignType = DiscountCampaignType.DiscountSet3;
				}
				else if (day == 15)
				{
					Globals.discountCampaignType = DiscountCampaignType.DiscountSet4;
				}
				else // day == 25
				{
					Globals.discountCampaignType = DiscountCampaignType.DiscountSet5;
				}
			}
		}

		// Other code can read this combined flag without re-checking both campaign types.
		Globals.hasAnyCampaign = Globals.hasDiscountCampaign || Globals.hasStarterKitCampaign;

		if (Globals.hasAnyCampaign)
		{
			// Without a click, campaignBlink flips each time the accumulated time passes one
			// second; with a fixed step of 0.02 s that is about every 51 calls.
			if (isCampaignButtonClicked)
			{
				campaignBlink = true;
			}
			else
			{
				campaignBlinkTimer += Time.deltaTime;
				if (campaignBlinkTimer > 1f)
				{
					campaignBlink = !campaignBlink;
					campaignBlinkTimer = 0f;
				}
			}

			// isCampaignButtonActive makes the swap of the more-games button for the campaign
			// button happen once per campaign start instead of on every call.
			if (!isCampaignButtonActive)
			{
				if (!btnMainCampaignObj.activeSelf)
				{
					btnMainCampaignObj.SetActive(true);
				}

				if (!lblMainCampaignHeaderObj.activeSelf)
				{
					lblMainCampaignHeaderObj.SetActive(true);
				}

				btnMainMoreGamesObj.SetActive(false);
				isCampaignButtonActive = true;
			}

			// The daily offer badge is shown while campaignBlink is false; SetActive is called
			// only when its state differs, so an unchanged frame does no work.
			if (panelMainCampaignDailyOfferObj.activeSelf == campaignBlink)
			{
				panelMainCampaignDailyOfferObj.SetActive(!campaignBlink);
			}

			if (Globals.hasStarterKitCampaign)
			{
				lblMainCampaignHeader.text = campaignStarterKitStr;
			}
			else if (Globals.hasDiscountCampaign)
			{
				lblMainCampaignHeader.text = campaignBonus25Str;

				if (!lblMainCampaignTimerObj.activeSelf)
				{
					lblMainCampaignTimerObj.SetActive(true);
				}

				// Countdown target is 23:59:59.999 of today's local date, which is when a discount
				// day ends.
				System.DateTime midNight = new System.DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59, 999);

				System.TimeSpan timeLeft = midNight - dateTime;

				// TimeSpan.ToString gives hh:mm:ss followed by fractional seconds when under a
				// day, so 5h 12m 33.4s left is "05:12:33.4000000" and the first 8 characters are
				// "05:12:33".
				lblMainCampaignTimer.text = timeLeft.ToString().Substring(0, 8);
			}
		}
		else
		{
			// Restores the more-games button and hides every campaign control once, then clears
			// isCampaignButtonActive so this branch idles until a campaign starts again.
			if (isCampaignButtonActive)
			{
				btnMainMoreGamesObj.SetActive(true);
				if (btnMainCampaignObj.activeSelf)
				{
					btnMainCampaignObj.SetActive(false);
				}

				if (panelMainCampaignDailyOfferObj.activeSelf)
				{
					panelMainCampaignDailyOfferObj.SetActive(false);
				}

				if (lblMainCampaignHeaderObj.activeSelf)
				{
					lblMainCampaignHeaderObj.SetActive(false);
				}

				if (lblMainCampaignTimerObj.activeSelf)
				{
					lblMainCampaignTimerObj.SetActive(false);
				}

				isCampaignButtonActive = false;
			}
		}
	}

	/// <summary>
	/// Opens the starter kit panel with its localized buy text and price for a starter kit
	/// campaign; for a discount campaign it opens the garage store.
	/// </summary>
	public void OnMainCampaignClicked()
	{
		// Every guarded handler returns while Update reports the menu as Animating, so clicks
		// during a panel transition are dropped.
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		isCampaignButtonClicked = true;

		if (Globals.hasStarterKitCampaign)
		{
			lblStarterKitBuy.text = LanguageHelper.GetMessageBoxBuyText() + " (" + TPIAPManager.starterkitPrice + ")";
			DeactivateMainMenu(0f);
			ActivateStarterKitMenu(0f);
		}
		else if (Globals.hasDiscountCampaign)
		{
			menuGarageManager.OnGarageStoreClicked();
		}
	}
	//--------------------------------------

	void Update()
	{
		// Runs every frame so plane opacity and trails follow the camera while it moves between
		// planes.
		CalculateShaders();
		// Real time is used rather than Time.deltaTime, so menu timers and fades keep running even
		// when Time.timeScale is zero.
		float dt = Time.realtimeSinceStartup - lastRealTime;
		MenuGlobals.menuAnimationTimer += dt;
		// Buttons unlock 0.75 s plus the current global delay after the last transition; with a
		// delay of MenuGlobals.menuButtonMoveOutTime, input waits for both the outgoing and
		// incoming animations.
		if (MenuGlobals.menuAnimationTimer > 0.75f + MenuGlobals.menuButtonGlobalDelay)
		{
			MenuGlobals.menuButtonMode = MenuButtonMode.Ready;
		}
		else
		{
			MenuGlobals.menuButtonMode = MenuButtonMode.Animating;
		}

		// Alpha moves by dt per second of real time and is capped at 0.8, so a full fade-in from
		// zero takes 0.8 s.
		Color col = transparentBackgroundScript.color;
		if (isTransparentBackgroundActive)
		{
			col.a = Mathf.Min(0.8f, col.a + dt);
		}
		else
		{
			col.a = Mathf.Max(0f, col.a - dt);
		}
		// Near zero the backdrop panel is switched off instead of being drawn invisibly; its
		// colour is written only while it stays visible.
		if (col.a <= 0.001f)
		{
			if (panelTransparency.activeSelf) { panelTransparency.SetActive(false); }
		}
		else
		{
			if (!panelTransparency.activeSelf) { panelTransparency.SetActive(true); }
			transparentBackgroundScript.color = col;
		}

		if (isTransparentBackground2FadingOut)
		{
			Color col2 = transparentBackgroundScript2.color;
			col2.a = Mathf.Max(0f, col2.a - dt);
			if (col2.a <= 0.001f)
			{
				panelTransparency2.SetActive(false);
				isTransparentBackground2FadingOut = false;
				// Alpha is reset to 0.8 after the panel is hidden, so the backdrop is not
				// see-through if it is activated again.
				col2.a = 0.8f;
			}
			transparentBackgroundScript2.color = col2;
		}

		//--------------------------------------
		// simple garbage collection algorithm for ui panels
		MenuGlobals.menuGarbageCollectorTimer += dt;
		// Every 2 s, any panel whose MenuGlobals flag is false but whose object is still active is
		// switched off. The Deactivate methods zero this timer, which gives a panel's move-out
		// animation the full 2 s to finish first.
		if (MenuGlobals.menuGarbageCollectorTimer > 2f)
		{
			if (!MenuGlobals.isPanelStoreActive && panelIAPObj.activeSelf) { panelIAPObj.SetActive(false); }
			if (!MenuGlobals.isPanelCalibrationsActive && panelCalibrationObj.activeSelf) { panelCalibrationObj.SetActive(false); }
			if (!MenuGlobals.isPanelControlsActive && panelControlsObj.activeSelf) { panelControlsObj.SetActive(false); }
			if (!MenuGlobals.isPanelInitialControlsActive && panelInitialControlsObj.activeSelf) { panelInitialControlsObj.SetActive(false); }
			if (!MenuGlobals.isPanelGooglePlayPopupActive && panelGooglePlayPopupObj.activeSelf) { panelGooglePlayPopupObj.SetActive(false); }
			if (!MenuGlobals.isPanelRateUsPopupActive && panelRateUsPopupObj.activeSelf) { panelRateUsPopupObj.SetActive(false); }
			if (!MenuGlobals.isPanelLevelAwardActive && panelLevelAwardObj.activeSelf) { panelLevelAwardObj.SetActive(false); }
			if (!MenuGlobals.isPanelRankAwardActive && panelRankAwardObj.activeSelf) { panelRankAwardObj.SetActive(false); }
			if (!MenuGlobals.isPanelSettingsActive && panelSettingsObj.activeSelf) { panelSettingsObj.SetActive(false); }
			if (!MenuGlobals.isPanelStarterKitActive && panelStarterKitObj.activeSelf) { panelStarterKitObj.SetActive(false); }
			if (!MenuGlobals.isPanelInfoActive && panelInfoObj.activeSelf) { panelInfoObj.SetActive(false); }
			if (!MenuGlobals.isPanelPopupMenuActive && panelPopupMenuObj.activeSelf) { panelPopupMenuObj.SetActive(false); }
			MenuGlobals.menuGarbageCollectorTimer = 0f;
		}

		// Escape closes the top-most layer in a fixed priority order: the message box first, then
		// each overlay panel, then garage or difficulty back navigation, and only on the bare main
		// menu does it offer the quit box.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (messageBoxManager.IsActive())
			{
				if (messageBoxManager.CanBeClosed())
				{
					messageBoxManager.OnMessageBoxCloseClicked();
				}
			}
			else if (MenuGlobals.isPanelStoreActive)
			{
				menuGarageManager.OnGarageStoreCloseClicked();
			}
			else if (MenuGlobals.isPanelCalibrationsActive)
			{
				menuControlsManager.OnCalibrationCloseClicked();
			}
			else if (MenuGlobals.isPanelControlsActive)
			{
				OnControlsCloseClicked();
			}
			else if (MenuGlobals.isPanelInitialControlsActive)
			{
				menuDifficultyManager.OnInitialControlsCloseClicked();
			}
			else if (MenuGlobals.isPanelGooglePlayPopupActive)
			{
				menuSocialManager.OnGooglePlayPopupLaterClicked();
			}
			else if (MenuGlobals.isPanelRateUsPopupActive)
			{
				menuSocialManager.OnRateUsPopupLaterClicked();
			}
			else if (MenuGlobals.isPanelLevelAwardActive)
			{
				missionGUIManager.OnLevelAwardCloseClicked();
			}
			else if (MenuGlobals.isPanelRankAwardActive)
			{
				missionGUIManager.OnRankAwardCloseClicked();
			}
			else if (MenuGlobals.isPanelSettingsActive)
			{
				OnSettingsCloseClicked();
			}
			else if (MenuGlobals.isPanelStarterKitActive)
			{
				OnStarterKitCloseClicked();
			}
			else if (MenuGlobals.isPanelInfoActive)
			{
				OnInfoCloseClicked();
			}
			else if (MenuGlobals.isPanelPopupMenuActive)
			{
				menuGarageManager.OnGarageMissionsCloseClicked();
			}
			else if (MenuGlobals.menuState == MenuState.GarageMenu)
			{
				OnGarageBackClicked();
			}
			else if (MenuGlobals.menuState == MenuState.DifficultyMenu)
			{
				menuGarageManager.OnDifficultyBackClicked();
			}
			else
			{
				// Tells the quit box whether an interstitial ad is ready; it is never reported
				// ready for players who bought ad removal.
				bool isAdmobInterstitialCached = false;
				if (!Globals.playerStats.hasPermanentRemoveAds && TPAdmobManager.HasCachedInsterstitial())
				{
					isAdmobInterstitialCached = true;
				}
				messageBoxManager.MoveIn(MessageBoxType.Quit, LanguageHelper.GetQuitMessageText(), LanguageHelper.GetQuitText(), true, true, isAdmobInterstitialCached);
			}
		}

		// Sign-in state is polled once per second, and the buttons change only when the state
		// differs from the last poll. oldGPSignIn starts false to match the buttons set up in
		// AwakeButtons.
		gpSignInCheckTimer += dt;
		if (gpSignInCheckTimer > 1f)
		{
			bool gpSignIn = TPGameServicesManager.IsGameServiceAvailable();
			if (gpSignIn != oldGPSignIn)
			{
				if (gpSignIn)
				{
					btnMainGPSignIn.SetActive(false);
					btnMainGPSignOut.SetActive(true);
					btnMainLeaderboard.isEnabled = true;
					btnMainAchievements.isEnabled = true;
				}
				else
				{
					btnMainGPSignIn.SetActive(true);
					btnMainGPSignOut.SetActive(false);
					btnMainLeaderboard.isEnabled = false;
					btnMainAchievements.isEnabled = false;
				}
				oldGPSignIn = gpSignIn;
			}
			gpSignInCheckTimer = 0f;
		}

		UpdateAirplanes();

		lastRealTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Plane i sits at x = i * planeDistance, and x here is the camera's position with the offset
	/// removed. A plane within 0.2 units is drawn opaque with trails; others fade with distance.
	/// </summary>
	private void CalculateShaders()
	{
		planeSelectionAvailable = false;
		float x = Camera.main.transform.position.x - MenuGlobals.cameraXOffset;
		for (int i = 0; i < airplaneMaterials.Count; i++)
		{
			float dx = Mathf.Abs(x - (i * MenuGlobals.planeDistance));
			if (dx < 0.2f)
			{
				planeSelectionAvailable = true;
				// Shader names are compared so the swap and the trail toggling happen only on the
				// frame a plane changes state, not every frame.
				if (airplaneMaterials[i].shader.name != diffuseShader.name)
				{
					airplaneMaterials[i].shader = diffuseShader;
					airplanes[i].Find("Trail1").gameObject.SetActive(true);
					airplanes[i].Find("Trail2").gameObject.SetActive(true);
				}
			}
			else
			{
				if (airplaneMaterials[i].shader.name != alphaShader.name)
				{
					airplaneMaterials[i].shader = alphaShader;
					airplanes[i].Find("Trail1").gameObject.SetActive(false);
					airplanes[i].Find("Trail2").gameObject.SetActive(false);
				}
				// Opacity falls linearly to zero at two thirds of the plane spacing: with
				// planeDistance 3, a plane 1 unit off gets 1 - 1.5 * (1 / 3) = 0.5 and one 2 units
				// off gets 0.
				float alphaVal = Mathf.Clamp(1f - 1.5f * (dx / MenuGlobals.planeDistance), 0f, 1f);
				airplaneMaterials[i].SetColor("_Color", new Color(1f, 1f, 1f, alphaVal));
			}
		}
	}
	
	/// <summary>
	/// Spawns one display copy of each airplane prefab, in list order, along the x axis at y = 7,
	/// the same height MoveAirplanesOut ends at, so the planes start in their out position.
	/// </summary>
	private void AwakeAirplanes()
	{
		for (int i = 0; i < airplaneManager.airplaneList.Count; i++)
		{
			GameObject airplaneGO = Instantiate(airplaneManager.airplaneList[i], new Vector3(i * MenuGlobals.planeDistance, 7f, 0f), Quaternion.Euler(new Vector3(10.3f, 153f, 344f))) as GameObject;
			airplaneGO.transform.localScale = new Vector3(10f, 10f, 10f);

			// Scripts are disabled except those deriving from AirplanePrefs, which keeps the
			// displayed planes from running their gameplay behaviour in the menu.
			MonoBehaviour[] scripts = airplaneGO.GetComponents<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.GetType().IsSubclassOf(typeof(AirplanePrefs)))
				{
					script.enabled = false;
				}
			}

			airplaneGO.AddComponent<MenuAirplaneHandler>();
						
			// Only children named as propellers or fire effects stay active; all other children
			// are hidden on the menu copy.
			int count = airplaneGO.transform.childCount;
			for (int j = 0; j < count; j++)
			{
				Transform childTrans = airplaneGO.transform.GetChild(j);
				
				if (childTrans.name != "Propeller" && childTrans.name != "Propeller2" && 
				    childTrans.name != "Fire1" && childTrans.name != "Fire2" &&
				    childTrans.name != "p40_prop001")
				{
					childTrans.gameObject.SetActive(false);
				}
			}
			// Colliders are turned off so the display planes cannot collide in the menu scene.
			airplaneGO.GetComponent<Rigidbody>().GetComponent<Collider>().enabled = false;
			// The renderer's shared material is stored at the same index as its transform,
			// matching the parallel-list rule CalculateShaders depends on.
			Material mat = airplaneGO.GetComponent<Renderer>().sharedMaterial;
			mat.shader = alphaShader;
			airplaneMaterials.Add(mat);
			airplanes.Add(airplaneGO.transform);
		}
		// Other menu code reads the number of selectable planes from MenuGlobals.planeCount.
		MenuGlobals.planeCount = airplaneManager.airplaneList.Count;
	}
	
	private void AwakeButtons()
	{
		//--------------------------------------
		// game service
		panelMainBottom = GameObject.Find("panelMainBottom").GetComponent<MenuItemTweener>();
		panelMainBottomLeft = GameObject.Find("panelMainBottomLeft").GetComponent<MenuItemTweener>();
		panelMainBottomRight = GameObject.Find("panelMainBottomRight").GetComponent<MenuItemTweener>();
		panelMainLeft = GameObject.Find("panelMainLeft").GetComponent<MenuItemTweener>();
		imgMainLogo = GameObject.Find("imgMainLogo").GetComponent<MenuPopupTweener>();

		panelHighScore = GameObject.Find("panelHighScore").GetComponent<MenuItemTweener>();
		lblHighScoreValue = GameObject.Find("lblHighScoreValue").GetComponent<UILabel>();

		btnMainLeaderboard = GameObject.Find("btnMainLeaderboard").GetComponent<UIButton>();
		// Leaderboard and achievement buttons start disabled with the signed-out buttons showing;
		// the sign-in poll in Update enables them once the service reports available.
		btnMainLeaderboard.isEnabled = false;
		btnMainAchievements = GameObject.Find("btnMainAchievements").GetComponent<UIButton>();
		btnMainAchievements.isEnabled = false;
		btnMainGPSignIn = GameObject.Find("btnMainGPSignIn");
		btnMainGPSignOut = GameObject.Find("btnMainGPSignOut");
		btnMainGPSignOut.SetActive(false);
		oldGPSignIn = false;
		//--------------------------------------

		sldSettingsMusic = GameObject.Find("sldSettingsMusic");
		sldSettingsSound = GameObject.Find("sldSettingsSound");
		sldSettingsMusicScript = sldSettingsMusic.GetComponent<UISlider>();
		sldSettingsSoundScript = sldSettingsSound.GetComponent<UISlider>();

		btnSettingsMusicOff = GameObject.Find("btnSettingsMusicOff");
		btnSettingsMusicOn = GameObject.Find("btnSettingsMusicOn");
		btnSettingsSoundOff = GameObject.Find("btnSettingsSoundOff");
		btnSettingsSoundOn = GameObject.Find("btnSettingsSoundOn");

		// Settings controls are synced from the audio manager: each mute flag chooses which of the
		// On/Off buttons shows and hides its slider.
		sldSettingsMusicScript.value = audioManager.MusicVolume;
		sldSettingsSoundScript.value = audioManager.SfxVolume;
		btnSettingsMusicOn.SetActive(!audioManager.MusicMute);
		btnSettingsMusicOff.SetActive(audioManager.MusicMute);
		sldSettingsMusic.SetActive(!audioManager.MusicMute);
		btnSettingsSoundOn.SetActive(!audioManager.SfxMute);
		btnSettingsSoundOff.SetActive(audioManager.SfxMute);
		sldSettingsSound.SetActive(!audioManager.SfxMute);

		imgSettingsGraphicsHigh = GameObject.Find("imgSettingsGraphicsHigh");
		imgSettingsGraphicsMedium = GameObject.Find("imgSettingsGraphicsMedium");
		imgSettingsGraphicsLow = GameObject.Find("imgSettingsGraphicsLow");
		cbSettingsGraphicsPopupList = GameObject.Find("cbSettingsGraphics").GetComponent<UIPopupList>();
		imgSettingsGraphicsHigh.SetActive(Globals.graphicsQuality == GraphicsQuality.High);
		imgSettingsGraphicsMedium.SetActive(Globals.graphicsQuality == GraphicsQuality.Medium);
		imgSettingsGraphicsLow.SetActive(Globals.graphicsQuality == GraphicsQuality.Low);
		// This assignment can raise the popup list's change event, but graphicsClickedByUser is
		// still false, so OnSettingsGraphicsValueChanged ignores it.
		cbSettingsGraphicsPopupList.value = Globals.graphicsQuality.ToString();

		btnSettingsEnglish = GameObject.Find("btnSettingsEnglish");
		btnSettingsTurkish = GameObject.Find("btnSettingsTurkish");
		UpdateSettingsLanguageButtons();
	}

	private void AwakePanels()
	{
		panelSettings = GameObject.Find("panelSettings").GetComponent<MenuPopupTweener>();
		panelStarterKit = GameObject.Find("panelStarterKit").GetComponent<MenuPopupTweener>();
		panelInfo = GameObject.Find("panelInfo").GetComponent<MenuPopupTweener>();
	}

	/// <summary>
	/// Exactly one language button is visible, the one matching the current language; clicking it
	/// switches to the other language.
	/// </summary>
	private void UpdateSettingsLanguageButtons()
	{
		if (Localization.language == "Turkish")
		{
			btnSettingsTurkish.SetActive(true);
			btnSettingsEnglish.SetActive(false);
		}
		else
		{
			btnSettingsTurkish.SetActive(false);
			btnSettingsEnglish.SetActive(true);
		}
	}

	public void ActivateTransparentBackground()
	{
		isTransparentBackgroundActive = true;
	}
	
	public void DeactivateTransparentBackground()
	{
		isTransparentBackgroundActive = false;
	}
	
	/// <summary>
	/// Zeroing the animation timer and setting the delay locks buttons until 0.75 s plus delay have
	/// passed. Setting menuState to MainMenu also makes UpdateAirplanes raise the planes out of
	/// view.
	/// </summary>
	public void ActivateMainMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;

		MenuGlobals.menuState = MenuState.MainMenu;
		UpdateCampaignStrings();
		//--------------------------------------
		// game service
		panelMainBottom.MoveIn(false);
		panelMainBottomLeft.MoveIn(false);
		panelMainBottomRight.MoveIn(false);
		imgMainLogo.MoveIn(false);
	}

	/// <summary>
	/// Only the main menu items slide out here; the caller activates the next panel, usually with a
	/// delay so the two animations do not overlap.
	/// </summary>
	private void DeactivateMainMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		//--------------------------------------
		// game service
		panelMainBottom.MoveOut(false);
		panelMainBottomLeft.MoveOut(false);
		panelMainBottomRight.MoveOut(false);
		imgMainLogo.MoveOut(false);
	}
	
	/// <summary>
	/// The panel object is switched on before MoveIn because the Update cleanup may have
	/// deactivated it after its last close.
	/// </summary>
	private void ActivateSettingsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelSettingsActive = true;
		// performance issues start here
		panelSettings.gameObject.SetActive(true);
		// performance issues end here
		panelSettings.MoveIn(false);
		panelMainLeft.MoveIn(false);
	}
	
	private void DeactivateSettingsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelSettingsActive = false;
		// Resetting the cleanup timer gives the panel's move-out animation a full 2 s before
		// Update switches the object off.
		MenuGlobals.menuGarbageCollectorTimer = 0f;
		panelSettings.MoveOut(false);
		panelMainLeft.MoveOut(false);
	}

	private void ActivateStarterKitMenu(float delay) // from main menu only
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStarterKitActive = true;
		// performance issues start here
		panelStarterKit.gameObject.SetActive(true);
		// performance issues end here
		panelStarterKit.MoveIn(false);
	}

	private void DeactivateStarterKitMenu(float delay) // from main menu only
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStarterKitActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0f;
		panelStarterKit.MoveOut(false);
	}

	private void ActivateInfoMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelInfoActive = true;
		// performance issues start here
		panelInfo.gameObject.SetActive(true);
		// performance issues end here
		panelInfo.MoveIn(false);
	}

	private void DeactivateInfoMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelInfoActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0f;
		panelInfo.MoveOut(false);
	}
	
	public void OnMainGarageClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// The high score panel is shown only once the local best exceeds 10; OnGarageBackClicked
		// uses the same test when hiding it.
		if (Globals.playerStats.localMaxScore > 10)
		{
			// The format gives group separators, so 12345 becomes "12,345" in a culture that uses
			// commas; 0 would still print "0".
			lblHighScoreValue.text = string.Format("{0:#,###0}", Globals.playerStats.localMaxScore);
			MenuGlobals.menuButtonGlobalDelay = 0.6f;
			panelHighScore.MoveIn(false);
		}
		DeactivateMainMenu(0f);
		// The garage slides in after the main menu's move-out time, and the change of menuState to
		// garage lowers the airplanes into view.
		menuGarageManager.ActivateGarageMenu(MenuGlobals.menuButtonMoveOutTime);

		TPAdmobManager.HideBanner();
		StartCoroutine(HideBannerLater());
	}

	/// <summary>
	/// Hides the banner again after 3 s unless the player has returned to the main menu by then.
	/// </summary>
	private IEnumerator HideBannerLater()
	{
		yield return new WaitForSeconds(3f);
		if (MenuGlobals.menuState != MenuState.MainMenu)
		{
			TPAdmobManager.HideBanner();
		}
	}

	public void OnMainSettingsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// Sliders are re-synced from the audio manager each time settings open, so they show the
		// current volumes.
		sldSettingsMusicScript.value = audioManager.MusicVolume;
		sldSettingsSoundScript.value = audioManager.SfxVolume;
		DeactivateMainMenu(0f);
		ActivateSettingsMenu(0f);
	}
	
	public void OnMainMoreGamesClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// Records the play count at the time of this click and saves it before opening the store
		// page.
		Globals.playerActions.lastPlayCountWhenMoreAppsClicked = Globals.playerStats.lifetimePlayCount;
		SaveManager.SavePlayerActions();

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	
	public void OnMainQuadelorClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		Application.OpenURL("market://details?id=com.example.trafficracer");
	}

	public void OnMainLeaderboardClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		TPGameServicesManager.ShowLeaderboards();
	}

	public void OnMainAchievementsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		TPGameServicesManager.ShowAchievements();
	}

	public void OnMainInfoClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// Switches from settings to info: info slides in after the settings move-out time.
		DeactivateSettingsMenu(0f);
		ActivateInfoMenu(MenuGlobals.menuButtonMoveOutTime);
	}
	
	public void OnMainStatsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
	}
	
	public void OnMainGPSignInClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// The connect-at-start preference is saved before authenticating; the buttons change
		// later, when the sign-in poll in Update sees the new state.
		Globals.playerActions.tryToConnectGPGSAtStart = true;
		SaveManager.SavePlayerActions();
		TPGameServicesManager.AuthenticateGooglePlay();
	}
	
	public void OnMainGPSignOutClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		Globals.playerActions.tryToConnectGPGSAtStart = false;
		SaveManager.SavePlayerActions();
		TPGameServicesManager.SignOutGooglePlay();
	}
	
	public void OnGarageBackClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// Hides the high score panel shown by OnMainGarageClicked, under the same score test.
		if (Globals.playerStats.localMaxScore > 10)
		{
			MenuGlobals.menuButtonGlobalDelay = 0.3f;
			panelHighScore.MoveOut(false);
		}
		// The selected plane and all game data are saved before leaving the garage.
		SaveManager.SaveSelectedPlaneIndex();
		SaveManager.SaveAllGameData();

		menuGarageManager.DeactivateGarageMenu(0f);
		ActivateMainMenu(MenuGlobals.menuButtonMoveOutTime);

		TPAdmobManager.ShowTopBanner(true);
	}

	public void OnControlsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		SaveManager.SaveSettings();
		SaveManager.SaveAllGameData();
		menuControlsManager.DeactivateControlsMenu(0f);
		ActivateMainMenu(0f);
	}

	public void OnSettingsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		DeactivateTransparentBackground();
		DeactivateSettingsMenu(0f);
		ActivateMainMenu(0f);
	}
	
	public void OnSettingsMusicOnClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		// The On button is visible while music plays, so clicking it mutes, shows the Off button
		// and hides the volume slider; the Off handler below reverses all three.
		btnSettingsMusicOn.SetActive(false);
		btnSettingsMusicOff.SetActive(true);
		audioManager.MusicMute = true;
		sldSettingsMusic.SetActive(false);
	}
	
	public void OnSettingsMusicOffClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		btnSettingsMusicOn.SetActive(true);
		btnSettingsMusicOff.SetActive(false);
		audioManager.MusicMute = false;
		sldSettingsMusic.SetActive(true);
	}
	
	public void OnSettingsSoundOnClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		btnSettingsSoundOn.SetActive(false);
		btnSettingsSoundOff.SetActive(true);
		audioManager.SfxMute = true;
		sldSettingsSound.SetActive(false);
	}
	
	public void OnSettingsSoundOffClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}

		btnSettingsSoundOn.SetActive(true);
		btnSettingsSoundOff.SetActive(false);
		audioManager.SfxMute = false;
		sldSettingsSound.SetActive(true);
	}
	
	/// <summary>
	/// Slider callbacks are not gated by button mode, so volume follows the slider even during
	/// animations.
	/// </summary>
	public void OnSettingsMusicSliderChange()
	{
		audioManager.MusicVolume = sldSettingsMusicScript.value;
	}
	
	public void OnSettingsSoundSliderChange()
	{
		audioManager.SfxVolume = sldSettingsSoundScript.value;
	}

	public void OnSettingsGraphicsClicked()
	{
		graphicsClickedByUser = true;
	}

	/// <summary>
	/// Only changes that follow a user click are applied, and the flag is cleared afterwards. Any
	/// value other than "Medium" or "High" maps to Low, and the quality is reapplied only when it
	/// actually changes.
	/// </summary>
	public void OnSettingsGraphicsValueChanged()
	{
		if (graphicsClickedByUser)
		{
			GraphicsQuality quality = GraphicsQuality.Low;
			if (cbSettingsGraphicsPopupList.value == "Medium")
			{
				quality = GraphicsQuality.Medium;
			}
			else if (cbSettingsGraphicsPopupList.value == "High")
			{
				quality = GraphicsQuality.High;
			}

			if (Globals.graphicsQuality != quality)
			{
				Globals.graphicsQuality = quality;
				imgSettingsGraphicsHigh.SetActive(Globals.graphicsQuality == GraphicsQuality.High);
				imgSettingsGraphicsMedium.SetActive(Globals.graphicsQuality == GraphicsQuality.Medium);
				imgSettingsGraphicsLow.SetActive(Globals.graphicsQuality == GraphicsQuality.Low);
				Globals.AdjustGraphicsQuality();
			}
			graphicsClickedByUser = false;
		}
	}

	/// <summary>
	/// The English button is the one visible while English is active, so clicking it switches to
	/// Turkish; the Turkish handler switches back, and each refreshes which button shows.
	/// </summary>
	public void OnSettingsEnglishClicked()
	{
		Localization.language = "Turkish";
		UpdateSettingsLanguageButtons();
	}

	public void OnSettingsTurkishClicked()
	{
		Localization.language = "English";
		UpdateSettingsLanguageButtons();
	}

	public void OnSettingsControlsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		DeactivateSettingsMenu(0f);
		menuControlsManager.ActivateControlsMenu(MenuGlobals.menuButtonMoveOutTime);
	}
	
	public void OnInfoVisitWebClicked()
	{
		Application.OpenURL("http://www.sample-studio.example");
	}

	public void OnInfoVisitFacebookClicked()
	{
		Application.OpenURL("http://www.facebook.com/samplestudiogame");
	}

	public void OnInfoVisitTwitterClicked()
	{
		Application.OpenURL("http://www.twitter.com/samplestudiogame");
	}

	public void OnInfoCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		DeactivateInfoMenu(0f);
		ActivateMainMenu(0f);
	}

	//--------------------------------------
	// starter kit
	private void OnPurchaseNonconsumableSuccess(string productId)
	{
		// Purchase handler: unlocks the starter plane if needed, adds 20000 coins and 20 gems to
		// both the current and lifetime totals, and turns on permanent ad removal before saving.
		if (productId == TPIAPManager.starterkitStr)
		{
			AirplanePrefs p = airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
			if (p.isLocked)
			{
				p.isLocked = false;
				SaveManager.SavePlaneStats(MenuGlobals.iap_StarterKitPlane_Index); // for the case are in garage
			}
			
			Globals.playerStats.totalCoins += 20000;
			Globals.playerStats.lifetimeCoins += 20000;
			Globals.playerStats.totalGems += 20;
			Globals.playerStats.lifetimeGems += 20;
			Globals.playerStats.hasPermanentRemoveAds = true;
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			// Reuses the please-wait message box opened by OnStarterKitBuyClicked, turning on its
			// OK button and letting it close, rather than opening a new box.
			messageBoxManager.SetMessage(LanguageHelper.GetUpgradePurchaseSuccessText());
			messageBoxManager.SetOKButtonActive(true);
			messageBoxManager.SetCanBeClosed(true);
			
			// The forced close skips the Ready check, so it works even if a menu animation is in
			// progress when the purchase completes.
			ForceCloseStarterKitMenu();
		}
	}

	// in game manager, related panel must be active during purchasing
	private void OnPurchaseRestore(string productId)
	{
		// Restore unlocks the plane and removes ads but grants no coins or gems, unlike a fresh
		// purchase, and opens its own info box.
		if (productId == TPIAPManager.starterkitStr)
		{
			AirplanePrefs p = airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
			if (p.isLocked)
			{
				p.isLocked = false;
				SaveManager.SavePlaneStats(MenuGlobals.iap_StarterKitPlane_Index); // for the case are in garage
			}
			
			Globals.playerStats.hasPermanentRemoveAds = true;
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetUpgradeRestoreSuccessText(), LanguageHelper.GetMessageBoxOKText(), false, true, false);
		}
	}

	/// <summary>
	/// Starts the store purchase and shows a please-wait box; the success handler later turns on
	/// its OK button and lets it close.
	/// </summary>
	public void OnStarterKitBuyClicked()
	{
		TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.starterkitStr);
		messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetPleaseWaitText(), LanguageHelper.GetMessageBoxOKText(), false, false, false);
	}

	public void OnStarterKitCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
		{
			return;
		}
		
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		DeactivateTransparentBackground();
		DeactivateStarterKitMenu(0f);
		ActivateMainMenu(0f);
	}
	
	/// <summary>
	/// Same steps as OnStarterKitCloseClicked but without the Ready guard, so code paths such as
	/// the purchase handler can close the panel at any moment.
	/// </summary>
	public void ForceCloseStarterKitMenu()
	{
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		DeactivateTransparentBackground();
		DeactivateStarterKitMenu(0f);
		ActivateMainMenu(0f);
	}
	//--------------------------------------

	private void UpdateAirplanes()
	{
		// Planes rise out whenever the state becomes MainMenu, and drop in only on a
		// MainMenu-to-garage move; other changes just update the remembered state.
		if (oldMenuState != MenuGlobals.menuState)
		{
			if (MenuGlobals.menuState == MenuState.MainMenu)
			{
				MoveAirplanesOut();
			}
			else if (MenuGlobals.menuState == MenuState.GarageMenu && oldMenuState == MenuState.MainMenu)
			{
				MoveAirplanesIn();
			}
			oldMenuState = MenuGlobals.menuState;
		}
	}
	
	/// <summary>
	/// Tweens the planes' height from 7 to 2 over 1.2 s with an overshoot ease; iTween calls
	/// UpdateAirplaneTrans by name on each step. It ignores the time scale whenever Time.timeScale
	/// is 0.9 or below, so the tween also runs while the game is paused.
	/// </summary>
	private void MoveAirplanesIn()
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash(
						   "from", (7f),
						   "to", (2f),
						   "delay", (0f),
			               "time", 1.2f,
			               "ignoretimescale", Time.timeScale <= 0.9f,
						   "easetype", iTween.EaseType.easeOutBack,
						   "onupdate", "UpdateAirplaneTrans"
			               ));
	}
	
	private void MoveAirplanesOut()
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash(
						   "from", (2f),
						   "to", (7f),
						   "delay", (0f),
			               "time", 1f,
			               "ignoretimescale", Time.timeScale <= 0.9f,
						   "easetype", iTween.EaseType.easeInBack,
						   "onupdate", "UpdateAirplaneTrans"
			               ));
	}
	
	/// <summary>
	/// Sets each plane's local y to the tweened value and leaves x untouched, so each plane keeps
	/// its slot while rising or dropping.
	/// </summary>
	private void UpdateAirplaneTrans(float val)
	{
		foreach (Transform t in airplanes)
		{
			Vector3 vec = t.localPosition;
			vec.y = val;
			t.localPosition = vec;
		}
	}
}
