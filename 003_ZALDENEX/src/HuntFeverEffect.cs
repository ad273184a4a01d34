/*
 * Shows an animated effect loaded from scene assets, choosing the _Eng asset when the starting
 * language is English. Update follows the first Animator: it plays two sounds at set points, then
 * from m_LoopStart it jumps every Animator back to m_LoopStart each time they reach m_LoopEnd.
 * SkipDirection leaves the loop by jumping every Animator to m_LoopEnd and fires the end callback
 * once. The object is destroyed when no Animator is still below the end of its state.
 */
using UnityEngine;

public class HuntFeverEffect : MonoBehaviour, System.IDisposable
{
	private enum State
	{
		Start,
		Stop,
		End,
	}
	
	[SerializeField] private Animator[] m_AllAnimator = null;

	[SerializeField] private UIAnchor[] m_Anchor = null;

	[SerializeField] private float  m_LoopStart;

	[SerializeField] private float  m_LoopEnd;

	[SerializeField] private float  m_SoundTime;

	private State m_state;

	private bool soundFlag1 = false;

	private bool soundFlag2 = false;

	public System.Action m_DidEnd = null;

	public static HuntFeverEffect Open(Camera m_UICamera)
	{
		GameObject go = null;
		if(Localization.instance.StartingLanguage != NCLanguage.English)
		{
			 go = Instantiate(MCSceneAssets.Load("Hunt/Effect/GetRare5")) as GameObject;
		}
		else
		{
			 go = Instantiate(MCSceneAssets.Load("Hunt/Effect/GetRare5_Eng")) as GameObject;
		}
		HuntFeverEffect script = go.GetComponentInChildren<HuntFeverEffect>();
		script.Init(m_UICamera);
		return script;
	}

	private void Init(Camera m_UICamera)
	{
		for (int i = 0; i < m_Anchor.Length; i++)
		{
			m_Anchor[i].uiCamera = m_UICamera;
		}

	}

	public void setDidEnd(System.Action did)
	{
		m_DidEnd = did;
	}
	
	public void Dispose()
	{
		GameObject.Destroy(gameObject);
	}

	private void endProcess()
	{
		Dispose();
	}

	private void Update()
	{
		if (m_state == State.Start)
		{
			// normalizedTime is the fraction of the current layer-0 state played so far, so 0.1 is
			// a tenth of the way in. Each flag lets its sound play only once.
			if (m_AllAnimator[0].GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1f && !soundFlag1) 
			{
				SoundMng.Inst.SE.Play (SoundDefine.SE.SND1025, false, false);
				soundFlag1 = true;
			}
			if (m_AllAnimator[0].GetCurrentAnimatorStateInfo(0).normalizedTime >= m_SoundTime && !soundFlag2) 
			{
				SoundMng.Inst.SE.Play (SoundDefine.SE.SND1026, false, false);
				soundFlag2 = true;
			}

			if (m_AllAnimator[0].GetCurrentAnimatorStateInfo(0).normalizedTime >= m_LoopStart)
			{
				m_state = State.Stop;
			}
		}
		if (m_state == State.Stop)
		{
			if (m_AllAnimator[0].GetCurrentAnimatorStateInfo(0).normalizedTime >= m_LoopEnd)
			{
				for (int i = 0; i < m_AllAnimator.Length; i++)
				{
					m_AllAnimator[i].Play(0, -1, m_LoopStart);
				}
			}
		}
		// This check runs in every state, so the object is destroyed as soon as every Animator
		// reaches normalizedTime 1.
		if (!IsAnim())
		{
			endProcess();
		}
	}

	private bool IsAnim()
	{
		for (int i = 0; i < m_AllAnimator.Length; i++)
		{
			if (m_AllAnimator[i].GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
			{
				return true;
			}
		}
		return false;
	}

	public void SkipDirection()
	{
		// Only the loop state accepts a skip, so earlier or repeated calls do nothing.
		if(m_state != State.Stop) return;

		m_state = State.End;
		for (int i = 0; i < m_AllAnimator.Length; i++)
		{
			m_AllAnimator[i].Play(0, -1, m_LoopEnd);
		}

		if (m_DidEnd != null)
		{
			m_DidEnd();
			m_DidEnd = null;
		}
	}
}
