// Replacement for NGUI 2.x UIButton (with the maker's SetEnable): a button that shows its enabled state by colour.
using UnityEngine;

/// <summary>
/// Button state holder: when disabled, its collider is off and its target widget takes <see cref="disabledColor"/>.
/// </summary>
public class UIButton : MonoBehaviour
{
	/// <summary>
	/// Object whose widget is coloured (the button itself when unset).
	/// </summary>
	public GameObject tweenTarget;

	/// <summary>
	/// Colour of the target widget while the button is disabled.
	/// </summary>
	public Color disabledColor = Color.grey;

	bool m_IsEnabled = true;
	bool m_HasDefaultColor = false;
	Color m_DefaultColor = Color.white;

	/// <summary>
	/// Whether the button takes presses: its collider's switch when it has one; setting it also sets its colour.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return (col != null) ? col.enabled : m_IsEnabled;
		}
		set
		{
			m_IsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			UpdateColor(value, false);
		}
	}

	/// <summary>
	/// Enables or disables the button (same as setting <see cref="isEnabled"/>).
	/// </summary>
	public void SetEnable(bool enable)
	{
		isEnabled = enable;
	}

	/// <summary>
	/// Gives the target widget its normal colour or <see cref="disabledColor"/>.
	/// Without a tweening renderer the colour is set at once either way.
	/// </summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		GameObject target = (tweenTarget != null) ? tweenTarget : gameObject;
		UIWidget widget = target.GetComponent<UIWidget>();
		if (widget == null)
		{
			return;
		}
		if (!m_HasDefaultColor)
		{
			m_DefaultColor = widget.color;
			m_HasDefaultColor = true;
		}
		widget.color = shouldBeEnabled ? m_DefaultColor : disabledColor;
	}
}
