/*
 * Animates only the vertical position and pitch of an enemy's ModelObj as timed flight patterns.
 * These are height steps, a sine bob, an eased return to cruise height after fleeing, and a diving
 * attack arc with a tilt forward and back. The owning enemy calls Init once, starts patterns with
 * the Set* methods and freezes them with SetPause. Update runs the current pattern each frame and
 * sets the type back to eIdle when its time is up. m_BaseHigh is the cruise height, m_NowHigh the
 * height a run-away or attack started from, and m_LastFlyType tells a run-away which pattern it
 * interrupted.
 */
using UnityEngine;

public class HEnemyFly08 : MonoBehaviour
{
    private const float     CHANGE_HIGH_TIME  = 3.0f;
    private const float     CURVE_MOVE_TIME   = 5.0f;
    private const float     RUNAWAY_MOVE_TIME = 1.0f;

    private const float     BASE_Y              = 6.0f;

    private const float     CHANGE_HIGH_RATIO   = 1.0f;

    private const float     CURVE_MOVE_RATIO    = 0.3f;
    private const float     CURVE_MOVE_RATE     = 1.25f;

    private const float     ATTACK_HIGH_RATIO = 1.0f;

    private const float     ATTACK_ROTATE_RANGE   = 4.0f;
    private const float     ATTACK_ROTATE_RAD     = 60.0f;

    enum EFlyPosition
    {
        eHigh = 0,
        eBase,
        eLow
    }

    enum EUpDown
    {
        eUp = 0,
        eDown,
    }

    enum EFlyType
    {
        eIdle = 0,
        eChangeHigh,
        eCurve,
        eRunAway,
        eAttack,
    }

    enum EAttack
    {
        eIdle = 0,
        eRotate,
        eTackle,
        eRetRot,
        eReturn,
    }

    private EFlyPosition    m_FlyPosition = EFlyPosition.eBase;
    private EUpDown         m_UpDown;
    private EFlyType        m_FlyType;
    private EFlyType        m_LastFlyType;
    private EAttack         m_Attack;

    private HEnemyBase      m_EnemyBase;
    private GameObject      m_FPC;

    private bool            m_Pause;

    private float           m_Time;
    private float           m_RotateTime;
    private float           m_MaxTime;
    private float           m_RotMaxTime;

    private float           m_RotateX;

    private float           m_BaseHigh;
    private float           m_NowHigh;

    public void Init( HEnemyBase enemyBase )
    {
        m_EnemyBase     = enemyBase;

        // The cruising height is a random 6 to 8 units above this object's own y.
        m_BaseHigh      = base.transform.position.y + Random.Range( 6.0f, 8.0f );
        m_NowHigh       = m_BaseHigh;

        m_Pause         = false;

        m_Time          = 0.0f;
        m_RotateTime    = 0.0f;
        m_MaxTime       = 0.0f;
        m_RotMaxTime    = 0.0f;

        m_RotateX       = 0.0f;

        m_UpDown        = EUpDown.eUp;
        m_FlyPosition   = EFlyPosition.eBase;
        m_FlyType       = EFlyType.eIdle;
        m_LastFlyType   = m_FlyType;

        // The target used by TgtDist is looked up by name, falling back to the main camera object.
        m_FPC = GameObject.Find( "First Person Controller" );
        if ( m_FPC == null )
        {
            m_FPC = GameObject.Find( "Main Camera" );
        }
    }

    public void SetChangeHigh()
    {
        // From cruise height a step goes up or down at random. From a high or low step it always
        // goes back to cruise height.
        switch ( m_FlyPosition )
        {
            case EFlyPosition.eBase:
                m_FlyPosition = Random.value < 0.5f ? EFlyPosition.eHigh : EFlyPosition.eLow;
                if ( m_FlyPosition == EFlyPosition.eHigh )
                {
                    m_UpDown = EUpDown.eUp;
                }
                else
                {
                    m_UpDown = EUpDown.eDown;
                }
                break;

            case EFlyPosition.eHigh:
                m_FlyPosition = EFlyPosition.eBase;
                m_UpDown = EUpDown.eDown;
                break;

            case EFlyPosition.eLow:
                m_FlyPosition = EFlyPosition.eBase;
                m_UpDown = EUpDown.eUp;
                break;
        }

        // m_BaseHigh is not changed here; ChangeHigh adds or subtracts CHANGE_HIGH_RATIO only once
        // the 3 seconds are up.
        m_Time          = 0.0f;
        m_MaxTime       = CHANGE_HIGH_TIME;
        m_LastFlyType   = m_FlyType;
        m_FlyType       = EFlyType.eChangeHigh;
    }

