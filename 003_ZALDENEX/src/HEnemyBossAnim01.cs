/*
 * Maps the boss's animation requests onto named clips. EAnim indexes ms_AnimStr, so both must keep
 * the same order, with eMax left without a clip; the private Play turns an EAnim into its clip
 * name for the base Play. Play methods choose clips, some at even odds, and the Is methods report
 * whether matching clips are still playing, which the boss state machine polls to decide when a
 * state ends. Damage and death clips are chosen from the angle between facing and the hit vector.
 */
using UnityEngine;

public class HEnemyBossAnim01 : HEnemyAnim
{
	#region 数値定義
	const float ANIM_BLEND_TIME_ATTACK_MOVE = 0.5f;
	
	const float WALK_SPD_BASE = 2.0f;
	const float RUN_SPD_BASE = 4.0f;
	#endregion

	enum EAnim
	{
		eIdle01,
		eIdle02,
		
		eMove01,
		eMove02,
		eMove03,
		
		eJump01,
		eJump02,
		eJump03,

		eAttack01,
		eAttack02,
		eAttack03,
		eAttack05,

		eDamage01,
		eDamage02,
		eDamage03,
		eDamage04,
		eDamage05,
		eDamage06,

		eDead01,
		eDead02,

		eMax,
	}

	static string[] ms_AnimStr =
	{
		"en101_idle01",
		"en101_idle02",
		
		"en101_move01",
		"en101_move02",
		"en101_move03",
		
		"en101_jump01",
		"en101_jump02",
		"en101_jump03",

		"en101_attack01",
		"en101_attack02",
		"en101_attack03",
		"en101_attack05",

		"en101_damage01",
		"en101_damage02",
		"en101_damage03",
		"en101_damage04",
		"en101_damage05",
		"en101_damage06",

		"en101_dead01",
		"en101_dead02",
	};
	
	/// <summary>
	/// Loops one of two idle clips, picked with even odds on each call.
	/// </summary>
	public override void PlayIdle()
	{
		Play( GetIdle(), WrapMode.Loop );
	}
	
	/// <summary>
	/// eNormal, eAttack and eTackle loop move01, move02 and move03 respectively.
	/// </summary>
	public override void PlayMove( HEnemyAnim.EMove move, float moveSpd )
	{
		switch( move )
		{
		case HEnemyAnim.EMove.eNormal:
			Play( EAnim.eMove01, WrapMode.Loop );
			break;
			
		case HEnemyAnim.EMove.eAttack:
			Play( EAnim.eMove02, WrapMode.Loop );
			break;
			
		case HEnemyAnim.EMove.eTackle:
			Play( EAnim.eMove03, WrapMode.Loop );
			break;
		}
	}
	
	/// <summary>
	/// The pick-up uses the attack05 clip, which IsPickUp watches and IsPlayAttack does not.
	/// </summary>
	public override void PlayPickUp()
	{
		Play( EAnim.eAttack05, WrapMode.Once );
	}
	
	/// <summary>
	/// Without an attack type the clip is attack01 or attack02 at even odds.
	/// </summary>
	public override void PlayAttack()
	{
        if (Random.value < 0.5f)
		{
			Play( EAnim.eAttack01, WrapMode.Once );
		}
		else
		{
			Play( EAnim.eAttack02, WrapMode.Once );
		}
	}
	
	/// <summary>
	/// EAtk values other than eAtk1 and eAtk2 play nothing.
	/// </summary>
	public override void PlayAttack( HEnemyAnim.EAtk atk )
	{
		switch( atk )
		{
		case HEnemyAnim.EAtk.eAtk1:
			Play( EAnim.eAttack01, WrapMode.Once );
			break;
		case HEnemyAnim.EAtk.eAtk2:
			Play( EAnim.eAttack02, WrapMode.Once );
			break;
		}
	}

    /// <summary>
    /// Every damage request goes through as EPos.eOther, so from here the leg clips damage05 and
    /// damage06 are never chosen.
    /// </summary>
    public override void PlayDamage(Vector3 forward, Vector3 hitVec, float moveSpd, string coliName)
	{
		PlayDamage( forward, hitVec, moveSpd, EPos.eOther );
	}
	
