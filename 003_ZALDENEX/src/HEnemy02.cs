/*
 * Drives one enemy's per-frame behaviour as a state machine on top of HEnemyBase, chosen first by
 * m_EnemyType and then by m_State. Start calls Init, creates the break points and picks the
 * starting state for hunters and attackers. Update runs the type's handler and then UpdateBase
 * every frame. Melee enemies cycle through AttackMove, AttackIdle and Attack, while hunters also
 * hold a throw object and move between AttackMove, ThrowAttack and ThrowAttackIdle. Damage is the
 * exit from the hit reaction and sends each type back into its own loop.
 */
using UnityEngine;

public class HEnemy02 : HEnemyBase
{
	// 定数
	// 公開定数
	//===================================================================
	public const float	ATTACK_HIT_WAIT_TIME = 0.8f;
	// 非公開定数
	//===================================================================
	private const float	ATTACK_ROTATE_SPD = 100.0f;
	/// <summary>
	/// AttackMove throws only when the target is farther than this; at this distance or closer, the
	/// held throw object is dropped instead.
	/// </summary>
	private const float	THROW_RANGE = 6.0f;

	private const float	THROW_ATTACK_TIME			= 1.4f;
	private const float	THROW_IDLE_TIME				= 3.0f;
	private const float	ATTACK_MOVE_TIME			= 2.0f;

	/// <summary>
	/// Threshold for CheckTgtDir: a dot of 0.99 allows about 8.1 degrees between the two horizontal
	/// directions.
	/// </summary>
	private const float TGT_DIR_DOT					= 0.99f;

	// ObjectPath
	//===================================================================
	public const string HP_GAUGE_PATH = "HP_Gauge";
	public const string SHADOW_PATH = "kage";
	public const string MESH_PATH = "Root";
	public const string MAT_NAME = "en02_tex01";
	
