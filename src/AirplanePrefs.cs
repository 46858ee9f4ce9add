/*
 * One plane's lock flag, read back from saved prefs by AirplaneManager.
 */
using UnityEngine;

public class AirplanePrefs : MonoBehaviour
{
	public bool isLocked;
}
