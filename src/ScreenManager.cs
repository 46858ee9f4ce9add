using UnityEngine;

public class ScreenManager
{
	// The game is played in landscape.
	public void InitializeScreen()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}
