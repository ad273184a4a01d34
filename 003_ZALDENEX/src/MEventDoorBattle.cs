/*
 * Runs a room reached through a door that leads to a battle, as a step machine that UpdateEvent
 * advances once per frame. Init reads the first room record and the floor manager to pick a start.
 * A room returning from battle ends at once and may queue an after-battle event. An untried room
 * offers the door button. A tried room costs energy and shows the lose window before offering the
 * door again. Once a door is chosen, the steps turn the camera, fade, play the enemy encounter and
 * wait for a skip, and MissionSuccess and MissionFailed pick the reward message sent to the scene.
 */
using ZALDENEX.Net;
using UnityEngine;

public class MEventDoorBattle : MEventBase {
	enum EStep {
		eWait,
		eWaitRot,
		eCheckEvent,
		eAppear,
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
	/// False until StepEvent opens the event stage; after that StepEvent only polls for the stage
	/// closing, so the stage opens once per instance.
	/// </summary>
	bool m_bEvent;

	/// <summary>
	/// Copied from Floor.IsWeakRoom on the door-offering paths of Init; StepCheckEvent uses it to
	/// show the weak-battle event UI.
	/// </summary>
	bool m_isWeak;

	/// <summary>
	/// Set when eWaitRot pushes the key cursor, so eEnd pops it exactly once even though eEnd runs
	/// on every frame until the event finishes.
	/// </summary>
	bool isPushCursor = false;

	#endregion

	#region プロパティ.

	/// <param name="effect">Effect.</param>
	public MEventDoorBattle( MissionFloorArea area, MUIEffectMng effect, SceneMission scene ) : base( area ) {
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
		// The three left directions put the door arrow on the left; every other direction,
		// including unlisted ones, gives the right arrow.
		bool isLeft = false;
		switch (Floor.Room_Dir ) {
		case MissionFloorArea.ERoomDir.eLeft:
		case MissionFloorArea.ERoomDir.eLeftMark1:
		case MissionFloorArea.ERoomDir.eLeftMark2:
			isLeft = true;
			break;
		}
		// With no room records there is nothing to enter, so the event fails and ends before
		// RoomList[0] is read.
		if (Floor.RoomList.Length == 0) {
			isSuccess = false;
			SetStep( EStep.eEnd );
			return;
		}
		RocMissionRoom room = Floor.RoomList[ 0 ];
		// Room state 2 or a remembered last floor counts as coming back from battle. The step is
		// set to eEnd before SetBattleEvent(true), so SetBattleEvent can still replace it with
		// eEvent.
		if (room.State == 2 || GameMng.Inst.MissionInfo.FloorMng.LastFloor != null) {
			isSuccess = true;
			EventMng.SetReturnedBattle();
            UIMng.SetEnableFooter( false, -1 );
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
			UIMng.Btn3DMng.SetEnable( false );
			SetStep( EStep.eEnd );
			SetBattleEvent(true);
			return;
		}
		// Count 0 means the room has not been tried yet, so only the door is offered and no
		// penalty is applied.
		if (room.Count == 0) {
			// ラスト戦もしてない.
			m_Step = EStep.eWait;
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			m_isWeak = Floor.IsWeakRoom;
			return;
		}
        // The room was tried before. If a battle floor is still remembered, the player is charged
        // 5 energy through the scene message, the backup is cleared and the lose window opens with
        // an empty callback.
        UIMng.SetEnableFooter( false, -1 );
		if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null ) {
			SceneMission.MissionReward rew = new SceneMission.MissionReward();
			rew.Energy = 5;
			Scene.SendMessage( "RewardSubPlayerEnergy", rew );

			ClearnBackupBattleFloor();

			MEWndLose.Open( Floor, delegate() {
			} );
		}
		// Clears the battle flag and offers the door again. SetBattleEvent(false) can still move
		// to eEvent for the eAfterBattle and eAfterBattleLose event types.
		GameMng.Inst.MissionInfo.isBattle = false;
		m_Step = EStep.eWait;
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
		SetBattleEvent( false );

