/*
 * Runs the same door and step flow as the plain battle room, but for rooms that play a mission
 * event. After the camera turn and fade, StepAppear opens an event stage instead of an enemy
 * encounter: the clear-event ID for clear-event rooms and the room event ID for all others. The
 * event ends when that stage closes. Init uses the same return, untried and tried cases as the
 * battle room. StepEvent and StepEventEnd handle an after-battle event chosen by SetBattleEvent,
 * and MissionSuccess also branches on the clear-event type.
 */
using ZALDENEX.Net;
using UnityEngine;

/// <summary>
/// ドアを選択した際に戦闘室であった場合.
/// </summary>
public class MEventDoorEventBattle : MEventBase {
	enum EStep {
		eWait,
		eWaitRot,
		eCheckEvent,
		eAppear,
		eAppearWait,
		eEvent,
		eEventEnd,
		eEnd,
	}

	#region Variable.

	/// <summary>
	/// Current step; Init assigns it directly, everything else goes through SetStep, and
	/// UpdateEvent dispatches on it each frame.
	/// </summary>
	EStep m_Step;

	/// <summary>
	/// False until StepEvent opens the after-battle stage; after that StepEvent only polls for the
	/// stage closing.
	/// </summary>
	bool m_bEvent;

	#endregion

	#region プロパティ.

	/// <param name="effect">Effect.</param>
	public MEventDoorEventBattle( MissionFloorArea area, MUIEffectMng effect, SceneMission scene ) : base( area ) {
		EffectMng = effect;
		Scene = scene;
		FieldMng = scene.FieldMng;
	}

	public MUIEffectMng EffectMng {
		get;
		private set;
	}

	public SceneMission Scene {
		get;
		private set;
	}

	MissionFieldMng FieldMng {
		get;
		set;
	}

	#endregion

	#region override.

