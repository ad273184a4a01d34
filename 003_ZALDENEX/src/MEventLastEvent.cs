/*
 * Runs the final event room. It shows the last-floor button, waits for the walk button and pushes
 * the room. It then fades out and in and opens either the floor's clear event or the quest's
 * clear-fail event, depending on whether the mission state is clear. Several steps advance with
 * m_Step++, so the enum order is part of the flow.
 */
using UnityEngine;

using System.Reflection.Emit;

	/// <summary>
	/// ラスト部屋イベント
	/// </summary>
	public class MEventLastEvent : MEventBase
	{
		// ステップ
		private enum EStep
		{
			eWait,		// 初期化待ち
			eConnect,	// 通信待ち
			eInit,		// 初期化
			eRoomIn,	// 部屋に入る
			eWaitOpen,	// ダイアログまち
			eTalk,		// アームスベール戦闘前
			eEnd,		// 終了
		}

		private MEventLastEvent.EStep m_Step;


		public MEventLastEvent( MissionFloorArea area, bool isClear ) : base( area ){
			// This value is overwritten in the eRoomIn step with the mission clear state.
			isSuccess = isClear;
		}

		protected override void Init (){
			m_Step = EStep.eWait;
			this.UIMng.SetEnableFooter( true );
			this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eLastFloor, MUI3DBtnMng.EDir.eNone );
		}

		/// <summary>
		/// 更新
		/// </summary>
		protected override void UpdateEvent (){
			if( !IsFadeEnd() ){
				return;
			}

			switch( m_Step ){
			case EStep.eWait:		Wait();											break;
			// A push error re-enables the button and footer and returns to eWait; otherwise
			// m_Step++ moves on to eInit.
			case EStep.eConnect: if( EventMng.isError ){ this.UIMng.Btn3DMng.SetEnable( true ); this.UIMng.SetEnableFooter( true );  m_Step = EStep.eWait; }else{ m_Step++; } break;
			case EStep.eInit:		FadeOut( 1.0f );								m_Step = EStep.eRoomIn;			break;
			// Floor progress is updated only when the mission is not clear.
			case EStep.eRoomIn:		FadeIn( 1.0f ); this.UIMng.RoomBGMng.DispArea(); isSuccess = GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear(); if( !isSuccess ){ MUIFloorProgress.TryUpdate(); } m_Step = EStep.eWaitOpen;	break;
			case EStep.eWaitOpen:
				if( isSuccess ){
					this.UIMng.EventStage.Open( Floor.LastRoom_Event_EventID, EventStage.ECloseMode.eAuto );
				}
				else {
					// The fail event ID comes from the current quest info rather than from the
					// floor.
					this.UIMng.EventStage.Open( GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_ClearFailEventID, EventStage.ECloseMode.eAuto );
				}
				SetFormatTextHuntFever();
				m_Step = EStep.eTalk;
				break;
			case EStep.eTalk:
				if( this.UIMng.EventStage.IsClose() ){
					EventClose( delegate(){
						m_Step = EStep.eEnd;
					} );
				}
				break;
			
			default: SetFaseEnd();							break;
			}
		}

		/// <summary>
		/// 部屋通過時の報酬
		/// </summary>
		public override void MissionSuccess( SceneMission scene ){
			if( EventMng.IsClearRoomEvent( this.Floor ) ){
				scene.RewardLastEventSuccess();
				EventMng.ResetMissionBattle();
			}
			else {
				scene.RewardLastEventFailed();
				EventMng.ResetMissionBattle();
			}
		}
		public override void MissionFailed( SceneMission scene ){
			// Unlike MissionSuccess, a failure always takes the failed reward without checking the
			// room event.
			scene.gameObject.SendMessage( "RewardLastEventFailed" );
			EventMng.ResetMissionBattle();
		}
		
		/// <summary>
		/// 待ち
		/// </summary>
		private void Wait (){
			// 扉を調べた場合
			if( this.UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk ){
				return;
			}
			
			this.UIMng.Btn3DMng.SetEnable( false );
			this.UIMng.SetEnableFooter( false );
			
			EventMng.PushRoom();
			m_Step++;
		}
	}
