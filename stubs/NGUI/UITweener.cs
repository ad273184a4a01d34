// Replacement for NGUI 2.x UITweener: the base of the Tween* components; advances a 0..1 factor each frame.
using UnityEngine;

/// <summary>
/// Runs a tween while enabled: after <see cref="delay"/> seconds the factor goes from 0 to 1 in <see cref="duration"/>
/// seconds (shaped by <see cref="method"/> and <see cref="animationCurve"/>), then, for <see cref="Style.Once"/>, the
/// component disables itself and sends <see cref="callWhenFinished"/> to <see cref="eventReceiver"/>.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// Shape of the factor over time.
	/// </summary>
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	/// <summary>
	/// What happens at the end of the duration.
	/// </summary>
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public bool steeperCurves = false;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool m_Started = false;
	float m_StartTime = 0f;
	float m_LastRealTime = 0f;
	float m_AmountPerDelta = 1f;
	float m_Factor = 0f;

	/// <summary>
	/// Change of the factor per second (negative when playing backwards).
	/// </summary>
	public float amountPerDelta
	{
		get
		{
			float perSecond = (duration > 0f) ? 1f / duration : 1000f;
			return (m_AmountPerDelta < 0f) ? -perSecond : perSecond;
		}
	}

	/// <summary>
	/// Current factor, 0 to 1.
	/// </summary>
	public float tweenFactor
	{
		get { return m_Factor; }
	}

	protected void Update()
	{
		float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		float delta;
		if (ignoreTimeScale)
		{
			delta = m_Started ? now - m_LastRealTime : 0f;
			m_LastRealTime = now;
		}
		else
		{
			delta = m_Started ? Time.deltaTime : 0f;
		}

		if (!m_Started)
		{
			m_Started = true;
			m_StartTime = now + delay;
			m_LastRealTime = now;
		}
		if (now < m_StartTime)
		{
			return;
		}

		m_Factor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (m_Factor > 1f)
			{
				m_Factor -= Mathf.Floor(m_Factor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (m_Factor > 1f)
			{
				m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor));
				m_AmountPerDelta = -m_AmountPerDelta;
			}
			else if (m_Factor < 0f)
			{
				m_Factor = -m_Factor;
				m_Factor -= Mathf.Floor(m_Factor);
				m_AmountPerDelta = -m_AmountPerDelta;
			}
		}

		if (style == Style.Once && (m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor, true);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Sample(m_Factor, false);
		}
	}

	/// <summary>
	/// Applies the tween at the given linear factor, shaped by the method and the curve.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				if (steeperCurves) val *= val;
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				if (steeperCurves) { val = 1f - val; val = 1f - val * val; }
				break;
			case Method.EaseInOut:
				val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
				if (steeperCurves) { val = val * 2f - 1f; float sign = Mathf.Sign(val); val = 1f - Mathf.Abs(val); val = 1f - val * val; val = sign * val * 0.5f + 0.5f; }
				break;
			case Method.BounceIn:
				val = BounceLogic(val);
				break;
			case Method.BounceOut:
				val = 1f - BounceLogic(1f - val);
				break;
		}
		OnUpdate((animationCurve != null) ? animationCurve.Evaluate(val) : val, isFinished);
	}

	static float BounceLogic(float val)
	{
		if (val < 0.363636f)
		{
			return 7.5685f * val * val;
		}
		if (val < 0.727272f)
		{
			val -= 0.545454f;
			return 7.5625f * val * val + 0.75f;
		}
		if (val < 0.909090f)
		{
			val -= 0.818181f;
			return 7.5625f * val * val + 0.9375f;
		}
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	/// <summary>
	/// Plays the tween forwards or backwards from where it is.
	/// </summary>
	public void Play(bool forward = true)
	{
		m_AmountPerDelta = Mathf.Abs(m_AmountPerDelta);
		if (!forward)
		{
			m_AmountPerDelta = -m_AmountPerDelta;
		}
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back to its start (the "from" end when playing forwards) and restarts its delay.
	/// </summary>
	public void Reset()
	{
		m_Started = false;
		m_Factor = (m_AmountPerDelta < 0f) ? 1f : 0f;
		Sample(m_Factor, false);
	}

	/// <summary>
	/// Sets the tweened value for the shaped factor (0 = from, 1 = to).
	/// </summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Gets or adds the tween T on the object, restarted from 0 with the given duration, played once with the default curve
	/// and no finish message.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.m_Started = false;
		comp.duration = duration;
		comp.m_Factor = 0f;
		comp.m_AmountPerDelta = Mathf.Abs(comp.m_AmountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// Ends a tween begun with no duration at once at its "to" value.
	/// </summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}
}
