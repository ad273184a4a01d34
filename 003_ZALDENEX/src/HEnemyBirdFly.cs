/*
 * Moves the owning enemy up and down, and pitches it during a dive, according to the current
 * m_FlyType. The bird starts a mode through a Set method that resets m_Time and m_MaxTime. Each
 * frame, the matching handler advances m_Time unless a pause flag is set, and returns to eIdle
 * once m_Time passes m_MaxTime. m_BaseHigh is the rest height that modes return to or shift. The
 * attack mode also steps a pitch sub-state driven by horizontal distance to the player object
 * found in Init.
 */
using UnityEngine;

public class HEnemyBirdFly : MonoBehaviour
{
	/// <summary>
	/// Durations in seconds of the height change, the bob and the run-away glide.
	/// </summary>
	private const float CHANGE_HIGH_TIME = 3f;
	private const float CURVE_MOVE_TIME = 5f;
	private const float RUNAWAY_MOVE_TIME = 1f;
	
	private const float BASE_Y = 6f;
	private const float CHANGE_HIGH_RATIO = 1f;
	private const float CURVE_MOVE_RATIO = 0.3f;
	private const float CURVE_MOVE_RATE = 1.25f;
    private const float ATTACK_HIGH_RATIO = 1f;
    private const float ATTACK_ROTATE_RANGE = 4f;
    /// <summary>
    /// Evaluates to 60 and is added to localEulerAngles.x, so it is a pitch of 60 degrees.
    /// </summary>
    private const float ATTACK_ROTATE_RAD = 360f/6f;
	
	private enum EFlyPosition
	{
		eHigh,
		eBase,
		eLow,
	}
	
	private enum EFlyType
	{
		eIdle,
		eChangeHigh,
		eCurve,
		eRunAway,
        eAttack,
	}
	
	private enum EUpDown
	{
		eUp,
		eDown,
	}

        /// <summary>
        /// Order matters: IsTackle and SetAttackAnim compare with &gt;= eTackle, so eTackle,
        /// eRetRot and eReturn all count as tackling.
        /// </summary>
        private enum EAttack
        {
            eIdle,
            eRotate,
            eTackle,
            eRetRot,
            eReturn,
        }
	
	EFlyPosition	m_FlyPosition = EFlyPosition.eBase;
	EUpDown			m_UpDown;
	EFlyType		m_FlyType;
	EFlyType		m_LastFlyType;
    EAttack         m_Attack;

	HEnemyBase	m_EnemyBase;

	GameObject		m_FPC;

	/// <summary>
	/// Two separate flags, so a UI unlock cannot lift a pause set by the bird, and the reverse;
	/// either one freezes progress.
	/// </summary>
	bool	m_Pause;
	bool	m_PauseViaMng;

	float	m_Time;
	float	m_RotateTime;

	float	m_MaxTime;
	
	float	m_RotMaxTime;
	float	m_RotateX;

	/// <summary>
	/// Rest height that modes return to or shift by one step. m_NowHigh is the height captured when
	/// a run-away or attack begins.
	/// </summary>
	float	m_BaseHigh;
	float	m_NowHigh;
	
	public void Init(HEnemyBase enemyBase)
	{
		m_EnemyBase = enemyBase;
		// The rest height starts 6–8 units above the spawn point.
		m_BaseHigh = transform.position.y + Random.Range(6f, 8f);
		m_NowHigh = m_BaseHigh;
		m_Pause = false;
		m_PauseViaMng = false;
		m_Time = 0f;
		m_RotateTime = 0f;
		m_MaxTime = 0f;
		m_RotMaxTime = 0f;
		m_RotateX = 0f;
		m_UpDown = EUpDown.eUp;
		m_FlyPosition = EFlyPosition.eBase;
		m_FlyType = EFlyType.eIdle;
		m_LastFlyType = m_FlyType;
		// TgtDist reads this object; the main camera is the fallback when no object has the
		// controller's name.
		m_FPC = GameObject.Find("First Person Controller");
		if( m_FPC == null )
		{
			m_FPC = GameObject.Find("Main Camera");
		}
	}

