using UnityEngine;

/// <summary>
/// Wrapper of the ad-tracking SDK. No SDK is linked here: each event is logged instead of sent.
/// </summary>
public static class AdXCtrl
{
	static bool s_IsInit = false;

	/// <summary>
	/// Starts the tracking session once at boot.
	/// </summary>
	public static void BootInit()
	{
		if (s_IsInit) return;
		s_IsInit = true;
		Debug.Log("[AdXCtrl] BootInit");
	}

	/// <summary>
	/// Reports that the player finished the tutorial.
	/// </summary>
	public static void TutorialClear()
	{
		Debug.Log("[AdXCtrl] TutorialClear" + (s_IsInit ? "" : " (not initialised)"));
	}
}
