/*
 * Runs a two-choice trap event: the player taps the blue or red mine button, and the event
 * succeeds when that side matches the area's correct side. The choice is saved in _Data and sent
 * through PushProcess. A step machine then plays the success or burn effect, shows the result
 * window and grants the reward. If _Data.isConnect is set when Init runs, the saved choice is
 * replayed and the event resumes at eWndOpen, skipping the eResult effects.
 */
using UnityEngine;

public class MEventNBomb : MEventBase
{
	private enum EStep : int
	{
		eWait = 0,
		eResult,
		eWndOpen,
		eWaitWnd,
		eEnd,
		eError,
	}

	/// <summary>
	/// Advances eWait, eResult, eWndOpen, eWaitWnd, eEnd; eError holds the event after a failed
	/// request.
	/// </summary>
	private MEventNBomb.EStep m_Step = EStep.eWait;

	public MEventNBomb(MissionFloorArea area, SceneMission scene ) : base( area )
	{
		Scene = scene;
	}

	private SceneMission Scene { get; set; }

	protected override void Init()
	{
		if( Floor.IsEventDone )
		{
			m_Step = EStep.eEnd;
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
			return;
		}

		// Here _Data.isSuccess holds the side that was chosen, not the outcome: true for red
		// (right), false for blue (left). The outcome is recomputed from it and the process
		// request is queued again.
		if( _Data.isConnect )
		{
			m_Step = EStep.eWndOpen;
			isSuccess = IsSuccess(_Data.isSuccess);

			EventMng.PushProcess(_Data.isSuccess, isSuccess);

			UIHeader.SharedInstance.isUpdate = false;
		}
		else
		{
			UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eMine);
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_BOM_MESSAGE_00");
		}
	}

	protected override void UpdateEvent()
	{
		switch( m_Step )
		{
		case EStep.eWait:
			StepWait();
			break;
		case EStep.eResult:
			{
				// A failed request moves the event to eError instead of showing any effect.
				if( EventMng.isError )
				{
					SetErrorStep();
				}
				else
				{
					StepResult();
				}
			}
			break;
		case EStep.eWndOpen:
			{
				 if( EventMng.isError )
				 {
					SetErrorStep();
				 }
				 else
				 {
					StepWndOpen();
				}
			}
			break;
		case EStep.eWaitWnd:
			StepWaitWnd();
			break;
		// eEnd lands in default, which calls SetFaseEnd on every update. eError does nothing, so
		// the event stays there.
		default:
			SetFaseEnd();
			break;
		case EStep.eError:
			break;
		}
	}

	private void SetErrorStep()
	{
		m_Step = EStep.eError;
		UIHeader.SharedInstance.isUpdate = true;
		UIMng.SetEnableFooter(true);
		MUIMine.DetachCollider();
	}

	public override void MissionSuccess(SceneMission scene)
	{
		UIMng.EventUIMng.Undisp();
		scene.SendMessage("RewardEventEnd");
		PSP2KeyInput.PopCurrentCursor();
	}

	public override void MissionFailed(SceneMission scene)
	{
		UIMng.EventUIMng.Undisp();
		scene.SendMessage("RewardEventEnd");
		PSP2KeyInput.PopCurrentCursor();
	}

	/// <summary>
	/// 結果を取る
	/// </summary>
	private bool IsSuccess(bool dir)
	{
		// false maps to the left side and true to the right, matching the blue and red buttons in
		// StepWait.
		if( dir == false )
		{
			return IsSuccess(MissionFloorArea.ENormalEventBombCorrect.eLeft);
		}
		else
		{
			return IsSuccess(MissionFloorArea.ENormalEventBombCorrect.eRight);
		}
	}

	private bool IsSuccess(MissionFloorArea.ENormalEventBombCorrect dir)
	{
		return Floor.NormalEvent_Bomb_Correct == dir;
	}

	private void StepWait()
	{
		UIHeader.SharedInstance.isUpdate = true;

		// Polls the tapped button each frame and returns without changing step until blue or red
		// is tapped. Example: with the correct side eLeft, tapping red gives SetEventResult(true),
		// isSuccess false and PushProcess(true, false).
		switch( UIMng.EventUIMng.TapBtn )
		{
		case MEventUIMng.EBtn.eMine_Blue:
			{
				isSuccess = IsSuccess(MissionFloorArea.ENormalEventBombCorrect.eLeft);
				_Data.SetEventResult(false);
			}
			break;
		case MEventUIMng.EBtn.eMine_Red:
			{
				isSuccess = IsSuccess(MissionFloorArea.ENormalEventBombCorrect.eRight);
				_Data.SetEventResult(true);
			}
			break;
		default:
			return;
		}

		SaveEvent();
		EventMng.PushProcess(_Data.isSuccess, isSuccess);
		UIHeader.SharedInstance.isUpdate = false;

		UIMng.WndMng.SysWnd.UnDisp();
		m_Step = EStep.eResult;

		if( isSuccess == false )
		{
			ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Mission_TrapFalse_();
		}
	}

	private void StepResult()
	{
		// Waits for the event UI tween. A correct choice plays the clear direction; a wrong one
		// shows the burn effect and bounces the camera over 0.5.
		if( UIMng.EventUIMng.isTweenEnd == false )
		{
			return;
		}
		if( isSuccess )
		{
			Scene.DirectionMng.EventClear();
		}
		else
		{
			UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eMine_Burn);
			Scene.FieldMng.FieldCtrl.CameraCtrl.SetFallBound(0.5f);
		}
		m_Step = EStep.eWndOpen;
	}

	private void StepWndOpen()
	{
		// 演出終了まで待つ
		if( Scene.DirectionMng.IsEnd() == false || UIMng.EventUIMng.isParticle )
		{
			return;
		}

		// 記録消去
		_Data.Reset();
		SaveEvent();

		UIMng.EventUIMng.Undisp();
		UIHeader.SharedInstance.isUpdate = true;

		// The success message is filled with GetDifExp and GetDifGp(false); the failure message
		// takes the fixed value 100.
		if( isSuccess )
		{
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_BOM_MESSAGE_01");
			UIMng.WndMng.SysWnd.Format(GameMng.Inst.MissionInfo.FloorMng.GetDifExp().ToString(), GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false).ToString(), string.Empty, string.Empty );
		}
		else
		{
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_BOM_MESSAGE_02");
			UIMng.WndMng.SysWnd.Format(100.ToString(), string.Empty, string.Empty, string.Empty );
		}
		m_Step = EStep.eWaitWnd;
	}

	private void SetReward(bool success)
	{
		if( success )
		{
			SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
			reward.Money = 0;
			Scene.RewardBranch(reward);
		}
	}

	private void StepWaitWnd()
	{
		// 向き直る
		if( Scene.FieldMng.isAngle )
		{
			return;
		}
		// 待ち
		if( UIMng.WndMng.SysWnd.IsDisp() == false || Scene.EffectMng.isAnim )
		{
			return;
		}
		// SetReward calls RewardBranch only on success, with a reward whose Money is 0.
		SetReward(isSuccess);

		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();
		m_Step = EStep.eEnd;
	}
}
