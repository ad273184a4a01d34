/*
 * Plays the localized All Stun text and its neon effect through the base Init, and stuns every
 * enemy through the scene's HEnemyEmitter for a duration scaled from the value passed to Create.
 * Unlike All Break it does not wait on the enemy count: eStun fires on the first update. ePlay
 * then advances the base timer until IsAnimPlaying is false and disposes the view.
 */
using UnityEngine;

public class UICasinoAllStun : UICasinoBase
{
	private enum EStep
	{
		eWait = 0,
		eStun,
		ePlay,
	};
	
	private bool m_Init;
	private EStep m_Step;
	
	private HEnemyEmitter m_EnemyEmitter;
	private float m_TimerValue;
	
	// Use this for initialization
	public static UICasinoAllStun Create(UIMng uimng, float value, bool isDebug = false)
	{
		string path = "Hunt/Gimmick/Casino/Text_AllStun";
		if( Localization.instance.StartingLanguage == NCLanguage.English ){
			path += "_Eng";
		}
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load( path )) as GameObject;
		UICasinoAllStun casinoView = obj.AddComponent<UICasinoAllStun>();
		
		casinoView.Init(uimng, value, isDebug);	
		return casinoView;
	}
	
	protected void Init(UIMng uimng, float timer, bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}
		
		this.Init(uimng, "Neon_AllStun", isDebug);
		if (!m_IsDebug)
		{
			m_EnemyEmitter = FindObjectOfType<HEnemyEmitter>();
			if (m_EnemyEmitter == null)
			{
				this.Dispose();
				return;
			}
		}
		// The value is divided by 1000 before use; for example, 3000 becomes 3.0, which is what
		// EnemyAllStun receives.
		m_TimerValue = timer / 1000.0f;
		m_Step = EStep.eStun;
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
		case EStep.eStun:
			if (!m_IsDebug)
			{
				m_EnemyEmitter.EnemyAllStun(m_TimerValue);
			}
			m_Step = EStep.ePlay;
			break;
		case EStep.ePlay:
			m_Time += Time.deltaTime;
			this.ExecSound(false);
			//アニメーターが動作中は待つ
			if (!IsAnimPlaying())
			{
				m_Step = EStep.eWait;
				Dispose();
			}	
			break;
		}
	}
}
