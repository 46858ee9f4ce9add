using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the menu scene, runs the engine stand-in's frames and drives the menu's own
/// handlers and the back key, as the host does.
/// </summary>
public class MenuTests : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private MenuManager menu;

	public MenuTests()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Globals.playerStats = new PlayerStats();
		Globals.graphicsQuality = GraphicsQuality.High;
		Localization.language = "English";
		TPGameServicesManager.SignOutGooglePlay();
		Load();
	}

	public void Dispose()
	{
		Engine.Unload();
		Engine.hasQuit = false;
		Time.timeScale = 1f;
	}

	private void Load()
	{
		menu = MenuScene.Build().GetComponent<MenuManager>();
		Engine.Run(1f);
	}

	private static void Back()
	{
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
	}

	private static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	private static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	private static AudioManager Audio()
	{
		return Find("Audio Manager").GetComponent<AudioManager>();
	}

	private static AirplanePrefs KitPlane()
	{
		return Find("Main Manager").GetComponent<AirplaneManager>().airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
	}

	private static Transform[] Planes()
	{
		return Engine.RootObjects().Where(go => go.GetComponent<MenuAirplaneHandler>() != null).Select(go => go.transform).ToArray();
	}

	private T Manager<T>()
	{
		return menu.GetComponent<T>();
	}

	//--------------------------------------
	// one test a job
	[Fact]
	public void StartSpawnsPlanesInARowAndSetsUpTheMenu()
	{
		Transform[] planes = Planes();
		Assert.Equal(4, planes.Length);
		for (int i = 0; i < planes.Length; i++)
		{
			Assert.Equal(i * MenuGlobals.planeDistance, planes[i].position.x);
			Assert.Equal(7f, planes[i].position.y);
			Assert.False(planes[i].GetComponent<Collider>().enabled);
			string[] shown = Enumerable.Range(0, planes[i].childCount).Select(planes[i].GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
			Assert.Equal(i == 0 ? new[] { "Propeller", "Fire1", "Trail1", "Trail2" } : new[] { "Propeller", "Fire1" }, shown);
		}
		Engine.Run(1.1f);
		Assert.Null(Find("panelIAP"));
		Assert.Null(Find("panelSettings"));
		Assert.Null(Find("panelMessageBox"));
		Assert.NotNull(Find("btnMainGPSignIn"));
		Assert.Null(Find("btnMainGPSignOut"));
		Assert.False(Find("btnMainLeaderboard").GetComponent<UIButton>().isEnabled);
		Assert.Contains("hide banner", output.ToString());
		Assert.DoesNotContain("show top banner", output.ToString());

		// Settings controls mirror the audio state read at start; the banner shows after two plays.
		Engine.Unload();
		PlayerPrefs.SetInt("MusicMute", 1);
		PlayerPrefs.SetFloat("SfxVolume", 0.4f);
		Globals.playerStats.lifetimePlayCount = 3;
		Load();
		menu.OnMainSettingsClicked();
		Engine.Frame();
		Assert.Null(Find("sldSettingsMusic"));
		Assert.NotNull(Find("btnSettingsMusicOff"));
		Assert.Equal(0.4f, Find("sldSettingsSound").GetComponent<UISlider>().value);
		Assert.Contains("show top banner", output.ToString());
	}

	[Fact]
	public void ClickRightAfterATransitionIsIgnored()
	{
		menu.OnMainSettingsClicked();
		Engine.Frame();
		menu.OnSettingsCloseClicked();
		Assert.True(MenuGlobals.isPanelSettingsActive);
		Engine.Run(0.8f);
		menu.OnSettingsCloseClicked();
		Assert.False(MenuGlobals.isPanelSettingsActive);
	}

	[Fact]
	public void StarterKitOfferReplacesMoreGamesUntilAdsAreRemoved()
	{
		Assert.True(Globals.hasStarterKitCampaign);
		Assert.NotNull(Find("btnMainCampaign"));
		Assert.Equal("Starter Kit", Text("lblMainCampaignHeader"));
		Assert.Null(Find("btnMainMoreGames"));

		Globals.playerStats.hasPermanentRemoveAds = true;
		Engine.Frame();
		int day = DateTime.Now.Day;
		bool isDiscountDay = day == 5 || day == 15 || day == 25;
		Assert.False(Globals.hasStarterKitCampaign);
		Assert.Equal(isDiscountDay, Globals.hasDiscountCampaign);
		Assert.Equal(isDiscountDay, Find("btnMainMoreGames") == null);
		Assert.Equal(isDiscountDay, Find("btnMainCampaign") != null);
	}

	[Fact]
	public void OfferClickOpensStarterKitWithPrice()
	{
		menu.OnMainCampaignClicked();
		Engine.Run(1f);
		Assert.True(MenuGlobals.isPanelStarterKitActive);
		Assert.Equal("Buy (" + TPIAPManager.starterkitPrice + ")", Text("lblStarterKitBuy"));
		Assert.Equal(1f, Find("panelStarterKit").transform.localScale.x);
	}

	[Fact]
	public void StarterKitPurchaseAndRestore()
	{
		menu.OnMainCampaignClicked();
		Engine.Run(1f);
		menu.OnStarterKitBuyClicked();
		Assert.Equal("Please wait...", Text("lblMessageBoxText"));
		Assert.Null(Find("btnMessageBoxOK"));
		Back();
		Assert.NotNull(Find("panelMessageBox"));

		TPIAPManager.RaiseStoreEventForTest(false, TPIAPManager.starterkitStr);
		Assert.False(KitPlane().isLocked);
		Assert.Equal(0, PlayerPrefs.GetInt("AirplaneLocked" + MenuGlobals.iap_StarterKitPlane_Index, 1));
		Assert.Equal(20000, Globals.playerStats.totalCoins);
		Assert.Equal(20, Globals.playerStats.lifetimeGems);
		Assert.True(Globals.playerStats.hasPermanentRemoveAds);
		Assert.False(MenuGlobals.isPanelStarterKitActive);
		Assert.Equal("Purchase successful. Thank you!", Text("lblMessageBoxText"));
		Assert.NotNull(Find("btnMessageBoxOK"));
		Back();
		Assert.Null(Find("panelMessageBox"));

		KitPlane().isLocked = true;
		Globals.playerStats.hasPermanentRemoveAds = false;
		TPIAPManager.RaiseStoreEventForTest(true, TPIAPManager.starterkitStr);
		Assert.False(KitPlane().isLocked);
		Assert.True(Globals.playerStats.hasPermanentRemoveAds);
		Assert.Equal("Your purchase has been restored.", Text("lblMessageBoxText"));
	}

	[Fact]
	public void GarageShowsHighScoreAndMovesPlanes()
	{
		Globals.playerStats.localMaxScore = 12345;
		menu.OnMainGarageClicked();
		Engine.Run(2f);
		Assert.Equal(MenuState.GarageMenu, MenuGlobals.menuState);
		Assert.Equal("12,345", Text("lblHighScoreValue"));
		Assert.All(Planes(), t => Assert.Equal(2f, t.position.y));

		Globals.selectedPlaneIndex = 2;
		menu.OnGarageBackClicked();
		Engine.Run(1.5f);
		Assert.Equal(MenuState.MainMenu, MenuGlobals.menuState);
		Assert.All(Planes(), t => Assert.Equal(7f, t.position.y));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedPlaneIndex", 0));
	}

	[Fact]
	public void SettingsChangeAudioQualityAndLanguageAndSave()
	{
		menu.OnMainSettingsClicked();
		Engine.Run(1f);
		menu.OnSettingsMusicOnClicked();
		Assert.True(Audio().MusicMute);
		Assert.Null(Find("sldSettingsMusic"));
		menu.OnSettingsMusicOffClicked();
		Assert.False(Audio().MusicMute);
		menu.OnSettingsSoundOnClicked();
		Assert.True(Audio().SfxMute);
		Assert.Null(Find("sldSettingsSound"));
		menu.OnSettingsSoundOffClicked();
		Assert.False(Audio().SfxMute);
		Find("sldSettingsMusic").GetComponent<UISlider>().value = 0.3f;
		Assert.Equal(0.3f, Audio().MusicVolume);

		UIPopupList graphics = Find("cbSettingsGraphics").GetComponent<UIPopupList>();
		graphics.value = "Low";
		Assert.Equal(GraphicsQuality.High, Globals.graphicsQuality);
		menu.OnSettingsGraphicsClicked();
		graphics.value = "Medium";
		Assert.Equal(GraphicsQuality.Medium, Globals.graphicsQuality);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.NotNull(Find("imgSettingsGraphicsMedium"));
		Assert.Null(Find("imgSettingsGraphicsHigh"));

		menu.OnSettingsEnglishClicked();
		Assert.Equal("Turkish", Localization.language);
		Assert.NotNull(Find("btnSettingsTurkish"));
		Assert.Null(Find("btnSettingsEnglish"));
		menu.OnSettingsTurkishClicked();
		Assert.Equal("English", Localization.language);

		menu.OnSettingsCloseClicked();
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume", 1f));
		Assert.Equal((int)GraphicsQuality.Medium, PlayerPrefs.GetInt("GraphicsQuality", 2));
		Assert.Equal("English", PlayerPrefs.GetString("Language", ""));
	}

	[Fact]
	public void ControlsOpenFromSettingsAndClose()
	{
		menu.OnMainSettingsClicked();
		Engine.Run(1f);
		menu.OnSettingsControlsClicked();
		Engine.Run(1.5f);
		Assert.True(MenuGlobals.isPanelControlsActive);
		Assert.NotNull(Find("panelControls"));
		menu.OnControlsCloseClicked();
		Engine.Run(2.1f);
		Assert.False(MenuGlobals.isPanelControlsActive);
		Assert.Null(Find("panelControls"));
	}

	[Fact]
	public void InfoOpensFromSettingsLinksAndCloses()
	{
		menu.OnMainSettingsClicked();
		Engine.Run(1f);
		menu.OnMainInfoClicked();
		Engine.Run(1.5f);
		Assert.True(MenuGlobals.isPanelInfoActive);
		Assert.Equal(1f, Find("panelInfo").transform.localScale.x);
		menu.OnInfoVisitWebClicked();
		Assert.Contains("http://www.sample-studio.example", output.ToString());
		menu.OnInfoCloseClicked();
		Engine.Run(2.1f);
		Assert.Null(Find("panelInfo"));
	}

	[Fact]
	public void MoreGamesRecordsPlayCount()
	{
		Globals.playerStats.lifetimePlayCount = 7;
		menu.OnMainMoreGamesClicked();
		Assert.Equal(7, Globals.playerActions.lastPlayCountWhenMoreAppsClicked);
		Assert.Equal(7, PlayerPrefs.GetInt("lastPlayCountWhenMoreAppsClicked", 0));
		Assert.Contains("play.google.com", output.ToString());
	}

	[Fact]
	public void SignInEnablesGameServiceButtons()
	{
		menu.OnMainGPSignInClicked();
		Engine.Run(1.1f);
		Assert.True(Find("btnMainLeaderboard").GetComponent<UIButton>().isEnabled);
		Assert.True(Find("btnMainAchievements").GetComponent<UIButton>().isEnabled);
		Assert.NotNull(Find("btnMainGPSignOut"));
		menu.OnMainGPSignOutClicked();
		Engine.Run(1.1f);
		Assert.False(Find("btnMainLeaderboard").GetComponent<UIButton>().isEnabled);
		Assert.NotNull(Find("btnMainGPSignIn"));
		// The poll runs on real time, so a stopped game clock does not freeze the buttons.
		Time.timeScale = 0f;
		menu.OnMainGPSignInClicked();
		Engine.Run(1.1f);
		Assert.True(Find("btnMainLeaderboard").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void BackKeyClosesLayersInOrderThenAsksToQuit()
	{
		menu.OnMainGarageClicked();
		Engine.Run(2f);
		Manager<MenuGarageManager>().OnGarageStoreClicked();
		TPIAPManager.RaiseStoreEventForTest(true, TPIAPManager.starterkitStr);
		Back();
		Assert.Null(Find("panelMessageBox"));
		Assert.True(MenuGlobals.isPanelStoreActive);
		Back();
		Assert.False(MenuGlobals.isPanelStoreActive);
		Assert.Equal(MenuState.GarageMenu, MenuGlobals.menuState);
		MenuGlobals.menuState = MenuState.DifficultyMenu;
		Back();
		Assert.Equal(MenuState.GarageMenu, MenuGlobals.menuState);
		Engine.Run(1f);
		Back();
		Assert.Equal(MenuState.MainMenu, MenuGlobals.menuState);
		Engine.Run(2f);
		Back();
		Assert.Equal("Do you want to quit the game?", Text("lblMessageBoxText"));
		Assert.NotNull(Find("btnMessageBoxCancel"));
	}

	[Fact]
	public void StoreDimsTheBackgroundUntilClosed()
	{
		menu.OnMainGarageClicked();
		Engine.Run(2f);
		Manager<MenuGarageManager>().OnGarageStoreClicked();
		Engine.Run(1f);
		Assert.NotNull(Find("panelIAP"));
		Assert.Equal(0.8f, Find("transparentBackground").GetComponent<UISprite>().color.a);
		Manager<MenuGarageManager>().OnGarageStoreCloseClicked();
		Engine.Run(1f);
		Assert.Null(Find("panelTransparency"));
	}

	[Fact]
	public void CleanUpHidesPanelsWhoseFlagIsOff()
	{
		MenuGlobals.isPanelRankAwardActive = true;
		Assert.NotNull(Find("panelIAP"));
		Engine.Run(1.1f);
		Assert.Null(Find("panelIAP"));
		Assert.NotNull(Find("panelRankAward"));
	}

	[Fact]
	public void CarouselFadesPlanesAwayFromTheCamera()
	{
		Transform camera = Camera.main.transform;
		camera.position = new Vector3(MenuGlobals.cameraXOffset + MenuGlobals.planeDistance, 0f, 0f);
		Engine.Frame();
		Transform plane = Planes()[1];
		Material material = plane.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal("Mobile/VertexLit", material.shader.name);
		Assert.True(plane.Find("Trail1").gameObject.activeSelf);
		Assert.True(menu.planeSelectionAvailable);

		camera.position = new Vector3(MenuGlobals.cameraXOffset + MenuGlobals.planeDistance * 4f / 3f, 0f, 0f);
		Engine.Frame();
		Assert.Equal("Custom/CustomVertexlitAlpha", material.shader.name);
		Assert.Equal(0.5, material.GetColor("_Color").a, 3);
		Assert.False(plane.Find("Trail1").gameObject.activeSelf);
		Assert.False(menu.planeSelectionAvailable);
	}

	//--------------------------------------
	// the rules the jobs rest on
	[Fact]
	public void TweenersWaitForTheirDelayAndEndOnTheirPlace()
	{
		Assert.Equal(-300f, Find("panelMainBottom").transform.localPosition.y);
		Assert.Equal(1f, Find("imgMainLogo").transform.localScale.x);
		Globals.playerStats.localMaxScore = 11;
		menu.OnMainGarageClicked();
		Engine.Run(0.5f);
		Assert.Equal(-1300f, Find("panelHighScore").transform.localPosition.x);
		Engine.Run(1f);
		Assert.Equal(-700f, Find("panelHighScore").transform.localPosition.x);
		Assert.Equal(-700f, Find("panelMainBottom").transform.localPosition.y);
		Assert.Equal(0f, Find("imgMainLogo").transform.localScale.x);

		// A score of 10 or less leaves the high score panel out.
		menu.OnGarageBackClicked();
		Engine.Run(2f);
		Globals.playerStats.localMaxScore = 10;
		menu.OnMainGarageClicked();
		Engine.Run(2f);
		Assert.Equal(-1300f, Find("panelHighScore").transform.localPosition.x);
	}

	[Fact]
	public void SavedSettingsStatsAndLocksAreReadBackAtNextStart()
	{
		menu.OnMainSettingsClicked();
		Engine.Run(1f);
		menu.OnSettingsMusicOnClicked();
		Find("sldSettingsSound").GetComponent<UISlider>().value = 0.25f;
		menu.OnSettingsCloseClicked();
		TPIAPManager.RaiseStoreEventForTest(true, TPIAPManager.starterkitStr);
		Engine.Unload();

		Globals.playerStats = new PlayerStats();
		Load();
		Assert.True(Audio().MusicMute);
		Assert.Equal(0.25f, Audio().SfxVolume);
		Assert.True(Globals.playerStats.hasPermanentRemoveAds);
		Assert.False(KitPlane().isLocked);
		Assert.False(Globals.hasStarterKitCampaign);
	}

	[Fact]
	public void MessageBoxButtonsCloseOrQuit()
	{
		TPIAPManager.RaiseStoreEventForTest(true, TPIAPManager.starterkitStr);
		Assert.Null(Find("btnMessageBoxCancel"));
		Manager<MessageBoxManager>().OnMessageBoxOKClicked();
		Assert.Null(Find("panelMessageBox"));
		Assert.False(Engine.hasQuit);

		// Ads are removed now, so the cached interstitial is not shown before quitting.
		Engine.Run(5f);
		Back();
		Manager<MessageBoxManager>().OnMessageBoxOKClicked();
		Assert.True(Engine.hasQuit);
		Assert.DoesNotContain("show interstitial", output.ToString());

		Engine.hasQuit = false;
		Manager<MessageBoxManager>().OnMessageBoxCloseClicked();
		Globals.playerStats.hasPermanentRemoveAds = false;
		Back();
		Manager<MessageBoxManager>().OnMessageBoxOKClicked();
		Assert.True(Engine.hasQuit);
		Assert.Contains("show interstitial", output.ToString());
	}
}
