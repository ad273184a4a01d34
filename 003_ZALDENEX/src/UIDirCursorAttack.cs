/*
 * Shows one attack direction cursor. Init maps idx 0 to "dir_cursor_attack_1" and caches its
 * normal and break sprites, so it must run first. Exec then rotates the cursor about z and shows
 * exactly one sprite, or hides both.
 */
using UnityEngine;

/// <summary>
/// UIDirCursorAttack
/// </summary>
public class UIDirCursorAttack
{
	private GameObject m_DirCursorAttack;
	
	private UISprite m_UISprite_Normal;
	
	private UISprite m_UISprite_Break;
	
	public void Init(int idx)
	{
		m_DirCursorAttack = GameObject.Find("Panel/Sight/dir_cursor_attack_" + (idx+1));
		m_UISprite_Normal = m_DirCursorAttack.transform.FindChild("normal").GetComponent<UISprite>();
		m_UISprite_Break = m_DirCursorAttack.transform.FindChild("break").GetComponent<UISprite>();
	}
	
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		if (disp)
		{
			Vector3 elrAng = m_DirCursorAttack.transform.localEulerAngles;
			elrAng.z = elrAngZ;
			m_DirCursorAttack.transform.localEulerAngles = elrAng;
			// When isBreak is true, only the break sprite shows.
			m_UISprite_Normal.enabled = !isBreak;
			m_UISprite_Break.enabled = isBreak;
		}
		else
		{
			m_UISprite_Normal.enabled = false;
			m_UISprite_Break.enabled = false;
		}
		
	}
}
