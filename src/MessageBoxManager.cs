using UnityEngine;

public enum MessageBoxType { Info, Quit }

/// <summary>
/// The menu's message box: its own panel with a message, a main button and, for the quit box, a
/// Cancel button. The main button shows only while the box can be closed.
/// </summary>
public class MessageBoxManager : MonoBehaviour
{
	private GameObject panelMessageBoxObj;
	private UILabel lblMessageBoxText;
	private GameObject btnMessageBoxOK;
	private UILabel lblMessageBoxOK;
	private GameObject btnMessageBoxCancel;

	private MessageBoxType messageBoxType;
	private bool isActive;
	private bool canBeClosed;
	private bool isAdmobInterstitialCached;

	void Awake()
	{
		panelMessageBoxObj = GameObject.Find("panelMessageBox");
		lblMessageBoxText = GameObject.Find("lblMessageBoxText").GetComponent<UILabel>();
		btnMessageBoxOK = GameObject.Find("btnMessageBoxOK");
		lblMessageBoxOK = GameObject.Find("lblMessageBoxOK").GetComponent<UILabel>();
		btnMessageBoxCancel = GameObject.Find("btnMessageBoxCancel");
	}

	void Start()
	{
		panelMessageBoxObj.SetActive(false);
	}

	public void MoveIn(MessageBoxType type, string message, string buttonText, bool hasCancelButton, bool canBeClosed, bool isAdmobInterstitialCached)
	{
		messageBoxType = type;
		this.isAdmobInterstitialCached = isAdmobInterstitialCached;
		lblMessageBoxText.text = message;
		lblMessageBoxOK.text = buttonText;
		btnMessageBoxCancel.SetActive(hasCancelButton);
		SetOKButtonActive(canBeClosed);
		SetCanBeClosed(canBeClosed);
		isActive = true;
		panelMessageBoxObj.SetActive(true);
	}

	public void SetMessage(string message)
	{
		lblMessageBoxText.text = message;
	}

	public void SetOKButtonActive(bool active)
	{
		btnMessageBoxOK.SetActive(active);
	}

	public void SetCanBeClosed(bool canBeClosed)
	{
		this.canBeClosed = canBeClosed;
	}

	public bool IsActive()
	{
		return isActive;
	}

	public bool CanBeClosed()
	{
		return canBeClosed;
	}

	// The quit box's main button quits, showing the cached interstitial first; other boxes close.
	public void OnMessageBoxOKClicked()
	{
		if (messageBoxType != MessageBoxType.Quit)
		{
			OnMessageBoxCloseClicked();
			return;
		}
		if (isAdmobInterstitialCached)
		{
			TPAdmobManager.ShowInterstitial();
		}
		Application.Quit();
	}

	public void OnMessageBoxCloseClicked()
	{
		isActive = false;
		panelMessageBoxObj.SetActive(false);
	}
}
