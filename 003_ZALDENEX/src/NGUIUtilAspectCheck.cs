using UnityEngine;

/// <summary>
/// The UI is laid out for a 960x640 screen (3:2). On a screen narrower than that the layout would
/// not fit, so such screens count as invalid and the UI is scaled down by the ratio of the aspects.
/// </summary>
public static class NGUIUtilAspectCheck
{
	private const float BASE_ASPECT = 960f / 640f;

	/// <summary>
	/// True on a screen narrower than the layout's 3:2.
	/// </summary>
	public static bool CheckInvalid()
	{
		return Aspect() < BASE_ASPECT;
	}

	/// <summary>
	/// The scale the UI takes on this screen: 1, or less on a narrower screen.
	/// </summary>
	public static float GetScale()
	{
		return CheckInvalid() ? Aspect() / BASE_ASPECT : 1f;
	}

	private static float Aspect()
	{
		return (float)Screen.width / Screen.height;
	}
}
