/*
 * Counts a UILabel up from 0 to a target score. Init sets the target and the per-frame step, Play
 * starts the count or skips to the end, and Update advances the count until the end callback
 * fires.
 */
using UnityEngine;

public class CRTotalPointCountUp : MonoBehaviour
{
	private static readonly int ADD_VALUE_MIN = 1;
	private static readonly float TIME = 0.5f;
	
	private int m_Max;
	private int m_Count;
	private int	m_AddValue = 1;
	private System.Action m_DidEnd;
    private UILabel m_Label;
	private bool m_Play;
	
	public void Init(int point, System.Action didEnd)
	{
		m_Max    = point;
		m_Count   = 0;
		m_DidEnd = didEnd;
		m_Label = gameObject.GetComponent<UILabel>();
		m_Label.text = "0";
		// The step assumes 60 frames over TIME, which is 30 steps. For example, point 300 gives a
		// step of 10, and point 20 gives 0, which is raised to 1 below.
		m_AddValue = (int)(point / (60 * TIME));
		m_AddValue = m_AddValue <= 0 ? ADD_VALUE_MIN : m_AddValue;
		m_Play  = false;
	}
	
	public void Play(bool skip = false)
	{
		if(skip)
		{
			m_Label.text = m_Max.ToString();
			m_Play = false;
			m_DidEnd();
			return;
		}
		
		if(m_Count < m_Max)
		{
			m_Play = true;
			return;
		}
		
		m_DidEnd();
	}
	
	private void Update()
	{
		if(!m_Play)
			return;
		
		m_Count += m_AddValue;
		if(m_Count > m_Max)
		{
			m_Count = m_Max;
			m_DidEnd();
			m_Play  = false;
		}
		
		m_Label.text = m_Count.ToString();
	}
}
