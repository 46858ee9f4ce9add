/// <summary>
/// Closes the initial controls panel, ignoring clicks while the menu animates.
/// </summary>
public class MenuDifficultyManager : MenuPanelManager
{
	public void OnInitialControlsCloseClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelInitialControlsActive);
	}
}
