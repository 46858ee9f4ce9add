// Small working replacement for iTween: ValueTo tweens a number from "from" to "to" after "delay"
// over "time", eased, and hands each value to the target's "onupdate" method by SendMessage.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBack, easeInBack }

	private Hashtable args;
	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// A new tween with the same onupdate on the same target takes the place of the running one.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = null;
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (Equals(running.args["onupdate"], args["onupdate"]))
			{
				tween = running;
			}
		}
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
		}
		tween.args = args;
		tween.elapsed = 0f;
		tween.enabled = true;
	}

	private float Arg(string key)
	{
		return System.Convert.ToSingle(args[key]);
	}

	void Update()
	{
		elapsed += (bool)args["ignoretimescale"] ? Engine.frameTime : Time.deltaTime;
		float t = (elapsed - Arg("delay")) / Arg("time");
		if (t < 0f)
		{
			return;
		}
		float value = Arg("to");
		if (t < 1f)
		{
			value = Arg("from") + (value - Arg("from")) * Ease((EaseType)args["easetype"], t);
		}
		else
		{
			// The last call hands on the exact end value.
			enabled = false;
		}
		gameObject.SendMessage((string)args["onupdate"], value);
	}

	// The back curves overshoot by the usual factor 1.70158.
	private static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		if (type == EaseType.easeInBack)
		{
			return t * t * ((s + 1f) * t - s);
		}
		t -= 1f;
		return t * t * ((s + 1f) * t + s) + 1f;
	}
}
