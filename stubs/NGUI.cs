// Small working replacement for the NGUI interface kit: the widgets' members the menu calls.
// Setting a slider's or popup list's value to a new value calls its onChange, as in NGUI.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public System.Action onClick;
}

// What the slider and the popup list share: a value whose change calls onChange.
public class UIValueWidget<T> : MonoBehaviour
{
	private T current;
	public System.Action onChange;

	public T value
	{
		get { return current; }
		set
		{
			if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(current, value))
			{
				current = value;
				onChange?.Invoke();
			}
		}
	}
}

public class UISlider : UIValueWidget<float>
{
}

public class UIPopupList : UIValueWidget<string>
{
}

public static class Localization
{
	// The language in use, kept under "Language" in PlayerPrefs as the settings save it.
	public static string language = PlayerPrefs.GetString("Language", "English");
}
