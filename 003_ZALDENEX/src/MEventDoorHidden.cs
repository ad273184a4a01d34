/*
 * Runs the event for a door the player did not find, as a step machine that UpdateEvent advances
 * by one step per call once any fade has ended. The player either examines a door or walks on.
 * Examining pushes a room request, turns the camera toward the chosen door, fades out and back in,
 * and shows a byway message. Walking on ends the event after an HP check. isSuccess records which
 * choice was made, and MissionFailed passes the room-through reward to the scene by message.
 */
using UnityEngine;


	/// <summary>
	/// 発見できなかった扉のイベント
	/// </summary>
	public class MEventDoorHidden : MEventBase
	{
		// ステップ
		private enum EStep
		{
			eWait,		// 入力待ち
			eConnect,	// 通信待ち
			eCheckEvent,// 抜け道チェック
			eDialog,	// メッセージ
			eEnd,		// 終了
		}

		/// <summary>
		/// Starts at eWait, the enum's zero value, because Init never sets it.
		/// </summary>
		private MEventDoorHidden.EStep	m_Step;
		private bool					m_bOpenDialog;


		public MEventDoorHidden( MissionFloorArea area, MissionFieldMng fieldMng ) : base( area ){
			this.FieldMng = fieldMng;
		}
		private MissionFieldMng FieldMng {
			get; set;
		}

		protected override void Init (){
			// A done room gets no buttons. Otherwise one door button is shown, facing left for any
			// of the three left directions and right for every other direction.
			if( this.Floor.IsRoomDone ){
				//　ふさがれているドアならボタンを非表示
				this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
			}
			else {
				bool	isL = false;
				switch( this.Floor.Room_Dir ){
				case MissionFloorArea.ERoomDir.eLeft:
				case MissionFloorArea.ERoomDir.eLeftMark1:
				case MissionFloorArea.ERoomDir.eLeftMark2:
					isL = true;
					break;
				}
				this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, (isL)? MUI3DBtnMng.EDir.eDoorL: MUI3DBtnMng.EDir.eDoorR, GetBtnOptionFromFloor() );
			}
		}

		protected override void UpdateEvent (){
			if( !IsFadeEnd() ){
				return;
			}
			switch( m_Step ){
			case EStep.eWait:	StepWait();		break;
			// On a push error the step returns to eWait and the button choice is cleared, so a
			// fresh press is needed. Otherwise the camera rotation starts in this same call.
			case EStep.eConnect: if( EventMng.isError ){ SetStep( EStep.eWait ); this.UIMng.Btn3DMng.ResetSelect(); }else{ SetRotationAnim(); } break;
			case EStep.eCheckEvent: StepCheckEvent();		break;
			case EStep.eDialog: StepDialog();		break;
			case EStep.eEnd:	default: SetFaseEnd(); break;
			}
		}

		public override void MissionSuccess( SceneMission scene ){
		}
		public override void MissionFailed( SceneMission scene ){
			scene.SendMessage( "RewardRoomThrough" );
		}


		/// <summary>
		/// 入力待ち
		/// </summary>
		private void StepWait(){
			this.UIMng.SetEnableFooter( true );

			MUI3DBtnMng.EBtnType	btnType = this.UIMng.Btn3DMng.PressBtn;
			// eMax means no button has been pressed yet, so the step keeps waiting.
			if( btnType == MUI3DBtnMng.EBtnType.eMax ){
				return;
			}
			
			// 扉を調べた場合
			this.isSuccess = (btnType != MUI3DBtnMng.EBtnType.eWalk);
			if( this.isSuccess ){
				SetStep( EStep.eConnect );
				EventMng.PushRoom();
			}
			else {
				// Without enough HP to walk, recovery is offered, the buttons are locked, Init
				// redraws them, and the step stays at eWait.
				if( !IsWalkHP() ){
					UIHeader.SharedInstance.DidTapRecover();
					
					// ボタンを押せなくする
					this.UIMng.Btn3DMng.SetEnable( false );
					Init();
					return;
				}
				// 次の部屋へ
				this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
				this.UIMng.Btn3DMng.SetEnable( false );
				this.UIMng.SetEnableFooter( false );
				SetStep( EStep.eEnd );
			}
		}
		private void SetRotationAnim(){
			switch( this.UIMng.Btn3DMng.PressBtn ){
			case MUI3DBtnMng.EBtnType.eDoorL:	FieldMng.CameraCtrl.SetAngleL( 1.0f );	break;
			case MUI3DBtnMng.EBtnType.eDoorR:	FieldMng.CameraCtrl.SetAngleR( 1.0f );	break;
			}

			this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
			this.UIMng.Btn3DMng.SetEnable( false );
			this.UIMng.SetEnableFooter( false );
			FadeOut( 1.0f );
			SetStep( EStep.eCheckEvent );
		}

		// 回転チェック
		private void StepCheckEvent(){
			// The camera turned left or right in SetRotationAnim; it is reset here while the
			// screen is faded out, and the byway's message follows.
			FieldMng.CameraCtrl.SetDefaultAngle();
			FadeIn( 1.0f );
			SetStep( EStep.eDialog );
		}

		private void StepDialog(){
			// The message opens on the first call only; later calls move to eEnd once
			// SysWnd.IsDisp() returns true.
			if( !m_bOpenDialog ){
				this.UIMng.WndMng.SysWnd.Disp( "MISSION_ROOMEVENT_BYWAY_MESSAGE_00", true );
				
				m_bOpenDialog = true;
				return;
			}
			if( this.UIMng.WndMng.SysWnd.IsDisp() ){
				SetStep( EStep.eEnd );
			}
		}
		private void SetStep( EStep step ){
			m_Step = step;
		}
	}
