// Replacement for NGUI 2.x UIButtonMessage (with the maker's SetEnable, MinimumRepeatTime, isConnectionCheck):
// sends a named message to a target when the button is pressed.
using UnityEngine;

/// <summary>
/// On its <see cref="trigger"/> event, sends <see cref="functionName"/> to <see cref="target"/> (this object when
/// unset) with this object as argument. Repeats closer than <see cref="MinimumRepeatTime"/> seconds are dropped,
/// and with <see cref="isConnectionCheck"/> nothing is sent while <see cref="IsConnecting"/> says a request is under way.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// Event that sends the message.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	/// <summary>
	/// Tells whether the game is talking to its server; the game sets it. Null means never.
	/// </summary>
	public static System.Func<bool> IsConnecting;

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	/// <summary>
	/// Shortest time in seconds between two sends; also held after a request ends when <see cref="isConnectionCheck"/> is set.
	/// </summary>
	public float MinimumRepeatTime = 0.2f;

	/// <summary>
	/// When set, the message is not sent while the game is talking to its server.
	/// </summary>
	public bool isConnectionCheck = false;

	float m_NextSendTime = -1f;

	/// <summary>
	/// Enables or disables the button: this component and the UIButton beside it, if any.
	/// </summary>
	public void SetEnable(bool enable)
	{
		enabled = enable;
		UIButton button = GetComponent<UIButton>();
		if (button != null)
		{
			button.isEnabled = enable;
		}
	}

	protected void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
		{
			Send();
		}
	}

	protected void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
		{
			Send();
		}
	}

	protected void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Send();
		}
	}

	protected void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
		{
			Send();
		}
	}

	/// <summary>
	/// Sends the message unless the repeat time or a running request holds it back.
	/// </summary>
	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		float now = Time.realtimeSinceStartup;
		if (isConnectionCheck && IsConnecting != null && IsConnecting())
		{
			m_NextSendTime = now + MinimumRepeatTime;
			return;
		}
		if (m_NextSendTime >= 0f && now < m_NextSendTime)
		{
			return;
		}
		m_NextSendTime = now + MinimumRepeatTime;

		GameObject receiver = (target != null) ? target : gameObject;
		if (includeChildren)
		{
			foreach (Transform t in receiver.GetComponentsInChildren<Transform>())
			{
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
