/*
 * Runs the per-frame behaviour of a regular hunt enemy on top of HEnemyBase. Start settles the
 * enemy's role from m_EnemyType, the stage and the silhouette, builds the matching animation set
 * and sets a first state. Update then hands each frame to a handler for that role (walker, hunter,
 * attacker, straight mover or parachute) and ends with UpdateBase. The handlers pass control to
 * one another through shared base fields such as m_State, m_Timer and m_DamageInAtkRange.
 */
using UnityEngine;
using static HuntDefine;

/// <summary>
/// 狩猟の通常の敵。
/// </summary>
public class HEnemyCommon : HEnemyBase
{
	/// <summary>
	/// 投げオブジェクトをアタッチする右手のノードパス。
	/// </summary>
	private const string RIGHT_HAND_PATH = "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";

	/// <summary>
	/// 投げ攻撃の射程距離。
	/// </summary>
	private const float THROW_RANGE = 6.0f;

	/// <summary>
	/// 投げ攻撃待機時間。
	/// </summary>
	private const float THROW_IDLE_TIME = 3.0f;

	/// <summary>
	/// 投げオブジェクト付き右手ノードオブジェクト。
	/// </summary>
	private GameObject m_HandObject = null;

	private void Start()
	{
		// On the carrier stage, Human and Slime silhouettes are switched to the parachute role
		// before Init runs, whatever type they had before.
		if ( GameMng.Inst.HuntInfo.Stage == (int)EStage.eCarrier )
		{
			if ( Silhouette == CardDefine.ESilhouette.eHuman || Silhouette == CardDefine.ESilhouette.eSlime )
			{
				m_EnemyType = EEnemyType.eParachute;
			}
		}
				
		// GetSilhouetteAnim returns null for any silhouette it does not list. Colliders and lost
		// parts start as empty arrays.
		Init( GetSilhouetteAnim(), new HEnemyBase.ColiInfo[0], new HEnemyBase.LostPartInfo[0], false );

		/// 投げオブジェクトを右手にアタッチして構える。
		switch ( m_EnemyType )
		{
			case EEnemyType.eHunter:
				// Only these three silhouettes get a throw object and start in eThrowAttackIdle.
				// Hunters of any other silhouette keep the state left by Init.
				if ( Silhouette == CardDefine.ESilhouette.eHuman || Silhouette == CardDefine.ESilhouette.eWoman || Silhouette == CardDefine.ESilhouette.eGiant )
				{
					m_HandObject = transform.FindChild( RIGHT_HAND_PATH ).gameObject;
					AttachThrowObj( m_HandObject );
					DirectTgtRot();
					m_State = EState.eThrowAttackIdle;
				}
				break;
			case EEnemyType.eAttacker:
				m_State = EState.eAttackMove;
				break;
			case EEnemyType.eParachute:
				// The parachute component is added only for Human and Slime. If it is missing,
				// Parachute() turns the enemy into an idle walker on its first frame.
				if ( Silhouette == CardDefine.ESilhouette.eHuman || Silhouette == CardDefine.ESilhouette.eSlime )
				{
					m_Parachute = gameObject.AddComponent<HEnemyParachute>();
					m_Parachute.Init( ( EStage )GameMng.Inst.HuntInfo.Stage, this );
				}
				break;
		}
	}

	private void Update()
	{
		if ( !m_Init ) return;

		// While the UI is locked, the animator is disabled, the descent is paused, and no state
		// handler or base update runs. In this class only Parachute() turns the animator back on.
		if ( m_Scene.UIManager.Locked )
		{
			Anim.Anim.enabled = false;
			if ( m_Parachute != null )
			{
				m_Parachute.SetPause( true );
			}
			return;
		}

		switch ( m_EnemyType )
		{
			case EEnemyType.eWalker:
				Walker();
				break;
			case EEnemyType.eHunter:
				Hunter();
				break;
			case EEnemyType.eAttacker:
				Attacker();
				break;
			case EEnemyType.eStrTop:
			case EEnemyType.eStrRoof:
				Straight();
				break;
			case EEnemyType.eParachute:
				// This case returns instead of breaking, so parachute enemies skip UpdateBase,
				// even on the frame they become walkers.
				Parachute();
				return;
		}

		UpdateBase();
	}

	/// <summary>
	/// 歩くタイプの敵の処理。
	/// </summary>
	private void Walker()
	{
		switch ( m_State )
		{
			case EState.eIdle:		Idle();			break;
			case EState.eMove:		Move();			break;
			case EState.eDamage:	Damage();		break;
			case EState.eDead:		Dead();			break;
			case EState.eAttackMove:AttackMove();	break;
			case EState.eAttackIdle:AttackIdle();	break;
			case EState.eAttack:	Attack();		break;
			case EState.eStun:		Stun();			break;
		}
	}

