/// <summary>
/// Closes the level and rank award panels, ignoring clicks while the menu animates.
/// </summary>
public class MissionGUIManager : MenuPanelManager
{
	public void OnLevelAwardCloseClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelLevelAwardActive);
	}

	public void OnRankAwardCloseClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelRankAwardActive);
	}
}
