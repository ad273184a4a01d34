using UnityEngine;

/// <summary>
/// Button helpers.
/// </summary>
public static class UtilBtn
{
	/// <summary>
	/// Adds a button message to the button object that calls functionName on target when tapped,
	/// and returns it (one object may carry several, e.g. for press and release).
	/// </summary>
	public static UIButtonMessage AttachBtnMes(GameObject button, GameObject target, string functionName)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return message;
	}
}
