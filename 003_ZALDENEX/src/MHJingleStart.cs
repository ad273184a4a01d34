/*
 * Shows the hunt-start jingle prefab, and every step waits until the current animator state has
 * played past its end once. First the intro leads into the loop state, shows the loading marker
 * and fires any EntryDidEnd callback. After PlayFinish, the finish state plays with its sound, and
 * when it has played through, the PlayFinish callback fires and the object destroys itself.
 */
using System;
using UnityEngine;

public class MHJingleStart : MonoBehaviour , IDisposable
{
	[SerializeField]
	private Animator m_Animator = null;

	[SerializeField]
	private GameObject m_ObjectLoadingMarker = null;
	[SerializeField]
	private GameObject m_ObjectLoadingMarkerEng = null;
	
	private Action m_DidEnd;
	
	private enum step
	{
		eStart = 0,
		eLoop,
		eLoopEndWait,
		eFinish,
		
		eMax
	}
	
	private step m_step = step.eStart;

	public static MHJingleStart Open()
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Hunt/Jingle/MultiHunt_Start")) as GameObject;
		MHJingleStart scr = obj.GetComponent<MHJingleStart>();
		
		scr.Init();
		
		return scr;
	}
	
	private void Init()
	{
		// Both markers start hidden, and LoadingMarkerSetActive later shows only the one chosen by
		// the starting language value.
		m_ObjectLoadingMarker.SetActive(false);
		m_ObjectLoadingMarkerEng.SetActive(false);

		SoundMng.Inst.SE.Play( SoundDefine.SE.SND2000 );
	}

	public void EntryDidEnd(Action DidEnd)
	{
		m_DidEnd = DidEnd;
	}
	
	public void PlayFinish(Action DidEnd)
	{
		m_DidEnd = DidEnd;
		m_step = step.eLoopEndWait;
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
					m_Animator.Play("MultiHunt_Start_Loop", 0, 0.0f);
					LoadingMarkerSetActive(true);
					
					if(m_DidEnd != null)
					{
						m_DidEnd();
					}
					
					m_DidEnd = null;
					m_step = step.eLoop;
					break;
					
				case step.eLoopEndWait:
					m_Animator.Play("MultiHunt_Start_Finish", 0, 0.0f);
					LoadingMarkerSetActive(false);
					
					SoundMng.Inst.SE.Play( SoundDefine.SE.SND5004 );
					m_step = step.eFinish;
					break;
					
				case step.eFinish:
					if(m_DidEnd != null)
					{
						m_DidEnd();
					}
					
					m_DidEnd = null;
					// Unlike the complete and failed jingles, this one destroys itself right after
					// the finishing callback.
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
