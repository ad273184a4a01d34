/*
 * Runs the bomb enemy's per-frame behaviour as a state machine over m_State, and decides how it
 * reacts to bullets. A bullet that misses both the head collider and every break point does no
 * damage through CheckHitCalc2. Instead, Approach fades the enemy out with the HEnemyDisapp05
 * component and waits DISAPPEAR_TIME. AttackMove then moves it to a random spot near the target
 * and fades it back in. In eAttackIdle it counts down m_AtkInterval and, when in range, picks one
 * of two attacks at random; Update runs UpdateBase after each state handler.
 */
using static HuntDefine;
using UnityEngine;

/// <summary>
/// 敵処理：ボム
/// </summary>
public class HEnemy05 : HEnemyBase
{
	///=====================================================================
	///	強制変更
	///=====================================================================
	static string[]	BRAEK_POINT_PATH = new string[]{
		"Root/tall/body/waist/chest/neck/head/core 1"		// 5番目:コア
	};
	

	private const float ATTACK_1_HIT_WAIT_TIME = 0.8f;		// 攻撃1発生までの時間
	private const float ATTACK_2_HIT_WAIT_TIME = 1.8f;		// 攻撃2発生までの時間

	private const float DISAPPEAR_TIME = 0.5f;				// 消えてる時間


	private const float LR_ANGLE = 10f;						// 移動の左右振れ幅


	private bool		m_AttackMode;						// 攻撃モードか
	private float		m_AtkInterval;						// 攻撃間隔
	
	private HEnemyDisapp05	m_Disapp;



	//----------------------------------------------------------------------
	//!	@brief		ダメージ判定(c#から呼ばれます)
	//!	@param[in]	other		当たり判定
	//!	@param[in]	hitPos		当たった位置
	//!	@param[in]	breakPoint	ブレイクポイント判定
	//!	@param[in]	breakPointIdx	ブレイクポイント判定
	//!	@param[in]	hitColi		当たったコライダー
	//----------------------------------------------------------------------
	public override void HitCalc(Collider other, UnityEngine.Vector3 hitPos, bool breakPoint, int breakPointIdx, GameObject hitColi)
	{
		// Only colliders tagged as player bullets are handled; every other tag is ignored.
		if(other.tag == "ShotBullet"){
			// A true result from CheckHitCalc1 ends the handling of this hit.
			if(CheckHitCalc1(other, hitPos, breakPoint)){
				return;
			}

			// Body hits never reach CheckHitCalc2; the enemy vanishes and re-enters its attack
			// cycle instead.
			if(!CheckShot(breakPoint, hitColi.name)){
				Approach();				// 近づいて攻撃
				return;
			}

			CheckHitCalc2(other, hitPos, breakPoint, breakPointIdx, hitColi);
		}
	}

	void Start()
	{
		Init(
			HuntDefine.EEnemy.eHEnemy05,
			  gameObject
			, transform.FindChild("Root/tall/body/waist/chest/neck").gameObject
			, transform.FindChild("Root/tall/body/waist").gameObject
			, new HEnemyBase.MeshInfo(transform.FindChild("Root").gameObject, "en05_tex01")
			, new HEnemyAnim05()
			, new HEnemyBase.ColiInfo[0]				// コライダー配列
			, new HEnemyBase.LostPartInfo[0]			// 部分破壊配列
			, false
		);

		CreateBreakPoint(BRAEK_POINT_PATH);

		m_AttackMode = false;

		// The component is added after Init and CreateBreakPoint because its Init hides or shows
		// the break points and the shadow through this enemy.
		m_Disapp = gameObject.AddComponent<HEnemyDisapp05>();
		m_Disapp.Init(this);
	}

	void Update()
	{
		switch(m_State){
		case HEnemyBase.EState.eIdle:
			Idle();
			break;

		case HEnemyBase.EState.eMove:
			Move();
			break;

		case HEnemyBase.EState.eDamage:
			Damage();
			break;

		case HEnemyBase.EState.eDead:
			Dead();
			break;

		case HEnemyBase.EState.eAttackMove:
			AttackMove();
			break;

		case HEnemyBase.EState.eAttackIdle:
			AttackIdle();
			break;

		case HEnemyBase.EState.eAttack:
			Attack();
			break;
		}


		// Runs every frame after the state handler, whatever the state.
		UpdateBase();
	}

