using UnityEngine;

/// <summary>
/// The menu scene in its plainest working form: every object the menu looks up by name, with its
/// component and under its panel, blank placeholder planes, and the inspector fields and onChange
/// wiring. No engine scene file is written; Build makes it in code.
/// </summary>
public static class MenuScene
{
	private static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	private static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	// A panel that slides in from its off-screen place.
	private static GameObject Item(string name, float x, float y, float outX, float outY)
	{
		GameObject go = Make(name, null, x, y);
		go.AddComponent<MenuItemTweener>().outPosition = new Vector3(outX, outY, 0f);
		return go;
	}

	// A panel that grows from nothing.
	private static GameObject Popup(string name, float y)
	{
		GameObject go = Make(name, null, 0f, y);
		go.AddComponent<MenuPopupTweener>();
		return go;
	}

	/// <summary>
	/// Builds the scene and returns the menu's own object. Objects wake in the order made here, so
	/// the audio settings are read back before the menu mirrors them.
	/// </summary>
	public static GameObject Build()
	{
		Make("Main Camera", null, MenuGlobals.cameraXOffset, 3f).AddComponent<Camera>();

		GameObject audio = Make("Audio Manager", null);
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.musicSource = audio.AddComponent<AudioSource>();
		audioManager.sfxSource = audio.AddComponent<AudioSource>();
		audioManager.inGameMusicSource = audio.AddComponent<AudioSource>();
		audioManager.inGameMusic2Source = audio.AddComponent<AudioSource>();

		//--------------------------------------
		// planes: blank placeholder prefabs, kept under an inactive holder as they are not in a scene
		AirplaneManager airplaneManager = Make("Main Manager", null).AddComponent<AirplaneManager>();
		GameObject prefabs = Make("Airplane Prefabs", null);
		prefabs.SetActive(false);
		for (int i = 0; i < 4; i++)
		{
			GameObject plane = Make("Airplane" + (i + 1), prefabs);
			plane.AddComponent<Rigidbody>();
			plane.AddComponent<Collider>();
			plane.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Mobile/VertexLit"));
			AirplanePrefs prefs = plane.AddComponent<AirplanePrefs>();
			prefs.isLocked = i == MenuGlobals.iap_StarterKitPlane_Index;
			foreach (string part in new string[] { "Propeller", "Fire1", "Trail1", "Trail2", "Body" })
			{
				Make(part, plane);
			}
			airplaneManager.airplaneList.Add(plane);
			airplaneManager.airplanePrefs.Add(prefs);
		}

		//--------------------------------------
		// dimmed backgrounds: the second starts dark and fades out once
		Add<UISprite>("transparentBackground", Make("panelTransparency", null)).color = new Color(0f, 0f, 0f, 0f);
		Add<UISprite>("transparentBackground2", Make("panelTransparency2", null)).color = new Color(0f, 0f, 0f, 0.8f);

		//--------------------------------------
		// main menu
		Item("panelMainBottom", 0f, -300f, 0f, -700f);
		GameObject bottomLeft = Item("panelMainBottomLeft", -700f, -300f, -1300f, -300f);
		Add<UIButton>("btnMainLeaderboard", bottomLeft);
		Add<UIButton>("btnMainAchievements", bottomLeft);
		Make("btnMainGPSignIn", bottomLeft);
		Make("btnMainGPSignOut", bottomLeft);
		GameObject bottomRight = Item("panelMainBottomRight", 700f, -300f, 1300f, -300f);
		Add<UIButton>("btnMainMoreGames", bottomRight);
		Make("btnMainCampaign", bottomRight);
		Make("panelMainCampaignDailyOffer", bottomRight);
		Add<UILabel>("lblMainCampaignHeader", bottomRight);
		Add<UILabel>("lblMainCampaignTimer", bottomRight);
		Transform mainLeftInner = Make("panelMainLeftInner", Item("panelMainLeft", -700f, 0f, -1300f, 0f)).transform;
		Popup("imgMainLogo", 300f);
		Transform highScoreInner = Make("panelHighScoreInner", Item("panelHighScore", -700f, 400f, -1300f, 400f)).transform;
		Add<UILabel>("lblHighScoreValue", highScoreInner.gameObject);
		Transform planeName = Add<UILabel>("lblPlaneName", null).transform;

		//--------------------------------------
		// popup panels
		GameObject settings = Popup("panelSettings", 0f);
		UISlider music = Add<UISlider>("sldSettingsMusic", settings);
		UISlider sound = Add<UISlider>("sldSettingsSound", settings);
		foreach (string name in new string[] { "btnSettingsMusicOn", "btnSettingsMusicOff", "btnSettingsSoundOn", "btnSettingsSoundOff",
			"imgSettingsGraphicsHigh", "imgSettingsGraphicsMedium", "imgSettingsGraphicsLow", "btnSettingsEnglish", "btnSettingsTurkish" })
		{
			Make(name, settings);
		}
		UIPopupList graphics = Add<UIPopupList>("cbSettingsGraphics", settings);
		UIButton graphicsButton = graphics.gameObject.AddComponent<UIButton>();
		Add<UILabel>("lblStarterKitBuy", Popup("panelStarterKit", 0f));
		Popup("panelInfo", 0f);
		foreach (string name in new string[] { "panelIAP", "panelCalibration", "panelControls", "panelInitialControls", "panelGooglePlayPopup",
			"panelRateUsPopup", "panelLevelAward", "panelRankAward", "panelPopupMenu" })
		{
			Make(name, null);
		}

		GameObject messageBox = Make("panelMessageBox", null);
		Add<UILabel>("lblMessageBoxText", messageBox);
		Add<UILabel>("lblMessageBoxOK", Make("btnMessageBoxOK", messageBox, -150f, -100f));
		Make("btnMessageBoxCancel", messageBox, 150f, -100f);

		//--------------------------------------
		// the menu's own object, its inspector fields and the widgets' wiring
		GameObject menu = Make("Menu Manager", null);
		MenuManager menuManager = menu.AddComponent<MenuManager>();
		menu.AddComponent<MenuGarageManager>();
		menu.AddComponent<MenuControlsManager>();
		menu.AddComponent<MenuSocialManager>();
		menu.AddComponent<MissionGUIManager>();
		menu.AddComponent<MenuDifficultyManager>();
		menu.AddComponent<MessageBoxManager>();
		menuManager.panelHighScoreInnerTrans = highScoreInner;
		menuManager.panelMainLeftInnerTrans = mainLeftInner;
		menuManager.lblPlaneNameTrans = planeName;
		music.onChange = menuManager.OnSettingsMusicSliderChange;
		sound.onChange = menuManager.OnSettingsSoundSliderChange;
		graphics.onChange = menuManager.OnSettingsGraphicsValueChanged;
		graphicsButton.onClick = menuManager.OnSettingsGraphicsClicked;
		return menu;
	}
}
