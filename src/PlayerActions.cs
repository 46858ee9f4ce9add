/// <summary>
/// Two player flags, saved by SaveManager.SavePlayerActions under their field names.
/// </summary>
public class PlayerActions
{
	public int lastPlayCountWhenMoreAppsClicked;
	public bool tryToConnectGPGSAtStart;
}
