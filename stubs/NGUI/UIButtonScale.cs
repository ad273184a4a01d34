// Replacement for NGUI 2.x UIButtonScale (with Stop): scales a button while it is hovered or pressed.
using UnityEngine;

/// <summary>
/// Scales <see cref="tweenTarget"/> by <see cref="pressed"/> while pressed and <see cref="hover"/> while hovered.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	bool m_Started = false;
	Vector3 m_Scale;

	void Init()
	{
		if (m_Started)
		{
			return;
		}
		m_Started = true;
		if (tweenTarget == null)
		{
			tweenTarget = transform;
		}
		m_Scale = tweenTarget.localScale;
	}

	protected void OnPress(bool isPressed)
	{
		if (!enabled)
		{
			return;
		}
		Init();
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(m_Scale, pressed) : m_Scale).method = UITweener.Method.EaseInOut;
	}

	protected void OnHover(bool isOver)
	{
		if (!enabled)
		{
			return;
		}
		Init();
		TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(m_Scale, hover) : m_Scale).method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// Stops a running scale tween and puts the target back to its normal scale.
	/// </summary>
	public void Stop()
	{
		Init();
		TweenScale tween = tweenTarget.GetComponent<TweenScale>();
		if (tween != null)
		{
			tween.enabled = false;
		}
		tweenTarget.localScale = m_Scale;
	}
}
