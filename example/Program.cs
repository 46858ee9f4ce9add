// The host's part: loads the menu scene, runs the engine stand-in's frame loop and takes typed
// commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Commands are matched on the first word and the word count, so "click" with two handlers or
	/// "key enter" falls through to the usage line.
	/// </summary>
	public static void Main(string[] args)
	{
		// What the game saves is kept here, so it is there at the next start.
		PlayerPrefs.path = "PlayerPrefs.txt";
		if (args.Contains("--notch"))
		{
			// The safe area starts at 80 and ends at 80 + 1840 = 1920. Globals.hasNotch reads an x
			// above zero as a left notch, and as a static field it sees only what is set before
			// Globals is first used.
			Screen.safeArea = new Rect(80f, 0f, 1840f, 1080f);
		}
		GameObject menu = MenuScene.Build();
		Engine.Frame();

		string line;
		// The quit flag is tested before each read, so no further line is taken once a command has
		// ended the game.
		while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank or all-space line yields no words and is skipped with no echo.
			if (words.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "click" && words.Length == 2)
			{
				Click(menu, words[1]);
			}
			else if (words[0] == "set" && words.Length == 3)
			{
				Set(words[1], words[2]);
			}
			else if (words[0] == "key" && words.Length == 2 && words[1] == "escape")
			{
				Engine.PressKey(KeyCode.Escape);
				Engine.Frame();
			}
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				// Parsing with the invariant culture makes "0.5" mean half a second on any locale;
				// a number that does not parse falls to the usage line.
				Engine.Run(seconds);
			}
			else if (words[0] == "show")
			{
				Show();
			}
			else
			{
				Console.WriteLine("commands: click HANDLER | set OBJECT VALUE | key escape | wait SECONDS | show");
			}
		}
		Engine.Unload();
	}

	// As an NGUI button does: the public handler by that name on the menu's object.
	private static void Click(GameObject menu, string handler)
	{
		// Finds the first component with a public parameterless method of that name, inherited
		// ones included; if two managers share a name, GetComponents order decides.
		MonoBehaviour target = menu.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(handler, Type.EmptyTypes) != null);
		if (target == null)
		{
			Console.WriteLine("no handler " + handler);
			return;
		}
		target.GetType().GetMethod(handler, Type.EmptyTypes).Invoke(target, null);
	}

	// As a player dragging a slider or opening a popup list and picking a value.
	private static void Set(string name, string value)
	{
		GameObject go = GameObject.Find(name);
		UISlider slider = go?.GetComponent<UISlider>();
		UIPopupList popupList = go?.GetComponent<UIPopupList>();
		// A value that does not parse as a float skips the slider and can still reach a popup list
		// on the same object.
		if (slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
		{
			slider.value = f;
		}
		else if (popupList != null)
		{
			// The list's button is clicked first, as a player opens the list; the value then fires
			// onChange only if it differs from the current one.
			go.GetComponent<UIButton>()?.onClick?.Invoke();
			popupList.value = value;
		}
		else
		{
			Console.WriteLine("no slider or popup list " + name + " on screen");
		}
	}

	private static void Show()
	{
		// Only active roots are walked and ShowObject skips inactive children, so a hidden panel
		// and everything below it are left out.
		foreach (GameObject go in Engine.RootObjects().Where(go => go.activeSelf))
		{
			ShowObject(go.transform, "");
		}
		AudioManager audio = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		PlayerStats stats = Globals.playerStats;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"menu {0} | coins {1} | gems {2} | ads removed {3} | music {4:0.00}{5} | sound {6:0.00}{7} | quality {8} (level {9}) | language {10}",
			MenuGlobals.menuState, stats.totalCoins, stats.totalGems, stats.hasPermanentRemoveAds ? "yes" : "no",
			audio.MusicVolume, audio.MusicMute ? " muted" : "", audio.SfxVolume, audio.SfxMute ? " muted" : "",
			Globals.graphicsQuality, QualitySettings.GetQualityLevel(), Localization.language));
	}

	private static void ShowObject(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		string line = indent + go.name;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIButton button = go.GetComponent<UIButton>();
		UISlider slider = go.GetComponent<UISlider>();
		UIPopupList popupList = go.GetComponent<UIPopupList>();
		Renderer renderer = go.GetComponent<Renderer>();
		line += label == null ? "" : " \"" + label.text + "\"";
		line += sprite == null ? "" : " alpha " + F(sprite.color.a);
		line += button == null ? "" : button.isEnabled ? " enabled" : " disabled";
		line += slider == null ? "" : " value " + F(slider.value);
		line += popupList == null ? "" : " value " + popupList.value;
		// A position of exactly (0, 0) is left out; scale shows only for popup-tweened panels,
		// where 0.00 means hidden.
		line += t.localPosition.x == 0f && t.localPosition.y == 0f ? "" : " at (" + F(t.localPosition.x) + ", " + F(t.localPosition.y) + ")";
		line += go.GetComponent<MenuPopupTweener>() == null ? "" : " scale " + F(t.localScale.x);
		if (renderer != null)
		{
			line += " shader " + renderer.sharedMaterial.shader.name + " alpha " + F(renderer.sharedMaterial.GetColor("_Color").a);
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
			{
				ShowObject(t.GetChild(i), indent + "  ");
			}
		}
	}

	private static string F(float f)
	{
		// The invariant culture keeps a dot as decimal point, so 0.5 prints as 0.50.
		return f.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
