/*
 * Turns the generic animation requests from HEnemyAnim into named clips for the bomb enemy.
 * ms_AnimStr is indexed by EAnim, so the enum order must match the array. One-shot attack and
 * damage clips are followed by the idle loop with the queue flag set. Move speed scales clip
 * playback. Damage picks one of four clips from the hit direction, and the throw request does
 * nothing.
 */
using System;
using UnityEngine;

public class HEnemyAnim05 : HEnemyAnim
{
	//----------------------------------------------------------------------
	//!	@brief	アニメーションの定数
	//----------------------------------------------------------------------
	private enum EAnim
	{
		eIdle01,
		eMove01,
		eAttack01,
		eAttack02,
		eDamage01,
		eDamage02,
		eDamage03,
		eDamage04,
		eDead01,

		eMax,
	};




	/// <summary>
	/// Playback speed is moveSpd divided by these bases. Example: walking at 1.0 plays the move
	/// clip at 2x, and an attack move at 1.5 plays it at 0.5x.
	/// </summary>
	const float		WALK_SPD_BASE	= 0.5f;
	const float		RUN_SPD_BASE	= 3.0f;

	/// <summary>
	/// Entries must stay in EAnim order; eMax has no entry.
	/// </summary>
	private static string[]	ms_AnimStr =
	{
		  "en05_idle01"
		, "en05_move01"
		, "en05_attack01"
		, "en05_attack02"
		, "en05_damage01"
		, "en05_damage02"
		, "en05_damage03"
		, "en05_damage04"
		, "en05_dead01"
	};

	// 待機アニメーション再生
	public override void PlayIdle()
	{
		PlayAnim(GetIdle(), true, false);
	}

	// 移動アニメーション再生
	public override void PlayMove(EMove move, float moveSpd)
	{
		switch(move){
		case EMove.eNormal:
			PlayAnim(EAnim.eMove01, true, moveSpd / WALK_SPD_BASE, false);
			break;

		case EMove.eAttack:
			PlayAnim(EAnim.eMove01, true, moveSpd / RUN_SPD_BASE, false);
			break;
		}
	}

	// 攻撃アニメーション再生
	public override void PlayAttack()
	{
		// ランダムでアニメーションを流す
		if(UnityEngine.Random.value < 0.5f){
			PlayAnim(EAnim.eAttack01, false, false);
		}
		else{
			PlayAnim(EAnim.eAttack02, false, false);
		}

		// The idle loop is passed with the queue flag set, after the one-shot attack.
		PlayAnim(GetIdle(), true, true);
	}

	// 攻撃アニメーション再生
	public override void PlayAttack(EAtk atk)
	{
		switch(atk){
		case EAtk.eAtk1:	PlayAnim(EAnim.eAttack01, false, false);	break;
		case EAtk.eAtk2:	PlayAnim(EAnim.eAttack02, false, false);	break;
		}

		PlayAnim(GetIdle(), true, true);
	}

	// ダメージアニメーション再生
	public override void PlayDamage(
		  UnityEngine.Vector3	forward
		, UnityEngine.Vector3	hitVec
		, float					moveSpd
		, string				coliName
	){
		// coliName is not used; every hit is treated as EPos.eOther.
		PlayDamage(forward, hitVec, moveSpd, HEnemyAnim.EPos.eOther);
	}

	// 死亡アニメーション再生
	public override void PlayDead(
		  UnityEngine.Vector3	forward
		, UnityEngine.Vector3	hitVec
	){
		// Both branches play the same death clip.
		if(Dot(forward, hitVec) >= 0.0f){	// 同じ方向から当たる
			PlayDead(ms_AnimStr[(int)EAnim.eDead01]);		// 正の値
		}
		else{								// 逆方向から当たる
			PlayDead(ms_AnimStr[(int)EAnim.eDead01]);		// 負の値
		}
	}
	public override void PlayDead()
	{
		PlayDead(ms_AnimStr[(int)EAnim.eDead01]);		// 正の値
	}

	// 投げるモーション再生
	public override void PlayThrow()
	{
	}

	// ダメージアニメーション再生中か
	public override bool IsPlayDamage()
	{
		if(m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage01])
		|| m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage02])
		|| m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage03])
		|| m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage04])){
			return true;
		}

		return false;
	}

	// 攻撃アニメーション再生中か
	public override bool IsPlayAttack()
	{
		if(m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eAttack01])
		|| m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eAttack02])){
			return true;
		}

		return false;
	}

	// 死亡アニメーション再生中か
	public override bool IsPlayDead()
	{
		return m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDead01]);
	}


	// アニメーション再生
	void PlayAnim(EAnim anim, bool loop, bool que)
	{
		// This overload plays the clip at normal speed (1.0).
		PlayAnim(ms_AnimStr[(int)anim], loop, 1.0f, que);
	}

	void PlayAnim(EAnim anim, bool loop, float speed, bool que)
	{
		PlayAnim(ms_AnimStr[(int)anim], loop, speed, que);
	}

	EAnim	GetIdle()
	{
		return EAnim.eIdle01;
	}

	void PlayDamage(
		  UnityEngine.Vector3	forward
		, UnityEngine.Vector3	hitVec
		, float					moveSpd
		, HEnemyAnim.EPos		pos
	){
		float	dot		= Dot(forward, hitVec);
		// Thresholds are cos 45° (about 0.707). A dot of 0.707 or more picks the front clip,
		// -0.707 or less the back clip, and anything in between is a side hit.
		float	fDot	= Mathf.Cos(45.0f * Mathf.Deg2Rad);		// 前後判定用
		float	fDot2	= -fDot;

		if(dot >= fDot){							// 正面から当たる
			PlayAnim(EAnim.eDamage01, false, false);
		}
		else if(dot <= fDot2){						// 後方から当たる
			PlayAnim(EAnim.eDamage02, false, false);
		}
		else{
			// Cross(up, forward) is the enemy's right side in Unity's left-handed axes, so a dot
			// of 0 or less picks eDamage03 and a positive dot picks eDamage04.
			dot = Dot(Vector3.Cross(Vector3.up, forward), hitVec);
			if(dot <= 0.0f){						// 左から当たる
				PlayAnim(EAnim.eDamage03, false, false);
			}
			else{									// 右から当たる
				PlayAnim(EAnim.eDamage04, false, false);
			}
		}

		PlayAnim(GetIdle(), true, true);
	}


	/// <summary>
	/// Public form of the private overload; it always passes EPos.eOther.
	/// </summary>
	public void PlayDamage(
		  UnityEngine.Vector3	forward
		, UnityEngine.Vector3	hitVec
		, float					moveSpd
	){
		PlayDamage(forward, hitVec, moveSpd, HEnemyAnim.EPos.eOther);
	}

}
