/*
 * Maps actions to clips for an enemy whose attacks pick eAttack01 or eAttack02 at random and whose
 * throw plays eAttack03. Both record the clip with SetAttackAnim and then request the GetIdle
 * clip. The hunt stage is captured once in the constructor.
 */
using UnityEngine;

public class HEnemyAnim09 : HEnemyAnim
{
	private int m_Stage;

	public HEnemyAnim09()
	{
		this.m_Stage = (int)GameMng.Inst.HuntInfo.Stage;
		// Stages above 7 are reset to 0; for example, stage 8 becomes 0.
		if (this.m_Stage > 7)
		{
			this.m_Stage = 0;
		}
	}

	public override void PlayIdle()
	{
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
			// Attack movement uses eMove03 here, where several sibling classes use eMove02.
			base.PlayAnim(HEnemyAnim.EAnim.eMove03, true, moveSpd, false);
			break;
		case HEnemyAnim.EMove.eRunAway:
			base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, moveSpd, false);
			break;
		}
	}

	public override void PlayAttack()
	{
		// Values below 0.5 choose eAttack01 and all others eAttack02, roughly an even split.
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
		// Every case, including the default, resolves to eDead02.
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

	public override void PlayThrow()
	{
		base.SetAttackAnim(HEnemyAnim.EAnim.eAttack03);
		base.PlayAnim(HEnemyAnim.EAnim.eAttack03, false, false);
		base.PlayAnim(this.GetIdle(), true, true);
	}
}
