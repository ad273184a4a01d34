/*
 * Runs a pitfall event as a timing game: a slider animates until the player taps or presses
 * Triangle, and the stopped slider decides success. The result is saved in _Data and sent through
 * PushProcess. Once the request has finished, fades and camera moves play either a slow walk with
 * the clear direction or a fall, followed by a result window. Every step waits for any running
 * fade to end. When _Data.isConnect is set, Init resumes at eWaitSelect with the saved result.
 */
using UnityEngine;

public class MEventNHole : MEventBase
{
	private enum ELastStep : int
	{
		eInit = 0,
		eDisp,
		eWait,
		eEnd,
	}

	private enum EStep : int
	{
		eWait = 0,
		eGame,
		eWaitSelect,
		eFadeS,
		eSuccessDir,
		eResult,
		eFadeF,
		eResultF,
		eResultFWnd,
		eEnd,
		eError,
	}

	/// <summary>
	/// Success path: eWait, eGame, eWaitSelect, eFadeS, eSuccessDir, eResult, eEnd. Failure path:
	/// eWaitSelect, eFadeF, eResultF, eResultFWnd, eEnd. StepWait uses ++m_Step, so eGame must
	/// follow eWait.
	/// </summary>
	private MEventNHole.EStep m_Step = EStep.eWait;

	public MEventNHole(MissionFloorArea area, SceneMission scene) : base(area)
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

