/*
 * Runs a zombie-type enemy whose behaviour depends on m_EnemyType. Walkers roam and fight, hunters
 * stand still and throw an object held in the right hand, attackers start in attack mode, and the
 * two straight types follow a straight path. Start picks the first state for each type. Update
 * dispatches by type and then by m_State, and always ends with UpdateBase. Melee loops AttackMove
 * → AttackIdle → Attack → AttackIdle on m_Timer, and throws go ThrowAttack → ThrowAttackIdle →
 * AttackMove.
 */
using static HuntDefine;
using UnityEngine;

/// <summary>
/// 敵処理：ゾンビ
/// </summary>
public class HEnemy06 : HEnemyBase
{
	///=====================================================================
	///	強制変更
	///=====================================================================
	public static string[]	BRAEK_POINT_PATH = new string[]{
		"Root/tall/body/waist/chest/core",			// 3番目:コア
		"Root/tall/body/waist/chest/neck/head/core"	// 7番目:コア
	};

	public const float		ATTACK_HIT_WAIT_TIME = 0.8f;		// 攻撃発生までの時間

	private const float		ATTACK_ROTATE_SPD	= 80.0f;		// 攻撃中の回転スピード
	private const float		THROW_RANGE			= 6.0f;			// 投げ攻撃の範囲
	private const float		THROW_ATTACK_TIME	= 1.4f;			// 投げ攻撃モーションの時間
	private const float		THROW_IDLE_TIME		= 3.0f;			// 投げ攻撃後の待機時間
	private const float		ATTACK_MOVE_TIME	= 2.0f;			// 攻撃モードの時の移動時間

	/// <summary>
	/// A dot product of at least 0.99 means the target is within about 8 degrees of straight ahead.
	/// </summary>
	private const float		TGT_DIR_DOT				= 0.99f;		// ターゲットの方向を向いているか判定

	// HPゲージのパス
	public const string		HP_GAUGE_PATH	= "HP_Gauge";

	// 影
	public const string		SHADOW_PATH		= "kage";

	// メッシュ
	public const string		MESH_PATH		= "en06_mesh";

	// マテリアル
	public const string		MAT_NAME		= "en06_tex01";

	// 右手のパス
	private	const string	RIGHT_HAND_PATH	= "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";





	void Start()
	{
		// This flag is the last argument to Init and is true only for the attacker type.
		bool attacker = false;
		if(m_EnemyType == EEnemyType.eAttacker){
			attacker = true;
		}

		Init(
			  HuntDefine.EEnemy.eHEnemy06
			, gameObject
			, transform.FindChild(HP_GAUGE_PATH).gameObject
			, transform.FindChild(SHADOW_PATH).gameObject
			, new HEnemyBase.MeshInfo(transform.FindChild(MESH_PATH).gameObject, MAT_NAME)
			, new HEnemyAnim06()
			, new HEnemyBase.ColiInfo[0]		// コライダー配列
			, new HEnemyBase.LostPartInfo[0]	// 部分破壊配列
			, attacker
		);

		CreateBreakPoint(BRAEK_POINT_PATH);

		// A hunter starts facing the target, holding a throw object in its right hand, in the
		// wait-before-throw state.
		if(m_EnemyType == EEnemyType.eHunter){				// 遠隔攻撃
			DirectTgtRot();
			AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
			m_State = HEnemyBase.EState.eThrowAttackIdle;
		}
		else if(m_EnemyType == EEnemyType.eAttacker){		// 攻撃のみ
			// An attacker skips roaming and starts in attack mode; the other types keep the state
			// that Init gave them.
			m_State = HEnemyBase.EState.eAttackMove;
		}
	}

	void Update()
	{
		switch(m_EnemyType){
		case EEnemyType.eWalker:	Walker();		break;
		case EEnemyType.eHunter:	Hunter();		break;
		case EEnemyType.eAttacker:	Attacker();		break;
		case EEnemyType.eStrTop:
		case EEnemyType.eStrRoof:	Straight();		break;
		}
		
		UpdateBase();
	}

	// 歩く人
	void Walker()
	{
		switch(m_State){
		case HEnemyBase.EState.eIdle:				Idle();					break;
		case HEnemyBase.EState.eMove:				Move();					break;
		case HEnemyBase.EState.eDamage:				Damage();				break;
		case HEnemyBase.EState.eDead:				Dead();					break;
		case HEnemyBase.EState.eAttackMove:			AttackMove();			break;
		case HEnemyBase.EState.eAttackIdle:			AttackIdle();			break;
		case HEnemyBase.EState.eAttack:				Attack();				break;
		}
	}