	/// <summary>
	/// 投げ攻撃を行う敵の処理。
	/// </summary>
	private void Hunter()
	{
		// Does nothing while the scene's IsGameStart flag is set.
		if ( m_Scene.IsGameStart ) return;
		
		switch ( m_State )
		{
			case EState.eDamage:	Damage();			break;
			case EState.eDead:		Dead();				break;
			case EState.eAttackMove:AttackMove();		break;
			case EState.eAttackIdle:AttackIdle();		break;
			case EState.eAttack:	Attack();			break;
			case EState.eThrowAttack:ThrowAttack();		break;
			case EState.eThrowAttackIdle:ThrowAttackIdle();	break;
			case EState.eStun:		Stun();				break;
		}
	}

	/// <summary>
	/// 突撃攻撃を行う敵の処理。
	/// </summary>
	private void Attacker()
	{
		if ( m_Scene.IsGameStart ) return;
		
		switch ( m_State )
		{
			case EState.eDamage:	Damage();			break;
			case EState.eDead:		Dead();				break;
			case EState.eAttackMove:AttackMove();		break;
			case EState.eAttackIdle:AttackIdle();		break;
			case EState.eAttack:	Attack();			break;
			case EState.eThrowAttack:ThrowAttack();		break;
			case EState.eThrowAttackIdle:ThrowAttackIdle();	break;
			case EState.eStun:		Stun();				break;
		}
	}

	/// <summary>
	/// ダーツ移動タイプの敵の処理。
	/// </summary>
	private void Straight()
	{
		switch ( m_State )
		{
			case EState.eIdle:		Idle();				break;
			case EState.eMove:		MoveStraight();		break;
			case EState.eDamage:	Damage();			break;
			case EState.eDead:		Dead();				break;
			case EState.eStun:		Stun();				break;
		}
	}

	/// <summary>
	/// パラシュートタイプの敵の処理。
	/// </summary>
	private void Parachute()
	{
		if ( m_Parachute == null )
		{
			// 不測の事態
			m_EnemyType = EEnemyType.eWalker;
			m_State = EState.eIdle;
			return;
		}

		if ( !Anim.Anim.enabled )
		{
			Anim.Anim.enabled = true;
			m_Parachute.SetPause( false );
		}

		switch ( m_State )
		{
			case EState.eIdle:
			{
				// IsEnd becomes true once the landing walk finishes or DeadAnim runs. The enemy
				// then becomes an idle walker and stores its current target distance as
				// m_BaseRadius.
				if ( m_Parachute.IsEnd() )
				{
					m_BaseRadius = TgtDist();
					m_EnemyType = EEnemyType.eWalker;
					m_State = EState.eIdle;
				}
				else
				{
					// Until the landing is over, each frame checks for air support hits and ground
					// contact, keeps the collider on and clears m_HitCalc.
					AirSupportHit();
					CheckGround();
					SetCollider( true );
					m_HitCalc = false;
				}
			}
			break;
			case EState.eDamage:
			{
				// Damage taken during the descent causes no reaction; the enemy just goes back to
				// eIdle.
				m_State = EState.eIdle;
			}
			break;
			case EState.eDead:
			{
				Dead();
			}
			break;
		}
	}

	/// <summary>
	/// ダメージ共通処理。
	/// </summary>
	private void Damage()
	{
		/// クイックステップのためのロック解除。
		m_ModelConfig.LockBreak();
		
		switch ( m_EnemyType )
		{
			case	EEnemyType.eWalker:
				// The enemy reacts with an attack when it is already attacking, when it wins a
				// DamageAtkRatio roll, or while the break point is open. Otherwise it runs away.
				if ( m_DamageState == EDamageState.eAttack || Random.value < BaseParam.DamageAtkRatio || BreakPointOpen ) 
				{
					if( JudgeAttack() )
					{
						SetAttack();
					}
					else
					{
						// Moves to 4 units short of the target; for example, from 10 units away it
						// covers 6.
						float dist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, dist );
						m_MoveCount = 4;
					}
				}	
				else
				{
					SetRunAway();
				}
				break;
			case EEnemyType.eHunter:
				if ( m_ThrowObj == null )	AttachThrowObj( m_HandObject );
				DirectTgtRot();
				// The next throw is delayed by a random time in [0, AtkInterval].
				m_Timer.Set( Random.Range( 0.0f, BaseParam.AtkInterval ) );
				m_State = EState.eThrowAttackIdle;
				break;
			case EEnemyType.eAttacker:
				SetAttack();
				break;
			case EEnemyType.eStrTop:
			case EEnemyType.eStrRoof:
				SetRunAwayStr();
				break;
		}

