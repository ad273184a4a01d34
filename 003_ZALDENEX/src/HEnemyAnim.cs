/*
 * Abstract base that plays motions on an object's legacy Animation component, with most motion
 * hooks left empty for subclasses. Init records the clip names and attaches a NonTimeScaleAnim,
 * which this class uses only for death motions. Subclasses name motions by EAnim. GetAnimFileName
 * turns each one into a clip by finding its ms_AnimStr entry inside a clip name. PlayAnim
 * cross-fades to a clip or queues it, and stores it in m_PlayAnimName, which SetAnimSpeed acts on.
 */
using UnityEngine;

public abstract class HEnemyAnim
{
	/// <summary>
	/// Values index ms_AnimStr, so this order must match that array entry for entry. Six groups of
	/// six give eMax the value 30.
	/// </summary>
	protected enum EAnim
	{
		eIdle01,	//待機1
		eIdle02,	//待機2
		eIdle03,	//待機3
		eIdle04,	//待機4
		eIdle05,	//待機5
		eIdle06,	//待機6

		eMove01,	//移動1
		eMove02,	//移動2
		eMove03,	//移動3
		eMove04,	//移動4
		eMove05,	//移動5
		eMove06,	//移動6

		eAttack01,	//攻撃1
		eAttack02,	//攻撃2
		eAttack03,	//攻撃3
		eAttack04,	//攻撃4
		eAttack05,	//攻撃5
		eAttack06,	//攻撃6

		eDamage01,	//ダメージ1
		eDamage02,	//ダメージ2
		eDamage03,	//ダメージ3
		eDamage04,	//ダメージ4
		eDamage05,	//ダメージ5
		eDamage06,	//ダメージ6

		eDead01,	//死亡1
		eDead02,	//死亡2
		eDead03,	//死亡3
		eDead04,	//死亡4
		eDead05,	//死亡5
		eDead06,	//死亡6

		eMax
	};

	public enum EMove
	{
		eNormal,	//通常
		eAttack,	//攻撃
		eRunAway,	//逃げる
		eTackle,	//体当たり
	};


	public enum EPara
	{
		eIdle,	//空中
		eLand,	//着地
		eMove,	//移動
	};

	public enum EPos
	{
		eOther,	//標準
		eLegL,	//左足
		eLegR,	//右足
	};

	public enum EDead
	{
		eNone,	//なし
		eFlame,	//火ダルマ(リアルタイム)
		ePara,	//パラシュート(リアルタイム)
		eLand,	//地走り(リアルタイム)
		eAirSupport,	//バブルに閉じ込められたペットを皆で倒した
	};

	public enum EAtk
	{
		eAtk1,
		eAtk2,
	};

	public enum EJump
	{
		eJump,
		eAir,
		eLand,
	};

	
	protected const float	DEFAULT_ANIM_SPD = 1.0f;

	protected Animation		m_Anim;
	protected NonTimeScaleAnim	m_AnimCtrl;
	protected string		m_PlayAnimName = string.Empty;
	protected string		m_PlayAttackAnimName = string.Empty;
	protected float			m_BlendTime = 0.5f;

	// アニメの名前定義
	protected static string[] ms_AnimStr = new string[]{ "idle01", "idle02", "idle03", "idle04", "idle05", "idle06",
														 "move01", "move02", "move03", "move04", "move05", "move06",
														 "attack01", "attack02", "attack03", "attack04", "attack05", "attack06",
														 "Damage01", "Damage02", "Damage03", "Damage04", "Damage05", "Damage06",
														 "dead01", "dead02", "dead03", "dead04", "dead05", "dead06" };

	/// <summary>
	/// Filled once by Init, in the order the Animation component enumerates its states.
	/// </summary>
	protected string[]		m_AnimNameList;


	//==============================
	public Animation Anim
	{
		get { return m_Anim; }
	}

	//==============================
	public string[] AnimList
	{
		get { return m_AnimNameList; }
	}

	//==============================
	public void Init( GameObject gameObj, float blendTime )
	{
		m_Anim = gameObj.GetComponent<Animation>();
		// An existing NonTimeScaleAnim is reused rather than a second one being added.
		if( gameObj.GetComponent<NonTimeScaleAnim>() == null )
		{
			m_AnimCtrl = gameObj.AddComponent<NonTimeScaleAnim>();
		}
		else
		{
			m_AnimCtrl = gameObj.GetComponent<NonTimeScaleAnim>();
		}
		m_AnimCtrl.Init(m_Anim);

		int	idx = 0;
		// The array has one slot per clip, and each enumerated state writes its name into the next
		// slot.
		m_AnimNameList = new string[m_Anim.GetClipCount()];
		foreach( AnimationState anim in m_Anim )
		{
			m_AnimNameList[idx++] = anim.name;
		}
		m_BlendTime = blendTime;
	}

