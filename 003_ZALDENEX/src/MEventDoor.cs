/// <summary>
/// Runs a door floor event in which the player either enters a side room or walks past it. Init
/// places the door button on the left or right from Room_Dir unless the room is done, and
/// UpdateEvent steps through m_Step: entering turns the camera and fades out, CheckEvent chooses by
/// Room_Type whether to show a room event stage, and that stage is awaited and closed with fades
/// before SetFaseEnd. Walking past ends at once if HP covers the move cost. MissionSuccess and
/// MissionFailed then send the matching reward message to the scene.
/// </summary>
public class MEventDoor : MEventBase
{
	private enum EStep
	{
		eWait = 0,		//!< 待機
		eWaitRot,
		eCheckEvent,
		eRoom_Event,
		eRoom_Event_Close,
		eEnd,			//!< 終了
	}
	
	private EStep		m_Step;
	/// <summary>
	/// True from InitRoomEvent until the first RoomEvent call after the fade in, so the stage is
	/// opened once.
	/// </summary>
	private bool		m_bEvent;

	public	MEventDoor( MissionFloorArea area, MissionFieldMng fieldMng )
		: base( area )
	{
		FieldMng = fieldMng;
	}

	private MissionFieldMng FieldMng { get; set; }
	
	protected override void Init()
	{
		// Once the room is done the buttons are cleared and no door is offered.
		if ( Floor.IsRoomDone ) {
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			return;
		}

		bool left = false;
		// Only the three left variants put the door on the left; every other direction uses the
		// right.
		switch( Floor.Room_Dir ) {
		case MissionFloorArea.ERoomDir.eLeft:
		case MissionFloorArea.ERoomDir.eLeftMark1:
		case MissionFloorArea.ERoomDir.eLeftMark2:
			left = true;
			break;
		}

		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, left ? MUI3DBtnMng.EDir.eLeft : MUI3DBtnMng.EDir.eRight, GetBtnOptionFromFloor() );
	}

	protected override void UpdateEvent()
	{
		switch ( m_Step ) {
		case EStep.eWait:
			Wait();
			break;

		case EStep.eWaitRot:
			// An error from EventMng after PushRoom resets the selection and returns to eWait
			// instead of turning the camera.
			if ( EventMng.isError == true ) {
				UIMng.Btn3DMng.ResetSelect();
				SetStep( EStep.eWait );
			} else {
				WaitRotationAnim();
			}
			break;

		case EStep.eCheckEvent:
			CheckEvent();
			break;

		case EStep.eRoom_Event:
			RoomEvent();
			break;

		case EStep.eRoom_Event_Close:
			RoomEventClose();
			break;

		case EStep.eEnd:
		default:
			SetFaseEnd();
			break;
		}
	}

	/// <summary>
	/// ミッションの成功
	/// </summary>
	public override void MissionSuccess( SceneMission scene )
	{
		switch ( Floor.Room_Type ) {
		case MissionFloorArea.ERoomType.eClearEvent:
			if ( Floor.Room_ClearEvent_Type == MissionFloorArea.ERoomClearEventType.eEvent ) {
				// Only a clear-event room whose clear type is eEvent and which EventMng reports as
				// cleared sends RewardLastEventSuccess; every other case falls through to
				// RewardRoomEventEnd.
				if ( EventMng.IsClearRoomEvent( Floor ) ) {
					scene.SendMessage( "RewardLastEventSuccess" );
					return;
				}
			}
			break;

		case MissionFloorArea.ERoomType.eEvent:
		case MissionFloorArea.ERoomType.eCamp:
		case MissionFloorArea.ERoomType.eShortCut:
			break;
		}

		scene.SendMessage( "RewardRoomEventEnd" );
	}

	public override void MissionFailed( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomThrough" );
	}
	
	private void Wait()
	{
		UIMng.SetEnableFooter( true );

		if ( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {
			return;
		}
		// Any pressed button other than walk counts as entering the room.
		isSuccess = ( UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk );

		if ( isSuccess ) {
			EventMng.PushRoom();
			SetStep( EStep.eWaitRot );
		} else {
			if ( IsWalkHP() == false ) {
				UIHeader.SharedInstance.DidTapRecover();
				UIMng.Btn3DMng.SetEnable( false );
				// Init re-arms the door buttons that were just disabled, so the player can choose
				// again.
				Init();
				return;
			}

			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			UIMng.Btn3DMng.SetEnable( false );
			UIMng.SetEnableFooter( false );
			SetStep( EStep.eEnd );
		}
	}
	
	private void WaitRotationAnim()
	{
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
		UIMng.SetEnableFooter( false );

		// The fade out must end before CheckEvent reads Room_Type and swaps the view.
		FadeOut( FADE_TIME_SLOW );
		SetStep( EStep.eCheckEvent );
	}
	
	private void CheckEvent()
	{
		if ( IsFadeEnd() == false ) {
			return;
		}

		FieldMng.CameraCtrl.SetDefaultAngle();

		// Only eEvent and eClearEvent show a room event; camps and every other type end the event.
		switch ( Floor.Room_Type ) {
		default:
			SetStep( EStep.eEnd );
			break;
			
		case MissionFloorArea.ERoomType.eEvent:
			InitRoomEvent();
			SetStep( EStep.eRoom_Event );
			break;
			
		case MissionFloorArea.ERoomType.eCamp:
			SetStep( EStep.eEnd );
			break;

		case MissionFloorArea.ERoomType.eClearEvent:
			InitRoomEvent();
			SetStep( EStep.eRoom_Event );
			break;
		}

		// The fade in runs on every path, including those that end straight away.
		FadeIn( FADE_TIME_SLOW );
	}
	
	private void RoomEvent()
	{
		if ( IsFadeEnd() == false ) {
			return;
		}

		if ( m_bEvent == true ) {
			if ( Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent ) {
				// A clear-event room opens its clear-event id, any other room its event id; the
				// stage closes in auto mode.
				UIMng.EventStage.Open( Floor.Room_ClearEvent_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			} else {
				UIMng.EventStage.Open( Floor.Room_Event_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			}

			SetFormatTextHuntFever();
			m_bEvent = false;
		} else {
			if ( UIMng.EventStage.IsClose() == false ) {
				return;
			}
			
			// EventClose runs the callback before returning, so the step change and fade out
			// happen in this frame.
			EventClose( delegate(){
				SetStep( EStep.eRoom_Event_Close );	
				FadeOut( FADE_TIME_SLOW );
			});
		}
	}

	private void RoomEventClose()
	{
		if ( IsFadeEnd() == false ) {
			return;
		}

		// The room background is hidden while the screen is faded out, then the view fades back
		// in.
		UIMng.RoomBGMng.Undisp();
		FadeIn( FADE_TIME_SLOW );
		SetStep( EStep.eEnd );
	}

	private void SetStep( EStep step )
	{
		m_Step = step;
	}
	
	private void InitRoomEvent()
	{
		UIMng.RoomBGMng.DispArea();
		m_bEvent = true;
	}
}
