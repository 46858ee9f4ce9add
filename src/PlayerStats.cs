/*
 * Fields read their saved values when an instance is made, defaulting to zero. The remove-ads flag
 * is stored as 1 or 0. SaveManager writes from Globals.playerStats.
 */
using UnityEngine;

/// <summary>
/// Read back from what SaveManager.SavePlayerStats wrote.
/// </summary>
public class PlayerStats
{
	public int lifetimePlayCount = PlayerPrefs.GetInt("lifetimePlayCount", 0);
	public int localMaxScore = PlayerPrefs.GetInt("localMaxScore", 0);
	public int totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
	public int lifetimeCoins = PlayerPrefs.GetInt("lifetimeCoins", 0);
	public int totalGems = PlayerPrefs.GetInt("totalGems", 0);
	public int lifetimeGems = PlayerPrefs.GetInt("lifetimeGems", 0);
	public bool hasPermanentRemoveAds = PlayerPrefs.GetInt("hasPermanentRemoveAds", 0) == 1;
}
