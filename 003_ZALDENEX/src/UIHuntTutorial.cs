using System;
using UnityEngine;

/// <summary>
/// The guide of the first hunts: one page a tutorial step (the objects Step_0, Step_1... under
/// this one). A shown page waits for a touch, which hands on to the scene; Done moves on to the
/// next page.
/// </summary>
public class UIHuntTutorial : MonoBehaviour
{
	private const string STEP_NAME = "Step_";

	private int m_Step;
	private bool m_IsEndGameStart;
	private bool m_IsInvalid;
	private bool m_IsDisp;
	private Action m_DidNext;

	/// <summary>
	/// Shows (or hides) the page of the current step; a touch on a shown page runs didNext.
	/// </summary>
	public void Display(bool disp, Action didNext = null)
	{
		m_IsDisp = disp && !m_IsInvalid;
		m_DidNext = didNext;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform page = transform.GetChild(i);
			page.gameObject.SetActive(m_IsDisp && page.name == STEP_NAME + m_Step);
		}
	}

	/// <summary>
	/// The current step is done; the next Display shows the next page.
	/// </summary>
	public void Done()
	{
		m_Step++;
	}

	/// <summary>
	/// Marks that the start direction of the hunt is over, so the tutorial hands on to the game.
	/// </summary>
	public void SetEndGameStart()
	{
		m_IsEndGameStart = true;
	}

	public bool GetEndGameStart()
	{
		return m_IsEndGameStart;
	}

	/// <summary>
	/// Ends the guide: its pages no longer show.
	/// </summary>
	public void Invalid()
	{
		m_IsInvalid = true;
		Display(false);
	}

	void Update()
	{
		if (!m_IsDisp || !Input.GetMouseButtonDown(0))
		{
			return;
		}
		Action didNext = m_DidNext;
		m_DidNext = null;
		if (didNext != null)
		{
			didNext();
		}
	}
}
