/*
 * Maps actions to clips like its sibling classes, but every choice is fixed. Idle loops eIdle01
 * through base.Play, and attacks always use eAttack01 followed by a PlayAnim call for eIdle01.
 * Nothing here depends on the stage or on randomness.
 */
using UnityEngine;

public class HEnemyAnim07 : HEnemyAnim
{
	public HEnemyAnim07()
	{
	}

	public override void PlayIdle()
	{
		base.Play(HEnemyAnim.EAnim.eIdle01, WrapMode.Loop);
	}

	public override void PlayParachute(HEnemyAnim.EPara para)
	{
		switch (para)
		{
		// Unlisted parachute states fall back to the same eIdle03 clip as eIdle.
		case HEnemyAnim.EPara.eIdle:
			base.PlayAnim(HEnemyAnim.EAnim.eIdle03, true, false);
			break;
		case HEnemyAnim.EPara.eLand:
			base.PlayAnim(HEnemyAnim.EAnim.eMove06, false, false);
			break;
		case HEnemyAnim.EPara.eMove:
			base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, false);
			break;
		default:
			base.PlayAnim(HEnemyAnim.EAnim.eIdle03, true, false);
			break;
		}
	}

	public override void PlayMove(HEnemyAnim.EMove move, float moveSpd)
	{
		switch (move)
		{
		case HEnemyAnim.EMove.eNormal:
			base.PlayAnim(HEnemyAnim.EAnim.eMove01, true, moveSpd, false);
			break;
		case HEnemyAnim.EMove.eAttack:
			base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, moveSpd, false);
			break;
		case HEnemyAnim.EMove.eRunAway:
			base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, moveSpd, false);
			break;
		}
	}

	public override void PlayAttack()
	{
		base.SetAttackAnim(HEnemyAnim.EAnim.eAttack01);
		base.PlayAnim(HEnemyAnim.EAnim.eAttack01, false, false);
		base.PlayAnim(HEnemyAnim.EAnim.eIdle01, true, true);
	}

	public override void PlayDead(Vector3 forward, Vector3 hitVec)
	{
		// The sign of the Dot result between the facing and hit vectors picks the clip: 0 or more
		// gives eDead01 and a negative value gives eDead02, so an exact 0 counts as the first
		// case.
		if (base.Dot(forward, hitVec) >= 0f)
		{
			this.PlayDead(HEnemyAnim.EAnim.eDead01);
		}
		else
		{
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
		}
	}

	public override void PlayDead(HEnemyAnim.EDead dead)
	{
		switch (dead)
		{
		case HEnemyAnim.EDead.eFlame:
			this.PlayDead(HEnemyAnim.EAnim.eDead01);
			break;
		case HEnemyAnim.EDead.ePara:
			this.PlayDead(HEnemyAnim.EAnim.eDead06);
			break;
		case HEnemyAnim.EDead.eLand:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		case HEnemyAnim.EDead.eAirSupport:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		default:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		}
	}

	public override bool IsPlayParachute()
	{
		// Reports whether base.m_Anim is still playing the clip last recorded in m_PlayAnimName,
		// so the result turns false once that clip stops.
		return base.m_Anim.IsPlaying(base.m_PlayAnimName);
	}
}