	void Damage()
	{
		// ダメージアニメーションが終わったら
		if(!Anim.IsPlayDamage()){
			// After a damage animation the enemy does not walk on; it goes straight back to the
			// vanish-and-reappear cycle.
			Approach();				// 近づいて攻撃
		}
	}

	// 攻撃時準備中
	void AttackMove()
	{
		// The timer was set by Approach; the enemy moves only once it has had time to fade out
		// fully (0.5 s against a 0.15 s fade-out), so it fades back in at the new spot.
		if(m_Timer.Update()){
			ApproachMove();
			DirectTgtRot();
			m_Disapp.Disappear(false);
			m_AtkInterval = BaseParam.AtkInterval;
			m_State = HEnemyBase.EState.eAttackIdle;
		}
	}

	// 攻撃待機
	void AttackIdle()
	{
		float	tgtDist = TgtDist();

		// Outside AtkRange the enemy keeps walking with MoveCalc while the interval counts down.
		if(tgtDist > BaseParam.AtkRange){			// 攻撃範囲外だったら
			m_AttackMode = false;
			MoveCalc();
		}
		else{										// 攻撃範囲内だったら
			m_AttackMode = true;
		}

		m_AtkInterval -= UnityEngine.Time.deltaTime;
		if(m_AtkInterval < 0.0f){					// 攻撃間隔が0になった場合
			if(m_AttackMode){						// 攻撃中
				HEnemyAnim.EAtk		atk = HEnemyAnim.EAtk.eAtk1;
				float				hitTime = ATTACK_1_HIT_WAIT_TIME;
				// Each attack has a 50% chance, and each is paired with its own hit delay (0.8 s
				// or 1.8 s).
				if(UnityEngine.Random.value < 0.5f){
					atk = HEnemyAnim.EAtk.eAtk2;
					hitTime = ATTACK_2_HIT_WAIT_TIME;
				}

				// サウンド再生
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);

				EntryAttack(hitTime);
				Anim.PlayAttack(atk);
				m_State = HEnemyBase.EState.eAttack;
			}
			else if(tgtDist > BaseParam.AtkRange){
				Approach();							// 近づいて攻撃
			}
			else{
				m_AtkInterval = BaseParam.AtkInterval;
			}
		}
	}

	// 攻撃
	void Attack()
	{
		// 攻撃
		if(IsAttack()){
			AttackBase();
		}

		// When the attack animation ends, the collider is switched off and a full AtkInterval must
		// pass before the next attack.
		if(!Anim.IsPlayAttack()){
			SetCollider(false);
			m_AtkInterval = BaseParam.AtkInterval;
			m_State = HEnemyBase.EState.eAttackIdle;
		}
	}

	// ショットチェック
	bool CheckShot(bool breakPoint, string hitColiName)
	{
		// Returns true for a hit on the head collider or on any break point.
		if(hitColiName.Equals("Coli_Head") || breakPoint){
			return true;
		}

		return false;
	}




	// 近づいて攻撃
	void Approach()
	{
		// ブレイクポイント開放
		BreakState.LockBreak();
		// The fade-out only starts if the enemy is fully shown; it also turns off the enemy's
		// colliders.
		m_Disapp.Disappear(true);

		Anim.PlayIdle();
				
		m_Timer.Set(DISAPPEAR_TIME);
		m_State = HEnemyBase.EState.eAttackMove;
	}

	// 近づき中
	void ApproachMove()
	{
		// The new distance is the current distance minus AtkWalkSpd, but never less than AtkRange.
		// Example: distance 10, AtkWalkSpd 3, AtkRange 4 gives 7; distance 6 gives 3, raised to 4.
		float		spd		= TgtDist() - BaseParam.AtkWalkSpd;
		if(spd < BaseParam.AtkRange){
			spd = BaseParam.AtkRange;
		}

		// The reversed target direction is turned by a random angle within ±LR_ANGLE about the
		// vertical axis, then scaled by spd to give the new position.
		UnityEngine.Vector3	dir		= TgtDir() * -1.0f;
		UnityEngine.Quaternion	rot		= UnityEngine.Quaternion.AngleAxis(
												  UnityEngine.Random.Range(-LR_ANGLE, LR_ANGLE)
												, UnityEngine.Vector3.up
											);
		dir	= rot * dir;
		ModelObj.transform.position = dir * spd;
	}
}
