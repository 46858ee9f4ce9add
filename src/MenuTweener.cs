using UnityEngine;

/// <summary>
/// What the menu's panel tweeners share: a tween of the panel's progress between hidden (0) and
/// shown (1), started after MenuGlobals.menuButtonGlobalDelay as it stands when called.
/// </summary>
public abstract class MenuTweener : MonoBehaviour
{
	// Awake records the shown state, then hides the panel until it moves in.
	protected abstract void Awake();

	protected abstract void UpdateProgress(float progress);

	// With instant, the panel is put in place at once, without a tween.
	public void MoveIn(bool instant)
	{
		Tween(0f, 1f, iTween.EaseType.easeOutBack, instant);
	}

	public void MoveOut(bool instant)
	{
		Tween(1f, 0f, iTween.EaseType.easeInBack, instant);
	}

	private void Tween(float from, float to, iTween.EaseType easeType, bool instant)
	{
		if (instant)
		{
			UpdateProgress(to);
			return;
		}
		iTween.ValueTo(gameObject,
		               iTween.Hash(
						   "from", from,
						   "to", to,
						   "delay", MenuGlobals.menuButtonGlobalDelay,
						   "time", MenuGlobals.menuButtonMoveOutTime,
						   "ignoretimescale", true,
						   "easetype", easeType,
						   "onupdate", "UpdateProgress"
			               ));
	}
}