	/// <summary>
	/// 開始.
	/// </summary>
	protected override void Init() {
		bool isLeft = false;
		switch (Floor.Room_Dir ) {
		case MissionFloorArea.ERoomDir.eLeft:
		case MissionFloorArea.ERoomDir.eLeftMark1:
		case MissionFloorArea.ERoomDir.eLeftMark2:
			isLeft = true;
			break;
		}

		RocMissionRoom room = Floor.RoomList[ 0 ];
		// Room state 2 or a remembered last floor counts as coming back from battle. The step is
		// set to eEnd before SetBattleEvent(true), so SetBattleEvent can still replace it with
		// eEvent.
		if (room.State == 2 || GameMng.Inst.MissionInfo.FloorMng.LastFloor != null) {
			EventMng.SetReturnedBattle();
			isSuccess = true;
            UIMng.SetEnableFooter( false, -1 );
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
			UIMng.Btn3DMng.SetEnable( false );
			SetStep( EStep.eEnd );
			SetBattleEvent(true);
			return;
		}
		// Count 0 means the room has not been tried, so only the door is offered.
		if (room.Count == 0) {
			// ラスト戦もしてない.
			m_Step = EStep.eWait;
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			return;
		}
        UIMng.SetEnableFooter( false, -1 );
		// A remembered battle floor costs the player 5 energy and opens the lose window with an
		// empty callback.
		if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null ) {
			SceneMission.MissionReward rew = new SceneMission.MissionReward();
			rew.Energy = 5;
			Scene.SendMessage( "RewardSubPlayerEnergy", rew );

			MEWndLose.Open( Floor, delegate() {
			} );
		}
		// Here the backup is cleared for every tried room, whether or not a battle floor was
		// remembered.
		ClearnBackupBattleFloor();
		GameMng.Inst.MissionInfo.isBattle = false;
		m_Step = EStep.eWait;
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
		// SetBattleEvent(false) can still move to eEvent for the eAfterBattle and eAfterBattleLose
		// event types.
		SetBattleEvent( false );
	}

	/// <summary>
	/// イベント更新.
	/// </summary>
	protected override void UpdateEvent() {
		if ( IsFadeEnd() == false ) {return;}
		switch (m_Step) {
		case EStep.eWait:
			StepWait();
			break;
		case EStep.eWaitRot:
			// On an error flag, header and footer updates that StepWait switched off are turned
			// back on, and the step returns to eWait.
			if (EventMng.isError) {
				UIHeader.SharedInstance.isUpdate = true;
				UIFooter.SharedInstance.isUpdate = true;
				UIMng.Btn3DMng.ResetSelect();
				SetStep( EStep.eWait );
			} else {
				StepWaitRotationAnim();
			}
			break;
		case EStep.eCheckEvent:
			StepCheckEvent();
			break;
		case EStep.eAppear:
			StepAppear();
			break;
		case EStep.eAppearWait:
			StepAppearWait();
			break;
		case EStep.eEvent:
			StepEvent();
			break;
		case EStep.eEventEnd:
			StepEventEnd();
			break;
		case EStep.eEnd:
			SetFaseEnd();
			break;
		}
	}

	/// <summary>
	/// If the battle has not returned yet, it asks the scene to jump to battle. For clear-event
	/// rooms, only the eEventBattle type checks the clear state; the battle and event types go
	/// straight to room end. Any other room type sends nothing but still resets the mission battle.
	/// </summary>
	public override void MissionSuccess( SceneMission scene ) {
		// ミッションから戻されていないかチェック.
		if (!EventMng.IsReturnedBattle()) {
			scene.SendMessage( "RewardJumpSceneBattle", new SceneMission.MissionReward() );
			return;
		}
		UIMng.SetEnableFooter( true, -1 );
		switch ( Floor.Room_Type ) {
		case MissionFloorArea.ERoomType.eEventBattle:
			// ミッションから戻ったら.
			if ( EventMng.IsClearBattleInRoom( Floor ) ) {
				scene.SendMessage( "RewardLastEventSuccess" );
			} else {
                scene.SendMessage( "RewardRoomEventEnd" );
			}
			break;
		case MissionFloorArea.ERoomType.eClearEvent:
			// クリア条件強制イベント有り.
			switch ( Floor.Room_ClearEvent_Type ) {
			// 戦闘.
			case MissionFloorArea.ERoomClearEventType.eBattle:
			case MissionFloorArea.ERoomClearEventType.eEvent:
				// 次のフロアへ.
				scene.SendMessage( "RewardRoomEventEnd" );
				break;
			// ミッション.
			case MissionFloorArea.ERoomClearEventType.eEventBattle:
                if (EventMng.IsClearRoomEvent ( Floor ) ) {
					scene.SendMessage( "RewardLastEventSuccess" );
				} else {
                    scene.SendMessage( "RewardRoomEventEnd" );
				}
				break;
			}
			break;
		}
		EventMng.ResetMissionBattle ();
	}

	public override void MissionFailed(SceneMission scene) {
		scene.SendMessage( "RewardRoomThrough" );
	}

	#endregion

	#region Method.

	void SetStep( EStep step ) {
		m_Step = step;
	}

	/// <param name="bWin">戻ってきてフラグ有り?</param>
	void SetBattleEvent( bool bWin ) {
		// Does nothing without a remembered battle floor. Otherwise the enemy event type and bWin
		// decide whether to jump to eEvent; for example, eAfterBattleWin with bWin false leaves
		// the step unchanged.
		if ( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor == null ) {
			return;
		}
		switch ( Floor.Room_Battle_EnemyEventType ) {
		// 戦闘後にイベント表示.
		case MissionFloorArea.ERoomEnemyEvent.eAfterBattle:
			UIMng.RoomBGMng.DispArea();
			SetStep( EStep.eEvent );
			UIMng.Btn3DMng.SetEnable( false );
			break;
		// 負けた後にイベント表示.
		case MissionFloorArea.ERoomEnemyEvent.eAfterBattleLose:
			if ( bWin == false ) {
				UIMng.RoomBGMng.DispArea();
				SetStep( EStep.eEvent );
				UIMng.Btn3DMng.SetEnable( false );
			}
			break;
		// 勝った後にイベント表示.
		case MissionFloorArea.ERoomEnemyEvent.eAfterBattleWin:
			if ( bWin ) {
				UIMng.RoomBGMng.DispArea();
				SetStep( EStep.eEvent );
				UIMng.Btn3DMng.SetEnable( false );
			}
			break;
		// なし.
		case MissionFloorArea.ERoomEnemyEvent.eNone:
		default:
			// イベント表示なし.
			break;
		}
	}

	/// <summary>
	/// Waitの更新.
	/// </summary>
	void StepWait() {
        UIMng.SetEnableFooter( true, -1 );
		// eMax means no button was pressed this frame, so the step keeps waiting.
		if ( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {return;}
		isSuccess = (UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk);
		if ( isSuccess ) {
			SetStep( EStep.eWaitRot );
			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;

            // ミッション遷移の場合には情報をバックアップ.
            EventMng.PushRoom();
		} else {
			// Without enough HP to walk, the recovery prompt opens and Init rebuilds the door
			// buttons.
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

	void StepWaitRotationAnim() {
		// Turns the camera toward the chosen door over one second, then fades out so that
		// StepCheckEvent waits for the dark screen.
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
		FadeOut( 1.0f );
		SetStep( EStep.eCheckEvent );
	}

	void StepCheckEvent() {
		// Unlike the battle room, this plays no enemy animation or sound; it only shows the area,
		// resets the camera and fades in.
		UIMng.RoomBGMng.DispArea();
		FieldMng.CameraCtrl.SetDefaultAngle();
		FadeIn( 1.0f );
		SetStep( EStep.eAppear );
		SetBackupFloor();
	}

	/// <summary>
	/// 登場中.
	/// </summary>
	void StepAppear() {
		// Waits for the fade-in before opening the event stage.
		if ( IsFadeEnd() == false ) {return;}

		switch ( Floor.Room_Type ) {
		case MissionFloorArea.ERoomType.eClearEvent:
			// クリア条件ミッション.
			UIMng.EventStage.Open( Floor.Room_ClearEvent_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			break;
		default:
			// ミッションイベント.
			UIMng.EventStage.Open( Floor.Room_Event_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			break;
		}
		// Formats the hunt fever text after the stage has opened, and moves to eAppearWait in the
		// same call, so the stage opens once.
		SetFormatTextHuntFever();
		SetStep( EStep.eAppearWait );
	}

	/// <summary>
	/// 登場中.
	/// </summary>
	void StepAppearWait() {
		// When the stage closes, the EventClose callback ends the event without another fade.
		if ( UIMng.EventStage.IsClose() ) {
			EventClose( delegate() {
				SetStep( EStep.eEnd );
			});
		}
	}

	void StepEvent() {
		// The first call opens the after-battle event stage, and later calls wait for it to close.
		if ( m_bEvent == false ) {
			UIMng.EventStage.Open( Floor.Room_Battle_EnemyEventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			m_bEvent = true;
		} else {
			if ( UIMng.EventStage.IsClose() ) {
				EventClose( delegate() {
					FadeOut( 1.0f );
					SetStep( EStep.eEventEnd );
				});
			}
		}
	}

	void StepEventEnd() {
		FadeIn( 1.0f );
		UIMng.RoomBGMng.Undisp();

        ClearnBackupBattleFloor();

		// A won card battle ends the event here. Otherwise the mission clear state decides between
		// success and offering the door again.
		if ( GameMng.Inst.CurrentCardBattleWin ) {
			// コンテニューがあるのでここまで終わり.
			SetStep( EStep.eEnd );
		} else {
			bool isLeft = false;
			switch ( Floor.Room_Dir ) {
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				isLeft = true;
				break;
			}
			// As in the battle room: when the event is clear the room ends as success, and when it
			// is not clear the door is offered again so the room can be tried again.
			if ( IsEventClear () ) {
				isSuccess = true;
				EventMng.SetReturnedBattle();
                UIMng.SetEnableFooter( false, -1 );
				UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
				UIMng.Btn3DMng.SetEnable( false );
				SetStep( EStep.eEnd );
			} else {
				SetStep( EStep.eWait );
				UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			}
		}
	}

	/// <summary>
	/// The clear state comes from the floor manager's mission state, not from this room's records.
	/// </summary>
	bool IsEventClear() {
		return ( GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear() );
	}
	#endregion
}
