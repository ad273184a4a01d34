/*
 * Stores an enabled and a disabled color for inspector setup, and exposes an isEnable flag read
 * from private state.
 */
using UnityEngine;

public class BtnStateColor : MonoBehaviour
{

	public Color m_EnableColor;
	public Color m_DisableColor;
	
	public bool isEnable
	{
		get{return m_bEnable;}
		set{}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_bSet)
		{
			return;
		}
	}

	public void SetState(bool bEnable)
	{
		m_bSet = false;
	}

	private bool m_bEnable;
	private bool m_bSet;
};
