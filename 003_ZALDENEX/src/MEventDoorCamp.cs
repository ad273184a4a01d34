/*
 * Runs a room reached through a door that leads to a camp or a shortcut, as a step machine that
 * UpdateEvent advances once per frame after each fade ends. Init only sets the door buttons, so
 * every run starts at eWait. Once a door is chosen, the camera turns and the screen fades out. A
 * shortcut room then ends, while a camp room shows its UI, a system message, a short fade and a
 * confirmation window whose enter callback leads to eEnd.
 */
using UnityEngine;
using ZALDENEX.Net;

public class MEventDoorCamp : MEventBase {
	enum EStep {
		eWait,
		eConnect,
		eCheckEvent,
		eRoom_Camp,
		eRoom_Fade,
		eRoom_FadeAwake,
		eRoom_CampWait,
		eRoom_CampAgree,
		eRoom_CampEnd,
		eEnd,
	}

	#region Variable

	/// <summary>
	/// Init never assigns this, so it starts at eWait, the first enum value.
	/// </summary>
	EStep m_Step;

	#endregion

	#region プロパティ.

	/// <summary>
	/// Initializes a new instance of the <see cref="MEventDoorCamp"/> class.
	/// </summary>
	public MEventDoorCamp( MissionFloorArea area, MissionFieldMng fieldMng ) : base( area ) {
		FieldMng = fieldMng;
	}

	MissionFieldMng FieldMng {
		get;
		set;
	}

	#endregion

	#region Override

	/// <summary>
	/// 開始.
	/// </summary>
	protected override void Init() {
		// A finished room shows no door buttons.
		if ( Floor.IsRoomDone == true ) {
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
		} else {
			bool isLeft = false;
			switch ( Floor.Room_Dir ) {
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				isLeft = true;
				break;
			}
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
		}
	}

	/// <summary>
	/// イベント更新.
	/// </summary>
	protected override void UpdateEvent() {
		if ( IsFadeEnd() == false ) {return;}
		switch ( m_Step ) {
		case EStep.eWait:
			Wait();
			break;
		case EStep.eConnect:
			// On an error flag from EventMng, header updates are turned back on and the step
			// returns to eWait with the selection reset.
			if ( EventMng.isError ) {
				// 失敗していた場合.
				UIHeader.SharedInstance.isUpdate = true;
				SetStep( EStep.eWait );
				UIMng.Btn3DMng.ResetSelect();
			} else {
				WaitConnect();
			}
			break;
		case EStep.eCheckEvent:
			CheckEvent();
			break;
		case EStep.eRoom_Camp:
			RoomCamp();
			break;
		case EStep.eRoom_Fade:
			RoomCampFade();
			break;
		case EStep.eRoom_FadeAwake:
			RoomCampFadeAwake();
			break;
		case EStep.eRoom_CampWait:
			RoomCampWait();
			break;
		// The step stays idle; only the confirmation window's DidEnter callback from RoomCampWait
		// moves it on.
		case EStep.eRoom_CampAgree:
			break;
		case EStep.eRoom_CampEnd:
			RoomCampEnd();
			break;
		case EStep.eEnd:
		// eEnd and any unlisted value both end the phase.
		default:
			SetFaseEnd();
			break;
		}
	}

	/// <summary>
	/// Success sends the room-end message and failure sends room-through, with no other checks.
	/// </summary>
	public override void MissionSuccess(SceneMission scene) {
		scene.SendMessage( "RewardRoomEventEnd" );
	}

	public override void MissionFailed(SceneMission scene) {
		scene.SendMessage( "RewardRoomThrough" );
	}

	#endregion

	#region Method

	void Wait() {
        UIMng.SetEnableFooter( true, -1 );
		// eMax means no button was pressed this frame.
		if ( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {return;}
		isSuccess = (UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk);
		if ( isSuccess ) {
			UIHeader.SharedInstance.isUpdate = false;
			// ドア or 階段
			SetStep( EStep.eConnect );
            // ミッション遷移の場合には情報をバックアップ.
            EventMng.PushRoom();
		} else {
			// Without enough HP to walk, the recovery prompt opens and Init rebuilds the door
			// buttons, so the event stays in eWait.
			if ( IsWalkHP() == false ) {
				UIHeader.SharedInstance.DidTapRecover();
				UIMng.Btn3DMng.SetEnable( false );
				Init();
				return;
			}
			// 出ない.
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			UIMng.Btn3DMng.SetEnable( false );
			UIMng.SetEnableFooter( false, -1 );
			SetStep( EStep.eEnd );
		}
	}

	void WaitConnect() {
		switch ( UIMng.Btn3DMng.PressBtn ) {
		case MUI3DBtnMng.EBtnType.eDoorL:
			FieldMng.CameraCtrl.SetAngleL( 1.0f );
			break;
		case MUI3DBtnMng.EBtnType.eDoorR:
			FieldMng.CameraCtrl.SetAngleR( 1.0f );
			break;
		}
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.SetEnableFooter( false, -1 );
		// The fade-out delays CheckEvent until the screen is dark.
		FadeOut( 1.0f );
		SetStep( EStep.eCheckEvent );
	}

	void CheckEvent() {
		FieldMng.CameraCtrl.SetDefaultAngle();
		// A shortcut room ends at once. Camp and any other room type show the camp area and UI.
		switch ( Floor.Room_Type ) {
		// ショートカット.
		case MissionFloorArea.ERoomType.eShortCut:
			SetStep( EStep.eEnd );
			break;
		case MissionFloorArea.ERoomType.eCamp:
		default:
			UIMng.RoomBGMng.DispArea();
			UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eCamp, true );
			SetStep( EStep.eRoom_Camp );
			break;
		}
		FadeIn( 1.0f );
	}

	void RoomCamp() {
		UIMng.WndMng.SysWnd.Disp( "MISSION_ROOMEVENT_CAMP_MESSAGE_00", true );
		SetStep( EStep.eRoom_Fade );
	}

	void RoomCampFade() {
		// Fades only once SysWnd.IsDisp reports true, so the message is on screen before the
		// 0.5-second fade starts.
		if ( UIMng.WndMng.SysWnd.IsDisp() == false ) {return;}
		FadeOut( 0.5f );
		SetStep( EStep.eRoom_FadeAwake );
	}

	void RoomCampFadeAwake() {
		UIHeader.SharedInstance.isUpdate = true;
		FadeIn( 0.5f );
		SetStep( EStep.eRoom_CampWait );
	}

	void RoomCampWait() {
		// ユーザの許可まち.
		MUIWnd wnd = MUIWnd.Open( Localization.Localize( "MISSION_ROOMEVENT_CAMP_MESSAGE_01" ) );
		wnd.DidEnter = delegate() {
			wnd.Dispose();
			FadeOut( 1.0f );
			SetStep( EStep.eRoom_CampEnd );
		};
        UIHeader.SharedInstance.isUpdate = true;
		UIFooter.SharedInstance.isUpdate = true;
		SetStep( EStep.eRoom_CampAgree );
	}

	void RoomCampEnd() {
		// Hides the camp UI and background behind the fade-out from the DidEnter callback, then
		// fades in and ends.
		UIMng.EventUIMng.Undisp();
		UIMng.RoomBGMng.Undisp();
		FadeIn( 1.0f );
		SetStep( EStep.eEnd );
	}

	void SetStep( EStep step ) {
		m_Step = step;
	}

	#endregion
}