		m_isWeak = Floor.IsWeakRoom;
	}

	/// <summary>
	/// イベント更新.
	/// </summary>
	protected override void UpdateEvent() {
		// No step runs while a fade is in progress, so a step that starts a fade takes effect only
		// after the fade ends.
		if (!IsFadeEnd ()) {
			return;
		}
		// Also waits while the enemy animation manager is still loading, so the encounter steps
		// never run against a half-loaded animation.
		if (EffectMng.Dir3DMng.EnmAnimMng.isLoad) {
			return;
		}
		switch (m_Step) {
		case EStep.eWait:
			StepWait();
			break;
		case EStep.eWaitRot:
			// On an error flag from EventMng, it returns to eWait and turns header and footer
			// updates back on, because StepWait switched them off when the door was chosen.
			if (EventMng.isError) {
				SetStep( EStep.eWait );
				UIHeader.SharedInstance.isUpdate = true;
				UIFooter.SharedInstance.isUpdate = true;
				UIMng.Btn3DMng.ResetSelect();
			} else {
				// StepWaitRotationAnim leaves eWaitRot in the same call, so this push happens once
				// for each pass through this step.
				PSP2KeyInput.PushCurrentCursor ();
				isPushCursor = true;
				StepWaitRotationAnim();
			}
			break;
		case EStep.eCheckEvent:
			StepCheckEvent();
			break;
		case EStep.eAppear:
			StepAppear();
			break;
		case EStep.eEvent:
			StepEvent();
			break;
		case EStep.eEventEnd:
			StepEventEnd();
			break;
		case EStep.eEnd:
			// eEnd reports the end of the phase and releases the cursor pushed in eWaitRot, if one
			// was pushed.
			SetFaseEnd();
			if (isPushCursor == true) {
				PSP2KeyInput.PopCurrentCursor ();
				isPushCursor = false;
			}
			break;
		}
	}

	/// <summary>
	/// If the battle has not returned yet, it asks the scene to jump to battle with an empty
	/// reward. Otherwise it re-enables the footer and picks success or plain room end from the
	/// clear state for battle and clear-event rooms. Other room types send nothing but still reset
	/// the mission battle.
	/// </summary>
	public override void MissionSuccess( SceneMission scene ) {
		// ミッションから戻されていないかチェック.
		if (!EventMng.IsReturnedBattle()) {
			scene.SendMessage("RewardJumpSceneBattle", new SceneMission.MissionReward() );
			return;
		}
		// HeaderやFooterを有効に.
		UIMng.SetEnableFooter( true, -1 );
		// ミッションから戻ったら.
		if (Floor.Room_Type == MissionFloorArea.ERoomType.eBattle) {
			// 戦闘室
			if( EventMng.IsClearBattleInRoom( Floor ) ) {
				scene.SendMessage( "RewardLastEventSuccess" );
			} else {
				scene.SendMessage( "RewardRoomEventEnd" );
			}
		} else if (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent ) {
			// クリア条件強制イベント有り.
			if (EventMng.IsClearRoomEvent ( Floor ) ) {
				scene.SendMessage( "RewardLastEventSuccess" );
			} else {
				scene.SendMessage( "RewardRoomEventEnd" );
			}
		}
		EventMng.ResetMissionBattle ();
	}

