/// <summary>
/// Later buttons close the Google Play and rate-us popups, unless the menu is animating.
/// </summary>
public class MenuSocialManager : MenuPanelManager
{
	public void OnGooglePlayPopupLaterClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelGooglePlayPopupActive);
	}

	public void OnRateUsPopupLaterClicked()
	{
		OnCloseClicked(ref MenuGlobals.isPanelRateUsPopupActive);
	}
}
