/*
 * Shows one direction cursor under the sight panel. Init must run first to find
 * "dir_cursor_<idx+1>" and its normal and break sprites. Exec then sets the cursor's z rotation
 * and shows one sprite or neither.
 */
using UnityEngine;

/// <summary>
/// UIDirCursor
/// </summary>
public class UIDirCursor
{
	private GameObject m_DirCursor;
	
	private UISprite m_UISprite_Normal;
	
	private UISprite m_UISprite_Break;
	
	public void Init(int idx)
	{
		m_DirCursor = GameObject.Find("Panel/Sight/dir_cursor_" + (idx+1));
		m_UISprite_Normal = m_DirCursor.transform.FindChild("normal").GetComponent<UISprite>();
		m_UISprite_Break = m_DirCursor.transform.FindChild("break").GetComponent<UISprite>();
	}
	
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		if (disp)
		{
			Vector3 elrAng = m_DirCursor.transform.localEulerAngles;
			elrAng.z = elrAngZ;
			m_DirCursor.transform.localEulerAngles = elrAng;
			m_UISprite_Normal.enabled = !isBreak;
			m_UISprite_Break.enabled = isBreak;
		}
		else
		{
			// Hiding both sprites leaves the last rotation in place.
			m_UISprite_Normal.enabled = false;
			m_UISprite_Break.enabled = false;
		}
		
	}
}
