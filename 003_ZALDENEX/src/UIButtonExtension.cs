using UnityEngine;

/// <summary>
/// Enabling and disabling NGUI buttons in one call: the collider stops touches and the UIButton
/// shows its disabled colour.
/// </summary>
public static class UIButtonExtension
{
	public static void SetEnable(this UIButtonMessage button, bool isEnable)
	{
		if (button == null) return;
		SetEnable(button.gameObject, isEnable);
	}

	public static void SetEnable(this UIButton button, bool isEnable)
	{
		if (button == null) return;
		SetEnable(button.gameObject, isEnable);
	}

	static void SetEnable(GameObject go, bool isEnable)
	{
		UIButton uiButton = go.GetComponent<UIButton>();
		if (uiButton != null)
		{
			uiButton.isEnabled = isEnable;
		}
		Collider collider = go.GetComponent<Collider>();
		if (collider != null)
		{
			collider.enabled = isEnable;
		}
	}
}
