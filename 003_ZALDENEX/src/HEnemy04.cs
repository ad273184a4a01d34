/*
 * Runs a melee-only enemy as a state machine over HEnemyBase, dispatched by m_EnemyType and then
 * by m_State. Start calls Init, creates the two break points and puts attackers straight into
 * eAttackMove. Update runs the type handler and then UpdateBase every frame. The melee loop goes
 * from AttackMove into AttackIdle and Attack, and Damage returns each type to its loop after the
 * hit reaction. No type holds a throw object here.
 */
using UnityEngine;

public class HEnemy04 : HEnemyBase
{
	// 定数
	// 公開定数
	//===================================================================
	public const float	ATTACK_HIT_WAIT_TIME = 0.9f;
	// 非公開定数
	//===================================================================
	private const float	ATTACK_ROTATE_SPD = 90.0f;

	
	// ObjectPath
	//===================================================================
	public const string HP_GAUGE_PATH = "HP_Gauge";
	public const string SHADOW_PATH = "kage";
	public const string MESH_PATH = "Root";
	public const string MAT_NAME = "en04_tex01";
	
	
	


	// 変数
	//===================================================================
	public static string[] BRAEK_POINT_PATH = {
		"Root/tall/body/waist/chest/core",			// 胸メイン
		"Root/tall/body/waist/chest/neck/head/core 1",			// 頭
	};


	//===================================================================
	// 開始処理
	//===================================================================
	private void Start()
	{
		bool attacker = false;
		// Only eAttacker passes true as Init's last argument.
		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker ){ attacker = true; }
		Init(	HuntDefine.EEnemy.eHEnemy04,
				this.gameObject,
				transform.FindChild(HP_GAUGE_PATH).gameObject,
				transform.FindChild(SHADOW_PATH).gameObject,
				new MeshInfo( transform.FindChild(MESH_PATH).gameObject,
							MAT_NAME ),
				new HEnemyAnim04(),
				new ColiInfo[0],	// コリジョン
				new LostPartInfo[0],	// パーツロスト
				attacker );
		
		
		CreateBreakPoint( BRAEK_POINT_PATH );


