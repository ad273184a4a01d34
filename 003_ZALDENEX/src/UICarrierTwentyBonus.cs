/*
 * Instantiates the Text_20SecUp prefab, adds the passed time to the UI timer and records a casino
 * bonus as soon as Init runs, and parents the view under ALERT_PATH with its text hidden. Once
 * INTERVAL_TIME has passed, Update plays the sound, shows the text and starts each child animation
 * through NonTimeScaleAnim. It then disposes the view when IsAnimPlaying reports false.
 */
using UnityEngine;

public class UICarrierTwentyBonus : UICarrierBase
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
	public static UICarrierTwentyBonus Create(UIMng uimng, float time)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Carrier/Text_20SecUp")) as GameObject;
		UICarrierTwentyBonus carrierView = obj.AddComponent<UICarrierTwentyBonus>();
		
		carrierView.Init(uimng, time);
		return carrierView;
	}
	
	protected void Init(UIMng uimng, float time)
	{
		if (m_Init) return;
		m_UIMng = uimng;
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		m_UIMng.Timer.Add(time);
		GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoBonus();

		m_AnimObj = this.transform.FindChild ("Text_20SecUp").gameObject;
		m_Anim = m_AnimObj.GetComponentsInChildren<Animation> ();
		m_NonTimeAnim = new NonTimeScaleAnim[m_Anim.Length];
		for (int i = 0; i < m_Anim.Length; i++)
		{
			m_NonTimeAnim[i] = m_Anim[i].gameObject.AddComponent<NonTimeScaleAnim>();
			m_NonTimeAnim[i].Init(m_Anim[i]);
			// Each clip is stopped at setup so it only starts when the interval ends.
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
			// The delay is paced by AppMng.DeltaTime, not Time.deltaTime.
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
				// Moving to eWait first leaves the switch idle on any later frame.
				m_Step = EStep.eWait;
				this.Dispose();
			}
			break;
		}
	}
}
