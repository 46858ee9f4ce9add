using UnityEngine;

/// <summary>
/// Slides its panel between its place and the off-screen place that the scene gives it.
/// </summary>
public class MenuItemTweener : MenuTweener
{
	public Vector3 outPosition;
	private Vector3 inPosition;

	protected override void Awake()
	{
		inPosition = transform.localPosition;
		transform.localPosition = outPosition;
	}

	protected override void UpdateProgress(float progress)
	{
		transform.localPosition = outPosition + (inPosition - outPosition) * progress;
	}
}