	public void SetChangeHigh()
	{
		// From the base tier the bird moves up or down at random; from high or low it always goes
		// back to base.
		switch(m_FlyPosition)
		{
			case EFlyPosition.eBase:
				m_FlyPosition = (Random.value < 0.5f)?EFlyPosition.eHigh:EFlyPosition.eLow;
				if(m_FlyPosition == EFlyPosition.eHigh)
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
		
		m_Time = 0f;
		m_MaxTime = CHANGE_HIGH_TIME;
		m_LastFlyType = m_FlyType;
		m_FlyType = EFlyType.eChangeHigh;
	}
	
	public void SetCurve()
	{
		m_Time = 0f;
		m_MaxTime = CURVE_MOVE_TIME;
		m_LastFlyType = m_FlyType;
		m_FlyType = EFlyType.eCurve;
	}
	
	public void SetRunAway(float maxTime)
	{
		m_Time = 0f;
		m_MaxTime = RUNAWAY_MOVE_TIME;
		m_NowHigh = m_EnemyBase.gameObject.transform.position.y;
		m_LastFlyType = m_FlyType;
		m_FlyType = EFlyType.eRunAway;
		// If a height change is interrupted, the target snaps to whichever tier is nearer, so the
		// glide ends on a tier.
		if(m_LastFlyType == EFlyType.eChangeHigh)
		{
			m_BaseHigh = GetChangeHigh();
		}
	}

    public void SetAttack(float maxTime)
    {
        m_Time = 0f;
        m_MaxTime = maxTime + 0.5f;
        // The pitch takes 0.5 / AtkWalkSpd seconds, which is 1/6 s at the default 3. The arc
        // outlasts the bird's attack timer by 0.5 s.
        m_RotMaxTime = 0.5f / m_EnemyBase.BaseParam.AtkWalkSpd;
        m_NowHigh = m_EnemyBase.gameObject.transform.position.y;
        m_LastFlyType = m_FlyType;
        m_FlyType = EFlyType.eAttack;
        m_Attack = EAttack.eIdle;
    }

	public bool IsIdle()
	{
		return (m_FlyType == EFlyType.eIdle);
	}
	
	public bool IsTackle()
	{
		return (m_Attack >= EAttack.eTackle);
	}
	
	public void SetAttackAnim()
	{
		if(m_Attack >= EAttack.eTackle)
		{
			m_EnemyBase.Anim.PlayAttack(HEnemyAnim.EAtk.eAtk1);
			
		}
		else
		{
			m_EnemyBase.Anim.PlayAttack(HEnemyAnim.EAtk.eAtk2);
		}
		
	}
	
	public void SetPause(bool pause)
	{
		m_Pause = pause;
	}
	
	public void SetPauseViaMng(bool pause)
	{
		m_PauseViaMng = pause;
	}
	
	public void SetHigh(float high)
	{
		m_BaseHigh = high;
	}
	
	public float GetHigh()
	{
		return m_BaseHigh;
	}

	/// <summary>
	/// Time left in the current mode; the bird sets its timer from it when a stun ends.
	/// </summary>
	public float GetLestTime()
	{
		return m_MaxTime - m_Time;
	}
	
	void Start () 
	{

	}
	
	void Update () 
	{
		switch(m_FlyType)
		{
			case EFlyType.eIdle:											break;
			case EFlyType.eChangeHigh:		ChangeHigh();					break;
			case EFlyType.eCurve:			Curve();						break;
			case EFlyType.eRunAway:			RunAway();						break;
            case EFlyType.eAttack:          Attack(); break;
		}
	}
	
	void ChangeHigh()
	{
		if(m_Pause || m_PauseViaMng)
		{
			return;
		}
		m_Time += Time.deltaTime;
		Vector3 tmpPos = m_EnemyBase.gameObject.transform.position;
		// The finishing frame leaves the position alone. The last written height was about base ±
		// 1, which the shifted base now matches.
		if(m_Time > m_MaxTime)
		{
			m_Time = 0f;
			m_BaseHigh += (m_UpDown==EUpDown.eUp?1f:-1f)*CHANGE_HIGH_RATIO;
			m_FlyType = EFlyType.eIdle;
		}
		else
		{
			// A quarter sine eases the step: at 1.5 s of 3, s = π/4 and the offset is about 0.71.
			float s = CHANGE_HIGH_RATIO * ((Mathf.PI/2f) * (m_Time / m_MaxTime));
			float tmpHigh = ((m_UpDown==EUpDown.eUp)?Mathf.Sin(s):-Mathf.Sin(s));
			float high = m_BaseHigh+tmpHigh;
			tmpPos.y = high;
			m_EnemyBase.gameObject.transform.position = tmpPos;
		}
	}
	
	void Curve()
	{
		if(m_Pause || m_PauseViaMng)
		{
			return;
		}
		m_Time += Time.deltaTime;
		Vector3 tmpPos = m_EnemyBase.gameObject.transform.position;
		if(m_Time > m_MaxTime)
		{
			m_Time = 0f;
			tmpPos.y = m_BaseHigh;
			m_EnemyBase.gameObject.transform.position = tmpPos;
			m_FlyType = EFlyType.eIdle;
		}
		else
		{
			// Bob of ±0.3 at 1.25 rad/s. Five seconds cover 6.25 rad, just under one full cycle,
			// and the end snaps back to base.
			float high = m_BaseHigh+Mathf.Sin(m_Time*CURVE_MOVE_RATE)*CURVE_MOVE_RATIO;
			tmpPos.y = high;
			m_EnemyBase.gameObject.transform.position = tmpPos;
		}
	}
	
	void RunAway()
	{
		if(m_Pause || m_PauseViaMng)
		{
			return;
		}
		m_Time += Time.deltaTime;
		
		// The glide shape follows the mode that was interrupted: linear after a height change,
		// eased otherwise.
		if(m_LastFlyType == EFlyType.eChangeHigh)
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
		if(m_Pause || m_PauseViaMng)
		{
			return;
		}

		m_Time += Time.deltaTime;
        Vector3 tmpPos = m_EnemyBase.gameObject.transform.position;
        if (m_Time > m_MaxTime)
        {
            m_Time = 0f;
            tmpPos.y = m_NowHigh;
            // The dive ends at the height it started from, which becomes the base: the bird's own
            // timer ends 0.5 s before the arc and takes its height mid-arc.
            m_BaseHigh = m_NowHigh;
            m_EnemyBase.gameObject.transform.position = tmpPos;
            m_FlyType = EFlyType.eIdle;
        }
        else
        {
			// s runs from 0 to π, so the offset is 0 at both ends and the arc starts and finishes
			// at m_NowHigh.
			float s = Mathf.PI * (m_Time / m_MaxTime);
            float tmpHigh = (-1000f-m_NowHigh+ATTACK_HIGH_RATIO) * Mathf.Sin(s);
            float high = m_NowHigh + tmpHigh;
            tmpPos.y = high;
            m_EnemyBase.gameObject.transform.position = tmpPos;
        }

		// Steps on horizontal distance. Within AtkRange + 4 (6 by default), the body pitches down
		// over m_RotMaxTime, then the tackle clip and sound play. Once beyond that range again,
		// the pitch rises back over the same time.
		switch(m_Attack)
		{
			case EAttack.eIdle:
				if(TgtDist() < m_EnemyBase.BaseParam.AtkRange+ATTACK_ROTATE_RANGE)
				{
					m_RotateTime = 0f;
					m_RotateX = 0f;
					m_Attack = EAttack.eRotate;
				}
				break;
			case EAttack.eRotate:
				m_RotateTime+=Time.deltaTime;
				if(m_RotateTime > m_RotMaxTime)
				{
                    SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);
					// Stores the reached pitch, so the return rotation starts from it.
					m_RotateX = m_EnemyBase.gameObject.transform.localEulerAngles.x;
					m_EnemyBase.Anim.PlayAttack(HEnemyAnim.EAtk.eAtk1);
					m_Attack = EAttack.eTackle;
				}
				else
				{
                    Vector3 tmpRot = m_EnemyBase.gameObject.transform.localEulerAngles;
                    tmpRot.x = m_RotateX + (-ATTACK_ROTATE_RAD * (m_RotateTime/m_RotMaxTime));
                    m_EnemyBase.gameObject.transform.localEulerAngles = tmpRot;
				}
				break;
			case EAttack.eTackle:
				if(TgtDist() > m_EnemyBase.BaseParam.AtkRange + ATTACK_ROTATE_RANGE)
				{
					m_RotateTime = 0f;
					m_Attack = EAttack.eRetRot;
				}
				break;
			case EAttack.eRetRot:
				m_RotateTime+=Time.deltaTime;
				if(m_RotateTime > m_RotMaxTime)
				{
					m_Attack = EAttack.eReturn;
				}
				else
				{
                    Vector3 tmpRot = m_EnemyBase.gameObject.transform.localEulerAngles;
                    tmpRot.x = m_RotateX + (ATTACK_ROTATE_RAD * (m_RotateTime/m_RotMaxTime));
                    m_EnemyBase.gameObject.transform.localEulerAngles = tmpRot;
				}
				break;
			case EAttack.eReturn:
				// True only in the call where the arc above has just finished, because Update
				// stops calling Attack once the mode is idle.
				if(m_FlyType == EFlyType.eIdle)
				{
					Vector3 tmpRot = m_EnemyBase.gameObject.transform.localEulerAngles;
					tmpRot.x = 0;
					tmpRot.z =0;//何故か反対に回るので
					m_EnemyBase.gameObject.transform.localEulerAngles = tmpRot;
					m_Attack = EAttack.eIdle;
				}
				break;
		}
	}

