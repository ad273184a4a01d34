/*
 * Runs the shortcut event, offering the player a choice to use it or not. On eSC_Use the outcome
 * comes from Floor.NormalEvent_ShortCut_Correct, while eSc_Nouse simply ends the event.
 * UpdateEvent drives the choice, the camera move and the fade. StepSetResult then either plays a
 * fall and a failure message or, on success, leaves LastUpdate to rebuild the field blocks and
 * show the reward window. The choice is saved in _Data before PushProcess, so a resumed Init with
 * isConnect set goes directly to eSelectWait or eEnd, and the saved data is reset once used.
 */
using UnityEngine;

/// <summary>
/// イベント　ショートカット
/// </summary>
public class MEventNShortCut : MEventBase
{
	private enum EStep
	{
		eSet,
		eWait,
		eSelectWait,
		eSetResult,
		eFailed,
		eFailedWait,
		eEnd,
		eError,
	};
	/// <summary>
	/// Sub-steps of LastUpdate's success sequence, advanced with ++ in declaration order. m_Result
	/// starts at eSet because that is the enum default.
	/// </summary>
	private enum EResultStep
	{
		eSet,
		eOpenWnd,
		eWaitClose,
	};

	private EStep m_Step = EStep.eWait;
	private SceneMission Scene
	{
		get;
		set;
	}

	private EResultStep m_Result;
	private bool m_isDirUp;
	/// <summary>
	/// Set only when resuming a saved result, so that eSelectWait can proceed without waiting for
	/// the UI tween.
	/// </summary>
	bool m_isRetryConnect;

	public MEventNShortCut(MissionFloorArea area,SceneMission scene)
		:
		base(area)
	{
		Scene = scene;
	}

	protected override void Init()
	{
		if(Floor.IsEventDone)
		{
			m_Step = EStep.eEnd;
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone,MUI3DBtnMng.EDir.eNone,0);
			return;
		}

		// Fixed at Init. It selects the up or down UI, camera move and sound for every later step.
		m_isDirUp = (EventMng.LevelDir == MissionFloorArea.EStairsType.eUp);

