/*
 * Chooses animation clips for enemies using this model set: one move clip for every handled move
 * type, an even random pick between two attacks, and death clips. Idles come from the inherited
 * GetIdle, since this class does not override it.
 */
using UnityEngine;

/// <summary>
/// ModelMapId = 04で使われるアニメーション定義。
/// ここではアニメーションの種別を指定する。
/// </summary>
public class HEnemyAnim04 : HEnemyAnim
{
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
		// eNormal, eAttack and eRunAway all play eMove01 with no blend time. eTackle and any other
		// value play nothing.
		switch( move )
		{
			case EMove.eNormal:
				PlayAnim( EAnim.eMove01, true, moveSpd, false );
				break;
			case EMove.eAttack:
				PlayAnim( EAnim.eMove01, true, moveSpd, false );
				break;
			case EMove.eRunAway:
				PlayAnim( EAnim.eMove01, true, moveSpd, false );
				break;
		}
	}

	/// <summary>
	/// 攻撃アニメを再生する。
	/// </summary>
	public override void PlayAttack()
	{
		// Even 50/50 split between eAttack01 and eAttack02, followed by a request for an idle
		// clip.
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
		// Every branch, the default included, plays eDead02, so this overload gives eDead02
		// whatever the pattern is.
		switch( dead )
		{
			case EDead.eFlame:
				PlayDead( EAnim.eDead02 );
				break;
			case EDead.eAirSupport:
				PlayDead( EAnim.eDead02 );
				break;
			default:
				PlayDead( EAnim.eDead02);
				break;
		}
	}
}
