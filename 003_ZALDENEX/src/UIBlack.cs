using UnityEngine;

/// <summary>
/// The black panel over the hunt screen: it fades in (to a given darkness) behind directions and
/// the card get, and fades out again, on real time so that it runs while the game is paused.
/// </summary>
public class UIBlack : MonoBehaviour
{
	/// <summary>
	/// Seconds a fade takes.
	/// </summary>
	private const float FADE_TIME = 0.3f;

	private UIWidget m_Widget;
	private float m_From;
	private float m_To;
	private float m_StartTime;
	private bool m_IsFade;

	private UIWidget Widget
	{
		get
		{
			if (m_Widget == null)
			{
				m_Widget = GetComponentInChildren<UIWidget>();
			}
			return m_Widget;
		}
	}

	/// <summary>
	/// Fades the panel in up to the given darkness (1: fully black).
	/// </summary>
	public void FadeIn(float alpha = 1f)
	{
		StartFade(alpha);
	}

	/// <summary>
	/// Fades the panel out until it is clear.
	/// </summary>
	public void FadeOut()
	{
		StartFade(0f);
	}

	/// <summary>
	/// Shows the panel fully black, or hides it, at once.
	/// </summary>
	public void Disp(bool disp)
	{
		m_IsFade = false;
		SetAlpha(disp ? 1f : 0f);
	}

	/// <summary>
	/// True while a fade runs.
	/// </summary>
	public bool IsFade()
	{
		return m_IsFade;
	}

	private void StartFade(float to)
	{
		m_From = Widget.alpha;
		m_To = to;
		m_StartTime = Time.realtimeSinceStartup;
		m_IsFade = true;
		Widget.enabled = true;
	}

	private void SetAlpha(float alpha)
	{
		Widget.alpha = alpha;
		Widget.enabled = alpha > 0f;
	}

	void Update()
	{
		if (!m_IsFade)
		{
			return;
		}
		float rate = Mathf.Clamp01((Time.realtimeSinceStartup - m_StartTime) / FADE_TIME);
		SetAlpha(Mathf.Lerp(m_From, m_To, rate));
		if (rate >= 1f)
		{
			m_IsFade = false;
		}
	}
}
