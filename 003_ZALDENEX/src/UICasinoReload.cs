/*
 * Runs the casino auto-reload. Init locks the bullets, records the reload with the quest manager,
 * reloads at once, and hides the reload display, the rifle and the shoot button. For 0.5 seconds
 * Update drives the reload gauge and keeps the lock on. It then restores the button, unlocks,
 * fills the bullets to maximum and lets the text play out.
 */
using UnityEngine;

public class UICasinoReload : UICasinoBase
{
	private const float RELOAD_TIME = 0.1f;
	
	private bool m_Init;
	private EStep m_Step;
	
	private enum EStep
	{
		eWait = 0,
		eReload,
		eTextAnim,
	};
	
	// Use this for initialization
	public static UICasinoReload Create(UIMng uimng, bool isDebug = false)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Casino/Text_AutoReload")) as GameObject;
		UICasinoReload casinoView = obj.AddComponent<UICasinoReload>();
		
		casinoView.Init(uimng, isDebug);	
		return casinoView;
	}
	
	protected void Init(UIMng uimng, bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}
		
		// The base Init must run first, since it sets m_Scene and m_UIMng, which are used below.
		this.Init(uimng, "Neon_AutoReload", isDebug);
		if (!m_IsDebug)
		{
			m_Scene.BulletMng.SetBulletLock(true);
			GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoReload();
			// 早めに撃てたとき用に
			m_Scene.BulletMng.QuickReload();
			m_UIMng.BulletMng.SetReloadingDisp(false);
			// 銃を非表示にする
			m_UIMng.BulletMng.SetDispRifle(false);
			m_UIMng.BulletMng.Button.SetShootBullet(false, true);
		}
		m_Step = EStep.eReload;
		m_Init = true;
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
		case EStep.eReload:
			m_Time += Time.deltaTime;
			this.ExecSound(false);
			if (!m_IsDebug)
			{
				m_UIMng.BulletMng.LoadingBullet(m_Time, RELOAD_TIME, true);
				m_Scene.BulletMng.SetBulletLock(true);
				if (m_Time >= 0.5f)
				{
					m_UIMng.BulletMng.Button.SetShootBullet(true, true);
					m_Scene.BulletMng.SetBulletLock(false);
					m_Scene.BulletMng.ChargeBulletMax();
					m_Step = EStep.eTextAnim;
				}
			}
			break;
		case EStep.eTextAnim:
			// m_Time is not reset after the reload, so the text ends when the total reaches 3.0
			// seconds, about 2.5 seconds after the bullets refill.
			m_Time += Time.deltaTime;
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
