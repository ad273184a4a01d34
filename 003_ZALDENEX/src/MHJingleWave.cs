/*
 * Shows the wave jingle prefab with digit objects for the two counts passed to Open, and plays its
 * sound. Once the opening animation has played through, the loading marker shows, the EntryDidEnd
 * callback fires and the jingle waits. PlayFinish starts the finish state at once, and when that
 * has played through, its callback fires and the object destroys itself.
 */
using System;
using UnityEngine;

public class MHJingleWave : MonoBehaviour
{
	[SerializeField]
	private Animator m_Animator;
	[SerializeField]
	private GameObject m_ObjectLoadingMarker;
	[SerializeField]
	private GameObject m_ObjectLoadingMarkerEng;
	[SerializeField]
	private GameObject[] m_NumbersHigh;
	[SerializeField]
	private GameObject[] m_NumbersLow;
	
	private Action m_DidEnd;
	
	private enum step
	{
		eStart = 0,
		eEndWait,
		eFinish,

		eMax
	}

	private step m_step = step.eStart;
	
	public static MHJingleWave Open(int max, int now)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Hunt/Jingle/MultiHunt_WAVE")) as GameObject;
		MHJingleWave scr = obj.GetComponent<MHJingleWave>();
		
		scr.Init(max, now);
		
		return scr;
	}
	
	private void Init(int max, int now)
	{		
		m_ObjectLoadingMarker.SetActive(false);
		m_ObjectLoadingMarkerEng.SetActive(false);
		for (int i = 0; i < m_NumbersHigh.Length; i++) {
			m_NumbersHigh[i].SetActive(false);
		}
		for (int i = 0; i < m_NumbersLow.Length; i++) {
			m_NumbersLow[i].SetActive(false);
		}
		// The digit arrays are indexed from 2: now = 3 turns on m_NumbersHigh[1], and max works
		// the same way on m_NumbersLow. A value below 2 leaves that row hidden, and a value above
		// the array length plus 1 throws.
		if (now >= 2) { m_NumbersHigh[now-2].SetActive(true); }
		if (max >= 2) { m_NumbersLow[max-2].SetActive(true); }
		
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND5005 );
	}
	
	public void EntryDidEnd(Action DidEnd)
	{
		m_DidEnd = DidEnd;
	}
	
	public void PlayFinish(Action DidEnd)
	{
		m_DidEnd = DidEnd;
		m_step = step.eFinish;
		
		m_Animator.Play("MultiHunt_WAVE_Finish",0 , 0.0f);
		LoadingMarkerSetActive(false);
		
		m_step = step.eFinish;
	}
	
	public void Dispose()
	{
		m_DidEnd = null;
		GameObject.Destroy(this.gameObject);
	}
	
	private void Update()
	{
		if(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
		{
			switch(m_step)
			{
				case step.eStart:
					LoadingMarkerSetActive(true);
					if(m_DidEnd != null)
					{
						m_DidEnd();
					}
					
					m_DidEnd = null;
					// There is no case for eEndWait, so the jingle stays here until PlayFinish
					// moves it on.
					m_step = step.eEndWait;
					break;
				case step.eFinish:
					if(m_DidEnd != null)
					{
						m_DidEnd();
					}
					
					m_DidEnd = null;
					Dispose();
					break;
			}
		}
	}
	
	private void LoadingMarkerSetActive(bool active)
	{
		if((int)Localization.instance.StartingLanguage == 0)
		{
			m_ObjectLoadingMarker.SetActive(active);
		}
		else
		{
			m_ObjectLoadingMarkerEng.SetActive(active);
		}
	}
}
