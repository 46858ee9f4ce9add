using UnityEngine;

/// <summary>
/// What the menu's managers share, in MenuManager's own pattern: opening a panel sets its flag,
/// shows it and dims the background; closing clears the flag and undims, and MenuManager's
/// clean-up hides the panel.
/// </summary>
public abstract class MenuPanelManager : MonoBehaviour
{
	protected MenuManager menuManager;

	protected virtual void Awake()
	{
		menuManager = GetComponent<MenuManager>();
	}

	protected void OpenPanel(ref bool isPanelActive, GameObject panel)
	{
		isPanelActive = true;
		panel.SetActive(true);
		menuManager.ActivateTransparentBackground();
	}

	protected void ClosePanel(ref bool isPanelActive)
	{
		isPanelActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0f;
		menuManager.DeactivateTransparentBackground();
	}

	// A click handler does nothing while the menu animates.
	protected static bool IsReady()
	{
		return MenuGlobals.menuButtonMode == MenuButtonMode.Ready;
	}

	protected void OnCloseClicked(ref bool isPanelActive)
	{
		if (IsReady())
		{
			ClosePanel(ref isPanelActive);
		}
	}
}