    public void SetCurve()
    {
        m_Time          = 0.0f;
        m_MaxTime       = CURVE_MOVE_TIME;
        m_LastFlyType   = m_FlyType;
        m_FlyType       = EFlyType.eCurve;
    }

    public void SetRunAway( float maxTime )
    {
        m_Time          = 0.0f;
        m_MaxTime       = RUNAWAY_MOVE_TIME;
        // The current model height becomes the starting point of the 1 second run-away ease.
        m_NowHigh       = m_EnemyBase.ModelObj.transform.position.y;
        m_LastFlyType   = m_FlyType;
        m_FlyType       = EFlyType.eRunAway;

        // A run-away that interrupts a height step first moves m_BaseHigh, through GetChangeHigh,
        // to whichever of the old and new levels is nearer, so the return ends on one of those two
        // levels.
        if ( m_LastFlyType == EFlyType.eChangeHigh )
        {
            m_BaseHigh = GetChangeHigh();
        }
    }

    public void SetAttack( float maxTime )
    {
        m_Time          = 0.0f;
        // The flight arc runs 0.5 seconds longer than the enemy's attack timer. The tilt takes 0.5
        // / AtkWalkSpd seconds; for example, 0.25 seconds for AtkWalkSpd 2.
        m_MaxTime       = maxTime + 0.5f;
        m_RotMaxTime    = 0.5f / m_EnemyBase.BaseParam.AtkWalkSpd;
        m_NowHigh       = m_EnemyBase.ModelObj.transform.position.y;
        m_LastFlyType   = m_FlyType;
        m_FlyType       = EFlyType.eAttack;

        m_Attack        = EAttack.eIdle;
    }

    public bool IsIdle()
    {
        return m_FlyType == EFlyType.eIdle;
    }

    public bool IsTackle()
    {
        // True in eTackle, eRetRot and eReturn, since those come at or after eTackle in the enum
        // order.
        return m_Attack >= EAttack.eTackle;
    }

    public void SetAttackAnim()
    {
        // The tackle animation is used once the tackle phase is reached; before that, the second
        // attack animation is used.
        if ( m_Attack >= EAttack.eTackle )
        {
            m_EnemyBase.Anim.PlayAttack( HEnemyAnim.EAtk.eAtk1 );
        }
        else
        {
            m_EnemyBase.Anim.PlayAttack( HEnemyAnim.EAtk.eAtk2 );
        }
    }

    public void SetPause( bool pause )
    {
        m_Pause = pause;
    }

    public void SetHigh( float high )
    {
        m_BaseHigh = high;
    }

    public float GetHigh()
    {
        return m_BaseHigh;
    }

    // Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    switch ( m_FlyType )
        {
            case EFlyType.eIdle:
                break;

            case EFlyType.eChangeHigh:
                ChangeHigh();
                break;
										
            case EFlyType.eCurve:
                Curve();
                break;

            case EFlyType.eRunAway:
                RunAway();
                break;

            case EFlyType.eAttack:
                Attack();
                break;
        }
	}

    //
    // 飛行状態
    //
    void ChangeHigh()
    {
        if ( m_Pause )
        {
            return;
        }

        m_Time += Time.deltaTime;

        Vector3 pos = m_EnemyBase.ModelObj.transform.position;

        // On completion the step is committed to m_BaseHigh; for example, base 7 rising becomes 8.
        // The curve below has already brought the model close to that height.
        if ( m_Time > m_MaxTime  )
        {
            m_Time = 0.0f;
            m_BaseHigh += m_UpDown == EUpDown.eUp ? CHANGE_HIGH_RATIO : -CHANGE_HIGH_RATIO;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
            // The angle runs from 0 to π/2 over m_MaxTime, so the offset eases out from 0 to 1.
            // With base 7 going up, at 1.5 of 3 seconds the angle is π/4 and the height is about
            // 7.71.
            float radian = CHANGE_HIGH_RATIO * ( Mathf.PI / 2 * ( m_Time / m_MaxTime ) );
            float add    = ( m_UpDown == EUpDown.eUp ) ? Mathf.Sin( radian ) : -Mathf.Sin( radian );
            float high   = m_BaseHigh + add;
        
            pos.y = high;
            m_EnemyBase.ModelObj.transform.position = pos;
        }
    }

    void Curve()
    {
        if ( m_Pause )
        {
            return;
        }

        m_Time += Time.deltaTime;

        Vector3 pos = m_EnemyBase.ModelObj.transform.position;

        if ( m_Time > m_MaxTime )
        {
            m_Time = 0.0f;
            pos.y = m_BaseHigh;
            m_EnemyBase.ModelObj.transform.position = pos;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
            // Amplitude 0.3 with angular rate 1.25 gives a period of about 5.03 seconds, so the 5
            // second pattern is close to one full bob. At the end y snaps back to m_BaseHigh.
            float add = Mathf.Sin( m_Time * CURVE_MOVE_RATE ) * CURVE_MOVE_RATIO;
            float high = m_BaseHigh + add;
            pos.y = high;
            m_EnemyBase.ModelObj.transform.position = pos;
        }
    }

    void RunAway()
    {
        if ( m_Pause )
        {
            return;
        }

        m_Time += Time.deltaTime;

        // The run-away shape depends on the pattern it interrupted: linear after a height step,
        // eased otherwise.
        if ( m_LastFlyType == EFlyType.eChangeHigh )
        {
            RunAwayChangeHigh();
        }
        else
        {
            RunAwayCurve();
        }
    }

    void Attack()
    {
        if ( m_Pause )
        {
            return;
        }

        m_Time += Time.deltaTime;

        Vector3 pos = m_EnemyBase.ModelObj.transform.position;

        if ( m_Time > m_MaxTime )
        {
            m_Time = 0.0f;
            pos.y = m_NowHigh;
            m_EnemyBase.ModelObj.transform.position = pos;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
            // The offset follows sin over 0 to π, so it is zero at the start and end and largest
            // halfway. On completion the model is put back at m_NowHigh.
            float radian = Mathf.PI * ( m_Time / m_MaxTime );
            float add = ( -1000.0f - m_NowHigh + ATTACK_HIGH_RATIO ) * Mathf.Sin( radian );
            float high = m_NowHigh + add;

            pos.y = high;
            m_EnemyBase.ModelObj.transform.position = pos;
        }

        // The tilt sequence runs alongside the arc. Tilting starts within AtkRange + 4 of the
        // target: the model pitches forward, stays in the tackle until the target is farther than
        // AtkRange + 4, pitches back, then waits for the arc to end.
        switch ( m_Attack )
        {
            case EAttack.eIdle:
                if ( TgtDist() < m_EnemyBase.BaseParam.AtkRange + ATTACK_ROTATE_RANGE )
                {
                    m_RotateTime = 0.0f;
                    m_RotateX = 0.0f;
                    m_Attack = EAttack.eRotate;
                }
                break;

            case EAttack.eRotate:
                m_RotateTime += Time.deltaTime;
                if ( m_RotateTime > m_RotMaxTime )
                {
                    SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
                    // Unity reports Euler angles in the 0 to 360 range, so after a pure -60 pitch
                    // the stored value reads about 300, and eRetRot then adds 60 back toward 360.
                    m_RotateX = m_EnemyBase.ModelObj.transform.localEulerAngles.x;
                    m_EnemyBase.Anim.PlayAttack( HEnemyAnim.EAtk.eAtk1 );
                    m_Attack = EAttack.eTackle;
                }
                else
                {
                    Vector3 rot = m_EnemyBase.ModelObj.transform.localEulerAngles;
                    rot.x = m_RotateX + -ATTACK_ROTATE_RAD * ( m_RotateTime / m_RotMaxTime );
                    m_EnemyBase.ModelObj.transform.localEulerAngles = rot;
                }
                break;

            case EAttack.eTackle:
                if ( TgtDist() > m_EnemyBase.BaseParam.AtkRange + ATTACK_ROTATE_RANGE )
                {
                    m_RotateTime = 0.0f;
                    m_Attack = EAttack.eRetRot;
                }
                break;

            case EAttack.eRetRot:
                m_RotateTime += Time.deltaTime;
                if ( m_RotateTime > m_RotMaxTime )
                {
                    m_Attack = EAttack.eReturn;
                }
                else
                {
                    Vector3 rot = m_EnemyBase.ModelObj.transform.localEulerAngles;
                    rot.x = m_RotateX + ATTACK_ROTATE_RAD * ( m_RotateTime / m_RotMaxTime );
                    m_EnemyBase.ModelObj.transform.localEulerAngles = rot;
                }
                break;

            case EAttack.eReturn:
                // The reset happens only in the call where the arc above has just set the type to
                // eIdle, because Update stops calling Attack after that.
                if ( m_FlyType == EFlyType.eIdle )
                {
                    Vector3 rot = m_EnemyBase.ModelObj.transform.localEulerAngles;
                    rot.x = 0.0f;
                    rot.z = 0.0f;
                    m_EnemyBase.ModelObj.transform.localEulerAngles = rot;

                    m_Attack = EAttack.eIdle;
                }
                break;
        }
    }

    float GetChangeHigh()
    {
        // Used when a run-away interrupts a step, while m_BaseHigh still holds the level the step
        // started from; the halfway mark decides which level wins. For example, base 7 moving up
        // with the model at 7.6 is past 7.5, so the result is 8; at 7.3 it stays 7.
        float range = ( CHANGE_HIGH_RATIO / 2.0f );
        float high = 0.0f;

        if ( m_UpDown == EUpDown.eDown )
        {
            float dist = m_BaseHigh - range;
            if ( m_NowHigh > dist )
            {
                high = m_BaseHigh;
            }
            else
            {
                high = m_BaseHigh - CHANGE_HIGH_RATIO;
            }
        }
        else
        {
            float dist = m_BaseHigh + range;
            if ( m_NowHigh > dist )
            {
                high = m_BaseHigh + CHANGE_HIGH_RATIO;
            }
            else
            {
                high = m_BaseHigh;
            }
        }

        return high;
    }

    void RunAwayChangeHigh()
    {
        Vector3 pos = m_EnemyBase.ModelObj.transform.position;

        if ( m_Time > m_MaxTime )
        {
            m_Time = 0.0f;
            pos.y = m_BaseHigh;
            m_EnemyBase.ModelObj.transform.position = pos;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
            // Linear interpolation from the starting height to the base; for example, going from
            // 7.6 toward 8, the model is at 7.8 after 0.5 of the 1 second.
            float radius = ( m_NowHigh - m_BaseHigh ) * ( m_Time / m_MaxTime );
            float high = m_NowHigh - radius;

            pos.y = high;
            m_EnemyBase.ModelObj.transform.position = pos;
        }
    }

    void RunAwayCurve()
    {
        Vector3 pos = m_EnemyBase.ModelObj.transform.position;

        if ( m_Time > m_MaxTime )
        {
            m_Time = 0.0f;
            pos.y = m_BaseHigh;
            m_EnemyBase.ModelObj.transform.position = pos;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
            // Same endpoints as the linear case, but eased with sin over 0 to π/2, so most of the
            // height change happens early.
            float radian    = Mathf.PI / 2 * ( m_Time / m_MaxTime );
            float radius = ( m_NowHigh - m_BaseHigh ) * Mathf.Sin( radian );
            float high = m_NowHigh - radius;

            pos.y = high;
            m_EnemyBase.ModelObj.transform.position = pos;
        }
    }

    float TgtDist()
    {
        Vector3 tpsPos  = m_FPC.transform.position - m_EnemyBase.ModelObj.transform.position;
        // Height is ignored, so the distance is measured on the horizontal plane only.
        tpsPos.y = 0.0f;
        return tpsPos.magnitude;
    }
}
