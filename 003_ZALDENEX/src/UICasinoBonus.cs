/*
 * Shows the 10-second-up casino text and its neon; outside debug mode, Init also adds the time to
 * the UI timer and records a casino bonus. Unlike the other casino views it sets the base fields
 * itself instead of calling the base Init. It starts every child animation at once through
 * NonTimeScaleAnim. Update then plays the sound and disposes the view when IsAnimPlaying turns
 * false.
 */
using UnityEngine;

public class UICasinoBonus : UICasinoBase
{
	private bool m_Init;
	private EStep m_Step;

	protected Animation[] m_Anim;
	protected NonTimeScaleAnim[] m_NonTimeAnim;
	
	private enum EStep
	{
		eWait = 0,
		ePlay,
	};
	
	
	// Use this for initialization
	public static UICasinoBonus Create(UIMng uimng, float time, bool isDebug = false)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Casino/Text_10Secup")) as GameObject;
		UICasinoBonus casinoView = obj.AddComponent<UICasinoBonus>();
		
		casinoView.Init(uimng, time, isDebug);	
		return casinoView;
	}
	
	protected void Init(UIMng uimng, float time, bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}
		
		// m_UIMng is set even in debug mode, unlike in the base Init.
		m_UIMng = uimng;
		m_IsDebug = isDebug;
		if (!m_IsDebug)
		{
			m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
			m_UIMng.Timer.Add(time);
			GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoBonus();
		}
		m_Anim = gameObject.GetComponentsInChildren<Animation>();
		m_NonTimeAnim = new NonTimeScaleAnim[m_Anim.Length];
		for (int i = 0; i < m_Anim.Length; i++)
		{
			m_NonTimeAnim[i] = m_Anim[i].gameObject.AddComponent<NonTimeScaleAnim>();
			m_NonTimeAnim[i].Init(m_Anim[i]);
			m_NonTimeAnim[i].Play(m_Anim[i].clip.name);
		}
		// The neon is always loaded but parented under NEON_PATH only outside debug mode; Dispose
		// still destroys it.
		m_NeonEffect = GameObject.Instantiate(MCSceneAssets.Load( "Hunt/Gimmick/Casino/Neon_10Secup" ) ) as GameObject;
		if (!m_IsDebug)
		{
			ParentChild.MakeParentChild(GameObject.Find(ALERT_PATH), this.gameObject);
			ParentChild.MakeParentChild(GameObject.Find(NEON_PATH), m_NeonEffect);
		}
		m_Step = EStep.ePlay;
		m_Init = true;
	}
	
	// Use this for initialization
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
		case EStep.ePlay:
			this.ExecSound(false);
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
