using System.Collections.Generic;
using UnityEngine;

public class AirplaneManager : MonoBehaviour
{
	// Filled by the scene, as in the inspector: the plane prefabs and their AirplanePrefs.
	public List<GameObject> airplaneList = new List<GameObject>();
	public List<AirplanePrefs> airplanePrefs = new List<AirplanePrefs>();

	void Awake()
	{
		// The locks that SaveManager.SavePlaneStats wrote are read back here.
		for (int i = 0; i < airplanePrefs.Count; i++)
		{
			airplanePrefs[i].isLocked = PlayerPrefs.GetInt("AirplaneLocked" + i, airplanePrefs[i].isLocked ? 1 : 0) == 1;
		}
	}
}
