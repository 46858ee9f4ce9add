/*
 * Handles the garage's buttons: opening and closing the store, closing the missions popup, and
 * going back from difficulty to the garage. Activating zeroes the animation timer, sets the global
 * delay and switches menuState; deactivating does only the first two. Clicks act only when the
 * menu is ready.
 */
using UnityEngine;

public class MenuGarageManager : MenuPanelManager
{
	private GameObject panelIAPObj;

	protected override void Awake()
	{
		base.Awake();
		panelIAPObj = GameObject.Find("panelIAP");
	}

	public void ActivateGarageMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.menuState = MenuState.GarageMenu;
	}

	public void DeactivateGarageMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
	}

	public void OnGarageStoreClicked()
	{
		if (IsReady())
		{
			OpenPanel(ref MenuGlobals.isPanelStoreActive, panelIAPObj);
		}
	}

	public void OnGarageStoreCloseClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelStoreActive);
	}

	public void OnGarageMissionsCloseClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelPopupMenuActive);
	}

	public void OnDifficultyBackClicked()
	{
		if (IsReady())
		{
			ActivateGarageMenu(0f);
		}
	}
}
