/*
 * Runs an event battle room. It shows the last-floor button, waits for the walk button, and pushes
 * the room, plus a tutorial step when a tutorial is running. It then fades out, opens the floor's
 * event stage, saves a battle backup and fades in, and it ends when the event closes. Returning
 * from a won battle ends at once with success. Returning from a lost one charges 5 energy, opens
 * the lose window and clears the backup.
 */
using UnityEngine;




	/// <summary>
	/// イベント敵部屋
	/// </summary>
	public class MEventLastEventBattle : MEventBase
	{
		// ステップ
		private enum EStep
		{
			eWait,		// 初期化待ち
			eConnect,	// 通信待ち
			eSetEnemy,	// 敵配置
			eWaitAnim,	// アニメ演出
			eEnd,		// 終了
		}
		

		private MEventLastEventBattle.EStep	m_Step;
		private bool						m_bDisp;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MEventLastEventBattle( MissionFloorArea area, SceneMission scene ) : base( area ){
			EffectMng = scene.EffectMng;
			Scene = scene;
		}
		public MUIEffectMng EffectMng { get; private set; }
		public SceneMission Scene { get; private set; }

		/// <summary>
		/// 初期処理
		/// </summary>
		protected override void Init(){
			m_Step = EStep.eWait;
			
			// Outside a return from battle, only the step reset above applies.
			if( !EventMng.IsReturnedBattle() ){
				return;
			}
			// 戦闘勝てたらなら処理しない
			if( GameMng.Inst.CurrentCardBattleWin ){
				// ボタン表示無効
				this.UIMng.Btn3DMng.SetEnable(false);
				// 部屋背景表示
				this.UIMng.RoomBGMng.DispArea();
				// フッターのボタンを使用不可にする
				this.UIMng.SetEnableFooter( false );
				this.isSuccess = true;
				m_Step = EStep.eEnd;
				return;
			}
			// 死んだ時
			if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null ){
				SceneMission.MissionReward	Param = new SceneMission.MissionReward();
				Param.Energy = 5;
				Scene.SendMessage( "RewardSubPlayerEnergy", Param );
				
				MEWndLose.Open( Floor, delegate(){} );
				ClearnBackupBattleFloor();
			}
			GameMng.Inst.MissionInfo.isBattle = false;
		}

		/// <summary>
		/// 更新
		/// </summary>
		protected override void UpdateEvent(){
			if( !IsFadeEnd() ){
				return;
			}

			switch( m_Step ){
			case EStep.eWait:		Wait();			break;
			// On a push error the button, footer, and header and footer updates are restored and
			// the step returns to eWait. m_Bdisp stays set, so the setup is not repeated.
			case EStep.eConnect:	if( EventMng.isError ){ this.UIMng.Btn3DMng.SetEnable( true ); this.UIMng.SetEnableFooter( true ); UIHeader.SharedInstance.isUpdate = true; UIFooter.SharedInstance.isUpdate = true; m_Step = EStep.eWait; }else{ WaitConnect();	break; } break;
			case EStep.eSetEnemy:	SetEnemy();		break;
			case EStep.eWaitAnim:	WaitAnim();		break;
			case EStep.eEnd:
			default: SetFaseEnd(); break;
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
			scene.gameObject.SendMessage( "RewardJumpSceneBattle", new SceneMission.MissionReward() );
		}


		/// <summary>
		/// 待ち
		/// </summary>
		private void Wait (){
			if( !m_bDisp ){
				this.UIMng.SetEnableFooter( true );
				this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eLastFloor, MUI3DBtnMng.EDir.eNone );
				m_bDisp = true;
				return;
			}
			// 扉を調べた場合
			if( this.UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk ){
				return;
			}
			
			// The buttons are locked later, in WaitConnect, once the eConnect step finds no error.
			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;

			EventMng.PushRoom();
			if( TutorialMng.Inst.IsExec() ){
				EventMng.PushTutorial();
			}
			m_Step = EStep.eConnect;
		}
		
		// 通信待ち
		private void WaitConnect(){
			this.UIMng.Btn3DMng.SetEnable( false );
			this.UIMng.SetEnableFooter( false );
			
			FadeOut( 1.0f );
			m_Step = EStep.eSetEnemy;
		}

		// 敵配置
		private void SetEnemy(){
			this.UIMng.RoomBGMng.DispArea();
			this.UIMng.EventStage.Open( Floor.LastRoom_Event_EventID, EventStage.ECloseMode.eAuto );
			SetFormatTextHuntFever();
			FadeIn( 1.0f );

			m_Step = EStep.eWaitAnim;
			
			// バックアップ取ります
			SetBackupFloor();
		}

		// アニメ演出
		private void WaitAnim(){
			// eEnd is set inside the callback passed to EventClose, not directly here.
			if( this.UIMng.EventStage.IsClose() ){
				EventClose( delegate(){
					m_Step = EStep.eEnd;
				} );
			}
		}
	}