	//==============================
	//	再生中アニメの速度設定
	public void SetAnimSpeed( float speed )
	{
		// Acts on the clip recorded by the last PlayAnim, Play or PlayDead call. Before any of
		// these, m_PlayAnimName is empty.
		m_Anim[m_PlayAnimName].speed = speed;
	}

	//==============================
	//	待機モーション再生
	//==============================
	public abstract void PlayIdle();

	//==============================
	//	移動モーション再生
	//==============================
	public abstract void PlayMove( EMove move, float moveSpd );

	//==============================
	//	パラシュート出現モーション再生
	//==============================
	public virtual void PlayParachute( EPara para )
	{
	}

	//	攻撃パターン1モーション再生
	public virtual void PlayAttack()
	{
		//	無い場合は空
	}
	//	攻撃選択モーション再生
	public virtual void PlayAttack( EAtk atk )
	{
		//	無い場合は空
	}


	//==============================
	//	プレイヤーを持ち上げるモーション再生
	public virtual void PlayPickUp()
	{
		//	無い場合は空
	}

	//==============================
	//	プレイヤーを投げるモーション再生
	public virtual void PlayThrow()
	{
		//	無い場合は空
	}


	//==============================
	//	ジャンプモーション再生
	public virtual void PlayJump( EJump jump )
	{
		//	無い場合は空
	}

	//==============================
	//	死亡演出モーション再生
	//==============================
	public virtual void PlayDead( UnityEngine.Vector3 forward, UnityEngine.Vector3 hitVec )
	{
		// The direction arguments are not used here. This falls back to the plain dead01 motion.
		PlayDead();
	}

	//==============================
	//	死亡モーション再生 (方向なし)
	public virtual void PlayDead()
	{
		PlayDead( ms_AnimStr[(int)EAnim.eDead01] );
	}

	//==============================
	//	ダメージモーション再生 (当たったコリジョン名つき)
	public virtual void PlayDamage( Vector3 forward, Vector3 hitVec, float moveSpd, string coliName )
	{
		// Cross-fades into the first damage clip, then queues the GetIdle clip to loop once it
		// ends.
		PlayAnim( EAnim.eDamage01, false, false );
		PlayAnim( GetIdle(), true, true );
	}

	//==============================
	//	ダメージアニメ再生中？
	public virtual bool IsPlayDamage()
	{
		// Uses the bare ms_AnimStr names rather than names resolved from the clip list, so only
		// clips named exactly like them are seen.
		for( EAnim anim = EAnim.eDamage01; anim <= EAnim.eDamage06; anim++ )
		{
			if( m_Anim.IsPlaying( ms_AnimStr[(int)anim] ) ){
				return true;
			}
		}
		return false;
	}

	//==============================
	//	環境依存による死亡モーション再生
	public virtual void PlayDead( EDead dead )
	{
		//	無い場合は空
	}

	//==============================
	//	攻撃アニメ再生中？
	public virtual bool IsPlayAttack()
	{
		// m_PlayAttackAnimName is set only through SetAttackAnim. Until then it is empty.
		if( m_Anim.IsPlaying(m_PlayAttackAnimName) == true ){
			return true;
		}
		return false;
	}

	//==============================
	//	持ち上げられ中？
	public virtual bool IsPickUp()
	{
		return false;
	}

	//==============================
	//	ジャンプ開始方法(ジャンプ、投げられ中、着地)
	public virtual bool IsJump( EJump jump )
	{
		return false;
	}

	//==============================
	//	パラシュートで登場？
	public virtual bool IsPlayParachute()
	{
		return false;
	}

	//==============================
	//	死亡演出再生中？
	public virtual bool IsPlayDead()
	{
		// Within this class, NonTimeScaleAnim is started only by the PlayDead overloads.
		if( m_AnimCtrl.IsPlaying() == true ){
			return true;
		}
		return false;
	}

	//==============================
	protected virtual EAnim GetIdle()
	{
		return EAnim.eIdle01;
	}