		// For a resumed result, success re-enters at eSelectWait, while a declined shortcut hides
		// the UI and ends.
		if(_Data.isConnect)
		{
			m_isRetryConnect = true;
			EventMng.PushProcess(false,_Data.isSuccess);
			if(_Data.isSuccess)
			{
				m_Step = EStep.eSelectWait;
			}
			else
			{
				UIMng.EventUIMng.Undisp();
				m_Step = EStep.eEnd;
			}
		}
		else
		{
			// The UI is first shown with false, then shown again in eSet with true once message 00
			// has finished.
			if(m_isDirUp)
			{
				UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eShortCutUp,false);
			}
			else
			{
				UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eShortCutDown,false);
			}
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_WARP_MEESAGE_00",true);
			m_Step = EStep.eSet;
		}
	}
	protected override void UpdateEvent()
	{
		switch ( m_Step )
		{
		case EStep.eSet:
			if(!UIMng.WndMng.SysWnd.IsDisp())	break;
			if(m_isDirUp)
			{
				UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eShortCutUp,true);
			}
			else
			{
				UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eShortCutDown,true);
			}
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_WARP_MEESAGE_01",true);
			m_Step=EStep.eWait;
			break;
		case  EStep.eWait:					StepWait ();			break;
		case EStep.eSelectWait:
			// On an EventMng error the event stays in eError, which does nothing further.
			if(EventMng.isError)
			{
				m_Step = EStep.eError;
				UIMng.EventUIMng.Undisp();
				UIMng.SetEnableFooter(true);
				break;
			}
			if(_Data.isConnect)
			{
				_Data.Reset();
				SaveEvent();
			}
			if(!m_isRetryConnect && !UIMng.EventUIMng.isTweenEnd)break;
			// The camera moves in the chosen direction while a 1-second fade-out starts, and
			// StepSetResult waits for that fade to end.
			isSuccess = Floor.NormalEvent_ShortCut_Correct;
			if(m_isDirUp)
			{
				Scene.FieldMng.FieldCtrl.CameraCtrl.SetMoveUp(1.0f);
			}
			else
			{
				Scene.FieldMng.FieldCtrl.CameraCtrl.SetMoveDown(1.0f);
			}

			FadeOut(1.0f);
			m_Step=EStep.eSetResult;break;

		case  EStep.eSetResult:				StepSetResult ();		break;
		case EStep.eFailed:					StepFailed ();			break;
		case EStep.eFailedWait:				StepFailedWait ();		break;
		case EStep.eEnd:
			if(_Data.isConnect)
			{
				_Data.Reset();
				SaveEvent();
			}
			SetFaseEnd();break;
		case EStep.eError:	
			break;
		}
	}

	// 成功報酬演出(ミッション成功時)
	public override void MissionSuccess(SceneMission scene)
	{
		scene.SendMessage("RewardStairs");
		// The success branch of StepSetResult never fades back in; this FadeIn(1.0f) does.
		FadeIn(1.0f);
		UIMng.WndMng.SysWnd.UnDisp();
		EventMng.ResetMissionBattle();
		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();
	}

	// 失敗報酬演出(ミッション失敗時)
	public override void MissionFailed(SceneMission scene)
	{
		UIMng.WndMng.SysWnd.UnDisp();
		EventMng.ResetMissionBattle();
		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();
	}
	// 制御前更新(一番最後に更新させたい時)
	public override bool LastUpdate()
	{
		if(!isSuccess)	return false;// 失敗演出は成功演出より前に移動済み
		// Waits for the direction manager before each sub-step. True means the sequence is still
		// running; false means it is done or does not apply.
		if(!Scene.DirectionMng.IsEnd())
		{
			return true;
		}
		switch(m_Result)
		{
		// Sets the start block for the current floor and replaces the next block using
		// EventMng.Next, then clears the event display.
		case EResultStep.eSet:
			Scene.UpdateFloorLabel();
			Scene.FieldMng.SetStartBlock(EventMng.GetFieldType(),EventMng.Floor);
			Scene.FieldMng.ReplaceNextBlock(EventMng.GetFieldType(EventMng.Next));
			Scene.DirectionMng.EventClear();
			m_Result ++;
			break;
		case EResultStep.eOpenWnd:
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_WARP_MEESAGE_02",true);
			// Fills the message with the experience and GP differences; the last two slots are
			// left empty.
			UIMng.WndMng.SysWnd.Format(GameMng.Inst.MissionInfo.FloorMng.GetDifExp().ToString(),
				GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false).ToString(),
				string.Empty,
				string.Empty);
			m_Result++;
			break;
		case EResultStep.eWaitClose:
			// Once the window has finished, a zero-money reward is branched and returning false
			// ends the sequence.
			if(!UIMng.WndMng.SysWnd.IsDisp())	return true;
			SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
			reward.Money = 0;
			Scene.RewardBranch(reward);
			return false;
		}
		return true;
	}

	// Step:Wait
	private void StepWait()
	{
		// Nothing happens until one of the two buttons is tapped. Using the shortcut records true
		// in _Data even when isSuccess, taken from NormalEvent_ShortCut_Correct, is false.
		// Declining records false and leaves isSuccess unchanged.
		switch(UIMng.EventUIMng.TapBtn)
		{
		case MEventUIMng.EBtn.eSC_Use:
			isSuccess = Floor.NormalEvent_ShortCut_Correct;
			_Data.SetEventResult(true);
			break;
		case MEventUIMng.EBtn.eSc_Nouse:
			_Data.SetEventResult(false);
			break;
		default:return;
		}
		SaveEvent();
		EventMng.PushProcess(false,_Data.isSuccess);
		if(UIMng.EventUIMng.TapBtn == MEventUIMng.EBtn.eSc_Nouse)
		{
			UIMng.EventUIMng.Undisp();
			m_Step = EStep.eEnd;
		}
		else
		{
			m_Step = EStep.eSelectWait;
		}
	}
	// Step:SetResult
	private void StepSetResult()
	{
		// フェード処理の後にやるように
		// 失敗演出
		if(!IsFadeEnd())
			return;
		
		UIMng.EventUIMng.Undisp();
		// On failure the camera bounces with a fall sound and a 0.5-second fade-in starts;
		// StepFailed runs once that fade ends.
		if(!isSuccess)
		{
			Scene.FieldMng.FieldCtrl.CameraCtrl.SetFallBound(0.5f);
			// 階段世話しない時の落下SEを鳴らす
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1013,false,false);
			FadeIn(0.5f);
			m_Step = EStep.eFailed;
			return;
		}
		// On success the step is set to eEnd here and the up or down sound plays.
		m_Step = EStep.eEnd;

		if(m_isDirUp)
		{
			// 階段行く（上）のSEを鳴らす
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1014,false,false);
		}
		else
		{
			// 階段行く（下り）のSEを鳴らす
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1012,false,false);
		}
	}
	// Step:Failed
	private void StepFailed()
	{
		if(!IsFadeEnd())
			return;
		
		UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_WARP_MEESAGE_03",true);
		// Message 03 gets "100" as its first argument and empty strings for the rest.
		UIMng.WndMng.SysWnd.Format("100","","","");
		m_Step = EStep.eFailedWait;
	}

	// Step:FailedWait
	private void StepFailedWait()
	{
		// 失敗後の演出終了
		if ( !UIMng.WndMng.SysWnd.IsDisp() ) return;
		m_Step = EStep.eEnd;
	}
}
