/*
 * Shows the hunt-failed jingle prefab and runs a per-frame step machine like the complete jingle,
 * except that no loop state is started here and the finish step waits on an animation. After the
 * intro plays through, the loading marker appears and the Open callback fires. PlayFinish then
 * starts the finish state and hides the marker, and its callback fires once that state has played
 * through. The caller must Dispose the object.
 */
using System;
using UnityEngine;

public class MHJingleFailed : MonoBehaviour, IDisposable
{
	[SerializeField]
	private Animator m_Animator = null;
	[SerializeField]
	private GameObject m_ObjectLoadMrk	= null;
	[SerializeField]
	private GameObject m_ObjectLoadMrkEng	= null;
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

	public static MHJingleFailed Open(Action DidEnd)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Hunt/Jingle/MultiHunt_Failed")) as GameObject;
		MHJingleFailed scr = obj.GetComponent<MHJingleFailed>();

		scr.Init(DidEnd);

		return scr;
	}

	private void Init(Action DidEnd)
	{
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND5007 );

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
		switch(m_step)
		{
			case step.eStart:
				if(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
				{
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
				m_Animator.Play("MultiHunt_Failed_Finish", 0, 0.0f);
				LoadingMarkerSetActive(false);

				m_step = step.eFinish;
				break;

			case step.eFinish:
				// This is checked every frame while in eFinish, and clearing m_DidEnd after the
				// call keeps the callback to a single run.
				if(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
				{
					if(m_DidEnd != null)
					{
						m_DidEnd();
					}
					
					m_DidEnd = null;
				}
				break;
		}
	}

	private void LoadingMarkerSetActive(bool active)
	{
		if((int)Localization.instance.StartingLanguage == 0)
		{
			m_ObjectLoadMrk.SetActive(active);
		}
		else
		{
			m_ObjectLoadMrkEng.SetActive(active);
		}
	}
}