    public override void PlayDead(Vector3 forward, Vector3 hitVec)
	{
		// A non-negative Dot of facing and hit vector picks dead01, a negative one dead02.
		if( Dot( forward, hitVec ) >= 0.0f )
		{
			PlayDead( ms_AnimStr[(int)EAnim.eDead01] );
		}
		else
		{
			PlayDead( ms_AnimStr[(int)EAnim.eDead02] );
		}
	}
	
	public override void PlayThrow()
	{
		Play( EAnim.eAttack03, WrapMode.Once );
	}

	public override void PlayJump( HEnemyAnim.EJump jump )
	{
		switch( jump )
		{
		case HEnemyAnim.EJump.eJump:
			Play( EAnim.eJump01, WrapMode.Once );
			break;
		case HEnemyAnim.EJump.eAir:
			Play( EAnim.eJump02, WrapMode.Once );
			break;
		case HEnemyAnim.EJump.eLand:
			Play( EAnim.eJump03, WrapMode.Once );
			break;
		}
	}
	
	/// <summary>
	/// True while any of the six damage clips plays.
	/// </summary>
	public override bool IsPlayDamage()
	{
		if( m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage01] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage02] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage03] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage04] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage05] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eDamage06] )
		)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// attack01 to attack03 count, so the throw clip attack03 also keeps the boss's Throw state
	/// waiting.
	/// </summary>
	public override bool IsPlayAttack()
	{
		if( m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eAttack01] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eAttack02] ) ||
		    m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eAttack03] )
		)
		{
			return true;
		}
		return false;
	}
	
	public override bool IsPlayDead()
	{
		// Asks m_AnimCtrl whether it is playing at all rather than checking a named clip.
		if( m_AnimCtrl.IsPlaying() )
		{
			return true;
		}
		return false;
	}

	public override bool IsPickUp()
	{
		if( m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eAttack05] ) )
		{
			return true;
		}
		return false;
	}
	
	public override bool IsJump( HEnemyAnim.EJump jump )
	{
		switch( jump )
		{
		case HEnemyAnim.EJump.eJump:
			return m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eJump01] );
		case HEnemyAnim.EJump.eAir:
			return m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eJump02] );
		case HEnemyAnim.EJump.eLand:
			return m_Anim.IsPlaying( ms_AnimStr[(int)EAnim.eJump03] );
		}
		return false;
	}

	private EAnim GetIdle()
	{
        if (Random.value < 0.5f)
		{
			return EAnim.eIdle01;
		}
		else
		{
			return EAnim.eIdle02;
		}
	}

	/// <summary>
	/// Front and back use cos 45 degrees, about 0.707: with unit vectors, a hit 30 degrees off
	/// forward gives about 0.87 and picks the front clip, while one 90 degrees off gives 0 and
	/// falls to the side check.
	/// </summary>
	void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd, EPos pos )
	{
		float dot = Dot( forward, hitVec );
		float checkCos = Mathf.Cos( 45.0f * Mathf.Deg2Rad );
		float checkCos2 = -checkCos;
		if( dot >= checkCos )
		{
			//前
			switch( pos )
			{
			case EPos.eOther:
				Play( EAnim.eDamage01, WrapMode.Once );
				break;
			case EPos.eLegL:
				Play( EAnim.eDamage06, WrapMode.Once );
				break;
			case EPos.eLegR:
				Play( EAnim.eDamage05, WrapMode.Once );
				break;
			}
		}
		else if( dot <= checkCos2 )
		{
			//後ろ
			Play( EAnim.eDamage02, WrapMode.Once );
		}
		else
		{
			// The side is the sign of the Dot with Cross(up, forward), which is +X when forward is
			// +Z; zero or below picks damage03, above picks damage04.
			dot = Dot( Vector3.Cross( Vector3.up, forward ), hitVec );
			if( dot <= 0 )
			{
				//右
				Play( EAnim.eDamage03, WrapMode.Once );
			}
			else
			{
				//左
				Play( EAnim.eDamage04, WrapMode.Once );
			}
		}
	}

	/// <summary>
	/// Casts the enum to an index into ms_AnimStr and passes the clip name on.
	/// </summary>
	void Play( EAnim anim, WrapMode mode )
	{
		Play( ms_AnimStr[(int)anim], mode );
	}
}
