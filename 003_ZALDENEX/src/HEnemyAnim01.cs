/*
 * Maps enemy actions onto named animation clips by indexing ms_AnimStr with the EAnim order. Play
 * methods pick a clip, at random or from the hit direction, and most of them follow it with a
 * random idle passed with que set to true. The IsPlay methods report whether any clip of a group
 * is still playing, which the enemy state machines poll to leave their states. Damage clips depend
 * on the hit direction and on which leg collider was struck.
 */
using UnityEngine;

// 敵１アニメ保存先

public class HEnemyAnim01 : HEnemyAnim
{
    private const float		WALK_SPD_BASE	= 0.5f;
    private const float		RUN_SPD_BASE	= 3.0f;



	// アニメーションキャラ名
	//===================================================================
	private enum EAnim : int
	{	
		/// <summary>
		/// The order must match ms_AnimStr, since every clip name is looked up by casting EAnim to
		/// int; eMax has no entry there.
		/// </summary>
		eIdle01,				// ニュートラル１
		eIdle02,				// ニュートラル２
		eMove01,				// 歩く
		eMove02,					// 跳びはねる
		eAttack01,				// 攻撃
		eAttack02,				// 攻撃
		eDamage01,				// ダメージ１
		eDamage02,				// ダメージ２
		eDamage03,				// ダメージ３
		eDamage04,				// ダメージ４
		eDead01,				// 死亡１
		eDead02,				// 死亡２
		eMax,
	};

	// アニメーション名
	//===================================================================
	private static string[] ms_AnimStr = 
	{
		"en01_idle01",			// ニュートラル１
		"en01_idle02",			// ニュートラル２
		"en01_move01",			// 歩く
		"en01_move02",			// 跳びはねる
		"en01_attack01",		// 攻撃
		"en01_attack02",		// 攻撃
		"en01_damage01",		// ダメージ１
		"en01_damage02",		// ダメージ２
		"en01_damage03",		// ダメージ３
		"en01_damage04",		// ダメージ４
		"en01_dead01",			// 死亡１
		"en01_dead02",			// 死亡２
	};

	// ダメージ時のコリジョン名
	//===================================================================
	static string[] ms_LegL_ColiName = 
	{
		"Coli_LegL1",
		"Coli_LegL2",
	};
	static string[] ms_LegR_ColiName = 
	{
		"Coli_LegR1",
		"Coli_LegR2",
	};


	//=====================================================================
	// アニメを起こす
	//=====================================================================
	public override void PlayIdle()
	{
		PlayAnim(GetIdle(), true, false);
	}
	public override void PlayMove( EMove move,float moveSpd)
	{
		switch(move){
		case EMove.eNormal:
			PlayAnim(EAnim.eMove01,true,moveSpd,false);
			break;
		case EMove.eAttack:
			PlayAnim(EAnim.eMove02,true,moveSpd,false);
			break;
		case EMove.eRunAway:
			PlayAnim(EAnim.eMove02, true, moveSpd, false);
			break;
		}
	}

