/*
 * Flying enemy that runs the HEnemyBase state machine each frame, while an HEnemyBirdFly component
 * added at start animates its height. The bird picks walk legs, run-aways and attacks on its own
 * timer and tells the fly component which height motion to play and for how long. m_DamageState
 * records whether a run or an attack is already under way, so later legs do not restart that
 * motion. While the UI manager is locked, animation and flight pause and no state logic or
 * UpdateBase runs.
 */
using UnityEngine;

public class HEnemyBird : HEnemyBase
{
	public const float ATTACK_HIT_WAIT_TIME  = 0.0f;//Attackアニメを考慮する

	const float BASE_Y = 6f;
	const float ATTACK_ROTATE_SPD = 150f;
	const float ATTACK_HIGH_POS = 1f;
    const float ATTACK_BASE_RADIUS = 10f;
	const float NORMAL_MOVE_RATIO = 0.3f;
	const float NORMAL_MOVE_APP = 30f;
	const float CHANGE_HIGH_APP = 40f;
	const float CURVE_MOVE_APP = 30f;

	/// <summary>
	/// Number of timed legs before the bird returns to idle: 3 while running away, 4 otherwise.
	/// </summary>
	int	m_MaxCount;

	HEnemyBirdFly	m_EnemyFly;

    void Start()
    {
        // The fly component sets its rest height from this object's current position. That height
        // then replaces the spawn height, so the bird starts airborne.
        Init(new HEnemyAnim08(), new HEnemyBase.ColiInfo[0], new LostPartInfo[0], false);
		m_EnemyFly = gameObject.AddComponent<HEnemyBirdFly>();
		m_EnemyFly.Init(this);
		m_FirstPos.y = m_EnemyFly.GetHigh();
		gameObject.transform.localPosition = m_FirstPos;
    }

	// Update is called once per frame
	void Update()
	{
		if (m_Scene.UIManager.Locked)
		{
			Anim.Anim.enabled = false;
			m_EnemyFly.SetPauseViaMng(true);
			return;
		}
		else
		{
			Anim.Anim.enabled = true;
			m_EnemyFly.SetPauseViaMng(false);
		}

		switch (m_State)
		{
			case EState.eIdle:		Idle();		break;
			case EState.eMove:		Move();		break;
			case EState.eDamage:	Damage();	break;
			case EState.eDead:		Dead();		break;
			case EState.eAttackMove:	AttackMove();	break;
			case EState.eAttack:	Attack();	break;
			// The stun pause is reapplied every frame and lifted only when Stun's timer expires.
			case EState.eStun:	m_EnemyFly.SetPause(true); Stun();		break;
		}

		UpdateBase();
	}

	protected override void Idle()
	{
		// When the idle wait ends, a walk leg starts. Only if no run-away is active and the fly
		// component is idle does it also add a height change or a bob, with even odds.
		if (m_Timer.Update())
		{
			SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
			if (m_DamageState != EDamageState.eRunAway
			&& m_EnemyFly.IsIdle())
			{
				if (Random.value < 0.5f)
				{
					m_EnemyFly.SetChangeHigh();
				}
				else
				{
					m_EnemyFly.SetCurve();
				}
			}
		}
	}

