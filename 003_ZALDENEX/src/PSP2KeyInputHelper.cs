using UnityEngine;

/// <summary>
/// Lets the handheld build's shoot key (R) work a hunt button: while the key is held the button is
/// pressed, and released with it, so its press and release messages run as for a touch.
/// </summary>
public class PSP2KeyInputHelper : MonoBehaviour
{
	/// <summary>
	/// Makes the shoot key press the object of this button message.
	/// </summary>
	public static void AttachHuntShootButtonMessage(UIButtonMessage message)
	{
		if (message.GetComponent<PSP2KeyInputHelper>() == null)
		{
			message.gameObject.AddComponent<PSP2KeyInputHelper>();
		}
	}

	private bool m_IsPress;

	void Update()
	{
		bool press = PSP2KeyInput.GetKeyButtonState(PSP2KeyInput.ButtonName.RightShoulder);
		if (press != m_IsPress)
		{
			m_IsPress = press;
			gameObject.SendMessage("OnPress", press, SendMessageOptions.DontRequireReceiver);
		}
	}
}
