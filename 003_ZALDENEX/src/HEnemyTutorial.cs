/*
 * Runs a scripted enemy for the hunt tutorial on top of HEnemyBase, with its behaviour fixed by
 * the tutorial's hunt count mapped onto EAction. Start reads the count, picks the animation set
 * and break points, and may move the count up by one. Update hands each frame to a handler by
 * m_State, and Idle and Damage branch on the count.
 */
using UnityEngine;
using static HuntDefine;

/// <summary>
/// チュートリアル狩猟の敵。
/// </summary>
public class HEnemyTutorial : HEnemyBase
{
	/// <summary>
	/// 攻撃時の旋回速度。
	/// </summary>
	private const float ATTACK_ROTATE_SPD = 80.0f;

	/// <summary>
	/// アタック情報。
	/// </summary>
	public enum EAction
	{
		/// <summary>
		/// Values are compared against the hunt count, so their order decides which hunt gets which
		/// behaviour. eNormal has no branch of its own and uses the default reactions.
		/// </summary>
		eIdle1,
		eIdle2,
		eMove,
		eAttack,
		eNormal,
		eStraight,
	}

	/// <summary>
	/// 狩猟回数。
	/// </summary>
	private int m_HuntCount;
	
	/// <summary>
	/// 敵種別
	/// </summary>
	private CardDefine.ESilhouette		m_Enemy = CardDefine.ESilhouette.eMax;

	private void Start()
	{
		m_HuntCount = TutorialMng.Inst.Hunt.GetHuntCount();

		HEnemyAnim enemyAnim = null;
		string[] breakPointPath = null;
		SetTutorialData( ref enemyAnim, ref breakPointPath );	
		
		Init( enemyAnim, new HEnemyBase.ColiInfo[0], new HEnemyBase.LostPartInfo[0], true );
		CreateBreakPoint( breakPointPath );

		m_ModelConfig.LockBreak();

		// The enemy at ATTACKER_INDEX starts attacking at once.
		if ( Index == HuntTutorialMng.ATTACKER_INDEX )
		{
			SetAttack();
		}

		// With at least one hunt done and five or fewer field deck cards, the behaviour moves one
		// step later; for example, count 2 (eMove) becomes 3 (eAttack).
		if ( m_HuntCount >= 1 && GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum <= 5 )
		{
			m_HuntCount++;
		}

		switch ( ( EAction )( m_HuntCount ) )
		{
			case EAction.eIdle1:
			case EAction.eIdle2:
			{
				DirectTgtRot();
				break;
			}
		}
	}

	private void Update()
	{
		switch ( m_State )
		{
			case EState.eIdle:			Idle();			break;
			case EState.eMove:
			{
				// Count eStraight (5) uses straight movement, and every other count uses normal
				// movement.
				if ( m_HuntCount == ( int )EAction.eStraight )
				{
					MoveStraight();	
				}
				else
				{
					Move();
				}
				break;
			}
			case EState.eDamage:		Damage();		break;
			case EState.eDead:			Dead();			break;
			case EState.eAttackMove:	AttackMove();	break;
			case EState.eAttackIdle:	AttackIdle();	break;
			case EState.eAttack:		Attack();		break;
		}

		UpdateBase();
	}

