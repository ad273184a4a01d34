/*
 * Maps an enemy's idle, parachute, movement, attack, throw and death requests onto
 * HEnemyAnim.EAnim clips through the base playback helpers. The constructor snapshots the hunt
 * stage once, and only the run-away branch of PlayMove reads it. Attacks and throws first record
 * their clip with SetAttackAnim and play it. They then make a second PlayAnim call for the clip
 * returned by GetIdle.
 */
using UnityEngine;

public class HEnemyAnim06 : HEnemyAnim
{
	private int m_Stage;

	public HEnemyAnim06()
	{
		// Stage values above 7 are reset to 0, so a stage of 9 becomes 0 and takes the default
		// run-away clip; values up to 7 are kept.
		this.m_Stage = (int)GameMng.Inst.HuntInfo.Stage;
		if (this.m_Stage > 7)
		{
			this.m_Stage = 0;
		}
	}

	public override void PlayIdle()
	{
		base.PlayAnim(this.GetIdle(), true, false);
	}

	public override void PlayParachute(HEnemyAnim.EPara para)
	{
		switch (para)
		{
		case HEnemyAnim.EPara.eIdle:
			base.PlayAnim(HEnemyAnim.EAnim.eIdle03, true, false);
			break;
		case HEnemyAnim.EPara.eLand:
			base.PlayAnim(HEnemyAnim.EAnim.eMove06, false, false);
			break;
		case HEnemyAnim.EPara.eMove:
			base.PlayAnim(HEnemyAnim.EAnim.eMove03, true, false);
			break;
		default:
			base.PlayAnim(HEnemyAnim.EAnim.eIdle04, true, false);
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
			// Stages eBallPark and ePrison reuse the attack-move clip eMove02 while running away;
			// every other stage uses eMove05.
			switch ((HuntDefine.EStage)this.m_Stage)
			{
			case HuntDefine.EStage.eBallPark:
			case HuntDefine.EStage.ePrison:
				base.PlayAnim(HEnemyAnim.EAnim.eMove02, true, moveSpd, false);
				break;
			default:
				base.PlayAnim(HEnemyAnim.EAnim.eMove05, true, moveSpd, false);
				break;
			}
			break;
		}
	}

	public override void PlayAttack()
	{
		// Random.value lies in [0, 1], so each clip is picked about half the time: 0.3 gives
		// eAttack01, while 0.5 or above gives eAttack02.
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
		switch (dead)
		{
		case HEnemyAnim.EDead.eFlame:
			this.PlayDead(HEnemyAnim.EAnim.eDead05);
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

	public override void PlayThrow()
	{
		base.SetAttackAnim(HEnemyAnim.EAnim.eAttack03);
		base.PlayAnim(HEnemyAnim.EAnim.eAttack03, false, false);
		base.PlayAnim(this.GetIdle(), true, true);
	}

	public override bool IsPlayParachute()
	{
		return base.m_Anim.IsPlaying(base.m_PlayAnimName);
	}
}
