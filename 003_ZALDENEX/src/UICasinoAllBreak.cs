/*
 * Plays the localized All Break text and its neon effect, both set up by the base Init, and
 * removes every enemy through the scene's HEnemyEmitter. Outside debug mode nothing happens until
 * the emitter's EnemyCount reaches EnemyMax. Then eBreak calls EnemyAllBreak once, and ePlay runs
 * the base timer until IsAnimPlaying is false, when the view disposes itself.
 */
using UnityEngine;

public class UICasinoAllBreak : UICasinoBase
{
	private enum EStep
	{
		eWait = 0,
		eBreak,
		ePlay,
	};
	
	private bool m_Init;
	private EStep m_Step;
	
	private HEnemyEmitter m_EnemyEmitter;
	
	// Use this for initialization
	public static UICasinoAllBreak Create(UIMng uimng, bool isDebug = false)
	{
		string path = "Hunt/Gimmick/Casino/Text_AllBreak";
		if( Localization.instance.StartingLanguage == NCLanguage.English ){
			path += "_Eng";
		}
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load( path )) as GameObject;
		UICasinoAllBreak casinoView = obj.AddComponent<UICasinoAllBreak>();
		
		casinoView.Init(uimng, isDebug);	
		return casinoView;
	}
	
	protected void Init(UIMng uimng, bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}
		
		this.Init(uimng, "Neon_AllBreak", isDebug);
		if (!m_IsDebug)
		{
			m_EnemyEmitter = FindObjectOfType<HEnemyEmitter>();
			if (m_EnemyEmitter == null)
			{
				// Without an emitter the view destroys itself and m_Init stays false, so Update
				// never acts.
				this.Dispose();
				return;
			}
		}
		m_Step = EStep.eBreak;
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
		if (!m_IsDebug && m_EnemyEmitter.EnemyCount < m_EnemyEmitter.EnemyMax)
		{
			return;
		}
		switch (m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eBreak:
			if (!m_IsDebug)
			{
				m_EnemyEmitter.EnemyAllBreak();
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
