using UnityEngine;

/// <summary>
/// A white flash over the hunt screen (a boss's roar): the panel brightens to an alpha and fades
/// away again, on real time.
/// </summary>
public class UIFlush : MonoBehaviour
{
	private UIWidget m_Widget;
	private float m_Alpha;
	private float m_InTime;
	private float m_OutTime;
	private float m_StartTime = -1f;

	/// <summary>
	/// Brightens to alpha over inTime seconds, then fades out over outTime seconds.
	/// </summary>
	public void PlayFlush(float alpha, float inTime, float outTime)
	{
		m_Widget = GetComponentInChildren<UIWidget>();
		m_Alpha = alpha;
		m_InTime = inTime;
		m_OutTime = outTime;
		m_StartTime = Time.realtimeSinceStartup;
		m_Widget.enabled = true;
		m_Widget.alpha = 0f;
	}

	void Update()
	{
		if (m_StartTime < 0f)
		{
			return;
		}
		float time = Time.realtimeSinceStartup - m_StartTime;
		if (time < m_InTime)
		{
			m_Widget.alpha = m_Alpha * time / m_InTime;
		}
		else if (time < m_InTime + m_OutTime)
		{
			m_Widget.alpha = m_Alpha * (1f - (time - m_InTime) / m_OutTime);
		}
		else
		{
			m_Widget.alpha = 0f;
			m_Widget.enabled = false;
			m_StartTime = -1f;
		}
	}
}
