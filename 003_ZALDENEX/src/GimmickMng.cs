/*
 * A plain class, not a component, that runs the current stage's gimmick. Init records the stage
 * and UI and initialises the emitter. For the jungle stage, or an event stage with event gimmick 1
 * on, it also sets up the flamethrower manager and leaves it stopped. StartGimmick turns on Exec
 * and starts the flames, flame meter and looping sound effect, and EndGimmick turns them off and
 * resets. Exec has to be called once per frame and does nothing while disabled.
 */
using UnityEngine;


public class GimmickMng  {
	// オブジェクト
	private FlamethrowerMng	m_FlamethrowerMng	= new FlamethrowerMng();
	private bool			m_Enable	= false;
	private bool			m_IsSEOn	= false;

	private SceneHunt			m_Scene;
	private HuntDefine.EStage	m_Stage;
	private UIGimmickMng		m_UIGimmickMng;
	private GimmickEmitter		m_GimmickEmitter;

	/// <summary>
	/// Stage values from 7 up with no case of their own are treated as event stages.
	/// </summary>
	private const int			EVENT_STAGE_MIN	= 7;	// イベントステージの開始番号

	
	public void Init(int stage, UIGimmickMng uiGimmickMng, GimmickEmitter gimmickEmmter) {
		m_Enable			= false;
		m_Scene				= GameMng.Inst.ThisScene<SceneHunt>();
		m_Stage				= (HuntDefine.EStage)stage;
		m_UIGimmickMng		= uiGimmickMng;
		m_GimmickEmitter	= gimmickEmmter;

		m_GimmickEmitter.Init(m_Stage);

		// The same jungle and event-stage test is repeated in StartGimmick, EndGimmick and Exec,
		// and all four must stay in agreement.
		switch(m_Stage) {
			case HuntDefine.EStage.eJungle:
				m_FlamethrowerMng.Init();
				m_FlamethrowerMng.Stop();
				break;
			default:
				// イベントステージ
				if((int)m_Stage >= EVENT_STAGE_MIN && GameMng.Inst.HuntInfo.IsEventStageGimmick(1)) {
					m_FlamethrowerMng.Init();
					m_FlamethrowerMng.Stop();
				}
				break;
		}
	}

	// ギミック開始
	public void StartGimmick() {
		m_Enable	= true;

		switch(m_Stage) {
			case HuntDefine.EStage.eJungle:
				// Calling StartGimmick again while the flames are already running does not restart
				// the sound or the meter.
				if(!m_FlamethrowerMng.IsPlay()) {
					SetSE(true, true);
					m_FlamethrowerMng.Play();
					m_UIGimmickMng.Graveyard.FlameMeter.Resume();
				}
				break;
			default:
				// イベントステージ
				if((int)m_Stage >= EVENT_STAGE_MIN && GameMng.Inst.HuntInfo.IsEventStageGimmick(1) && !m_FlamethrowerMng.IsPlay()) {
					SetSE(true, true);
					m_FlamethrowerMng.Play();
					m_UIGimmickMng.Graveyard.FlameMeter.Resume();
				}
				break;
		}
	}

	// ギミック終了
	public void EndGimmick() {
		m_Enable	= false;

		switch(m_Stage) {
			case HuntDefine.EStage.eJungle:
				SetSE(false, false);
				m_FlamethrowerMng.Reset();
				break;
			default:
				// イベントステージ
				if((int)m_Stage >= EVENT_STAGE_MIN && GameMng.Inst.HuntInfo.IsEventStageGimmick(1)) {
					SetSE(false, false);
					m_FlamethrowerMng.Reset();
				}
				break;
		}
	}

	// ギミック実行
	public void Exec() {
		if(!m_Enable) return;

		// ギミック更新
		switch(m_Stage) {
			// The metropolis and casino handlers are empty, so on those stages Exec does nothing
			// beyond the enable check.
			case HuntDefine.EStage.eNewYork:
				GimmickMetropolis();
				break;
			case HuntDefine.EStage.eJungle:
				GimmickGraveyard();
				break;
			case HuntDefine.EStage.eCasino:
				GimmickCasino();
				break;
			default:
				// イベントステージ
				if((int)m_Stage >= EVENT_STAGE_MIN && GameMng.Inst.HuntInfo.IsEventStageGimmick(1)) {
					GimmickGraveyard();
				}
				break;
		}

	}

	// ギミックのSEを再生
	public void SetSE(bool on, bool loop = false) {
		// The last request is remembered so that GimmickGraveyard can restart the sound when it is
		// off.
		m_IsSEOn	= on;
		
		if(m_IsSEOn) {
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2008, loop, false);
		}else{
			SoundMng.Inst.SE.Stop(SoundDefine.SE.SND2008);
		}
	}

	// 現代街
	private void GimmickMetropolis() {
		
	}

	// 墓場
	private void GimmickGraveyard() {
		// 停止中は再生
		if(m_UIGimmickMng.Graveyard.FlameMeter.IsStop()) {
			m_UIGimmickMng.Graveyard.FlameMeter.Resume();
			m_FlamethrowerMng.Exec(
										  m_Scene.Target.HitColi
										, m_Scene.Target.HitInfo
								  );
		}else{
			m_FlamethrowerMng.Exec(
									  	  m_Scene.Target.HitColi
									  	, m_Scene.Target.HitInfo
								  );
		}

		// ゲージ更新
		m_UIGimmickMng.Graveyard.FlameMeter.Exec();

		// ゲージが終了間近だったら終了予約
		if(m_UIGimmickMng.Graveyard.FlameMeter.IsBeforeEnd()) {
			m_FlamethrowerMng.Stop();
			m_UIGimmickMng.Graveyard.PlayEndGimmick();
		}

		// ＳＥが鳴っていない場合は再生する
		if(!m_IsSEOn) {
			SetSE(true, true);
		}
	}

	// カジノ
	private void GimmickCasino() {
		
	}
}