	protected override void Move()
	{
		switch (m_MoveState)
		{
			case EMoveState.eRotate:
				Rotate(ENEMY_MOVE_ROTATE);
				break;
			case EMoveState.eMove:
				MoveCalc();
				Rotate(ENEMY_MOVE_ROTATE);

				// Each expired timer ends one leg and plans the next before the count check. So
				// the third run-away leg or fourth walk leg is planned and then dropped for idle.
				if (m_Timer.Update())
				{
					m_MoveCount++;
					if(m_DamageState == EDamageState.eRunAway)
					{
						m_MaxCount	= 3;
						SetRunAway();
					}
					else
					{
						m_MaxCount	= 4;
						SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
					}

					if (m_MoveCount >= m_MaxCount)
					{
						m_Timer.Set(0f);
						m_DamageState = EDamageState.eIdle;
						m_MoveCount = 0;
						m_MaxCount	= 0;
						m_State = EState.eIdle;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Called every frame in the damage state. An ongoing tackle keeps attacking. An attack already
	/// under way re-enters SetAttack, which then keeps its timer. Otherwise the bird attacks with
	/// probability DamageAtkRatio and runs away on the rest.
	/// </summary>
	void Damage()
	{
		this.m_ModelConfig.LockBreak();
		if(m_EnemyFly.IsTackle())
		{
			m_EnemyFly.SetAttackAnim();
			m_DamageState = EDamageState.eAttack;
			m_State = EState.eAttackMove;
		}
		else if (m_DamageState == EDamageState.eAttack || Random.value < BaseParam.DamageAtkRatio)
		{
			SetAttack();
		}
		else
		{
			SetRunAway();
		}
	}

	void AttackMove()
	{
		switch (m_MoveState)
		{
			case EMoveState.eRotate:
				TgtRot();
				MoveCalc();
				Rotate(ATTACK_ROTATE_SPD);
				break;

			case EMoveState.eMove:
				MoveCalc();
				Rotate(ATTACK_ROTATE_SPD);

				if(m_Timer.Update())
				{
					m_EnemyFly.SetHigh(gameObject.transform.position.y);
					m_ModelConfig.SetActiveObject(true);
					m_Timer.Set(0f);
					m_DamageState = EDamageState.eIdle;
					m_State = EState.eIdle;
				}

				// The first time the target is within AtkRange, the hit is entered and the state
				// goes to eAttack, which returns here next frame. While tackling, the model hides
				// within a quarter of that range.
				if(m_DamageState != EDamageState.eTackle)
				{
					if(TgtDist() < BaseParam.AtkRange)
					{
						m_DamageState = EDamageState.eTackle;
						EntryAttack(0f);
						m_State = EState.eAttack;
					}
				}
				else
				{
					if(TgtDist() < BaseParam.AtkRange/4f)
					{
						m_ModelConfig.SetActiveObject(false);
					}
					else
					{
						m_ModelConfig.SetActiveObject(true);
					}
				}
				break;
		}
	}

	void Attack()
	{
		if (IsAttack())
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND4004, false);
			AttackBase();
		}
		m_State = EState.eAttackMove;
	}

	protected override void Stun()
	{
		if (m_Timer.Update())
		{
			m_EnemyFly.SetPause(false);
			switch (m_PreState)
			{
				case EState.eAttackIdle:
				case EState.eAttack:
					// Resumes with the fly component's remaining arc time, so both timers still
					// finish together.
					m_Timer.Set(m_EnemyFly.GetLestTime());
					m_DamageState = EDamageState.eTackle;
					m_State = EState.eAttackMove;
					break;
				case EState.eAttackMove:
					m_Timer.Set(m_EnemyFly.GetLestTime());
					m_State = EState.eAttackMove;
					break;

				case EState.eThrow:
				case EState.eThrowAttack:
				case EState.eThrowAttackIdle:
					m_State = EState.eThrowAttackIdle;
					break;

				default:
					switch (m_EnemyType)
					{
						case HuntDefine.EEnemyType.eStrTop:
						case HuntDefine.EEnemyType.eStrRoof:		SetMoveStraight(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);	break;
						default:	SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);	break;
					}
					break;
			}
		}
	}

	protected override void SetMove(float moveSpdMin, float moveSpdMax, float timer)
	{
		// Leg time is distance over speed, so the leg ends on arrival: 4 units at speed 2 take 2
		// s.
		Vector3 tgtPos	= GetTgtPosInMoveCir(TgtDist(), 2f); 

		TgtRot(tgtPos);
		m_MoveSpeed = Random.Range(moveSpdMin, moveSpdMax);
		Anim.PlayMove(HEnemyAnim.EMove.eNormal, BaseParam.WalkAnimSpd);
		m_Timer.Set(TgtDist(tgtPos)/m_MoveSpeed);
		m_State = EState.eMove;
	}

	protected override void SetRunAway()
	{
		Vector3 tgtPos	= GetTgtPosInMoveCir(TgtDist(), 4f); 

		TgtRot(tgtPos);
		m_MoveSpeed = BaseParam.RunAwaySpd;
		Anim.PlayMove(HEnemyAnim.EMove.eRunAway, BaseParam.RunAwayAnimSpd);
		m_EnemyFly.SetPause(false);
		
		float time = TgtDist(tgtPos)/m_MoveSpeed;
		m_Timer.Set(time);
		// Only the first leg of a run-away starts the fly component's glide; later legs leave it
		// running.
		if(m_DamageState != EDamageState.eRunAway)
		{
			m_EnemyFly.SetRunAway(time);
		}
		m_DamageState = EDamageState.eRunAway;
		
		m_State = EState.eMove;
	}

	protected override void SetAttack()
	{
		if(m_DamageState != EDamageState.eAttack)
		{
            // Speed grows with distance, so time = dist * 2 / (dist * AtkWalkSpd / 10) = 20 /
            // AtkWalkSpd whatever the distance. For example, 5 units at AtkWalkSpd 3 give speed
            // 1.5 and 6.67 s.
            float length = TgtDist() * BaseParam.AtkWalkSpd;
            m_MoveSpeed = length / (ATTACK_BASE_RADIUS);
            float time = TgtDist() * 2f / m_MoveSpeed;
			m_Timer.Set(time);
			m_EnemyFly.SetAttack(time);
		}

		TgtRot();
		Anim.PlayMove(HEnemyAnim.EMove.eAttack, m_MoveSpeed);
		m_EnemyFly.SetAttackAnim();
		m_EnemyFly.SetPause(false);
		m_DamageState = EDamageState.eAttack;
		m_State = EState.eAttackMove;
	}
}