	//==============================
	//	アニメーション名取得
	protected string GetAnimFileName( EAnim anim )
	{
		// Returns the first matching clip in clip-list order, or an empty string when no clip name
		// contains the base name.
		string strAnim = ms_AnimStr[(int)anim];
		for( int i=0 ; i<m_AnimNameList.Length ; ++i )
		{
			if( m_AnimNameList[i].IndexOf( strAnim ) >= 0) {
				//	上手くいけばアニメーションリストの名前が返る
				return m_AnimNameList[i];
			}
		}

		//	駄目な場合は空文字
		return string.Empty;
	}

	protected float Dot( Vector3 vec1, Vector3 vec2 ) 
	{
		// Drops the vertical parts and normalizes, so the result is the cosine of the angle on the
		// horizontal plane: (0,0,1) and (1,5,0) give 0. A purely vertical vector normalizes to
		// zero and also gives 0.
		vec1.y = 0.0f;
		vec1.Normalize();
		vec2.y = 0.0f;
		vec2.Normalize();
		return Vector3.Dot( vec1, vec2 );
	}

	//==============================
	protected void PlayAnim( EAnim anim, bool loop, bool que )
	{
		PlayAnim( anim, loop, DEFAULT_ANIM_SPD, que );
	}

	//==============================
	protected void PlayAnim( EAnim anim, bool loop, float speed, bool que )
	{
		string	name = GetAnimFileName(anim);
		PlayAnim( name, loop, speed, que );
	}

	//==============================
	protected void PlayAnim( EAnim anim, bool loop, float speed, float animBlendTime, bool que )
	{
		string	name = GetAnimFileName(anim);
		PlayAnim( name, loop, speed, animBlendTime, que );
	}

	//==============================
	protected void PlayAnim( string name, bool loop, float speed, bool que )
	{
		PlayAnim( name, loop, speed, m_BlendTime, que );
	}

	//==============================
	protected void PlayAnim( string name, bool loop, float speed, float animBlendTime, bool que )
	{
		// An unknown or empty name, as GetAnimFileName returns on a miss, leaves everything
		// untouched, including m_PlayAnimName.
		if( m_Anim[name] == null ){
			return;
		}
		m_Anim[name].speed = speed;

		if( loop == true ){
			m_Anim[name].wrapMode = UnityEngine.WrapMode.Loop;
		} else {
			m_Anim[name].wrapMode = UnityEngine.WrapMode.Once;
		}
		if( que == true ){
			// Queued clips start after the current ones finish. SetAnim below records the queued
			// name even before it plays.
			m_Anim.CrossFadeQueued( name, animBlendTime );
		} else {
			// A blend longer than the clip's play time at this speed becomes an instant switch: a
			// 0.4 s clip at speed 2 lasts 0.2 s, so a 0.5 s blend drops to 0.
			float length = m_Anim[name].length / speed;
			if (animBlendTime > length)
				animBlendTime = 0f;
			m_Anim.CrossFade( name, animBlendTime );
		}
		SetAnim(name);
	}

	//==============================
	//	アニメ再生
	//==============================
	protected void Play( EAnim anim, WrapMode mode )
	{
		string	name = GetAnimFileName(anim);
		if( name == string.Empty ){
			// Falls back to the idle01 clip when no clip matches.
			name = GetAnimFileName(EAnim.eIdle01);
		}
		Play( name, mode );
	}
	
	//==============================
	protected virtual void PlayDead( EAnim anim )
	{
		string	name = GetAnimFileName(anim);
		if( name == string.Empty ){
			// Falls back to the dead01 clip when no clip matches.
			name = GetAnimFileName(EAnim.eDead01);
		}
		m_AnimCtrl.Play( name );
		SetAnim(name);
	}

	//==============================
	//	アニメ再生状態保存
	//==============================
	protected void SetAnim( string playAnimName )
	{
		m_PlayAnimName = playAnimName;
	}

	//==============================
	protected void SetAttackAnim( EAnim anim )
	{
		string	name = GetAnimFileName(anim);
		if( name == string.Empty ){
			// Falls back to the bare "attack01" base name, not to a resolved clip name.
			name = ms_AnimStr[(int)EAnim.eAttack01];
		}
		m_PlayAttackAnimName = name;
	}


	//==============================
	protected void Play( string name, WrapMode mode )
	{
		m_Anim[name].wrapMode = mode;
		// Switches at once with no cross-fade, unlike PlayAnim.
		m_Anim.Play( name );
		SetAnim(name);
	}

	//==============================
	protected void PlayDead( string name )
	{
		// Death clips run through NonTimeScaleAnim rather than the Animation component, but they
		// are recorded like any other clip.
		m_AnimCtrl.Play( name );
		SetAnim(name);
	}
}