	// 遠くから攻撃
	void Hunter()
	{
		// The hunter's states are updated only while IsGameStart is false.
		if(m_SceneHunt.IsGameStart){
			return;
		}

		switch(m_State){
		case HEnemyBase.EState.eDamage:				Damage();					break;
		case HEnemyBase.EState.eDead:				Dead();						break;
		case HEnemyBase.EState.eAttackMove:			AttackMove();				break;
		case HEnemyBase.EState.eAttackIdle:			AttackIdle();				break;
		case HEnemyBase.EState.eAttack:				Attack();					break;
		case HEnemyBase.EState.eThrowAttack:		ThrowAttack();				break;
		case HEnemyBase.EState.eThrowAttackIdle:	ThrowAttackIdle();			break;
		}
	}

	// 攻撃のみ
	void Attacker()
	{
		// Same gate as Hunter: nothing is updated while IsGameStart is true.
		if(m_SceneHunt.IsGameStart){
			return;
		}

		switch(m_State){
		case HEnemyBase.EState.eDamage:				Damage();				break;
		case HEnemyBase.EState.eDead:				Dead();					break;
		case HEnemyBase.EState.eAttackMove:			AttackMove();			break;
		case HEnemyBase.EState.eAttackIdle:			AttackIdle();			break;
		case HEnemyBase.EState.eAttack:				Attack();				break;
		case HEnemyBase.EState.eThrowAttack:		ThrowAttack();			break;
		case HEnemyBase.EState.eThrowAttackIdle:	ThrowAttackIdle();		break;
		}
	}

	// 直進
	void Straight()
	{
		// The straight types use MoveStraight instead of Move and have no attack states.
		switch(m_State){
		case HEnemyBase.EState.eIdle:				Idle();					break;
		case HEnemyBase.EState.eMove:				MoveStraight();			break;
		case HEnemyBase.EState.eDamage:				Damage();				break;
		case HEnemyBase.EState.eDead:				Dead();					break;
		}
	}