	/// <summary>
	/// 待機処理。
	/// </summary>
	protected override void Idle()
	{
		if ( m_Timer.Update() )
		{
			if ( m_HuntCount == ( int )EAction.eStraight )
			{
				SetMoveStraight( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax );
			}
			else
			{
				// 強制硬直は永久にそのまま.
				if ( m_HuntCount == ( int )EAction.eIdle1 || m_HuntCount == ( int )EAction.eIdle2 ) return;
				
				SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax );
			}
		}
	}

	/// <summary>
	/// ダメージ処理。
	/// </summary>
	private void Damage()
	{
		switch ( m_HuntCount )
		{
			case ( int )EAction.eIdle1:
			case ( int )EAction.eIdle2:
			{
				// For the first two hunts, damage only resets the enemy to idle with its move
				// count cleared, so it never fights back.
				m_DamageState = EDamageState.eIdle;
				m_MoveCount = 0;
				m_State = EState.eIdle;
				break;
			}
			case ( int )EAction.eMove:
			{
				SetRunAway();
				break;
			}
			case ( int )EAction.eAttack:
			{
				SetAttack();
				break;
			}
			case ( int )EAction.eStraight:
			{
				SetRunAwayStr();
				break;
			}
			default:
			{
				/// クイックステップのためのロック解除。
				m_ModelConfig.LockBreak();

				// Counts from 4 up, other than 5, react like a regular walker. They attack when in
				// the eAttack state, on a DamageAtkRatio roll or while the break point is open,
				// and run away otherwise.
				if ( m_DamageState == EDamageState.eAttack || Random.value < BaseParam.DamageAtkRatio || BreakPointOpen ) 
				{
					if( JudgeAttack() )
					{
						SetAttack();
					}
					else
					{
						// Moves to 4 units short of the target.
						float dist = TgtDist() - 4.0f;
						SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, dist );
						m_MoveCount = 4;
					}
				}	
				else
				{
					SetRunAway();
				}

				if ( TgtDist() < BaseParam.AtkRange )
				{
					m_DamageInAtkRange = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// 攻撃移動処理。
	/// </summary>
	private void AttackMove()
	{
		switch ( m_MoveState )
		{
			case EMoveState.eRotate:
				Rotate( ENEMY_MOVE_ROTATE );
				break;
			case EMoveState.eMove:
				TgtRot( false );
				MoveCalc();
				// Unlike the regular enemy, this has no IsEnableAttacker check, and turning uses
				// the fixed ATTACK_ROTATE_SPD of 80.
				Rotate( ATTACK_ROTATE_SPD );
				float dist = TgtDist();
				if ( dist < BaseParam.AtkRange )
				{
					if ( !m_DamageInAtkRange )
					{
						DirectTgtRot();
						// m_Enemy indexes the HuntDefine tables, so it must hold a silhouette set
						// by SetTutorialData.
						EntryAttack( HuntDefine.f_AttackHitWaitTime[ ( int )( m_Enemy ) ] );
						Anim.PlayIdle();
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
		if ( m_Timer.Update() )
		{
			EntryAttack( HuntDefine.f_AttackHitWaitTime[ ( int )( m_Enemy ) ] );			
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
		if ( IsAttack() )
		{
			// The sound name taken from s_SoundName must match a SoundDefine.SE member name
			// exactly, or Enum.Parse throws.
			SoundMng.Inst.SE.Play( (SoundDefine.SE)( System.Enum.Parse( typeof( SoundDefine.SE ), HuntDefine.s_SoundName[ ( int)( m_Enemy ) ] ) ), false, false );
			AttackBase();
		}

		if ( !Anim.IsPlayAttack() )
		{
			SetCollider( false );
			
			// The next swing comes after AtkInterval plus a random 0 to 2 s.
			m_Timer.Set( BaseParam.AtkInterval + Random.Range( 0.0f, 2.0f ) );
			m_State = EState.eAttackIdle;
		}
	}
	
	/// <summary>
	/// チュートリアル用ダメージ用のタイプ情報。
	/// </summary>
	private void SetTutorialData( ref HEnemyAnim enemyAnim, ref string[] breakPointPath )
	{
		// Slime sets only m_Enemy and leaves enemyAnim null. Silhouettes not listed return with
		// m_Enemy still eMax and no animation set. breakPointPath is never assigned here, so it
		// stays null.
		switch ( Silhouette )
		{
			case CardDefine.ESilhouette.eHuman:				
				m_Enemy = CardDefine.ESilhouette.eHuman;
				enemyAnim = new HEnemyAnim06();
				break;
			case CardDefine.ESilhouette.eWoman:				
				m_Enemy = CardDefine.ESilhouette.eWoman;
				enemyAnim = new HEnemyAnim09();
				break;
			case CardDefine.ESilhouette.eGiant:				
				m_Enemy = CardDefine.ESilhouette.eGiant;
				enemyAnim = new HEnemyAnim02();
				break;
			case CardDefine.ESilhouette.eVariety:			
				m_Enemy = CardDefine.ESilhouette.eVariety;
				enemyAnim = new HEnemyAnim10();
				break;
			case CardDefine.ESilhouette.eBird:
				m_Enemy = CardDefine.ESilhouette.eBird;
				enemyAnim = new HEnemyAnim08();
				break;
			case CardDefine.ESilhouette.eBeast:
				m_Enemy = CardDefine.ESilhouette.eBeast;
				enemyAnim = new HEnemyAnim11();
				break;
			case CardDefine.ESilhouette.eSlime:
				m_Enemy = CardDefine.ESilhouette.eSlime;
				break;
			case CardDefine.ESilhouette.eHalfBody:
				m_Enemy = CardDefine.ESilhouette.eHalfBody;
				enemyAnim = new HEnemyAnim04();
				break;
			default:
				return;
		}
	}
}
