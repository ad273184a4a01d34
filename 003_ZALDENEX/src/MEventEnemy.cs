/*
 * Drives an enemy room. On first entry it stops header and footer updates and either syncs the
 * cached room or pushes it. It then plays the enemy silhouette encounter and waits for a tap, the
 * circle button or a scene jump before saving a battle backup and ending. When returning from a
 * battle it ends at once, or shows the room's after-battle event depending on the battle result,
 * and a loss charges 5 energy. UpdateEvent holds while the enemy animation is loading.
 */
using UnityEngine;




	public class MEventEnemy : MEventBase
	{
		// ステップ
		private enum EStep
		{
			eInit,	// 初期化
			eAppear,// シリエット
			eEvent,	// 変身イベント
			eEnd,	// 終了.
			eError,	// デバッグ用エラー
		}

		/// <summary>
		/// Starts at eInit, the zero value; Init changes it only on the return-from-battle path.
		/// </summary>
		private MEventEnemy.EStep	m_Step;
		private bool				m_bEvent;


		public MEventEnemy( MissionFloorArea Floor, MUIEffectMng effectMng ) : base( Floor ){
			EffectMng = effectMng;
		}
		public MUIEffectMng EffectMng { get; private set; }

		/*
		 * 初期化処理
		 */
		protected override void Init (){
			// イベントを終了していないなら、処理する
			if( !this.Floor.IsEventDone && GameMng.Inst.MissionInfo.FloorMng.LastFloor == null ){
				this.isSuccess = false;
				
				UIHeader.SharedInstance.isUpdate = false;
				UIFooter.SharedInstance.isUpdate = false;
				
				// A cached room is synced instead of pushed; in both cases m_Step stays at eInit.
				if( GameMng.Inst.MissionInfo.FloorMng.isRoCache ){
					GameMng.Inst.MissionInfo.FloorMng.SyncCache( GameMng.Inst.MissionInfo.QuestInfo.IsCampaign );
				} 
				else {
					EventMng.PushProcess( false );
				}
			}
			else {
				this.isSuccess = true;
				m_Step = EStep.eEnd;
				
				// Reached when the event is already done or a last floor exists; without a
				// backed-up battle floor there is nothing to resolve.
				if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor == null ){
					return;
				}
				if( GameMng.Inst.CurrentCardBattleWin ){
					InitReturnedBattle();
					return;
				}
				
				// 死んだら
				if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null ){
					SceneMission.MissionReward	Param = new SceneMission.MissionReward();
					Param.Energy = 5;
					GameMng.Inst.ThisScene<SceneMission>().SendMessage( "RewardSubPlayerEnergy", Param );
					
					ClearnBackupBattleFloor();
				}
				m_Step = EStep.eEnd;
				InitReturnedBattle();
			}
			return;
		}
		private void InitReturnedBattle(){
			// For example, eAfterBattleWin after a lost battle leaves m_Step at eEnd, so no event
			// shows, while eAfterBattle shows the event for either result.
			if( this.Floor.Enemy_EnemyEvent == MissionFloorArea.EEnemyEvent.eAfterBattle ){
				m_Step = EStep.eEvent;
			}
			else if( this.Floor.Enemy_EnemyEvent == MissionFloorArea.EEnemyEvent.eAfterBattleWin ){
				// 勝利後表示
				if( GameMng.Inst.CurrentCardBattleWin ){
					m_Step = EStep.eEvent;
				}
			}
			else if( this.Floor.Enemy_EnemyEvent == MissionFloorArea.EEnemyEvent.eAfterBattleLose ){
				// 敗北後表示
				if( !GameMng.Inst.CurrentCardBattleWin ){
					m_Step = EStep.eEvent;
				}
			}
			ClearnBackupBattleFloor();
		}


		/// <summary>
		/// 更新
		/// </summary>
		protected override void UpdateEvent (){
			if( EffectMng.Dir3DMng.EnmAnimMng.isLoad ){
				return;
			}
			
			switch( m_Step ){
			// eError has no case below, so after a push error later calls do nothing further.
			case EStep.eInit:	if( EventMng.isError ){ this.UIMng.SetEnableFooter( true ); UIHeader.SharedInstance.isUpdate = true; UIFooter.SharedInstance.isUpdate = true; m_Step = EStep.eError; }else{ DirectionInit(); }	break;
			case EStep.eAppear:	DirectionAppear();	break;
			case EStep.eEvent:	DirectionEvent();	break;
			case EStep.eEnd:	SetFaseEnd();		break;
			}
		}

		/*
		 * 部屋通過時の報酬
		 */
		public override void MissionSuccess( SceneMission scene ){
			// ResetMissionBattle runs whether or not the battle counts as cleared.
			if( EventMng.IsClearBattle( this.Floor ) ){
				scene.gameObject.SendMessage( "RewardLastEventSuccess" );
			}
			EventMng.ResetMissionBattle();
		}
		public override void MissionFailed( SceneMission scene ){
			scene.RewardJumpSceneBattle( new SceneMission.MissionReward() );
		}

		/// <summary>
		/// 演出初期化
		/// </summary>
		private void DirectionInit (){
			EffectMng.Dir3DMng.EnmAnimMng.PlayEncount( (M3DEnemyDefine.EEnemyType)Floor.Enemy_EnemySilhouette );
			PlayEnemySe( (M3DEnemyDefine.EEnemyType)Floor.Enemy_EnemySilhouette );
			Disp_SkipBattle();
			m_Step = EStep.eAppear;
		}

		/// <summary>
		/// シルエット登場演出
		/// </summary>
		private void DirectionAppear(){
			// Waits until the animation allows a scene jump, the player taps, or the circle button
			// is pressed.
			if( !EffectMng.Dir3DMng.EnmAnimMng.isSceneJump && !AppMng.Inst.InputMng.IsDown() && !PSP2KeyInput.GetKeyButtonTrigger( PSP2KeyInput.ButtonName.CIRCLE ) ){
				return;
			}
			// 戦闘スキップのフラグを立てる
			SetBattleSkipFlag();

			// 敵と戦うか戦わないかはここで決定されるのであえてここに記述
			SetBackupFloor();
			// シルエット演出終了後反転演出へ
			m_Step = EStep.eEnd;
		}

		/// <summary>
		/// 発見演出
		/// </summary>
		private void DirectionEvent (){
			if( !IsFadeEnd() ){
				return;
			}
			if( !m_bEvent ){
				this.UIMng.EventStage.Open( Floor.Enemy_EnemyEventID, EventStage.ECloseMode.eAuto );
				SetFormatTextHuntFever();
				m_bEvent = true;
				return;
			}
			if( this.UIMng.EventStage.IsClose() ){
				EventClose( delegate(){
					m_Step = EStep.eEnd;
				} );
			}
		}
	}
