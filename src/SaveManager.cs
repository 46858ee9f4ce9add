using UnityEngine;

/// <summary>
/// Writes through PlayerPrefs; SaveAllGameData puts them on disk. What the menu reads (player
/// stats, settings, language, plane locks) is read back by the class that holds it, under the
/// same key; player actions and the selected plane are saved for the rest of the game.
/// </summary>
public static class SaveManager
{
	public static void SavePlayerStats()
	{
		PlayerStats s = Globals.playerStats;
		PlayerPrefs.SetInt("lifetimePlayCount", s.lifetimePlayCount);
		PlayerPrefs.SetInt("localMaxScore", s.localMaxScore);
		PlayerPrefs.SetInt("totalCoins", s.totalCoins);
		PlayerPrefs.SetInt("lifetimeCoins", s.lifetimeCoins);
		PlayerPrefs.SetInt("totalGems", s.totalGems);
		PlayerPrefs.SetInt("lifetimeGems", s.lifetimeGems);
		PlayerPrefs.SetInt("hasPermanentRemoveAds", s.hasPermanentRemoveAds ? 1 : 0);
	}

	public static void SavePlayerActions()
	{
		PlayerPrefs.SetInt("lastPlayCountWhenMoreAppsClicked", Globals.playerActions.lastPlayCountWhenMoreAppsClicked);
		PlayerPrefs.SetInt("tryToConnectGPGSAtStart", Globals.playerActions.tryToConnectGPGSAtStart ? 1 : 0);
	}

	public static void SaveSettings()
	{
		AudioManager audio = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		PlayerPrefs.SetFloat("MusicVolume", audio.MusicVolume);
		PlayerPrefs.SetFloat("SfxVolume", audio.SfxVolume);
		PlayerPrefs.SetInt("MusicMute", audio.MusicMute ? 1 : 0);
		PlayerPrefs.SetInt("SfxMute", audio.SfxMute ? 1 : 0);
		PlayerPrefs.SetInt("GraphicsQuality", (int)Globals.graphicsQuality);
	}

	public static void SaveLanguage()
	{
		PlayerPrefs.SetString("Language", Localization.language);
	}

	public static void SavePlaneStats(int index)
	{
		AirplaneManager airplaneManager = GameObject.Find("Main Manager").GetComponent<AirplaneManager>();
		PlayerPrefs.SetInt("AirplaneLocked" + index, airplaneManager.airplanePrefs[index].isLocked ? 1 : 0);
	}

	public static void SaveSelectedPlaneIndex()
	{
		PlayerPrefs.SetInt("SelectedPlaneIndex", Globals.selectedPlaneIndex);
	}

	public static void SaveAllGameData()
	{
		PlayerPrefs.Save();
	}
}
