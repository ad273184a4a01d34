/*
 * Picks which animation clips an enemy using this model set plays for idle, movement, attacks,
 * throws and deaths, and leaves the playback itself to the base class's PlayAnim, PlayDead and
 * SetAttackAnim. Attack and throw calls follow a fixed order: they register the attack clip with
 * SetAttackAnim, request that clip, and then request an idle chosen at random by GetIdle.
 */
using UnityEngine;

/// <summary>
/// ModelMapId = 02で使われるアニメーション定義。
/// ここではアニメーションの種別を指定する。
/// </summary>
public class HEnemyAnim02 : HEnemyAnim
{
	/// <summary>
	/// 攻撃時の移動アニメーションブレンド時間
	/// </summary>
	private const float ANIM_BLEND_TIME_ATTACK_MOVE = 0.5f;

	/// <summary>
	/// 戦闘待機アニメを再生する。
	/// </summary>
	public override void PlayIdle()
	{
		PlayAnim( GetIdle(), true, false );
	}

	/// <summary>
	/// 移動アニメを再生する。
	/// </summary>
	/// <param name="move">どの動作のアニメか</param>
	/// <param name="moveSpd">アニメ再生速度</param>
	public override void PlayMove( EMove move, float moveSpd )
	{
		// eRunAway and eAttack both play eMove02 with the 0.5 s blend time, and eTackle plays
		// eMove03. Any other EMove value plays nothing.
		switch( move )
		{
			case EMove.eNormal:
				PlayAnim( EAnim.eMove01, true, moveSpd, false );
				break;
			case EMove.eRunAway:
				PlayAnim( EAnim.eMove02, true, moveSpd, ANIM_BLEND_TIME_ATTACK_MOVE, false );
				break;
			case EMove.eAttack:
				PlayAnim( EAnim.eMove02, true, moveSpd, ANIM_BLEND_TIME_ATTACK_MOVE, false );
				break;
			case EMove.eTackle:
				PlayAnim( EAnim.eMove03, true, moveSpd, false );
				break;
		}
	}

	/// <summary>
	/// 攻撃アニメを再生する。
	/// </summary>
	public override void PlayAttack()
	{
		// Random.value lies in [0, 1], so each call has an even chance of eAttack01 or eAttack02.
		// The same clip is passed to SetAttackAnim and PlayAnim so the two stay matched.
		if ( Random.value < 0.5f )
		{
			SetAttackAnim( EAnim.eAttack01 );
			PlayAnim( EAnim.eAttack01, false, false );
		}
		else
		{
			SetAttackAnim( EAnim.eAttack02 );
			PlayAnim( EAnim.eAttack02, false, false );
		}
		PlayAnim( GetIdle(), true, true );
	}

	/// <summary>
	/// 死亡アニメを再生する。
	/// </summary>
	/// <param name="forward">自分の正面ベクトル</param>
	/// <param name="hitVec">攻撃の方向ベクトル</param>
	public override void PlayDead( Vector3 forward, Vector3 hitVec )
	{
		// A Dot result of exactly zero takes the eDead01 branch.
		if ( Dot( forward, hitVec ) >= 0f )
		{
			PlayDead( EAnim.eDead01 );
		}
		else
		{
			PlayDead( EAnim.eDead02 );
		}
	}

	/// <summary>
	/// 死亡アニメを再生する。
	/// </summary>
	/// <param name="dead">死亡パターン</param>
	public override void PlayDead( EDead dead )
	{
		// eFlame and eAirSupport both map to eDead02, and every other EDead value falls through to
		// eDead01.
		switch( dead )
		{
			case EDead.eFlame:
				PlayDead( EAnim.eDead02 );
				break;
			case EDead.eAirSupport:
				PlayDead( EAnim.eDead02 );
				break;
			default:
				PlayDead( EAnim.eDead01);
				break;
		}
	}

	/// <summary>
	/// 投げ攻撃アニメを再生する。
	/// </summary>
	public override void PlayThrow()
	{
		SetAttackAnim( EAnim.eAttack03 );
		PlayAnim( EAnim.eAttack03, false, false );
		PlayAnim( GetIdle(), true, true );
	}

	/// <summary>
	/// 戦闘待機アニメを取得する。
	/// 被ダメと攻撃でそれぞれランダム。
	/// </summary>
	protected override EAnim GetIdle()
	{
		// Each call draws a new random value, so two idles requested one after the other may
		// differ.
		if ( Random.value < 0.5f )
		{
			return( EAnim.eIdle01 );
		}
		else
		{
			return( EAnim.eIdle02 );
		}
	}
}
