/*
 * Runs a ground enemy whose behaviour depends on m_EnemyType. Walkers wander and melee, hunters
 * stand and throw, attackers chase, and the two straight types only idle, move straight and flee.
 * Update picks the handler for the type, which switches on m_State, and then always calls
 * UpdateBase. Melee cycles through AttackMove, AttackIdle and Attack on timers; throwing goes
 * AttackMove, ThrowAttack, ThrowAttackIdle and back. Damage sends each type into its own next
 * state once the damage animation ends, and shares m_DamageInAtkRange and m_ThrowObj with
 * AttackMove and ThrowAttack.
 */
using UnityEngine;

public class HEnemy09 : HEnemyBase
{
    public const float		ATTACK_HIT_WAIT_TIME	= 0.7f;

    private const float		ATTACK_ROTATE_SPD		= 100.0f;

    private const float     THROW_RANGE             = 6.0f;
    private const float     THROW_ATTACK_TIME       = 1.2f;
    private const float     THROW_IDLE_TIME 		= 3.0f;
    private const float     ATTACK_MOVE_TIME        = 2.0f;

    private const float     TGT_DIR_DOT             = 0.99f;

    public const string		HP_GAUGE_PATH			= "HP_Gauge";
    public const string		SHADOW_PATH				= "kage";
    public const string		MESH_PATH				= "en08_model";
    public const string		MAT_NAME				= "en08_tex01";

    private const string    RIGHT_HAND_PATH         = "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";

    public static string[]	BRAEK_POINT_PATH = new string[] 
    {   
        "Root/tall/body/waist/chest/core",
        "Root/tall/body/waist/chest/neck/head/core"
    };

