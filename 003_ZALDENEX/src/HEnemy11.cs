/*
 * Runs another hunt enemy as a per-frame state machine on HEnemyBase, with the same structure as
 * HEnemy10 but its own model, two break points, a shorter hit delay and faster turning. Start
 * hands the HP gauge, shadow and mesh children plus an HEnemyAnim11 to Init and registers both
 * break points; attacker types then start in eAttackMove. Update picks a dispatcher by
 * m_EnemyType, runs the handler for m_State, and finishes with UpdateBase. Attacks cycle from the
 * approach, through a random wait, into a swing and back to a timed wait.
 */
using UnityEngine;

public class HEnemy11 : HEnemyBase
{
	enum EAttackMove
	{
		eWait,		// 静止中
		eMove,		// 移動
		eTackle,	// 突進
		eReturn,	// 戻る
	}
	#region 数値定義

	/// <summary>
	/// Hit delay handed to EntryAttack when the enemy stops in range and again at each swing.
	/// </summary>
	public const float ATTACK_HIT_WAIT_TIME = 0.5f;
	/// <summary>
	/// Turn rate while approaching in the eMove phase; the eRotate phase turns at a fixed 480.
	/// </summary>
	private const float ATTACK_ROTATE_SPD = 120.0f;

	private const float ATTACK_HIGH_POS = 1f;

	private const float TACKLE_HIT_WAIT_TIME = 0f;

	private const float ATTACK_BASE_RADIUS	= 10.0f;	// 攻撃開始位置の半径
	private const float BASE_Y				= 6.0f;
	#endregion

	//HP_Gauge
	public const string HP_GAUGE_PATH = "HP_Gauge";
	
	//Shadow
	public const string SHADOW_PATH = "kage";

	//Mesh
	public const string MESH_PATH = "en13_model";
	public const string MAT_NAME = "en13_tex01";
	
	/// <summary>
	/// Two cores are registered as break points, one under the body and one under the head.
	/// </summary>
	public static string[] BRAEK_POINT_PATH = 
	{
		"root/tall/body/core",
		"root/tall/body/spine01/spine02/spine03/neck/head/core",
	};

	//----------------------------------------------

	void Start()
	{
		bool attackerFlg = false;

		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
		{
			attackerFlg = true;
		}

		// Every FindChild path must exist under this object or the .gameObject access throws; the
		// empty arrays register no extra colliders or lost parts.
		Init( 
			HuntDefine.EEnemy.eHEnemy11,
			this.gameObject,
			this.transform.FindChild( HP_GAUGE_PATH ).gameObject,
			this.transform.FindChild( SHADOW_PATH ).gameObject,
			new MeshInfo( this.transform.FindChild( MESH_PATH ).gameObject,MAT_NAME ),
			new HEnemyAnim11(),
			new ColiInfo[]
			{
			},
            new LostPartInfo[]
            {
            },
			attackerFlg
		);
		CreateBreakPoint( BRAEK_POINT_PATH );
		// Attacker types go straight into the attack approach, overriding the state set so far.
		if( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
		{
			m_State = EState.eAttackMove;
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Top and roof straight-line types share one dispatcher; other types run no state handler,
		// only UpdateBase.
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
		// Nothing changes state while the scene reports IsGameStart; UpdateBase is still called by
		// Update.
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

		// Straight-line types move with MoveStraight and have no attack states in this dispatcher.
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
		// Waits for the damage animation to finish, then picks the next state once.
		if( !Anim.IsPlayDamage() )
		{
			BreakState.LockBreak();
			switch( m_EnemyType )
			{
			case HuntDefine.EEnemyType.eWalker:
				// Walkers counter when already attacking, when a random roll is below
				// DamageAtkRatio, or when a break point is open; otherwise they flee. With a ratio
				// of 0.25, a quarter of other hits lead to a counter.
				if( m_DamageState == EDamageState.eAttack ||
					UnityEngine.Random.value < BaseParam.DamageAtkRatio ||
					BreakPointOpen )
				{
					if( JudgeAttack() )
					{
						SetAttack();
					}
					else
					{
						// A walker that cannot attack yet approaches to 4 units short of the
						// target: at distance 12 the move distance is 8.
						float tgtDist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, tgtDist );
						// The move counter is reset to 4 after this approach.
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
			// Marks that the hit came inside attack range, which blocks the next swing in
			// AttackMove until the target has been outside AtkRange.
			if( TgtDist() < BaseParam.AtkRange )
			{
				m_DamageInAtkRange = true;
			}
		}
	}

	private void AttackMove()
	{
		// For non-walkers not in the attack damage state, a true IsEnableAttacker ends the frame
		// before moving; otherwise SetAttack is called first.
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
			// Turns four times faster than ATTACK_ROTATE_SPD while in the rotate phase.
			Rotate( 480.0f );
			break;
		case EMoveState.eMove :
			TgtRot(false);
			MoveCalc();
			Rotate( ATTACK_ROTATE_SPD );
			float tgtDist = TgtDist();
			if( tgtDist < BaseParam.AtkRange )
			{
				// With AtkRange 4, a hit at distance 3 sets the flag, so coming back under 4 only
				// starts the wait after a frame spent beyond 4 has cleared it.
				if( !m_DamageInAtkRange )
				{
					DirectTgtRot();
					EntryAttack( ATTACK_HIT_WAIT_TIME );
					Anim.PlayIdle();
					// First swing waits a random time between AtkWaitTimeMin and AtkWaitTimeMax.
					m_Timer.Set( UnityEngine.Random.Range( BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax ) );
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
		// When the wait expires the attack is registered with its hit delay, the wind-up sound
		// plays and the swing animation starts.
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
		if( IsAttack() )
		{
			// Each frame IsAttack is true this enemy's hit sound plays and AttackBase runs.
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND4005, false );
			AttackBase();
		}

		if( !Anim.IsPlayAttack() )
		{
			SetCollider(false);
			// Next wait is AtkInterval plus 0 to 2 seconds; an interval of 2 gives 2 to 4 seconds.
			m_Timer.Set( BaseParam.AtkInterval + UnityEngine.Random.Range( 0.0f, 2.0f ) );
			m_State = EState.eAttackIdle;
		}
	}

	/// <summary>
	/// Holding a throw object (m_ThrowObj set) picks WalkSpdMax for the attack-move animation,
	/// otherwise AtkWalkSpd.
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
