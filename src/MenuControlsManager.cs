/*
 * Opens and closes the controls panel and sends the calibration panel's close button back to
 * controls. Each open or close first zeroes the shared animation timer and sets the global button
 * delay, which the tweens read when they start.
 */
using UnityEngine;

public class MenuControlsManager : MenuPanelManager
{
	private GameObject panelControlsObj;

	protected override void Awake()
	{
		base.Awake();
		panelControlsObj = GameObject.Find("panelControls");
	}

	public void ActivateControlsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		OpenPanel(ref MenuGlobals.isPanelControlsActive, panelControlsObj);
	}

	public void DeactivateControlsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		ClosePanel(ref MenuGlobals.isPanelControlsActive);
	}

	// Calibration is opened from the controls panel, so closing it goes back there.
	public void OnCalibrationCloseClicked()
	{
		if (IsReady())
		{
			ClosePanel(ref MenuGlobals.isPanelCalibrationsActive);
			ActivateControlsMenu(0f);
		}
	}
}
