/*
 * Maps actions to clips for an enemy with no parachute or throw overrides in this class. Its
 * PlayAttack overload takes an EAtk selector instead of choosing at random, and each attack
 * records its clip with SetAttackAnim and plays it with no follow-up idle call.
 */
using UnityEngine;

public class HEnemyAnim08 : HEnemyAnim
{
	public HEnemyAnim08()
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
			// Moving to attack reuses the attack clip eAttack02 rather than a move clip.
			base.PlayAnim(HEnemyAnim.EAnim.eAttack02, true, moveSpd, false);
			break;
		case HEnemyAnim.EMove.eRunAway:
			base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, moveSpd, false);
			break;
		}
	}

	public override void PlayAttack(HEnemyAnim.EAtk atk)
	{
		switch (atk)
		{
		case HEnemyAnim.EAtk.eAtk1:
			base.SetAttackAnim(HEnemyAnim.EAnim.eAttack01);
			base.PlayAnim(HEnemyAnim.EAnim.eAttack01, true, false);
			break;
		case HEnemyAnim.EAtk.eAtk2:
			base.SetAttackAnim(HEnemyAnim.EAnim.eAttack02);
			base.PlayAnim(HEnemyAnim.EAnim.eAttack02, true, false);
			break;
		}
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
		// Every listed case and the default map to eDead02, so the death cause never changes the
		// clip here; only the vector overload can yield eDead01.
		switch (dead)
		{
		case HEnemyAnim.EDead.eFlame:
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
}