		// Other types keep the state they already had.
		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker ){
			m_State = EState.eAttackMove;
		}
		
	}
	//===================================================================
	// 更新処理
	//===================================================================
	private void Update()
	{
		// There is no hunter case, so that type would run only UpdateBase.
		switch( m_EnemyType ){
		case HuntDefine.EEnemyType.eWalker:		// 歩く
			Walker();
			break;
		case HuntDefine.EEnemyType.eAttacker:	// アタッカー
			Attacker();
			break;
		case HuntDefine.EEnemyType.eStrTop:		// 一直線（アタマから新幹線、断面の中央を進み、奥から退場。ランダムで新幹線がくるのは無し）
		case HuntDefine.EEnemyType.eStrRoof:	// 一直線（アタマから新幹線、断面の中央を進み、奥から退場。ランダムで新幹線がくるのは無し）
			Straight();
			break;
		}
		
		UpdateBase();
	}

	//===================================================================
	// 歩き専キャラ
	//===================================================================
	private void Walker()
	{
		switch( m_State ){
		case EState.eIdle:					// アイドル
			Idle();
			break;
		case EState.eMove:					// 移動
			Move();
			break;
		case EState.eDamage:				// ダメージ食らった
			Damage();
			break;
		case EState.eDead:					// 死亡
			Dead();
			break;
		case EState.eAttackMove:			// 攻撃移動
			AttackMove();
			break;
		case EState.eAttackIdle:			// 攻撃
			AttackIdle();
			break;
		case EState.eAttack:				// 攻撃
			Attack();
			break;
		}
	}
	
	//===================================================================
	// アタッカー
	//===================================================================
	private void Attacker()
	{
		// While IsGameStart is true the attacker's states are frozen, but UpdateBase still runs.
		if( m_SceneHunt.IsGameStart == true ){ return; }
		switch( m_State ){
		case EState.eDamage:				// ダメージ食らった
			Damage();
			break;
		case EState.eDead:					// 死亡
			Dead();
			break;
		case EState.eAttackMove:			// 攻撃移動
			AttackMove();
			break;
		case EState.eAttackIdle:			// 攻撃待ち
			AttackIdle();
			break;
		case EState.eAttack:				// 攻撃
			Attack();
			break;
		}
	}
	//===================================================================
	// 一直線
	//===================================================================
	private void Straight()
	{
		switch( m_State ){
		case EState.eIdle:					// アイドル
			Idle();
			break;
		case EState.eMove:					// 移動
			MoveStraight();
			break;
		case EState.eDamage:				// ダメージ食らった
			Damage();
			break;
		case EState.eDead:					// 死亡
			Dead();
			break;
		}
	}
	//===================================================================
	// ダメージ
	//===================================================================
	private void Damage()
	{
		//===================================================
		// アニメ終了待ち
		//===================================================
		if( Anim.IsPlayDamage() == false ){
			
			//===================================================
			// GUIロック解除
			//===================================================
			BreakState.LockBreak();
			
			switch( m_EnemyType ){
			// ダメージモールド
			case HuntDefine.EEnemyType.eWalker:
				// アルゴリズム決定
				if( m_DamageState == EDamageState.eAttack || Random.value < BaseParam.DamageAtkRatio || BreakPointOpen == true ){	// 通常追いかける or 攻撃追いかける
					if( JudgeAttack() == true ){
						SetAttack();
					}else{
						// Stops 4 short of the target: a distance of 7 gives 3.
						float	tmpDist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, tmpDist );
						m_MoveCount = 4;
					}
				}else{		// パニックダッシュ
					SetRunAway();
				}
				break;
				
				// なぐる人
			case HuntDefine.EEnemyType.eAttacker:
					SetAttack();
				break;
			case HuntDefine.EEnemyType.eStrTop:
			case HuntDefine.EEnemyType.eStrRoof:
				SetRunAwayStr();
				break;
			}
			
			// 攻撃範囲判定
			if( TgtDist() < BaseParam.AtkRange ){
				m_DamageInAtkRange = true;
			}
			
		}	
	}

	//===================================================================
	// 攻撃移動
	//===================================================================
	private void AttackMove()
	{
		// アマチュアと転倒中であったら
		// アマチュアは狙いを変えない、攻撃のみ
		if( m_EnemyType != HuntDefine.EEnemyType.eWalker && m_DamageState != EDamageState.eAttack ){
			// 以外のアタッカーと投げつけは、他の強制アタッカーがいたら突撃できない。
			if( IsEnableAttacker() == true ){
				return;
			}
			SetAttack();
		}
		
		switch( m_MoveState ){
		case EMoveState.eRotate:		// 回転
			Rotate( ENEMY_MOVE_ROTATE );
			break;
		case EMoveState.eMove:			// 移動
			// Every type steers toward the target, moves and turns at ATTACK_ROTATE_SPD (90) here.
			TgtRot(false);
			MoveCalc();
			Rotate( ATTACK_ROTATE_SPD );
			
			/////////////////////////////////////
			// 攻撃に移行するか
			
			// アタックレンジ内か
			float	tgtDist = TgtDist();
			if( tgtDist < BaseParam.AtkRange ){
				// ダメージで攻撃範囲に突入かつ最初
				if( m_DamageInAtkRange == false ){
					DirectTgtRot();
					EntryAttack( ATTACK_HIT_WAIT_TIME );
					Anim.PlayIdle();
					m_Timer.Set(Random.Range(BaseParam.AtkWaitTimeMin,BaseParam.AtkWaitTimeMax));
					m_State = EState.eAttackIdle;
				}
			}else{
				// Leaving range clears the flag, so the next approach can start an attack.
				m_DamageInAtkRange = false;
			}

			
			
			break;
		}
	}
	

	//===================================================================
	// 攻撃待ち
	//===================================================================
	private void AttackIdle()
	{
		// When the wait ends the attack is registered, its sound played and the attack animation
		// started.
		if( m_Timer.Update() ){	
			EntryAttack( ATTACK_HIT_WAIT_TIME );
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
			Anim.PlayAttack();
			m_State = EState.eAttack;
		}
	}
	
	//===================================================================
	// 攻撃
	//===================================================================
	private void Attack()
	{
		// 攻撃チェック
		if( IsAttack() ){
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND4003 );
			AttackBase();
		}
		
		// アニメ終了待ち
		if( Anim.IsPlayAttack() == false ){
			SetCollider(false);
			// The next wait is AtkInterval plus up to 2 seconds; Attack and AttackIdle then loop.
			m_Timer.Set(BaseParam.AtkInterval + Random.Range(0.0f,2.0f));
			m_State = EState.eAttackIdle;
		}
	}


	// ダメージアニメへの
	private void SetDamageAnim()
	{
		if( m_ThrowObj != null ){
			m_MoveSpeed = BaseParam.WalkSpdMax;
			Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );
		}else{
			m_MoveSpeed = BaseParam.AtkWalkSpd;
			Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );
		}
	}
}