	public override void PlayAttack()
	{
		if( UnityEngine.Random.value < 0.5f ){
			PlayAnim(EAnim.eAttack01, false, false);
		}else{
			PlayAnim(EAnim.eAttack02, false, false);
		}
		// The random idle is passed with que true after the attack, which uses false; IsPlayAttack
		// only looks at the two attack clips.
		PlayAnim(GetIdle(), true, true);
	}
	//
	public override void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd,string coliName )
	{
		//===================================================
		// 接触面コリジョン
		//===================================================
		for( int i=0; i<ms_LegL_ColiName.Length; ++i ){
			// A collider named in the left or right leg list picks that leg; any other name,
			// including null, which matches no entry, falls to eOther.
			if( ms_LegL_ColiName[i].Equals(coliName) ){
				PlayDamage( forward, hitVec, moveSpd, EPos.eLegL );
				return;
			}
		}
		for( int i=0; i<ms_LegR_ColiName.Length; ++i ){
			if( ms_LegR_ColiName[i].Equals(coliName) ){
				PlayDamage( forward, hitVec, moveSpd, EPos.eLegR );
				return;
			}
		}

		PlayDamage( forward, hitVec, moveSpd, EPos.eOther );
	}
	// 死亡
	public override void PlayDead( Vector3 forward, Vector3 hitVec )
	{
		float dot = Dot( forward, hitVec );

		// A non-negative Dot of forward and hitVec picks eDead01, a negative one eDead02.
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
	// 投げる
	public override void PlayThrow()
	{
		PlayAnim(EAnim.eAttack01, false, false);
		PlayAnim(GetIdle(), true, true);
	}





	//=====================================================================
	// アニメ再生中
	//=====================================================================
	// ダメージ
	public override bool IsPlayDamage()
	{
		if( m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage01]) ||
			m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage02]) ||
			m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage03]) ||
			m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eDamage04]) ){
			return true;
		}
		return false;
	}
	// 攻撃
	public override bool IsPlayAttack()
	{
		if( m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eAttack01]) ||
			m_Anim.IsPlaying(ms_AnimStr[(int)EAnim.eAttack02]) ){
			return true;
		}
		return false;
	}
	// 死亡
	public override bool IsPlayDead()
	{
		// Death is judged by m_AnimCtrl, not by clip names.
		if( m_AnimCtrl.IsPlaying() ){
			return true;
		}
		return false;
	}


	//=====================================================================
	// 再生
	//=====================================================================
	// アニメ起動
	void PlayAnim( EAnim anim, bool loop, bool que )
	{
		PlayAnim(ms_AnimStr[(int)anim], loop, 1.0f, que);
	}
	void PlayAnim( EAnim anim, bool loop, float speed, bool que )
	{
		PlayAnim( ms_AnimStr[(int)anim], loop, speed, que );
	}
	// アイドル取得
	EAnim GetIdle()
	{
		if( UnityEngine.Random.value < 0.5f ){
			return EAnim.eIdle01;
		}
		return EAnim.eIdle02;
	}
	// ダメージアニメ用
	private void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd, EPos pos )
	{
		float		dot;
		// Cos 45 degrees, about 0.707, splits hits into front (Dot at least 0.707), back (at most
		// -0.707) and side bands.
		float		drMtp = Mathf.Cos( Mathf.PI / 4.0f );
		float 		drMtn = -drMtp;

		dot = Dot( forward, hitVec );

		if( dot >= drMtp ){
			switch( pos ){
			case EPos.eOther:
				// Cross(up, forward) is the sideways axis: for forward (0,0,1) it is (1,0,0), so
				// its Dot with hitVec tells the side, with zero or less giving eDamage01.
				dot = Dot( Vector3.Cross( Vector3.up, forward ), hitVec );
				if( dot <= 0.0f ){
					PlayAnim(EAnim.eDamage01, false, false);
				}else{
					PlayAnim(EAnim.eDamage02, false, false);
				}
				break;
			case EPos.eLegL:
				PlayAnim(EAnim.eDamage03, false, false);
				break;
			case EPos.eLegR:
				PlayAnim(EAnim.eDamage04, false, false);
				break;
			}
		}else if( dot <= drMtn ){
			// In the back band every position uses eDamage02; leg colliders only matter in the
			// front band.
			PlayAnim(EAnim.eDamage02, false, false);
		}else{
			dot = Dot( Vector3.Cross( Vector3.up, forward ), hitVec );
			if( dot <= 0.0f ){
				PlayAnim(EAnim.eDamage03, false, false);
			}else{
				PlayAnim(EAnim.eDamage04, false, false);
			}
		}
		
		// A random idle follows every damage clip, passed with que true.
		PlayAnim(GetIdle(), true, true);
	}
	// レガシー用
	public void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd )
	{
		// Treats every hit as eOther, so leg-specific clips are never chosen through this
		// overload.
		PlayDamage( forward, hitVec, moveSpd, EPos.eOther );
	}
}
