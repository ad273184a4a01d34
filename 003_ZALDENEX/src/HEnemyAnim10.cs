/*
 * Maps actions to clips for an enemy that loops eIdle01 through base.Play and shares eMove02 for
 * attack and run-away movement. Its attacks pick between two clips at random before requesting
 * eIdle01 again.
 */
using UnityEngine;

public class HEnemyAnim10 : HEnemyAnim
{
	public HEnemyAnim10()
	{
	}

	public override void PlayIdle()
	{
		base.Play(HEnemyAnim.EAnim.eIdle01, WrapMode.Loop);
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
		// A Random.value of 0.2 gives eAttack01, while 0.5 or more gives eAttack02, about even
		// odds.
		if (Random.value < 0.5f)
		{
			base.SetAttackAnim(HEnemyAnim.EAnim.eAttack01);
			base.PlayAnim(HEnemyAnim.EAnim.eAttack01, false, false);
		}
		else
		{
			base.SetAttackAnim(HEnemyAnim.EAnim.eAttack02);
			base.PlayAnim(HEnemyAnim.EAnim.eAttack02, false, false);
		}
		base.PlayAnim(HEnemyAnim.EAnim.eIdle01, true, true);
	}

	public override void PlayDead(Vector3 forward, Vector3 hitVec)
	{
		// Facing and hit vectors with a Dot result of exactly 0 take the eDead01 branch.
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
		// Flame deaths play eDead01; air support and every other cause play eDead02.
		switch (dead)
		{
		case HEnemyAnim.EDead.eFlame:
			this.PlayDead(HEnemyAnim.EAnim.eDead01);
			break;
		case HEnemyAnim.EDead.eAirSupport:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		default:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		}
	}
}
