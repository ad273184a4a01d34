/// <summary>
/// Enables or disables an NGUI button in one call, whichever button component the caller holds.
/// </summary>
public static class UIButtonExtension
{
	public static void SetEnable(UIButtonMessage button, bool isEnable)
	{
		if (button == null) return;
		button.SetEnable(isEnable);
	}

	public static void SetEnable(UIButton button, bool isEnable)
	{
		if (button == null) return;
		button.SetEnable(isEnable);
	}

	public static void SetEnable(UIImageButton button, bool isEnable)
	{
		if (button == null) return;
		button.isEnabled = isEnable;
	}
}
