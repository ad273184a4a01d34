/*
 * Runs a cockroach-type enemy with the same melee flow as the zombie but without throwing. Update
 * dispatches by m_EnemyType (walker, attacker or the two straight types) and then by m_State, and
 * always ends with UpdateBase. A hunter type has no case, so it gets only UpdateBase. Melee loops
 * AttackMove → AttackIdle → Attack → AttackIdle, each step timed by m_Timer.
 */
using UnityEngine;

/// <summary>
/// 敵処理：ゴキブリ
/// </summary>
public class HEnemy07 : HEnemyBase
{
	///=====================================================================
	///	強制変更
	///=====================================================================
	public static string[]	BRAEK_POINT_PATH = new string[]{
		"root/tall/body/hip/waist/core",				// 3番目:コア
		"root/tall/body/hip/waist/chest/head/core 1"	// 7番目:コア
	};

	public const float		ATTACK_HIT_WAIT_TIME	= 0.75f;			// 攻撃発生までの時間

	private const float		ATTACK_ROTATE_SPD		= 100.0f;			// 攻撃中の回転スピード

	// HPゲージのパス
	public const string		HP_GAUGE_PATH	= "root/HP_Gauge";

	// 影
	public const string		SHADOW_PATH		= "kage";

	// メッシュ
	public const string		MESH_PATH		= "root";

	// マテリアル
	public const string		MAT_NAME		= "en10_tex01";





	void Start()
	{
		bool attacker = false;
		// True only for the attacker type; passed as the last argument to Init.
		if(m_EnemyType == HuntDefine.EEnemyType.eAttacker){
			attacker = true;
		}

		Init(
			  HuntDefine.EEnemy.eHEnemy07
			, gameObject
			, transform.FindChild(HP_GAUGE_PATH).gameObject
			, transform.FindChild(SHADOW_PATH).gameObject
			, new HEnemyBase.MeshInfo(transform.FindChild(MESH_PATH).gameObject, MAT_NAME)
			, new HEnemyAnim07()
			, new HEnemyBase.ColiInfo[0]		// コライダー配列
			, new HEnemyBase.LostPartInfo[0]	// 部分破壊配列
			, attacker
		);

		CreateBreakPoint(BRAEK_POINT_PATH);

		// 攻撃のみ
		if(m_EnemyType == HuntDefine.EEnemyType.eAttacker){
			// An attacker starts in attack mode; the other types keep the state set by Init.
			m_State = HEnemyBase.EState.eAttackMove;
		}
	}

	void Update()
	{
		switch(m_EnemyType){
		case HuntDefine.EEnemyType.eWalker:		Walker();		break;
		case HuntDefine.EEnemyType.eAttacker:	Attacker();		break;
		case HuntDefine.EEnemyType.eStrTop:
		case HuntDefine.EEnemyType.eStrRoof:	Straight();		break;
		}

		UpdateBase();
	}

	void Walker()
	{
		switch(m_State){
		case HEnemyBase.EState.eIdle:			Idle();					break;
		case HEnemyBase.EState.eMove:			Move();					break;
		case HEnemyBase.EState.eDamage:			Damage();				break;
		case HEnemyBase.EState.eDead:			Dead();					break;
		case HEnemyBase.EState.eAttackMove:		AttackMove();			break;
		case HEnemyBase.EState.eAttackIdle:		AttackIdle();			break;
		case HEnemyBase.EState.eAttack:			Attack();				break;
		}
	}

	// 攻撃のみ
	void Attacker()
	{
		// The attacker's states are updated only while IsGameStart is false.
		if(m_SceneHunt.IsGameStart){
			return;
		}

		switch(m_State){
		case HEnemyBase.EState.eDamage:			Damage();				break;
		case HEnemyBase.EState.eDead:			Dead();					break;
		case HEnemyBase.EState.eAttackMove:		AttackMove();			break;
		case HEnemyBase.EState.eAttackIdle:		AttackIdle();			break;
		case HEnemyBase.EState.eAttack:			Attack();				break;
		}
	}

