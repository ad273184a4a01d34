/*
 * Maps the third enemy's actions to its clip names, always at speed 1 and with que false. Attack
 * and throw play nothing, and IsPlayAttack always answers false.
 */
using UnityEngine;

// ナイトメール00保存先

public class HEnemyAnim03 : HEnemyAnim
{
	// アニメーションキャラ名
	//===================================================================
	private enum EAnim : int
	{	
		eIdle01,
		eMove01,
		eDamage01,
		eDamage02,
		eDead01,
		eDead02,
		eMax,
	};

	// アニメーション名
	//===================================================================
	private static string[] ms_AnimStr = 
	{
		"en03_idle01",
		"en03_move01",
		"en03_damege01",
		"en03_damege02",
		"en03_dead01",
		"en03_dead02",
	};


	//=====================================================================
	// アニメを起こす
	//=====================================================================
	public override void PlayIdle()
	{
		PlayAnim(EAnim.eIdle01, true);
	}
	public override void PlayMove( EMove move, float moveSpd )
	{
		// The multiply leaves moveSpd unchanged and it is not passed on; the move clip loops at
		// speed 1 whatever move kind is asked for.
		moveSpd *= 1.0f;

		PlayAnim( EAnim.eMove01, true );
	}

	public override void PlayAttack()
	{

	}
	//
	public override void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd, string coliName )
	{
		float dot = Dot( forward, hitVec );
		// A non-negative Dot of forward and hitVec plays eDamage01, a negative one eDamage02;
		// coliName and moveSpd are not used.
		if( dot >= 0.0f ){
			PlayAnim(EAnim.eDamage01, false);
		}else{
			PlayAnim(EAnim.eDamage02, false);
		}
	}
	// 死亡
	public override void PlayDead( Vector3 forward, Vector3 hitVec )
	{
		float dot = Dot( forward, hitVec );
		
		if( dot >= 0.0f ){
			PlayDead(ms_AnimStr[(int)EAnim.eDead01]);
		}else{
			PlayDead(ms_AnimStr[(int)EAnim.eDead02]);
		}
	}
	public override void PlayDead()
	{
		PlayDead(ms_AnimStr[(int)EAnim.eDead01]);
	}
	public override void PlayThrow()
	{
	
	}
	
	
	
	
	
	//=====================================================================
	// アニメ再生中
	//=====================================================================
	// ダメージ
	public override bool IsPlayDamage()
	{
		if( m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage01]) ||
			m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage02]) ){
			return true;
		}
		
		return false;
	}
	
	// 攻撃
	public override bool IsPlayAttack()
	{
		return false;
	}
	// 死亡
	public override bool IsPlayDead()
	{
		// Death is judged by m_AnimCtrl rather than by the dead clip names.
		if( m_AnimCtrl.IsPlaying() ){
			return true;
		}
		
		return false;
	}
	
	//=====================================================================
	// 再生
	//=====================================================================
	// アニメ起動
	void PlayAnim( EAnim anim, bool loop )
	{
		PlayAnim( ms_AnimStr[(int)anim], loop );
	}
	void PlayAnim( string name, bool loop )
	{
		// Every clip here goes through the base PlayAnim at speed 1.0 with que false.
		PlayAnim( name, loop, 1.0f, false );
	}
	
	
}