	//--------------------------------
	// Use this for initialization
	//--------------------------------
	void Start ()
    {
        bool isAttacker = false;
        if ( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
        {
            isAttacker = true;
        }

		Init
		(
			eEnemy:				HuntDefine.EEnemy.eHEnemy09,
			main:				gameObject,
			hpGauge:			transform.FindChild( HP_GAUGE_PATH ).gameObject,
			shadow:				transform.FindChild( SHADOW_PATH ).gameObject, 
			meshInfo:			new MeshInfo( transform.FindChild( MESH_PATH ).gameObject, MAT_NAME ),
			anim:				new HEnemyAnim09(),
			coliInfo:			new ColiInfo[] {},
			lostPartInfo:		new LostPartInfo[] {},
            isAttacker:         isAttacker
		);

		CreateBreakPoint( BRAEK_POINT_PATH );

        // Hunters start facing the target, holding a throw object, in ThrowAttackIdle. Attackers
        // start chasing, and other types keep their current state.
        if ( m_EnemyType == HuntDefine.EEnemyType.eHunter )
        {
            DirectTgtRot();
            AttachThrowObj( transform.FindChild( RIGHT_HAND_PATH ).gameObject );
            m_State = EState.eThrowAttackIdle;
        }
        else if ( m_EnemyType == HuntDefine.EEnemyType.eAttacker )
        {
            m_State = EState.eAttackMove;
        }
	}
	
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update ()
	{
        switch ( m_EnemyType )
        {
            case HuntDefine.EEnemyType.eWalker:
                Walker();
                break;

            case HuntDefine.EEnemyType.eHunter:
                Hunter();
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

    //====================================
    // 各ステート処理
    //====================================
    void Walker()
    {
        switch ( m_State )
        {
            case EState.eIdle:   		Idle();				break;
            case EState.eMove:  		Move();				break;
            case EState.eDamage:		Damage();			break;
            case EState.eDead:			Dead();             break;
            case EState.eAttackMove:	AttackMove();		break;
            case EState.eAttackIdle:	AttackIdle();		break;
            case EState.eAttack:		Attack();			break;
        }
    }

    void Hunter()
    {
        // While m_SceneHunt.IsGameStart is true, hunter state handling is skipped; UpdateBase
        // still runs from Update.
        if ( m_SceneHunt.IsGameStart )
        {
            return;
        }

        switch ( m_State )
        {
            case EState.eDamage:		    Damage();			break;
            case EState.eDead:			    Dead();             break;
            case EState.eAttackMove:	    AttackMove();		break;
            case EState.eAttackIdle:	    AttackIdle();		break;
            case EState.eAttack:		    Attack();			break;
            case EState.eThrowAttack:       ThrowAttack();      break;
            case EState.eThrowAttackIdle:   ThrowAttackIdle();  break;
        }
    }

    void Attacker()
    {
        // The same IsGameStart gate as for hunters.
        if ( m_SceneHunt.IsGameStart )
        {
            return;
        }

        switch ( m_State )
        {
            case EState.eDamage:		    Damage();			break;
            case EState.eDead:			    Dead();             break;
            case EState.eAttackMove:	    AttackMove();		break;
            case EState.eAttackIdle:	    AttackIdle();		break;
            case EState.eAttack:		    Attack();			break;
            case EState.eThrowAttack:       ThrowAttack();      break;
            case EState.eThrowAttackIdle:   ThrowAttackIdle();  break;
        }
    }

    void Straight()
    {
        switch ( m_State )
        {
            case EState.eIdle:          Idle();         break;
            case EState.eMove:          MoveStraight(); break;
            case EState.eDamage:        Damage();       break;
            case EState.eDead:          Dead();         break;
        }
    }

    void Damage()
    {
        if ( !Anim.IsPlayDamage() )
        {
            BreakState.LockBreak();

            switch ( m_EnemyType )
            {
                case HuntDefine.EEnemyType.eWalker:
                    // A walker fights back if it is already attacking, on a roll under
                    // DamageAtkRatio, or when a break point is open. JudgeAttack then decides
                    // between attacking now and walking closer.
                    if ( m_DamageState == EDamageState.eAttack || UnityEngine.Random.value < this.BaseParam.DamageAtkRatio || BreakPointOpen )
                    {
                        if ( JudgeAttack() )
                        {
                            SetAttack();
                        }
                        else
                        {
                            // The third argument of SetMove is the leg timer, here the distance
                            // minus 4; for example, a target 10 units away gives 6.
                            float moveDist = TgtDist() - 4.0f;
                            SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, moveDist );
                            m_MoveCount = 4;
                        }
                    }
                    else
                    {
                        SetRunAway();
                    }
                    break;

                case HuntDefine.EEnemyType.eHunter:
                    // A hunter regains a throw object if its own was cleared, faces the target,
                    // and waits a random 0 to AtkInterval seconds before resuming.
                    if ( m_ThrowObj == null )
                    {
                        AttachThrowObj( transform.FindChild( RIGHT_HAND_PATH ).gameObject );
                    }
                    DirectTgtRot();
                    m_Timer.Set( UnityEngine.Random.Range( 0.0f, BaseParam.AtkInterval ) );
                    m_State = EState.eThrowAttackIdle;
                    break;

                case HuntDefine.EEnemyType.eAttacker:
                    SetAttack();
                    break;

                case HuntDefine.EEnemyType.eStrTop:
                case HuntDefine.EEnemyType.eStrRoof:
                    SetRunAwayStr();
                    break;
            }

            // Being hit inside melee range sets m_DamageInAtkRange. This stops AttackMove from
            // starting a melee swing until the target has been outside AtkRange for a frame.
            if ( TgtDist() < this.BaseParam.AtkRange )
            {
                m_DamageInAtkRange = true;
            }
        }
    }

    void AttackMove()
    {
        // Non-walkers that are not yet attacking hold position while IsEnableAttacker is true;
        // otherwise they start the attack through SetAttack first.
        if ( m_EnemyType != HuntDefine.EEnemyType.eWalker && m_DamageState != EDamageState.eAttack )
        {
            if ( IsEnableAttacker() == true )
            {
                return;
            }

            SetAttack();
        }

        switch ( m_MoveState )
        {
            case EMoveState.eRotate:
                Rotate( ENEMY_MOVE_ROTATE );
                break;

            case EMoveState.eMove:
                // Hunters never move or turn here, so they only throw or melee from where they
                // stand.
                if ( m_EnemyType != HuntDefine.EEnemyType.eHunter )
                {
                    TgtRot( false );
                    MoveCalc();
                    Rotate( ATTACK_ROTATE_SPD );
                }

                float dist = TgtDist();

                if ( dist < BaseParam.AtkRange )
                {
                    // Entering melee registers the hit with a 0.7 second wait, then idles for a
                    // random AtkWaitTimeMin to AtkWaitTimeMax before swinging.
                    if ( !m_DamageInAtkRange )
                    {
                        DirectTgtRot();
                        EntryAttack( ATTACK_HIT_WAIT_TIME );
                        Anim.PlayIdle();
                        m_Timer.Set( UnityEngine.Random.Range( BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax ) );
                        m_State = EState.eAttackIdle;
                    }
                }
                else
                {
                    m_DamageInAtkRange = false;

                    // Because of the && chain, m_Timer only advances while a throw object is held.
                    // A throw also needs the timer to have elapsed and the target to be inside the
                    // CheckTgtDir cone.
                    if ( m_ThrowObj != null && m_Timer.Update() && CheckTgtDir() )
                    {
                        // Throws happen only beyond 6 units. Closer than that, the throw object
                        // reference is cleared, and this branch stays off until Damage attaches a
                        // new object for a hunter.
                        if ( dist > THROW_RANGE )
                        {
                            SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
                            Anim.PlayThrow();
                            m_Timer.Set( THROW_ATTACK_TIME );
                            m_State = EState.eThrowAttack;
                        }
                        else
                        {
                            m_ThrowObj = null;
                        }
                    }
                }
                break;
        }
    }

    void AttackIdle()
    {
        // After the wait, the hit is registered with the same 0.7 second delay used on entering
        // melee, and the swing begins.
        if ( m_Timer.Update() )
        {
            EntryAttack( ATTACK_HIT_WAIT_TIME );
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
            Anim.PlayAttack();
            m_State = EState.eAttack;
        }
    }

    void Attack()
    {
        if ( IsAttack() )
        {
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND4003 );
            AttackBase();
        }

        // When the swing animation ends, the collider is disabled and the next swing waits
        // AtkInterval plus 0 to 2 seconds. AttackIdle does not recheck distance, so the melee loop
        // continues until something else changes the state.
        if ( !Anim.IsPlayAttack() )
        {
            SetCollider( false );
            m_Timer.Set( BaseParam.AtkInterval + UnityEngine.Random.Range( 0.0f, 2.0f ) );
            m_State = EState.eAttackIdle;
        }
    }

    void ThrowAttack()
    {
        // CheckThrow is polled on every frame of the throw.
        CheckThrow();

        if ( !Anim.IsPlayAttack() )
        {
            SetCollider( false );
            m_Timer.Set( THROW_IDLE_TIME );
            // A fresh throw object is attached to the right hand before the 3 second idle, so the
            // next pass through AttackMove can throw again.
            AttachThrowObj( transform.FindChild( RIGHT_HAND_PATH ).gameObject );
            m_State = EState.eThrowAttackIdle;
        }
    }

    void ThrowAttackIdle()
    {
        if ( m_Timer.Update() )
        {
            m_State = EState.eAttackMove;
        }
    }

    bool CheckTgtDir()
    {
        // Only the horizontal direction counts. It is measured from the model's position but
        // compared with the root transform's forward.
        Vector3 fpcDir = m_FPC.transform.position - ModelObj.transform.position;
        fpcDir.y = 0.0f;
        fpcDir.Normalize();

        float dot = Vector3.Dot( fpcDir, transform.forward );

        // A dot product of at least 0.99 means the target lies within about 8.1 degrees of
        // straight ahead.
        if ( dot >= TGT_DIR_DOT )
        {
            return true;
        }

        return false;
    }

    void SetDamageAnim()
    {
        // Holding a throw object selects WalkSpdMax, otherwise AtkWalkSpd; the same value sets the
        // attack-walk animation speed.
        if ( m_ThrowObj != null )
        {
            m_MoveSpeed = BaseParam.WalkSpdMax;
            Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );
        }
        else
        {
            m_MoveSpeed = this.BaseParam.AtkWalkSpd;
            Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );
        }
    }

}
