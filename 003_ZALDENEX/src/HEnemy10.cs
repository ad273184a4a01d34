/*
 * Drives one hunt enemy as a per-frame state machine on top of HEnemyBase. Start passes the HP
 * gauge, shadow and mesh children and an HEnemyAnim10 to Init, registers one break point, and puts
 * attacker-type enemies straight into eAttackMove. Each Update routes by m_EnemyType to a
 * dispatcher that runs the handler for the current m_State, then calls UpdateBase. The attack loop
 * closes in during eAttackMove until the target is within AtkRange, waits a random time in
 * eAttackIdle, swings in eAttack, and returns to eAttackIdle with a new interval.
 */
using UnityEngine;

public class HEnemy10 : HEnemyBase
{
	/// <summary>
	/// Delay handed to EntryAttack both when the enemy stops inside range and again when each swing
	/// begins.
	/// </summary>
	public const float ATTACK_HIT_WAIT_TIME = 0.75f;
	/// <summary>
	/// Turn rate while closing in during the eMove phase of eAttackMove; the eRotate phase uses
	/// ENEMY_MOVE_ROTATE instead.
	/// </summary>
	const float ATTACK_ROTATE_SPD = 100.0f;
	
	//HP_Gauge
	public const string HP_GAUGE_PATH = "HP_Gauge";
	
	//Shadow
	public const string SHADOW_PATH = "kage";

	//Mesh
	public const string MESH_PATH = "en12_model";
	public const string MAT_NAME = "en12_tex01";
	
	/// <summary>
	/// Child path handed to CreateBreakPoint, giving this model a single break point on its head.
	/// </summary>
	public static string[] BRAEK_POINT_PATH = 
	{
		"root/body/spine01/spine02/spine03/neck/head/core",
	};

	//----------------------------------------------

	void Start()
	{
		bool attackerFlg = false;

		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
		{
			attackerFlg = true;
		}

		// FindChild returns null when a path is missing, so a renamed child makes .gameObject
		// throw here; both info arrays are empty, so no extra colliders or lost parts are
		// registered.
		Init( 
			HuntDefine.EEnemy.eHEnemy10,
			this.gameObject,
			this.transform.FindChild( HP_GAUGE_PATH ).gameObject,
			this.transform.FindChild( SHADOW_PATH ).gameObject,
			new MeshInfo( this.transform.FindChild( MESH_PATH ).gameObject,MAT_NAME ),
			new HEnemyAnim10(),
			new ColiInfo[]
			{
			},
            new LostPartInfo[]
            {
            },
			attackerFlg
		);
		CreateBreakPoint( BRAEK_POINT_PATH );
		// Attacker types skip idle and walking and begin in the attack approach, overriding the
		// state set so far.
		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
		{
			m_State = EState.eAttackMove;
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		// eStrTop and eStrRoof share the Straight dispatcher; any other type runs no state
		// handler, but UpdateBase still runs below.
		switch( m_EnemyType )
		{
		case HuntDefine.EEnemyType.eWalker:
			Walker();
			break;
		case HuntDefine.EEnemyType.eAttacker:
			Attacker();
			break;
		case HuntDefine.EEnemyType.eStrTop:
		case HuntDefine.EEnemyType.eStrRoof:
			Straight();
			break;
		}
		UpdateBase();
	}

	private void Walker()
	{
		switch( m_State )
		{
		case EState.eIdle:
			Idle();
			break;

		case EState.eMove:
			Move();
			break;
		
		case EState.eDamage:
			Damage();
			break;

		case EState.eDead:
			Dead();
			break;
		
		case EState.eAttackMove:
			AttackMove();
			break;

		case EState.eAttackIdle:
			AttackIdle();
			break;
		
		case EState.eAttack:
			Attack();
			break;
		}
	}

	private void Attacker()
	{
		// While the scene reports IsGameStart the attacker's state is frozen for the frame, though
		// Update still calls UpdateBase.
		if( m_SceneHunt.IsGameStart ){	return;	}

		switch( m_State )
		{
		case EState.eDamage:
			Damage();
			break;

		case EState.eDead:
			Dead();
			break;

		case EState.eAttackMove:
			AttackMove();
			break;

		case EState.eAttackIdle:
			AttackIdle();
			break;

		case EState.eAttack:
			Attack();
			break;
		}
	}

	private void Straight()
	{
		switch( m_State )
		{
		case EState.eIdle:
			Idle();
			break;

		case EState.eMove:
			MoveStraight();
			break;
		
		case EState.eDamage:
			Damage();
			break;

		case EState.eDead:
			Dead();
			break;
		}
	}

	private void Damage()
	{
		// The reaction below is chosen on the first frame the damage animation is no longer
		// playing.
		if( !Anim.IsPlayDamage() )
		{
			BreakState.LockBreak();
			switch( m_EnemyType )
			{
			case HuntDefine.EEnemyType.eWalker:
				// A walker fights back if it was already attacking, if a random roll falls under
				// DamageAtkRatio, or if a break point is open; otherwise it runs away. With
				// DamageAtkRatio 0.3, about 30% of the remaining hits lead to a counter.
				if( m_DamageState == EDamageState.eAttack ||
					Random.value < BaseParam.DamageAtkRatio ||
					BreakPointOpen )
				{
					if( JudgeAttack() )
					{
						SetAttack();
					}
					else
					{
						// When JudgeAttack fails the walker heads for the target but stops 4 units
						// short: at distance 10 it is given a move distance of 6.
						float tgtDist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, tgtDist );
						m_MoveCount = 4;
					}
				}
				else
				{
					SetRunAway();
				}
				break;
			case HuntDefine.EEnemyType.eAttacker:
				SetAttack();
				break;
			case HuntDefine.EEnemyType.eStrTop:
			case HuntDefine.EEnemyType.eStrRoof:
				SetRunAwayStr();
				break;
			}
			// Recording that the hit landed inside attack range stops AttackMove from starting a
			// swing until the target has first left AtkRange.
			if( TgtDist() < BaseParam.AtkRange )
			{
				m_DamageInAtkRange = true;
			}
		}
	}