		if( _Data.isConnect )
		{
			// Unlike the bomb event, _Data.isSuccess here stores the outcome itself, so it is used
			// directly.
			isSuccess = _Data.isSuccess;

			EventMng.PushProcess(false, isSuccess);
			m_Step = EStep.eWaitSelect;
		}
		else
		{
			UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eFall);
			UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_PITFALL_MESSAGE_00");
		}
	}
	
	protected override void UpdateEvent()
	{
		// No step runs while a fade is in progress. This also holds eFadeS and eFadeF until the
		// fade-out started in eWaitSelect has finished.
		if( IsFadeEnd() == false )
		{
			return;
		}
		switch( m_Step )
		{
		case EStep.eWait:
			StepWait();
			break;
		case EStep.eGame:
			StepGame();
			break;
		case EStep.eWaitSelect:
			{
				// Waits for the slider to hide before acting on the request result; a null slider
				// counts as hidden.
				if( UIMng.EventUIMng.FallSlider != null && UIMng.EventUIMng.FallSlider.isHide == false )
				{
					break;
				}
				if( EventMng.isError )
				{
					MUIFall.DetachCollider();
					UIMng.SetEnableFooter(true);
					UIHeader.SharedInstance.isUpdate = true;
					m_Step = EStep.eError;
				}
				else
				{
					// レコード消す
					_Data.Reset();
					SaveEvent();
					AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1011, false, false);
		
					if( isSuccess )
					{
						// Both paths fade out over 1.0. Success walks the camera slowly; failure
						// moves it down over FADE_TIME_FAST.
						FadeOut(1.0f);
						Scene.FieldMng.FieldCtrl.CameraCtrl.SetWalkSlow(1.0f);
						m_Step = EStep.eFadeS;
					}
					else
					{
						FadeOut(1.0f);
						Scene.FieldMng.FieldCtrl.CameraCtrl.SetMoveDown(FADE_TIME_FAST);
						m_Step = EStep.eFadeF;
					}
				}
			}
			break;
		case EStep.eFadeS:
			StepFadeSuccess();
			break;
		case EStep.eSuccessDir:
			StepSuccessDir();
			break;
		case EStep.eResult:
			StepResult();
			break;
		case EStep.eFadeF:
			StepFadeFailed();
			break;
		case EStep.eResultF:
			StepFailedResult();
			break;
		case EStep.eResultFWnd:
			if( UIMng.WndMng.SysWnd.IsDisp() == false )
			{
				break;
			}
			m_Step = EStep.eEnd;
			break;
		// eEnd turns header updates back on and calls SetFaseEnd on every update. eError does
		// nothing, so the event stays there after a failed request.
		default:
			UIHeader.SharedInstance.isUpdate = true;
			SetFaseEnd();
			break;
		case EStep.eError:
			break;
		}
	}

	public override void MissionSuccess(SceneMission scene)
	{
		// Both outcomes call RewardBranch with a zero-money reward; only success also hides the
		// event UI and sends RewardEventEnd.
		SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
		reward.Money = 0;
		Scene.RewardBranch(reward);
		UIMng.EventUIMng.Undisp();
		scene.SendMessage("RewardEventEnd");
		PSP2KeyInput.PopCurrentCursor();
	}

	public override void MissionFailed(SceneMission scene)
	{
		SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
		reward.Money = 0;
		Scene.RewardBranch(reward);
		PSP2KeyInput.PopCurrentCursor();
	}

	private void StepWait()
	{
		if( UIMng.WndMng.SysWnd.IsDisp() == false )
		{
			return;
		}
		UIMng.EventUIMng.FallSlider.AnimStart();
		++m_Step;
	}

	private void StepGame()
	{
		// The slider keeps running until a tap or the Triangle button arrives.
		if( AppMng.Inst.InputMng.IsDown() == false && PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.Triangle) == false )
		{
			return;
		}
		UIHeader.SharedInstance.isUpdate = false;
		UIMng.EventUIMng.FallSlider.StopAnim();
		isSuccess = UIMng.EventUIMng.FallSlider.IsSuccess();

		_Data.SetEventResult(isSuccess);
		SaveEvent();

		EventMng.PushProcess(false, isSuccess);
		m_Step = EStep.eWaitSelect;

		if( isSuccess == false )
		{
			ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Mission_TrapFalse_();
		}
	}

	private void StepFadeSuccess()
	{
		if( IsFadeEnd() == false )
		{
			return;
		}
		UIMng.EventUIMng.Undisp();
		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();
		// Fades back in fast and starts the clear direction. StepSuccessDir waits for that
		// direction to end before showing the message with the exp and gp differences.
		FadeIn(FADE_TIME_FAST);

		Scene.DirectionMng.EventClear();
		m_Step = EStep.eSuccessDir;
		AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1012, false, false);
	}

	private void StepSuccessDir()
	{
		if( Scene.DirectionMng.IsEnd() == false )
		{
			return;
		}
		m_Step = EStep.eResult;

		UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_PITFALL_MESSAGE_02");
		UIMng.WndMng.SysWnd.Format(GameMng.Inst.MissionInfo.FloorMng.GetDifExp().ToString(), GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false).ToString(), string.Empty, string.Empty);
	}

	private void StepResult()
	{
		if( IsFadeEnd() == false )
		{
			return;
		}
		// 待ち
		if( UIMng.WndMng.SysWnd.IsDisp() == false || Scene.EffectMng.isAnim )
		{
			return;
		}

		m_Step = EStep.eEnd;
	}

	private void StepFadeFailed()
	{
		if( IsFadeEnd() == false )
		{
			return;
		}
		UIMng.EventUIMng.Undisp();
		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();
		// Fades in over 0.5 while the camera bounces; StepFailedResult then waits for the field to
		// stop turning before showing the message built from GetDifGp(true).
		FadeIn(0.5f);
		Scene.FieldMng.FieldCtrl.CameraCtrl.SetFallBound(0.5f);
		AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1013, false, false);
		m_Step = EStep.eResultF;
	}

	private void StepFailedResult()
	{
		if( Scene.FieldMng.isAngle )
		{
			return;
		}
		Scene.FieldMng.FieldCtrl.CameraCtrl.ResetTransform();

		UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_PITFALL_MESSAGE_01");
		UIMng.WndMng.SysWnd.Format(GameMng.Inst.MissionInfo.FloorMng.GetDifGp(true).ToString(), string.Empty, string.Empty, string.Empty );
		m_Step = EStep.eResultFWnd;
	}
}