	/// <summary>
	/// Picks the tier nearer the current height, splitting at half a step, with m_BaseHigh still
	/// the pre-change base. Moving down from base 7, a height of 6.8 gives 7 and 6.3 gives 6;
	/// moving up, 7.8 gives 8 and 7.2 gives 7.
	/// </summary>
	float GetChangeHigh()
	{
		float delta = HEnemyBirdFly.CHANGE_HIGH_RATIO/2f;
		float tmpPosY = 0f;
		if(m_UpDown == EUpDown.eDown)
		{
			float hitPos = m_BaseHigh-delta;
			if(m_NowHigh > hitPos)
			{
				tmpPosY = m_BaseHigh;
			}
			else
			{
				tmpPosY = m_BaseHigh - HEnemyBirdFly.CHANGE_HIGH_RATIO;
			}
		}
		else
		{
			float hitPos = m_BaseHigh+delta;
			if(m_NowHigh > hitPos)
			{
				tmpPosY = m_BaseHigh + HEnemyBirdFly.CHANGE_HIGH_RATIO;
			}
			else
			{
				tmpPosY = m_BaseHigh;
			}
		}
		return tmpPosY;
	}

	void RunAwayChangeHigh()
	{
		Vector3 tmpPos = m_EnemyBase.gameObject.transform.position;
		if(m_Time > m_MaxTime)
		{
			m_Time = 0f;
			tmpPos.y = m_BaseHigh;
			m_EnemyBase.gameObject.transform.position = tmpPos;
			m_FlyType = EFlyType.eIdle;
		}
		else
		{
			// Linear from the captured height to the base over the 1 s run-away time.
			float tmpHigh = (m_NowHigh-m_BaseHigh)*(m_Time / m_MaxTime);
			float high = m_NowHigh - tmpHigh;
			tmpPos.y = high;
			m_EnemyBase.gameObject.transform.position = tmpPos;
		}
	}
	
	void RunAwayCurve()
	{
		Vector3 tmpPos = m_EnemyBase.gameObject.transform.position;
		if(m_Time > m_MaxTime)
		{
			m_Time = 0f;
			tmpPos.y = m_BaseHigh;
			m_EnemyBase.gameObject.transform.position = tmpPos;
			m_FlyType = EFlyType.eIdle;
		}
		else
		{
			// A quarter sine eases the same glide: fast at first, then slowing into the base.
			float s = ((Mathf.PI/2f) * (m_Time / m_MaxTime));
			float tmpHigh = (m_NowHigh-m_BaseHigh)*Mathf.Sin(s);
			float high = m_NowHigh - tmpHigh;
			tmpPos.y = high;
			m_EnemyBase.gameObject.transform.position = tmpPos;
		}
	}

	float TgtDist()
	{
		// Height is dropped, so the distance is horizontal only.
		Vector3 basePos = m_FPC.transform.position - m_EnemyBase.gameObject.transform.position;
		basePos.y = 0f;
		return basePos.magnitude;
	}
}
