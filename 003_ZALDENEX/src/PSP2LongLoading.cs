using UnityEngine;

/// <summary>
/// The handheld build's long-loading display for the heavy scenes (hunt, collection): once
/// started it stays at least a moment, so that it does not flicker.
/// </summary>
public static class PSP2LongLoading
{
	/// <summary>
	/// Seconds the display stays at least.
	/// </summary>
	private const float MIN_DISPLAY_TIME = 0.5f;

	private static bool s_IsDisplay;
	private static float s_StartTime;

	public static void StartDisplay()
	{
		s_IsDisplay = true;
		s_StartTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Ends the display; false while it has not stayed long enough yet (ask again later).
	/// </summary>
	public static bool EndDisplay()
	{
		if (s_IsDisplay && Time.realtimeSinceStartup - s_StartTime < MIN_DISPLAY_TIME)
		{
			return false;
		}
		s_IsDisplay = false;
		return true;
	}
}
