/*
 * Shows the hunt-complete jingle prefab and moves through a per-frame step machine: intro
 * animation, then a loop with a loading marker, then finish. Open instantiates the prefab and
 * starts the sound. The Open callback fires when the intro ends, and the PlayFinish callback fires
 * two frames after PlayFinish is called. The object stays alive until the caller calls Dispose.
 */
using System;
using UnityEngine;

public class MHJingleComplate : MonoBehaviour, IDisposable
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

	public static MHJingleComplate Open(Action DidEnd)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Hunt/Jingle/MultiHunt_Complate")) as GameObject;
		MHJingleComplate scr = obj.GetComponent<MHJingleComplate>();

		scr.Init(DidEnd);

		return scr;
	}

	private void Init(Action DidEnd)
	{
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND5006 );

		m_DidEnd = DidEnd;
	}

	public void PlayFinish(Action DidEnd)
	{
		m_DidEnd = DidEnd;
		// This replaces any callback still pending from Open, so if it is called before the intro
		// ends, that callback never runs.
		m_step = step.eLoopEndWait;
	}

	public void Dispose()
	{
		m_DidEnd = null;
		GameObject.Destroy(this.gameObject);
	}

	private void Update()
	{

		switch(m_step)
		{
			case step.eStart:
				// A normalizedTime above 1 means the intro state has played through once.
				if(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
				{
					m_Animator.Play("MultiHunt_Complate_Loop", 0, 0.0f);
					LoadingMarkerSetActive(true);

					if(m_DidEnd != null)
					{
						m_DidEnd();
					}

					m_DidEnd = null;
					m_step = step.eLoop;
				}

				break;

			case step.eLoopEndWait:
				LoadingMarkerSetActive(false);

				m_step = step.eFinish;
				break;

			case step.eFinish:
				if(m_DidEnd != null)
				{
					m_DidEnd();
				}
				
				m_DidEnd = null;
				break;
		}
	}

	private void LoadingMarkerSetActive(bool active)
	{
		if((int)Localization.instance.StartingLanguage == 0)
		{
			m_ObjectLoadingMarker.SetActive(active);
		}
		else{
			m_ObjectLoadingMarkerEng.SetActive(active);
		}
	}
}
