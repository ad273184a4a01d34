/*
 * Runs the stairs-to-next-floor event, which Init always marks as successful. UpdateEvent returns
 * early while any fade is running. Otherwise it moves through four steps: one frame that disables
 * buttons; a wait for the direction manager, followed by SetStairsEnd and a message; a wait for
 * the eMove button, which then calls PushProcess; and a closing fade-out and fade-in. On the last
 * stairs, Init skips straight to the window step with the buttons already enabled.
 */
using UnityEngine;

/// <summary>
/// イベント　次のフロアへ行くイベント
/// </summary>
public class MEventNextFloor : MEventBase
{
	private enum EMainStep
	{
		eWait,
		eEffect,
		eWindow,
		eEnd
	};

	private enum EStep
	{
		eFadeOut,
		eFadeIn
	};

	private EMainStep m_MainStep;
	private EStep m_Step;
	
	public MissionFieldMng FieldMng { get; private set; }
	public MUIDirectionMng DirMng { get; private set; }
	private bool m_bDisp;

	public MEventNextFloor(MissionFloorArea area, MissionFieldMng fieldMng, MUIDirectionMng dirMng):base(area)
	{
		FieldMng = fieldMng;
		DirMng = dirMng;
	}

	protected override void Init() 
	{
		isSuccess = true;
		// isArea is true for any map type other than 3, and it selects the save-area button
		// variant.
		bool isArea = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_MapType != 3;
		
		// 新戦闘システムへの対応 エリアによるミッション中断の制御　---ここから
		if ( EventMng.LevelDir == MissionFloorArea.EStairsType.eHorizon )
		{
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone , MUI3DBtnMng.EDir.eNone,0);			
		}
		else if( EventMng.LevelDir == MissionFloorArea.EStairsType.eUp )
		{ 
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, isArea ? MUI3DBtnMng.EDir.eUpSaveArea : MUI3DBtnMng.EDir.eUp, 0);	
		}
		else
		{ 
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, isArea ? MUI3DBtnMng.EDir.eDownSaveArea : MUI3DBtnMng.EDir.eUp, 0);	
		}
		// 新戦闘システムへの対応 エリアによるミッション中断の制御　---ここまで
		
		UIMng.Btn3DMng.SetEnable( false );

		// 最後の階段
		if ( GameMng.Inst.MissionInfo.isEndStairs )
		{
			// Setting m_bDisp to true stops WaitWindow from enabling the buttons a second time.
			m_MainStep = EMainStep.eWindow;
			UIMng.Btn3DMng.SetEnable( true );
			m_bDisp = true;
		}
	}
	protected override void UpdateEvent(){
		// Gating on the fade here is what makes the eFadeIn step wait until FadeOut(1.0f) has
		// finished.
		if(!IsFadeEnd())return;
		switch ( m_MainStep )
		{
		case EMainStep.eWait:		WaitPress();		break;
		case EMainStep.eEffect:		WaitEffect();		break;
		case EMainStep.eWindow:		WaitWindow();		break;
		case EMainStep.eEnd:
		default:					WaitEndAnim();		break;
		}
	}
	
	// 成功報酬演出(ミッション成功時)
	public override void MissionSuccess(SceneMission scene)
	{
		scene.SendMessage("RewardStairs");
	}

	// 進むボタン押下を待つ
	private void WaitPress()
	{
		// カーソル表示
		UIMng.SetEnableFooter(false);
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.SetEnableFooter(false);
		// Advances on the first frame; each later step also moves on with ++ in EMainStep order.
		m_MainStep++;
	}

	// 演出終了待ち
	private void WaitEffect()
	{
		// 映像演出　終わったか
		if ( !DirMng.IsEnd() ) return;

		EventMng.SetStairsEnd();

		// システム表示	
		UIMng.WndMng.SysWnd.Disp ("MISSION_EVENTTYPE_STAIRS_MESSAGE_00", true);
		m_MainStep++;
	}

	// システムメッセージ終了待ち
	private void WaitWindow()
	{
		// システム表示が終わっていない
		if ( !UIMng.WndMng.SysWnd.IsDisp() ) return;

		// Buttons are enabled once, on the first frame after the message has finished.
		if ( !m_bDisp )
		{
			UIMng.Btn3DMng.SetEnable( true );
			m_bDisp = true;
		}

		UIMng.SetEnableFooter(true);

		// ボタンが押されていない
		if ( UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eMove ) return;

		// ドロップ　入手経験値の計算
		/* メッセージを押した時に計算するよう編集 */
		EventMng.PushProcess(false,true);

		// ボタンが押された、次へ
		m_MainStep++;
	}

	// 終了待ち
	private void WaitEndAnim()
	{
		// m_Step starts at eFadeOut because that is the enum default. eFadeIn runs only after the
		// fade has ended and the sound has stopped.
		switch ( m_Step )
		{
		case EStep.eFadeOut:
			FieldMng.CameraCtrl.SetWalkSlow(1.0f);
			PlaySe();
			FadeOut(1.0f);
			m_Step++;
			break;
		case EStep.eFadeIn:
			// Seが鳴りおわるまでウェイト
			if( AppMng.Inst.SoundMng.SE.IsPlaying() ) return;
			FadeIn(1.0f);
			FieldMng.CameraCtrl.SetDefaultAngle();
			SetFaseEnd();
			break;
		}
	}

	private void PlaySe()
	{
		switch ( EventMng.GetMissionArea() )
		{
		case MissionFieldDefine.EArea.eRuins:
		case MissionFieldDefine.EArea.eHospital:
		case MissionFieldDefine.EArea.eBill:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1004,false,false);
			break;
		case MissionFieldDefine.EArea.eStation:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1004,false,false);
			break;
		case MissionFieldDefine.EArea.eStreet:
		case MissionFieldDefine.EArea.ePark:
		case MissionFieldDefine.EArea.eJail:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1004,false,false);
			break;
		default:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1004,false,false);
			break;
		}
	}
}
