/*
 * Maps actions to clips for an enemy whose only attack is eAttack03, recorded with SetAttackAnim
 * and followed by a request for the GetIdle clip. Its attack and run-away movement share eMove02.
 */
using UnityEngine;

public class HEnemyAnim11 : HEnemyAnim
{
	public HEnemyAnim11()
	{
	}

	public override void PlayIdle()
	{
		// Idle goes through PlayAnim with the GetIdle clip, unlike the siblings that call
		// base.Play with eIdle01.
		base.PlayAnim(this.GetIdle(), true, false);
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
		base.SetAttackAnim(HEnemyAnim.EAnim.eAttack03);
		base.PlayAnim(HEnemyAnim.EAnim.eAttack03, false, false);
		base.PlayAnim(this.GetIdle(), true, true);
	}

	public override void PlayDead(Vector3 forward, Vector3 hitVec)
	{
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
		// Flame deaths play eDead02, while air support and every other cause play eDead01.
		switch (dead)
		{
		case HEnemyAnim.EDead.eFlame:
			this.PlayDead(HEnemyAnim.EAnim.eDead02);
			break;
		case HEnemyAnim.EDead.eAirSupport:
			this.PlayDead(HEnemyAnim.EAnim.eDead01);
			break;
		default:
			this.PlayDead(HEnemyAnim.EAnim.eDead01);
			break;
		}
	}
}