	/// <summary>
	/// Failure sends the room-through message for every room.
	/// </summary>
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
		// Does nothing unless a last battle floor is remembered. Otherwise the enemy event type
		// and bWin decide whether to show the area, disable buttons and jump to eEvent; for
		// example, eAfterBattleLose with bWin true leaves the step unchanged.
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
		// Any pressed button other than walk counts as entering the door.
		isSuccess = (UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk);
		if ( isSuccess ) {
			// ドア or 階段
			SetStep( EStep.eWaitRot );
			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;
            // ミッション遷移の場合には情報をバックアップ.
            EventMng.PushRoom ();
		} else {
			// Walking needs HP. Without it the recovery prompt opens and Init runs again to
			// rebuild the door buttons, so the event stays in the room.
			if ( IsWalkHP() == false ) {
				UIHeader.SharedInstance.DidTapRecover();
				UIMng.Btn3DMng.SetEnable( false );
				Init();
				return;
			}
			// 出ない.
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			// Walking past clears and disables the buttons and ends the event with isSuccess
			// false.
			UIMng.Btn3DMng.SetEnable( false );
			UIMng.SetEnableFooter( false, -1 );
			SetStep( EStep.eEnd );
		}
	}

	void StepWaitRotationAnim() {
		// Turns the camera toward the chosen door over one second; any other button leaves the
		// camera as it is.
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
		// The one-second fade-out holds StepCheckEvent back through the IsFadeEnd gate in
		// UpdateEvent.
		FadeOut( 1.0f );
		SetStep( EStep.eCheckEvent );
		// Clear-event rooms take the enemy silhouette from the clear-event field and all other
		// rooms from the battle field, cast to the enemy type.
		if ( Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent ) {
			EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount( ( M3DEnemyDefine.EEnemyType )Floor.Room_ClearEvent_EnemySilhouette );
		} else {
			EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount( ( M3DEnemyDefine.EEnemyType )Floor.Room_Battle_EnemySilhouette );
		}
	}

	void StepCheckEvent() {
       // Runs while the screen is faded out. It resets the camera, enables the encounter animation
       // and plays the enemy sound before fading back in.
       UIMng.RoomBGMng.DispArea();
		FieldMng.CameraCtrl.SetDefaultAngle();
		if (m_isWeak) {
			UIMng.EventUIMng.Disp (MEventUIMng.EEvent.eBattle_Weak, true);
		}
		EffectMng.Dir3DMng.EnmAnimMng.SetEnablePlay();
		if ( Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent ) {
			PlayEnemySe( ( M3DEnemyDefine.EEnemyType )Floor.Room_ClearEvent_EnemySilhouette );
		} else {
			PlayEnemySe( ( M3DEnemyDefine.EEnemyType )Floor.Room_Battle_EnemySilhouette );
		}
		FadeIn( 1.0f );
		SetStep( EStep.eAppear );
		Disp_SkipBattle();

        // Saves the floor for later; ClearnBackupBattleFloor in Init and StepEventEnd is the
        // matching clear.
        SetBackupFloor();
	}

	/// <summary>
	/// 登場中.
	/// </summary>
	void StepAppear() {
		// Waits for the fade-in started in StepCheckEvent.
		if ( IsFadeEnd() == false ) {return;}
		// Ends when the animation asks for the scene jump or when the player taps or presses
		// cross. The skip flag is set first, so the battle skip is recorded before eEnd.
		if( EffectMng.Dir3DMng.EnmAnimMng.isSceneJump || AppMng.Inst.InputMng.IsDown() || PSP2KeyInput.GetKeyButtonTrigger (PSP2KeyInput.ButtonName.cross)) {
			SetBattleSkipFlag();
			SetStep( EStep.eEnd );
		}
	}

	void StepEvent() {
		if ( m_bEvent == false ) {
			UIMng.EventStage.Open( Floor.Room_Battle_EnemyEventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			SetFormatTextHuntFever();
			m_bEvent = true;
		} else {
			if ( UIMng.EventStage.IsClose() ) {
				// When the stage closes, the callback fades out and moves to eEventEnd; the fade
				// gate then delays StepEventEnd until the screen is dark.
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
			// If the room is not clear, the door is offered again in eWait. If it is clear, the
			// room ends as a success, the same way as the return path in Init.
			if ( IsEventClear() == false ) {
				SetStep( EStep.eWait );
				UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			} else {
				isSuccess = true;
				EventMng.SetReturnedBattle();
                UIMng.SetEnableFooter( false, -1 );
				UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0);
				UIMng.Btn3DMng.SetEnable( false );
				SetStep( EStep.eEnd );
			}
		}
	}

    /// <summary>
    /// The clear state comes from the floor manager's mission state, not from this room's records.
    /// </summary>
    bool IsEventClear() {
        // イベントがクリアしているかどうか.
        return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
    }

	#endregion
}
