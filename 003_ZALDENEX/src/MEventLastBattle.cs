/*
 * Runs the last room. On first entry it shows the last-floor button, waits for the walk button and
 * pushes the room. After a fade out and in, it either plays the door encounter with the room's
 * enemy silhouette or, when the room has an event ID, plays that event instead, and it saves a
 * battle backup. When a last floor is already recorded it ends at once, optionally through an
 * after-event. When returning from a lost battle it charges 5 energy and opens the lose window.
 * The eEventOpen and eEventWait steps advance with m_Step++, so they rely on the enum order.
 */
using UnityEngine;



	/// <summary>
	/// ラスト部屋イベント
	/// </summary>
	public class MEventLastBattle : MEventBase
	{
		// ステップ
		private enum EStep
		{
			eWait,		// 初期化待ち
			eConnect,	// 通信待ち
			eSetEnemy,	// 敵配置
			eWaitAnim,	// アニメ演出
			eEventOpen,	// イベント演出開始
			eEventWait,	// イベント演出
			eEnd,		// 終了
		}
		

		private MEventLastBattle.EStep	m_Step;
		/// <summary>
		/// Set after Wait has shown the footer and button once; it stays set after a push error, so
		/// the retry does not repeat that setup.
		/// </summary>
		private bool					m_bDisp;
		/// <summary>
		/// Copied from Floor.IsWeakRoom in Init and used to show the weak marker alongside the
		/// enemy.
		/// </summary>
		private bool					m_isWeak;
		private bool					m_isOpen;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="area">階</param>
		/// <param name="scene">ミッションシーン</param>
		public MEventLastBattle( MissionFloorArea area, SceneMission scene ) : base( area ){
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
			ZALDENEX.Net.RocMissionRoom	roomData = Floor.RoomList[0];

			// A recorded last floor ends the room with success, though SetEvent may first route it
			// through the after-event steps.
			if( GameMng.Inst.MissionInfo.FloorMng.LastFloor != null ){
				// ボタン表示無効
				this.UIMng.Btn3DMng.SetEnable(false);
				// 部屋背景表示
				this.UIMng.RoomBGMng.DispArea();
				// フッターのボタンを使用不可にする
				this.UIMng.SetEnableFooter( false );
				this.isSuccess = true;
				m_Step = EStep.eEnd;
				
				SetEvent();
				return;
			}
			// An empty first room entry returns before the battle backup is cleared and before
			// m_isWeak is read.
			if( roomData.Count == 0 ){
				return;
			}
			else if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null ){
				SceneMission.MissionReward	Param = new SceneMission.MissionReward();
				Param.Energy = 5;
				Scene.SendMessage( "RewardSubPlayerEnergy", Param );
				
				MEWndLose.Open( Floor, delegate(){} );
			}
			
			ClearnBackupBattleFloor();
			GameMng.Inst.MissionInfo.isBattle = false;
			m_isWeak = Floor.IsWeakRoom;
		}

		/// <summary>
		/// 更新
		/// </summary>
		protected override void UpdateEvent(){
			if( !IsFadeEnd() ){
				return;
			}
			if( EffectMng.Dir3DMng.EnmAnimMng.isLoad ){
				return;
			}

			switch( m_Step ){
			case EStep.eWait:		Wait();			break;
			// On a push error the buttons, footer, and header and footer updates come back, and
			// the step returns to eWait for another press.
			case EStep.eConnect:	if( EventMng.isError ){ this.UIMng.Btn3DMng.SetEnable( true ); this.UIMng.SetEnableFooter( true ); UIHeader.SharedInstance.isUpdate = true; UIFooter.SharedInstance.isUpdate = true; m_Step = EStep.eWait; }else{ EndConnect();break; } break;
			case EStep.eSetEnemy:	SetEnemy();		break;
			case EStep.eWaitAnim:	WaitAnim();		break;
			case EStep.eEventOpen:	this.UIMng.EventStage.Open( Floor.LastRoom_Event_AfterEventID, EventStage.ECloseMode.eAuto ); m_Step++; break;
			case EStep.eEventWait:	if( this.UIMng.EventStage.IsClose() ){ EventClose( delegate(){ m_Step++; } ); } break;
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
			
			this.UIMng.Btn3DMng.SetEnable( false );
			this.UIMng.SetEnableFooter( false );

			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;

			m_Step = EStep.eConnect;
			EventMng.PushRoom();
		}
		
		/// <summary>
		/// 通信終了
		/// </summary>
		private void EndConnect(){
			FadeOut( 1.0f );
			LoadEnemy();
			m_Step = EStep.eSetEnemy;
		}

		/// <summary>
		/// 敵配置
		/// </summary>
		private void SetEnemy(){
			// Reached only after the fade out has ended and EnmAnimMng.isLoad is false, because of
			// the guards in UpdateEvent.
			this.UIMng.RoomBGMng.DispArea();

			FadeIn( 1.0f );

			m_Step = EStep.eWaitAnim;
			
			DispEnemy();
			
			
			SetBackupFloor();
		}

		// アニメ演出
		private void WaitAnim(){
			// A room with an event ID shows that event instead of an encounter; LoadEnemy and
			// DispEnemy skip the enemy in the same case.
			if( Floor.LastRoom_Event_EventID != 0 ){
				WaitEvent();
				return;
			}
			// 戦闘スキップが可能かどうかチェック(エンカウント演出画面スキップが可能モード中、か演出終了)
			if( EffectMng.Dir3DMng.EnmAnimMng.isSceneJump || AppMng.Inst.InputMng.IsDown() || PSP2KeyInput.GetKeyButtonTrigger( PSP2KeyInput.ButtonName.CIRCLE ) ){
				// Ending needs the animation's scene jump flag, a tap or the circle button. The
				// skip flag below is set on every call regardless.
				m_Step = EStep.eEnd;
			}
			// 戦闘スキップのフラグを立てる
			SetBattleSkipFlag();
		}

		private void SetEvent(){
			// With no after-event ID the step stays at eEnd, so the room ends directly.
			if( Floor.LastRoom_Event_AfterEventID == 0 ){
				return;
			}
			this.UIMng.RoomBGMng.DispArea();
			m_Step = EStep.eEventOpen;
			return;
		}

		/// <summary>
		/// 次の敵をロードするか判定
		/// </summary>
		private void LoadEnemy () {
			if( Floor.LastRoom_Event_EventID == 0 ){
				EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount( (M3DEnemyDefine.EEnemyType)Floor.LastRoom_Battle_EnemySilhouette );
				return;
			}
		}
		
		/// <summary>
		/// 敵を表示
		/// </summary>
		private void DispEnemy(){
			//イベントがあるなら処理しない
			if( Floor.LastRoom_Event_EventID != 0 ){
				return;
			}
			
			// エンカウント演出再生開始
			EffectMng.Dir3DMng.EnmAnimMng.SetEnablePlay();
			PlayEnemySe( (M3DEnemyDefine.EEnemyType)Floor.LastRoom_Battle_EnemySilhouette );

			// ウィークの表示
			if( m_isWeak ){
				this.UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBattle_Weak );
			}

			Disp_SkipBattle();
		}

		/// <summary>
		/// イベント終了で敵を表示する系
		/// </summary>
		private void WaitEvent () {
			if( !m_isOpen ){
				this.UIMng.EventStage.Open( Floor.LastRoom_Event_EventID, EventStage.ECloseMode.eAuto );
				SetFormatTextHuntFever();
				m_isOpen = true;
				return;
			}
			if( this.UIMng.EventStage.IsClose() ){
				EventClose( delegate(){
					m_Step = EStep.eEnd;
				} );
			}
		}
	}
