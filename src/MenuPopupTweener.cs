using UnityEngine;

/// <summary>
/// Scales its panel from nothing to full size and back.
/// </summary>
public class MenuPopupTweener : MenuTweener
{
	private Vector3 fullScale;

	protected override void Awake()
	{
		fullScale = transform.localScale;
		transform.localScale = new Vector3(0f, 0f, 0f);
	}

	protected override void UpdateProgress(float progress)
	{
		transform.localScale = fullScale * progress;
	}
}
