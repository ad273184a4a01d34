/*
 * Plays a rotating card-get animation on the "cardgetrotation" child, with a timed show and hide.
 * Play starts the clip and the step machine. Update shows the mesh after 0.3 seconds, then stops
 * the clip and hides the mesh at 1.8 seconds.
 */
using UnityEngine;

public class UICardGetAnim : MonoBehaviour
{
	private enum EStep
	{
		eWait,
		eAnimWait,
		eAnimDisp,
		eAnimAfter,
	}
	
	private GameObject m_Parent;
	private MeshRenderer m_UIMesh;
	private NonTimeScaleAnim m_Animation;
	private EStep m_Step;
	private float m_Time;

	private const float ANIM_WAIT_TIME	= 0.3f;
	private const float ANIM_DISP_TIME	= 1.5f;
	private const float ANIM_AFTER_TIME	= 1.8f;

	private const string ANIM_NAME	= "cardrotation";

	public void Init()
	{
		m_Parent = transform.FindChild("cardgetrotation").gameObject;
		m_UIMesh =  m_Parent.GetComponent("MeshRenderer") as MeshRenderer;
		Animation animation = m_Parent.GetComponent<Animation>();
		m_Animation = m_Parent.AddComponent<NonTimeScaleAnim>();
		m_Animation.Init(animation);
		Disp(false);
		// Init leaves the mesh hidden and the clip stopped, so nothing shows until Play.
		m_Animation.Stop(ANIM_NAME);
	}

	public void Play()
	{
		m_Animation.Play(ANIM_NAME);
		m_Time = 0.0f;
		m_Step = EStep.eAnimWait;
	}
	
	public bool IsEnd()
	{
		// IsEnd already reports true in eAnimAfter, at 1.5 seconds, while the mesh stays visible
		// until 1.8.
		if((m_Step == EStep.eWait) || (m_Step == EStep.eAnimAfter))
		{
			return true;
		}

		return false;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		switch(m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eAnimWait:
			m_Time += AppMng.DeltaTime;
			// m_Time is not reset between steps, so all three limits are measured from Play.
			if(m_Time > ANIM_WAIT_TIME)
			{
				Disp(true);
				m_Step = EStep.eAnimDisp;
			}
			break;
		case EStep.eAnimDisp:
			m_Time += AppMng.DeltaTime;
			if(m_Time > ANIM_DISP_TIME)
			{
				m_Step = EStep.eAnimAfter;
			}
			break;
		case EStep.eAnimAfter:
			m_Time += AppMng.DeltaTime;
			if(m_Time > ANIM_AFTER_TIME)
			{
				m_Animation.Stop(ANIM_NAME);
				Disp(false);
				m_Step = EStep.eWait;
			}
			break;
		}
	}
	
	private void Disp(bool disp)
	{
		m_UIMesh.enabled = disp;
	}
}