	// ダメージ
	void Damage()
	{
		if(!Anim.IsPlayDamage()){						// ダメージアニメーションが終わったら
			// ブレイクポイント開放
			BreakState.LockBreak();

			// A walker fights back if it was hit while attacking, if a random roll falls under
			// DamageAtkRatio, or if a break point is open; otherwise it runs away.
			switch(m_EnemyType){						// 敵のタイプで動き分岐
			case EEnemyType.eWalker:		// 歩く人
				// 攻撃かランダムでアニメーション
				if(m_DamageState == EDamageState.eAttack
				|| UnityEngine.Random.value < BaseParam.DamageAtkRatio
				|| BreakPointOpen){
					// 攻撃リストを参照して、攻撃するか判定する
					if(JudgeAttack()){						// 攻撃
						SetAttack();
					}
					// 攻撃できない時は、近づく
					else{
						// 50cmの余裕込み
						float	dist = TgtDist() - 4.0f;
						// The walk target stops 4.0 short of the target. Example: from a distance
						// of 12 it walks 8.
						SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, dist);
						m_MoveCount = 4;
					}
				}
				else{
					SetRunAway();
				}
				break;

			// 遠くから攻撃
			case EEnemyType.eHunter:
				// 投げモーションしてないときのダメージ
				if(m_ThrowObj == null){
					// 右手に再アタッチ
					AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
				}

				// A hunter re-arms if its throw object is gone, turns to the target, and waits a
				// random 0 to AtkInterval seconds before the next throw check.
				DirectTgtRot();
				m_Timer.Set(Random.Range(0.0f, BaseParam.AtkInterval));
				m_State = HEnemyBase.EState.eThrowAttackIdle;
				break;

			// 攻撃のみ
			case EEnemyType.eAttacker:
				SetAttack();
				break;

			case EEnemyType.eStrTop:				// 直進
			case EEnemyType.eStrRoof:
				SetRunAwayStr();
				break;
			}

			// 近くによってるかチェック
			if(TgtDist() < BaseParam.AtkRange){
				// While this flag is set, AttackMove will not start a melee attack; it is cleared
				// the first time the target is seen outside AtkRange.
				m_DamageInAtkRange	= true;
			}
		}
	}

	void AttackMove()
	{
		// 歩く人以外は攻撃モードにするか判定
		if(m_EnemyType != EEnemyType.eWalker
		&& m_DamageState != EDamageState.eAttack){
			// Non-walkers not already in the attack damage state skip this frame if
			// IsEnableAttacker returns true; otherwise they switch to attack with SetAttack.
			if(IsEnableAttacker()){
				return;
			}

			SetAttack();
		}

		switch(m_MoveState){
		case EMoveState.eRotate:
			Rotate(ENEMY_MOVE_ROTATE);
			break;

		case EMoveState.eMove:
			// 遠距離用は近づかないので移動計算しない
			if(m_EnemyType != EEnemyType.eHunter){
				// Hunters never close in; they only check distance and facing for a throw.
				TgtRot(false);
				MoveCalc();
				Rotate(ATTACK_ROTATE_SPD);
			}

			float	tDist = TgtDist();
			// Inside range: face the target, register the hit delay, idle, and wait a random
			// AtkWaitTimeMin to AtkWaitTimeMax seconds.
			if(tDist < BaseParam.AtkRange){		// 攻撃範囲内
				if(!m_DamageInAtkRange){
					DirectTgtRot();
					EntryAttack(ATTACK_HIT_WAIT_TIME);
					Anim.PlayIdle();
					m_Timer.Set(Random.Range(BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax));
					m_State = HEnemyBase.EState.eAttackIdle;
				}
			}
			else{								// 攻撃範囲外
				m_DamageInAtkRange	= false;
				// 遠距離で且つプレイヤーの方を向いたら投げ攻撃
				if(m_ThrowObj != null && m_Timer.Update() && CheckTgtDir()){
					// A throw needs a held object, an expired timer and a facing within
					// TGT_DIR_DOT. Because of short-circuiting, the timer only advances while an
					// object is held. Beyond THROW_RANGE (6) the throw starts.
					if(tDist > THROW_RANGE){		// 一定距離から投げ攻撃
						SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);
						// 投げモーション
						Anim.PlayThrow();
						m_Timer.Set(THROW_ATTACK_TIME);
						m_State = HEnemyBase.EState.eThrowAttack;
					}
					else{
						// Too close to throw: the reference is dropped, so throw checks stop until
						// Damage or ThrowAttack attaches a new object.
						m_ThrowObj = null;
					}
				}
			}

			break;
		}
	}

	// 攻撃待機
	void AttackIdle()
	{
		// Waits on the timer set by AttackMove or Attack, then starts the swing.
		if(m_Timer.Update()){
			EntryAttack(ATTACK_HIT_WAIT_TIME);

			// サウンド再生
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);

			Anim.PlayAttack();
			m_State = HEnemyBase.EState.eAttack;
		}
	}

	// 攻撃
	void Attack()
	{
		if(IsAttack()){
			// サウンド再生
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND4003, false);

			AttackBase();
		}


		// 攻撃アニメーションが終わったら
		if(!Anim.IsPlayAttack()){
			SetCollider(false);
			// The next wait is AtkInterval plus a random 0–2 s; with an interval of 3 s it is 3–5
			// s.
			m_Timer.Set(BaseParam.AtkInterval + Random.Range(0.0f, 2.0f));
			m_State = HEnemyBase.EState.eAttackIdle;
		}
	}

	// 投げ攻撃中の処理
	void ThrowAttack()
	{
		// CheckThrow is called every frame of the throw. The state ends when IsPlayAttack reports
		// false, and then a fresh object is attached and a 3 s wait begins.
		CheckThrow();

		// 投げ攻撃アニメーションが終わったら
		if(!Anim.IsPlayAttack()){
			SetCollider(false);
			m_Timer.Set(THROW_IDLE_TIME);
			AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
			m_State = HEnemyBase.EState.eThrowAttackIdle;
		}
	}

	// 投げ攻撃待機
	void ThrowAttackIdle()
	{
		// タイマー更新
		if(m_Timer.Update()){
			// Back in AttackMove, distance and facing are checked again to pick a throw or a melee
			// attack.
			m_State = HEnemyBase.EState.eAttackMove;
		}
	}




	bool CheckTgtDir()
	{
		// Horizontal direction from the model to the player; y is zeroed so a height difference
		// does not affect the facing test against this object's forward vector.
		UnityEngine.Vector3	dir	= m_FPC.transform.position - ModelObj.transform.position;
		dir.y = 0.0f;
		dir.Normalize();

		if(UnityEngine.Vector3.Dot(dir, transform.forward) >= TGT_DIR_DOT){
			return true;
		}

		return false;
	}

	// ダメージ状態のアニメーション、移動スピードをセット
	void SetDamageAnim()
	{
		// While holding a throw object, the enemy moves at WalkSpdMax, otherwise at AtkWalkSpd;
		// both use the attack move animation.
		if(m_ThrowObj != null){
			m_MoveSpeed = BaseParam.WalkSpdMax;
			Anim.PlayMove(HEnemyAnim.EMove.eAttack, m_MoveSpeed);
		}
		else{
			m_MoveSpeed = BaseParam.AtkWalkSpd;
			Anim.PlayMove(HEnemyAnim.EMove.eAttack, m_MoveSpeed);
		}
	}
}
