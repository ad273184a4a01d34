/*
 * Shows a bonus text over the hunt UI: Init at once adds the given time to the UI timer and
 * records a casino bonus with the hunt quest manager, then keeps the text hidden. Update waits
 * INTERVAL_TIME, shows it, plays every child animation through NonTimeScaleAnim and disposes the
 * view when IsAnimPlaying turns false. The steps move one way, from eInterval through ePlay to
 * eWait.
 */
using UnityEngine;

public class UICarrierTenBonus : UICarrierBase
{
	private bool m_Init;
	private EStep m_Step;

	private GameObject m_AnimObj;
	private Animation[] m_Anim;
	private NonTimeScaleAnim[] m_NonTimeAnim;

	private enum EStep
	{
		eWait = 0,
		eInterval,
		ePlay,
	};


	// Use this for initialization
	public static UICarrierTenBonus Create(UIMng uimng, float time)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Carrier/Text_10SecUp")) as GameObject;
		UICarrierTenBonus carrierView = obj.AddComponent<UICarrierTenBonus>();

		carrierView.Init(uimng, time);
		return carrierView;
	}
	
	protected void Init(UIMng uimng, float time)
	{
		// The guard keeps a repeated call from adding the time and the quest count twice.
		if (m_Init) return;
		m_UIMng = uimng;
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		m_UIMng.Timer.Add(time);
		GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoBonus();

		m_AnimObj = this.transform.FindChild ("Text_10SecUp").gameObject;
		m_Anim = m_AnimObj.GetComponentsInChildren<Animation> ();
		m_NonTimeAnim = new NonTimeScaleAnim[m_Anim.Length];
		for (int i = 0; i < m_Anim.Length; i++)
		{
			m_NonTimeAnim[i] = m_Anim[i].gameObject.AddComponent<NonTimeScaleAnim>();
			m_NonTimeAnim[i].Init(m_Anim[i]);
			// Each clip is stopped here so it cannot run before Update plays it once the interval
			// ends.
			m_NonTimeAnim[i].Stop(m_Anim[i].clip.name);
		}

		ParentChild.MakeParentChild(GameObject.Find(ALERT_PATH), this.gameObject);

		m_AnimObj.SetActive(false);
		m_Time = 0.0f;
		m_Step = EStep.eInterval;

		m_Init = true;
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!m_Init)
		{
			return;
		}
		switch (m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eInterval:
			m_Time += AppMng.DeltaTime;
			if (m_Time >= INTERVAL_TIME)
			{
				ExecSound();
				m_AnimObj.SetActive (true);
				for( int i = 0; i < m_Anim.Length; i++ )
				{
					m_NonTimeAnim[i].Play(m_Anim[i].clip.name);
				}
				m_Time = 0.0f;
				m_Step = EStep.ePlay;
			}
			break;
		case EStep.ePlay:
			// アニメーション中は待つ
			if (!this.IsAnimPlaying())
			{
				m_Step = EStep.eWait;
				this.Dispose();
			}
			break;
		}
	}
}