		// Being hit inside attack range sets m_DamageInAtkRange. AttackMove then holds off a new
		// attack until the enemy has left that range once.
		if ( TgtDist() < BaseParam.AtkRange )
		{
			m_DamageInAtkRange = true;
		}

	}

	/// <summary>
	/// 攻撃移動処理。
	/// </summary>
	private void AttackMove()
	{
		// Non-walkers that are not already in the attack damage state do nothing this frame while
		// IsEnableAttacker is true. Otherwise they call SetAttack before moving.
		if ( m_EnemyType != EEnemyType.eWalker && m_DamageState != EDamageState.eAttack )
		{
			if ( IsEnableAttacker() )
			{
				return;
			}
			SetAttack();
		}
		
		switch ( m_MoveState )
		{
			case EMoveState.eRotate:
				Rotate( ENEMY_MOVE_ROTATE );
				break;
			case EMoveState.eMove:
				TgtRot( false );
				MoveCalc();
				// The turn speed here and the hit wait time below are read from HuntDefine tables
				// indexed by the silhouette value.
				Rotate( HuntDefine.f_AttackRotateSpped[ (int)( Silhouette ) ] );

				float dist = TgtDist();

				if ( dist < BaseParam.AtkRange )
				{
					if ( !m_DamageInAtkRange )
					{
						DirectTgtRot();
						Anim.PlayIdle();
						EntryAttack( HuntDefine.f_AttackHitWaitTime[ (int)( Silhouette ) ] );
						m_Timer.Set( Random.Range( BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax ) );
						m_State = EState.eAttackIdle;
					}
				}
				else
				{
					m_DamageInAtkRange = false;
				}
				break;
		}
	}

	/// <summary>
	/// 攻撃待機処理。
	/// </summary>
	private void AttackIdle()
	{
		// AttackIdle and Attack form a loop: each timer expiry starts a swing, and Attack returns
		// here once the attack animation has ended.
		if ( m_Timer.Update() )
		{
			EntryAttack( HuntDefine.f_AttackHitWaitTime[ (int)( Silhouette ) ] );
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009, false, false );
			Anim.PlayAttack();
			m_State = EState.eAttack;
		}
	}

	/// <summary>
	/// 攻撃発動処理。
	/// </summary>
	private void Attack()
	{
		// The hit sound and AttackBase run only on frames where IsAttack is true. This is separate
		// from the swing sound played in AttackIdle.
		if ( IsAttack() )
		{
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND4003, false, false );
			AttackBase();
		}

		if ( !Anim.IsPlayAttack() )
		{
			SetCollider( false );

			// The next swing comes after AtkInterval plus up to 2 s; for example, 3 to 5 s when
			// AtkInterval is 3.
			m_Timer.Set( BaseParam.AtkInterval + Random.Range( 0.0f, 2.0f ) );
			m_State = EState.eAttackIdle;
		}
	}

	/// <summary>
	/// 投げ攻撃中処理。
	/// </summary>
	private void ThrowAttack()
	{
		CheckThrow();
		// When the throw animation ends, a new throw object is attached and the next throw waits
		// THROW_IDLE_TIME (3 s).
		if ( !Anim.IsPlayAttack() )
		{
			SetCollider( false );
	
			m_Timer.Set( THROW_IDLE_TIME );
			AttachThrowObj( m_HandObject );
			m_State = EState.eThrowAttackIdle;
		}
	}

	/// <summary>
	/// 投げ攻撃待機処理。
	/// </summary>
	private void ThrowAttackIdle()
	{
		if ( m_Timer.Update() )
		{
			if ( IsEnableAttacker() )
			{
				return;
			}
			DirectTgtRot();
			if ( m_ThrowObj == null )	AttachThrowObj( m_HandObject );
			m_DamageState = EDamageState.eAttack;			
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009, false, false );
			Anim.PlayThrow();
			m_Timer.Set( HuntDefine.f_ThrowAttackTime[ (int)( Silhouette ) ] );
			m_State = EState.eThrowAttack;
		}
	}

	/// <summary>
	/// Silhouetteに対応するHEnemyAnimを返却。
	/// </summary>
	private HEnemyAnim GetSilhouetteAnim()
	{
		// Slime maps to HEnemyAnim07 here. Any silhouette not listed gives null, which Start
		// passes straight to Init.
		switch ( Silhouette )
		{
			case CardDefine.ESilhouette.eHuman:		return ( new HEnemyAnim06() );
			case CardDefine.ESilhouette.eWoman:		return ( new HEnemyAnim09() );
			case CardDefine.ESilhouette.eGiant:		return ( new HEnemyAnim02() );
			case CardDefine.ESilhouette.eVariety:	return ( new HEnemyAnim10() );
			case CardDefine.ESilhouette.eBird:		return ( new HEnemyAnim08() );
			case CardDefine.ESilhouette.eBeast:		return ( new HEnemyAnim11() );
			case CardDefine.ESilhouette.eSlime:		return ( new HEnemyAnim07() );
			case CardDefine.ESilhouette.eHalfBody:	return ( new HEnemyAnim04() );
			default:								break;
		}
		return ( null );
	}

}