	//
	private const string RIGHT_HAND_PATH = "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";
	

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
		// Passed to Init as its last argument; only the eAttacker type sets it.
		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker ){ attacker = true; }
		Init(	HuntDefine.EEnemy.eHEnemy02,
				this.gameObject,
				transform.FindChild(HP_GAUGE_PATH).gameObject,
				transform.FindChild(SHADOW_PATH).gameObject,
				new MeshInfo( transform.FindChild(MESH_PATH).gameObject,
							MAT_NAME ),
				new HEnemyAnim02(),
				new ColiInfo[0],	// コリジョン
				new LostPartInfo[0],	// パーツロスト
				attacker );
		
		
		// Each path in the static BRAEK_POINT_PATH, shared by every instance, is handed to
		// CreateBreakPoint after Init has run.
		CreateBreakPoint( BRAEK_POINT_PATH );
		
		// Hunters face the target and get a throw object in the right hand before waiting in
		// eThrowAttackIdle, and attackers start straight in eAttackMove; any other type keeps the
		// m_State it already has.
		if( m_EnemyType == HuntDefine.EEnemyType.eHunter ){
			
			DirectTgtRot();
			AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
			m_State = EState.eThrowAttackIdle;
			
		}else if( m_EnemyType == HuntDefine.EEnemyType.eAttacker ){
			m_State = EState.eAttackMove;
		}
		
	}
	//===================================================================
	// 更新処理
	//===================================================================
	private void Update()
	{
		// A type with no case here runs no state step this frame but still reaches UpdateBase.
		switch( m_EnemyType ){
		case HuntDefine.EEnemyType.eWalker:		// 歩く
			Walker();
			break;
		case HuntDefine.EEnemyType.eHunter:		// 投げる
			Hunter();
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
	// 投げるキャラ
	//===================================================================
	private void Hunter()
	{
		// While m_SceneHunt.IsGameStart is true the hunter's state is frozen; the early return
		// skips only this switch, and Update still calls UpdateBase.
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
		case EState.eThrowAttack:			// 投げる
			ThrowAttack();
			break;
		case EState.eThrowAttackIdle:		// 投げる
			ThrowAttackIdle();
			break;
		}

	}
	//===================================================================
	// アタッカー
	//===================================================================
	private void Attacker()
	{
		// Same freeze as Hunter; the throw states are dispatched here as well.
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
		case EState.eThrowAttack:			// 投げる
			ThrowAttack();
			break;
		case EState.eThrowAttackIdle:		// 投げる
			ThrowAttackIdle();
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
			
			// Picks the next state by type once the damage animation has stopped; the TgtDist
			// check below runs after this choice for every type.
			switch( m_EnemyType ){
			// ダメージモールド
			case HuntDefine.EEnemyType.eWalker:
				// アルゴリズム決定
				if( m_DamageState == EDamageState.eAttack || Random.value < BaseParam.DamageAtkRatio || BreakPointOpen == true ){	// 通常追いかける or 攻撃追いかける
					if( JudgeAttack() == true ){
						SetAttack();
					}else{
						// Moves so as to stop short of the target: at a distance of 10 the move is
						// given 6, and m_MoveCount is set to 4 after SetMove.
						float	tmpDist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, tmpDist );
						m_MoveCount = 4;
					}
				}else{		// パニックダッシュ
					SetRunAway();
				}
				break;
				// 投げつけソウルハンター
			case HuntDefine.EEnemyType.eHunter:
				{
					// 吹っ飛ばされたので武器を生成
					if( m_ThrowObj == null ){
						AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
					}
					DirectTgtRot();
					// Random wait of 0 to AtkInterval before ThrowAttackIdle hands over to
					// AttackMove.
					m_Timer.Set(Random.Range(0.0f,BaseParam.AtkInterval));
					m_State = EState.eThrowAttackIdle;
				}
				break;
				// なぐるソウルハンター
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
			// Hunters do not steer or move here; they stay in place and only run the range checks
			// below.
			if( m_EnemyType != HuntDefine.EEnemyType.eHunter ){		// ソウルハンター
				TgtRot(false);
				MoveCalc();
				Rotate( ATTACK_ROTATE_SPD );
			}
			
			/////////////////////////////////////
			// 攻撃に移行するか

			// アタックレンジ内か
			float	tgtDist = TgtDist();
			// Inside AtkRange, a fresh entry faces the target, registers the hit with
			// ATTACK_HIT_WAIT_TIME, idles, and waits a random AtkWaitTimeMin to AtkWaitTimeMax
			// before AttackIdle.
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
				m_DamageInAtkRange = false;
				// プレイヤーがTo敵と同方向を向いたら投げる
				if( m_ThrowObj != null && m_Timer.Update() == true && CheckTgtDir() == true ){
					// レンジ内
					if( tgtDist > THROW_RANGE ){
						SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
						Anim.PlayThrow();
						m_Timer.Set( THROW_ATTACK_TIME );
						m_State = EState.eThrowAttack;
					}else{		// レンジ外
						// Dropping the reference stops further throws until Damage or the end of
						// ThrowAttack attaches a new object.
						m_ThrowObj = null;
					}
				}
			}
			
			
			break;
		}
	}
	

	//===================================================================
	// 攻撃待ち
	//===================================================================
	private void AttackIdle()
	{
		// When the wait ends the hit is registered and the attack animation starts; Attack then
		// watches it.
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
			// The next wait is AtkInterval plus 0 to 2 seconds, for example 3 to 5 seconds for an
			// interval of 3; the enemy then loops between AttackIdle and Attack.
			m_Timer.Set(BaseParam.AtkInterval + Random.Range(0.0f,2.0f));
			m_State = EState.eAttackIdle;
		}
	}


	//===================================================================
	// 投げ攻撃
	//===================================================================
	private void ThrowAttack()
	{
		// CheckThrow runs each frame of the throw; the state ends when IsPlayAttack turns false,
		// then switches the collider off, waits 3 seconds and attaches a new object to the right
		// hand.
		CheckThrow();

		// アニメ終了待ち
		if( Anim.IsPlayAttack() == false ){
			SetCollider(false);
			m_Timer.Set( THROW_IDLE_TIME );
			AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
			m_State = EState.eThrowAttackIdle;
		}
	}

	private void ThrowAttackIdle()
	{
		// After the wait the hunter returns to AttackMove, where the throw timer and range checks
		// run again.
		if( m_Timer.Update() ){
			m_State = EState.eAttackMove;
		}
	}



	//===================================================================
	// 攻撃メール戻ってきた時の追跡対象方向
	//===================================================================
	override protected void SetAttack()
	{
		Vector3		tgtPos = GetTgtPosInAtk();
		
		// Already in attack mode uses the one-argument TgtRot; a first entry passes false as well.
		if( m_DamageState == EDamageState.eAttack ){
			TgtRot( tgtPos );
		}else{
			TgtRot( tgtPos, false );
		}
		
		
		m_MoveSpeed = BaseParam.AtkWalkSpd;
		if( m_EnemyType != HuntDefine.EEnemyType.eHunter ){
			Anim.PlayMove( HEnemyAnim.EMove.eTackle, BaseParam.AtkAnimSpd );
		}
		
		// m_DamageState is set last, so the check above still sees the old value; afterwards
		// AttackMove stops calling this method.
		m_State = EState.eAttackMove;
		m_DamageState = EDamageState.eAttack;
	}
	

	//===================================================================
	// 判定方向チェック
	//===================================================================
	private bool CheckTgtDir()
	{
		// Measures from ModelObj's position but compares with this transform's forward; y is
		// zeroed so only the horizontal direction counts.
		Vector3		tgtVec = m_FPC.transform.position - ModelObj.transform.position;
		tgtVec.y = 0.0f;
		tgtVec.Normalize();
		
		if( Vector3.Dot( tgtVec, transform.forward ) >= TGT_DIR_DOT ){
			return true;
		}
		return false;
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