	private void AttackMove()
	{
		// A non-walker not in the attack damage state returns without moving while
		// IsEnableAttacker is true; otherwise SetAttack is called and the approach continues.
		if( m_EnemyType != HuntDefine.EEnemyType.eWalker &&
			m_DamageState != EDamageState.eAttack 
		)
		{
			if( IsEnableAttacker() )	return;
			SetAttack();
		}

		switch( m_MoveState )
		{
		case EMoveState.eRotate :
			Rotate( ENEMY_MOVE_ROTATE );
			break;
		case EMoveState.eMove :
			// Each frame re-aims at the target, moves, then turns toward that aim at
			// ATTACK_ROTATE_SPD.
			TgtRot(false);
			MoveCalc();
			Rotate( ATTACK_ROTATE_SPD );
			float tgtDist = TgtDist();
			if( tgtDist < BaseParam.AtkRange )
			{
				// With AtkRange 3, a hit taken at distance 2 sets the flag; the enemy must be seen
				// beyond 3, which clears it, before coming under 3 starts the wait.
				if( !m_DamageInAtkRange )
				{
					DirectTgtRot();
					EntryAttack( ATTACK_HIT_WAIT_TIME );
					Anim.PlayIdle();
					// The pause before the first swing is random between AtkWaitTimeMin and
					// AtkWaitTimeMax.
					m_Timer.Set( Random.Range( BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax ) );
					m_State = EState.eAttackIdle;
				}
			}
			else
			{
				m_DamageInAtkRange = false;
			}
			break;
		}
	}

	private void AttackIdle()
	{
		if( m_Timer.Update() )
		{
			EntryAttack( ATTACK_HIT_WAIT_TIME );
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009, false );
			Anim.PlayAttack();
			m_State = EState.eAttack;
		}
	}

	private void Attack()
	{
		// On each frame IsAttack is true the hit sound plays and AttackBase runs.
		if( IsAttack() )
		{
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND4004, false );
			AttackBase();
		}

		if( !Anim.IsPlayAttack() )
		{
			SetCollider(false);
			// The next pause is AtkInterval plus 0 to 2 seconds, so an interval of 3 gives 3 to 5
			// seconds.
			m_Timer.Set( BaseParam.AtkInterval + Random.Range( 0.0f, 2.0f ) );
			m_State = EState.eAttackIdle;
		}

	}

	/// <summary>
	/// Speed for the attack-move animation is WalkSpdMax while m_ThrowObj is set and AtkWalkSpd
	/// otherwise.
	/// </summary>
	void SetDamageAnim()
	{
		if( m_ThrowObj != null )
		{
			m_MoveSpeed = BaseParam.WalkSpdMax;
			Anim.PlayMove( HEnemyAnim.EMove.eAttack , m_MoveSpeed );
		}
		else
		{
			m_MoveSpeed = BaseParam.AtkWalkSpd;
			Anim.PlayMove( HEnemyAnim.EMove.eAttack , m_MoveSpeed );
		}
	}
}
