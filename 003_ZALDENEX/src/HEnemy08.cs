/*
 * Drives a flying enemy that wanders, flees after being hit and makes diving tackle attacks. Its
 * vertical motion is handled by an HEnemyFly08 component that it adds at start-up. Update
 * dispatches on m_State each frame and then calls UpdateBase. The Set* methods pick a target
 * point, speed and timer and switch the state, and the state handlers advance the movement until
 * m_Timer elapses. Each switch into wandering, fleeing or attacking is paired with a call on
 * m_EnemyFly, so the horizontal plan here and the height curve there start together.
 */
using UnityEngine;

public class HEnemy08 : HEnemyBase
{
    public const float		ATTACK_HIT_WAIT_TIME	= 0.0f;

    private const float		BASE_Y					= 6.0f;

    private const float		ATTACK_ROTATE_SPD		= 150.0f;
    private const float		ATTACK_HIGH_POS			= 1.0f;
    private const float		ATTACK_BASE_RADIUS		= 10.0f;

    private const float		NORMAL_MOVE_RATIO		= 0.3f;
    private const float		NORMAL_MOVE_APP			= 30.0f;
    private const float		CHANGE_HIGH_APP			= 40.0f;
    private const float		CURVE_MOVE_APP			= 30.0f;

    public const string		HP_GAUGE_PATH			= "HP_Gauge";
    public const string		SHADOW_PATH				= "root/body/waist";
    public const string		MESH_PATH				= "root/body";
    public const string		MAT_NAME				= "en11_tex01";

    private HEnemyFly08		m_EnemyFly;

    enum EFlyPosition
    {
        eUp = 0,
        eNormal,
        eDown,
    }

    enum EFlyType
    {
        eChangeHigh = 0,
        eNormal,
    }

    public static string[]	BRAEK_POINT_PATH = new string[]
    {
        "root/body/waist/core",
        "root/body/waist/chest/head/core"
    };

	// Use this for initialization
	void Start ()
    {
        Init
        (
            eEnemy:				HuntDefine.EEnemy.eHEnemy08,
            main:				gameObject,
            hpGauge:			transform.FindChild( HP_GAUGE_PATH ).gameObject,
            shadow:				transform.FindChild( SHADOW_PATH ).gameObject,
            meshInfo:			new MeshInfo( transform.FindChild( MESH_PATH ).gameObject, MAT_NAME ),
            anim:				new HEnemyAnim08(),
            coliInfo:			new ColiInfo[] {},
            lostPartInfo:		new LostPartInfo[] {},
            isAttacker:			false
        );

        CreateBreakPoint( BRAEK_POINT_PATH );

        // The fly component is created after Init. It must be initialised before GetHigh, because
        // its Init picks the random cruising height (6 to 8 above this object) at which the model
        // is then placed.
        m_EnemyFly = gameObject.AddComponent< HEnemyFly08 >();
        m_EnemyFly.Init( this );
        m_FirstPos.y = m_EnemyFly.GetHigh();
        ModelObj.transform.localPosition = m_FirstPos;
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch ( m_State )
        {
            case EState.eIdle:			Idle();				break;
            case EState.eMove:			Move();			    break;

			case EState.eDamage:		Damage();			break;
            case EState.eDead:			Dead();				break;

            case EState.eAttackMove:	AttackMove();		break;
            case EState.eAttack:		Attack();			break;
        }

        UpdateBase();
	}