	// 直進
	void Straight()
	{
		switch(m_State){
		case HEnemyBase.EState.eIdle:			Idle();					break;
		case HEnemyBase.EState.eMove:			MoveStraight();			break;
		case HEnemyBase.EState.eDamage:			Damage();				break;
		case HEnemyBase.EState.eDead:			Dead();					break;
		}
	}

	// ダメージ
	void Damage()
	{
		if(!Anim.IsPlayDamage()){						// ダメージアニメーションが終わったら
			// ブレイクポイント開放
			BreakState.LockBreak();

			// Once the damage animation ends, the break point is locked again and the next state
			// is chosen by type.
			switch(m_EnemyType){						// 敵のタイプで動き分岐
			case HuntDefine.EEnemyType.eWalker:							// 歩く人
				// 攻撃かランダムでアニメーション
				if(m_DamageState == EDamageState.eAttack
				|| Random.value < BaseParam.DamageAtkRatio
				|| BreakPointOpen){
					// 攻撃リストを参照して、攻撃するか判定する
					if(JudgeAttack()){						// 攻撃
						SetAttack();
					}
					// 攻撃できない時は、近づく
					else{
						// 50cmの余裕込み
						float	dist = TgtDist() - 4.0f;
						// The walk target stops 4.0 short of the target; from a distance of 10 it
						// walks 6.
						SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, dist);
						m_MoveCount = 4;
					}
				}
				else{
					SetRunAway();
				}
				break;

			case HuntDefine.EEnemyType.eAttacker:		// 攻撃のみ
				SetAttack();
				break;

			case HuntDefine.EEnemyType.eStrTop:			// 直進
			case HuntDefine.EEnemyType.eStrRoof:
				SetRunAwayStr();
				break;
			}

			// 近くによってるかチェック
			if(TgtDist() < BaseParam.AtkRange){
				// Blocks a new melee start in AttackMove until the target has been seen outside
				// AtkRange.
				m_DamageInAtkRange	= true;
			}
		}
	}

	void AttackMove()
	{
		// 歩く人以外は攻撃モードにするか判定
		if(m_EnemyType != HuntDefine.EEnemyType.eWalker
		&& m_DamageState != EDamageState.eAttack){
			// Non-walkers not already in the attack damage state pause this frame if
			// IsEnableAttacker returns true; otherwise they enter attack with SetAttack.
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
			// Steers toward the target, moves, then turns at ATTACK_ROTATE_SPD (100), which is
			// faster than the zombie's 80.
			TgtRot(false);
			MoveCalc();

			Rotate(ATTACK_ROTATE_SPD);

			float	tDist = TgtDist();
			if(tDist < BaseParam.AtkRange){		// 攻撃範囲内
				// Inside range and not blocked: face the target, register the 0.75 s hit delay,
				// idle, and wait a random AtkWaitTimeMin to AtkWaitTimeMax seconds.
				if(!m_DamageInAtkRange){
					DirectTgtRot();
					EntryAttack(ATTACK_HIT_WAIT_TIME);
					Anim.PlayIdle();
					m_Timer.Set(Random.Range(BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax));
					m_State = EState.eAttackIdle;
				}
			}
			else{								// 攻撃範囲外
				// Leaving range clears the block set in Damage, so the next approach can attack.
				m_DamageInAtkRange	= false;
			}
			break;
		}
	}

	// 攻撃待機
	void AttackIdle()
	{
		// When the wait ends, the attack is registered and the attack sound and animation start
		// together.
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
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND4005, false);

			AttackBase();
		}


		// 攻撃アニメーションが終わったら
		if(!Anim.IsPlayAttack()){
			SetCollider(false);
			// The next wait is AtkInterval plus a random 0–2 s.
			m_Timer.Set(BaseParam.AtkInterval + Random.Range(0.0f, 2.0f));
			m_State = HEnemyBase.EState.eAttackIdle;
		}
	}

	// ダメージ状態のアニメーション、移動スピードをセット
	void SetDamageAnim()
	{
		// With a throw object held it moves at WalkSpdMax, otherwise at AtkWalkSpd, both with the
		// attack move animation.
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