    //====================================
    // 各ステート処理
    //====================================
    protected override void Idle()
    {
        // When the idle timer runs out, a new wander leg starts. After a run-away chain the height
        // is left alone. Otherwise an idle fly controller gets a 50/50 choice between a height
        // step and a gentle bob, so a new flight pattern is never stacked on one still running.
        if ( this.m_Timer.Update() )
        {
            SetMove( this.BaseParam.WalkSpdMin, this.BaseParam.WalkSpdMax );

            if ( this.m_DamageState != EDamageState.eRunAway )
            {
                if ( m_EnemyFly.IsIdle() )
                {
                    if ( UnityEngine.Random.value < 0.5f )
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
    }

    protected override void Move()
    {
        switch ( m_MoveState )
        {
            case EMoveState.eRotate:
                Rotate( ENEMY_MOVE_ROTATE );
                break;

            case EMoveState.eMove:
                MoveCalc();
                Rotate( ENEMY_MOVE_ROTATE );

                if ( m_Timer.Update() )
                {
                    if ( m_DamageState == EDamageState.eRunAway )
                    {
                        // A run-away chains further legs while m_MoveCount is below 3, and a
                        // wander while it is below 4. For example, starting from 0, a wander runs
                        // legs at counts 0, 1, 2 and 3; the next expiry resets the count and
                        // damage state and returns to idle with a zero timer.
                        if ( m_MoveCount < 3 )
                        {
                            SetRunAway();
                            m_MoveCount ++;
                        }
                        else
                        {
                            m_Timer.Set( 0.0f );
                            m_DamageState = EDamageState.eIdle;
                            m_MoveCount = 0;
                            m_State = EState.eIdle;
                        }
                    }
                    else
                    {
                        if ( m_MoveCount < 4 )
                        {
                            SetMove( this.BaseParam.WalkSpdMin, this.BaseParam.WalkSpdMax );
                            m_MoveCount ++;
                        }
                        else
                        {
                            m_Timer.Set( 0.0f );
                            m_DamageState = EDamageState.eIdle;
                            m_MoveCount = 0;
                            m_State = EState.eIdle;
                        }
                    }
                }
                break;
        }
    }

    void Damage()
    {
        // Flight is frozen on every frame the damage animation plays, so the height curve resumes
        // from where it stopped.
        m_EnemyFly.SetPause( true );

        if ( !Anim.IsPlayDamage() )
        {
            BreakState.LockBreak();

            // A hit during the tackle phase or later resumes the dive without recomputing it. An
            // ongoing attack, or a roll under DamageAtkRatio, re-enters SetAttack, which keeps the
            // existing speed and timer because the damage state is already eAttack. Otherwise the
            // enemy flees.
            if ( m_EnemyFly.IsTackle() )
            {
                m_EnemyFly.SetAttackAnim();
                m_EnemyFly.SetPause( false );

                m_DamageState = EDamageState.eAttack;
                m_State = EState.eAttackMove;
            }
            else if ( m_DamageState == EDamageState.eAttack || UnityEngine.Random.value < this.BaseParam.DamageAtkRatio )
            {
                SetAttack();
            }
            else
            {
                SetRunAway();
            }
        }
    }

    void AttackMove()
    {
        switch ( m_MoveState )
        {
            case EMoveState.eRotate:
                // While turning it re-aims with TgtRot and keeps moving, so the approach does not
                // stall.
                TgtRot();
                MoveCalc();
                Rotate( ATTACK_ROTATE_SPD );
                break;

            case EMoveState.eMove:
                MoveCalc();
                Rotate( ATTACK_ROTATE_SPD );

                // When the attack timer runs out (20 / AtkWalkSpd seconds, see SetAttack), the fly
                // controller takes the current model height as its new base. Later patterns then
                // start from where the dive left the model.
                if ( m_Timer.Update() )
                {
                    m_EnemyFly.SetHigh( ModelObj.transform.position.y );
                    SetBodyColor( true );
                    m_Timer.Set( 0.0f );
                    m_DamageState = EDamageState.eIdle;
                    m_State = EState.eIdle;
                }

                // The first time the target comes within AtkRange, the hit is registered with no
                // wait and one Attack frame runs. After that the damage state stays eTackle and
                // only the body colour changes; for example, with AtkRange 8 it is switched off
                // inside 2 units.
                if ( m_DamageState != EDamageState.eTackle )
                {
                    if ( TgtDist() < this.BaseParam.AtkRange )
                    {
                        m_DamageState = EDamageState.eTackle;
                        EntryAttack( 0.0f );
                        m_State = EState.eAttack;
                    }
                }
                else
                {
                    if ( TgtDist() < BaseParam.AtkRange / 4 )
                    {
                        SetBodyColor( false );
                    }
                    else
                    {
                        SetBodyColor( true );
                    }
                }
                break;
        }
    }

    void Attack()
    {
        // Attack lasts a single frame. It resolves a pending hit if IsAttack reports one, then
        // returns to AttackMove straight away.
        if ( IsAttack() )
        {
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND4004 );
            AttackBase();
        }

        m_State = EState.eAttackMove;
    }

    //====================================
    // setter
    //====================================
    protected override void SetMove( float moveSpdMin, float moveSpdMax, float timer = 3.0f )
    {
        // Travel time is distance divided by a random speed; for example, a point 6 units away at
        // speed 2 gives a 3 second leg.
        Vector3 tgtPos = GetTgtPosInMoveCir( TgtDist(), 2.0f );
        TgtRot( tgtPos );

        m_MoveSpeed = Random.Range( moveSpdMin, moveSpdMax );
        Anim.PlayMove( HEnemyAnim.EMove.eNormal, this.BaseParam.WalkAnimSpd );

        m_Timer.Set( TgtDist( tgtPos ) / m_MoveSpeed );

        m_State = EState.eMove;
    }

    protected override void SetRunAway()
    {
        Vector3 tgtPos = GetTgtPosInMoveCir( TgtDist(), 4.0f );
        TgtRot( tgtPos );

        m_MoveSpeed = this.BaseParam.RunAwaySpd;
        Anim.PlayMove( HEnemyAnim.EMove.eRunAway, this.BaseParam.RunAwayAnimSpd );

        
        // Flight is unpaused here because Damage pauses it before choosing to flee.
        m_EnemyFly.SetPause( false );

        float time = TgtDist( tgtPos ) / m_MoveSpeed;
        m_Timer.Set( time );
        
        // Only the first leg of a run-away chain starts the fly controller's return to base
        // height. Later legs started from Move leave that return running.
        if ( m_DamageState != EDamageState.eRunAway )
        {
            m_EnemyFly.SetRunAway( time );
        }

        m_DamageState = EDamageState.eRunAway;

        m_State = EState.eMove;        
    }

    protected override void SetAttack()
    {
        // Speed and duration are computed once per attack. Speed = TgtDist * AtkWalkSpd / 10 and
        // maxTime = 2 * TgtDist / speed = 20 / AtkWalkSpd, so the distance cancels out. For
        // example, distance 15 and AtkWalkSpd 2 give speed 3 and 10 seconds. Re-entry from Damage
        // keeps these values and the running flight arc.
        if ( m_DamageState != EDamageState.eAttack )
        {
            float moveDist = TgtDist() * this.BaseParam.AtkWalkSpd;
            m_MoveSpeed = moveDist / ATTACK_BASE_RADIUS;

            float maxTime = TgtDist() * 2.0f / m_MoveSpeed;
            m_Timer.Set( maxTime );

            m_EnemyFly.SetAttack( maxTime );
        }

        TgtRot();
        
        // The move speed also sets the animation speed.
        Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );

        m_EnemyFly.SetAttackAnim();
        m_EnemyFly.SetPause( false );

        m_DamageState = EDamageState.eAttack;

        m_State = EState.eAttackMove;
    }
}
